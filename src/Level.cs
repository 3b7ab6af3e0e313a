/*
 * Holds per-level Inspector settings, such as the level number, linked goodie and descriptions,
 * with no behaviour.
 */
using UnityEngine;

public class Level : MonoBehaviour {
	public int m_nLevelNumber;
	public GameObject LinkedGoodie;
	public bool IsRunner;
	public string IslandDescription;
	public bool IsChallengeLevel;
	public string ChallengeDescription;
}
