/*
 * Wraps each given list in an ItemList and hands it out through IWeapons or IUtilityItems. Both
 * return the very list passed in, not a copy, so later changes to it show through, and a null list
 * comes back as null.
 */
using System.Collections.Generic;

namespace ItemPool
{
    /// <summary>
    /// Holds the weapons and utility items on offer; the shop reads them through the two
    /// interfaces.
    /// </summary>
    public class Constructor
    {
        private IWeapons iWeaponsInterface;
        private IUtilityItems iUtilityItemsInterface;
        public Constructor(List<IItem> weaponItems, List<IItem> utilityItems)
        {
            iWeaponsInterface = new ItemList(weaponItems);
            iUtilityItemsInterface = new ItemList(utilityItems);
        }
        public IWeapons IWeaponsInterface {
            get {
                return iWeaponsInterface;
            }
        }
        public IUtilityItems IUtilityItemsInterface {
            get {
                return iUtilityItemsInterface;
            }
        }
    }
    public interface IWeapons
    {
        List<IItem> GetAllWeapons();
    }
    public interface IUtilityItems
    {
        List<IItem> GetAllUtilityItems();
    }
}
