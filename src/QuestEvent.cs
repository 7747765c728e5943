using UnityEngine;
using Assets.Scripts.BadgesAndQuests;

public class QuestEvent : MonoBehaviour {
	public int QuestPart;
	public bool DestroyAfter;
	public bool IsTrigger = true;
	public QuestType QuestEventType;

	void Start () {
		// A zone used in an earlier session stays hidden; the flag is keyed by object name, so
		// zone names must be unique.
		if (PlayerPrefs.GetString (gameObject.name) == "Destroyed") {
			gameObject.SetActive (false);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player" && IsTrigger) {

			//Needs to register with vehicle
			if (QuestEventType == QuestType.EnteredVehicle)
			{
				// EnteredVehicle counts only when the colliding object isn't named SUV_exterior.
				if (other.name != "SUV_exterior")
				{
					RegisterEvent ();
				}
			}
			else
			{//Others dont
				RegisterEvent ();
			}
		}
	}

	/*
	 * <summary>
	 * Register event with quest for a quest type + part
	 * </summary>
	 */
	public void RegisterEvent()
	{
		Debug.Log (QuestEventType);
		Game.QuestController.RegisterQuestEvent (QuestEventType, QuestPart);
		if (DestroyAfter) {
			GamePrefs.SetString (gameObject.name, "Destroyed");
			Destroy (gameObject);
		}
	}
}
