/*
 * Component holding a reference to an AIControler, with no behavior of its own.
 */
using UnityEngine;

public class Head : MonoBehaviour
{
	public AIControler AIControler;
}
