using UnityEngine;

/// <summary>
/// Cross-promotion of another game; once dismissed it is not offered again ("push" = 1).
/// </summary>
public class FormDownload : FormBase
{
    public override void Close()
    {
        PlayerPrefs.SetInt("push", 1);
        base.Close();
    }
}
