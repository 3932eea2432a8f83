using UnityEngine;

public class MasterBehaviour : MonoBehaviour
{
	/// <summary>
	/// Called by the level's root once every part of the level is awake.
	/// </summary>
	public virtual void Setup()
	{
	}
}
