/*
 * Forwards a press to the Goodies menu, passing this button's goodie for display.
 */
using UnityEngine;

public class GoodieButton : MonoBehaviour {
	
	public GameObject Goodie;

	public void ViewGoodie()
	{
		GameObject.Find("Goodies").GetComponent<GoodieMenu>().ViewGoodie(Goodie);
	}
}
