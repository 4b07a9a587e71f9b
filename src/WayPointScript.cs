/*
 * Gives a waypoint object an integer index, set in the inspector.
 */
using UnityEngine;

public class WaypointScript : MonoBehaviour {

	public int index;
}
