using UnityEngine;

public class ContinuousRotation : MonoBehaviour {
	//Axis rotations - speed is RPM
	public float xRPM;
	public float yRPM;
	public float zRPM;
	
	public bool randomAngleStart;
	public bool randomDirection;
	
	// Update is called once per frame
	void Update () {
		// Each axis turns 6 degrees per second per RPM (360 / 60).
		transform.Rotate (6 * xRPM * Time.deltaTime ,6 * yRPM * Time.deltaTime,6 * zRPM * Time.deltaTime);
	}
}
