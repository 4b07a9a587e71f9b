using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Turns this object to face the same way as the assigned camera every frame while active.
/// </summary>
public class CameraFacingBillboard : MonoBehaviour {
	
	public Camera m_Camera;
	public bool amActive;
	public bool autoInit;
	GameObject myContainer;
	
	
	// Use this for initialization
	void Awake () {
		if (autoInit) {
			m_Camera = GameController.instance.camera;
			amActive = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		//if active, always face the camera
		if (amActive){
			// Aligns with the camera's forward direction, not its position, so all billboards stay
			// parallel.
			gameObject.transform.LookAt(gameObject.transform.position + m_Camera.transform.rotation * Vector3.forward, Vector3.up);

		}
	}
}
