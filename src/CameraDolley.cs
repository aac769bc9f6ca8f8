using UnityEngine;

public class CameraDolley : MonoBehaviour {

    private bool player1Dead;
    private bool player2Dead;

	public float velocity = 0.5f;
	LevelManager levelManager;

	// Use this for initialization
	void Start () {
		levelManager = FindObjectOfType<LevelManager>();
	}




	// Update is called once per frame
	void Update () {

        //move the camera forward at a constant velocity
        this.transform.position += velocity * Vector3.forward;


        //when mission duration is over...
        if (Time.timeSinceLevelLoad >= 2*60){
			Debug.Log("Time to load next scene");
			levelManager.Loadlevel("Level Summary");
		}


		//or both players are destroyed restart the game
		if (AllPlayersDead()){
			levelManager.Loadlevel("Start");
		}
	}


	//checks to see if all the players are destroyed
	private bool AllPlayersDead(){

		//looks for any player survivors
		GameObject[] player1 = GameObject.FindGameObjectsWithTag("Player1");
		// Only objects that still carry a PlayerController count as alive.
		foreach (GameObject player in player1){
			if (player.GetComponent<PlayerController>()){
				return false;
			}
		}
		GameObject[] player2 = GameObject.FindGameObjectsWithTag("Player2");
		foreach (GameObject player in player2){
			if (player.GetComponent<PlayerController>()){
				return false;
			}
		}
		
		//if no survivors are found...
		return true;
		
	}
}
