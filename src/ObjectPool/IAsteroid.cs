namespace ObjectPool
{
	/// <summary>
	/// An asteroid, as the enemy objects hand it out per level of difficulty.
	/// </summary>
	public interface IAsteroid : ILevelObject
	{
	}
}
