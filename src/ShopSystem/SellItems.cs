/*
 * ItemSeller implements the empty ISellItems interface and keeps no state.
 */
using ItemPool;
using ShopSystem;

internal sealed class ItemSeller : ISellItems
{
    internal ItemSeller()
    {
    }
}

namespace ShopSystem
{
    public interface ISellItems
    {
    }
}
