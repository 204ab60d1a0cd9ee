/*
 * Lucky wheel popup. Opening blocks home input and raises the tab blocker for 0.7 s while the spin
 * panel moves in. While a spin runs, IsPlaying keeps the blocker up and CloseWheel does nothing.
 * Reward grants one of eight prizes by index through ConfigManager and MissionVIP.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ShadowWarriors2.Data;
using System.Collections.Generic;
using Core.Model;

public class FormLuckyWheel : FormBase
{

    public bool isPlaying;

    public GEAnimSpin animSpin;


    public override void Open()
    {
        UIManager.instance.formHome.cgForm.blocksRaycasts = false;
        UIManager.instance.img_HideTabs.gameObject.SetActive(true);
        animSpin.MoveIn();
        base.Open();
        StartCoroutine(DelayOpenblockform());
    }
    IEnumerator DelayOpenblockform()
    {
        yield return new WaitForSeconds(0.7f);
        UIManager.instance.formHome.cgForm.blocksRaycasts = true;
        UIManager.instance.img_HideTabs.gameObject.SetActive(false);
    }

    public override void Close()
    {
        animSpin.MoveOut();
        base.Close();
    }
    public void CloseWheel()
    {
        // Two guards apply: no spin may be running, and the form must be fully shown (alpha 1).
        // Only then does the wheel close and the home form reopen.
        if(!isPlaying)
        if (cgForm.alpha == 1)
        {
            Close();
            UIManager.instance.PlaySoundClick();
            UIManager.instance.formHome.Open();
        }
    }
    public void CloseWheelDone()
    {
        // The tab bar's back action runs only when the blocker is down, that is, when no spin or
        // opening delay is in progress.
        if(!UIManager.instance.img_HideTabs.gameObject.activeInHierarchy)
        {
            UIManager.instance.formTab.OnClickBack();
        }
    }
    public void WatchToSpin()
    {
        CC_Interface.Current.ShowVideoAd(1);
    }
    public void IsPlaying(bool isPlay)
    {
        // The tab blocker follows the spin state, so tabs stay unclickable for as long as the
        // wheel turns.
        isPlaying = isPlay;
        
        if(isPlaying)
        {
            UIManager.instance.img_HideTabs.gameObject.SetActive(true);
        }
        else
        {
            UIManager.instance.img_HideTabs.gameObject.SetActive(false);
        }
    }
    public void Reward(int id)
    {
        // Valid ids are 0 to 7; any other id grants nothing. Level prizes also raise OpenSSJGoku,
        // and gold prizes also raise CoinEarn by the same amount. For example, id 4 adds 2 to both
        // LvChar and OpenSSJGoku.
        switch (id)
        {
            case 0:
                ConfigManager.instance.LvChar++;
                MissionVIP.instance.OpenSSJGoku ++;
                break;
            case 1:
                ConfigManager.instance.AmountOfBooster2 ++;
                break;
            case 2:
                ConfigManager.instance.Gold += 200;
                MissionVIP.instance.CoinEarn += 200;
                break;
            case 3:
                ConfigManager.instance.Beans ++;
                break;
            case 4:
                ConfigManager.instance.LvChar += 2;
                MissionVIP.instance.OpenSSJGoku += 2;
                break;
            case 5:
                ConfigManager.instance.Gem += 2;
                break;
            case 6:
                ConfigManager.instance.AmountOfBooster1 ++;
                break;
            case 7:
                ConfigManager.instance.Gold += 500;
                MissionVIP.instance.CoinEarn += 500;
                break;
        }
    }
}
