using UnityEngine;

public class STTouch
{
	public STTouchState State { get; set; }
	/// <summary>
	/// Set by the handler that takes the touch, so handlers below it skip it.
	/// </summary>
	public bool Used { get; set; }
	public Vector3 position;

	public Ray ToRay(Camera camera)
	{
		return camera.ScreenPointToRay(position);
	}
}
