/*
 * A timed pickup that disables itself after selfDestruct seconds. Any earlier disable, at least
 * half a second after Awake, counts as taken: it adds a gift and spawns the confirm object with a
 * random sound. Quitting or an ending scene skips the reward.
 */
using UnityEngine;

public class QuestItemTake : MonoBehaviour
{
	public GameObject ItemConfirm;
	public AudioClip[] ItemSoundConfirm;
	private float timeCounter = 0f;
	private bool exiting = false;
	private bool ready = false;
	
	public float selfDestruct = 5;
	
	
	private vp_DamageHandler damageHandler;
	
	void Awake(){
		damageHandler = GetComponent<vp_DamageHandler>();
		Invoke("GetReady", 0.5f);
	}
	
	void GetReady(){
		ready = true;
	}
	
	void OnApplicationQuit(){
		exiting = true;
	}
	
	/// <summary>
	/// Each re-enable refills health and restarts the countdown.
	/// </summary>
	void OnEnable(){
		damageHandler.m_CurrentHealth = damageHandler.MaxHealth;
		timeCounter = 0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		timeCounter += Time.deltaTime;
		if(timeCounter >= selfDestruct){
			gameObject.SetActive(false);
		}
	}
	
	
	void OnDisable(){
	
		if(exiting == false && SceneFadeInOut.fadeInOut.endingScene == false){
			// Example with selfDestruct at 5: a disable at 3 s gives a gift, but the timer's own
			// disable at 5 s does not.
			if(ready == true && timeCounter < selfDestruct){
				LeaderboardController.instance.AddGift();
				
				if(ItemConfirm != null){
					GameObject aux = Instantiate(ItemConfirm);
					ItemDrop item = aux.GetComponent<ItemDrop>();
					aux.transform.position = this.transform.position + Vector3.up;
					if(ItemSoundConfirm.Length > 0){
						AudioSource.PlayClipAtPoint(ItemSoundConfirm[Random.Range(0,ItemSoundConfirm.Length)], this.transform.position);
					}
				}
			
			}
		}
	}
}
