/*
 * Starts its level from the level select screen when the player has lives and the level is
 * unlocked; otherwise it plays the denied sound.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {

	public int LevelNumber;
	public AudioClip denied;
	public AudioClip accepted;
	public GameObject NoLivesMenu;

	public void StartLevel()
	{
		// Having no lives takes precedence over the unlock check and opens NoLivesMenu, which
		// LevelsMenu assigns.
		if(PlayerData.m_nPlayerLives <= 0)
		{
			if(GameObject.Find("SoundManager").GetComponent<SoundManager>().SoundEnabled)
			AudioSource.PlayClipAtPoint(denied, Vector3.zero);

			NoLivesMenu.SetActive(true);
			return;
		}

		// Once more than 20 levels are unlocked, every level above 20 is open too.
		if(LevelNumber <= PlayerData.m_nLevelsUnlocked || (PlayerData.m_nLevelsUnlocked > 20 && LevelNumber > 20))
		{
			if(GameObject.Find("SoundManager").GetComponent<SoundManager>().SoundEnabled)
			AudioSource.PlayClipAtPoint(accepted, Vector3.zero);

			GameObject.Find("Levels").SetActive(false);
			GameObject.Find("SoundManager").GetComponent<SoundManager>().StopMusic();
			GameObject.Find("SoundToggle").SetActive(false);
			GameObject.Find("LevelManager").GetComponent<LevelManager>().StartLevel(LevelNumber);
		}

		else
		{
			if(GameObject.Find("SoundManager").GetComponent<SoundManager>().SoundEnabled)
			AudioSource.PlayClipAtPoint(denied, Vector3.zero);
		}
	}
}
