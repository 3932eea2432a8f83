/*
 * On Awake, selects the inspector-set starting station (Cutting by default) through the Game
 * root's station manager. The month, hour and day fields are not read here.
 */
using UnityEngine;
using ProbabilityTemporalModifier;

public class GameStateLoader : MasterBehaviour
{
	public CustomDate.MonthEnum month;
	
	[Header("Station")]
	public StationType startingStation = StationType.Cutting;
	
	[Header("Time of day")]
	public int hour = -1;
	public int day = -1;
	
	public void Awake()
	{
		RootBehaviour<Game>.Instance.stationManager.Select(startingStation);
	}
}
