/*
 * Keeps the lifetime stats counters (zombies killed, headshots, melee kills, rounds played). It
 * loads them from `PlayerStatsPrefs` at Start and writes each addition straight back. The labels
 * are refreshed, with an enlarge effect, only when a round is counted. So RoundStats adds the kill
 * counts first and the round last.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;


public class PlayerStatsView : MonoBehaviour
{

	public Text ZombieKilled;
	public Text HeadShot;
	public Text MelleKills;
	public Text RoundPlayed;

	private int _zombieKilled;
	private int _headShot;
	private int _melleKills;
	private int _roundPlayed;

	private void Start(){

		_zombieKilled = PlayerStatsPrefs.ZombiesKilled;
		ZombieKilled.text = _zombieKilled.ToString();

		_headShot = PlayerStatsPrefs.HeadshotsScored;
		HeadShot.text = _headShot.ToString();

		_melleKills = PlayerStatsPrefs.MelleKills;
		MelleKills.text = _melleKills.ToString();

		_roundPlayed = PlayerStatsPrefs.RoundsPlayed;
		RoundPlayed.text = _roundPlayed.ToString();
	}

	public void AddToStatsZombieKilled(int value){
		// The total is saved immediately, but its label waits for Refresh, which only
		// AddToStatsRoundPlayed triggers.
		_zombieKilled += value;
		PlayerStatsPrefs.ZombiesKilled = _zombieKilled;
	}

	public void AddToStatsHeadShot(int value){
		_headShot += value;
		PlayerStatsPrefs.HeadshotsScored = _headShot;
	}

	public void AddToStatsMelleKills(int value){
		_melleKills += value;
		PlayerStatsPrefs.MelleKills = _melleKills;
	}

	public void AddToStatsRoundPlayed(){
		_roundPlayed += 1;
		PlayerStatsPrefs.RoundsPlayed = _roundPlayed;
		Refresh ();
	}

	/// <summary>
	/// Each label needs an `Enlarge` component for its pop effect.
	/// </summary>
	private void Refresh(){
		ZombieKilled.text = _zombieKilled.ToString();
		ZombieKilled.GetComponent<Enlarge>().StartEnlarge();
		HeadShot.text = _headShot.ToString();
		HeadShot.GetComponent<Enlarge>().StartEnlarge();
		MelleKills.text = _melleKills.ToString();
		MelleKills.GetComponent<Enlarge>().StartEnlarge();
		RoundPlayed.text = _roundPlayed.ToString();
		RoundPlayed.GetComponent<Enlarge>().StartEnlarge();
	}

}
