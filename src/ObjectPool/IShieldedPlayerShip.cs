using ObjectPool;

namespace ObjectPool
{
	/// <summary>
	/// Interface for a shielded player ship.
	/// </summary>
	public interface IShieldedPlayerShip: IPlayerShip
	{
		/// <summary>
		/// Returns the shield lifepoints.
		/// </summary>
		/// <value>The shield lifepoints.</value>
		int ShieldLifepoints {get;}
		
		/// <summary>
		/// Returns if the shields are up.
		/// </summary>
		/// <value><c>true</c> if shields are up; otherwise, <c>false</c>.</value>
		bool ShieldsUp {get;}
		
		/// <summary>
		/// Occurs when the shields are down.
		/// </summary>
		event ShieldedPlayerShip.ShieldDownEventHandler ShieldsDownEvent;

		/// <summary>
		/// Occurs when the shields are up.
		/// </summary>
		event ShieldedPlayerShip.ShieldUpEventHandler ShieldsUpEvent;
	}
}
