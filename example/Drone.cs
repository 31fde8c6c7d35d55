// The player's drone (levels 1 and 2) and the city's combat objects (level 1).
using UnityEngine;

public static partial class Levels
{
	// The drone at (x, y, z). Its nose is local +x, where the up arrow pushes it; the parts that
	// only sense contacts (rotors, swoosh zone, camera pod) sit on layer 2, out of the rays.
	internal static GameObject Drone(float x, float y, float z)
	{
		GameObject drone = Obj("Drone", null, x, y, z);
		drone.tag = "Player";
		Rigidbody rb = drone.AddComponent<Rigidbody>();
		rb.drag = 0.3f; rb.angularDrag = 0.5f;
		Box(drone, 0.6f, 0.2f, 0.6f);
		AudioSource engine = drone.AddComponent<AudioSource>();
		engine.clip = Clip("drone_engine", 2); engine.loop = true; engine.Play();
		Drone_controle dc = drone.AddComponent<Drone_controle>();
		dc.pPowerSpeed = 6;
		Fire fire = drone.AddComponent<Fire>();
		dc.pObject = Obj("Drone_model", drone);
		// The front camera: off until the first contact; its Animation is the shake.
		dc.pCamFrnt = Obj("CamFront", drone, 0.3f, 0, 0);
		dc.pCamFrnt.transform.localRotation = Quaternion.Euler(0, 90, 0);
		dc.pCamFrnt.AddComponent<Camera>();
		dc.pCamFrnt.AddComponent<Animation>().AddClip(Anim("cam_shake", 0.5f), "cam_shake");

		// Rotors stick out past the body.
		Prop_fx_contact[] props = { Prop("PROP_FL", drone, 0.4f, 0.4f), Prop("PROP_FR", drone, 0.4f, -0.4f),
			Prop("PROP_RL", drone, -0.4f, 0.4f), Prop("PROP_RR", drone, -0.4f, -0.4f) };
		dc.prop_FL = props[0].gameObject; dc.prop_FR = props[1].gameObject; dc.prop_RL = props[2].gameObject; dc.prop_RR = props[3].gameObject;
		for (int i = 0; i < 4; i++) {
			props[i].other_Obj1 = props[(i + 1) % 4].gameObject; props[i].other_Obj2 = props[(i + 2) % 4].gameObject;
			props[i].other_Obj3 = props[(i + 3) % 4].gameObject;
		}

		// The swoosh zone around the drone.
		GameObject zone = Obj("Swoosh", drone);
		zone.layer = 2;
		Box(zone, 4, 1, 4, true);
		zone.AddComponent<AudioSource>();
		test_dist td = zone.AddComponent<test_dist>();
		td.DroneObj = drone; td.pSounSwoof_a = Clip("swoosh_a"); td.pSounSwoof_b = Clip("swoosh_b");

		// The camera pod under the body breaks on a landing faster than 10 km/h.
		GameObject pod = Obj("CAM_LUCH", drone, 0, -0.15f, 0);
		pod.layer = 2;
		Box(pod, 0.3f, 0.1f, 0.3f, true);
		Luch_fx_contact luch = pod.AddComponent<Luch_fx_contact>();
		luch.Root_Obj = drone; luch.droneSpeedMax = 10;

		// The gimbal looks ahead and eases to 10 degrees down; it carries the machine gun and the
		// ball launcher.
		GameObject gimbal = Obj("Gimbal", drone, 0.2f, 0, 0);
		gimbal.transform.localRotation = Quaternion.Euler(0, 90, 0);
		Stabilizate st = gimbal.AddComponent<Stabilizate>();
		st.stabRot = new Vector3(10, 90, 0); st.fireSc = fire;
		GameObject gun = Obj("MachineGun", gimbal);
		gun.AddComponent<AudioSource>();
		MachineGun mg = gun.AddComponent<MachineGun>();
		mg.rootObj = drone; mg.bulletsLeft = 30; mg.clips = 3;
		mg.soundShoot = Clip("gun_shot", 0.1f); mg.soundShootPopadanie = Clip("gun_hit", 0.3f); mg.soundReload = Clip("gun_reload");
		mg.hitParticles = Obj("Hit_fx", null, x, y, z).AddComponent<ParticleSystem>();
		mg.PuliParticles = Obj("Gun_bullets", gun).AddComponent<ParticleSystem>();
		mg.DimokParticles = Obj("Gun_smoke", gun).AddComponent<ParticleSystem>();
		mg.muzzleFlash = Obj("Muzzle_flash", gun, 0, 0, 0.2f).AddComponent<MeshRenderer>();
		mg.SledPuli_obj = Obj("Gun_tracer", gun);
		mg.SledPuli_obj.AddComponent<Animation>().AddClip(Anim("tracer", 0.1f), "tracer");
		GameObject impact = Obj("Hit_impact");
		Engine.Prefab(impact);
		mg.hitParticlesZomb = impact;
		GameObject launcher = Obj("Ball_launcher", gimbal);
		launcher.AddComponent<AudioSource>();
		Tennis_Ball_Launcher tl = launcher.AddComponent<Tennis_Ball_Launcher>();
		tl.parentObj_not_collider = drone; tl.SoundShoot = Clip("ball_shot", 0.3f);
		GameObject ball = Obj("Tennis_Ball");
		Box(ball, 0.1f, 0.1f, 0.1f);
		tl.projectile = ball.AddComponent<Rigidbody>();
		ball.AddComponent<Tennis_Ball>();
		Engine.Prefab(ball);
		return drone;

		// A rotor with its trigger (a cube, so turning it changes nothing), leaf particles and contact
		// sounds. It spins about its local z, turned to point up.
		static Prop_fx_contact Prop(string name, GameObject drone, float x, float z)
		{
			GameObject go = Obj(name, drone, x, 0.05f, z);
			go.transform.localRotation = Quaternion.Euler(-90, 0, 0);
			go.layer = 2;
			Box(go, 0.2f, 0.2f, 0.2f, true);
			go.AddComponent<AudioSource>();
			Prop_fx_contact p = go.AddComponent<Prop_fx_contact>();
			p.pParticleFx_Collision_Plants = go.AddComponent<ParticleSystem>();
			p.Root_Obj = drone; p.Audio_plants = Clip("leaves", 0.5f); p.Audio_contact_all = Clip("crash");
			return p;
		}
	}

