using UnityEngine;

/// <summary>
/// Cross-promotion of another game; once dismissed it is not offered again ("push" = 1).
/// </summary>
public class FormDownload : FormBase
{
    public string linkDownload = "https://play.google.com/store/apps/developer?id=examplestudio";

    public void OnClickDownload()
    {
        Application.OpenURL(linkDownload);
        Close();
    }

    public override void Close()
    {
        PlayerPrefs.SetInt("push", 1);
        base.Close();
    }
}
