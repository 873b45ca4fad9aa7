// The host's part of the game: it builds the title, world and planet1 scenes as their scene files would, then plays
// title -> Play -> world 1 -> Start through the stand-in engine and prints each screen.
using System;
using UnityEngine;

/// <summary>
/// Each builder creates one scene's objects and fills the game scripts' public fields with them;
/// Host.LoadPending runs it after clearing the previous scene.
/// </summary>
public static class Scenes {
	/// <summary>
	/// These textures are shared by every scene, and each is named because Drawing.ToString prints
	/// a texture by its name.
	/// </summary>
	public static Texture2D normal = Named(new Texture2D(1, 1), "normal"), clicked = Named(new Texture2D(1, 1), "clicked"), disabled = Named(new Texture2D(1, 1), "disabled");

	static T Named<T>(T o, string name) where T : UnityEngine.Object { o.name = name; return o; }

	/// <summary>
	/// GUI elements read x and y as fractions of the screen, so 0.5, 0.5 is the centre and 1, 0 is
	/// the bottom right.
	/// </summary>
	public static GUITexture Item(string name, float x, float y) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		GUITexture t = go.AddComponent<GUITexture>();
		t.texture = normal;
		return t;
	}

	public static GUIText Text(string name, float x, float y) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 1);
		GUIText t = go.AddComponent<GUIText>();
		t.anchor = TextAnchor.MiddleCenter;
		return t;
	}

	/// <summary>
	/// Camera.main finds the camera by this tag, and Host.MouseMessages casts click rays only
	/// through Camera.main.
	/// </summary>
	public static Camera MainCamera() {
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	/// <summary>
	/// Host.Register appends names in call order, and level indices come from that list: title is
	/// 0, world is 1 and planet1 is 2.
	/// </summary>
	public static void Register() {
		Host.Register("title", Title);
		Host.Register("world", World);
		Host.Register("planet1", Planet1);
	}

	/// <summary>
	/// Only Play gets a Button, which sends the run to world; itemM and more share one GUITexture,
	/// as do itemR and rate.
	/// </summary>
	public static void Title() {
		MainCamera();
		new GameObject("Strings").AddComponent<MyString>();
		TitleScript title = Item("Title", 0.5f, 0.5f).gameObject.AddComponent<TitleScript>();
		title.item1 = Item("Play", 0.5f, 0.5f);
		title.item2 = Item("Weapon", 0.5f, 0.5f);
		title.item3 = Item("Setting", 0.5f, 0.5f);
		title.text1 = Text("Play Text", 0.5f, 0.5f);
		title.text2 = Text("Weapon Text", 0.5f, 0.5f);
		title.text3 = Text("Setting Text", 0.5f, 0.5f);
		title.itemM = title.more = Item("More", 0, 0);
		title.itemR = title.rate = Item("Rate", 1, 0);
		title.textM1 = Text("More 1", 0, 0); title.textM2 = Text("More 2", 0, 0);
		title.textR1 = Text("Rate 1", 1, 0); title.textR2 = Text("Rate 2", 1, 0);
		title.textM1.text = "More"; title.textM2.text = "Games"; title.textR1.text = "Rate"; title.textR2.text = "Me";
		Button play = title.item1.gameObject.AddComponent<Button>();
		play.levelName = "world";
		play.textureClicked = clicked;
	}

	/// <summary>
	/// start and itemStart share one GUITexture, and so do back and itemBack.
	/// </summary>
	public static void World() {
		MainCamera();
		World world = new GameObject("World").AddComponent<World>();
		world.gameObject.AddComponent<Skybox>();
		world.gameObject.AddComponent<AudioSource>();
		world.storyObject = new GameObject("Story");
		world.storyObject.AddComponent<WorldStory>().skin = new GUISkin();
		world.item1 = Item("World 1", 0, 1); world.item2 = Item("World 2", 0, 1); world.item3 = Item("World 3", 0, 1);
		world.itemStart = world.start = Item("Start", 1, 0);
		world.itemBack = world.back = Item("Back", 0, 1);
		world.text1 = Text("World 1 Text", 0, 1); world.text2 = Text("World 2 Text", 0, 1); world.text3 = Text("World 3 Text", 0, 1);
		world.startText = Text("Start Text", 1, 0); world.backText = Text("Back Text", 0, 1);
		world.backText.text = "back";
		world.btnNormal = normal; world.btnClicked = clicked; world.btnDisabled = disabled;
		world.planet1 = new Material(); world.planet2 = new Material(); world.planet3 = new Material();
	}

	public static void Planet1() {
		MainCamera();
		Planet1 planet = new GameObject("Planet1").AddComponent<Planet1>();
		planet.gameObject.AddComponent<AudioSource>();
		planet.item1 = Item("Level 1", 0.5f, 0.5f); planet.item2 = Item("Level 2", 0.5f, 0.5f);
		planet.item3 = Item("Level 3", 0.5f, 0.5f); planet.item4 = Item("Level 4", 0.5f, 0.5f);
		planet.text1 = Text("Level 1 Text", 0.5f, 0.5f); planet.text2 = Text("Level 2 Text", 0.5f, 0.5f);
		planet.text3 = Text("Level 3 Text", 0.5f, 0.5f); planet.text4 = Text("Level 4 Text", 0.5f, 0.5f);
		planet.text1.text = "1";
		planet.itemBack = Item("Back", 0, 1); planet.textBack = Text("Back Text", 0, 1);
		planet.textBack.text = "back";
		planet.itemW = Item("Weapon", 1, 1); planet.textW1 = Text("Weapon 1", 1, 1); planet.textW2 = Text("Weapon 2", 1, 1);
		planet.btnNormal = normal; planet.btnClicked = clicked;
	}
}

public static class Program {
	/// <summary>
	/// Newlines become spaces so that each screen prints on one line, with OnGUI text first and
	/// then the enabled GUITexts.
	/// </summary>
	static void Show() {
		Console.WriteLine("[" + Application.loadedLevelName + "] " + string.Join(" | ", Host.Shown()).Replace("\n", " "));
	}

	/// <summary>
	/// A level load queued during the click runs at the end of that step, and the 0.1 s after it
	/// gives the new scene's Awake, Start and OnGUI time to run before printing.
	/// </summary>
	static void Click(string item) {
		Console.WriteLine("> click " + item);
		Host.Click(GameObject.Find(item).guiTexture);
		Host.Run(0.1f);
		Show();
	}

	/// <summary>
	/// Reset also empties the builder table, so scenes are registered after it; Load builds title
	/// at once because no frame is running.
	/// </summary>
	public static void Main() {
		Host.Reset();
		Scenes.Register();
		Host.Load("title");
		Host.Run(0.1f);
		Show();
		Click("Play");
		Click("World 1");
		Click("Start");
	}
}
