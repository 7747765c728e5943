/*
 * Reads and writes the menu settings in PlayerPrefs, each under a key equal to its property's
 * name. Bools are stored as int 1 or 0, and an unset float reads 0. None of the setters calls
 * PlayerPrefs.Save.
 */
using UnityEngine;

namespace Assets.Scripts.Player
{
    /// <summary>
    /// The menu's settings. An unset quality or location reads as an empty string.
    /// </summary>
    public static class PlayerSettingsPrefs
    {
        public static string GraphicsQuality
        {
            get { return PlayerPrefs.GetString("GraphicsQuality"); }
            set { PlayerPrefs.SetString("GraphicsQuality", value); }
        }

        public static string LocationChoosen
        {
            get { return PlayerPrefs.GetString("LocationChoosen"); }
            set { PlayerPrefs.SetString("LocationChoosen", value); }
        }

        public static bool HasFireStandardPlacement
        {
            // Only a stored 1 reads as true, so an unset key reads false.
            get { return PlayerPrefs.GetInt("HasFireStandardPlacement") == 1; }
            set { PlayerPrefs.SetInt("HasFireStandardPlacement", value ? 1 : 0); }
        }

        /// <summary>
        /// Tells a key that was never saved apart from a saved false, which the getter returns
        /// alike.
        /// </summary>
        public static bool IsFirePlacementDefined()
        {
            return PlayerPrefs.HasKey("HasFireStandardPlacement");
        }

        public static bool HasAimingMovingStandardPlacement
        {
            get { return PlayerPrefs.GetInt("HasAimingMovingStandardPlacement") == 1; }
            set { PlayerPrefs.SetInt("HasAimingMovingStandardPlacement", value ? 1 : 0); }
        }

        public static float AimingSensitivity
        {
            get { return PlayerPrefs.GetFloat("AimingSensitivity"); }
            set { PlayerPrefs.SetFloat("AimingSensitivity", value); }
        }
    }
}
