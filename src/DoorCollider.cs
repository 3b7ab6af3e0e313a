/*
 * Passes trigger contacts tagged Player to the Door on the parent object.
 */
using UnityEngine;

public class DoorCollider : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D coll) {
		switch (coll.gameObject.tag) {
			case "Player":
				transform.parent.gameObject.GetComponent<Door>().PlayerEnter(coll);
			break;
		}
	}
}
