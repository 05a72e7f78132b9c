/*
 * Each board cell is a Tile. Clicking one moves the player there if the cell is walkable and next
 * to the player. When the move ends, testFinish does the rest of the player's turn. It reads the
 * BddIa row for this tile's DangerosityLevel and spawns hazards through CataclysmManager. It
 * checks for a win, then sets ToTakeTurn so the hazards act. Cells are found by GameObject name in
 * the form "XxY".
 */
using UnityEngine;
using System.Collections;
using System;

public class Tile : MonoBehaviour {
	public bool isWalkable = true;
	public bool isFree = true;
	public int DangerosityLevel;
	public TextAsset BddIa;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void OnMouseDown()
	{
		// Clicks are ignored while a hazard turn is pending, during the move cooldown, or after a
		// loss.
		if (!CataclysmManager.ToTakeTurn) {
			if(PermanentVar.canMove == true && !PermanentVar.isDead)
			{
				// Cleared before the checks, so a rejected click also waits out the cooldown.
				PermanentVar.canMove = false;
				GameObject player = GameObject.Find ("Player");
				if (this.isWalkable && checkNearbyTile (player)) {
					gameObject.GetComponent<AudioSource> ().Play ();
					PermanentVar.canReload = true;
					Hashtable ht = iTween.Hash ("x", gameObject.transform.localPosition.x, "y", gameObject.transform.localPosition.y, "easetype", "easeInOutCubic", "time", 0.5f, "oncomplete", "testFinish", "oncompletetarget", gameObject);
					iTween.MoveTo (player, ht);
				}
			}
		}
	}

