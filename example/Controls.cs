using UnityEngine;

/// <summary>
/// A navigation button's wiring, as the scene holds it: panels turned off, panels turned on, and
/// when leaving play, the level stopped.
/// </summary>
public class Navigate : MonoBehaviour {
	public GameObject[] off;
	public GameObject[] on;
	public bool stopLevel;

	public void Go() {
		if(stopLevel) GameObject.Find("LevelManager").GetComponent<LevelManager>().StopCurrentLevel();
		foreach(GameObject panel in off) panel.SetActive(false);
		foreach(GameObject panel in on) panel.SetActive(true);
	}
}

/// <summary>
/// An on-screen hold control's wiring: one handler when pressed, another when let go.
/// </summary>
public class HoldControl : MonoBehaviour {
	public GameHUD target;
	public string down;
	public string up;

	public void Hold(bool pressed) {
		Engine.Invoke(target, typeof(GameHUD).GetMethod(pressed ? down : up));
	}
}
