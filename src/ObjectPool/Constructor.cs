using UnityEngine;
using System.Collections.Generic;
using ItemPool;

namespace ObjectPool {
	/// <summary>
	/// Builds the lookup objects for player and enemy objects; SpecialObjectsInterface is not set
	/// here and stays null.
	/// </summary>
	public class Constructor {
		public IPlayerObjects PlayerObjectsInterface;
		public IEnemyObjects EnemyObjectsInterface;
		public ISpecialObjects SpecialObjectsInterface;
		
		#region Construction
		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectPool.Constructor"/> class.
		/// </summary>
		/// <param name='defaultPlayerShip'>
		/// Default player ship.
		/// </param>
		/// <param name='playerShips'>
		/// Player ships.
		/// </param>
		/// <param name='asteroids'>
		/// Asteroids.
		/// </param>
		public Constructor(IPlayerShip defaultPlayerShip, Dictionary<string, IPlayerShip> playerShips, Dictionary<LevelOfDifficulty, List<IAsteroid>> asteroids) {
			this.PlayerObjectsInterface = new PlayerObjects(defaultPlayerShip, playerShips);
			this.EnemyObjectsInterface = new EnemyObjects(asteroids);
		}
		#endregion
	}
}
