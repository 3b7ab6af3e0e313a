/*
 * Loads level prefabs from the Resources "Levels" folder, keeps one per level number, and builds a
 * LevelData record for each with its saved and total coin counts. Init must run first, since every
 * other method reads the two lists it fills. StartLevel and RestartCurrentLevel instantiate a
 * template under LevelContainer, set up the HUD, the Player and 2D physics, then fit block
 * colliders to their rects. StartNextLevel and the Stop methods move between levels through the
 * shared m_CurrentLevel and m_nCurrentLevelNumber. SaveCoinData writes coin counts back under the
 * same keys LoadLevelData reads.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-level record built once by LoadLevelData from a template's Level component; CoinsCollected
/// is the value SaveCoinData stores under "Level&lt;number&gt;NumCoins".
/// </summary>
public class LevelData {
	public int LevelNumber;
	public int CoinsCollected;
	public int CoinsInLevel;
	
	public GameObject Goodie;
	
	public bool IsRunner;
	
	public string IslandDescription;
	public bool IsChallenge;
	
	public string ChallengeDescription;
}

//Manages all level information.
public class LevelManager : MonoBehaviour {
	
	//List of levels loaded.
	private List<GameObject> m_LevelTemplates;
	/// <summary>
	/// One entry per kept template, in template order; callers find entries by level number, not by
	/// index.
	/// </summary>
	private List<LevelData> m_LevelData;
	
	private GameObject m_CurrentLevel;
	private int m_nCurrentLevelNumber;
	
	
	public GameObject gameHUD;
	public GameObject loadingScreen;
	
	public GameObject CompleteBackground;
	public AudioClip access;
	
	public GameObject LevelContainer;

	//Load all level information
	public void Init() {
		
		m_LevelTemplates = new List<GameObject>();
		m_LevelData = new List<LevelData>();
		
		LoadLevelTemplates();	
		
		LoadLevelData();
	}
	
	//Load all Level templates.
	public void LoadLevelTemplates() {
		
		// Loads all assets from the Resources folder.
		GameObject[] loadedLevels = Resources.LoadAll<GameObject>("Levels");
		
		// Add each item with a Level component loaded from the folder to the list of levels.
		foreach (GameObject level in loadedLevels)
		{
			if(level.GetComponent<Level>() != null) {
				
				bool DuplicateFound = false;
				//Ensure we don't already have a level with this number.
				foreach(GameObject levelTemp in m_LevelTemplates) {
					// The level loaded earlier keeps the number; any later prefab with the same
					// number is logged and skipped.
					if(levelTemp.GetComponent<Level>().m_nLevelNumber == level.GetComponent<Level>().m_nLevelNumber) {
						DuplicateFound = true;
						Debug.LogError("Duplicate level number found: " + levelTemp.GetComponent<Level>().m_nLevelNumber);
						break;
					}
				}
				
				if(!DuplicateFound) {
					m_LevelTemplates.Add(level);
				}
			}
		}
	}
	
	//Load level coin info and other data.
	public void LoadLevelData() {		
		foreach(GameObject level in m_LevelTemplates) {
			LevelData data = new LevelData();
			
			data.LevelNumber = level.GetComponent<Level>().m_nLevelNumber;
			// PlayerPrefs.GetInt returns 0 for a missing key, so a level with no saved count
			// starts at 0 coins collected.
			data.CoinsCollected = PlayerPrefs.GetInt("Level" + data.LevelNumber + "NumCoins");
			data.CoinsInLevel = GetNumCoins(level);
			
			data.Goodie = level.GetComponent<Level>().LinkedGoodie;
			data.IsRunner = level.GetComponent<Level>().IsRunner;
			data.IsChallenge = level.GetComponent<Level>().IsChallengeLevel;
			
			data.IslandDescription = level.GetComponent<Level>().IslandDescription;
			data.ChallengeDescription = level.GetComponent<Level>().ChallengeDescription;
			
			m_LevelData.Add(data);
		}
	}
	
	//Instantiate a level
	public void StartLevel(int levelNum) {
		foreach (GameObject level in m_LevelTemplates)
		{
			if(level.GetComponent<Level>().m_nLevelNumber == levelNum) {
				m_CurrentLevel = (GameObject)GameObject.Instantiate(level);
				m_CurrentLevel.transform.SetParent(LevelContainer.transform);
				m_nCurrentLevelNumber = levelNum;
				
				gameHUD.SetActive(true);
				gameHUD.GetComponent<GameHUD>().ResetHUD();
				// Input starts blocked here, while RestartCurrentLevel leaves it unblocked.
				GameObject.Find ("Player").GetComponent<Player>().blockInput = true;
				GameObject.Find ("Player").GetComponent<Player>().IsPlayingRunner = m_CurrentLevel.GetComponent<Level>().IsRunner;
				GameObject.Find ("Player").GetComponent<Player>().IsPlayingChallenge = m_CurrentLevel.GetComponent<Level>().IsChallengeLevel;
				GameObject.Find ("Player").GetComponent<Player>().IgnoreEnemyCollisions();
				// Objects on the Default layer stop colliding with each other in 2D physics; the
				// setting is global, not tied to this level instance.
				Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Default"),LayerMask.NameToLayer("Default"));
				GameObject.Find ("Player").GetComponent<Player>().ApplyHatEffects();
				
				loadingScreen.SetActive(true);
				
				Color c = Color.white;
				c.a = 0;
				CompleteBackground.renderer.material.color = c;
				if(GameObject.Find("SoundManager").GetComponent<SoundManager>().SoundEnabled) {
					AudioSource.PlayClipAtPoint(access, Vector3.zero);
				}
				
				//Resize block colliders so that size always matches the block.
				for(int i = 0; i < m_CurrentLevel.transform.childCount; ++i) {
					// Only direct children with these exact names are resized, and each needs a
					// RectTransform and a BoxCollider2D for the casts to succeed. A 200 by 50 rect
					// gives a 200 by 50 collider.
					if(m_CurrentLevel.transform.GetChild(i).gameObject.name == "DarkBlock" ||
						m_CurrentLevel.transform.GetChild(i).gameObject.name == "LightBlock" ||
						m_CurrentLevel.transform.GetChild(i).gameObject.name == "VerticalRock") {
						
						Vector2 size = new Vector2(((RectTransform)m_CurrentLevel.transform.GetChild(i)).rect.width, ((RectTransform)m_CurrentLevel.transform.GetChild(i)).rect.height);
						((BoxCollider2D)m_CurrentLevel.transform.GetChild(i).gameObject.collider2D).size = size;
					}
				}
				
				// The search ends at the first matching template; if none matches, nothing is
				// instantiated and the current level fields keep their old values.
				return;
			}
		}
	}
	
	//Destroy the current level
	public void StopCurrentLevel() {
		if(m_CurrentLevel != null) {
			// DestroyImmediate removes the level at once, so RestartCurrentLevel can instantiate
			// the replacement in the same call without the two existing together.
			GameObject.DestroyImmediate(m_CurrentLevel);
		}
	}
		
	public void StopCurrentLevelNextFrame() {
		if(m_CurrentLevel != null) {
			GameObject.Destroy(m_CurrentLevel);
		}
	}
	
	//Destroy the current level and start it again
	public void RestartCurrentLevel() {
		
		int level = m_nCurrentLevelNumber;
		
		StopCurrentLevel();
		
		foreach (GameObject l in m_LevelTemplates)
		{
			if(l.GetComponent<Level>().m_nLevelNumber == level) {
				m_CurrentLevel = (GameObject)GameObject.Instantiate(l);
				m_CurrentLevel.transform.SetParent(LevelContainer.transform);
				
				// Same setup as StartLevel, except input stays unblocked, no loading screen or
				// access sound is shown, and music is started.
				gameHUD.SetActive(true);
				gameHUD.GetComponent<GameHUD>().ResetHUD();
				GameObject.Find ("Player").GetComponent<Player>().blockInput = false;
				GameObject.Find ("Player").GetComponent<Player>().IgnoreEnemyCollisions();
				GameObject.Find ("Player").GetComponent<Player>().IsPlayingRunner = m_CurrentLevel.GetComponent<Level>().IsRunner;
				GameObject.Find ("Player").GetComponent<Player>().IsPlayingChallenge = m_CurrentLevel.GetComponent<Level>().IsChallengeLevel;
				GameObject.Find ("Player").GetComponent<Player>().ApplyHatEffects();
				
				Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Default"),LayerMask.NameToLayer("Default"));
				
				Color c = Color.white;
				c.a = 0;
				CompleteBackground.renderer.material.color = c;
				
				if(GameObject.Find("SoundManager").GetComponent<SoundManager>().SoundEnabled) {
					// PlayMusic returns early when a clip is already playing, so a restart keeps
					// the current track; otherwise it picks a runner track for runner levels.
					GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayMusic(m_CurrentLevel.GetComponent<Level>().IsRunner);
				}
				//Resize block colliders so that size always matches the block.
				for(int i = 0; i < m_CurrentLevel.transform.childCount; ++i) {
					if(m_CurrentLevel.transform.GetChild(i).gameObject.name == "DarkBlock" ||
						m_CurrentLevel.transform.GetChild(i).gameObject.name == "LightBlock" ||
						m_CurrentLevel.transform.GetChild(i).gameObject.name == "VerticalRock") {
						
						Vector2 size = new Vector2(((RectTransform)m_CurrentLevel.transform.GetChild(i)).rect.width, ((RectTransform)m_CurrentLevel.transform.GetChild(i)).rect.height);
						((BoxCollider2D)m_CurrentLevel.transform.GetChild(i).gameObject.collider2D).size = size;
					}
				}
				
				return;
			}
		}
	}
	
	//Start the next level
	public void StartNextLevel() {
		// Moves to the number one higher; if no template has it, StartLevel instantiates nothing,
		// after StopCurrentLevel has already removed the old level.
		m_nCurrentLevelNumber++;
		
		StopCurrentLevel();
		
		StartLevel (m_nCurrentLevelNumber);
	}
	
	//Save all level data to preferences.
	public void SaveCoinData() {
		foreach(LevelData level in m_LevelData) {
			PlayerPrefs.SetInt("Level" + level.LevelNumber + "NumCoins", level.CoinsCollected);
		}
	}
	
	/// <summary>
	/// Counts Coin components on the object and all its descendants by recursing into every child.
	/// A root without a coin, whose child has a coin and whose grandchild has one, returns 2.
	/// </summary>
	public int GetNumCoins(GameObject level) {
		
		int numCoins = 0;
		
		if(level.GetComponent<Coin>() != null) {
			numCoins++;
		}
		
		for(int i = 0; i < level.transform.childCount; ++i) {
			numCoins += GetNumCoins( level.transform.GetChild(i).gameObject);
		}
		
		return numCoins;
	}
	
	public int GetNumLevels() {
		return m_LevelTemplates.Count;
	}
	
	public LevelData GetCurrentLevelData() {
		// Needs a started level that has not been destroyed, since m_CurrentLevel is read
		// directly.
		return GetLevelData(m_CurrentLevel.GetComponent<Level>().m_nLevelNumber);
	}
	
	public LevelData GetLevelData(int levelNum) {
		foreach(LevelData level in m_LevelData) {
			if(level.LevelNumber == levelNum) {
				return level;
			}
		}
		return null;
	}	
}
