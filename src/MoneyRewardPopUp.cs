/*
 * Shows a money reward with a " $" suffix, refreshes the top bar and hides the popup after 2
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyRewardPopUp : MonoBehaviour
{

    public GameObject rewardWindow;
    public Text rewardMoneyText;
    public TopBarInfo topBarInfo;

    public void ShowMoneyReward(int money)
    {
        rewardWindow.SetActive(true);
        rewardMoneyText.text = money.ToString() + " $";
        topBarInfo.RefreshMoney();
        // Each call schedules its own close, so after two quick calls the first close hides the
        // second popup early.
        Invoke("CloseWindow",2f);
        
    }

    void CloseWindow()
    {
        rewardWindow.SetActive(false);
    }

}
