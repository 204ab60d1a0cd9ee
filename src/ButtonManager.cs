using UnityEngine;

/// <summary>
/// Parent of the skill buttons: gives each its starting enabled state.
/// </summary>
public class ButtonManager : MonoBehaviour
{
    public void EnableBtnOnstart()
    {
        foreach (ButtonSkillBase btn in GetComponentsInChildren<ButtonSkillBase>(true))
        {
            btn.SetEnableBtn(btn.isActived);
        }
    }
}
