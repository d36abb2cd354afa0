namespace ObjectPool
{
	/// <summary>
	/// Special level objects. Nothing provides them yet: the level keeps a null reference.
	/// </summary>
	public interface ISpecialObjects
	{
	}
}