	// The city's combat objects, placed about the drone at (0, 2, 0): the tree and the hedge
	// behind (-z), the building on the left (+z), the quad cycle ahead in the gun's line and a
	// lamp post beyond it to pass fast (+x), the death water and the sentry gun behind (-x).
	static void CityCombat()
	{
		Box(Obj("Ground", null, 0, -0.5f, 0), 400, 1, 400);
		GameObject tree = Obj("Tree_Derevo", null, 0, 2.5f, -5);
		tree.tag = "leaves";
		Box(tree, 3, 3, 2, true);
		Box(Obj("Tree_trunk", tree, 0, -2, 0), 0.4f, 1, 0.4f);
		GameObject bush = Obj("Bush", null, 0, 1.5f, -9);
		bush.tag = "leaves";
		Box(bush, 3, 3, 1, true);
		bush.AddComponent<AudioSource>().clip = Clip("bush_rustle");
		Prop_fx_contact_physics plant = bush.AddComponent<Prop_fx_contact_physics>();
		plant.pParticleFx_Collision_Plants = bush.AddComponent<ParticleSystem>();
		plant.Root_Obj = bush; plant.Audio_plants = bush.GetComponent<AudioSource>().clip;
		Box(Obj("Building", null, 0, 5, 6), 10, 10, 2);
		GameObject quad = Obj("QuadroCycle", null, 8, 0.6f, 0);
		Box(quad, 1.5f, 1.2f, 1);
		quad.AddComponent<Rigidbody>().mass = 20;
		Box(Obj("Lamp_post", null, 20, 2, 1.8f), 0.4f, 4, 0.4f);
		Box(Obj("Water", null, -6, 0.5f, 0), 4, 1, 4, true).gameObject.AddComponent<InstantDeathCollider>();
		Box(Obj("Water2", null, -6, 0.5f, -6), 4, 1, 4, true).gameObject.AddComponent<InstantDeathCollider1>();

		// The sentry gun tower faces the drone from 38 m, beyond its 30 m range; its rockets explode
		// with one of three sounds.
		GameObject sentry = Obj("SentryGun", null, -38, 2, 0);
		sentry.transform.rotation = Quaternion.Euler(0, 90, 0);
		Box(sentry, 1, 4, 1);
		sentry.AddComponent<SentryGun1>();
		GameObject blast = Obj("Explosion");
		blast.AddComponent<AudioSource>();
		Random_sound rs = blast.AddComponent<Random_sound>();
		rs.Explosive1 = Clip("explosion_1", 2); rs.Explosive2 = Clip("explosion_2", 2); rs.Explosive3 = Clip("explosion_3", 2);
		Engine.Prefab(blast);
		// Rockets in flight stay out of the sentry's line of sight (layer 2).
		GameObject rocket = Obj("Rocket");
		rocket.layer = 2;
		Box(rocket, 0.2f, 0.2f, 0.2f);
		Rigidbody rrb = rocket.AddComponent<Rigidbody>();
		rrb.useGravity = false;
		rocket.AddComponent<Rocket1>().explosion = blast;
		Engine.Prefab(rocket);
		sentry.AddComponent<RocketLauncher1>().projectile = rrb;
	}
}
