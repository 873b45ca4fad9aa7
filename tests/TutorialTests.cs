// The four tutorials, the three stage directors of planet 1 and the planet-2 exit portal, played to their portals.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a scene with Rig and Host, then plays it by moving the player, firing or
/// sending IsHit. It checks the director's step, the objects it moves, the saved planet progress
/// and the scene the end page loads.
/// </summary>
public class TutorialTests {
	/// <summary>
	/// A new explosion prefab on each call, so each ball, bomb and portal has its own.
	/// </summary>
	static Transform Explosion() { return Rig.Prefab(new GameObject("Explosion")); }

	/// <summary>
	/// A stationary one-point ball on a 0.3 block; the tag defaults to Enemy, and the stage
	/// directors' key balls pass Keys.
	/// </summary>
	static BallUpdate Ball(Vector3 at, string tag = "Enemy") {
		BallUpdate b = Rig.Block("Ball", tag, at, new Vector3(0.3f, 0.3f, 0.3f), true).AddComponent<BallUpdate>();
		// Zero speed keeps the ball in place until a director sets currentSpeed, which the
		// tutorial 3 and stage one tests read back.
		b.currentSpeed = Vector3.zero;
		// One point per ball, so Score.SCORE counts kills: ten balls give 10 in tutorial 2.
		b.score = 1;
		b.explosion = Explosion();
		return b;
	}

	static BallUpdate[] Balls(int count, float z) {
		BallUpdate[] balls = new BallUpdate[count];
		// Balls stand in a row at height 3, one unit apart along z: Balls(10, -9) fills z = -9
		// through 0.
		for (int i = 0; i < count; i++) balls[i] = Ball(new Vector3(0, 3, z + i));
		return balls;
	}

	// a waiting bomb, far behind the player
	static BombUpdate Bomb(float z) {
		GameObject go = Rig.Block("Bomb", "Enemy", new Vector3(0, 0.3f, z), new Vector3(0.4f, 0.4f, 0.4f), true);
		go.AddComponent<Animation>();
		BombUpdate b = go.AddComponent<BombUpdate>();
		// Speed 0 holds the bomb until a director wakes it; minZ and maxZ bound it to half a unit
		// either side, so Bomb(-19) spans -19.5 to -18.5.
		b.speed = 0; b.minZ = z - 0.5f; b.maxZ = z + 0.5f;
		b.explosion = Explosion();
		return b;
	}

	/// <summary>
	/// A bare named object on the z axis; the directors move its transform toward the positions
	/// each test hands them.
	/// </summary>
	static Transform Thing(string name, float y, float z) { return Rig.Object(name, new Vector3(0, y, z)).transform; }

	/// <summary>
	/// Each portal is a unit block that gets a ParticleSpiralEffect first and then the portal
	/// component T.
	/// </summary>
	static T Portal<T>(Vector3 at) where T : Component {
		GameObject go = Rig.Block("Portal", "Untagged", at, Vector3.one, true);
		go.AddComponent<ParticleSpiralEffect>();
		return go.AddComponent<T>();
	}

	static PortalLevel Exit(Level l, int level, Vector3 at) {
		PortalLevel p = Portal<PortalLevel>(at);
		// The next action names the following level, so Exit(l, 3, ...) gives level4, as the
		// planet-two test expects.
		p.level = level; p.nextAction = "level" + (level + 1); p.portalExplode = Explosion(); p.endPage = l.endPage;
		return p;
	}

	/// <summary>
	/// Teleports the player, y defaulting to 0.5, and runs one step so the directors see the new
	/// position before any assert.
	/// </summary>
	static void Go(Level l, float z, float y = 0.5f) { l.player.transform.position = new Vector3(0, y, z); Host.Step(); }

	/// <summary>
	/// One step shows the intro text, then the STRING14 button must be found and clicked to begin.
	/// </summary>
	static void Start() { Host.Step(); Assert.True(Host.ClickText(MyString.STRING14)); }

