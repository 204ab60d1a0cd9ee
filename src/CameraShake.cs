using UnityEngine;

/// <summary>
/// On the main camera: gives the visible world size and shakes the camera.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public static CameraShake instance;
    public static float CAMERA_WIDTH;
    public static float CAMERA_HEIGHT;

    Vector3 posOrigin;
    float timeShake;
    float amountShake;

    void Awake()
    {
        instance = this;
        Camera cam = GetComponent<Camera>();
        CAMERA_HEIGHT = 2f * cam.orthographicSize;
        CAMERA_WIDTH = CAMERA_HEIGHT * cam.aspect;
        posOrigin = transform.localPosition;
    }

    /// <summary>
    /// Shakes by up to amount / 50 world units for duration seconds of real time.
    /// </summary>
    public void ShakeCamera(float amount, float duration)
    {
        amountShake = amount * 0.02f;
        timeShake = duration;
    }

    void Update()
    {
        if (timeShake <= 0)
        {
            return;
        }
        timeShake -= Time.unscaledDeltaTime;
        Vector3 offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * amountShake;
        transform.localPosition = timeShake > 0 ? posOrigin + offset : posOrigin;
    }
}
