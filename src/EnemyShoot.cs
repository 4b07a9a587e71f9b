/*
 * Creates a bullet at the fire source and aims it at a given point, adding an optional shooting
 * effect, and counts the shots fired.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour {

	public GameObject bullet;
	public Transform fireSource;
	public GameObject shootEffect;
	public float fireRate;
	public int bulletsToFire=1;
	public int bulletsFired { get; set; }

	/// <summary>
	/// Resets the shot count each time the object is enabled, so the count covers only the current
	/// activation.
	/// </summary>
	void OnEnable () {
		bulletsFired=0;
	}

	public void fire(Vector3 destination){
		GameObject round=Instantiate (bullet) as GameObject;
		round.transform.position=new Vector3(fireSource.position.x,fireSource.position.y,fireSource.position.z);

		// The bullet prefab must carry an EnemyBullet component, which gets the spawn point as its
		// source and the argument as its destination.
		EnemyBullet br=round.GetComponent<EnemyBullet> ();
		br.source = round.transform.position;
		br.destination = destination;
		bulletsFired++;
		if(shootEffect!=null){
			GameObject effect=Instantiate(shootEffect) as GameObject;
			effect.transform.position=new Vector3(fireSource.position.x,fireSource.position.y,fireSource.position.z);
		}
	}
}
