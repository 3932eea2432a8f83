/*
 * An empty script, added to the inactive HairCutoff template object in Levels.
 */
using UnityEngine;

public class HairCutoff : MonoBehaviour
{
}
