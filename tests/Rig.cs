// Scene-building helpers shared by the tests: the objects and fields that a level's scene file would hold.
using UnityEngine;

/// <summary>
/// Handles to the parts of one built level, filled by Rig.Level and read by the tests and by the
/// level-wiring helpers.
/// </summary>
public class Level {
	public GameObject player, arm, endPage;
	public PlayerShootControl shoot;
	public MainCameraScript camera;
	public EnergyBar energy, energy2;
	public WeaponSwitcher switcher;
	public Texture2D energyNormal, energyBad;
}

public static class Rig {
	/// <summary>
	/// A 1x1 texture with a name, so tests can tell which texture a HUD item shows.
	/// </summary>
	public static Texture2D Texture(string name) { Texture2D t = new Texture2D(1, 1); t.name = name; return t; }

	public static GameObject Object(string name, Vector3 position, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.tag = tag;
		return go;
	}

	// a box collider object: "Ground", "Wall", "Enemy", "Player", ...
	public static GameObject Block(string name, string tag, Vector3 position, Vector3 size, bool trigger = false) {
		GameObject go = Object(name, position, tag);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		// Trigger blocks are used for the weapon prefabs and for the score test's ball.
		box.isTrigger = trigger;
		return go;
	}

	public static GUITexture Item(string name, float x, float y, float width = 0, float height = 0) {
		// Scenes.Item places the GUITexture at the given screen fractions; the inset adds a pixel
		// size with a zero offset.
		GUITexture t = Scenes.Item(name, x, y);
		t.pixelInset = new Rect(0, 0, width, height);
		return t;
	}

	/// <summary>
	/// Registers the object with Host as a prefab and returns its transform.
	/// </summary>
	public static Transform Prefab(GameObject go) { return Host.Prefab(go).transform; }

