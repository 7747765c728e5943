using System.Runtime.CompilerServices;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// The player's identity, experience, last known rank and skills, each saved under its own name.
    /// </summary>
    public static class PlayerSkillsPrefs
    {
        public static string Nick { get { return PlayerPrefs.GetString("Nick"); } set { PlayerPrefs.SetString("Nick", value); } }
        public static string UniqueGuid { get { return PlayerPrefs.GetString("UniqueGuid"); } set { PlayerPrefs.SetString("UniqueGuid", value); } }

        public static int ExperiencePoints { get { return Get(); } set { Set(value); } }
        public static int Rank { get { return Get(); } set { Set(value); } }
        public static int ShootAccuracy { get { return Get(); } set { Set(value); } }
        public static int AttackResistance { get { return Get(); } set { Set(value); } }
        public static int MovingSpeed { get { return Get(); } set { Set(value); } }
        public static int SkillPoints { get { return Get(); } set { Set(value); } }

        private static int Get([CallerMemberName] string key = null)
        {
            return PlayerPrefs.GetInt(key);
        }

        private static void Set(int value, [CallerMemberName] string key = null)
        {
            PlayerPrefs.SetInt(key, value);
        }
    }
}
