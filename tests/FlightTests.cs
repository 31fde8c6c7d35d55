// Level 1, the drone and its combat: played through the city level and typed
// commands, then the rules they rest on.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Records messages that no script of the game receives where they are sent.
public class DroneLog : MonoBehaviour
{
	public List<string> broken = new List<string>();
	public List<float> speeds = new List<float>(), damage = new List<float>();
	void BrokeParts(string part) { broken.Add(part); }
	void SendSpeed(float speed) { speeds.Add(speed); }
	void ApplyDamage(float hit) { damage.Add(hit); }
}

public class FlightTests : Play
{
	static Drone_controle Dc { get { return Script<Drone_controle>("Drone"); } }
	static Rigidbody Body { get { return Script<Rigidbody>("Drone"); } }
	static int Occurrences(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	// A box collider placed in the world, tagged as given.
	static GameObject Thing(string name, Vector3 at, float size, string tag = "Untagged", bool trigger = true)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = at;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = Vector3.one * size;
		box.isTrigger = trigger;
		return go;
	}

	// The drone held still where it is, reading the given speed in km/h.
	static void Hold(float kmh)
	{
		Body.isKinematic = true;
		Body.velocity = new Vector3(kmh / 3.6f, 0, 0);
	}

	// ---- played from the start ----

	[Fact]
	public void KeysClimbSinkTurnAndMoveTheDrone()
	{
		Start(1);
		DroneLog log = Drone.AddComponent<DroneLog>();
		Assert.False(Named("CamFront").GetComponent<Camera>().enabled);
		Quaternion prop = Named("PROP_FL").transform.localRotation;
		Assert.Contains("Ground", Do("key s 60"));
		Assert.True(Named("CamFront").GetComponent<Camera>().enabled);
		float landed = Drone.transform.position.y;
		Do("key w 30");
		Assert.True(Drone.transform.position.y > landed + 0.5f);
		Assert.Equal(30, Dc.pRotateLopast);
		Assert.NotEqual(prop, Named("PROP_FL").transform.localRotation);
		Do("key d 50");
		Assert.InRange(Drone.transform.eulerAngles.y, 2, 90);
		Do("key a 100");
		Assert.InRange(Drone.transform.eulerAngles.y, 270, 359);
		Vector3 from = Drone.transform.position;
		Do("key up 30");
		Assert.True(Vector3.Distance(from, Drone.transform.position) > 1);
		Assert.InRange(Dc.pSpeedReal, Body.velocity.magnitude * 3.6f - 1, Body.velocity.magnitude * 3.6f + 1);
		Assert.Equal(Dc.pSpeedReal, log.speeds.Last(), 2);
	}

