using UnityEngine;
using UnityEngine.UI;

public class ScoreDisplay : MonoBehaviour {

	Text mytext;
	
	// Use this for initialization
	void Start () {

        //gets the text element of the canvas object in scene
			mytext = GetComponent<Text>();
		}
	
	// Update is called once per frame
	void Update (){

        //places the new score on canvas in player 1 score box
		if (this.gameObject.tag == "Player1") {
			mytext.text = "P1 Score: "+ ScoreKeeper.P1score.ToString();
		}

        //places the new score on canvas in player 2 score box
		if (this.gameObject.tag == "Player2") {
			mytext.text = "P2 Score: "+ ScoreKeeper.P2score.ToString();
		}
		
	}
}
