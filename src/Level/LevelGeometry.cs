using Level;
using UnityEngine;

namespace Level
{
	public interface ILevelGeometry
	{
		Vector3 MinimumLevelBounds { get; set; }

		Vector3 LevelBounds { get; }

	}
}

internal sealed partial class LevelGeometry : ILevelGeometry
{
	/// <summary>
	/// Static, so every LevelGeometry instance and Tools share one size, which LevelBounds returns.
	/// </summary>
	internal static Vector3 sharedLevelSize;
	private Vector3 _minimumLevelBounds = new Vector3 (30.0f, 0.0f, 30.0f);

	public LevelGeometry ()
	{
		InitializeLevelBounds (0);
	}

	public Vector3 MinimumLevelBounds {
		get { return _minimumLevelBounds;}
		set { _minimumLevelBounds = value;}
	}

	public Vector3 LevelBounds {
		get { return sharedLevelSize;}
	}

	/// <summary>
	/// The shared size becomes the minimum bounds grown by sizeIncrease on x and z.
	/// </summary>
	internal void InitializeLevelBounds (int sizeIncrease)
	{
		sharedLevelSize = MinimumLevelBounds + new Vector3 (sizeIncrease, 0.0f, sizeIncrease);
	}
}
