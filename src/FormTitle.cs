using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The title over the match: idTitle 0 the intro (its Animator state "StartTitle" ends in
/// AnimEvent.EndStartAnim), 1 win, 2 lose.
/// </summary>
public class FormTitle : FormBase
{
    static readonly string[] lstTitle = { "READY... FIGHT!", "YOU WIN", "YOU LOSE" };
    public int idTitle;
    public Text txt_Title;

    public override void Open()
    {
        base.Open();
        txt_Title.text = lstTitle[idTitle];
        if (idTitle == 0)
        {
            GetComponent<Animator>().Play("StartTitle");
        }
    }
}
