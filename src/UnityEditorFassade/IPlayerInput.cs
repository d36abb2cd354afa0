/*
 * Declares the commands a player can give: steering the ship with full or partial engine output,
 * using and trading items, buying upgrades, and resetting items and money. The overloads without a
 * percentage leave the output level to the ship.
 */
using ObjectPool;
using ItemPool;
using System.Collections.Generic;

namespace UnityEditorFassade
{
    /// <summary>
    /// Player input interface of the fassade.
    /// </summary>
    public interface IPlayerInput
    {
        int Money { get; }

        IPlayerShip GetPlayerShipReference();

        void UseItem(ObjectPool.ShipItemSlot slot);
        void RotateLeft();
        void RotateRight();
        void SlowDownRotation();

        void RotateLeft(float percentageOfMaxEngineOutput);
        void RotateRight(float percentageOfMaxEngineOutput);
        void SlowDownRotation(float percentageOfMaxEngineOutput);
        void FireMainEngine();
        void FireMainEngine(float percentageOfMaxEngineOutput);
        void BuyItem(IItem item, ShipItemSlot itemSlot);
        void SellItem(IItem item);
        List<IItem> GetAllItems();
        void UpgradeArmor();
        void UpgradeHeatsink();
        void UpgradeMainEngine();
        void ResetItemsAndMoney();
    }
}
