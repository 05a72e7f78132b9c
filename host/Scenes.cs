// Builds the game's three scenes in code, in build order, as their scene files would: each object
// with its components and the public fields that its script reads. Missing art is a blank material.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each builder only creates objects: the GameObject constructor already puts every new object into
/// the scene, and Engine runs the builder at the end of the frame that loads its level.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The order of these calls is the build order, so menu is level 0, main is 1 and sample is 2;
	/// loading by name looks the index up in this list.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("menu", Menu);
		Engine.AddScene("main", Game);
		Engine.AddScene("sample", Sample);
	}

	/// <summary>
	/// The second argument is x and the third is z, while y stays 0; the camera, for example, sits
	/// at (0, 0, -10).
	/// </summary>
	static GameObject Make(string name, float x = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.localPosition = new Vector3(x, 0, z);
		return go;
	}

	/// <summary>
	/// The constructor has already added the object to the scene, and Engine.Prefab takes it out
	/// again. Components attached afterwards are not run either, since Attach registers only the
	/// behaviours of objects still in the scene.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Engine.Prefab(go);
		return go;
	}

	static void Show(GameObject go, string material)
	{
		go.AddComponent<Renderer>().sharedMaterial = new Material(material);
	}

	/// <summary>
	/// SoundOn is the very material the renderer starts with, while SoundOff is a second material
	/// known only by its name.
	/// </summary>
	static void SoundButton()
	{
		GameObject go = Make("Sound");
		Show(go, "SoundOn");
		Sound sound = go.AddComponent<Sound>();
		sound.SoundOn = go.renderer.sharedMaterial;
		sound.SoundOff = new Material("SoundOff");
	}

	static void Menu()
	{
		Make("Title").AddComponent<MainScreen>();
		GameObject credits = Make("Credits");
		GameObject panel = Make("CreditPanel", -20);
		// The tutorial and the credits object share one panel, which starts at x -20.
		TutorialScript tutorial = Make("Tutorial").AddComponent<TutorialScript>();
		tutorial.credits = credits;
		tutorial.creditsPanel = panel;
		credits.AddComponent<Credits>().CreditPanel = panel;
		Make("Quit").AddComponent<Quit>();
		SoundButton();
		GameObject mood = Make("SoundMood");
		mood.AddComponent<SoundMood>();
		mood.AddComponent<AudioSource>();
		mood.AddComponent<AudioSource>();
	}

	static void Game()
	{
		GameObject camera = Make("Main Camera", 0, -10);
		GameObject player = Make("Player");
		Player script = player.AddComponent<Player>();
		script.LosePanel = Prefab("LosePanel");
		script.WinPanel = Prefab("WinPanel");
		player.AddComponent<Animator>();
		player.AddComponent<ClearPosition>();

		// Tiles lie at z 1, behind the pieces at z 0 and the fissures at z 0.5.
		GameObject tile = Prefab("Tiles");
		tile.transform.localPosition = new Vector3(0, 0, 1);
		// The text is read from beside the executable once per load. Copies of the tile share this
		// one TextAsset, because cloning copies the reference.
		tile.AddComponent<Tile>().BddIa = new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "BddIa.txt")) };
		Show(tile, "Tile");
		tile.AddComponent<AudioSource>();
		GameObject endPoint = Prefab("EndPoint");
		endPoint.tag = "endPoint";
		TileCreationManager tiles = Make("TileCreationManager").AddComponent<TileCreationManager>();
		tiles.MainCamera = camera;
		tiles.Player = player;
		tiles.Tiles = tile;
		tiles.EndPoint = endPoint;

		GameObject hole = Prefab("Hole");
		hole.AddComponent<FissureSpawned>();
		Show(hole, "Hole");
		FissureHoleTransition looks = hole.AddComponent<FissureHoleTransition>();
		looks.CrackTemp = new Material("CrackTemp");
		looks.Hole = hole.renderer.sharedMaterial;
		GameObject fissure = Prefab("Fissure");
		fissure.AddComponent<FissureCataclysm>().nextStep = hole.transform;
		fissure.AddComponent<MeshRenderer>().enabled = false;
		GameObject particles = Prefab("CrackParticles");
		particles.AddComponent<ParticleSystem>();
		fissure.AddComponent<FissureCrackTransition>().TransitionAnim = particles;
		GameObject tornado = Prefab("Tornade");
		tornado.AddComponent<TornadeCataclysm>();
		Show(tornado, "Tornade");
		CataclysmManager hazards = Make("CataclysmManager").AddComponent<CataclysmManager>();
		hazards.Fissure = fissure.transform;
		hazards.Tornade = tornado.transform;

		Make("Back").AddComponent<Back>();
		SoundButton();
	}

	static void Sample()
	{
		Make("MoveSample").AddComponent<MoveSample>();
		Make("RotateSample", 3).AddComponent<RotateSample>();
		Make("SampleInfo").AddComponent<SampleInfo>();
	}
}
