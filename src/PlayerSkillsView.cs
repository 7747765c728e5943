/*
 * Shows and spends the player's skill points, and animates level progress after a round. Three
 * skills (shoot accuracy, attack resistance, moving speed) range from 0 to 100. Each costs one
 * skill point per step and is saved to `PlayerSkillsPrefs` at once. RoundStats calls
 * UpdateLevelProgressBar with the round's experience. After a short delay the coroutine turns that
 * into level progress, and Update adds it 2 percent per frame. Crossing 100 raises the level,
 * grants skill points and locks window changes in the top bar until the animation ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Assets.Scripts;

public class PlayerSkillsView : MonoBehaviour
{
    #region Fields
    public Image NextLevelProgressBar;
    public Image ShootAcuractyBar;
    public Image AttackResistanceBar;
    public Image MovingSpeedBar;

    public int ExperiencePoints;

    /// <summary>
    /// The 0 to 100 range drives both the button limits and the bar width and colour in
    /// UpdateProgressBar.
    /// </summary>
    [Range(0f, 100f)]
    public int NextLevelProgress;
    [Range(0f, 100f)]
    public int ShootAcuracty;
    [Range(0f, 100f)]
    public int AttackResistance;
    [Range(0f, 100f)]
    public int MovingSpeed;

    public int SkillPoints;
    

    public Text SkillPointsText;

    public Color StartColor;
    /// <summary>
    /// Level progress still to animate, in hundredths of a level. Update spends it 2 per frame.
    /// </summary>
    private int _valueToAddToExperiencePoints;

    public TopBarInfo topBarInfo;
    public GameObject IncreaseShootAccuracyButton;
    public GameObject IncreaseAttackResistanceButton;
    public GameObject IncreaseMovingSpeedButton;

    /// <summary>
    /// Set once the coroutine has filled the pending value, so Update does not release the top bar
    /// lock before any animation has started.
    /// </summary>
    private bool _startedAdding;
    #endregion

    private void Start()
    {
        
        // Progress is the fractional part of the level computed from stored experience, in
        // percent.
        NextLevelProgress = GetNextLevelProgressFromExp(PlayerSkillsPrefs.ExperiencePoints);
        ShootAcuracty = PlayerSkillsPrefs.ShootAccuracy;
        AttackResistance = PlayerSkillsPrefs.AttackResistance;
        MovingSpeed = PlayerSkillsPrefs.MovingSpeed;
        
        SkillPoints = PlayerSkillsPrefs.SkillPoints;
        SkillPointsText.text = SkillPoints + " p";
       
        RefreshAddSkillPointsButtons();
        UpdateProgressBar(ShootAcuractyBar, ShootAcuracty);
        UpdateProgressBar(AttackResistanceBar, AttackResistance);
        UpdateProgressBar(MovingSpeedBar, MovingSpeed);
        UpdateProgressBar(NextLevelProgressBar, NextLevelProgress);
    }

    private void AddSkillPoints()
    {
        // Each level-up grants 3 skill points.
        SkillPoints += 3;
        PlayerSkillsPrefs.SkillPoints = SkillPoints;
        SkillPointsText.text = SkillPoints + " p";
        SkillPointsText.GetComponent<Enlarge>().StartEnlarge();
        RefreshAddSkillPointsButtons();
    }

    public void IncreaseShootAcuracty()
    {
        // Each step costs one point and adds 4. Starting from 0, 25 steps reach 100, and then this
        // check blocks further steps.
        if(ShootAcuracty < 100 && SkillPoints > 0)
        {
            SkillPoints--;
            ShootAcuracty += 4;
            PlayerSkillsPrefs.SkillPoints = SkillPoints;
            PlayerSkillsPrefs.ShootAccuracy = ShootAcuracty;
            SkillPointsText.text = SkillPoints + " p";
            RefreshAddSkillPointsButtons();
            UpdateProgressBar(ShootAcuractyBar, ShootAcuracty);
        }
    }

    public void IncreaseAttackResistance()
    {
        if (AttackResistance < 100 && SkillPoints > 0)
        {
            SkillPoints--;
            AttackResistance += 4;
            PlayerSkillsPrefs.SkillPoints = SkillPoints;
            PlayerSkillsPrefs.AttackResistance = AttackResistance;
            SkillPointsText.text = SkillPoints + " p";
            RefreshAddSkillPointsButtons();
            UpdateProgressBar(AttackResistanceBar, AttackResistance);
        }
    }

    public void IncreaseMovingSpeed()
    {
        if (MovingSpeed < 100 && SkillPoints > 0)
        {
            SkillPoints--;
            MovingSpeed += 4;
            PlayerSkillsPrefs.SkillPoints = SkillPoints;
            PlayerSkillsPrefs.MovingSpeed = MovingSpeed;
            SkillPointsText.text = SkillPoints + " p";
            RefreshAddSkillPointsButtons();
            UpdateProgressBar(MovingSpeedBar, MovingSpeed);
        }
    }

    private void Update()
    {
        if(_startedAdding && _valueToAddToExperiencePoints > 0)
        {
            topBarInfo.ChangeWindowLock = true;

            // At 100 the bar wraps to 0 and the level labels and skill points advance. The 2 added
            // below is then the first step of the new level.
            if (NextLevelProgress >= 100)
            {
                topBarInfo.IncreaseAndAnimateLevelLabels();
                AddSkillPoints();
                NextLevelProgress = 0;
            }
            NextLevelProgress += 2;
            _valueToAddToExperiencePoints -= 2;
            UpdateProgressBar(NextLevelProgressBar, NextLevelProgress);
        }
        else if (_startedAdding)
        {
            topBarInfo.ChangeWindowLock = false;
        }

    }

    private void RefreshAddSkillPointsButtons()
    {
        IncreaseShootAccuracyButton.SetActive(SkillPoints > 0 && ShootAcuracty < 100);
        IncreaseAttackResistanceButton.SetActive(SkillPoints > 0 && AttackResistance < 100);
        IncreaseMovingSpeedButton.SetActive(SkillPoints > 0 && MovingSpeed < 100);
    }

    private void UpdateProgressBar(Image imageBar, int value)
    {
        // A value of 100 gives a width of 1950 units. The x offset grows with the value at 0.84
        // units per point.
        imageBar.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, value * 19.5f);
        imageBar.rectTransform.anchoredPosition = new Vector2(value * 0.84f, imageBar.rectTransform.anchoredPosition.y);
        // The three-component Color constructor gives full alpha.
        var color = new Color(StartColor.r, StartColor.g, StartColor.b);
        // Green rises by value/130. Once it would pass red, green is held at the start red and red
        // drops by the excess. For example, with start r=1, g=0.5 and value 100, the gap is 0.769,
        // so g=1 and r=1-(0.769-0.5)=0.731.
        float colorGap = (float)value / 130;

        if (StartColor.g + colorGap < StartColor.r)
        {
            color.g = StartColor.g + colorGap;
        }
        else
        {
            color.g = StartColor.r;
            color.r = StartColor.r - (colorGap - (StartColor.r - StartColor.g));
        }
        imageBar.color = color;
    }

    public void UpdateLevelProgressBar(int exp)
    {
        StartCoroutine(UpdateLevelCoroutine(exp));
    }

    private IEnumerator UpdateLevelCoroutine(int expirienceGainedDuringLastRound)
    {
        // The 0.4 second delay comes before any progress is added.
        yield return new WaitForSeconds(0.4f);
        // The gain has to be measured before the new experience is saved below, because it is
        // computed from the stored total as its base. A gain of 0.37 levels becomes 37.
        _valueToAddToExperiencePoints = (int) (GetLevelProgressGainedInLastRound(expirienceGainedDuringLastRound)*100);
        Debug.Log("stad");
        PlayerSkillsPrefs.ExperiencePoints += expirienceGainedDuringLastRound;

        _startedAdding = true;
    }

    #region levelLogic
    public int GetLevel()
    {
        return GetLevelFromExp(PlayerSkillsPrefs.ExperiencePoints);
    }

    private int GetLevelFromExp(int exp)
    {
        return (int)GetLevelFromExperience(exp);
    }

    private int GetNextLevelProgressFromExp(int exp)
    {
        return (int)((GetLevelFromExperience(exp) % 1) * 100f);
    }

    private float GetLevelProgressGainedInLastRound(int exp)
    {
        return GetLevelFromExperience(PlayerSkillsPrefs.ExperiencePoints + exp) - GetLevelFromExperience(PlayerSkillsPrefs.ExperiencePoints);
    }

    /// <summary>
    /// Level is 0.1201 × exp^0.5525, rounded to two decimals. For example, 1000 experience gives
    /// about 5.46, which means level 5 with about 46 percent progress.
    /// </summary>
    private float GetLevelFromExperience(int exp)
    {
        float alpha = 0.1201f;
        float beta = 0.5525f;

        float levelFromExp = alpha * Mathf.Pow(exp, beta);
        return Mathf.Round(levelFromExp * 100f) / 100f;
    }
    #endregion
}
