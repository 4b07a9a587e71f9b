using UnityEngine;

/// <summary>
/// Pool of the hit particles of the pistol and shotgun.
/// </summary>
public class ShotsParticlePool : ObjectsPool {

	public static ShotsParticlePool instance;

	protected new void Awake(){
		instance = this;
		base.Awake();
	}
}
