using ItemPool;

namespace ObjectPool
{
	/// <summary>
	/// Item slots of a player ship.
	/// </summary>
	public enum ShipItemSlot
	{
		/// <summary>
		/// The available slots vary by ship, as reported by GetAvailableItemSlots.
		/// </summary>
		front,
		left,
		right
	}

	/// <summary>
	/// Provides the base functionality and behaviour for a player ship
	/// </summary>
	public interface IPlayerShip: ILevelObject
	{
		/// <summary>
		/// Occurs if the player ship exceeded the heatlimit.
		/// </summary>
		event PlayerShip.OverheatedEventHandler HeatlimitExceeded;
		
		/// <summary>
		/// Occurs if the player ships heat level is back in normal range.
		/// </summary>
		event PlayerShip.HeatBackToNormalEventHandler HeatBackToNormal;
		
		/// <summary>
		/// Gets a reference to the ships type.
		/// </summary>
		/// <value>A string describing the ship.</value>
		string ShipClass {get; set;}
		
		/// <summary>
		/// Gets the main engine upgrade cost.
		/// </summary>
		/// <value>The main engine upgrade cost.</value>
		int MainEngineUpgradeCost {get;}

		/// <summary>
		/// Gets the armor upgrade cost.
		/// </summary>
		/// <value>The armor upgrade cost.</value>
		int ArmorUpgradeCost {get;}
		
		/// <summary>
		/// Gets the heat sink upgrade cost.
		/// </summary>
		/// <value>The heat sink upgrade cost.</value>
		int HeatSinkUpgradeCost {get;}
		
		/// <summary>
		/// Gets the main engine upgrades.
		/// </summary>
		/// <value>The main engine upgrades.</value>
		int MainEngineUpgrades {get;}

		/// <summary>
		/// Gets the armor upgrades.
		/// </summary>
		/// <value>The armor upgrades.</value>
		int ArmorUpgrades {get;}
		
		/// <summary>
		/// Gets the heat sink upgrades.
		/// </summary>
		/// <value>The heat sink upgrades.</value>
		int HeatSinkUpgrades {get;}
		
		
		/// <summary>
		/// Gets the ships heat level.
		/// </summary>
		/// <value>The heat level.</value>
		float HeatLevel {get;}
		
		/// <summary>
		/// This is the upper bound for HeatLevel. Crossing it raises HeatlimitExceeded.
		/// </summary>
		float MaxHeatLevel {get;}
		
//--- Ship Movement Methods ------------------------------------------------------------
		
		/// <summary>
		/// Rotates the ship to the left.
		/// </summary>
		void RotateLeft();
		
		/// <summary>
		/// Rotates the ship to the right.
		/// </summary>
		void RotateRight();
		
		/// <summary>
		/// Slows down the rotation.
		/// </summary>
		void SlowDownRotation();
		
		/// <summary>
		/// Rotates the ship to the left
		/// </summary>
		/// <param name="percentageOfMaxEngineOutput">Percentage of maximum engine output.</param>
		void RotateLeft(float percentageOfMaxEngineOutput);

		/// <summary>
		/// Rotates the ship to the right
		/// </summary>
		/// <param name="percentageOfMaxEngineOutput">Percentage of maximum engine output.</param>
		void RotateRight(float percentageOfMaxEngineOutput);
		
		/// <summary>
		/// Slows down the rotation.
		/// </summary>
		/// <param name="percentageOfMaxEngineOutput">Percentage of maximum engine output.</param>
		void SlowDownRotation(float percentageOfMaxEngineOutput);
		
		/// <summary>
		/// Uses the ships main engine to boost.
		/// </summary>
		void FireMainEngine();
		
		/// <summary>
		/// Uses the ships main engine
		/// </summary>
		/// <param name="percentageOfMaxEngineOutput">Percentage of maximum engine output.</param>
		void FireMainEngine(float percentageOfMaxEngineOutput);
		
		/// <summary>
		/// Uses the item that is located at the specified item slot.
		/// </summary>
		/// <param name="itemSlot">The slot from where the item shall be activated.</param>
		void UseItem(ShipItemSlot itemSlot);

		/// <summary>
		/// Upgrades the main engine.
		/// </summary>
		void UpgradeMainEngine();
		
		/// <summary>
		/// Upgrades the ships armor.
		/// </summary>
		void UpgradeArmor();
		
		/// <summary>
		/// Upgrades the ships heat sink.
		/// </summary>
		void UpgradeHeatSink();
		
		/// <summary>
		/// Resets all upgrades to zero.
		/// </summary>
		void ResetUpgrades();

		/// <summary>
		/// Adds heat to the current overall heat level of the ship.
		/// </summary>
		/// <param name="amount">The amount of heat to be added.</param>
		void AddHeat(int amount);
		
		/// <summary>
		/// Removes heat from the current overall heat level of the ship.
		/// </summary>
		/// <param name="amount">The amount of heat to be removed, i.e. 0.5f means 50% removal of previously added heat.</param>
		void RemoveHeat(float amount);

		/// <summary>
		/// Adds an item to the specified item slot.
		/// </summary>
		/// <param name="item">The item to be added to the slot.</param>
		/// <param name="slot">The slot where the item shall be placed.</param>
		void AddItem(IItem item, ShipItemSlot slot);

		/// <summary>
		/// Removes the item that is located at the specified item slot.
		/// </summary>
		/// <param name="slot">The slot where from the item shall be removed.</param>
		IItem RemoveItem(ShipItemSlot slot);

		/// <summary>
		/// Gets the item that is located at the specified item slot.
		/// </summary>
		/// <param name="slot">The slot wherefrom the item shall be acquired.</param>
		IItem GetItem(ShipItemSlot slot);
		
		/// <summary>
		/// Gets all slots, available on the current ship.
		/// </summary>
		/// <returns>An array of ShipItemSlot</returns>
		ShipItemSlot[] GetAvailableItemSlots();
	}
}
