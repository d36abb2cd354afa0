/*
 * Projectile property that releases its sub-ammunition when the projectile's lifetime ends and
 * states this in InfoString.
 */
using UnityEngine;

namespace ObjectPool.Projectiles.Properties {
	public class ReleaseSubAmmoOnLifeTimeEnd : ContainsSubAmmunitionBase {
		protected override void SetPropertyInfo() {
			InfoString = "Releases Subammo on lifetime end.";
		}

		protected override void LifeTimeEndedEventHandler(LifetimeEndedEventArgs e) {
			this.ReleaseSubAmmunition();
		}
	}
}
