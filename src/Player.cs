/*
 * Keeps the move cooldown and plays the end of a round. Lose and Win each start a chain of iTween
 * callbacks. After 1 s the player is lifted to z -5. After another 0.7 s the result panel appears
 * over the camera. 5 s later Restart clears PermanentVar and reloads the scene.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {

	private float timerTurn;

	public GameObject LosePanel;
	public GameObject WinPanel;
	
	void Start () {

	}
	
	void Update () {
		if(!PermanentVar.canMove)
		{
			// An accepted or rejected click in Tile clears canMove; it returns after 0.8 s.
			timerTurn += Time.deltaTime;
			if(timerTurn > 0.8f)
			{
				PermanentVar.canMove = true;
				timerTurn = 0;
			}
		}

		// canReload is set only after the first accepted move, so space does nothing before that.
		if(Input.GetKeyDown("space") && PermanentVar.canReload)
		{
			PermanentVar.Reset ();
			Application.LoadLevel(Application.loadedLevel);
		}

	}

	public void Lose()
	{
		PermanentVar.isDead = true;
		// Adds no rotation over zero time; the tween only serves its delay and oncomplete, calling
		// animationLose one second later.
		Hashtable ht = iTween.Hash("x", 0, "time",0.0f, "oncomplete", "animationLose", "oncompletetarget",gameObject,"delay", 1.0f);
		iTween.RotateAdd(gameObject, ht);
	}

	public void animationLose()
	{
		Hashtable ht = iTween.Hash("x", 0, "time",0.0f, "oncomplete", "LosePane", "oncompletetarget",gameObject,"delay", 0.7f);
		iTween.RotateAdd(gameObject, ht);

		ht = iTween.Hash ("z", -5, "time", 0.0f);
		iTween.MoveTo (gameObject, ht);

		this.gameObject.GetComponent<Animator> ().SetInteger ("Direction", 4);
	}

	public void LosePane()
	{
		GameObject p = (GameObject)Instantiate(LosePanel);
		
		Hashtable ht = iTween.Hash("x",0, "time", 0f,"oncomplete", "Restart","oncompletetarget",gameObject,
		                           "delay", 5f);
		iTween.RotateAdd(gameObject, ht);
		
		// The panel is centred on the camera's x and y, then bounces up to a 10 by 8 scale in 0.5
		// s.
		ht = iTween.Hash("x",GameObject.Find ("Main Camera").transform.localPosition.x, 
		                 "y",GameObject.Find ("Main Camera").transform.localPosition.y,"time", 0f);
		iTween.MoveTo (p, ht);
		
		
		ht = iTween.Hash("x", 10, "y", 8,"time", .5f,"easetype","easeOutBounce");
		iTween.ScaleTo (p, ht);
	}

	public void Win()
	{
		Hashtable ht = iTween.Hash("x", 0, "time",0.0f, "oncomplete", "animationWin", "oncompletetarget",gameObject,"delay", 1.0f);
		iTween.RotateAdd(gameObject, ht);
	}

	public void animationWin()
	{
		Hashtable ht = iTween.Hash("x", 0, "time",0.0f, "oncomplete", "WinPane", "oncompletetarget",gameObject,"delay", 0.7f);
		iTween.RotateAdd(gameObject, ht);

		ht = iTween.Hash ("z", -5, "time", 0.0f);
		iTween.MoveTo (gameObject, ht);
	}

	public void WinPane()
	{
		GameObject p = (GameObject)Instantiate(WinPanel);

		Hashtable ht = iTween.Hash("x",0, "time", 0f,"oncomplete", "Restart","oncompletetarget",gameObject,
		                           "delay", 5f);
		iTween.RotateAdd(gameObject, ht);

		ht = iTween.Hash("x",GameObject.Find ("Main Camera").transform.localPosition.x, 
		                 "y",GameObject.Find ("Main Camera").transform.localPosition.y,"time", 0f);
		iTween.MoveTo (p, ht);


		ht = iTween.Hash("x", 10, "y", 8,"time", .5f,"easetype","easeOutBounce");
		iTween.ScaleTo (p, ht);
	}

	public void Restart()
	{
		PermanentVar.Reset ();

		Application.LoadLevel(Application.loadedLevel);
	}

}
