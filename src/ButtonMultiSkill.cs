/*
 * Multi-skill button with no behaviour of its own beyond ButtonSkillBase.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class ButtonMultiSkill : ButtonSkillBase 
{
    public override void Awake()
    {
        base.Awake();
    }

}
