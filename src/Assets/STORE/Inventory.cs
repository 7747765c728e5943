/*
 * Keeps the player's money, owned weapons and per-weapon ammo counts in PlayerPrefs, keyed by the
 * weapon type's name plus a "Weapon" or "Ammo" suffix; the purchase methods subtract the cost and
 * then update those keys.
 */
using UnityEngine;

namespace Assets.STORE {
	internal static class Inventory {
		#region weapon
		static private string GetWeponKeyString(WeaponType weaponType) {
			return weaponType.ToString() + "Weapon";
		}
		#endregion
		#region ammo
		static private string GetAmmoKeyString(WeaponType weaponType) {
			return weaponType.ToString() + "Ammo";
		}

		static public int GetAmmoNumberForWeponType(WeaponType weaponType) {
			return PlayerPrefs.GetInt (GetAmmoKeyString (weaponType));
		}

		static public void SetAmmoNumberForWepon(WeaponType weaponType, int ammo) {
			PlayerPrefs.SetInt (GetAmmoKeyString (weaponType), ammo);
			PlayerPrefs.Save ();
		}

		static public bool ContainsWepon(WeaponType weaponType) {
			// A weapon never bought has no key, so GetInt returns its default of 0 and the weapon
			// counts as not owned.
			return PlayerPrefs.GetInt(GetWeponKeyString(weaponType)) != 0;
		}

		#endregion

		static public int Money {
			get {
				return PlayerPrefs.GetInt ("PlayerMoney");
			}
			set {
				PlayerPrefs.SetInt ("PlayerMoney", value);
				PlayerPrefs.Save ();
			}
		}

		static public void PurchuseWepon(WeaponType weaponType, int itemCost) {
			// The cost is subtracted without a balance check, so any test that the player can
			// afford it belongs to the caller.
			Money -= itemCost;
			PlayerPrefs.SetInt (GetWeponKeyString (weaponType), 1);
			PlayerPrefs.Save ();
		}

		static public void PurchuseAmmo(WeaponType weaponType, int itemCost, int ammoInClip) {
			Money -= itemCost;
			// The clip is added to the stored count, so 30 rounds plus a 10-round clip saves 40.
			int currentAmmo = GetAmmoNumberForWeponType (weaponType);
			currentAmmo += ammoInClip;
			SetAmmoNumberForWepon (weaponType, currentAmmo);
		}
	}
}
