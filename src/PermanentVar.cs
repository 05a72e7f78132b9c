/*
 * Static state kept across scene loads: the 17 by 9 grid, the start cell (0, 4, 0), since 9/2 is 4
 * in integer division, the move and death flags, and the sound choice.
 */
using UnityEngine;
using System.Collections.Generic;

public static class PermanentVar {

	public static List<GameObject> TilesList = new List<GameObject>();
	public static int width = 17;
	public static int height = 9;
	public static Vector3 StartPosition = new Vector3 (0, height/2, 0);
	public static int PlayerDirection = 1;
	public static bool IsSoundOn = true;
	public static bool canMove = true;
	public static bool isDead = false;
	
	public static bool canReload = false;
	
	/// <summary>
	/// Clears per-round state before a reload, including the hazard list and any pending turn; grid
	/// size, StartPosition and IsSoundOn stay.
	/// </summary>
	public static void Reset()
	{
		canReload = false;
		TilesList.Clear ();
		PlayerDirection = 1;
		canMove = true;
		isDead = false;
		
		CataclysmManager.cataclysmList.Clear();
		CataclysmManager.ToTakeTurn = false;
	}

}
