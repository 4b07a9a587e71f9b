/*
 * Shows a dropped item's count and bobs it up, then back down; a count of one hides the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDrop : MonoBehaviour {

	public Text amount;
	public Image image;

	private float originalHeight;
	private float animationEffect=0;

	void OnEnable(){
		originalHeight=transform.position.y;
	}
	public void setAmount(float num){
		amount.text="x " + num;
		if(num==1){
			image.gameObject.transform.position=new Vector3(0,transform.position.y,0);
			amount.gameObject.SetActive(false);
		}
	}

	void Update(){
		animationEffect+=Time.deltaTime;
		if(animationEffect<0.5f){
		// For the first half second it eases toward one unit above the enable height, then back.
		// Lerp by Time.deltaTime covers a small part of the remaining gap each frame, so the
		// target is approached but not reached exactly.
		transform.position=new Vector3(transform.position.x,Mathf.Lerp(transform.position.y, originalHeight+1 , Time.deltaTime),transform.position.z);}
		else{
			transform.position=new Vector3(transform.position.x,Mathf.Lerp(transform.position.y, originalHeight , Time.deltaTime),transform.position.z);
		}
	}
}
