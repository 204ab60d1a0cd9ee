using UnityEngine;

/// <summary>
/// Screen effect: shown on a special hit for timeEff seconds, hidden again on revive.
/// </summary>
public class EventAnimator : MonoBehaviour
{
    public GameObject obj_Eff;
    public float timeEff = 0.3f;

    public void OnStartEff()
    {
        obj_Eff.SetActive(true);
        Invoke("OnCompleteEff", timeEff);
    }

    public void OnCompleteEff()
    {
        obj_Eff.SetActive(false);
    }
}
