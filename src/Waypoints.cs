using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on a level segment; its WaypointScript children are the places enemies appear.
/// </summary>
public class Waypoints : MonoBehaviour {

	/// <summary>
	/// The WaypointScript children, sorted by index.
	/// </summary>
	public WaypointScript[] getPoints(){
		List<WaypointScript> points = new List<WaypointScript>();
		for(int i = 0; i < transform.childCount; i++){
			WaypointScript point = transform.GetChild(i).GetComponent<WaypointScript>();
			if(point != null){
				points.Add(point);
			}
		}
		points.Sort((x, y) => x.index.CompareTo(y.index));
		return points.ToArray();
	}
}
