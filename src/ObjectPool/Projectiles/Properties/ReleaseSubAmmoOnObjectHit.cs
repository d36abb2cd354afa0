using UnityEngine;

namespace ObjectPool.Projectiles.Properties
{
	/// <summary>
	/// Releases sub ammunition on impact.
	/// </summary>
	public class ReleaseSubAmmoOnObjectHit: ContainsSubAmmunitionBase {
	
		/// <summary>
		/// Sets the property info.
		/// </summary>
		protected override void SetPropertyInfo() {
			
			// This fixed text is shown in the projectile's combined info.
			InfoString = "Releases Subammo on impact.";
		}
		
		/// <summary>
		/// Releases the sub ammoniions on object hit.
		/// </summary>
		/// <param name="e">The <see cref="ObjectPool.ObjectHitEventArgs"/> instance containing the event data.</param>
		protected override void ObjectHitEventHandler(ObjectHitEventArgs e) {
		
			// Sub-munitions are released on every hit, regardless of what was struck.
			ReleaseSubAmmunition();
		}
	}
}
