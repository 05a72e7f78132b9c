/*
 * Base for the board hazards. It holds a grid cell in posX/posY (-1 until set), a turn countdown
 * and the spawnNextStep flag that CataclysmManager reads. Subclasses hide its methods rather than
 * override them, so the static type of the reference decides which version runs.
 */
using UnityEngine;
using System.Timers;

public class Cataclysm : MonoBehaviour {
	public int posX = -1;
	public int posY = -1;
	public int cataTimer;
	public bool walkable;
	public bool spawnNextStep;
	public Transform nextStep;

	public Cataclysm ()
	{
	}

	public Cataclysm (int x, int y)
	{
		setPosX (x);
		setPosY (y);
	}

	public void Start () {
		cataTimer = 2;
		walkable = false;
	}
	
	public void Update () {

	}

	public void PlayCataclysmTurn()
	{
		cataTimer--;
	}

	public void setPosX(int x)
	{
		posX = x;
	}
	public void setPosY(int y)
	{
		posY = y;
	}

	public void destroyThis()
	{
		if (gameObject != null)
			Destroy (gameObject);
	}

	public bool ToBeDestroyed()
	{
		return false;
	}

	public void SpawnCataclysm()
	{

	}
}
