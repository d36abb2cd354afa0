using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObjectPool {
	/// <summary>
	/// Player objects obtainer.
	/// </summary>
	internal class PlayerObjects : IPlayerObjects {
		private Dictionary<string, IPlayerShip> _playerShips;
		
        #region IPlayerObjects implementation
		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectPool.PlayerObjects"/> class.
		/// </summary>
		/// <param name='defaultShip'>
		/// The default ship.
		/// </param>
		/// <param name='playerShips'>
		/// Player ships.
		/// </param>
		internal PlayerObjects(IPlayerShip defaultShip, Dictionary<string, IPlayerShip> playerShips) {
			// The dictionary passed in is used itself, so later changes by the caller show up
			// here.
			this._playerShips = playerShips;
			//Safety override of default ship by name
			this._playerShips["default"] = defaultShip;
		}
		
		public ILevelObject GetPlayerShip() {
			return this._playerShips["default"];
		}
		
		/// <summary>
		/// An unknown class name throws ArgumentException instead of the dictionary's
		/// KeyNotFoundException.
		/// </summary>
		public ILevelObject GetPlayerShip(string playerShipClassName) {
			if (!this._playerShips.ContainsKey(playerShipClassName)) {
				throw new ArgumentException("Wanted playership class: " + playerShipClassName + " is unknown.");
			}
			return this._playerShips[playerShipClassName];
		}
		#endregion
	}
}
