using UnityEngine;
using System;
using System.Collections;

namespace ObjectPool
{
    /// <summary>
    /// A level object that contains a mandatory reference to a level object.
    /// All incomming calls will be overloaded to the base level object.
    /// This is useful if a level object contains sub level objects.
    /// </summary>
    public class HelperLevelObject : AbstractLevelObject
    {

        #region Delegate and associated event declarations
        /// <summary>
        /// Event handler type for object collision events.
        /// </summary>
        public delegate void OnCollisionEventHandler(Collision c);
        #endregion



        #region Public Member Variables and associated events
        /// <summary>
        /// A reference to the base level object.
        /// </summary>
        public LevelObject BaseLevelObject { get; set; }

        /// <summary>
        /// The field is null until a handler subscribes.
        /// </summary>
        private OnCollisionEventHandler _onCollisionEvent;
        /// <summary>
        /// Event that is being raised when this level object collides with something.
        /// </summary>
        public event OnCollisionEventHandler OnCollisionEnterEvent
        {
            // Lock-free add: the combined delegate is retried until no concurrent change has
            // happened in between.
            add
            {
                OnCollisionEventHandler handler = _onCollisionEvent;
                OnCollisionEventHandler assumedHandler;

                do
                {
                    assumedHandler = handler;
                    OnCollisionEventHandler newHandler = (OnCollisionEventHandler)Delegate.Combine(assumedHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _onCollisionEvent, newHandler, assumedHandler);
                } while (handler != assumedHandler);
            }
            remove
            {
                OnCollisionEventHandler handler = _onCollisionEvent;
                OnCollisionEventHandler assumedHandler;

                do
                {
                    assumedHandler = handler;
                    OnCollisionEventHandler newHandler = (OnCollisionEventHandler)Delegate.Remove(assumedHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _onCollisionEvent, newHandler, assumedHandler);
                } while (handler != assumedHandler);
            }
        }
        #endregion


        #region MonoBehaviour Methods The Collider Component Of This Level Object Will Call These Methods If Applicable
        /// <summary>
        /// OnCollisionEnter is called when this collider/rigidbody has begun
        /// touching another rigidbody/collider.
        /// </summary>
        /// <param name="c">The collision data associated with this collision.</param>
        private void OnCollisionEnter(Collision c)
        {
            // Collisions are raised only to subscribers. Nothing is forwarded to BaseLevelObject
            // automatically.
            if (_onCollisionEvent != null)
                _onCollisionEvent(c);
        }
        #endregion


        #region Overloads
        /// <summary>
        /// Occurs when object was damaged, but didn't reached zero lifepoints yet.
        /// </summary>
        public override event LevelObject.ObjectDamagedEventHandler ObjectDamaged
        {
            // Subscriptions go straight to the base object. BaseLevelObject must be set before any
            // subscription, or this throws.
            add { BaseLevelObject.ObjectDamaged += value; }
            remove { BaseLevelObject.ObjectDamaged -= value; }
        }

        /// <summary>
        /// Occurs when object received so many damage, that its lifepoints depleted.
        /// </summary>
        public override event LevelObject.LifepointsDepletedEventHandler LifepointsDepleted
        {
            add { BaseLevelObject.LifepointsDepleted += value; }
            remove { BaseLevelObject.LifepointsDepleted -= value; }
        }

        /// <summary>
        /// Occurs when object wants to spawn a new object.
        /// </summary>
        public override event LevelObject.ObjectSpawnRequestedEventHandler ObjectSpawnRequested
        {
            add { BaseLevelObject.ObjectSpawnRequested += value; }
            remove { BaseLevelObject.ObjectSpawnRequested -= value; }
        }


        /// <summary>
        /// Occurs when object wants to destruct.
        /// </summary>
        public override event LevelObject.ObjectDestructionRequestedHandler ObjectDestructionRequested
        {
            add { BaseLevelObject.ObjectDestructionRequested += value; }
            remove { BaseLevelObject.ObjectDestructionRequested -= value; }
        }


        /// <summary>
        /// Returns the current lifepoints of this object.
        /// </summary>
        public override int CurrentLifepoints
        {
            get
            {
                return BaseLevelObject.CurrentLifepoints;
            }
            // The setter ignores writes. Lifepoints always come from the base object.
            protected set
            {
            }

        }


        /// <summary>
        /// If set to true, the level will immediatly fail if this object gets destroyed or leaves the level bounds.
        /// </summary>
        public override bool IsMissionCritical
        {
            get
            {
                return BaseLevelObject.IsMissionCritical;
            }
        }

        /// <summary>
        /// Returns the number of points this object is worth.
        /// </summary>
        public override int PointsValue
        {
            get
            {
                return BaseLevelObject.PointsValue;
            }
        }

        /// <summary>
        /// Gets or sets the level bounds.
        /// </summary>
        /// <value>
        /// The level bounds.
        /// </value>
        public override UnityEngine.Vector3 LevelBounds
        {
            get
            {
                return BaseLevelObject.LevelBounds;
            }
            set
            {
                BaseLevelObject.LevelBounds = value;
            }
        }

        /// <summary>
        /// Returns the game object reference.
        /// </summary>
        /// <returns>A reference to the game object.</returns>
        public override GameObject GameObjectReference()
        {
            return BaseLevelObject.GameObjectReference();
        }

        /// <summary>
        /// References the used prefab.
        /// </summary>
        public override Transform PrefabReference
        {
            get
            {
                return BaseLevelObject.PrefabReference;
            }
            internal set
            {
                BaseLevelObject.PrefabReference = value;
            }
        }

        /// <summary>
        /// Gets the maximum extents.
        /// </summary>
        /// <value>
        /// The maximum extents.
        /// </value>
        public override float MaxExtents
        {
            get
            {
                return BaseLevelObject.MaxExtents;
            }
        }

        /// <summary>
        /// Applies the damage.
        /// </summary>
        /// <param name="ht_damage">The information about the damage.</param>
        public override void ApplyDamage(Hashtable ht_damage)
        {
            // All damage goes to the base object, so the parts of a compound object share one
            // lifepoint pool.
            BaseLevelObject.ApplyDamage(ht_damage);
        }

        #endregion Overloads
    }
}
