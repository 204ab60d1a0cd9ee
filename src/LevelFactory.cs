using DragonWarrior2.LevelManager;
using LitJson;

/// <summary>
/// Builds a Level from the "leveldata" JSON: an array of entries with chapter, level, countEnemy,
/// idEnemy, coin, bonus, percent and firstBonus.
/// </summary>
public class LevelFactory
{
    /// <summary>
    /// The entry for that level index and chapter; an empty Level when there is none.
    /// </summary>
    public Level LoadDataBoss(JsonData json, int levelIndex, int chapter)
    {
        Level level = new Level();
        for (int i = 0; i < json.Count; i++)
        {
            JsonData e = json[i];
            if ((int)e["chapter"] != chapter || (int)e["level"] != levelIndex)
            {
                continue;
            }
            level.countEnemyInLevel = (int)e["countEnemy"];
            for (int j = 0; j < e["idEnemy"].Count; j++)
            {
                level.lstidEnemy.Add((int)e["idEnemy"][j]);
            }
            level.RewardCoin = (int)e["coin"];
            level.RewardBonus = (string)e["bonus"];
            level.RewardPercent = (string)e["percent"];
            level.FirstBonus = (int)e["firstBonus"];
            break;
        }
        return level;
    }
}
