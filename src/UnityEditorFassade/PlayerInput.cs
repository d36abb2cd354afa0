/*
 * Relays player commands to one stored player ship and to the shop's money and item transactions.
 * The ship reference is empty until the level controls call SetPlayerShip after spawning or
 * loading a level, so every ship command needs that call first. Item purchases go through the
 * shop's transactions. Ship upgrades charge money directly and take effect only if the charge
 * succeeds.
 */
using System.Collections.Generic;

using UnityEngine;

using ItemPool;
using Level;
using ShopSystem;

namespace UnityEditorFassade
{
    /// <summary>
    /// Configures the Players Input, using the Fassade.
    /// </summary>
    public partial class PlayerInput : IPlayerInput
    {
        private readonly ILevelOperations _LevelOperations;
        private readonly ILevelObjects _LevelObjects;
        private readonly IItemTransactions _ItemTransactions;
        private readonly IMoney _Money;

        /// <summary>
        /// Set only through SetPlayerShip, and replaced with the active ship each time the level
        /// controls spawn a ship or load a level.
        /// </summary>
        private ObjectPool.IPlayerShip _ReferenceToPlayerShip;

        public PlayerInput(ILevelOperations levelOperations, ILevelObjects levelObjects, 
                           IItemTransactions itemTransactions, IMoney money)
        {
            _LevelOperations = levelOperations;
            _LevelObjects = levelObjects;
            _ItemTransactions = itemTransactions;
            _Money = money;
        }
        private ObjectPool.IPlayerShip ReferenceToPlayerShip
        {
            get { return _ReferenceToPlayerShip; }
        }

        internal void SetPlayerShip(ObjectPool.IPlayerShip playerShip)
        {
            _ReferenceToPlayerShip = playerShip;
        }

        public int Money
        {
            get { return _Money.CurrentMoney;  }
        }

        /// <summary>
        /// Reads the active ship from the level objects on every call instead of using the stored
        /// reference, so it works even before SetPlayerShip has run.
        /// </summary>
        public ObjectPool.IPlayerShip GetPlayerShipReference()
        {
            return _LevelObjects.GetActivePlayerShip();
        }

        public void UseItem(ObjectPool.ShipItemSlot slot)
        {
            ReferenceToPlayerShip.UseItem(slot);
        }

        public void RotateLeft()
        {
            ReferenceToPlayerShip.RotateLeft();
        }

        public void RotateRight()
        {
            ReferenceToPlayerShip.RotateRight();
        }

        public void SlowDownRotation()
        {
            ReferenceToPlayerShip.SlowDownRotation();
        }

        public void RotateLeft(float percentageOfMaxEngineOutput)
        {
            ReferenceToPlayerShip.RotateLeft(percentageOfMaxEngineOutput);
        }

        public void RotateRight(float percentageOfMaxEngineOutput)
        {
            ReferenceToPlayerShip.RotateRight(percentageOfMaxEngineOutput);
        }

        public void SlowDownRotation(float percentageOfMaxEngineOutput)
        {
            ReferenceToPlayerShip.SlowDownRotation(percentageOfMaxEngineOutput);
        }

        public void FireMainEngine()
        {
            ReferenceToPlayerShip.FireMainEngine();
        }

        public void FireMainEngine(float percentageOfMaxEngineOutput)
        {
            ReferenceToPlayerShip.FireMainEngine(percentageOfMaxEngineOutput);
        }

        /// <summary>
        /// The old item, if any, is removed and sold before the new one is bought, so its sale is
        /// credited before the new price is charged.
        /// </summary>
        public void BuyItem(IItem item, ObjectPool.ShipItemSlot slot)
        {
            IItem oldItem = ReferenceToPlayerShip.RemoveItem(slot);
            // A null result means the slot held nothing. In that case nothing is sold and only the
            // new item is charged.
            if (oldItem != null)
                SellItem(oldItem);
            _ItemTransactions.BuyItem(item);
            // The new item goes into the same slot the old one was taken from.
            ReferenceToPlayerShip.AddItem(item, slot);
        }

        public void SellItem(IItem item)
        {
            _ItemTransactions.SellItem(item);
        }

        public List<IItem> GetAllItems()
        {
            return _ItemTransactions.GetAllItems();
        }

        public void UpgradeArmor()
        {
            try
            {
                // Charging comes first, so the upgrade line is skipped when RemoveMoney throws
                // OutOfMoneyException. That failure is only logged and the caller sees no error,
                // while any other exception is not caught.
                _Money.RemoveMoney(ReferenceToPlayerShip.ArmorUpgradeCost);
                ReferenceToPlayerShip.UpgradeArmor();
            }
            catch (ShopSystem.OutOfMoneyException)
            { 
                Debug.Log("Not enough money.");   
            }
        }

        public void UpgradeHeatsink()
        {
            try
            {
                // Same order as UpgradeArmor: the heat sink cost is charged first, and the upgrade
                // happens only if the charge went through.
                _Money.RemoveMoney(ReferenceToPlayerShip.HeatSinkUpgradeCost);
                ReferenceToPlayerShip.UpgradeHeatSink();
            }
            catch (ShopSystem.OutOfMoneyException)
            {
                Debug.Log("Not enough money.");
            }
        }

        public void UpgradeMainEngine()
        {
            try
            {
                // Same order as UpgradeArmor, using the main engine's cost.
                _Money.RemoveMoney(ReferenceToPlayerShip.MainEngineUpgradeCost);
                ReferenceToPlayerShip.UpgradeMainEngine();
            }
            catch (ShopSystem.OutOfMoneyException)
            {
                Debug.Log("Not enough money.");
            }
        }

        /// <summary>
        /// Empties every slot of the ship and takes away all owned items and all money.
        /// </summary>
        public void ResetItemsAndMoney()
        {
            // Removed items are dropped rather than passed to SellItem, so unlike BuyItem no money
            // comes back for them; the money is cleared afterward anyway.
            foreach (ObjectPool.ShipItemSlot slot in ReferenceToPlayerShip.GetAvailableItemSlots())
                ReferenceToPlayerShip.RemoveItem(slot);
            _ItemTransactions.RemoveAllOwnedItems();
            _Money.RemoveAllMoney();
        }
    }
}
