using UnityEngine;
using UnityEngine.UI;

public class timer : MonoBehaviour {

	Text text;

	// Use this for initialization
	void Start () {
		text = GetComponent <Text>();

	}
	
	// Update is called once per frame
	void Update () {
		// Whole seconds since load.
		float missionTime = Mathf.RoundToInt(Time.timeSinceLevelLoad);
		text.text = missionTime.ToString ();
	}
}
