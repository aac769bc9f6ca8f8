using UnityEngine;
using UnityEngine.UI;

public class Summary : MonoBehaviour {

	public Text percentkill;
	public Text bonusPoints;
	ScoreKeeper scoreKeeper;
	LevelManager levelmanager;
	bool missionDisplayed;
	bool displayClear = true;
	
	// Use this for initialization
	void Start () {
		scoreKeeper = GameObject.FindObjectOfType<ScoreKeeper> ();
		levelmanager = GameObject.FindObjectOfType<LevelManager> ();
		
	}

	
	// Update is called once per frame
	void Update () {
		
		//First display is the mission summary
		if (Time.timeSinceLevelLoad > 5 && displayClear == true){
			
			//Prints the percentage and bonus points to canvas
			percentkill.text = "Percent Shot Down: " + scoreKeeper.MissionReport().ToString() + "%";
			bonusPoints.text = "Bonus Points: " + scoreKeeper.CalculateBonusPoints(scoreKeeper.MissionReport());
			
			//adds bonus points to each player's score
			ScoreKeeper.P1score += scoreKeeper.CalculateBonusPoints(scoreKeeper.MissionReport());
			if (ScoreKeeper.CoopPlay){
				ScoreKeeper.P2score += scoreKeeper.CalculateBonusPoints(scoreKeeper.MissionReport());
			}
			displayClear = false;
		}
		
		
		//After 10 seconds the next mission's screen is displayed
		if (Time.timeSinceLevelLoad > 10 && missionDisplayed == false){
			Debug.Log (NextMissionTitle ());
			
			//changes the text to the next mission's title
			percentkill.text = "Next Mission:\n" + NextMissionTitle();
			bonusPoints.text = string.Empty;
			missionDisplayed = true;
			
		}  
		
	}
	
	
	public void LoadNextMission(){

       // Mission 2 is the last that returns to Start; otherwise the next build index is loaded.
       if (LevelManager.missionNo == 2){
			levelmanager.Loadlevel("Start");
		}
		else{
			Debug.Log ("Loading Next Mission");
			levelmanager.LoadNextMission();
		}

	}
	
	//Creates a string based on the next mission int
	private string NextMissionTitle (){
		int nextMission = LevelManager.missionNo + 1;
		switch (nextMission) {

		case 1:
			return "Doolittle Raid";
			
		case 2:
			return "Coral Sea";

		case 3: 
			return "Midway";
			 
		case 4:
			return "Tarawa, Gilbert Islands";
			
		case 5:
			return "Eniwetok, Marshall Islands";

		case 6:
			return "Kiska";
			
		case 7:
			return "Attu";

		case 8:
			return "Operation Watchtower \n Guadalcanal";
		
		case 9:
			return "Truk Lagoon";

		case 10:
			return "Rabaul";
		
		case 11:
			return "Sibuyan Sea";

		case 12:
			return "Leyte Gulf";
			
		case 13:
			return "Guam";
			
		case 14:
			return "Saipan";
			
		case 15:
			return "Operation Oboe\nBorneo";
			
		case 16:
			return "Operation Iceberg\nOkinawa";
		
		}

		// Numbers outside 1 to 16 get a generic title.
		return "No Title";
	}
}
