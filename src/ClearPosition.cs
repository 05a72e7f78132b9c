using UnityEngine;

public class ClearPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Puts the object back at the shared start tile each time the scene loads.
		gameObject.transform.localPosition = PermanentVar.StartPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