	/// <summary>
	/// True only for the four cells one step away on a single axis. As a side effect it sets the
	/// Animator Direction: 1 right, 0 up, 3 left, 2 down. Positions are compared as exact floats,
	/// so cell and player must sit on whole coordinates.
	/// </summary>
	private bool checkNearbyTile(GameObject player) {
		if (this.gameObject.transform.localPosition.x == player.transform.localPosition.x + 1	&& this.gameObject.transform.localPosition.y == player.transform.localPosition.y) {
			player.GetComponent<Animator> ().SetInteger ("Direction", 1);
			return true;
		}
		else if(this.gameObject.transform.localPosition.y == player.transform.localPosition.y + 1 && this.gameObject.transform.localPosition.x == player.transform.localPosition.x)
		{
			player.GetComponent<Animator> ().SetInteger ("Direction", 0);
			return true;
		}
		else if (this.gameObject.transform.localPosition.x == player.transform.localPosition.x - 1	&& this.gameObject.transform.localPosition.y == player.transform.localPosition.y) {
			player.GetComponent<Animator> ().SetInteger ("Direction", 3);
			return true;
		}
		else if(this.gameObject.transform.localPosition.y == player.transform.localPosition.y - 1 && this.gameObject.transform.localPosition.x == player.transform.localPosition.x)
		{
			player.GetComponent<Animator> ().SetInteger ("Direction", 2);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Runs as the iTween oncomplete of the player's move, so the player is already on this cell.
	/// </summary>
	public void testFinish() {
		GameObject player = GameObject.Find("Player");
		
			
			int nbCataclysmToPlay = 1;
			
			// Each table line holds level;min;max;maxBaby;type;weight;type;weight... and is
			// picked where the level equals DangerosityLevel + 1.
			string[] textData = BddIa.text.Split(new char[] { '\n' });
			
			// Every row is scanned, and the last one with a matching level wins; with no match one
			// hazard is spawned. Int Range leaves out its top, hence the +1: min 1 and max 3 give
			// 1, 2 or 3.
			for(int j = 0; j < textData.Length; j++)
			{
				string[] colData = textData[j].Split(new char[] { ';'});
				if(int.Parse(colData[0].Trim()) == DangerosityLevel+1)
				{
					nbCataclysmToPlay = UnityEngine.Random.Range(int.Parse(colData[1]), int.Parse(colData[2])+1);
				}
			}
			
			
			
			
			
			SelectCataclysmToSpawn(nbCataclysmToPlay);
			
			// Landing on an endPoint-tagged cell wins, but hazards are still spawned and their
			// turn still follows.
			GameObject[] gA = GameObject.FindGameObjectsWithTag("endPoint");
			foreach(GameObject g in gA)
			{
				if(this.gameObject.transform.localPosition.x == g.transform.localPosition.x)
				{
					if(this.gameObject.transform.localPosition.y == g.transform.localPosition.y)
					{
						player.GetComponent<Player>().Win();
					}
				}
			}

		CataclysmManager.ToTakeTurn = true;
	}
	
	public void SelectCataclysmToSpawn(int num)
	{
		int nbCataclysmToSpawn = num;
		// Each pass places one hazard anywhere plus up to maxBaby copies near this cell. Every
		// placed hazard counts against num, so the count can drop below zero, and rejected
		// placements make the loop repeat.
		while(nbCataclysmToSpawn > 0)
		{
			// rand runs 0 to 100, and weights from column 5 on are added up until the sum reaches
			// rand. With FissureCataclysm;60;TornadeCataclysm;40 and rand 75, 60 falls short, then
			// 60 + 40 = 100 reaches it, so a tornado is picked.
			int rand = UnityEngine.Random.Range(0,101);
			string[] textData = BddIa.text.Split(new char[] { '\n' });
			bool stop = false;
			string toSpawn = String.Empty;
			int baby = 0;
			int added = 0;
			for(int j = 0; j < textData.Length; j++)
			{
				string[] colData = textData[j].Split(new char[] { ';'});
				if(int.Parse(colData[0].Trim()) == DangerosityLevel+1)
				{
					int i = 5;
					while(!stop)
					{
						if(int.Parse(colData[i]) + added >= rand)
						{
							toSpawn = colData[i-1];
							stop = true;
						}
						else{
							added += int.Parse(colData[i]);
							i+=2;
						}
					}
					if(int.Parse(colData[3]) > 0)
					{
						// maxBaby 3 gives 1 to 3 nearby copies; 0 gives none.
						baby = UnityEngine.Random.Range(1, (int.Parse(colData[3])+1));
					}
					break;
				}
			}

			var list = new System.Collections.Generic.List<string>();

			// Copies land within 2 cells for tornados and 1 for others, and out-of-grid values are
			// rerolled. A cell is taken only if it is free and not reserved, and the search stops
			// after 101 attempts.
			int babyTries = 0;
			while(baby > 0)
			{
				int randX = -1;
				while(randX < 0)
				{
					if(toSpawn.Trim() == "TornadeCataclysm")
					{
						// The int Range leaves out its upper bound, so this picks x-2 to x+2.
						randX = UnityEngine.Random.Range((int)this.transform.localPosition.x-2,(int)this.transform.localPosition.x+3);
						if(randX < 0 || randX >= PermanentVar.width)
							randX = -1;
					}
					else
					{
						randX = UnityEngine.Random.Range((int)this.transform.localPosition.x-1,(int)this.transform.localPosition.x+2);
						if(randX < 0 || randX >= PermanentVar.width)
							randX = -1;
					}
				}
				int randY = -1;
				while(randY < 0)
				{
					if(toSpawn.Trim() == "TornadeCataclysm")
					{
						randY = UnityEngine.Random.Range((int)this.transform.localPosition.y-2,(int)this.transform.localPosition.y+3);
						if(randY < 0 || randY >= PermanentVar.height)
							randY = -1;
					}
					else
					{
						randY = UnityEngine.Random.Range((int)this.transform.localPosition.y-1,(int)this.transform.localPosition.y+2);
						if(randY < 0 || randY >= PermanentVar.height)
							randY = -1;
					}
				}
				GameObject tileSelected = GameObject.Find(randX+"x"+randY);
				if(tileSelected.GetComponent<Tile>().isFree == true)
				{
					// Reserved: the block at x 0 to 1, y 3 to 5 around StartPosition (0, 4), and
					// blocks at x 15 to 16 with y 0 to 1 or y 7 to 8.
					if((randX == 0 && randY == 4) ||(randX == 0 && randY == 3) ||(randX == 0 && randY == 5) || (randX == 1 && randY == 4) || (randX == 1 && randY == 3)||(randX == 1 && randY == 5)||
					   (randX == 16 && randY == 0) || (randX == 15 && randY == 0) || (randX == 15 && randY == 1)||(randX == 16 && randY == 1) || (randX == 16 && randY == 8) || (randX == 16 && randY == 7)||(randX == 15 && randY == 8)
					   || (randX == 15 && randY == 7)
					   ) {}
					else {
						list.Add(toSpawn + ";" + randX + ";" + randY);
						baby--;
					}
				}
				babyTries++;
				if(babyTries > 100)
					break;
			}
			
			// The main hazard's cell is drawn from the whole grid and is not yet checked, so the
			// checks below run again for every entry.
			int randX1 = UnityEngine.Random.Range(0,PermanentVar.width);
			int randY1 = UnityEngine.Random.Range(0,PermanentVar.height);
			string selfSpawn = toSpawn + ";" + randX1 + ";" + randY1;
			
			list.Add(selfSpawn);
			CataclysmManager cM = GameObject.Find("CataclysmManager").GetComponent<CataclysmManager>();
			foreach(string s in list)
			{
				string[] sp = s.Split(new char[]{';'});
				string type = sp[0];
				int randX2 = int.Parse(sp[1]);
				int randY2 = int.Parse(sp[2]);
				bool isOK = true;
				
				if((randX2 == 0 && randY2 == 4) ||(randX2 == 0 && randY2 == 3) ||(randX2 == 0 && randY2 == 5) || (randX2 == 1 && randY2 == 4) || (randX2 == 1 && randY2 == 3)||(randX2 == 1 && randY2 == 5)||
				   (randX2 == 16 && randY2 == 0) || (randX2 == 15 && randY2 == 0) || (randX2 == 15 && randY2 == 1)||(randX2 == 16 && randY2 == 1) || (randX2 == 16 && randY2 == 8) || (randX2 == 16 && randY2 == 7)
				   ||(randX2 == 15 && randY2 == 8) || (randX2 == 15 && randY2 == 7)
				   ) {isOK = false;}
				else {
					GameObject tileSelect = GameObject.Find(randX2+"x"+randY2);
					if(tileSelect.GetComponent<Tile>().isFree == false)
						isOK = false;
					if(isOK && type == "FissureCataclysm")
					{
						cM.addFissure(randX2,randY2);
						// Only fissures mark their cell as taken; tornados leave isFree set, so
						// more can land there.
						tileSelect.GetComponent<Tile>().isFree = false;
						nbCataclysmToSpawn --;
					}
					else if(isOK && type == "TornadeCataclysm")
					{
						cM.addTornade(randX2,randY2);
						nbCataclysmToSpawn --;
					}
				}
			}
		}
	}
}
