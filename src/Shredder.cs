/*
 * Destroys every object that leaves this trigger. Objects tagged EnemyPlane first raise the static
 * missionSurvivors count, which MissionReport uses.
 */
using UnityEngine;

public class Shredder : MonoBehaviour {

    ScoreKeeper scoreKeeper;


	// Use this for initialization
	void Start () {
        scoreKeeper = GameObject.FindObjectOfType<ScoreKeeper>();
	}

    void OnTriggerExit(Collider col) {
        if (col.gameObject.tag == "EnemyPlane") {
            Debug.Log("One got away");
            ScoreKeeper.missionSurvivors++;
       }
		Destroy(col.gameObject);
	}
}
