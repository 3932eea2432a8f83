/*
 * Keeps the selected station and logs each selection.
 */
using UnityEngine;

public class StationManager : MonoBehaviour
{
	[System.NonSerialized]
	public StationType currentStation;

	public void Select(StationType station)
	{
		currentStation = station;
		Debug.Log("Station selected: " + station);
	}
}
