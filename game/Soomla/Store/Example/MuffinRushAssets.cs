/*
 * Lists the catalogue a Soomla store is set up from through IStoreAssets: one coin currency, three
 * coin packs and ten goods. Packs and goods point at the currency only through
 * MUFFIN_CURRENCY_ITEM_ID, so the coins a pack credits are the coins goods are paid with.
 */
using Soomla.Store;

namespace Soomla.Store.Example
{
    /// <summary>
    /// The store's assets: the coin currency, the coin packs bought on the market and the ten
    /// drone parts, each priced 100 coins.
    /// </summary>
    public class MuffinRushAssets : IStoreAssets
    {
        public const string MUFFIN_CURRENCY_ITEM_ID = "currency_coins";

        /// <summary>
        /// Its id is the same constant every pack and good names, which ties them all to this one
        /// currency.
        /// </summary>
        public static VirtualCurrency MUFFIN_CURRENCY = new VirtualCurrency("Coins", MUFFIN_CURRENCY_ITEM_ID);

        /// <summary>
        /// CurrencyAmount is the coins one pack is worth, so the 500 pack equals five of the 100
        /// pack.
        /// </summary>
        public static VirtualCurrencyPack[] COIN_PACKS =
        {
            new VirtualCurrencyPack("100 coins", "coins_100", 100, MUFFIN_CURRENCY_ITEM_ID),
            new VirtualCurrencyPack("500 coins", "coins_500", 500, MUFFIN_CURRENCY_ITEM_ID),
            new VirtualCurrencyPack("1000 coins", "coins_1000", 1000, MUFFIN_CURRENCY_ITEM_ID),
        };

        // The ids are the part names the menu sends with GiveParts and receives with Buy_parts_shop.
        public static VirtualGood[] PARTS =
        {
            new VirtualGood("Frame 4", "frame4", 100, MUFFIN_CURRENCY_ITEM_ID),
            new VirtualGood("Frame 6", "frame6", 100, MUFFIN_CURRENCY_ITEM_ID),
            new VirtualGood("Battery 3000", "battary3000", 100, MUFFIN_CURRENCY_ITEM_ID),
            new VirtualGood("Battery 4000", "battary4000", 100, MUFFIN_CURRENCY_ITEM_ID),
            new VirtualGood("Motor 700", "motor700", 100, MUFFIN_CURRENCY_ITEM_ID),
            new VirtualGood("Motor 1000", "motor1000", 100, MUFFIN_CURRENCY_ITEM_ID),
            new VirtualGood("GPS", "gps", 100, MUFFIN_CURRENCY_ITEM_ID),
            new VirtualGood("Telemetry", "telem", 100, MUFFIN_CURRENCY_ITEM_ID),
            new VirtualGood("Gimbal", "gimbal", 100, MUFFIN_CURRENCY_ITEM_ID),
            new VirtualGood("Sensor", "sens", 100, MUFFIN_CURRENCY_ITEM_ID),
        };

        public VirtualCurrency[] GetCurrencies()
        {
            // A new one-element array is built on each call, whereas the packs and goods come back
            // as the shared static arrays.
            return new VirtualCurrency[] { MUFFIN_CURRENCY };
        }

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return COIN_PACKS;
        }

        public VirtualGood[] GetGoods()
        {
            return PARTS;
        }
    }
}
