using UnityEngine;

/// <summary>
/// Holds no logic of its own; doors compare key objects by reference.
/// </summary>
public class Key : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
