using UnityEngine;

public class ProjectDown : MonoBehaviour {

	public GameObject projectingObject; 
	public GameObject projection;

	//height above the ground at which the projection is placed
	public float projectionHeight = 0.01f;

	Vector3 scale;
	// Use this for initialization
	void Start () {
		// With no projecting object set, this object projects its own shadow.
		if (projectingObject == null) {
			projectingObject = this.gameObject;
		}

		scale = projection.transform.localScale;
	}


	
	// Update is called once per frame
	void Update () {
		//Casting does not care about rotation so constrain rotation to x being 90 always
		//The y axis of the gameobject attached to the parent always just sits at ground.
		projection.transform.position = new Vector3(projectingObject.transform.position.x,projectionHeight,projectingObject.transform.position.z);
		// The ground scale shrinks by half the height. A base scale of 1 at height 1 gives 0.5,
		// and it is clamped to 0 from height 2 up.
		float temp = scale.x - projectingObject.transform.position.y/2;
		if (temp < 0) {
			temp = 0;

		}
		projection.transform.localScale = new Vector3(temp,temp,temp);

		// The fixed 90 degrees on x keeps the projection lying flat.
		projection.transform.localEulerAngles = new Vector3(90,0,0);
	}
	
}
