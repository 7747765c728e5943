/*
 * Has no members; BuildGame places it on the canvas as PlayerBlood.
 */
using UnityEngine;

public class PlayerBloodOnScreenSystem : MonoBehaviour
{
}
