using System.Collections.Generic;
using ItemPool;

/// <summary>
/// Answers the list of items it was given, as weapons or as utility items.
/// </summary>
internal sealed class ItemList : IWeapons, IUtilityItems
{
    List<IItem> __items;
    internal ItemList(List<IItem> items)
    {
        __items = items;
    }
    public List<IItem> GetAllWeapons()
    {
        return __items;
    }
    public List<IItem> GetAllUtilityItems()
    {
        return __items;
    }
}
