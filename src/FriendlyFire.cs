using UnityEngine;

public class FriendlyFire : MonoBehaviour {
	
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

		if (target.tag == "Bullet")
		{
			return;
		}
		
		// Assumes any non-default-layer object hit carries testshotdown; if not, GetComponent
		// returns null and TakeAHit throws.
		if (target.gameObject.layer != 0){

			testshotdown enemyplane = target.GetComponent<testshotdown>();
			// One point of damage per bullet, regardless of the damage field.
			enemyplane.TakeAHit(1);


			Debug.Log ("Player shot " + target);
			Destroy (this.gameObject);
			
		}
		
	}



   
	
	
	// Use this for initialization
	void Start () {


        //moves the bullets at a straight trajectory
		trajectory = speed * Vector3.forward;

	}
	
	
	
	// Update is called once per frame
	void Update () {
		transform.position += trajectory;
	}


}
