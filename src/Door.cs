/*
 * Opens a door when a player holding the matching key touches it. After a two-second countdown it
 * stops the door's sound and deactivates the door object.
 */
using UnityEngine;

public class Door : MonoBehaviour {

	public GameObject MatchingKey;
	bool isOpen;
	bool isDone;
	float OpenTimeLeft;
	GameObject doorSystem;

	// Use this for initialization
	void Start () {
		OpenTimeLeft = 2;
		isOpen = false;
		isDone = false;
		doorSystem = this.gameObject.transform.FindChild("DoorSystem").gameObject;
	}
	
	void FixedUpdate () {
		if (!isDone && isOpen) {
						OpenTimeLeft -= Time.deltaTime;
						if (OpenTimeLeft <= 0 ) {
							isDone = true;
							audio.Stop();
							this.gameObject.SetActive(false);
						}
				}


	}

	public void PlayerEnter(Collider2D coll)
	{
		if (!isOpen) {
			foreach(GameObject key in coll.gameObject.GetComponent<Player>().Keys)
			{
				if (key == MatchingKey) {
					// Turning off looping lets existing particles finish instead of stopping them
					// at once.
					doorSystem.particleSystem.loop = false;
					isOpen = true;
					audio.Play();
				}

			}
				}
	}
}
