/*
 * Pooled projectile that flies at InitialVelocity, damages the level object it first collides
 * with, and destroys itself on that collision or when its lifetime runs out. Start ensures a
 * gravity-free rigidbody, hooks the level-border events and starts the lifetime coroutine. Both
 * end paths meet in DestroyProjectile, which the _alive flag lets run only once. Particle emitters
 * pause while a level border is passed and resume a frame later.
 */
using UnityEngine;
using System;
using System.Collections;

namespace ObjectPool {
	/// <summary>
	/// A pooled weapon projectile object
	/// </summary>
	[Obsolete("Use projectiles with properties.", false)]
	public class Projectile : LevelObject {
		public Vector3 InitialVelocity = Vector3.forward;
		public int Damage = 1;
		public float LifeTime = 1.0f;
		//How much the lifetime can change on spawn
		public float LifeTimeRandomAmount = 0.0f;
		//When destructed, destroys usually other effects
		public Transform OnCollisionEffect;
		public ParticleEmitter[] EffectParticles;
		//If the projectile is destroyed, the destruction is not executed twice
		private bool _alive = true;
		
		void Start() {
			base.Start();
			
			if (!rigidbody) {
				gameObject.AddComponent<Rigidbody>();
				rigidbody.useGravity = false;
			}
			// Converts the local InitialVelocity to world space and adds it to any existing
			// velocity; the default forward vector, on an object facing world +x, adds (1,0,0).
			rigidbody.velocity = rigidbody.velocity + transform.TransformDirection(this.InitialVelocity);
			
			this.LevelBorderPassingImminent += new LevelBorderPassingImminentEventHandler(this.LevelBorderPassingImminentEventHandler);
			this.LevelBorderPassed += new LevelBorderPassedEventHandler(this.LevelBorderPassedEventHandler);
		
			StartCoroutine(LifeTimeEnded());
		}
		
		protected void LevelBorderPassingImminentEventHandler() {
			foreach (ParticleEmitter effectParticle in EffectParticles) {
				if (effectParticle) {
					effectParticle.emit = false;
				}
			}
		}

		protected virtual void LevelBorderPassedEventHandler() {
			if(this._alive) {
				StartCoroutine(ResumeEmitting());
			}
		}
		
		private IEnumerator ResumeEmitting() {
			// Waiting one frame lets the border pass finish before emitting resumes; _alive is
			// checked again because the projectile may be destroyed during that frame.
			yield return 0;
			if(this._alive && this.EffectParticles != null) {
				foreach (ParticleEmitter effectParticle in EffectParticles) {
					if (effectParticle) {
						effectParticle.emit = true;
					}
				}
			}
		}
		
		protected override int CalculateDamage(Hashtable ht_damage) {
			return 0;
		}
		
		IEnumerator LifeTimeEnded() {
			// With LifeTime 1 and LifeTimeRandomAmount 0.5, the projectile lives between 1 and 1.5
			// seconds.
			yield return new WaitForSeconds(this.LifeTime + UnityEngine.Random.Range(0.0f, LifeTimeRandomAmount));
			DestroyProjectile();
		}
		
		protected override void OnCollisionEnter(Collision other) {
			if (!_alive) {
				return;
			}
			LevelObject hitObject;
			//Do damage if object is damageable
			if (hitObject = other.gameObject.GetComponent<LevelObject>()) {
				DoDamage(hitObject);
			}
			DestroyProjectile();
		}
		
		protected virtual void DestroyProjectile() {
			if (!_alive) {
				return;
			}
			this._alive = false;
			// Cancels the pending lifetime and resume coroutines, so they neither destroy again
			// nor turn emitters back on.
			StopAllCoroutines();

			//Fire effect and destruct if not already destructed
			if (OnCollisionEffect) {
				Instantiate(OnCollisionEffect, transform.position, transform.rotation);
			}
			foreach (ParticleEmitter effectParticle in EffectParticles) {
				if (effectParticle) {
					effectParticle.emit = false;
					ParticleAnimator particleAnim = effectParticle.gameObject.GetComponent<ParticleAnimator>();
					// Only autodestructing emitters parented directly to the projectile are
					// detached, so their particles outlive it and remove themselves.
					if (particleAnim && particleAnim.autodestruct && effectParticle.transform.parent == transform) {
						effectParticle.transform.parent = null;
					}
				}
			}
			DestroyThisObject();
		}
		
		protected virtual void DoDamage(LevelObject objectHit) {
			Hashtable info = new Hashtable();
			info["amount"] = Damage;
			objectHit.ApplyDamage(info);
		}
	}
}
