/*
 * Runs a four-step reward chain in which each claimed reward starts a timer for the next one.
 * Claiming reward 1 starts a 24 hour timer for reward 2, reward 2 starts a 48 hour timer for
 * reward 3, and reward 3 starts a 72 hour timer for reward 4, each counted from the claim; reward
 * 4 ends the chain. Claimed flags, timer flags and due times are kept in player preferences so the
 * chain survives restarts. Start first applies the claimed flags in ActivateButtons and then
 * reloads the timers in ActivateTime, and Update refreshes each running countdown every frame.
 */
using System;
using Assets.STORE;
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour {

    public MoneyRewardPopUp moneyRewardPopUp;

    public MenuController MenuController;

    public Text Reward2TimeLeftText;
    public Text Reward3TimeLeftText;
    public Text Reward4TimeLeftText;

    public GameObject GetButton1;
    public GameObject GetButton2;
    public GameObject GetButton3;
    public GameObject GetButton4;

    public int Reward1Money;
    public int Reward2Money;
    public int Reward3Money;
    public int Reward4Money;

    /// <summary>
    /// Due times are local DateTime.Now values, so the countdowns follow the device clock.
    /// </summary>
    private DateTime _reward2DueTime;
    private DateTime _reward3DueTime;
    private DateTime _reward4DueTime;

    /// <summary>
    /// A shared scratch value that Update overwrites for each running countdown in turn.
    /// </summary>
    private TimeSpan _timeLeft;

    private bool _isCountingTimeForReward2;
    private bool _timeCountingReward3;
    private bool _timeCountingReward4;

	// Use this for initialization
	void Start ()
    {
	    ActivateButtons();
        ActivateTime();
	}

    /// <summary>
    /// Called after ActivateButtons, which has already written 0 to the timer flags of claimed
    /// rewards, so claimed rewards 3 and 4 load as not counting.
    /// </summary>
    void ActivateTime()
    {
        // An exception in any read stops loading at that point, leaving the remaining flags and
        // due times at the values they had before.
        try
        {
            if (GamePrefs.HasKey("timeCountingReward2"))
            {
                _isCountingTimeForReward2 = GamePrefs.GetInt("timeCountingReward2") == 1;
                _reward2DueTime = GamePrefs.GetTimeFromPrefs("Reward2");
            }
            if (PlayerPrefs.HasKey("timeCountingReward3"))
            {
                _timeCountingReward3 = PlayerPrefs.GetInt("timeCountingReward3") == 1;
                _reward3DueTime = GamePrefs.GetTimeFromPrefs("Reward3");
            }
            if (PlayerPrefs.HasKey("timeCountingReward4"))
            {
                _timeCountingReward4 = PlayerPrefs.GetInt("timeCountingReward4") == 1;
                _reward4DueTime = GamePrefs.GetTimeFromPrefs("Reward4");
            }
        }
        catch (Exception)
        {
            
        }
       

        

    }

    /// <summary>
    /// A claimed reward 4 means the whole chain is done, so on startup the window closes itself and
    /// reports the close to MenuController.
    /// </summary>
    void ActivateButtons()
    {
        if (PlayerPrefs.GetInt("GetButton1Clicked") == 1)
        {
            GetButton1.SetActive(false);
        }
        if (PlayerPrefs.GetInt("GetButton2Clicked") == 1)
        {
            _isCountingTimeForReward2 = false;
            PlayerPrefs.SetInt("timeCountingReward2", 0);
            GetButton2.SetActive(false);
            Reward2TimeLeftText.text = string.Empty;
        }
        if (PlayerPrefs.GetInt("GetButton3Clicked") == 1)
        {
            _timeCountingReward3 = false;
            PlayerPrefs.SetInt("timeCountingReward3", 0);
            GetButton3.SetActive(false);
            Reward3TimeLeftText.text = string.Empty;
        }
        if (PlayerPrefs.GetInt("GetButton4Clicked") == 1)
        {
            _timeCountingReward4 = false;
            PlayerPrefs.SetInt("timeCountingReward4", 0);
            GetButton4.SetActive(false);
            Reward4TimeLeftText.text = string.Empty;
            MenuController.DailyRewardWindowClosed();
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        // For example, with a due time of 12:00 and a current time of 10:30, the text shows 1:30:0
        // and the button stays hidden. Once the due time passes, the button appears and the text
        // is hidden.
        if (_isCountingTimeForReward2)
        {
            _timeLeft = _reward2DueTime - DateTime.Now;
            Reward2TimeLeftText.text = GetTimeFormat(_timeLeft);

            GetButton2.SetActive(_timeLeft.TotalSeconds <= 0);
            Reward2TimeLeftText.gameObject.SetActive(_timeLeft.TotalSeconds > 0);
            
        }
        if (_timeCountingReward3)
        {
            _timeLeft = _reward3DueTime - DateTime.Now;
            Reward3TimeLeftText.text = GetTimeFormat(_timeLeft);

            GetButton3.SetActive(_timeLeft.TotalSeconds <= 0);
            Reward3TimeLeftText.gameObject.SetActive(_timeLeft.TotalSeconds > 0);
        }
        if (_timeCountingReward4)
        {
            _timeLeft = _reward4DueTime - DateTime.Now;
            Reward4TimeLeftText.text = GetTimeFormat(_timeLeft);

            GetButton4.SetActive(_timeLeft.TotalSeconds <= 0);
            Reward4TimeLeftText.gameObject.SetActive(_timeLeft.TotalSeconds > 0);
        }
    }

    public void CloseButtonClicked()
    {
        gameObject.SetActive(false);
        MenuController.DailyRewardWindowClosed();
    }

    public void GetReward1ButtonClicked()
    {
        Inventory.Money += Reward1Money;
        moneyRewardPopUp.ShowMoneyReward(Reward1Money);
        // Reward 2 is due 24 hours after this claim. With the later gaps of 48 and 72 hours,
        // reward 4 comes at the earliest 144 hours after reward 1 is claimed.
        _reward2DueTime = DateTime.Now.AddHours(24);
        GamePrefs.SaveTimeToPrefs("Reward2", _reward2DueTime);
        GetButton1.SetActive(false);
        _isCountingTimeForReward2 = true;
        // ActivateTime reloads these flags, together with the due time saved above, on the next
        // start.
        PlayerPrefs.SetInt("timeCountingReward2", 1);
        PlayerPrefs.SetInt("GetButton1Clicked", 1);
        // PlayerPrefs.Save writes the preferences to disk at once, so the claim is kept even if
        // the game stops before quitting normally.
        PlayerPrefs.Save();
    }

    public void GetReward2ButtonClicked()
    {
        Inventory.Money += Reward2Money;
        moneyRewardPopUp.ShowMoneyReward(Reward2Money);
        GetButton2.SetActive(false);
        _reward3DueTime = DateTime.Now.AddHours(48);
        GamePrefs.SaveTimeToPrefs("Reward3", _reward3DueTime);
        _isCountingTimeForReward2 = false;
        _timeCountingReward3 = true;
        Reward2TimeLeftText.text = string.Empty;
        PlayerPrefs.SetInt("timeCountingReward3", 1);
        PlayerPrefs.SetInt("GetButton2Clicked", 1);
        PlayerPrefs.Save();
    }

    public void GetReward3ButtonClicked()
    {
        Inventory.Money += Reward3Money;
        moneyRewardPopUp.ShowMoneyReward(Reward3Money);
        GetButton3.SetActive(false);
        _reward4DueTime = DateTime.Now.AddHours(72);
        GamePrefs.SaveTimeToPrefs("Reward4", _reward4DueTime);
        _timeCountingReward3 = false;
        _timeCountingReward4 = true;
        Reward3TimeLeftText.text = string.Empty;
        PlayerPrefs.SetInt("timeCountingReward4", 1);
        PlayerPrefs.SetInt("GetButton3Clicked", 1);
        PlayerPrefs.Save();

    }

    public void GetReward4ButtonClicked()
    {
        Inventory.Money += Reward4Money;
        moneyRewardPopUp.ShowMoneyReward(Reward4Money);
        GetButton4.SetActive(false);
        _timeCountingReward4 = false;
        Reward4TimeLeftText.text = string.Empty;
        // No timer is started here. On the next start ActivateButtons sees this flag and closes
        // the window.
        PlayerPrefs.SetInt("GetButton4Clicked", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Whole hours are shown, and nothing is zero-padded. For example, 1 day 2 h 5 m 3 s shows as
    /// "26:5:3".
    /// </summary>
    private static string GetTimeFormat(TimeSpan time)
    {
        return (int)time.TotalHours + ":" + time.Minutes + ":" + time.Seconds;
    }
        
}
