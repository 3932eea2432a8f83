/*
 * An empty script that the main menu GUI keeps a reference to.
 */
using UnityEngine;

public class StencilOverlay : MonoBehaviour
{
}
