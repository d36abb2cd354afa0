/*
 * Wraps Unity's Object.Instantiate and Object.Destroy so LevelObjects creates and releases every
 * level instance through one place.
 */
using Level;
using UnityEngine;

internal sealed partial class LevelObjectsBinder
{
	private LevelObjects _levelObjects;

	internal void SetLevelObjects (LevelObjects levelObjects)
	{
		_levelObjects = levelObjects;
	}

	internal Transform GetInstance (Transform prefab, Vector3 position, Quaternion rotation)
	{
		return (Transform)Object.Instantiate (prefab, position, rotation);
	}

	internal void ReleaseObject (GameObject levelObject)
	{
		Object.Destroy (levelObject);
	}
}
