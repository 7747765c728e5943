/*
 * Runs once when the component starts. If the saved graphics quality is Low, it shortens how far
 * trees and terrain details are drawn on the assigned terrain.
 */
using Assets._AGame.Game.Settings;

namespace Assets.Game.Settings
{
    using Assets.Scripts.Player;
    using UnityEngine;

    public class GraphicsQualityAdjuster : MonoBehaviour
    {
        [SerializeField] private Terrain _terrain;
        private void Start()
        {
            AdjustGraphicsQuality();
        }

        private void AdjustGraphicsQuality()
        {
            // QualityModes holds string constants, so this compares the stored setting against a
            // string.
            if (PlayerSettingsPrefs.GraphicsQuality == QualityModes.Low)
            {
                _terrain.treeCrossFadeLength = 7;
                _terrain.treeDistance = 20;
                // A detail distance of zero means no terrain details are drawn.
                _terrain.detailObjectDistance = 0;
            }
            else if (PlayerSettingsPrefs.GraphicsQuality == QualityModes.High)
            {

            }
        }
    }
}
