/*
 * Drives one play session. On start it counts an ad action, makes sure a stored best score exists
 * and loads each weapon's rounds from the store inventory. Zombie hits then damage the car or the
 * player, and GameOver writes the rounds back and loads the Menu scene. The two hit methods share
 * one short lock, so a hit of either kind blocks both for 0.4 seconds. EquipWeapons must run
 * before play for weapon state to match the inventory.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Assets.STORE;

#pragma warning disable 108,114
public class GameController : MonoBehaviour
{
		#region Variables

		public PlayerWeapons playerWeapons;
		public GameObject ZoomButton;
		public FPSPlayer FpsPlayer;
		public Transform Player;
		public List<WeaponBehavior> WeponList;
		public PlayerWeapons PlayerWeapons;
		public PlayerBloodOnScreenSystem PlayerBloodOnScreenSystem;
		public OpponentBloodOnScreenSystem OpponentBloodOnScreenSystem;
		public ExitWindowController ExitWindowController;
		public CurrentRoundScoreView CurrentRoundScoreView;
		public Vector3 PlayerStartPosition;
		public GameObject Canvas;
		public SurviveWindowController survivalWindowController;
		public VehicleController VehicleController;
		public bool IsGameRunning = true;
		/// <summary>
		/// Set by either hit method and cleared by ChangeHitLock after 0.4 seconds.
		/// </summary>
		bool _hitLock = false;
		
		#endregion

		#region Unity Methods

		void Start()
		{   
			if (Ads.InterstitialHandler)
			{
				Ads.InterstitialHandler.IncreaseActionsCounter();

			}


			// Stores 0 only on first run, so later reads of BestScore find a value.
			if (!PlayerPrefs.HasKey("BestScore"))
			{
				PlayerPrefs.SetInt("BestScore", 0);
				PlayerPrefs.Save();
			}
			EquipWeapons();
		}

		void Update()
		{
		}

		#endregion

		#region Public Methods

		public void AddPoints()
		{
		    CurrentRoundScoreView.AddPoints();
		}

		public void ZombieHitsTheCar()
		{
			// Ignores hits while locked, after GameOver, or while Canvas is inactive in the
			// hierarchy.
			if (_hitLock || !IsGameRunning || !Canvas.activeInHierarchy)
				return;

			GetComponent<AudioSource>().Play();
			VehicleController.ApplyDamage(5);
			_hitLock = true;
			StartCoroutine(ChangeHitLock());
		}

		public void ZombieHitsPlayer()
		{
			if (_hitLock || !IsGameRunning || !Canvas.activeInHierarchy)
				return;

			GetComponent<AudioSource>().Play();
			FpsPlayer.ApplyDamage(25f);
			_hitLock = true;
			StartCoroutine(ChangeHitLock());
		}

		public void ApplyDemage()
		{           
		}

		public void ShowExitWindow()
		{
			ExitWindowController.ShowExitWindow();
		}

		public void EquipWeapons()
		{
			foreach (WeaponBehavior weaponBehavior in WeponList)
			{
				// Axe and Katana only take ownership from the inventory; other weapons derive
				// ownership and rounds from the stored count.
				if (weaponBehavior.WeaponType != WeaponType.Axe && weaponBehavior.WeaponType != WeaponType.Katana)
				{
					weaponBehavior.haveWeapon = Assets.STORE.Inventory.GetAmmoNumberForWeponType(weaponBehavior.WeaponType) > 0;
					// Example: 50 stored with bulletsPerClip 30 gives a 30-round clip and 20 in
					// reserve; 12 stored gives a 12-round clip and leaves ammo unchanged.
					if (Assets.STORE.Inventory.GetAmmoNumberForWeponType(weaponBehavior.WeaponType) >= weaponBehavior.bulletsPerClip)
					{
						weaponBehavior.ammo = Assets.STORE.Inventory.GetAmmoNumberForWeponType(weaponBehavior.WeaponType) - weaponBehavior.bulletsPerClip;
						weaponBehavior.bulletsLeft = weaponBehavior.bulletsPerClip;
					}
					else
						weaponBehavior.bulletsLeft = Assets.STORE.Inventory.GetAmmoNumberForWeponType(weaponBehavior.WeaponType);

				}
				else
					weaponBehavior.haveWeapon = Assets.STORE.Inventory.ContainsWepon(weaponBehavior.WeaponType);
			}
		}

		#endregion

		#region Helpers

		IEnumerator ChangeHitLock()
		{
			yield return new WaitForSeconds(.4f);
			_hitLock = false;
		}

		IEnumerator PlayFallSound()
		{
			yield return new WaitForSeconds(1f);
			Game.AudioController.PlaySound(Game.AudioController.Fall);
			yield return new WaitForSeconds(1f);

			GameOver();
		}
		
		public void GameOver()
		{
			foreach (WeaponBehavior weaponBehavior in WeponList)
			{
				// Writes each weapon's reserve and clip rounds together, melee ones included.
				Assets.STORE.Inventory.SetAmmoNumberForWepon(weaponBehavior.WeaponType, weaponBehavior.ammo + weaponBehavior.bulletsLeft);
			}

			// Clearing this first makes any later hit calls return early.
			IsGameRunning = false;
			Cursor.visible = true;
			PlayerPrefs.Save();
			Application.LoadLevel("Menu");
		}

		#endregion
}
#pragma warning restore 108,114
