/*
 * Runs the store screen, which has three tabs (coins, hats, lives). Hats are bought and equipped
 * with in-game coins, lives are bought with coins or a rewarded ad, and coin packs go through the
 * Soomla store. InitHats builds one UI row per hat template, and the buttons in those rows call
 * BuyHat, EquipHat and UnequipHat. Each purchase or equip change writes PlayerData and then
 * flushes PlayerPrefs. Update keeps the coin label current every frame.
 */
using UnityEngine;
using Soomla.Store;
using Soomla;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class StoreMenu : MonoBehaviour {

	public GameObject CoinsList;
	public GameObject HatsList;
	public GameObject LivesList;
	public GameObject CoinsTab;
	public GameObject HatsTab;
	public GameObject LivesTab;
	public GameObject CoinsText;
	public AudioClip CoinSound;
	public AudioClip RejectSound;
	private GameObject HatRowTemplate;
	public GameObject HatsPanel;
			
	// Use this for initialization
	void Start () {
		// The coins tab is the one shown when the store first opens.
		ShowCoins();	
	}
	
	public void Init () {
		InitHats();
	}
	
	void OnEnable() {
		Camera.main.transform.FindChild("Quad").gameObject.renderer.material.color = Color.white;
	}
	
	// Update is called once per frame
	void Update () {
		CoinsText.GetComponent<Text>().text = "Coins: " + PlayerData.m_nTotalPlayerCoins.ToString();
	}

	//initialize hats prior to menu usage
	public void InitHats () {
		//load hat row template (prefab)
		HatRowTemplate = Resources.Load<GameObject>("UI/HatRow");
		
		//update text for all the prefabs that will be created (each row in the list)
		foreach(GameObject hat in HatManager.m_HatTemplates) {
			GameObject hatRow = (GameObject) Instantiate(HatRowTemplate);
			hatRow.GetComponent<HatRow>().hat = hat;
			hatRow.transform.FindChild("Text").gameObject.GetComponent<Text>().text = hat.GetComponent<Hat>().Name;
			hatRow.transform.FindChild("HatImage").gameObject.GetComponent<Image>().sprite = hat.GetComponent<SpriteRenderer>().sprite;
			hatRow.transform.FindChild("Price").gameObject.GetComponent<Text>().text = hat.GetComponent<Hat>().Price.ToString() + " Coins";

			//check if hat is already unlocked before setting Buy/Equip buttons
			if(PlayerData.m_HatsUnlocked.ContainsKey(hat.GetComponent<Hat>().Name) && PlayerData.m_HatsUnlocked[hat.GetComponent<Hat>().Name]) {
				//check if the player has this hat equipped - if they do, show the UNEQUIP button, instead of the EQUIP button
				if(PlayerData.m_szHatEquipped == hat.GetComponent<Hat>().Name) {
					// For the equipped hat, the Equip button is relabelled so that the same button
					// reads UNEQUIP.
					hatRow.transform.FindChild("BuyButton").gameObject.SetActive(false);
					hatRow.transform.FindChild("EquipButton").gameObject.SetActive(true);
					hatRow.transform.FindChild("EquipButton").FindChild("Text").GetComponent<Text>().text = "UNEQUIP";
				} else {
					hatRow.transform.FindChild("BuyButton").gameObject.SetActive(false);
					hatRow.transform.FindChild("EquipButton").gameObject.SetActive(true);
				}
			} else {
				hatRow.transform.FindChild("BuyButton").gameObject.SetActive(true);
				hatRow.transform.FindChild("EquipButton").gameObject.SetActive(false);
			}
			// Passing false keeps the prefab's local layout, so the row is placed relative to the
			// panel and not its world position.
			hatRow.transform.SetParent(HatsPanel.transform, false);
		}
	}
	
	public bool BuyHat(GameObject hat) {
		// Example: with 300 coins and a price of 250, the player is left with 50 coins and the hat
		// is unlocked. With 200 coins, the reject sound plays and nothing changes.
		if(PlayerData.m_nTotalPlayerCoins >= hat.GetComponent<Hat>().Price) {
			PlayerData.m_nTotalPlayerCoins -= hat.GetComponent<Hat>().Price;
			PlayerData.m_HatsUnlocked[hat.GetComponent<Hat>().Name] = true;
			PlayerData.Save();
			PlayerPrefs.Save();
			AudioSource.PlayClipAtPoint(CoinSound, Vector3.zero);
			return true;
		}
		AudioSource.PlayClipAtPoint(RejectSound, Vector3.zero);
		return false;
	}
	
	public void EquipHat(GameObject hat) {
		PlayerData.m_szHatEquipped = hat.GetComponent<Hat>().Name;
		PlayerData.Save();
		PlayerPrefs.Save();

		//for each hat row, update all the text to Equip (to reset the text back
		//to Equip in case the player had another hat equipped)
		for (int i = 0; i < HatsPanel.transform.childCount; i++) {
			HatsPanel.transform.GetChild(i).FindChild("EquipButton").FindChild("Text").GetComponent<Text>().text = "EQUIP";
		}
	}
	
	public void UnequipHat(GameObject hat) {
		// An empty name stands for no hat equipped.
		PlayerData.m_szHatEquipped = string.Empty;
		PlayerData.Save();
		PlayerPrefs.Save();
	}
	
	public void ShowCoins () {
		CoinsList.SetActive(true);
		HatsList.SetActive(false);
		LivesList.SetActive(false);
		// The active tab is enlarged to 1.1 scale to highlight it, and the other two are set back
		// to 1.0.
		CoinsTab.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		HatsTab.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		LivesTab.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
	}
	
	public void ShowHats () {
		CoinsList.SetActive(false);
		HatsList.SetActive(true);
		LivesList.SetActive(false);
		CoinsTab.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		HatsTab.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		LivesTab.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
	}
	
	public void ShowLives () {
		CoinsList.SetActive(false);
		HatsList.SetActive(false);
		LivesList.SetActive(true);
		CoinsTab.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		HatsTab.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		LivesTab.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
	}
	
	public void BuyCoins(int numCoins) {
		// Only 1000, 3000 and 10000 map to store items; any other amount does nothing.
		switch(numCoins) {
		case 1000:
			StoreInventory.BuyItem(Store.THOUSAND_COINS.ItemId);
			break;
		case 3000:
			StoreInventory.BuyItem(Store.THREE_THOUSAND_COINS.ItemId);
			break;
		case 10000:
			StoreInventory.BuyItem(Store.TEN_THOUSAND_COINS.ItemId);
			break;
		}
	}
	
	public void BuyLives(int numLives) {
		switch(numLives) {
		// Only the 20-life pack is handled; it costs 500 coins.
		case 20:
			if(PlayerData.m_nTotalPlayerCoins >= 500) {
				// The purchase and reject sounds play only when sound is enabled.
				if(GameObject.Find("SoundManager").GetComponent<SoundManager>().SoundEnabled) {
					AudioSource.PlayClipAtPoint(CoinSound, Vector3.zero);
				}
				PlayerData.m_nPlayerLives += 20;
				PlayerData.m_nTotalPlayerCoins -= 500;	
			} else {
				if(GameObject.Find("SoundManager").GetComponent<SoundManager>().SoundEnabled) {
					AudioSource.PlayClipAtPoint(RejectSound, Vector3.zero);
				}
			}
			break;
		}
		// Data is saved whether or not a purchase happened.
		PlayerData.Save();
		PlayerPrefs.Save();
	}

	public void BuyLivesWithAd() {
		ShowOptions options = new ShowOptions();
		options.pause = true;
		options.resultCallback = HandleShowResult;
		
		if (Advertisement.isReady())
		{
			Advertisement.Show("rewardedVideoZone", options);
		}
	}

	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			UnityEngine.Debug.Log("The ad was successfully shown.");
			// A fully watched ad adds 5 lives, which are saved at once.
			PlayerData.m_nPlayerLives += 5;
			PlayerData.Save();
			PlayerPrefs.Save();
			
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
