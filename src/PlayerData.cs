/*
 * Holds the player's lives, progress, coins, goodies and hats as static state, loaded from
 * PlayerPrefs by Init and written back by Save. Init must run after LevelManager.Init and
 * HatManager.Init, since it builds the goodie and hat tables from their loaded data. Lives
 * regenerate while below 5: Init credits the time passed since the last Save, and Update counts
 * the timer down each frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//A simple class for storing player data such as lives registered.
public class PlayerData {
	
	public static int m_nPlayerLives;
	public static int m_nLevelsUnlocked;
	public static int m_nTotalPlayerCoins;
	public static Dictionary<string, int> m_GoodiesUnlocked;
	public static Dictionary<string, bool> m_HatsUnlocked;
	public static string m_szHatEquipped;
	public static int HasShared;
	
	/// <summary>
	/// Seconds needed to regain one life, set to 600 in Init.
	/// </summary>
	private static float TimePerLife;
	public static float LifeTimeLeft = 0;
	
	public static void Init() {
		
		TimePerLife = 600;
		
		m_GoodiesUnlocked = new Dictionary<string, int>();
		m_HatsUnlocked = new Dictionary<string, bool>();
		
		// The lives key marks an earlier save; without it every value takes its default.
		if(!PlayerPrefs.HasKey("NumPlayerLives")) {
			m_nPlayerLives = 10;
			m_nLevelsUnlocked = 1;
			m_nTotalPlayerCoins = 0;
			m_szHatEquipped = string.Empty;
			HasShared = 0;
		} else {
			
			m_nPlayerLives = PlayerPrefs.GetInt("NumPlayerLives");
			m_nLevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");
			m_nTotalPlayerCoins = PlayerPrefs.GetInt("TotalPlayerCoins");
			
			m_szHatEquipped = PlayerPrefs.GetString("HatEquipped");
			
			string lastTime = PlayerPrefs.GetString ("LastTime");
			float lastTimeLeft = PlayerPrefs.GetFloat("LastTimeLeft");
			HasShared = PlayerPrefs.GetInt("HasShared");
			
			// Offline credit, e.g. 2 lives, 100 s left at save and 800 s elapsed gives -700, so
			// one life plus 700/600 = 1 more makes 4, and 600 - 700 % 600 = 500 s remain until the
			// next. Reaching 5 caps lives and clears the timer.
			if(m_nPlayerLives < 5 && lastTime != string.Empty) {
				DateTime saved = new DateTime(long.Parse (lastTime));
				long timeDif = DateTime.Now.Ticks - saved.Ticks;
				
				long timeDifSecs = timeDif / TimeSpan.TicksPerSecond;
				LifeTimeLeft = lastTimeLeft - timeDifSecs;
				if(LifeTimeLeft < 0) {
					m_nPlayerLives++;
					LifeTimeLeft = Mathf.Abs (LifeTimeLeft);
					int lifes = (int)LifeTimeLeft / (int)TimePerLife;
					m_nPlayerLives += lifes;
					
					if(m_nPlayerLives >= 5) {
						m_nPlayerLives = 5;
						LifeTimeLeft = 0;
					} else {
						LifeTimeLeft = TimePerLife - (int)LifeTimeLeft % (int)TimePerLife;
					}
				}
			}			
		}
		
		LevelManager LM = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		
		for(int i = 0; i < LM.GetNumLevels(); ++i) {
			// Relies on levels numbered 1 to N; runner and challenge levels get no goodie entry.
			// Add throws if two levels share a goodie name.
			if(LM.GetLevelData(i+1).IsRunner || LM.GetLevelData(i+1).IsChallenge) continue;
			string goodieName = LM.GetLevelData(i+1).Goodie.GetComponent<Goodie>().m_szName;
			if(PlayerPrefs.HasKey(goodieName)) {
				m_GoodiesUnlocked.Add(goodieName, PlayerPrefs.GetInt(goodieName));
			} else {
				m_GoodiesUnlocked.Add(goodieName, 0);
			}
		}
		
		foreach(GameObject hat in HatManager.m_HatTemplates) {
			if(PlayerPrefs.HasKey(hat.GetComponent<Hat>().Name)) {
				// Hats are stored as ints, and only 1 counts as unlocked.
				m_HatsUnlocked.Add(hat.GetComponent<Hat>().Name, PlayerPrefs.GetInt(hat.GetComponent<Hat>().Name) == 1);
			} else {
				m_HatsUnlocked.Add(hat.GetComponent<Hat>().Name, false);
			}
		}
	}
	
	static public void Update() {
		if(m_nPlayerLives < 5) {
			// A zero timer means no countdown is running, so a full period starts.
			if(LifeTimeLeft <= 0) {
				LifeTimeLeft = TimePerLife;
			}
		
			LifeTimeLeft -= Time.deltaTime;
			
			if(LifeTimeLeft <= 0) {
				m_nPlayerLives++;
				LifeTimeLeft = 0;
			}
			
			
		} else {
			LifeTimeLeft = 0;
		}
	}
	
	static public void AddGoodie(string goodieName) {
		// The indexer adds a missing name instead of throwing.
		m_GoodiesUnlocked[goodieName] = 1;
	}
	
	//Save player data to preferences.
	public static void Save() {
		PlayerPrefs.SetInt("NumPlayerLives", m_nPlayerLives);
		PlayerPrefs.SetInt("LevelsUnlocked", m_nLevelsUnlocked);
		PlayerPrefs.SetInt("TotalPlayerCoins", m_nTotalPlayerCoins);
		
		// Tick count read back by Init to measure the time away.
		PlayerPrefs.SetString("LastTime", DateTime.Now.Ticks.ToString ());
		PlayerPrefs.SetFloat("LastTimeLeft", LifeTimeLeft);
		
		PlayerPrefs.SetString("HatEquipped", m_szHatEquipped);
		
		PlayerPrefs.SetInt("HasShared", HasShared);
		
		foreach(KeyValuePair<string, int> goodie in m_GoodiesUnlocked) {
			PlayerPrefs.SetInt(goodie.Key, goodie.Value);
		}
		foreach(KeyValuePair<string, bool> hat in m_HatsUnlocked) {
			PlayerPrefs.SetInt(hat.Key, (hat.Value)?1:0);
		}
	}
}
