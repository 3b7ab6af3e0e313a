/*
 * Pulses the object's x and y scale between about 0.95 and 1.05 at 0.1 units per second, which
 * takes roughly one second each way.
 */
using UnityEngine;

public class TwoPointO : MonoBehaviour {

	private float factor;
	private bool isGrowing;

	// Use this for initialization
	void Start () {
		factor = 0.1f;
		isGrowing = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(isGrowing) {
			transform.localScale = new Vector2(transform.localScale.x + Time.deltaTime * factor, transform.localScale.y + Time.deltaTime * factor);
			// The direction flips when a bound is reached. The scale can overshoot a bound by one
			// frame's step before it turns back.
			if(transform.localScale.x >= 1.05f) {
				isGrowing = false;
			}
		} else {
			transform.localScale = new Vector2(transform.localScale.x - Time.deltaTime * factor, transform.localScale.y - Time.deltaTime * factor);
			if(transform.localScale.x <= 0.95f) {
				isGrowing = true;
			}
		}
	}
}
