using UnityEngine;

namespace ObjectPool.Projectiles.Properties
{
	/// <summary>
	/// This LevelObjectProperty spawns a special effect when the ammunition's lifetime runs out.
	/// </summary>
	public class EffectOnLifeTimeEnd: ProjectilePropertyBase {

		/// <summary>
		/// The effect to instantiate.
		/// </summary>
		public Transform Effect;
	
		/// <summary>
		/// Instanitates the special effect.
		/// </summary>
		/// <param name="e">No parameters.</param>
		protected override void LifeTimeEndedEventHandler(LifetimeEndedEventArgs e) {
			
			// The effect spawns unparented, so it outlives the projectile.
			Instantiate(Effect, transform.position, transform.rotation);
		}
	}
}
