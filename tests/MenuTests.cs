// Level 0, the menu: played from the start through held buttons, IMGUI buttons,
// touches and keys; then the rules the menu rests on.
using System;
using System.Linq;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using Xunit;

/// <summary>
/// MenuTests plays level 0 through the Play base's commands (Start, Do, Named, Script, Engine) and
/// reads the result from PlayerPrefs, the store inventory and the printed output. Every test opens
/// with Start(0), directly or through Menu, before it reads any state.
/// </summary>
public class MenuTests : Play
{
	/// <summary>
	/// Asserts compare this label with the coin balance followed by " P", so a balance of 100 reads
	/// "100 P".
	/// </summary>
	static string Label { get { return Script<GUIText>("GUI_HighScore").text; } }
	/// <summary>
	/// Coins is the store's currency balance, not a pref. A TempScore pref reaches it only when the
	/// menu loads, which the pending-TempScore theory checks.
	/// </summary>
	static int Coins { get { return StoreInventory.GetItemBalance(MuffinRushAssets.MUFFIN_CURRENCY_ITEM_ID); } }
	static bool Active(string name) { return Named(name).activeSelf; }
	static test_orbit Orbit { get { return Script<test_orbit>("Camera_01"); } }
	static SmoothFollow_menu Follow { get { return Script<SmoothFollow_menu>("Camera_01"); } }
	/// <summary>
	/// True only while the orbit script runs and the follow script is off. Opening a panel or
	/// window flips it, and each BACK test expects it to be true again.
	/// </summary>
	static bool OrbitCamera { get { return Orbit.enabled && !Follow.enabled; } }
	/// <summary>
	/// Each name here has an "Upgrade_" object. The tests expect none of them active on the plain
	/// menu and exactly one while a panel is open.
	/// </summary>
	static readonly string[] Panels = { "Frame", "Battary", "Motor", "Fpv", "GPS", "TEL", "SENS" };

	// The menu opened again with these prefs saved, as on a return from a flight (the first start
	// has already taken the first-run bonus).
	void Menu(params (string key, int value)[] prefs)
	{
		// The prefs are written after the first start, so that start's seeding of defaults cannot
		// overwrite them. The reload then reads them as the menu would on a return.
		Start(0);
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		Do("load 0");
		// One frame after the load lets the reloaded menu settle its balance, label, autoStart
		// window and unlock buttons before the caller reads them.
		Do("frames 1");
	}

	// Clicks an IMGUI button and runs one more frame, so the screen shows what the click changed.
	string Gui(string label)
	{
		// Returns the click's own output together with the next frame's, so sounds or messages
		// printed on either frame are both seen.
		string said = Do("gui " + label);
		return said + Do("frames 1");
	}

	// What the stand-in printed while the action ran.
	string Said(Action action)
	{
		// Remembers how long the output is, runs the action, and returns only the text added after
		// that point, so earlier output cannot satisfy an assert.
		int from = output.GetStringBuilder().Length;
		action();
		return output.ToString().Substring(from);
	}

	// Counts the lines of the output that contain the text.
	static int Lines(string output, string text) { return output.Split('\n').Count(l => l.Contains(text)); }

	// ---- played from the start ----

