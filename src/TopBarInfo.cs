using Assets.Scripts;
using Assets.Scripts.LevelScores;
using Assets.STORE;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's top bar: name, level, rank and money. A click on the name opens the profile window
/// while the name may be changed and no level animation runs.
/// </summary>
public class TopBarInfo : MonoBehaviour
{
    public Text Name;
    public Text Level;
    public Text Rank;
    public Text Money;
    public Image RankingArrow;
    public Sprite RankUpSprite;
    public Sprite RankDownSprite;

    public MenuTabsController MenuTabsController;
    public ChooseNameWindowController ChooseNameWindowController;
    public PlayerProfileWindowController PlayerProfileWindowController;

    public bool CanNameBeChandegd = true;
    public bool ChangeWindowLock;

    private int _level;

    void Start()
    {
        SetName();
        RefreshMoney();
        _level = LevelFunction.GetLevelFromExp(PlayerSkillsPrefs.ExperiencePoints);
        Level.text = _level.ToString();
        ChooseNameWindowController.OnNameChosen += ChooseNameWindowControllerOnNameChosen;
    }

    private void ChooseNameWindowControllerOnNameChosen()
    {
        SetName();
        MenuTabsController.ChangePlayerNameInLongRankings();
    }

    public void SetName()
    {
        Name.text = PlayerSkillsPrefs.Nick;
    }

    public void RefreshMoney()
    {
        Money.text = Inventory.Money + " $";
    }

    /// <summary>
    /// The arrow shows whether the rank rose or fell since the stored one; it is hidden when the
    /// rank is unchanged or none was stored yet.
    /// </summary>
    public void SetRankLabel(int rank)
    {
        int storedRank = PlayerSkillsPrefs.Rank;
        Rank.text = rank.ToString();
        RankingArrow.gameObject.SetActive(storedRank != 0 && rank != storedRank);
        RankingArrow.sprite = rank < storedRank ? RankUpSprite : RankDownSprite;
        PlayerSkillsPrefs.Rank = rank;
    }

    public void IncreaseAndAnimateLevelLabels()
    {
        _level++;
        Level.text = _level.ToString();
        Level.GetComponent<Enlarge>().StartEnlarge();
    }

    public void NameClicked()
    {
        if (CanNameBeChandegd && !ChangeWindowLock)
        {
            PlayerProfileWindowController.ShowWindow();
        }
    }
}
