using UnityEngine;
using ObjectPool;
using ObjectPool.Projectiles;
using Tools;

namespace ObjectPool
{
    /// <summary>
    /// Projectile class that releases a sub ammunition on ObjectHit.
    /// Deprecated: Use projectiles with properties instead.
    /// </summary>
    [System.Obsolete("Use projectiles with properties.")]
    public class SubAmmoProjectile : Projectile
    {

        #region Public Member Variables
        /// <summary>
        /// Projectile that will be fired upon destruction.
        /// </summary>
        public Projectile SubAmmo;
        /// <summary>
        /// Weapon Spread of the Sub Ammunition.
        /// </summary>
        public Vector3 WeaponSpread;
        /// <summary>
        /// Number of Subammunition.
        /// </summary>
        public int NumberOfProjectiles;

        #endregion


        #region Protected Methods
        /// <summary>
        /// Destroys the projectile.
        /// </summary>
        protected override void DestroyProjectile()
        {
            // Sub-munitions are spawned before base destruction, while the transform is still
            // valid. This runs on every destruction path.
            FireMultipleProjectiles();
            base.DestroyProjectile();
        }

        /// <summary>
        /// Fires the projectile.
        /// </summary>
        protected void FireProjectile()
        {
            // A zero spread fires every sub-munition along the projectile's own heading.
            if (WeaponSpread.magnitude > 0)
            {
                Vector3 direction = Vector3Random.GetRandomizedVector3(WeaponSpread);
                // Forcing z to 1 keeps each shot pointing forward locally, with x and y acting as
                // sideways deflection.
                direction.z = 1.0f;
                // Random.Range(-1, 2) on ints returns -1, 0 or 1, so each axis is flipped, zeroed
                // or kept.
                direction.x *= Random.Range(-1, 2);
                direction.y *= Random.Range(-1, 2);
                direction = transform.TransformDirection(direction);
                Quaternion newRotation = Quaternion.LookRotation(direction, Vector3.up);

                SpawnObject(SubAmmo, transform.position, newRotation);
            }
            else
                SpawnObject(SubAmmo, transform.position, transform.rotation);
        }

        /// <summary>
        /// Fires the specified number of projectiles.
        /// </summary>
        protected void FireMultipleProjectiles()
        {
            // A count of zero or less spawns nothing.
            for (int i = 0; i < NumberOfProjectiles; i++)
                FireProjectile();
        }
        #endregion Protected Methods
    }
}
