/*
 * Gives a projectile a fixed damage value that it applies to whatever level object it hits.
 */
using System.Collections;
using ObjectPool;
using ObjectPool.Projectiles;
using UnityEngine;

namespace ObjectPool.Projectiles.Properties {
    public class DirectDamage : ProjectilePropertyBase {
        public int Damage;

        protected override void SetPropertyInfo() {
            InfoString = "DirectDamage: " + Damage;
        }

        protected override void ObjectHitEventHandler(ObjectHitEventArgs e) {
            AbstractLevelObject levelObject;

            // Hits on objects without an AbstractLevelObject component are ignored.
            if ((levelObject = e.CollisionReference.gameObject.GetComponent<AbstractLevelObject>()) != null) {
                DoDamage(levelObject);
            }
        }

        protected virtual void DoDamage(AbstractLevelObject objectHit) {
            // Damage is sent as a Hashtable under the "amount" key; subclasses can override this
            // method to build a different request.
            Hashtable ht = new Hashtable {{"amount", Damage}};

            objectHit.ApplyDamage(ht);
        }
    }
}
