/*
 * On enable, picks one random material and applies that same one to every listed renderer.
 */
using UnityEngine;

public class RandomizeMaterial : MonoBehaviour {
	public Material[] randomMaterials;
	public Renderer[] toApply;
	void OnEnable () {
		int rand = Random.Range(0, randomMaterials.Length);
		for (int i =0; i< toApply.Length; i++){
		toApply[i].material = randomMaterials[rand];
		}
	}
}
