/*
 * Runs the menu's store window and sends finished purchases back to the menu. The static open and
 * close calls set the flags on the instance that last woke. Each frame OnGUI draws the coin
 * balance and one row per coin pack or part, and a Buy button passes the item id to
 * StoreInventory.BuyItem. Completed purchases arrive through the OnItemPurchased event: a part
 * goes to 0MENU_SCRIPT_ROOT as Buy_parts_shop with its id, anything else goes there as removeAds,
 * and in both cases the window's object is sent GetBallans.
 */
using Soomla.Store;
using UnityEngine;

namespace Soomla.Store.Example
{
    /// <summary>
    /// The store window on the ExampleWindow object: the coin packs (OpenShop) or the parts with
    /// their store balances (OpenGoods), each with a Buy button, and BACK. Example calls the
    /// static methods.
    /// </summary>
    public class ExampleWindow : MonoBehaviour
    {
        /// <summary>
        /// Set by the latest Awake; every static method goes through it, so an ExampleWindow must
        /// have woken before any of them is called.
        /// </summary>
        private static ExampleWindow instance = null;
        private static bool storeStarted = false;
        private bool isVisible = false;
        private bool isShop = false;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// The store is initialised once for the run, so a return to the menu does not join the
        /// purchase event twice.
        /// </summary>
        public static void StartSoomla()
        {
            if (storeStarted)
                return;
            storeStarted = true;
            StoreEvents.OnItemPurchased += OnItemPurchased;
            SoomlaStore.Initialize(new MuffinRushAssets());
        }

        public static void CloseWindow()
        {
            instance.isVisible = false;
        }

        public static void OpenShop()
        {
            instance.isShop = true;
            instance.isVisible = true;
        }

        public static void OpenGoods()
        {
            instance.isShop = false;
            instance.isVisible = true;
        }

        /// <summary>
        /// The store has already given the item (and taken the coins for a part).
        /// </summary>
        static void OnItemPurchased(VirtualItem item)
        {
            // Looked up by name at each purchase; GameObject.Find returns only active objects, so
            // the menu root must be active when a purchase completes.
            GameObject objRoot = GameObject.Find("0MENU_SCRIPT_ROOT");
            if (item is VirtualGood)
            {
                objRoot.SendMessage("Buy_parts_shop", item.ItemId);
                // SendMessage reaches every component on the window's object, not only this class.
                instance.SendMessage("GetBallans");
            }
            else
            {
                instance.SendMessage("GetBallans");
                objRoot.SendMessage("removeAds");
            }
        }

        void Buy(string itemId)
        {
            try
            {
                // Too few coins for a part is caught here and only printed, so no purchase event
                // fires and the menu gets no message; any other exception is not caught here.
                StoreInventory.BuyItem(itemId);
            }
            catch (InsufficientFundsException e)
            {
                print(e.Message);
            }
        }

        void OnGUI()
        {
            if (!isVisible)
                return;
            // Rows are a fourteenth of the screen height: the balance label sits in row 1, item
            // rows start at row 2 and BACK fills the last row. On a 700-pixel-high screen a row is
            // 50 px and each box 45 px.
            float fRow = Screen.height / 14f;
            float fWidth = Screen.width * 0.3f;
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), isShop ? "Get coins" : "Parts");
            GUILayout.BeginArea(new Rect(Screen.width * 0.05f, fRow, Screen.width * 0.9f, fRow));
            GUILayout.Label("Coins: " + StoreInventory.GetItemBalance(MuffinRushAssets.MUFFIN_CURRENCY.ItemId));
            GUILayout.EndArea();
            float y = fRow * 2;
            if (isShop)
            {
                foreach (VirtualCurrencyPack pack in MuffinRushAssets.COIN_PACKS)
                {
                    GUI.Box(new Rect(Screen.width * 0.05f, y, fWidth, fRow * 0.9f), pack.Name);
                    // Each label box spans 5% to 35% of the width and its button 40% to 70%, on
                    // the same row.
                    if (GUI.Button(new Rect(Screen.width * 0.4f, y, fWidth, fRow * 0.9f), "Buy " + pack.ItemId))
                        Buy(pack.ItemId);
                    y += fRow;
                }
            }
            else
            {
                foreach (VirtualGood part in MuffinRushAssets.PARTS)
                {
                    GUI.Box(new Rect(Screen.width * 0.05f, y, fWidth, fRow * 0.9f),
                        part.Name + ": " + StoreInventory.GetItemBalance(part.ItemId) + " (" + part.Price + " coins)");
                    if (GUI.Button(new Rect(Screen.width * 0.4f, y, fWidth, fRow * 0.9f), "Buy " + part.ItemId))
                        Buy(part.ItemId);
                    y += fRow;
                }
            }
            if (GUI.Button(new Rect(Screen.width * 0.05f, Screen.height - fRow, fWidth, fRow * 0.9f), "BACK"))
            {
                CloseWindow();
                GameObject.Find("0MENU_SCRIPT_ROOT").SendMessage("ExitCoinsMenu");
            }
        }
    }
}
