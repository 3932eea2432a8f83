using UnityEngine;

public class SingleBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// The level's one T, or null where the level has none.
	/// </summary>
	public static T Instance
	{
		get
		{
			return FindObjectOfType<T>();
		}
	}
}
