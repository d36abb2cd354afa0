using System;
using UnityEngine;
using System.Collections;

namespace ObjectPool {
	/// <summary>
	/// Projectile that also damages everything within a radius on impact.
	/// </summary>
	[Obsolete("Use projectiles with properties.", false)]
	public class ExplosiveProjectile : Projectile {
		public int ExplosionDamage = 1;
		public float Radius = 1.0f;
		public string DamageSource = "";
		
		/// <summary>
		/// Damage from the direct hit comes first; the blast then skips the object that was hit, so
		/// it is never damaged twice.
		/// </summary>
		protected override void DoDamage(LevelObject objectHit) {
			//Basic damage first
			base.DoDamage(objectHit);
			//Look for objects nearby
			Vector3 centerOfObjectHit = transform.position;
			// The sphere is centred on the projectile, not on the object hit, and finds every
			// collider within Radius.
			Collider[] collidersHit = Physics.OverlapSphere(centerOfObjectHit, Radius);
			Hashtable ht_Explosion = new Hashtable();
			ht_Explosion.Add("amount", ExplosionDamage);
			ht_Explosion.Add("source", DamageSource);
			foreach (Collider otherObject in collidersHit) {
				//Ignore the object already hit
				if (otherObject && otherObject.gameObject != objectHit.gameObject) {
					LevelObject hitObject = otherObject.GetComponent<LevelObject>();
					if (hitObject) {
						//Do explosion damage
						hitObject.ApplyDamage(ht_Explosion);
					}
				}
			}
		}
	}
}
