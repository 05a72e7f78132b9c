/*
 * A tornado hazard that wanders one cell per turn for 7 to 12 turns, making the cell it heads to
 * unwalkable. CataclysmManager moves its transform to posX/posY and destroys it when the count
 * ends.
 */
using UnityEngine;

public class TornadeCataclysm : Cataclysm {
	

	public TornadeCataclysm():base()
	{
		
	}
	
	public TornadeCataclysm (int x, int y)
	{
		setPosX (x);
		setPosY (y);
	}

	void Start ()
	{
		base.Start ();
		// Base Start sets 2, and Range(5,11) adds 5 to 10.
		cataTimer += UnityEngine.Random.Range(5,11);
		walkable = true;
	}

	void Update ()
	{
		// Adds 10 degrees about y each frame, so the spin speed follows the frame rate.
		iTween.RotateAdd(gameObject, new Vector3(0, 10, 0), 0f);
		base.Update ();
	}
	
	/// <summary>
	/// Steps -1, 0 or 1 on each axis, clamped to the grid: from (16, 8) a roll of (+1, +1) stays
	/// put. Frees the old cell, blocks the new one, and changes only posX/posY.
	/// </summary>
	public void PlayCataclysmTurn ()
	{
		base.PlayCataclysmTurn ();
		if (cataTimer == 0) {
			spawnNextStep = true;
		} else {
			GameObject tileWalkable = GameObject.Find ((transform.localPosition.x) + "x" + (transform.localPosition.y));
			tileWalkable.GetComponent<Tile> ().isWalkable = true;

			int moveX = UnityEngine.Random.Range(-1, 2);
			int moveY = UnityEngine.Random.Range(-1, 2);

			int nextX = (int)transform.localPosition.x + moveX;
			int nextY = (int)transform.localPosition.y + moveY;

			if(nextX < 0)
				nextX = 0;
			else if(nextX >= PermanentVar.width)
				nextX = PermanentVar.width - 1;


			if(nextY < 0)
				nextY = 0;
			else if(nextY >= PermanentVar.height)
				nextY = PermanentVar.height - 1;


			GameObject tileUnWalkable = GameObject.Find (nextX + "x" + nextY);
			tileUnWalkable.GetComponent<Tile> ().isWalkable = false;
			setPosX(nextX);
			setPosY(nextY);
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
