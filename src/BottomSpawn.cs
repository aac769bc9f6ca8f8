/*
 * Spawns five planes at fixed times after the level loads, each in a random column, and sends them
 * forward. Update checks the level time against 10, 40, 55, 75 and 90 seconds. Each threshold has
 * its own flag, so each wave spawns only once. SpawnPlane builds each plane from planes index 0 or
 * 1.
 */
using UnityEngine;

public class BottomSpawn : MonoBehaviour {

	public GameObject[] planes = new GameObject[2];
	public Transform[] columns = new Transform[7];
	private float timer, speed = 10;
	private bool firstMedWave, firstBigWave, secondMedWave, secondBigWave, thirdMedWave;

	// Use this for initialization
	void Start () {
		
	}



	// Update is called once per frame
	void Update () {

		timer = Time.timeSinceLevelLoad;
		if (timer > 10 && !firstMedWave) {
			// The integer Random.Range excludes its upper bound, so pick is always a valid column
			// index.
			int pick = Random.Range(0, columns.Length);
			SpawnPlane(pick, 0);
			firstMedWave = true;
		}

		if (timer > 40 && !firstBigWave) {
			int pick = Random.Range(0, columns.Length);
			SpawnPlane(pick, 1);
			firstBigWave = true;
		}


		if (timer > 55 && !secondMedWave) {
			int pick = Random.Range(0, columns.Length);
			SpawnPlane(pick, 0);
			secondMedWave = true;
		}



		if (timer > 75 && !thirdMedWave) {
			int pick = Random.Range(0, columns.Length);
			SpawnPlane(pick, 0);
			thirdMedWave = true;
		}


		if (timer > 90 && !secondBigWave) {
			int pick = Random.Range(0, columns.Length);
			SpawnPlane(pick, 1);
			secondBigWave = true;
		}
	}

	public void SpawnPlane(int column, int planeNumber){
		GameObject enemy = Instantiate (planes[planeNumber], columns[column].position, Quaternion.identity) as GameObject;
		enemy.transform.parent = columns [column].transform;
		enemy.GetComponent<Rigidbody>().velocity = speed * (Vector3.forward);

	}


}
