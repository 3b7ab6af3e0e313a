using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	[HideInInspector]
	public bool SoundEnabled;
	
	public AudioSource Audio;
	
	public AudioClip[] jukeboxMusic;
	public AudioClip[] runnerMusic;
	
	// Use this for initialization
	void Start () {
		SoundEnabled = true;
		
		PlayMusic();
	}
	
	public void SoundOff() {
		SoundEnabled = false;
		StopMusic();
	}
	
	public void SoundOn() {
		SoundEnabled = true;
		PlayMusic(false);
	}
	
	public void PlayMusic(bool isRunner = false) {
		
		//Don't play music if we don't want it played
		if(!SoundEnabled) {
			return;
		}
		
		//Don't restart music if the music is already playing
		if(Audio.isPlaying) {
			return;
		}
		
		
		if(!isRunner) {
			// Random.Range with int arguments excludes the upper bound, so every clip can be
			// chosen; an empty array would throw.
			Audio.clip = jukeboxMusic[Random.Range(0, jukeboxMusic.Length)];
		} else {
			Audio.clip = runnerMusic[Random.Range(0, runnerMusic.Length)];
		}
		
		Audio.Play ();
	}
	
	public void StopMusic() {
		Audio.Stop ();
	}
}
