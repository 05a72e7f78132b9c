using UnityEngine;

public class Back : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnMouseDown ()
	{
		// Loads the scene at build index 0 when this object is clicked; static state is cleared first, as
		// Player.Restart does, so the left round does not carry into the next.
		PermanentVar.Reset ();
		Application.LoadLevel (0);
	}
}
