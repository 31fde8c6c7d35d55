/*
 * Runs the main menu of a drone game. Awake seeds and loads saved settings and part tiers from
 * PlayerPrefs. The Start coroutine then reconciles the coin balance with the store window,
 * rebuilds each part's marker, model and buy object, and opens tips, a requested window and ads in
 * turn. Coins are held in two places, the local scoreCount and the balance behind
 * objExampleWindow, and every purchase changes both. Each part has an owned tier and a fitted
 * tier: the *Buy methods raise the owned tier, the MenuUpgrade* methods fit a tier only if it is
 * owned, and the *Start methods replay the saved fitted tier. Overlays for help, credits, tips and
 * the map are flags that OnGUI reads every frame, while menu buttons switch the camera between
 * orbit and follow mode through ChangeViewCam.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Main-menu controller: it loads and saves settings and owned parts in PlayerPrefs, keeps the coin
/// balance on screen, runs the upgrade shop, and draws the help, credits, tips and map overlays
/// with IMGUI.
/// </summary>
[Serializable]
public class Menu_script_root : MonoBehaviour
{
    /// <summary>
    /// Shown in orbit mode and hidden in follow mode by ChangeViewCam, so it is visible only while
    /// no full-screen menu or upgrade panel is open.
    /// </summary>
    public GameObject ObjSocial;
    /// <summary>
    /// Receives OnFadeIN from StartGame and ExitGame. Both then wait 2 s before loading a scene or
    /// quitting, so the fade must fit into that time.
    /// </summary>
    public GameObject ObjFader;
    /// <summary>
    /// Awake overwrites this with a lookup by name, so any value assigned in the Inspector is
    /// replaced. Every balance, part and store-window message in this class goes to this object.
    /// </summary>
    public GameObject objExampleWindow;
    /// <summary>
    /// Also replaced in Awake by a lookup by name. Only GetProfileMenu sends to it.
    /// </summary>
    public GameObject objExampleProfileWindow;
    /// <summary>
    /// Its Animation component is played for the shake after every fitting change and on the Buy
    /// and Coin sounds, so the object must carry one, or GetComponent gives null and the Play call
    /// throws.
    /// </summary>
    public GameObject ObjCamShake;
    /// <summary>
    /// Sources 01 to 05 back the five names SoundPlay accepts, in the order BtnDown, BtnPush,
    /// Error, Buy, Coin. Source 06 is the menu music that musicPlayer starts and stops.
    /// </summary>
    public AudioSource Audio_Source_01;
    public AudioSource Audio_Source_02;
    public AudioSource Audio_Source_03;
    public AudioSource Audio_Source_04;
    public AudioSource Audio_Source_05;
    public AudioSource Audio_Source_06;
    /// <summary>
    /// Balance label. AplyGuiScore is its only writer, and it also needs an Animation component for
    /// the pulse it plays after each write.
    /// </summary>
    public GUIText GUI_HighSCore;
    /// <summary>
    /// Coin balance held by this menu. It starts at 0 and changes only through SetScoreCount,
    /// GiveCoins and the *Buy methods, so purchases are checked against this value.
    /// </summary>
    private int scoreCount;
    /// <summary>
    /// The seven upgrade panels, one per part row. Every menu opener hides all of them, and
    /// ShowMenuUpgrade turns exactly one back on.
    /// </summary>
    public GameObject ObjMenuUpgrade_Frame;
    public GameObject ObjMenuUpgrade_Battary;
    public GameObject ObjMenuUpgrade_Motor;
    public GameObject ObjMenuUpgrade_Fpv;
    public GameObject ObjMenuUpgrade_GPS;
    public GameObject ObjMenuUpgrade_TEL;
    public GameObject ObjMenuUpgrade_SENS;
    /// <summary>
    /// Selection markers. The MenuUpgrade* methods move each one's local x to the slot of the
    /// fitted tier, and its Animation plays after a successful purchase.
    /// </summary>
    public GameObject ObjMenuUpgrade_Frame_Select;
    public GameObject ObjMenuUpgrade_Battary_Select;
    public GameObject ObjMenuUpgrade_Motor_Select;
    public GameObject ObjMenuUpgrade_Fpv_Select;
    public GameObject ObjMenuUpgrade_GPS_Select;
    public GameObject ObjMenuUpgrade_TEL_Select;
    public GameObject ObjMenuUpgrade_SENS_Select;
    /// <summary>
    /// Must hold test_orbit and SmoothFollow_menu components for ChangeViewCam. Menus broadcast
    /// ChangeTarget and ChangeTargetMap to it with one of the Target_* transforms.
    /// </summary>
    public GameObject Camera_01;
    /// <summary>
    /// Frame models for tiers 1 to 3. MenuUpgradeFrame leaves at most one of them active, and none
    /// for tier 0.
    /// </summary>
    public GameObject Obj_Frame_01;
    public GameObject Obj_Frame_02;
    public GameObject Obj_Frame_03;
    /// <summary>
    /// Buy objects for tiers 1 to 3. Only the one for the tier just above the owned tier is active,
    /// so the next purchase on offer is always one step up.
    /// </summary>
    public GameObject Obj_Frame_01_Buy;
    public GameObject Obj_Frame_02_Buy;
    public GameObject Obj_Frame_03_Buy;
    public GameObject Obj_Battary_01;
    public GameObject Obj_Battary_02;
    public GameObject Obj_Battary_03;
    public GameObject Obj_Battary_01_Buy;
    public GameObject Obj_Battary_02_Buy;
    public GameObject Obj_Battary_03_Buy;
    public GameObject Obj_Motor_forw_400;
    public GameObject Obj_Motor_forw_700;
    public GameObject Obj_Motor_forw_1000;
    /// <summary>
    /// Nine motor models indexed by frame arm count (3, 4, 6) and motor class (400, 700, 1000).
    /// MenuUpgradeMotor picks one from the fitted frame tier and the fitted motor tier.
    /// </summary>
    public GameObject Obj_Motor_3_400;
    public GameObject Obj_Motor_3_700;
    public GameObject Obj_Motor_3_1000;
    public GameObject Obj_Motor_4_400;
    public GameObject Obj_Motor_4_700;
    public GameObject Obj_Motor_4_1000;
    public GameObject Obj_Motor_6_400;
    public GameObject Obj_Motor_6_700;
    public GameObject Obj_Motor_6_1000;
    public GameObject Obj_Motor_01_Buy;
    public GameObject Obj_Motor_02_Buy;
    public GameObject Obj_Motor_03_Buy;
    public GameObject Obj_Fpv_01_Buy;
    public GameObject Obj_Fpv_02_Buy;
    public GameObject Obj_Fpv_03_Buy;
    /// <summary>
    /// Two looks for each of GPS, telemetry and sensor: _01 is active when the part is not fitted,
    /// and _02 when it is fitted.
    /// </summary>
    public GameObject Obj_GPS_01;
    public GameObject Obj_GPS_02;
    public GameObject Obj_TEL_01;
    public GameObject Obj_TEL_02;
    public GameObject Obj_SENS_01;
    public GameObject Obj_SENS_02;
    /// <summary>
    /// A single buy object each, shown only while the owned tier is 0.
    /// </summary>
    public GameObject Obj_GPS_01_Buy;
    public GameObject Obj_TEL_01_Buy;
    public GameObject Obj_SENS_01_Buy;
    public GameObject Obj_Propellers_01;
    /// <summary>
    /// Camera models for tiers 1 and 2. At tier 0 and tier 3, MenuUpgradeFpv shows neither.
    /// </summary>
    public GameObject Obj_Fpv_01;
    public GameObject Obj_Fpv_02;
    public GameObject Obj_Fpv_03;
    /// <summary>
    /// Camera target shared by every full-screen menu: coins, parts, profile, help and credits.
    /// </summary>
    public Transform Target_GetCoins;
    /// <summary>
    /// One target per upgrade panel. ShowMenuUpgrade sends the matching one with ChangeTarget.
    /// </summary>
    public Transform Target_Frame;
    public Transform Target_Battary;
    public Transform Target_Motor;
    public Transform Target_Fpv;
    public Transform Target_GPS;
    public Transform Target_TEL;
    public Transform Target_SENS;
    /// <summary>
    /// GetMap sends this target to both the map and follow targets, and ExitMap sends Target_Drone
    /// to both.
    /// </summary>
    public Transform Target_MAP;
    public Transform Target_Drone;
    /// <summary>
    /// ChangeViewCam writes this field: true in orbit mode, false in follow mode. Nothing in this
    /// class reads it.
    /// </summary>
    public bool ifEnabledTouch;
    /// <summary>
    /// Pairs of fields: *_Progress is the highest tier owned, and pCurrentSel*Progress is the tier
    /// currently fitted. A tier can only be fitted when it is no higher than the tier owned.
    /// </summary>
    private int pCurrentSelBattaryProgress;
    private int pCurrentSelFrameProgress;
    private int pCurrentSelMotorProgress;
    private int pCurrentSelFpvProgress;
    private int pCurrentSelGPSProgress;
    private int pCurrentSelTELProgress;
    private int pCurrentSelSENSProgress;
    /// <summary>
    /// Owned tiers. The menu code handles 0 to 3 for frame, battery, motor and camera, and 0 to 1
    /// for GPS, telemetry and sensor. Other values match no branch.
    /// </summary>
    private int Battary_Progress;
    private int Frame_Progress;
    private int Motor_Progress;
    private int Fpv_Progress;
    private int GPS_Progress;
    private int TEL_Progress;
    private int SENS_Progress;
    /// <summary>
    /// Receives FxCamPomehi each time SoundPlay gets "Buy".
    /// </summary>
    public GameObject FxCameraWhite;
    /// <summary>
    /// objAds receives Show and Hide, and objAdsUnity receives ViewAdsUnity, all from viewAds,
    /// removeAds and StartGame.
    /// </summary>
    public GameObject objAds;
    public GameObject objAdsUnity;
    /// <summary>
    /// Cached copy of isMusicSwith_Pref, loaded once in Awake. Nonzero means music on. musicPlayer
    /// reads only this copy.
    /// </summary>
    private int MusicSwith;
    /// <summary>
    /// Overlay flags. OnGUI reads them every frame, so setting one shows its overlay from the next
    /// GUI pass until it is cleared.
    /// </summary>
    private bool ifCredits;
    private bool ifHelp;
    private int ifViewHelp;
    public GUISkin thisOrangeGUISkin;
    /// <summary>
    /// Drawn over the map BACK button by OnGUI.
    /// </summary>
    public Texture2D tBack;
    public Texture2D tBackActive;
    public Texture2D tHelpTextureTouch;
    public Texture2D tBeckWindowTexture;
    public Texture2D tHelpTextureGamepad;
    public Texture2D tHelpTextureMoga;
    /// <summary>
    /// Chooses the help image. It is not reset when help closes, so reopening help shows the last
    /// choice.
    /// </summary>
    private string pHelpSelect = "touch";
    public GameObject objScreenShot;
    public GameObject objZombieUnlock;
    /// <summary>
    /// While true, OnGUI draws the map BACK button. GetMap sets it and ExitMap clears it.
    /// </summary>
    private bool ifViewMap;
    /// <summary>
    /// While true, OnGUI draws the upgrade BACK button. ShowMenuUpgrade sets it, and
    /// HideMenuUpgrade and GetCoinsMenu clear it.
    /// </summary>
    private bool viewUpgrageMenu;
    /// <summary>
    /// While true, the tips panel is drawn and the credits overlay is suppressed.
    /// </summary>
    private bool ifViewTips;
    private int pCountTips;
    /// <summary>
    /// Pictures for the tips panel. OnGUI pairs each tip with the texture of the same number,
    /// except tips 1 and 4, which draw TextureTip_4 and TextureTip_1.
    /// </summary>
    public Texture2D TextureTip_1;
    public Texture2D TextureTip_2;
    public Texture2D TextureTip_3;
    public Texture2D TextureTip_4;
    public Texture2D TextureTip_5;
    public Texture2D TextureTip_6;
    public Texture2D TextureTip_7;
    public Texture2D TextureTip_8;
    public Texture2D TextureTip_9;
    public Texture2D TextureTip_10;
    public Texture2D TextureTip_11;
    public Texture2D TextureTip_12;
    public Texture2D TextureTip_13;
    public Texture2D TextureTip_14;
    public Texture2D TextureTip_15;
    public Texture2D TextureTip_16;
    public Texture2D TextureTip_17;
    public Texture2D TextureTip_18;
    public Texture2D TextureTip_19;
    public Texture2D TextureTip_20;
    public Texture2D TextureTip_21;
    /// <summary>
    /// Objects cloned in turn by ViewFinger. No reference to the clones is kept here.
    /// </summary>
    public Transform objFinger;
    public Transform objFinger2;
    public Transform objFinger3;


    /// <summary>
    /// Seeds every missing PlayerPrefs key with its default before anything reads it, so later
    /// GetInt calls never fall back to an unset value.
    /// </summary>
    public virtual void Awake()
    {
        // Both windows are looked up by name. Start and the menu handlers send messages to them,
        // so the scene must contain objects with exactly these names.
        objExampleWindow = GameObject.Find("ExampleWindow");
        objExampleProfileWindow = GameObject.Find("ExampleWindowProfile");
        // Frame, battery, motor and camera default to tier 1, so a new player already owns and has
        // fitted the first part of each.
        if (!PlayerPrefs.HasKey("Frame_Progress_Pref"))
        {
            // Each key is written only when absent, so saved progress is never overwritten. A key
            // that already exists keeps whatever value it holds.
            PlayerPrefs.SetInt("Frame_Progress_Pref", 1);
        }
        if (!PlayerPrefs.HasKey("Current_Frame_Progress_Pref"))
        {
            PlayerPrefs.SetInt("Current_Frame_Progress_Pref", 1);
        }
        // Read after seeding, so each field holds either the saved value or the default just
        // written. The same read-after-seed pattern repeats for every part below.
        Frame_Progress = PlayerPrefs.GetInt("Frame_Progress_Pref");
        pCurrentSelFrameProgress = PlayerPrefs.GetInt("Current_Frame_Progress_Pref");
        if (!PlayerPrefs.HasKey("Battary_Progress_Pref"))
        {
            PlayerPrefs.SetInt("Battary_Progress_Pref", 1);
        }
        if (!PlayerPrefs.HasKey("Current_Battary_Progress_Pref"))
        {
            PlayerPrefs.SetInt("Current_Battary_Progress_Pref", 1);
        }
        Battary_Progress = PlayerPrefs.GetInt("Battary_Progress_Pref");
        pCurrentSelBattaryProgress = PlayerPrefs.GetInt("Current_Battary_Progress_Pref");
        if (!PlayerPrefs.HasKey("Motor_Progress_Pref"))
        {
            PlayerPrefs.SetInt("Motor_Progress_Pref", 1);
        }
        if (!PlayerPrefs.HasKey("Current_Motor_Progress_Pref"))
        {
            PlayerPrefs.SetInt("Current_Motor_Progress_Pref", 1);
        }
        Motor_Progress = PlayerPrefs.GetInt("Motor_Progress_Pref");
        pCurrentSelMotorProgress = PlayerPrefs.GetInt("Current_Motor_Progress_Pref");
        if (!PlayerPrefs.HasKey("Fpv_Progress_Pref"))
        {
            PlayerPrefs.SetInt("Fpv_Progress_Pref", 1);
        }
        if (!PlayerPrefs.HasKey("Current_Fpv_Progress_Pref"))
        {
            PlayerPrefs.SetInt("Current_Fpv_Progress_Pref", 1);
        }
        Fpv_Progress = PlayerPrefs.GetInt("Fpv_Progress_Pref");
        pCurrentSelFpvProgress = PlayerPrefs.GetInt("Current_Fpv_Progress_Pref");
        // GPS, telemetry and sensor default to 0, meaning not owned and not fitted.
        if (!PlayerPrefs.HasKey("GPS_Progress_Pref"))
        {
            PlayerPrefs.SetInt("GPS_Progress_Pref", 0);
        }
        if (!PlayerPrefs.HasKey("Current_GPS_Progress_Pref"))
        {
            PlayerPrefs.SetInt("Current_GPS_Progress_Pref", 0);
        }
        GPS_Progress = PlayerPrefs.GetInt("GPS_Progress_Pref");
        pCurrentSelGPSProgress = PlayerPrefs.GetInt("Current_GPS_Progress_Pref");
        if (!PlayerPrefs.HasKey("TEL_Progress_Pref"))
        {
            PlayerPrefs.SetInt("TEL_Progress_Pref", 0);
        }
        if (!PlayerPrefs.HasKey("Current_TEL_Progress_Pref"))
        {
            PlayerPrefs.SetInt("Current_TEL_Progress_Pref", 0);
        }
        TEL_Progress = PlayerPrefs.GetInt("TEL_Progress_Pref");
        pCurrentSelTELProgress = PlayerPrefs.GetInt("Current_TEL_Progress_Pref");
        if (!PlayerPrefs.HasKey("SENS_Progress_Pref"))
        {
            PlayerPrefs.SetInt("SENS_Progress_Pref", 0);
        }
        if (!PlayerPrefs.HasKey("Current_SENS_Progress_Pref"))
        {
            PlayerPrefs.SetInt("Current_SENS_Progress_Pref", 0);
        }
        SENS_Progress = PlayerPrefs.GetInt("SENS_Progress_Pref");
        pCurrentSelSENSProgress = PlayerPrefs.GetInt("Current_SENS_Progress_Pref");
        // The remaining keys are only seeded here. The menu leaves them to other scripts, apart
        // from the level, music, quality, score, ads, bonus, tips and unlock keys used further
        // down.
        if (!PlayerPrefs.HasKey("CmaView"))
        {
            PlayerPrefs.SetInt("CmaView", 1);
        }
        if (!PlayerPrefs.HasKey("Max_Angel_Pref"))
        {
            PlayerPrefs.SetInt("Max_Angel_Pref", 25);
        }
        // Stored with SetFloat, unlike the integer keys around it, so it has to be read back as a
        // float.
        if (!PlayerPrefs.HasKey("Max_Speed_Yav_Pref"))
        {
            PlayerPrefs.SetFloat("Max_Speed_Yav_Pref", 30f);
        }
        if (!PlayerPrefs.HasKey("isSelectTiltControll"))
        {
            PlayerPrefs.SetInt("isSelectTiltControll", 2);
        }
        if (!PlayerPrefs.HasKey("isLeftHandedMode_Pref"))
        {
            PlayerPrefs.SetInt("isLeftHandedMode_Pref", 1);
        }
        if (!PlayerPrefs.HasKey("isGamepadMode_Pref"))
        {
            PlayerPrefs.SetInt("isGamepadMode_Pref", 0);
        }
        if (!PlayerPrefs.HasKey("isXInputMode_Pref"))
        {
            PlayerPrefs.SetInt("isXInputMode_Pref", 0);
        }
        if (!PlayerPrefs.HasKey("isAutoCenterStick_Pref"))
        {
            PlayerPrefs.SetInt("isAutoCenterStick_Pref", 1);
        }
        if (!PlayerPrefs.HasKey("isMusicSwith_Pref"))
        {
            PlayerPrefs.SetInt("isMusicSwith_Pref", 1);
        }
        // Both level keys start at 1. MenuUpgradeZombieBuy later sets both to 21.
        if (!PlayerPrefs.HasKey("CurrentSelectLevel"))
        {
            PlayerPrefs.SetInt("CurrentSelectLevel", 1);
        }
        if (!PlayerPrefs.HasKey("EnabledLevels"))
        {
            PlayerPrefs.SetInt("EnabledLevels", 1);
        }
        // The first-run quality depends on core count: 4 or more cores gets setting 2, fewer gets
        // setting 1.
        if (!PlayerPrefs.HasKey("QualityImg"))
        {
            // Example: a device that reports 8 cores starts at setting 2, which the block below
            // maps to quality level 2. A device with 2 cores starts at setting 1, which maps to
            // level 0.
            if (SystemInfo.processorCount >= 4)
            {
                PlayerPrefs.SetInt("QualityImg", 2);
            }
            else
            {
                PlayerPrefs.SetInt("QualityImg", 1);
            }
        }
        // Maps the stored setting to a Unity quality level: 1 to 0, 2 to 2, 3 to 4. Any other
        // stored value leaves the current quality level unchanged.
        if (PlayerPrefs.GetInt("QualityImg") == 1)
        {
            // The true argument asks Unity to apply expensive changes as well, such as
            // anti-aliasing, at the moment of the switch.
            QualitySettings.SetQualityLevel(0, true);
        } else if (PlayerPrefs.GetInt("QualityImg") == 2) {
            QualitySettings.SetQualityLevel(2, true);
        } else if (PlayerPrefs.GetInt("QualityImg") == 3) {
            QualitySettings.SetQualityLevel(4, true);
        }
        // StartGame writes the local balance here before the game scene loads.
        if (!PlayerPrefs.HasKey("MyScore"))
        {
            PlayerPrefs.SetInt("MyScore", 0);
        }
        // A change made outside the menu is left here. Start applies it to the store balance and
        // then resets it to 0.
        if (!PlayerPrefs.HasKey("TempScore"))
        {
            PlayerPrefs.SetInt("TempScore", 0);
        }
        // 0 means a plain menu start. Start and autoStartMenu read it, and autoStartMenu resets it
        // to 0 after acting.
        if (!PlayerPrefs.HasKey("autoStart"))
        {
            PlayerPrefs.SetInt("autoStart", 0);
        }
        // 1 means ads are shown. removeAds writes 0.
        if (!PlayerPrefs.HasKey("viewAds_pref"))
        {
            PlayerPrefs.SetInt("viewAds_pref", 1);
        }
        // Nonzero means the one-time bonus has not been taken. takeBonus clears it before granting
        // coins.
        if (!PlayerPrefs.HasKey("takebonus_pref"))
        {
            PlayerPrefs.SetInt("takebonus_pref", 1);
        }
        PlayerPrefs.GetInt("Tips_Count_Pref");
        if (!PlayerPrefs.HasKey("Tips_Count_Pref"))
        {
            // Defaults to 1, so the first tips panel opens on tip 1.
            PlayerPrefs.SetInt("Tips_Count_Pref", 1);
        }
        // 0 keeps the unlock button visible. MenuUpgradeZombieBuy sets it to 1.
        if (!PlayerPrefs.HasKey("ifUnlockZombie"))
        {
            PlayerPrefs.SetInt("ifUnlockZombie", 0);
        }
        // 0 lets ViewFinger run its hint sequence once, after which it is set to 1.
        if (!PlayerPrefs.HasKey("ifViewFingerCompl"))
        {
            PlayerPrefs.SetInt("ifViewFingerCompl", 0);
        }
        if (!PlayerPrefs.HasKey("ifViewFingerCompl3"))
        {
            PlayerPrefs.SetInt("ifViewFingerCompl3", 0);
        }
        // Loaded after the music key has been seeded, so on a first run the value is the default
        // 1, meaning music on.
        MusicSwith = PlayerPrefs.GetInt("isMusicSwith_Pref");
    }

    /// <summary>
    /// Shows the three finger hints 1 s, 5 s and 9 s after the call, and only ever once.
    /// </summary>
    public virtual IEnumerator ViewFinger() {
        if (PlayerPrefs.GetInt("ifViewFingerCompl") == 0)
        {
            // The flag is saved before the waits. If the menu is left mid-sequence, the hints
            // still count as seen and do not start again.
            PlayerPrefs.SetInt("ifViewFingerCompl", 1);
            yield return new WaitForSeconds(1);
            // Instantiate with no position keeps the transform stored on the source object. Each
            // hint appears where that object is placed.
            Instantiate(objFinger);
            // The waits are relative, so the hints land at 1 s, 5 s and 9 s after the call, 4 s
            // apart.
            yield return new WaitForSeconds(4);
            Instantiate(objFinger2);
            yield return new WaitForSeconds(4);
            Instantiate(objFinger3);
        }
    }

    public virtual void ViewScreenShot()
    {
        // Only toggles the object's own active state. Nothing else in the menu changes.
        objScreenShot.SetActive(true);
    }

    public virtual void HideScreenShot()
    {
        objScreenShot.SetActive(false);
    }

    public virtual void getdate()
    {
        DateTime start;
        start = default(DateTime);
        DateTime utcnow = start;
        int day = System.DateTime.Now.Day;
    }

    /// <summary>
    /// Ads are shown only while viewAds_pref is 1. Any other value hides them. removeAds writes 0,
    /// so the hide state persists across sessions.
    /// </summary>
    public virtual void viewAds()
    {

        // Only the value 1 shows ads. Any other saved value takes the hide branch, so only objAds
        // is told to hide, and objAdsUnity gets no message.
        if (PlayerPrefs.GetInt("viewAds_pref") == 1)
        {
            // BroadcastMessage calls the named method on every component of the object and its
            // children.
            objAds.BroadcastMessage("Show");
            objAdsUnity.BroadcastMessage("ViewAdsUnity");
        }
        else
        {
            objAds.BroadcastMessage("Hide");
        }
    }

    public virtual void removeAds()
    {
        // Hides at once and writes 0 so that viewAds takes the hide branch on later starts.
        objAds.BroadcastMessage("Hide");
        PlayerPrefs.SetInt("viewAds_pref", 0);
    }

    /// <summary>
    /// One-time bonus. The flag is cleared before the coroutine starts, so a second call, even
    /// within the 1 s delay, grants nothing.
    /// </summary>
    public virtual void takeBonus()
    {
        // Any nonzero value counts as not taken. The seeded default 1 makes the bonus available on
        // first run.
        if (PlayerPrefs.GetInt("takebonus_pref") != 0)
        {
            PlayerPrefs.SetInt("takebonus_pref", 0);
            // The 100 coins arrive about 1 s later, through GiveCoins, which credits both the
            // store and scoreCount.
            StartCoroutine(GiveCoins(100));
        }
    }

    /// <summary>
    /// Order matters here: first reconcile the pending balance, then refresh the display, then
    /// build the part views, then decide between tips and auto-open. The ads appear 1 s later.
    /// </summary>
    public virtual IEnumerator Start()
    {
        // Fog is switched off for the menu scene.
        RenderSettings.fog = false;
        getdate();
        // The store window is started before any balance message is sent to it.
        objExampleWindow.SendMessage("StartedSoomla");
        // TempScore carries a coin change made outside the menu. Negative values are taken from
        // the balance and positive ones given, using the absolute value. For example, -40 sends
        // TakeBallans 40.
        int pTempScore = PlayerPrefs.GetInt("TempScore");
        // A zero TempScore sends neither message, so only a real pending change reaches the store.
        if (pTempScore < 0)
        {
            objExampleWindow.SendMessage("TakeBallans", Mathf.Abs(pTempScore));
        }
        else
        {
            if (pTempScore > 0)
            {
                objExampleWindow.SendMessage("GiveBallans", Mathf.Abs(pTempScore));
            }
        }
        // Reset to 0 right away so the same change is not applied again the next time the menu
        // starts.
        PlayerPrefs.SetInt("TempScore", 0);
        // The balance is requested only after the pending change is applied, so the answer already
        // includes it.
        objExampleWindow.SendMessage("GetBallans");
        // Shows scoreCount as it stands when this line runs. SetScoreCount refreshes the label
        // again whenever it is called with a new value.
        AplyGuiScore(scoreCount);

        // Started before the views are built. Its coins land during the 1 s waits that follow.
        takeBonus();

        // All upgrade panels start hidden. ShowMenuUpgrade opens only one at a time.
        ObjMenuUpgrade_Frame.SetActive(false);
        ObjMenuUpgrade_Battary.SetActive(false);
        ObjMenuUpgrade_Motor.SetActive(false);
        ObjMenuUpgrade_Fpv.SetActive(false);
        ObjMenuUpgrade_GPS.SetActive(false);
        ObjMenuUpgrade_TEL.SetActive(false);
        ObjMenuUpgrade_SENS.SetActive(false);
        // Orbit mode is the resting state of the menu: free camera, touch on, social object shown.
        ChangeViewCam(true);
        // Frame goes first because the motor models shown depend on pCurrentSelFrameProgress.
        // MenuUpgradeFrame already refreshes the motor view as well.
        MenuUpgradeFrameStart();
        // Each *Start call goes through its MenuUpgrade* method, which plays the click sound and
        // the camera shake, so building the views plays them several times at scene start.
        MenuUpgradeMotorStart();
        MenuUpgradeBattaryStart();
        MenuUpgradeFpvStart();
        MenuUpgradeGPSStart();
        MenuUpgradeTELStart();
        MenuUpgradeSENSStart();
        MenuUpgradeZombieStart();
        // Starts the menu track only when music is on, since musicPlayer checks MusicSwith.
        musicPlayer("menu");
        // Tips appear only on a plain menu start. When autoStart asks for the coin or parts
        // window, that window opens instead.
        if (PlayerPrefs.GetInt("autoStart") == 0)
        {
            yield return new WaitForSeconds(1);
            ViewTips();
        }
        // Runs in both cases. When autoStart was 0, it finds neither 1 nor 2 and does nothing.
        autoStartMenu();
        // With autoStart 0, tips open at 1 s and ads at 2 s. With autoStart 1 or 2, the window
        // opens at once and ads follow at 1 s.
        yield return new WaitForSeconds(1);
        viewAds();
    }

    public virtual void ViewTips()
    {
        // Reloads the saved index each time, so tips opened again show the tip saved last, not one
        // browsed with the arrows.
        pCountTips = PlayerPrefs.GetInt("Tips_Count_Pref");
        ifViewTips = true;
    }

    /// <summary>
    /// autoStart 1 opens the coin window and 2 opens the parts window. Each is reset to 0 right
    /// away, so it happens only once.
    /// </summary>
    public virtual void autoStartMenu()
    {
        // The two checks are separate, but the first resets the key to 0, so the second cannot
        // also fire in the same call.
        if (PlayerPrefs.GetInt("autoStart") == 1)
        {
            // Opened without the tips panel, since Start skips tips whenever autoStart is nonzero.
            GetCoinsMenu();
            PlayerPrefs.SetInt("autoStart", 0);
        }
        if (PlayerPrefs.GetInt("autoStart") == 2)
        {
            GetParts();
            PlayerPrefs.SetInt("autoStart", 0);
        }
    }

    /// <summary>
    /// Like the other full-screen menus, this leaves orbit mode, aims the camera at
    /// Target_GetCoins, and hides every upgrade panel before showing its own content.
    /// </summary>
    public virtual void GetProfileMenu()
    {
        // Unlike GetCoinsMenu, this leaves viewUpgrageMenu as it is, so an upgrade BACK button
        // already showing stays drawn.
        ChangeViewCam(false);
        Camera_01.BroadcastMessage("ChangeTarget", Target_GetCoins);
        SoundPlay("BtnPush");
        ObjMenuUpgrade_Frame.SetActive(false);
        ObjMenuUpgrade_Battary.SetActive(false);
        ObjMenuUpgrade_Motor.SetActive(false);
        ObjMenuUpgrade_Fpv.SetActive(false);
        ObjMenuUpgrade_GPS.SetActive(false);
        ObjMenuUpgrade_TEL.SetActive(false);
        ObjMenuUpgrade_SENS.SetActive(false);
        // The profile window takes over from here. Leaving it is not handled in this method.
        objExampleProfileWindow.SendMessage("StartProfile");
    }

    /// <summary>
    /// Waits 1 s before crediting, then adds the amount both to the store balance and to the local
    /// scoreCount.
    /// </summary>
    public virtual IEnumerator GiveCoins(int coin)
    {
        // Runs as a coroutine, so the caller returns at once and the coins appear a second later.
        yield return new WaitForSeconds(1);
        // The store is credited first, then the local balance. Both grow by the same amount, e.g.
        // 100 in each for the bonus.
        objExampleWindow.SendMessage("GiveBallans", coin);
        SoundPlay("Coin");
        scoreCount += coin;
        // Asks the store for its balance again after crediting, which lets the store report the
        // new total.
        objExampleWindow.SendMessage("GetBallans");
    }

    /// <summary>
    /// Sets the local balance and refreshes the label. This is the way an outside value replaces
    /// scoreCount.
    /// </summary>
    public virtual void SetScoreCount(int count)
    {
        scoreCount = count;
        AplyGuiScore(scoreCount);
    }

    /// <summary>
    /// Also clears viewUpgrageMenu, so the upgrade BACK button goes away when this menu is opened
    /// from a failed purchase.
    /// </summary>
    public virtual void GetCoinsMenu()
    {
        // GetCoinsMenu is also the fallback of every failed *Buy call, so clearing the flag here
        // removes the upgrade BACK button that would otherwise stay over the coin window.
        viewUpgrageMenu = false;
        ChangeViewCam(false);
        Camera_01.BroadcastMessage("ChangeTarget", Target_GetCoins);
        SoundPlay("BtnPush");
        ObjMenuUpgrade_Frame.SetActive(false);
        ObjMenuUpgrade_Battary.SetActive(false);
        ObjMenuUpgrade_Motor.SetActive(false);
        ObjMenuUpgrade_Fpv.SetActive(false);
        ObjMenuUpgrade_GPS.SetActive(false);
        ObjMenuUpgrade_TEL.SetActive(false);
        ObjMenuUpgrade_SENS.SetActive(false);
        // The store window opens on its coin page. ExitCoinsMenu restores orbit mode when it
        // closes.
        objExampleWindow.SendMessage("StartCoin");
    }

    public virtual void GetParts()
    {
        // Same steps as GetCoinsMenu, except that the store opens on its goods page and
        // viewUpgrageMenu is left unchanged.
        ChangeViewCam(false);
        Camera_01.BroadcastMessage("ChangeTarget", Target_GetCoins);
        SoundPlay("BtnPush");
        ObjMenuUpgrade_Frame.SetActive(false);
        ObjMenuUpgrade_Battary.SetActive(false);
        ObjMenuUpgrade_Motor.SetActive(false);
        ObjMenuUpgrade_Fpv.SetActive(false);
        ObjMenuUpgrade_GPS.SetActive(false);
        ObjMenuUpgrade_TEL.SetActive(false);
        ObjMenuUpgrade_SENS.SetActive(false);
        objExampleWindow.SendMessage("StartGoods");
    }

    /// <summary>
    /// Only restores orbit mode. The coin window is expected to close itself.
    /// </summary>
    public virtual void ExitCoinsMenu()
    {
        // Does not touch the upgrade panels or any overlay flag.
        ChangeViewCam(true);
        SoundPlay("BtnPush");
    }

    public virtual void GetHelp()
    {
        // The panels are hidden before the help flag is set, so the help overlay never shares the
        // screen with an upgrade panel.
        ChangeViewCam(false);
        Camera_01.BroadcastMessage("ChangeTarget", Target_GetCoins);
        SoundPlay("BtnPush");
        ObjMenuUpgrade_Frame.SetActive(false);
        ObjMenuUpgrade_Battary.SetActive(false);
        ObjMenuUpgrade_Motor.SetActive(false);
        ObjMenuUpgrade_Fpv.SetActive(false);
        ObjMenuUpgrade_GPS.SetActive(false);
        ObjMenuUpgrade_TEL.SetActive(false);
        ObjMenuUpgrade_SENS.SetActive(false);
        ifHelp = true;
    }

    public virtual void hideGUIHelp()
    {
        // Restores orbit mode, but the panels hidden by GetHelp stay hidden.
        ifHelp = false;
        ChangeViewCam(true);
        SoundPlay("BtnPush");
    }

    public virtual void GetCredits()
    {
        // Same opening steps as help. The credits overlay is then drawn only while tips are not
        // showing.
        ChangeViewCam(false);
        Camera_01.BroadcastMessage("ChangeTarget", Target_GetCoins);
        SoundPlay("BtnPush");
        ObjMenuUpgrade_Frame.SetActive(false);
        ObjMenuUpgrade_Battary.SetActive(false);
        ObjMenuUpgrade_Motor.SetActive(false);
        ObjMenuUpgrade_Fpv.SetActive(false);
        ObjMenuUpgrade_GPS.SetActive(false);
        ObjMenuUpgrade_TEL.SetActive(false);
        ObjMenuUpgrade_SENS.SetActive(false);
        ifCredits = true;
    }

    /// <summary>
    /// Immediate-mode GUI, redrawn every frame, and each flag adds its own overlay. Sizes scale
    /// with screen height. At a height of 1080: iSizeBtn 108, fSpace 13.5, fHeight 81, fWidth 162.
    /// </summary>
    public virtual void OnGUI()
    {
        // Integer division truncates: a height of 1000 and one of 1009 both give 100. At a height
        // of 720 the values are 72, 9, 54 and 108.
        int iSizeBtn = Screen.height / 10;
        float fSizeBtn = Screen.height / 10f;
        float fSpace = fSizeBtn / 8f;
        float fHeight = fSizeBtn - 2 * fSpace;
        float fWidth = fHeight * 2f;
        // Drawn before the overlays, so a full-screen overlay box drawn later in the same pass
        // covers this button.
        if (viewUpgrageMenu) {
            // Every BACK button uses the same rectangle: 5% in from the left and just below 88% of
            // the height.
            if (GUI.Button(new Rect(Screen.width * 0.05f,  Screen.height * 0.88f + fSpace, fWidth, fHeight), "BACK", thisOrangeGUISkin.button)) {
                HideMenuUpgrade();
            }
        }
        if (ifHelp) {
            // An empty full-screen box acts as a backdrop behind the help content.
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
            // The title area is two button widths wide and one button high, placed 1% in from the
            // left and 6% down.
            GUILayout.BeginArea(new Rect(Screen.width * 0.01f, Screen.height * 0.06f, fWidth * 2, fHeight));
            GUILayout.BeginHorizontal();
            GUILayout.BeginVertical();
            GUILayout.Label("Controls");
            GUILayout.EndVertical();
            GUILayout.EndHorizontal();
            GUILayout.EndArea();
            if (GUI.Button(new Rect(Screen.width * 0.05f,  Screen.height * 0.88f + fSpace, fWidth, fHeight), "BACK", thisOrangeGUISkin.button)) {
                hideGUIHelp();
            }
            // The Touch and Gamepad buttons are 2×1 button units. With iSizeBtn 108 they start at
            // centre-432 and centre-108.
            if (GUI.Button(new Rect(Screen.width / 2 - iSizeBtn * 4, Screen.height * 0.88f + fSpace, iSizeBtn * 2, iSizeBtn), "Touch", thisOrangeGUISkin.button)) {
                // The choice takes effect in the same pass, since the image is picked just below.
                pHelpSelect = "touch";
                SoundPlay("BtnPush");
            }
            if (GUI.Button(new Rect(Screen.width / 2 - iSizeBtn, Screen.height * 0.88f + fSpace, iSizeBtn * 2, iSizeBtn), "Gamepad", thisOrangeGUISkin.button)) {
                pHelpSelect = "gamepad";
                SoundPlay("BtnPush");
            }

            // The help image spans 12×7 button units, centred on the screen. At a height of 1080
            // that is 1296×756.
            if (pHelpSelect == "touch") {
                // At 1920×1080 this rectangle starts at (312, 162). The image uses the whole
                // 1296×756 area, so it is stretched to fill it.
                GUI.DrawTexture(new Rect(Screen.width / 2 - iSizeBtn * 6, Screen.height / 2 - iSizeBtn * 3.5f, iSizeBtn * 12, iSizeBtn * 7), tHelpTextureTouch);
            } else {
                if (pHelpSelect == "gamepad") {
                    GUI.DrawTexture(new Rect(Screen.width / 2 - iSizeBtn * 6, Screen.height / 2 - iSizeBtn * 3.5f, iSizeBtn * 12, iSizeBtn * 7), tHelpTextureGamepad);
                } else {
                    // No button here sets "moga", so this branch runs only if pHelpSelect is set
                    // to it elsewhere.
                    if (pHelpSelect == "moga") {
                        GUI.DrawTexture(new Rect(Screen.width / 2 - iSizeBtn * 6, Screen.height / 2 - iSizeBtn * 3.5f, iSizeBtn * 12, iSizeBtn * 7), tHelpTextureMoga);
                    }
                }
            }
        }
        if (ifViewMap) {
            // The click is read here, before the texture is drawn over the same rectangle.
            if (GUI.Button(new Rect(Screen.width * 0.05f, Screen.height * 0.88f + fSpace, fWidth, fHeight), "BACK", thisOrangeGUISkin.button)) {
                ExitMap();
            }
            // Drawn after the button, so the texture covers the button's own look while clicks
            // still reach the button.
            GUI.DrawTexture(new Rect(Screen.width * 0.05f, Screen.height * 0.88f + fSpace, fWidth, fHeight), tBack);
        }
        // Credits are suppressed while tips are shown, so the two overlays never stack.
        if (ifCredits && !ifViewTips) {
            // Same backdrop and title layout as the help overlay, titled "About".
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
            GUILayout.BeginArea(new Rect(Screen.width * 0.01f, Screen.height * 0.06f, fWidth * 2, fHeight));
            GUILayout.BeginHorizontal();
            GUILayout.BeginVertical();
            GUILayout.Label("About");
            GUILayout.EndVertical();
            GUILayout.EndHorizontal();
            GUILayout.EndArea();
            // GUI.skin stays set for every control drawn after this point in the same frame,
            // including the tips panel.
            GUI.skin = thisOrangeGUISkin;
            GUI.DrawTexture(new Rect(Screen.width / 2 - iSizeBtn * 6, Screen.height / 2 - iSizeBtn * 3.5f, iSizeBtn * 12, iSizeBtn * 7), tBeckWindowTexture);
            // At a height of 1080, the text area is 756×756 and starts at x = centre − 378, 324
            // pixels from the top, inside the background texture.
            GUILayout.BeginArea(new Rect(Screen.width / 2 - iSizeBtn * 3.5f, iSizeBtn * 3, iSizeBtn * 7, iSizeBtn * 7));
            GUILayout.BeginHorizontal();
            GUILayout.BeginVertical();
            GUILayout.Label("This game was developed by Jordan Reyes");
            GUILayout.Label(string.Empty);
            GUILayout.Label("Please, get coins for new developing 250 Class FPV Race - Online, new locations and future updates!");
            GUILayout.Label(string.Empty);
            GUILayout.Label("Special thanks to:");
            GUILayout.Label("Sam Carter");
            GUILayout.Label("Music: bensound.com");
            GUILayout.EndVertical();
            GUILayout.EndHorizontal();
            GUILayout.EndArea();
            // A fixed 370×30 pixel button centred horizontally on the BACK row. It does not scale
            // with the screen like the others.
            if (GUI.Button(new Rect(Screen.width / 2 - 185, Screen.height * 0.88f + fSpace, 370, 30), "Music: http://www.bensound.com/royalty-free-music")) {
                Application.OpenURL("http://www.bensound.com/royalty-free-music");
            }
            // hideGUI clears ifCredits and returns to orbit mode.
            if (GUI.Button(new Rect(Screen.width * 0.05f,  Screen.height * 0.88f + fSpace, fWidth, fHeight), "BACK", thisOrangeGUISkin.button)) {
                hideGUI();
            }
        }
        // Tips are drawn last, so they sit on top of any other overlay in the same frame.
        if (ifViewTips) {
            // Drawn on top of any overlay from earlier in this pass, including the credits box
            // when it was set in the same frame.
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
            GUI.skin = thisOrangeGUISkin;
            // The box title shows the current tip index, from 1 to 21.
            GUI.Box(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 100, 300, 250), "Tips/" + pCountTips);
            GUILayout.BeginArea(new Rect(Screen.width / 2 - 120, Screen.height / 2 - 70, 240, 200));
            GUILayout.BeginHorizontal();
            GUILayout.BeginVertical();
            GUI.color = Color.white;
            // Exactly one label matches when the index is 1 to 21. Any other index leaves the box
            // with no text and no picture.
            if (pCountTips == 1) {
                GUILayout.Label("Get rid of the Advertising! Buy some coins and annoying Ads you'll never see!");
            }
            if (pCountTips == 2) {
                GUILayout.Label("In the menu you can buy new parts and replace the existing more powerful, but you need a coins!");
            }
            if (pCountTips == 3) {
                GUILayout.Label("Update your drone to increase its power and speed. More speed - more coins!");
            }
            if (pCountTips == 4) {
                GUILayout.Label("Collect coins in free flight, or find the nearest race to win more coins!");
            }
            if (pCountTips == 5) {
                GUILayout.Label("At the time of collecting the coins, do acrobatic flips on all sides to give a bonus in as additional coins!");
            }
            if (pCountTips == 6) {
                GUILayout.Label("The frame, motors and other parts destroyed in the fall or fly off contact with the urban environment. Repair parts of each with a coins!");
            }
            if (pCountTips == 7) {
                GUILayout.Label("Sign in to your Facebook, you get free coins and advanced features!");
            }
            if (pCountTips == 8) {
                GUILayout.Label("During an attack on the people you are removed from the penal coin!");
            }
            if (pCountTips == 9) {
                GUILayout.Label("Lures the zombies on the edge of the roof that he fell from a height.");
            }
            if (pCountTips == 10) {
                GUILayout.Label("Destroy the zombies with the help of the lower button Artillery. Do not forget that during the attack on the people who charges are levied penalties coins!");
            }
            if (pCountTips == 11) {
                GUILayout.Label("In the options choose the type of joystick: Touch Screen or Gamepad DirectInput,XInput");
            }
            if (pCountTips == 12) {
                GUILayout.Label("Over capacitive battery increases the duration of the flight, but do not forget that extra weight complicates control!");
            }
            if (pCountTips == 13) {
                GUILayout.Label("Choose one of the frames, and you'll get (trikopter, quadrocopter, hexacopter)!");
            }
            if (pCountTips == 14) {
                GUILayout.Label("More powerful engines increase speed and maneuverability!");
            }
            if (pCountTips == 15) {
                GUILayout.Label("Buy GPS Module - and drone will fight with wind drift automatic!");
            }
            if (pCountTips == 16) {
                GUILayout.Label("Buy Telemetry Kit - and follow the on-screen telemetry for speed, altitude, wind, battery level, video signal level!");
            }
            if (pCountTips == 17) {
                GUILayout.Label("Buying Ultrasonic Sensor - you reduce the chance of accidental crash at low altitude!");
            }
            if (pCountTips == 18) {
                GUILayout.Label("Buying suspension for camera Brushless Gimbal 2D - you smooth out the rotation of the camera, and a stable video image!");
            }
            if (pCountTips == 19) {
                GUILayout.Label("In the game options you can change the tilt angle for stunts, yaw rate, choose the type controls and more!");
            }
            if (pCountTips == 20) {
                GUILayout.Label("Resist with the wind you can use the GPS! And you can hide from the wind behind the building.");
            }
            if (pCountTips == 21) {
                GUILayout.Label("Connect the Gamepad and enjoy perfect Control! Do not forget to switch it in the Options!");
            }
            GUI.color = Color.white;
            GUILayout.EndVertical();
            GUILayout.EndHorizontal();
            GUILayout.EndArea();
            if (pCountTips == 1) {
                // ScaleToFit keeps the picture's aspect ratio inside the 240×100 area, so wide or
                // tall pictures get empty margins rather than distortion.
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_4, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 2) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_2, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 3) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_3, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 4) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_1, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 5) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_5, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 6) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_6, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 7) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_7, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 8) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_8, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 9) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_9, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 10) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_10, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 11) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_11, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 12) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_12, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 13) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_13, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 14) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_14, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 15) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_15, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 16) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_16, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 17) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_17, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 18) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_18, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 19) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_19, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 20) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_20, ScaleMode.ScaleToFit);
            }
            if (pCountTips == 21) {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 20, 240, 100), TextureTip_21, ScaleMode.ScaleToFit);
            }
            // Forward and back wrap around the 21 tips: 21 goes to 1 and 1 goes to 21. These
            // buttons do not save the index.
            if (GUI.Button(new Rect(Screen.width * 0.65f - 25, Screen.height / 2 + 170, 50, 30), ">>")) {
                // Example: at tip 21, one press gives 22, which the check below turns into 1.
                pCountTips++;
                // ifViewHelp only counts presses here and is not read anywhere in this class.
                ifViewHelp = ifViewHelp + 1;
                if (pCountTips > 21) {
                    pCountTips = 1;
                }
                SoundPlay("BtnDown");
            }
            if (GUI.Button(new Rect(Screen.width * 0.35f - 25, Screen.height / 2 + 170, 50, 30), "<<")) {
                // Example: at tip 1, one press gives 0, which becomes 21.
                pCountTips--;
                ifViewHelp = ifViewHelp + 1;
                if (pCountTips < 1) {
                    pCountTips = 21;
                }
                SoundPlay("BtnDown");
            }
            GUI.color = new Color(0.98f, 0.59f, 0.2f, 1f);
            // Moves to the next tip, wrapping 21 to 1, and saves it so the next menu start opens
            // on a new tip. It then closes the tips and starts the one-time finger hints.
            if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height / 2 + 170, 100, 30), "I got it!")) {
                // Example: pressing on tip 21 saves 1, so the next menu start opens on the first
                // tip again.
                pCountTips++;
                if (pCountTips > 21) {
                    pCountTips = 1;
                }
                PlayerPrefs.SetInt("Tips_Count_Pref", pCountTips);
                HideTips();
                SoundPlay("BtnDown");
                // Started after the panel is closed, so the finger hints appear on the bare menu.
                StartCoroutine(ViewFinger());
            }
        }
    }

    public virtual void HideTips()
    {
        // Only clears the flag. The camera mode and ads are not touched.
        ifViewTips = false;
    }

    public virtual void openUrl()
    {
    }

    public virtual void hideGUI()
    {
        // Closing credits returns to orbit mode, but the upgrade panels hidden by GetCredits stay
        // hidden.
        ifCredits = false;
        ChangeViewCam(true);
        SoundPlay("BtnPush");
    }

    /// <summary>
    /// Saves the local balance to MyScore before leaving. The store window is closed and ads are
    /// hidden before the fade starts.
    /// </summary>
    public virtual IEnumerator StartGame()
    {
        // Only the local balance is written. The store's balance is not read again before leaving.
        PlayerPrefs.SetInt("MyScore", scoreCount);
        // The store window is closed before the fade, so no store message runs during the scene
        // change.
        objExampleWindow.SendMessage("CloseSoomla");
        objAds.BroadcastMessage("Hide");
        ObjFader.SendMessage("OnFadeIN");
        // The 2 s wait gives the fader time to finish before scene index 1 loads.
        yield return new WaitForSeconds(2);
        // Loads by build index through the legacy Application.LoadLevel call, so the game scene
        // must be at index 1 in the build list.
        Application.LoadLevel(1);
    }

    /// <summary>
    /// With music on, only "menu" starts track 06 and any other action changes nothing. With music
    /// off, the track is always stopped.
    /// </summary>
    public virtual void musicPlayer(string action)
    {
        // A nonzero MusicSwith means music on, matching the seeded default 1.
        if (MusicSwith != 0) {
            if (action == "menu") {
                Audio_Source_06.Play();
            }
            return;
        }
        // Reached only when music is off, whatever the action string is.
        Audio_Source_06.Stop();
    }

    /// <summary>
    /// Maps a sound name to an audio source. An unknown name plays nothing. "Buy" also shakes the
    /// camera and fires the white flash effect, and "Coin" also shakes the camera.
    /// </summary>
    public virtual void SoundPlay(string sound)
    {
        // Names are compared exactly and case-sensitively. "btnpush", for example, plays nothing.
        if (sound == "BtnDown") {
            Audio_Source_01.Play();
        } else {
            if (sound == "BtnPush") {
                Audio_Source_02.Play();
            } else {
                if (sound == "Error") {
                    Audio_Source_03.Play();
                } else {
                    if (sound == "Buy") {
                        Audio_Source_04.Play();
                        // Needs an Animation component on ObjCamShake. The shake shares that one
                        // clip with fitting changes.
                        ObjCamShake.GetComponent<Animation>().Play();
                        FxCameraWhite.BroadcastMessage("FxCamPomehi");
                    } else {
                        if (sound == "Coin") {
                            Audio_Source_05.Play();
                            ObjCamShake.GetComponent<Animation>().Play();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// true switches to the free orbit camera, enables touch and shows the social object. false
    /// switches to the follow camera that moves to the target set by ChangeTarget.
    /// </summary>
    public virtual void ChangeViewCam(bool view)
    {
        // Both components must be on Camera_01. Otherwise GetComponent gives null and the enable calls
        // throw.
        test_orbit pTest = Camera_01.GetComponent<test_orbit>();
        SmoothFollow_menu pSmothMenu = Camera_01.GetComponent<SmoothFollow_menu>();
        if (view) {
            // Orbit script on and follow script off. The two are never both enabled after this
            // call.
            pTest.enabled = true;
            pSmothMenu.enabled = false;
            ifEnabledTouch = true;
            // Uses the legacy active property, which sets the object's own active state as
            // SetActive does.
            ObjSocial.active = true;
        } else {
            pTest.enabled = false;
            // The follow script takes over and moves toward the last target broadcast with
            // ChangeTarget.
            pSmothMenu.enabled = true;
            ifEnabledTouch = false;
            ObjSocial.active = false;
        }
    }

    public virtual void Update()
    {
        if (Input.GetKey("r")) {
            PlayerPrefs.DeleteAll();
        }
        if (Input.GetKey("m")) {
            PlayerPrefs.SetInt("EnabledLevels", 21);
        }
    }

    /// <summary>
    /// Opens exactly one upgrade panel, aims the camera at that part, and re-runs its Start method,
    /// so the marker and model match the saved selection. An unknown name only switches the camera
    /// mode and plays the click.
    /// </summary>
    public virtual void ShowMenuUpgrade(string pUpgradeSelectName)
    {
        // Follow mode comes first, so the ChangeTarget broadcast below moves the newly enabled
        // follow camera.
        ChangeViewCam(false);
        viewUpgrageMenu = true;
        // Each branch hides the other six panels, so switching directly from one panel to another
        // never leaves two open.
        if (pUpgradeSelectName == "Frame") {
            ObjMenuUpgrade_Frame.SetActive(true);
            ObjMenuUpgrade_Battary.SetActive(false);
            ObjMenuUpgrade_Motor.SetActive(false);
            ObjMenuUpgrade_Fpv.SetActive(false);
            ObjMenuUpgrade_GPS.SetActive(false);
            ObjMenuUpgrade_TEL.SetActive(false);
            ObjMenuUpgrade_SENS.SetActive(false);
            Camera_01.BroadcastMessage("ChangeTarget", Target_Frame);
            // The frame Start also re-picks the motor model, since MenuUpgradeFrame calls
            // MenuUpgradeMotorStart.
            MenuUpgradeFrameStart();
        } else {
            if (pUpgradeSelectName == "Battary") {
                ObjMenuUpgrade_Frame.SetActive(false);
                ObjMenuUpgrade_Battary.SetActive(true);
                ObjMenuUpgrade_Motor.SetActive(false);
                ObjMenuUpgrade_Fpv.SetActive(false);
                ObjMenuUpgrade_GPS.SetActive(false);
                ObjMenuUpgrade_TEL.SetActive(false);
                ObjMenuUpgrade_SENS.SetActive(false);
                Camera_01.BroadcastMessage("ChangeTarget", Target_Battary);
                MenuUpgradeBattaryStart();
            } else {
                if (pUpgradeSelectName == "Motor") {
                    ObjMenuUpgrade_Frame.SetActive(false);
                    ObjMenuUpgrade_Motor.SetActive(true);
                    ObjMenuUpgrade_Battary.SetActive(false);
                    ObjMenuUpgrade_Fpv.SetActive(false);
                    ObjMenuUpgrade_GPS.SetActive(false);
                    ObjMenuUpgrade_TEL.SetActive(false);
                    ObjMenuUpgrade_SENS.SetActive(false);
                    Camera_01.BroadcastMessage("ChangeTarget", Target_Motor);
                    MenuUpgradeMotorStart();
                } else {
                    if (pUpgradeSelectName == "Fpv") {
                        ObjMenuUpgrade_Frame.SetActive(false);
                        ObjMenuUpgrade_Fpv.SetActive(true);
                        ObjMenuUpgrade_Battary.SetActive(false);
                        ObjMenuUpgrade_Motor.SetActive(false);
                        ObjMenuUpgrade_GPS.SetActive(false);
                        ObjMenuUpgrade_TEL.SetActive(false);
                        ObjMenuUpgrade_SENS.SetActive(false);
                        Camera_01.BroadcastMessage("ChangeTarget", Target_Fpv);
                        MenuUpgradeFpvStart();
                    } else {
                        if (pUpgradeSelectName == "GPS") {
                            ObjMenuUpgrade_Frame.SetActive(false);
                            ObjMenuUpgrade_Fpv.SetActive(false);
                            ObjMenuUpgrade_Battary.SetActive(false);
                            ObjMenuUpgrade_Motor.SetActive(false);
                            ObjMenuUpgrade_GPS.SetActive(true);
                            ObjMenuUpgrade_TEL.SetActive(false);
                            ObjMenuUpgrade_SENS.SetActive(false);
                            Camera_01.BroadcastMessage("ChangeTarget", Target_GPS);
                            MenuUpgradeGPSStart();
                        } else {
                            if (pUpgradeSelectName == "TEL") {
                                ObjMenuUpgrade_Frame.SetActive(false);
                                ObjMenuUpgrade_Fpv.SetActive(false);
                                ObjMenuUpgrade_Battary.SetActive(false);
                                ObjMenuUpgrade_Motor.SetActive(false);
                                ObjMenuUpgrade_GPS.SetActive(false);
                                ObjMenuUpgrade_TEL.SetActive(true);
                                ObjMenuUpgrade_SENS.SetActive(false);
                                Camera_01.BroadcastMessage("ChangeTarget", Target_TEL);
                                MenuUpgradeTELStart();
                            } else {
                                if (pUpgradeSelectName == "SENS") {
                                    ObjMenuUpgrade_Frame.SetActive(false);
                                    ObjMenuUpgrade_Fpv.SetActive(false);
                                    ObjMenuUpgrade_Battary.SetActive(false);
                                    ObjMenuUpgrade_Motor.SetActive(false);
                                    ObjMenuUpgrade_GPS.SetActive(false);
                                    ObjMenuUpgrade_TEL.SetActive(false);
                                    ObjMenuUpgrade_SENS.SetActive(true);
                                    Camera_01.BroadcastMessage("ChangeTarget", Target_SENS);
                                    MenuUpgradeSENSStart();
                                }
                            }
                        }
                    }
                }
            }
        }
        // Plays even for an unknown name. Follow mode and the BACK button stay in that case too.
        SoundPlay("BtnPush");
    }

    /// <summary>
    /// The map keeps orbit mode on, unlike the other menus, and retargets both the map camera and
    /// the follow camera.
    /// </summary>
    public virtual void GetMap()
    {
        // ChangeViewCam(true) also shows the social object and enables touch while the map is
        // open.
        ChangeViewCam(true);
        // Both the map target and the follow target are set, so either camera script ends up on
        // the map.
        Camera_01.BroadcastMessage("ChangeTargetMap", Target_MAP);
        Camera_01.BroadcastMessage("ChangeTarget", Target_MAP);
        SoundPlay("BtnPush");
        ifViewMap = true;
    }

    /// <summary>
    /// Returns both camera targets to the drone.
    /// </summary>
    public virtual void ExitMap()
    {
        // Called by the map BACK button in OnGUI.
        ChangeViewCam(true);
        Camera_01.BroadcastMessage("ChangeTargetMap", Target_Drone);
        Camera_01.BroadcastMessage("ChangeTarget", Target_Drone);
        SoundPlay("BtnPush");
        ifViewMap = false;
    }

    /// <summary>
    /// Hides every panel and clears the upgrade flag, so the upgrade BACK button disappears.
    /// </summary>
    public virtual void HideMenuUpgrade()
    {
        viewUpgrageMenu = false;
        // Back to orbit mode. The camera target is left as it was, with no ChangeTarget sent here.
        ChangeViewCam(true);
        ObjMenuUpgrade_Frame.SetActive(false);
        ObjMenuUpgrade_Battary.SetActive(false);
        ObjMenuUpgrade_Motor.SetActive(false);
        ObjMenuUpgrade_Fpv.SetActive(false);
        ObjMenuUpgrade_GPS.SetActive(false);
        ObjMenuUpgrade_TEL.SetActive(false);
        ObjMenuUpgrade_SENS.SetActive(false);
        SoundPlay("BtnPush");
    }

    /// <summary>
    /// Grants a part that the store reports as owned. No coins are deducted here. The item name
    /// selects only the category: each call raises that category by one tier, whichever name in the
    /// category is used. For example, "frame6" on a frame at tier 1 gives tier 2.
    /// </summary>
    public virtual void Buy_parts_shop(string item)
    {
        // Two names per tiered category both add one tier. For example, "frame4" sent twice on
        // tier 1 ends at tier 3.
        if (item == "frame4") {
            Frame_Progress = Frame_Progress + 1;
            // The new tier becomes the fitted one too, so the grant shows at once.
            pCurrentSelFrameProgress = Frame_Progress;
            // Only the owned tier is saved here. MenuUpgradeFrameStart then fits the new tier, and
            // MenuUpgradeFrame saves it as the fitted tier.
            PlayerPrefs.SetInt("Frame_Progress_Pref", Frame_Progress);
            MenuUpgradeFrameStart();
        } else {
            if (item == "frame6") {
                Frame_Progress = Frame_Progress + 1;
                pCurrentSelFrameProgress = Frame_Progress;
                PlayerPrefs.SetInt("Frame_Progress_Pref", Frame_Progress);
                MenuUpgradeFrameStart();
            } else {
                if (item == "battary3000") {
                    Battary_Progress = Battary_Progress + 1;
                    pCurrentSelBattaryProgress = Battary_Progress;
                    PlayerPrefs.SetInt("Battary_Progress_Pref", Battary_Progress);
                    MenuUpgradeBattaryStart();
                } else {
                    if (item == "battary4000") {
                        Battary_Progress = Battary_Progress + 1;
                        pCurrentSelBattaryProgress = Battary_Progress;
                        PlayerPrefs.SetInt("Battary_Progress_Pref", Battary_Progress);
                        MenuUpgradeBattaryStart();
                    } else {
                        if (item == "motor700") {
                            Motor_Progress = Motor_Progress + 1;
                            pCurrentSelMotorProgress = Motor_Progress;
                            PlayerPrefs.SetInt("Motor_Progress_Pref", Motor_Progress);
                            MenuUpgradeMotorStart();
                        } else {
                            if (item == "motor1000") {
                                Motor_Progress = Motor_Progress + 1;
                                pCurrentSelMotorProgress = Motor_Progress;
                                PlayerPrefs.SetInt("Motor_Progress_Pref", Motor_Progress);
                                MenuUpgradeMotorStart();
                            } else {
                                // GPS, telemetry and sensor go from 0 to 1. "gimbal" raises the
                                // camera row, not a separate part.
                                if (item == "gps") {
                                    GPS_Progress = GPS_Progress + 1;
                                    pCurrentSelGPSProgress = GPS_Progress;
                                    PlayerPrefs.SetInt("GPS_Progress_Pref", GPS_Progress);
                                    MenuUpgradeGPSStart();
                                } else {
                                    if (item == "telem") {
                                        TEL_Progress = TEL_Progress + 1;
                                        pCurrentSelTELProgress = TEL_Progress;
                                        PlayerPrefs.SetInt("TEL_Progress_Pref", TEL_Progress);
                                        MenuUpgradeTELStart();
                                    } else {
                                        if (item == "gimbal") {
                                            Fpv_Progress = Fpv_Progress + 1;
                                            pCurrentSelFpvProgress = Fpv_Progress;
                                            PlayerPrefs.SetInt("Fpv_Progress_Pref", Fpv_Progress);
                                            MenuUpgradeFpvStart();
                                        } else {
                                            if (item == "sens") {
                                                SENS_Progress = SENS_Progress + 1;
                                                pCurrentSelSENSProgress = SENS_Progress;
                                                PlayerPrefs.SetInt("SENS_Progress_Pref", SENS_Progress);
                                                MenuUpgradeSENSStart();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Plays the buy sound, shake and flash even when the name matched no category.
        SoundPlay("Buy");
    }

    /// <summary>
    /// Re-applies the saved fitted tier (0 to 3), then refreshes which buy object is shown. Values
    /// outside 0 to 3 select nothing.
    /// </summary>
    public virtual void MenuUpgradeFrameStart()
    {
        // Each value calls MenuUpgradeFrame with the matching name, so the same ownership check
        // applies. A fitted 0 with an owned tier above 0 is refused and plays the error sound.
        if (pCurrentSelFrameProgress == 0) {
            MenuUpgradeFrame("void");
        } else {
            if (pCurrentSelFrameProgress == 1) {
                
                MenuUpgradeFrame("3Axis");
            } else {
                if (pCurrentSelFrameProgress == 2) {
                    
                    MenuUpgradeFrame("4Axis");
                } else {
                    if (pCurrentSelFrameProgress == 3) {
                        
                        MenuUpgradeFrame("6Axis");
                    }
                }
            }
        }
        // Run after the fitting step, so the buy object reflects the owned tier whether or not the
        // fitting was accepted.
        MenuUpDateFrameBuy();
    }

    /// <summary>
    /// Shows the buy object for the next tier only. At tier 3 none is shown, which is how the shop
    /// stops offering upgrades. Values outside 0 to 3 leave the objects as they are.
    /// </summary>
    public virtual void MenuUpDateFrameBuy()
    {
        if (Frame_Progress == 0) {
            
            // Example: owned tier 1 shows only the second buy object, the offer for tier 2.
            Obj_Frame_01_Buy.SetActive(true);
            Obj_Frame_02_Buy.SetActive(false);
            Obj_Frame_03_Buy.SetActive(false);
        } else {
            if (Frame_Progress == 1) {
                
                Obj_Frame_01_Buy.SetActive(false);
                Obj_Frame_02_Buy.SetActive(true);
                Obj_Frame_03_Buy.SetActive(false);
            } else {
                if (Frame_Progress == 2) {
                    
                    Obj_Frame_01_Buy.SetActive(false);
                    Obj_Frame_02_Buy.SetActive(false);
                    Obj_Frame_03_Buy.SetActive(true);
                } else {
                    if (Frame_Progress == 3) {
                        Obj_Frame_01_Buy.SetActive(false);
                        Obj_Frame_02_Buy.SetActive(false);
                        Obj_Frame_03_Buy.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fits a frame tier only if it is owned. "void" needs Frame_Progress to be 0, and tier n needs
    /// Frame_Progress &gt; n-1. If it is not owned, the error sound plays and the fitted tier stays
    /// as it was.
    /// </summary>
    public virtual void MenuUpgradeFrame(string pSelect)
    {
        if (pSelect == "void" && Frame_Progress == 0) {
            // Marker x positions for the four slots: -0.744 for none, then 0.744, 1.027 and 1.325.
            // The battery and motor rows use the same values.
            float fX = -0.7438691f;
            // Only x is changed, so the marker keeps its y and z within the panel.
            Vector3 posBtn = ObjMenuUpgrade_Frame_Select.transform.localPosition;
            posBtn.x = fX;
            ObjMenuUpgrade_Frame_Select.transform.localPosition = posBtn;
            
            Obj_Frame_01.SetActive(false);
            Obj_Frame_02.SetActive(false);
            Obj_Frame_03.SetActive(false);
            // The fitted tier is changed only inside an accepted branch.
            pCurrentSelFrameProgress = 0;
        } else {
            if (pSelect == "3Axis" && Frame_Progress > 0) {
                float fX = 0.7438691f;
                Vector3 posBtn = ObjMenuUpgrade_Frame_Select.transform.localPosition;
                posBtn.x = fX;
                ObjMenuUpgrade_Frame_Select.transform.localPosition = posBtn;
                
                Obj_Frame_01.SetActive(true);
                Obj_Frame_02.SetActive(false);
                Obj_Frame_03.SetActive(false);
                // Fitting tier 1 needs any owned tier above 0, so a lower tier can always be
                // fitted once a higher one is owned.
                pCurrentSelFrameProgress = 1;
            } else {
                if (pSelect == "4Axis" && Frame_Progress > 1) {
                    float fX = 1.026961f;
                    Vector3 posBtn = ObjMenuUpgrade_Frame_Select.transform.localPosition;
                    posBtn.x = fX;
                    ObjMenuUpgrade_Frame_Select.transform.localPosition = posBtn;
                    
                    Obj_Frame_01.SetActive(false);
                    Obj_Frame_02.SetActive(true);
                    Obj_Frame_03.SetActive(false);
                    pCurrentSelFrameProgress = 2;
                } else {
                    if (pSelect == "6Axis" && Frame_Progress > 2) {
                        float fX = 1.3246f;
                        Vector3 posBtn = ObjMenuUpgrade_Frame_Select.transform.localPosition;
                        posBtn.x = fX;
                        ObjMenuUpgrade_Frame_Select.transform.localPosition = posBtn;
                        
                        Obj_Frame_01.SetActive(false);
                        Obj_Frame_02.SetActive(false);
                        Obj_Frame_03.SetActive(true);
                        pCurrentSelFrameProgress = 3;
                    } else {
                        // Reached when the name is unknown or the tier is not owned. The markers,
                        // models and fitted tier keep their previous state.
                        SoundPlay("Error");
                    }
                }
            }
        }
        // The fitted tier is saved even when the choice was refused. In that case the value
        // written is the unchanged one.
        PlayerPrefs.SetInt("Current_Frame_Progress_Pref", pCurrentSelFrameProgress);
        // Motor models exist separately for each frame, so changing the frame must re-pick the
        // motor model.
        MenuUpgradeMotorStart();
        // The click and shake follow the error sound too. MenuUpgradeMotorStart above has already
        // played them once, so a frame change plays them twice.
        SoundPlay("BtnPush");
        ObjCamShake.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Deducts locally only when the balance covers the price. The tier rises by one and becomes
    /// fitted, the change is saved, and the store balance is charged the same amount.
    /// </summary>
    public virtual void MenuUpgradeFrameBuy(int price)
    {
        // A price equal to the balance is accepted and leaves 0. Example: balance 500 and price
        // 300 leave 200, and the frame goes from tier 1 to 2.
        if (scoreCount >= price) {
            scoreCount -= price;
            
            Frame_Progress = Frame_Progress + 1;
            // The new tier is fitted at once. MenuUpgradeFrameStart below applies it to the marker
            // and model.
            pCurrentSelFrameProgress = Frame_Progress;
            SoundPlay("Buy");
            // The marker pulse plays before the marker is moved by MenuUpgradeFrameStart.
            ObjMenuUpgrade_Frame_Select.GetComponent<Animation>().Play();
            PlayerPrefs.SetInt("Frame_Progress_Pref", Frame_Progress);
            // The store is charged the same price that was deducted locally, keeping the two
            // balances in step.
            objExampleWindow.SendMessage("TakeBallans", price);
            
            // Tier 1 is owned from the start, so the store is told about a part only for tiers 2
            // and 3.
            if (Frame_Progress == 2) {
                objExampleWindow.SendMessage("GiveParts", "frame4");
            } else {
                if (Frame_Progress == 3) {
                    objExampleWindow.SendMessage("GiveParts", "frame6");
                }
            }
        } else {
            SoundPlay("Error");
            // A refused purchase changes no tier and opens the coin window, clearing the upgrade
            // BACK button on the way.
            GetCoinsMenu();
        }
        // Runs in both branches, so the marker, model and buy button always match the current
        // state.
        MenuUpgradeFrameStart();
        // The label is refreshed in both branches. After a refusal it shows the unchanged balance.
        AplyGuiScore(scoreCount);
    }

    /// <summary>
    /// Same scheme as the frame: the saved fitted tier 0 to 3 is re-applied, then the buy object is
    /// refreshed.
    /// </summary>
    public virtual void MenuUpgradeBattaryStart()
    {
        // Names map to tiers as "void" 0, "2200" 1, "3000" 2 and "4000" 3.
        if (pCurrentSelBattaryProgress == 0) {
            MenuUpgradeBattary("void");
        } else {
            if (pCurrentSelBattaryProgress == 1) {
                
                MenuUpgradeBattary("2200");
            } else {
                if (pCurrentSelBattaryProgress == 2) {
                    
                    MenuUpgradeBattary("3000");
                } else {
                    if (pCurrentSelBattaryProgress == 3) {
                        
                        MenuUpgradeBattary("4000");
                    }
                }
            }
        }
        // Refreshes the battery buy objects after the fitting step, as the frame row does.
        MenuUpDateBattaryBuy();
    }

    public virtual void MenuUpDateBattaryBuy()
    {
        if (Battary_Progress == 0) {
            
            // Same next-tier rule as the frame row: only the offer for the tier above the owned
            // one is active.
            Obj_Battary_01_Buy.SetActive(true);
            Obj_Battary_02_Buy.SetActive(false);
            Obj_Battary_03_Buy.SetActive(false);
        } else {
            if (Battary_Progress == 1) {
                
                Obj_Battary_01_Buy.SetActive(false);
                Obj_Battary_02_Buy.SetActive(true);
                Obj_Battary_03_Buy.SetActive(false);
            } else {
                if (Battary_Progress == 2) {
                    
                    Obj_Battary_01_Buy.SetActive(false);
                    Obj_Battary_02_Buy.SetActive(false);
                    Obj_Battary_03_Buy.SetActive(true);
                } else {
                    if (Battary_Progress == 3) {
                        Obj_Battary_01_Buy.SetActive(false);
                        Obj_Battary_02_Buy.SetActive(false);
                        Obj_Battary_03_Buy.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same ownership rule as MenuUpgradeFrame: "2200", "3000" and "4000" need Battary_Progress
    /// above 0, 1 and 2 respectively.
    /// </summary>
    public virtual void MenuUpgradeBattary(string pSelect)
    {
        if (pSelect == "void" && Battary_Progress == 0) {
            // Same marker positions as the frame row. The battery models are switched just as the
            // frame models are.
            float fX = -0.7438691f;
            Vector3 posBtn = ObjMenuUpgrade_Battary_Select.transform.localPosition;
            posBtn.x = fX;
            ObjMenuUpgrade_Battary_Select.transform.localPosition = posBtn;
            
            Obj_Battary_01.SetActive(false);
            Obj_Battary_02.SetActive(false);
            Obj_Battary_03.SetActive(false);
            pCurrentSelBattaryProgress = 0;
        } else {
            if (pSelect == "2200" && Battary_Progress > 0) {
                float fX = 0.7438691f;
                Vector3 posBtn = ObjMenuUpgrade_Battary_Select.transform.localPosition;
                posBtn.x = fX;
                ObjMenuUpgrade_Battary_Select.transform.localPosition = posBtn;
                
                Obj_Battary_01.SetActive(true);
                Obj_Battary_02.SetActive(false);
                Obj_Battary_03.SetActive(false);
                pCurrentSelBattaryProgress = 1;
            } else {
                if (pSelect == "3000" && Battary_Progress > 1) {
                    float fX = 1.026961f;
                    Vector3 posBtn = ObjMenuUpgrade_Battary_Select.transform.localPosition;
                    posBtn.x = fX;
                    ObjMenuUpgrade_Battary_Select.transform.localPosition = posBtn;
                    
                    Obj_Battary_01.SetActive(false);
                    Obj_Battary_02.SetActive(true);
                    Obj_Battary_03.SetActive(false);
                    pCurrentSelBattaryProgress = 2;
                } else {
                    if (pSelect == "4000" && Battary_Progress > 2) {
                        float fX = 1.3246f;
                        Vector3 posBtn = ObjMenuUpgrade_Battary_Select.transform.localPosition;
                        posBtn.x = fX;
                        ObjMenuUpgrade_Battary_Select.transform.localPosition = posBtn;
                        
                        Obj_Battary_01.SetActive(false);
                        Obj_Battary_02.SetActive(false);
                        Obj_Battary_03.SetActive(true);
                        pCurrentSelBattaryProgress = 3;
                    } else {
                        // A refused choice leaves the marker, models and fitted tier as they were.
                        SoundPlay("Error");
                    }
                }
            }
        }
        // Unlike the frame, the battery row does not refresh the motors. Click and shake play
        // once, then the fitted tier is saved.
        SoundPlay("BtnPush");
        ObjCamShake.GetComponent<Animation>().Play();
        PlayerPrefs.SetInt("Current_Battary_Progress_Pref", pCurrentSelBattaryProgress);
    }

    /// <summary>
    /// Same purchase flow as the frame. Only tiers 2 and 3 are reported to the store.
    /// </summary>
    public virtual void MenuUpgradeBattaryBuy(int price)
    {
        if (scoreCount >= price) {
            // Same check and deduction as the frame purchase. A price above the balance changes
            // nothing and opens the coin window.
            scoreCount -= price;
            
            Battary_Progress = Battary_Progress + 1;
            pCurrentSelBattaryProgress = Battary_Progress;
            SoundPlay("Buy");
            ObjMenuUpgrade_Battary_Select.GetComponent<Animation>().Play();
            PlayerPrefs.SetInt("Battary_Progress_Pref", Battary_Progress);
            objExampleWindow.SendMessage("TakeBallans", price);
            
            if (Battary_Progress == 2) {
                // Store part names for the battery tiers: "battary3000" at tier 2 and
                // "battary4000" at tier 3.
                objExampleWindow.SendMessage("GiveParts", "battary3000");
            } else {
                if (Battary_Progress == 3) {
                    objExampleWindow.SendMessage("GiveParts", "battary4000");
                    
                }
            }
        } else {
            SoundPlay("Error");
            GetCoinsMenu();
        }
        // Re-applies the fitted tier and the buy objects in both branches, so the row matches its
        // state even after a refusal.
        MenuUpgradeBattaryStart();
        AplyGuiScore(scoreCount);
    }

    /// <summary>
    /// Depends on pCurrentSelFrameProgress, so it must run after the frame selection is known.
    /// </summary>
    public virtual void MenuUpgradeMotorStart()
    {
        // Names map to tiers as "void" 0, "400" 1, "700" 2 and "1000" 3.
        if (pCurrentSelMotorProgress == 0) {
            MenuUpgradeMotor("void");
        } else {
            if (pCurrentSelMotorProgress == 1) {
                
                MenuUpgradeMotor("400");
            } else {
                if (pCurrentSelMotorProgress == 2) {
                    
                    MenuUpgradeMotor("700");
                } else {
                    if (pCurrentSelMotorProgress == 3) {
                        
                        MenuUpgradeMotor("1000");
                    }
                }
            }
        }
        // The motor buy objects depend only on Motor_Progress, not on the frame.
        MenuUpDateMotorBuy();
    }

    public virtual void MenuUpDateMotorBuy()
    {
        if (Motor_Progress == 0) {
            
            // Same next-tier rule as the frame and battery rows.
            Obj_Motor_01_Buy.SetActive(true);
            Obj_Motor_02_Buy.SetActive(false);
            Obj_Motor_03_Buy.SetActive(false);
        } else {
            if (Motor_Progress == 1) {
                
                Obj_Motor_01_Buy.SetActive(false);
                Obj_Motor_02_Buy.SetActive(true);
                Obj_Motor_03_Buy.SetActive(false);
            } else {
                if (Motor_Progress == 2) {
                    
                    Obj_Motor_01_Buy.SetActive(false);
                    Obj_Motor_02_Buy.SetActive(false);
                    Obj_Motor_03_Buy.SetActive(true);
                } else {
                    if (Motor_Progress == 3) {
                        Obj_Motor_01_Buy.SetActive(false);
                        Obj_Motor_02_Buy.SetActive(false);
                        Obj_Motor_03_Buy.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Motor tier and fitted frame together pick one of nine models: 3, 4 or 6 arms × 400, 700 or
    /// 1000. Only that model is left active.
    /// </summary>
    public virtual void MenuUpgradeMotor(string pSelect)
    {
        // "void" moves the marker but leaves the motor models as they were.
        if (pSelect == "void" && Motor_Progress == 0) {
            float fX = -0.7438691f;
            Vector3 posBtn = ObjMenuUpgrade_Motor_Select.transform.localPosition;
            posBtn.x = fX;
            ObjMenuUpgrade_Motor_Select.transform.localPosition = posBtn;
            // The fitted motor tier drops to 0 without touching the nine models.
            pCurrentSelMotorProgress = 0;
        } else {
            if (pSelect == "400" && Motor_Progress > 0) {
                float fX = 0.7438691f;
                Vector3 posBtn = ObjMenuUpgrade_Motor_Select.transform.localPosition;
                posBtn.x = fX;
                ObjMenuUpgrade_Motor_Select.transform.localPosition = posBtn;
                
                // With no frame fitted (0), none of the frame branches match, so the motor models
                // are left unchanged.
                if (pCurrentSelFrameProgress == 1) {
                    Obj_Motor_3_400.SetActive(true);
                    Obj_Motor_3_700.SetActive(false);
                    Obj_Motor_3_1000.SetActive(false);
                    Obj_Motor_4_400.SetActive(false);
                    Obj_Motor_4_700.SetActive(false);
                    Obj_Motor_4_1000.SetActive(false);
                    Obj_Motor_6_400.SetActive(false);
                    Obj_Motor_6_700.SetActive(false);
                    Obj_Motor_6_1000.SetActive(false);
                } else {
                    if (pCurrentSelFrameProgress == 2) {
                        Obj_Motor_3_400.SetActive(false);
                        Obj_Motor_3_700.SetActive(false);
                        Obj_Motor_3_1000.SetActive(false);
                        Obj_Motor_4_400.SetActive(true);
                        Obj_Motor_4_700.SetActive(false);
                        Obj_Motor_4_1000.SetActive(false);
                        Obj_Motor_6_400.SetActive(false);
                        Obj_Motor_6_700.SetActive(false);
                        Obj_Motor_6_1000.SetActive(false);
                    } else {
                        if (pCurrentSelFrameProgress == 3) {
                            Obj_Motor_3_400.SetActive(false);
                            Obj_Motor_3_700.SetActive(false);
                            Obj_Motor_3_1000.SetActive(false);
                            Obj_Motor_4_400.SetActive(false);
                            Obj_Motor_4_700.SetActive(false);
                            Obj_Motor_4_1000.SetActive(false);
                            Obj_Motor_6_400.SetActive(true);
                            Obj_Motor_6_700.SetActive(false);
                            Obj_Motor_6_1000.SetActive(false);
                        }
                    }
                }
                // Set even when no frame branch matched, so the fitted motor tier is kept while no
                // model changes.
                pCurrentSelMotorProgress = 1;
            } else {
                if (pSelect == "700" && Motor_Progress > 1) {
                    float fX = 1.026961f;
                    Vector3 posBtn = ObjMenuUpgrade_Motor_Select.transform.localPosition;
                    posBtn.x = fX;
                    ObjMenuUpgrade_Motor_Select.transform.localPosition = posBtn;
                    
                    // Example: a fitted frame tier 1 with motor "700" leaves only Obj_Motor_3_700
                    // active.
                    if (pCurrentSelFrameProgress == 1) {
                        Obj_Motor_3_400.SetActive(false);
                        Obj_Motor_3_700.SetActive(true);
                        Obj_Motor_3_1000.SetActive(false);
                        Obj_Motor_4_400.SetActive(false);
                        Obj_Motor_4_700.SetActive(false);
                        Obj_Motor_4_1000.SetActive(false);
                        Obj_Motor_6_400.SetActive(false);
                        Obj_Motor_6_700.SetActive(false);
                        Obj_Motor_6_1000.SetActive(false);
                    } else {
                        if (pCurrentSelFrameProgress == 2) {
                            Obj_Motor_3_400.SetActive(false);
                            Obj_Motor_3_700.SetActive(false);
                            Obj_Motor_3_1000.SetActive(false);
                            Obj_Motor_4_400.SetActive(false);
                            Obj_Motor_4_700.SetActive(true);
                            Obj_Motor_4_1000.SetActive(false);
                            Obj_Motor_6_400.SetActive(false);
                            Obj_Motor_6_700.SetActive(false);
                            Obj_Motor_6_1000.SetActive(false);
                        } else {
                            if (pCurrentSelFrameProgress == 3) {
                                Obj_Motor_3_400.SetActive(false);
                                Obj_Motor_3_700.SetActive(false);
                                Obj_Motor_3_1000.SetActive(false);
                                Obj_Motor_4_400.SetActive(false);
                                Obj_Motor_4_700.SetActive(false);
                                Obj_Motor_4_1000.SetActive(false);
                                Obj_Motor_6_400.SetActive(false);
                                Obj_Motor_6_700.SetActive(true);
                                Obj_Motor_6_1000.SetActive(false);
                            }
                        }
                    }
                    pCurrentSelMotorProgress = 2;
                } else {
                    if (pSelect == "1000" && Motor_Progress > 2) {
                        float fX = 1.3246f;
                        Vector3 posBtn = ObjMenuUpgrade_Motor_Select.transform.localPosition;
                        posBtn.x = fX;
                        ObjMenuUpgrade_Motor_Select.transform.localPosition = posBtn;
                        
                        if (pCurrentSelFrameProgress == 1) {
                            Obj_Motor_3_400.SetActive(false);
                            Obj_Motor_3_700.SetActive(false);
                            Obj_Motor_3_1000.SetActive(true);
                            Obj_Motor_4_400.SetActive(false);
                            Obj_Motor_4_700.SetActive(false);
                            Obj_Motor_4_1000.SetActive(false);
                            Obj_Motor_6_400.SetActive(false);
                            Obj_Motor_6_700.SetActive(false);
                            Obj_Motor_6_1000.SetActive(false);
                        } else {
                            // Example: a fitted frame tier 2 with motor "1000" leaves only
                            // Obj_Motor_4_1000 active.
                            if (pCurrentSelFrameProgress == 2) {
                                Obj_Motor_3_400.SetActive(false);
                                Obj_Motor_3_700.SetActive(false);
                                Obj_Motor_3_1000.SetActive(false);
                                Obj_Motor_4_400.SetActive(false);
                                Obj_Motor_4_700.SetActive(false);
                                Obj_Motor_4_1000.SetActive(true);
                                Obj_Motor_6_400.SetActive(false);
                                Obj_Motor_6_700.SetActive(false);
                                Obj_Motor_6_1000.SetActive(false);
                            } else {
                                if (pCurrentSelFrameProgress == 3) {
                                    Obj_Motor_3_400.SetActive(false);
                                    Obj_Motor_3_700.SetActive(false);
                                    Obj_Motor_3_1000.SetActive(false);
                                    Obj_Motor_4_400.SetActive(false);
                                    Obj_Motor_4_700.SetActive(false);
                                    Obj_Motor_4_1000.SetActive(false);
                                    Obj_Motor_6_400.SetActive(false);
                                    Obj_Motor_6_700.SetActive(false);
                                    Obj_Motor_6_1000.SetActive(true);
                                }
                            }
                        }
                        pCurrentSelMotorProgress = 3;
                    } else {
                        // Also reached when the frame changed but the saved motor tier is no
                        // longer owned, for example after prefs were edited. The models are then
                        // left as they were.
                        SoundPlay("Error");
                    }
                }
            }
        }
        SoundPlay("BtnPush");
        ObjCamShake.GetComponent<Animation>().Play();
        // Saved last, after the sounds, so a refused choice writes back the previous fitted tier.
        PlayerPrefs.SetInt("Current_Motor_Progress_Pref", pCurrentSelMotorProgress);
    }

    /// <summary>
    /// Same purchase flow as the frame. Only tiers 2 and 3 are reported to the store.
    /// </summary>
    public virtual void MenuUpgradeMotorBuy(int price)
    {
        if (scoreCount >= price) {
            scoreCount -= price;
            
            
            Motor_Progress = Motor_Progress + 1;
            pCurrentSelMotorProgress = Motor_Progress;
            SoundPlay("Buy");
            ObjMenuUpgrade_Motor_Select.GetComponent<Animation>().Play();
            PlayerPrefs.SetInt("Motor_Progress_Pref", Motor_Progress);
            objExampleWindow.SendMessage("TakeBallans", price);
            
            if (Motor_Progress == 2) {
                // Store part names for the motor tiers: "motor700" at tier 2 and "motor1000" at
                // tier 3.
                objExampleWindow.SendMessage("GiveParts", "motor700");
            } else {
                if (Motor_Progress == 3) {
                    objExampleWindow.SendMessage("GiveParts", "motor1000");
                    
                }
            }
        } else {
            SoundPlay("Error");
            GetCoinsMenu();
        }
        // Re-picks the motor model from the new tier and the fitted frame.
        MenuUpgradeMotorStart();
        AplyGuiScore(scoreCount);
    }

    public virtual void MenuUpgradeFpvStart()
    {
        // Names map to tiers as "void" 0, "Camera" 1, "H2D" 2 and "H3D" 3.
        if (pCurrentSelFpvProgress == 0) {
            MenuUpgradeFpv("void");
        } else {
            if (pCurrentSelFpvProgress == 1) {
                
                MenuUpgradeFpv("Camera");
            } else {
                if (pCurrentSelFpvProgress == 2) {
                    
                    MenuUpgradeFpv("H2D");
                } else {
                    if (pCurrentSelFpvProgress == 3) {
                        
                        MenuUpgradeFpv("H3D");
                    }
                }
            }
        }
        MenuUpDateFpvBuy();
    }

    /// <summary>
    /// Only two buy objects are switched for the camera row. At tier 2 or 3 both are hidden.
    /// </summary>
    public virtual void MenuUpDateFpvBuy()
    {
        if (Fpv_Progress == 0) {
            
            // Owned tier 0 offers the first camera and tier 1 the second. No third buy object is
            // switched.
            Obj_Fpv_01_Buy.SetActive(true);
            Obj_Fpv_02_Buy.SetActive(false);
        } else {
            if (Fpv_Progress == 1) {
                
                Obj_Fpv_01_Buy.SetActive(false);
                Obj_Fpv_02_Buy.SetActive(true);
            } else {
                if (Fpv_Progress == 2) {
                    
                    Obj_Fpv_01_Buy.SetActive(false);
                    Obj_Fpv_02_Buy.SetActive(false);
                } else {
                    if (Fpv_Progress == 3) {
                        Obj_Fpv_01_Buy.SetActive(false);
                        Obj_Fpv_02_Buy.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ownership rule as for the frame, but with the camera row's own marker positions: -0.851,
    /// 0.851, 1.244, 1.325. Tier 3 hides both camera models.
    /// </summary>
    public virtual void MenuUpgradeFpv(string pSelect)
    {
        if (pSelect == "void" && Fpv_Progress == 0) {
            float fX = -0.851f;
            Vector3 posBtn = ObjMenuUpgrade_Fpv_Select.transform.localPosition;
            posBtn.x = fX;
            ObjMenuUpgrade_Fpv_Select.transform.localPosition = posBtn;
            
            // The camera row has two models and its own marker spacing, unlike the three-model
            // rows above.
            Obj_Fpv_01.SetActive(false);
            Obj_Fpv_02.SetActive(false);
            pCurrentSelFpvProgress = 0;
        } else {
            if (pSelect == "Camera" && Fpv_Progress > 0) {
                float fX = 0.851f;
                Vector3 posBtn = ObjMenuUpgrade_Fpv_Select.transform.localPosition;
                posBtn.x = fX;
                ObjMenuUpgrade_Fpv_Select.transform.localPosition = posBtn;
                
                Obj_Fpv_01.SetActive(true);
                Obj_Fpv_02.SetActive(false);
                pCurrentSelFpvProgress = 1;
            } else {
                if (pSelect == "H2D" && Fpv_Progress > 1) {
                    float fX = 1.244f;
                    Vector3 posBtn = ObjMenuUpgrade_Fpv_Select.transform.localPosition;
                    posBtn.x = fX;
                    ObjMenuUpgrade_Fpv_Select.transform.localPosition = posBtn;
                    
                    Obj_Fpv_01.SetActive(false);
                    Obj_Fpv_02.SetActive(true);
                    pCurrentSelFpvProgress = 2;
                } else {
                    if (pSelect == "H3D" && Fpv_Progress > 2) {
                        float fX = 1.3246f;
                        Vector3 posBtn = ObjMenuUpgrade_Fpv_Select.transform.localPosition;
                        posBtn.x = fX;
                        ObjMenuUpgrade_Fpv_Select.transform.localPosition = posBtn;
                        
                        Obj_Fpv_01.SetActive(false);
                        Obj_Fpv_02.SetActive(false);
                        // Tier 3 moves the marker to the last slot, and no camera model stays
                        // active.
                        pCurrentSelFpvProgress = 3;
                    } else {
                        SoundPlay("Error");
                    }
                }
            }
        }
        SoundPlay("BtnPush");
        ObjCamShake.GetComponent<Animation>().Play();
        // Saved after the click and shake, as in the battery and motor rows.
        PlayerPrefs.SetInt("Current_Fpv_Progress_Pref", pCurrentSelFpvProgress);
    }

    /// <summary>
    /// Every camera purchase reports "gimbal" to the store, whatever tier is reached.
    /// </summary>
    public virtual void MenuUpgradeFpvBuy(int price)
    {
        if (scoreCount >= price) {
            // Same balance check and deduction as the other rows.
            scoreCount -= price;
            
            Fpv_Progress = Fpv_Progress + 1;
            pCurrentSelFpvProgress = Fpv_Progress;
            SoundPlay("Buy");
            ObjMenuUpgrade_Fpv_Select.GetComponent<Animation>().Play();
            PlayerPrefs.SetInt("Fpv_Progress_Pref", Fpv_Progress);
            objExampleWindow.SendMessage("TakeBallans", price);
            
            // Sent for every successful camera purchase. Buy_parts_shop in turn maps "gimbal" to
            // one camera tier.
            objExampleWindow.SendMessage("GiveParts", "gimbal");
            
        } else {
            SoundPlay("Error");
            GetCoinsMenu();
        }
        MenuUpgradeFpvStart();
        AplyGuiScore(scoreCount);
    }

    /// <summary>
    /// Two states only: 0 for not fitted and 1 for fitted.
    /// </summary>
    public virtual void MenuUpgradeGPSStart()
    {
        // Only the fitted values 0 and 1 are replayed. Any other value fits nothing but still
        // refreshes the buy object.
        if (pCurrentSelGPSProgress == 0) {
            MenuUpgradeGPS("void");
        } else {
            if (pCurrentSelGPSProgress == 1) {
                
                MenuUpgradeGPS("GPS");
            }
        }
        MenuUpDateGPSBuy();
    }

    public virtual void MenuUpDateGPSBuy()
    {
        if (GPS_Progress == 0) {
            
            // Owned tier 0 shows the single buy object, and 1 hides it. Higher values leave it as
            // it was.
            Obj_GPS_01_Buy.SetActive(true);
        } else {
            if (GPS_Progress == 1) {
                
                Obj_GPS_01_Buy.SetActive(false);
            }
        }
    }

    /// <summary>
    /// "void" has no ownership check, so the part can always be removed. It shows the first model
    /// and hides the second.
    /// </summary>
    public virtual void MenuUpgradeGPS(string pSelect)
    {
        if (pSelect == "void") {
            // The GPS, telemetry and sensor rows use two marker slots, 0.851 and 1.244, shared
            // with the camera row.
            float fX = 0.851f;
            Vector3 posBtn = ObjMenuUpgrade_GPS_Select.transform.localPosition;
            posBtn.x = fX;
            ObjMenuUpgrade_GPS_Select.transform.localPosition = posBtn;
            
            Obj_GPS_01.SetActive(true);
            Obj_GPS_02.SetActive(false);
            // Removing GPS never plays the error sound, since "void" has no condition.
            pCurrentSelGPSProgress = 0;
        } else {
            // Fitting needs GPS_Progress above 0. Otherwise the error sound plays and the fitted
            // state stays the same.
            if (pSelect == "GPS" && GPS_Progress > 0) {
                float fX = 1.244f;
                Vector3 posBtn = ObjMenuUpgrade_GPS_Select.transform.localPosition;
                posBtn.x = fX;
                ObjMenuUpgrade_GPS_Select.transform.localPosition = posBtn;
                
                Obj_GPS_01.SetActive(false);
                Obj_GPS_02.SetActive(true);
                // The _02 model replaces _01, so exactly one GPS look is active after any accepted
                // choice.
                pCurrentSelGPSProgress = 1;
            } else {
                SoundPlay("Error");
            }
        }
        SoundPlay("BtnPush");
        ObjCamShake.GetComponent<Animation>().Play();
        PlayerPrefs.SetInt("Current_GPS_Progress_Pref", pCurrentSelGPSProgress);
    }

    /// <summary>
    /// Same purchase flow. Only the buy object for tier 0 exists, so the shop offers just the one
    /// purchase.
    /// </summary>
    public virtual void MenuUpgradeGPSBuy(int price)
    {
        if (scoreCount >= price) {
            // Example: balance 120 and price 100 leave 20, and GPS goes from 0 to 1 and is fitted
            // at once.
            scoreCount -= price;
            
            GPS_Progress = GPS_Progress + 1;
            pCurrentSelGPSProgress = GPS_Progress;
            SoundPlay("Buy");
            ObjMenuUpgrade_GPS_Select.GetComponent<Animation>().Play();
            PlayerPrefs.SetInt("GPS_Progress_Pref", GPS_Progress);
            objExampleWindow.SendMessage("TakeBallans", price);
            
            // Store part name "gps". Buy_parts_shop maps it back to one GPS tier.
            objExampleWindow.SendMessage("GiveParts", "gps");
            
        } else {
            SoundPlay("Error");
            GetCoinsMenu();
        }
        // Refreshes the marker, look and buy object, which hides the buy object once GPS_Progress
        // is 1.
        MenuUpgradeGPSStart();
        AplyGuiScore(scoreCount);
    }

    /// <summary>
    /// Same two-state scheme as GPS, for telemetry.
    /// </summary>
    public virtual void MenuUpgradeTELStart()
    {
        // Fitted 0 replays "void" and fitted 1 replays "TEL".
        if (pCurrentSelTELProgress == 0) {
            MenuUpgradeTEL("void");
        } else {
            if (pCurrentSelTELProgress == 1) {
                
                MenuUpgradeTEL("TEL");
            }
        }
        MenuUpDateTELBuy();
    }

    public virtual void MenuUpDateTELBuy()
    {
        if (TEL_Progress == 0) {
            
            // Owned 0 shows the telemetry buy object, and 1 hides it.
            Obj_TEL_01_Buy.SetActive(true);
        } else {
            if (TEL_Progress == 1) {
                
                Obj_TEL_01_Buy.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Removing is always allowed. Fitting needs TEL_Progress above 0.
    /// </summary>
    public virtual void MenuUpgradeTEL(string pSelect)
    {
        if (pSelect == "void") {
            float fX = 0.851f;
            Vector3 posBtn = ObjMenuUpgrade_TEL_Select.transform.localPosition;
            posBtn.x = fX;
            ObjMenuUpgrade_TEL_Select.transform.localPosition = posBtn;
            
            // The unfitted look _01 is shown when the part is removed.
            Obj_TEL_01.SetActive(true);
            Obj_TEL_02.SetActive(false);
            pCurrentSelTELProgress = 0;
        } else {
            if (pSelect == "TEL" && TEL_Progress > 0) {
                float fX = 1.244f;
                Vector3 posBtn = ObjMenuUpgrade_TEL_Select.transform.localPosition;
                posBtn.x = fX;
                ObjMenuUpgrade_TEL_Select.transform.localPosition = posBtn;
                
                Obj_TEL_01.SetActive(false);
                Obj_TEL_02.SetActive(true);
                pCurrentSelTELProgress = 1;
            } else {
                // Refused when TEL_Progress is 0 or the name is unknown. The fitted state stays as
                // it was.
                SoundPlay("Error");
            }
        }
        SoundPlay("BtnPush");
        ObjCamShake.GetComponent<Animation>().Play();
        PlayerPrefs.SetInt("Current_TEL_Progress_Pref", pCurrentSelTELProgress);
    }

    public virtual void MenuUpgradeTELBuy(int price)
    {
        if (scoreCount >= price) {
            // Same balance check and store charge as the GPS purchase.
            scoreCount -= price;
            
            TEL_Progress = TEL_Progress + 1;
            pCurrentSelTELProgress = TEL_Progress;
            SoundPlay("Buy");
            ObjMenuUpgrade_TEL_Select.GetComponent<Animation>().Play();
            PlayerPrefs.SetInt("TEL_Progress_Pref", TEL_Progress);
            objExampleWindow.SendMessage("TakeBallans", price);
            
            // Store part name "telem", which Buy_parts_shop maps to the telemetry row.
            objExampleWindow.SendMessage("GiveParts", "telem");
            
        } else {
            SoundPlay("Error");
            GetCoinsMenu();
        }
        MenuUpgradeTELStart();
        AplyGuiScore(scoreCount);
    }

    /// <summary>
    /// Same two-state scheme as GPS, for the sensor.
    /// </summary>
    public virtual void MenuUpgradeSENSStart()
    {
        // Fitted 0 replays "void" and fitted 1 replays "SENS".
        if (pCurrentSelSENSProgress == 0) {
            MenuUpgradeSENS("void");
        } else {
            if (pCurrentSelSENSProgress == 1) {
                
                MenuUpgradeSENS("SENS");
            }
        }
        MenuUpDateSENSBuy();
    }

    public virtual void MenuUpDateSENSBuy()
    {
        if (SENS_Progress == 0) {
            
            // Owned 0 shows the sensor buy object, and 1 hides it.
            Obj_SENS_01_Buy.SetActive(true);
        } else {
            if (SENS_Progress == 1) {
                
                Obj_SENS_01_Buy.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Removing is always allowed. Fitting needs SENS_Progress above 0.
    /// </summary>
    public virtual void MenuUpgradeSENS(string pSelect)
    {
        if (pSelect == "void") {
            float fX = 0.851f;
            Vector3 posBtn = ObjMenuUpgrade_SENS_Select.transform.localPosition;
            posBtn.x = fX;
            ObjMenuUpgrade_SENS_Select.transform.localPosition = posBtn;
            
            // The unfitted look _01 is shown when the sensor is removed.
            Obj_SENS_01.SetActive(true);
            Obj_SENS_02.SetActive(false);
            pCurrentSelSENSProgress = 0;
        } else {
            if (pSelect == "SENS" && SENS_Progress > 0) {
                float fX = 1.244f;
                Vector3 posBtn = ObjMenuUpgrade_SENS_Select.transform.localPosition;
                posBtn.x = fX;
                ObjMenuUpgrade_SENS_Select.transform.localPosition = posBtn;
                
                Obj_SENS_01.SetActive(false);
                Obj_SENS_02.SetActive(true);
                pCurrentSelSENSProgress = 1;
            } else {
                // Refused when SENS_Progress is 0 or the name is unknown. The fitted state stays
                // as it was.
                SoundPlay("Error");
            }
        }
        SoundPlay("BtnPush");
        ObjCamShake.GetComponent<Animation>().Play();
        PlayerPrefs.SetInt("Current_SENS_Progress_Pref", pCurrentSelSENSProgress);
    }

    public virtual void MenuUpgradeSENSBuy(int price)
    {
        if (scoreCount >= price) {
            // Same balance check and store charge as the GPS purchase.
            scoreCount -= price;
            
            SENS_Progress = SENS_Progress + 1;
            pCurrentSelSENSProgress = SENS_Progress;
            SoundPlay("Buy");
            ObjMenuUpgrade_SENS_Select.GetComponent<Animation>().Play();
            PlayerPrefs.SetInt("SENS_Progress_Pref", SENS_Progress);
            objExampleWindow.SendMessage("TakeBallans", price);
            
            // Store part name "sens", which Buy_parts_shop maps to the sensor row.
            objExampleWindow.SendMessage("GiveParts", "sens");
            
        } else {
            SoundPlay("Error");
            GetCoinsMenu();
        }
        MenuUpgradeSENSStart();
        AplyGuiScore(scoreCount);
    }

    /// <summary>
    /// The unlock button stays visible until ifUnlockZombie is 1.
    /// </summary>
    public virtual void MenuUpgradeZombieStart()
    {
        // Only the value 1 hides the button. Any other saved value keeps it visible.
        if (PlayerPrefs.GetInt("ifUnlockZombie") == 1) {
            objZombieUnlock.SetActive(false);
        } else {
            objZombieUnlock.SetActive(true);
        }
    }

    /// <summary>
    /// Buying the unlock also opens level 21 and selects it, so the next flight starts there.
    /// </summary>
    public virtual void MenuUpgradeZombieBuy(int price)
    {
        if (scoreCount >= price) {
            // The unlock has no tier and sends no part message to the store. It is kept only in
            // PlayerPrefs.
            scoreCount -= price;
            SoundPlay("Buy");
            objExampleWindow.SendMessage("TakeBallans", price);
            PlayerPrefs.SetInt("ifUnlockZombie", 1);
            // Overwrites EnabledLevels whatever it held before, so the saved value is 21
            // afterwards.
            PlayerPrefs.SetInt("EnabledLevels", 21);
            PlayerPrefs.SetInt("CurrentSelectLevel", 21);
            // Hides the unlock button at once.
            MenuUpgradeZombieStart();
        } else {
            SoundPlay("Error");
            GetCoinsMenu();
        }
        AplyGuiScore(scoreCount);
    }

    /// <summary>
    /// The label reads "&lt;coins&gt; P". Rewind before Play makes the pulse restart even when it
    /// is already playing.
    /// </summary>
    public virtual void AplyGuiScore(int score)
    {
        // Example: a score of 250 shows "250 P". A negative score is shown with its minus sign.
        GUI_HighSCore.text = score + " P";
        // Rewind moves the clip back to its start, so a Play call while it is running restarts the
        // pulse instead of being ignored.
        GUI_HighSCore.GetComponent<Animation>().Rewind();
        GUI_HighSCore.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Waits the same 2 s as StartGame so the fade finishes before the app quits.
    /// </summary>
    public virtual IEnumerator ExitGame()
    {
        // Unlike StartGame, this does not save the balance, close the store window or hide ads
        // before fading.
        ObjFader.SendMessage("OnFadeIN");
        yield return new WaitForSeconds(2);
        // Application.Quit has no effect in the editor, so this path only ends a built player.
        Application.Quit();
    }

}
