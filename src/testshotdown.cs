using UnityEngine;

public class testshotdown : MonoBehaviour {

	public GameObject enemyBullet;
	public float health = 2;
	public int points = 35;
	/// <summary>
	/// Seconds between shots, rolled once per plane.
	/// </summary>
	float fireRate;
	float timeSinceLastShot;
	float timeSinceSpawn;
	float spawnTime;

	ScoreKeeper scoreKeeper;


	// Use this for initialization
	void Start () {
		scoreKeeper = GameObject.FindObjectOfType<ScoreKeeper>();
		spawnTime = Time.time;

		//gives an enemy plane a fire frequency
		fireRate = Random.Range (1.5f, 2f);
	}
	
	// Update is called once per frame
	void Update () {

		timeSinceSpawn = Time.time - spawnTime;
		//makes a plane start firing after they spawn
		if (Time.time - timeSinceLastShot > fireRate && timeSinceSpawn > 1){
			EnemyWeaponFire();
			timeSinceLastShot = Time.time;
		}


		//Checks plane hp for division and points
		CheckHP ();
	
	}

	void OnTriggerEnter(Collider crashVictim){

        //Prevents destruction on the player
		if (crashVictim.gameObject.tag != "Bullet" && crashVictim.gameObject.layer != 0){

			Debug.Log("Enemy plane crashed into " + crashVictim);
			Destroy (crashVictim.gameObject);
			Destroy (this.gameObject);
		}
	}


	void EnemyWeaponFire(){
		
		Instantiate(enemyBullet, transform.position, Quaternion.identity);

    }

	public void TakeAHit (int damage){

		Debug.Log(gameObject + " took a hit.");
		health -= damage;
	
	}

	void CheckHP(){

        //Add points 
		if (health <= 0){

			scoreKeeper.PointsForPlaneKill(points);
			ScoreKeeper.missionKills++;
			Destroy (this.gameObject);
		}

	}
}
