// Projectiles and enemies in a level with the player: how each moves, attacks, is hit and dies.
using UnityEngine;
using Xunit;

public class EnemyTests {
	/// <summary>
	/// Every point the tests use lies on the x = 0 plane, so positions differ only in height y and
	/// depth z; Z(0.8f, 3) is 0.8 up and 3 along z.
	/// </summary>
	static Vector3 Z(float y, float z) { return new Vector3(0, y, z); }

	// the level with its player (laser, or rocket with weapon 2); Awake has set HEALTH 3 and SCORE 0
	static Level Scene(int weapon = 1) {
		Host.Reset();
		PlayerPrefs.SetInt("weapon1", weapon);
		// POINTER_CONSUMED is static and so outlives a test; every scene built here starts with it
		// false.
		MainCameraScript.POINTER_CONSUMED = false;
		Level l = Rig.Level(0);
		// camera.start is raised before the first Step, so every scene built here begins with it
		// on.
		l.camera.start = true;
		Host.Step();
		return l;
	}

	// the player clicks on a point of the level and shoots once at it
	static void Fire(Vector3 target) {
		// The target becomes a screen point through Camera.main, and the press and the release
		// each get a Step of their own, so one Fire takes two frames.
		Vector3 p = Camera.main.WorldToScreenPoint(target);
		Host.Press(p.x, p.y); Host.Step();
		Host.Release(); Host.Step();
	}
	/// <summary>
	/// Land waits until no LaserUpdate is left, with 2 as the limit; its result isn't checked, so a
	/// laser still flying at the limit lets the test go on and its asserts decide.
	/// </summary>
	static void Land() { Host.RunUntil(() => Host.FindAll<LaserUpdate>().Count == 0, 2); }

	/// <summary>
	/// What an enemy spawns from this prefab is named name + "(Clone)", which is what Count looks
	/// for.
	/// </summary>
	static Transform Boom(string name) { return Rig.Prefab(new GameObject(name)); }
	/// <summary>
	/// Unity names an Instantiate copy after its source with "(Clone)" added, so only spawned
	/// copies count; the prefab itself and hand-built objects of the same name are left out.
	/// </summary>
	static int Count(string name) { return Host.Objects().FindAll(o => o.name == name + "(Clone)").Count; }
	static Transform Child(Component parent, string name) {
		Transform t = new GameObject(name).transform;
		// The child sits at its parent's origin, so a part built here starts where the enemy
		// stands.
		t.parent = parent.transform; t.localPosition = Vector3.zero;
		return t;
	}

