/*
 * Melee attack button that adds nothing to ButtonSkillBase; Awake only calls the base.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class ButtonAtkMelee : ButtonSkillBase
{
    public override void Awake()
    {
        base.Awake();
    }
 
}
