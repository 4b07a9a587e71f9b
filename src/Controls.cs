/*
 * Turns pointer presses into shots for whichever weapon flags are set. The gun fires one raycast,
 * the shotgun fires scattered raycasts, and the laser keeps firing on its own cooldown while the
 * pointer is held. Hits on objects tagged "Enemy" get a "Damage" message and a floating damage
 * number, and pooled particles mark each hit point. Satellite mode takes over all firing: it moves
 * sateliteLaser to the point under the pointer until that object goes inactive.
 */
using UnityEngine;

public class Controls : MonoBehaviour {
	public static Controls instance;
	public Camera camera;
	public bool gun;
	public bool shotgun;
	public bool laser;
	public bool satellite;
	public GameObject sateliteLaser;

	public AudioClip gunSound;
	public AudioClip shotgunSound;
	public AudioClip laserSound;
	public AudioClip shotgunLaserSound;

	public GameObject hitDmg;

	/// <summary>
	/// Cooldowns in seconds. Each counts down in Update and is clamped at 0, and its weapon fires
	/// only when the timer is exactly 0.
	/// </summary>
	float pistolCurrentTimer;
	float shotgunCurrentTimer;
	float laserCurrentTimer;

	/// <summary>
	/// The scatter is in screen pixels and is applied to x and y separately, so a pellet lands
	/// anywhere in a 140 by 140 square around the pointer.
	/// </summary>
	float shotgunScatter = 70;
	int shotgunShells = 8;

	/// <summary>
	/// Set by a press while laser is on, and cleared when the touch ends or the mouse button is
	/// released.
	/// </summary>
	public bool immaFirinMahLazer {get;set;}

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		if (camera == null) {
			camera = Camera.main;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Returning here also freezes the cooldowns, and a held laser flag stays set through the
		// pause.
		if(GameController.instance.pause){
			return;
		}

		//timer
		pistolCurrentTimer-=Time.deltaTime;
		// Clamping keeps the == 0 checks reliable. With gunRecoil 0.5 and 0.2 s frames the timer
		// goes 0.3, 0.1, then -0.1, which becomes 0.
		if(pistolCurrentTimer<0){
			pistolCurrentTimer = 0;
		}
		shotgunCurrentTimer-=Time.deltaTime;
		if(shotgunCurrentTimer<0){
			shotgunCurrentTimer = 0;
		}
		laserCurrentTimer-=Time.deltaTime;
		if(laserCurrentTimer<0){
			laserCurrentTimer = 0;
		}

		if(satellite){
			satelliteFire();
			return;
		}


		//fire
		if ((Input.touchCount>0 && Input.GetTouch(0).phase==TouchPhase.Began) || Input.GetMouseButtonDown(0)) {

			if(!GameController.instance.levelStarted){
				return;
			}


			// Experience is granted once per press, before any cooldown check, so a press during
			// cooldown still counts.
			GameController.instance.addExperience(1,1);

			Vector3 origin;
			origin = Input.mousePosition;

			if(gun && pistolCurrentTimer == 0){
				
				pistolCurrentTimer = WeaponsController.instance.gunRecoil;

				playGunSound();

				RaycastHit hit;
				Ray shotRay = camera.ScreenPointToRay(origin);
				// A miss returns from Update, so the shotgun block and laserFire are skipped for
				// this frame.
				if (!Physics.Raycast (shotRay, out hit, 100)) {
					return;
				}
				if(hit.collider.gameObject.tag == "Enemy"){
					hit.collider.SendMessage("Damage",WeaponsController.instance.gunDmg * GameController.instance.baseDmg, SendMessageOptions.DontRequireReceiver);
					damageEffect(hit.point, WeaponsController.instance.gunDmg * GameController.instance.baseDmg);
				}

				//particle side
				GameObject part = ShotsParticlePool.instance.getAvailableObject(Color.white);
				if(part!=null){
					part.transform.position = hit.point;
					part.SetActive(true);
				}
			}

			// With laser also set, the press only raises the laser flag, and laserFire shoots the
			// scattered pellets instead.
			if(shotgun && shotgunCurrentTimer == 0 && !laser){
				shotgunCurrentTimer = WeaponsController.instance.shotgunRecoil;

				playShotgunSound();

				for(int i=0; i<shotgunShells;i++){
					RaycastHit hit;
					Ray shotRay = camera.ScreenPointToRay(new Vector3(origin.x + Random.RandomRange(-shotgunScatter,shotgunScatter), origin.y + Random.RandomRange(-shotgunScatter,shotgunScatter), origin.z) );
					// A shell that hits nothing is skipped; the later shells are still cast.
					if (!Physics.Raycast (shotRay, out hit, 100)) {
						continue;
					}
					if(hit.collider.gameObject.tag == "Enemy"){
						hit.collider.SendMessage("Damage",WeaponsController.instance.shotgunDmg * GameController.instance.baseDmg, SendMessageOptions.DontRequireReceiver);
						damageEffect(hit.point, WeaponsController.instance.shotgunDmg * GameController.instance.baseDmg);
					}
					//particle side
					GameObject part = ShotsParticlePool.instance.getAvailableObject(Color.yellow);
					if(part!=null){
						part.transform.position = hit.point;
						part.SetActive(true);
					}
				}
			}

			if(laser){
				immaFirinMahLazer = true;
			}

		}

		//lasershit
		if( (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)) || Input.GetMouseButtonUp(0) ){
			if(immaFirinMahLazer){
				immaFirinMahLazer = false;
			}
		}

