using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds inactive copies of each enemy prefab, by category: regular, shooter, boss and
/// kamikaze, one list of copies per prefab in the order of the prefab arrays.
/// </summary>
public class EnemyPool : MonoBehaviour {

	public static EnemyPool instance;

	public GameObject[] enemies;
	public GameObject[] shooters;
	public GameObject[] bosses;
	public GameObject[] kamikazes;

	public int copies = 4;

	List<List<GameObject>> enemyCopies;
	List<List<GameObject>> shooterCopies;
	List<List<GameObject>> bossCopies;
	List<List<GameObject>> kamikazeCopies;

	void Awake(){
		instance = this;
	}

	void Start(){
		if(LoadingController.instance != null){
			LoadingController.instance.addObjectsToLoad((enemies.Length + shooters.Length + bosses.Length + kamikazes.Length) * copies);
		}

		enemyCopies = createCopies(enemies);
		shooterCopies = createCopies(shooters);
		bossCopies = createCopies(bosses);
		kamikazeCopies = createCopies(kamikazes);
	}

	List<List<GameObject>> createCopies(GameObject[] prefabs){
		List<List<GameObject>> lists = new List<List<GameObject>>();
		for(int i = 0; i < prefabs.Length; i++){
			List<GameObject> list = new List<GameObject>();
			for(int j = 0; j < copies; j++){
				GameObject go = Instantiate(prefabs[i]) as GameObject;
				go.transform.parent = transform;
				go.SetActive(false);
				list.Add(go);

				if(LoadingController.instance != null){
					LoadingController.instance.addLoadedObject(1);
				}
			}
			lists.Add(list);
		}
		return lists;
	}

	/// <summary>
	/// An inactive copy of prefab id, or of any prefab of the category when id is negative; null
	/// when there is none.
	/// </summary>
	GameObject getAvailable(List<List<GameObject>> lists, int id){
		if(id < 0){
			for(int i = 0; i < lists.Count; i++){
				GameObject go = getAvailable(lists, i);
				if(go != null){
					return go;
				}
			}
		}else if(id < lists.Count){
			for(int j = 0; j < lists[id].Count; j++){
				if(!lists[id][j].activeSelf){
					return lists[id][j];
				}
			}
		}
		return null;
	}

	public GameObject getAvailableEnemy(int id){
		return getAvailable(enemyCopies, id);
	}

	public GameObject getAvailableShooter(int id){
		return getAvailable(shooterCopies, id);
	}

	public GameObject getAvailableBoss(int id){
		return getAvailable(bossCopies, id);
	}

	public GameObject getAvailableKamikaze(int id){
		return getAvailable(kamikazeCopies, id);
	}

	/// <summary>
	/// Every copy of every category.
	/// </summary>
	List<GameObject> allCopies(){
		List<GameObject> all = new List<GameObject>();
		addCopies(all, enemyCopies);
		addCopies(all, shooterCopies);
		addCopies(all, bossCopies);
		addCopies(all, kamikazeCopies);
		return all;
	}

	void addCopies(List<GameObject> all, List<List<GameObject>> lists){
		for(int i = 0; i < lists.Count; i++){
			all.AddRange(lists[i]);
		}
	}

	public bool checkAllDead(){
		List<GameObject> all = allCopies();
		for(int i = 0; i < all.Count; i++){
			if(all[i].activeSelf){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Scales the life of every enemy but the bosses.
	/// </summary>
	public void ScaleAllLife(float scale){
		scaleLife(enemyCopies, scale);
		scaleLife(shooterCopies, scale);
		scaleLife(kamikazeCopies, scale);
	}

	public void scaleBossLife(float scale){
		scaleLife(bossCopies, scale);
	}

	void scaleLife(List<List<GameObject>> lists, float scale){
		for(int i = 0; i < lists.Count; i++){
			for(int j = 0; j < lists[i].Count; j++){
				lists[i][j].GetComponent<Enemy>().MaxHealth *= scale;
			}
		}
	}

	public void scaleCoinReward(float scale){
		List<GameObject> all = allCopies();
		for(int i = 0; i < all.Count; i++){
			Enemy enemy = all[i].GetComponent<Enemy>();
			enemy.coins = Mathf.RoundToInt(enemy.coins * scale);
		}
	}

	public void scaleExperience(float scale){
		List<GameObject> all = allCopies();
		for(int i = 0; i < all.Count; i++){
			Enemy enemy = all[i].GetComponent<Enemy>();
			enemy.experience = Mathf.RoundToInt(enemy.experience * scale);
		}
	}

	/// <summary>
	/// Damages every active enemy; the active ones are listed first, as dying deactivates them.
	/// </summary>
	public void killAll(float dmg){
		List<Enemy> active = new List<Enemy>();
		List<GameObject> all = allCopies();
		for(int i = 0; i < all.Count; i++){
			if(all[i].activeSelf){
				active.Add(all[i].GetComponent<Enemy>());
			}
		}
		for(int i = 0; i < active.Count; i++){
			active[i].Damage(dmg);
		}
	}

	public void DisableAll(){
		List<GameObject> all = allCopies();
		for(int i = 0; i < all.Count; i++){
			all[i].SetActive(false);
		}
	}

	/// <summary>
	/// Every copy back to its prefab's life and rewards, and inactive.
	/// </summary>
	public void reset(){
		resetCopies(enemyCopies, enemies);
		resetCopies(shooterCopies, shooters);
		resetCopies(bossCopies, bosses);
		resetCopies(kamikazeCopies, kamikazes);
	}

	void resetCopies(List<List<GameObject>> lists, GameObject[] prefabs){
		for(int i = 0; i < lists.Count; i++){
			Enemy prefab = prefabs[i].GetComponent<Enemy>();
			for(int j = 0; j < lists[i].Count; j++){
				Enemy enemy = lists[i][j].GetComponent<Enemy>();
				enemy.MaxHealth = prefab.MaxHealth;
				enemy.coins = prefab.coins;
				enemy.experience = prefab.experience;
				lists[i][j].SetActive(false);
			}
		}
	}
}
