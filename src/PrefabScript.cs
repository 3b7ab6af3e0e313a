/*
 * Attaches an empty behaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class PrefabScript : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update()
	{
	}
}
