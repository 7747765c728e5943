using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Places each zombie's point on the radar by its offset from the player, seen from above.
/// </summary>
public class RadarController : MonoBehaviour
{
    public float Scale = 1f;

    public void ActivateRadarPoint(Image radarPoint)
    {
        radarPoint.gameObject.SetActive(true);
    }

    public void ShowOnRadar(Vector3 position, Image radarPoint)
    {
        Vector3 offset = position - Game.GameController.Player.position;
        radarPoint.rectTransform.anchoredPosition = new Vector2(offset.x * Scale, offset.z * Scale);
    }
}
