/*
 * Raises parameterless events when a Player-tagged collider enters or leaves this trigger, for
 * other scripts to subscribe to.
 */
using UnityEngine;

public class CloseTheCarEvent : MonoBehaviour {

	// Define the delegate							   
    public delegate void TriggerDelegate();

	// Define the event							   	
	public event TriggerDelegate OnPlayerEnteredGetIntoCarArea;
	public event TriggerDelegate OnPlayerExitGetIntoCarArea;

	// Trigger for the event
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			// A handler must already be subscribed before the player arrives, since the event is
			// invoked directly.
			this.OnPlayerEnteredGetIntoCarArea();
		}

	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "Player") {
			this.OnPlayerExitGetIntoCarArea();


		}

	}

}
