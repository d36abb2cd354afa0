/*
 * Covers buying, selling and upgrading in two ways: through the game's player input in MainScene,
 * and directly on a ShopSystem.Constructor built from an ItemPool. Money comes from score in the
 * first fact and from the wallet in the others. The checks show that a refused purchase leaves
 * both money and ownership untouched. The last fact tests the wallet's limits on its own.
 */
using System;
using System.Collections.Generic;
using ItemPool;
using ObjectPool;
using ShopSystem;
using UnityEditorFassade;
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void ItemsAreBoughtSoldAndUpgradesChargedThroughThePlayerInput()
    {
        IPlayerShip ship = Play.NewGame();
        IPlayerInput input = GameLogicCoreInterface.PlayerInput;
        // A new game holds one item, the blaster, already fitted in the front slot. Buying it
        // again there leaves it in place.
        IItem blaster = Assert.Single(input.GetAllItems());
        Assert.Same(blaster, ship.GetItem(ShipItemSlot.front));

        input.BuyItem(blaster, ShipItemSlot.front);
        Assert.Same(blaster, ship.GetItem(ShipItemSlot.front));
        // With no money the armour upgrade is refused, and the output pane shows the message.
        input.UpgradeArmor();
        Host.RunFrames(1);
        Assert.Contains("Output: \n\nNot enough money.", Host.Screen().Replace("\r", ""));
        Assert.Equal(0, ship.ArmorUpgrades);

        // Score turns into money once the combo timer pays out, so the fact waits for it. 2500
        // points give 2500 money.
        GameLogicCoreInterface.Score.AddScore(2500);
        Play.UntilScore(2500);
        Assert.Equal(2500, input.Money);
        input.UpgradeArmor();
        input.UpgradeHeatsink();
        // Armour and heat sink together take 2000 of the 2500, and MaxHeatLevel reads 110 after
        // one heat sink.
        Assert.Equal(500, input.Money);
        Assert.Equal(1, ship.ArmorUpgrades);
        Assert.Equal(1, ship.HeatSinkUpgrades);
        Assert.Equal(110f, ship.MaxHeatLevel);
        input.UpgradeMainEngine();
        // With 500 left, the main engine upgrade is not applied.
        Assert.Equal(0, ship.MainEngineUpgrades);

        // The reset empties the front slot and the money. The blaster can then be bought again at
        // zero money and fires on space.
        input.ResetItemsAndMoney();
        Assert.Null(ship.GetItem(ShipItemSlot.front));
        Assert.Equal(0, input.Money);
        input.BuyItem(blaster, ShipItemSlot.front);
        Host.RunFrames(1);
        Play.Key("space");
        Assert.NotNull(Play.Find<ObjectPool.Projectiles.ProjectileBase>());
        ship.ResetUpgrades();
    }

    private static IItem PricedItem(int price)
    {
        Item item = Host.Prefab("Priced", typeof(Item)).GetComponent<Item>();
        item.ItemPrice = price;
        return item;
    }

    [Fact]
    public void BuyingChecksTheMoneyFirstAndSellingPaysOnceForAnOwnedItem()
    {
        // Prices of 30 and 50 against a wallet of 30, so only the cheap item is affordable.
        IItem cheap = PricedItem(30), dear = PricedItem(50);
        ItemPool.Constructor items = new ItemPool.Constructor(new List<IItem> { cheap, dear }, new List<IItem>());
        ShopSystem.Constructor shop = new ShopSystem.Constructor(items.IWeaponsInterface, items.IUtilityItemsInterface);
        shop.MoneyInterface.AddMoney(30);

        // The money check comes before any change: the failed buy leaves 30 and owns nothing.
        Assert.Throws<NotEnoughMoneyToBuyItemException>(() => shop.ItemTransactionsInterface.BuyItem(dear));
        Assert.Equal(30, shop.MoneyInterface.CurrentMoney);
        Assert.Empty(shop.ItemTransactionsInterface.GetOwnedItems());

        shop.ItemTransactionsInterface.BuyItem(cheap);
        Assert.Equal(0, shop.MoneyInterface.CurrentMoney);
        Assert.Same(cheap, Assert.Single(shop.ItemTransactionsInterface.GetOwnedItems()));
        // Selling pays only for an owned item. The second sale of cheap and the sale of the
        // never-bought dear add nothing, so money returns to 30 just once.
        shop.ItemTransactionsInterface.SellItem(cheap);
        shop.ItemTransactionsInterface.SellItem(cheap);
        shop.ItemTransactionsInterface.SellItem(dear);
        Assert.Equal(30, shop.MoneyInterface.CurrentMoney);
        Assert.Empty(shop.ItemTransactionsInterface.GetOwnedItems());
        // GetAllItems lists the weapons in the order they were given.
        Assert.Equal(new[] { cheap, dear }, shop.ItemTransactionsInterface.GetAllItems());
    }

    [Fact]
    public void TheWalletMovesMoneyOneWayEachAndNeverBelowZero()
    {
        // Both item interfaces are null here, since the wallet is used on its own.
        IMoney wallet = new ShopSystem.Constructor(null, null).MoneyInterface;
        wallet.AddMoney(30);
        // Removing more than the balance throws OutOfMoneyException, and negative amounts either
        // way throw ArgumentException. None of these changes the 30.
        Assert.Throws<OutOfMoneyException>(() => wallet.RemoveMoney(31));
        Assert.Throws<ArgumentException>(() => wallet.AddMoney(-1));
        Assert.Throws<ArgumentException>(() => wallet.RemoveMoney(-1));
        Assert.Equal(30, wallet.CurrentMoney);
        // Removing exactly the balance is allowed and leaves 0.
        wallet.RemoveMoney(30);
        Assert.Equal(0, wallet.CurrentMoney);
    }
}
