/*
 * Builds an endless track from pooled prefab copies: a coroutine instantiates four inactive copies
 * of each level segment and two of each division, reports progress to the loading controller, then
 * sets loadComplete. While a game runs, each frame tops up a queue of active segments until their
 * total length reaches minDistance, placing each new one along direction. Divisions are mixed in
 * only after more than four level segments in a row. Without a game controller the queue is
 * emptied, and other code can read or remove the front segment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProceduralLevelCreation : MonoBehaviour {

	public static ProceduralLevelCreation instance;
	public new Camera camera;
	public proceduralObjects[] possibleLevels;
	public proceduralObjects[] divisions;
	public float minDistance;
	public Vector3 direction;

	public bool loadComplete;

	private List<List<GameObject>> proceduralPossibilities;
	private List<List<GameObject>> divisionPossibilities;
	private List<proceduralObjects> procedural;
	private float cameraDistance;
	/// <summary>
	/// Copies made per level segment; divisions get half this, so 4 and 2.
	/// </summary>
	private int possibilitesCount = 4;
	private int divCounter;
	private int minPerDiv = 4;

	[System.Serializable]
	public class proceduralObjects{
		public GameObject objeto;
		public float length;

		public proceduralObjects(){}

		public proceduralObjects(GameObject o, float l){
			objeto = o;
			length = l;
		}
	}


	private void Awake () {
		// The first instance survives scene loads; later copies destroy their object, though the
		// rest of Awake still runs for them.
		if (instance == null) {
			instance = this;

			DontDestroyOnLoad(gameObject);
		}
		else{
			Destroy(gameObject);
		}
		if(camera == null){
			camera = Camera.main;
		}
		proceduralPossibilities = new List<List<GameObject>>();
		divisionPossibilities = new List<List<GameObject>>();
		procedural = new List<proceduralObjects>();
	}

	// Use this for initialization
	private void Start () {
		checkLoadAmount();
		StartCoroutine(createProcedural());
	}

	// Update is called once per frame
	private void Update () {
		if(loadComplete){
			if(camera == null){
				camera = Camera.main;
			}
			// With no game controller present, the queue is cleared every frame so a new game
			// starts from an empty track.
			if(GameController.instance != null){

				if(!GameController.instance.gameEnded){
					checkDistance();
				}
				
			}else{
				reset();
			}
		}
	}

	/// <summary>
	/// Walks backwards so RemoveAt doesn't shift entries still to be visited; deactivated objects
	/// return to their pools.
	/// </summary>
	public void reset(){

		for(int i = procedural.Count - 1; i >= 0; i--){
			procedural[i].objeto.SetActive(false);
			procedural.RemoveAt(i);
		}
		divCounter = 0;
	}


	/// <summary>
	/// Both accessors read the front of the queue and need at least one active segment.
	/// </summary>
	public float getDistance(){
		return procedural[0].length;
	}

	public Waypoints getWaypoints(){
		Waypoints wp = procedural[0].objeto.GetComponent<Waypoints>();
		return wp;
	}


	/// <summary>
	/// Must match the copies made in createProcedural, e.g. 3 levels and 2 divisions give 3*4 + 2*2
	/// = 16 objects.
	/// </summary>
	private void checkLoadAmount(){
		int amount = 0;
		for(int i = 0; i < possibleLevels.Length; i++){
			for(int j = 0; j < possibilitesCount; j++){
				amount += 1;
			}
		}
		for(int i = 0; i < divisions.Length; i++){
			for(int j = 0; j < possibilitesCount/2; j++){
				amount += 1;
			}
		}
		if(LoadingController.instance != null){
			LoadingController.instance.addObjectsToLoad(amount);
		}
	}

	private IEnumerator createProcedural(){
		yield return new WaitForSeconds(0.0001f);
		for(int i = 0; i < possibleLevels.Length; i++){
			List<GameObject> pp = new List<GameObject>();
			for(int j = 0; j < possibilitesCount; j++){
				GameObject go = Instantiate(possibleLevels[i].objeto) as GameObject;
				go.transform.parent = transform;
				go.SetActive(false);
				pp.Add(go);

				if(LoadingController.instance != null){
					LoadingController.instance.addLoadedObject(1);
				}
			}
			proceduralPossibilities.Add(pp);
			yield return new WaitForSeconds(0.0001f);
		}

		for(int i = 0; i < divisions.Length; i++){
			List<GameObject> pb = new List<GameObject>();
			for(int j = 0; j < possibilitesCount/2; j++){
				GameObject go = Instantiate(divisions[i].objeto) as GameObject;
				go.transform.parent = transform;
				go.SetActive(false);
				pb.Add(go);

				if(LoadingController.instance != null){
					LoadingController.instance.addLoadedObject(1);
				}
			}
			divisionPossibilities.Add(pb);
			yield return new WaitForSeconds(0.0001f);
		}
		loadComplete = true;
		yield return 0;
	}

	/// <summary>
	/// The sum is recomputed after each addition, so several segments can be added in one frame
	/// until minDistance is reached.
	/// </summary>
	private void checkDistance(){
		float procedurals = 0;
		for(int i = 0; i < procedural.Count; i++){
			procedurals += procedural[i].length;
		}

		if(procedurals < minDistance){
			while(procedurals < minDistance){
				procedurals = 0;
				for(int i = 0; i < procedural.Count; i++){
					procedurals += procedural[i].length;
				}
				if(procedurals < minDistance){
					addProcedural();
				}
			}
		}
	}

	private void checkGoneAway(){

		// The front segment is dropped once its far end, half its length past its centre, is
		// behind the camera's z.
		if(procedural[0].objeto.transform.position.z + procedural[0].length/2f < camera.transform.position.z){
			procedural[0].objeto.SetActive(false);
			procedural.RemoveAt(0);
		}
	}

	public void removeProcedural(){
		procedural[0].objeto.SetActive(false);
		procedural.RemoveAt(0);
	}

	private void addProcedural(){

		GameObject newProcedural = null;
		int possibility = 0;

		while(newProcedural == null){
			int notimp = 0;
			// After more than four level segments in a row, Random.Range(0, 3) yields 0, 1 or 2,
			// so a level is picked one time in three and a division two times in three.
			if(divCounter > minPerDiv){
				notimp = Random.Range(0, 3);
			}
			// If every copy of the picked prefab is already active, nothing is taken and the outer
			// loop retries with a new random pick.
			if(notimp == 0){
				possibility = Random.Range(0, possibleLevels.Length);
				List<GameObject> pp = proceduralPossibilities[possibility];
				for(int i = 0; i < pp.Count; i++){
					if(!pp[i].activeInHierarchy){
						newProcedural = pp[i];
						break;
					}
				}
				divCounter++;
			}else{
				possibility = Random.Range(0, divisions.Length);
				List<GameObject> go = divisionPossibilities[possibility];
				for(int i = 0; i < go.Count; i++){
					if(!go[i].activeInHierarchy){
						newProcedural = go[i];
						break;
					}
				}
				divCounter = 0;
			}

		}

		// Position is length times (queue count plus currentLevel) along direction, e.g. length
		// 10, 2 queued, level 3 gives 50 units. The length is the picked segment's own: divCounter
		// is 0 only when a division was picked.
		float length = divCounter == 0 ? divisions[possibility].length : possibleLevels[possibility].length;
		newProcedural.transform.position = new Vector3(direction.x*length*(procedural.Count + GameController.instance.currentLevel), 
		                                               direction.y*length*(procedural.Count + GameController.instance.currentLevel), 
		                                               direction.z*length*(procedural.Count + GameController.instance.currentLevel));


		newProcedural.SetActive(true);
		proceduralObjects newobj = new proceduralObjects(newProcedural, length);
		procedural.Add(newobj);
	}
}
