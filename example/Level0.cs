// Level 0, the menu level: the menu root with its upgrade panels and held buttons, the store and
// sign-in windows, the ads, the fader, the white flash and the menu camera orbiting the drone model.
using System;
using Soomla.Store.Example;
using UnityEngine;

public static partial class Levels
{
	static void Menu()
	{
		GameObject root = Obj("0MENU_SCRIPT_ROOT");
		Menu_script_root m = root.AddComponent<Menu_script_root>();
		// The two windows the root finds by name in its Awake.
		GameObject shop = Obj("ExampleWindow");
		shop.AddComponent<Example>().objRoot = root;
		shop.AddComponent<ExampleWindow>();
		Obj("ExampleWindowProfile").AddComponent<ProfileWindow>();
		m.objAds = Obj("Ads"); m.objAds.AddComponent<AdsBanner>();
		m.objAdsUnity = Obj("AdsUnity"); m.objAdsUnity.AddComponent<AdsUnity>();
		m.ObjFader = Obj("ObjFader"); m.ObjFader.AddComponent<Screen_fader>();
		m.FxCameraWhite = Animate(Obj("FxCameraWhite"), "white_flash"); m.FxCameraWhite.AddComponent<Fx_cam_pomehi>();
		m.ObjCamShake = Animate(Obj("CamShake"), "cam_shake");
		m.ObjSocial = Obj("Social");
		m.objScreenShot = Obj("ScreenShot"); m.objScreenShot.SetActive(false);
		m.Audio_Source_01 = Sound("Snd_BtnDown", "btn_down");
		m.Audio_Source_02 = Sound("Snd_BtnPush", "btn_push");
		m.Audio_Source_03 = Sound("Snd_Error", "error");
		m.Audio_Source_04 = Sound("Snd_Buy", "buy");
		m.Audio_Source_05 = Sound("Snd_Coin", "coin");
		m.Audio_Source_06 = Sound("Snd_Music", "menu_music"); m.Audio_Source_06.loop = true;
		m.GUI_HighSCore = Animate(Obj("GUI_HighScore"), "score_pulse").AddComponent<GUIText>();
		// What the IMGUI overlays draw.
		m.thisOrangeGUISkin = new GUISkin { name = "Orange" };
		m.tBack = Tex("back"); m.tBeckWindowTexture = Tex("credits_window");
		m.tHelpTextureTouch = Tex("help_touch"); m.tHelpTextureGamepad = Tex("help_gamepad"); m.tHelpTextureMoga = Tex("help_moga");
		for (int i = 1; i <= 21; i++) typeof(Menu_script_root).GetField("TextureTip_" + i).SetValue(m, Tex("tip_" + i));
		m.objFinger = Finger("Finger_1"); m.objFinger2 = Finger("Finger_2"); m.objFinger3 = Finger("Finger_3");

		// The drone model and the models of its parts.
		GameObject drone = Obj("DroneModel");
		m.Obj_Frame_01 = Obj("Frame_3Axis", drone); m.Obj_Frame_02 = Obj("Frame_4Axis", drone); m.Obj_Frame_03 = Obj("Frame_6Axis", drone);
		m.Obj_Battary_01 = Obj("Battary_2200", drone); m.Obj_Battary_02 = Obj("Battary_3000", drone); m.Obj_Battary_03 = Obj("Battary_4000", drone);
		m.Obj_Motor_3_400 = Obj("Motor_3_400", drone); m.Obj_Motor_3_700 = Obj("Motor_3_700", drone); m.Obj_Motor_3_1000 = Obj("Motor_3_1000", drone);
		m.Obj_Motor_4_400 = Obj("Motor_4_400", drone); m.Obj_Motor_4_700 = Obj("Motor_4_700", drone); m.Obj_Motor_4_1000 = Obj("Motor_4_1000", drone);
		m.Obj_Motor_6_400 = Obj("Motor_6_400", drone); m.Obj_Motor_6_700 = Obj("Motor_6_700", drone); m.Obj_Motor_6_1000 = Obj("Motor_6_1000", drone);
		m.Obj_Fpv_01 = Obj("Fpv_Camera", drone); m.Obj_Fpv_02 = Obj("Fpv_Gimbal2D", drone);
		m.Obj_GPS_01 = Obj("GPS_Mount", drone); m.Obj_GPS_02 = Obj("GPS_Module", drone);
		m.Obj_TEL_01 = Obj("TEL_Mount", drone); m.Obj_TEL_02 = Obj("TEL_Module", drone);
		m.Obj_SENS_01 = Obj("SENS_Mount", drone); m.Obj_SENS_02 = Obj("SENS_Module", drone);
		// Tapping a part opens its panel, only while the orbit camera has touch.
		foreach (string part in new[] { "Frame", "Battary", "Motor", "Fpv", "GPS", "TEL", "SENS" })
			Btn("Btn_" + part, drone, t => { t.ifViewUpgrade = true; t.ifButtonMenu = false; }, part);

		// Where the follow camera flies; the orbit camera circles the drone or the map.
		m.Target_Drone = drone.transform;
		m.Target_MAP = Obj("Map", null, 100, 0, 0).transform;
		m.Target_GetCoins = Target("Target_GetCoins", 0, 8, -12);
		m.Target_Frame = Target("Target_Frame", 0, 2, -2); m.Target_Battary = Target("Target_Battary", 0, -1, -2);
		m.Target_Motor = Target("Target_Motor", 2, 1, -2); m.Target_Fpv = Target("Target_Fpv", 0, 0.5f, 2);
		m.Target_GPS = Target("Target_GPS", -2, 2, 0); m.Target_TEL = Target("Target_TEL", 2, 2, 0); m.Target_SENS = Target("Target_SENS", 0, -2, 1);
		GameObject cam = Obj("Camera_01", null, 0, 2, -6);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		test_orbit orbit = cam.AddComponent<test_orbit>();
		orbit.target = drone.transform; orbit.xSpeed = 10; orbit.ySpeed = 10; orbit.pinchSpeed = 2;
		orbit.distance = 6; orbit.minimumDistance = 3; orbit.maximumDistance = 12; orbit.cameraSpeed = 5;
		cam.AddComponent<SmoothFollow_menu>().target = drone.transform;
		m.Camera_01 = cam;

		// The upgrade panels: a fitting button for each tier ("void" fits none), then the buy buttons
		// of the next tiers with their prices.
		m.ObjMenuUpgrade_Frame = Panel("Frame", t => t.ifFrameUpgrade = true, out m.ObjMenuUpgrade_Frame_Select, "void", "3Axis", "4Axis", "6Axis");
		m.Obj_Frame_01_Buy = Btn("Btn_Buy_Frame_3Axis", m.ObjMenuUpgrade_Frame, t => t.ifBuyFrame = true, null, 50);
		m.Obj_Frame_02_Buy = Btn("Btn_Buy_Frame_4Axis", m.ObjMenuUpgrade_Frame, t => t.ifBuyFrame = true, null, 100);
		m.Obj_Frame_03_Buy = Btn("Btn_Buy_Frame_6Axis", m.ObjMenuUpgrade_Frame, t => t.ifBuyFrame = true, null, 200);
		m.ObjMenuUpgrade_Battary = Panel("Battary", t => t.ifBattaryUpgrade = true, out m.ObjMenuUpgrade_Battary_Select, "void", "2200", "3000", "4000");
		m.Obj_Battary_01_Buy = Btn("Btn_Buy_Battary_2200", m.ObjMenuUpgrade_Battary, t => t.ifBuyBattary = true, null, 50);
		m.Obj_Battary_02_Buy = Btn("Btn_Buy_Battary_3000", m.ObjMenuUpgrade_Battary, t => t.ifBuyBattary = true, null, 100);
		m.Obj_Battary_03_Buy = Btn("Btn_Buy_Battary_4000", m.ObjMenuUpgrade_Battary, t => t.ifBuyBattary = true, null, 200);
		m.ObjMenuUpgrade_Motor = Panel("Motor", t => t.ifMotorUpgrade = true, out m.ObjMenuUpgrade_Motor_Select, "void", "400", "700", "1000");
		m.Obj_Motor_01_Buy = Btn("Btn_Buy_Motor_400", m.ObjMenuUpgrade_Motor, t => t.ifBuyMotor = true, null, 50);
		m.Obj_Motor_02_Buy = Btn("Btn_Buy_Motor_700", m.ObjMenuUpgrade_Motor, t => t.ifBuyMotor = true, null, 100);
		m.Obj_Motor_03_Buy = Btn("Btn_Buy_Motor_1000", m.ObjMenuUpgrade_Motor, t => t.ifBuyMotor = true, null, 200);
		m.ObjMenuUpgrade_Fpv = Panel("Fpv", t => t.ifFPVUpgrade = true, out m.ObjMenuUpgrade_Fpv_Select, "void", "Camera", "H2D", "H3D");
		m.Obj_Fpv_01_Buy = Btn("Btn_Buy_Fpv_Camera", m.ObjMenuUpgrade_Fpv, t => t.ifBuyFpv = true, null, 50);
		m.Obj_Fpv_02_Buy = Btn("Btn_Buy_Fpv_H2D", m.ObjMenuUpgrade_Fpv, t => t.ifBuyFpv = true, null, 100);
		m.ObjMenuUpgrade_GPS = Panel("GPS", t => t.ifGPSUpgrade = true, out m.ObjMenuUpgrade_GPS_Select, "void", "GPS");
		m.Obj_GPS_01_Buy = Btn("Btn_Buy_GPS", m.ObjMenuUpgrade_GPS, t => t.ifBuyGPS = true, null, 100);
		m.ObjMenuUpgrade_TEL = Panel("TEL", t => t.ifTELUpgrade = true, out m.ObjMenuUpgrade_TEL_Select, "void", "TEL");
		m.Obj_TEL_01_Buy = Btn("Btn_Buy_TEL", m.ObjMenuUpgrade_TEL, t => t.ifBuyTEL = true, null, 100);
		m.ObjMenuUpgrade_SENS = Panel("SENS", t => t.ifSENSUpgrade = true, out m.ObjMenuUpgrade_SENS_Select, "void", "SENS");
		m.Obj_SENS_01_Buy = Btn("Btn_Buy_SENS", m.ObjMenuUpgrade_SENS, t => t.ifBuySENS = true, null, 100);

		// The menu's own buttons, which work whatever the camera does.
		Btn("Btn_StartGame", null, t => t.ifStartGame = true);
		Btn("Btn_ExitGame", null, t => t.ifExitGame = true);
		Btn("Btn_GetCoins", null, t => t.ifGetCoins = true);
		Btn("Btn_Parts", null, t => t.ifGetParts = true);
		Btn("Btn_Profile", null, t => t.ifProfile = true);
		Btn("Btn_Credits", null, t => t.ifCredits = true);
		Btn("Btn_Help", null, t => t.ifHelp = true);
		Btn("Btn_Map", null, t => t.ifSelectMap = true);
		Btn("Btn_Tips", null, t => t.ifTips = true);
		Btn("Btn_CloseUpgrade", null, t => t.ifHideUpgrade = true);
		m.objZombieUnlock = Btn("Btn_UnlockZombie", null, t => t.ifBuyZomb = true, null, 300);

		// A held menu button: a renderer for its colour, a box for the pointer, the price label on a buy button.
		static GameObject Btn(string name, GameObject parent, Action<MenuSelectTrigger> set, string text = null, int price = 0)
		{
			GameObject go = Obj(name, parent);
			go.AddComponent<MeshRenderer>();
			Box(go, 1, 0.5f, 0.1f);
			MenuSelectTrigger t = go.AddComponent<MenuSelectTrigger>();
			t.nameObjtext = text;
			t.price = price;
			if (price > 0) t.Text_Price = go.AddComponent<TextMesh>();
			set(t);
			return go;
		}

		// An upgrade panel with its marker (pulsed on a buy) and a fitting button for each tier.
		static GameObject Panel(string row, Action<MenuSelectTrigger> fit, out GameObject select, params string[] tiers)
		{
			GameObject panel = Obj("Upgrade_" + row);
			select = Animate(Obj("Upgrade_" + row + "_Select", panel), "select_pulse");
			foreach (string tier in tiers) Btn("Btn_Fit_" + row + "_" + (tier == "void" ? "None" : tier), panel, fit, tier);
			return panel;
		}

		static GameObject Animate(GameObject go, string clip)
		{
			go.AddComponent<Animation>().AddClip(Anim(clip), clip);
			return go;
		}

		static AudioSource Sound(string name, string clip)
		{
			AudioSource source = Obj(name).AddComponent<AudioSource>();
			source.clip = Clip(clip);
			return source;
		}

		static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

		// A camera spot looking at the drone.
		static Transform Target(string name, float x, float y, float z)
		{
			Transform t = Obj(name, null, x, y, z).transform;
			t.LookAt(Vector3.zero);
			return t;
		}

		// A finger hint, kept as a prefab until the tips show it.
		static Transform Finger(string name)
		{
			GameObject go = Obj(name);
			Engine.Prefab(go);
			return go.transform;
		}
	}
}
