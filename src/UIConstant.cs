/// <summary>
/// PlayerPrefs keys and the texts of the info popups.
/// </summary>
public static class UIConstant
{
    public static class GlobalData
    {
        public const string key_gold = "key_gold";
        public const string key_gem = "key_gem";
        public const string key_VipCurrent = "key_vip_current";
        public const string idChar = "id_char";
        public const string chapterCurrent = "chapter_current";
        /// <summary>Prefix; the chapter number is appended.</summary>
        public const string levelCurrent = "level_current_";
        /// <summary>Prefix; the chapter number is appended.</summary>
        public const string levelPre = "level_pre_";
        public const string opened_pack1 = "opened_pack1";
        public const string opened_pack2 = "opened_pack2";
        public const string opened_pack3 = "opened_pack3";
        public const string first_purDone = "first_purDone";
        public const string great_purDone = "great_purDone";
        public const string ultra_purDone = "ultra_purDone";
        public const string countLosePack1 = "count_lose_pack1";
        public const string countLosePack2 = "count_lose_pack2";
        public const string countLosePack3 = "count_lose_pack3";
        /// <summary>1 once today's 7-day gift is claimed; 0 again on a new day.</summary>
        public const string gifted_Day = "gifted_day";

        public const string notEnoughCoin = "Not Enough Gold!";
        public const string buy_goldSuccess = "Buy Gold Successfully!";
        public const string RewardAchievementSuccess = "Reward Claimed Successfully!";
        public const string RewardedVideo = "Thanks for watching!\n You got your reward";
        public const string rewardLikePage = "Thanks for liking our page!\n You have received 200 coins";
    }
}
