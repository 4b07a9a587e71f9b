/*
 * Makes the object hop vertically from its starting height along a Bezier curve whose two middle
 * points are raised by effectMultiplier, repeating every frequency seconds; x and z stay free for
 * other movement.
 */
using UnityEngine;

public class Jumper : MonoBehaviour {
	public float effectMultiplier = 1;
	public float frequency;
	Bezier upDownBezier;
	float internalTimer;
	Vector3 oriPos;
	float prevPerc;
	
	// Use this for initialization
	void Start () {
		// Every hop is measured from this stored height.
		oriPos = transform.position;
		upDownEffect ();
	}
	
	// Update is called once per frame
	void Update () {
		internalTimer += Time.deltaTime;

		if (internalTimer >= frequency) {
			Vector3 pose = upDownBezier.GetPointAtTime (0);
			transform.position = new Vector3(transform.position.x, oriPos.y+pose.y, transform.position.z);
			internalTimer = 0;
		} else {

			float perc = internalTimer / frequency;
			Vector3 pose = upDownBezier.GetPointAtTime (perc);
			transform.position = new Vector3(transform.position.x, oriPos.y+pose.y, transform.position.z);

		}
	}

	void upDownEffect(){

		upDownBezier = new Bezier (Vector3.zero, Vector3.up * effectMultiplier, Vector3.up * effectMultiplier, Vector3.zero); //jump


	}
}
