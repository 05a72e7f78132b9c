using UnityEngine;
using System.Collections;

public class FissureHoleTransition : MonoBehaviour {
	public Material Hole;
	public Material CrackTemp;

	// Use this for initialization
	void Start () {
		// Shows the crack material while shaking, then switches to the hole material once the
		// shake ends.
		gameObject.renderer.material = CrackTemp;
		Hashtable ht = iTween.Hash ("x", .2f, "y", .2f, "time", 0.7f, "oncomplete", "complete", "oncompletetarget", gameObject);
		iTween.ShakePosition (gameObject, ht);
	}

	void complete()
	{
		gameObject.renderer.material = Hole;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
