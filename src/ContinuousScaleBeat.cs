/*
 * Pulses uniform scale between maxScale and minScale, each half-beat taking timeBeat seconds and
 * reversing at its end; the first half shrinks.
 */
using UnityEngine;

public class ContinuousScaleBeat : MonoBehaviour {

	public float maxScale;
	public float minScale;
	public float timeBeat;
	float timeCounter;
	bool upDown;
	float perc;

	void Update () {
		timeCounter += Time.deltaTime;
		perc = timeCounter / timeBeat;
		if (perc > 1) {
			perc = 1;
		}

		if (upDown) {
			transform.localScale = Vector3.one * Mathf.Lerp (minScale, maxScale, perc);
		} else {
			transform.localScale = Vector3.one * Mathf.Lerp (maxScale, minScale, perc);
		}

		// perc was clamped to exactly 1 above, so this holds once per half-beat.
		if (perc == 1) {
			timeCounter = 0;
			upDown = !upDown;
		}

	}
}
