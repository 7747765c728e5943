using UnityEngine;

namespace Assets.Scripts.LevelScores
{
    /// <summary>
    /// The level formula of PlayerSkillsView: level = 0.1201 × exp^0.5525, rounded to two decimals.
    /// </summary>
    public static class LevelFunction
    {
        public static int GetLevelFromExp(int exp)
        {
            return (int)GetLevelFromExperience(exp);
        }

        /// <summary>
        /// The fractional part of the level times 100, so 3.47 gives 47.
        /// </summary>
        public static int GetNextLevelProgressFromExp(int exp)
        {
            return (int)((GetLevelFromExperience(exp) % 1) * 100f);
        }

        private static float GetLevelFromExperience(int exp)
        {
            return Mathf.Round(0.1201f * Mathf.Pow(exp, 0.5525f) * 100f) / 100f;
        }
    }
}
