/*
 * Drives the Animator's Popup flag. It raises the flag once, when ads are ready and the daily
 * coins ad flag is set, and lowers it whenever that flag clears.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdPopup : MonoBehaviour 
{
	private Animator anim;

	private bool showing;

	void Awake () 
	{
		anim = GetComponent<Animator> ();
	}

	void Update () 
	{
		if (!showing && AdsManager.instance.ready && ProgressController.instance.currentGeneralProgress.gameProgress.dailyCoinsAd) 
		{
			showing = true;
			anim.SetBool ("Popup", true);
		}

		if(!ProgressController.instance.currentGeneralProgress.gameProgress.dailyCoinsAd) 
		{
			anim.SetBool ("Popup", false);
		}
	}
}
