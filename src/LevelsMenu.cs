/*
 * Prepares the level select screen whenever it is enabled. It starts the menu music, then for each
 * button tagged LevelButton it hands over the no-lives menu, tints the button by unlock state and
 * shows up to three stars from that level's coin record.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsMenu : MonoBehaviour {

	public GameObject levelManager;
	public GameObject NoLivesMenu;

	// Use this for initialization
	void Awake () 
	{
	}
	
	void OnEnable()
	{
		if(GameObject.Find("SoundManager").GetComponent<SoundManager>().SoundEnabled)
		GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayMusic(false);

		// FindGameObjectsWithTag only returns active objects, so the buttons must be active when
		// this menu is enabled.
		GameObject[] levelButtons = GameObject.FindGameObjectsWithTag("LevelButton");
		for(int i = 0; i < levelButtons.Length; ++i)
		{
			LevelButton lb = levelButtons[i].GetComponent<LevelButton>();
			lb.NoLivesMenu = NoLivesMenu;
			LevelData levelData = levelManager.GetComponent<LevelManager>().GetLevelData(lb.LevelNumber);
			if(PlayerData.m_nLevelsUnlocked < lb.LevelNumber)
			{
				ColorBlock color = levelButtons[i].GetComponent<Button>().colors;
				color.normalColor = Color.gray;
				color.highlightedColor = Color.gray;
				color.pressedColor = Color.gray;
				levelButtons[i].GetComponent<Button>().colors = color;
			}
			else
			{
				ColorBlock color = levelButtons[i].GetComponent<Button>().colors;
				color.normalColor = Color.white;
				color.highlightedColor = Color.white;
				color.pressedColor = Color.gray;
				levelButtons[i].GetComponent<Button>().colors = color;
			}

			// Past 20 unlocked levels every button is shown as available, matching LevelButton's
			// rule that all levels above 20 open then.
			if(PlayerData.m_nLevelsUnlocked > 20)
			{
				ColorBlock color = levelButtons[i].GetComponent<Button>().colors;
				color.normalColor = Color.white;
				color.highlightedColor = Color.white;
				color.pressedColor = Color.gray;
				levelButtons[i].GetComponent<Button>().colors = color;
			}

			// Stars are cleared first so a reused button shows only what this level earned.
			levelButtons[i].transform.FindChild("Star1").gameObject.SetActive(false);
			levelButtons[i].transform.FindChild("Star2").gameObject.SetActive(false);
			levelButtons[i].transform.FindChild("Star3").gameObject.SetActive(false);


			if(levelData.CoinsCollected == levelData.CoinsInLevel)
			{
				levelButtons[i].transform.FindChild("Star3").gameObject.SetActive(true);
			}
			// The halving uses integer division, so with 5 coins in a level 5/2 is 2 and
			// collecting 2 earns the second star.
			if(levelData.CoinsCollected >= levelData.CoinsInLevel/2)
			{
				levelButtons[i].transform.FindChild("Star2").gameObject.SetActive(true);
			}
			if(levelData.CoinsCollected >= 1)
			{
				levelButtons[i].transform.FindChild("Star1").gameObject.SetActive(true);
			}
		}
	}
}
