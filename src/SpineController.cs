/*
 * Holds Spine animation names chosen in the inspector for a character's idle, skill, melee,
 * transform and block moves.
 */
using Spine.Unity;
using UnityEngine;

public class SpineController : MonoBehaviour
{
    public static SpineController instance;
    [SpineAnimation()] public string idle;
    [SpineAnimation()] public string tuSkillKame;
    [SpineAnimation()] public string skillKame;
    [SpineAnimation()] public string skill2;
    [SpineAnimation()] public string skill3;
    [SpineAnimation()] public string skillMelee_1;
    [SpineAnimation()] public string skillMelee_2;
    [SpineAnimation()] public string skillMelee_3;
    [SpineAnimation()] public string transform;
    [SpineAnimation()] public string block;
    [SpineAnimation()] public string tuSkill4;
    [SpineAnimation()] public string skill4;
    [SpineAnimation()] public string skillMore;
    private void Start()
    {
        // Set in Start, so the field stays null until Start runs, and each later instance
        // overwrites the earlier one.
        instance = this;
    }
}
