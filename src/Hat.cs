using UnityEngine;

/// <summary>
/// A data holder for a hat's name and price.
/// </summary>
public class Hat : MonoBehaviour {

	public string Name;
	public int Price;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
