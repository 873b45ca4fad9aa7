/*
 * Drives the game's menu screens through a simulated host and checks what they show, which level
 * they load and what they save. Each test begins with Host.Reset and Strings, then builds or loads
 * a screen, steps frames and clicks elements by name, screen point or drawn text. It then asserts
 * on Host.Shown, Level, PlayerPrefs and an empty Host.Errors. The static helpers at the top wire
 * up the objects that some screens need: 3D buttons, a back button, the weapon shop, the planet 2
 * grid and a pausable level. Shared statics such as MainCameraScript.CONTROL,
 * Variables.previousScene and the saved prefs are set by each test before it loads the screen that
 * reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Adds the MyString component and steps one frame, so it has run before any screen that shows
	/// its strings is built.
	/// </summary>
	static void Strings() { new GameObject("Strings").AddComponent<MyString>(); Host.Step(); }
	static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Clicks the GUITexture of the named object, for 2D menu items.
	/// </summary>
	static void Click(string name) { Host.Click(Find(name).guiTexture); }
	/// <summary>
	/// Projects the object's world position through the main camera to a screen point, for 3D
	/// buttons that have no GUITexture.
	/// </summary>
	static void Click(GameObject go) { Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position); Host.Click(p.x, p.y); }
	/// <summary>
	/// Clicks the centre of the most recent drawn element whose text starts with the prefix. GUI
	/// rects count y from the top, so it is flipped: a rect at y 100 with height 40 on a 400 pixel
	/// screen is clicked at 400 - 100 - 20 = 280.
	/// </summary>
	static void Tap(string start) {
		Drawing d = Host.Drawn.FindLast(x => x.text != null && x.text.StartsWith(start));
		Host.Click(d.rect.x + d.rect.width / 2, Screen.height - d.rect.y - d.rect.height / 2);
	}
	static bool Shows(string start) { return Host.Shown().Exists(t => t.StartsWith(start)); }
	/// <summary>
	/// Text of the last Box drawn, which the world select screen uses for the chosen world's
	/// description.
	/// </summary>
	static string Box() { return Host.Drawn.FindLast(d => d.kind == "Box").text; }
	/// <summary>
	/// Reads the keys in the given order, so one array assert checks them all; a key never set
	/// reads as 0.
	/// </summary>
	static int[] Prefs(params string[] keys) { return keys.Select(k => PlayerPrefs.GetInt(k)).ToArray(); }
	static string Level { get { return Application.loadedLevelName; } }

	/// <summary>
	/// A block five units in front of the camera at the given x, with a TextMesh for its label and
	/// an AudioSource for its click sound.
	/// </summary>
	static GameObject Button3D(string name, float x) {
		GameObject b = Rig.Block(name, name, new Vector3(x, 0, 5), Vector3.one);
		b.AddComponent<Renderer>(); b.AddComponent<TextMesh>(); b.AddComponent<AudioSource>();
		return b;
	}

	/// <summary>
	/// A Button flagged isBack; the shop test sets Variables.previousScene to planet2 and expects
	/// this button to load it.
	/// </summary>
	static Button Back() {
		Button b = Scenes.Item("Back", 0, 1).gameObject.AddComponent<Button>();
		b.isBack = true;
		b.text = Scenes.Text("Back Text", 0, 1);
		return b;
	}

	/// <summary>
	/// Builds the main camera and then fills every field UpgradeItems1 reads: six item icons, the
	/// selection marker, money and status texts, item textures and the back button.
	/// </summary>
	static UpgradeItems1 Shop() {
		Scenes.MainCamera();
		UpgradeItems1 u = new GameObject("Shop").AddComponent<UpgradeItems1>();
		u.skin = new GUISkin(); u.skinPopUp = new GUISkin();
		u.money = Scenes.Text("Money", 0.3f, 0.9f); u.money2 = Scenes.Text("Money Label", 0.1f, 0.9f); u.status = Scenes.Text("Status", 0.5f, 0.7f);
		u.laser = Rig.Texture("laser"); u.rocket = Rig.Texture("rocket"); u.flame = Rig.Texture("flame");
		u.life = Rig.Texture("life"); u.jet = Rig.Texture("jet"); u.charger = Rig.Texture("charger");
		u.guiIcon1 = Scenes.Item("Icon 1", 0, 1); u.guiIcon2 = Scenes.Item("Icon 2", 0, 1); u.guiIcon3 = Scenes.Item("Icon 3", 0, 1);
		u.guiIcon4 = Scenes.Item("Icon 4", 0, 1); u.guiIcon5 = Scenes.Item("Icon 5", 0, 1); u.guiIcon6 = Scenes.Item("Icon 6", 0, 1);
		u.guiSelected = Scenes.Item("Selected", 0, 1);
		u.backButton = Back();
		return u;
	}

	/// <summary>
	/// Scene builder registered as planet2. Progress is read from planet2_level through CheckLevel,
	/// and money is shown through TotalScore.
	/// </summary>
	static void Planet2() {
		Scenes.MainCamera();
		Planet2 p = new GameObject("Planet2").AddComponent<Planet2>();
		p.gameObject.AddComponent<CheckLevel>().level = "planet2_level";
		p.itemW = Scenes.Item("Weapon", 1, 1); p.textW1 = Scenes.Text("Weapon 1", 1, 1); p.textW2 = Scenes.Text("Weapon 2", 1, 1);
		p.textScore = Scenes.Text("Money", 0.5f, 0.9f);
		p.textScore.gameObject.AddComponent<TotalScore>();
		for (int i = 1; i <= 6; i++) {
			GUIText t = Scenes.Text("Level " + i + " Text", 0, 1);
			t.text = i.ToString();
			CenterPos c = t.gameObject.AddComponent<CenterPos>();
			// Five columns per row: levels 1 to 5 get columns 1 to 5 in row 1, and level 6 gets (5
			// % 5 + 1, 5 / 5 + 1) = column 1, row 2, which the grid test checks.
			c.column = (i - 1) % 5 + 1; c.row = (i - 1) / 5 + 1;
			Button b = t.GetComponent<Button>();
			b.texture = c.texture = Scenes.Item("Level " + i, 0, 1);
			// Level i loads scene 2_i, so clicking open level 5 loads 2_5.
			b.levelName = "2_" + i; b.textureDisabled = Scenes.disabled; b.textureClicked = Scenes.clicked;
		}
	}

	/// <summary>
	/// The index ties each name to its slot in items and texts and to the PausePage fields assigned
	/// below, so the order must match them.
	/// </summary>
	static readonly string[] pauseItems = { "Resume", "Restart", "Weapon", "Main Menu" };
	static void PauseLevel() {
		Level l = Rig.Level();
		Pause pause = Rig.Item("Pause", 0.9f, 0.9f, 40, 40).gameObject.AddComponent<Pause>();
		GameObject page = Rig.Item("Pause Page", 0.5f, 0.5f, 300, 200).gameObject;
		PausePage p = page.AddComponent<PausePage>();
		GUITexture[] items = new GUITexture[4]; GUIText[] texts = new GUIText[4];
		for (int i = 0; i < 4; i++) {
			// A 2 x 2 grid: i % 2 picks x 0.3 or 0.6 and i / 2 picks y 0.6 or 0.3, so Main Menu (i
			// = 3) sits at (0.6, 0.3).
			items[i] = Rig.Item(pauseItems[i], 0.3f + i % 2 * 0.3f, 0.6f - i / 2 * 0.3f, 100, 40);
			texts[i] = Scenes.Text(pauseItems[i] + " Text", 0.5f, 0.5f);
			// Parenting both under the page makes them part of the prefab Pause creates.
			items[i].transform.parent = texts[i].transform.parent = page.transform;
		}
		p.resume = items[0]; p.restart = items[1]; p.weapon = items[2]; p.menu = items[3];
		p.textResume = texts[0]; p.textRestart = texts[1]; p.textWeapon = texts[2]; p.textMainMenu = texts[3];
		// Reuses the level's weapon switcher textures, so the equip test can compare the
		// switcher's icon with them.
		p.laser = l.switcher.laser; p.rocket = l.switcher.rocket; p.flame = l.switcher.flame;
		p.energyBad = l.energyBad; p.textClicked = Scenes.clicked; p.skinPopUp = new GUISkin();
		// Pause gets the page as a prefab, and the resume test expects no PausePage left
		// afterwards.
		pause.pausePage = Rig.Prefab(page);
	}

	/// <summary>
	/// On the title, More and Rate open their links, and each menu button loads its scene and
	/// records title as the previous scene.
	/// </summary>
	[Fact]
	public void TitleShowsItsLabelsOpensTheLinksAndItsButtonsLoadTheirScreens () {
		Host.Reset();
		Strings();
		Scenes.Register();
		Host.Register("title", () => {
			Scenes.Title();
			Find("Weapon").AddComponent<Button>().levelName = "upgrade";
			Find("Setting").AddComponent<Button>().levelName = "setting";
		});
		Host.Load("title");
		Host.Step();
		Assert.Equal(new[] { "Play", "Weapon", "Setting", "More", "Games", "Rate", "Me" }, Host.Shown());
		// Cleared before each link so the assert sees only the URL this click opened.
		Host.LastURL = "";
		Click("More");
		Assert.Equal(MainCameraScript.MORE_URL, Host.LastURL);
		Host.LastURL = "";
		Click("Rate");
		Assert.Equal(MainCameraScript.URL, Host.LastURL);
		// Each click leaves the title, so it is reloaded first; previousScene is nulled so the
		// assert proves this click set it.
		foreach (string[] b in new[] { new[] { "Play", "world" }, new[] { "Weapon", "upgrade" }, new[] { "Setting", "setting" } }) {
			Host.Load("title");
			Host.Step();
			Variables.previousScene = null;
			Click(b[0]);
			Assert.Equal(b[1], Level);
			Assert.Equal("title", Variables.previousScene);
		}
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// With CONTROL at 2 the control button starts as "Buttons". The wall slides until wallMove
	/// clears, then swaps from looping the slide sound to playing the closed sound.
	/// </summary>
	[Fact]
	public void ThreeDTitleClosesTheWallStartsAndSwapsTheSavedControl () {
		Host.Reset();
		Strings();
		MainCameraScript.CONTROL = 2;
		Scenes.MainCamera();
		TitleFlow flow = new GameObject("Title").AddComponent<TitleFlow>();
		flow.sound_sliding = new GameObject("Sliding").AddComponent<AudioSource>();
		flow.sound_closed = new GameObject("Closed").AddComponent<AudioSource>();
		flow.wall = Rig.Object("Wall", new Vector3(0, 0, 30)).transform;
		flow.wallPos = new Vector3(0, 0, 20);
		flow.buttonStart = Button3D("Start", 1);
		flow.buttonControl = Button3D("Control", -1);
		Host.Step();
		Assert.True(flow.sound_sliding.isPlaying && flow.sound_sliding.loop);
		Assert.True(Host.RunUntil(() => !flow.wallMove, 10));
		Assert.True(flow.sound_closed.isPlaying && !flow.sound_sliding.isPlaying);
		TextMesh control = flow.buttonControl.GetComponent<TextMesh>();
		Assert.Equal("Control: Buttons", control.text);
		Click(flow.buttonControl);
		Click(flow.buttonControl); // TitleFlow starts with isPushed set: the first press only arms it
		Assert.Equal("Control: Slide Pad", control.text);
		Assert.Equal(1, PlayerPrefs.GetInt("control"));
		Click(flow.buttonStart);
		Assert.Equal("world", Level);

		// the other version: TitleButtons on the 3D buttons take the click through OnMouseDown
		Host.Load("title");
		Scenes.MainCamera();
		GameObject start = Button3D("Start", 1), swap = Button3D("Control", -1);
		start.AddComponent<TitleButtons>();
		swap.AddComponent<TitleButtons>().type = 1;
		Host.Step();
		// The previous half saved control 1, so TitleButtons starts on Slide Pad, and one click
		// swaps it to Buttons and saves 2.
		Assert.Equal("Control: Slide Pad", swap.GetComponent<TextMesh>().text);
		Click(swap);
		Assert.Equal("Control: Buttons", swap.GetComponent<TextMesh>().text);
		Assert.Equal(2, PlayerPrefs.GetInt("control"));
		Assert.True(swap.audio.isPlaying);
		Click(start);
		Assert.Equal("world", Level);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// The MusicPlayer survives menu changes as a single instance and is removed when the world
	/// screen loads.
	/// </summary>
	[Fact]
	public void MenuMusicPlaysOnAcrossTheMenusUntilTheWorldScreenStopsIt () {
		Host.Reset();
		Strings();
		Scenes.Register();
		Host.Register("title", () => { Scenes.Title(); new GameObject("Music").AddComponent<MusicPlayer>(); });
		Host.Load("title");
		Host.Step();
		MusicPlayer music = MusicPlayer.INSTANCE;
		AudioSource sound = music.audio;
		Assert.True(sound.isPlaying);
		Host.Load("setting");
		Host.Step();
		Host.Load("title");
		Host.Step();
		// The title builder adds a new Music object on every load, yet the first instance stays
		// and only one remains.
		Assert.Same(music, MusicPlayer.INSTANCE);
		Assert.Single(Host.FindAll<MusicPlayer>());
		Click("Play");
		Assert.Equal("world", Level);
		// Unity's overloaded == reports a destroyed object as null, so this proves the player was
		// destroyed, not only stopped.
		Assert.True(MusicPlayer.INSTANCE == null);
		Assert.False(sound.isPlaying);
		Assert.Empty(Host.FindAll<MusicPlayer>());
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Unlock thresholds traced here: planet1_level 3 keeps world 2 locked and 4 opens it;
	/// planet2_level 14 keeps world 3 locked and 15 opens it.
	/// </summary>
	[Fact]
	public void WorldSelectShowsTheStoriesLocksWorldsAndLoadsTheChosenOne () {
		Host.Reset();
		Strings();
		Scenes.Register();
		PlayerPrefs.SetInt("planet1_level", 3);
		PlayerPrefs.SetInt("planet2_level", 14);
		Host.Load("world");
		Host.Run(0.1f);
		Assert.Equal(new[] { MyString.STRING89, "Training", "The Revenge", "The invasion", "Start!", "back" }, Host.Shown());
		string locked = "\n(" + MyString.STRING88 + ")";
		Click("World 2");
		Assert.Equal(MyString.STRING90 + locked, Box());
		Click("World 3");
		Assert.Equal(MyString.STRING91 + locked, Box());
		// Start with a locked world selected stays on the world screen.
		Click("Start");
		Assert.Equal("world", Level);
		PlayerPrefs.SetInt("planet2_level", 15);
		Click("World 2");
		Click("World 3"); // open, though world 2 was locked before it
		Assert.Equal(MyString.STRING91, Box());
		Click("Start");
		Assert.Equal("planet3", Level);
		PlayerPrefs.SetInt("planet1_level", 4);
		foreach (string[] w in new[] { new[] { "World 1", "planet1" }, new[] { "World 2", "planet2" }, new[] { "Back", "title" } }) {
			Host.Load("world");
			Host.Run(0.1f);
			Click(w[0]);
			if (w[0] != "Back") Click("Start");
			Assert.Equal(w[1], Level);
		}
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Levels up to progress + 1 are open: with no progress only level 1, and with planet1_level 2
	/// levels 1 to 3.
	/// </summary>
	[Fact]
	public void PlanetOneOpensTutorialsByProgressAndLoadsTheClickedOne () {
		Host.Reset();
		Strings();
		Scenes.Register();
		Host.Load("planet1");
		Host.Step();
		Assert.Equal(new[] { "1", "locked", "locked", "locked" }, Host.Shown().Take(4));
		Click("Level 2");
		Assert.Equal("planet1", Level);
		Click("Level 1");
		Assert.Equal("tut_01", Level);
		PlayerPrefs.SetInt("planet1_level", 2);
		Host.Load("planet1");
		Host.Step();
		Assert.Equal(new[] { "1", "2", "3", "locked" }, Host.Shown().Take(4));
		Click("Level 4");
		Assert.Equal("planet1", Level);
		Click("Level 3");
		Assert.Equal("tut_03", Level);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// planet2_level 4 opens levels up to 5, while level 6 shows locked with the disabled texture
	/// and ignores clicks.
	/// </summary>
	[Fact]
	public void PlanetTwoLaysOutItsGridLocksLevelsPastTheNextAndShowsTheMoney () {
		Host.Reset();
		Strings();
		PlayerPrefs.SetInt("planet2_level", 4);
		PlayerPrefs.SetInt("score", 1234);
		Host.Register("planet2", Planet2);
		Host.Load("planet2");
		Host.Step();
		Rect one = Find("Level 1").guiTexture.pixelInset, two = Find("Level 2").guiTexture.pixelInset, six = Find("Level 6").guiTexture.pixelInset;
		Assert.True(two.x > one.x && two.y == one.y);
		Assert.True(six.x == one.x && six.y < one.y);
		Assert.Equal("5", Find("Level 5 Text").guiText.text);
		Assert.Equal("locked", Find("Level 6 Text").guiText.text);
		Assert.Same(Scenes.disabled, Find("Level 6").guiTexture.texture);
		Assert.Contains("Total Money:1234", Host.Shown());
		Assert.Equal(new[] { "Weapon", "Upgrade" }, Host.Shown().Take(2));
		// A CenterPosTexture at column and row 2 lands right of and below one left on its
		// defaults.
		CenterPosTexture a = Scenes.Item("A", 0, 0).gameObject.AddComponent<CenterPosTexture>();
		CenterPosTexture b = Scenes.Item("B", 0, 0).gameObject.AddComponent<CenterPosTexture>();
		b.column = b.row = 2;
		Host.Step();
		Assert.True(b.guiTexture.pixelInset.x > a.guiTexture.pixelInset.x && b.guiTexture.pixelInset.y < a.guiTexture.pixelInset.y);
		Click("Level 6");
		Assert.Equal("planet2", Level);
		Click("Level 5");
		Assert.Equal("2_5", Level);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Start! on the level select loads planet1, and Start! on the under construction screen loads
	/// planet3.
	/// </summary>
	[Fact]
	public void LevelSelectMenuStartsPlanetOneAndUnderConstructionReloadsPlanetThree () {
		Host.Reset();
		Strings();
		new GameObject("Menu").AddComponent<LevelSelectMenu>();
		Host.Step();
		Assert.True(Host.ClickText("Start!"));
		Assert.Equal("planet1", Level);
		new GameObject("Soon").AddComponent<UnderConstructionController>().skin = new GUISkin();
		Host.Step();
		Assert.Contains("Under construction !!", Host.Shown());
		Assert.True(Host.ClickText("Start!"));
		Assert.Equal("planet3", Level);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Setting and ButtonControl both flip the same saved control value between 1 and 2. Sounds
	/// toggles the listener volume between 1 and 0 and saves 100 or 0.
	/// </summary>
	[Fact]
	public void SettingsSwapTheControlAndTheSoundsAndSaveThem () {
		Host.Reset();
		Strings();
		MainCameraScript.CONTROL = 2;
		PlayerPrefs.SetInt("control", 1);
		Setting s = new GameObject("Setting").AddComponent<Setting>();
		s.gameObject.AddComponent<AudioSource>();
		s.buttonControl = Rig.Item("Control", 0.2f, 0.6f, 200, 40); s.textControl = Scenes.Text("Control Text", 0.3f, 0.6f);
		s.buttonSounds = Rig.Item("Sounds", 0.2f, 0.3f, 200, 40); s.textSounds = Scenes.Text("Sounds Text", 0.3f, 0.3f);
		Host.Step();
		// CONTROL is 2 but the saved value is 1, and the screen shows SLIDEPAD, matching the saved
		// value.
		Assert.Equal("MOVEMENT CONTROL : SLIDEPAD", s.textControl.text);
		Assert.Equal(1, AudioListener.volume);
		MainCameraScript.CONTROL = 2; // the other screen first visited on a new start
		ButtonControl b = Rig.Item("Control 2", 0.6f, 0.6f, 200, 40).gameObject.AddComponent<ButtonControl>();
		b.gameObject.AddComponent<AudioSource>();
		b.text = Scenes.Text("Control 2 Text", 0.7f, 0.6f);
		Host.Step();
		Assert.Equal("Control: Slide Pad", b.text.text);
		Click("Control");
		Assert.Equal("MOVEMENT CONTROL : BUTTONS", s.textControl.text);
		Assert.Equal(2, PlayerPrefs.GetInt("control"));
		Click("Control 2");
		Assert.Equal("Control: Slide Pad", b.text.text);
		Assert.Equal(1, PlayerPrefs.GetInt("control"));
		Assert.Equal("SOUNDS : ENABLED", s.textSounds.text);
		Click("Sounds");
		Assert.Equal("SOUNDS : DISABLED", s.textSounds.text);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("sounds"));
		Click("Sounds");
		Assert.Equal("SOUNDS : ENABLED", s.textSounds.text);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(100, PlayerPrefs.GetInt("sounds"));
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Money trace: 14000 - 500 - 1500 - 750 - 2500 - 5000 - 1000 - 2000 = 750, which is the shown
	/// money and the saved score.
	/// </summary>
	[Fact]
	public void WeaponShopSellsUpgradesAndEquipsWithTheSavedMoney () {
		Host.Reset();
		Strings();
		PlayerPrefs.SetInt("score", 14000);
		Variables.previousScene = "planet2";
		UpgradeItems1 shop = Shop();
		Host.Step();
		Assert.Contains("14000", Host.Shown());
		Assert.True(Shows("Small Laser Gun"));
		Host.ClickText("Upgrade");
		Tap("Upgrade!"); // 500
		Click("Icon 2");
		Assert.Equal(shop.guiIcon2.pixelInset, shop.guiSelected.pixelInset);
		Assert.True(Shows("Rocket Launcher"));
		Host.ClickText("Buy"); // 1500
		Host.ClickText("Upgrade");
		Tap("Upgrade!"); // 750
		Click("Icon 3");
		Host.ClickText("Buy"); // 2500
		Host.ClickText("Equip");
		Host.ClickText("Slot 1");
		foreach (string icon in new[] { "Icon 4", "Icon 5", "Icon 6" }) { Click(icon); Host.ClickText("Buy"); } // 5000, 1000, 2000
		Assert.Contains("750", Host.Shown());
		Host.ClickText("Upgrade");
		Assert.Contains("Not enough money!", Host.Shown()); // the charger's upgrade costs 2000
		Tap("Upgrade!");
		Assert.Contains("Not enough money!", Host.Shown());
		// weapon1 is 3 after the flame was equipped into slot 1, and the life, jet and charger
		// purchases each save 1.
		Assert.Equal(new[] { 750, 1, 1, 0, 3, 2, 1, 1, 1 },
			Prefs("score", "weapon_level_1", "weapon_level_2", "weapon_level_3", "weapon1", "weapon2", "life", "jet", "charger"));
		Click("Back");
		Assert.Equal("planet2", Level);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// An old save holding only weapon2 = 2 is moved on first load, giving the level keys, weapon1
	/// and sync shown. A stored weapon_level_1 of 4 is displayed as level 5, the top, where Upgrade
	/// is no longer offered.
	/// </summary>
	[Fact]
	public void ShopMovesOldSavesToWeaponLevelsAndStopsUpgradesAtTheTop () {
		Host.Reset();
		Strings();
		PlayerPrefs.SetInt("weapon2", 2);
		Shop();
		Host.Step();
		Assert.Equal(new[] { 0, 0, 1, 2 }, Prefs("weapon_level_1", "weapon_level_2", "weapon1", "sync"));
		Assert.Contains("Upgrade", Host.Shown());
		PlayerPrefs.SetInt("weapon_level_1", 4);
		Host.Load("upgrade");
		Shop();
		Host.Step();
		Assert.True(Shows("Small Laser Gun  Level 5"));
		Assert.DoesNotContain("Upgrade", Host.Shown());
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Money trace: 8000 - 500 - 5000 - 1500 - 750 = 250. Dragging from y 150 to 250 and releasing
	/// scrolls the list, so the bottom marker gives way to the top one.
	/// </summary>
	[Fact]
	public void OlderShopUpgradesTheLaserBuysAndUpgradesTheRocketBuysALifeAndScrolls () {
		Host.Reset();
		Strings();
		Host.SetScreen(800, 400, 160);
		PlayerPrefs.SetInt("score", 8000);
		Scenes.MainCamera();
		UpgradeItems u = new GameObject("Shop").AddComponent<UpgradeItems>();
		u.skin = new GUISkin(); u.skinPopUp = new GUISkin();
		u.money = Scenes.Text("Money", 0.5f, 0.95f); u.status = Scenes.Text("Status", 0.5f, 0.9f);
		u.laser = Rig.Texture("laser"); u.rocket = Rig.Texture("rocket"); u.life = Rig.Texture("life");
		u.scrollTop = Rig.Texture("top"); u.scrollBottom = Rig.Texture("bottom");
		u.backButton = Back();
		Host.Step();
		Host.ClickText("Upgrade");
		Tap("Upgrade!"); // laser 500
		Host.ClickText("Buy"); // life 5000
		Host.ClickText("Buy"); // rocket 1500
		Host.ClickText("Upgrade"); // the rocket's, drawn after the laser's
		Tap("Upgrade!"); // 750
		Assert.True(Shows("Small Rocket Launcher Level 2 (EQUIPED)"));
		Assert.Equal(new[] { 250, 1, 2, 1, 1 }, Prefs("score", "weapon_level_1", "weapon2", "weapon_level_2", "life"));
		Assert.Contains(Host.Drawn, d => d.texture == u.scrollBottom);
		Host.Press(300, 150);
		Host.Step();
		Host.Press(300, 250);
		Host.Step();
		Host.Release();
		Host.Step();
		Assert.Contains(Host.Drawn, d => d.texture == u.scrollTop);
		Assert.DoesNotContain(Host.Drawn, d => d.texture == u.scrollBottom);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Pause sets timeScale to 0, and Resume, Restart and Main Menu each bring it back to 1. The
	/// weapon pop up equips the rocket into slot 1 and updates the switcher icon.
	/// </summary>
	[Fact]
	public void PauseStopsTimeResumesRestartsGoesToTheMenuAndEquipsABoughtWeapon () {
		Host.Reset();
		Strings();
		PlayerPrefs.SetInt("weapon_level_2", 0);
		Host.Register("2_1", PauseLevel);
		Host.Load("2_1");
		Host.Run(0.1f);
		Click("Pause");
		Host.Step();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(pauseItems, pauseItems.Select(n => Find(n + " Text").guiText.text));
		Click("Weapon");
		Assert.Contains("Slot 1", Host.Shown());
		Assert.Contains("Slot 2", Host.Shown());
		Assert.True(Host.ClickText("Change\nSlot 1"));
		Assert.True(Host.ClickText("Equip")); // the rocket
		WeaponSwitcher switcher = Find("Switch Weapon").GetComponent<WeaponSwitcher>();
		Assert.Equal(2, PlayerPrefs.GetInt("weapon1"));
		Assert.Same(switcher.rocket, switcher.weaponIcon.texture);
		Click("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.FindAll<PausePage>());

		GameObject player = Find("Player");
		Click("Pause");
		Host.Step();
		Click("Restart");
		Assert.Equal("2_1", Level);
		// Unity's overloaded == reports a destroyed object as null, so Restart must have replaced
		// the player with a new one.
		Assert.True(player == null && Find("Player") != null);
		Assert.Equal(1, Time.timeScale);

		MainCameraScript camera = Find("Main Camera").GetComponent<MainCameraScript>();
		camera.start = true;
		Click("Pause");
		Host.Step();
		Click("Main Menu");
		Assert.Equal("world", Level);
		// Main Menu also clears the camera's start flag before loading world.
		Assert.False(camera.start);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Changing slot 2 draws its two slot labels and Equip last. Equipping the flame saves weapon2
	/// as 3 and leaves slot 2 with zero energy, while WEAPON stays 1.
	/// </summary>
	[Fact]
	public void PauseWeaponPopUpFillsSlotTwoAndEmptiesItsEnergy () {
		Host.Reset();
		Strings();
		foreach (string key in new[] { "weapon_level_1", "weapon_level_2", "weapon_level_3" }) PlayerPrefs.SetInt(key, 0);
		PlayerPrefs.SetInt("weapon2", 2);
		Host.Register("2_1", PauseLevel);
		Host.Load("2_1");
		Host.Run(0.1f);
		Click("Pause");
		Host.Step();
		Click("Weapon");
		Assert.True(Host.ClickText("Change\nSlot 2"));
		Assert.Equal(new[] { "In\nSlot 1", "In\nSlot 2", "Equip" }, Host.Drawn.Skip(Host.Drawn.Count - 3).Select(d => d.text));
		Assert.True(Host.ClickText("Equip")); // the flame
		WeaponSwitcher switcher = Find("Switch Weapon").GetComponent<WeaponSwitcher>();
		Assert.Equal(3, PlayerPrefs.GetInt("weapon2"));
		Assert.Equal(3, switcher.weapon2.weapon);
		Assert.Equal(0, switcher.energy2.current);
		Assert.Equal(1, WeaponSwitcher.WEAPON);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Money trace: saved 1000 + score 120 + bonus 2 x 30 = 60 gives 1180. The next button stays
	/// disabled until the count, given four seconds here, has finished.
	/// </summary>
	[Fact]
	public void EndPageCountsTheBonusIntoTheSavedMoneyAndItsButtonsLoadTheirScreens () {
		Host.Reset();
		Strings();
		foreach (string[] b in new[] { new[] { "Next", "2_4" }, new[] { "Menu", "planet2" }, new[] { "Retry", "2_3" } }) {
			Host.Load("2_3");
			PlayerPrefs.SetInt("score", 1000);
			Health.HEALTH = 2;
			Score.SCORE = 120;
			GameObject prefab = Rig.EndPage();
			EndPage end = prefab.GetComponent<EndPage>();
			end.level = 3; end.nextAction = "2_4"; end.menuAction = "planet2";
			// The scene gets a copy, so each pass instantiates a freshly built prefab.
			Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
			Host.Step();
			Assert.Equal("Mission Completed!", Find("End Text").guiText.text);
			Assert.False(Find(b[0]).guiTexture.enabled);
			Host.Run(4);
			Assert.Equal(new[] { "120", "Bonus (health x level):2 x 30 ", "60", "1180" },
				new[] { "Score 1", "Score 2 Label", "Score 2", "Score 3" }.Select(n => Find(n).guiText.text));
			Assert.Equal(1180, PlayerPrefs.GetInt("score"));
			Click(b[0]);
			Assert.Equal(b[1], Level);
		}
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// A null nextAction gives the failed title with Next disabled, while a set one gives the
	/// completed title with Next enabled and loading it.
	/// </summary>
	[Fact]
	public void EndPageTitleFollowsTheNextAction () {
		Host.Reset();
		Strings();
		foreach (object[] c in new[] { new object[] { null, "Mission Failed!", false }, new object[] { "tut_02", "Mission Completed!", true } }) {
			Host.Load("tut_01");
			GameObject prefab = Rig.EndPage();
			prefab.GetComponent<EndPage>().nextAction = (string)c[0];
			Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
			Host.Step();
			Assert.Equal(c[1], Find("End Text").guiText.text);
			Assert.Equal(c[2], Find("Next").guiTexture.enabled);
		}
		// Clicks the page left by the last pass, whose nextAction is tut_02.
		Click("Next");
		Assert.Equal("tut_02", Level);
		// This page has no menuAction, so Menu quits the game.
		Host.Load("tut_01");
		GameObject page = Rig.EndPage();
		Object.Instantiate(page, Vector3.zero, Quaternion.identity);
		Host.Step();
		Click("Menu"); // no menu action: the game quits
		Assert.True(Host.Quitted);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Trace over 1.8 seconds: the camera at 90 per second reaches 162 and the planet at 45 per
	/// second reaches 81. Halfway through its one second, the arrow has moved its inset from (100,
	/// 50) to about (50, 25).
	/// </summary>
	[Fact]
	public void SmallScreenPartsShowBlinkMoveAndRotate () {
		Host.Reset();
		Debugging.TEXT = "fps 60";
		Scenes.Text("Debug", 0, 0).gameObject.AddComponent<Debugging>();
		ColorAnimation blink = Scenes.Item("Blink", 0, 0).gameObject.AddComponent<ColorAnimation>();
		blink.color1 = Color.red; blink.color2 = Color.blue; blink.time = 0.5f;
		VectorAnimation arrow = Rig.Item("Arrow", 0, 0, 10, 10).gameObject.AddComponent<VectorAnimation>();
		arrow.guiTexture.pixelInset = new Rect(100, 50, 10, 10);
		arrow.time = 1; arrow.color = Color.green;
		RotateCamera camera = new GameObject("Camera").AddComponent<RotateCamera>();
		camera.speed = 90;
		Planet planet = new GameObject("Planet").AddComponent<Planet>();
		planet.speed = 45;
		Host.Run(0.5f);
		Assert.Contains("fps 60", Host.Shown());
		Assert.InRange(arrow.guiTexture.pixelInset.x, 45, 55);
		Assert.InRange(arrow.guiTexture.pixelInset.y, 22, 28);
		Assert.Equal(Color.green, arrow.guiTexture.color);
		Host.Run(0.8f);
		// With a half second period the blink shows red at 1.3 seconds and blue at 1.8.
		Assert.Equal(Color.red, blink.guiTexture.color);
		Host.Run(0.5f);
		Assert.Equal(Color.blue, blink.guiTexture.color);
		Assert.InRange(camera.transform.eulerAngles.y, 157, 167);
		Assert.InRange(planet.transform.eulerAngles.y, 78, 84);
		// With stop set, the camera keeps the angle it had.
		camera.stop = true;
		Host.Run(0.5f);
		Assert.InRange(camera.transform.eulerAngles.y, 157, 167);
		Assert.Empty(Host.Errors);
	}
}
