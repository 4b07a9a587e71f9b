using UnityEngine;

public class SelfDeactivate : MonoBehaviour {
	public float CountDown;
	float localCount;
	void OnEnable (){
		// Reset on every enable, so a reactivated object gets the full countdown again.
		localCount =0;
	}
	
	// Update is called once per frame
	void Update () {
		localCount +=Time.deltaTime;
		if(localCount >= CountDown){
			this.gameObject.SetActive(false);
		}
	}
}
