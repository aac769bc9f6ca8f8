using UnityEngine;

public class EnemyBehavior : MonoBehaviour {

	public GameObject enemyBullet;
	public AudioClip enemyGunSound;
	public AudioClip planeExplosion;
	private ScoreKeeper scoreKeeper;

	public float health = 200;
	public int enemyPlaneValue = 100;

	/// <summary>
	/// Static, so every enemy shares one value; EnemySpawner raises it per wave, on top of each
	/// enemy's own firing speed.
	/// </summary>
	public static float fireSpeed;
	float ownFireSpeed;

    // Use this for initialization
	void Start () {
		
		//stores the link to the player scorekeeper component
        scoreKeeper = GameObject.Find("Player GUI").GetComponent<ScoreKeeper>();

		//gives the enemy a semi-random firing speed
		ownFireSpeed = Random.Range(0.1f,0.3f);
		Debug.Log(ownFireSpeed);

	}


	void OnTriggerEnter(Collider collider){

		Debug.Log(collider + " collided with " + this.gameObject);


		//prevents player or enemy planes from being destroyed by bullets
		if (collider.gameObject.layer != 0){

			// Removes only the Collider component of the other object, not its GameObject.
			Destroy (collider);
			Destroy (this.gameObject);
		}
		
        //takes a hit from a bullet and lowers health 
		EnemyFire bullet = collider.gameObject.GetComponent <EnemyFire>();
		if (bullet){
			health -= bullet.GetDamage();

			//removes the game object, sends points to scorekeeper
			if (health <= 0){
				
				//awards points to player
				scoreKeeper.PointsForPlaneKill(enemyPlaneValue);

				//explodes the game object
				AudioSource.PlayClipAtPoint (planeExplosion, transform.position);
				Destroy (this.gameObject);
			}


		}

		// Layer 8 contact moves straight on to the next scene in build order.
		if (collider.gameObject.layer == 8) {

			LevelManager lvlmgr = FindObjectOfType<LevelManager>();
			lvlmgr.LoadNextLevel();

		}
	}



	// Update is called once per frame
	void Update () {
	
		//calculates the probabilistic firing speed
		float probability = Time.deltaTime * (ownFireSpeed + fireSpeed);
		Debug.Log(probability);

		//Fires a bullet at a probabilistic rate
		if (Random.value < probability){
			EnemyFire ();
		}
	
	}
	
	
	void EnemyFire (){

		Debug.Log ("Firing on target");

		Instantiate(enemyBullet, transform.position, Quaternion.identity);
		AudioSource.PlayClipAtPoint (enemyGunSound, transform.position);

	}
}
