namespace ObjectPool
{
	/// <summary>
	/// Interface for the PlayerObjects class.
	/// </summary>
	public interface IPlayerObjects
	{
		/// <summary>
		/// Gets a reference to the player ship managed by the asteroids dictator.
		/// </summary>
		/// <returns>A reference to a gameobject.</returns>
		ILevelObject GetPlayerShip();
	}
}
