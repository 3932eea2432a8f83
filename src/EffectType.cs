/// <summary>
/// An enum of effect kinds whose only member is None.
/// </summary>
public enum EffectType
{
	None
}
