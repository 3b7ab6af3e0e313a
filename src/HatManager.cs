using UnityEngine;
using System.Collections.Generic;


//Manages All hat information and Instantiations.
public class HatManager {
	
	//List of Hats loaded into resources
	public static List<GameObject> m_HatTemplates;	
	
	//Load all hats
	static public void Init() {
		
		//Create new List of hats
		m_HatTemplates = new List<GameObject>();
		
		// Loads all assets from the Resources folder.
		GameObject[] loadedHats = Resources.LoadAll<GameObject>("Hats");
		
		// Add each item with a Hat component loaded from the folder to the list of hats.
		foreach (GameObject hat in loadedHats)
		{
			// Only prefabs carrying a Hat component count; other assets in the folder are ignored.
			if(hat.GetComponent<Hat>() != null) {
				m_HatTemplates.Add(hat);
			}
		}
		
		//Sort all hats in order of price.
		m_HatTemplates.Sort (delegate(GameObject a, GameObject b) { 
			if(a.GetComponent<Hat>().Price == b.GetComponent<Hat>().Price) return 0;
			if(a.GetComponent<Hat>().Price > b.GetComponent<Hat>().Price) return 1;
			return -1;
		});
	}
	
	//Get the Prefab of a hat for reference. Only use for accessing setting info, not for any instantiation.
	static public GameObject GetPrefabHat(string hatName) {
		foreach (GameObject hat in m_HatTemplates)
		{
			// Lookups are by Name and return the first match, so duplicate names hide later hats;
			// an unknown name returns null.
			if(hat.GetComponent<Hat>().Name == hatName) {
				return hat;
			}
		}
		return null;
	}
	
	//Instantiate a hat.
	static public GameObject GetInstantiatedHat(string hatName) {
		foreach (GameObject hat in m_HatTemplates)
		{
			if(hat.GetComponent<Hat>().Name == hatName) {
				// A fresh copy is made on each call, and the caller owns it and must destroy it.
				return (GameObject)GameObject.Instantiate(hat);
			}
		}
		return null;
	}
}
