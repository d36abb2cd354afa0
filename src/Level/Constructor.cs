/*
 * Builds the level subsystem: one LevelProgression, LevelGeometry, LevelObjects and
 * LevelObjectsBinder, linked to each other and exposed through the three public interface fields.
 * LevelProgression drives loading through LevelObjects. LevelObjects spawns using the shared
 * geometry, and it creates and destroys instances through the binder. No level is loaded here;
 * spawning begins when the caller invokes LoadFirstLevel on LevelOperationsInterface.
 */
using System;
using ObjectPool;

namespace Level
{
	public class Constructor
	{
		public Constructor (IPlayerObjects playerObjects, 
		                    IEnemyObjects enemyObjects, 
		                    ISpecialObjects specialObjects,
		                    Int32 levelOfDifficultyIncreaseFrequency,
		                    Int32 nextLevelSizeIncrease)
		{		
			PlayerObjectsInterface = playerObjects;
			SpecialObjectsInterface = specialObjects;

			LevelProgression levelOperationsInterfaceRef = new LevelProgression ();
			// Constructing LevelGeometry already sets the static shared level size to the minimum
			// bounds, and Tools reads that size.
			LevelGeometry levelGeometryInterfaceRef = new LevelGeometry ();
			LevelObjects levelObjectsInterfaceRef = new LevelObjects (playerObjects, enemyObjects, specialObjects);

			LevelObjectsBinder levelObjectsBinder = new LevelObjectsBinder ();

			// The setter throws ArgumentException for values below 1, so a bad frequency aborts
			// construction here.
			levelOperationsInterfaceRef.LevelOfDifficultyIncreaseFrequency = levelOfDifficultyIncreaseFrequency;
			levelOperationsInterfaceRef.SetNextLevelSizeIncrease (nextLevelSizeIncrease);
			levelOperationsInterfaceRef.SetLevelGeometry (levelGeometryInterfaceRef);
			levelOperationsInterfaceRef.SetLevelObjects (levelObjectsInterfaceRef);

			// LevelObjects needs these three links before SpawnObject or SpawnAsteroids can run,
			// because both dereference them without a null check on geometry or binder.
			levelObjectsInterfaceRef.SetLevelOperations (levelOperationsInterfaceRef);
			levelObjectsInterfaceRef.SetLevelGeometry (levelGeometryInterfaceRef);
			levelObjectsInterfaceRef.SetLevelObjectsBinder (levelObjectsBinder);
			
			levelObjectsBinder.SetLevelObjects (levelObjectsInterfaceRef);

			LevelOperationsInterface = levelOperationsInterfaceRef;
			LevelObjectsInterface = levelObjectsInterfaceRef;
			LevelGeometryInterface = levelGeometryInterfaceRef;
		}

		private IPlayerObjects _playerObjects;
		
		private IPlayerObjects GetPlayerObjects () {
			return _playerObjects;
		}

		public IPlayerObjects PlayerObjectsInterface {
			set{ _playerObjects = value;}
		}

		private ISpecialObjects _specialObjects;
		
		private ISpecialObjects GetSpecialObjects () {
			return _specialObjects;
		}

		public ISpecialObjects SpecialObjectsInterface {
			set{ _specialObjects = value;}
		}

		public ILevelOperations LevelOperationsInterface;

		public ILevelObjects LevelObjectsInterface;

		public ILevelGeometry LevelGeometryInterface;

	}

}
