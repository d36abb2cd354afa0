/*
 * Carries the damage table of the final hit and the position where lifepoints ran out, for
 * depletion listeners.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ObjectPool {
	public class LifePointsDepletedEventArgs : EventArgs {
		public Hashtable DamageHash { get; private set; }
		public Vector3 LastPosition { get; private set; }
				
        public LifePointsDepletedEventArgs(Hashtable damageHash, Vector3 lastPosition) {
			DamageHash = damageHash;
			LastPosition = lastPosition;
		}
	}
}
