/*
 * Leaderboard form that slides its bottom panel in on Open. Close acts only once the form is fully
 * visible (alpha 1); it then slides the panel out and returns to the home form.
 */
using UnityEngine;
using UnityEngine.UI;

public class FormLeaderBoard :FormBase
{   

    public GeAnimBottom animBottom;

    public override void Open()
    {
        
        animBottom.MoveIn();
        base.Open();
    }

    protected override void Update()
    {
        base.Update();

    }
    public override void Close()
    {
        if(cgForm.alpha == 1)
        {
            UIManager.instance.PlaySoundClick();
            animBottom.MoveOut();
            UIManager.instance.formHome.Open();
            base.Close();
        }
    }
    public void CloseForm()
    {
        Close();
        
    }
}
