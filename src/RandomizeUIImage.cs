/*
 * Swaps the Image's sprite for a random one from images every changeTime seconds; the same sprite
 * can come up twice running.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomizeUIImage : MonoBehaviour {

	public float changeTime;
	public Sprite[] images;
	float timeCounter;
	Image UIImage;
	
	void Awake () {
		UIImage = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		timeCounter +=Time.deltaTime;
		if (timeCounter >= changeTime) {
			timeCounter = 0;
			UIImage.sprite = images[Random.Range(0,images.Length)];
		}
	}
}
