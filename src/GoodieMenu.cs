/*
 * Rebuilds the goodie gallery each time it is enabled and shows a chosen goodie's details in
 * GoodieView. GoodieButton entries call back into ViewGoodie.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodieMenu : MonoBehaviour {
	
	public GameObject GoodieView;
	public GameObject GoodieTemplate;
	public GameObject DefaultGoodie;
	private LevelManager levelManager;
	public GameObject GoodieContainer;
	
	void OnEnable ()
	{
		levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		// Destroy is deferred until the end of the frame, so childCount stays fixed while the old
		// entries are cleared.
		for (int i = 0; i < GoodieContainer.transform.childCount; i++) 
		{
			Destroy(GoodieContainer.transform.GetChild(i).gameObject);
		}

		// Level data is 1-based, hence i + 1, and levels without a goodie add no entry.
		for (int i = 0; i < levelManager.GetNumLevels(); i++)
		{
			// create the goodie menu entries
			if(levelManager.GetLevelData(i + 1).Goodie != null)
			{
				// Unlock counts are keyed by goodie name. A count above zero shows the real
				// sprite; otherwise the entry keeps the template sprite and opens DefaultGoodie.
				if(PlayerData.m_GoodiesUnlocked[levelManager.GetLevelData(i + 1).Goodie.GetComponent<Goodie>().m_szName] > 0)
				{
					GameObject goodieObj = (GameObject)Instantiate(GoodieTemplate);
					goodieObj.GetComponent<Image>().sprite = levelManager.GetLevelData(i + 1).Goodie.GetComponent<Goodie>().m_Image;
					goodieObj.GetComponent<GoodieButton>().Goodie = levelManager.GetLevelData(i + 1).Goodie;
					goodieObj.transform.SetParent(GoodieContainer.transform, false);
				}
				else
				{
					GameObject goodieObj = (GameObject)Instantiate(GoodieTemplate);
					goodieObj.GetComponent<GoodieButton>().Goodie = DefaultGoodie;
					goodieObj.transform.SetParent(GoodieContainer.transform, false);
				}
			}
		}
	}

	public void ViewGoodie(GameObject goodie)
	{
		GoodieView.transform.FindChild("GoodieName").gameObject.GetComponent<Text>().text = goodie.GetComponent<Goodie>().m_szName;
		GoodieView.transform.FindChild("GoodieImage").gameObject.GetComponent<Image>().sprite = goodie.GetComponent<Goodie>().m_Image;
		GoodieView.transform.FindChild("GoodieDescription").gameObject.GetComponent<Text>().text = goodie.GetComponent<Goodie>().m_szDescription;
		GoodieView.SetActive(true);
	}
}
