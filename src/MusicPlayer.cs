using UnityEngine;

public class MusicPlayer : MonoBehaviour {
	
	static MusicPlayer instance = null;

	public AudioClip startClip;
	public AudioClip gameClip;
	public AudioClip endClip;
	private AudioSource music;

	/// <summary>
	/// Only the first instance survives scene loads; later copies destroy themselves so one music
	/// track keeps playing.
	/// </summary>
	void Awake () {
		if (instance != null) {
			Destroy (gameObject);
			
		} else {
			instance = this;
			GameObject.DontDestroyOnLoad (gameObject);
			music = GetComponent<AudioSource>();
			music.clip = startClip;
			music.loop = true;
			music.Play();
		}
	}
		
	//to change music clips when a new level is loaded
	void OnLevelWasLoaded(int level){
		
		//a copy that destroyed itself in Awake has no music to change
		if (instance != this) {
			return;
		}

		//main menu
		if (level == 0 ) {
			if (music.clip != null){
				music.Stop();
			}
			music.clip = startClip;
			music.loop = true;
			music.Play();
		}
			
		//Main game level
		if (level == 1) {
			music.Stop ();
			music.clip = gameClip;
			music.loop = true;
			music.Play();
			}


        //End of the game
        if (level == 13) {
            music.Stop();
            music.clip = endClip;
            music.loop = true;
            music.Play();
            }
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
