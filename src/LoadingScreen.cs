/*
 * Runs a three-phase intro overlay when enabled: a message zooms in and fades up, holds for
 * LoadTime, and then the black backdrop fades out. After that, player input is unblocked, music
 * starts if sound is on and the overlay turns itself off. The message depends on whether the
 * player is in a runner, challenge or normal level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {
	
	public float ZoomInLoadTime;
	public float LoadTime;
	public float FadeOutTime;
	private float ZoomInLoadTimeElapsed;
	private float LoadTimeElapsed;
	private float FadeOutTimeElapsed;
	private SoundManager soundManager;

	// Use this for initialization
	void OnEnable () 
	{
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		GetComponent<Image>().color = Color.black;
		transform.FindChild("Text").GetComponent<Text>().color = Color.white;
		ZoomInLoadTimeElapsed = 0.0f;
		LoadTimeElapsed = 0.0f;
		FadeOutTimeElapsed = 0.0f;
		if(GameObject.Find ("Player").GetComponent<Player>().IsPlayingRunner)
		{
			transform.FindChild("Text").GetComponent<Text>().text = "Run!";
		}
		else if(GameObject.Find ("Player").GetComponent<Player>().IsPlayingChallenge)
		{
			transform.FindChild("Text").GetComponent<Text>().text = GameObject.Find ("LevelManager").GetComponent<LevelManager>().GetCurrentLevelData().ChallengeDescription;
		}
		else
		{
			transform.FindChild("Text").GetComponent<Text>().text = "Find the Golden Spike!";
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		ZoomInLoadTimeElapsed += Time.deltaTime;
		// Each phase counter is clamped at its limit once done, so the next phase starts counting
		// and the earlier visuals stay at their final values.
		if(ZoomInLoadTimeElapsed >= ZoomInLoadTime)
		{
			ZoomInLoadTimeElapsed = ZoomInLoadTime;
			LoadTimeElapsed += Time.deltaTime;
			if(LoadTimeElapsed>= LoadTime)
			{
				LoadTimeElapsed = LoadTime;
				FadeOutTimeElapsed += Time.deltaTime;
				if(FadeOutTimeElapsed >= FadeOutTime)
				{
					GameObject.Find("Player").GetComponent<Player>().blockInput = false;
					if(soundManager.SoundEnabled)
					{
						soundManager.PlayMusic(GameObject.Find ("Player").GetComponent<Player>().IsPlayingRunner);
					}
					gameObject.SetActive(false);
				}
			}
		}
		Color newTextColor = Color.white;
		// Text alpha is elapsed time over zoom time and the scale is its inverse. With
		// ZoomInLoadTime 2 and 0.5 s elapsed, alpha is 0.25 and scale 4, settling at alpha 1 and
		// scale 1.
		newTextColor.a = ZoomInLoadTimeElapsed / ZoomInLoadTime;
		transform.FindChild("Text").GetComponent<Text>().color = newTextColor;
		transform.FindChild("Text").transform.localScale = new Vector3(ZoomInLoadTime/ZoomInLoadTimeElapsed, ZoomInLoadTime/ZoomInLoadTimeElapsed, 1);
		
		Color newColor = Color.black;
		// The backdrop stays opaque until the fade phase, then its alpha falls linearly to zero at
		// FadeOutTime.
		newColor.a = (FadeOutTime - FadeOutTimeElapsed) / FadeOutTime;
		
		GetComponent<Image>().color = newColor; 
	}
}
