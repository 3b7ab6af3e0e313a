/*
 * Fits a UI block's child sprites to its RectTransform on start. The block's own Image is made
 * invisible, and the Background child is stretched to the rect and tiled. The Floor and Ceiling
 * children are stretched to the rect's width, placed at its top and bottom edges, and tiled
 * horizontally only.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundBlock : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Image>().color = Color.clear;

		GameObject background = transform.FindChild("Background").gameObject;
		Vector3 backgroundScale = new Vector3(this.transform.GetComponent<RectTransform>().rect.width, this.transform.GetComponent<RectTransform>().rect.height);
		background.transform.localScale = backgroundScale;
		
		Vector2 tiling;
		tiling = new Vector2();
		// Tiling is world size divided by texture pixel size, so each texel covers one world unit:
		// a 512-wide background with a 128-pixel texture repeats 4 times.
		tiling.x = background.transform.lossyScale.x/ background.renderer.material.mainTexture.width;
		tiling.y = background.transform.lossyScale.y/ background.renderer.material.mainTexture.height;
		background.renderer.material.SetTextureScale ("_MainTex", tiling);

		GameObject floor = transform.FindChild("Floor").gameObject;
		Vector3 floorScale = new Vector3(this.transform.GetComponent<RectTransform>().rect.width, floor.transform.localScale.y);
		floor.transform.localScale = floorScale;
		// Centres the floor half a texture height below the rect's top edge, then raises it 3
		// units.
		floor.transform.localPosition = new Vector3(floor.transform.localPosition.x, this.transform.GetComponent<RectTransform>().rect.max.y - floor.renderer.material.mainTexture.height/2f + 3, floor.transform.localPosition.z);
	
		tiling = new Vector2();
		tiling.x = floor.transform.lossyScale.x / floor.renderer.material.mainTexture.width;
		tiling.y = 1;
		floor.renderer.material.SetTextureScale ("_MainTex", tiling);

		GameObject ceiling = transform.FindChild("Ceiling").gameObject;
		Vector3 ceilingScale = new Vector3(this.transform.GetComponent<RectTransform>().rect.width, ceiling.transform.localScale.y);
		ceiling.transform.localScale = ceilingScale;
		
		ceiling.transform.localPosition = new Vector3(ceiling.transform.localPosition.x, this.transform.GetComponent<RectTransform>().rect.min.y - ceiling.renderer.material.mainTexture.height/2f + 3, ceiling.transform.localPosition.z);
		
		tiling = new Vector2();
		tiling.x = ceiling.transform.lossyScale.x / ceiling.renderer.material.mainTexture.width;
		tiling.y = 1;
		ceiling.renderer.material.SetTextureScale ("_MainTex", tiling);
	}
}
