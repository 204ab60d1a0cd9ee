using System.Collections;
using UnityEngine;

/// <summary>
/// The wheel spinner on the lucky wheel form: a spin runs timeSpin seconds, then lands on a prize
/// 0-7 at random and hands it to FormLuckyWheel.Reward. A new spin is refused while one plays.
/// </summary>
public class LuckyWheel : MonoBehaviour
{
    public float timeSpin = 3f;

    /// <summary>
    /// The free spin button.
    /// </summary>
    public void SpinFree()
    {
        if (Spin())
        {
            ConfigManager.instance.SpinWheelFree++;
        }
    }

    /// <summary>
    /// A spin paid by a rewarded video.
    /// </summary>
    public void SpinVideo()
    {
        if (Spin())
        {
            ConfigManager.instance.SpinWheelVideo++;
        }
    }

    bool Spin()
    {
        FormLuckyWheel form = GetComponent<FormLuckyWheel>();
        if (form.isPlaying)
        {
            return false;
        }
        form.IsPlaying(true);
        StartCoroutine(IESpin(form));
        return true;
    }

    IEnumerator IESpin(FormLuckyWheel form)
    {
        yield return new WaitForSeconds(timeSpin);
        form.Reward(Random.Range(0, 8));
        form.IsPlaying(false);
    }
}
