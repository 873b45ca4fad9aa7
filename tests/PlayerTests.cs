// The player in a level (Rig.Level): MainCameraScript aims, the controllers and Joystick pads move, PlayerShootControl
// shoots, WeaponSwitcher, Health, Score and TouchButtons run the HUD; and the older PlayerControl.
using UnityEngine;
using Xunit;

public class PlayerTests {
	/// <summary>
	/// Resets two statics that outlive a test, builds a level in the given control mode, steps
	/// once, then sets the camera's start flag so input counts without a story being clicked.
	/// </summary>
	static Level Play(int control = 0) {
		MainCameraScript.POINTER_CONSUMED = false;
		WeaponSwitcher.FINGER_ID = -1;
		Level l = Rig.Level(control);
		Host.Step();
		l.camera.start = true;
		return l;
	}

	// the screen point where the world point (on the player's plane) is seen
	static Vector3 At(float z) { return Camera.main.WorldToScreenPoint(new Vector3(0, 0.8f, z)); }
	/// <summary>
	/// Press(3) aims three units ahead of the player at the arm's height of 0.8.
	/// </summary>
	static void Press(float z) { Vector3 p = At(z); Host.Press(p.x, p.y); }
	/// <summary>
	/// A HUD item's on-screen rectangle, found by object name.
	/// </summary>
	static Rect Screen(string name) { return GameObject.Find(name).guiTexture.GetScreenRect(); }
	/// <summary>
	/// u and v are fractions across the item's rectangle, so (0.95, 0.5) is near its right edge at
	/// mid height.
	/// </summary>
	static void Touch(int finger, string name, float u, float v) { Rect r = Screen(name); Host.Touch(finger, r.x + r.width * u, r.y + r.height * v); }
	/// <summary>
	/// Counts live objects whose name is exactly name, such as a prefab's clones.
	/// </summary>
	static int Count(string name) { return Host.Objects().FindAll(go => go.name == name).Count; }

