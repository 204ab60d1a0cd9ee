/*
 * Keeps the first instance to start as a static access point to lstbtn_Transform.
 */
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
    public static SpriteManager instance;
    public Sprite[] lstbtn_Transform;
    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
