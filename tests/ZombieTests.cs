// Level 2, the zombies: zombies, soldiers, armed men and ground units; then the rules they rest on.
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ZombieTests : Play
{
	// Takes the messages the shooters send to the drone.
	public class Hits : MonoBehaviour
	{
		public List<float> hits = new List<float>();
		public List<string> parts = new List<string>();
		void GetHit(float damage) { hits.Add(damage); }
		void BrokeParts(string part) { parts.Add(part); }
	}

	// Counts the deaths a zombie tells its spawner of.
	public class Spawner : MonoBehaviour
	{
		public int live, kills;
		void Zomb_Count_Update(bool up) { live += up ? 1 : -1; }
		void Zomb_Count_Kill_Update(bool up) { if (up) kills++; }
	}

	// A quiet spot, far from everyone.
	static readonly Vector3 Quiet = new Vector3(-2, 1, -40);



	static void Put(GameObject go, Vector3 p)
	{
		go.transform.position = p;
		go.transform.rotation = Quaternion.identity;
	}

	static GameObject Block(string name, Vector3 p, float sx, float sy, float sz)
	{
		GameObject go = new GameObject(name);
		go.transform.position = p;
		go.AddComponent<BoxCollider>().size = new Vector3(sx, sy, sz);
		return go;
	}

	static void SetField(object o, string field, object value)
	{
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
	}


	// ---- played from the start ----

	[Fact]
	public void Zombies_rise_wander_chase_and_attack_a_victim_and_one_falls_off_a_roof()
	{
		Start(2);
		ZOMB_AI z = Script<ZOMB_AI>("Zomby");
		Spawner spawner = new GameObject("Zomby_Generator").AddComponent<Spawner>();
		SetField(Named("Roof_Zomby_Model").transform.parent.GetComponent<ZOMB_AI>(), "objGenerator", spawner.gameObject);
		Assert.Contains("anim: Zomby_Model start", output.ToString());
		string o = Do("frames 300");
		Assert.Contains("anim: Zomby_Model walk", o);
		Assert.Contains("anim: Zomby_Model run", o);
		Assert.Contains("anim: Zomby_Model attack", o);
		Assert.Equal("Women", z.obj_Attaked.name);
		Assert.Contains("anim: Women_Model getHit", o);
		// The roof zombie walked off the edge.
		Assert.Contains("instantiated: Zomby_Ragdoll(Clone)", o);
		Assert.Equal(1, Count(o, "destroyed: Zomby"));
		// Its one death is counted once.
		Assert.Equal((-1, 1), (spawner.live, spawner.kills));
	}

	[Fact]
	public void Soldier_shoots_the_zombie_in_sight_then_goes_back_to_patrol()
	{
		Start(2);
		SOLDER_AI s = Script<SOLDER_AI>("Solder");
		GameObject zomby = Named("Zomby");
		string o = Do("frames 75");
		Assert.Same(zomby, s.obj_Attaked);
		Assert.Contains("anim: Solder_Model attack", o);
		Assert.Contains("particles: Solder_Flash", o);
		Assert.Contains("anim: Zomby_Model hit", o);
		Assert.Equal(70, zomby.GetComponent<ZOMB_AI>().hitPoints);
		// The zombie runs off after its victim, out of range.
		Assert.Contains("anim: Solder_Model walk", Do("frames 250"));
	}

	[Fact]
	public void Armed_men_shoot_the_drone_flown_up_to_them_and_die()
	{
		Start(2);
		Hits h = Drone.AddComponent<Hits>();
		string o = Do("key up 50") + Do("key down 40") + Do("frames 60");
		Assert.Contains("anim: ZMen2_Model maleFirePistol", o);
		Assert.Contains("particles: ZMen2_Flash", o);
		Assert.NotEmpty(h.hits);
		// Each hit pushes the drone back.
		Assert.True(Drone.GetComponent<Rigidbody>().velocity.x < 0);

		GameObject zmen = Named("ZMen2");
		zmen.SendMessage("ApplyDamage", 100f);
		Assert.Matches("anim: ZMen2_Model maleDeath0[123]", output.ToString());
		Assert.False(zmen.GetComponent<Collider>().enabled);
		Assert.Contains("destroyed: ZMen2", Do("frames 400"));
	}

	[Fact]
	public void Ground_units_approach_stop_and_fire_keys_2_and_3_start_and_stop_them_and_the_gun_kills_them()
	{
		Start(2);
		GameObject unit = Named("Solder_Unit1");
		float x = unit.transform.position.x;
		Do("frames 20");
		Assert.True(unit.transform.position.x > x + 1);

		// The drone 8 m ahead of it, its nose (local +x) turned to it; the other unit is put away.
		Named("Solder_Unit2").SetActive(false);
		unit.transform.rotation = Quaternion.Euler(0, 90, 0);
		PutDrone(unit.transform.position + new Vector3(8, 2, 0));
		Drone.transform.rotation = Quaternion.Euler(0, 180, 0);
		// It stops and fires while it has shots; with none left it moves on.
		string o = Do("frames 110");
		Assert.Equal(2, Count(o, "instantiated: Shell(Clone)"));
		Vector3 p = unit.transform.position;
		o = Do("frames 50");
		Assert.Equal(1, Count(o, "instantiated: Shell(Clone)"));
		Assert.NotEqual(p, unit.transform.position);

		Do("key 3 1");
		p = unit.transform.position;
		Do("frames 10");
		Assert.Equal(p, unit.transform.position);
		Do("key 2 1");
		p = unit.transform.position;
		Do("frames 10");
		Assert.NotEqual(p, unit.transform.position);
		Do("key 3 1");

		o = Do("key space 80");
		Assert.Contains("instantiated: Solder_Unit_Corpse(Clone)", o);
		Assert.Contains("Solders left: 1", o);
		Assert.Contains("destroyed: Solder_Unit1", o);
		Assert.Equal(1, Script<Solder_count>("Script").pSolderCount);
	}

	// ---- the rules ----

	// Chase between 1.5 and 15 away and under 2.2 apart in height; attack within 1.5 and under
	// 1.2; anything else wanders.
	[Theory]
	[InlineData(5f, 0f, "run")]
	[InlineData(5f, 2f, "run")]
	[InlineData(5f, 2.5f, "walk")]
	[InlineData(20f, 0f, "walk")]
	[InlineData(1f, 0f, "attack")]
	[InlineData(0.5f, 1f, "attack")]
	[InlineData(0.5f, 1.3f, "walk")]
	public void Zombie_chases_attacks_or_wanders_by_distance_and_height(float distance, float height, string band)
	{
		Start(2);
		ZOMB_AI z = Script<ZOMB_AI>("Zomby");
		Put(z.gameObject, Quiet);
		Do("frames 55");
		GameObject victim = Block("Men", z.transform.position + new Vector3(0, height, distance), 0.6f, 2, 0.6f);
		z.obj_Attaked = victim;
		string o = Do("frames 5");
		Assert.Equal(band == "run", o.Contains("anim: Zomby_Model run"));
		Assert.Equal(band == "attack", o.Contains("anim: Zomby_Model attack"));
		Assert.Equal(band == "attack", z.pCheckDist);
	}

	// Killed with RandRot up to 50 it plays a death clip, sinks and leaves a coin; above, it
	// turns into a ragdoll at once.
	[Theory]
	[InlineData(10f, false)]
	[InlineData(90f, true)]
	public void Zombie_dies_by_animation_leaving_a_coin_or_by_ragdoll(float randRot, bool ragdoll)
	{
		Start(2);
		ZOMB_AI z = Script<ZOMB_AI>("Zomby");
		Put(z.gameObject, Quiet);
		SetField(z, "RandRot", randRot);
		z.ApplyDamage(100);
		Assert.False(z.GetComponent<Collider>().enabled);
		Do("frames 1");
		string o = output.ToString();
		Assert.Equal(ragdoll, o.Contains("instantiated: Zomby_Ragdoll(Clone)"));
		Assert.Equal(!ragdoll, Regex.IsMatch(o, "anim: Zomby_Model destroy[23]?\r?\n"));
		o = Do("frames 360");
		Assert.Equal(!ragdoll, o.Contains("anim: Zomby_Model undergound"));
		GameObject coin = Named("Coin_Bonus");
		Assert.Equal(!ragdoll, coin != null);
		if (!ragdoll) Assert.Equal(Quiet + Vector3.up, coin.transform.position);
		Assert.True(z == null);
	}

	// More than 3 above the ground below: the zombie or the armed man becomes a ragdoll.
	[Theory]
	[InlineData("Zomby", 4.5f, true)]
	[InlineData("Zomby", 2.5f, false)]
	[InlineData("ZMen", 4.5f, true)]
	[InlineData("ZMen", 2.5f, false)]
	public void Zombie_and_armed_man_fall_to_death_from_above_3(string who, float height, bool falls)
	{
		Start(2);
		GameObject go = Named(who);
		Put(go, new Vector3(Quiet.x, height, Quiet.z));
		string o = Do("frames 15");
		Assert.Equal(falls, o.Contains("instantiated: " + who + "_Ragdoll(Clone)"));
		Assert.Equal(falls, go == null);
	}

	// A building on one ray turns the zombie away from it at 175 degrees a second; on both rays it
	// turns left and marks the spot; a car is no building.
	[Theory]
	[InlineData("Build_Left", 1)]
	[InlineData("Build_Right", -1)]
	[InlineData("Build_Both", -1)]
	[InlineData("Mobile_Car", 0)]
	public void Zombie_turns_away_from_buildings_on_its_left_and_right_rays(string block, int turn)
	{
		Start(2);
		ZOMB_AI z = Script<ZOMB_AI>("Zomby");
		Put(z.gameObject, Quiet);
		Do("frames 160");
		Put(z.gameObject, Quiet);
		Vector3 at = block == "Build_Right" ? z.Point_Ray_Right_obj.position : z.Point_Ray_Left_obj.position;
		if (block == "Build_Both") Block(block, Quiet + new Vector3(0, 0, 2), 3, 2, 0.5f);
		else Block(block, at, 0.6f, 2, 0.6f);
		string o = Do("frames 30");
		float yaw = z.transform.eulerAngles.y;
		if (yaw > 180) yaw -= 360;
		if (turn == 0) Assert.InRange(yaw, -10, 10);
		else Assert.InRange(yaw * turn, 30, 90);
		Assert.Equal(block == "Build_Both", o.Contains("instantiated: Zomby_fx_after_destroy(Clone)"));
	}

	// Another zombie within 1 m turns it to face away from that zombie's heading.
	[Fact]
	public void Zombie_turns_away_from_another_zombie_within_a_metre()
	{
		Start(2);
		ZOMB_AI z = Script<ZOMB_AI>("Zomby");
		Do("frames 160");
		Put(z.gameObject, Quiet);
		Block("Zomby_other", Quiet + new Vector3(0.5f, 0, 0), 0.6f, 2, 0.6f).transform.rotation = Quaternion.Euler(0, 40, 0);
		// The next scan, within half a second, turns it to 40 + 180.
		bool turned = false;
		for (int i = 0; i < 30 && !turned; i++) { Do("frames 1"); turned = Mathf.Abs(z.transform.eulerAngles.y - 220) < 1; }
		Assert.True(turned);
	}

	// The soldier takes a zombie and the armed man the drone only when the first thing on the
	// line to it is that target.
	[Theory]
	[InlineData("Solder", false)]
	[InlineData("Solder", true)]
	[InlineData("ZMen", false)]
	[InlineData("ZMen", true)]
	public void Soldier_and_armed_man_see_a_target_only_with_a_clear_line(string who, bool wall)
	{
		Start(2);
		GameObject looker = Named(who);
		GameObject target = who == "Solder" ? Named("Zomby") : Drone;
		Vector3 p = looker.transform.position;
		if (who == "Solder") Put(target, p + new Vector3(-8, 0, 0));
		else PutDrone(p + new Vector3(-8, 1, 0));
		if (wall) Block("Wall", p + new Vector3(-4, 0.5f, 0), 1, 4, 3);
		Do("frames 55");
		GameObject seen = who == "Solder" ? Script<SOLDER_AI>(who).obj_Attaked : Script<ZMEN_AI>(who).obj_Attaked;
		if (wall) Assert.NotSame(target, seen);
		else Assert.Same(target, seen);
	}

	// The armed man's shots hit the drone only while it flies under 10 km/h.
	[Theory]
	[InlineData(0f, true)]
	[InlineData(2f, true)]
	[InlineData(3f, false)]
	public void Armed_man_hits_the_drone_only_below_10_kmh(float speed, bool hit)
	{
		Start(2);
		Hits h = Drone.AddComponent<Hits>();
		ZMEN_AI zmen = Script<ZMEN_AI>("ZMen");
		PutDrone(zmen.transform.position + new Vector3(-8, 1, 0));
		zmen.obj_Attaked = Drone;
		string o = "";
		for (int i = 0; i < 30; i++) {
			Drone.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
			o += Do("frames 1");
		}
		Assert.Contains("particles: ZMen_Flash", o);
		Assert.Equal(hit, h.hits.Count > 0);
		foreach (string part in h.parts) Assert.Contains(part, new[] { "PROP_FL_LUCH", "PROP_FR_LUCH", "CAM_LUCH", "UP_LUCH" });
	}

	// The ground unit stops within its distance (10 to 29) of the drone and moves on beyond it.
	[Theory]
	[InlineData(9f, true)]
	[InlineData(40f, false)]
	public void Ground_unit_stops_and_fires_within_its_distance_only(float distance, bool stops)
	{
		Start(2);
		Named("Solder_Unit2").SetActive(false);
		GameObject unit = Named("Solder_Unit1");
		PutDrone(unit.transform.position + unit.transform.forward * distance + Vector3.up * 2);
		string o = Do("frames 60");
		Vector3 p = unit.transform.position;
		Do("frames 20");
		Assert.Equal(stops, p == unit.transform.position);
		Assert.Equal(stops, o.Contains("instantiated: Shell(Clone)"));
	}

	// Three shots, then none until the reload ten seconds into the level.
	[Fact]
	public void Ground_unit_fires_three_shots_per_reload_every_10_seconds()
	{
		Start(2);
		Named("Solder_Unit2").SetActive(false);
		GameObject unit = Named("Solder_Unit1");
		PutDrone(unit.transform.position + unit.transform.forward * 9 + Vector3.up * 2);
		string o = Do("frames 200");
		Assert.Equal(3, Count(o, "instantiated: Shell(Clone)"));
		o = Do("key 3 1") + Do("frames 290");
		Assert.Equal(0, Count(o, "instantiated: Shell(Clone)"));
		Assert.Equal(1, Count(Do("frames 70"), "instantiated: Shell(Clone)"));
	}
}
