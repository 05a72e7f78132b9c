using UnityEngine;
using System.Collections;

/// <summary>
/// Clicking slides the credit panel to x 0 to open it or to x -20 to close it.
/// </summary>
public class Credits : MonoBehaviour {
	private bool IsOpen = false;
	private bool IsOpening = false;
	public GameObject CreditPanel;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown () {
		// IsOpening is never set to true, so a click during the slide starts a new tween.
		if(IsOpen && !IsOpening)
		{
			Hashtable ht = iTween.Hash("x", -20f, "easetype", "easeInOutBack", "time", 0.5f,"oncomplete","testFinish","oncompletetarget",gameObject);
			iTween.MoveTo(CreditPanel, ht);
		}
		else if(!IsOpening)
		{
			Hashtable ht = iTween.Hash("x", 0f, "easetype", "easeInOutBack", "time", 0.5f,"oncomplete","testFinish","oncompletetarget",gameObject);
			iTween.MoveTo(CreditPanel, ht);
		}
	}

	/// <summary>
	/// Toggles the state only after the slide ends, so a second click in the meantime still reads
	/// the old state.
	/// </summary>
	void testFinish()
	{
		if(IsOpen)
			IsOpen = false;
		else
			IsOpen = true;

		if(IsOpening)
			IsOpening = false;
	}
}
