/*
 * Area damage for projectile properties: it collects every collider within Radius of this object
 * and applies ExplosionDamage, tagged with DamageSource, to each AbstractLevelObject found. When a
 * hit object is given it is skipped, since it was already damaged directly. The parameterless
 * overload passes null, so nothing is skipped.
 */
using UnityEngine;
using System.Collections;

namespace ObjectPool.Projectiles.Properties {
	public class ExplosiveBase : ProjectilePropertyBase {
		public int ExplosionDamage = 1;
		public float Radius = 1.0f;
		public string DamageSource = "";
		
		protected void DoExplosiveDamage() {
			this.DoExplosiveDamage(null);
		}
		
		protected void DoExplosiveDamage(AbstractLevelObject objectHit) {
			Vector3 centerOfObjectHit = transform.position;
			Collider[] collidersHit = Physics.OverlapSphere(centerOfObjectHit, Radius);
			Hashtable ht_Explosion = new Hashtable();
			ht_Explosion.Add("amount", ExplosionDamage);
			ht_Explosion.Add("source", DamageSource);
			foreach (Collider otherObject in collidersHit) {
				//Ignore the object hit, if there is one
				if (!objectHit || (otherObject && otherObject.gameObject != objectHit.gameObject)) {
					AbstractLevelObject hitObject = otherObject.GetComponent<AbstractLevelObject>();
					if (hitObject) {
						//Do explosion damage
						hitObject.ApplyDamage(ht_Explosion);
					}
				}
			}
		}
	}
}
