/*
 * Keeps a fixed pool of inactive particle-effect copies, built one per yield by a coroutine
 * started in Start, and hands out the first inactive copy, optionally recoloured. The pool size is
 * reported to the loading controller before building, and each copy is reported as it is made.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectsPool : MonoBehaviour {

	public GameObject shotsParticles;

	public int poolSize;
	protected List<GameObject> pool;
	
	protected void Awake() {
	}

	// Use this for initialization
	protected void Start () {
		checkLoadAmount();
		StartCoroutine(createObjects());
	}

	private void checkLoadAmount(){

		if(LoadingController.instance != null){
			LoadingController.instance.addObjectsToLoad(poolSize);
		}

	}

	private IEnumerator createObjects(){

		pool = new List<GameObject>();
		for(int i = 0; i < poolSize; i++){
			GameObject go = Instantiate(shotsParticles) as GameObject;
			go.transform.parent = transform;
			go.SetActive(false);
			pool.Add(go);

			if(LoadingController.instance != null){
				LoadingController.instance.addLoadedObject(1);
			}

			// Yielding after each copy spreads the instantiation over frames so the loading screen
			// can update.
			yield return new WaitForSeconds(0.0001f);
		}
		yield return 0;
	}

	/// <summary>
	/// Returns null when every pooled object is active; the returned object is still inactive, so
	/// the caller must activate it.
	/// </summary>
	public GameObject getAvailableObject(Color color){

		GameObject obj = null;
		for(int i = 0; i < poolSize; i++){
			if(!pool[i].activeInHierarchy){
				obj = pool[i];


				ParticleSystem p = obj.GetComponent<ParticleSystem>();
				p.startColor = color;

				break;
			}
		}
		return obj;
	}
	
	public GameObject getAvailableObject(){		
		GameObject obj = null;
		for(int i = 0; i < poolSize; i++){
			if(!pool[i].activeInHierarchy){
				obj = pool[i];
				
				
				ParticleSystem p = obj.GetComponent<ParticleSystem>();
				
				break;
			}
		}
		return obj;
	}
}
