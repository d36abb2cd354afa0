using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ObjectPool.Projectiles.Properties;

namespace ObjectPool.Projectiles {
		
//! ProjectileBase.
/*! 
  Projectiles for Weapons. Needs a rigidbody.
*/			
	[RequireComponent(typeof(Rigidbody))]
	public class ProjectileBase: LevelObject {
		
		/// <summary>
		/// The initialization delegate.
		/// </summary>
		public delegate void Initialize(InitializeEventArgs e);
		/// <summary>
		/// Delegate for lifetimeended event handlers.
		/// </summary>
		public delegate void LifeTimeEndedEventHandler(LifetimeEndedEventArgs e);
		/// <summary>
		/// Delegate for onolisionenter event handlers.
		/// </summary>
		public delegate void ObjectHitEventHandler(ObjectHitEventArgs e);
		/// <summary>
		/// Delegate for selfdestruct event handlers.
		/// </summary>
		public delegate void SelfDestructEventHandler(SelfDestructEventArgs e);
	
//--- public member variables and associated events ------------------------------
	
		/// <summary>
		/// Initialization Event.
		/// </summary>
		public event Initialize Initialization;
		/// <summary>
		/// LifeTimeEnded Event.
		/// </summary>
		public event LifeTimeEndedEventHandler LifeTimeEnded;
		/// <summary>
		/// OnObjectHit Event.
		/// </summary>
		public event ObjectHitEventHandler ObjectHit;
		/// <summary>
		/// Selfdestruct Event.
		/// </summary>
		public event SelfDestructEventHandler SelfDestructed;
		
		
		/// <summary>
		/// Velocity if the projectile.
		/// </summary>
		public Vector3 InitialVelocity = Vector3.forward;
		/// <summary>
		/// Maximum lifetime in seconds.
		/// </summary>
		public float   LifeTime = 1.0f;
		/// <summary>
		/// A random amount to add to its lifetime.
		/// </summary>
		public float   LifeTimeRandomAmount;
		/// <summary>
		/// ParticleEmitters to use when projectile is alive.
		/// </summary>
		public ParticleEmitter[] EffectParticles;
	
//--- private member variables ---------------------------------------------------
		
		private string _infoString = "";
		/// <summary>
		/// This guards against destroying twice, since hits, lifetime end and self-destruct can all
		/// reach DestroyProjectile.
		/// </summary>
		private bool _alive = true;
		
  
//--- public properties ----------------------------------------------------------
		
		/// <summary>
		/// Gets the info.
		/// </summary>
		/// <value>The info.</value>
		public	string Info 
				{
					get
					{
						// Built lazily on first access. If no property contributes text, the
						// result is still "\n\n", which is non-empty, so it is built once.
						if(_infoString == "")
							GetInfoAboutProjectile();
						
						return _infoString;
					}
				}
		
		/// <summary>
		/// Destroys the projectile.
		/// </summary>
		public void SelfDestruct() {
		
			// Listeners are notified before destruction, while the projectile still exists.
			if(SelfDestructed != null)
				SelfDestructed(new SelfDestructEventArgs());
		
			DestroyProjectile();

		}
		
		/// <summary>
		/// Start this instance.
		/// </summary>
		protected override void Start () {
		
			base.Start();
			
			// The launch velocity is added to any velocity already present, such as the shooter's,
			// and is turned into world space.
			rigidbody.velocity = rigidbody.velocity + transform.TransformDirection(InitialVelocity);
			
			LevelBorderPassingImminent += LevelBorderPassingImminentEvenHandler;
			LevelBorderPassed += LevelBorderPassedEventHandler;
	
			// Lifetime counting begins at Start. StopAllCoroutines in DestroyProjectile cancels it
			// on early destruction.
			StartCoroutine(LifeTimeEndedCoroutine());
			
			// notify all listeners that this projectile got initialized
			if(Initialization != null)
				Initialization(new InitializeEventArgs(rigidbody.velocity));
		}
		
		/// <summary>
		/// Destroy the projectile.
		/// </summary>
		protected virtual void DestroyProjectile() {
		
			// Repeat calls return here, so the event handlers and particle detachment run only
			// once.
			if(!_alive)
				return;
		
			_alive = false;
		
			// This stops the lifetime coroutine and any pending ResumeEmitting, so neither acts
			// after destruction.
			StopAllCoroutines();
		
			foreach(ParticleEmitter emitter in EffectParticles)
			{
				if(emitter)
				{
					emitter.emit = false;
				
					// check for autodestruct
					ParticleAnimator animator = emitter.gameObject.GetComponent<ParticleAnimator>();
				
					// detach particle system from this gameobject that it can do its job while this is destroyed
					if(animator && animator.autodestruct && emitter.transform.parent == transform)
						emitter.transform.parent = null;	
				}
			}
		
			DestroyThisObject();
		}
		
