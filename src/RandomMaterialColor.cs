/*
 * On each enable, tints this renderer's material with a random RGB color or a random
 * full-saturation hue; with both set, the hue wins.
 */
using UnityEngine;

public class RandomMaterialColor : MonoBehaviour {
	public bool randomRGB;
	public bool randomHUE;
	Renderer rend;
	void OnEnable (){
		rend = gameObject.GetComponent<Renderer>();
		
		if (randomRGB) {
			rend.material.color = new Color (Random.Range (0f, 1f), Random.Range (0f, 1f), Random.Range (0f, 1f));
		}
		
		if (randomHUE) {
			rend.material.color = new HSBColor (Random.Range (0f, 1f), 1, 1).ToColor();
		}
	}
}
