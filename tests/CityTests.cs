// Level 1, the city: the tornado, the city car, traffic lights, people, the pilot, the rival, the
// missions, random placement and the scenery; then the rules they rest on.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CityTests : Play
{

	// ---- played from the start ----

	[Fact]
	public void Tornado_follows_the_drone_then_spins_and_lifts_it_inside()
	{
		Start(1);
		Transform tornado = Named("Tornado").transform;
		// The distance is taken before any frame runs, so the tornado only has to close some of it
		// within 50 frames.
		float far = Vector3.Distance(tornado.position, Drone.transform.position);
		Do("frames 50");
		Assert.True(Vector3.Distance(tornado.position, Drone.transform.position) < far);
		Vector3 cylinder = Named("Tornado_cylinder").transform.position;
		Assert.True(Vector3.Distance(tornado.position, cylinder) < 0.1f);
		// The mesh must sit exactly 2 units below the cylinder, so this is an exact equality and
		// not a distance check.
		Assert.Equal(cylinder - new Vector3(0, 2, 0), Named("Tornado_mesh").transform.position);

		// Placed at the tornado's centre, the drone should pick up a negative spin about y and
		// rise within 25 frames.
		PutDrone(tornado.position);
		float y = Drone.transform.position.y;
		Do("frames 25");
		Rigidbody rb = Drone.GetComponent<Rigidbody>();
		Assert.True(rb.angularVelocity.y < 0);
		Assert.True(Drone.transform.position.y > y);
	}

	[Fact]
	public void City_car_drives_stops_at_the_blocker_and_drives_on_when_it_clears()
	{
		Start(1);
		GameObject car = Named("CityCar");
		// This is the front-left wheel's rotation before driving, kept so the test can show that
		// the wheel turned.
		Quaternion wheel = Named("Wheel_FL").transform.localRotation;
		Do("frames 40");
		Assert.True(car.transform.position.z > 1);
		Assert.NotEqual(wheel, Named("Wheel_FL").transform.localRotation);
		Assert.True(Named("Car_pill").activeSelf);

		// The light's reverse blocker, back at green at 8 s, stands in its ray: it slows, then
		// stops and stays stopped.
		Do("frames 460");
		float z = car.transform.position.z;
		// A speed of 0 means the car has stopped and not just slowed, and the assertion 90 frames
		// later shows that it stays where it is.
		Assert.Equal(0, car.GetComponent<Unit_move>().pSpeed);
		Assert.False(Named("Car_pill").activeSelf);
		Do("frames 90");
		Assert.Equal(z, car.transform.position.z);

		// Red at 12 s lifts that blocker: it speeds up in steps, the rev sound above 6.
		string o = Do("frames 250");
		Assert.Equal(8, car.GetComponent<Unit_move>().pSpeed);
		Assert.True(car.transform.position.z > z + 20);
		Assert.Contains("sound: Car_rev plays engine_up", o);
	}

	[Fact]
	public void Traffic_lights_go_green_then_yellow_then_red_with_their_blockers()
	{
		Start(1);
		// The material is read once and then checked after frames have run; each renderer holds
		// its own material, so this keeps tracking the main light alone.
		Material main = Named("Light_main").GetComponent<Renderer>().material;
		Assert.Equal(Color.green, main.color);
		Assert.Equal(Color.red, Named("Light_rev").GetComponent<Renderer>().material.color);
		Assert.True(Named("Svetofor_Block_Rev").activeSelf);
		Assert.False(Named("Svetofor_Block").activeSelf);
		Do("frames 160");
		Assert.Equal(Color.yellow, main.color);
		// Every walk light is red, in the red lamp's place.
		Assert.Equal(-3.467f, Named("Light_walk").transform.localPosition.y);
		Do("frames 50");
		Assert.Equal(Color.red, main.color);
		Assert.Equal(Color.green, Named("Light_walk").GetComponent<Renderer>().material.color);
		Assert.False(Named("Svetofor_Block_Rev").activeSelf);
		Assert.True(Named("Svetofor_Block").activeSelf);
	}

	[Fact]
	public void People_patrol_face_the_near_drone_flinch_at_contact_and_die()
	{
		Start(1);
		GameObject men = Named("Men");
		Vector3 from = men.transform.position;
		Do("frames 50");
		Assert.True(Vector3.Distance(from, men.transform.position) > 1);

		// The drone is 5 units along +z, near enough for the person to turn and face it within 10
		// degrees of forward.
		PutDrone(men.transform.position + new Vector3(0, 0, 5));
		string o = Do("frames 60");
		Assert.Contains("anim: Men_body maleIdle", o);
		Assert.True(Vector3.Angle(men.transform.forward, Vector3.forward) < 10);

		// With only 5 hit points, a drone placed 1 unit away should make the person flinch and
		// then die within 60 frames.
		men.GetComponent<MEN_AI>().hitPoints = 5;
		PutDrone(men.transform.position + new Vector3(0, 0, 1));
		o = Do("frames 60");
		Assert.Contains("anim: Men_body maleGetHit", o);
		Assert.Contains("instantiated: male_auch(Clone)", o);
		Assert.Contains("anim: Men_body maleDeath01", o);
		Assert.False(men.GetComponent<Collider>().enabled);
		o = Do("frames 250");
		Assert.Contains("destroyed: Men", o);
	}

	[Fact]
	public void Pilot_flinches_at_a_hit_and_his_death_detonates_the_drone()
	{
		Start(1);
		MEN_PILOT pilot = Script<MEN_PILOT>("Pilot");
		// GetHit is sent outside Do, so its output is caught by reading the log from this offset
		// onward.
		int from = output.GetStringBuilder().Length;
		pilot.SendMessage("GetHit", 5f);
		string o = output.ToString().Substring(from) + Do("frames 60");
		// A single hit of 5 should leave the pilot at 95.
		Assert.Equal(95, pilot.hitPoints);
		Assert.Contains("anim: Pilot_body maleGetHit", o);
		Assert.Contains("instantiated: pilot_auch(Clone)", o);

		// Shot down by the drone's own gun: the pilot dies and takes the drone with him.
		PutDrone(pilot.transform.position + new Vector3(-5, 1, 0));
		Do("frames 100");
		// Two bursts of space held for 80 frames each give the gun time to kill the pilot from 5
		// units away.
		o = Do("key space 80") + Do("key space 80");
		Assert.Contains("anim: Pilot_body maleDeath01", o);
		Assert.True(Script<Drone_controle>("Drone").pDead);
		Assert.Contains("destroyed: Pilot", o + Do("frames 60"));
	}

	[Fact]
	public void Rival_prints_the_front_wheels_pitch_on_each_speed_change()
	{
		Start(1);
		// 2 at the start, then 4 at one second.
		string o = Do("frames 100");
		// Each trimmed line that parses as a non-zero number counts as one pitch; zeros and text
		// are skipped, and the expected 2 are the changes at the start and at one second.
		string[] pitches = o.Split('\n').Select(l => l.Trim()).Where(l => float.TryParse(l, out float f) && f != 0).ToArray();
		Assert.Equal(2, pitches.Length);
	}

	[Fact]
	public void Missions_show_the_first_stage_once_unlocked_and_hide_the_pickups()
	{
		Start(1);
		Assert.False(Named("Mission_stage_1").activeSelf);
		// The level is reloaded after EnabledLevels is set, and one frame is run, so the missions
		// see the new value.
		PlayerPrefs.SetInt("EnabledLevels", 1);
		Do("load 1");
		Do("frames 1");
		Assert.True(Named("Mission_stage_1").activeSelf);
		Assert.False(Named("Mission_stage_2").activeSelf);
		Assert.False(Named("PickUp_1").activeSelf);
		Script<Mishens_manager>("Missions").ActivePickUpMission(true);
		Assert.True(Named("PickUp_1").activeSelf && Named("PickUp_2").activeSelf);
	}

	[Fact]
	public void Random_box_takes_a_spot_and_the_trigger_spawns_a_supply_while_the_drone_stays()
	{
		Start(1);
		Random_position rp = Script<Random_position>("Random_box");
		// At the start the box must stand exactly on one of Spot_1 to Spot_5.
		Assert.Contains(Enumerable.Range(1, 5), i => Named("Spot_" + i).transform.position == rp.transform.position);
		// Over a few starts, each of the five spots is taken.
		var spots = new System.Collections.Generic.HashSet<Vector3>();
		// Each seed is set before Start is called by hand, so 40 seeded starts are replayed and
		// together must reach all five spots.
		for (int seed = 0; seed < 40; seed++) { UnityEngine.Random.InitState(seed); rp.Start(); spots.Add(rp.transform.position); }
		Assert.Equal(5, spots.Count);
		PutDrone(Named("Random_trigger").transform.position);
		string o = Do("frames 65");
		// One supply in 65 frames matches the 61-step period shown in the last test.
		Assert.Equal(1, Count(o, "instantiated: Supply(Clone)"));
	}

	[Fact]
	public void Scenery_scales_the_tree_hides_the_mesh_names_the_sign_blinks_and_keeps_the_persistent()
	{
		Start(1);
		// Visibility is already set at the start, so the output holds OnBecameVisible before any
		// frame is asked for.
		Assert.Contains("OnBecameVisible", output.ToString());
		float s = Named("Tree_Palm").transform.localScale.x;
		Assert.InRange(s, 0.6f, 1f);
		Assert.False(Named("Start_mesh").GetComponent<MeshRenderer>().enabled);
		Assert.Contains("Drone City", Do("screen"));
		GameObject lamp = Named("Lampa_corp");
		bool dark = false;
		// The lamp is sampled after each of 60 frames: it must go dark at least once and be lit
		// again at the end.
		for (int i = 0; i < 60; i++) { Do("frames 1"); dark |= !lamp.activeSelf; }
		Assert.True(dark);
		Assert.True(lamp.activeSelf);
		Assert.Contains("OnBecameInvisible", Do("key a 200"));
		Assert.False(Named("Billboard").GetComponent<MeshRenderer>().enabled);
		GameObject kept = Named("Persistent");
		Do("load 1");
		// A GameObject converts to false once it has been destroyed, so this shows the object
		// outlived the reload.
		Assert.True(kept);
	}

	// ---- the rules ----

	[Theory]
	[InlineData(0, 0f)]
	[InlineData(5, 2f)]
	public void Blocked_car_slows_to_2_and_stops_a_quarter_second_later_unless_it_clears(int clearAfter, float speed)
	{
		Start(1);
		// The reverse blocker is turned off so the light cannot stop the car; after 200 frames it
		// is at its top speed of 8.
		Named("Svetofor_Block_Rev").SetActive(false);
		Do("frames 200");
		Unit_move mover = Script<Unit_move>("CityCar");
		Assert.Equal(8, mover.pSpeed);
		GameObject wall = CarWall();
		Do("frames 1");
		// A single frame with the wall in the ray drops the speed from 8 straight to 2.
		Assert.Equal(2, mover.pSpeed);
		for (int i = 1; i <= 20; i++) {
			// i starts at 1, so clearAfter 0 never removes the wall and the car ends at 0; with 5
			// the wall goes on the fifth frame and the car stays at 2.
			if (i == clearAfter) wall.SetActive(false);
			Do("frames 1");
		}
		Assert.Equal(speed, mover.pSpeed);
	}

	// A wall just past the end of the car's ray.
	static GameObject CarWall()
	{
		GameObject wall = new GameObject("Wall");
		// The wall stands 0.5 units past the ray's end point along z.
		wall.transform.position = Named("Car_ray_finish").transform.position + new Vector3(0, 0, 0.5f);
		wall.AddComponent<BoxCollider>();
		return wall;
	}

	[Fact]
	public void Car_blocked_again_while_it_speeds_up_stays_stopped()
	{
		Start(1);
		Named("Svetofor_Block_Rev").SetActive(false);
		Do("frames 200");
		GameObject wall = CarWall();
		// The car is blocked for 20 frames, freed for 25 so it starts to speed up again, then
		// blocked once more, and after 200 frames it must be stopped.
		Do("frames 20");
		wall.SetActive(false);
		Do("frames 25");
		wall.SetActive(true);
		Do("frames 200");
		Assert.Equal(0, Script<Unit_move>("CityCar").pSpeed);
	}

	[Fact]
	public void Clear_car_speeds_up_by_2_each_second_to_its_maximum()
	{
		Start(1);
		Named("Svetofor_Block_Rev").SetActive(false);
		Unit_move mover = Script<Unit_move>("CityCar");
		float[] seen = new float[4];
		// Starting 25 frames in puts each sample half a second into its second, at 0.5, 1.5, 2.5
		// and 3.5 s, which gives 2, 4, 6 and 8.
		Do("frames 25");
		for (int i = 0; i < 4; i++) { seen[i] = mover.pSpeed; Do("frames 50"); }
		Assert.Equal(new float[] { 2, 4, 6, 8 }, seen);
	}

	[Fact]
	public void Traffic_light_holds_green_and_red_for_its_pause_and_yellow_for_a_second()
	{
		Start(1);
		GameObject main = Named("Light_main");
		Material m = main.GetComponent<Renderer>().material;
		Color last = m.color;
		var changes = new System.Collections.Generic.List<(float at, Color color, float y)>();
		for (int i = 0; i < 410; i++) {
			Do("frames 1");
			// The time, colour and lamp height are recorded only when the colour changes, so 410
			// frames give exactly four changes.
			if (!m.color.Equals(last)) { last = m.color; changes.Add((Time.time, last, main.transform.localPosition.y)); }
		}
		// Times are rounded to 0.1 s because the frame time adds up with float error.
		Assert.Equal(new[] { 3f, 4f, 7f, 8f }, changes.Select(c => (float)Math.Round(c.at, 1)));
		Assert.Equal(new[] { Color.yellow, Color.red, Color.yellow, Color.green }, changes.Select(c => c.color));
		Assert.Equal(new[] { -0.374f, -0.098f, -0.374f, -0.65f }, changes.Select(c => c.y));
	}

	[Theory]
	[InlineData(12f, false, 0.5f, "maleWalk")]
	[InlineData(5f, false, 0.5f, "maleIdle")]
	[InlineData(5f, true, 0.5f, "maleWalk02")]
	[InlineData(5f, true, 0.1f, "maleRun")]
	[InlineData(1f, false, 0.5f, "maleGetHit")]
	public void Person_reacts_by_distance_to_the_drone_and_fear(float distance, bool fear, float fearMove, string anim)
	{
		Start(1);
		MEN_AI men = Script<MEN_AI>("Men");
		// The fear settings are put in place before any frame, so the first reaction already uses
		// them.
		men.isFear = fear;
		men.pRandomMoveFear = fearMove;
		string o = "";
		// The drone keeps its distance while the person samples it.
		for (int i = 0; i < 90; i++) { PutDrone(men.transform.position + new Vector3(distance, 0, 0)); o += Do("frames 1"); }
		string first = o.Split('\n').FirstOrDefault(l => l.StartsWith("anim: Men_body"));
		// CrossFade prints only when the state changes, so a person who keeps walking prints
		// nothing; in that case maleWalk is taken as the first animation.
		Assert.Equal("anim: Men_body " + anim, first?.Trim() ?? "anim: Men_body maleWalk");
	}

	[Fact]
	public void Person_whose_drone_is_gone_goes_back_to_patrol_unhurt()
	{
		Start(1);
		MEN_AI men = Script<MEN_AI>("Men");
		for (int i = 0; i < 90; i++) { PutDrone(men.transform.position + new Vector3(1, 0, 0)); Do("frames 1"); }
		UnityEngine.Object.Destroy(Drone);
		// The hit points are read after the drone is destroyed, and 500 more frames must leave
		// them as they are.
		float hp = men.hitPoints;
		string o = Do("frames 500");
		Assert.Equal(hp, men.hitPoints);
		Assert.True(Count(o, "anim: Men_body maleWalk") > 0);
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(4, 1)]
	public void Patrol_heads_for_the_next_point_and_wraps_after_the_fourth(int arrivals, int point)
	{
		Start(1);
		MEN_AI men = Script<MEN_AI>("Men");
		// One arrival points the person at Men_point2; four arrivals wrap around to Men_point1.
		for (int i = 0; i < arrivals; i++) men.ChangeTargetPatrol();
		Do("frames 40");
		Vector3 to = Named("Men_point" + point).transform.position - men.transform.position;
		Assert.True(Vector3.Angle(men.transform.forward, to) < 15);
	}

	[Theory]
	[InlineData(0, 0, false)]
	[InlineData(1, 0, true)]
	[InlineData(3, 2, true)]
	[InlineData(2, 2, false)]
	public void Mission_stages_show_only_when_enabled_levels_reach_the_mission(int enabled, int mission, bool shown)
	{
		Start(1);
		PlayerPrefs.SetInt("EnabledLevels", enabled);
		Mishens_manager mm = Script<Mishens_manager>("Missions");
		mm.pCurrentMission = mission;
		mm.SetActiveLevel();
		Assert.Equal(shown, Named("Mission_stage_1").activeSelf);
		Assert.False(Named("Mission_stage_2").activeSelf);
		Assert.False(Named("Mission_stage_3").activeSelf);
	}

	[Fact]
	public void Random_trigger_spawns_eleven_times_every_61_steps_then_waits_for_the_drone()
	{
		Start(1);
		Random_position rt = Script<Random_position>("Random_trigger");
		// Calling OnTriggerStay directly marks the drone as inside the trigger without moving it
		// there, and FixedUpdate is then driven by hand.
		rt.OnTriggerStay(Drone.GetComponent<Collider>());
		int from = output.GetStringBuilder().Length;
		// A spawn comes on every 61st step, at 61, 122 and so on up to 610, so 670 steps give 10;
		// the 11th comes at step 671, and no spawns follow in the next 200 steps.
		for (int i = 0; i < 61 * 11 - 1; i++) rt.FixedUpdate();
		Assert.Equal(10, Count(output.ToString().Substring(from), "instantiated: Supply(Clone)"));
		for (int i = 0; i < 200; i++) rt.FixedUpdate();
		Assert.Equal(11, Count(output.ToString().Substring(from), "instantiated: Supply(Clone)"));
		Assert.Equal(0, rt.pGener);
	}
}
