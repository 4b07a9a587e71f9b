using UnityEngine;

/// <summary>
/// Pool of the bomb's explosions.
/// </summary>
public class ExplosionsParticlePool : ObjectsPool {

	public static ExplosionsParticlePool instance;

	protected new void Awake(){
		instance = this;
		base.Awake();
	}

	/// <summary>
	/// Shows a pooled explosion at position; nothing when every explosion is in use.
	/// </summary>
	public void activateExplosion(Vector3 position){
		GameObject explosion = getAvailableObject();
		if(explosion != null){
			explosion.transform.position = position;
			explosion.SetActive(true);
		}
	}
}
