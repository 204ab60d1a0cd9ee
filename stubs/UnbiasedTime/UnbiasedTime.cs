// Stand-in for the Unbiased Time plugin: a plain stand-in; Now() is the system clock.
using System;
using UnityEngine;

public class UnbiasedTime : MonoBehaviour
{
    static UnbiasedTime instance;

    public static UnbiasedTime Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("UnbiasedTimeSingleton");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<UnbiasedTime>();
            }
            return instance;
        }
    }

    public DateTime Now() { return DateTime.Now; }
}