	[Fact]
	public void menu_start_seeds_prefs_shows_balance_then_gives_bonus_tips_and_ads()
	{
		Start(0);
		string start = output.ToString();
		Assert.Equal(1, PlayerPrefs.GetInt("Frame_Progress_Pref"));
		Assert.Equal(0, PlayerPrefs.GetInt("GPS_Progress_Pref"));
		Assert.Equal(1, PlayerPrefs.GetInt("viewAds_pref"));
		Assert.Equal(25, PlayerPrefs.GetInt("Max_Angel_Pref"));
		Assert.Equal(0, PlayerPrefs.GetInt("takebonus_pref"));
		Assert.Equal("0 P", Label);
		Assert.All(Panels, p => Assert.False(Active("Upgrade_" + p)));
		Assert.True(Active("Frame_3Axis") && Active("Battary_2200") && Active("Motor_3_400") && Active("Fpv_Camera") && Active("GPS_Mount"));
		Assert.False(Active("Frame_4Axis") || Active("Motor_4_400") || Active("GPS_Module"));
		Assert.Contains("sound: Snd_Music plays menu_music", start);
		Assert.True(OrbitCamera);

		// Fifty frames, one second at the step the flight tests use, pass before the bonus coin
		// sound and the balance of 100. The banner ad appears only during the following fifty
		// frames.
		string second = Do("frames 50");
		Assert.Contains("sound: Snd_Coin plays coin", second);
		Assert.Equal(100, Coins);
		Assert.Equal("100 P", Label);
		Assert.Contains("Tips/1", Do("screen"));
		Assert.DoesNotContain("Banner ad shown", second);
		Assert.Contains("Banner ad shown", Do("frames 50"));
	}

	[Fact]
	public void holding_a_button_sends_its_action_once_and_an_early_release_cancels()
	{
		Start(0);
		// A two-frame click is released before the hold completes, so no push sound plays and help
		// stays closed. The thirty-frame hold gives exactly one down sound and one push sound.
		Assert.Equal(0, Lines(Do("click Btn_Help 2"), "Snd_BtnPush"));
		Assert.DoesNotContain("Controls", Do("screen"));
		string held = Do("click Btn_Help 30");
		Assert.Equal(1, Lines(held, "Snd_BtnDown"));
		Assert.Equal(1, Lines(held, "Snd_BtnPush"));
		Assert.Contains("Controls", Do("screen"));
	}

	[Fact]
	public void an_upgrade_panel_opens_alone_with_the_camera_on_it_and_BACK_returns()
	{
		Start(0);
		Do("click Btn_Motor");
		Assert.True(Active("Upgrade_Motor"));
		Assert.Single(Panels, p => Active("Upgrade_" + p));
		// Opening a panel moves the follow camera onto that panel's target, which is why
		// OrbitCamera turns false.
		Assert.Equal(Named("Target_Motor").transform, Follow.target);
		Assert.False(OrbitCamera);
		Gui("BACK");
		Assert.All(Panels, p => Assert.False(Active("Upgrade_" + p)));
		Assert.True(OrbitCamera);
	}

	[Fact]
	public void fitting_an_owned_frame_marks_saves_it_and_moves_the_motors()
	{
		// Frame_Progress_Pref 2 owns the 4-axis frame but not the 6-axis one. So fitting the
		// 4-axis frame succeeds, while the 6-axis fit errors and leaves the current frame at 2.
		Menu(("Frame_Progress_Pref", 2));
		Do("click Btn_Frame");
		Do("click Btn_Fit_Frame_4Axis");
		Assert.Equal(2, PlayerPrefs.GetInt("Current_Frame_Progress_Pref"));
		Assert.True(Active("Frame_4Axis") && Active("Motor_4_400"));
		Assert.False(Active("Frame_3Axis") || Active("Motor_3_400"));
		// Fitting the frame also slides the selection marker onto the fitted tier; the x value is
		// compared to four decimals.
		Assert.Equal(1.026961f, Named("Upgrade_Frame_Select").transform.localPosition.x, 4);

		Assert.Contains("sound: Snd_Error plays error", Do("click Btn_Fit_Frame_6Axis"));
		Assert.Equal(2, PlayerPrefs.GetInt("Current_Frame_Progress_Pref"));
		Assert.True(Active("Frame_4Axis"));
		Assert.False(Active("Frame_6Axis"));
	}

