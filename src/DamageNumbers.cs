/*
 * On enable, moves holder here and pushes its rigidbody upward with a random sideways and backward
 * force. setNumber shows the damage as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageNumbers : MonoBehaviour {

	public GameObject holder;
	public Text number;
	Rigidbody rb;
	public float force = 5f;

	// Use this for initialization
	void OnEnable() {
		holder.transform.position = transform.position;
		if (rb == null) {
			rb = holder.GetComponent<Rigidbody> ();
		}

		rb.AddForce (new Vector3(Random.Range (-1f, 1f) * (force / 4f), force, Random.Range (0f, 1f) * -(force / 2f)), ForceMode.Force);
	}

	public void setNumber(float num) {
		number.text = num.ToString ();
	}
}
