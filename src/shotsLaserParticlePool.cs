/*
 * Keeps one instance of this ObjectsPool subclass alive across scene loads and destroys later
 * copies. The pooling is left to the base Awake and Start.
 */
using UnityEngine;

public class shotsLaserParticlePool : ObjectsPool {

	public static shotsLaserParticlePool instance;

	protected void Awake(){
		if(instance == null)
		{
			instance = this;
		    DontDestroyOnLoad(this.gameObject);
		}	
		else
		{
			Destroy (gameObject);
		}
		base.Awake();
	}
	
	// Use this for initialization
	void Start () {
		base.Start();
	}

}
