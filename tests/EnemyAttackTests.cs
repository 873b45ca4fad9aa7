using UnityEngine;
using Xunit;

// Each enemy as its level runs it, with the player present; then the rules they rest on.
public class EnemyAttackTests {
	/// <summary>
	/// Each test reassigns this through Begin before use, so no level carries over between tests.
	/// </summary>
	static Level l;

	// an enemy as the scene holds it: tagged "Enemy", a trigger box, a health bar, its model's clips, a sound
	static T Enemy<T>(float y, float z, float turn = 0) where T : MonoBehaviour {
		// The last argument makes the box a trigger, so shots and the player pass into it.
		GameObject go = Rig.Block(typeof(T).Name, "Enemy", new Vector3(0, y, z), Vector3.one, true);
		go.transform.rotation = Quaternion.Euler(0, turn, 0);
		// Kill reads the health bar from the LineRenderer; the Animation and AudioSource stand for
		// the model's clips and sound.
		go.AddComponent<LineRenderer>(); go.AddComponent<Animation>(); go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}
	// a level with its player
	static void Begin() { Host.Reset(); l = Rig.Level(0); Health.HEALTH = 3; }
	static Transform Fx(string name) { return Rig.Prefab(new GameObject(name)); }
	/// <summary>
	/// Instantiated copies carry the "(Clone)" suffix, so this counts spawned effects and leaves
	/// the prefab out.
	/// </summary>
	static int Clones(string prefab) { return Host.Objects().FindAll(g => g.name == prefab + "(Clone)").Count; }
	static Transform Child(Component parent, string name) { Transform t = new GameObject(name).transform; t.parent = parent.transform; return t; }

	// an enemy's shot: a small trigger that hurts the player (thrown: it flies in an arc)
	static Transform Bolt(bool thrown = false) {
		GameObject go = Rig.Block("Bolt", "Untagged", Vector3.zero, Vector3.one * 0.1f, true);
		Transform fx = Fx("Bolt Explosion");
		// A thrown shot uses BombLaser2Update, the arcing kind; otherwise it uses the straight
		// BombLaserUpdate.
		if (thrown) go.AddComponent<BombLaser2Update>().explosion = fx; else go.AddComponent<BombLaserUpdate>().explosion = fx;
		return Rig.Prefab(go);
	}

	// the ice blade: a wall that grows out of the ground, with a sharp tip that hurts the player
	static Transform Blade() {
		GameObject.Find("Ground").layer = 11; // the layer that Iceman1's line down to the ground looks for
		GameObject blade = Rig.Block("Ice Blade", "Wall", Vector3.zero, new Vector3(0.3f, 1, 0.3f));
		// With a height of 1 and the centre raised 0.5, the box spans from the pivot up to 1, so
		// the wall rises from the ground.
		blade.GetComponent<BoxCollider>().center = Vector3.up * 0.5f;
		blade.AddComponent<IceBladeUpdate>().explode = Fx("Blade Explosion");
		IceBladeSharpUpdate tip = Rig.Block("Blade Tip", "Untagged", Vector3.up, Vector3.one * 0.3f, true).AddComponent<IceBladeSharpUpdate>();
		// Parented, so the tip rises with the blade and goes when the blade is destroyed.
		tip.transform.parent = blade.transform;
		tip.explode = Fx("Tip Explosion"); tip.impact = Fx("Impact");
		return Rig.Prefab(blade);
	}

	// a laser of the player's hits the enemy from behind, where it does not look for weapons
	static void Shoot(Component e) {
		// The laser spawns 0.3 behind and 0.3 above the enemy, facing its way, so it flies into
		// the enemy's back.
		Object.Instantiate(l.shoot.laserPrefab, e.transform.position + Vector3.up * 0.3f - e.transform.forward * 0.3f, e.transform.rotation);
		// One step per shot keeps it to one laser a frame.
		Host.Step();
	}

