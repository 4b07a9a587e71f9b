using UnityEngine;

/// <summary>
/// Keeps the player's progress across scenes, saved as JSON in persistentDataPath/progress.json.
/// The first instance survives scene loads; later copies destroy themselves.
/// </summary>
public class ProgressController : MonoBehaviour {

	public static ProgressController instance;

	public GeneralProgress currentGeneralProgress;

	void Awake(){
		if(instance == null){
			instance = this;
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(gameObject);
			return;
		}

		if(System.IO.File.Exists(savePath())){
			currentGeneralProgress = JsonUtility.FromJson<GeneralProgress>(System.IO.File.ReadAllText(savePath()));
		}else{
			currentGeneralProgress = new GeneralProgress();
		}

		// Once per calendar day the daily rewards are renewed.
		GameProgress gameProgress = currentGeneralProgress.gameProgress;
		if(gameProgress.lastCheck.Date != System.DateTime.Today){
			gameProgress.lastCheck = System.DateTime.Now;
			gameProgress.dailyEligible = true;
			gameProgress.dailyCoinsAd = true;
			gameProgress.dailyContinueAd = true;
			save(currentGeneralProgress);
		}
	}

	string savePath(){
		return Application.persistentDataPath + "/progress.json";
	}

	public void save(GeneralProgress progress){
		System.IO.File.WriteAllText(savePath(), JsonUtility.ToJson(progress));
	}
}
