using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The revive offer after a death: 2 gems or a video within timeSave seconds, otherwise the match
/// ends. The revive itself waits for the OK of GameManager.popupInfor (PopupInfor.OnClickOk).
/// </summary>
public class FormSaveMe : FormBase
{
    public int countSave;
    public bool pauseRun;
    public float timeSave = 5f;
    public Text txt_GemYouHave;
    public Text txt_Time;
    float timeRun;

    public override void Open()
    {
        base.Open();
        countSave++;
        pauseRun = false;
        timeRun = timeSave;
        txt_GemYouHave.text = "You have " + ConfigManager.instance.Gem;
    }

    protected override void Update()
    {
        if (pauseRun)
        {
            return;
        }
        timeRun -= Time.unscaledDeltaTime;
        txt_Time.text = string.Empty + Mathf.CeilToInt(Mathf.Max(timeRun, 0));
        if (timeRun <= 0)
        {
            OnClickNoThanks();
        }
    }

    /// <summary>
    /// Without 2 gems the shop opens on its gem tab (closing it resumes the countdown).
    /// </summary>
    public void OnClickUseGem()
    {
        ConfigManager config = ConfigManager.instance;
        if (config.Gem >= 2)
        {
            config.Gem -= 2;
            OnRevive();
            return;
        }
        pauseRun = true;
        GameManager.instance.formShops.indexOpenTab = 1;
        GameManager.instance.formShops.Open();
    }

    public void OnClickWatchVideo()
    {
        pauseRun = true;
        CC_Interface.Current.ShowVideoAd(13);
    }

    /// <summary>
    /// Paid: the hero comes back when the player presses OK.
    /// </summary>
    public void OnRevive()
    {
        GameManager gameManager = GameManager.instance;
        pauseRun = true;
        gameManager.isCanReborn = true;
        gameManager.popupInfor.isSuccess = false;
        gameManager.popupInfor.strInfor = "You are back in the fight!";
        gameManager.popupInfor.Open();
    }

    public void OnClickNoThanks()
    {
        Close();
        GameManager.instance.EndGame();
    }
}
