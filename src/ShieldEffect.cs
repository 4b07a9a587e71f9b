/*
 * Animates a shield image's alpha in two stages after shieldSpike: a rise from its current alpha
 * to full over fadeUpTime, then a fall to finalFadeAlpha over fadeDownTime. Non-aura images
 * deactivate their object at the peak, which halts Update; aura images finish the fall and then
 * idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShieldEffect : MonoBehaviour {

	public bool randomRotate;
	private float setShieldLevels;
	private float originalShieldLevels;
	private bool shieldSpiked;


	public bool shieldAuraImage;
	private Image shieldImage;


	private float currentFadeTime;
	
	public float fadeUpTime = 0.1f;
	public float fadeDownTime = 1.0f;
	public float finalFadeAlpha = 0.2f;


	private void Start(){
		shieldImage = GetComponent<Image>();
	}

	private void Update(){
		// setShieldLevels serves as the running flag: nonzero while animating, reset to 0 when the
		// fall ends.
		if(setShieldLevels != 0){
			currentFadeTime += Time.deltaTime;

			float col = 0;

			if(shieldSpiked){

				// Clamping the timer makes col reach exactly 1, which is what ends each stage.
				if(currentFadeTime > fadeDownTime){
					currentFadeTime = fadeDownTime;
				}
				
				col = currentFadeTime/fadeDownTime;

				shieldImage.color = new Color(shieldImage.color.r, shieldImage.color.g, shieldImage.color.b, Mathf.Lerp(1f, finalFadeAlpha, col));
				if(col == 1){
					setShieldLevels = 0;
					currentFadeTime = 0;
				}
			}else{

				if(currentFadeTime > fadeUpTime){
					currentFadeTime = fadeUpTime;
				}
				
				col = currentFadeTime/fadeUpTime;
				
				shieldImage.color = new Color(shieldImage.color.r, shieldImage.color.g, shieldImage.color.b, Mathf.Lerp(originalShieldLevels, 1f, col));
				if(col == 1){
					shieldSpiked = true;
					
					if(!shieldAuraImage){
						gameObject.SetActive(false);
					}
					currentFadeTime = 0;
				}
			}
		}
	}

	public void shieldSpike(){
		gameObject.SetActive(true);
		setShieldLevels = 1;
		shieldSpiked = false;
		currentFadeTime = 0;
		shieldImage = GetComponent<Image>();
		// Capturing the starting alpha lets the rise begin from whatever the image currently
		// shows.
		originalShieldLevels = shieldImage.color.a;
		if(randomRotate){
			transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));
		}
	}
}
