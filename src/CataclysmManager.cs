/*
 * Runs one hazard turn in each frame where Tile has set ToTakeTurn, working on the static
 * cataclysmList that Tile fills through addFissure and addTornade. A turn goes in fixed order.
 * First, fissures and tornados count down and tornados choose their next cell. Then tornados are
 * animated to that cell. Next, expired entries are replaced or destroyed and dropped. Last, the
 * player is checked against spawned fissures and tornados.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CataclysmManager : MonoBehaviour {

	/// <summary>
	/// Static, so Tile and PermanentVar.Reset reach it directly; it outlives scene loads until
	/// Reset clears it.
	/// </summary>
	public static List<Cataclysm> cataclysmList = new List<Cataclysm>();

	public Transform Fissure;
	public Transform Tornade;
	/// <summary>
	/// Set by Tile.testFinish after the player's move, and cleared at the end of every Update, so
	/// each request plays one turn.
	/// </summary>
	public static bool ToTakeTurn;

	void Awake()
	{

	}
	
	void Start () {

	}
	
	void Update () {

		if(ToTakeTurn && cataclysmList.Count > 0)
		{
			foreach(Cataclysm c in cataclysmList)
			{
				// Matches on the runtime class name and casts because the subclasses hide
				// PlayCataclysmTurn; through a Cataclysm reference only the base countdown would
				// run.
				if(c.GetType().ToString() == "FissureCataclysm")
				{
					FissureCataclysm fc = (FissureCataclysm)c;
					fc.PlayCataclysmTurn();
				}
				else if(c.GetType().ToString() == "TornadeCataclysm")
				{
					TornadeCataclysm tc = (TornadeCataclysm)c;
					tc.PlayCataclysmTurn();
				}
			}

			// Each tornado has already stored its new cell. The real one is hidden and snapped
			// there, and a temporary copy glides from the old cell over 0.5 s. finishTornadoTemp
			// then deletes the copies and shows the tornados again.
			for(int i = 0; i < cataclysmList.Count; i++)
			{
				if(cataclysmList[i].GetType().ToString() == "TornadeCataclysm")
				{
					TornadeCataclysm tor = (TornadeCataclysm)cataclysmList[i];
					tor.renderer.enabled = false;

					int originX = (int)tor.transform.localPosition.x;
					int originY = (int)tor.transform.localPosition.y;

					tor.gameObject.transform.localPosition = new Vector3(tor.posX,tor.posY,0);
					Transform newTornado = (Transform)Instantiate(Tornade, new Vector3(originX, originY, 0), Tornade.localRotation);
					newTornado.name = "TempTornado";
					newTornado.tag = "tempTornado";
					newTornado.renderer.enabled = true;

					Hashtable ht = iTween.Hash("x",tor.posX,"y", tor.posY,"easetype", "easeInOutCubic", "time", 0.5f,"oncomplete","finishTornadoTemp","oncompletetarget",gameObject);
					iTween.MoveTo(newTornado.gameObject,ht);
				}
			}
			// An expired fissure becomes an instance of its nextStep prefab on the same cell, and
			// that cell turns unwalkable; an expired tornado is destroyed.
			for(int i = 0; i < cataclysmList.Count; i++)
			{
				if(cataclysmList[i].spawnNextStep)
				{
					if(cataclysmList[i].GetType().ToString() == "FissureCataclysm")
					{
						FissureCataclysm fissure = (FissureCataclysm)cataclysmList[i];
						Transform s = (Transform)Instantiate(cataclysmList[i].nextStep, new Vector3(fissure.posX,fissure.posY,0),Quaternion.identity);
						cataclysmList[i].destroyThis();
						// The slot now holds the new component, so the removal below reads the new
						// component's flag.
						cataclysmList[i] = s.GetComponent<Cataclysm>();
						GameObject tileWalkable = GameObject.Find(fissure.posX+"x"+fissure.posY);
						tileWalkable.GetComponent<Tile>().isWalkable = false;
					}
					else if(cataclysmList[i].GetType().ToString() == "TornadeCataclysm")
					{
						cataclysmList[i].destroyThis();
					}
				}
			}

			// Drops the entries still flagged, which here are the destroyed tornados.
			cataclysmList.RemoveAll(a => a.spawnNextStep == true);

			// A FissureSpawned or tornado on the player's exact position loses the round; break
			// makes Lose run once.
			GameObject p = GameObject.Find("Player");
			foreach(Cataclysm c in cataclysmList)
			{
				Debug.Log(c.name + " " + c.transform.localPosition);
				if(c.GetType().ToString() == "FissureSpawned")
				{
	
						if(c.transform.localPosition.x == p.transform.localPosition.x)
						{
							if(c.transform.localPosition.y == p.transform.localPosition.y)
							{
								p.GetComponent<Player>().Lose();
								break;
							}
						}
				}
				if(c.GetType().ToString() == "TornadeCataclysm")
				{
						if(c.transform.localPosition.x == p.transform.localPosition.x)
						{
							if(c.transform.localPosition.y == p.transform.localPosition.y)
							{
								p.GetComponent<Player>().Lose();
								break;
							}
						}
				}
			}
		}
		ToTakeTurn = false;
	}

	void finishTornadoTemp()
	{
		GameObject[] goA = GameObject.FindGameObjectsWithTag("tempTornado");
		foreach(GameObject g in goA)
		{
			Destroy(g);
		}
		for(int i = 0; i < cataclysmList.Count; i++)
		{
			if(cataclysmList[i].GetType().ToString() == "TornadeCataclysm")
			{
				cataclysmList[i].renderer.enabled = true;
			}
		}
	}

	public void addFissure(int x, int y)
	{
		Transform a = (Transform)Instantiate(Fissure, new Vector3(x,y,.5f), Fissure.localRotation);
		a.GetComponent<Cataclysm>().setPosX(x);
		a.GetComponent<Cataclysm>().setPosY(y);

		cataclysmList.Add(a.GetComponent<FissureCataclysm>());
	}

	public void addTornade(int x, int y)
	{
		Transform a = (Transform)Instantiate(Tornade, new Vector3(x,y,0), Tornade.localRotation);
		a.GetComponent<Cataclysm>().setPosX(x);
		a.GetComponent<Cataclysm>().setPosY(y);

		cataclysmList.Add(a.GetComponent<TornadeCataclysm>());
	}
}
