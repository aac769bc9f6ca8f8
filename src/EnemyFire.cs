using UnityEngine;

public class EnemyFire : MonoBehaviour {

	private GameObject target;
	private Vector3 trajectory;

	public float damage = 100;
	public float speed = 2;


	//sends damage value
	public float GetDamage(){

		return damage;
	}


	//removes game objects that collide with the bullets
	void OnTriggerEnter (Collider target){

		//allows bullets from the same parent to fly through
		if (target.tag == "Bullet")
		{
			return;
		}
		// Anything off the default layer is destroyed together with this bullet.
		if (target.gameObject.layer != 0){
			Debug.Log ("EnemyFire destroyed " + target);
			Destroy (target.gameObject);
			Destroy (this.gameObject);
			
		}
	}



	// Use this for initialization
	void Start () {

		target = PickATarget ();
		Debug.Log (target);

		// Only bullets on layer 9 aim at a player; the rest, or any bullet with no target, fly
		// straight back.
		if(gameObject.layer == 9 && target != null){
			// Direction is fixed at spawn, so the bullet does not follow a moving target.
			trajectory = speed * Vector3.Normalize(target.transform.position - gameObject.transform.position);
		}

		else{
			trajectory = speed * Vector3.back;
		}

	}



	/*chooses a target for the enemy fire and returns the value
		A single target returned
		No targets returns null*/
	private GameObject PickATarget(){

		GameObject player1 = null;
		GameObject player2 = null;

		GameObject[] findPlayer = GameObject.FindGameObjectsWithTag("Player1");
		foreach (GameObject player in findPlayer){
			if (player.GetComponent<PlayerController>()){

				//sets the target
				player1 = player;

				break;
			}
		}
		GameObject[] findPlayer2 = GameObject.FindGameObjectsWithTag("Player2");
		foreach (GameObject player in findPlayer2){
			if (player.GetComponent<PlayerController>()){

				//sets the target
				player2 = player;

				break;
			}
		}

		//neither player exists?
		if (player2 == null && player1 == null){
			return null;
		}
		
		else if (player2 == null){
			return player1;
		}

		else if (player1 == null){
			return player2;
		}

		//continues only if there is more than one player
        //calculates the distance of the players, returns the closest player
		float player1Distance = DistanceToTarget(player1);
		float player2Distance = DistanceToTarget(player2);

			if (player2Distance < player1Distance){
				return player2;
			}
			else{
				return player1;
			}
	}







	// Update is called once per frame
	void Update () {
		// Moves a fixed amount per frame, not scaled by frame time.
		transform.position += trajectory;
	}

	float DistanceToTarget(GameObject target){
		
		float distance = (target.transform.position - this.gameObject.transform.position).magnitude;
		
		return distance;
	}
}
