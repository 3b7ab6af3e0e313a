/*
 * Toggles pause by freezing Time.timeScale, swapping the button sprite and showing or hiding the
 * pause menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour {

	private bool m_bIsPaused;	
	public Sprite PauseSprite;
	public Sprite PlaySprite;

	public void OnEnable () {
		GetComponent<Image>().sprite = PauseSprite;
		m_bIsPaused = false;
		// Enabling and disabling both restore normal time, so the game is never left frozen when
		// the button goes away.
		Time.timeScale = 1.0f;
	}

	public void OnDisable() {
		Time.timeScale = 1.0f;
	}

	public void TogglePlay(GameObject pauseMenu)
	{
		m_bIsPaused = !m_bIsPaused;
		if(m_bIsPaused)
		{
			pauseMenu.SetActive(true);
			GetComponent<Image>().sprite = PlaySprite;
			Time.timeScale = 0f;
		}
		else
		{
			pauseMenu.SetActive(false);
			GetComponent<Image>().sprite = PauseSprite;
			Time.timeScale = 1f;
		}
	}
}
