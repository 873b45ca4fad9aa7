// The level scripts played through: Start!, each stage's walls and lands, the way out.
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelTests {
	/// <summary>
	/// The level built by the last Make; Go, Begin and the tests reach the player, camera and
	/// shooter through it.
	/// </summary>
	static Level l;
	static int foes;
	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }
	static bool Near(Transform t, Vector3 p) { return Vector3.Distance(t.position, p) < 0.05f; }
	/// <summary>
	/// RunUntil's result is asserted, so a stage that doesn't come within 30 fails the test here.
	/// </summary>
	static void Until(System.Func<bool> done) { Assert.True(Host.RunUntil(done, 30)); }
	// the player stands at z on a ground whose top is at y
	static void Go(float z, float y = 0) { l.player.transform.position = V(0, y + 0.5f, z); Host.Step(); }
	// enemies destroyed as a shot does; the level sees them gone the frame after
	static void Kill(params Component[] all) { foreach (Component c in all) Object.Destroy(c.gameObject); Host.Step(); Host.Step(); }

	// the level's script and its scene: the player, camera and skin, a block for each wall, land and marker, a ball prefab
	// for each prefab, an enemy for each enemy script; the fields named in none stay empty
	static T Make<T>(params string[] none) where T : MonoBehaviour {
		// l and foes are static, so each Make resets Host and the enemy count before building.
		Host.Reset();
		foes = 0;
		l = Rig.Level();
		T c = new GameObject(typeof(T).Name).AddComponent<T>();
		// GetFields() with no flags returns public fields only, so private fields are never
		// filled.
		foreach (FieldInfo f in typeof(T).GetFields()) {
			System.Type t = f.FieldType;
			string n = f.Name;
			// The checks run in order and the first match wins: a name in none, then GUISkin,
			// MainCameraScript or PlayerShootControl, the name "player", a name ending in "Prefab"
			// (a ball prefab, even on a Transform), then any Transform as a unit block at (0, 10,
			// 0) tagged Ground for land…, Wall for wall…, else Untagged, and any other
			// MonoBehaviour as an enemy.
			object v = System.Array.IndexOf(none, n) >= 0 ? null : t == typeof(GUISkin) ? new GUISkin() : t == typeof(MainCameraScript) ? l.camera
				: t == typeof(PlayerShootControl) ? l.shoot : n == "player" ? l.player.transform : n.EndsWith("Prefab") ? Shot("BallUpdate")
				: t == typeof(Transform) ? Rig.Block(n, n.StartsWith("land") ? "Ground" : n.StartsWith("wall") ? "Wall" : "Untagged", V(0, 10, 0), Vector3.one).transform
				: t.IsSubclassOf(typeof(MonoBehaviour)) ? (object)Foe(t, n) : null;
			// null leaves a field as the script made it: bools, numbers, vectors and the names in
			// none, such as nextYellow, are never touched.
			if (v != null) f.SetValue(c, v);
		}
		return c;
	}

	static Component Foe(System.Type t, string name) {
		// Enemies start far along z at 25 + 2 × foes, read before the increment, so the first is
		// at 25, the second at 27; each is a half-unit trigger box tagged Enemy.
		GameObject go = Rig.Block(name, "Enemy", V(0, 1, 25 + 2 * foes++), Vector3.one * 0.5f, true);
		// Animation, LineRenderer and AudioSource go on before the script, so they are there when
		// it is added; Fill then supplies its Transform and GameObject parts.
		go.AddComponent<Animation>(); go.AddComponent<LineRenderer>(); go.AddComponent<AudioSource>();
		return Fill(go.AddComponent(t));
	}

	// a projectile's prefab
	static Transform Shot(string script) {
		// The prefab is a small trigger box named after its script, and is filled in turn, so a
		// projectile's own explosion and parts are set too.
		GameObject go = Rig.Block(script, "Untagged", Vector3.zero, Vector3.one * 0.1f, true);
		Fill(go.AddComponent(script));
		return Rig.Prefab(go);
	}

	// each empty Transform or GameObject field of a script gets its shot's prefab or a part (a child with animation and line)
	static Component Fill(Component c) {
		foreach (FieldInfo f in c.GetType().GetFields()) {
			// Skipped: player, anything already set by Make or by the script itself, and every
			// field not of type Transform or GameObject.
			if (f.Name == "player" || f.GetValue(c) != null || (f.FieldType != typeof(Transform) && f.FieldType != typeof(GameObject))) continue;
			// Three field names stand for projectiles: laser (BombLaser2Update on a
			// SnowGiantUpdate, BombLaserUpdate elsewhere), bulletPrefab (BallUpdate) and iceBlade
			// (IceBladeUpdate); any other becomes a part.
			string shot = f.Name == "laser" ? (c is SnowGiantUpdate ? "BombLaser2Update" : "BombLaserUpdate") : f.Name == "bulletPrefab" ? "BallUpdate" : f.Name == "iceBlade" ? "IceBladeUpdate" : null;
			GameObject part = shot != null ? Shot(shot).gameObject : new GameObject(f.Name);
			// A part is an empty child at the script's origin carrying Animation and LineRenderer.
			if (shot == null) { part.AddComponent<Animation>(); part.AddComponent<LineRenderer>(); part.transform.parent = c.transform; part.transform.localPosition = Vector3.zero; }
			// One object fits either field type: its transform for a Transform field, itself for a
			// GameObject.
			f.SetValue(c, f.FieldType == typeof(Transform) ? (object)part.transform : part);
		}
		return c;
	}

	// the Start box, then its button; the enemies really shoot, so the player gets health enough for the whole level
	static void Begin(string box, string button = null) {
		Host.Step();
		// HEALTH is raised after this first Step; the enemy tests show a new level at 3.
		Health.HEALTH = 99;
		Assert.Contains(box, Host.Shown());
		// With no button given, the box's own MyString.STRING14 is clicked, and the click must
		// find that text.
		Assert.True(Host.ClickText(button ?? MyString.STRING14));
		// Only then must the box close; the rate screen's "Rate Now!" leaves it up, for "Not Now!"
		// to be clicked next.
		if (button == null) Assert.DoesNotContain(box, Host.Shown());
	}

	[Fact]
	public void LevelOneOpensItsWallsForTheKeysAndCannonAndRaisesThePortal () {
		LevelOneController c = Make<LevelOneController>();
		c.wall1.position = V(0, 1, -4); c.wall1Pos1 = V(0, 2, -4); c.wall1Pos2 = V(0, 3, -4);
		c.wall2.position = V(0, 1, -2); c.wall2Pos = V(0, 2, -2);
		c.land1.position = V(0, -1, -6); c.land1Pos = V(0, -0.5f, -6); c.cannon1.position = V(0, 0, -6);
		c.land2.position = V(0, -3, -1); c.land2Pos = V(0, -0.5f, -1);
		c.land3.position = V(0, -3, 2); c.land3Pos = V(0, -0.5f, 2); c.portal.position = V(0, -2, 2);
		Go(-3);
		Begin(MyString.STRING21);
		// step 3 comes on its own after Start, with wall1 at its first stop and bomb3 at speed
		// 0.3.
		Until(() => c.step == 3);
		Assert.True(Near(c.wall1, c.wall1Pos1));
		Assert.Equal(0.3f, c.bomb3.speed);
		// Each key killed moves a wall: key1 takes wall2 to wall2Pos, key2 brings step 5.
		Kill(c.key1);
		Until(() => Near(c.wall2, c.wall2Pos));
		Kill(c.key2);
		Until(() => c.step == 5);
		// At step 5 wall1 is at its second stop, land1 has risen 0.5 from -1 to -0.5 and cannon1
		// with it from 0 to 0.5, and wall2 has gone on from y 2 to 2.5.
		Assert.True(Near(c.wall1, c.wall1Pos2) && Near(c.land1, c.land1Pos) && Near(c.cannon1, V(0, 0.5f, -6)) && Near(c.wall2, V(0, 2.5f, -2)));
		Go(-1.5f);
		// With the player at -1.5, killing cannon1 raises land2 while step stays 5.
		Kill(c.cannon1);
		Until(() => Near(c.land2, c.land2Pos));
		Assert.Equal(5, c.step);
		Go(0);
		// Standing at z 0 brings step 7 with four balls out; then the portal rises to 0.5 and
		// land3 comes up.
		Until(() => c.step == 7);
		Assert.Equal(4, Host.FindAll<BallUpdate>().Count);
		Until(() => Near(c.portal, V(0, 0.5f, 2)));
		Assert.True(Near(c.land3, c.land3Pos));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelTwoCarriesThePlayerOnItsLiftAndDropsTheLandsHeStandsOn () {
		LevelTwoController c = Make<LevelTwoController>();
		c.land1.position = c.land1Pos1 = V(0, -0.5f, -12); c.land1Pos2 = V(0, -0.5f, -8);
		c.land2.position = V(0, -0.2f, 4); c.land3.position = V(0, -0.2f, 8);
		Go(-11);
		Begin(MyString.STRING22);
		Assert.True(c.red1.applyGravity && c.red4.applyGravity);
		float z = l.player.transform.position.z, landZ = c.land1.position.z;
		Host.Run(1);
		// In 1 the player's z moves exactly as far as land1's, to 3 decimals, and land1 has gone
		// more than 0.5: it carries him.
		Assert.Equal(c.land1.position.z - landZ, l.player.transform.position.z - z, 3);
		Assert.True(c.land1.position.z > landZ + 0.5f);
		Go(4);
		// Standing on land2 drops it below -3; land3 stays at -0.2 until he stands on it.
		Until(() => c.land2.position.y < -3);
		Assert.Equal(-0.2f, c.land3.position.y);
		Go(8);
		Until(() => c.land3.position.y < -3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelThreeOpensAWallForEachWaveAndClosesTheLastBehindThePlayer () {
		LevelThreeController c = Make<LevelThreeController>();
		c.wall1.position = V(0, 1, -8); c.wall1Pos = V(0, 3, -8);
		c.wall2.position = V(0, 1, -5); c.wall2Pos = V(0, 3, -5);
		// wall3 starts raised at y 3 with its target down at 1, the other way from the first two.
		c.wall3.position = V(0, 3, -1); c.wall3Pos = V(0, 1, -1);
		Go(-12);
		Begin(MyString.STRING23);
		Go(-9);
		Assert.True(c.red1.currentSpeed.z < 0 && c.yellow2.currentSpeed.z < 0);
		Until(() => Near(c.wall1, c.wall1Pos));
		Kill(c.yellow1, c.yellow2);
		Assert.Equal(0.3f, c.bomb5.speed);
		Until(() => Near(c.wall2, c.wall2Pos));
		Kill(c.yellow3, c.yellow4, c.yellow5);
		// After the second wave wall3 goes down to wall3Pos; once the player is at z 0 it goes
		// back up to 3 behind him.
		Until(() => Near(c.wall3, c.wall3Pos));
		Go(0);
		Until(() => Near(c.wall3, V(0, 3, -1)));
		Assert.Empty(Host.Errors);
	}

	static LevelFourController Four () {
		LevelFourController c = Make<LevelFourController>();
		// Both cannons start stopped; the asserts after each kill show which one it starts.
		c.cannon1.startShooting = c.cannon2.startShooting = false;
		c.wall1.position = c.wall1Pos1 = V(0, 1, -13.5f); c.wall1Pos2 = V(0, 3, -13.5f); c.ball1Pos1 = V(0, 1, -16); c.ball1Pos2 = V(0, 1, -10);
		c.wall2.position = V(0, 1, 5); c.wall2Pos = V(0, 3, 5);
		c.land1.position = V(0, -3, 8); c.land1Pos = V(0, -0.5f, 8);
		Go(-15);
		Begin(MyString.STRING24);
		return c;
	}

	[Fact]
	public void LevelFourShutsTheDoorBehindThePlayerAndRaisesTheLandWhenTheYellowBallsFall () {
		LevelFourController c = Four();
		Kill(c.ball1);
		Assert.True(c.cannon1.startShooting);
		Until(() => Near(c.wall1, c.wall1Pos2));
		Go(-12);
		// A destroyed object compares equal to null in Unity, so this waits for the level to put a
		// new ball in ball1; with the player past the wall at -12 it comes at ball1Pos2 and wall1
		// shuts again.
		Until(() => c.ball1 != null);
		Assert.True(Near(c.wall1, c.wall1Pos1) && Near(c.ball1, c.ball1Pos2));
		Assert.Equal(0.3f, c.bomb4.speed);
		Kill(c.cannon1);
		Assert.True(c.cannon2.startShooting);
		// 3.1 after cannon1's death wall2 is open and the yellow balls move both ways, 0.5 and
		// -0.6 along z.
		Host.Run(3.1f);
		Assert.True(Near(c.wall2, c.wall2Pos));
		Assert.Equal(0.5f, c.yellow3.currentSpeed.z);
		Assert.Equal(-0.6f, c.yellow5.currentSpeed.z);
		Kill(c.yellow1, c.yellow2, c.yellow3, c.yellow4, c.yellow5, c.yellow6);
		Until(() => Near(c.land1, c.land1Pos));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelOneOfPlanetTwoRidesTheLiftOverTheStingflies () {
		LevelOneController2 c = Make<LevelOneController2>();
		c.baloon1.isMoving = false;
		c.land1.position = V(0, -0.5f, 8); c.land1Pos = V(0, -0.5f, 0);
		c.wall1.position = V(0, 1, 12); c.wall1Pos = V(0, 3, 12);
		c.land2.position = V(0, -0.5f, 16); c.land2Pos = V(0, 1, 16); c.land3.position = V(0, -0.5f, 20); c.land3Pos = V(0, 1, 20);
		c.land4.position = V(0, -3, 24); c.land4Pos = V(0, -0.5f, 24); c.portal.position = V(0, -2, 24);
		Go(-3);
		Begin(MyString.STRING28);
		Assert.True(c.spin1.isUpdating && c.spin2.isUpdating && !c.bomb1.isGrounded);
		Assert.Equal(0.5f, c.bomb3.speed);
		Kill(c.spin1, c.spin2);
		// With the spinners gone land1 comes from z 8 to 0; later it carries the player back past
		// z 6.5.
		Until(() => Near(c.land1, c.land1Pos));
		Go(0);
		Assert.True(c.sting3.isUpdating);
		Until(() => l.player.transform.position.z > 6.5f);
		Go(7.5f);
		Kill(c.sting1, c.sting2, c.sting3);
		Until(() => Near(c.wall1, c.wall1Pos));
		Go(16);
		Assert.True(c.baloon1.isMoving);
		// With the player at 16, wall1 drops back to y 1 and land2 has lifted him above y 1.
		Until(() => Near(c.wall1, V(0, 1, 12)));
		Assert.True(l.player.transform.position.y > 1);
		Kill(c.baloon1, c.cannon1);
		Until(() => Near(c.portal, V(0, 0.5f, 24)));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelTwoOfPlanetTwoOpensItsWallsWaveByWave () {
		LevelTwoController2 c = Make<LevelTwoController2>();
		c.baloon1.isMoving = c.dragon1.isMoving = c.cannon1.startShooting = false;
		c.wall1.position = V(0, 1, -1); c.wall1Pos = V(0, 3, -1);
		c.wall2.position = V(0, 1, 5); c.wall2Pos = V(0, 3, 5);
		Go(-3);
		Begin(MyString.STRING29);
		Assert.True(c.spin2.isUpdating && c.baloon1.isMoving);
		// Each wave killed opens the next wall; standing at z 0 wakes spin3 and dragon1, whose
		// deaths wake sting2 and cannon1.
		Kill(c.spin1, c.spin2, c.baloon1);
		Until(() => Near(c.wall1, c.wall1Pos));
		Go(0);
		Assert.True(c.spin3.isUpdating && c.dragon1.isMoving);
		Kill(c.spin3, c.dragon1);
		Assert.True(c.sting2.isUpdating && c.cannon1.startShooting);
		Kill(c.sting1, c.sting2, c.cannon1);
		Until(() => Near(c.wall2, c.wall2Pos));
		Assert.Empty(Host.Errors);
	}

	static LevelThreeController2 ThreeTwo () {
		// nextYellow stays empty, for the level to set to each yellow ball it brings.
		LevelThreeController2 c = Make<LevelThreeController2>("nextYellow");
		c.wall1.position = V(0, 1, -2); c.wall1Pos = V(0, 3, -2);
		c.land2.position = V(0, -3, 4); c.land2Pos = V(0, -0.5f, 4);
		c.wall2.position = V(0, 1, 6);
		Transform[] steps = { c.land5, c.land6, c.land7, c.land8, c.land9, c.land10, c.land11 };
		// These seven spots, 2 apart from z 8 to 20, are where the steps come back to; starting
		// the level first sends them off to z 45.
		for (int i = 0; i < 7; i++) steps[i].position = V(0, -0.5f, 8 + 2 * i);
		Go(-4);
		Begin(MyString.STRING23);
		return c;
	}

	[Fact]
	public void LevelThreeOfPlanetTwoBringsTheStepsOneYellowBallAtATime () {
		LevelThreeController2 c = ThreeTwo();
		Transform[] steps = { c.land5, c.land6, c.land7, c.land8, c.land9, c.land10, c.land11 };
		// After Start ball2 falls, wall2 has gone up to y 3, and land5 waits at z 45.
		Assert.True(c.ball2.applyGravity && c.wall2.position.y == 3 && c.land5.position.z == 45);
		Kill(c.ball1, c.ball2);
		Until(() => Near(c.wall1, c.wall1Pos));
		Go(0);
		Assert.True(c.sting2.isUpdating && c.spin1.isUpdating);
		Assert.Equal(0.5f, c.bomb2.speed);
		Kill(c.sting1, c.sting2);
		Until(() => Near(c.land2, c.land2Pos));
		Kill(c.yellow10);
		Assert.True(c.cannon1.startShooting && c.cannon2.startShooting);
		// Each round a step returns to its spot with the yellow ball 2 above it, e.g. land5 at (0,
		// -0.5, 8) and its ball at (0, 1.5, 8); killing the ball brings the next.
		for (int i = 0; i < 7; i++) {
			Until(() => c.nextYellow != null);
			Assert.True(Near(steps[i], V(0, -0.5f, 8 + 2 * i)) && Near(c.nextYellow.transform, steps[i].position + V(0, 2, 0)));
			Kill(c.nextYellow);
		}
		// After the seventh, wall2 is down at y 1 and land9 is out again near z 45.
		Assert.True(Near(c.wall2, V(0, 1, 6)) && c.land9.position.z > 44.9f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelOneOfPlanetThreeCallsTheChopperAfterTheIcemen () {
		LevelOneController3 c = Make<LevelOneController3>("chopper1");
		// chopper1 is kept out of Make and set to the chopper script's own transform, so both
		// fields name one object; its target is 1 above where it stands.
		c.chopper1 = c.chopperScript1.transform;
		c.chopperScript1.isNotMoving = c.baloon1.isMoving = c.cannon1.startShooting = false;
		c.chopper1Pos = c.chopper1.position + V(0, 1, 0);
		c.wall1.position = V(0, 0.5f, -2);
		Go(-5);
		Begin(MyString.STRING38);
		Assert.True(c.ice1.isAttacking && c.cannon1.startShooting);
		Kill(c.ice1);
		Assert.True(c.baloon1.isMoving);
		Go(-2);
		Assert.True(c.ice2.isAttacking);
		Assert.NotEqual(State.Idle, c.iceman1.state);
		Until(() => c.wall1.position.y > 2);
		Kill(c.iceman1);
		Until(() => c.step == 5);
		// At step 5 the chopper is at its target and stopped, with mainPos there too and state 1.
		Assert.True(Near(c.chopper1, c.chopper1Pos) && c.chopperScript1.isNotMoving && Vector3.Distance(c.chopperScript1.mainPos, c.chopper1Pos) < 0.05f);
		Assert.Equal(1, c.chopperScript1.state);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelTwoOfPlanetThreeTurnsTheWallAndLiftsThePortal () {
		LevelTwoController3 c = Make<LevelTwoController3>("soldiert");
		// soldiert likewise is the soldier's own transform; its start is kept to check the 2.5
		// lift at the end.
		c.soldiert = c.soldier.transform;
		c.df1.isMoving = false;
		c.wall1RotX = 90;
		c.land1.position = V(0, -3, 4); c.land1Y = -0.5f; c.portal.position = V(0, -2, 4);
		Vector3 soldier = c.soldiert.position;
		Go(-3);
		Begin(MyString.STRING38);
		Assert.True(c.sf2.isUpdating && c.df1.isMoving);
		Kill(c.sf1, c.sf2, c.df1);
		Until(() => c.step == 3);
		// Step 3 turns wall1 to 90 about x, the value of wall1RotX; step 5 turns it back.
		Assert.Equal(c.wall1.rotation, Quaternion.Euler(90, 0, 0));
		Go(1);
		Assert.Equal(1, c.spider1.state);
		Assert.NotEqual(State.Idle, c.ice2.state);
		Until(() => c.step == 5);
		Assert.Equal(c.wall1.rotation, Quaternion.identity);
		Kill(c.ice1, c.ice2);
		Until(() => c.step == 7);
		Assert.True(Near(c.portal, V(0, 0.5f, 4)) && Near(c.soldiert, soldier + V(0, 2.5f, 0)) && c.soldier.isAttacking);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelThreeOfPlanetThreeMovesItsLandsAndWallAndBringsThePortal () {
		LevelThreeController3 c = Make<LevelThreeController3>();
		c.baloon1.isMoving = c.df1.isMoving = c.cannon1.startShooting = c.cannon2.startShooting = false;
		c.land1.position = V(0, 0, -8); c.land1Target = V(0, 2.5f, -8);
		c.land2.position = V(0, 2.5f, -6);
		c.land3.position = V(0, 0, -4);
		c.wall1.position = V(0, 1, -2);
		c.land4.position = V(0, -3, 2); c.land4Target = V(0, -0.5f, 2); c.portal.position = V(0, -2, 2);
		Go(-10);
		Begin(MyString.STRING38);
		// Starting already lifts land1 above 4.9 from 0, puts wall1 at exactly 2.9 and sets
		// cannon2 shooting.
		Assert.True(c.cannon2.startShooting && c.land1.position.y > 4.9f && c.wall1.position.y == 2.9f);
		Assert.Equal(1, c.spider1.state);
		// Each spider gets IsHit 9 instead of Kill, and the test goes on without waiting on its
		// end.
		c.spider1.SendMessage("IsHit", 9f);
		Kill(c.cannon1, c.cannon2);
		Until(() => Near(c.land1, c.land1Target));
		// land1 has reached y 2.5; as a unit block its top is at 3, the y given to Go.
		Go(-8, 3);
		Until(() => c.df1.isMoving);
		// On land1 the player wakes df1 and land2 drops 8, from 2.5 to -5.5; df1's death raises
		// land3 from 0 to 3.5.
		Until(() => Near(c.land2, V(0, -5.5f, -6)));
		Kill(c.df1);
		Until(() => Near(c.land3, V(0, 3.5f, -4)));
		Go(-4);
		Until(() => c.baloon1.isMoving);
		Assert.True(Near(c.wall1, V(0, 1, -2)));
		Assert.Equal(1, c.spider2.state);
		c.spider2.SendMessage("IsHit", 9f);
		Kill(c.baloon1);
		Until(() => Near(c.portal, V(0, 0.5f, 2)));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RateScreenOpensTheStoreOrStartsTheLevel () {
		RateScreenController c = Make<RateScreenController>();
		c.wallSpeed = 1; c.limitZ1 = -2;
		c.wall1.position = V(0, 1, -6); c.wall1TargetY = -0.5f;
		c.wall2.position = V(0, -1, 0); c.wall2TargetY = 1;
		c.wall3.position = V(0, 1, 4); c.wall3TargetY = -0.5f;
		Go(-8);
		Begin("Not Now!", "Rate Now!");
		// "Rate Now!" opens MainCameraScript.URL and leaves camera.start off; "Not Now!" then
		// turns it on and wakes fly1.
		Assert.Equal(MainCameraScript.URL, Host.LastURL);
		Assert.False(l.camera.start);
		Assert.True(Host.ClickText("Not Now!"));
		Assert.True(l.camera.start);
		Assert.NotEqual(FishState.Idle, c.fly1.state);
		Kill(c.giant1);
		Until(() => c.ice1.isAttacking);
		// After giant1, ice1 attacks and wall1 has gone below its target -0.5.
		Assert.True(c.wall1.position.y < -0.5f);
		Kill(c.ice1);
		Go(0);
		// From z 0 step 6 brings wall2 up to 1, and giant2's death brings step 8 with wall3 down.
		Until(() => c.step == 6);
		Assert.True(c.wall2.position.y >= 1);
		Kill(c.giant2);
		Until(() => c.step == 8);
		Assert.True(c.wall3.position.y < -0.5f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelFourReopensTheDoorForEachNewBallAndStopsTheCannonWhenThePlayerGoesBack () {
		LevelFourController c = Four();
		Kill(c.ball1);
		Go(-12);
		Until(() => c.ball1 != null);
		Kill(c.ball1);
		Until(() => Near(c.wall1, c.wall1Pos2));
		Until(() => c.ball1 != null);
		// Each new ball1 killed with the player past the wall opens wall1 again; the next comes at
		// ball1Pos2 with cannon1 shooting.
		Assert.True(Near(c.wall1, c.wall1Pos1) && Near(c.ball1, c.ball1Pos2) && c.cannon1.startShooting);
		Kill(c.ball1);
		Go(-15);
		Until(() => c.ball1 != null);
		// Back at -15 the ball comes at ball1Pos1 instead, cannon1 stops and bomb1's speed is 0;
		// killing that ball restarts the cannon and opens the wall.
		Assert.True(Near(c.ball1, c.ball1Pos1) && !c.cannon1.startShooting);
		Assert.Equal(0, c.bomb1.speed);
		Kill(c.ball1);
		Assert.True(c.cannon1.startShooting);
		Until(() => Near(c.wall1, c.wall1Pos2));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelThreeOfPlanetTwoTakesTheStepsBackWhenThePlayerFalls () {
		LevelThreeController2 c = ThreeTwo();
		c.yellow10Pos = V(0, 1, 3);
		Kill(c.ball1, c.ball2);
		Go(0);
		Kill(c.sting1, c.sting2);
		Kill(c.yellow10);
		Until(() => c.nextYellow != null);
		Kill(c.nextYellow);
		Until(() => c.nextYellow != null);
		BallUpdate waiting = c.nextYellow;
		// Ground at z -25 with its top at -1.7, for the player to stand in after falling.
		Rig.Block("Pit", "Ground", V(0, -2.2f, -25), Vector3.one);
		Go(-25, -1.7f);
		// Checked after Go's single Step: in that frame the waiting ball is gone and yellow10 is
		// back at yellow10Pos.
		Assert.True(waiting == null && Near(c.yellow10.transform, c.yellow10Pos));
		// The returned step goes back out: land6 past z 44.9.
		Until(() => c.land6.position.z > 44.9f);
		Go(0);
		Kill(c.yellow10);
		Until(() => c.nextYellow != null);
		// After the next yellow10 kill the steps start over: land5 at z 8 and its ball 2 above, at
		// y 1.5.
		Assert.True(Near(c.land5, V(0, -0.5f, 8)) && Near(c.nextYellow.transform, V(0, 1.5f, 8)));
		Assert.Empty(Host.Errors);
	}
}
