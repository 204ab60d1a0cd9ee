/*
 * Single-skill button; Awake only forwards to the ButtonSkillBase setup.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class ButtonSingleSkill : ButtonSkillBase 
{

    public override void Awake()
    {
        base.Awake();
    }

}
