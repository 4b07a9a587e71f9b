/*
 * On each enable, deactivates each listed object, then reactivates it with probability chances, so
 * 0.3 gives about a 30% chance and 0 keeps it off.
 */
using UnityEngine;
using System;

public class RandomizeActivate : MonoBehaviour {
	[Serializable]
	public struct objectToActivate{
		public GameObject objeto;
		[Range(0f,1f)]
		public float chances;
		
	}
	public objectToActivate[] objects;

	void OnEnable () {
		for(int i = 0; i < objects.Length; i++){
			objects[i].objeto.SetActive(false);
			float rand = UnityEngine.Random.Range(0f,1f);
			
			
			if(rand < objects[i].chances){
				objects[i].objeto.SetActive(true);
			}
			
		}
	}
}
