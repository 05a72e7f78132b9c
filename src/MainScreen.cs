using UnityEngine;

public class MainScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyDown fires only on the frame the key goes down, so holding space counts as one
		// press.
		if (Input.GetKeyDown(KeyCode.Space)) {
			Object.Destroy(gameObject);
		}
	}
}
