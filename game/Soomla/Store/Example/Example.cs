/*
 * Unity component that relays calls to ExampleWindow for starting Soomla and opening or closing
 * the shop and goods windows, and works on StoreInventory to give parts or to change and report
 * the currency balance. The balance is read from the store and pushed to a menu object found by
 * name.
 */
using Soomla;
using Soomla.Store;
using UnityEngine;

namespace Soomla.Store.Example
{
    public class Example : MonoBehaviour
    {
        public GameObject objRoot;

        void StartedSoomla()
        {
            ExampleWindow.StartSoomla();
        }

        void CloseSoomla()
        {
            ExampleWindow.CloseWindow();
        }

        void StartCoin()
        {
            ExampleWindow.OpenShop();
        }

        void StartGoods()
        {
            ExampleWindow.OpenGoods();
        }

        void GiveParts(string part)
        {
            print(part);
            // Only these ten exact names give an item, one unit each; any other string is just
            // printed.
            if(part == "frame4")
                StoreInventory.GiveItem("frame4",1);

            if(part == "frame6")
               StoreInventory.GiveItem("frame6",1);

            if(part == "battary3000")
                StoreInventory.GiveItem("battary3000",1);

            if(part == "battary4000")
                StoreInventory.GiveItem("battary4000",1);

            if(part == "motor700")
                StoreInventory.GiveItem("motor700",1);

            if(part == "motor1000")
                StoreInventory.GiveItem("motor1000",1);

            if(part == "gps")
                StoreInventory.GiveItem("gps",1);

            if(part == "telem")
                StoreInventory.GiveItem("telem",1);

            if(part == "gimbal")
                StoreInventory.GiveItem("gimbal",1);

            if(part == "sens")
                StoreInventory.GiveItem("sens",1);
        }


        void TakeBallans(int summ)
        {
            // The amount is passed through unchanged, with no check here against the current
            // balance.
            StoreInventory.TakeItem(MuffinRushAssets.MUFFIN_CURRENCY.ItemId, summ);
        }

        void GiveBallans(int summ)
        {
            StoreInventory.GiveItem(MuffinRushAssets.MUFFIN_CURRENCY.ItemId, summ);
        }

        void SetBallans(int balance)
        {

        }

        void GetBallans()
        {
            // This lookup runs on every call and replaces any value set in the inspector, so an
            // active object with this name must exist in the scene.
            objRoot = GameObject.Find("0MENU_SCRIPT_ROOT");
            int balance = StoreInventory.GetItemBalance(MuffinRushAssets.MUFFIN_CURRENCY.ItemId);
            // The menu object gets the raw integer balance through its SetScoreCount handler.
            objRoot.SendMessage("SetScoreCount", balance);
        }

    }
}
