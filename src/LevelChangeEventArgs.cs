/*
 * Event payload for a level and chapter change that carries both the new and the previous values,
 * set once in the constructor and read-only from outside.
 */
using System;

public class LevelChangeEventArgs : EventArgs
{

    /// <summary>
    /// The arguments alternate new then old, level first and chapter second, so callers must keep
    /// this order.
    /// </summary>
    public LevelChangeEventArgs(int newLevel, int oldLevel, int newChapter, int oldChapter)
    {
        this.NewLevel = newLevel;
        this.OldLevel = oldLevel;
        this.NewChapter = newChapter;
        this.OldChapter = oldChapter;
    }

    public int NewLevel
    {
        get; private set;
    }

    public int OldLevel
    {
        get; private set;
    }

    public int NewChapter
    {
        get; private set;
    }

    public int OldChapter
    {
        get; private set;
    }

}
