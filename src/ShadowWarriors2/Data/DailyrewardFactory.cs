using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace ShadowWarriors2.Data
{
    /// <summary>
    /// Loads and saves the daily task list in PlayerPrefs.
    /// </summary>
    public class DailyrewardFactory
    {
        public const string KEY = "daily_reward_list";

        /// <summary>
        /// The saved list, or the default tasks when nothing is saved.
        /// </summary>
        public List<DailyReward> Load()
        {
            string json = PlayerPrefs.GetString(KEY, string.Empty);
            if (json != string.Empty)
            {
                return JsonMapper.ToObject<List<DailyReward>>(json);
            }
            return new List<DailyReward>
            {
                new DailyReward { StrInfor = "Play 3 matches", Type = 0, ValueMax = 3, GiftReward = 100 },
                new DailyReward { StrInfor = "Win 2 matches", Type = 1, ValueMax = 2, GiftReward = 5 },
                new DailyReward { StrInfor = "Spin the lucky wheel once", Type = 2, ValueMax = 1, GiftReward = 150 },
                new DailyReward { StrInfor = "Watch a video to spin the wheel", Type = 3, ValueMax = 1, GiftReward = 3 },
                new DailyReward { StrInfor = "Play 10 matches", Type = 0, ValueMax = 10, GiftReward = 300 },
                new DailyReward { StrInfor = "Win 5 matches", Type = 1, ValueMax = 5, GiftReward = 10 }
            };
        }

        /// <summary>
        /// Marks task id claimed and saves the whole list.
        /// </summary>
        public void SaveClaim(int id, List<DailyReward> lst)
        {
            lst[id].IsClaim = 1;
            PlayerPrefs.SetString(KEY, JsonMapper.ToJson(lst));
        }
    }
}
