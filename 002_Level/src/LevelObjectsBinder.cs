using Level;

internal sealed partial class LevelObjectsBinder
{
	/// <summary>
	/// Set by Constructor through SetLevelObjects, which closes the reference cycle with
	/// LevelObjects.
	/// </summary>
	private LevelObjects _levelObjects;
}