	[Fact]
	public void buying_a_frame_with_the_bonus_fits_it_charges_the_store_and_gives_the_part()
	{
		Start(0);
		Do("frames 50");
		Do("click Btn_Frame");
		// The 100-coin bonus exactly pays for the 4-axis frame, leaving 0 coins and a label of "0
		// P". Buying it also fits it, hides its buy button, and shows the next tier at 200 coins.
		string buy = Do("click Btn_Buy_Frame_4Axis");
		Assert.Contains("frame4", buy);
		Assert.Contains("sound: Snd_Buy plays buy", buy);
		Assert.Equal(2, PlayerPrefs.GetInt("Frame_Progress_Pref"));
		Assert.Equal(2, PlayerPrefs.GetInt("Current_Frame_Progress_Pref"));
		Assert.True(Active("Frame_4Axis"));
		Assert.Equal(0, Coins);
		Assert.Equal(1, StoreInventory.GetItemBalance("frame4"));
		Assert.Equal("0 P", Label);
		Assert.False(Active("Btn_Buy_Frame_4Axis"));
		Assert.True(Active("Btn_Buy_Frame_6Axis"));
		Assert.Contains("200 Coins", Do("screen"));
	}

	[Fact]
	public void buying_the_zombie_unlock_opens_and_selects_level_21()
	{
		// A TempScore of 299 arrives as 299 coins and the unlock errors. After the reload adds 1
		// more, the unlock succeeds and leaves 0 coins, so its price is 300.
		Menu(("TempScore", 299));
		Assert.Contains("Snd_Error", Do("click Btn_UnlockZombie"));
		Assert.Contains("Get coins", Do("screen"));
		Assert.Equal(0, PlayerPrefs.GetInt("ifUnlockZombie"));
		Gui("BACK");
		PlayerPrefs.SetInt("TempScore", 1);
		Do("load 0");
		Do("frames 1");
		Do("click Btn_UnlockZombie");
		Assert.Equal(1, PlayerPrefs.GetInt("ifUnlockZombie"));
		Assert.Equal(21, PlayerPrefs.GetInt("EnabledLevels"));
		Assert.Equal(21, PlayerPrefs.GetInt("CurrentSelectLevel"));
		Assert.False(Active("Btn_UnlockZombie"));
		Assert.Equal(0, Coins);
		// Loading again shows that the unlock is kept in ifUnlockZombie: the button stays hidden
		// on a fresh menu.
		Do("load 0");
		Do("frames 1");
		Assert.False(Active("Btn_UnlockZombie"));
	}

	[Fact]
	public void the_coin_shop_asks_the_billing_which_does_not_pay_and_BACK_returns()
	{
		Start(0);
		Do("click Btn_GetCoins");
		string shop = Do("screen");
		Assert.Contains("Get coins", shop);
		Assert.Contains("[Buy coins_500]", shop);
		Assert.Equal(Named("Target_GetCoins").transform, Follow.target);
		// The billing reports the purchase as unpaid unless MarketBilling.PayForTests is set, so
		// the balance and label stay at 0.
		Assert.Contains("Market purchase of coins_500 was not paid", Gui("Buy coins_500"));
		Assert.Equal(0, Coins);
		Assert.Equal("0 P", Label);
		Gui("BACK");
		Assert.DoesNotContain("Get coins", Do("screen"));
		Assert.True(OrbitCamera);
	}

	[Fact]
	public void the_parts_shop_buys_a_part_with_store_coins_and_raises_its_tier()
	{
		// With 150 coins the 100-coin frame leaves 50, which is too few for frame6. That second
		// buy prints a message and changes neither the balance nor the progress pref.
		Menu(("TempScore", 150));
		Do("click Btn_Parts");
		// Each screen line shows the part's store count followed by its price.
		Assert.Contains("Frame 4: 0 (100 coins)", Do("screen"));
		Assert.Contains("sound: Snd_Buy plays buy", Gui("Buy frame4"));
		Assert.Equal(50, Coins);
		Assert.Equal(1, StoreInventory.GetItemBalance("frame4"));
		Assert.Equal(2, PlayerPrefs.GetInt("Frame_Progress_Pref"));
		Assert.True(Active("Frame_4Axis"));
		Assert.Equal("50 P", Label);
		Assert.Contains("Frame 4: 1 (100 coins)", Do("screen"));

		Assert.Contains("Not enough currency to buy frame6", Gui("Buy frame6"));
		Assert.Equal(50, Coins);
		Assert.Equal(0, StoreInventory.GetItemBalance("frame6"));
		Assert.Equal(2, PlayerPrefs.GetInt("Frame_Progress_Pref"));
	}

