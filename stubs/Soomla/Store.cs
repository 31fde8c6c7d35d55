// Stand-in for the Soomla store library: the store's items, their balances for the run, buying, and the purchase event.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    /// <summary>The items a game hands to SoomlaStore.Initialize.</summary>
    public interface IStoreAssets
    {
        VirtualCurrency[] GetCurrencies();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualGood[] GetGoods();
    }

    public abstract class VirtualItem
    {
        public string Name;
        public string ItemId;

        protected VirtualItem(string name, string itemId)
        {
            Name = name;
            ItemId = itemId;
        }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string itemId) : base(name, itemId) { }
    }

    /// <summary>A pack of currency bought on the market (paid through the app-store billing).</summary>
    public class VirtualCurrencyPack : VirtualItem
    {
        public int CurrencyAmount;
        public string CurrencyItemId;

        public VirtualCurrencyPack(string name, string itemId, int currencyAmount, string currencyItemId) : base(name, itemId)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }
    }

    /// <summary>A good priced in a virtual currency.</summary>
    public class VirtualGood : VirtualItem
    {
        public int Price;
        public string CurrencyItemId;

        public VirtualGood(string name, string itemId, int price, string currencyItemId) : base(name, itemId)
        {
            Price = price;
            CurrencyItemId = currencyItemId;
        }
    }

    public class VirtualItemNotFoundException : Exception
    {
        public VirtualItemNotFoundException(string itemId) : base("No store item with id " + itemId) { }
    }

    public class InsufficientFundsException : Exception
    {
        public InsufficientFundsException(string itemId) : base("Not enough currency to buy " + itemId) { }
    }

    public static class SoomlaStore
    {
        internal static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

        public static void Initialize(IStoreAssets assets)
        {
            items.Clear();
            foreach (VirtualItem item in assets.GetCurrencies()) items[item.ItemId] = item;
            foreach (VirtualItem item in assets.GetCurrencyPacks()) items[item.ItemId] = item;
            foreach (VirtualItem item in assets.GetGoods()) items[item.ItemId] = item;
        }

        internal static VirtualItem GetItem(string itemId)
        {
            VirtualItem item;
            if (itemId == null || !items.TryGetValue(itemId, out item))
                throw new VirtualItemNotFoundException(itemId);
            return item;
        }
    }

    public static class StoreEvents
    {
        /// <summary>Fires after a completed purchase, with the item bought.</summary>
        public static event Action<VirtualItem> OnItemPurchased;

        internal static void ItemPurchased(VirtualItem item)
        {
            if (OnItemPurchased != null) OnItemPurchased(item);
        }
    }

    /// <summary>Balances are kept in memory for the run. A currency pack given adds its currency.</summary>
    public static class StoreInventory
    {
        static Dictionary<string, int> balances = new Dictionary<string, int>();

        /// <summary>Empties every balance: a new run starts with none (the host calls it at its start).</summary>
        public static void Reset()
        {
            balances.Clear();
        }

        public static int GetItemBalance(string itemId)
        {
            SoomlaStore.GetItem(itemId);
            int balance;
            balances.TryGetValue(itemId, out balance);
            return balance;
        }

        public static void GiveItem(string itemId, int amount)
        {
            VirtualCurrencyPack pack = SoomlaStore.GetItem(itemId) as VirtualCurrencyPack;
            if (pack != null)
                GiveItem(pack.CurrencyItemId, pack.CurrencyAmount * amount);
            else
                balances[itemId] = GetItemBalance(itemId) + amount;
        }

        public static void TakeItem(string itemId, int amount)
        {
            balances[itemId] = Math.Max(0, GetItemBalance(itemId) - amount);
        }

        /// <summary>A good takes its price, or throws InsufficientFundsException and takes nothing;
        /// anything else is bought on the market and given only when the billing says it is paid.</summary>
        public static void BuyItem(string itemId)
        {
            VirtualItem item = SoomlaStore.GetItem(itemId);
            VirtualGood good = item as VirtualGood;
            if (good != null)
            {
                if (GetItemBalance(good.CurrencyItemId) < good.Price)
                    throw new InsufficientFundsException(itemId);
                TakeItem(good.CurrencyItemId, good.Price);
            }
            else if (!MarketBilling.Pay(itemId))
            {
                return;
            }
            GiveItem(itemId, 1);
            StoreEvents.ItemPurchased(item);
        }
    }
}
