/*
 * Scrolls the shared material's main texture, affecting every renderer using it, and restores the
 * starting offset on disable.
 */
using UnityEngine;

public class OffsetScroller : MonoBehaviour {
	public float scrollSpeedX;
	public float scrollSpeedY;
	Vector2 savedOffset;

	void Start () {
		savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset ("_MainTex");
	}

	void Update () {
		// Wraps into 0..1, e.g. time 2.5 at speed 0.6 gives 0.5.
		float x = Mathf.Repeat (Time.time * scrollSpeedX, 1);
		float y = Mathf.Repeat (Time.time * scrollSpeedY, 1);
		
		Vector2 offset = new Vector2 (x, y);
		
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", offset);
	}

	void OnDisable () {
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", savedOffset);
	}
}
