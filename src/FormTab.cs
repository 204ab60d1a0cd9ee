/*
 * Runs the shared tab bar: it shows the coin, gem and bean counts and moves the player between the
 * forms reached through UIManager. idTab marks the form the bar is in front of and tab_Prev the
 * form it came from, and OnClickBack switches on both to choose what to close and what to reopen.
 * OpenShop, OpenFreeCoin and OpenHeroes go the other way, closing the open forms and writing a
 * return code into the destination form's _selectedTabIndex before opening it. Without a uimanager
 * the bar falls back to GameManager.instance.formShops.
 */
using Spine;
using Spine.Unity;
using Core.Model;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FormTab : FormBase
{
    public GEAnim geAnim;
    public ConfigManager configManager;
    public Text txt_coins;
    public Text txt_beans;
    public Text txt_Gems;

    /// <summary>
    /// OnClickBack compares this with 1 and, under tab_Prev 1, with 2 to 9 and 11 to pick the form
    /// to close.
    /// </summary>
    public int idTab;
    /// <summary>
    /// OnClickBack handles 0 to 4, 11 and 12 here; any other value does nothing beyond the click
    /// sound.
    /// </summary>
    public int tab_Prev;

    public Button btnFree;
    public Button btnBack;
    public Sprite spr_Back;

    /// <summary>
    /// When null, shop actions go to GameManager.instance.formShops instead.
    /// </summary>
    public UIManager uimanager;

    public override void Open()
    {
        // Counts are refreshed on every open, before base.Open.
        GetInfor();
        // btnFree is hidden only in the no-uimanager case, and nothing in this class shows it
        // again.
        if (uimanager == null)
        {
            btnFree.gameObject.SetActive(false);
        }
        else
        {
            // For screen index 6 the back button hides its first child, shows its second and moves
            // to x = 155, keeping its y. Both children must exist.
            if (SetAspectRatio.current.indexScreen == 6)
            {
                btnBack.transform.GetChild(0).gameObject.SetActive(false);
                btnBack.transform.GetChild(1).gameObject.SetActive(true);
                RectTransform rec = btnBack.GetComponent<RectTransform>();
                rec.anchoredPosition = new Vector2(155, rec.anchoredPosition.y);
            }
        }
        
        base.Open();
      
    }
    /// <summary>
    /// Fills the coin, gem and bean labels through the GetCoins, GetGems and GetBeans helpers.
    /// </summary>
    public void GetInfor()
    {
        GetCoins(txt_coins);
        GetGems(txt_Gems);
        GetBeans(txt_beans);
    }

    /// <summary>
    /// Steps back one level. Without uimanager it only closes the formShops panel. With it, an
    /// active gift panel is hidden first and the press ends there, with no click sound. Otherwise
    /// idTab 1 takes the path at the end of this method and any other idTab routes by tab_Prev.
    /// </summary>
    public void OnClickBack()
    {

        if (uimanager != null)
        {
            if (uimanager.formGiftDay.activeInHierarchy)
            {
                uimanager.formGiftDay.SetActive(false);
                return;
            }
            if (idTab != 1)
            {
                uimanager.PlaySoundClick();
                switch (tab_Prev)
                {
                    // Only the first open form among achievement, daily reward and an idle wheel
                    // is closed per press. When none of them is closed, the home form closes, the
                    // menu opens and the bar closes itself.
                    case 0:
                        ConfigManager.instance.SetMapMenu(3);
                        if (uimanager.formAchievement.isOpened)
                        {
                            uimanager.formAchievement.Close();
                        }
                        else
                            if (uimanager.formDailyReward.isOpened)
                        {
                            uimanager.formDailyReward.Close();
                        }
                        else if (uimanager.formluckyWheel.isOpened && !uimanager.formluckyWheel.isPlaying)
                        {
                            uimanager.formluckyWheel.Close();
                        }
                        else
                        {
                            // Raycasts on the tab bar are turned off and img_HideTabs is shown
                            // before the home form closes.
                            uimanager.formTab.cgForm.blocksRaycasts = false;
                            uimanager.img_HideTabs.gameObject.SetActive(true);
                            uimanager.formHome.Close();
                            uimanager.formMenu.Open();

                            Close();

                        }
                        break;
                    // The inner switch closes the form named by idTab, sets the home form's tab
                    // indexes and opens it. Each case reopens this bar if it is no longer open
                    // afterwards.
                    case 1:
                        switch (idTab)
                        {
                            case 2:
                                // For idTab 2 to 5 the home form's _selectedTabIndex equals idTab;
                                // cases 6 to 9 use 0. Only cases 2 to 4 call SetMapMenu(0).
                                uimanager.formHome._selectedTabIndex = 2;
                                uimanager.formcoins.Close();
                                ConfigManager.instance.SetMapMenu(0);
                                uimanager.formHome.currentTabIndex = 1;
                                uimanager.formHome.Open();
                                if (isOpened == false)
                                {
                                    Open();
                                }

                                break;
                            case 3:
                                uimanager.formHome._selectedTabIndex = 3;
                                uimanager.formShop.Close();
                                ConfigManager.instance.SetMapMenu(0);
                                uimanager.formHome.currentTabIndex = 1;
                                uimanager.formHome.Open();
                                if (isOpened == false)
                                {
                                    Open();
                                }

                                break;
                            case 4:
                                uimanager.formHome._selectedTabIndex = 4;
                                uimanager.formFreeCoins.Close();
                                ConfigManager.instance.SetMapMenu(0);
                                uimanager.formHome.currentTabIndex = 1;
                                uimanager.formHome.Open();
                                if (isOpened == false)
                                {
                                    Open();
                                }
                                break;
                            case 5:
                                uimanager.formHome._selectedTabIndex = 5;
                                uimanager.formStoryPlay.Close();
                                uimanager.formHome.currentTabIndex = 1;
                                uimanager.formHome.Open();
                                if (isOpened == false)
                                {
                                    Open();
                                }

                                break;
                            case 6:
                                uimanager.formHome._selectedTabIndex = 0;
                                uimanager.formVip.Close();
                                uimanager.formHome.currentTabIndex = 1;
                                uimanager.formHome.Open();

                                if (isOpened == false)
                                {
                                    Open();
                                }

                                break;
                            case 7:
                                uimanager.formHome._selectedTabIndex = 0;
                                uimanager.formDailyReward.Close();
                                uimanager.formHome.currentTabIndex = 1;
                                uimanager.formHome.Open();
                                if (isOpened == false)
                                {
                                    Open();
                                }


                                break;
                            case 8:
                                uimanager.formHome._selectedTabIndex = 0;
                                uimanager.formAchievement.Close();
                                uimanager.formHome.currentTabIndex = 1;
                                uimanager.formHome.Open();

                                if (isOpened == false)
                                {
                                    Open();
                                }
                                break;
                            case 9:
                                uimanager.formHome._selectedTabIndex = 0;
                                uimanager.formluckyWheel.Close();
                                uimanager.formHome.currentTabIndex = 1;
                                uimanager.formHome.Open();

                                if (isOpened == false)
                                {
                                    Open();
                                }
                                break;
                            // With the story level popup open, the press clears both booster
                            // checks and closes only the popup, so the map stays. Otherwise
                            // BackHome leaves the map if that form is fully visible, and home is
                            // opened again here either way.
                            case 11:
                                if (uimanager.formStoryPlay.popupLevel.isOpened)
                                {
                                    if (uimanager.formStoryPlay.popupLevel.IsCheckBooster1)
                                    {
                                        uimanager.formStoryPlay.popupLevel.IsCheckBooster1 = false;
                                    }

                                    if (uimanager.formStoryPlay.popupLevel.IsCheckBooster2)
                                    {
                                        uimanager.formStoryPlay.popupLevel.IsCheckBooster2 = false;
                                    }
                                    uimanager.formStoryPlay.popupLevel.Close();
                                }
                                else
                                {
                                    uimanager.formStoryPlay.BackHome();
                                    uimanager.formHome.currentTabIndex = 1;
                                    uimanager.formHome.Open();
                                    if (isOpened == false)
                                    {
                                        Open();
                                    }
                                }
                                break;
                        }
                        break;
                    // Reached from free coins (idTab 4) or the shop (idTab 3); the coins form
                    // opens on its Right tab with the matching _selectedTabIndex.
                    case 2:
                        if (idTab == 4)
                        {
                            uimanager.formcoins._selectedTabIndex = 1;
                            uimanager.formFreeCoins.Close();
                        }
                        else if (idTab == 3)
                        {
                            uimanager.formcoins._selectedTabIndex = 3;
                            uimanager.formShop.Close();
                        }

                        uimanager.formcoins.currentTabIndex = (int)eTabIndex.Right;
                        uimanager.formcoins.Open();
                        break;
                    // From coins or free coins the shop's _selectedTabIndex becomes 1; the shop
                    // then opens on tab 3 in every case.
                    case 3:
                        if (idTab == 2)
                        {
                            uimanager.formShop._selectedTabIndex = 1;
                            uimanager.formcoins.Close();
                        }
                        if (idTab == 4)
                        {
                            uimanager.formShop._selectedTabIndex = 1;
                            uimanager.formFreeCoins.Close();

                        }

                        uimanager.formShop.currentTabIndex = 3;
                        uimanager.formShop.Open();
                        break;
                    // Only idTab 9, the wheel, closes a form here before free coins reopens on tab
                    // 4.
                    case 4:
                        if (idTab == 9)
                        {
                            uimanager.formFreeCoins._selectedTabIndex = 1;
                            uimanager.formluckyWheel.Close();
                        }
                        uimanager.formFreeCoins.currentTabIndex = 4;
                        uimanager.formFreeCoins.Open();
                        break;
                    // 11 is the code OpenShop records when the coins form was opened from the
                    // story map; coins closes and story mode reopens.
                    case 11:
                        uimanager.formcoins.Close();
                        uimanager.formStoryPlay.currentTabIndex = 11;
                        uimanager.formStoryPlay._selectedTabIndex = 1;
                        uimanager.OpenStoryMode();

                        break;
                    // 12 is OpenShop's code for leaving the story map with its level popup open.
                    // Story mode and the popup are reopened, and both booster counts are taken
                    // again from ConfigManager.
                    case 12:
                        uimanager.formcoins.Close();
                        if (uimanager.formShop.isOpened)
                        {
                            uimanager.formShop.Close();
                        }
                        uimanager.formStoryPlay.currentTabIndex = 11;
                        uimanager.formStoryPlay._selectedTabIndex = 1;
                        uimanager.OpenStoryMode();
                        // When booster 1 is checked, the shown count is raised to at least the
                        // stock minus one. With AmountOfBooster1 at 5 and numberOfBooster1 at 2 it
                        // becomes 4; a count already at 4 or more is left alone. An unchecked
                        // booster shows the full stock.
                        if (uimanager.formStoryPlay.popupLevel.IsCheckBooster1)
                        {
                            if (uimanager.formStoryPlay.popupLevel.numberOfBooster1 < configManager.AmountOfBooster1 - 1)
                            {
                                uimanager.formStoryPlay.popupLevel.numberOfBooster1 = configManager.AmountOfBooster1 - 1;
                                uimanager.formStoryPlay.popupLevel.txt_IndexBooster1.text = string.Empty + uimanager.formStoryPlay.popupLevel.numberOfBooster1;
                            }
                        }
                        else
                        {
                            uimanager.formStoryPlay.popupLevel.numberOfBooster1 = configManager.AmountOfBooster1;
                            uimanager.formStoryPlay.popupLevel.txt_IndexBooster1.text = string.Empty + uimanager.formStoryPlay.popupLevel.numberOfBooster1;
                        }
                        // Booster 2 follows the same rule against AmountOfBooster2.
                        if (uimanager.formStoryPlay.popupLevel.IsCheckBooster2)
                        {
                            if (uimanager.formStoryPlay.popupLevel.numberOfBooster2 < configManager.AmountOfBooster2 - 1)
                            {
                                uimanager.formStoryPlay.popupLevel.numberOfBooster2 = configManager.AmountOfBooster2 - 1;
                                uimanager.formStoryPlay.popupLevel.txt_IndexBooster2.text = string.Empty + uimanager.formStoryPlay.popupLevel.numberOfBooster2;
                            }
                        }
                        else
                        {
                            uimanager.formStoryPlay.popupLevel.numberOfBooster2 = configManager.AmountOfBooster2;
                            uimanager.formStoryPlay.popupLevel.txt_IndexBooster2.text = string.Empty + uimanager.formStoryPlay.popupLevel.numberOfBooster2;
                        }
                        uimanager.formStoryPlay.popupLevel.Open();


                        break;
                }
            }
            else
            {
                // Follows the tab_Prev 0 path, but an open VIP form also counts as a form to close
                // first, and img_HideTabs and the raycast change are not applied before leaving
                // home.
                uimanager.PlaySoundClick();
                ConfigManager.instance.SetMapMenu(3);
                if (uimanager.formAchievement.isOpened)
                {
                    uimanager.formAchievement.Close();
                }
                else
                    if (uimanager.formDailyReward.isOpened)
                {
                    uimanager.formDailyReward.Close();
                }
                else if (uimanager.formluckyWheel.isOpened && !uimanager.formluckyWheel.isPlaying)
                {
                    uimanager.formluckyWheel.Close();
                }
                else if(uimanager.formVip.isOpened)
                {
                    uimanager.formVip.Close();
                }
                else
                {
                    uimanager.formHome.Close();
                    uimanager.formMenu.Open();
                    Close();
                }
            }
            
        }
        else
        {
            // Without UIManager only the shop panel is closed.
            GameManager.instance.formShops.ClosePanel();
        }
    }

    /// <summary>
    /// Opens the coins form on tab id. Each open form is closed and leaves a return code in
    /// formcoins._selectedTabIndex: 1 for home, free coins, daily reward, achievement, VIP and
    /// wheel, 3 for the shop, 11 for the story map and 12 for the story map with its popup open.
    /// The checks run in order, so when several forms are open the last match sets the code.
    /// </summary>
    public void OpenShop(int id)
    {
        if (uimanager != null)
        {
            uimanager.PlaySoundClick();
            // While the wheel spins, the whole request is dropped before any form is closed.
            if (uimanager.formluckyWheel.isOpened && uimanager.formluckyWheel.isPlaying) return;
            uimanager.formcoins.indexOpenTab = id;
            uimanager.formcoins.currentTabIndex = (int)eTabIndex.Right;
            {
                if (uimanager.formHome.isOpened)
                {
                    uimanager.formcoins._selectedTabIndex = 1;
                    uimanager.formHome.Close();

                }
                if (uimanager.formShop.isOpened)
                {
                    uimanager.formcoins._selectedTabIndex = 3;
                    uimanager.formShop.Close();
                }
                if (uimanager.formFreeCoins.isOpened)
                {
                    uimanager.formcoins._selectedTabIndex = 1;
                    uimanager.formFreeCoins.Close();
                }
                if (uimanager.formDailyReward.isOpened || uimanager.formAchievement.isOpened)
                {
                    uimanager.formcoins._selectedTabIndex = 1;
                    if (uimanager.formDailyReward.isOpened)
                    {
                        uimanager.formDailyReward.Close();
                    }
                    if (uimanager.formAchievement.isOpened)
                    {
                        uimanager.formAchievement.Close();
                    }
                }
                if (uimanager.formVip.isOpened)
                {
                    uimanager.formcoins._selectedTabIndex = 1;
                    uimanager.formVip.Close();
                }
                if (uimanager.formStoryPlay.isOpened)
                {
                    uimanager.formcoins._selectedTabIndex = 11;
                    if (uimanager.formStoryPlay.popupLevel.isOpened)
                    {
                        uimanager.formcoins._selectedTabIndex = 12;
                        uimanager.formStoryPlay.popupLevel.Close();
                    }
                    uimanager.formStoryPlay.Close();
                }

                // Leaving the wheel opens the coins form directly, without the already-open check
                // used below.
                if (uimanager.formluckyWheel.isOpened)
                {
                    if (uimanager.formluckyWheel.isPlaying) return;
                    uimanager.formcoins._selectedTabIndex = 1;
                    uimanager.formluckyWheel.Close();
                    uimanager.formcoins.Open();
                }
                else
                {
                    // If the coins form is already open, only its tab changes, through SelectTab.
                    if (!uimanager.formcoins.isOpened)
                        uimanager.formcoins.Open();
                    else
                    {
                        uimanager.formcoins.indexOpenTab = id;
                        uimanager.formcoins.SelectTab(id);
                    }
                }
            }
        }
        else
        {
            // Without UIManager the tab is switched only while formShops is not open.
            if (!GameManager.instance.formShops.isOpened)
            {
                GameManager.instance.formShops.indexOpenTab = id;
                GameManager.instance.formShops.SelectTab(id);
            }
        }
       
    }



    /// <summary>
    /// Opens the shop on tab 3 with return code 12, the same code OpenShop records for the story
    /// map with its popup open, then closes the popup and the story form. Uses uimanager directly,
    /// so it must be set.
    /// </summary>
    public void OpenHeroes()
    {

        uimanager.formShop.currentTabIndex = 3;
        uimanager.formShop._selectedTabIndex = 12;
        uimanager.formShop.Open();
        uimanager.formStoryPlay.popupLevel.Close();
        uimanager.formStoryPlay.Close();
    }

    /// <summary>
    /// Opens the free coins form and records return codes the same way as OpenShop: 3 when leaving
    /// the shop and 1 otherwise. Does nothing without uimanager and stops after the click sound
    /// when free coins is already open.
    /// </summary>
    public void OpenFreeCoin()
    {
        if (uimanager != null)
        {
            uimanager.PlaySoundClick();
            if (uimanager.formFreeCoins.isOpened)
            {
                return;
            }
            // Free coins cannot be opened from the story map or while the wheel spins. The press
            // only plays the click sound.
            if (uimanager.formStoryPlay.isOpened || (uimanager.formluckyWheel.isOpened && uimanager.formluckyWheel.isPlaying))
            {
                return;
            }
            else
            {
                // img_light is turned on before any form is closed.
                uimanager.img_light.SetActive(true);
                uimanager.formFreeCoins.currentTabIndex = 4;
                {
                    if (uimanager.formHome.isOpened)
                    {
                        uimanager.formFreeCoins._selectedTabIndex = 1;
                        uimanager.formHome.Close();
                    }
                    if (uimanager.formShop.isOpened)
                    {
                        uimanager.formFreeCoins._selectedTabIndex = 3;
                        uimanager.formShop.Close();
                    }
                    if (uimanager.formDailyReward.isOpened || uimanager.formAchievement.isOpened)
                    {
                        uimanager.formFreeCoins._selectedTabIndex = 1;
                        if (uimanager.formDailyReward.isOpened)
                        {
                            uimanager.formDailyReward.Close();
                        }
                        if (uimanager.formAchievement.isOpened)
                        {
                            uimanager.formAchievement.Close();
                        }
                    }
                    if (uimanager.formVip.isOpened)
                    {
                        uimanager.formFreeCoins._selectedTabIndex = 1;
                        uimanager.formVip.Close();
                    }
                    // Unlike OpenShop, an open coins form is closed here too.
                    if (uimanager.formcoins.isOpened)
                    {
                        uimanager.formFreeCoins._selectedTabIndex = 1;
                        uimanager.formcoins.Close();
                    }
                    if (uimanager.formluckyWheel.isOpened)
                    {
                        // As in OpenShop, a spinning wheel blocks the switch.
                        if (uimanager.formluckyWheel.isPlaying) return;
                        uimanager.formFreeCoins._selectedTabIndex = 1;
                        uimanager.formluckyWheel.Close();
                        uimanager.formFreeCoins.Open();
                    }
                    else
                    {
                        uimanager.formFreeCoins.Open();
                    }
                }
            }
        }     
    }
    /// <summary>
    /// Only defers to the base class.
    /// </summary>
    public override void Close()
    {
        base.Close();
    }
}
