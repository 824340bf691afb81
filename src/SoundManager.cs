using UnityEngine;

// Plays the button click
public class SoundManager : MonoBehaviour {

	public void playSound () {
		// This needs an AudioSource on the same object, or it throws.
		GetComponent<AudioSource>().Play();
	}
}
