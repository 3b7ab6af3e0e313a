/*
 * Tiles the object's own texture on start, so the repeat count is the object's scale divided by
 * the texture's pixel size.
 */
using UnityEngine;

public class CaveWall : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Vector2 tiling;
		tiling = new Vector2();
		tiling.x = transform.localScale.x/ renderer.material.mainTexture.width;
		tiling.y = transform.localScale.y/ renderer.material.mainTexture.height;
		renderer.material.SetTextureScale ("_MainTex", tiling);
	}
}
