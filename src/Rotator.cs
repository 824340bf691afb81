using UnityEngine;

// Rotator script to rotate the trophy
public class Rotator : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The rate is per frame, not per second: 0.5 degrees at 60 fps is 30 degrees a second.
		transform.Rotate(0,0.5f,0);
	}
}
