// Level 2, the zombie level.
using System.Reflection;
using UnityEngine;

public static partial class Levels
{
	static void Zombies()
	{
		// The ground is on its own layer, which the zombies' and armed men's scans leave out.
		GameObject ground = Obj("Ground", null, 0, -0.5f, 0);
		Box(ground, 200, 1, 200);
		ground.layer = 8;
		Drone(0, 3, 0);
		// The object the ground units tell of each death; the count is theirs.
		Obj("Script").AddComponent<Solder_count>().pSolderCount = 2;

		// Zombies: one near the people, one on a roof it walks off.
		GameObject build = Obj("Build_1", null, -15, 2.5f, 24);
		Box(build, 6, 5, 6);
		Zomby("Zomby_Model", 0, 1, 24, Route("Zomby_Point", 0, 1, 24, -4, 4));
		Zomby("Roof_Zomby_Model", -15, 6, 24, Route("Roof_Zomby_Point", -9, 6, 24, 0, 6));

		// People for the zombies to chase: the man patrols, the woman stands.
		Person("Men", 5, 30, Route("Men_Point", 5, 1, 30, 4, 4), "maleIdle", "maleWalk", "maleWalk02", "maleRun", "maleGetHit",
			"maleMelee04", "maleSideDodge", "maleCrouch", "maleDuckBlock", "maleDeath01");
		Person("Women", -5, 32, null, "idle", "walk", "walk02", "run", "getHit", "meleeAttack04", "dodgeLeft", "crouch", "duckBlock", "death01");

		// A soldier on patrol within sight of the zombie.
		GameObject solder = Obj("Solder", null, 8, 1, 20);
		Box(solder, 0.6f, 2, 0.6f);
		SOLDER_AI s = solder.AddComponent<SOLDER_AI>();
		s.obj_Animate = Model("Solder_Model", solder);
		s.Particle_Pistol = Obj("Solder_Flash", solder, 0, 0.5f, 0.5f).AddComponent<ParticleSystem>();
		Transform[] sp = Route("Solder_Point", 8, 1, 20, 4, -4);
		s.target1 = sp[0]; s.target2 = sp[1]; s.target3 = sp[2]; s.target4 = sp[3];
		Fill(s, "Solder");

		// Armed men standing guard ahead of the drone (the up arrow flies along +x).
		ZMen("ZMen", 20, -3, "maleFireRifle");
		ZMen("ZMen2", 20, 3, "maleFirePistol");

		// Ground units behind the drone, facing it; keys 2 and 3 start and stop them.
		GameObject shell = Obj("Shell");
		Box(shell, 0.2f, 0.2f, 0.2f);
		shell.AddComponent<Rigidbody>().useGravity = false;
		shell.AddComponent<Rocket1>().explosion = Pre("Shell_Explosion").gameObject;
		Engine.Prefab(shell);
		Transform corpse = Pre("Solder_Unit_Corpse", "Body");
		Unit("Solder_Unit1", -36, -4);
		Unit("Solder_Unit2", -36, 4);

		// A bare prefab; a ragdoll or corpse has the bone its model has, to copy the pose by name.
		static Transform Pre(string name, string bone = null)
		{
			GameObject go = Obj(name);
			if (bone != null) Obj(bone, go);
			Engine.Prefab(go);
			return go.transform;
		}

		// Four patrol points: the first, then dx along x, then dz along z, then back.
		static Transform[] Route(string name, float x, float y, float z, float dx, float dz)
		{
			return new[] { Obj(name + "1", null, x, y, z).transform, Obj(name + "2", null, x + dx, y, z).transform,
				Obj(name + "3", null, x + dx, y, z + dz).transform, Obj(name + "4", null, x, y, z + dz).transform };
		}

		// An animated model with a bone; clips added under their own names.
		static GameObject Model(string name, GameObject parent, params string[] clips)
		{
			GameObject m = Obj(name, parent);
			Obj("Bip01", m);
			Animation a = m.AddComponent<Animation>();
			foreach (string c in clips) a.AddClip(Anim(c), c);
			return m;
		}

		// Each voice_ and fx_ field gets a bare prefab named after it, each clip field a clip of 1 s.
		static void Fill(MonoBehaviour ai, string who)
		{
			foreach (FieldInfo f in ai.GetType().GetFields()) {
				if (f.GetValue(ai) != null) continue;
				if (f.FieldType == typeof(Transform) && (f.Name.StartsWith("voice_") || f.Name.StartsWith("fx_"))) f.SetValue(ai, Pre(who + "_" + f.Name));
				if (f.FieldType == typeof(AnimationClip)) f.SetValue(ai, Anim(f.Name));
			}
		}

		static void Zomby(string model, float x, float y, float z, Transform[] route)
		{
			GameObject go = Obj("Zomby", null, x, y, z);
			Box(go, 0.6f, 2, 0.6f);
			ZOMB_AI ai = go.AddComponent<ZOMB_AI>();
			ai.obj_Animate = Model(model, go);
			ai.Point_Ray_Left_obj = Obj("Ray_Left", go, -1, 0, 2).transform;
			ai.Point_Ray_Right_obj = Obj("Ray_Right", go, 1, 0, 2).transform;
			ai.Layer = 1 << 0;
			ai.ObjRagdoll = Pre("Zomby_Ragdoll", "Bip01");
			ai.fx_coin_bonus = Pre("Coin");
			ai.target1 = route[0]; ai.target2 = route[1]; ai.target3 = route[2]; ai.target4 = route[3];
			Fill(ai, "Zomby");
		}

		static void Person(string name, float x, float z, Transform[] route, params string[] clips)
		{
			GameObject go = Obj(name, null, x, 1, z);
			Box(go, 0.6f, 2, 0.6f);
			MEN_AI ai = go.AddComponent<MEN_AI>();
			ai.obj_Animate = Model(name + "_Model", go, clips);
			if (route == null) ai.ifNotPatroll = true;
			else { ai.target1 = route[0]; ai.target2 = route[1]; ai.target3 = route[2]; ai.target4 = route[3]; }
			Fill(ai, name);
		}

		static void ZMen(string name, float x, float z, string fire)
		{
			GameObject go = Obj(name, null, x, 1, z);
			Box(go, 0.6f, 2, 0.6f);
			ZMEN_AI ai = go.AddComponent<ZMEN_AI>();
			ai.obj_Animate = Model(name + "_Model", go, "maleIdle", "maleWalk", "maleRun", "maleGetHit", fire, "maleDeath01", "maleDeath02", "maleDeath03");
			ai.Particle_Pistol = Obj(name + "_Flash", go, 0, 0.5f, 0.5f).AddComponent<ParticleSystem>();
			ai.ifNotPatroll = true;
			ai.Layer = 1 << 0;
			ai.ObjRagdoll = Pre(name + "_Ragdoll", "Bip01");
			Fill(ai, name);
		}

		void Unit(string name, float x, float z)
		{
			GameObject go = Obj(name, null, x, 1, z);
			go.transform.rotation = Quaternion.LookRotation(new Vector3(-x, 0, -z));
			Box(go, 1, 2, 1);
			Obj("Body", go);
			go.AddComponent<Unit_move>();
			separat_solder_ai ai = go.AddComponent<separat_solder_ai>();
			ai.Obj = go;
			ai.parentObj_not_collider = go;
			ai.objStartFireBall = Obj("FireBall_Start", go, 0, 0.5f, 0.8f).transform;
			ai.projectile = shell.GetComponent<Rigidbody>();
			ai.deadReplacement = corpse;
		}
	}
}
