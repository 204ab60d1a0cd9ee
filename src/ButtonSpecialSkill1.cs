/*
 * First special-skill button, adding nothing to ButtonSkillBase beyond its type.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class ButtonSpecialSkill1 : ButtonSkillBase
{
    public override void Awake()
    {
        base.Awake();
    }
}
