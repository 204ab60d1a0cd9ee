using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A stage button on the story map. Its level is its index in FormStoryPlay.lstBtnLevel (or
/// lstBtnLevelVegeta).
/// </summary>
public class ButtonLevel : MonoBehaviour
{
    public Image imgBtn;
    public bool isUnlocked;

    /// <summary>
    /// Unlocked state (FormStoryPlay sets the sprite).
    /// </summary>
    public void Open()
    {
        isUnlocked = true;
    }

    /// <summary>
    /// Locked state: the plain button sprite.
    /// </summary>
    public void Close()
    {
        isUnlocked = false;
        imgBtn.overrideSprite = null;
    }

    /// <summary>
    /// Press: opens the stage popup of this level.
    /// </summary>
    public void OnClick()
    {
        if (!isUnlocked)
        {
            return;
        }
        FormStoryPlay story = UIManager.instance.formStoryPlay;
        int id = Array.IndexOf(story.lstBtnLevel, this);
        if (id < 0)
        {
            id = Array.IndexOf(story.lstBtnLevelVegeta, this);
        }
        story.LoadDataBossLevel(id);
    }
}