	[Fact]
	public void the_profile_opens_the_sign_in_window_and_BACK_returns()
	{
		Start(0);
		Do("click Btn_Profile");
		Assert.Contains("Sign-in is not available.", Do("screen"));
		Assert.False(OrbitCamera);
		Gui("BACK");
		Assert.DoesNotContain("Profile", Do("screen"));
		Assert.True(OrbitCamera);
	}

	[Fact]
	public void help_shows_the_touch_or_gamepad_picture_and_BACK_returns()
	{
		Start(0);
		Do("click Btn_Help");
		Assert.Contains("<help_touch>", Do("screen"));
		Gui("Gamepad");
		Assert.Contains("<help_gamepad>", Do("screen"));
		Gui("BACK");
		Assert.DoesNotContain("Controls", Do("screen"));
		Assert.True(OrbitCamera);
	}

	/// <summary>
	/// The credits link is both the GUI button's label and the URL reported as opened.
	/// </summary>
	[Fact]
	public void credits_show_the_text_open_the_music_link_and_BACK_returns()
	{
		Start(0);
		Do("click Btn_Credits");
		Assert.Contains("This game was developed by Jordan Reyes", Do("screen"));
		Assert.Contains("open url: http://www.bensound.com/royalty-free-music", Gui("Music: http://www.bensound.com/royalty-free-music"));
		Gui("BACK");
		Assert.DoesNotContain("About", Do("screen"));
		Assert.True(OrbitCamera);
	}

	[Fact]
	public void tips_turn_and_I_got_it_saves_the_next_and_shows_the_finger_hints_once()
	{
		Start(0);
		Do("frames 50");
		Gui(">>");
		Assert.Contains("Tips/2", Do("screen"));
		Gui("I got it!");
		Assert.Equal(3, PlayerPrefs.GetInt("Tips_Count_Pref"));
		Assert.DoesNotContain("Tips/", Do("screen"));
		// Finger hints appear after the first dismissal only; the second dismissal, saving 4,
		// creates none.
		Assert.Contains("instantiated: Finger_1(Clone)", Do("frames 50"));

		Do("click Btn_Tips");
		Assert.Contains("Tips/3", Do("screen"));
		Gui("I got it!");
		Assert.Equal(4, PlayerPrefs.GetInt("Tips_Count_Pref"));
		Assert.DoesNotContain("Finger_1", Do("frames 50"));
	}

	[Fact]
	public void the_map_aims_both_cameras_at_the_map_and_BACK_at_the_drone()
	{
		Start(0);
		Do("click Btn_Map");
		Assert.Equal(Named("Map").transform, Orbit.target);
		Assert.Equal(Named("Map").transform, Follow.target);
		Assert.Contains("<back>", Do("screen"));
		Gui("BACK");
		Assert.Equal(Named("DroneModel").transform, Orbit.target);
		Assert.Equal(Named("DroneModel").transform, Follow.target);
		Assert.True(OrbitCamera);
	}

	// The camera's bearing around the drone, in degrees from behind it.
	static float Bearing()
	{
		Vector3 p = Named("Camera_01").transform.position;
		// Angle of the camera around the world origin: atan2(x, -z) in degrees, from -180 to 180.
		// A camera at (0, y, -5) reads 0 and one at (1, y, -1) reads 45. Differences taken across
		// ±180 would jump by 360.
		return (float)(Math.Atan2(p.x, -p.z) * 180 / Math.PI);
	}

