/*
 * Handles one store row for a hat. Buying through StoreMenu swaps the buy button for an equip
 * button, and the equip button's label doubles as the row's equipped state.
 */
using UnityEngine;
using UnityEngine.UI;

public class HatRow : MonoBehaviour {

	[HideInInspector]
	public GameObject hat;

	public void BuyHat()
	{
		if(GameObject.Find("StoreMenu").GetComponent<StoreMenu>().BuyHat(hat))
		{
			transform.FindChild("EquipButton").FindChild("Text").GetComponent<Text>().text = "EQUIP";
			transform.FindChild("EquipButton").gameObject.SetActive(true);
			transform.FindChild("BuyButton").gameObject.SetActive(false);
		}
	}

	public void ToggleEquip()
	{
		// "UNEQUIP" on the label means the hat is currently equipped, so this press unequips it.
		if(transform.FindChild("EquipButton").FindChild("Text").GetComponent<Text>().text == "UNEQUIP")
		{
			GameObject.Find("StoreMenu").GetComponent<StoreMenu>().UnequipHat(hat);
			transform.FindChild("EquipButton").FindChild("Text").GetComponent<Text>().text = "EQUIP";
		}
		else
		{
			GameObject.Find("StoreMenu").GetComponent<StoreMenu>().EquipHat(hat);
			transform.FindChild("EquipButton").FindChild("Text").GetComponent<Text>().text = "UNEQUIP";
		}
	}
}
