/*
 * Holds a goodie's name, description and sprite as Inspector data, with no behaviour.
 */
using UnityEngine;

public class Goodie : MonoBehaviour {

	public string m_szName;
	public string m_szDescription;
	public Sprite m_Image;
}
