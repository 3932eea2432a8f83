/*
 * Chooses device-dependent settings once, in Awake. Each DeviceLockFilter's Passed result picks
 * between a normal value and a low-end or GPU-specific value, and the choice is stored in a
 * NonSerialized final field. Until Awake has run, those final fields hold their defaults (null, 0
 * or false), so anything reading them must run after it.
 */
using UnityEngine;

public class HS3LockFilterManager : SingleBehaviour<HS3LockFilterManager>
{
	[Header("Hair material")]
	public DeviceLockFilter lowEndHairFilter;
	[System.NonSerialized]
	public float finalAlphaCutOffInCharacterSelect;
	public Material hairMaterial;
	public Material hairMaterialLowEnd;
	[System.NonSerialized]
	public Material finalHairMaterial;
	
	[Header("Antialiasing")]
	public DeviceLockFilter antialiasingFilter;
	public int antialiasing;
	public int antialiasingLowEnd;
	[System.NonSerialized]
	public int finalAntialiasing;
	
	[Header("Load level synchronously")]
	public DeviceLockFilter loadLevelSynchronouslyFilter;
	[System.NonSerialized]
	public bool loadLevelSynchronously;
	
	[Header("Android Adreno 2xx GPU")]
	public DeviceLockFilterAndroidGraphicsDevice adrenoFilter;
	[System.NonSerialized]
	public bool hasAdrenoProblems;
	public Material sprayCanMaterial;
	public Material sprayCanMaterialAdreno;
	[System.NonSerialized]
	public Material finalSprayCanMaterial;
	
	[Header("Android Tegra 3 GPU")]
	public DeviceLockFilterAndroidGraphicsDevice tegraFilter;
	[System.NonSerialized]
	public bool hasTegraProblems;
	
	/// <summary>
	/// These are the two alpha cutoffs for character select. Awake copies the low-end one (0.118)
	/// into finalAlphaCutOffInCharacterSelect when lowEndHairFilter passes, and the normal one
	/// (0.352) otherwise.
	/// </summary>
	public float alphaCutOffInCharacterSelect = 0.352f;
	public float alphaCutOffInCharacterSelectLowEnd = 0.118f;
	
	private void Awake()
	{
		if(lowEndHairFilter.Passed)
		{
			finalHairMaterial = hairMaterialLowEnd;
			finalAlphaCutOffInCharacterSelect = alphaCutOffInCharacterSelectLowEnd;
		}
		else
		{
			finalAlphaCutOffInCharacterSelect = alphaCutOffInCharacterSelect;
			finalHairMaterial = hairMaterial;
		}
		
		// A passing filter means the low-end value is used, so a pass selects antialiasingLowEnd
		// rather than antialiasing.
		if(antialiasingFilter.Passed)
		{
			finalAntialiasing = antialiasingLowEnd;
		}
		else
		{
			finalAntialiasing = antialiasing;
		}
		
		loadLevelSynchronously = loadLevelSynchronouslyFilter.Passed;
		
		hasAdrenoProblems = adrenoFilter.Passed;
		if(hasAdrenoProblems)
		{
			finalSprayCanMaterial = sprayCanMaterialAdreno;
		}
		else
		{
			finalSprayCanMaterial = sprayCanMaterial;
		}

		// The Tegra result is only recorded as a flag. Unlike the Adreno case, it swaps no
		// material here.
		hasTegraProblems = tegraFilter.Passed;
	}
}
