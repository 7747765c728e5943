/*
 * Names the graphics quality settings as string constants, which are compared against the stored
 * preference.
 */
namespace Assets._AGame.Game.Settings
{
    class QualityModes
    {
        public const string Low = "Low";
        public const string Medium = "Medium";
        public const string High = "High";
    }
}
