/*
 * Spawns the Effect prefab at the projectile's own position and rotation each time it hits an
 * object.
 */
using ObjectPool;
using ObjectPool.Projectiles;
using UnityEngine;

namespace ObjectPool.Projectiles.Properties {
    public class EffectOnObjectHit : ProjectilePropertyBase {

        public Transform Effect;

        protected override void ObjectHitEventHandler(ObjectHitEventArgs e) {
            GameObject.Instantiate(Effect, transform.position, transform.rotation);
        }
    }
}
