using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the loading bar as registered objects load, and hides the loading screen once all have.
/// </summary>
public class LoadingController : MonoBehaviour {

	public static LoadingController instance;

	public GameObject loadingScreen;
	public Image loadingBar;

	int toLoad;
	int loaded;

	void Awake(){
		instance = this;
	}

	void Update(){
		loadingBar.fillAmount = toLoad == 0 ? 1 : (float)loaded / toLoad;
		if(loaded >= toLoad){
			loadingScreen.SetActive(false);
		}
	}

	public void addObjectsToLoad(int n){
		toLoad += n;
	}

	public void addLoadedObject(int n){
		loaded += n;
	}
}
