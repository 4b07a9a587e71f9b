/*
 * When Flash is called, fades the renderer's material color from its original color to FlashColor,
 * then back again, each phase taking 0.1 s.
 */
using UnityEngine;

public class DamageFlash : MonoBehaviour {

	Renderer rend;
	Color oriColor;

	public Color FlashColor = Color.red;
	float flashTime = .1f;
	float backFlashTime = .1f;
	float timeCounter = 0;
	bool flash;
	bool flashing;
	bool backFlashing;
	
	// Use this for initialization
	void Awake () {
		rend = GetComponent<Renderer>();
		oriColor = rend.material.color;
	}
	
	// Update is called once per frame
	void Update () {
		if(flash){
			timeCounter += Time.deltaTime;

			float t = 0;
			if(flashing){
				t = timeCounter / flashTime;
				// With 0.04 s frames, t goes 0.4, 0.8, then 1.2, which snaps to FlashColor. The
				// return keeps that frame from also starting the fade back.
				if(t >= 1){
					rend.material.color = FlashColor;
					timeCounter = 0;
					flashing = false;
					backFlashing = true;
					return;
				}
				
				Color newColor = Color.Lerp(oriColor, FlashColor, t);
				
				rend.material.color = newColor;
			}
			if(backFlashing){
				t = timeCounter / backFlashTime;
				if(t >= 1){
					rend.material.color = oriColor;
					timeCounter = 0;
					backFlashing = false;
					flash = false;
					return;
				}
				
				Color newColor = Color.Lerp(FlashColor, oriColor, t);
				
				rend.material.color = newColor;
			}
		}
	}

	/// <summary>
	/// A repeated call restarts the fade from the original color, not from the current tint.
	/// </summary>
	public void Flash() {
		flash = true;
		flashing = true;
		backFlashing = false;
		timeCounter = 0;
	}
}
