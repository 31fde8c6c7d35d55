// Level 1, the city level.
using UnityEngine;

public static partial class Levels
{
	static void City()
	{
		GameObject drone = Drone(0, 2, 0);
		CityCombat();
		// The chase camera behind the drone's nose (+x); VisibleControll reads what it sees.
		GameObject cam = Obj("Main_Camera", drone, -3, 1, 0);
		cam.transform.localRotation = Quaternion.Euler(10, 90, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		// The city car drives along +z with the mover; its ray meets the traffic light's reverse
		// blocker at its second green, at 8 s, which stays until red at 12 s.
		GameObject car = Obj("CityCar", null, 40, 0.5f, 0);
		Box(car, 2, 1, 4);
		car.AddComponent<Unit_move>();
		GameObject pill = Obj("Car_pill", car, 0, 0, -2.2f);
		AudioSource engine = car.AddComponent<AudioSource>();
		AudioClip engineDef = Clip("engine", 2), engineUp = Clip("engine_up", 1);
		CityCarAI ai = car.AddComponent<CityCarAI>();
		ai.wheel_FL = Obj("Wheel_FL", car, -1, -0.2f, 1.3f); ai.wheel_FR = Obj("Wheel_FR", car, 1, -0.2f, 1.3f);
		ai.wheel_RL = Obj("Wheel_RL", car, -1, -0.2f, -1.3f); ai.wheel_RR = Obj("Wheel_RR", car, 1, -0.2f, -1.3f);
		ai.obj_pill = pill; ai.Audio_Chanel_01 = engine; ai.SoundEngine_Def = engineDef; ai.SoundEngine_Up = engineUp;
		ai.objRayStart = Obj("Car_ray_start", car, 0, 0, 2.5f).transform;
		ai.objRayFinish = Obj("Car_ray_finish", car, 0, 0, 5.5f).transform;
		WheelUpdate wu = car.AddComponent<WheelUpdate>();
		wu.wheel_FL = ai.wheel_FL; wu.wheel_FR = ai.wheel_FR; wu.wheel_RL = ai.wheel_RL; wu.wheel_RR = ai.wheel_RR;
		wu.obj_pill = pill; wu.Audio_Chanel_01 = engine; wu.Audio_Chanel_02 = Obj("Car_rev", car).AddComponent<AudioSource>();
		wu.SoundEngine_Def = engineDef; wu.SoundEngine_Up = engineUp; wu.ObjHoMove = car;
		// The rival's pitch is the front wheel's.
		car.AddComponent<sopernic_ai>().objRot = ai.wheel_FL;

		// Traffic lights: 3 s green, 1 s yellow, 3 s red, 1 s yellow.
		GameObject light = Obj("Svetofor", null, 43, 3, 61);
		svetofor_object sv = light.AddComponent<svetofor_object>();
		sv.colorGreen = Color.green; sv.colorYellow = Color.yellow; sv.colorRed = Color.red; sv.pPauseColors = 3;
		sv.ObjSvetofor = Lamp("Light_main", light); sv.ObjSvetofor2 = Lamp("Light_main2", light);
		sv.ObjSvetoforRev = Lamp("Light_rev", light); sv.ObjSvetoforRev2 = Lamp("Light_rev2", light);
		sv.ObjSvetofor_Pesh = Lamp("Light_walk", light); sv.ObjSvetofor_Pesh2 = Lamp("Light_walk2", light);
		sv.ObjSvetofor_Pesh_Rev = Lamp("Light_walk_rev", light); sv.ObjSvetofor_Pesh_Rev2 = Lamp("Light_walk_rev2", light);
		sv.obj_Svetofor_Block = Obj("Svetofor_Block", light, 3, -2.5f, 0); Box(sv.obj_Svetofor_Block, 0.5f, 1, 4);
		sv.obj_Svetofor_Block_Rev = Obj("Svetofor_Block_Rev", light, -3, -2.5f, 0); Box(sv.obj_Svetofor_Block_Rev, 4, 1, 0.5f);

		// People on patrol, each round its own square; the pilot stands alone, in reach of the
		// drone's gun from 5 m to his west.
		Person("Men", 20, 20, "male", "maleIdle", "maleWalk", "maleWalk02", "maleRun", "maleGetHit", "maleMelee04",
			"maleSideDodge", "maleCrouch", "maleDuckBlock", "maleDeath01");
		Person("Women", 20, 30, "female", "idle", "walk", "walk02", "run", "getHit", "meleeAttack04",
			"dodgeLeft", "crouch", "duckBlock", "death01");
		GameObject pilot = Obj("Pilot", null, -10, 1, 30);
		Box(pilot, 0.6f, 1.8f, 0.6f);
		MEN_PILOT mp = pilot.AddComponent<MEN_PILOT>();
		mp.obj_Animate = Body("Pilot_body", pilot, "maleIdle_Pilot", "maleGetHit", "maleSideDodge", "maleCrouch", "maleDuckBlock", "maleDeath01");
		mp.voice_auch = Prefab("pilot_auch"); mp.voice_interest = Prefab("pilot_interest");
		mp.voice_interest2 = Prefab("pilot_interest2"); mp.voice_interest3 = Prefab("pilot_interest3");
		mp.voice_destroy = Prefab("pilot_destroy"); mp.fx_gethit = Prefab("Fx_gethit"); mp.fx_destroy = Prefab("Fx_destroy");

		// The tornado chases the drone; its cylinder spins and lifts the drone inside.
		GameObject tornado = Obj("Tornado", null, -40, 3, -40);
		tornado.AddComponent<Rigidbody>().useGravity = false;
		Tornado tw = tornado.AddComponent<Tornado>();
		tw.target = drone.transform;
		tw.objTornado = Obj("Tornado_mesh", null, -40, 1, -40).transform;
		// Tagged action, so the rotors pass through it without a crash.
		GameObject cylinder = Obj("Tornado_cylinder", null, -40, 3, -40);
		cylinder.tag = "action";
		Box(cylinder, 6, 14, 6, true);
		cylinder.AddComponent<tornado_collider>();
		tw.objCylindr = cylinder.transform;

		// The gamepad drones hover on their lift; the axes 0X, 0Y, 1X, 1Y steer them.
		test_controll pad = Pad("Gamepad_Drone", 20).AddComponent<test_controll>();
		pad.angel_rotate = 30; pad.speed_yaw = 90; pad.speed_rotate = 2; pad.power_up = 500;
		test_controll_Math padMath = Pad("Gamepad_Drone_Math", 24).AddComponent<test_controll_Math>();
		padMath.angel_rotate = 30; padMath.speed_yaw = 90; padMath.speed_rotate = 2; padMath.power_up = 500;

		// Lamps blinking for the first three seconds.
		GameObject lamps = Obj("Lampochki", null, 10, 1, -12);
		Lampochki lp = lamps.AddComponent<Lampochki>();
		lp.FL_lampa = Obj("Lampa_FL", lamps, -0.5f, 0, 0.5f); lp.FR_lampa = Obj("Lampa_FR", lamps, 0.5f, 0, 0.5f);
		lp.RL_lampa = Obj("Lampa_RL", lamps, -0.5f, 0, -0.5f); lp.RR_lampa = Obj("Lampa_RR", lamps, 0.5f, 0, -0.5f);
		lp.lampa_Corp = Obj("Lampa_corp", lamps);

		// Missions: the stages are the manager's children; the pickups stand apart.
		GameObject missions = Obj("Missions");
		for (int i = 1; i <= 3; i++) Obj("Mission_stage_" + i, missions, 0, 0, 40 + 10 * i);
		Mishens_manager mm = missions.AddComponent<Mishens_manager>();
		mm.PickUp4Mission_01 = Obj("PickUp_1", null, -5, 1, 45); mm.PickUp4Mission_02 = Obj("PickUp_2", null, 5, 1, 45);

		// Random placement: a box put at one of five spots, and a trigger that spawns supplies
		// while the drone stays inside.
		GameObject spots = Obj("Random_spots");
		Random_position rp = Obj("Random_box").AddComponent<Random_position>();
		rp.pRandTransform_01 = Obj("Spot_1", spots, 10, 1, -30).transform; rp.pRandTransform_02 = Obj("Spot_2", spots, 15, 1, -30).transform;
		rp.pRandTransform_03 = Obj("Spot_3", spots, 20, 1, -30).transform; rp.pRandTransform_04 = Obj("Spot_4", spots, 25, 1, -30).transform;
		rp.pRandTransform_05 = Obj("Spot_5", spots, 30, 1, -30).transform;
		GameObject zone = Obj("Random_trigger", null, 0, 2, -30);
		zone.tag = "action";
		Box(zone, 4, 4, 4, true);
		Random_position rt = zone.AddComponent<Random_position>();
		rt.ifTrigger = true;
		GameObject supply = Obj("Supply");
		Engine.Prefab(supply);
		rt.pInstantObj = supply.transform;
		rt.pInstantPosition = Obj("Supply_point", zone, 0, 5, 0).transform;

		// Scenery.
		Obj("Tree_Palm", null, -14, 0, 40).AddComponent<tree_scale>();
		GameObject hidden = Obj("Start_mesh", null, -16, 0, 40);
		hidden.AddComponent<MeshRenderer>();
		hidden.AddComponent<Start_View_Mesh>().ifRevers = true;
		GameObject board = Obj("Billboard", null, 60, 6, -10);
		board.AddComponent<MeshRenderer>();
		board.AddComponent<VisibleControll>();
		GameObject sign = Obj("Sign", null, 5, 3, 30);
		sign.AddComponent<TextMesh>();
		Script_Lang_selector lang = sign.AddComponent<Script_Lang_selector>();
		lang.Lang_EN = "Drone City"; lang.Lang_FR = "Ville des drones"; lang.Lang_RU = "Город дронов";
		Obj("Persistent").AddComponent<Dont_Destroy>();
		Obj("Ray_forward", null, 30, 0.5f, 20).AddComponent<RayForward>();

		// A traffic light's lamp.
		static GameObject Lamp(string name, GameObject light)
		{
			GameObject go = Obj(name, light);
			go.AddComponent<MeshRenderer>();
			return go;
		}

		// A body with its Animation and a clip for each name.
		static GameObject Body(string name, GameObject parent, params string[] clips)
		{
			GameObject body = Obj(name, parent);
			Animation anim = body.AddComponent<Animation>();
			foreach (string c in clips) anim.AddClip(Anim(c, c.Contains("Death") || c.Contains("death") ? 2 : 1), c);
			return body;
		}

		// A walker on patrol round a square of four points about (x, z).
		static void Person(string name, float x, float z, string voice, params string[] clips)
		{
			GameObject go = Obj(name, null, x, 1, z);
			Box(go, 0.6f, 1.8f, 0.6f);
			MEN_AI men = go.AddComponent<MEN_AI>();
			men.obj_Animate = Body(name + "_body", go, clips);
			men.target1 = Obj(name + "_point1", null, x - 3, 1, z - 3).transform; men.target2 = Obj(name + "_point2", null, x + 3, 1, z - 3).transform;
			men.target3 = Obj(name + "_point3", null, x + 3, 1, z + 3).transform; men.target4 = Obj(name + "_point4", null, x - 3, 1, z + 3).transform;
			men.voice_auch = Prefab(voice + "_auch"); men.voice_interest = Prefab(voice + "_interest");
			men.voice_interest2 = Prefab(voice + "_interest2"); men.voice_interest3 = Prefab(voice + "_interest3");
			men.voice_attack = Prefab(voice + "_attack"); men.voice_destroy = Prefab(voice + "_destroy");
			men.fx_gethit = Prefab("Fx_gethit"); men.fx_destroy = Prefab("Fx_destroy");
		}

		// A bare prefab, kept out of the scene.
		static Transform Prefab(string name)
		{
			GameObject go = new GameObject(name);
			Engine.Prefab(go);
			return go.transform;
		}

		// A gamepad drone hovering at x.
		static GameObject Pad(string name, float x)
		{
			GameObject go = Obj(name, null, x, 6, -20);
			go.AddComponent<Rigidbody>();
			return go;
		}
	}
}
