using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The result screen (win or lose frame, rewards, gold count-up, x2 video) and the way back to the
/// menu through the loading form.
/// </summary>
public class FormEndGame : FormBase
{
    public GameObject obj_frameLose;
    public GameObject obj_FrameWin;
    /// <summary>[0] gem, [1] gold.</summary>
    public Sprite[] sprGoldGem;
    public Button btn_VideoCoin;
    public Image img_chugnnhan;
    public Text txt_GoldTotal;
    public Image img_Notify;

    /// <summary>
    /// Shows the gold row (GameManager.lstReward[0]) with the match's gold and the daily badge.
    /// </summary>
    public void ShowReward()
    {
        GameManager gameManager = GameManager.instance;
        gameManager.lstReward[0].SetActive(true);
        gameManager.lstReward[0].transform.GetChild(1).GetComponent<Text>().text = "+" + gameManager.goldAll;
        CheckDaily();
    }

    /// <summary>
    /// Updates the daily tasks and shows img_Notify while one is done but not claimed.
    /// </summary>
    public void CheckDaily()
    {
        DailyrewardData data = DailyrewardData.instance;
        GameManager.instance.formDaily.RenderItemAll(data.lst);
        for (int i = 0; i < data.lst.Count; i++)
        {
            if (data.lst[i].IsReveal == 1 && data.lst[i].IsClaim == 0)
            {
                img_Notify.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Offers the next transformation at the sale price.
    /// </summary>
    public void OnClickBuyHereosSale()
    {
        FormBuySales form = GameManager.instance.formBuyHeroes;
        form.idTransHero = ConfigManager.instance.LvChar + 1;
        form.Open();
    }

    /// <summary>
    /// A video doubles the match's gold (GameManager.AddDoubleCoins).
    /// </summary>
    public void OnClickVideoCoin()
    {
        CC_Interface.Current.ShowVideoAd(14);
    }

    public void OnClickBackMenu()
    {
        FormLoadingGame loading = GameManager.instance.formLoadingGame;
        loading.isLoadingScene = true;
        loading.Open();
    }
}
