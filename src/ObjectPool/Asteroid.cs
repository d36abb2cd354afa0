using UnityEngine;
using System;
using System.Collections;

namespace ObjectPool {
	/// <summary>
	/// Asteroid. Moves, tumbles, damages what it hits and splits into smaller asteroids.
	/// </summary>
	public class Asteroid : LevelObject, IAsteroid {
		
		//Private members
	    private const float MaxTorqueAdded = 5.5f;
	    /// <summary>
	    /// One generator is shared by all asteroids, so asteroids started in the same tick still
	    /// draw different values.
	    /// </summary>
	    private static System.Random _random;
		//Public members
		public float initialImpulseToRigidbody = 4.0f;
		public int AmountOfDamageDoneOnCollision = 1;
		public int NumberOfSmallerAsteroids = 1;
	    public LevelObject SmallerAsteroid;
		public Transform OnDeathEffect;
		
		protected override void Start() {
			//Needed for every object, adds interface, for example
			base.Start();
	        //Add an initial push in one direction
	        rigidbody.AddForce(GetRandomizedInitialImpulse(), ForceMode.Impulse);
	        //And tumble around
	        rigidbody.AddTorque(rigidbody.velocity + Vector3.ClampMagnitude(GetRandomizedInitialImpulse(), MaxTorqueAdded), ForceMode.Impulse);
			//Listen to own destruction event, header is not AbstractLevelObjectDestructed, cause it is also called when an object leaves the world and is disabled.
			LifepointsDepleted += new LifepointsDepletedEventHandler(LifepointsDepletedListener);
		}
		
		/// <summary>
		/// Each axis is a random value in [0, initialImpulseToRigidbody) times -1, 0 or 1; with the
		/// default 4.0 an axis lies in (-4, 4) and is zero one time in three.
		/// </summary>
		Vector3 GetRandomizedInitialImpulse() {
			if (_random == null) {
				_random = new System.Random();
			}
			return new Vector3() {
				x = (float)_random.NextDouble() * initialImpulseToRigidbody * _random.Next(-1, 2),
				y = (float)_random.NextDouble() * initialImpulseToRigidbody * _random.Next(-1, 2),
				z = (float)_random.NextDouble() * initialImpulseToRigidbody * _random.Next(-1, 2)
			};
		}
		
		//Do damage on collision
		protected override void OnCollisionEnter(Collision other) {
			LevelObject hitObject;
			//Do damage if object is damageable
			if (hitObject = other.gameObject.GetComponent<LevelObject>()) {
				Hashtable info = new Hashtable();
				info["amount"] = AmountOfDamageDoneOnCollision;
				// The "asteroid" source tag is what CalculateDamage checks to ignore damage from
				// other asteroids.
				info["damageSource"] = "asteroid";
				hitObject.ApplyDamage(info);
			}
		}
		
		protected override int CalculateDamage(Hashtable ht_damage) {
			//Asteroid is not damaged by other asteroids
			if (ht_damage.ContainsKey("damageSource")
				&& (string)ht_damage["damageSource"] == "asteroid") {
				return 0;
			}

			return base.CalculateDamage(ht_damage);
		}
		
		#region Event handler methods
		/// <summary>
		/// Handles lifepointsDepleted event.
		/// Spawns smaller asteroids and the death effect.
		/// </summary>
		private void LifepointsDepletedListener(object sender, LifePointsDepletedEventArgs e) {
	        if (_random == null) {
	            _random = new System.Random();
	        }
			if (this.SmallerAsteroid != null) {
				// Y is forced to 0 so that the fragments stay on the play plane.
				Vector3 spawnPosition = new Vector3(this.transform.position.x, 0.0f, this.transform.position.z);
				for (int i = 0; i < this.NumberOfSmallerAsteroids; i++) {
					// Each fragment is moved by a random amount in [0, MaxExtents) on x and z,
					// always in the positive direction, and takes over the parent's velocity.
					SpawnObject(this.SmallerAsteroid, spawnPosition + new Vector3((float)_random.NextDouble() * this.MaxExtents, 0, (float)_random.NextDouble() * this.MaxExtents), Quaternion.Euler(Vector3.zero), this.rigidbody.velocity);
				}
			}

			if (OnDeathEffect) {
				Instantiate(OnDeathEffect, transform.position, transform.rotation);	
			}
			DestroyThisObject();
		}
		#endregion
	}
}
