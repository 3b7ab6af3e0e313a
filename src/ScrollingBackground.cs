/*
 * Builds a parallax backdrop: the object follows the main camera's x each frame, and three child
 * layers slide against the player's horizontal velocity at different rates. Start sets each
 * layer's texture tiling and records its start position; LateUpdate adds an accumulated offset to
 * that position.
 */
using UnityEngine;

public class ScrollingBackground : MonoBehaviour {

	private GameObject foregroundImage;
	private GameObject lowerForegroundImage;
	private GameObject backgroundImage;
	
	public GameObject player;
	
	private Vector3 startBG;
	private Vector3 startFG;
	private Vector3 startLFG;
	
	private float offsetBG;
	private float offsetFG;
	private float offsetLFG;

	// Use this for initialization
	void Start () {
		
		Vector3 myPos = transform.position;
		myPos.x = Camera.main.transform.position.x;
		transform.position = myPos;
		

		// Children must have exactly these names; a missing one makes FindChild return null and
		// Start fails.
		foregroundImage = transform.FindChild("Foreground").gameObject;
		lowerForegroundImage = transform.FindChild("LowerForeground").gameObject;
		backgroundImage = transform.FindChild("Background").gameObject;
		
		Vector2 textureScale = new Vector2(0, 0);
		// Horizontal tiling is world width over texture pixel width: a layer 2048 wide with a
		// 1024-pixel texture repeats twice.
		textureScale.x = foregroundImage.transform.lossyScale.x / foregroundImage.renderer.material.mainTexture.width;
		textureScale.y = .99f;
		foregroundImage.renderer.material.SetTextureScale("_MainTex", textureScale);

		
		textureScale = new Vector2(0, 0);
		textureScale.x = lowerForegroundImage.transform.lossyScale.x / lowerForegroundImage.renderer.material.mainTexture.width;
		textureScale.y = .99f;
		lowerForegroundImage.renderer.material.SetTextureScale("_MainTex", textureScale);
		
		textureScale = new Vector2(0, 0);
		textureScale.x = backgroundImage.transform.lossyScale.x / backgroundImage.renderer.material.mainTexture.width;
		textureScale.y = .99f;
		backgroundImage.renderer.material.SetTextureScale("_MainTex", textureScale);

		startBG = backgroundImage.transform.localPosition;
		startFG = foregroundImage.transform.localPosition;
		startLFG = lowerForegroundImage.transform.localPosition;

		offsetBG = 0;
		offsetLFG = 0;
		offsetFG = 0;

	}
	
	// Update is called once per frame
	private void LateUpdate () {
		Vector3 myPos = transform.position;
		myPos.x = Camera.main.transform.position.x;
		transform.position = myPos;
		
		// The factors order the layers by speed: lower foreground 0.95, foreground 0.8, background
		// 0.7. At velocity 10 and 0.02 s per frame, the foreground shifts by -0.16.
		float newOffset = Time.deltaTime * -player.rigidbody2D.velocity.x * .8f;
		offsetFG += newOffset;
		// The C# remainder keeps the sign, so the offset stays between -1024 and 1024 in whichever
		// direction the player runs.
		offsetFG %= 1024;
		foregroundImage.transform.localPosition = startFG + new Vector3(offsetFG, 0, 0);
		
		newOffset = Time.deltaTime * -player.rigidbody2D.velocity.x * .7f;
		offsetBG += newOffset;
		offsetBG %= 1024;
		backgroundImage.transform.localPosition = startBG + new Vector3(offsetBG, 0, 0);
		
		newOffset = Time.deltaTime * -player.rigidbody2D.velocity.x * .95f;
		offsetLFG += newOffset;
		offsetLFG %= 1024;
		lowerForegroundImage.transform.localPosition = startLFG + new Vector3(offsetLFG, 0, 0);
	}
}
