/// <summary>
/// The kinds of station; Cutting is the only one.
/// </summary>
public enum StationType
{
	Cutting
}
