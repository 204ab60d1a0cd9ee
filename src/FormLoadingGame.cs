/*
 * Loading screen that cycles a LOADING label through zero to three dots every half second while it
 * is enabled. When isLoadingScene is set, it loads nameSceneWantLoad asynchronously after a
 * one-second wait.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FormLoadingGame : FormBase
{
    public bool isLoadingScene;
    public string nameSceneWantLoad = "Menu";

    public Text txt_Dot;

    int numdot;

    public override void Open()
    {
        
        base.Open();
        InvokeRepeating("Eff", 0.1f, 0.85f);
        if (isLoadingScene)
        {
            StartCoroutine(loadAsync(nameSceneWantLoad));
        }
    }
    /// <summary>
    /// The dot ticker is tied to enable and disable, so it starts 0.5 s after the object is enabled
    /// and stops when it is disabled.
    /// </summary>
    private void OnEnable()
    {
        InvokeRepeating("loadingplay", 0.5f, 0.5f);
    }
    private void OnDisable()
    {
        CancelInvoke("loadingplay");
    }
    public void Eff()
    {
        StartCoroutine(EffectText());
    }

    private void loadingplay()
    {
        // numdot runs 0, 1, 2, 3 and then wraps. For example, at 3 the text is "LOADING..." and
        // the modulo sets numdot back to 0.
        switch (numdot)
        {
            case 0:
                txt_Dot.text = "LOADING";
                break;
            case 1:
                txt_Dot.text = "LOADING.";
                break;
            case 2:
                txt_Dot.text = "LOADING..";
                break;
            case 3:
                txt_Dot.text = "LOADING...";
                break;
            default:
                break;
        }
        numdot++;
        numdot = numdot % 4;
    }
    IEnumerator EffectText()
    {
        string txt_ = "";
        foreach (char c in txt_)
        {
            txt_Dot.text += c;
            yield return new WaitForSeconds(0.2f);
        }
    }
    IEnumerator loadAsync(string levelName)
    {
        yield return new WaitForSeconds(1);
        AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);
        while (!operation.isDone)
        {
            // Unity's async load progress stops at 0.9 until activation, so dividing by 0.9 maps
            // that point to 1.
            float progress = Mathf.Clamp01(operation.progress / .9f);
            yield return operation.isDone;
        }
    }
    public override void Close()
    {
        // Stops the Eff repeats started in Open; loadingplay is stopped separately in OnDisable.
        CancelInvoke("Eff");
        base.Close();
    }
}
