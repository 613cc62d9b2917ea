/*
 * Holds a prefab array; LevelCmn matches series entries by reference to this component.
 */
using UnityEngine;

public class SeriesData : MonoBehaviour {
	public GameObject[] seriesPrefabs;
}
