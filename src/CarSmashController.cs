/*
 * Calls Dead on the AIControler of any Zombie-tagged collider entering this trigger.
 */
using UnityEngine;

public class CarSmashController : MonoBehaviour {
    private void OnTriggerEnter(Collider other) {

        if (other.tag == "Zombie") {

            other.GetComponent<AIControler>().Dead(0, Vector3.zero, true);

        }

    }

}
