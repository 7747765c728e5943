/*
 * Keeps the player's values in PlayerPrefs, each under a key equal to the property's name, which
 * GamePrefs can also read. An unset int reads 0 and an unset string reads empty. No setter here
 * calls PlayerPrefs.Save, unlike GamePrefs.SetString.
 */
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// The player's identity, experience, last known rank and skills, each saved under its own name.
    /// </summary>
    public static class PlayerSkillsPrefs
    {
        public static string Nick
        {
            get { return PlayerPrefs.GetString("Nick"); }
            set { PlayerPrefs.SetString("Nick", value); }
        }

        public static string UniqueGuid
        {
            get { return PlayerPrefs.GetString("UniqueGuid"); }
            set { PlayerPrefs.SetString("UniqueGuid", value); }
        }

        public static int ExperiencePoints
        {
            // The stored total from which LevelFunction works out the level, e.g. 0 exp gives
            // level 0.
            get { return PlayerPrefs.GetInt("ExperiencePoints"); }
            set { PlayerPrefs.SetInt("ExperiencePoints", value); }
        }

        public static int Rank
        {
            get { return PlayerPrefs.GetInt("Rank"); }
            set { PlayerPrefs.SetInt("Rank", value); }
        }

        public static int ShootAccuracy
        {
            get { return PlayerPrefs.GetInt("ShootAccuracy"); }
            set { PlayerPrefs.SetInt("ShootAccuracy", value); }
        }

        public static int AttackResistance
        {
            get { return PlayerPrefs.GetInt("AttackResistance"); }
            set { PlayerPrefs.SetInt("AttackResistance", value); }
        }

        public static int MovingSpeed
        {
            get { return PlayerPrefs.GetInt("MovingSpeed"); }
            set { PlayerPrefs.SetInt("MovingSpeed", value); }
        }

        public static int SkillPoints
        {
            get { return PlayerPrefs.GetInt("SkillPoints"); }
            set { PlayerPrefs.SetInt("SkillPoints", value); }
        }
    }
}
