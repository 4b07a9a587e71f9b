using UnityEngine;

public class SelfDestruct : MonoBehaviour {
	public float CountDown;
	// Use this for initialization
	void Start () {
		// The countdown starts at Start, not on enable, and runs only once.
		Destroy (this.gameObject,CountDown);
	}
}
