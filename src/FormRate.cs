using UnityEngine;

/// <summary>
/// Asks for a store rating; rating it stops the prompt ("rated" = 1).
/// </summary>
public class FormRate : FormBase
{
    public void OnClickRate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.herobattle");
        PlayerPrefs.SetInt("rated", 1);
        CC_Interface.Current.CheckRateApp();
        Close();
    }
}
