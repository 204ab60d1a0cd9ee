using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A skill button (on an object with a Button): a press sends idSkill to the hero while the button
/// is enabled. Ids: 0 melee, 1 single, 2 multi, 3 special 1, 4 special 2, 5 final, 6 transform.
/// </summary>
public class ButtonSkillBase : MonoBehaviour
{
    public int idSkill;
    public bool isActived = true;
    Button btn;

    public virtual void Awake()
    {
        btn = GetComponent<Button>();
    }

    public virtual void SetEnableBtn(bool isActived)
    {
        this.isActived = isActived;
        btn.interactable = isActived;
    }

    public void OnClickSkill()
    {
        if (isActived)
        {
            GameView.instance.playerView.ActionSkill(idSkill);
        }
    }

    /// <summary>
    /// Hold (1) or release (0) of the block.
    /// </summary>
    public void OnBlock(int stt)
    {
        GameView.instance.playerView.Block(stt);
    }
}