	[Fact]
	public void the_orbit_camera_turns_on_a_drag_zooms_on_a_pinch_and_spins_slowly()
	{
		Start(0);
		Do("frames 30");
		float a = Bearing();
		Do("frames 25");
		float spin = Bearing() - a;
		Do("touch lift");
		a = Bearing();
		Do("frames 50");
		// Before the lift the camera spins one way on its own; after the lift it turns the other
		// way. The spin != 0 check keeps two zero changes from passing the sign comparison.
		Assert.True(Math.Sign(Bearing() - a) == -Math.Sign(spin) && spin != 0);

		a = Bearing();
		Do("touch drag 10 0 10");
		Do("frames 30");
		// A ten-unit drag turns the orbit by more than ten degrees within thirty frames.
		Assert.True(Math.Abs(Bearing() - a) > 10);

		Do("touch pinch 10 10");
		// The two pinches leave the orbit distance at 3 and then at 12; the second pinch has the
		// opposite sign.
		Assert.Equal(3, Orbit.distance);
		Do("touch pinch -20 4");
		Assert.Equal(12, Orbit.distance);
	}

	[Fact]
	public void start_game_saves_the_score_closes_the_store_hides_ads_fades_and_loads_level_1()
	{
		Start(0);
		Do("frames 50");
		Do("click Btn_GetCoins");
		string start = Do("click Btn_StartGame");
		// The saved score is the 100-coin bonus. Starting also closes the open coin shop, hides
		// the banner, and shows the white fade.
		Assert.Equal(100, PlayerPrefs.GetInt("MyScore"));
		Assert.Contains("Banner ad hidden", start);
		string screen = Do("screen");
		Assert.DoesNotContain("Get coins", screen);
		Assert.Contains("<white>", screen);
		// Level 1 loads after more than 85 frames but within 100 frames of the click.
		Assert.DoesNotContain("level: 1", Do("frames 85"));
		Assert.Contains("level: 1", Do("frames 15"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void exit_game_fades_and_quits_after_two_seconds()
	{
		Start(0);
		Do("click Btn_ExitGame");
		Assert.Contains("<white>", Do("screen"));
		Assert.False(Engine.QuitRequested);
		// The quit arrives within 100 frames, two seconds, after the fade starts, and not on the
		// click's own frame.
		Assert.Contains("application: quit", Do("frames 100"));
		Assert.True(Engine.QuitRequested);
	}

	[Theory]
	[InlineData("BtnDown", "Snd_BtnDown", false, false)]
	[InlineData("BtnPush", "Snd_BtnPush", false, false)]
	[InlineData("Error", "Snd_Error", false, false)]
	[InlineData("Buy", "Snd_Buy", true, true)]
	[InlineData("Coin", "Snd_Coin", true, false)]
	[InlineData("Nothing", null, false, false)]
	public void each_sound_plays_its_source_buy_and_coin_also_shake(string sound, string source, bool shake, bool flash)
	{
		Start(0);
		// SoundPlay is sent by name. An unknown name such as "Nothing" plays no sound, shakes
		// nothing and flashes nothing. Buy both shakes and flashes; Coin only shakes.
		string played = Said(() => Named("0MENU_SCRIPT_ROOT").SendMessage("SoundPlay", sound));
		Assert.Equal(source == null ? 0 : 1, Lines(played, "sound: "));
		if (source != null) Assert.Contains("sound: " + source + " plays", played);
		Assert.Equal(shake, played.Contains("anim: CamShake cam_shake"));
		Assert.Equal(flash, played.Contains("anim: FxCameraWhite white_flash"));
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void the_menu_music_plays_only_when_switched_on(int music, bool plays)
	{
		Menu(("isMusicSwith_Pref", music));
		// Only the text after the last "level: 0" is searched, so the first start's music cannot
		// count for the reloaded menu.
		Assert.Equal(plays, output.ToString().Split("level: 0").Last().Contains("Snd_Music plays"));
	}

	[Fact]
	public void key_m_unlocks_21_levels_and_key_r_clears_all_prefs()
	{
		Start(0);
		Do("key m 1");
		Assert.Equal(21, PlayerPrefs.GetInt("EnabledLevels"));
		// Key r removes the keys entirely, not just setting them to 0, so HasKey is false even for
		// a pref the first start seeded.
		Do("key r 1");
		Assert.False(PlayerPrefs.HasKey("EnabledLevels"));
		Assert.False(PlayerPrefs.HasKey("Frame_Progress_Pref"));
	}

	[Fact]
	public void the_store_bridge_gives_only_the_ten_parts_moves_coins_and_reports_the_balance()
	{
		Start(0);
		GameObject bridge = Named("ExampleWindow");
		// Each of the ten parts is given once. "frame5" is not among them, adds no part and prints
		// no exception, so the balances still sum to the list's length.
		foreach (VirtualGood part in MuffinRushAssets.PARTS) bridge.SendMessage("GiveParts", part.ItemId);
		Assert.All(MuffinRushAssets.PARTS, p => Assert.Equal(1, StoreInventory.GetItemBalance(p.ItemId)));
		bridge.SendMessage("GiveParts", "frame5");
		Assert.Equal(MuffinRushAssets.PARTS.Length, MuffinRushAssets.PARTS.Sum(p => StoreInventory.GetItemBalance(p.ItemId)));
		Assert.DoesNotContain("Exception", output.ToString());
		// The coin messages add 70 and take 20, leaving 50. The label shows that balance only once
		// GetBallans is sent.
		bridge.SendMessage("GiveBallans", 70);
		bridge.SendMessage("TakeBallans", 20);
		Assert.Equal(50, Coins);
		bridge.SendMessage("GetBallans");
		Assert.Equal("50 P", Label);
	}

	[Fact]
	public void ads_show_on_the_menu_and_a_bought_coin_pack_removes_them_for_good()
	{
		Start(0);
		Assert.Contains("Unity ad shown", Do("frames 100"));
		Assert.True(Script<AdsBanner>("Ads").isShown);
		Do("click Btn_GetCoins");
		// Paying is switched on inside try/finally so that a failing assert cannot leave it on for
		// later tests.
		MarketBilling.PayForTests = true;
		try {
			Assert.Contains("Banner ad hidden", Gui("Buy coins_500"));
		} finally {
			MarketBilling.PayForTests = false;
		}
		// The 500-coin pack plus the 100-coin bonus gives 600. viewAds_pref drops to 0, and a
		// fresh menu then hides the banner and shows no ad within 110 frames.
		Assert.Equal(600, Coins);
		Assert.Equal("600 P", Label);
		Assert.Equal(0, PlayerPrefs.GetInt("viewAds_pref"));
		Assert.False(Script<AdsBanner>("Ads").isShown);
		Do("load 0");
		string again = Do("frames 110");
		Assert.Contains("Banner ad hidden", again);
		Assert.DoesNotContain("ad shown", again);
	}

	// ---- the start's commands ----

	[Fact]
	public void Start_commands_print_the_menu_and_a_wrong_command_or_name_prints_one_line()
	{
		Start(0);
		Assert.Contains("0 P", Do("screen"));
		Assert.Contains("Menu_script_root: ObjSocial=Social", Do("show 0MENU_SCRIPT_ROOT"));
		int frame = Time.frameCount;
		// Each wrong command, name or missing argument prints exactly one line. None of them
		// advances a frame, which the unchanged frame count confirms.
		foreach (string wrong in new[] { "fly 3", "frames x", "click Nobody", "show Nobody", "key" })
			Assert.Single(Do(wrong).Split('\n', StringSplitOptions.RemoveEmptyEntries));
		Assert.Equal(frame, Time.frameCount);
		Assert.Contains("level: 1", Do("load 1"));
	}

	// ---- the rules ----

	[Theory]
	[InlineData("Frame", "4Axis", 2, 1, false)]
	[InlineData("Frame", "4Axis", 2, 2, true)]
	[InlineData("Frame", "None", 0, 1, false)]
	[InlineData("Frame", "None", 0, 0, true)]
	[InlineData("Battary", "4000", 3, 2, false)]
	[InlineData("Battary", "4000", 3, 3, true)]
	[InlineData("Motor", "700", 2, 1, false)]
	[InlineData("Motor", "700", 2, 2, true)]
	[InlineData("Fpv", "H3D", 3, 2, false)]
	[InlineData("Fpv", "H3D", 3, 3, true)]
	[InlineData("GPS", "GPS", 1, 0, false)]
	[InlineData("GPS", "GPS", 1, 1, true)]
	[InlineData("TEL", "TEL", 1, 0, false)]
	[InlineData("TEL", "TEL", 1, 1, true)]
	[InlineData("SENS", "SENS", 1, 0, false)]
	[InlineData("SENS", "SENS", 1, 1, true)]
	public void A_tier_is_fitted_only_when_owned(string row, string tier, int index, int owned, bool fits)
	{
		// In these rows a tier fits when the owned pref equals its index and errors otherwise; for
		// example, Frame None at index 0 errors with 1 owned. On an error the current pref keeps
		// its earlier value.
		Menu((row + "_Progress_Pref", owned));
		Do("click Btn_" + row);
		int before = PlayerPrefs.GetInt("Current_" + row + "_Progress_Pref");
		string fit = Do("click Btn_Fit_" + row + "_" + tier);
		Assert.Equal(!fits, fit.Contains("Snd_Error"));
		Assert.Equal(fits ? index : before, PlayerPrefs.GetInt("Current_" + row + "_Progress_Pref"));
	}

	[Fact]
	public void Removing_a_GPS_needs_no_ownership()
	{
		// The GPS is owned and fitted, yet fitting None succeeds without an ownership check and
		// shows the bare mount again.
		Menu(("GPS_Progress_Pref", 1), ("Current_GPS_Progress_Pref", 1));
		Assert.True(Active("GPS_Module"));
		Do("click Btn_GPS");
		Assert.DoesNotContain("Snd_Error", Do("click Btn_Fit_GPS_None"));
		Assert.Equal(0, PlayerPrefs.GetInt("Current_GPS_Progress_Pref"));
		Assert.True(Active("GPS_Mount"));
		Assert.False(Active("GPS_Module"));
	}

	[Theory]
	[InlineData("Frame", "6Axis", 2, 200, "frame6")]
	[InlineData("Battary", "3000", 1, 100, "battary3000")]
	[InlineData("Motor", "1000", 2, 200, "motor1000")]
	[InlineData("Fpv", "H2D", 1, 100, "gimbal")]
	[InlineData("GPS", null, 0, 100, "gps")]
	[InlineData("TEL", null, 0, 100, "telem")]
	[InlineData("SENS", null, 0, 100, "sens")]
	public void A_buy_with_too_few_coins_opens_the_coin_shop_and_with_enough_takes_the_price(string row, string tier, int owned, int price, string part)
	{
		// One coin short of the price errors, opens the coin shop, and leaves both the pref and
		// the balance untouched. For example, 199 coins against the 6-axis frame's 200. Adding the
		// missing coin then buys the part: the pref rises by one, the balance falls to 0, and the
		// store holds one of the part.
		string pref = row + "_Progress_Pref", panel = "Btn_" + row, buy = "Btn_Buy_" + row + (tier == null ? "" : "_" + tier);
		Menu(("TempScore", price - 1), (pref, owned));
		Do("click " + panel);
		Assert.Contains("Snd_Error", Do("click " + buy));
		Assert.Contains("Get coins", Do("screen"));
		Assert.Equal(owned, PlayerPrefs.GetInt(pref));
		Assert.Equal(price - 1, Coins);

		Gui("BACK");
		PlayerPrefs.SetInt("TempScore", 1);
		Do("load 0");
		Do("frames 1");
		Do("click " + panel);
		Assert.DoesNotContain("Snd_Error", Do("click " + buy));
		Assert.Equal(owned + 1, PlayerPrefs.GetInt(pref));
		Assert.Equal(0, Coins);
		Assert.Equal("0 P", Label);
		Assert.Equal(1, StoreInventory.GetItemBalance(part));
	}

	[Theory]
	[InlineData(21, ">>", 1)]
	[InlineData(1, "<<", 21)]
	[InlineData(21, "I got it!", 1)]
	public void Tips_wrap_between_21_and_1(int tip, string button, int next)
	{
		Menu(("Tips_Count_Pref", tip));
		Do("frames 50");
		Assert.Contains("Tips/" + tip, Do("screen"));
		Gui(button);
		if (button == "I got it!") Assert.Equal(next, PlayerPrefs.GetInt("Tips_Count_Pref"));
		else Assert.Contains("Tips/" + next, Do("screen"));
	}

	[Theory]
	[InlineData(-40, 60)]
	[InlineData(40, 140)]
	public void A_pending_TempScore_is_taken_or_given_once(int temp, int balance)
	{
		Start(0);
		// The 100 given plus a pending -40 gives 60; plus 40 it gives 140. TempScore then reads 0,
		// so the second load leaves the balance unchanged.
		StoreInventory.GiveItem(MuffinRushAssets.MUFFIN_CURRENCY_ITEM_ID, 100);
		PlayerPrefs.SetInt("TempScore", temp);
		Do("load 0");
		Do("frames 1");
		Assert.Equal(balance, Coins);
		Assert.Equal(balance + " P", Label);
		Assert.Equal(0, PlayerPrefs.GetInt("TempScore"));
		Do("load 0");
		Do("frames 1");
		Assert.Equal(balance, Coins);
	}

	[Theory]
	[InlineData(1, "Get coins")]
	[InlineData(2, "Parts")]
	public void AutoStart_opens_its_window_instead_of_the_tips(int autoStart, string window)
	{
		// autoStart 1 opens the coin shop and 2 opens the parts shop. Either way the pref resets
		// to 0 and no tip appears within 60 frames.
		Menu(("autoStart", autoStart));
		Assert.Contains(window, Do("screen"));
		Assert.Equal(0, PlayerPrefs.GetInt("autoStart"));
		Assert.False(OrbitCamera);
		Do("frames 60");
		Assert.DoesNotContain("Tips/", Do("screen"));
	}

	[Theory]
	[InlineData(1, "quality: 0")]
	[InlineData(2, "quality: 2")]
	[InlineData(3, "quality: 4")]
	[InlineData(7, null)]
	public void The_stored_quality_picks_the_engine_quality_level(int stored, string line)
	{
		// Stored values 1, 2 and 3 select engine quality 0, 2 and 4. A stored 7 prints no quality
		// line on the reloaded menu.
		Menu(("QualityImg", stored));
		string menu = output.ToString().Split("level: 0").Last();
		if (line == null) Assert.DoesNotContain("quality:", menu);
		else Assert.Contains(line, menu);
	}

	[Fact]
	public void A_part_button_opens_its_panel_only_while_the_orbit_camera_has_touch()
	{
		Start(0);
		// While help is open the orbit camera is off and a part button does nothing; after BACK
		// the same click opens the panel.
		Do("click Btn_Help");
		Do("click Btn_Frame");
		Assert.False(Active("Upgrade_Frame"));
		Gui("BACK");
		Do("click Btn_Frame");
		Assert.True(Active("Upgrade_Frame"));
	}

	[Fact]
	public void Leaving_a_held_button_cancels_it()
	{
		Start(0);
		Engine.SetMouse(Named("Btn_Help"), true);
		Engine.Step();
		// The press starts on Help and moves onto Map while still held. The release then triggers
		// neither button: help stays closed and the map never takes the cameras.
		Engine.SetMouse(Named("Btn_Map"), true);
		Engine.Run(5);
		Engine.SetMouse(null, false);
		Engine.Step();
		Assert.DoesNotContain("Controls", Do("screen"));
		Assert.True(OrbitCamera);
	}
}
