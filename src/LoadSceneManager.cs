using UnityEngine;

/// <summary>
/// Survives scene loads (UIManager creates it after the first menu frame). It keeps the win and
/// lose counters seen in the menu, so back from a match it can tell how the match ended.
/// isCheckShowRemove is nonzero when PopupRemoveDown should offer to keep the level.
/// </summary>
public class LoadSceneManager : MonoBehaviour
{
    public static LoadSceneManager current;

    public int isCheckShowRemove;

    bool isInGame;
    int countWin;
    int countLose;

    void Awake()
    {
        if (current != null && current != this)
        {
            Destroy(gameObject);
            return;
        }
        current = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (UIManager.instance == null)
        {
            isInGame = true;
        }
        else if (!isInGame)
        {
            countWin = ConfigManager.instance.CountMatchWin;
            countLose = ConfigManager.instance.CountMatchLose;
        }
    }

    /// <summary>
    /// False unless a match was played since the menu was last shown. A win moves the current
    /// level on to the next stage; a counted loss moves it one level down and sets isCheckShowRemove.
    /// </summary>
    public bool CheckBackFromGame()
    {
        if (!isInGame)
        {
            return false;
        }
        isInGame = false;
        isCheckShowRemove = 0;
        ConfigManager config = ConfigManager.instance;
        if (config.CountMatchWin > countWin)
        {
            config.LevelCurrent = Mathf.Max(config.LevelCurrent, Mathf.Min(config.LevelSelected + 1, config.LevelMax));
        }
        else if (config.CountMatchLose > countLose && config.LevelCurrent > 0)
        {
            config.LevelCurrent--;
            isCheckShowRemove = 1;
        }
        return true;
    }
}
