/*
 * Shows the wait countdown on the out-of-lives screen and lets the player watch a rewarded ad for
 * 5 lives. If that happens during play, the ad reward also resumes the game.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using UnityEngine.UI;
using Facebook;

public class NoMoreLivesMenu : MonoBehaviour {
	
	public GameObject WaitText;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The countdown is refreshed only while the player has no lives left.
		if(PlayerData.m_nPlayerLives <= 0) {
			DateTime dt = new DateTime((long)(PlayerData.LifeTimeLeft*TimeSpan.TicksPerSecond));
			WaitText.GetComponent<Text>().text = "WAIT - " + dt.ToString("m:ss");
		}
	}

	public void WatchAd() {
		ShowOptions options = new ShowOptions();
		options.pause = true;
		options.resultCallback = HandleShowResult;
		
		if (Advertisement.isReady())
		{
			Advertisement.Show("rewardedVideoZone", options);
		}
	}
	
	void HandleShowResult (ShowResult result) {
		switch (result)
		{
		case ShowResult.Finished:
			UnityEngine.Debug.Log("The ad was successfully shown.");
			PlayerData.m_nPlayerLives += 5;
			PlayerData.Save();
			PlayerPrefs.Save();
			// A GameHUD is present only in a game scene; there the HUD is reset, the player is
			// respawned and the music is restarted in the mode matching the runner state.
			if(GameObject.Find("GameHUD") != null) {
				GameObject.Find("GameHUD").GetComponent<GameHUD>().ResetHUD();
				GameObject.Find("Player").GetComponent<Player>().RespawnPlayer();
			if(GameObject.Find("SoundManager").GetComponent<SoundManager>().SoundEnabled) {
				GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayMusic(GameObject.Find("Player").GetComponent<Player>().IsPlayingRunner);
			}
			}
			
			break;
		case ShowResult.Skipped:
			
			UnityEngine.Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			UnityEngine.Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
}
