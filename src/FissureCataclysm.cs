/*
 * A fissure hazard that shakes each turn and, after 2 to 4 turns, flags itself so that
 * CataclysmManager swaps it for its nextStep prefab.
 */
using UnityEngine;
using System.Collections;

public class FissureCataclysm : Cataclysm {

	public FissureCataclysm():base()
	{

	}

	public FissureCataclysm (int x, int y)
	{
		setPosX (x);
		setPosY (y);
	}

	void Start () {
		base.Start ();
		// Base Start sets 2, and Range(0,3) adds 0, 1 or 2.
		cataTimer += UnityEngine.Random.Range (0, 3);
		walkable = true;
	}
	
	void Update () {
		base.Update ();
	}

	public void PlayCataclysmTurn ()
	{
		Hashtable ht = iTween.Hash ("x", .2f, "y", .2f, "time", 0.7f);
		iTween.ShakePosition (gameObject, ht);

		base.PlayCataclysmTurn ();
		if (cataTimer == 0) {
			spawnNextStep = true;
		}
	}

	public bool ToBeDestroyed()
	{
		if (cataTimer == 0)
			return true;
		return false;
	}

	public void destroyThis()
	{
		Destroy (gameObject);
	}
}
