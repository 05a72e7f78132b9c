/*
 * Builds a width-by-height grid of tile clones at Start, giving each a random danger level shown
 * by its colour, and records them in PermanentVar.TilesList. The start tile and the top-right and
 * bottom-right corners are forced to level 0 and coloured green, and an EndPoint clone is placed
 * on each of those corners. placeCamera then centres the camera and moves the player to the start
 * position.
 */
using System;
using UnityEngine;

public class TileCreationManager : MonoBehaviour 
{
	public GameObject MainCamera;
	public GameObject Tiles;
	public GameObject Player;
	public GameObject EndPoint;


// Use this for initialization
	void Start () 
	{				
		for (int y=0; y<PermanentVar.height; y++)
		{
			for (int x=0; x<PermanentVar.width; x++)
			{
				GameObject instance = Instantiate(Tiles, new Vector3(x, y, Tiles.transform.localPosition.z), Tiles.transform.localRotation) as GameObject;
				// Tiles become siblings of this manager under the same parent, not its children.
				instance.transform.parent = this.gameObject.transform.parent;
				instance.name = x+"x"+y;
				// The integer overload excludes the upper bound, so levels run 0 to 4, matching
				// the five cases below.
				int randomization = UnityEngine.Random.Range(0,5);
				instance.GetComponent<Tile>().DangerosityLevel = randomization;
				switch(randomization)
				{
				case 0:
					instance.transform.renderer.material.color = Color.white;
					break;
				case 1: //first level
					instance.transform.renderer.material.color = new Color(224f/255f,205f/255f,169f/255f); //var tan
					break;
					
				case 2: //second level
					instance.transform.renderer.material.color = Color.yellow;
					break;
				case 3: //third level
					instance.transform.renderer.material.color = new Color(255f/255f, 127f/255f, 39f/255f); //var orange
					break;
				case 4: //fourth
					instance.transform.renderer.material.color = Color.red;
					break;
				
				}
				if(x == PermanentVar.StartPosition.x && y == PermanentVar.StartPosition.y) //Si c'est la position de départ
				{
					instance.GetComponent<Tile>().DangerosityLevel = 0;
					instance.transform.renderer.material.color = Color.green;
				}
				else if((x==PermanentVar.width-1 && y == PermanentVar.height-1 )||(x==PermanentVar.width-1 && y == 0))
				{
					instance.GetComponent<Tile>().DangerosityLevel = 0;
					instance.transform.renderer.material.color = Color.green;
				}

				// The list fills row by row, so if it starts empty, tile x,y sits at index
				// y*width+x; with width 5, tile 2x1 is at index 7.
				PermanentVar.TilesList.Add(instance);
			}
		}


		GameObject instance2 = Instantiate(EndPoint, new Vector3(PermanentVar.width-1, PermanentVar.height-1, EndPoint.transform.localPosition.z), EndPoint.transform.localRotation) as GameObject;
		instance2.transform.parent = this.gameObject.transform.parent;
		instance2.name = "endPoint";

		 instance2 = Instantiate(EndPoint, new Vector3(PermanentVar.width-1, 0, EndPoint.transform.localPosition.z), EndPoint.transform.localRotation) as GameObject;
		instance2.transform.parent = this.gameObject.transform.parent;
		instance2.name = "endPoint";

		placeCamera ();




	}

// Update is called once per frame
	void Update () 
	{
	
	}

	public void placeCamera()
	{
		// Integer division: width 7 gives 3, the middle of tiles 0–6, but width 8 gives 4 rather
		// than 3.5.
		iTween.MoveTo(MainCamera, new Vector3(PermanentVar.width/2, PermanentVar.height/2, MainCamera.transform.localPosition.z), 0);
		iTween.MoveTo(Player, PermanentVar.StartPosition, 0);
		Player.GetComponent<Animator> ().SetInteger ("Direction", PermanentVar.PlayerDirection);
	}
}
