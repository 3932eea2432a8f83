using UnityEngine;

/// <summary>
/// A level's root: it sets up the level's parts and ticks its hair type manager.
/// </summary>
public class RootBehaviour<T> : SingleBehaviour<T> where T : MonoBehaviour
{
	public HairTypeManager hairTypeManager;

	void Start()
	{
		MasterBehaviour[] parts = FindObjectsOfType<MasterBehaviour>();
		for(int i = 0; i < parts.Length; ++i)
		{
			parts[i].Setup();
		}
		hairTypeManager.Init(transform);
	}

	void LateUpdate()
	{
		hairTypeManager.LateTick();
	}

	void OnDestroy()
	{
		hairTypeManager.Unsetup();
	}
}
