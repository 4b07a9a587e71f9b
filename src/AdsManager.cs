/*
 * Keeps one persistent ad object, copies ad readiness into ready on each physics step, and shows
 * ads while game time is frozen until playback ends. The result comes back through
 * AdCallbackhandler as a code in addCheckedOut, which callers read after ShowAd.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class AdsManager : MonoBehaviour {
	public static AdsManager instance;
	
	[SerializeField] string gameID = "YOUR_UNITY_ADS_GAME_ID";
	
	public bool ready{	get; set; }
	
	public int addCheckedOut = 0; //(0= waiting 1=finished 2=skipped 3=failed)
	
	void Awake(){
		if(AdsManager.instance == null){
			AdsManager.instance = this;
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(gameObject);
		}
		
		Advertisement.Initialize(gameID, true);
	}
	
	void FixedUpdate(){
		if(Advertisement.IsReady()){
			ready = true;
		}else{
			ready = false;
		}
	}
	
	/// <summary>
	/// An empty zone is passed on as null. If that zone is not ready, nothing is shown and
	/// addCheckedOut stays 0.
	/// </summary>
	public void ShowAd(string zone = ""){
		if(string.Equals(zone, string.Empty)){
			zone = null;
		}
		
		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandler;
		
		addCheckedOut = 0;
		
		if(Advertisement.IsReady(zone)){
			Advertisement.Show(zone, options);
			StartCoroutine(WaitForAd());
		}
		
	}
	
	//0 failed, 1 skipped, 2 successful
	private void AdCallbackhandler(ShowResult result){
		// The codes set here are 1 for finished, 2 for skipped and 3 for failed.
		switch(result){
			case ShowResult.Finished:
				Debug.Log("Ad Finished. Rewarding player...");
				addCheckedOut = 1;
				break;
			case ShowResult.Skipped:
				Debug.Log("Ad skipped. Son, I am dissapointed in you");
				addCheckedOut = 2;
				break;
			case ShowResult.Failed:
				Debug.Log("I swear this has never happened to me before");
				addCheckedOut = 3;
				break;
		}
	}
	
	IEnumerator WaitForAd(){
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		
		// One frame passes before isShowing is polled. The saved scale, not 1, is restored
		// afterwards.
		yield return null;
		
		while(Advertisement.isShowing){
			yield return null;
		}
		
		Time.timeScale = currentTimeScale;
	}
}
