using UnityEngine;

public class HairCutOffInfo
{
	public bool isFree = true;
	public Hair hair;
	public Vector3 cutDirection;
	public int startIndex;

	/// <summary>
	/// Keeps the cut; it can be set up on a hair from a start index among the hair's points.
	/// </summary>
	public bool SetHairCutOffInfo(Hair h, Vector3 cutDirection, int startIndex)
	{
		hair = h;
		this.cutDirection = cutDirection;
		this.startIndex = startIndex;
		return h != null && startIndex >= 0 && startIndex < SharedGameState.numberOfPointsPerHair;
	}
}
