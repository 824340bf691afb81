using UnityEngine;

// Keeps the player's bucks
public class GlobalGameObject : MonoBehaviour {

	// Takes the amount off the player's cash and saves it
	public void removeBucks (int amount) {
		// A missing PlayerCash reads as 0, and nothing stops it going below zero.
		PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash")-amount);
		PlayerPrefs.Save();
	}
}
