/*
 * Speaker toggle. Start applies the stored IsSoundOn choice to the global AudioListener volume and
 * to the button's material, and each click flips all three. The flag is static and Reset leaves it
 * alone, so the choice holds across reloads.
 */
using UnityEngine;

public class Sound : MonoBehaviour {

	public Material SoundOn;
	public Material SoundOff;

	// Use this for initialization
	void Start () {

		if (PermanentVar.IsSoundOn) {
			AudioListener.volume = 1.0f;
			renderer.material = SoundOn;
			PermanentVar.IsSoundOn = true;
		} else {
			AudioListener.volume = 0.0f;
			renderer.material = SoundOff;
			PermanentVar.IsSoundOn = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Volume goes straight to 0 or 1; there is no level in between.
	/// </summary>
	void OnMouseDown () {
		if (PermanentVar.IsSoundOn) {
			AudioListener.volume = 0.0f;
			renderer.material = SoundOff;
			PermanentVar.IsSoundOn = false;
		} else {
			AudioListener.volume = 1.0f;
			renderer.material = SoundOn;
			PermanentVar.IsSoundOn = true;
		}
			}
}