	[Fact]
	public void APressAheadFiresTheWeaponFromTheArmWhileThereIsEnergy () {
		Host.Reset();
		Level l = Play();
		// One press spawns a laser at the arm pointing along +z and leaves the energy between 80
		// and 80.2.
		Press(3);
		Host.Step();
		Transform laser = GameObject.Find("Laser(Clone)").transform;
		Assert.Equal(l.arm.transform.position, laser.position);
		Assert.True(laser.forward.z > 0.99f);
		Assert.InRange(l.energy.current, 80, 80.2f);
		Host.Release();
		Host.Run(1.2f);
		Assert.Equal(0, Count("Laser(Clone)"));

		// With 10 energy a press fires nothing; within a second the energy climbs to about 16, and
		// a laser follows within two more seconds.
		l.energy.current = 10;
		Press(3);
		Host.Run(1);
		Assert.Equal(0, Count("Laser(Clone)"));
		Assert.InRange(l.energy.current, 15.5f, 16.5f);
		Assert.True(Host.RunUntil(() => Count("Laser(Clone)") == 1, 2));

		Host.Reset();
		// The weapon1 pref picks the primary weapon: 2 fires a rocket and 3 a flame.
		PlayerPrefs.SetInt("weapon1", 2);
		Play();
		Press(3);
		Host.Step();
		Assert.Equal(1, Count("Rocket(Clone)"));

		Host.Reset();
		PlayerPrefs.SetInt("weapon1", 3);
		l = Play();
		Press(3);
		Host.Run(1);
		// The flame exists only while the press is held; held long enough, the bar switches to
		// energyBad at 29 to 30 energy with the flame still out.
		Assert.Equal(1, Count("Flame(Clone)"));
		Host.Release();
		Host.Step();
		Assert.Equal(0, Count("Flame(Clone)"));
		Press(3);
		Assert.True(Host.RunUntil(() => l.energy.guiTexture.texture == l.energyBad, 10));
		Assert.InRange(l.energy.current, 29, 30);
		Assert.Equal(1, Count("Flame(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ThePlayerWalksAndJumpsInEachControlModeAndDiesBelowTheFallLimit () {
		for (int control = 0; control < 3; control++) {
			Host.Reset();
			Level l = Play(control);
			PlayerController walker = l.player.GetComponent<PlayerController>();
			Transform player = l.player.transform;
			// Control 0 walks with the Horizontal axis and jumps with the Jump button. Control 1
			// uses the right side and then the top-right of the left pad, and control 2 uses the
			// left pad and the right jump button.
			if (control == 0) Host.SetAxis("Horizontal", 1); else Touch(0, "Left Pad", 0.95f, 0.5f);
			Host.Run(0.5f);
			// Half a second of walking covers 1.2 to 1.6 units, and the camera trails the player
			// in z by at most 0.1.
			Assert.InRange(player.position.z, 1.2f, 1.6f);
			Assert.True(walker.IsGrounded());
			Assert.InRange(l.camera.transform.position.z - player.position.z, -0.1f, 0);
			if (control == 0) Host.SetButton("Jump", true);
			else if (control == 1) Touch(0, "Left Pad", 0.95f, 0.95f);
			else Touch(1, "Right Jump", 0.5f, 0.5f);
			Host.Run(0.2f);
			Assert.True(player.position.y > 1.2f);
			Assert.False(walker.IsGrounded());
			Assert.True(Host.RunUntil(walker.IsGrounded, 1));
			// After landing, the player is back at y 0.5, with its box resting on the ground's
			// top.
			Assert.Equal(0.5f, player.position.y, 3);
			Assert.Equal(0, Count("Laser(Clone)"));
			Assert.Empty(Host.Errors);
		}

		// the pivot at the feet: walk off the ground's end, fall no longer grounded, and die below the limit
		Host.Reset();
		Level feet = Rig.Level();
		// The ground spans z -20 to 20. Starting at 17.5 with the collider raised half a unit puts
		// the feet at the pivot, so the player stands at y 0.
		feet.player.transform.position = new Vector3(0, 0, 17.5f);
		feet.player.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		Host.Step();
		feet.camera.start = true;
		Host.SetAxis("Horizontal", 1);
		Host.Run(0.5f);
		Assert.InRange(feet.player.transform.position.z, 18.7f, 19.1f);
		Assert.Equal(0, feet.player.transform.position.y, 3);
		Assert.True(feet.shoot.isGrounded);
		// After 0.6 seconds more the player is below 0 and no longer grounded; a second after that
		// it is gone and one end page has been spawned.
		Host.Run(0.6f);
		Assert.True(feet.player.transform.position.y < 0);
		Assert.False(feet.shoot.isGrounded);
		Host.Run(1);
		Assert.Null(GameObject.Find("Player"));
		Assert.Equal(1, Count("End Page(Clone)"));
	}

	[Fact]
	public void TheSwitchIconSwapsTheTwoWeaponsOfThePrefsAndTheirEnergies () {
		Host.Reset();
		// weapon2 set to 2 gives a second weapon, the rocket, and the switch icon must show. With
		// these level and charger prefs the energy steps are expected to be 9 and 2.7.
		PlayerPrefs.SetInt("weapon2", 2);
		PlayerPrefs.SetInt("weapon_level_1", 4);
		PlayerPrefs.SetInt("weapon_level_2", 0);
		PlayerPrefs.SetInt("charger", 2);
		Level l = Play();
		Assert.True(l.switcher.guiTexture.enabled);
		Assert.Equal(l.switcher.laser, l.switcher.weaponIcon.texture);
		Assert.Equal(9, l.energy.step);
		Press(3);
		Host.Step();
		Host.Release();
		Host.Step();
		// Switching after one laser shot gives the rocket a full 100, and the laser's remaining
		// charge of about 80 moves to energy2; switching back restores it to energy.
		Host.Click(l.switcher.guiTexture);
		Assert.Equal(1, Count("Laser(Clone)"));
		Assert.Equal(2, WeaponSwitcher.WEAPON);
		Assert.Equal(l.switcher.rocket, l.switcher.weaponIcon.texture);
		Assert.Equal(100, l.energy.max);
		Assert.Equal(100, l.energy.current);
		Assert.InRange(l.energy2.current, 80, 80.5f);
		Assert.Equal(2.7f, l.energy2.step, 3);
		Host.Click(l.switcher.guiTexture);
		Assert.Equal(1, WeaponSwitcher.WEAPON);
		Assert.InRange(l.energy.current, 80, 81);
		Assert.Empty(Host.Errors);

		Host.Reset();
		// After a reset that does not set weapon2, the switch icon stays hidden.
		Assert.False(Play().switcher.guiTexture.enabled);
	}

	[Fact]
	public void HitsLowerTheHealthShownAndAtZeroThePlayerExplodesIntoTheEndPage () {
		Host.Reset();
		// With the life pref at 1 the HUD shows x 4; a hit of 1 drops it to x 3, and a further hit
		// of 3 destroys the player and spawns the explosion.
		PlayerPrefs.SetInt("life", 1);
		Level l = Play();
		Assert.Contains("x 4", Host.Shown());
		l.player.SendMessage("IsHit", 1f);
		Host.Step();
		Assert.Contains("x 3", Host.Shown());
		l.player.SendMessage("IsHit", 3f);
		Host.Step();
		Assert.Null(GameObject.Find("Player"));
		Assert.Equal(1, Count("Player Explosion(Clone)"));
		Host.Step();
		Assert.Contains(MyString.STRING74, Host.Shown());
		// The end page's Menu button loads world, the default menuLevel from Rig.Level.
		Host.Click(GameObject.Find("Menu").guiTexture);
		Assert.Equal("world", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheScoreShowsFiveDigitsAndGrowsWithKills () {
		Host.Reset();
		Play();
		Assert.Contains("00000", Host.Shown());
		// A still trigger ball three units ahead, worth 5 points; one laser shot kills it, and the
		// score reads 00005.
		BallUpdate ball = Rig.Block("Ball", "Enemy", new Vector3(0, 0.8f, 3), new Vector3(0.4f, 0.4f, 0.4f), true).AddComponent<BallUpdate>();
		ball.currentSpeed = Vector3.zero;
		ball.score = 5;
		ball.explosion = Rig.Prefab(new GameObject("Ball Explosion"));
		Press(3);
		Host.Step();
		Host.Release();
		Host.Run(0.5f);
		Assert.Null(GameObject.Find("Ball"));
		Assert.Contains("00005", Host.Shown());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheOlderPlayerControlFiresWithFire2TurnsToTheMouseAndDies () {
		Host.Reset();
		// PlayerControl is set up by hand, without Rig.Level: there is no camera script and no
		// ground, and the only HUD part is health.
		new GameObject("Strings").AddComponent<MyString>();
		Scenes.Text("GUI Health", 1, 1).gameObject.AddComponent<Health>();
		GameObject robot = Rig.Block("Player", "Player", new Vector3(0, 0.5f, 0), new Vector3(0.5f, 1, 0.5f));
		GameObject arm = Rig.Object("left_arm", new Vector3(0, 0.8f, 0));
		arm.transform.parent = robot.transform;
		PlayerControl control = robot.AddComponent<PlayerControl>();
		control.arm = arm;
		control.laserPrefab = Rig.Laser();
		control.endPage = Rig.EndPage().transform;
		control.explode = Rig.Prefab(new GameObject("Robot Explosion"));
		// A press at x 600 leaves the robot at 0 degrees about y, and a press at x 100 turns it to
		// 180.
		Host.Press(600, 240);
		Host.Release();
		Host.Step();
		Assert.Equal(0, robot.transform.eulerAngles.y, 2);
		// Holding Fire2 fires a laser along +z, and the arm reads 180 degrees about y.
		Host.SetButton("Fire2", true);
		Host.Step();
		Assert.True(GameObject.Find("Laser(Clone)").transform.forward.z > 0.99f);
		Assert.Equal(180, arm.transform.eulerAngles.y, 2);
		Host.Press(100, 240);
		Host.Release();
		Host.Step();
		Assert.Equal(180, robot.transform.eulerAngles.y, 2);

		// An int hit of 3 spawns the explosion on the next step; 2.1 seconds later the player is
		// gone and the end text shows.
		robot.SendMessage("IsHit", 3);
		Host.Step();
		Assert.Equal(1, Count("Robot Explosion(Clone)"));
		Host.Run(2.1f);
		Assert.Null(GameObject.Find("Player"));
		Assert.Contains(MyString.STRING74, Host.Shown());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TouchButtonsLaysOutTheHudForTheScreen () {
		foreach (int[] s in new[] { new[] { 800, 480, 160 }, new[] { 1280, 720, 320 } }) {
			Host.Reset();
			Host.SetScreen(s[0], s[1], s[2]);
			Level l = Rig.Level(2);
			Font big = new Font();
			GameObject.Find("Touch Buttons").GetComponent<TouchButtons>().fontBig = big;
			Host.Step();
			// The expected layout: w is width/8, h is height/4, space is 0.1 of the third screen
			// value, and bar is height/10. For 800, 480, 160 that gives w 100, h 120, space 16 and
			// bar 48, so Left Pad is (5, 0, 216, 120).
			int w = s[0] / 8, h = s[1] / 4, space = (int)(0.1f * s[2]), bar = s[1] / 10;
			Assert.Equal(new Rect(5, 0, w * 2 + space, h), Screen("Left Pad"));
			Assert.Equal(new Rect(s[0] - 5 - w * 2 - space, 0, w * 2 + space, h), Screen("Right Pad"));
			Assert.Equal(new Rect(s[0] - 5 - w, 0, w, h), Screen("Right Right"));
			Assert.Equal(new Rect((space + w) / 2, h * 0.8f, w, w), Screen("Left Jump"));
			Rect energy = Screen("Energy Bar"), icon = Screen("Weapon Icon"), swap = Screen("Switch Weapon"), pause = Screen("Pause");
			Assert.Equal(bar, energy.height);
			// The energy bar is bar high, with its top edge 0.1 below the screen height; the
			// weapon icon and switch sit side by side just below it.
			Assert.Equal(s[1] - 0.1f, energy.yMax, 3);
			Assert.Equal(new Rect(0, icon.y, bar, bar), icon);
			Assert.Equal(new Rect(bar + bar / 5, icon.y, bar, bar), swap);
			Assert.True(icon.yMax < energy.y);
			Assert.Equal(new Rect(s[0] - bar - bar / 5, pause.y, bar, bar), pause);
			// Only a screen whose third value is over 300 gives the score fontBig.
			Assert.Equal(s[2] > 300 ? big : null, GameObject.Find("GUI Score").guiText.font);
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void OnlyAPressOffTheActiveControlsShootsWhileTheLevelRuns () {
		Host.Reset();
		Level l = Rig.Level(1);
		// CONTROL is forced to 2 on a control-1 level; the first step must set it back to 1, the
		// mode Rig.Level stored in the prefs.
		MainCameraScript.CONTROL = 2;
		Host.Step();
		Assert.Equal(1, MainCameraScript.CONTROL);
		l.camera.start = true;
		Vector3 ahead = At(3);
		// A touch on open screen sets SHOOT_TARGET to the point three units ahead, and lifting the
		// finger zeroes it.
		Host.Touch(0, ahead.x, ahead.y);
		Host.Step();
		Assert.Equal(3, PlayerShootControl.SHOOT_TARGET.z, 2);
		Assert.Equal(0, PlayerShootControl.SHOOT_TARGET.x, 3);
		Host.Lift(0);
		Host.Step();
		Assert.Equal(Vector3.zero, PlayerShootControl.SHOOT_TARGET);

		// the left pad moves; while it is in use the right pad is off and shoots
		Touch(0, "Left Pad", 0.5f, 0.5f);
		Host.Run(0.1f);
		Assert.Equal(Vector3.zero, PlayerShootControl.SHOOT_TARGET);
		Touch(1, "Right Pad", 0.5f, 0.5f);
		Host.Step();
		Assert.NotEqual(Vector3.zero, PlayerShootControl.SHOOT_TARGET);
		Host.Lift(0);
		Host.Lift(1);
		// A touch on Pause does not shoot.
		Touch(2, "Pause", 0.5f, 0.5f);
		Host.Step();
		Assert.Equal(Vector3.zero, PlayerShootControl.SHOOT_TARGET);
		Host.Lift(2);

		Host.Touch(0, ahead.x, ahead.y);
		// A touch does not shoot while the pointer is marked consumed, nor while the level has not
		// started.
		MainCameraScript.POINTER_CONSUMED = true;
		Host.Step();
		Assert.Equal(Vector3.zero, PlayerShootControl.SHOOT_TARGET);
		MainCameraScript.POINTER_CONSUMED = false;
		l.camera.start = false;
		Host.Step();
		Assert.Equal(Vector3.zero, PlayerShootControl.SHOOT_TARGET);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WallsStopThePlayerAndOnlyTheJetPackSlowsTheFallAndSteersInTheAir () {
		Host.Reset();
		Level l = Play();
		// The wall spans z 1.75 to 2.25; the player's box is 0.5 deep, so it stops with its centre
		// at 1.5.
		Rig.Block("Wall", "Wall", new Vector3(0, 1, 2), new Vector3(1, 2, 0.5f));
		Host.SetAxis("Horizontal", 1);
		Host.Run(1.5f);
		Assert.Equal(1.5f, l.player.transform.position.z, 3);

		// Jump, then hold left: only with the jet pref at 1 does the player pass z -2 and stay
		// airborne after 1.1 seconds.
		foreach (int jet in new[] { 0, 1 }) {
			Host.Reset();
			PlayerPrefs.SetInt("jet", jet);
			l = Play();
			Host.SetButton("Jump", true);
			Host.Step();
			Host.SetAxis("Horizontal", -1);
			Host.Run(1.1f);
			Assert.Equal(jet == 1, l.player.transform.position.z < -2);
			Assert.Equal(jet == 1, !l.player.GetComponent<PlayerController>().IsGrounded());
		}
	}
}
