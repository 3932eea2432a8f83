using UnityEngine;

[System.Serializable]
public class DeviceLockFilter
{
	/// <summary>
	/// Devices with at most this much memory, in MB, pass: the low-end ones.
	/// </summary>
	public int maxSystemMemorySize;

	public virtual bool Passed
	{
		get
		{
			return SystemInfo.systemMemorySize <= maxSystemMemorySize;
		}
	}
}
