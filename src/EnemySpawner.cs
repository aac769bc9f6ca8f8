using UnityEngine;

public class EnemySpawner : MonoBehaviour {
	
	public GameObject enemyPlane;
	public int waves;
	public float speed = 2.5f;
	float spawnDelay = 0.5f;



	// Use this for initialization
	void Start () {

		SpawnEnemyPlane();


	}
	
	// Update is called once per frame
	void Update () {

		// Nothing spawns again until every slot is empty; with waves at 0 the group stays empty.
		if (AllGroupMembersDead()){
			if (waves > 0){
				waves--;
				SpawnUntilFull();

				//makes the enemy formations shoot a bit faster each round
				EnemyBehavior.fireSpeed += 0.2f;
			}
			
			else if (waves < 0){
				Debug.LogError("Waves at negative value");
			}
		}
		
	}
	
	void SpawnEnemyPlane(){
		
		float randomOffset;


		//Figures out where the group spawns from
		foreach (Transform child in this.transform){
			
			// One offset on both x and z, so planes shift along a diagonal by up to 20 units.
			randomOffset = Random.Range(-20f, 20f);
			Vector3 position = new Vector3(randomOffset, 0, randomOffset);
			
			//spawns lead and group members of each formation
			GameObject EnemyPlane = Instantiate(enemyPlane, child.transform.position + position, Quaternion.identity) as GameObject;
			
			EnemyPlane.transform.parent = child;
		}
		
	}	
	
	/// <summary>
	/// Fills one empty slot per call and reschedules itself every spawnDelay seconds until no slot
	/// is empty.
	/// </summary>
	void SpawnUntilFull(){


		Transform freePosition = NextFreePosition(); 
		
		if (freePosition){
			
			float randomOffset = Random.Range(-20f, 20f);
			Vector3 position = new Vector3(randomOffset, 0, randomOffset);
			

			//Spawns enemy planes one by one
			GameObject EnemyPlane = Instantiate(enemyPlane, freePosition.position + position, Quaternion.identity) as GameObject;			
			
			EnemyPlane.transform.parent = freePosition;
			
		}
		
        //Does the group still have the number of enemies to support another spawn?
		if (NextFreePosition()){
			Invoke("SpawnUntilFull", spawnDelay);
		}


	}
	
	/// <summary>
	/// A slot counts as free when it has no children, so spawned planes must remain parented to it.
	/// </summary>
	Transform NextFreePosition(){
		foreach (Transform child in this.transform){
			if (child.childCount == 0){
				return child;
			}
		}
		return null;
	}
	
	public bool AllGroupMembersDead(){
		
		foreach (Transform childPosition in this.transform){
			if(childPosition.childCount > 0){
				return false;
			}
			
		}
		return true;
	}
	
	/// <summary>
	/// True only once all slots are empty and no waves are left.
	/// </summary>
	public bool LevelComplete(){
		if (AllGroupMembersDead() && waves <= 0){
			return true;
		}
		return false;
	}


}
