/*
 * Drives a full-screen Image overlay: at scene start it fades from black to clear and then
 * disables itself; after EndScene it re-enables and fades to black or a chosen colour, loading the
 * named scene once that colour is reached. A zero duration skips the matching fade. Awake exposes
 * the latest instance through a static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneFadeInOut : MonoBehaviour {

	public bool 	endingScene {get; set;}
	
	public float 	fadeInTime = 2f;
	public float 	fadeOutTime = 4f;
	
	private bool sceneStarting = true;
	private bool fading = false;
	private float fadeInT = 0f;
	private float fadeOutT = 0f;
	private Image guiFade;
	private string sceneToChange = string.Empty;
	private Color fadeColor = Color.black;
	public static SceneFadeInOut fadeInOut;

	// Use this for initialization
	private void Awake () {
		fadeInOut = this;
		guiFade = GetComponent<Image>();
		guiFade.color = Color.black;
	}
	
	// Update is called once per frame
	private void Update () {
		if (sceneStarting){
			StartScene();
		}
		
		if (fading) {

			if(fadeOutTime != 0){

				fadeOutT += Time.deltaTime;
				// Both fade-out paths lerp from clear; only the target colour differs.
				if(fadeColor == Color.black){
					FadeToBlack();
				}else{
					FadeToColor();
				}
				// Loading waits until the overlay colour exactly equals the target colour.
				if(guiFade.color == fadeColor){
					Application.LoadLevel(sceneToChange);
				}
			}else{
				Application.LoadLevel(sceneToChange);
			}
		}
	}
	
	
	private void FadeToClear(){
		float t = fadeInT / fadeInTime;
		t = Easing.Ease(t, EaseTransition.easeOut);
		
		guiFade.color = Color.Lerp(Color.black, Color.clear, t);
	}
	
	private void FadeToBlack(){
		float t = fadeOutT / fadeOutTime;
		t = Easing.Ease(t, EaseTransition.easeIn);

		guiFade.color = Color.Lerp(Color.clear, Color.black, t);
	}
	
	private void FadeToColor(){
		float t = fadeOutT / fadeOutTime;
		t = Easing.Ease(t, EaseTransition.easeIn);

		guiFade.color = Color.Lerp(Color.clear, fadeColor, t);
	}

	
	private void StartScene(){

		if(fadeInTime != 0){
			fadeInT += Time.deltaTime;

			FadeToClear();
			
			// A small alpha threshold ends the fade-in; the overlay is then forced clear and
			// disabled so it stops drawing.
			if (guiFade.color.a <= 0.01f){
				guiFade.color = Color.clear;
				guiFade.enabled = false;
				
				sceneStarting = false;
			}
		}else{
			guiFade.color = Color.clear;
			guiFade.enabled = false;
			
			sceneStarting = false;
		}
	}
	
	public void setFadeColor(Color color){
		fadeColor = color;
	}

	/// <summary>
	/// Only sets state; Update does the fading and loading on later frames.
	/// </summary>
	public void EndScene(string scene) {
		
		guiFade.enabled = true;
		
		fading = true;
		endingScene = true;
		sceneToChange = scene;
	}
}
