// Stand-in for the Unity engine: the UI components the scripts use (Text, Image, Toggle, Slider) and UnityAnalytics.CustomEvent.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1);

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        public bool IsActive() { return isActiveAndEnabled; }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static void CustomEvent(string customEventName, System.Collections.Generic.IDictionary<string, object> eventData)
        {
            // Only logs the event; unlike Unity Analytics, nothing is sent.
            Debug.Log("CustomEvent " + customEventName + " " + string.Join(", ", eventData));
        }
    }
}
