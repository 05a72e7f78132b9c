/*
 * Plays the TransitionAnim particle effect at this object's x and y. Once the particles are gone,
 * it shows this object's own mesh and removes the effect. The done flag stops the check from
 * running again.
 */
using UnityEngine;

public class FissureCrackTransition : MonoBehaviour {

	public GameObject TransitionAnim;
	private GameObject tempTransitionAnim;

	private float delay;
	private bool done;

	// Use this for initialization
	void Start () {
		tempTransitionAnim = (GameObject)Instantiate (TransitionAnim, new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, TransitionAnim.transform.localPosition.z), Quaternion.identity);

	}
	
	// Update is called once per frame
	void Update () {
		if (!done) {
			if (!tempTransitionAnim.GetComponent<ParticleSystem> ().IsAlive ()) {
				gameObject.GetComponent<MeshRenderer> ().enabled = true;
				Destroy (tempTransitionAnim);
				done = true;
			}
		}
	}
}
