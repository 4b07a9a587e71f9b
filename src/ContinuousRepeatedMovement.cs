/*
 * Slides the object from initialPoint to endPoint, both relative to the parent, over timeToMove
 * seconds, then holds for delayBetweenMoves.
 */
using UnityEngine;

public class ContinuousRepeatedMovement : MonoBehaviour {
	public Vector3 initialPoint;
	public Vector3 endPoint;
	public float timeToMove;
	public float delayBetweenMoves;
	float counter;

	void Update () {
		counter += Time.deltaTime;
		if (counter <= timeToMove) {
			this.transform.position = Vector3.Lerp (initialPoint + transform.parent.transform.position, endPoint + transform.parent.transform.position, counter / timeToMove);
		} else if(counter > timeToMove && (counter <= timeToMove + delayBetweenMoves)) {
		} else {
			// Restarting the counter sends the object back near initialPoint.
			counter = 0;
		}
	}
}
