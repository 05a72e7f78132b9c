/*
 * A hazard with no turn logic; CataclysmManager tests it against the player.
 */
using UnityEngine;

public class FissureSpawned : Cataclysm {
	public FissureSpawned (int x, int y)
	{
		setPosX (x);
		setPosY (y);
	}
	void Start () {
		base.Start ();
	}

	void Update () {

	}

	void PlayCataclysmTurn()
	{

	}
}
