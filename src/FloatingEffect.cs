/*
 * Moves the object along Bezier curves whose first and last points are zero, offset by the
 * parent's position, one pass every frequency seconds. Start builds the three curves from
 * effectMultiplier and jump. Update turns elapsed time into a fraction and applies each enabled
 * direction, with later ones overwriting earlier positions. When a pass ends it snaps to the end
 * of the up-down curve and restarts, or turns every direction off when not repeating.
 */
using UnityEngine;

public class FloatingEffect : MonoBehaviour {
	public bool upDown = true;
	public bool leftRight;
	public bool rightLeft;
	public bool jump;
	public float effectMultiplier = 1;
	public bool repeating = true;
	public float frequency;
	
	Bezier upDownBezier;
	Bezier leftRightBezier;
	Bezier rightLeftBezier;
	float internalTimer;
	// Use this for initialization
	void Start () {
	
		// Curves are built only here, so changing jump or effectMultiplier later has no effect.
		upDownEffect ();
		leftRightEffect ();
		rightLeftEffect ();
	}
	
	// Update is called once per frame
	void Update () {
		internalTimer += Time.deltaTime;
		// On the final frame of a pass perc can pass 1 before the snap below.
		float perc = internalTimer / frequency;

		if (upDown) {
			Vector3 pose = upDownBezier.GetPointAtTime (perc);
			this.transform.position = pose + transform.parent.transform.position;
		}

		if (leftRight) {
			Vector3 pose = leftRightBezier.GetPointAtTime (perc);
			this.transform.position = pose + transform.parent.transform.position;
		}

		if (rightLeft) {
			Vector3 pose = rightLeftBezier.GetPointAtTime (perc);
			this.transform.position = pose + transform.parent.transform.position;
		}

		if (internalTimer >= frequency) {
			Vector3 pose = upDownBezier.GetPointAtTime (1);
			this.transform.position = pose + transform.parent.transform.position;
			internalTimer = 0;

			if(!repeating){
				leftRight = false;
				upDown = false;
				rightLeft = false;
			}
		}
	}

	void upDownEffect(){
		// With jump both middle points point the same way; otherwise they point in opposite
		// directions.
		if (jump) {
			upDownBezier = new Bezier (Vector3.zero,Vector3.up*effectMultiplier,Vector3.up*effectMultiplier, Vector3.zero);
		} else {
			upDownBezier = new Bezier (Vector3.zero,Vector3.up*effectMultiplier,Vector3.down*effectMultiplier, Vector3.zero);
		}
	}

	void leftRightEffect(){
		if (jump) {
			leftRightBezier = new Bezier (Vector3.zero,Vector3.left*effectMultiplier,Vector3.left*effectMultiplier, Vector3.zero);
		} else {
			leftRightBezier = new Bezier (Vector3.zero,Vector3.left*effectMultiplier,Vector3.right*effectMultiplier, Vector3.zero);
		}
	}

	void rightLeftEffect(){
		if (jump) {
			rightLeftBezier = new Bezier (Vector3.zero,Vector3.right*effectMultiplier,Vector3.right*effectMultiplier, Vector3.zero);
		} else {
			rightLeftBezier = new Bezier (Vector3.zero,Vector3.right*effectMultiplier,Vector3.left*effectMultiplier, Vector3.zero);
		}
	}
}
