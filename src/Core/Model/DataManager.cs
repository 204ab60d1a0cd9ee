using UnityEngine;

namespace Core.Model
{
    /// <summary>
    /// Per-hero save data kept in PlayerPrefs: the selected hero, its transform level and unlock flag.
    /// </summary>
    public static class DataManager
    {
        /// <summary>
        /// The selected hero id stored under key; hero 1 when nothing is saved.
        /// </summary>
        public static int GetIndexHero(string key)
        {
            return PlayerPrefs.GetInt(key, 1);
        }

        public static void SetIndexHero(string key, int idHero)
        {
            PlayerPrefs.SetInt(key, idHero);
        }

        public static int GetLevelCharacter(int idHero)
        {
            return PlayerPrefs.GetInt("levelCharacter_" + idHero, 0);
        }

        public static void SetLevelCharacter(int idHero, int lv)
        {
            PlayerPrefs.SetInt("levelCharacter_" + idHero, lv);
        }

        /// <summary>
        /// 1 when the hero is unlocked, 0 otherwise.
        /// </summary>
        public static int GetUnlockTransform(int idHero)
        {
            return PlayerPrefs.GetInt("unlockTransform_" + idHero, 0);
        }

        public static void SetUnlockTrans(int idHero, int v)
        {
            PlayerPrefs.SetInt("unlockTransform_" + idHero, v);
        }
    }
}
