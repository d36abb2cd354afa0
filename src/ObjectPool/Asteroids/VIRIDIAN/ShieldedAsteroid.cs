/*
 * Turns an asteroid into one whose shield absorbs incoming damage until the shield's points reach
 * zero, then regenerate after a delay. A repeating one-second timer adds points back up to
 * MaxShieldStrength, while the damage override drains points and keeps all hull damage away as
 * long as any point remains. When the points hit zero, the shield goes down, regeneration stops,
 * and ActivateShields is scheduled after ShieldReloadTime to refill the shield and restart the
 * timer. Each state change spawns an optional effect and raises one of four parameterless events.
 */
using System.Collections;
using ObjectPool;
using ObjectPool.Projectiles;
using UnityEngine;

namespace ObjectPool.Asteroids.VIRIDIAN {
    public class ShieldedAsteroid : Asteroid {
        /** the maximum shield strength points **/

        public int MaxShieldStrength = 1;

        /** this is the time after which the shield is restored after it has been destroyed **/
        public float ShieldReloadTime = 1f;

        /** this is the value which gets added every second regarding the strength of the shields **/
        public int ShieldPointsRegeneratedPerSecond = 1;

        /** the shield's reference **/
        public GameObject ShieldEffect;

        /** effect that gets instantiated when shields come up **/
        public Transform ShieldsUpEffect;

        /** effect that gets instantiated when shields are damaged **/
        public Transform ShieldsDamagedEffect;

        /** effect that gets instantiated when shields are down **/
        public Transform ShieldsDownEffect;

        public delegate void ShieldsUpEventHandler(ShieldsUpEventArgs e);

        public event ShieldsUpEventHandler ShieldsUp;

        public delegate void ShieldLifepointRegeneratedEventHandler(ShieldLifepointRegeneratedEventArgs e);

        public event ShieldLifepointRegeneratedEventHandler ShieldLifepointRegenerated;

        public delegate void ShieldsDamagedEventHandler(ShieldsDamagedEventArgs e);

        public event ShieldsDamagedEventHandler ShieldsDamaged;

        public delegate void ShieldsDownEventHandler(ShieldsDownEventArgs e);

        public event ShieldsDownEventHandler ShieldsDown;

        public int CurrentShieldStrength { get; private set; }

        protected override void Start() {
            base.Start();
            CurrentShieldStrength = MaxShieldStrength;
            // Regeneration starts one second after spawn and ticks every second; the shield starts
            // full, so the first ticks change nothing until damage lands.
            InvokeRepeating("RegenerateShield", 1f, 1f);
        }

        protected void RegenerateShield() {
            if (CurrentShieldStrength < MaxShieldStrength) {
                // Capped at the maximum, so with max 5, current 4 and 3 points per second the
                // result is 5, not 7.
                CurrentShieldStrength = Mathf.Min(CurrentShieldStrength + ShieldPointsRegeneratedPerSecond, MaxShieldStrength);

                if (ShieldLifepointRegenerated != null) {
                    // Raised only on ticks that actually added points, never while the shield is
                    // already full.
                    ShieldLifepointRegenerated(new ShieldLifepointRegeneratedEventArgs());
                }
            }
        }

        protected void ActivateShields() {
            // Refills completely instead of starting from zero, so a restored shield can take a
            // full MaxShieldStrength worth of damage at once.
            CurrentShieldStrength = MaxShieldStrength;

            ShieldEffect.SetActiveRecursively(true);

            if (ShieldsUpEffect) {
                Instantiate(ShieldsUpEffect, transform.position, transform.rotation);
            }

            if (ShieldsUp != null) {
                ShieldsUp(new ShieldsUpEventArgs());
            }

            // Restarts the regeneration timer that DeActivateShields cancelled; the delay and
            // interval match those in Start.
            InvokeRepeating("RegenerateShield", 1f, 1f);
        }

        protected void DeActivateShields() {
            ShieldEffect.SetActiveRecursively(false);

            if (ShieldsDownEffect) {
                Instantiate(ShieldsDownEffect, transform.position, transform.rotation);
            }

            if (ShieldsDown != null) {
                ShieldsDown(new ShieldsDownEventArgs());
            }

            // Cancelled so ticks do not add points during the reload delay while the shield effect
            // is hidden.
            CancelInvoke("RegenerateShield");

            // The string name must match ActivateShields exactly, since Unity resolves the method
            // by name at run time.
            Invoke("ActivateShields", ShieldReloadTime);
        }

        protected override int CalculateDamage(Hashtable ht_damage) {
            // The base class computes the raw damage first; this override only decides how much of
            // it reaches the asteroid.
            int damage = base.CalculateDamage(ht_damage);

            if (CurrentShieldStrength > 0) {
                // Overflow is not carried over: with 2 shield points and 5 damage the shield
                // clamps to 0 and the whole hit is still absorbed.
                CurrentShieldStrength = Mathf.Clamp(CurrentShieldStrength - damage, 0, MaxShieldStrength);

                if (damage > 0 && ShieldsDamagedEffect) {
                    Instantiate(ShieldsDamagedEffect, transform.position, transform.rotation);
                }

                if (damage > 0 && ShieldsDamaged != null) {
                    ShieldsDamaged(new ShieldsDamagedEventArgs());
                }

                // Reaching exactly zero here is the only trigger for the shield-down sequence and
                // the delayed reload.
                if (CurrentShieldStrength == 0) {
                    DeActivateShields();
                }

                // While any shield points were present before the hit, the asteroid itself takes
                // no damage.
                return 0;
            }

            return damage;
        }
    }

    public class ShieldsUpEventArgs {}

    public class ShieldLifepointRegeneratedEventArgs {}

    public class ShieldsDamagedEventArgs {}

    public class ShieldsDownEventArgs {}
}
