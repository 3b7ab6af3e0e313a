/*
 * Patrols an enemy horizontally back and forth between its first two waypoints until it is killed.
 * KillEnemy then plays the death animation and sound and removes the collider child. FixedUpdate
 * destroys the object once that animation has finished.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public GameObject[] waypoints;
	[HideInInspector]public bool isDead;
	Vector3 fromWP;
	Vector3 toWP;
	float speed;
	float currentTime;
	float length;
	public AudioClip EnemyDieSound;


	// Use this for initialization
	void Start () {
		currentTime = 0f;
		speed = 100f;
		isDead = false;
		fromWP = waypoints[0].transform.position;
		toWP = waypoints[1].transform.position;
		length = Mathf.Abs(fromWP.x - toWP.x);
	}
	
	void FixedUpdate () {

		//move since I'm not dead
		if (!isDead) {
						// currentTime counts distance travelled: at speed 100, a 300-unit gap
						// takes 3 seconds before the two ends swap.
						currentTime += Time.deltaTime * speed;
						if (currentTime > length) {
								transform.rigidbody2D.position = new Vector2 (Mathf.Lerp (fromWP.x, toWP.x, 1), transform.rigidbody2D.position.y);
								Vector3 temp = fromWP;
								fromWP = toWP;
								toWP = temp;
								currentTime = 0;
								// Negating the x scale mirrors the sprite so it faces the new
								// direction.
								transform.localScale = new Vector3 (transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
						} else {
								transform.rigidbody2D.position = new Vector2 (Mathf.Lerp (fromWP.x, toWP.x, currentTime / length), transform.rigidbody2D.position.y);
						}
			
				} else {
						//I am dead so check if I should be removed
						Animator animator = this.gameObject.GetComponent<Animator> ();
						AnimatorStateInfo currentAnimState = animator.GetCurrentAnimatorStateInfo (0);      

						// A normalizedTime above 1 means the death clip has played through at
						// least once.
						if (currentAnimState.IsName("enemy_death") && currentAnimState.normalizedTime > 1) {
							Destroy(this.gameObject);
						}
				}

	}

	public void KillEnemy() {
		isDead = true;
		GetComponent<Animator>().Play("enemy_death");
		Destroy( transform.FindChild("Collider").gameObject);

		//play death sound
		if (GameObject.Find ("SoundManager").GetComponent<SoundManager>().SoundEnabled) {
			AudioSource.PlayClipAtPoint(EnemyDieSound, Vector3.zero);
		}
	}
}
