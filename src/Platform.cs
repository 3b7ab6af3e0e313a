/*
 * Makes a platform solid only while the PlayerPlatformTrigger object is above the platform's
 * bottom edge, so the player can pass up through it. The lookup retries every frame until that
 * object exists.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

	GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("PlayerPlatformTrigger");
	}
	
	// Update is called once per frame
	void Update () {
		if (player == null)
		{
			player = GameObject.Find ("PlayerPlatformTrigger");
		}
		if (player == null)
		{
			return;
		}

		if (player.transform.position.y > gameObject.transform.position.y - collider2D.bounds.extents.y)
		{
			gameObject.collider2D.enabled = true;
		}
		else
		{
			gameObject.collider2D.enabled = false;
		}
	}
}
