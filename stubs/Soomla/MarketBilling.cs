// Stand-in for the app-store billing behind a market purchase: nothing is ever paid, except when a test says so.
using UnityEngine;

namespace Soomla.Store
{
    public static class MarketBilling
    {
        /// <summary>Set only by tests: while true, every market purchase is paid.</summary>
        public static bool PayForTests;

        internal static bool Pay(string itemId)
        {
            if (!PayForTests)
                Debug.Log("Market purchase of " + itemId + " was not paid: no app-store billing here");
            return PayForTests;
        }
    }
}