	// an Iceman with its model's clips and its fist: a trigger ahead of it, hidden until it attacks
	static IcemanUpdate Iceman(float z, float turn) {
		IcemanUpdate e = Enemy<IcemanUpdate>(0.5f, z, turn);
		e.mainObject = e.gameObject;
		// The fist sits one unit ahead and is parented, so it follows the Iceman as he walks and
		// turns.
		e.attackObject = Rig.Block("Iceman Attack", "Untagged", e.transform.position + e.transform.forward, Vector3.one, true);
		e.attackObject.transform.parent = e.transform;
		e.attackObject.SetActive(false);
		e.attackObject.AddComponent<IcemanAttackUpdate>().explode = Fx("Punch");
		return e;
	}

	// the player's lasers hit the enemy from behind, one a frame: the first shortens its health bar and flashes it red,
	// the last makes it explode and go, and pays its score
	static void Kill(MonoBehaviour e, int hits, float bar, Transform explosion, int score, bool flashes = true) {
		LineRenderer line = e.GetComponent<LineRenderer>();
		for (int i = 0; i < hits; i++) {
			Shoot(e);
			// Only the first hit is checked: the bar has shortened, the flash is showing and
			// nothing is paid yet.
			if (i == 0) { Assert.Equal(bar, line.positions[0].z, 3); Assert.Equal(flashes ? Color.red : Color.white, line.startColor); Assert.Equal(0, Score.SCORE); }
		}
		// The enemy gets up to 3 seconds to play its death before it must be gone.
		Assert.True(Host.RunUntil(() => e == null, 3));
		Assert.True(Clones(explosion.name) > 0);
		Assert.Equal(score, Score.SCORE);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void IcemanWalksUpToThePlayerAndPunches () {
		Begin();
		IcemanUpdate e = Iceman(2, 180);
		e.explosion = Fx("Iceman Explosion"); e.score = 30;
		e.state = State.Walk;
		Host.Run(1);
		// Facing 180 from z 2, it covers 0.2 toward the player in the first second.
		Assert.Equal(1.8f, e.transform.position.z, 1);
		Assert.True(Host.RunUntil(() => Health.HEALTH < 3, 10));
		Assert.Equal(State.Attack, e.state);
		// After the punch the fist is hidden again, and a single Punch clone means a single hit.
		Assert.False(e.attackObject.active);
		Assert.Equal(1, Clones("Punch"));
		Assert.True(e.transform.position.z < 1.3f);
		Kill(e, 4, 0.875f, e.explosion, 30);
	}

	[Fact]
	public void Iceman1RaisesBladesBeforeHimThenStabsThePlayer () {
		Begin();
		Iceman1Update e = Enemy<Iceman1Update>(0.5f, 3, 180);
		e.iceBlade = Blade(); e.explosion = Fx("Iceman1 Explosion"); e.idleTime = 1;
		e.isAttacking = true;
		// This laser flies along +z from behind the player; the blades stop it, so his health
		// stays 8 and no laser survives.
		Object.Instantiate(l.shoot.laserPrefab, new Vector3(0, 0.8f, -1), Quaternion.identity);
		Host.Run(0.8f);
		Assert.Equal(2, Host.FindAll<IceBladeUpdate>().FindAll(b => b.transform.localScale.y >= b.yScale && b.transform.position.z < 2.5f).Count);
		Assert.Equal(8, e.health);
		Assert.Empty(Host.FindAll<LaserUpdate>());
		// By now the blades have broken up on their own.
		Host.Run(3.5f);
		Assert.Empty(Host.FindAll<IceBladeUpdate>());
		Assert.True(Host.RunUntil(() => Health.HEALTH < 3, 10));
		// One Impact means the tip stabbed the player once.
		Assert.Equal(1, Clones("Impact"));
		Kill(e, 8, 0.4375f, e.explosion, 50);
	}

	[Fact]
	public void FlyingFishCruisesTurnsAndBombsThePlayer () {
		Begin();
		FlyingFishUpdate e = Enemy<FlyingFishUpdate>(3, -2);
		// The fish patrols between z -3 and 1; starting at -2 facing +z, it turns at 1.
		e.laser = Bolt(); e.explosion = Fx("Fish Explosion"); e.minZ = -3; e.maxZ = 1;
		e.state = FishState.Walk;
		Assert.True(Host.RunUntil(() => Health.HEALTH < 3, 5));
		Host.Run(3);
		// It has turned back at maxZ and now faces 180.
		Assert.Equal(180, e.transform.eulerAngles.y, 0);
		Assert.True(e.transform.position.z < 0.5f);
		Kill(e, 4, 0.15f, e.explosion, 20);
		// two shots hit a fish in one frame: it dies and pays once
		FlyingFishUpdate f = Enemy<FlyingFishUpdate>(3, -2);
		f.explosion = e.explosion;
		// Both hits arrive before a frame runs: the score goes from 20 to 40, not 60.
		f.SendMessage("IsHit", 4f); f.SendMessage("IsHit", 4f);
		Host.Step();
		Assert.Equal(40, Score.SCORE);
	}

	[Fact]
	public void StingflyHoversThenDivesAndStingsThePlayer () {
		Begin();
		// The seed fixes its random hovering and dives, so the timings below repeat.
		Random.Seed(1);
		StingflyUpdate e = Enemy<StingflyUpdate>(1.5f, 2);
		e.redDust = Fx("Red Dust"); e.explosion = Fx("Stingfly Explosion");
		e.isUpdating = true;
		Host.Step();
		// Measured on the first frame, it matches the starting height of 1.5.
		Assert.Equal(1.5f, e.toGround, 3);
		Assert.Equal(180, e.transform.eulerAngles.y, 1);
		Assert.True(Host.RunUntil(() => Health.HEALTH < 3, 20));
		Assert.Equal(1, Clones("Red Dust"));
		Assert.True(Host.RunUntil(() => e.attackMode == 0, 10));
		// After the sting it climbs back above 1.2.
		Assert.True(e.transform.position.y > 1.2f);
		Kill(e, 4, 0.225f, e.explosion, 20);
	}

	[Fact]
	public void SnowGiantWalksUpJumpsAndThrowsSnowballs () {
		Begin();
		Random.Seed(1);
		SnowGiantUpdate e = Enemy<SnowGiantUpdate>(0, -3);
		// Raised so its box stands on the ground, as with the blade.
		e.GetComponent<BoxCollider>().center = Vector3.up * 0.5f;
		e.laser = Bolt(true); e.iceExplode = Fx("Ice Explosion"); e.minZ = -4; e.maxZ = -2;
		Host.Run(1);
		// It covers 0.2 toward maxZ in the first second.
		Assert.Equal(-2.8f, e.transform.position.z, 1);
		Assert.True(Host.RunUntil(() => e.state == SnowGiantState.PostAttack, 10));
		// Four snowballs are up above y 0.5 at once.
		Assert.Equal(4, Host.FindAll<BombLaser2Update>().FindAll(b => b.transform.position.y > 0.5f).Count);
		Assert.True(Host.RunUntil(() => Health.HEALTH < 3, 5));
		Assert.True(Host.RunUntil(() => e.state == SnowGiantState.Idle, 5));
		Assert.Equal(0.1f, e.transform.position.y, 2);
		Kill(e, 6, 0.4167f, e.iceExplode, 40);
	}

	[Fact]
	public void FireTubesBurnThePlayerOnceAFlame () {
		Begin();
		FireTubesUpdate f = Rig.Block("Fire Tubes", "Untagged", new Vector3(0, 0.5f, 0), Vector3.one, true).AddComponent<FireTubesUpdate>();
		f.gameObject.AddComponent<AudioSource>();
		// Each flame and tube is a child of the tubes object.
		f.flame1 = Child(f, "Flame 1").gameObject.AddComponent<ParticleEmitter>(); f.flame2 = Child(f, "Flame 2").gameObject.AddComponent<ParticleEmitter>(); f.flame3 = Child(f, "Flame 3").gameObject.AddComponent<ParticleEmitter>();
		f.tube1 = Child(f, "Tube 1").gameObject; f.tube2 = Child(f, "Tube 2").gameObject; f.tube3 = Child(f, "Tube 3").gameObject;
		// A Renderer is needed so that tube.renderer.material has a colour to fade.
		foreach (GameObject t in new GameObject[] { f.tube1, f.tube2, f.tube3 }) t.AddComponent<Renderer>();
		f.onDuration = 1; f.offDuration = 1; f.startTubeColor = Color.red; f.endTubeColor = Color.black; f.explosion = Fx("Burn");
		Host.Run(0.5f);
		Assert.True(f.flame1.emit && f.flame3.emit && f.audio.isPlaying);
		Assert.True(f.audio.time > 0.4f); // the flame sound plays on, not restarted each frame
		Assert.Equal(2, Health.HEALTH);
		Assert.Equal(1, Clones("Burn"));
		// Red 1 fading to black 0 over the 1-second flame gives r 0.5 at 0.5 s.
		Assert.Equal(0.5f, f.tube2.renderer.material.color.r, 1);
		Host.Run(1);
		Assert.False(f.flame2.emit || f.audio.isPlaying);
		// While the flame is off the player takes no further damage.
		Assert.Equal(2, Health.HEALTH);
		Host.Run(1);
		// The next flame burns him once more.
		Assert.Equal(1, Health.HEALTH);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DragonflyComesDownToThePlayerAndShoots () {
		Begin();
		DragonflyUpdate e = Enemy<DragonflyUpdate>(2, -3);
		e.laser = Bolt(); e.explosion = Fx("Dragonfly Explosion");
		Assert.True(Host.RunUntil(() => Health.HEALTH < 3, 8));
		Assert.Equal(0.9f, e.transform.position.y, 1);
		Kill(e, 4, 0.15f, e.explosion, 20);
	}

	[Fact]
	public void ChopperHoversAimsItsGunsAndShoots () {
		Begin();
		ChopperUpdate e = Enemy<ChopperUpdate>(2, -3);
		e.guns = Child(e, "Guns"); e.laser = Bolt(); e.explosion = Fx("Chopper Explosion");
		// State 1 wakes it; at 3 it has aimed and fired.
		e.state = 1;
		Assert.True(Host.RunUntil(() => e.state == 3, 5));
		// The bolt's direction is within 0.05 of the unit vector to the player.
		Assert.True((Host.FindAll<BombLaserUpdate>()[0].transform.forward - (l.player.transform.position - e.transform.position).normalized).magnitude < 0.05f);
		Assert.True(Host.RunUntil(() => Health.HEALTH < 3, 5));
		// It bobs, staying within 0.09 of its height of 2 without sitting exactly on it.
		Assert.InRange(Mathf.Abs(e.transform.position.y - 2), 0.001f, 0.09f);
		Kill(e, 8, 0.4375f, e.explosion, 20);
	}

	[Fact]
	public void BrownChopperMovesInTurnsToThePlayerAndFiresThreeShots () {
		Begin();
		ChopperBrownUpdate e = Enemy<ChopperBrownUpdate>(2, -6, 180);
		e.guns = Child(e, "Guns"); e.laser = Bolt(); e.explosion = Fx("Chopper Explosion");
		e.jetHor = Child(e, "Jet Horizontal").gameObject.AddComponent<ParticleEmitter>(); e.jetVer = Child(e, "Jet Vertical").gameObject.AddComponent<ParticleEmitter>();
		e.state = 1;
		e.MoveTo(new Vector3(0, 2, -3));
		Host.Run(1);
		// The horizontal jet burns while it travels; the vertical one burns while it hovers.
		Assert.True(e.jetHor.emit && !e.jetVer.emit);
		Assert.True(Host.RunUntil(() => e.isNotMoving, 10));
		Assert.True(!e.jetHor.emit && e.jetVer.emit);
		// At the end it has turned round to face +z, toward the player.
		Assert.Equal(0, e.transform.eulerAngles.y, 1);
		Assert.Equal(-3, e.transform.position.z, 0);
		Assert.True(Host.RunUntil(() => e.state == 4, 5));
		Assert.Equal(3, Host.FindAll<BombLaserUpdate>().Count);
		Assert.True(Host.RunUntil(() => Health.HEALTH < 3, 5));
		Kill(e, 8, 0.4375f, e.explosion, 20);
	}

	[Fact]
	public void SpiderWaitsThenCrawlsAtThePlayer () {
		Begin();
		SpiderScript e = Enemy<SpiderScript>(0.3f, 2);
		e.explosion = Fx("Spider Explosion");
		// In state 0 it waits and does not move.
		Host.Run(1);
		Assert.Equal(2, e.transform.position.z);
		e.state = 1;
		Host.Run(1);
		// It crawls 0.5 in a second.
		Assert.Equal(1.5f, e.transform.position.z, 1);
		Assert.True(Host.RunUntil(() => Health.HEALTH < 3, 5));
		// With flashes false the spider's bar stays white when hit.
		Kill(e, 3, 0.1333f, e.explosion, 15, false);
	}

	// shields and dodges: a weapon ahead makes the snow giant shield itself (hits do nothing until it walks again), the idle
	// Iceman1 raise his blades, and the dragonfly fly off the laser's path
	[Fact]
	public void EnemiesDefendAgainstWeaponsComingAtThem () {
		Begin();
		SnowGiantUpdate giant = Enemy<SnowGiantUpdate>(0, -3);
		giant.GetComponent<BoxCollider>().center = Vector3.up * 0.5f;
		giant.minZ = -4; giant.maxZ = -1;
		// A laser placed at z 0, flying toward -z, comes at the giant's front.
		Object.Instantiate(l.shoot.laserPrefab, new Vector3(0, 0.5f, 0), Quaternion.Euler(0, 180, 0));
		Host.Run(0.5f);
		Assert.Equal(SnowGiantState.Deffend, giant.state);
		Assert.True(giant.animation.IsPlaying("pre_deffend"));
		// The laser broke on the shield, so health stays at 6.
		Assert.Equal(1, Clones("Laser Explosion"));
		Assert.Equal(6, giant.health);
		// Once the defence is over it walks again and hits land: 6 becomes 5.
		Host.Run(2.6f);
		Assert.Equal(SnowGiantState.Walk, giant.state);
		Shoot(giant);
		Assert.Equal(5, giant.health);

		Begin();
		Iceman1Update ice = Enemy<Iceman1Update>(0.5f, 3, 180);
		ice.iceBlade = Blade(); ice.idleTime = 1;
		Assert.True(Host.RunUntil(() => ice.state == State.Idle, 5));
		// Idle with no weapon coming, he stays idle.
		Host.Run(3);
		Assert.Equal(State.Idle, ice.state);
		Object.Instantiate(l.shoot.laserPrefab, new Vector3(0, 0.8f, -1), Quaternion.identity);
		Host.Step();
		Assert.Equal(State.Deffend, ice.state);
		Host.Run(0.5f);
		Assert.Equal(2, Host.FindAll<IceBladeUpdate>().Count);
		Assert.Equal(8, ice.health);

		Begin();
		DragonflyUpdate fly = Enemy<DragonflyUpdate>(1, -6);
		fly.maxY = 2;
		Host.Run(0.2f);
		Assert.True(fly.isUp);
		// This laser is aimed along -z and up, along a path that meets the fly at z -6.
		Object.Instantiate(l.shoot.laserPrefab, new Vector3(0, 1, -4.5f), Quaternion.LookRotation(new Vector3(0, 0.5f, -1)));
		Host.Step();
		// It dodged by dropping from its raised position.
		Assert.False(fly.isUp);
		Assert.Empty(Host.Errors);
	}

	// enemies wait in their first state until the level wakes them; the Iceman turns to the player and stops at its bounds;
	// the chopper aims only at a player in front of it
	[Fact]
	public void EnemiesWaitForTheLevelThenFaceThePlayer () {
		Begin();
		IcemanUpdate ice = Iceman(-3, 180);
		ice.maxZ = -2.8f;
		FlyingFishUpdate fish = Enemy<FlyingFishUpdate>(3, 0);
		fish.laser = Bolt();
		Host.Run(1);
		// Neither has moved or fired in its first state.
		Assert.Equal(-3, ice.transform.position.z);
		Assert.Equal(0, fish.transform.position.z);
		Assert.Empty(Host.FindAll<BombLaserUpdate>());
		ice.state = State.Walk;
		Host.Step();
		// Facing away from the player, the Iceman turns first and only then walks.
		Assert.Equal(State.Rotate, ice.state);
		Assert.True(Host.RunUntil(() => ice.state == State.Walk, 5));
		Assert.True(ice.transform.forward.z > 0.99f);
		Host.Run(2);
		// It stops at maxZ -2.8 and stops its walk clip too.
		Assert.Equal(-2.8f, ice.transform.position.z, 1);
		Assert.False(ice.animation.IsPlaying("walk"));

		Begin();
		// At z 3 facing +z, the player is behind it, so it keeps to state 1 and its guns never
		// turn.
		ChopperUpdate chopper = Enemy<ChopperUpdate>(2, 3);
		chopper.guns = Child(chopper, "Guns"); chopper.laser = Bolt();
		chopper.state = 1;
		Host.Run(3);
		Assert.Equal(1, chopper.state);
		Assert.Equal(Quaternion.identity, chopper.guns.rotation);
		Assert.Empty(Host.Errors);
	}

	// Animation queues pace the attacks: the Iceman's fist comes out only when "attack" follows "pre-attack" (played in
	// preAttackAnim seconds), and Iceman1's blade only when "deffend" follows "pre_deffend" and "pre_deffend2"
	[Fact]
	public void AnimationQueuesPaceTheAttacks () {
		Begin();
		IcemanUpdate ice = Iceman(1, 180);
		ice.preAttackAnim = 0.4f;
		// The clip is 2 seconds long, but the queue must play it in preAttackAnim's 0.4 s.
		ice.animation.AddClip("pre-attack", 2);
		ice.state = State.Walk;
		Host.Step();
		Assert.True(ice.animation.IsPlaying("pre-attack"));
		l.player.transform.position = new Vector3(0, 0.5f, -1.5f); // the player steps back: the swing misses
		Host.Run(0.36f);
		Assert.False(ice.attackObject.active);
		// The fist comes out between 0.36 and 0.42 s, when "attack" takes over.
		Assert.True(Host.RunUntil(() => ice.attackObject.active, 0.06f));
		Assert.True(ice.animation.IsPlaying("attack"));
		Assert.True(Host.RunUntil(() => ice.animation.IsPlaying("post-attack"), 1.1f));
		Host.Step();
		Assert.False(ice.attackObject.active || Health.HEALTH < 3); // missed, the fist goes back in after the swing
		Assert.True(Host.RunUntil(() => ice.state == State.Walk, 1.1f));

		Begin();
		Iceman1Update ice1 = Enemy<Iceman1Update>(0.5f, 3, 180);
		ice1.iceBlade = Blade();
		ice1.state = State.Attack;
		// At 1.9 s the blade is still waiting on "pre_deffend2"; by 2.1 s "deffend" has raised it.
		Host.Run(1.9f);
		Assert.True(ice1.animation.IsPlaying("pre_deffend2"));
		Assert.Empty(Host.FindAll<IceBladeUpdate>());
		Host.Run(0.2f);
		Assert.True(ice1.animation.IsPlaying("deffend"));
		Assert.Equal(1, Clones("Impact"));
		Assert.Empty(Host.Errors);
	}
}
