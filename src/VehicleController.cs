/*
 * Switches the player between walking and driving a car, and tracks the car's damage. Area events
 * from CloseTheCarEvent show or hide the enter button, and the enter and exit buttons call
 * GetIntoTheCar or GetOutTheCar. Those two methods swap the on-foot objects and UI for the car's
 * controller, camera and UI, and repoint Game.GameController.Player to whichever transform is
 * active. ApplyDamage lowers durability, redraws the bar, and at zero forces the driver out and
 * shows the fire object.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleController : MonoBehaviour
{
    public GameObject GetIntoTheCarButton;
    public GameObject GetOutTheCarButton;
    public CloseTheCarEvent CloseTheCarEvent;
    public GameObject[] FPSPlayer;
    public RCCCarControllerV2 Car;
    public GameObject CarCamera;
    public Transform GetOutTheCarPosition;
    public GameObject[] FPSPlayerUIObjects;
    public GameObject[] CarUIObjects;
    public bool isPlayerInCar = false;
    public int carDurability = 100;
    public Color StartColor;
    public Image CarDurablility;
    public GameObject Fire;
    void Start()
    {
        CloseTheCarEvent.OnPlayerEnteredGetIntoCarArea += PlayerEnteredGetIntoCarArea;
        CloseTheCarEvent.OnPlayerExitGetIntoCarArea += PlayerExitGetIntoCarArea;
        UpdateProgressBar(CarDurablility, carDurability);
    }
    public void PlayerEnteredGetIntoCarArea()
    {
        // A wrecked car never offers the enter button, so zero durability locks the car for good.
        if(carDurability>0)
        {
            GetIntoTheCarButton.SetActive(true);
        }
    }
    private void PlayerExitGetIntoCarArea()
    {
        GetIntoTheCarButton.SetActive(false);
    }
    public void GetIntoTheCarButtonClicked()
    {
        GetOutTheCarButton.SetActive(true);
        GetIntoTheCarButton.SetActive(false);
        GetIntoTheCar();
    }
    public void GetOutTheCarButtonClicked()
    {
        GetOutTheCarButton.SetActive(false);
        GetOutTheCar();
    }
    public void GetIntoTheCar()
    {
        isPlayerInCar = true;
        SetObjectsActive(FPSPlayer,false, true);
        SetObjectsActive(FPSPlayerUIObjects,false);
        SetObjectsActive(CarUIObjects,true);
        // Zero drag lets the car roll freely while driven, and drag 10 on exit brakes the parked
        // car.
        Car.GetComponent<Rigidbody>().drag = 0;
        Car.enabled = true;
        CarCamera.SetActive(true);
        Game.GameController.Player = Car.gameObject.transform;
    }
    public void GetOutTheCar()
    {
        isPlayerInCar = false;
        SetObjectsActive(FPSPlayer, true, true);
        SetObjectsActive(FPSPlayerUIObjects, true);
        SetObjectsActive(CarUIObjects, false);
        Car.enabled = false;
        CarCamera.SetActive(false);
        Car.GetComponent<Rigidbody>().drag = 10;
        // The first entry in FPSPlayer is taken as the player's transform.
        Game.GameController.Player = FPSPlayer[0].transform;
    }
    public void ApplyDamage(int value)
    {
        // Clamped at zero, so 30 durability and 50 damage gives 0, not -20.
        carDurability = Mathf.Max(carDurability - value, 0);
        UpdateProgressBar(CarDurablility, carDurability);
        if (carDurability <= 0)
        {
            if (isPlayerInCar)
                GetOutTheCarButtonClicked();
            GetIntoTheCarButton.SetActive(false);
            Fire.SetActive(true);
        }
    }
    public void SetObjectsActive(GameObject[] gameObjects, bool value, bool isPlayer=false)
    {
        foreach (var item in gameObjects)
        {
            if(value && isPlayer)
            {
                // Player objects are moved to the exit point only when shown, so they appear
                // beside the car.
                item.transform.position = GetOutTheCarPosition.position;
            }
            item.SetActive(value);
        }

    }
    void UpdateProgressBar(Image imageBar, int value)
    {
        // Width and x offset both scale with durability. A value of 100 gives width 1950 and x 84.
        imageBar.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, value * 19.5f);

        imageBar.rectTransform.anchoredPosition = new Vector2(value * 0.84f, imageBar.rectTransform.anchoredPosition.y);
        Color color = new Color(StartColor.r, StartColor.g, StartColor.b);

        // With StartColor (0.8, 0.2, 0) at value 100, the gap is about 0.77. That passes red, so
        // green becomes 0.8 and red drops to about 0.63. At 0, the color is StartColor.
        float colorGap = value / 130f;
        if (StartColor.g + colorGap < StartColor.r)
        {
            color.g = StartColor.g + colorGap;
        }
        else
        {
            color.g = StartColor.r;
            color.r = StartColor.r-(colorGap-(StartColor.r - StartColor.g));
        }
        imageBar.color = color;
    }


}
