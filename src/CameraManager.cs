/*
 * Holds a reference to a GUI camera and has no behaviour of its own.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	public Camera guiCamera;
}
