/*
 * Scales a health-bar sprite along x to the health percent and shifts it: 100 leaves it at x 0 and
 * scale 1, while 50 gives x -0.08 and scale 0.5.
 */
using UnityEngine;

public class HPBar : MonoBehaviour
{

    public SpriteRenderer m_CurrentHpBar;

    public float m_CurrentPercent = 100f;

    public void SetCurrentPercentHP(float per)
    {
        m_CurrentPercent = per;
        // Expects a percent from 0 to 100, so 0 gives x -0.16 and scale 0.
        float ratioPercent = per / 100f;
        float Length = 0.32f;
        float xMin = -Length / 2;
        float xMax = 0f;
        float x = xMin + ((xMax - xMin) * ratioPercent);
        m_CurrentHpBar.transform.localPosition = new Vector3(x, 0, 0);
        m_CurrentHpBar.transform.localScale = new Vector3(ratioPercent, 1, 1);
    }
}
