/*
 * Cycles short tips in a Text component with a three-state loop: a 0.5 s fade-in, 5 s fully shown,
 * then a 0.5 s fade-out. Update advances the state on a shared timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tips : MonoBehaviour {
	
	private string[] tips;
	private Text text;
	private float fadeTime;
	private float showTime;
	private float currentTime;
	public enum TipState {FadingIn, Showing, FadingOut};
	private TipState currentState;
	private int currentTip;

	// Use this for initialization
	void Start () {
		fadeTime = 0.5f;
		showTime = 5.0f;
		currentTime = 0;
		currentState = TipState.FadingIn;
		tips = new string[] {"Some hats have special bonuses!", "Find all the coins on a level to get a Goodie!", "Please rate the game!", "Become the spike king!", "Have a spikerific day!"};
		// The integer Range excludes its upper bound, so this picks one of the indices 0 to
		// Length-2.
		currentTip = Random.Range(0, tips.Length - 1);
		text = GetComponent<Text>();
		text.text = tips[currentTip];
	}

	void Update() {
		// currentTime is set back to zero on every state change, so it measures time spent in the
		// current state.
		currentTime += Time.deltaTime;
		switch(currentState) {
		case TipState.FadingIn:
			if(currentTime >= fadeTime) {
				currentTime = 0;
				currentState = TipState.Showing;
				Color newColor = Color.black;
				newColor.a = Mathf.Lerp(0.0f, 1.0f, 1.0f);
				text.color = newColor;
			} else {
				Color newColor = Color.black;
				// Alpha rises with elapsed time; for example, 0.25 s into the 0.5 s fade gives
				// alpha 0.5.
				newColor.a = Mathf.Lerp(0.0f, 1.0f, currentTime/fadeTime);
				text.color = newColor;
			}
			break;
		case TipState.Showing:
			if(currentTime >= showTime) {
				currentTime = 0;
				currentState = TipState.FadingOut;
			}
			break;
		case TipState.FadingOut:
			if(currentTime >= fadeTime) {
				currentTime = 0;
				currentState = TipState.FadingIn;
				Color newColor = Color.black;
				newColor.a = Mathf.Lerp(1.0f, 0.0f, 1.0f);
				text.color = newColor;
				// The index wraps to 0 after the last tip. The text is swapped while it is fully
				// transparent, so the change is not visible.
				if(currentTip + 1 == tips.Length) {
					currentTip = 0;
				} else {
					++currentTip;
				}
				text.text = tips[currentTip];
			} else {
				Color newColor = Color.black;
				newColor.a = Mathf.Lerp(1.0f, 0.0f, currentTime/fadeTime);
				text.color = newColor;
			}
			break;
		}
	}	
}
