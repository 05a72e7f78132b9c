/*
 * Drives the host's scenes through Engine frames, clicks and keys, and checks the board, the
 * hazards, winning, losing and the menu. The static constructor sends all console output into one
 * log and registers the scenes once. Every test begins with Load, which reseeds Random to 7 and
 * resets PermanentVar, so the board repeats. Run, Press, Key and Turn then advance time, one frame
 * being 0.02 s.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scenes as the host builds them, driven by frames, clicks and keys. One class, so that the tests
// run one after another over the engine's static state.
public class GameTests
{
	/// <summary>
	/// It is never cleared, so a Contains check also sees what earlier tests printed.
	/// </summary>
	static readonly StringWriter log = new StringWriter();

	static GameTests()
	{
		Console.SetOut(log);
		Scenes.Register();
	}

	static List<Cataclysm> Hazards => CataclysmManager.cataclysmList;
	static CataclysmManager Manager => GameObject.Find("CataclysmManager").GetComponent<CataclysmManager>();

	/// <summary>
	/// The frame count is the seconds over the 0.02 s step, rounded: 0.9 s is 45 frames and 0.1 s
	/// is 5.
	/// </summary>
	static void Run(float seconds)
	{
		for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0; frame--)
			Engine.Frame();
	}

	/// <summary>
	/// The level is built at the end of the first of the five frames, and the next frame runs Awake
	/// and Start of its behaviours.
	/// </summary>
	static GameObject Load(string scene)
	{
		UnityEngine.Random.seed = 7;
		PermanentVar.Reset();
		Application.LoadLevel(scene);
		Run(0.1f);
		return GameObject.Find("Player");
	}

	/// <summary>
	/// The click is handled at the start of that one frame, as OnMouseDown on every behaviour of
	/// the object.
	/// </summary>
	static void Press(string name)
	{
		Engine.Click(GameObject.Find(name));
		Engine.Frame();
	}

	/// <summary>
	/// Keys are cleared at the end of the frame, so the press lasts only this frame.
	/// </summary>
	static void Key()
	{
		Engine.PressKey("space");
		Engine.Frame();
	}

	static void Turn()
	{
		CataclysmManager.ToTakeTurn = true;
		Engine.Frame();
	}

	static Tile TileAt(int x, int y) => GameObject.Find(x + "x" + y).GetComponent<Tile>();

	static (float, float) At(string name)
	{
		Vector3 p = GameObject.Find(name).transform.localPosition;
		return (p.x, p.y);
	}

	static int Direction(GameObject player) => player.GetComponent<Animator>().integers["Direction"];

	// Every level but one gets count tornadoes, that one levelCount fissures, none near the tile; the
	// tiles of one load share the table.
	static void Table(int count, int level = 0, int levelCount = 0)
	{
		TileAt(0, 0).BddIa.text = string.Join("\n", Enumerable.Range(1, 5).Select(l => l == level
			? l + ";" + levelCount + ";" + levelCount + ";0;FissureCataclysm;100;TornadeCataclysm;0"
			: l + ";" + count + ";" + count + ";0;TornadeCataclysm;100;FissureCataclysm;0"));
	}

	[Fact]
	public void MainBuildsTheBoardWithASafeStartAndEnds()
	{
		Load("main");
		Color[] colours = { Color.white, new Color(224f / 255f, 205f / 255f, 169f / 255f), Color.yellow, new Color(1, 127f / 255f, 39f / 255f), Color.red };
		Assert.Equal(17 * 9, PermanentVar.TilesList.Count);
		foreach (GameObject tile in PermanentVar.TilesList)
		{
			Vector3 p = tile.transform.localPosition;
			int level = tile.GetComponent<Tile>().DangerosityLevel;
			// The start (0, 4) and the two ends (16, 0) and (16, 8) must be green and of level 0.
			bool safe = p.x == 0 && p.y == 4 || p.x == 16 && (p.y == 0 || p.y == 8);
			Assert.Equal(p.x + "x" + p.y, tile.name);
			Assert.Equal(safe ? Color.green : colours[level], tile.renderer.material.color);
			Assert.True(!safe || level == 0);
		}
		Assert.Equal(5, PermanentVar.TilesList.Select(t => t.GetComponent<Tile>().DangerosityLevel).Distinct().Count());
		Assert.Equal(new[] { (16f, 8f), (16f, 0f) }, GameObject.FindGameObjectsWithTag("endPoint").Select(e => (e.transform.localPosition.x, e.transform.localPosition.y)));
		Assert.Equal((8f, 4f), At("Main Camera"));
		Assert.Equal((0f, 4f), At("Player"));
	}

	[Fact]
	public void StepGoesOnlyToAWalkableNeighbourAndLocksInput()
	{
		GameObject player = Load("main");
		Table(0);
		// 2x4 is two tiles away, so this click must not move the player.
		Press("2x4");
		Run(0.9f);
		TileAt(1, 4).isWalkable = false;
		Press("1x4");
		Run(0.9f);
		Assert.Equal((0f, 4f), At("Player"));
		TileAt(1, 4).isWalkable = true;
		Press("1x4");
		Run(0.5f);
		Assert.Equal((1f, 4f), At("Player"));
		Assert.Equal(1, Direction(player));
		Assert.Contains("Sound: 1x4 plays", log.ToString());
		// This click comes 26 frames after the click that began the step and is ignored; the same
		// click 21 frames later is taken.
		Press("1x5");
		Run(0.4f);
		Assert.Equal((1f, 4f), At("Player"));
		Press("1x5");
		Run(0.5f);
		Assert.Equal((1f, 5f), At("Player"));
		Assert.Equal(0, Direction(player));
	}

	[Fact]
	public void StepPlacesWhatTheTableGivesForTheTileLevelAwayFromStartAndEnds()
	{
		Load("main");
		TileAt(1, 4).DangerosityLevel = 2;
		// Fissures take their tile, so 139 fill every cell that may hold one.
		Table(1, 3, 139);
		Press("1x4");
		for (int i = 0; i < 40 && Hazards.Count == 0; i++)
			Engine.Frame();
		Assert.Equal(139, Hazards.Count);
		Assert.All(Hazards, h => Assert.IsType<FissureCataclysm>(h));
		(int, int)[] kept = { (0, 3), (0, 4), (0, 5), (1, 3), (1, 4), (1, 5), (15, 0), (16, 0), (15, 1), (16, 1), (15, 7), (16, 7), (15, 8), (16, 8) };
		Assert.DoesNotContain(Hazards, h => kept.Contains((h.posX, h.posY)));

		// The first hazard of a placement lands near the tile: within one tile for a fissure, two
		// for a tornado, on either side.
		foreach ((string type, int reach) in new[] { ("FissureCataclysm", 1), ("TornadeCataclysm", 2) })
		{
			Load("main");
			Tile tile = TileAt(8, 4);
			tile.DangerosityLevel = 0;
			tile.BddIa.text = "1;1;1;1;" + type + ";100";
			var near = new List<Cataclysm>();
			for (int i = 0; i < 60; i++)
			{
				int count = Hazards.Count;
				// Only the first new hazard of each call is kept, and every tile is set free again
				// before the next draw.
				tile.SelectCataclysmToSpawn(1);
				near.Add(Hazards[count]);
				PermanentVar.TilesList.ForEach(t => t.GetComponent<Tile>().isFree = true);
			}
			// Sixty draws must cover each column from 8 - reach to 8 + reach, which is 6 to 10 for
			// a tornado and 7 to 9 for a fissure.
			Assert.Equal(Enumerable.Range(8 - reach, 2 * reach + 1), near.Select(h => h.posX).Distinct().OrderBy(x => x));
			Assert.Equal(Enumerable.Range(4 - reach, 2 * reach + 1), near.Select(h => h.posY).Distinct().OrderBy(y => y));
		}
	}

	[Fact]
	public void ShippedTableIsReadForEveryLevel()
	{
		Load("main");
		Tile tile = TileAt(8, 4);
		for (int level = 0; level < 5; level++)
		{
			tile.DangerosityLevel = level;
			tile.testFinish();
		}
		Assert.NotEmpty(Hazards);
	}

	[Fact]
	public void FissureTurnsIntoABlockingHoleAndTornadoWandersUntilItsTimerEnds()
	{
		Load("main");
		Manager.addFissure(5, 5);
		Manager.addTornade(16, 0);
		// One frame lets both new hazards run Start. The fissure is first in the list and the
		// tornado second.
		Engine.Frame();
		Cataclysm fissure = Hazards[0], tornado = Hazards[1];
		int turns = fissure.cataTimer;
		for (int turn = 1; turn <= 12; turn++)
		{
			Vector3 from = tornado.transform.localPosition;
			Turn();
			Vector3 to = tornado.transform.localPosition;
			// Each turn keeps |dx| + 2|dy| at most 3: up to three tiles sideways, or one tile up
			// or down with at most one sideways.
			Assert.InRange(Math.Abs(to.x - from.x) + Math.Abs(to.y - from.y) * 2, 0, 3);
			Assert.InRange(to.x, 0, 16);
			Assert.InRange(to.y, 0, 8);
			Assert.Equal(turn < turns ? typeof(FissureCataclysm) : typeof(FissureSpawned), Hazards[0].GetType());
		}
		Assert.False(TileAt(5, 5).isWalkable);
		Assert.DoesNotContain(tornado, Hazards);
	}

	[Fact]
	public void EndingATurnOnAHoleOrATornadoLosesAndRestarts()
	{
		GameObject player = Load("main");
		Manager.addFissure(0, 4);
		Engine.Frame();
		for (int turns = Hazards[0].cataTimer; turns > 0; turns--)
			Turn();
		Assert.True(PermanentVar.isDead);
		// The lose panel appears between 1.2 s and 1.9 s after the death and is gone 5 s later.
		Run(1.2f);
		Assert.Equal(4, Direction(player));
		Assert.Null(GameObject.Find("LosePanel(Clone)"));
		Run(0.7f);
		Assert.NotNull(GameObject.Find("LosePanel(Clone)"));
		Run(5f);
		Assert.Null(GameObject.Find("LosePanel(Clone)"));
		Assert.False(PermanentVar.isDead);
		Assert.Empty(Hazards);

		Load("main");
		for (int i = 0; i < 20; i++)
			Manager.addTornade(0, 4);
		Engine.Frame();
		Turn();
		Assert.True(PermanentVar.isDead);
	}

	[Fact]
	public void SteppingOntoAnEndPointWinsAndRestarts()
	{
		Load("main");
		Table(0);
		// The player takes sixteen steps along row 4 to 16x4, then four north to the end at 16x8,
		// each with 0.85 s to finish.
		foreach (string tile in Enumerable.Range(1, 16).Select(x => x + "x4").Concat(Enumerable.Range(5, 4).Select(y => "16x" + y)))
		{
			Press(tile);
			Run(0.85f);
		}
		Run(1.5f);
		Assert.NotNull(GameObject.Find("WinPanel(Clone)"));
		Run(5f);
		Assert.Null(GameObject.Find("WinPanel(Clone)"));
		Assert.Equal((0f, 4f), At("Player"));
	}

	[Fact]
	public void SpaceRestartsOnlyAfterTheFirstStep()
	{
		Load("main");
		Table(0);
		GameObject corner = GameObject.Find("0x0");
		// Space before any step leaves the board alone. After one step, it rebuilds the board with
		// new tile objects.
		Key();
		Run(0.1f);
		Assert.Same(corner, GameObject.Find("0x0"));
		Press("1x4");
		Run(1f);
		Key();
		Run(0.1f);
		Assert.NotSame(corner, GameObject.Find("0x0"));
		Assert.Equal((0f, 4f), At("Player"));
	}

	[Fact]
	public void MenuLeadsToTheGameAndBackWithCreditsSoundAndQuit()
	{
		Load("menu");
		Press("Credits");
		Run(0.6f);
		Assert.Equal((0f, 0f), At("CreditPanel"));
		Press("Credits");
		Run(0.6f);
		Assert.Equal((-20f, 0f), At("CreditPanel"));
		Press("Sound");
		Assert.Equal(0, AudioListener.volume);
		// The first space removes the title but keeps level 0; the second loads level 1 once
		// frames run.
		Key();
		Assert.Null(GameObject.Find("Title"));
		Assert.Equal(0, Application.loadedLevel);
		Key();
		Run(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		// The volume is static, so the mute survives the load and the new sound button shows
		// SoundOff.
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("SoundOff", GameObject.Find("Sound").renderer.material.name);
		Press("Sound");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("SoundOn", GameObject.Find("Sound").renderer.material.name);
		Press("1x4");
		Run(1f);
		Press("Back");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Empty(PermanentVar.TilesList);
		Assert.False(PermanentVar.canReload);
		Press("Quit");
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void CrackShowsWhenItsParticlesEndAndHoleShowsCrackThenHole()
	{
		Load("main");
		Manager.addFissure(5, 5);
		Engine.Frame();
		Renderer crack = Hazards[0].GetComponent<MeshRenderer>();
		// The particle copy lives for its duration, 1 s by default. The crack must still be hidden
		// 0.1 s before that and shown 0.1 s after it.
		Run(Hazards[0].GetComponent<FissureCrackTransition>().TransitionAnim.GetComponent<ParticleSystem>().duration - 0.1f);
		Assert.False(crack.enabled);
		Run(0.2f);
		Assert.True(crack.enabled);
		while (Hazards[0] is FissureCataclysm)
			Turn();
		Engine.Frame();
		Renderer hole = Hazards[0].renderer;
		Assert.Equal("CrackTemp", hole.material.name);
		Run(0.8f);
		Assert.Equal("Hole", hole.material.name);
	}

	[Fact]
	public void SamplesSwingRockAndOpenTheirAddress()
	{
		Load("sample");
		Transform move = GameObject.Find("MoveSample").transform, rotate = GameObject.Find("RotateSample").transform;
		// 1.04 s is 52 frames. Each sample is checked at the far end of its swing and again back
		// at its start.
		Run(1.04f);
		Assert.Equal(2, move.localPosition.x, 0.05f);
		Run(0.3f);
		Assert.Equal(90, rotate.localRotation.x, 1f);
		Run(0.7f);
		Assert.Equal(0, move.localPosition.x, 0.05f);
		Run(0.3f);
		Assert.Equal(0, rotate.localRotation.x, 1f);
		Engine.ClickButton("http://itween.pixelplacement.com");
		Engine.Frame();
		Assert.Contains("OpenURL: http://itween.pixelplacement.com", log.ToString());
	}
}
