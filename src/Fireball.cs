/*
 * Moves a projectile along direction at speed units per second. It destroys itself once it leaves
 * the screen or hits a Block or DeathElement, spawning an explosion where it hit.
 */
using UnityEngine;

public class Fireball : MonoBehaviour {
	[HideInInspector]public Vector3 direction;
	public float speed;
	public GameObject explosion;



	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		transform.position += direction * speed * Time.deltaTime;
		Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
		if (screenPos.x < 0 || screenPos.x > Screen.width || screenPos.y < 0 || screenPos.y > Screen.height)
		{
			Destroy(this.gameObject);

		}

	}

	void OnTriggerEnter2D(Collider2D coll) {
		switch (coll.gameObject.tag) {
		case "Block":
				Destroy(this.gameObject);
				GameObject obj = (GameObject)Instantiate(explosion);

				// Destroy takes effect at the end of the frame, so the position can still be read
				// after the call.
				obj.transform.position = transform.position;
			break;
		case "DeathElement":
				Destroy(this.gameObject);
				GameObject obj2 = (GameObject)Instantiate(explosion);
				obj2.transform.position = transform.position;
				
				// Only a DeathElement whose parent is named Enemy kills that enemy; other death
				// elements just stop the fireball.
				if (coll.gameObject.transform.parent.gameObject.name == "Enemy")
				{
					coll.gameObject.transform.parent.gameObject.GetComponent<Enemy>().KillEnemy();
				}
			break;
					}
	
	}

	void OnCollisionEnter2D(Collision2D coll) {
		switch (coll.gameObject.tag) {
		case "Block":
			Destroy(this.gameObject);
			GameObject obj = (GameObject)Instantiate(explosion);
			
			obj.transform.position = transform.position;
			break;
			}
	
	}
}