	// an enemy as a scene holds it: a box tagged Enemy with its health bar (LineRenderer) and animation
	static T Enemy<T>(Vector3 at, Vector3 size, bool trigger = false) where T : Component {
		GameObject go = Rig.Block(typeof(T).Name, "Enemy", at, size, trigger);
		// The health bar and animation are added before T, so both are already on the object when
		// T's component is added; AssertBar later reads this LineRenderer.
		go.AddComponent<LineRenderer>();
		go.AddComponent<Animation>();
		return go.AddComponent<T>();
	}
	static Transform BombLaser() {
		// Its explosion prefab is named "Laser Boom", so Count("Laser Boom") tallies bomb lasers
		// that have broken, while the player's own shots leave "Laser Explosion".
		GameObject go = Rig.Block("Bomb Laser", "Enemy", Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f), true);
		BombLaserUpdate b = go.AddComponent<BombLaserUpdate>();
		b.explosion = Boom("Laser Boom");
		return Rig.Prefab(go);
	}
	static GameObject Ball(Vector3 at) {
		GameObject go = Rig.Object("Ball", at, "Enemy");
		SphereCollider s = go.AddComponent<SphereCollider>();
		s.radius = 0.15f; s.isTrigger = true;
		// A ball's explosion is "Ball Boom", counted alike whether the ball is shot or dies of its
		// lifeTime.
		go.AddComponent<BallUpdate>().explosion = Boom("Ball Boom");
		return go;
	}
	static void AssertBar(LineRenderer bar, float y, float length) {
		// The bar must run from +length to -length along z at height y and start red; callers pass
		// the full length scaled by health, e.g. 0.2f * 2 / 3 ≈ 0.133 for 2 of 3, compared to 3
		// decimals.
		Assert.Equal(length, bar.positions[0].z, 3); Assert.Equal(-length, bar.positions[1].z, 3);
		Assert.Equal(y, bar.positions[0].y, 3); Assert.Equal(Color.red, bar.startColor);
	}

	[Fact]
	public void TheLaserFliesStraightHitsAnEnemyAndEndsAtAWallOrItsRange () {
		Scene();
		Cannon2Update target = Enemy<Cannon2Update>(Z(0.8f, 3), new Vector3(0.5f, 0.5f, 0.5f));
		target.explosion = Boom("Boom");
		Fire(Z(0.8f, 3));
		LaserUpdate laser = Host.FindAll<LaserUpdate>()[0];
		float z = laser.transform.position.z;
		Host.Step();
		// One Step moves the laser 0.2 along z toward the target.
		Assert.Equal(0.2f, laser.transform.position.z - z, 3);
		Host.Run(0.3f);
		Assert.True(laser == null);
		// The laser broke on the cannon and took 1 off; the spinning-cannon test shows it full at
		// 5, since 4 of 5 draws a bar of 0.3 * 4 / 5.
		Assert.Equal(4, target.health);
		Assert.Equal(1, Count("Laser Explosion"));

		// A wall at z -3 lies the other way; a shot at it ends in a second "Laser Explosion".
		Rig.Block("Wall", "Wall", Z(0.8f, -3), new Vector3(1, 1, 0.2f));
		Fire(Z(0.8f, -3));
		Host.Run(0.5f);
		Assert.Equal(2, Count("Laser Explosion"));
		// Nothing stands in the path to Z(2, 8): the laser is expected to vanish within 1.2 with
		// no explosion, and the cannon keeps its 4 health.
		Fire(Z(2, 8));
		Assert.Single(Host.FindAll<LaserUpdate>());
		Host.Run(1.2f);
		Assert.Empty(Host.FindAll<LaserUpdate>());
		Assert.Equal(2, Count("Laser Explosion"));
		Assert.Equal(4, target.health);
		// Each test ends by requiring Host.Errors empty, so any error Host recorded fails it even
		// when every other assert held.
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheRocketHurtsWhatItHitsAndWhatIsNearTheBlast () {
		Level l = Scene(2);
		Cannon2Update hit = Enemy<Cannon2Update>(Z(0.8f, 3), new Vector3(0.5f, 0.5f, 0.5f));
		Cannon2Update near = Enemy<Cannon2Update>(Z(0.8f, 3.5f), new Vector3(0.5f, 0.5f, 0.5f));
		Cannon2Update far = Enemy<Cannon2Update>(Z(0.8f, 5), new Vector3(0.5f, 0.5f, 0.5f));
		// At 10 each enemy survives the rocket, so the losses read plainly: 10 − 6 = 4 for the one
		// hit, 10 − 3 = 7 for the one 0.5 away, none for the one 2 away.
		foreach (Cannon2Update c in new[] { hit, near, far }) c.health = 10;
		Fire(Z(0.8f, 3));
		Host.Run(1);
		// the blast reaches the enemy it hit too: 3 direct and 3 nearby
		Assert.Equal(4, hit.health);
		Assert.Equal(7, near.health);
		Assert.Equal(10, far.health);
		Assert.Equal(1, Count("Rocket Explosion"));
		l.energy.current = 100;
		// The second rocket goes to Z(2, -5), where nothing stands, and is expected to end as one
		// "Rocket Dismiss" within 2 rather than as an explosion.
		Fire(Z(2, -5));
		Host.Run(2);
		Assert.Equal(1, Count("Rocket Dismiss"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BombLasersFallOrFlyHitThePlayerAndBreakWhenShotOrSpent () {
		Scene();
		Transform prefab = BombLaser();
		// This copy keeps the prefab's isBomb and starts 2 up above z 0; after Run(0.5f) it is
		// expected at y 1.5, having dropped 0.5.
		Object.Instantiate(prefab, Z(2, 0), Quaternion.identity);
		// Turned 180° about y, this one heads toward lower z: by Run(0.5f) it has come from 5 to
		// 4.5, and maxDistance 2 ends it near z 3.
		BombLaserUpdate flying = ((Transform)Object.Instantiate(prefab, Z(0.5f, 5), Quaternion.Euler(0, 180, 0))).GetComponent<BombLaserUpdate>();
		flying.isBomb = false; flying.maxDistance = 2;
		Host.Run(0.5f);
		Assert.Equal(1.5f, Host.FindAll<BombLaserUpdate>()[0].transform.position.y, 1);
		Assert.Equal(4.5f, flying.transform.position.z, 1);
		Host.Run(1.5f);
		// Only one of the two reaches the player, taking HEALTH from 3 to 2, yet both break,
		// leaving two "Laser Boom" copies.
		Assert.Equal(2, Health.HEALTH);
		Assert.True(flying == null);
		Assert.Equal(2, Count("Laser Boom"));

		// coming starts at z 4 flying toward lower z with range 10; the player's shot at z 3.5
		// meets it first, so it breaks (a third "Laser Boom") and HEALTH stays 2.
		BombLaserUpdate coming = ((Transform)Object.Instantiate(prefab, Z(0.8f, 4), Quaternion.Euler(0, 180, 0))).GetComponent<BombLaserUpdate>();
		coming.isBomb = false; coming.maxDistance = 10;
		Fire(Z(0.8f, 3.5f));
		Host.Run(0.5f);
		Assert.True(coming == null);
		Assert.Equal(3, Count("Laser Boom"));
		Assert.Equal(2, Health.HEALTH);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheArcingBombLaserRisesFallsOntoThePlayerAndEndsOnGroundOrTime () {
		Scene();
		GameObject go = Rig.Block("Arc", "Enemy", Z(0.5f, 2.8f), new Vector3(0.1f, 0.1f, 0.1f), true);
		BombLaser2Update arc = go.AddComponent<BombLaser2Update>();
		arc.explosion = Boom("Boom"); arc.speedY = 1; arc.gravity = 2; arc.speedZ = -2.5f;
		// Instantiate copies the component's field values from go, so away and brief start with
		// the arc's settings and differ only in what is set after.
		BombLaser2Update away = ((GameObject)Object.Instantiate(go, Z(0.5f, 3), Quaternion.identity)).GetComponent<BombLaser2Update>();
		away.speedZ = 1;
		BombLaser2Update brief = ((GameObject)Object.Instantiate(go, Z(3, 5), Quaternion.identity)).GetComponent<BombLaser2Update>();
		// brief neither falls nor moves, so only maxLifeTime 0.5 ends it: by 0.6 it is gone with
		// the first "Boom".
		brief.gravity = 0; brief.speedZ = 0; brief.maxLifeTime = 0.5f;
		Host.Run(0.4f);
		// The bounds fit the launch values: after 0.4 it has risen 0.4 and dropped about 2 × 0.4²
		// / 2 = 0.16 from y 0.5, near 0.74, and moved 2.5 × 0.4 = 1 to z 1.8.
		Assert.True(arc.transform.position.y > 0.7f && arc.transform.position.z < 2);
		Host.Run(0.2f);
		Assert.True(brief == null && Count("Boom") == 1);
		Host.Run(0.8f);
		// The arc costs the player 1 of 3; away, moving toward higher z, is gone too, and three
		// "Boom" copies are left in all.
		Assert.Equal(2, Health.HEALTH);
		Assert.True(arc == null && away == null);
		Assert.Equal(3, Count("Boom"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheBallFallsBouncesTurnsAtWallsLivesItsTimeAndScoresWhenShot () {
		Scene();
		Rig.Block("Wall", "Wall", Z(0.5f, 3.5f), new Vector3(1, 1, 0.2f));
		BallUpdate ball = Ball(Z(2, 2)).GetComponent<BallUpdate>();
		// The ball falls under gravity 5 while it moves at 1 along z toward the wall set at z 3.5,
		// and has 3 to live.
		ball.applyGravity = true; ball.gravity = 5; ball.currentSpeed = Z(0, 1); ball.lifeTime = 3;
		Host.Run(0.5f);
		Assert.True(ball.transform.position.y < 1.5f);
		// After 0.5 it has gone 1 × 0.5 from z 2 to 2.5 and fallen more than 0.5.
		Assert.Equal(2.5f, ball.transform.position.z, 1);
		// The bounce shows as currentSpeed.y turning positive, low to the ground (0.09 to 0.12)
		// and 3 to 4 upward.
		Host.RunUntil(() => ball.currentSpeed.y > 0, 1);
		Assert.InRange(ball.transform.position.y, 0.09f, 0.12f);
		Assert.InRange(ball.currentSpeed.y, 3, 4);
		// It turns back at the wall: currentSpeed.z goes negative with the ball at 3.2 to 3.4,
		// short of the wall's z 3.5.
		Host.RunUntil(() => ball.currentSpeed.z < 0, 1);
		Assert.InRange(ball.transform.position.z, 3.2f, 3.4f);
		Host.RunUntil(() => ball == null, 2);
		Assert.True(Host.Errors.Count == 0 && Count("Ball Boom") == 1 && Score.SCORE == 0);

		BallUpdate target = Ball(Z(0.8f, 2)).GetComponent<BallUpdate>();
		// Held still it can be shot, and its score of 5 goes to Score.SCORE when it breaks, while
		// the ball that died of its lifeTime earned nothing.
		target.currentSpeed = Vector3.zero; target.score = 5;
		Fire(Z(0.8f, 2));
		Host.Run(0.3f);
		Assert.True(target == null);
		Assert.Equal(5, Score.SCORE);
		Assert.Equal(2, Count("Ball Boom"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheBombPatrolsStopsWhenHitDiesToShotsAndBlowsUpOnThePlayer () {
		Scene();
		BombUpdate bomb = Enemy<BombUpdate>(Z(0.5f, 3), new Vector3(0.5f, 1, 0.5f), true);
		bomb.minZ = 2; bomb.maxZ = 4; bomb.explosion = Boom("Boom");
		Host.Run(0.5f);
		// Patrolling between z 2 and 4, after 0.5 it has walked from 3 to 3.5.
		Assert.Equal(3.5f, bomb.transform.position.z, 1);
		Assert.True(bomb.animation.IsPlaying("walk"));
		// Reaching maxZ starts a turn; once isRotating ends it faces 180 about y and then walks
		// back below 4.
		Host.RunUntil(() => bomb.isRotating, 1);
		Host.RunUntil(() => !bomb.isRotating, 2);
		Assert.Equal(180, bomb.transform.eulerAngles.y, 0);
		Host.Run(0.5f);
		Assert.True(bomb.transform.position.z < 4);

		Fire(bomb.transform.position);
		// The wait ends the frame the shot takes 1 of its 3 health; z is kept to show it stands
		// still after the hit.
		Host.RunUntil(() => bomb.health < 3, 1);
		float z = bomb.transform.position.z;
		// 2 of 3 health on a bar 0.2 long: 0.2 × 2 / 3 ≈ 0.133, at height 0.5.
		AssertBar(bomb.GetComponent<LineRenderer>(), 0.5f, 0.2f * 2 / 3);
		Host.Run(0.3f);
		Assert.True(bomb.animation.IsPlaying("idle"));
		// For 0.3 after the hit it idles, z exactly as recorded; by 0.8 it walks on toward lower
		// z.
		Assert.Equal(z, bomb.transform.position.z);
		Host.Run(0.5f);
		Assert.True(bomb.transform.position.z < z);
		// Two more shots end its health: one "Boom" and 10 added to SCORE.
		Fire(bomb.transform.position);
		Fire(bomb.transform.position);
		Host.Run(0.5f);
		Assert.True(bomb == null);
		Assert.Equal(1, Count("Boom"));
		Assert.Equal(10, Score.SCORE);

		BombUpdate chaser = Enemy<BombUpdate>(Z(0.5f, 2), new Vector3(0.5f, 1, 0.5f), true);
		// The chaser reaches the player and blows up there: HEALTH 3 to 2, a second "Boom", and
		// SCORE still 10, this death earning nothing.
		chaser.isFollowPlayer = true; chaser.explosion = Boom("Boom");
		Host.RunUntil(() => chaser == null, 5);
		Assert.Equal(2, Health.HEALTH);
		Assert.Equal(2, Count("Boom"));
		Assert.Equal(10, Score.SCORE);
		Assert.Empty(Host.Errors);
	}

	// the baloon's shield panel, mesh and shield ring, its bomb laser and explosion
	static BaloonUpdate Baloon(Vector3 at) {
		BaloonUpdate b = Enemy<BaloonUpdate>(at, new Vector3(0.6f, 0.6f, 0.6f));
		b.panel = Child(b, "Panel").gameObject;
		// The panel starts blue; the baloon test checks it is still blue after a shot lands on the
		// closed shield.
		b.panel.AddComponent<Renderer>().material.color = Color.blue;
		b.mesh = Child(b, "Mesh");
		b.baloonShield = Child(b, "Shield");
		// The ring's LineRenderer startColor alpha is what the baloon test reads: 1 shut, below
		// 0.5 opening, 0 fully open.
		b.baloonShield.gameObject.AddComponent<LineRenderer>();
		b.laser = BombLaser(); b.explosion = Boom("Boom"); b.shootColor = Color.red;
		return b;
	}

	[Fact]
	public void TheBaloonFollowsThePlayerOpensItsShieldOnlyToDropBombsAndDies () {
		Scene();
		BaloonUpdate b = Baloon(Z(3, 1));
		LineRenderer shield = b.baloonShield.GetComponent<LineRenderer>();
		Host.Run(1);
		// After 1 it has come from z 1 to about 0.2, following the player.
		Assert.Equal(0.2f, b.transform.position.z, 1);
		// Alpha 1 means shut: the shot that follows leaves health at 8, the full value the bar is
		// scaled by.
		Assert.Equal(1, shield.startColor.a);
		Fire(b.transform.position);
		Land();
		Assert.Equal(8, b.health);
		Assert.Equal(Color.blue, b.panel.renderer.material.color);

		// Once the ring fades below 0.5 no bomb laser is out yet, and a shot now gets through,
		// leaving health between 7 and 7.25.
		Host.RunUntil(() => shield.startColor.a < 0.5f, 3);
		Assert.Empty(Host.FindAll<BombLaserUpdate>());
		Fire(b.transform.position);
		Host.Run(0.3f);
		Assert.InRange(b.health, 7, 7.25f);
		// The bar hangs at -0.6 and is 0.4 long at full health, scaled by health / 8.
		AssertBar(b.GetComponent<LineRenderer>(), -0.6f, 0.4f * b.health / 8);
		// The first bomb laser appears with the ring at alpha 0; two fall in this round, each
		// costing the player 1 as it breaks, while the ring closes again above 0.3.
		Host.RunUntil(() => Host.FindAll<BombLaserUpdate>().Count == 1, 2);
		Assert.Equal(0, shield.startColor.a);
		Host.RunUntil(() => Health.HEALTH < 3, 2);
		Assert.Equal(1, Count("Laser Boom"));
		Assert.Single(Host.FindAll<BombLaserUpdate>());
		Assert.True(shield.startColor.a > 0.3f);
		Host.RunUntil(() => Health.HEALTH < 2, 2);
		Assert.Equal(2, Count("Laser Boom"));

		Host.RunUntil(() => shield.startColor.a < 0.5f, 4);
		// IsHit gets 8, no less than what is left, so the baloon dies by the next Step: one "Boom"
		// and 25 to SCORE.
		b.SendMessage("IsHit", 8f);
		Host.Step();
		Assert.True(b == null);
		Assert.Equal(1, Count("Boom"));
		Assert.Equal(25, Score.SCORE);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheCannonShootsBallsOnItsIntervalStopsWhenToldAndExplodesThrice () {
		Scene();
		CannonUpdate c = Enemy<CannonUpdate>(Z(0.14f, -2), new Vector3(0.6f, 0.6f, 0.6f));
		c.canonBody = Child(c, "Body");
		// With the body tilted -90 about x, the ball appears 0.5 up moving at bulletSpeed 1.5
		// along z, and carries crashWall, lifeTime 100 and gravity 0.
		c.canonBody.localRotation = Quaternion.Euler(-90, 0, 0);
		c.bulletPrefab = Rig.Prefab(Ball(Vector3.zero)); c.bulletSpeed = 1.5f; c.explosion = Boom("Boom");
		Host.Run(0.15f);
		BallUpdate ball = Host.FindAll<BallUpdate>()[0];
		Assert.Equal(0.5f, ball.transform.position.y, 3);
		Assert.Equal(1.5f, ball.currentSpeed.z, 3);
		Assert.True(ball.crashWall && ball.lifeTime == 100 && ball.gravity == 0);
		Host.RunUntil(() => Health.HEALTH < 3, 2);
		Assert.True(ball == null);

		Fire(c.transform.position);
		Land();
		Assert.Equal(4, c.health);
		// 4 of 5 on a bar 0.3 long at height 0.9: 0.3 × 4 / 5 = 0.24.
		AssertBar(c.GetComponent<LineRenderer>(), 0.9f, 0.3f * 4 / 5);
		Host.RunUntil(() => Host.FindAll<BallUpdate>().Count == 1, 2);
		Assert.InRange(Time.time, 3.1f, 3.2f);
		c.startShooting = false;
		Host.Run(3.5f);
		// Turning startShooting off stops new balls but not the one just fired: it still reaches
		// the player, 2 becomes 1, and none is left after.
		Assert.Equal(1, Health.HEALTH);
		Assert.Empty(Host.FindAll<BallUpdate>());

		c.startShooting = true; // told to shoot again, it dies: no more balls while it explodes
		Host.Step();
		c.SendMessage("IsHit", 4f);
		// Counted with no Step after SendMessage: the first "Boom" comes during the IsHit call
		// itself.
		Assert.Equal(1, Count("Boom"));
		Host.Run(0.6f);
		// The cannon outlives the second "Boom" at 0.6 and fires no ball meanwhile though
		// startShooting is on; by 0.8 it is gone after a third, and SCORE is 20.
		Assert.True(Count("Boom") == 2 && c != null);
		Assert.Empty(Host.FindAll<BallUpdate>());
		Host.Run(0.2f);
		Assert.True(c == null);
		Assert.Equal(3, Count("Boom"));
		Assert.Equal(20, Score.SCORE);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheSpinningCannonShootsBothWaysAtEachQuarterTurn () {
		Scene();
		Cannon2Update c = Enemy<Cannon2Update>(Z(0.5f, 2), new Vector3(0.4f, 0.4f, 0.4f));
		c.body = Child(c, "Body"); c.laser = BombLaser(); c.explosion = Boom("Boom"); c.isUpdating = true;
		// With isUpdating on, the first pair of bomb lasers comes with the body at 90 about y.
		Host.RunUntil(() => Host.FindAll<BombLaserUpdate>().Count == 2, 3);
		Assert.Equal(90, c.body.eulerAngles.y, 3);
		// The two face 0 and 180 about y, one each way along z, and fly flat at 0 about x.
		Assert.Equal(new[] { 0f, 180f }, Host.FindAll<BombLaserUpdate>().ConvertAll(b => Mathf.Round(b.transform.eulerAngles.y)));
		Assert.Equal(0, Host.FindAll<BombLaserUpdate>()[0].transform.eulerAngles.x, 3);
		Host.RunUntil(() => Health.HEALTH < 3, 2);
		Assert.Equal(2, Health.HEALTH);
		Fire(c.transform.position);
		Land();
		Assert.Equal(4, c.health);
		// 4 of 5 on a bar 0.3 long at height 0.4: 0.3 × 4 / 5 = 0.24.
		AssertBar(c.GetComponent<LineRenderer>(), 0.4f, 0.3f * 4 / 5);
		Host.RunUntil(() => Host.FindAll<BombLaserUpdate>().Count == 2, 4);
		// The second pair comes a quarter turn on, at 180, and this time tilted to 335 about x.
		Assert.Equal(180, c.body.eulerAngles.y, 3);
		Assert.Equal(335, Host.FindAll<BombLaserUpdate>()[0].transform.eulerAngles.x, 1);
		// IsHit with the 4 left kills it in one Step: one "Boom", 15 to SCORE.
		c.SendMessage("IsHit", 4f);
		Host.Step();
		Assert.True(c == null);
		Assert.Equal(1, Count("Boom"));
		Assert.Equal(15, Score.SCORE);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheBossJumpsAwayWhenHitDropsLasersShootsBallsAtTheNearPlayerAndShowsItsLife () {
		Level l = Scene();
		Boss1Update boss = Enemy<Boss1Update>(Z(0, 2), new Vector3(1, 1, 1));
		// After the first hit it jumps to positions[1], Z(0, 5), and currentPos reads 1.
		boss.positions = new[] { Vector3.zero, Z(0, 5) };
		boss.laserPrefab = BombLaser(); boss.ballPrefab = Rig.Prefab(Ball(Vector3.zero));
		boss.explosion = Boom("Boom"); boss.isMoving = true;
		GUITexture life = Rig.Item("Boss Life", 0.5f, 1, 200, 20);
		life.gameObject.AddComponent<BossLifeUpdate>().boss1 = boss;
		Fire(boss.transform.position);
		Land();
		Assert.Equal(19, boss.health);
		// 19 of 20 on a bar 0.2 long at height 0.5: 0.2 × 19 / 20 = 0.19.
		AssertBar(boss.GetComponent<LineRenderer>(), 0.5f, 0.2f * 19 / 20);
		Host.Step();
		// The life item's width is 200 × health / 20, so 19 left gives 190, read after one more
		// Step and drawn red.
		Assert.Equal(190, life.pixelInset.width, 3);
		Assert.Equal(Color.red, life.color);
		// The hit sets it off at once: prejump playing, off the ground, currentPos already 1.
		Assert.True(boss.animation.IsPlaying("prejump") && !boss.isGrounded && boss.currentPos == 1);
		Host.RunUntil(() => boss.animation.IsPlaying("jump"), 2);
		Host.RunUntil(() => boss.isGrounded, 4);
		Assert.Equal(Z(0, 5), boss.transform.position);
		Assert.True(boss.animation.IsPlaying("postjump"));
		// On landing it has dropped bomb lasers but fired no ball before the player comes near.
		Assert.NotEmpty(Host.FindAll<BombLaserUpdate>());
		Assert.Empty(Host.FindAll<BallUpdate>());

		// Holding Horizontal at 1 walks the player past z 1.6; with him near, the boss turns to
		// 180 about y and fires a ball toward lower z.
		Host.SetAxis("Horizontal", 1);
		Host.RunUntil(() => l.player.transform.position.z > 1.6f, 1);
		Host.SetAxis("Horizontal", 0);
		Host.RunUntil(() => Host.FindAll<BallUpdate>().Count == 1, 2);
		BallUpdate ball = Host.FindAll<BallUpdate>()[0];
		Assert.Equal(180, boss.transform.eulerAngles.y, 1);
		Host.Run(0.5f);
		Assert.True(ball.transform.position.z < 4.8f);
		// No hit, no jump: it stays at positions[1].
		Assert.Equal(1, boss.currentPos);

		// 19 is all it has left, so it dies in one Step: 100 to SCORE and the life item at width
		// 0.
		boss.SendMessage("IsHit", 19f);
		Host.Step();
		Assert.True(boss == null);
		Assert.Equal(1, Count("Boom"));
		Assert.Equal(100, Score.SCORE);
		Assert.Equal(0, life.pixelInset.width);
		Assert.Empty(Host.Errors);
	}

	// a shielder facing +x (its shield towards lower z), with its body, arm, legs, lasers and explosion
	static ShielderUpdate Shielder(float z) {
		ShielderUpdate s = Enemy<ShielderUpdate>(Z(0, z), new Vector3(0.4f, 2, 0.4f));
		s.body = Child(s, "Body");
		s.body.gameObject.AddComponent<Animation>();
		s.body.rotation = Quaternion.Euler(0, 90, 0);
		// Arm and legs are children of the body, so they turn whenever it turns.
		s.rightArm = Child(s.body, "Arm"); s.rightLeg = Child(s.body, "Right Leg"); s.leftLeg = Child(s.body, "Left Leg");
		s.laser = BombLaser(); s.explosion = Boom("Boom");
		return s;
	}

	[Fact]
	public void TheShielderTurnsToFireFiveLasersAndTakesShotsOnlyOffItsShield () {
		Scene();
		ShielderUpdate s = Shielder(2);
		Host.Run(0.04f);
		// It walks at first; by five bomb lasers it has turned to 270 about y, its arm level at 0
		// about x.
		Assert.True(s.body.animation.IsPlaying("walk"));
		Host.RunUntil(() => Host.FindAll<BombLaserUpdate>().Count == 5, 1);
		Assert.Equal(270, s.body.eulerAngles.y, 3);
		Assert.Equal(0, s.rightArm.eulerAngles.x, 3);
		// A shot while it is turned away takes 1 of 3: bar 0.2 × 2 / 3 at height 0.4.
		Fire(Z(0.8f, 2));
		Land();
		Assert.Equal(2, s.health);
		AssertBar(s.GetComponent<LineRenderer>(), 0.4f, 0.2f * 2 / 3);
		Host.RunUntil(() => Health.HEALTH < 3, 2);
		Host.Run(0.4f);
		// The five lasers take 1.25 from 3: 1.75 fits all five hitting for 0.25 each.
		Assert.Equal(1.75f, Health.HEALTH);

		// Back at 90 about y its shield meets the shot: isHitShield, and health stays 2.
		Host.RunUntil(() => Mathf.Abs(s.body.eulerAngles.y - 90) < 1, 3);
		Fire(Z(0.8f, 2));
		Land();
		Assert.True(s.isHitShield && s.health == 2);
		Host.RunUntil(() => Host.FindAll<BombLaserUpdate>().Count == 5, 4);
		// The second round of five comes, and two more shots kill it: one "Boom", 15 to SCORE.
		Fire(Z(0.8f, 2));
		Fire(Z(0.8f, 2));
		Land();
		Assert.True(s == null);
		Assert.Equal(1, Count("Boom"));
		Assert.Equal(15, Score.SCORE);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheShielderBlocksOnlyShotsFromItsShieldSide () {
		Level l = Scene();
		ShielderUpdate s = Shielder(3);
		// From lower z the shot meets the shield: isHitShield, health 3.
		Fire(Z(0.8f, 3));
		Land();
		Assert.True(s.isHitShield);
		Assert.Equal(3, s.health);
		// A player laser cloned at z 5 and turned 180° about y flies toward lower z into its other
		// side: not blocked, health 2, and the shielder neither turns nor attacks.
		Object.Instantiate(l.shoot.laserPrefab, Z(0.8f, 5), Quaternion.Euler(0, 180, 0));
		Land();
		Assert.False(s.isHitShield);
		Assert.Equal(2, s.health);
		Assert.Equal(90, s.body.eulerAngles.y, 3);
		Assert.Empty(Host.FindAll<BombLaserUpdate>());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheShielderHoldsItsAttackWhileAShotComesAndForASecondAfterItHitsTheShield () {
		Scene();
		ShielderUpdate s = Shielder(2);
		Fire(Z(0.2f, 2));
		Land();
		Assert.True(s.isHitShield && s.health == 3);
		// The time is taken once the laser is gone; the five lasers are expected 1 to 1.5 later.
		float hit = Time.time;
		Host.RunUntil(() => Host.FindAll<BombLaserUpdate>().Count == 5, 2);
		Assert.InRange(Time.time - hit, 1, 1.5f);
		Assert.Empty(Host.Errors);
	}
}
