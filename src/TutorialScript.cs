using UnityEngine;

public class TutorialScript : MonoBehaviour {

	int count = 0;
	public GameObject credits;
	public GameObject creditsPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Space)){
			credits.SetActive(false);
			creditsPanel.SetActive(false);
			count++;
		}
		// Checked every frame outside the key branch; the second press loads "main". Later space
		// presses only hide credits again.
		if (count >= 2) {
			//load main game
			Application.LoadLevel("main");
		}
	}
}
