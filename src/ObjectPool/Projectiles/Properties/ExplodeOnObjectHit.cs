using UnityEngine;

namespace ObjectPool.Projectiles.Properties
{
	/// <summary>
	/// Projectile property that explodes on object hit.
	/// </summary>
	public class ExplodeOnObjectHit: ExplosiveBase {
		
		/// <summary>
		/// Sets the property info.
		/// </summary>
		protected override void SetPropertyInfo() {
			
			// The info text is built from the current ExplosionDamage and Radius, so it only stays
			// accurate if it is rebuilt after those values change.
			InfoString = "Explodes on impact.\n Explosive Damage: " 
					+ ExplosionDamage + "\n"
					+ " Explosion Radius: " + Radius;
		}
		
		/// <summary>
		/// The object hit event handler.
		/// </summary>
		/// <param name="e"></param>
		protected override void ObjectHitEventHandler(ObjectHitEventArgs e) {
		
			// The hit collider's GameObject is passed along as the explosion target; if it has no
			// AbstractLevelObject component, GetComponent returns null.
			DoExplosiveDamage(e.CollisionReference.gameObject.GetComponent<AbstractLevelObject>());
		}
	}
}
