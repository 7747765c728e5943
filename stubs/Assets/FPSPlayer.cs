// Stand-in for the FPS controller asset: the player's hit points, its weapons and their ammo.
using Assets.STORE;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100f;
    public float maximumHitPoints = 100f;

    /// <summary>Hit points reaching 0 start the scene GameController's PlayFallSound once, which ends the round.</summary>
    public void ApplyDamage(float damage)
    {
        if (hitPoints <= 0)
            return;
        hitPoints -= damage;
        if (hitPoints <= 0)
            FindObjectOfType<GameController>().StartCoroutine("PlayFallSound");
    }
}

public class WeaponBehavior : MonoBehaviour
{
    public WeaponType WeaponType;
    public bool haveWeapon;
    public int ammo;
    public int bulletsLeft;
    public int bulletsPerClip;
}

public class PlayerWeapons : MonoBehaviour
{
}
