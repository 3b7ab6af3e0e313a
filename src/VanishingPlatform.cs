/*
 * Cycles a platform through solid, fading out, invisible and fading in, starting after offset
 * seconds and fading through the material alpha. Each frame the collider is then set from the
 * player trigger's height: it is on only while the trigger is above the platform's lower edge and
 * the phase is not Invisible. This overrides whatever the phase switch set.
 */
using UnityEngine;

public class VanishingPlatform : MonoBehaviour {
	
	public float offTime;
	public float fadeTime;
	public float onTime;
	public float offset;
	
	private float offsetTime;
	private float currentTime;
	
	private GameObject player;
	
	public enum PlatformPhase {Solid, FadingDown, Invisible, FadingUp};
	
	private PlatformPhase currentPhase;

	// Use this for initialization
	void Start () {
		currentPhase = PlatformPhase.Solid;
		player = GameObject.Find("PlayerPlatformTrigger");
	}
	
	// Update is called once per frame
	void Update () {		
		
		offsetTime += Time.deltaTime;
		
		if(offsetTime >= offset) {
		
			currentTime += Time.deltaTime;
			
			switch(currentPhase) {
				
			case PlatformPhase.Solid  :
				
				if(currentTime >= onTime) {
					currentPhase = PlatformPhase.FadingDown;
					currentTime = 0.0f;
				}	
				break;
				
			case PlatformPhase.FadingDown :
				
				Color fadeDownColor = Color.white;
				// Alpha falls linearly: with fadeTime 2, at 0.5 s into the fade it is 0.75.
				fadeDownColor.a = Mathf.Lerp(1, 0, currentTime/fadeTime);
				gameObject.renderer.material.color = fadeDownColor;
				if(currentTime >= fadeTime) {
					collider2D.enabled = false;
					currentPhase = PlatformPhase.Invisible;
					currentTime = 0.0f;
				}
				break;
				
			case PlatformPhase.Invisible :
				
				if(currentTime >= offTime) {
						
					collider2D.enabled = true;
					currentPhase = PlatformPhase.FadingUp;
					currentTime = 0.0f;					
				}
				break;
				
			case PlatformPhase.FadingUp :
				
				Color fadeUpColor = Color.white;
				fadeUpColor.a = Mathf.Lerp(0, 1, currentTime/fadeTime);
				gameObject.renderer.material.color = fadeUpColor;
				if(currentTime >= fadeTime) {
					currentPhase = PlatformPhase.Solid;
					currentTime = 0.0f;
				}
				break;
			}
		}
		
		// The trigger is looked up again each frame until it exists; until then the collider keeps
		// the state the phase switch gave it.
		if(player == null){
			player = GameObject.Find("PlayerPlatformTrigger");
		}
		if(player == null){
			return;
		}
		//Prevent Player from standing on the rock when its invisible
		if(player.transform.position.y > gameObject.transform.position.y - collider2D.bounds.extents.y &&
			currentPhase != PlatformPhase.Invisible) {
			gameObject.collider2D.enabled = true;
		} else {
			gameObject.collider2D.enabled = false;
		}
		
	}
}
