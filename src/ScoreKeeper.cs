using UnityEngine;
using UnityEngine.UI;

public class ScoreKeeper : MonoBehaviour {

	public static int P1score, P2score;
	public static bool CoopPlay;
	public Text P1scorebox;
	public Text P2scorebox;

	public static int missionKills;
	public static int missionSurvivors;
	int overallKills;
	int overallSurvivors;
    ScoreDisplay P1scoreDisplay;
    ScoreDisplay P2scoreDisplay;




	
	// Use this for initialization
	void Start () {
		//Gets the scorebox text element from GUI
        P1scoreDisplay = GameObject.FindObjectOfType<ScoreDisplay>();
        P1scorebox = P1scoreDisplay.GetComponent<Text>();
		P2scoreDisplay = GameObject.FindObjectOfType<ScoreDisplay>();
        P2scorebox = P2scoreDisplay.GetComponent<Text>();
	}

    public static void NewMission(){

        missionKills = 0;
        missionSurvivors = 0;
    }

    public void ResetStats(){

        overallKills = 0;
        overallSurvivors = 0;
        NewMission();
    }

	public static void Reset(){

		P1score = 0;
		P2score = 0;
	}

    //Assigns points to team gun owner
    public void PointsForPlaneKill(int points) {
        // A keeper tagged Player2 credits player 2; any other credits player 1.
        if (gameObject.tag != "Player2")
        {
            P1score += points;
        }
        if (gameObject.tag == "Player1")
        {
            P1scorebox.text = "Score: " + P1score.ToString();
        }

        if (gameObject.tag == "Player2")
        {
            P2score += points;
            P2scorebox.text = "Score: " + P2score.ToString();
        }
    }

    //Used by the LevelManager to compute the overall percent
    public void UpdateOverallPercentage() {
        overallKills += missionKills;
        overallSurvivors += missionSurvivors;
    }

    //Used for a seperate canvas scene for the end of a mission
    public int MissionReport(){
		//prevents Infinity or NaN values
		if (missionKills + missionSurvivors == 0){
			missionSurvivors = 1;
		}
		
		// Example: 54 kills and 1 survivor gives 0.9818, shown as 98.
		float percentageKills = (float)missionKills / (missionKills + missionSurvivors);
        int percentage = Mathf.RoundToInt(100 * percentageKills);
        return percentage;
    }

    
	//awards points if the two players shot down more enemies on the mission
	public int CalculateBonusPoints(int percentage){
		
        //Calculates points for accuracy
		int points = 0;
		
		// Below 50% gives no accuracy bonus; each band includes its lower bound.
		if (percentage < 60 && percentage >= 50){
			points = 1*1000;
		}
		if (percentage < 70 && percentage >= 60){
			points = 2*1000;
		}
		if (percentage < 80 && percentage >= 70){
			points = 3*1000;
			
		}
		if (percentage < 85 && percentage >= 80){
			points = 4*1000;
			
		}
		if (percentage < 90 && percentage >= 85){
			points = 5*1000;
		}
		if (percentage < 95 && percentage >= 90){
			points = 10*1000;
			
		}
		if (percentage < 100 && percentage >= 95){
			points = 20*1000;
			
		}
		if (percentage >= 100){
			points = 50*1000;
			
        }

        //calculates points based on mission difficulty
		points += LevelManager.missionNo *1000;

		return points;
	}
}
