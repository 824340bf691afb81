using UnityEngine;

public class MusicManager : MonoBehaviour {

	public AudioClip[] songs; // Array to store songs
	public int currentSong; // Current song number

	// Singleton instance variable
	private static MusicManager instance = null;

	// Executed when the instance will become awake
	void Awake() {
		// Singleton filter
		if (instance != null) {
			// Destroy newly created component (singleton)
			Destroy(this);
			return;
		}
		// Singleton assignment
		instance = this;
	}

	// Use this for initialization
	void Start() {
		// Not to destroy music manager between level loading
		DontDestroyOnLoad(gameObject);
	}

	// Update is called once per frame
	void Update() {
		// When a clip ends, the same currentSong is played again; only changeMusic advances it.
		// The modulo wraps an out-of-range index, but an empty songs array throws on division by
		// zero.
		if(!GetComponent<AudioSource>().isPlaying)
		{
			currentSong=currentSong%(songs.Length);
			GetComponent<AudioSource>().clip=songs[currentSong]; // Store current song as audio clip
			GetComponent<AudioSource>().Play(); // Play current song.
		}
	}

	// Executed when game object has destroyed/unloaded
	void OnDestroy() {
		// Delete Singleton
		if (instance == this)
		instance = null;
	}

	public void pauseMusic () {
		
		gameObject.GetComponent<AudioSource>().enabled = false;
		
	}

	public void resumeMusic () {

		gameObject.GetComponent<AudioSource>().enabled = true;
		
	}

	public void changeMusic()
	{
		GetComponent<AudioSource>().Stop();
		// Wraps to the first song, so with 3 songs index 2 goes to 0.
		if(currentSong<songs.Length-1)
		currentSong++;
		else
		currentSong=0;

		GetComponent<AudioSource>().clip=songs[currentSong]; // Store current song as audio clip
		GetComponent<AudioSource>().Play(); // Play current song.
	}
}
