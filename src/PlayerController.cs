using UnityEngine;

public class PlayerController : MonoBehaviour {

	public GameObject projectile;
	public float gunoffset;
	public bool quadGun;

	GameObject dolley;

    //maximum velocity
	public float speed = 40f;

    //how far the player can be from the camera
	float xMin, xMax, zMin, zMax;
	float padding = 5f;

    //projectile velocity and delay between shots
	public float projectileSpeed = 5f;
	public float firingRate = 0.25f;


	// Use this for initialization
	void Start () {
		dolley = GameObject.Find ("Camera Dolley");
		EstablishViewportBoundaries ();
	}
	
	// Update is called once per frame
	void Update () {
		
        //starts the weapons fire on key down for the main fire button
        if (Input.GetKeyDown (KeyCode.Space)){
			// A near-zero delay fires the first volley at once, then every firingRate seconds
			// while Space is held.
			InvokeRepeating("FireWeapon", 0.000001f, firingRate);
		}

        //ends the firing on key up
		if (Input.GetKeyUp (KeyCode.Space)){
			CancelInvoke("FireWeapon");
		}	


        //the control scheme for the arrow keys
		if (Input.GetKey (KeyCode.LeftArrow)){
			transform.position += Vector3.left * speed * Time.deltaTime;
		}

		if (Input.GetKey (KeyCode.RightArrow)){
			transform.position += Vector3.right * speed * Time.deltaTime;
		}

		// Up takes priority over Down when both are held.
		if (Input.GetKey(KeyCode.UpArrow)){
			transform.position += Vector3.forward * speed * Time.deltaTime;
		} 
		else if(Input.GetKey(KeyCode.DownArrow)){
			transform.position += Vector3.back * speed * Time.deltaTime;
		}

        //sets player boundaries in the x and z axis
		if (transform.position.z >= zMax + dolley.transform.position.z){
			this.transform.position = new Vector3(transform.position.x, transform.position.y, zMax + dolley.transform.position.z);
		}
		
		else if (transform.position.z <= zMin + dolley.transform.position.z){
			this.transform.position = new Vector3(transform.position.x, transform.position.y, zMin + dolley.transform.position.z);
		}
		
		if (transform.position.x >= xMax){
			this.transform.position = new Vector3(xMax, transform.position.y, this.transform.position.z);
		}
		
		else if (transform.position.x <= xMin){
			this.transform.position = new Vector3(xMin, transform.position.y, this.transform.position.z);
		}
	}




    //Fires two guns, or four when the quad gun is fitted
	void FireWeapon(){
		Vector3 sideOffset = new Vector3(gunoffset,0,0);
		if (!quadGun){
			GameObject fire = Instantiate(projectile, transform.position - sideOffset, Quaternion.identity) as GameObject;
			fire.gameObject.GetComponent<Rigidbody>().velocity = projectileSpeed * Vector3.forward;

			GameObject fire2 = Instantiate(projectile, this.transform.position + sideOffset, Quaternion.identity) as GameObject;
			fire2.gameObject.GetComponent<Rigidbody>().velocity = projectileSpeed * Vector3.forward;
		}

		else{
			GameObject fire = Instantiate(projectile, transform.position - sideOffset, Quaternion.identity) as GameObject;
			fire.gameObject.GetComponent<Rigidbody>().velocity = projectileSpeed * Vector3.forward;

			GameObject fire2 = Instantiate(projectile, this.transform.position + sideOffset, Quaternion.identity) as GameObject;
			fire2.gameObject.GetComponent<Rigidbody>().velocity = projectileSpeed * Vector3.forward;

			GameObject fire3 = Instantiate(projectile, transform.position - 2 * sideOffset, Quaternion.identity) as GameObject;
			fire3.gameObject.GetComponent<Rigidbody>().velocity = projectileSpeed * Vector3.forward;

			GameObject fire4 = Instantiate(projectile, this.transform.position + 2 * sideOffset, Quaternion.identity) as GameObject;
			fire4.gameObject.GetComponent<Rigidbody>().velocity = projectileSpeed * Vector3.forward;
		}
	}


    //destroys the player if hit
	void OnTriggerEnter (Collider collider){
		Debug.Log ("Player 1 destroyed by " + collider);

		// Destroys only the other object's Collider component, then this player.
		Destroy (collider);
		Destroy (this.gameObject);


	}



    //sets the player's borders
	void EstablishViewportBoundaries(){
		Vector3 viewCameraPos = Camera.main.transform.position;
		
		// Camera height above the plane, used as the viewport depth, assumes a camera looking
		// straight down.
		float distance = viewCameraPos.y - transform.position.y;
		
		Vector3 leftmost = Camera.main.ViewportToWorldPoint(new Vector3 (0, 0, distance));
		Vector3 rightmost = Camera.main.ViewportToWorldPoint(new Vector3 (1, 0, distance));
		
		// padding keeps the plane 5 units inside each screen edge.
		xMin = leftmost.x + padding;
		xMax = rightmost.x - padding;
		
		Vector3 top = Camera.main.ViewportToWorldPoint(new Vector3 (0, 1, distance));
		Vector3 bottom = Camera.main.ViewportToWorldPoint(new Vector3 (0, 0, distance));
		
		zMin = bottom.z + padding;
		zMax = top.z - padding;

	}
}
