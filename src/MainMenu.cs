/*
 * Drives the main menu: it shows lives and coins, runs rewarded video ads for coins or lives, and
 * handles a one-time Facebook share bonus. Start initializes the Facebook SDK. ShareOnFacebook
 * then either logs in first or posts straight away. Each post ends in LogCallback, which grants
 * the bonus and hides the share button. Both ad buttons call Advertisement.Show with different
 * result callbacks, and they reward the player only when the ad plays to the end. Update refreshes
 * the counters every frame from the static PlayerData.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using UnityEngine.UI;
using Facebook;

public class MainMenu : MonoBehaviour {

	public GameObject LivesText;
	public GameObject CoinsText;
	private bool m_bFBIsLoggingIn;
	public GameObject ShareForCoins;
	public AudioClip coinClip;
	public GameObject EarnButton;
	
	public void Result () {
	}

	private void SetInit() {
	}
	
	private void OnHideUnity (bool isGameShown) {
	}

	private void PostHiScore(FBResult result)
	{
		if(FB.IsLoggedIn)
		{
			PostToFB();
		}
	}

	void Start()
	{
		FB.Init(SetInit, OnHideUnity, null);
	}

	void OnEnable () {
		if(GameObject.Find("SoundManager").GetComponent<SoundManager>().SoundEnabled) {
			GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayMusic(false);
		}
		LivesText.GetComponent<Text>().text = " x " + PlayerData.m_nPlayerLives.ToString();
		CoinsText.GetComponent<Text>().text = " x " + PlayerData.m_nTotalPlayerCoins.ToString();
		// Resets the tint of the camera's "Quad" child to white whenever the menu opens.
		Camera.main.transform.FindChild("Quad").gameObject.renderer.material.color = Color.white;
		// Random.Range with int bounds excludes the upper bound, so it returns 0 or 1 and the Earn
		// button is hidden about half the time.
		if(UnityEngine.Random.Range(0, 2) == 1) {
			EarnButton.SetActive(false);	
		} else {
			EarnButton.SetActive(true);
		}
	}

	void Update() {
		if(PlayerData.m_nPlayerLives < 5) {
			// Turns the remaining seconds into a DateTime so the countdown can be formatted; for
			// example, LifeTimeLeft 75.5 shows "+1  1:15".
			DateTime dt = new DateTime((long)(PlayerData.LifeTimeLeft*TimeSpan.TicksPerSecond));
			LivesText.GetComponent<Text>().text = " x " + PlayerData.m_nPlayerLives.ToString() + "     +1  " + dt.ToString("m:ss");
		} else {
			LivesText.GetComponent<Text>().text = " x " + PlayerData.m_nPlayerLives.ToString();		
		}
		CoinsText.GetComponent<Text>().text = " x " + PlayerData.m_nTotalPlayerCoins.ToString();
		
		// The share button stays hidden once the one-time bonus has been claimed.
		if(PlayerData.HasShared == 1) {
			ShareForCoins.SetActive(false);
		} else {
			ShareForCoins.SetActive(true);
		}
	}
	
	void OnDisable() {
	}
	
	public void EarnCoins () {
		ShowOptions options = new ShowOptions();
		options.pause = true;
		options.resultCallback = HandleEarnCoins;
		// If no ad is ready, nothing happens and no callback fires.
		if (Advertisement.isReady()) {
			Advertisement.Show("rewardedVideoZone", options);
		} 
	}
	
	public void HandleEarnCoins (ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			{
				UnityEngine.Debug.Log("The ad was successfully shown.");
				// 50 coins are granted only for a fully watched ad; a skipped or failed ad just
				// logs.
				PlayerData.m_nTotalPlayerCoins += 50;
				AudioSource.PlayClipAtPoint (coinClip, Vector3.zero);
				EarnButton.SetActive(false);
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

	public void GetLives () {
		ShowOptions options = new ShowOptions();
		options.pause = true;
		options.resultCallback = HandleShowResult;
		if (Advertisement.isReady()) {
			Advertisement.Show("rewardedVideoZone", options);
		} 
	}
	
	void HandleShowResult (ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			UnityEngine.Debug.Log("The ad was successfully shown.");
			// A finished ad adds 5 lives; other results only log.
			PlayerData.m_nPlayerLives +=  5;
			break;
		case ShowResult.Skipped:
			
			UnityEngine.Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			UnityEngine.Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	public void RateGame () {
		Application.OpenURL("market://details?id=com.spikestrike2");
	}

	public void ShareOnFacebook() {
		// When logged out, the login callback PostHiScore posts only if the login actually
		// succeeded.
		if(!FB.IsLoggedIn)
		{
			FB.Login("email,publish_actions", PostHiScore);
		}
		else
		{
			PostToFB();
		}
	}

	//this is to give coins to the player
	private void LogCallback(FBResult response)
	{
		// The 100 coins are granted only while HasShared is 0, so repeated shares give nothing
		// more.
		if (PlayerData.HasShared == 0) 
		{
			PlayerData.m_nTotalPlayerCoins += 100;
			AudioSource.PlayClipAtPoint(coinClip, Vector3.zero);
		}
		
		
		// The flag is persisted so the bonus and the share button stay gone across sessions.
		PlayerData.HasShared = 1;
		PlayerData.Save ();
		ShareForCoins.SetActive(false);
	}

	private void PostToFB()
	{
		FacebookDelegate callback = LogCallback;

		FB.Feed(
			linkCaption: "It's spikerific!", 
			picture: "http://www.game-site.example/images/logo.png",
			linkName: "Play Spike Strike 2.0 FREE!",
			link: "https://play.google.com/store/apps/details?id=com.spikestrike2",
			callback: callback);
	}
}
