using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The match scene.
    /// </summary>
    public static void GamePlay()
    {
        SceneFill.Root = Obj("Canvas", null, typeof(Canvas)).transform;
        Obj("SetAspectRatio", null, typeof(SetAspectRatio));
        SceneFill.Fill();
    }
}