		// Called every frame, so a held laser fires again each time laserCurrentTimer reaches 0.
		laserFire();
	}

	void playGunSound(){
		if(gunSound!=null){
			AudioSource.PlayClipAtPoint(gunSound, camera.transform.position);
		}
	}

	void playShotgunSound(){
		if(shotgunSound!=null){
			AudioSource.PlayClipAtPoint(shotgunSound, camera.transform.position);
		}
	}

	void playLaserSound(){
		if(laserSound!=null){
			AudioSource.PlayClipAtPoint(laserSound, camera.transform.position);
		}
	}

	void playShotgunLaserSound(){
		if(shotgunLaserSound!=null){
			AudioSource.PlayClipAtPoint(shotgunLaserSound, camera.transform.position);
		}
	}

	void laserFire() {
		if (immaFirinMahLazer && laserCurrentTimer == 0) {
			laserCurrentTimer = WeaponsController.instance.laserRecoil;
			Vector3 origin;
			origin = Input.mousePosition;

			// These pellets deal laserDmg, and the camera shake runs even if every pellet misses.
			if(shotgun){

				playShotgunLaserSound();

				for (int i = 0; i < shotgunShells; i++) {
					RaycastHit hit;
					Ray shotRay = camera.ScreenPointToRay(new Vector3(origin.x + Random.RandomRange (-shotgunScatter, shotgunScatter), origin.y + Random.RandomRange (-shotgunScatter, shotgunScatter), origin.z));
					// A missing pellet is skipped; later pellets and the shake below still run.
					if (!Physics.Raycast (shotRay, out hit, 100)) {
						continue;
					}
					if (hit.collider.gameObject.tag == "Enemy") {
						hit.collider.SendMessage ("Damage", WeaponsController.instance.laserDmg * GameController.instance.baseDmg, SendMessageOptions.DontRequireReceiver);
						damageEffect(hit.point, WeaponsController.instance.laserDmg * GameController.instance.baseDmg);
					}
					//particle side
					GameObject laserP = shotsLaserParticlePool.instance.getAvailableObject ();
					if (laserP != null) {
						laserP.transform.position = hit.point;
						laserP.SetActive (true);
					}
				}	

				CameraController.controller.activateShake(0.1f,0.3f);

			}else{
				playLaserSound();
				RaycastHit hit;
				Ray shotRay = camera.ScreenPointToRay (origin);
				if (!Physics.Raycast (shotRay, out hit, 100)) {
					return;
				}
				if (hit.collider.gameObject.tag == "Enemy") {
					hit.collider.SendMessage ("Damage", WeaponsController.instance.laserDmg * GameController.instance.baseDmg, SendMessageOptions.DontRequireReceiver);
					damageEffect(hit.point, WeaponsController.instance.laserDmg * GameController.instance.baseDmg);
				}
				//particle side
				GameObject laserP = shotsLaserParticlePool.instance.getAvailableObject ();
				if (laserP != null) {
					laserP.transform.position = hit.point;
					laserP.SetActive (true);
				}
			}

		}
	}

	void satelliteFire() {
		// When the satellite laser object is inactive, the mode ends and gun is turned on. Other
		// weapon flags keep their values.
		if(!sateliteLaser.activeInHierarchy){
			gun = true;
			satellite = false;
			return;
		}
		Vector3 origin;
		origin = Input.mousePosition;

		RaycastHit hit;
		Ray shotRay = camera.ScreenPointToRay(origin);
		// Runs every frame without a press, and shakes the camera on each frame the ray hits
		// something.
		if (Physics.Raycast (shotRay, out hit, 100)) {
			sateliteLaser.transform.position = hit.point;
			CameraController.controller.activateShake (0.1f, 0.3f);
		}

	}

	void damageEffect(Vector3 coords, float dmg){
		// A new object is created for every hit. hitDmg must carry a DamageNumbers component for
		// setNumber to be reached.
		GameObject temp = (GameObject)Instantiate(hitDmg);
		temp.transform.position = coords;
		DamageNumbers dmgN = temp.GetComponent<DamageNumbers> ();
		dmgN.setNumber (dmg);
	}

}