	public static Transform Laser() {
		// A small trigger box tagged Weapon, moving at speed 10 with a range of 10; its explosion
		// is registered as a prefab first.
		GameObject go = Block("Laser", "Weapon", Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f), true);
		LaserUpdate laser = go.AddComponent<LaserUpdate>();
		laser.speed = 10; laser.maxDistance = 10;
		laser.explosionPrefab = Prefab(new GameObject("Laser Explosion"));
		return Prefab(go);
	}

	public static Transform Rocket() {
		GameObject go = Block("Rocket", "Weapon", Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f), true);
		RocketUpdate rocket = go.AddComponent<RocketUpdate>();
		// The rocket caps its speed at 10, accelerates at 20, has a range of 10 and does 3 damage.
		rocket.maxSpeed = 10; rocket.acceleration = 20; rocket.maxDistance = 10; rocket.damage = 3;
		rocket.explosionPrefab = Prefab(new GameObject("Rocket Explosion"));
		rocket.dismissPrefab = Prefab(new GameObject("Rocket Dismiss"));
		return Prefab(go);
	}

	public static GameObject EndPage() {
		GameObject page = new GameObject("End Page");
		EndPage end = page.AddComponent<EndPage>();
		end.btnMenu = Item("Menu", 0.3f, 0.3f, 80, 40).gameObject;
		end.btnRetry = Item("Retry", 0.5f, 0.3f, 80, 40).gameObject;
		end.btnNext = Item("Next", 0.7f, 0.3f, 80, 40).gameObject;
		end.text = Scenes.Text("End Text", 0.5f, 0.8f).gameObject;
		end.score1text = Scenes.Text("Score 1 Label", 0.3f, 0.6f); end.score2text = Scenes.Text("Score 2 Label", 0.3f, 0.5f); end.score3text = Scenes.Text("Score 3 Label", 0.3f, 0.4f);
		end.score1 = Scenes.Text("Score 1", 0.7f, 0.6f); end.score2 = Scenes.Text("Score 2", 0.7f, 0.5f); end.score3 = Scenes.Text("Score 3", 0.7f, 0.4f);
		end.background = Item("End Background", 0.5f, 0.5f, 400, 200);
		// The buttons, texts and background are all parented under the page before it is
		// registered, so they sit under one object.
		foreach (GameObject part in new GameObject[] { end.btnMenu, end.btnRetry, end.btnNext, end.text, end.score1text.gameObject, end.score2text.gameObject,
			end.score3text.gameObject, end.score1.gameObject, end.score2.gameObject, end.score3.gameObject, end.background.gameObject })
			part.transform.parent = page.transform;
		Host.Prefab(page);
		return page;
	}

	// the touch HUD of a mobile level (control 1, 2): the two pads, their left/right and jump buttons and pause, laid out by TouchButtons
	public static TouchButtons Pads() {
		TouchButtons touch = new GameObject("Touch Buttons").AddComponent<TouchButtons>();
		// The layout test expects this 0.1 to scale the gap between pad buttons by the third
		// screen value.
		touch.space = 0.1f;
		// Only the two pads get a Joystick; the six buttons are handed to TouchButtons, and Pause
		// is only created.
		Item("Left Pad", 0, 0).gameObject.AddComponent<Joystick>();
		Item("Right Pad", 1, 0).gameObject.AddComponent<Joystick>();
		touch.leftLeft = Item("Left Left", 0, 0); touch.leftRight = Item("Left Right", 0, 0); touch.leftJump = Item("Left Jump", 0, 0);
		touch.rightLeft = Item("Right Left", 1, 0); touch.rightRight = Item("Right Right", 1, 0); touch.rightJump = Item("Right Jump", 1, 0);
		Item("Pause", 1, 1);
		return touch;
	}

	// a level's player, HUD and main camera; the player stands on a ground block at the origin
	public static Level Level(int control = 0, string menuLevel = "world") {
		// The mode goes into both the prefs and the static CONTROL; PlayerTests forces CONTROL to
		// another value and expects the prefs value back after one step.
		PlayerPrefs.SetInt("control", control);
		MainCameraScript.CONTROL = control;
		Level l = new Level();
		new GameObject("Strings").AddComponent<MyString>();
		// The ground is a 1x1x40 box centred at y -0.5, so its top is at 0 and it spans z -20 to
		// 20.
		Block("Ground", "Ground", new Vector3(0, -0.5f, 0), new Vector3(1, 1, 40));

		// Turned -90 degrees about y, the camera at x 10 looks along -x at the player's plane at x
		// 0, so z runs across the screen.
		GameObject cam = Object("Main Camera", new Vector3(10, 1, 0), "MainCamera");
		cam.transform.rotation = Quaternion.Euler(0, -90, 0);
		cam.AddComponent<Camera>();
		l.camera = cam.AddComponent<MainCameraScript>();

		l.energyNormal = Texture("energy normal"); l.energyBad = Texture("energy bad");
		l.energy = Item("Energy Bar", 0, 1, 200, 40).gameObject.AddComponent<EnergyBar>();
		l.energy.guiTexture.texture = l.energyNormal;
		l.energy2 = Item("Energy2 Bar", 0, 1, 200, 5).gameObject.AddComponent<EnergyBar>();
		Item("Energy Back", 0, 1, 200, 40); Item("Energy Frame", 0, 1, 200, 40); Item("Energy2 Back", 0, 1, 200, 5);
		Item("Weapon Icon", 0, 1, 40, 40);
		Item("Health Icon", 1, 1, 20, 20);
		Scenes.Text("GUI Health", 1, 1).gameObject.AddComponent<Health>();
		Scenes.Text("GUI Score", 1, 1).gameObject.AddComponent<Score>();
		l.switcher = Item("Switch Weapon", 0, 1, 40, 40).gameObject.AddComponent<WeaponSwitcher>();
		// The switch icon starts hidden; the tests expect it shown only when a weapon2 pref is
		// set.
		l.switcher.guiTexture.enabled = false;
		l.switcher.weaponIcon = GameObject.Find("Weapon Icon").guiTexture;
		l.switcher.energy = l.energy; l.switcher.energy2 = l.energy2;
		l.switcher.energyTex = l.energy2.guiTexture; l.switcher.energy2Tex = l.energy2.guiTexture;
		l.switcher.laser = Texture("laser"); l.switcher.rocket = Texture("rocket"); l.switcher.flame = Texture("flame");
		if (control > 0) Pads();

		// The player's 0.5x1x0.5 box is centred at y 0.5, standing on the ground's top; the arm is
		// a child at y 0.8.
		l.player = Block("Player", "Player", new Vector3(0, 0.5f, 0), new Vector3(0.5f, 1, 0.5f));
		l.arm = Object("left_arm", new Vector3(0, 0.8f, 0));
		l.arm.transform.parent = l.player.transform;
		// Control 0 gets the PC controller, and any other mode gets the mobile one.
		if (control == 0) l.player.AddComponent<PCPlayerController>(); else l.player.AddComponent<MobilePlayerController>();
		l.shoot = l.player.AddComponent<PlayerShootControl>();
		l.shoot.arm = l.arm;
		l.shoot.laserPrefab = Laser();
		l.shoot.rocketPrefab = Rocket();
		l.shoot.flamePrefab = Prefab(Block("Flame", "Weapon", Vector3.zero, new Vector3(0.2f, 0.2f, 1), true));
		l.shoot.explosion = Prefab(new GameObject("Player Explosion"));
		l.shoot.energyBar = l.energy;
		l.shoot.energyNormal = l.energyNormal; l.shoot.energyBad = l.energyBad;
		// One end page serves both the shoot control and the Level handle.
		l.shoot.endPage = l.endPage = EndPage();
		l.shoot.menuLevel = menuLevel;
		return l;
	}
}
