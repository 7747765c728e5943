using UnityEngine;
using UnityEngine.UI;

public class MessageWindow : MonoBehaviour
{
    public GameObject Window;
    public Text MessageText;

    /// <summary>
    /// Unless it is to stay open, the message hides after 3 seconds.
    /// </summary>
    public void ShowMessage(string message, bool stayOpen)
    {
        Window.SetActive(true);
        MessageText.text = message;
        if (!stayOpen)
        {
            Invoke("HideMessage", 3f);
        }
    }

    void HideMessage()
    {
        Window.SetActive(false);
    }
}
