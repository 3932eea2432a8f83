/// <summary>
/// The three stages of a touch, from press through hold to release.
/// </summary>
public enum STTouchState
{
	Press,
	Hold,
	Release
}