	[Fact]
	public void GamepadAxesSetTheAttitudeWhileTheLiftHolds()
	{
		Start(1);
		Do("axis 1X 0.5");
		Do("axis 0X 1");
		Do("frames 5");
		Vector3 pad = Named("Gamepad_Drone").transform.eulerAngles, math = Named("Gamepad_Drone_Math").transform.eulerAngles;
		Assert.Equal(15, pad.x, 1);
		// The yaw stick turns the heading at 90 degrees a second, and it stays when let go.
		Assert.Equal(9, pad.y, 1);
		Assert.Equal(16, math.x, 1);
		Assert.Equal(6, Named("Gamepad_Drone").transform.position.y, 1);
		Do("axis 0X 0");
		Do("frames 5");
		Assert.Equal(9, Named("Gamepad_Drone").transform.eulerAngles.y, 1);
		Assert.Equal(9, Named("Gamepad_Drone_Math").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void GimbalEasesToItsAngleAndKeepsItsYawWhileFiring()
	{
		Start(1);
		Named("Gimbal").transform.localRotation = Quaternion.Euler(0, 60, 0);
		Do("key space 40");
		Vector3 firing = Named("Gimbal").transform.localEulerAngles;
		Assert.InRange(firing.x, 5, 10);
		Assert.InRange(firing.y, 58, 62);
		Do("frames 150");
		Vector3 e = Named("Gimbal").transform.localEulerAngles;
		Assert.Equal(10, e.x, 0);
		Assert.Equal(90, e.y, 0);
	}

	[Fact]
	public void FireKeyFiresBothWeaponsAndReloadsAnEmptyGun()
	{
		Start(1);
		MachineGun gun = Script<MachineGun>("MachineGun");
		string shots = Do("key space 80");
		Assert.True(Occurrences(shots, "sound: MachineGun plays gun_shot") >= 30);
		Assert.Contains("instantiated: Tennis_Ball(Clone)", shots);
		Assert.Equal(0, gun.bulletsLeft);
		string reload = Do("key space 1") + Do("frames 25");
		Assert.Contains("plays gun_reload", reload);
		Assert.Equal(30, gun.bulletsLeft);
		Assert.Equal(2, gun.clips);
	}

	[Fact]
	public void MachineGunHitsAndPushesTheQuadCycle()
	{
		Start(1);
		DroneLog log = Named("QuadroCycle").AddComponent<DroneLog>();
		Do("frames 100");
		string o = Do("key space 10");
		Assert.Contains("particles: Gun_bullets", o);
		Assert.Contains("anim: Gun_tracer tracer", o);
		Assert.Contains("particles: Hit_fx", o);
		Assert.Contains("instantiated: Hit_impact(Clone)", o);
		Assert.Contains("sound: MachineGun plays gun_hit", o);
		Assert.Contains(5f, log.damage);
		Assert.True(Named("QuadroCycle").GetComponent<Rigidbody>().velocity.x > 0);
	}

	[Fact]
	public void SentryRocketsExplodeWithARandomSound()
	{
		Start(1);
		string o = Do("key down 100") + Do("frames 90");
		Assert.Contains("instantiated: Rocket(Clone)", o);
		Assert.Contains("instantiated: Explosion(Clone)", o);
		Assert.Matches("sound: Explosion\\(Clone\\) plays explosion_[123]", o);
		Assert.True(Script<RocketLauncher1>("SentryGun").ammoCount < 20);
	}

	[Fact]
	public void TennisBallsFlyAheadOnePerReload()
	{
		Start(1);
		string o = Do("key space 30");
		Assert.Equal(2, Occurrences(o, "instantiated: Tennis_Ball(Clone)"));
		Assert.Equal(2, Occurrences(o, "sound: Ball_launcher plays ball_shot"));
		Assert.Equal(18, Script<Tennis_Ball_Launcher>("Ball_launcher").ammoCount);
		Assert.True(Named("Tennis_Ball(Clone)").transform.position.x > 3);
	}

	[Fact]
	public void SentryTurnsAndFiresOnlyOnceTheDroneIsInRange()
	{
		Start(1);
		Assert.DoesNotContain("Rocket", Do("frames 50"));
		Quaternion aim = Named("SentryGun").transform.rotation;
		Assert.Contains("instantiated: Rocket(Clone)", Do("key down 100"));
		Assert.NotEqual(aim, Named("SentryGun").transform.rotation);
	}

	[Fact]
	public void LeavesCostDamageAndTheBuildingCrashesTheDrone()
	{
		Start(1);
		string o = Do("key right 50");
		Assert.Contains("particles: PROP_FR", o);
		Assert.Contains("sound: PROP_FR plays leaves", o);
		Assert.InRange(Dc.hitPoints, 90, 99);
		Assert.False(Dc.pDead);

		Start(1);
		o = Do("key left 60");
		Assert.Equal(1, Occurrences(o, "plays crash"));
		Assert.True(Dc.pDead);
		Assert.All(Drone.GetComponentsInChildren<Prop_fx_contact>(), p => Assert.False(p.pAlive));
	}

	[Fact]
	public void TheHedgeRustlesWhenTheDroneFliesIn()
	{
		Start(1);
		Assert.Contains("sound: Bush plays bush_rustle", Do("key right 60") + Do("frames 30"));
	}

	[Fact]
	public void AHardLandingBreaksTheCameraPodOnce()
	{
		Start(1);
		DroneLog log = Drone.AddComponent<DroneLog>();
		Do("key s 60");
		Do("frames 20");
		Assert.Equal(new[] { "CAM_LUCH" }, log.broken);
	}

	[Fact]
	public void PassingTheLampPostFastSwooshesAndShakesTheCamera()
	{
		Start(1);
		string o = Do("key up 150");
		Assert.Matches("sound: Swoosh plays swoosh_[ab]", o);
		Assert.Contains("anim: CamFront cam_shake", o);
	}

	[Fact]
	public void TheWaterKillsTheDrone()
	{
		Start(1);
		Do("key down 40");
		Do("key s 40");
		Assert.True(Dc.pDead);
		Assert.Equal(-9900, Dc.hitPoints);
	}

	// ---- the rules ----

	// Within 5 degrees of level nothing pushes back; beyond, a torque turns the body toward level.
	[Theory]
	[InlineData(3, 0, 0)]
	[InlineData(357, 0, 0)]
	[InlineData(10, 0, -1)]
	[InlineData(350, 0, 1)]
	[InlineData(0, 3, 0)]
	[InlineData(0, 10, -1)]
	[InlineData(0, 350, 1)]
	public void LevellingPushesBackOnlyBeyondTheDeadBand(float x, float z, int sign)
	{
		Start(1);
		Drone.transform.rotation = Quaternion.Euler(x, 0, z);
		Body.angularVelocity = Vector3.zero;
		Engine.Step();
		Vector3 w = Body.angularVelocity;
		Assert.Equal(sign, System.Math.Sign(System.Math.Round(x != 0 ? w.x : w.z, 5)));
	}

	// The engine pitch while a key is held; a release sets it back to 1.
	[Theory]
	[InlineData("w", 1.4f)]
	[InlineData("s", 0.9f)]
	[InlineData("a", 1.35f)]
	[InlineData("d", 1.35f)]
	[InlineData("up", 1.3f)]
	[InlineData("down", 1.3f)]
	[InlineData("left", 1.3f)]
	[InlineData("right", 1.3f)]
	public void EachKeySetsItsEnginePitch(string key, float pitch)
	{
		Start(1);
		AudioSource engine = Drone.GetComponent<AudioSource>();
		Engine.SetKey(key, true);
		Engine.Step();
		Assert.Equal(pitch, engine.pitch);
		Assert.Equal(key == "w" ? 45 : 20, Dc.pRotateLopast);
		Engine.SetKey(key, false);
		Engine.Step();
		Assert.Equal(1, engine.pitch);
	}

	// Shots due every fireRate seconds while the key is held (50 frames are 1 s).
	[Theory]
	[InlineData(0.1f, 10)]
	public void MachineGunFiresAtItsRate(float rate, int shots)
	{
		Start(1);
		MachineGun gun = Script<MachineGun>("MachineGun");
		gun.fireRate = rate;
		Engine.SetKey("space", true);
		string o = Do("frames 50");
		Assert.Equal(shots, Occurrences(o, "plays gun_shot"));
	}

	// The muzzle flash shows on the frames a shot lands and the gun rests between them.
	[Fact]
	public void MuzzleFlashShowsOnlyOnTheShotsFrames()
	{
		Start(1);
		MachineGun gun = Script<MachineGun>("MachineGun");
		Renderer flash = Named("Muzzle_flash").GetComponent<Renderer>();
		Engine.SetKey("space", true);
		for (int i = 0; i < 20; i++) {
			int before = gun.bulletsLeft;
			Engine.Step();
			Assert.Equal(gun.bulletsLeft < before, flash.enabled);
			Assert.Equal(flash.enabled, gun.enabled);
		}
	}

	// An empty clip stops the gun at zero; a reload waits reloadTime, then fills a whole clip
	// while clips remain, and changes nothing once they are gone.
	[Theory]
	[InlineData(2, 5, 30, 1)]
	[InlineData(0, 0, 0, 0)]
	public void ReloadFillsAWholeClipWhileClipsRemain(int clips, int left, int after, int clipsAfter)
	{
		Start(1);
		MachineGun gun = Script<MachineGun>("MachineGun");
		gun.clips = clips;
		gun.bulletsLeft = left;
		gun.StartCoroutine(gun.Reload());
		Assert.DoesNotContain("gun_reload", Do("frames 20"));
		Assert.Contains("gun_reload", Do("frames 10"));
		Assert.Equal(after, gun.bulletsLeft);
		Assert.Equal(clipsAfter, gun.clips);
	}

	// A launcher fires once its reload time has passed since the last shot, while ammo lasts.
	[Theory]
	[InlineData("Ball_launcher")]
	[InlineData("SentryGun")]
	public void LaunchersWaitTheirReloadAndStopWhenEmpty(string name)
	{
		Start(1);
		Tennis_Ball_Launcher balls = Script<Tennis_Ball_Launcher>(name);
		RocketLauncher1 rockets = Script<RocketLauncher1>(name);
		if (balls) balls.ammoCount = 2; else rockets.ammoCount = 2;
		int[] left = new int[4];
		for (int i = 0; i < 4; i++) {
			Named(name).SendMessage("Fire");
			left[i] = balls ? balls.ammoCount : rockets.ammoCount;
			Engine.Run(i == 0 ? 20 : 30);
		}
		// Fired, blocked 0.4 s later, fired 1 s later, then empty.
		Assert.Equal(new[] { 1, 1, 0, 0 }, left);
	}

	// A rocket explodes where it hits; one that hits nothing ends after its time-out, silently.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RocketExplodesOnContactOrEndsAfterItsTimeOut(bool wall)
	{
		Start(1);
		Named("SentryGun").transform.rotation = Quaternion.Euler(0, -90, 0);
		if (wall) Thing("Wall", new Vector3(-45, 2, 0), 2, trigger: false);
		Named("SentryGun").SendMessage("Fire");
		string o = Do("frames 160");
		Assert.Contains("destroyed: Rocket(Clone)", o);
		Assert.Equal(wall, o.Contains("instantiated: Explosion(Clone)"));
	}

	// Each explosion picks one of its three sounds.
	[Fact]
	public void ExplosionsPlayAllThreeSounds()
	{
		Start(1);
		GameObject blast = Script<RocketLauncher1>("SentryGun").projectile.GetComponent<Rocket1>().explosion;
		for (int i = 0; i < 20; i++) Object.Instantiate(blast);
		string o = Do("frames 1");
		Assert.Equal(3, Regex.Matches(o, "plays (explosion_[123])").Select(m => m.Groups[1].Value).Distinct().Count());
	}

	// The sentry fires at the drone only within 30 m and with nothing in between.
	[Theory]
	[InlineData(25, false, true)]
	[InlineData(35, false, false)]
	[InlineData(25, true, false)]
	public void SentryFiresWithinRangeAndInSight(float distance, bool wall, bool fires)
	{
		Start(1);
		Body.isKinematic = true;
		Drone.transform.position = new Vector3(-38 + distance, 2, 0);
		if (wall) Thing("Wall", new Vector3(-30, 2, 0), 2, trigger: false);
		Assert.Equal(fires, Do("frames 5").Contains("instantiated: Rocket(Clone)"));
	}

	// Leaves at one rotor push the drone down and roll it toward that side, costing 1 point for
	// each burst.
	[Theory]
	[InlineData("PROP_FL", 1)]
	[InlineData("PROP_RL", 1)]
	[InlineData("PROP_FR", -1)]
	[InlineData("PROP_RR", -1)]
	public void LeavesAtOneRotorPushDownAndRoll(string rotor, int roll)
	{
		Start(1);
		Thing("Leaf", Named(rotor).transform.position, 0.1f, "leaves");
		string o = Do("frames 3");
		Assert.Contains("particles: " + rotor, o);
		Assert.Equal(roll, System.Math.Sign(Body.angularVelocity.x));
		Assert.True(System.Math.Abs(Body.angularVelocity.x) > 5);
		Assert.True(Body.velocity.y < -0.3f);
		Assert.Equal(99, Dc.hitPoints);
		o += Do("frames 30");
		Assert.Equal(1, Occurrences(o, "sound: " + rotor + " plays leaves"));
	}

	// A rotor ignores things tagged action; anything else crashes the drone once.
	[Fact]
	public void RotorIgnoresActionThingsAndCrashesOnAnythingElseOnce()
	{
		Start(1);
		DroneLog log = Drone.AddComponent<DroneLog>();
		GameObject sign = Thing("Sign", Named("PROP_FR").transform.position, 0.1f, "action");
		Assert.DoesNotContain("PROP_FR plays", Do("frames 5"));
		Assert.False(Dc.pDead);
		sign.tag = "Untagged";
		string o = Do("frames 60");
		Assert.Equal(1, Occurrences(o, "sound: PROP_FR plays crash"));
		Assert.True(Dc.pDead);
		Assert.All(Drone.GetComponentsInChildren<Prop_fx_contact>(), p => Assert.False(p.pAlive));
		Assert.Equal(new[] { "PROP_FR" }, log.broken);
	}

	// A new obstacle in the swoosh zone sounds only above 30 km/h, pitched and loudened by speed.
	[Theory]
	[InlineData(29, false)]
	[InlineData(31, true)]
	public void SwooshNeedsMoreThan30KmH(float kmh, bool plays)
	{
		Start(1);
		Hold(kmh);
		Thing("Post", new Vector3(1.5f, 2, 1.5f), 0.2f);
		string o = Do("frames 3");
		Assert.Equal(plays, o.Contains("sound: Swoosh plays"));
		Assert.Equal(plays, o.Contains("anim: CamFront cam_shake"));
		AudioSource a = Named("Swoosh").GetComponent<AudioSource>();
		if (plays) Assert.Equal((a.clip.name == "swoosh_a" ? 0.2f : 0.5f) + kmh / 125, a.pitch, 3);
		if (plays) Assert.Equal(0.2f + kmh / 100, a.volume, 3);
	}

	// After a swoosh the zone rests 0.5 s, and the obstacle it met last stays silent.
	[Fact]
	public void SwooshRestsHalfASecondAndSkipsTheSameObstacle()
	{
		Start(1);
		Hold(50);
		Thing("Post_a", new Vector3(1.5f, 2, 1.5f), 0.2f);
		Assert.Contains("plays swoosh", Do("frames 3"));
		Assert.DoesNotContain("plays swoosh", Do("frames 50"));
		Thing("Post_b", new Vector3(-1.5f, 2, 1.5f), 0.2f);
		Thing("Post_c", new Vector3(-1.5f, 2, -1.5f), 0.2f);
		Assert.Equal(1, Occurrences(Do("frames 3"), "plays swoosh"));
		Assert.DoesNotContain("plays swoosh", Do("frames 20"));
		Assert.Equal(1, Occurrences(Do("frames 5"), "plays swoosh"));
	}

	// The camera pod breaks once on anything but leaves or action things, when the drone goes
	// faster than 10 km/h (counted in whole km/h).
	[Theory]
	[InlineData(12, "Untagged", true)]
	[InlineData(10.9f, "Untagged", false)]
	[InlineData(20, "leaves", false)]
	[InlineData(20, "action", false)]
	public void CameraPodBreaksOnceAboveItsMaximum(float kmh, string tag, bool breaks)
	{
		Start(1);
		DroneLog log = Drone.AddComponent<DroneLog>();
		Hold(kmh);
		Thing("Kerb", new Vector3(0, 1.8f, 0), 0.05f, tag);
		Do("frames 10");
		Assert.Equal(breaks ? new[] { "CAM_LUCH" } : new string[0], log.broken);
	}

	// The water kills the player; anything else entering it is destroyed: a body with its
	// rigidbody, a bare part on its own. Both pools, InstantDeathCollider and InstantDeathCollider1.
	[Theory]
	[InlineData(0)]
	[InlineData(-6)]
	public void WaterKillsThePlayerAndDestroysAnythingElse(float z)
	{
		Start(1);
		GameObject crate = Thing("Crate", new Vector3(-6, 0.5f, z + 2), 0.5f, trigger: false);
		crate.AddComponent<Rigidbody>().useGravity = false;
		GameObject cart = new GameObject("Cart");
		cart.AddComponent<Rigidbody>().useGravity = false;
		Thing("Cart_wheel", new Vector3(-6, 0.5f, z - 1), 0.5f, trigger: false).transform.SetParent(cart.transform, true);
		Body.isKinematic = true;
		Drone.transform.position = new Vector3(-6, 0.5f, z);
		Do("frames 3");
		Assert.True(Dc.pDead);
		Assert.Equal(-9900, Dc.hitPoints);
		Assert.False(crate);
		Assert.True(cart);
		Assert.False(Named("Cart_wheel"));
	}

	// Damage lowers hitPoints; the hit that reaches 0 detonates, later hits are ignored.
	[Theory]
	[InlineData(new float[] { 30 }, 70, false)]
	[InlineData(new float[] { 60, 40 }, 0, true)]
	[InlineData(new float[] { 60, 60, 60 }, -20, true)]
	public void DamageLowersHitPointsAndZeroDetonates(float[] hits, float left, bool dead)
	{
		Start(1);
		foreach (float h in hits) Drone.SendMessage("ApplyDamage", h);
		Assert.Equal(left, Dc.hitPoints);
		Assert.Equal(dead, Dc.pDead);
	}
}
