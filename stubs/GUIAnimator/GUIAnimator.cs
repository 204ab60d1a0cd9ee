// Stand-in for GUI Animator for Unity UI (GEAnim, GEAnimSystem): a plain stand-in; MoveIn shows, MoveOut hides at once.
using UnityEngine;
using UnityEngine.UI;

public enum eGUIMove { Self }

public class GEAnim : MonoBehaviour
{
    public void MoveIn() { gameObject.SetActive(true); }

    public void MoveOut() { gameObject.SetActive(false); }

    public void MoveIn(eGUIMove move) { MoveIn(); }

    public void MoveOut(eGUIMove move) { MoveOut(); }
}

public class GEAnimSystem
{
    public static readonly GEAnimSystem Instance = new GEAnimSystem();

    /// Sets interactable on the Button of trans and, recursively, of its children.
    public void EnableButton(Transform trans, bool enable)
    {
        Button button = trans.GetComponent<Button>();
        if (button != null) button.interactable = enable;
        for (int i = 0; i < trans.childCount; i++)
        {
            EnableButton(trans.GetChild(i), enable);
        }
    }
}
