/*
 * Skill button that starts active only when the ConfigManager character level is positive.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class ButtonTransform : ButtonSkillBase
{
    public override void Awake()
    {
        // Set before base.Awake runs: an LvChar of 0 or less gives false, and 1 or more gives
        // true.
        isActived = ConfigManager.instance.LvChar > 0 ? true : false;
        base.Awake();
    }

    public override void SetEnableBtn(bool isActived) 
    {
        base.SetEnableBtn(isActived);
    }

}
