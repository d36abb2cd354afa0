/*
 * Tracks the objects of the current level: it creates them through the binder, wires their spawn
 * and destruction requests back into itself, and announces spawns, removals and the emptying of
 * the mission-critical set through events. SpawnObject instantiates a prefab, subscribes to the
 * instance, raises LevelObjectSpawned and registers the instance. RemoveObject unsubscribes,
 * unregisters, raises LevelObjectDestroyed and destroys the instance. Registration keeps two
 * lists, all objects and the mission-critical subset, and the subset becoming empty drives the
 * completion event. SpawnPlayerShip and SpawnAsteroids fill a level from the geometry's bounds and
 * the operations' current level, and depend on the Set methods having run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using ObjectPool;

namespace Level
{
	/// <summary>
	/// Carries both the instantiated GameObject and its LevelObject component to LevelObjectSpawned
	/// handlers.
	/// </summary>
	public class LevelObjectSpawnedEventArgs : EventArgs
	{ 
		private GameObject _gameObjectInstance;
		private ILevelObject _levelObjectInstance;

		internal LevelObjectSpawnedEventArgs (GameObject gameObject, ILevelObject levelObject)
		{		
			GameObjectInstance = gameObject;
			LevelObjectInstance = levelObject;
		}

		public GameObject GameObjectInstance { 
			get{ return _gameObjectInstance;}
			private set{ _gameObjectInstance = value;}
		}

		public ILevelObject LevelObjectInstance { 
			get{ return _levelObjectInstance;}
			private set{ _levelObjectInstance = value;}
		}

	}

	/// <summary>
	/// LastPosition is read from the instance's transform before the binder destroys it, so
	/// handlers learn where the object was when it was removed.
	/// </summary>
	public class LevelObjectDestroyedEventArgs : EventArgs
	{
		private ILevelObject _levelObject;
		private Vector3 _lastPosition;

		internal LevelObjectDestroyedEventArgs (ILevelObject levelObject, Vector3 position)
		{				
			LevelObject = levelObject;
			LastPosition = position;
		}
	
		public ILevelObject LevelObject {
			get{ return _levelObject;}
			private set{ _levelObject = value;}
		}

		public Vector3 LastPosition {
			get{ return _lastPosition;}
			private set{ _lastPosition = value;}
		}
	}

	public interface ILevelObjects
	{		
		// Events
		event LevelObjects.LevelObjectSpawnedEventHandler LevelObjectSpawned;
		event LevelObjects.LevelObjectDestroyedEventHandler LevelObjectDestroyed;
	
		event LevelObjects.AllMissionCriticalObjectsDestroyedEventHandler AllMissionCriticalObjectsDestroyed;
	
		// Properties
		Int32 BaseNumberOfAsteroids { get; set; }		
		Int32 IncrementOfAsteroidsPerLevel { get; set; }
		// Methods	
		void SpawnPlayerShip ();
	
		IPlayerShip GetActivePlayerShip ();
	
		List<ILevelObject> GetLevelObjects ();

		Transform SpawnObject (ILevelObject objectToSpawn, Vector3 position, Quaternion rotation);

	}

	/// <summary>
	/// Level objects.
	/// </summary>
	public class LevelObjects : ILevelObjects
	{
		public delegate void LevelObjectSpawnedEventHandler (object sender, LevelObjectSpawnedEventArgs e);

		public delegate void LevelObjectDestroyedEventHandler (object sender, LevelObjectDestroyedEventArgs e);

		public delegate void AllMissionCriticalObjectsDestroyedEventHandler ();

		/// <summary>
		/// Static, so every LevelObjects instance draws its spawn positions from one shared
		/// generator.
		/// </summary>
		private static readonly System.Random _spawnRandom = new System.Random ();

		/// <summary>
		/// Latch that makes AllMissionCriticalObjectsDestroyed fire once each time the critical
		/// list empties; RegisterLevelObject clears it whenever a new critical object arrives.
		/// </summary>
		private bool _allMissionCriticalObjectsDestroyedEventRaised = false;
		private readonly IPlayerObjects _playerObjects;
		private readonly IEnemyObjects _enemyObjects;
		private readonly ISpecialObjects _specialObjects;
		
		private ILevelOperations _levelOperations;
		private ILevelGeometry _levelGeometry;

		private List<ILevelObject> _levelObjects;
		// tracks mission critical objects to determine when levelObject is complete.
		private List<ILevelObject> _missionCriticalLevelObjects;
		
		private IPlayerShip _playerShip;
		
		// events.
		private LevelObjectSpawnedEventHandler _levelObjectSpawnedEvent;
		private LevelObjectDestroyedEventHandler _levelObjectDestroyedEvent;
		private AllMissionCriticalObjectsDestroyedEventHandler _allMissionCriticalObjectsDestroyedEvent;

		private Int32 _baseNumberOfAsteroids;

		/// <summary>
		/// Public field backing IncrementOfAsteroidsPerLevel; by default each level number adds two
		/// asteroids.
		/// </summary>
		public Int32 _incrementOfAsteroidsPerLevel = 2;

		private LevelObjectsBinder _levelObjectsBinder;

		internal LevelObjects (IPlayerObjects playerObjects, IEnemyObjects enemyObjects, ISpecialObjects specialObjects)
		{		
			_playerObjects = playerObjects;
			_enemyObjects = enemyObjects;
			_specialObjects = specialObjects;
					
			_levelObjects = new List<ILevelObject> ();
			_missionCriticalLevelObjects = new List<ILevelObject> ();
		}

		// Events

		/// <summary>
		/// Occurs when level object spawned.
		/// </summary>
		public event LevelObjectSpawnedEventHandler LevelObjectSpawned {		
			// Lock-free add: combine the handler with a snapshot, then store the result only if
			// the field still holds that snapshot; if another thread changed it meanwhile,
			// CompareExchange returns the newer value and the loop retries with it.
			add {
				LevelObjectSpawnedEventHandler loSpawnedHandler = _levelObjectSpawnedEvent;
				LevelObjectSpawnedEventHandler temp;
				do {
					temp = loSpawnedHandler;
					LevelObjectSpawnedEventHandler newEvent = (LevelObjectSpawnedEventHandler)System.Delegate.Combine (temp, value);
					loSpawnedHandler = Interlocked.CompareExchange (ref _levelObjectSpawnedEvent, newEvent, temp);
				} while (loSpawnedHandler != temp);
			}	
			// Same retry loop with Delegate.Remove; removing a handler that is not subscribed
			// leaves the invocation list unchanged.
			remove {			
				LevelObjectSpawnedEventHandler loSpawnedHandler = _levelObjectSpawnedEvent;
				LevelObjectSpawnedEventHandler temp;
				do {
					temp = loSpawnedHandler;
					LevelObjectSpawnedEventHandler newEvent = (LevelObjectSpawnedEventHandler)System.Delegate.Remove (temp, value);
					loSpawnedHandler = Interlocked.CompareExchange (ref _levelObjectSpawnedEvent, newEvent, temp);
				} while (loSpawnedHandler != temp);
			}
		}

		/// <summary>
		/// Occurs when level object removed.
		/// </summary>
		public event LevelObjectDestroyedEventHandler LevelObjectDestroyed {
			// Uses the same compare-exchange retry pattern as LevelObjectSpawned.
			add {
				LevelObjectDestroyedEventHandler leoDestroyedHandler = _levelObjectDestroyedEvent;
				LevelObjectDestroyedEventHandler temp;
				do {
					temp = leoDestroyedHandler;
					LevelObjectDestroyedEventHandler newEvent = (LevelObjectDestroyedEventHandler)System.Delegate.Combine (temp, value);
					leoDestroyedHandler = Interlocked.CompareExchange (ref _levelObjectDestroyedEvent, newEvent, temp);
				} while (leoDestroyedHandler != temp);
			}			
			remove {
				LevelObjectDestroyedEventHandler leoDestroyedHandler = _levelObjectDestroyedEvent;
				LevelObjectDestroyedEventHandler temp;
				do {
					temp = leoDestroyedHandler;
					LevelObjectDestroyedEventHandler newEvent = (LevelObjectDestroyedEventHandler)System.Delegate.Remove (temp, value);
					leoDestroyedHandler = Interlocked.CompareExchange (ref _levelObjectDestroyedEvent, newEvent, temp);
				} while (leoDestroyedHandler != temp);
			}
		}

		/// <summary>
		/// Same pattern; handlers take no arguments, so subscribers learn only that the critical
		/// list emptied.
		/// </summary>
		public event AllMissionCriticalObjectsDestroyedEventHandler AllMissionCriticalObjectsDestroyed {
			add {
				AllMissionCriticalObjectsDestroyedEventHandler amcodHandler = _allMissionCriticalObjectsDestroyedEvent;
				AllMissionCriticalObjectsDestroyedEventHandler temp;
				do {
					temp = amcodHandler;
					AllMissionCriticalObjectsDestroyedEventHandler newEvent = (AllMissionCriticalObjectsDestroyedEventHandler)System.Delegate.Combine (temp, value);
					amcodHandler = Interlocked.CompareExchange (ref _allMissionCriticalObjectsDestroyedEvent, newEvent, temp);
				} while (amcodHandler != temp);
			}			
			remove {
				AllMissionCriticalObjectsDestroyedEventHandler amcodHandler = _allMissionCriticalObjectsDestroyedEvent;
				AllMissionCriticalObjectsDestroyedEventHandler temp;
				do {
					temp = amcodHandler;
					AllMissionCriticalObjectsDestroyedEventHandler newEvent = (AllMissionCriticalObjectsDestroyedEventHandler)System.Delegate.Remove (temp, value);
					amcodHandler = Interlocked.CompareExchange (ref _allMissionCriticalObjectsDestroyedEvent, newEvent, temp);
				} while (amcodHandler != temp);
			}
		}

		public Int32 BaseNumberOfAsteroids {
			get{ return _baseNumberOfAsteroids;}
			set {_baseNumberOfAsteroids = value;}
		}

		public Int32 IncrementOfAsteroidsPerLevel {
			get { return _incrementOfAsteroidsPerLevel;}
			set { _incrementOfAsteroidsPerLevel = value;}
		}

	
		/// <summary>
		/// Raises the object spawn requested event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		void ObjectSpawnRequested (ILevelObject sender, ObjectSpawnRequestedEventArgs e)
		{			
			// Subscribed to every instance in SpawnObject, so a level object can ask for further
			// objects; UseVelocity picks the overload that also sets the rigidbody velocity.
			if (e.UseVelocity) {
				SpawnObject (e.ObjectToSpawn, e.Position, e.Rotation, e.Velocity);
			} else {
				SpawnObject (e.ObjectToSpawn, e.Position, e.Rotation);
			}
		}

		/// <summary>
		/// Spawns the object.
		/// </summary>
		/// <param name="objectToSpawn">Object to spawn.</param>
		/// <param name="position">Position.</param>
		/// <param name="rotation">Rotation.</param>
		public Transform SpawnObject (ILevelObject objectToSpawn, Vector3 position, Quaternion rotation)
		{
			// The bounds are written to the ILevelObject passed in, before instantiation, not to
			// the new instance.
			objectToSpawn.LevelBounds = _levelGeometry.LevelBounds;

			Transform prefabReference = objectToSpawn.PrefabReference;
			
			Transform objectInstance = GetLevelObjectsBinder ().GetInstance (prefabReference, position, rotation);
			// The new instance must carry a LevelObject component; that component, not
			// objectToSpawn, gets the event wiring and the registration.
			LevelObject levelObject = objectInstance.gameObject.GetComponent<LevelObject> ();
			
			levelObject.ObjectSpawnRequested += new LevelObject.ObjectSpawnRequestedEventHandler (ObjectSpawnRequested);
			levelObject.ObjectDestructionRequested += new LevelObject.ObjectDestructionRequestedHandler (RemoveObject);

			// Spawned handlers run before registration, so a GetLevelObjects call inside a handler
			// does not yet include this object.
			if (_levelObjectSpawnedEvent != null) {
				_levelObjectSpawnedEvent (this,
			                         		new LevelObjectSpawnedEventArgs (objectInstance.gameObject, levelObject));
			}
			RegisterLevelObject (levelObject);
			
			return objectInstance;
		}

		/// <summary>
		/// Spawns the object.
		/// </summary>
		/// <param name="objectToSpawn">Object to spawn.</param>
		/// <param name="position">Position.</param>
		/// <param name="rotation">Rotation.</param>
		/// <param name="velocity">Velocity.</param>
		public Transform SpawnObject (ILevelObject objectToSpawn, Vector3 position, Quaternion rotation, Vector3 velocity)
		{			
			Transform objectInstance = SpawnObject (objectToSpawn, position, rotation);
			// Without a rigidbody the object is still spawned and returned; only the error is
			// logged.
			if (objectInstance.rigidbody) {
				objectInstance.rigidbody.velocity = velocity;
			} else {
				Debug.LogError ("Velocity method requested for object that has no rigidbody.");
			}
			

			return objectInstance;
		}
	
		/// <summary>
		/// Removes the object.
		/// </summary>
		/// <param name="objectToRemove">Object to remove.</param>
		public void RemoveObject (ILevelObject objectToRemove)
		{			
			// A freshly created delegate can unsubscribe because delegates compare equal by target
			// and method.
			objectToRemove.ObjectSpawnRequested -= new LevelObject.ObjectSpawnRequestedEventHandler (ObjectSpawnRequested);
			objectToRemove.ObjectDestructionRequested -= new LevelObject.ObjectDestructionRequestedHandler (RemoveObject);

			UnregisterLevelObject (objectToRemove);
			
			// Handlers run after unregistration but before release, so GetLevelObjects no longer
			// lists the object while its transform position is still readable.
			if (_levelObjectDestroyedEvent != null) {
				_levelObjectDestroyedEvent (this, 
				                    new LevelObjectDestroyedEventArgs (objectToRemove.PrefabReference.GetComponent<LevelObject> (),
				                         	objectToRemove.GameObjectReference ().transform.position));
			}
			
			GetLevelObjectsBinder ().ReleaseObject (objectToRemove.GameObjectReference ());

			// Checked on every removal, critical or not, and fires only when the critical list is
			// empty and the latch is clear. Example: with two critical asteroids, the first
			// removal leaves a count of 1 and nothing fires. The second removal leaves 0 and
			// fires, and later removals stay silent until a new critical object is registered.
			if ((!_allMissionCriticalObjectsDestroyedEventRaised) && (_missionCriticalLevelObjects.Count == 0)) {
				_allMissionCriticalObjectsDestroyedEventRaised = true;
				if (_allMissionCriticalObjectsDestroyedEvent != null) {
					_allMissionCriticalObjectsDestroyedEvent ();
				}
			}


		}
	
		/// <summary>
		/// Removes the object without firing events.
		/// </summary>
		/// <param name="objectToRemove">Object to remove.</param>
		public void RemoveObjectWithoutFiringEvents (ILevelObject objectToRemove)
		{			
			// Same teardown as RemoveObject minus both events and the completion check, so the
			// latch keeps whatever value it had.
			objectToRemove.ObjectSpawnRequested -= new LevelObject.ObjectSpawnRequestedEventHandler (ObjectSpawnRequested);
			objectToRemove.ObjectDestructionRequested -= new LevelObject.ObjectDestructionRequestedHandler (RemoveObject);

			UnregisterLevelObject (objectToRemove);			
	
			GetLevelObjectsBinder ().ReleaseObject (objectToRemove.GameObjectReference ());
		}
	
		/// <summary>
		/// Gets the active player ship.
		/// </summary>
		/// <returns>The active player ship.</returns>
		public IPlayerShip GetActivePlayerShip ()
		{		
			return _playerShip;
		}
	
		/// <summary>
		/// Spawns the player ship.
		/// </summary>
		public void SpawnPlayerShip ()
		{
			// The level centre: with bounds of 30,0,30 the ship starts at 15,0,15.
			Vector3 position = _levelGeometry.LevelBounds / 2;
			// A default Quaternion is all zeros; assigning zero Euler angles turns it into the
			// identity rotation.
			Quaternion zeroRotation = new Quaternion ();
			zeroRotation.eulerAngles = Vector3.zero;
			
			Transform objectInstance = SpawnObject (_playerObjects.GetPlayerShip (), position, zeroRotation);
			// Keeps the PlayerShip component of the new instance for GetActivePlayerShip.
			_playerShip = objectInstance.gameObject.GetComponent<PlayerShip> ();
		}
	
		/// <summary>
		/// Gets the level objects.
		/// </summary>
		/// <returns>The level objects.</returns>
		public List<ILevelObject> GetLevelObjects ()
		{		
			// Returns a copy, so callers can iterate it or change it while objects are added or
			// removed.
			return new List<ILevelObject> (_levelObjects);
		}


		internal LevelObjectsBinder GetLevelObjectsBinder() {
			return _levelObjectsBinder;
		}

		internal void SetLevelObjectsBinder(LevelObjectsBinder binder) {
			_levelObjectsBinder = binder;
		}

		internal ILevelOperations GetLevelOperations() {
			return _levelOperations;
		}
		
		internal void SetLevelOperations(ILevelOperations ops) {
			_levelOperations = ops;
		}

		internal ILevelGeometry GetLevelGeometry() {
			return _levelGeometry;
		}
		
		internal void SetLevelGeometry(ILevelGeometry geometry) {
			_levelGeometry = geometry;
		}

		/// <summary>
		/// Removes all level objects without firing events.
		/// </summary>
		internal void ClearLevelObjects ()
		{
			// Create a temporary object list that isn't tied to the level object list
			// so we can clear the list without issues.
			List<ILevelObject> tempObjectList = new List<ILevelObject> (_levelObjects);
			
			foreach (ILevelObject item in tempObjectList) {
				RemoveObjectWithoutFiringEvents (item);		
			}	
			
			_levelObjects.Clear ();
		}

		/// <summary>
		/// Loads the level.
		/// </summary>
		internal void SpawnAsteroids ()
		{
			// Both checks throw before any asteroid spawns.
			if (_levelOperations == null) {
				throw (new Exception ("_levelOperatins hasn't been instantiated. Level won't load"));
			}
			
			if (_enemyObjects == null) {
				throw (new Exception ("No Enemy Objects. Can't load Level"));
			}

			Int32 currentLevel = _levelOperations.CurrentLevel ();
			// Example: a base of 4 at level 3 with an increment of 2 gives 4 + 3 * 2 = 10 spawn
			// attempts.
			Int32 nAsteroids = BaseNumberOfAsteroids + (currentLevel * IncrementOfAsteroidsPerLevel);
			
			for (Int32 i = 0; i < nAsteroids; i++) {							
					// The difficulty is re-read for each asteroid, and the enemy source chooses an
					// asteroid matching it.
					ILevelObject objectToSpawn = _enemyObjects.GetRandomAsteroidForLevelOfDifficulty (_levelOperations.GetCurrentLevelOfDifficulty ());
	
					Vector3 position;		
					try {
						// MaxExtents serves as the clearance radius. On failure this asteroid is
						// skipped, so a crowded level can end up with fewer than nAsteroids.
						position = FindSpawnPosition (objectToSpawn.MaxExtents);
					} catch (SpawningFailedException e){
						UnityEngine.Debug.Log (e.StackTrace);
						UnityEngine.Debug.Log ("To much stuff in area.");
						continue;
					}

					Quaternion zeroRotation = new Quaternion ();
					zeroRotation.eulerAngles = Vector3.zero;
					
					SpawnObject (objectToSpawn, position, zeroRotation);
			}

		}	

		internal void RegisterLevelObject(ILevelObject anObject) {

			// Registration appends, so registering the same object twice lists it twice, and
			// List.Remove later drops only one entry.
			if (anObject.IsMissionCritical) {
				_missionCriticalLevelObjects.Add(anObject);
				_allMissionCriticalObjectsDestroyedEventRaised = false;
			}
			_levelObjects.Add(anObject);

		}
		
		internal void UnregisterLevelObject(ILevelObject anObject) {

			if (anObject.IsMissionCritical) {
				_missionCriticalLevelObjects.Remove(anObject);
			}
			_levelObjects.Remove(anObject);		
			
		}

		/// <summary>
		/// Gets the random position.
		/// </summary>
		/// <returns>The random position.</returns>
		/// <param name="radius">Radius.</param>
		internal Vector3 FindSpawnPosition (Single radius)
		{
			// Tries up to 100 random points in the box from the origin to LevelBounds and returns
			// the first whose sphere of the given radius touches no collider. If all 100 points
			// overlap a collider, it throws SpawningFailedException.
			Int32 iterations = 0;
			
			while (iterations < 100) {
				iterations++;
		
				// Each axis is a random fraction in [0,1) of the bound; with the default minimum y
				// of 0, every point lies on y = 0.
				Vector3 testPosition = new Vector3 (((System.Single)_spawnRandom.NextDouble ()) * _levelGeometry.LevelBounds.x,
				                                   ((System.Single)_spawnRandom.NextDouble ()) * _levelGeometry.LevelBounds.y,
				                                   ((System.Single)_spawnRandom.NextDouble ()) * _levelGeometry.LevelBounds.z);
	
			
				if (!Physics.CheckSphere (testPosition, radius)) {
					return testPosition;
				}
				
			}
			
			throw new SpawningFailedException();
		}
		
		/// <summary>
		/// Touches only the object lists and instances; the bounds and the completion latch keep
		/// their values.
		/// </summary>
		internal void ResetLevelObjects(){

			ClearLevelObjects();
		}



	}// LevelObject	

	/// <summary>
	/// Thrown by FindSpawnPosition; SpawnAsteroids catches it and skips that asteroid.
	/// </summary>
	public class SpawningFailedException : Exception
	{
		public SpawningFailedException()
		{
			
		}
			
	}

	/// <summary>
	/// Wrap-around helpers that treat the level as tiling in x and z, reading the static size last
	/// set by any LevelGeometry.
	/// </summary>
	public class Tools
	{
		private enum ObjectLocation {quadrantZero = 0, quadrantTwo = 2, quadrantThree = 3, quadrantFive = 5};

		/// <summary>
		/// Ties go to beta, since alpha wins only when strictly shorter.
		/// </summary>
		private static Vector3 CalculateShorterDistance (Vector3 alpha, Vector3 beta)
		{
			if (alpha.magnitude < beta.magnitude) {
				return alpha;
			}
			return beta;
		}

		/// <summary>
		/// Both candidates point from position2, or a wrapped copy of it, toward position1, hence
		/// the negated border vector. Example in a 30 by 30 level: position1 2,0,28 and position2
		/// 28,0,2 give a direct vector of -26,0,26 (about 36.8). The border vector is -4,0,4 (about
		/// 5.7), so the result is 4,0,-4.
		/// </summary>
		public static Vector3 CalculateDirectionToTarget (Vector3 position1, Vector3 position2)
		{
	
			Vector3 distanceVectorWithoutBorderCrossing = position1 - position2;
			Vector3 betaVector = CalculateDistanceVectorOverLevelBorder (position1, position2);
		
			if (distanceVectorWithoutBorderCrossing.magnitude < betaVector.magnitude) {
				return distanceVectorWithoutBorderCrossing;
			} else {
				return betaVector * (-1);
			}

		}

		/// <summary>
		/// Classifies position1 by which half of x and z it lies in, with exactly half counting as
		/// the lower half. It then shifts position2 by one level width, depth or both toward
		/// position1's sides, and returns the shortest of the three vectors from position1 to those
		/// copies. The y coordinate is never shifted.
		/// </summary>
		public static Vector3 CalculateDistanceVectorOverLevelBorder (Vector3 position1, Vector3 position2)
		{

			Boolean xAxis = false;
			Boolean zAxis = false;

			ObjectLocation location;
						
			Vector3 shortestDistance = new Vector3 ();
			Vector3 distanceVectorPossibility = new Vector3 ();
			Vector3 levelBounds = LevelGeometry.sharedLevelSize;
			
			// Checks for x coord
			if (position1.x > levelBounds.x/2) {
				xAxis = true;
			}
			
			//Checks for z coord
			if (position1.z > levelBounds.z/2) {
				zAxis = true;
			}
			

			// The enum names are labels only; the four cases differ in the signs of the x and z
			// shifts.
			if (zAxis && xAxis != false) {
				location = ObjectLocation.quadrantTwo; 
			} else if (zAxis) {
				location = ObjectLocation.quadrantZero;
			} else if (xAxis) {
				location = ObjectLocation.quadrantFive;
			} else {
				location = ObjectLocation.quadrantThree;
			}
						
			switch (location) {
			case ObjectLocation.quadrantZero:
				// Example with 30 by 30 bounds, position1 2,0,28 and position2 28,0,2: the
				// candidates are -4,0,-26, then 26,0,4, then -4,0,4, and the last is kept.
				shortestDistance = position2 + new Vector3 (-levelBounds.x, 0.0f, 0.0f) - position1;
			 	distanceVectorPossibility = position2 + new Vector3 (0.0f, 0.0f, levelBounds.z) - position1;
				shortestDistance = CalculateShorterDistance (distanceVectorPossibility, shortestDistance);
				distanceVectorPossibility = position2 + new Vector3 (-levelBounds.x, 0.0f, levelBounds.z) - position1;
				shortestDistance = CalculateShorterDistance (distanceVectorPossibility, shortestDistance);
				break;
		
			case ObjectLocation.quadrantTwo:
				shortestDistance = position2 + new Vector3 (levelBounds.x, 0.0f, 0.0f) - position1;
				distanceVectorPossibility = position2 + new Vector3 (0.0f, 0.0f, levelBounds.z) - position1;
				shortestDistance = CalculateShorterDistance (distanceVectorPossibility, shortestDistance);
				distanceVectorPossibility = position2 + new Vector3 (levelBounds.x, 0.0f, levelBounds.z) - position1;
				shortestDistance = CalculateShorterDistance (distanceVectorPossibility, shortestDistance);				
				break;
			
			case ObjectLocation.quadrantThree:
				shortestDistance = position2 + new Vector3 (-levelBounds.x, 0.0f, 0.0f) - position1;
				distanceVectorPossibility = position2 + new Vector3 (0.0f, 0.0f, -levelBounds.z) - position1;
				shortestDistance = CalculateShorterDistance (distanceVectorPossibility, shortestDistance);
				distanceVectorPossibility = position2 + new Vector3 (-levelBounds.x, 0.0f, -levelBounds.z) - position1;
				shortestDistance = CalculateShorterDistance (distanceVectorPossibility, shortestDistance);						
				break;
			
			case ObjectLocation.quadrantFive:
				shortestDistance = position2 + new Vector3 (levelBounds.x, 0.0f, 0.0f) - position1;
				distanceVectorPossibility = position2 + new Vector3 (0.0f, 0.0f, -levelBounds.z) - position1;
				shortestDistance = CalculateShorterDistance (distanceVectorPossibility, shortestDistance);
				distanceVectorPossibility = position2 + new Vector3 (levelBounds.x, 0.0f, -levelBounds.z) - position1;
				shortestDistance = CalculateShorterDistance (distanceVectorPossibility, shortestDistance);			
				break;			
			}
			return shortestDistance;
		}

	}
}
