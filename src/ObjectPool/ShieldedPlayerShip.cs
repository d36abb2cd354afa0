using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ObjectPool {
//! ShieldedPlayerShip.
/*! 
  Provides the base functionality and behaviour for a shielded player ship. Requires a GameObject with working shields for this purpose.
  
  \sa PlayerShip
  \sa IPlayerShip
*/	
	public class ShieldedPlayerShip: PlayerShip, IShieldedPlayerShip {
		
		/// <summary>
		/// Delegate for shield down event handler.
		/// </summary>
		public delegate void ShieldDownEventHandler();
		/// <summary>
		/// Delegate for shield up event handler.
		/// </summary>
		public delegate void ShieldUpEventHandler();
		
		
//--- public member variables ---------------------------------------------------------
		
		/// <summary>
		/// The shield effect gameobject.
		/// </summary>
		public GameObject ShieldEffect;
		
		/// <summary>
		/// The shield activation visual effect.
		/// </summary>
		public Transform ShieldActivationEffect;
		/// <summary>
		/// The shild deactivation visual effect.
		/// </summary>
		public Transform ShieldDeactivationEffect;
		/// <summary>
		/// The shield hit effect.
		/// </summary>
		public Transform ShieldHitEffect;
		
		/// <summary>
		/// The shield recharge time intervall after shield burnout. In seconds!
		/// </summary>
		public float ShieldDownRechargeTime;
		/// <summary>
		/// The shield recharge intervall. In seconds!
		/// </summary>
		public float ShieldUpRechargeIntervall;
		/// <summary>
		/// Shield lifepoint gain per shield recharge time intervall.
		/// </summary>
		public int ShieldUpRechargeIntervallLifepointGain;
		/// <summary>
		/// Maximum number of shield lifepoints.
		/// </summary>
		public int ShieldMaxLifepoints;
		
//--- public properties and associated events ------------------------------------------
		
		/// <summary>
		/// Gets the current shield lifepoints.
		/// </summary>
		/// <value>The shield lifepoints.</value>
		public int ShieldLifepoints {get; protected set;}
		
		private ShieldDownEventHandler _shieldDownEvent;
				
		/// <summary>
		/// Event that is raised if the shields depleted.
		/// </summary>
		public event ShieldDownEventHandler ShieldsDownEvent {
		
			// Lock-free subscription: the new delegate is built from the last value read and is
			// only stored if nobody changed the field in between. Otherwise the loop retries with
			// the fresh value.
			add {
				ShieldDownEventHandler handler = _shieldDownEvent;
				
				ShieldDownEventHandler assumedHandler;
				
				do {
					assumedHandler = handler;
					ShieldDownEventHandler newHandler = (ShieldDownEventHandler)System.Delegate.Combine(assumedHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref _shieldDownEvent, newHandler, assumedHandler);
				}
				while(handler != assumedHandler);
			}
			// This mirrors the add accessor. Removing a handler that was never added leaves the
			// list unchanged.
			remove {
				ShieldDownEventHandler handler = _shieldDownEvent;
				
				ShieldDownEventHandler assumedHandler;
				
				do {
					assumedHandler = handler;
					ShieldDownEventHandler newHandler = (ShieldDownEventHandler)System.Delegate.Remove(assumedHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref _shieldDownEvent, newHandler, assumedHandler);
				}
				while(handler != assumedHandler);
			}
		}
		
		private ShieldUpEventHandler _shieldUpEvent;
				
		/// <summary>
		/// Event that is raised if shields got active.
		/// </summary>
		public event ShieldUpEventHandler ShieldsUpEvent {
		
			add {
				ShieldUpEventHandler handler = _shieldUpEvent;
				
				ShieldUpEventHandler assumedHandler;
				
				do {
					assumedHandler = handler;
					ShieldUpEventHandler newHandler = (ShieldUpEventHandler)System.Delegate.Combine(assumedHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref _shieldUpEvent, newHandler, assumedHandler);
				}
				while(handler != assumedHandler);
			}
			remove {
				ShieldUpEventHandler handler = _shieldUpEvent;
				
				ShieldUpEventHandler assumedHandler;
				
				do {
					assumedHandler = handler;
					ShieldUpEventHandler newHandler = (ShieldUpEventHandler)System.Delegate.Remove(assumedHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref _shieldUpEvent, newHandler, assumedHandler);
				}
				while(handler != assumedHandler);
			}
		}
		
		
		/// <summary>
		/// Gets a value indicating whether the shield is up.
		/// </summary>
		/// <value><c>true</c> if shieldsUp; otherwise, <c>false</c>.</value>
		public bool ShieldsUp {get; protected set;}
		
	
		/// <summary>
		/// Start this instance.
		/// </summary>
		protected override void Start () {
			base.Start();
		
			// The shields start fully up. base.Start runs first so the ship is initialised before
			// the shield logic.
			ActivateShields();
		}
		
		/// <summary>
		/// Shieldses the down recharge.
		/// </summary>
		private void ShieldDownRechargeShields()
		{
			// The method is referenced only by name through Invoke, so renaming it silently breaks
			// the recharge.
			Invoke("ActivateShields", ShieldDownRechargeTime);
		}
		
		/// <summary>
		/// Shieldses the up recharge.
		/// </summary>
		private void ShieldUpRechargeShields()
		{
			// This stops the periodic recharge chain once the shields are down. ActivateShields
			// starts a new chain later.
			if(!ShieldsUp)
				return;
		
			// Gain is capped at the maximum. For example, with 95 points, a gain of 10 and a
			// maximum of 100, the result is 100 rather than 105.
			if(ShieldLifepoints + ShieldUpRechargeIntervallLifepointGain > ShieldMaxLifepoints)
				ShieldLifepoints = ShieldMaxLifepoints;
			else
				ShieldLifepoints += ShieldUpRechargeIntervallLifepointGain;
			
			// The next tick is rescheduled each time, so one chain runs for as long as ShieldsUp
			// stays true.
			Invoke("ShieldUpRechargeShields", ShieldUpRechargeIntervall);
		}
			
		/// <summary>
		/// Activates the shields.
		/// </summary>
		private void ActivateShields()
		{
			// The flag is set before the recharge is scheduled, so the first tick does not return
			// early.
			ShieldsUp = true;
			
			ShieldEffect.SetActiveRecursively(true);
			
			// Activation always refills the shields to full, both at start and after a burnout.
			ShieldLifepoints = ShieldMaxLifepoints;
		
			// Each activation starts a new recharge chain in place of a tick still pending from
			// before the burnout.
			CancelInvoke("ShieldUpRechargeShields");
			Invoke("ShieldUpRechargeShields", ShieldUpRechargeIntervall);
		
			if(ShieldActivationEffect)
			{
				Transform shieldsActivationEffectInstance = Instantiate(ShieldActivationEffect, transform.position , transform.rotation) as Transform;
				// The effect is parented to the ship so it moves with it.
				shieldsActivationEffectInstance.parent = transform;
			}
		
			// The field is copied by nothing here, so the event fires only if handlers are
			// attached at this moment.
			if(_shieldUpEvent != null)
				_shieldUpEvent();		
		}
		
		/// <summary>
		/// Deactivates the shields.
		/// </summary>
		private void DeactivateShields()
		{
			// Clearing the flag ends the running recharge chain at its next tick and sends later
			// hull damage past the shields.
			ShieldsUp = false;
		
			ShieldEffect.SetActiveRecursively(false);
		
			if(ShieldDeactivationEffect)
			{
				Transform shieldsDeactivationEffectInstance = Instantiate(ShieldDeactivationEffect, transform.position, transform.rotation) as Transform;
				shieldsDeactivationEffectInstance.parent = transform;
			}
		
			// After ShieldDownRechargeTime seconds, ActivateShields restores the shields to full.
			Invoke("ActivateShields", ShieldDownRechargeTime);
		
			if(_shieldDownEvent != null)
				_shieldDownEvent();
		}
		
		/// <summary>
		/// Applies the damage to shields.
		/// </summary>
		/// <param name="ht_damage">Ht_damage.</param>
		private void ApplyDamageToShields(Hashtable ht_damage)
		{
			int damage = CalculateDamageToShields(ht_damage);
			
			// show shield hit effect
			if(ShieldHitEffect)
			{
				Transform shieldHitEffectInstance = Instantiate(ShieldHitEffect, transform.position, transform.rotation) as Transform;
				shieldHitEffectInstance.parent = transform;
			}
			
			// Clamped at zero. For example, 5 points minus 8 damage gives 0, not -3. Damage beyond
			// the remaining shield does not carry over to the hull.
			if(ShieldLifepoints - damage < 0)
				ShieldLifepoints = 0;
			else
				ShieldLifepoints -= damage;
			
			// Reaching exactly zero causes burnout. This is the only path that deactivates the
			// shields.
			if(ShieldLifepoints == 0)
				DeactivateShields();
		}
		
		/// <summary>
		/// Calculates the damage to shields.
		/// </summary>
		/// <returns>The damage to shields.</returns>
		/// <param name="ht_damage">Ht_damage.</param>
		protected virtual int CalculateDamageToShields(Hashtable ht_damage)
		{
			// The "amount" entry must be present and boxed as an int, or the unboxing cast throws.
			return (int)ht_damage["amount"];
		}
		
		/// <summary>
		/// Calculates the damage to hull.
		/// </summary>
		/// <returns>The damage to hull.</returns>
		/// <param name="ht_damage">Ht_damage.</param>
		protected override int CalculateDamage(Hashtable ht_damage)
		{
			// Base damage is computed first, even when the shields absorb it.
			int damage = base.CalculateDamage(ht_damage);
			
			// While the shields are up, they absorb the whole hit and the hull takes 0.
			if(ShieldsUp)
			{
				ApplyDamageToShields(ht_damage);
				damage = 0;
			}
			
			return damage;
		}
	}
}
