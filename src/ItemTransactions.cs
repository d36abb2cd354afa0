/*
 * Tracks which shop items a buyer owns and settles each purchase or sale against a shared money
 * object. The full catalogue is built on demand from the weapon and utility sources. Owned items
 * live in a private list: BuyItem appends to it and takes the item's Price out of the money, while
 * SellItem removes from it and adds the Price back.
 */
using System;
using System.Collections.Generic;
using ItemPool;
using ShopSystem;

internal sealed partial class ItemTransactions : IItemTransactions
{
    List<IItem> __inventoryOwnedItems;
    IWeapons __inventoryWeaponItems;
    IUtilityItems __inventoryUtilityItems;
    IMoney __inventoryMoney;
    internal ItemTransactions(IWeapons weaponItems, IUtilityItems utilityItems, IMoney money)
    {
        __inventoryWeaponItems = weaponItems;
        __inventoryUtilityItems = utilityItems;
        __inventoryMoney = money;
        __inventoryOwnedItems = new List<IItem>();
    }
    /// <summary>
    /// Builds a new list on every call, with weapons first and utility items after.
    /// </summary>
    public List<IItem> GetAllItems()
    {
        List<IItem> allItems = new List<IItem>();
        allItems.AddRange(__inventoryWeaponItems.GetAllWeapons());
        allItems.AddRange(__inventoryUtilityItems.GetAllUtilityItems());
        return allItems;
    }
    public List<IItem> GetOwnedItems()
    {
        // Returns a copy, so callers can't add or remove owned items without going through
        // BuyItem or SellItem.
        return new List<IItem>(__inventoryOwnedItems);
    }
    public void RemoveAllOwnedItems()
    {
        __inventoryOwnedItems.Clear();
    }
    public void BuyItem(IItem item)
    {
        // An equal price and balance passes: with 100 money, a 100-price item leaves 0.
        if (item.Price > __inventoryMoney.CurrentMoney) {
            throw new NotEnoughMoneyToBuyItemException();
        }
        __inventoryMoney.RemoveMoney(item.Price);
        __inventoryOwnedItems.Add(item);
    }
    public void SellItem(IItem item)
    {
        // Refunds only when the item was found in the list; selling an unowned item changes
        // nothing.
        if (__inventoryOwnedItems.Remove(item))
            __inventoryMoney.AddMoney(item.Price);
        __validateNotNull(item);
    }
    void __validateNotNull(IItem item)
    {
        if (item == null) {
            throw new ArgumentNullException("item");
        }
    }
}
