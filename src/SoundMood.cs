using UnityEngine;

public class SoundMood : MonoBehaviour {
	float time = 0;
	public int repeat = 30;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Plays the second AudioSource on this object every repeat seconds; the object needs at
		// least two sources.
		time += Time.deltaTime;
		
		if (time > repeat) {
			time = 0;
			AudioSource[] sources = gameObject.GetComponents<AudioSource> ();
			sources[1].Play();
		}
	}
}
