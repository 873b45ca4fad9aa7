/*
 * Plays each named level controller and the chopper sequence stage by stage in scenes built from
 * code. Build starts from Rig.Level and makes the explosion, enemy-laser and ball prefabs, keeping
 * them in static fields. It then adds the level component and lets Wire fill, by reflection, every
 * public reference field still null. For fields of enemy type Wire calls Foe, and Foe calls Wire
 * again with the enemy's body, so the enemy's own parts resolve to that body. Each test places
 * lands, walls and the portal, moves the player with At, clicks through the story with Begin,
 * removes enemies with Kill and checks positions or step counters as Host runs time. All helpers
 * read the statics that Build sets, so Build must run first in every test.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The named planet-2 levels (Assets/Scripts/*LevelController, cutScenes/*) and the chopper sequence, played stage by stage.
public class NamedLevelTests {
	/// <summary>
	/// The current level from Rig.Level, replaced by each Build; Wire reads its player, camera and
	/// shoot control, and At moves its player.
	/// </summary>
	static Level l;
	static GameObject ground;
	/// <summary>
	/// Prefab transforms made by each Build; Wire hands them to fields whose lower-cased names
	/// contain explo or dust, laser, or ball or bullet.
	/// </summary>
	static Transform boom, laser, ball;

	// a level's scene: the player's rig, and a part for every reference the level script names (lands, walls, portal and
	// enemies); each test then places what its stages need
	static T Build<T>() where T : MonoBehaviour {
		// SHOOT_TARGET is a static, so it is zeroed here; otherwise an aim left by an earlier test
		// would carry into this one.
		Host.Reset();
		PlayerShootControl.SHOOT_TARGET = Vector3.zero;
		l = Rig.Level();
		// The ground block from Rig.Level; At later moves it to set the height of the floor under
		// the player.
		ground = GameObject.Find("Ground");
		// The explosion prefab is made before the two shot prefabs, so wiring them can give their
		// explosion fields this build's explosion.
		boom = Rig.Prefab(new GameObject("Explosion"));
		laser = Shot<BombLaserUpdate>("Enemy Laser"); ball = Shot<BallUpdate>("Ball");
		T level = new GameObject("Level").AddComponent<T>();
		// With no part, every null Transform field that matches no prefab name gets its own new
		// object at the origin, named after the field, and GameObject fields stay null.
		Wire(level, null);
		return level;
	}

	/// <summary>
	/// Wires a new shot component with no part, then registers its object through Rig.Prefab and
	/// returns the prefab's transform.
	/// </summary>
	static Transform Shot<T>(string name) where T : MonoBehaviour {
		GameObject go = new GameObject(name);
		Wire(go.AddComponent<T>(), null);
		return Rig.Prefab(go);
	}

	// fills the references a scene sets: the rig's camera and player, prefabs by their field's name (laser, ball or
	// bullet, explosion or dust), an enemy's own parts (body, guns, mesh, shield, jets), new objects and enemies
	static void Wire(MonoBehaviour m, Transform part) {
		foreach (FieldInfo f in m.GetType().GetFields()) {
			string n = f.Name.ToLower();
			Type t = f.FieldType;
			object v = null;
			// GetFields with no flags returns public instance and static fields. Statics are
			// skipped, and so is any field that already holds a value. That covers every
			// value-type field, such as a float or a Vector3, because its boxed value is never
			// null; such fields keep whatever the test sets.
			if (f.IsStatic || f.GetValue(m) != null) continue;
			// Names are tested in order: exactly player, then laser, then ball or bullet, then
			// explo or dust. For example laserPrefab gets the laser prefab. Any other name gets
			// the enemy's part when one is given, otherwise a new object; a level's land1 becomes
			// a new object named land1 at the origin.
			if (t == typeof(Transform))
				v = n == "player" ? l.player.transform : n.Contains("laser") ? laser : n.Contains("ball") || n.Contains("bullet") ? ball
					: n.Contains("explo") || n.Contains("dust") ? boom : part ?? Rig.Object(f.Name, Vector3.zero).transform;
			else if (t == typeof(GameObject) && part != null) v = part.gameObject;
			else if (t == typeof(ParticleEmitter)) v = part.gameObject.AddComponent<ParticleEmitter>();
			else if (t == typeof(MainCameraScript)) v = l.camera;
			else if (t == typeof(PlayerShootControl)) v = l.shoot;
			else if (t == typeof(GUISkin)) v = new GUISkin();
			else if (t == typeof(GUITexture)) v = Rig.Item(f.Name, 0.5f, 0.9f, 200, 10);
			else if (t == typeof(GUIText)) v = Scenes.Text(f.Name, 0.5f, 0.95f);
			else if (t == typeof(Vector3[])) v = new Vector3[1];
			else if (t == typeof(LandFalling)) v = Rig.Object(f.Name, Vector3.zero).AddComponent<LandFalling>();
			else if (t.IsSubclassOf(typeof(MonoBehaviour))) v = Foe(t, f.Name);
			// Only fields that got a value are set, so types that match no branch stay null.
			if (v != null) f.SetValue(m, v);
		}
	}

	// an enemy away from the player, facing it, standing still (not moving or shooting) until its level wakes it
	static MonoBehaviour Foe(Type t, string name) {
		// Every enemy stands one unit up at z 25, tagged Enemy, turned 180 degrees about y so that
		// its forward points along -z, back toward the origin.
		GameObject go = Rig.Object(name, new Vector3(0, 1, 25), "Enemy");
		go.transform.rotation = Quaternion.Euler(0, 180, 0);
		// This child body, at the enemy's own position, is passed to Wire as the part, so the
		// enemy's unnamed Transform fields and its GameObject fields all resolve to this one child
		// rather than to new objects.
		Transform part = Rig.Object(name + " body", go.transform.position).transform;
		part.parent = go.transform;
		foreach (GameObject o in new[] { go, part.gameObject }) { o.AddComponent<Animation>(); o.AddComponent<LineRenderer>(); }
		// AddComponent(Type) returns a Component; the cast is needed because Foe serves any
		// MonoBehaviour subclass.
		MonoBehaviour m = (MonoBehaviour)go.AddComponent(t);
		Wire(m, part);
		// This runs after wiring, so fields named isMoving or startShooting are forced to false;
		// the tests later assert that the level has set them true again.
		foreach (string still in new[] { "isMoving", "startShooting" }) if (t.GetField(still) != null) t.GetField(still).SetValue(m, false);
		// A BallUpdate enemy is also stopped and given a lifeTime of 1000, so it stays where it
		// was placed while the test runs.
		if (m is BallUpdate) { ((BallUpdate)m).currentSpeed = Vector3.zero; ((BallUpdate)m).lifeTime = 1000; }
		return m;
	}

	// the player stands at z on ground whose top is y
	static void At(float z, float y = 0) {
		// The ground block is one unit high, so a centre half a unit under y puts its top at y;
		// the player's one-unit box is centred half a unit above that top. For example, At(4,
		// 1.7f) puts the ground centre at 1.2 and the player at (0, 2.2, 4).
		ground.transform.position = new Vector3(0, y - 0.5f, 0);
		l.player.transform.position = new Vector3(0, y + 0.5f, z);
		// One step lets the level see the new position before the caller's next assertion.
		Host.Step();
	}

	static void Begin(string story) {
		// One step lets the level show its story before the check.
		Host.Step();
		Assert.Contains(story, Host.Shown());
		// Clicking the story's text button must set the camera's start flag and remove the story;
		// every level test except the regression one and the chopper sequence begins this way.
		Assert.True(Host.ClickText(MyString.STRING14));
		Assert.True(l.camera.start);
		Assert.DoesNotContain(story, Host.Shown());
	}

	// shot down through the weapons' IsHit; a balloon (its shield takes single shots) and parts that are only a transform are removed
	static void Kill(params Component[] foes) {
		// A component that is not a MonoBehaviour, such as a cannon body passed as a Transform,
		// goes to Destroy. The one second run after all the foes lets the level react to the
		// losses before the caller's next check.
		foreach (Component f in foes) if (f is MonoBehaviour && !(f is BaloonUpdate)) f.SendMessage("IsHit", 100f); else UnityEngine.Object.Destroy(f.gameObject);
		Host.Run(1);
	}

	/// <summary>
	/// Fails when t is d or more from want, and puts the object's name and position in the message;
	/// the default tolerance is 0.1.
	/// </summary>
	static void Near(Vector3 want, Transform t, float d = 0.1f) { Assert.True(Vector3.Distance(want, t.position) < d, t.name + " at " + t.position); }

	// the player, standing on the land, moves as it moves
	static void Rides(Transform land, float seconds = 1) {
		// Both starting positions are recorded before the run; the land must then have moved, and
		// the player's displacement must match the land's within 0.001. A land that stays put
		// fails even when the player stayed put too.
		Vector3 p = l.player.transform.position, q = land.position;
		Host.Run(seconds);
		Assert.True(Vector3.Distance(land.position - q, l.player.transform.position - p) < 0.001f && land.position != q, land.name + " at " + land.position);
	}

	// a land the player can stand on: its top at its position
	static Transform Floor(Transform land) { land.tag = "Ground"; land.gameObject.AddComponent<BoxCollider>().center = new Vector3(0, -0.5f, 0); return land; }

	[Fact]
	public void CannonLevelRidesLandsPastTheIcemenAndCannonsToThePortal () {
		CannonLevelController c = Build<CannonLevelController>();
		// land1PosZ2 is set two units ahead of land1's start of -5; the later check z > -4.5 shows
		// the land moving toward it.
		c.land1.position = new Vector3(0, 0, -5); c.land1PosZ2 = -3;
		c.land2.position = new Vector3(0, 0, 4); c.land2Z2 = 8; c.land3.position = new Vector3(0, 0, 13); c.land3Z2 = 16;
		// The portal starts one unit above land4 and one ahead of it. The final checks expect
		// land4 at land4Z 20 and the portal at (0, 1, 21), so the portal keeps that offset as the
		// land arrives.
		c.land4.position = new Vector3(0, 0, 30); c.land4Z = 20; c.portal.position = new Vector3(0, 1, 31);
		At(-10);
		Begin(MyString.STRING23);
		Assert.True(c.spin1.isUpdating);
		Assert.Equal(State.Walk, c.ice1.state);
		// The first wave, the spinner and the first iceman, was woken by Begin.
		Kill(c.spin1, c.ice1);
		At(-5);
		Rides(c.land1);
		Assert.True(c.land1.position.z > -4.5f);
		At(0);
		Assert.Equal(State.Walk, c.ice2.state);
		Kill(c.ice2, c.spin2);
		// Killing the second wave is expected to start cannon1 and chopper1 and to move land2 and
		// land3 forward from 4 and 13.
		Assert.True(c.cannon1.startShooting);
		Assert.Equal(1, c.chopper1.state);
		Assert.True(c.land2.position.z > 4.1f && c.land3.position.z > 13.1f);
		Kill(c.chopper1);
		// Eight seconds after the chopper dies, land4 should be at z 20 with the portal in place
		// above it.
		Host.Run(8);
		Near(new Vector3(0, 0, 20), c.land4);
		Near(new Vector3(0, 1, 21), c.portal);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FishBallLevelOpensItsWallsAndBringsTheLandsAfterTheFishAndCannon () {
		FishBallLevelController c = Build<FishBallLevelController>();
		c.wall1.position = new Vector3(0, 0, -8); c.wall1Pos2 = new Vector3(0, 3, -8);
		c.wall2.position = new Vector3(0, 0, -2); c.wall2Pos2 = new Vector3(0, 3, -2);
		// Only targets are set for the lands; their starting positions are the objects Wire made
		// at the origin.
		c.land1Pos = new Vector3(0, 0, 5); c.land2Pos = new Vector3(0, 1, 8); c.land3Pos = new Vector3(0, 2, 11);
		At(-10);
		Begin(MyString.STRING33);
		Kill(c.ball1);
		Assert.Equal(-11.6f, c.fish1.minZ);
		Host.Run(4);
		Near(c.wall1Pos2, c.wall1);
		// Once cannon1 and fish1 die, wall2 rises toward wall2Pos2; when the player then steps in
		// to z -3, wall2 returns to its start at y 0.
		Kill(c.cannon1, c.fish1);
		Host.Run(3);
		Near(c.wall2Pos2, c.wall2, 0.2f);
		At(-3);
		Host.Run(2);
		Near(new Vector3(0, 0, -2), c.wall2);
		// fish2's death starts cannon2, and ten seconds later all three lands are at their targets
		// with wall2 raised again.
		Kill(c.fish2);
		Assert.True(c.cannon2.startShooting);
		Host.Run(10);
		Near(c.land1Pos, c.land1); Near(c.land2Pos, c.land2); Near(c.land3Pos, c.land3); Near(c.wall2Pos2, c.wall2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StingLevelLiftsThePlayerOnItsLandAndOpensTheWallsAfterEachWave () {
		StingLevelController c = Build<StingLevelController>();
		// wall1 has two targets, three units up and three units down; this test sees it rise,
		// return to its start and then sink.
		c.wall1.position = new Vector3(0, 0, 3.5f); c.wall1Pos2 = new Vector3(0, 3, 3.5f); c.wall1Pos3 = new Vector3(0, -3, 3.5f);
		// land1 is made standable so that Rides can carry the player; landY 2 is the height later
		// checked on land2 and on the player.
		Floor(c.land1).position = new Vector3(0, 0, 5); c.land2.position = new Vector3(0, 0, 9); c.landY = 2;
		c.wall2.position = new Vector3(0, 0, 12); c.wall2Pos2 = new Vector3(0, 3, 12);
		At(-10);
		Begin(MyString.STRING32);
		At(-5);
		Assert.Equal(State.Walk, c.ice1.state);
		Assert.True(c.baloon1.isMoving);
		Kill(c.ice1, c.baloon1);
		Host.Run(3);
		Assert.True(c.wall1.position.y > 2.5f);
		At(5);
		// Stepping onto z 5 sets gravity on the three balls and, two seconds later, closes wall1
		// at its start.
		Assert.True(c.ball1.applyGravity && c.ball2.applyGravity && c.ball3.applyGravity);
		Host.Run(2);
		Near(new Vector3(0, 0, 3.5f), c.wall1);
		Kill(c.ball1, c.ball2, c.ball3);
		// Killing the balls wakes sting1, and land1 carries the player; after three seconds the
		// step counter reads 6 and both land2 and the player are near landY.
		Assert.True(c.sting1.isUpdating);
		Rides(c.land1, 3);
		Assert.Equal(6, c.step);
		Assert.True(c.land2.position.y > 1.9f && l.player.transform.position.y > 1.9f);
		Kill(c.sting1);
		// When sting1 dies, wall1 sinks to wall1Pos3; stepping to z 2 then wakes the bombs, and
		// killing them raises wall2.
		Host.Run(3);
		Near(c.wall1Pos3, c.wall1, 0.2f);
		At(2);
		Assert.Equal(0.5f, c.bomb1.speed);
		Kill(c.bomb1, c.bomb2, c.bomb3);
		Host.Run(4);
		Near(c.wall2Pos2, c.wall2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BombIceLevelOpensTheWallForTheIcemanThenSendsTheRedBalls () {
		BombIceLevelController c = Build<BombIceLevelController>();
		c.wall1.position = new Vector3(0, 0, -7); c.wall1NextPos = new Vector3(0, 3, -7);
		c.wall2.position = new Vector3(0, 0, 5); c.wall2NextPos = new Vector3(0, 3, 5);
		At(-10);
		Begin(MyString.STRING31);
		Assert.Equal(0.4f, c.bomb1.speed);
		// Killing yellow1 takes the step to 3 and raises wall1 fully; at z -6 ice1 and bomb4 wake,
		// and three seconds later the wall is closed again.
		Kill(c.yellow1);
		Host.Run(2);
		Assert.Equal(3, c.step);
		Near(c.wall1NextPos, c.wall1, 0.01f);
		At(-6);
		Assert.Equal(State.Walk, c.ice1.state);
		Assert.Equal(0.4f, c.bomb4.speed);
		Host.Run(3);
		Near(new Vector3(0, 0, -7), c.wall1);
		// ice1's death takes the step to 7, raises wall2, and sends red3 along -z at speed 0.5.
		Kill(c.ice1);
		Host.Run(2);
		Assert.Equal(7, c.step);
		Near(c.wall2NextPos, c.wall2, 0.01f);
		Assert.Equal(-0.5f, c.red3.currentSpeed.z);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void IceFishLevelRaisesTheIcemanThenMovesAndTiltsItsLands () {
		IceFishLevelController c = Build<IceFishLevelController>();
		// Wire filled tIce2 with a fresh object, so it is pointed at ice2's own transform for the
		// height check that follows.
		c.tIce2 = c.ice2.transform;
		c.land1.position = new Vector3(0, -3, 0); c.land1Pos = Vector3.zero;
		c.land2Pos = new Vector3(0, 0, 4); c.land3Pos = new Vector3(0, 0, 8);
		// land4 and land5 tilt between +30 and -30 degrees about x. land4 is checked at the first
		// angle after fish1 dies, and land5 at the second after the player moves to z 0.
		c.land4XRot1 = c.land5XRot1 = new Vector3(30, 0, 0); c.land4XRot2 = c.land5XRot2 = new Vector3(-30, 0, 0);
		At(-10);
		Begin(MyString.STRING34);
		Assert.Equal(State.Walk, c.ice1.state);
		At(-8);
		Host.Run(3);
		Assert.Equal(3, c.step);
		Assert.Equal(State.Walk, c.ice2.state);
		// ice2 is expected to have risen to y 4, compared to one decimal place.
		Assert.Equal(4, c.ice2.transform.position.y, 1);
		Kill(c.ice1, c.ice2);
		Assert.Equal(FishState.Walk, c.fish1.state);
		// Once fish1 walks, land2 and land3 reach their targets within five seconds.
		Host.Run(5);
		Near(c.land2Pos, c.land2); Near(c.land3Pos, c.land3);
		Kill(c.fish1);
		Host.Run(5);
		Assert.True(Quaternion.Angle(c.land4.rotation, Quaternion.Euler(c.land4XRot1)) < 1);
		At(0);
		Host.Run(6);
		Assert.True(Quaternion.Angle(c.land5.rotation, Quaternion.Euler(c.land5XRot2)) < 1);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ChopperLevelDropsAndRaisesLandsAndBringsThePortalLand () {
		ChopperLevelController c = Build<ChopperLevelController>();
		// Wire gave iceMan1 a new object, so it is pointed at the iceman's real transform for the
		// height check.
		c.iceMan1 = c.iceScript1.transform;
		c.land1.position = new Vector3(0, 0, -7);
		c.land2.position = new Vector3(0, -3, 2); c.land2Pos = new Vector3(0, 0, 2);
		Transform[] lands = { c.land3, c.land4, c.land5, c.land6, c.land7 };
		// The five lands stack at z 12 with heights 0 to 4; their targets are z 5 to 9, so
		// lands[i] should end at (0, i, 5 + i).
		for (int i = 0; i < 5; i++) lands[i].position = new Vector3(0, i, 12);
		c.land3ZPos = 5; c.land4ZPos = 6; c.land5ZPos = 7; c.land6ZPos = 8; c.land7ZPos = 9;
		c.land8.position = new Vector3(0, 0, 30); c.land8ZPos = 20; c.portal.position = new Vector3(0, 1, 30);
		// A PortalLevel with a trigger collider lets the final stage reach the end page; level 7
		// is the value later read back from the planet2_level pref.
		PortalLevel exit = c.portal.gameObject.AddComponent<PortalLevel>();
		exit.level = 7; exit.nextAction = "level8"; exit.endPage = l.endPage; exit.portalExplode = boom;
		c.portal.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		At(-12);
		Begin(MyString.STRING26);
		Assert.Equal(1, c.chopper1.state);
		At(-9);
		Host.Run(1);
		Assert.Equal(0.3f, c.bomb2.speed);
		// A second after the player reaches z -9, land1 has dropped below -10.
		Assert.True(c.land1.position.y < -10);
		Kill(c.bomb1, c.bomb2, c.bomb3);
		Host.Run(5);
		Assert.Equal(State.Walk, c.iceScript1.state);
		Assert.Equal(4, c.iceMan1.position.y, 1);
		Kill(c.iceScript1, c.chopper1);
		Assert.Equal(FishState.Walk, c.fish2.state);
		Host.Run(5);
		for (int i = 0; i < 5; i++) Near(new Vector3(0, i, 5 + i), lands[i]);
		Kill(c.fish1, c.fish2);
		Host.Run(8);
		Near(new Vector3(0, 0, 20), c.land8);
		Near(new Vector3(0, 1, 20), c.portal);
		// The player stands on land8 at z 20; 1.5 seconds later the prefs hold the level number
		// and the end text is shown.
		At(20);
		Host.Run(1.5f);
		Assert.Equal(7, PlayerPrefs.GetInt("planet2_level"));
		Assert.Contains(MyString.STRING109, Host.Shown());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BossLevelGrowsItsLandsThenShutsThePlayerInWithTheBossUntilItDies () {
		BossLevelController c = Build<BossLevelController>();
		// yellows[i] is paired with lands[i]: each kill must grow that land to full height within
		// three seconds. land3 is not in the list and is checked once after the loop.
		Transform[] yellows = { c.yellow1, c.yellow2, c.yellow3, c.yellow4, c.yellow5 }, lands = { c.land1, c.land2, c.land4, c.land6, c.land7 };
		// Every land starts at 0.3 height scale, so a scale of 1 shows that it has grown.
		foreach (Transform land in new[] { c.land1, c.land2, c.land3, c.land4, c.land5, c.land6, c.land7 }) land.localScale = new Vector3(1, 0.3f, 1);
		c.wall1Pos = new Vector3(0, 0, -4); c.wall2.position = new Vector3(0, 3, 5); c.wall2Pos = new Vector3(0, 0, 5); c.wall3Pos = new Vector3(0, 0, -6);
		// The boss's life bar is a BossLifeUpdate on boss1Life2; all three HUD parts start hidden
		// and must be shown once the step reaches 13.
		BossLifeUpdate life = c.boss1Life2.gameObject.AddComponent<BossLifeUpdate>();
		life.boss1 = c.boss1;
		c.boss1Life1.enabled = c.boss1Life2.enabled = c.boss1LifeText.enabled = false;
		At(-10);
		Begin(MyString.STRING30);
		Assert.True(c.cannon1.startShooting);
		for (int i = 0; i < 5; i++) {
			Kill(yellows[i]);
			Assert.True(Host.RunUntil(() => lands[i].localScale.y == 1, 3));
		}
		Assert.Equal(1, c.land3.localScale.y);
		Assert.True(c.cannon2.startShooting);
		// The player goes to z 0 on ground whose top is at 6.
		At(0, 6);
		Assert.True(Host.RunUntil(() => c.step == 13, 3));
		Near(c.wall1Pos, c.wall1, 0.02f);
		Assert.True(c.boss1.isMoving && life.guiTexture.enabled && c.boss1LifeText.enabled);
		// An 11-point hit must leave the bar 90 wide and turn it red, and a second later it is
		// green again.
		c.boss1.SendMessage("IsHit", 11f);
		Host.Step();
		Assert.Equal(90, life.guiTexture.pixelInset.width, 3);
		Assert.Equal(Color.red, life.guiTexture.color);
		Host.Run(1);
		Assert.Equal(Color.green, life.guiTexture.color);
		Assert.True(Host.RunUntil(() => c.step == 15, 3));
		Assert.True(c.cannon3.startShooting);
		// The boss's death hides the bar, and three seconds later wall2 and wall3 are one unit
		// above their set positions.
		Kill(c.boss1);
		Assert.False(life.guiTexture.enabled);
		Host.Run(3);
		Near(c.wall2Pos + Vector3.up, c.wall2); Near(c.wall3Pos + Vector3.up, c.wall3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BombCannonLevelDropsTheFallingLandsUnderTheBombsAndRaisesTheLastLand () {
		BombCannonLevel c = Build<BombCannonLevel>();
		c.wall1.position = new Vector3(0, 0, -8); c.wall1Pos = new Vector3(0, 3, -8); c.wall2Pos = new Vector3(0, 3, 2);
		// land1 and land2 are LandFalling components on objects Wire made, so their positions go
		// through transform.
		c.land1.transform.position = new Vector3(0, 0, -1); c.land2.transform.position = new Vector3(0, 0, 1);
		c.land3.position = new Vector3(0, -3, 6); c.land3Pos = new Vector3(0, 0, 6);
		At(-10);
		Begin(MyString.STRING23);
		Assert.True(c.bomb4.speed == 0.5f && c.cannon1.startShooting && c.cannon2.startShooting);
		Kill(c.cannon1, c.cannon2);
		Host.Run(1);
		Near(c.wall1Pos, c.wall1);
		At(-7);
		// With the player at z -7, cannon1's body must turn more than 5 degrees within two
		// seconds.
		Quaternion aim = c.cannon1Body.rotation;
		Host.Run(2);
		Assert.True(Quaternion.Angle(aim, c.cannon1Body.rotation) > 5);
		Near(new Vector3(0, 0, -8), c.wall1);
		// Destroying the body alone does not drop land1; stepping to z -2 drops both lands and
		// wakes bomb8, and a second later land2 is at y -5 when rounded to a whole number.
		Kill(c.cannon1Body);
		Assert.False(c.land1.landFall);
		At(-2);
		Assert.True(c.land1.landFall && c.land2.landFall && c.bomb8.speed == 0.5f);
		Host.Run(1);
		Assert.Equal(-5, c.land2.transform.position.y, 0);
		Near(c.wall2Pos, c.wall2);
		Kill(c.bomb4, c.bomb5, c.bomb6, c.bomb7, c.bomb8);
		Host.Run(1);
		// After all five bombs die, the step counter is 6 and land3 has risen to its target.
		Assert.Equal(6, c.step);
		Near(c.land3Pos, c.land3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BalloonLandLevelCarriesThePlayerOnItsMovingLandsAndItsLift () {
		BalloonLandLevel c = Build<BalloonLandLevel>();
		c.land1.position = new Vector3(0, 0, -6); c.land1Pos = new Vector3(0, 0, -10);
		c.wall1.position = new Vector3(0, 0, 1); c.wall1Pos = new Vector3(0, -3, 1);
		c.land2.position = new Vector3(0, 2, 3); c.land2Pos1 = new Vector3(0, 2, 6);
		c.land3.position = new Vector3(0, 2.8f, 5); c.land3Pos1 = new Vector3(0, 2.8f, 8);
		// land4 is a standable lift; it first lowers from y 3 to 0.5, and later the test asserts
		// it has carried the player above y 2.
		Floor(c.land4).position = new Vector3(0, 3, 9); c.land4Pos = new Vector3(0, 0.5f, 9);
		At(-12);
		Begin(MyString.STRING25);
		Assert.True(c.baloon1.isMoving);
		Kill(c.baloon1);
		// Killing the balloon must already have moved land1 back past z -7, toward land1Pos at
		// -10.
		Assert.True(c.land1.position.z < -7);
		At(-8);
		Rides(c.land1);
		At(0);
		// At z 0 the step reaches 5 and wall1 sinks to wall1Pos within 1.5 seconds.
		Host.Run(1.5f);
		Assert.Equal(5, c.step);
		Near(c.wall1Pos, c.wall1, 0.03f);
		At(4, 1.7f);
		Rides(c.land2);
		At(4, 2.3f);
		Rides(c.land3);
		At(12);
		Kill(c.cannon1);
		Host.Run(2);
		Near(c.land4Pos, c.land4);
		At(9, 0.5f);
		Rides(c.land4, 3);
		Assert.True(c.land4.position.y > 2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void YellowBallLevelCarriesThePlayerDropsALandUnderTheBallsAndBringsThePortal () {
		YellowBallLevel c = Build<YellowBallLevel>();
		c.land1.position = new Vector3(0, 0, -9); c.land1Pos = new Vector3(0, 0, -3);
		c.land2.position = new Vector3(0, -3, 3); c.land2Pos = new Vector3(0, 0, 3);
		// land3 is a LandFalling, so its position goes through its component's transform.
		c.land3.transform.position = new Vector3(0, 0, 6);
		c.wall1.position = new Vector3(0, 0, 15); c.wall1Pos = new Vector3(0, 3, 15);
		c.land5.position = new Vector3(0, 0, 30); c.land5Pos = new Vector3(0, 0, 22); c.portal.position = new Vector3(0, 1, 30);
		At(-12);
		Begin(MyString.STRING27);
		Assert.True(c.baloon1.isMoving && c.canoon1.startShooting);
		At(-10);
		Rides(c.land1);
		Kill(c.fly1);
		Host.Run(2);
		Assert.True(c.land2.position.y > -0.5f);
		At(6);
		// Standing at z 6 sets land3 falling and drops yellow6; a second later land3 is below -4.
		Assert.True(c.land3.landFall && c.yellow6.applyGravity);
		Host.Run(1);
		Assert.True(c.land3.transform.position.y < -4);
		Kill(c.yellow1, c.yellow2, c.yellow3, c.yellow4, c.yellow5, c.yellow6);
		Assert.True(c.baloon2.isMoving);
		// Killing the six yellows wakes baloon2 and raises wall1; the wall closes again once the
		// player is at z 18.
		Near(c.wall1Pos, c.wall1, 0.5f);
		At(18);
		Host.Run(3);
		Near(new Vector3(0, 0, 15), c.wall1);
		Kill(c.baloon2);
		Host.Run(8);
		Near(c.land5Pos, c.land5, 0.5f);
		// Wherever land5 stops, the portal must sit exactly one unit above it.
		Near(c.land5.position + Vector3.up, c.portal, 0.001f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DragonflyLevelLiftsBombsOnItsLandThenSlidesTheStairsUpToThePortal () {
		DragonflyLevel c = Build<DragonflyLevel>();
		// These transform fields would otherwise hold fresh objects from Wire, so they are pointed
		// at the real bombs, balloon and fly.
		c.bomb2Transform = c.bomb2.transform; c.bomb3Transform = c.bomb3.transform; c.bomb4Transform = c.bomb4.transform; c.bomb5Transform = c.bomb5.transform;
		// The four bombs wait on land1 at (0, -1.6, -8) with trigger colliders; when step 4 is
		// reached, bomb2 must be above 0.3 as land1 rises toward y 0.
		foreach (BombUpdate b in new[] { c.bomb2, c.bomb3, c.bomb4, c.bomb5 }) { b.transform.position = new Vector3(0, -1.6f, -8); b.gameObject.AddComponent<BoxCollider>().isTrigger = true; }
		c.baloon1Transform = c.baloon1.transform; c.fly3Transform = c.fly3.transform;
		Floor(c.land1).position = new Vector3(0, -2, -8); c.land1Pos = new Vector3(0, 0, -8); c.baloon1Pos = new Vector3(0, 3, -8);
		Transform[] stairs = { c.land2, c.land3, c.land4, c.land5, c.land6, c.land7 };
		// Six stairs at z -2, heights 1 to 6, with the portal on top at 7.
		for (int i = 0; i < 6; i++) stairs[i].position = new Vector3(0, i + 1, -2);
		c.portal.position = new Vector3(0, 7, -2);
		At(-14);
		Begin(MyString.STRING26);
		Assert.True(c.fly1.isMoving && c.baloon2.isMoving);
		At(-11);
		Assert.Equal(0.5f, c.bomb1.speed);
		Kill(c.fly1);
		Assert.True(Host.RunUntil(() => c.step == 4, 5));
		Assert.True(c.bomb5.speed == 0.5f && c.baloon1.isMoving);
		Assert.True(c.bomb2.transform.position.y > 0.3f);
		Kill(c.bomb2, c.bomb3, c.bomb4, c.bomb5, c.baloon1);
		Host.Run(2);
		Assert.Equal(-12, c.land2.position.z, 1);
		// Standing at height i, from 1 to 4, takes the step to 5 + i and slides stairs[i] to -8.5
		// for odd i or -12 for even i. For example, i 2 gives step 7 and land4 at -12.
		for (int i = 1; i < 5; i++) {
			At(-10, i);
			Host.Run(2);
			Assert.Equal(5 + i, c.step);
			Assert.Equal(i % 2 == 1 ? -8.5f : -12, stairs[i].position.z, 1);
		}
		Assert.True(c.fly2.isMoving);
		At(-10, 5);
		Kill(c.baloon2);
		Host.Run(2);
		Assert.True(c.fly3.isMoving);
		Assert.Equal(-8.5f, c.land7.position.z, 1);
		Assert.Equal(-8.5f, c.portal.position.z, 1);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ChopperSequenceFliesTheChopperOutAndBack () {
		ChopperSequence s = Build<ChopperSequence>();
		// The sequence runs without Begin; the chopper flies from z -5 to about -15 facing 180,
		// then back to about -10 facing 0.
		s.chopper1.transform.position = new Vector3(0, 3.5f, -5);
		s.chopper1.transform.rotation = Quaternion.identity;
		Host.Run(4.9f);
		Assert.Equal(1, s.chopper1.state);
		Near(new Vector3(0, 3.5f, -15), s.chopper1.transform, 0.5f);
		Assert.Equal(180, s.chopper1.transform.eulerAngles.y, 0);
		Host.Run(5);
		Near(new Vector3(0, 3.5f, -10), s.chopper1.transform, 0.5f);
		Assert.Equal(0, s.chopper1.transform.eulerAngles.y, 0);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AStageGoesBackWhenThePlayerStepsBackOrFalls () {
		StingLevelController s = Build<StingLevelController>();
		// Starting at step 4 skips Begin, and the camera starts anyway. Stepping back to z 2
		// returns the step to 3 and raises wall1; stepping forward again takes it to 4 and lowers
		// the wall.
		s.step = 4; s.wall1Pos2 = new Vector3(0, 3, 3.5f);
		At(5);
		Assert.True(l.camera.start);
		At(2);
		Host.Run(3);
		Assert.Equal(3, s.step);
		Assert.True(s.wall1.position.y > 2.5f);
		At(5);
		Host.Run(3);
		Assert.Equal(4, s.step);
		Assert.True(s.wall1.position.y < 0.1f);

		BalloonLandLevel b = Build<BalloonLandLevel>();
		// BalloonLandLevel at step 4: stepping from z 0 back to -2 keeps the step at 4, and wall1
		// stays at its start at the origin.
		b.step = 4; b.wall1Pos = new Vector3(0, 3, 0);
		At(0);
		Host.Run(0.3f);
		At(-2);
		Host.Run(1);
		Assert.Equal(4, b.step);
		Near(Vector3.zero, b.wall1);

		DragonflyLevel d = Build<DragonflyLevel>();
		Transform[] stairs = { d.land2, d.land3, d.land4, d.land5, d.land6, d.land7 };
		for (int i = 0; i < 6; i++) stairs[i].position = new Vector3(0, i + 1, -2);
		// DragonflyLevel at step 7: standing at height 2 slides land4 to -12; dropping to ground
		// level at z -10 goes back to step 5 and returns land4 to -2.
		d.step = 7;
		At(-10, 2);
		Host.Run(2);
		Assert.Equal(-12, d.land4.position.z, 1);
		At(-10);
		Host.Run(2);
		Assert.Equal(5, d.step);
		Assert.Equal(-2, d.land4.position.z, 1);
		Assert.Empty(Host.Errors);
	}
}
