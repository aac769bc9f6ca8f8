using UnityEngine;

public class HealthBar : MonoBehaviour {

	public Sprite[] healthBar;
	public float playerHP = 500;
	private int healthIndex;
	

	/// <summary>
	/// Health below 10% of playerHP shows index 0.
	/// </summary>
	public void HealthStatus (float health){


        //Changes the health spritebased on the player's health value
		if (health >= .9*playerHP){
			healthIndex = 1;
		}
		if (health < .9*playerHP && health >= .8*playerHP){
			healthIndex = 2;
		}
		if (health < .8*playerHP && health >= .7*playerHP){
			healthIndex = 3;
		}
		if (health < .7*playerHP && health >= .6*playerHP){
			healthIndex = 4;
		}
		if (health < .6*playerHP && health >= .5*playerHP){
			healthIndex = 5;
		}
		if (health < .5*playerHP && health >= .4*playerHP){
			healthIndex = 6;
		}
		if (health < .4*playerHP && health >= .3*playerHP){
			healthIndex = 7;
		}
		if (health < .3*playerHP && health >= .2*playerHP){
			healthIndex = 8;
		}
		if (health < .2*playerHP && health >= .1*playerHP){
			healthIndex = 9;
		}
		if (health < .1*playerHP){
			healthIndex = 0;
		}


		ChangeBar(healthIndex);
		
	}
	
	/// <summary>
	/// healthIndex goes up to 9, so the healthBar array needs at least 10 sprites.
	/// </summary>
	void ChangeBar(int healthIndex){

        //Changes the sprite on the character model
        if (healthBar[healthIndex])
        {
            GetComponent<SpriteRenderer>().sprite = healthBar[healthIndex];

        }
        else {
            Debug.LogError("Missing healthBar sprite");
        }
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
