using UnityEngine;

public class WindController : MonoBehaviour {

	public float shiftTimeInterval;

	float initAngle;
	float endAngle;
	float timeCounter;

	// Use this for initialization
	void Start () {
		initAngle = transform.eulerAngles.y;
	}
	
	// Update is called once per frame
	void Update () {
		timeCounter+=Time.deltaTime;
		if(timeCounter >= shiftTimeInterval){
			timeCounter = 0;
			// Every shiftTimeInterval seconds a new target heading is picked, 0 to 359.
			endAngle = Random.Range(0,360);
		}

		if(initAngle != endAngle){
			// Lerping by deltaTime eases toward the target, the short way round.
			transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(0, transform.eulerAngles.y + Mathf.DeltaAngle(transform.eulerAngles.y, endAngle), 0), Time.deltaTime);

			if(transform.eulerAngles.y == endAngle)
				initAngle = endAngle;
		}

	}
}
