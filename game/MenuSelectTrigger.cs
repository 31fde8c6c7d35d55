/*
 * A press-and-hold button for a 3D menu object. Pressing it tints its renderer, plays a sound
 * through the object found as "0MENU_SCRIPT_ROOT", and starts a timer. While the button is held,
 * Update grows the object a little each frame; once the timer passes its threshold, the button
 * resets and broadcasts one command to that root. Releasing the button or leaving the object first
 * cancels the press. Start must run before any press, because it caches the root and the starting
 * scale.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuSelectTrigger : MonoBehaviour
{
    /// <summary>
    /// Multiplies Time.deltaTime in Update. At 500 the timer exceeds 25 after about 0.05 seconds of
    /// holding.
    /// </summary>
    public float DeltaTimePress = 500f;

    private GameObject obj_root;

    /// <summary>
    /// Tint while pressed; Defcolor, fully transparent by default, is restored on every reset.
    /// </summary>
    public Color color = new Color(0f, 0f, 0f, 1f);

    public Color Defcolor = new Color(0f, 0f, 0f, 0f);

    public bool ifGUI_Text;

    public bool ifGUI_Texture;

    public float ptime;

    public bool ptimeStart;

    public bool ifGetCoins;

    public bool ifGetParts;

    public bool ifStartGame;

    public bool ifProfile;

    public bool ifCredits;

    public bool ifHelp;

    public bool ifSelectMap;

    public bool ifTips;

    public bool ifViewUpgrade;

    public bool ifHideUpgrade;

    public bool ifBattaryUpgrade;

    public bool ifMotorUpgrade;

    public bool ifFPVUpgrade;

    public bool ifFrameUpgrade;

    public bool ifGPSUpgrade;

    public bool ifTELUpgrade;

    public bool ifSENSUpgrade;

    public bool ifBuyBattary;

    public bool ifBuyFrame;

    public bool ifBuyMotor;

    public bool ifBuyFpv;

    public bool ifBuyGPS;

    public bool ifBuyTEL;

    public bool ifBuySENS;

    public string nameObjtext;

    /// <summary>
    /// When true, presses skip the root's ifEnabledTouch check.
    /// </summary>
    public bool ifButtonMenu = true;

    public bool ifExitGame;

    /// <summary>
    /// Recorded in Start and restored on every reset, so growth never carries over between presses.
    /// </summary>
    private Vector3 StartScaleVector3;

    public TextMesh Text_Price;

    public int price;

    public bool ifBuyZomb;

    public virtual void Start()
    {
        StartScaleVector3 = transform.localScale;
        obj_root = GameObject.Find("0MENU_SCRIPT_ROOT");
        GetComponent<Renderer>().material.color = Defcolor;
        // Text_Price is read only for positive prices, so unpriced buttons may leave it
        // unassigned; a price of 150 shows "150 Coins".
        if (price > 0)
        {
            Text_Price.text = price + " Coins";
        }
    }

    public virtual void OnMouseDown()
    {
        // For non-menu buttons, a false ifEnabledTouch on Menu_script_root drops the press
        // entirely: no tint, no sound, no timer.
        if (!ifButtonMenu)
        {
            Menu_script_root RootScript = obj_root.GetComponent<Menu_script_root>();
            if (RootScript.ifEnabledTouch)
            {
                GetComponent<Renderer>().material.color = color;
                ptime = 0f;
                ptimeStart = true;
                obj_root.BroadcastMessage("SoundPlay", "BtnDown");
            }
        }
        else
        {
            GetComponent<Renderer>().material.color = color;
            ptime = 0f;
            ptimeStart = true;
            obj_root.BroadcastMessage("SoundPlay", "BtnDown");
        }
    }

    public virtual void OnMouseUp()
    {
        // Releasing before the threshold clears the timer, so no command is sent.
        ptimeStart = false;
        ptime = 0f;
        GetComponent<Renderer>().material.color = Defcolor;
        transform.localScale = StartScaleVector3;
    }

    public virtual void OnMouseExit()
    {
        // Dragging off the object cancels the press the same way a release does.
        ptimeStart = false;
        ptime = 0f;
        GetComponent<Renderer>().material.color = Defcolor;
        transform.localScale = StartScaleVector3;
    }

    public virtual void OnMouseEnter()
    {
    }

    public virtual void Update()
    {
        if (ptimeStart)
        {
            // At 60 fps each frame adds about 0.0167 × 500 ≈ 8.3, so the threshold of 25 is
            // crossed on roughly the fourth frame.
            ptime += Time.deltaTime*DeltaTimePress;
            if (ptime > 25f)
            {
                // The timer stops before UpdateViewMenu runs, so each press sends its command
                // once.
                ptimeStart = false;
                ptime = 0f;
                GetComponent<Renderer>().material.color = Defcolor;
                UpdateViewMenu();
                transform.localScale = StartScaleVector3;
            }
            else
            {
                // Each frame below the threshold adds 1/500 of the starting scale, so three frames
                // give about 0.6% growth.
                transform.localScale += StartScaleVector3/500f;
            }
        }
    }

    /// <summary>
    /// Only the first true flag in this chain fires, so an earlier flag wins when several are set.
    /// If none is set, nothing is sent. Buy commands carry price, upgrade and view commands carry
    /// nameObjtext, and the rest carry no argument; BroadcastMessage reaches the root and its
    /// children.
    /// </summary>
    public virtual void UpdateViewMenu()
    {
        if (ifHideUpgrade)
        {
            obj_root.BroadcastMessage("HideMenuUpgrade");
        }
        else if (ifViewUpgrade)
        {
            obj_root.BroadcastMessage("ShowMenuUpgrade", nameObjtext);
        }
        else if (ifBattaryUpgrade)
        {
            obj_root.BroadcastMessage("MenuUpgradeBattary", nameObjtext);
        }
        else if (ifMotorUpgrade)
        {
            obj_root.BroadcastMessage("MenuUpgradeMotor", nameObjtext);
        }
        else if (ifFPVUpgrade)
        {
            obj_root.BroadcastMessage("MenuUpgradeFpv", nameObjtext);
        }
        else if (ifGPSUpgrade)
        {
            obj_root.BroadcastMessage("MenuUpgradeGPS", nameObjtext);
        }
        else if (ifTELUpgrade)
        {
            obj_root.BroadcastMessage("MenuUpgradeTEL", nameObjtext);
        }
        else if (ifSENSUpgrade)
        {
            obj_root.BroadcastMessage("MenuUpgradeSENS", nameObjtext);
        }
        else if (ifBuyBattary)
        {
            obj_root.BroadcastMessage("MenuUpgradeBattaryBuy", price);
        }
        else if (ifFrameUpgrade)
        {
            obj_root.BroadcastMessage("MenuUpgradeFrame", nameObjtext);
        }
        else if (ifBuyFrame)
        {
            obj_root.BroadcastMessage("MenuUpgradeFrameBuy", price);
        }
        else if (ifBuyMotor)
        {
            obj_root.BroadcastMessage("MenuUpgradeMotorBuy", price);
        }
        else if (ifBuyFpv)
        {
            obj_root.BroadcastMessage("MenuUpgradeFpvBuy", price);
        }
        else if (ifBuyGPS)
        {
            obj_root.BroadcastMessage("MenuUpgradeGPSBuy", price);
        }
        else if (ifBuyTEL)
        {
            obj_root.BroadcastMessage("MenuUpgradeTELBuy", price);
        }
        else if (ifBuySENS)
        {
            obj_root.BroadcastMessage("MenuUpgradeSENSBuy", price);
        }
        else if (ifExitGame)
        {
            obj_root.BroadcastMessage("ExitGame");
        }
        else if (ifStartGame)
        {
            obj_root.BroadcastMessage("StartGame");
        }
        else if (ifGetCoins)
        {
            obj_root.BroadcastMessage("GetCoinsMenu");
        }
        else if (ifProfile)
        {
            obj_root.BroadcastMessage("GetProfileMenu");
        }
        else if (ifCredits)
        {
            obj_root.BroadcastMessage("GetCredits");
        }
        else if (ifHelp)
        {
            obj_root.BroadcastMessage("GetHelp");
        }
        else if (ifSelectMap)
        {
            obj_root.BroadcastMessage("GetMap");
        }
        else if (ifGetParts)
        {
            obj_root.BroadcastMessage("GetParts");
        }
        else if (ifBuyZomb)
        {
            obj_root.BroadcastMessage("MenuUpgradeZombieBuy", price);
        }
        else if (ifTips)
        {
            obj_root.BroadcastMessage("ViewTips");
        }
    }

    public MenuSelectTrigger()
    {
        // These repeat the field initializers; values serialized in the Inspector replace them
        // after construction.
        DeltaTimePress = 500f;
        color = new Color(0f, 0f, 0f, 1f);
        Defcolor = new Color(0f, 0f, 0f, 0f);
        ifButtonMenu = true;
    }
}
