/*
 * An empty script; the main menu GUI only keeps a reference to it.
 */
using UnityEngine;

public class OverlayTransition : MonoBehaviour
{
}
