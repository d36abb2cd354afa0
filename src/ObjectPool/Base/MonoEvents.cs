/*
 * Relays Unity's physics messages to C# events, so other scripts can react to collisions and
 * trigger contacts on this GameObject without adding their own MonoBehaviour to it. Unity calls
 * the private OnCollision and OnTrigger methods by name, and each one raises its matching event
 * with the Collision or Collider it received.
 */
using System;
using UnityEngine;

namespace ObjectPool.Base {
    /// <summary>
    /// Simplifies the call of custom events for all pysics-relevant events 
    /// on a given GameObject
    /// </summary>
    public class MonoEvents : MonoBehaviour {
        #region Delegate defs
        public delegate void OnCollisionEnterEventHandler(Collision c);
        public delegate void OnCollisionStayEventHandler(Collision c);
        public delegate void OnCollisionExitEventHandler(Collision c);

        /// <summary>
        /// Trigger delegates take a Collider rather than a Collision, since Unity passes only the
        /// other collider for trigger contacts.
        /// </summary>
        public delegate void OnTriggerEnterEventHandler(Collider c);
        public delegate void OnTriggerStayEventHandler(Collider c);
        public delegate void OnTriggerExitEventHandler(Collider c);
        #endregion
        #region Events
        public event OnCollisionEnterEventHandler OnCollisionEnterEvent;
        public event OnCollisionStayEventHandler OnCollisionStayEvent;
        public event OnCollisionExitEventHandler OnCollisionExitEvent;
        
        public event OnTriggerEnterEventHandler OnTriggerEnterEvent;
        public event OnTriggerStayEventHandler OnTriggerStayEvent;
        public event OnTriggerExitEventHandler OnTriggerExitEvent;
        #endregion
        #region MessageHandlers
        /// <summary>
        /// Each handler checks for a null delegate first, because raising an event with no
        /// subscribers would throw; with nobody listening the message is simply dropped.
        /// </summary>
        private void OnCollisionEnter(Collision c) {
            if(OnCollisionEnterEvent != null) OnCollisionEnterEvent(c);
        }
        private void OnCollisionStay(Collision c) {
            if(OnCollisionStayEvent != null) OnCollisionStayEvent(c);
        }
        private void OnCollisionExit(Collision c) {
            if(OnCollisionExitEvent != null) OnCollisionExitEvent(c);
        }


        private void OnTriggerEnter(Collider c) {
            if (OnTriggerEnterEvent != null) OnTriggerEnterEvent(c);
        }
        private void OnTriggerStay(Collider c) {
            if (OnTriggerStayEvent != null) OnTriggerStayEvent(c);
        }
        private void OnTriggerExit(Collider c) {
            if (OnTriggerExitEvent != null) OnTriggerExitEvent(c);
        }
        #endregion
    }
}
