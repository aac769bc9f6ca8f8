using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{

    Scene myScene;
	public static int missionNo;

	// Use this for initialization
	void Start () {

        myScene = SceneManager.GetActiveScene();



         //Establishes a missionNumber based off scene index
		//Checks if the scene index is a playable level
		if (myScene.buildIndex <= 2 && myScene.buildIndex >= 1){
			missionNo = myScene.buildIndex;
			ScoreKeeper.NewMission();

		Debug.Log("Current Mission: #" + missionNo);
		}

		//if the player is at the start of the game, they're score is reset
		if (myScene.buildIndex == 1){
			ScoreKeeper.Reset();
		}

    }
	
	//Loads a level based from an int indicating its build order
	public void Loadlevel(int level){
		Debug.Log("Loading level: " + level);
		SceneManager.LoadScene(level);
	}

	//Loads a level based from a string
	public void Loadlevel(string name){
		Debug.Log("Load level requested: " + name);
		SceneManager.LoadScene(name);
	}
	
	//Quit the game
	public void QuitRequest(){
		
		Debug.Log("Do you really want to quit, coward?");
		Application.Quit();
	}

	//Loads the next level in the build order
    public void LoadNextLevel()
    {
        // myScene is set in Start, so calling this before Start runs loads index 1.
        SceneManager.LoadScene(myScene.buildIndex + 1);
    }

	//Loads the next mission in the level order
	public void LoadNextMission(){
		// Goes by the static mission number, so it works from a scene that is not a mission.
		SceneManager.LoadScene(missionNo + 1);
	}
	

	//indicates how many players
	public void LoadGame(bool twoplayer){


		ScoreKeeper.CoopPlay = twoplayer;
		Loadlevel(1);
	}
}
