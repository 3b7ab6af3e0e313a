/*
 * Plays an explosion sound on spawn, but only if sound is on and the position is strictly inside
 * the screen. Destroys itself after its explosion animation has played through once.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
public AudioClip explosion;


	// Use this for initialization
	void Start () {
			Vector3 screenPos = Camera.main.WorldToScreenPoint(this.transform.position);

			if ((screenPos.x > 0 && screenPos.x < Screen.width) && (screenPos.y > 0 && screenPos.y < Screen.height)) {

				if (GameObject.Find ("SoundManager").GetComponent<SoundManager>().SoundEnabled) {
					// The clip plays at the world origin rather than at the explosion's position.
					AudioSource.PlayClipAtPoint(explosion, Vector3.zero);
				}
			}

	}
	
	// Update is called once per frame
	void Update () {
		Animator animator = this.gameObject.GetComponent<Animator> ();
		AnimatorStateInfo currentAnimState = animator.GetCurrentAnimatorStateInfo (0);      
		if (currentAnimState.IsName("explosion") && currentAnimState.normalizedTime > 1) {
			Destroy(this.gameObject);
		}
	}
}
