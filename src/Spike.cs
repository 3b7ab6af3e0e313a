using UnityEngine;

/// <summary>
/// Has no behaviour; it can serve as a marker component for other code to detect.
/// </summary>
public class Spike : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
