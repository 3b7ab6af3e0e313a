/*
 * Swaps the sound button's sprite and switches the SoundManager on or off on each press.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggle : MonoBehaviour {

	public Sprite SoundOn;
	public Sprite SoundOff;
	public GameObject SoundManager;
	
	private bool SoundEnabled;

	// Use this for initialization
	void Start () {
		// The local flag starts as on, whatever state the manager is in.
		SoundEnabled = true;
	}
	
	public void ToggleSound()
	{
		SoundEnabled = !SoundEnabled;
		if(SoundEnabled)
		{
			GetComponent<Image>().sprite = SoundOn;
			SoundManager.GetComponent<SoundManager>().SoundOn();
		}
		else
		{
			GetComponent<Image>().sprite = SoundOff;
			SoundManager.GetComponent<SoundManager>().SoundOff();
		}
	}
}
