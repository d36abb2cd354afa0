/*
 * Projectile property that, when the projectile's lifetime ends, damages every level object within
 * Radius; InfoString lists damage and radius.
 */
using UnityEngine;

namespace ObjectPool.Projectiles.Properties {
	public class ExplodeOnLifeTimeEnd : ExplosiveBase {
		protected override void SetPropertyInfo() {
			InfoString = "Explodes on lifetime end." + 
				"\n Explosive Damage: " + ExplosionDamage + "\n Explosion Radius: " + Radius;
		}

		protected override void LifeTimeEndedEventHandler(LifetimeEndedEventArgs e) {
			this.DoExplosiveDamage();
		}
	}
}
