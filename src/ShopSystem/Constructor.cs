/*
 * Wires up the shop. The constructor creates one Wallet and passes it to a new ItemTransactions
 * along with the given weapon and utility sources, then exposes both through public getters. The
 * same wallet backs MoneyInterface and the transactions, so money spent or refunded through
 * purchases and sales shows in CurrentMoney. The file also declares the shop's exceptions and the
 * contracts for transactions and money.
 */
using System;
using System.Collections.Generic;
using ItemPool;

namespace ShopSystem
{
    public class Constructor
    {
        private IWeapons __inventoryWeaponItems;
        private IUtilityItems __inventoryUtilityItems;
        private IItemTransactions itemTransactionsInterface;
        private IMoney moneyInterface;
        public Constructor(IWeapons weaponItems, IUtilityItems utilityItems)
        {
            __inventoryWeaponItems = weaponItems;
            __inventoryUtilityItems = utilityItems;
            moneyInterface = new Wallet();
            // Reads MoneyInterface, so the wallet must be assigned on the line above first, or
            // null would be passed in.
            itemTransactionsInterface = new ItemTransactions(__inventoryWeaponItems, __inventoryUtilityItems, MoneyInterface);
        }
        public IItemTransactions ItemTransactionsInterface {
            get {
                return itemTransactionsInterface;
            }
            private set {
                itemTransactionsInterface = value;
            }
        }
        public IMoney MoneyInterface {
            get {
                return moneyInterface;
            }
            private set {
                moneyInterface = value;
            }
        }
    }
    public class NotEnoughMoneyToBuyItemException : Exception
    {
        public NotEnoughMoneyToBuyItemException()
        {
        }
    }
    public class OutOfMoneyException : Exception
    {
        public OutOfMoneyException()
        {
        }
    }
    public interface IItemTransactions
    {
        List<IItem> GetAllItems();
        List<IItem> GetOwnedItems();
        void RemoveAllOwnedItems();
        void BuyItem(IItem item);
        void SellItem(IItem item);
    }
    public interface IMoney
    {
        int CurrentMoney {
            get;
        }
        void AddMoney(int amount);
        void RemoveMoney(int amount);
        void RemoveAllMoney();
    }
}
