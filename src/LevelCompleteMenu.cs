/*
 * Plays the level-complete sequence as a timeline. OnEnable hides every element, clears the
 * background, reads the current level's data and picks a schedule of reveal times; Update then
 * advances a clock and reveals one element at a time. Runner and challenge levels show the island
 * description instead of coins and goodie. Other levels show coins and a goodie hint, plus the
 * goodie image only when one was found. Each reveal plays the coin sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteMenu : MonoBehaviour {

	public GameObject title;
	public GameObject coins;
	public GameObject goodieText;
	public GameObject goodieImage;
	public GameObject nextButton;
	public GameObject replayButton;
	public GameObject mainMenuButton;
	public GameObject shopButton;
	public GameObject backButton;
	public GameObject coinEffect;
	public GameObject HUDContainer;
	public GameObject CompleteBackground;
	public GameObject IslandDesc;
	/// <summary>
	/// Seconds since the menu was enabled. The other time fields are thresholds on this clock, set
	/// in OnEnable.
	/// </summary>
	private float currentTime;
	private float winTime;
	private float fadeInTime;
	private float titleTime;
	private float coinTime;
	private float goodieTextTime;
	private float goodieImageTime;
	private float nextButtonTime;
	/// <summary>
	/// Copied from the Player at enable time; it selects which reveal schedule and which Update
	/// branch run.
	/// </summary>
	private bool goodieFound;
	public AudioClip coinSound;
	private SoundManager soundManager;
	public Sprite defaultGoodie;
	public GameObject GoodieView;
	private string IslandDescText;
	
	private int currentLevel;
	private int numLevels;
	private GameObject goodie;
	private bool IsRunner;
	private bool IsChallenge;

	void OnEnable()
	{
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		goodieFound = GameObject.Find ("Player").GetComponent<Player>().goodieFound;
		coins.transform.FindChild("CoinText").gameObject.GetComponent<Text>().text = GameObject.Find ("Player").GetComponent<Player>().m_nCoinsCollected.ToString() + "/" + GameObject.Find ("LevelManager").GetComponent<LevelManager>().GetCurrentLevelData().CoinsInLevel.ToString();

		// fade out the background
		Color newColor = Color.white;
		newColor.a = 0.0f;
		// Alpha starts at zero so the fade in Update can ramp it up from fully clear.
		CompleteBackground.renderer.material.color = newColor;

		// turn off everything
		title.SetActive(false);
		coins.SetActive(false);
		goodieText.SetActive(false);
		goodieImage.SetActive(false);
		nextButton.SetActive(false);
		replayButton.SetActive(false);
		mainMenuButton.SetActive(false);
		backButton.SetActive(false);
		shopButton.SetActive(false);
		HUDContainer.SetActive(false);
		IslandDesc.SetActive(false);


		// start the timers
		currentTime = 0.0f;
		currentLevel = GameObject.Find("LevelManager").GetComponent<LevelManager>().GetCurrentLevelData().LevelNumber;
		numLevels = GameObject.Find("LevelManager").GetComponent<LevelManager>().GetNumLevels();
		goodie = GameObject.Find("LevelManager").GetComponent<LevelManager>().GetCurrentLevelData().Goodie;

		IsRunner = GameObject.Find("LevelManager").GetComponent<LevelManager>().GetCurrentLevelData().IsRunner;

		IslandDescText = GameObject.Find("LevelManager").GetComponent<LevelManager>().GetCurrentLevelData().IslandDescription;

		IsChallenge = GameObject.Find("LevelManager").GetComponent<LevelManager>().GetCurrentLevelData().IsChallenge;
		
		// The three schedules share the win, fade and title times. With a goodie found, coins
		// appear at 2.5 s, the hint text at 3.0 s, the image at 3.5 s and the buttons at 4.5 s.
		// The runner and challenge schedule does not set coinTime or goodieImageTime because its
		// branch never reads them.
		if(IsRunner || IsChallenge)
		{
			winTime = 1.0f;
			titleTime = 2.0f;
			fadeInTime = 1.5f;
			goodieTextTime = 2.5f;
			nextButtonTime = 3.0f;
		}
		else if(goodieFound)
		{
			goodieText.GetComponent<Text>().text = "Goodie Found!";
			winTime = 1.0f;
			fadeInTime = 1.5f;
			titleTime = 2.0f;
			coinTime = 2.5f;
			goodieTextTime = 3.0f;
			goodieImageTime = 3.5f;
			nextButtonTime = 4.5f;
			// Only this branch reads the goodie's sprite, so goodie is expected to be set whenever
			// goodieFound is true.
			goodieImage.GetComponent<Image>().sprite = goodie.GetComponent<Goodie>().m_Image;
		}
		else
		{
			goodieText.GetComponent<Text>().text = "Collect all the coins to get a goodie.";
			winTime = 1.0f;
			fadeInTime = 1.5f;
			titleTime = 2.0f;
			coinTime = 2.5f;
			goodieTextTime = 3.0f;
			nextButtonTime = 4.0f;
			goodieImage.GetComponent<Image>().sprite = defaultGoodie;
		}
	}

	/// <summary>
	/// Shows the current level's goodie in GoodieView, using the goodie read in OnEnable.
	/// </summary>
	public void ViewGoodie()
	{
		GoodieView.transform.FindChild("GoodieName").gameObject.GetComponent<Text>().text = goodie.GetComponent<Goodie>().m_szName;
		GoodieView.transform.FindChild("GoodieImage").gameObject.GetComponent<Image>().sprite = goodie.GetComponent<Goodie>().m_Image;
		GoodieView.transform.FindChild("GoodieDescription").gameObject.GetComponent<Text>().text = goodie.GetComponent<Goodie>().m_szDescription;
		GoodieView.SetActive(true);
	}

	// Update is called once per frame
	void Update () 
	{
		currentTime += Time.deltaTime;

		if(IsRunner || IsChallenge)
		{
			// do the fade on the background first
			if(currentTime >= winTime) 
			{
				// Alpha is elapsed fade time over fade length, so with winTime 1 and fadeInTime
				// 1.5 it is 0.5 at 1.25 s. Only once it reaches 1 does the else-if chain move on
				// to the reveals.
				if(CompleteBackground.renderer.material.color.a < 1.0f)
				{
					Color newColor = Color.white;
					newColor.a = (currentTime - winTime) / (fadeInTime - winTime);
					CompleteBackground.renderer.material.color = newColor;
				}
				else if(currentTime >= titleTime && !title.activeInHierarchy)
				{
					// Because the steps are else-if branches guarded by activeInHierarchy, at most
					// one element appears per frame and each appears once, in order. Turning the
					// coin effect off and then on runs its disable and enable again, so it replays
					// each time.
					coinEffect.SetActive(false);
					coinEffect.SetActive(true);
					GameObject.Find ("LevelManager").GetComponent<LevelManager>().StopCurrentLevelNextFrame();
					if(soundManager.SoundEnabled)
					AudioSource.PlayClipAtPoint(coinSound, Vector3.zero);
					title.SetActive(true);
				}
				else if(currentTime >= goodieTextTime && !IslandDesc.activeInHierarchy)
				{
					if(soundManager.SoundEnabled)
					AudioSource.PlayClipAtPoint(coinSound, Vector3.zero);
					// The description text is read in OnEnable and applied just before the element
					// is shown.
					IslandDesc.GetComponent<Text>().text = IslandDescText;
					IslandDesc.SetActive(true);
				}
				else if(currentTime >= nextButtonTime && !replayButton.activeInHierarchy)
				{
					if(soundManager.SoundEnabled)
					AudioSource.PlayClipAtPoint(coinSound, Vector3.zero);
					replayButton.SetActive(true);
					// On the last level the main menu button takes the place of the Next button.
					if(currentLevel == numLevels)
					{
						mainMenuButton.SetActive(true);
					}
					else
					{
						nextButton.SetActive(true);
					}
					backButton.SetActive(true);
					shopButton.SetActive(true);
				}
			}
		}
		else if(goodieFound)
		{
			// do the fade on the background first
			if(currentTime >= winTime) 
			{
				if(CompleteBackground.renderer.material.color.a < 1.0f)
				{
					Color newColor = Color.white;
					newColor.a = (currentTime - winTime) / (fadeInTime - winTime);
					CompleteBackground.renderer.material.color = newColor;
				}
				else if(currentTime >= titleTime && !title.activeInHierarchy)
				{
					coinEffect.SetActive(false);
					coinEffect.SetActive(true);
					GameObject.Find ("LevelManager").GetComponent<LevelManager>().StopCurrentLevelNextFrame();
					if(soundManager.SoundEnabled)
					AudioSource.PlayClipAtPoint(coinSound, Vector3.zero);
					title.SetActive(true);
				}
				else if(currentTime >= coinTime && !coins.activeInHierarchy)
				{
					// The coin text shown here was filled in by OnEnable.
					if(soundManager.SoundEnabled)
					AudioSource.PlayClipAtPoint(coinSound, Vector3.zero);
					coins.SetActive(true);
				}
				else if(currentTime >= goodieTextTime && !goodieText.activeInHierarchy)
				{
					if(soundManager.SoundEnabled)
					AudioSource.PlayClipAtPoint(coinSound, Vector3.zero);
					goodieText.SetActive(true);
				}
				else if(currentTime >= goodieImageTime && !goodieImage.activeInHierarchy)
				{
					// Only the goodie-found branch has this image step, which pushes the buttons
					// back to 4.5 s.
					if(soundManager.SoundEnabled)
					AudioSource.PlayClipAtPoint(coinSound, Vector3.zero);
					goodieImage.SetActive(true);
				}
				else if(currentTime >= nextButtonTime && !replayButton.activeInHierarchy)
				{
					if(soundManager.SoundEnabled)
					AudioSource.PlayClipAtPoint(coinSound, Vector3.zero);
					replayButton.SetActive(true);
					if(currentLevel == numLevels)
					{
						mainMenuButton.SetActive(true);
					}
					else
					{
						nextButton.SetActive(true);
					}
					backButton.SetActive(true);
					shopButton.SetActive(true);
				}
			}
		}
		else
		{
			// Same sequence without the goodie image; the hint text set in OnEnable tells the
			// player how to earn one.
			if(currentTime >= winTime) 
			{
				if(CompleteBackground.renderer.material.color.a < 1.0f)
				{
					Color newColor = Color.white;
					newColor.a = (currentTime - winTime) / (fadeInTime - winTime);
					CompleteBackground.renderer.material.color = newColor;
				}
				else 
				if(currentTime >= titleTime && !title.activeInHierarchy)
				{
					coinEffect.SetActive(false);
					coinEffect.SetActive(true);
					GameObject.Find ("LevelManager").GetComponent<LevelManager>().StopCurrentLevelNextFrame();
					if(soundManager.SoundEnabled)
					AudioSource.PlayClipAtPoint(coinSound, Vector3.zero);
					title.SetActive(true);
				}
				else if(currentTime >= coinTime && !coins.activeInHierarchy)
				{
					if(soundManager.SoundEnabled)
					AudioSource.PlayClipAtPoint(coinSound, Vector3.zero);
					coins.SetActive(true);
				}
				else if(currentTime >= goodieTextTime && !goodieText.activeInHierarchy)
				{
					if(soundManager.SoundEnabled)
					AudioSource.PlayClipAtPoint(coinSound, Vector3.zero);
					goodieText.SetActive(true);
				}
				else if(currentTime >= nextButtonTime && !replayButton.activeInHierarchy)
				{
					if(soundManager.SoundEnabled)
					AudioSource.PlayClipAtPoint(coinSound, Vector3.zero);
					replayButton.SetActive(true);
					if(currentLevel == numLevels)
					{
						mainMenuButton.SetActive(true);
					}
					else
					{
						nextButton.SetActive(true);
					}
					backButton.SetActive(true);
					shopButton.SetActive(true);
				}
			}
		}
	}
}
