/*
 * Spawns NumberOfProjectiles copies of SubAmmo at the projectile's position when a subclass calls
 * ReleaseSubAmmunition, each inheriting the projectile's current velocity and, when WeaponSpread
 * is non-zero, a randomly deflected heading.
 */
using System;
using ObjectPool;
using UnityEngine;
using Random = UnityEngine.Random;

namespace ObjectPool.Projectiles.Properties {
    public class ContainsSubAmmunitionBase : ProjectilePropertyBase {
        #region globals
        public ProjectileBase SubAmmo;
        public Vector3 WeaponSpread;
        public int NumberOfProjectiles;
        #endregion

        #region methods
        private void FireProjectile() {

            if (WeaponSpread.magnitude > 0) {
                var direction = Tools.Vector3Random.GetRandomizedVector3(WeaponSpread);
                direction.z = 1;
                // The integer Random.Range excludes its upper bound, so each lateral component is
                // multiplied by -1, 0 or 1; z is fixed at 1 so the shot points forward before
                // TransformDirection moves it into world space.
                direction.x = direction.x * Random.Range(-1, 2);
                direction.y = direction.y * Random.Range(-1, 2);
                direction = transform.TransformDirection(direction);
                Quaternion newRotation = Quaternion.LookRotation(direction,Vector3.up);
                BaseClass.SpawnObject(SubAmmo,transform.position, newRotation, rigidbody.velocity);
            } 
            else {
            BaseClass.SpawnObject(SubAmmo,transform.position, transform.rotation, rigidbody.velocity);
            }
        }

        protected void ReleaseSubAmmunition() {
            for (int i = 0; i < NumberOfProjectiles; ++i) {
                FireProjectile();
            }
        }
        #endregion
    }
}
