using System;
using UnityEngine;

namespace ObjectPool {
	/// <summary>
	/// Object spawn requested event arguments, when a level object requests the spawning of a new object
	/// </summary>
	public class ObjectSpawnRequestedEventArgs : EventArgs {
        public ILevelObject ObjectToSpawn { get; private set; }
		public Vector3 Position { get; private set; }
		public Quaternion Rotation { get; private set; }
		/// <summary>
		/// Velocity has meaning only when UseVelocity is true; otherwise it stays Vector3.zero.
		/// </summary>
		public bool UseVelocity { get; private set; }
		public Vector3 Velocity { get; private set; }

        /// <summary>
		/// Initializes a new instance of the <see cref="ObjectPool.ObjectSpawnRequestedEventArgs"/> class, with velocity
		/// </summary>
		/// <param name='objectToSpawn'>
		/// Object to spawn.
		/// </param>
		/// <param name='position'>
		/// Position of new object.
		/// </param>
		/// <param name='rotation'>
		/// Rotation of new object.
		/// </param>
		/// <param name='velocity'>
		/// Velocity of new object.
		/// </param>
        public ObjectSpawnRequestedEventArgs(ILevelObject objectToSpawn, Vector3 position, Quaternion rotation, Vector3 velocity) : this(objectToSpawn, position, rotation) {
			// Runs after the constructor without velocity, which sets UseVelocity to false, so
			// this line has to overwrite it.
			UseVelocity = true;
			Velocity = velocity;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectPool.ObjectSpawnRequestedEventArgs"/> class, without velocity
		/// </summary>
		/// <param name='objectToSpawn'>
		/// Object to spawn.
		/// </param>
		/// <param name='position'>
		/// Position of new object.
		/// </param>
		/// <param name='rotation'>
		/// Rotation of new object.
		/// </param>
        public ObjectSpawnRequestedEventArgs(ILevelObject objectToSpawn, Vector3 position, Quaternion rotation) {
			UseVelocity = false;
			ObjectToSpawn = objectToSpawn;
			Position = position;
			Rotation = rotation;
		}
	}
}
