/*
 * Final-skill button that inherits all of its behaviour from ButtonSkillBase.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class ButtonSkillFinal : ButtonSkillBase
{
    public override void Awake()
    {
        base.Awake();
    }

}
