using UnityEngine;

[System.Serializable]
public class DeviceLockFilterAndroidGraphicsDevice : DeviceLockFilter
{
	/// <summary>
	/// Android devices whose graphics device name holds one of these pass, such as "Adreno (TM) 2".
	/// </summary>
	public string[] graphicsDeviceNames;

	public override bool Passed
	{
		get
		{
			if(SystemInfo.operatingSystem.StartsWith("Android"))
			{
				for(int i = 0; i < graphicsDeviceNames.Length; ++i)
				{
					if(SystemInfo.graphicsDeviceName.Contains(graphicsDeviceNames[i]))
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
