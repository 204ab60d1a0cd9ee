namespace ShadowWarriors2.Data
{
    /// <summary>
    /// One daily task. Type: 0 matches played, 1 matches won, 2 free wheel spins, 3 video wheel spins.
    /// </summary>
    public class DailyReward
    {
        public string StrInfor;
        public int Type;
        public int ValueMax;
        /// <summary>50 or more pays gold, less pays gems.</summary>
        public int GiftReward;
        public int IsReveal;
        public int IsClaim;
    }
}
