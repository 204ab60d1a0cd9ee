using System.Collections.Generic;

namespace DragonWarrior2.LevelManager
{
    /// <summary>
    /// One story level: its enemies and rewards, read from Resources "leveldata".
    /// </summary>
    public class Level
    {
        public int countEnemyInLevel;
        public List<int> lstidEnemy = new List<int>();
        public int RewardCoin;
        /// <summary>"gem-booster1-booster2-capsule1-capsule2"</summary>
        public string RewardBonus;
        /// <summary>Drop weights "gem-booster1-booster2-capsule1-capsule2-nothing"</summary>
        public string RewardPercent;
        public int FirstBonus;
    }
}
