using UnityEngine;
using UnityEngine.Advertisements;
using Soomla.Highway;
using Soomla.Store;

using System.Collections.Generic;

//The crux of the entire game
public class MainEntry : MonoBehaviour {
	
	public GameObject m_MainMenu;
	public GameObject m_SoundToggle;
	
	public GameObject levelManager;
	public GameObject GameHUD;
	public GameObject PauseMenu;
	public GameObject WinScreen;
	public GameObject NomoreLivesMenu;
	public GameObject UI;
	
	public GameObject StoreMenu;
	
	public AudioClip CoinSound;
	
	//Init all stuff.
	void Start () {
		
		// Handlers are attached before the store starts so no purchase event is missed.
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnMarketRefund += onMarketRefund;
		
		SoomlaHighway.Initialize();
		
		SoomlaStore.Initialize(new Store());
		
		SoomlaStore.StartIabServiceInBg();
		
		//For Unity Ads
		if (Advertisement.isSupported) {
	        Advertisement.allowPrecache = true;
	        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
	    }
	    else {
	        Debug.Log("Platform not supported");
	    }

		
		//Turn on UI after everything loaded.
		UI.SetActive(true);
		
		//Don't render more than 1 frame per screen redraw.
		QualitySettings.vSyncCount = 1;
		
		//Init everything
		levelManager.GetComponent<LevelManager>().Init();
		// Order matters: PlayerData.Init reads the level data and hat templates loaded by the two
		// calls above.
		HatManager.Init();
		PlayerData.Init();
		
		this.StoreMenu.GetComponent<StoreMenu>().Init();
		
		//Start up menu.
		m_MainMenu.SetActive(true);
		m_SoundToggle.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		PlayerData.Update();
		
		if(Input.GetKeyUp(KeyCode.Escape)) {
			// Escape pauses only during play; from any other screen it saves and quits.
			if(GameHUD.activeInHierarchy && !WinScreen.activeInHierarchy && !NomoreLivesMenu.activeInHierarchy)
			{
				GameHUD.GetComponent<GameHUD>().pauseButton.GetComponent<PauseButton>().TogglePlay(PauseMenu);
			} else {
				SaveAndQuit ();
			}
		}
	}
	
	void OnApplicationQuit() {
		
		//Save data.
		PlayerData.Save ();
		levelManager.GetComponent<LevelManager>().SaveCoinData();
		
		//Flush to file.
		PlayerPrefs.Save();
		
		Application.Quit();
	}
	
	public void SaveAndQuit() {
		//Save data.
		PlayerData.Save ();
		levelManager.GetComponent<LevelManager>().SaveCoinData();
		
		//Flush to file.
		PlayerPrefs.Save();
		
		Application.Quit();
	}
	
	
	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra){
		// Matches the pack item ids defined in Store; any other id adds nothing, yet the data is
		// still saved and the sound played.
		switch(pvi.ItemId) {
			case "1000Coins" :
			PlayerData.m_nTotalPlayerCoins += 1000;
				break;
			case "3000Coins":
				PlayerData.m_nTotalPlayerCoins += 3000;
				break;
			case "10000Coins":
				PlayerData.m_nTotalPlayerCoins += 10000;
				break;
		}
		
		//Save data.
		PlayerData.Save ();
		
		//Flush to file.
		PlayerPrefs.Save();
		
		if(GameObject.Find("SoundManager").GetComponent<SoundManager>().SoundEnabled) {
			AudioSource.PlayClipAtPoint(CoinSound, Vector3.zero);
		}
	}
	
	public void onMarketRefund(PurchasableVirtualItem pvi){
		
	}
}
