/*
 * Runs the in-level HUD. Button handlers set movement, jump and charge flags on the Player cached
 * by ResetHUD, which runs on every enable and restores text, panels and the pause button.
 * PlayerDied starts a countdown and a damage-overlay fade that Update runs down before it restarts
 * a runner level, respawns the player or opens the no-lives menu. PlayerWin shows the win screen,
 * and both it and PlayerDied lock the pause button until the next ResetHUD.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameHUD : MonoBehaviour {

	private bool m_bPlayerDied;
	/// <summary>
	/// Seconds to wait after PlayerDied before Update chooses between restart, respawn and the
	/// no-lives menu.
	/// </summary>
	public float m_fEndLevelTime;
	private float m_fEndLevelTimeLeft;
	public Text LivesText;
	public Text CoinsText;
	public GameObject levelManager;
	private Player player;
	public GameObject WinScreen;
	public GameObject HUDContainer;
	public GameObject NoMoreLivesMenu;
	
	/// <summary>
	/// Seconds over which the DamageTaken overlay fades from opaque to clear after a death.
	/// </summary>
	public float DamageTakenTime;
	private float DamageTakenTimeLeft;

	
	// Use this for initialization
	void Start () {
		m_bPlayerDied = false;
	}

	void OnEnable()
	{
		ResetHUD();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_bPlayerDied)
		{
			m_fEndLevelTimeLeft -= Time.deltaTime;

			if(m_fEndLevelTimeLeft < 0.0f)
			{
				// Lives are read only when the countdown ends: any left means play continues, and
				// none opens NoMoreLivesMenu.
				if(PlayerData.m_nPlayerLives > 0)
				{
					if(GameObject.Find("Player").GetComponent<Player>().IsPlayingRunner)
					{
						levelManager.GetComponent<LevelManager>().RestartCurrentLevel();
					}
					else
					{
						// Outside runner mode the level stays loaded, so the HUD is reset and the
						// player is respawned in place.
						ResetHUD();
						GameObject.Find ("Player").GetComponent<Player>().RespawnPlayer();
						
						if(GameObject.Find("SoundManager").GetComponent<SoundManager>().SoundEnabled)
						{
							GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayMusic(GameObject.Find ("Player").GetComponent<Player>().IsPlayingRunner);
						}
					}
				}
				else
				{
					NoMoreLivesMenu.SetActive(true);
				}
				// Clearing the flag makes this end-of-countdown branch run once per death.
				m_bPlayerDied = false;
			}

			// Overlay alpha is the time remaining over the total, so with DamageTakenTime 0.5 and
			// 0.25 left it is 0.5. This only runs while the death flag is set.
			DamageTakenTimeLeft -= Time.deltaTime;
			if(DamageTakenTimeLeft > 0.0f)
			{
				Color newColor = Color.white;
				newColor.a = DamageTakenTimeLeft / DamageTakenTime;
				HUDContainer.transform.FindChild("DamageTaken").gameObject.GetComponent<Image>().color = newColor;
			}
			else
			{
				Color newColor = Color.white;
				newColor.a = 0.0f;
				HUDContainer.transform.FindChild("DamageTaken").gameObject.GetComponent<Image>().color = newColor;
			}
		}
	}

	public void Jump()
	{
		// With the jet pack hat a jump starts flight even in mid-air; otherwise the player must be
		// touching ground.
		if(PlayerData.m_szHatEquipped == "Jet Pack (Flying)")
		{
			player.m_bIsFlying = true;
			player.m_bIsJumping = true;
		}
		else if( player.m_nNumGroundContacts > 0)
		{
			player.m_bIsJumping = true;
		}
	}

	public void StopJetpack()
	{
		if(PlayerData.m_szHatEquipped == "Jet Pack (Flying)")
		{
			player.m_bIsFlying = false;
		}
	}

	public void StartMoveRight()
	{
		player.m_bRightButtonDown = true;
	}

	public void StopMoveRight()
	{
		player.m_bRightButtonDown = false;
	}

	public void StartMoveLeft()
	{
		player.m_bLeftButtonDown = true;
	}

	public void StopMoveLeft()
	{
		player.m_bLeftButtonDown = false;
	}

	public void StartCharging()
	{
		player.m_bIsCharging = true;
	}

	public void StopCharging()
	{
		player.m_bIsCharging = false;
	}

	public void ResetHUD()
	{
		// if we're playing the runner level the left/right buttons arent needed
		if(levelManager.GetComponent<LevelManager>().GetCurrentLevelData().IsRunner == true)
		{
			HUDContainer.transform.FindChild("LeftRight").gameObject.SetActive(false);
		}
		else
		{
			HUDContainer.transform.FindChild("LeftRight").gameObject.SetActive(true);
		}
		m_bPlayerDied = false;
		LivesText.text = "Lives:" + PlayerData.m_nPlayerLives.ToString();
		player = GameObject.Find("Player").GetComponent<Player>();
		// Shows coins collected over the level total, so 3 of 10 coins reads "3/10".
		CoinsText.text = player.m_nCoinsCollected.ToString() + "/" + levelManager.GetComponent<LevelManager>().GetCurrentLevelData().CoinsInLevel.ToString();

		// turn off the win screen
		WinScreen.SetActive(false);

		// show the hud container
		HUDContainer.SetActive(true);

		NoMoreLivesMenu.SetActive(false);

		// PlayerDied and PlayerWin disable the pause button, and this is where it becomes usable
		// again.
		pauseButton.GetComponent<Button>().interactable = true;
	}

	public GameObject pauseButton;
	
	public void PlayerDied()
	{
		DamageTakenTimeLeft = DamageTakenTime;
		m_fEndLevelTimeLeft = m_fEndLevelTime;
		m_bPlayerDied = true;
		LivesText.text = "Lives:" + PlayerData.m_nPlayerLives.ToString();
		pauseButton.GetComponent<Button>().interactable = false;
	}

	public void PlayerGetCoin()
	{
		CoinsText.text = GameObject.Find("Player").GetComponent<Player>().m_nCoinsCollected.ToString() + "/" + levelManager.GetComponent<LevelManager>().GetCurrentLevelData().CoinsInLevel.ToString();
	}

	public void PlayerWin()
	{
		WinScreen.SetActive(true);
		pauseButton.GetComponent<Button>().interactable = false;
	}
}
