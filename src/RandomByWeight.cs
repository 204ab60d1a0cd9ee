using UnityEngine;

/// <summary>
/// Weighted random picks.
/// </summary>
public class RandomByWeight : MonoBehaviour
{
    /// <summary>
    /// Index 0-5 drawn with the given weights; 5 when all weights are 0.
    /// </summary>
    public int RandomSixElement(int w0, int w1, int w2, int w3, int w4, int w5)
    {
        int[] weights = { w0, w1, w2, w3, w4, w5 };
        int total = w0 + w1 + w2 + w3 + w4 + w5;
        if (total <= 0)
        {
            return 5;
        }
        int r = Random.Range(0, total);
        for (int i = 0; i < weights.Length; i++)
        {
            if (r < weights[i])
            {
                return i;
            }
            r -= weights[i];
        }
        return 5;
    }
}