		/// <summary>
		/// Levels the border passing imminent even handler.
		/// </summary>
		protected virtual void LevelBorderPassingImminentEvenHandler()
		{
			// Emission is paused while crossing the level border, presumably to avoid streaks
			// across the wrap.
			foreach(ParticleEmitter emitter in EffectParticles)
			{
				if(emitter)
					emitter.emit = false;
			}
		}
		
		/// <summary>
		/// Levels the border passed event handler.
		/// </summary>
		protected virtual void LevelBorderPassedEventHandler()
		{
			// Emission resumes only for a projectile that is still alive.
			if(_alive)
				StartCoroutine(ResumeEmitting());
		}
		
		/// <summary>
		/// Resumes the emitting.
		/// </summary>
		/// <returns>The emitting.</returns>
		private IEnumerator ResumeEmitting()
		{
			// Waiting one frame lets the repositioning finish before emission resumes.
			yield return 0;
			
			if(_alive && EffectParticles != null)
			{
				foreach(ParticleEmitter emitter in EffectParticles)
				{
					if(emitter)
						emitter.emit = true;
				}
			}
		}
		
		/// <summary>
		/// Calculates the damage.
		/// </summary>
		/// <returns>The damage.</returns>
		/// <param name="ht_damage">Ht_damage.</param>
		protected override int CalculateDamage(Hashtable ht_damage)
		{
			// Projectiles take no damage from hits.
			return 0;
		}
		
		/// <summary>
		/// Lifetimes the ended coroutine.
		/// </summary>
		/// <returns>The ended coroutine.</returns>
		private IEnumerator LifeTimeEndedCoroutine()
		{
			// Wait for life time to end
			yield return new WaitForSeconds(LifeTime + UnityEngine.Random.Range(0, LifeTimeRandomAmount));
			
			// notify all listeners that its lifetime ended
			if(LifeTimeEnded != null)
				LifeTimeEnded(new LifetimeEndedEventArgs());
		
			DestroyProjectile();
		}
		
		/// <summary>
		/// Raises the collision enter event.
		/// </summary>
		/// <param name="other">Other.</param>
		protected override void OnCollisionEnter(Collision other) 
		{
			// Collisions after destruction has begun are ignored.
			if(!_alive) 
				return;
		
			// notify all listeners that this projectile just hit something
			if(ObjectHit != null)
				ObjectHit(new ObjectHitEventArgs(other));

			DestroyProjectile();
		}
		
		/// <summary>
		/// Gets the info about projectile.
		/// </summary>
		private void GetInfoAboutProjectile()
		{
			string propertyInfo = "\n\n";
			
			ProjectilePropertyBase[] properties = gameObject.GetComponents<ProjectilePropertyBase>();
			// The properties are sorted by type name so the info text has a stable order
			// regardless of component order.
			properties = properties.OrderBy(item => item.GetType().ToString()).ToArray();
			
			foreach(ProjectilePropertyBase item in properties)
			{
				// Properties with empty info are skipped.
				if(item.Info != "")
					propertyInfo = propertyInfo + item.Info + "\n\n";
			}
			
			_infoString = propertyInfo;
		}
	}
	
	/// <summary>
	/// Initialize event arguments class.
	/// </summary>
	public class InitializeEventArgs
	{
		public Vector3 Velocity {get; private set;}
	
		public InitializeEventArgs(Vector3 velocity)
		{
			Velocity = velocity;
		}
	}
	
	/// <summary>
	/// Onollision enter event arguments class.
	/// </summary>
	public class ObjectHitEventArgs
	{
		public Collision CollisionReference {get; private set;}
	
		public ObjectHitEventArgs(Collision collisionReference)
		{
			CollisionReference = collisionReference;
		}	
	}
	
	/// <summary>
	/// Lifetime ended event arguments class.
	/// </summary>
	public class LifetimeEndedEventArgs
	{	
		public LifetimeEndedEventArgs()
		{	}
	}
	
	/// <summary>
	/// Selfdestruct event arguments class.
	/// </summary>
	public class SelfDestructEventArgs
	{	
		public SelfDestructEventArgs()
		{	}
	}
}
