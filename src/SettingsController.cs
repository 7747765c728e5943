/*
 * Edits the stored player settings from the settings tab: control layout, graphics quality and
 * aiming sensitivity. For the aiming/moving pair and the fire/zoom pair, a toggle shows "reversed"
 * while `PlayerSettingsPrefs` stores the opposite flag, "standard placement".
 * RefreshControllsPlacement activates either the normal or the reversed preview objects from those
 * flags. Graphics quality cycles Low, Medium, High, and its label is recoloured to match. Start
 * fills in defaults for any setting not yet stored.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets._AGame.Game.Settings;
using Assets.Scripts.Player;

public class SettingsController : MonoBehaviour
{
    public GameObject AimingNormal;
    public GameObject MovingNormal;
    public GameObject FireNormal;
    public GameObject ZoomNormal;

    public GameObject AimingReversed;
    public GameObject MovingReversed;
    public GameObject FireReversed;
    public GameObject ZoomReversed;

    public Toggle ReversedFireZoomPositionToggle;
    public Toggle ReversedAimingMovingPositionToggle;

    public Text GraphicsQualityText;

    public Color Low;
    public Color Medium;
    public Color High;
    public Slider aimingSensitivitySlider;

    private void Start()
    {
        if (!PlayerSettingsPrefs.IsFirePlacementDefined())
        {
            // Without a stored choice, the fire and zoom buttons use the standard layout.
            PlayerSettingsPrefs.HasFireStandardPlacement = true;
        }

        RefreshControllsPlacement();
        // The toggles mean "reversed", so they show the inverse of the stored standard flags.
        ReversedFireZoomPositionToggle.isOn = !PlayerSettingsPrefs.HasFireStandardPlacement;
        ReversedAimingMovingPositionToggle.isOn = !PlayerSettingsPrefs.HasAimingMovingStandardPlacement;
        if (PlayerSettingsPrefs.GraphicsQuality == string.Empty)
        {
            PlayerSettingsPrefs.GraphicsQuality = QualityModes.Medium;
        }
        GraphicsQualityText.text = PlayerSettingsPrefs.GraphicsQuality;
        SetColor(GraphicsQualityText);

        // A stored sensitivity of 0 is treated as unset and becomes 0.9.
        if (PlayerSettingsPrefs.AimingSensitivity == 0)
        {
            PlayerSettingsPrefs.AimingSensitivity = 0.9f;
        }
        aimingSensitivitySlider.value = PlayerSettingsPrefs.AimingSensitivity;
    }
    

    public void SwitchMovingAimingPlacement()
    {
        // The toggle flips first, and its new state decides the saved flag before the previews
        // refresh.
        ReversedAimingMovingPositionToggle.isOn = !ReversedAimingMovingPositionToggle.isOn;
        PlayerSettingsPrefs.HasAimingMovingStandardPlacement = !ReversedAimingMovingPositionToggle.isOn;
        RefreshControllsPlacement();
    }
    public void SwithcFirePlacement()
    {
        ReversedFireZoomPositionToggle.isOn = !ReversedFireZoomPositionToggle.isOn;
        PlayerSettingsPrefs.HasFireStandardPlacement = !ReversedFireZoomPositionToggle.isOn;
        RefreshControllsPlacement();
    }

    public void RefreshControllsPlacement()
    {
        // The aiming/moving pair and the fire/zoom pair are set independently, and in each pair
        // exactly one of normal and reversed stays active.
        if (PlayerSettingsPrefs.HasAimingMovingStandardPlacement)
        {
            AimingNormal.SetActive(true);
            MovingNormal.SetActive(true);
            AimingReversed.SetActive(false);
            MovingReversed.SetActive(false);
        }
        else
        {
            AimingNormal.SetActive(false);
            MovingNormal.SetActive(false);
            AimingReversed.SetActive(true);
            MovingReversed.SetActive(true);
        }
        if (PlayerSettingsPrefs.HasFireStandardPlacement)
        {
            FireNormal.SetActive(true);
            FireReversed.SetActive(false);
            ZoomNormal.SetActive(true);
            ZoomReversed.SetActive(false);
        }
        else
        {
            FireNormal.SetActive(false);
            FireReversed.SetActive(true);
            ZoomNormal.SetActive(false);
            ZoomReversed.SetActive(true);
        }
    }

    public void ChangeGraphicsQuality()
    {
        // Cycles Low to Medium to High and back to Low. Any other stored value resets to Medium.
        if (PlayerSettingsPrefs.GraphicsQuality == QualityModes.Low)
        {
            PlayerSettingsPrefs.GraphicsQuality = QualityModes.Medium;
        }
        else if (PlayerSettingsPrefs.GraphicsQuality == QualityModes.Medium)
        {
            PlayerSettingsPrefs.GraphicsQuality = QualityModes.High;
        }
        else if (PlayerSettingsPrefs.GraphicsQuality == QualityModes.High)
        {
            PlayerSettingsPrefs.GraphicsQuality = QualityModes.Low;
        }
        else
        {
            PlayerSettingsPrefs.GraphicsQuality = QualityModes.Medium;
        }
        GraphicsQualityText.text = PlayerSettingsPrefs.GraphicsQuality;
        SetColor(GraphicsQualityText);
    }


    /// <summary>
    /// The colour is chosen by matching the label text. Text that matches no mode keeps its current
    /// colour.
    /// </summary>
    private void SetColor(Text txt)
    {
        if (txt.text == QualityModes.Low)
            txt.color = Low;
        if (txt.text == QualityModes.Medium)
            txt.color = Medium;
        if (txt.text == QualityModes.High)
            txt.color = High;
    }

    public void ChangeAimingSensitivity()
    {
        // The slider value is saved as it is, with no range check here.
        PlayerSettingsPrefs.AimingSensitivity = aimingSensitivitySlider.value;
    }

}
