using System;

/// <summary>
/// The match's level: soBoss is its number of enemies (it multiplies the win gold).
/// </summary>
[Serializable]
public class LevelData
{
    public int soBoss;
}
