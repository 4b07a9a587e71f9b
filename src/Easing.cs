/*
 * Maps progress t, expected in 0..1, to an eased value; each curve gives 0 at t = 0 and 1 at t =
 * 1, and any other mode returns 0.
 */
using UnityEngine;

public class Easing : MonoBehaviour {

	public static float Ease(float t, EaseTransition trans){
		float result = 0;
		switch (trans) {
		case EaseTransition.easeIn:
			result = 1 - Mathf.Cos (t * Mathf.PI * 0.5f);
			break;
		case EaseTransition.easeOut:
			result = Mathf.Sin (t * Mathf.PI * 0.5f);
			break;
		case EaseTransition.easeInOut:
			// At t = 0.5 this gives 0.25 * 2 = 0.5.
			result = t * t * (3 - 2 * t);
			break;
		case EaseTransition.easeInQuad:
			result = 1 - Mathf.Pow (Mathf.Cos (t * Mathf.PI * 0.5f), 2);
			break;
		case EaseTransition.easeOutQuad:
			result = Mathf.Pow (Mathf.Sin (t * Mathf.PI * 0.5f), 2);
			break;
		case EaseTransition.easeInOutQuad:
			result = t * t * t * (t * (6 * t - 15) + 10);
			break;
		}
		return result;
	}
}
