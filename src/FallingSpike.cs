/*
 * Drops a spike repeatedly. After an initial OffsetTime delay it waits, then turns gravity on to
 * fall. On hitting a Block it spawns an explosion, snaps back to its start and fades in again
 * before the next wait.
 */
using UnityEngine;

public class FallingSpike : MonoBehaviour {

	public float FadeTime;
	public float WaitTime;
	public float OffsetTime;
	float OffsetTimeElapsed;

	Vector3 startPosition;
	public GameObject xplosion;

	public enum SpikeState {Falling, FadingIn, Waiting};

	SpikeState currentState;
	float currentTime;

	// Use this for initialization
	void Start () {
		OffsetTimeElapsed = 0;
		// Starting at WaitTime makes the first drop happen as soon as the offset has passed.
		currentTime = WaitTime;
		currentState = SpikeState.Waiting;
		rigidbody2D.gravityScale = 0;
		startPosition = transform.position;

	}
	
	// Update is called once per frame
	void Update () {
		OffsetTimeElapsed += Time.deltaTime;

		if (OffsetTimeElapsed >= OffsetTime)  {
			currentTime += Time.deltaTime;

			// Falling has no case here; only a Block trigger ends it.
			switch(currentState)
			{
			case SpikeState.Waiting:
				if (currentTime >= WaitTime)
				{
					currentState = SpikeState.Falling;
					currentTime = 0;
					rigidbody2D.gravityScale = 350;
				}
				break;

			case SpikeState.FadingIn:
				GetComponent<SpriteRenderer>().color = Color.Lerp(Color.clear, Color.white, currentTime/FadeTime);
				
				if (currentTime >= FadeTime) {
					GetComponent<SpriteRenderer>().color = Color.white;
					currentState = SpikeState.Waiting;
					currentTime = 0;
				}
				break;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll) {
		switch (coll.gameObject.tag) {
		case "Block":
			if (currentState == SpikeState.Falling)
			{
				GameObject ex = (GameObject)Instantiate(xplosion);
				ex.transform.position = new Vector3(rigidbody2D.position.x, rigidbody2D.position.y, 0);

				rigidbody2D.position = startPosition;
				rigidbody2D.gravityScale = 0;
				// Clearing velocity keeps the fall speed from carrying over into the next drop.
				rigidbody2D.velocity = Vector2.zero;
				currentState = SpikeState.FadingIn;
				GetComponent<SpriteRenderer>().color = Color.clear;
				currentTime = 0;
			}
			break;
		}
	}
}