	// as a shot would: the weapons send IsHit
	static void Kill(params Component[] enemies) {
		// Every enemy gets damage 10; the step afterwards lets deaths and director steps settle
		// before the caller checks them.
		foreach (Component e in enemies) e.SendMessage("IsHit", 10f);
		Host.Step();
	}

	// the player points at a world point and holds until done (the real laser or rocket flies)
	static void Fire(Vector3 at, Func<bool> done) {
		// The predicate checks done first, so no press is made once the target is gone; otherwise
		// it presses the target's screen point and sets SHOOT_TARGET to the world point, until
		// done or the limit of 10.
		Assert.True(Host.RunUntil(() => {
			if (done()) return true;
			Vector3 s = Camera.main.WorldToScreenPoint(at);
			Host.Press(s.x, s.y);
			PlayerShootControl.SHOOT_TARGET = at;
			return false;
		}, 10));
		// Releasing and zeroing SHOOT_TARGET keeps the press and the old target out of the
		// following steps.
		Host.Release();
		PlayerShootControl.SHOOT_TARGET = Vector3.zero;
	}

	/// <summary>
	/// Passes within 0.05 by default; the failure message names the object and where it stopped.
	/// </summary>
	static void Near(Vector3 target, Transform t, float within = 0.05f) { Assert.True(Vector3.Distance(target, t.position) < within, t.name + " at " + t.position); }

	// the player walks into the portal; the end page comes
	static EndPage Enter(Level l, Component portal) {
		// Putting the player on the portal centre triggers it; the end page must appear within 3,
		// and one more step runs before the checks.
		l.player.transform.position = portal.transform.position;
		Assert.True(Host.RunUntil(() => Host.FindAll<EndPage>().Count > 0, 3));
		Host.Step();
		// Unity's overloaded == makes a destroyed player compare equal to null.
		Assert.True(l.player == null);
		Assert.Contains(MyString.STRING109, Host.Shown());
		return Host.FindAll<EndPage>()[0];
	}

