/*
 * Second special-skill button; its Awake only defers to ButtonSkillBase.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class ButtonSpecialSkill2 : ButtonSkillBase
{

    public override void Awake()
    {
        base.Awake();
    }

}
