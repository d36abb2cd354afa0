/*
 * Keeps an integer money balance that starts at zero and changes only through the checked add and
 * remove calls or a reset.
 */
using System;
using ShopSystem;

internal sealed class Wallet : IMoney
{
    int __currentMoney;
    internal Wallet()
    {
    }
    public int CurrentMoney {
        get {
            return __currentMoney;
        }
    }
    public void AddMoney(int moneyAmount)
    {
        if (moneyAmount < 0) {
            throw new ArgumentException("Can't remove money using this method");
        }
        __currentMoney += moneyAmount;
    }
    public void RemoveMoney(int moneyAmount)
    {
        if (moneyAmount < 0) {
            throw new ArgumentException("Can't add money using this method");
        }
        // Removing exactly the balance is allowed: 50 minus 50 leaves 0, while 51 throws.
        if (moneyAmount > __currentMoney) {
            throw new OutOfMoneyException();
        }
        __currentMoney -= moneyAmount;
    }
    public void RemoveAllMoney()
    {
        __currentMoney = 0;
    }
}
