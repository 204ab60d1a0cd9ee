using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match HUD: the hero's health and mana bars follow "changehealth" and "changemana".
/// </summary>
public class FormInfor : cfxNotificationIntegratedReceiver
{
    public Image img_HealthPL;
    public Image img_ManaPL;
    public Text nameChar;
    public GameObject obj_NotEnoughMana;

    void Awake()
    {
        subscribeTo("changehealth");
        subscribeTo("changemana");
    }

    /// <summary>
    /// Shows the HUD and its bars after delay seconds.
    /// </summary>
    public IEnumerator IEStartShow(float delay)
    {
        yield return new WaitForSeconds(delay);
        gameObject.SetActive(true);
        OnNotification("changehealth");
        OnNotification("changemana");
    }

    public override void OnNotification(string notificationName)
    {
        GameView gameView = GameView.instance;
        if (notificationName == "changehealth")
        {
            img_HealthPL.fillAmount = gameView.Health / gameView.MaxHealth;
        }
        else if (notificationName == "changemana")
        {
            img_ManaPL.fillAmount = gameView.Mana / gameView.MaxManaPL;
        }
    }

    /// <summary>
    /// The notice stays for 1 s.
    /// </summary>
    public void ShowNotEnoughMana()
    {
        obj_NotEnoughMana.SetActive(true);
        CancelInvoke("HideNotEnoughMana");
        Invoke("HideNotEnoughMana", 1f);
    }

    void HideNotEnoughMana()
    {
        obj_NotEnoughMana.SetActive(false);
    }
}
