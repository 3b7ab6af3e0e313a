using UnityEngine;

/// <summary>
/// Undoes any rotation inherited from the parent each frame, so the stream keeps its starting world
/// rotation.
/// </summary>
public class JetStream : MonoBehaviour {

	Quaternion startRot;
	// Use this for initialization
	void Start () {
		startRot = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = startRot;
	}
}
