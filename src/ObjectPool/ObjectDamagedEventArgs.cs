/*
 * Carries the damage table of a hit and the lifepoints left after it, both set only by the
 * constructor.
 */
using System;
using System.Collections;

namespace ObjectPool {
	public class ObjectDamagedEventArgs : EventArgs {
		public Hashtable DamageHash { get; private set; }
		public int CurrentLifepoints {get; private set; }
				
		public ObjectDamagedEventArgs(Hashtable damageHash, int currentLifepoints) {
			DamageHash = damageHash;
			CurrentLifepoints = currentLifepoints;
		}
	}
}
