/*
 * Title menu. Open shows the snow effect and animates the play button and logo in. It closes the
 * home and tab forms, may show the news page, and lets the menu take clicks after 0.5 s.
 * OnClickPlay chooses between the loading scene on the very first launch and the home form, then
 * always closes the menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FormMenu : FormBase
{
    public GameObject obj_EffSnow;
    public UIManager uiManager;

    public GEAnim m_btnPlay;
    public GEAnim m_imgLogo;

    public override void Open()
    {
        obj_EffSnow.SetActive(true);

        if (uiManager.formHome.isOpened)
            uiManager.formHome.Close();
        uiManager.formTab.Close();

        m_btnPlay.MoveIn(eGUIMove.Self);
        m_imgLogo.MoveIn(eGUIMove.Self);

       
        if (SetAspectRatio.current.indexScreen == 6)
        {
            uiManager.formTab.btnBack.GetComponent<Image>().overrideSprite = uiManager.formTab.spr_Back;
        }

        base.Open();

        // The news page appears at most timeShowNewPaper times in total, counted in PlayerPrefs.
        // For example, with a limit of 3, only the first three Opens show it.
        int timePaper = PlayerPrefs.GetInt("page_news_ver3.1", 0);
        if(timePaper < CC_Interface.Current.timeShowNewPaper)
        {
            uiManager.obj_PageNews.SetActive(true);
            timePaper++;
            PlayerPrefs.SetInt("page_news_ver3.1", timePaper);
        }
        
        // The play button takes clicks only after this coroutine sets blocksRaycasts, half a
        // second after Open.
        StartCoroutine(DelayCanClickPlay(0.5f));
        
    }
    IEnumerator DelayCanClickPlay(float t)
    {
        yield return new WaitForSeconds(t);
        cgForm.blocksRaycasts = true;
    }
    IEnumerator DelayOpenTab(float t)
    {
        yield return new WaitForSeconds(t);
        uiManager.formTab.cgForm.blocksRaycasts = true;
    }
    public void OnClickPlay()
    {
        // Below level 1, the first launch (flag 0) sets the flag and opens the loading scene,
        // while flag 1 takes the same home path as the else branch. Any other flag value only
        // closes the menu.
        if(ConfigManager.instance.LevelCurrent <1)
        {
            if (PlayerPrefs.GetInt("isFirst_LaunchGame",0) == 0)
                        {
                            
                            uiManager.PlaySoundClick();
                            PlayerPrefs.SetInt("isFirst_LaunchGame", 1);
                            uiManager.OpenLoadingScene();
                        }
                        else if (PlayerPrefs.GetInt("isFirst_LaunchGame", 0) == 1)
                        {
                                  
                            uiManager.PlaySoundClick();
                            ConfigManager.instance.SetMapMenu(0);
                            uiManager.formHome.currentTabIndex = 1;
                            uiManager.formHome._selectedTabIndex = 0;

                            // Both forms open with raycasts off. FormHome.Open switches them back
                            // on after 0.5 s only when the tab blocker is active.
                            uiManager.formHome.cgForm.blocksRaycasts = false;
                            uiManager.formTab.cgForm.blocksRaycasts = false;
                            uiManager.formHome.Open();
                            uiManager.formTab.Open();
                            
                            // A settings panel left open from earlier is closed through OnSetting.
                            if (uiManager.formHome.isShowSetting)
                                uiManager.formHome.OnSetting();
                        }
        }
        else
        {
                uiManager.PlaySoundClick();
                ConfigManager.instance.SetMapMenu(0);
                uiManager.formHome.currentTabIndex = 1;
                uiManager.formHome._selectedTabIndex = 0;

                uiManager.formHome.cgForm.blocksRaycasts = false;
                uiManager.formTab.cgForm.blocksRaycasts = false;
                uiManager.formHome.Open();
                uiManager.formTab.Open();
                
                if (uiManager.formHome.isShowSetting)
                    uiManager.formHome.OnSetting();
        }
         
        Close();

    }
    
    public override void Close()
    {
        // Undoes Open's snow effect and move-in animations before the base close.
        obj_EffSnow.SetActive(false);
        m_btnPlay.MoveOut(eGUIMove.Self);
        m_imgLogo.MoveOut(eGUIMove.Self);
        base.Close();
    }

}
