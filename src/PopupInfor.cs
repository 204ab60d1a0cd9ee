/*
 * Information popup whose strInfor setter keeps the message and txtInfor in sync. When it opens
 * with isSuccess set, it picks a success message from whichever UIManager form is open, or from
 * GameManager's daily form otherwise. Ok acts on GameManager's reborn and earn-bean flags.
 */
using UnityEngine.UI;

public class PopupInfor : PopupBase
{
    public string _strInfor;

    private UIManager uiManager;

    public string strInfor
    {
        get
        {
            return _strInfor;
        }
        set
        {
            _strInfor = value;
            txtInfor.text = _strInfor;
        }
    }

    public override void Close()
    {
        // isSuccess is cleared on close, so a caller must set it again before each Open that
        // should show a success message.
        isSuccess = false;
        base.Close();
    }

    public override void Open()
    {
        base.Open();
        if (UIManager.instance != null)
        {
            uiManager = UIManager.instance;
        }

        if (uiManager != null)
        {
            if (isSuccess)
            {
                // The forms are checked in a fixed order and the first open one wins; if none is
                // open, the previous text stays.
                if (uiManager.formcoins.isOpened)
                {
                    strInfor = UIConstant.GlobalData.buy_goldSuccess;
                }
                else if (uiManager.formShop.isOpened)
                {
                    // LvChar + 1 shows the level as one-based, so an LvChar of 2 displays SSJ 3.
                    strInfor = "Congratulations!\n SSJ " + (ConfigManager.instance.LvChar + 1) + " has Unlocked";
                }
                else if (uiManager.formAchievement.isOpened || uiManager.formDailyReward.isOpened)
                {
                    strInfor = UIConstant.GlobalData.RewardAchievementSuccess;
                }
                else if (uiManager.formFreeCoins.isOpened)
                {
                    strInfor = UIConstant.GlobalData.RewardedVideo;
                }
            }
        }
        else
        {
            if (isSuccess)
            {
                if (GameManager.instance.formDaily.isOpened)
                {
                    strInfor = UIConstant.GlobalData.RewardAchievementSuccess;
                }
                else
                {
                    strInfor = UIConstant.GlobalData.buy_goldSuccess;
                }
            }
        }
    }
    public override void OnClickYes()
    {
        base.OnClickYes();
    }

    public override void OnClickOk()
    {
        GameManager gameManager = GameManager.instance;
        if (gameManager != null)
        {
            // Each flag is cleared after its action runs, so a later Ok does not revive the hero
            // or close the shop a second time.
            if (gameManager.isCanReborn)
            {
                gameManager.RebornHero();
                gameManager.formSaveMe.pauseRun = false;
                gameManager.isCanReborn = false;
            }
            if (gameManager.isWatchedEarnBean)
            {
                gameManager.formShops.Close();
                gameManager.isWatchedEarnBean = false;
            }
        }
        base.OnClickOk();
        Close();
    }
}
