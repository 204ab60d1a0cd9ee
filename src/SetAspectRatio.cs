using UnityEngine;

/// <summary>
/// Screen layout index from the aspect ratio: 1 (4:3) up to 6 (wider than 2:1, notch screens).
/// </summary>
public class SetAspectRatio : MonoBehaviour
{
    public static SetAspectRatio current;

    public int indexScreen;

    void Awake()
    {
        current = this;
        float aspect = (float)Screen.width / Screen.height;
        if (aspect < 1.4f) indexScreen = 1;
        else if (aspect < 1.55f) indexScreen = 2;
        else if (aspect < 1.7f) indexScreen = 3;
        else if (aspect < 1.85f) indexScreen = 4;
        else if (aspect < 2.05f) indexScreen = 5;
        else indexScreen = 6;
    }
}