	static void Next(EndPage end, string level) {
		// Clicks the end page's next button, expecting that scene loaded and no logged errors.
		Host.Click(end.btnNext.guiTexture);
		Assert.Equal(level, Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	static GameObject Arrow(string name) {
		// A 64 by 64 GUI item with a VectorAnimation of time 1; tutorial 1 expects both such
		// arrows destroyed once it starts.
		GUITexture t = Rig.Item(name, 1, 0, 64, 64);
		t.gameObject.AddComponent<VectorAnimation>().time = 1;
		return t.gameObject;
	}

	[Fact]
	public void Tutorial1WalksThroughItsPortalsShootsFourBallsAndOpensTut02 () {
		Host.Reset();
		Level l = Rig.Level();
		WeaponSwitcher.WEAPON = 1;
		// The four tutorial balls are shot through Fire with weapon 1, so the laser prefab carries
		// LaserForTutorial.
		l.shoot.laserPrefab.gameObject.AddComponent<LaserForTutorial>();
		Tutorial1 t = new GameObject("Tutorial 1").AddComponent<Tutorial1>();
		t.skin = new GUISkin();
		t.player = l.player;
		t.texLeft = Rig.Item("Left Pad", 0, 0); t.texRight = Rig.Item("Right Pad", 1, 0);
		t.arrow = Arrow("Arrow"); t.arrow2 = Arrow("Arrow 2");
		// Arrow 3 starts hidden; it is shown when the player comes back to z 0 and destroyed by
		// the STRING10 click.
		t.arrow3 = Rig.Item("Arrow 3", 0, 1, 64, 64).gameObject; t.arrow3.guiTexture.enabled = false;
		t.rectangle = Rig.Item("Rectangle", 1, 0).gameObject; t.rectangle2 = Rig.Item("Rectangle 2", 0, 0).gameObject;
		t.ball = Host.Prefab(Ball(Vector3.zero).gameObject);
		PortalTutorial1[] portals = new PortalTutorial1[3];
		// Portals stand at z 5, -3 and -6, the middle one raised to 2.5; entering one sets t.step
		// to its step value, 3, 4 or 5 by index.
		float[] z = { 5, -3, -6 };
		for (int i = 0; i < 3; i++) {
			portals[i] = Portal<PortalTutorial1>(new Vector3(0, i == 1 ? 2.5f : 0.5f, z[i]));
			portals[i].tutorial = t; portals[i].step = i + 3; portals[i].portalExplode = Explosion(); portals[i].endPage = l.endPage.transform;
		}
		portals[2].lastPortal = true;
		t.portal3 = portals[2].gameObject;
		// The last portal starts inactive and is activated only after all four balls die.
		t.portal3.active = false;

		Host.Step();
		Assert.Contains(MyString.STRING3 + MyString.STRING1 + MyString.STRING4, Host.Shown());
		Assert.True(Host.ClickText(MyString.STRING10));
		Assert.Contains(MyString.STRING5, Host.Shown());
		Assert.True(Host.ClickText(MyString.STRING14));
		// Clicking start turns the camera on and destroys both arrows and both rectangles.
		Assert.True(l.camera.start && t.arrow == null && t.arrow2 == null && t.rectangle == null && t.rectangle2 == null);
		Assert.Contains(MyString.STRING6, Host.Shown());

		Go(l, 5);
		Assert.Equal(3, t.step);
		// Entering portal 0 raises its spiral spawn rate to 100, and within 2.1 the portal is
		// destroyed.
		Assert.Equal(100, portals[0].GetComponent<ParticleSpiralEffect>().spawnRate);
		Host.Run(2.1f);
		Assert.True(portals[0] == null);
		Assert.Contains(MyString.STRING8, Host.Shown());
		Go(l, -3, 2.5f);
		Assert.Equal(4, t.step);
		Go(l, 0);
		Assert.False(l.camera.start);
		Assert.True(t.arrow3.guiTexture.enabled);
		Assert.Contains(MyString.STRING9, Host.Shown());
		Assert.True(Host.ClickText(MyString.STRING10));
		Assert.True(t.arrow3 == null);
		Assert.Contains(MyString.STRING11, Host.Shown());

		Assert.Equal(4, Host.FindAll<BallTutorial>().Count);
		// Balls are fired at one at a time, and Fire waits until each is destroyed.
		foreach (BallTutorial b in Host.FindAll<BallTutorial>()) Fire(b.transform.position, () => b == null);
		Host.Step();
		Assert.Equal(4, Score.SCORE);
		// With all four dead the game pauses at timeScale 0; clicking OK sets step 7 and restores
		// timeScale 1.
		Assert.Equal(0, Time.timeScale);
		Assert.True(t.portal3.active);
		Assert.Contains(MyString.STRING12, Host.Shown());
		Assert.True(Host.ClickText("OK!"));
		Assert.Equal(7, t.step);
		Assert.Equal(1, Time.timeScale);

		EndPage end = Enter(l, portals[2]);
		// Tutorial 1 stores planet1_level 1; tutorials 2, 3 and 4 store 2, 3 and 4.
		Assert.Equal(1, PlayerPrefs.GetInt("planet1_level"));
		Next(end, "tut_02");
	}

	[Fact]
	public void Tutorial2PortalWantsTenRedBallsThenOpensTut03 () {
		Host.Reset();
		Level l = Rig.Level();
		Tutorial2 t = new GameObject("Tutorial 2").AddComponent<Tutorial2>();
		t.skin = new GUISkin(); t.mainCamera = l.camera;
		t.guiScore = GameObject.Find("GUI Score");
		// The score text starts hidden, and starting the tutorial must enable it.
		t.guiScore.guiText.enabled = false;
		BallUpdate[] balls = Balls(10, -9);
		PortalTutorial2 p = Portal<PortalTutorial2>(new Vector3(0, 0.5f, 8));
		p.tutorial = t; p.portalExplode = Explosion(); p.endPage = l.endPage;
		p.info = Scenes.Text("Info", 0.5f, 0.5f);
		p.info.enabled = false;

		Host.Step();
		Assert.Contains(MyString.STRING13, Host.Shown());
		Start();
		// Starting also destroys the Tutorial2 component itself.
		Assert.True(t == null && l.camera.start && GameObject.Find("GUI Score").guiText.enabled);

		// Reaching the portal with balls still alive shows STRING106 for under 3.1 and neither
		// removes the player nor uses up the portal.
		Go(l, 8);
		Assert.Contains(MyString.STRING106, Host.Shown());
		Host.Run(3.1f);
		Assert.DoesNotContain(MyString.STRING106, Host.Shown());
		Assert.True(l.player != null && p != null);

		Go(l, 0);
		// Once all ten are dead, score 10, the same portal ends the level.
		Kill(balls);
		Assert.Equal(10, Score.SCORE);
		EndPage end = Enter(l, p);
		Assert.Equal(2, PlayerPrefs.GetInt("planet1_level"));
		Next(end, "tut_03");
	}

	[Fact]
	public void Tutorial3MovesItsWallsAsTheWavesOfBallsDieThenOpensTut04 () {
		Host.Reset();
		Level l = Rig.Level();
		Tutorial3 t = new GameObject("Tutorial 3").AddComponent<Tutorial3>();
		t.skin = new GUISkin(); t.player = l.player.transform; t.mainCamera = l.camera;
		BallUpdate[] b = Balls(10, -6);
		t.ball1 = b[0]; t.ball2 = b[1]; t.ball3 = b[2]; t.ball4 = b[3]; t.ball5 = b[4];
		t.ball6 = b[5]; t.ball7 = b[6]; t.ball8 = b[7]; t.ball9 = b[8]; t.ball10 = b[9];
		// Wall 1 closes at its own start position; its open position lies two units higher.
		t.wall1 = Thing("Wall 1", 1, -3.75f); t.wall1Close = t.wall1.position; t.wall1Open = new Vector3(0, 3, -3.75f);
		t.wall2 = Thing("Wall 2", 1, 6); t.wall2Pos = new Vector3(0, 3, 6);
		t.wall3 = Thing("Wall 3", 1, 8); t.wall3Pos = new Vector3(0, 3, 8);
		t.land1 = Thing("Land 1", -2, 10); t.land1Pos = new Vector3(0, 0, 10);
		t.wall4 = Thing("Wall 4", 1, 11); t.wall4Pos = new Vector3(0, 3, 11);
		PortalTutorial3 p = Portal<PortalTutorial3>(new Vector3(0, 0.5f, 12));
		p.portalExplode = Explosion(); p.endPage = l.endPage;

		Host.Step();
		Assert.Contains(MyString.STRING15, Host.Shown());
		Start();
		Assert.True(l.camera.start);
		Assert.DoesNotContain(MyString.STRING15, Host.Shown());

		// Killing ball 1 and standing at z -5 opens wall 1 within a second; stepping back to z 0
		// closes it again and starts ball 2 at +0.5 in z.
		Kill(b[0]);
		Go(l, -5);
		Host.Run(1);
		Near(t.wall1Open, t.wall1);
		Go(l, 0);
		Assert.True(Host.RunUntil(() => b[1].currentSpeed.z == 0.5f, 2));
		Near(t.wall1Close, t.wall1, 0.2f);
		Kill(b[1]);
		Host.Run(0.1f);
		// Each kill releases the next wave: ball 3 at -0.5, then balls 4 and 5 at -0.5 and +0.5,
		// then balls 6 to 10 at 0.5 either way, while wall 2 has not moved.
		Assert.Equal(-0.5f, b[2].currentSpeed.z);
		Kill(b[2]);
		Host.Run(0.1f);
		Assert.Equal(new float[] { -0.5f, 0.5f }, new float[] { b[3].currentSpeed.z, b[4].currentSpeed.z });
		Kill(b[3], b[4]);
		Host.Run(0.1f);
		// b[5..] is the C# range of indices 5 to 9, the last five balls.
		Assert.All(b[5..], x => Assert.Equal(0.5f, Mathf.Abs(x.currentSpeed.z)));
		Assert.Equal(new Vector3(0, 1, 6), t.wall2.position);
		Kill(b[5..]);

		// Waiting up to 40 for wall 4 to arrive also leaves walls 2 and 3 and land 1 at their
		// targets.
		Assert.True(Host.RunUntil(() => Vector3.Distance(t.wall4.position, t.wall4Pos) < 0.03f, 40));
		Near(t.wall2Pos, t.wall2); Near(t.wall3Pos, t.wall3); Near(t.land1Pos, t.land1);
		Assert.Equal(10, Score.SCORE);
		EndPage end = Enter(l, p);
		Assert.Equal(3, PlayerPrefs.GetInt("planet1_level"));
		Next(end, "tut_04");
	}

	[Fact]
	public void Tutorial4SwitchesToTheRocketBlastsTheBallsBehindTheWallThenOpensTheWorld () {
		Host.Reset();
		Level l = Rig.Level();
		// The switcher's texture is enabled so clicking it reaches the switcher.
		l.switcher.guiTexture.enabled = true;
		Tutorial4 t = new GameObject("Tutorial 4").AddComponent<Tutorial4>();
		t.skin = new GUISkin(); t.player = l.player.transform; t.mainCamera = l.camera; t.switchWeapon = l.switcher;
		t.arrow1 = Rig.Item("Arrow", 0, 1, 64, 64);
		// Wall 1 is 3 high and 0.2 thick at z 3, with balls 1 and 2 just behind it at z 3.3 and
		// ball 3 further back at z 5.
		t.wall1 = Rig.Block("Wall 1", "Wall", new Vector3(0, 1.5f, 3), new Vector3(1, 3, 0.2f)).transform;
		t.wall1Pos = new Vector3(0, 4.5f, 3);
		t.ball1 = Ball(new Vector3(0, 0.8f, 3.3f)).transform;
		t.ball2 = Ball(new Vector3(0, 1.2f, 3.3f)).transform;
		BallUpdate ball3 = Ball(new Vector3(0, 0.8f, 5));
		t.land1 = Thing("Land 1", -1.5f, 6); t.land1Pos = new Vector3(0, -0.5f, 6);
		PortalTutorial3 p = Portal<PortalTutorial3>(new Vector3(0, -0.5f, 6));
		p.level = 4; p.portalExplode = Explosion(); p.endPage = l.endPage;
		t.portal = p.transform;

		Host.Step();
		Assert.Contains(MyString.STRING17, Host.Shown());
		// Weapon 2 must be configured on the switcher; start leaves WEAPON at 1, and one click
		// switches it to 2 and shows STRING16.
		Assert.Equal(2, l.switcher.weapon2.weapon);
		Start();
		Assert.True(l.camera.start && t.arrow1 == null);
		Assert.Equal(1, WeaponSwitcher.WEAPON);
		Host.Click(l.switcher.guiTexture);
		Assert.Equal(2, WeaponSwitcher.WEAPON);
		Assert.Contains(MyString.STRING16, Host.Shown());

		// Aiming at z 2.9, just in front of the wall, must still destroy both balls behind it,
		// scoring 2.
		Fire(new Vector3(0, 0.8f, 2.9f), () => t.ball1 == null && t.ball2 == null);
		Assert.Equal(2, Score.SCORE);
		Host.Run(0.5f);
		// Half a unit later the wall has risen above 3 while the portal stays at -0.5; only
		// killing ball 3 lifts the portal past 0.45 and raises land 1.
		Assert.True(t.wall1.position.y > 3 && p.transform.position.y == -0.5f);
		Fire(ball3.transform.position, () => ball3 == null);
		Near(t.wall1Pos, t.wall1);
		Assert.True(Host.RunUntil(() => p.transform.position.y > 0.45f, 5));
		Near(t.land1Pos, t.land1);
		EndPage end = Enter(l, p);
		Assert.Equal(4, PlayerPrefs.GetInt("planet1_level"));
		// The last tutorial's next button loads world rather than a tut scene.
		Next(end, "world");
	}

	[Fact]
	public void StageOneDirectorWakesBombsRaisesTheLandOpensBothWallsForTheBalls () {
		Host.Reset();
		Level l = Rig.Level();
		StageOneDirector d = new GameObject("Director").AddComponent<StageOneDirector>();
		d.skin = new GUISkin(); d.mainCamera = l.camera; d.player = l.player.transform;
		// Five waiting bombs at z -19 to -15.
		d.bomb0_0 = Bomb(-19); d.bomb0_1 = Bomb(-18); d.bomb1 = Bomb(-17); d.bomb2 = Bomb(-16); d.bomb3 = Bomb(-15);
		BallUpdate[] b = Balls(6, 10);
		d.ball1 = b[0]; d.ball2 = b[1]; d.ball3 = b[2]; d.ball4 = b[3]; d.ball5 = b[4]; d.ball6 = b[5];
		d.land1 = Thing("Land 1", -2, 6); d.land1FinalPos = new Vector3(0, 1, 6);
		d.wall1 = Thing("Wall 1", 1, 9); d.wall1FinalPos = new Vector3(0, 3, 9);
		d.wall2 = Thing("Wall 2", 1, 16); d.wall2FinalPos = new Vector3(0, 3, 16);
		PortalLevel p = Exit(l, 1, new Vector3(0, 0.5f, 17));

		Host.Step();
		Assert.Contains(MyString.STRING18, Host.Shown());
		Start();
		Assert.True(l.camera.start);
		// Start wakes only bombs 0_0 and 0_1 at 0.2; bomb 1 waits for z 1, and bombs 2 and 3 for z
		// 4.5 at height 2, not 0.5.
		Assert.Equal(new float[] { 0.2f, 0.2f, 0 }, new float[] { d.bomb0_0.speed, d.bomb0_1.speed, d.bomb1.speed });
		Go(l, 1);
		Assert.Equal(0.2f, d.bomb1.speed);
		Go(l, 4.5f);
		Assert.Equal(0, d.bomb2.speed);
		Go(l, 4.5f, 2);
		Assert.Equal(new float[] { 0.2f, 0.2f }, new float[] { d.bomb2.speed, d.bomb3.speed });
		Go(l, 6);
		Host.Run(2);
		Near(d.land1FinalPos, d.land1);

		// Touching z 8.5 and retreating to 7.5 leaves wall 1 at its start; returning to 8.5 raises
		// it by step 11, with all six balls moving and wall 2 still closed until they die.
		Go(l, 8.5f);
		Host.Run(0.1f);
		Go(l, 7.5f);
		Host.Run(1.5f);
		Near(new Vector3(0, 1, 9), d.wall1);
		Go(l, 8.5f);
		Assert.True(Host.RunUntil(() => d.step == 11, 10));
		Near(d.wall1FinalPos, d.wall1, 0.1f);
		Assert.All(b, x => Assert.NotEqual(0, x.currentSpeed.z));
		Assert.Equal(new Vector3(0, 1, 16), d.wall2.position);
		Kill(b);
		Host.Run(2);
		Near(d.wall2FinalPos, d.wall2);
		Enter(l, p);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StageTwoDirectorDropsTheLandRainsBallsThenOpensTheWallForTheYellowKeys () {
		Host.Reset();
		Level l = Rig.Level();
		l.player.transform.position = new Vector3(0, 0.5f, -6);
		StageTwoDirector d = new GameObject("Director").AddComponent<StageTwoDirector>();
		d.skin = new GUISkin(); d.mainCamera = l.camera; d.player = l.player.transform;
		BombUpdate[] bombs = new BombUpdate[8];
		// Eight waiting bombs at z -19 to -12.
		for (int i = 0; i < 8; i++) bombs[i] = Bomb(-19 + i);
		d.bomb1 = bombs[0]; d.bomb2 = bombs[1]; d.bomb3 = bombs[2]; d.bomb4 = bombs[3];
		d.bomb5 = bombs[4]; d.bomb6 = bombs[5]; d.bomb7 = bombs[6]; d.bomb8 = bombs[7];
		d.ballPrefab = Rig.Prefab(Ball(Vector3.zero).gameObject);
		d.ballYellowPrefab = Rig.Prefab(Ball(Vector3.zero, "Keys").gameObject);
		d.land1 = Thing("Land 1", 0, 1.5f); d.land1FinalPos = new Vector3(0, -3, 1.5f);
		d.land2 = Thing("Land 2", -3, 12); d.land2FinalPos = new Vector3(0, 0, 12);
		d.wall1 = Thing("Wall 1", 1, 15); d.wall1FinalPos = new Vector3(0, 3, 15);
		PortalLevel p = Exit(l, 2, new Vector3(0, 0.5f, 16));

		Host.Step();
		Assert.Contains(MyString.STRING19, Host.Shown());
		Start();
		Assert.Equal(0, d.bomb1.speed);
		Go(l, -3);
		// At z -3 the first six bombs wake at 0.4, and within a second land 1 starts sinking.
		Assert.All(bombs[..6], x => Assert.Equal(0.4f, x.speed));
		Host.Run(1);
		Assert.True(d.land1.position.y < -0.1f);
		Go(l, 3.5f);
		Go(l, 10);
		Assert.True(Host.RunUntil(() => d.step == 3, 2));
		// By step 3 land 1 is back near y 0, not at its -3 final position, and the shoot control's
		// fallLimit is -4.5.
		Near(new Vector3(0, 0, 1.5f), d.land1, 0.1f);
		Assert.Equal(-4.5f, l.shoot.fallLimit);
		Host.Run(3.5f);
		// Counting by tag leaves out the yellow Keys balls, so twelve are the rained enemy balls.
		Assert.Equal(12, Host.FindAll<BallUpdate>().FindAll(x => x.tag == "Enemy").Count);
		Go(l, 14);
		Assert.True(Host.RunUntil(() => d.step == 5, 5));
		Near(d.land2FinalPos, d.land2, 0.01f);
		Assert.Equal(new float[] { 0.3f, 0.3f }, new float[] { d.bomb7.speed, d.bomb8.speed });

		Assert.True(Host.RunUntil(() => {
			// Every Keys object is hit with 1 each frame, including ones spawned later, until step
			// 7.
			foreach (GameObject key in GameObject.FindGameObjectsWithTag("Keys")) key.SendMessage("IsHit", 1f);
			return d.step == 7;
		}, 10));
		Near(d.wall1FinalPos, d.wall1);
		Enter(l, p);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StageThreeDirectorOpensTheWallForTheKeysRaisesTheLandsAndBringsThePortal () {
		Host.Reset();
		Level l = Rig.Level();
		l.player.transform.position = new Vector3(0, 0.5f, -3);
		StageThreeDirector d = new GameObject("Director").AddComponent<StageThreeDirector>();
		d.skin = new GUISkin(); d.mainCamera = l.camera; d.player = l.player.transform;
		d.bomb1 = Bomb(-19); d.bomb2 = Bomb(-18); d.bomb5 = Bomb(-17); d.bomb6 = Bomb(-16);
		d.bomb7 = Bomb(-14).transform;
		BallUpdate[] keys = { Ball(new Vector3(0, 3, 1), "Keys"), Ball(new Vector3(0, 3, 2), "Keys"), Ball(new Vector3(0, 3, 3), "Keys") };
		d.key1_1 = keys[0].transform; d.key1_2 = keys[1].transform; d.key1_3 = keys[2].transform;
		d.wall1 = Thing("Wall 1", 1, -2); d.wall1FinalPos = new Vector3(0, 3, -2);
		d.land1 = Thing("Land 1", -2, 8); d.land1FinalPos = new Vector3(0, 0, 8);
		d.land2 = Thing("Land 2", 0, -14); d.land2FinalPos = new Vector3(0, 0, -12);
		d.land3 = Thing("Land 3", -2, 12); d.land3FinalPos = new Vector3(0, 0, 12);
		PortalLevel p = Exit(l, 3, new Vector3(0, -1.5f, 12));
		d.portal = p.transform;

		Host.Step();
		Assert.Contains(MyString.STRING20, Host.Shown());
		Start();
		Assert.Equal(new float[] { 0.4f, 0.4f }, new float[] { d.bomb1.speed, d.bomb2.speed });
		// Killing the three keys opens wall 1 by step 3, and walking to z 0 closes it again by
		// step 4.
		Kill(keys);
		Assert.True(Host.RunUntil(() => d.step == 3, 3));
		Near(d.wall1FinalPos, d.wall1, 0.01f);
		Go(l, 0);
		Assert.True(Host.RunUntil(() => d.step == 4, 3));
		Near(new Vector3(0, 1, -2), d.wall1, 0.01f);
		Go(l, 6);
		// From z 6, step 7 brings lands 1 and 2 into place, moves bomb 7 to z -12 and sets it
		// following the player at 0.3, with bombs 5 and 6 at 0.3.
		Assert.True(Host.RunUntil(() => d.step == 7, 10));
		Near(d.land1FinalPos, d.land1, 0.01f);
		Near(d.land2FinalPos, d.land2, 0.01f);
		// xUnit's precision argument 1 compares after rounding to one decimal place.
		Assert.Equal(-12, d.bomb7.position.z, 1);
		Assert.Equal(new float[] { 0.3f, 0.3f }, new float[] { d.bomb5.speed, d.bomb6.speed });
		BombUpdate last = d.bomb7.GetComponent<BombUpdate>();
		Assert.True(last.isFollowPlayer && last.speed == 0.3f);
		Kill(d.bomb5, d.bomb6, last);
		// Killing bombs 5, 6 and 7 reaches step 9, raising land 3 and lifting the portal from -1.5
		// to 0.5.
		Assert.True(Host.RunUntil(() => d.step == 9, 10));
		Near(d.land3FinalPos, d.land3, 0.01f);
		Near(new Vector3(0, 0.5f, 12), p.transform, 0.01f);
		Enter(l, p);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PlanetTwoPortalRecordsTheLevelAndCountsTheScoreTable () {
		Host.Reset();
		Level l = Rig.Level();
		// Stored progress is level 2 and total score 100; clearing level 3 must raise
		// planet2_level to 3.
		PlayerPrefs.SetInt("planet2_level", 2);
		PlayerPrefs.SetInt("score", 100);
		PortalLevel p = Exit(l, 3, new Vector3(0, 0.5f, 5));
		Host.Step();
		Score.SCORE = 25;
		EndPage end = Enter(l, p);
		Assert.Equal(3, PlayerPrefs.GetInt("planet2_level"));
		Assert.Equal(new object[] { 3, "level4", "planet2" }, new object[] { end.level, end.nextAction, end.menuAction });
		// Both end page buttons start hidden.
		Assert.False(end.btnNext.guiTexture.enabled || end.btnMenu.guiTexture.enabled);

		Host.Run(4);
		// After 4 the table reads 25 for the level score, 90 for level 3 times 30 as the label
		// shows, and 215 = 100 stored + 25 + 90, which is saved back as score.
		Assert.Equal(new[] { "25", "90", "215" }, new[] { end.score1.text, end.score2.text, end.score3.text });
		Assert.Equal(MyString.STRING75 + "3 x 30 ", end.score2text.text);
		Assert.Equal(215, PlayerPrefs.GetInt("score"));
		// The menu button loads planet2, the menu action recorded on the end page.
		Host.Click(end.btnMenu.guiTexture);
		Assert.Equal("planet2", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}
}
