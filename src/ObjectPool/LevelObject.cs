/*
 * Drives a level entity on a plane that wraps in x and z: each physics step caps rigidbody speed
 * and teleports the object to the opposite edge once it leaves the area from 0 to LevelBounds.
 * Start builds a helper sphere sized to MaxExtents, which is parked at the wrapped position while
 * the object overlaps a border, and whose hits feed OnCollisionEnter. ApplyDamage validates a
 * hashtable, lowers CurrentLifepoints and raises damage and depletion events, while spawning and
 * destruction are only requested through events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ObjectPool {
    public class LevelObject : AbstractLevelObject {
        #region Events
        protected delegate void OnHelperColliderCollisionEventHandler( Collision c);
        protected delegate void LevelBorderPassingImminentEventHandler();
        protected delegate void LevelBorderPassedEventHandler();
        public override event ObjectDamagedEventHandler ObjectDamaged;
        public delegate void ObjectDamagedEventHandler(ObjectDamagedEventArgs e);
        public override event LifepointsDepletedEventHandler LifepointsDepleted;
        public delegate void LifepointsDepletedEventHandler(ILevelObject sender, LifePointsDepletedEventArgs e);
        public override event ObjectSpawnRequestedEventHandler ObjectSpawnRequested;
        public delegate void ObjectSpawnRequestedEventHandler(ILevelObject sender, ObjectSpawnRequestedEventArgs e);
        public override event ObjectDestructionRequestedHandler ObjectDestructionRequested;
        public delegate void ObjectDestructionRequestedHandler(ILevelObject sender);

        protected event OnHelperColliderCollisionEventHandler OnHelperColliderCollision;

        protected event LevelBorderPassingImminentEventHandler LevelBorderPassingImminent;

        protected event LevelBorderPassedEventHandler LevelBorderPassed;
        #endregion

        #region Properties

        private bool _maxExtendsInitialized;
        private float _maxExtents;
        /// <summary>
        /// Static, so every LevelObject shares one set of bounds; setting LevelBounds on any
        /// instance changes it for all of them.
        /// </summary>
        private static Vector3 _levelBounds;
        /// <summary>
        /// Set at the end of Start; until then CheckCurrentPosition skips helper placement, since
        /// the helper does not yet exist.
        /// </summary>
        private bool _checkLevelBoundsColliderHelper;
        private Transform _levelBoundsHelperCollider;
        /// <summary>
        /// Makes LifepointsDepleted fire once per depletion rather than on every further hit at
        /// zero.
        /// </summary>
        private bool _lifepointsDepletedEventSent;
        public override int CurrentLifepoints { get; protected set; }
        public bool MissionCritical;
        public override bool IsMissionCritical
        {
            get { return MissionCritical; }
        }

        public int PointsValueWhenDestroyed;
        public override int PointsValue
        {
            get { return PointsValueWhenDestroyed; }
        }

        public override Vector3 LevelBounds
        {
            get { return _levelBounds; }
            set { _levelBounds = value; }
        }

        public Transform LevelObjectPrefabReference;

        public override GameObject GameObjectReference() {
            return gameObject;
        }

        public override Transform PrefabReference {
            get { return LevelObjectPrefabReference; }
            internal set { LevelObjectPrefabReference = value; }
        }

        public override float MaxExtents {
            get {

                // Computed on first read and cached, so later changes to colliders are not
                // reflected.
                if (!_maxExtendsInitialized)
                {
                    SetMaxExtents();
                    _maxExtendsInitialized = true;
                }
                return _maxExtents;
            }
        }
        #endregion

        #region MonoBehaviours
        protected virtual void Start() {
            // Fills lifepoints from MaxLifepoints; a missing rigidbody is added with its Y
            // position frozen so the object stays on the plane.
            CurrentLifepoints = MaxLifepoints;
            if (!rigidbody) {
                gameObject.AddComponent<Rigidbody>();
                rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
            }

            // Builds a separate, unparented GameObject carrying a sphere collider, a rigidbody and
            // a HelperLevelObject; it shares this object's layer and routes its collision-enter
            // events back here.
            _levelBoundsHelperCollider = new GameObject(gameObject.name + "_levelBoundsCollisionHelper",
            typeof(SphereCollider),typeof(Rigidbody),typeof(HelperLevelObject)).transform;
            var helper = _levelBoundsHelperCollider.GetComponent<HelperLevelObject>();
            helper.gameObject.layer = gameObject.layer;
            helper.BaseLevelObject = this;
            helper.OnCollisionEnterEvent += OnHelperColliderCollisionEvent;
            ((SphereCollider)_levelBoundsHelperCollider.collider).radius = MaxExtents;
            _levelBoundsHelperCollider.gameObject.active = false;
            _checkLevelBoundsColliderHelper = true;
            
                       
        }

        /// <summary>
        /// Takes the largest axis half-extent. If this object has its own collider, the bounds of
        /// PrefabReference's collider are read; otherwise the largest half-extent among direct
        /// children with colliders is used, giving 0 when none has one.
        /// </summary>
        protected virtual void SetMaxExtents()
        {
            if (collider!= null)
            {
                var axisExtents = new List<float>();
                axisExtents.Add(PrefabReference.collider.bounds.extents.x);
                axisExtents.Add(PrefabReference.collider.bounds.extents.y);
                axisExtents.Add(PrefabReference.collider.bounds.extents.z);
                _maxExtents = axisExtents.Max();
            } else
            {
                var largestExtent = 0f;
                foreach (Transform child in transform)
                {
                    if (child.collider != null)
                    {
                        var axisExtents = new List<float>();
                        axisExtents.Add(child.collider.bounds.extents.x);
                        axisExtents.Add(child.collider.bounds.extents.y);
                        axisExtents.Add(child.collider.bounds.extents.z);
                        var next = axisExtents.Max();
                        if (next > largestExtent) {
                            largestExtent = next;
                        }
                    }

                }
                _maxExtents = largestExtent;
            }

        }
        
        private void FixedUpdate() {
            if (!rigidbody) { return;}
            EnforceSpeedLimit();
            CheckCurrentPosition();
        }

        private void EnforceSpeedLimit() {
            if (rigidbody.velocity.magnitude > MaxSpeedOfRigidbody) {
                // Clamps to slightly under the limit: with MaxSpeedOfRigidbody 10, a velocity of
                // 12 becomes 9.9 in the same direction.
                rigidbody.velocity = Vector3.ClampMagnitude(rigidbody.velocity, MaxSpeedOfRigidbody -.1f);
            }
        }

        private void CheckCurrentPosition() {
            // Wraps x and z independently: past LevelBounds the coordinate resets to 0, below 0 it
            // becomes LevelBounds, and y is never changed. Both coordinates may wrap in the same
            // step.
            var checkPosition = rigidbody.position;
            var setPosition = rigidbody.position;
            var setNewPosition = false;
            // Teleports GameObject
            if (checkPosition.x > LevelBounds.x) {
                setPosition.x = 0;
                setNewPosition = true;
            } else
            if (checkPosition.x < 0f) {
                setPosition.x = LevelBounds.x;
                setNewPosition = true;
            }
            if (checkPosition.z > LevelBounds.z) {
                setPosition.z = 0f;
                setNewPosition = true;
            } else
            if (checkPosition.z < 0f) {
                setPosition.z = LevelBounds.z;
                setNewPosition = true;
            }
             
            if (setNewPosition) {
                // The imminent event is raised before the rigidbody moves and the passed event
                // after it, so listeners can act on either side of the jump.
                if (LevelBorderPassingImminent != null) LevelBorderPassingImminent();
                rigidbody.position = setPosition;
                if (LevelBorderPassed != null) LevelBorderPassed();
            }

            // Places the helper sphere at the wrapped copy of the object's position whenever the
            // object lies within MaxExtents of an edge, so collisions across the seam still
            // register.
            if (_checkLevelBoundsColliderHelper) {
                //Move helper sphere into place, if necessary.
                var teleportHelperObject = false;
                var whereIsPrimary = rigidbody.position;
                var newPosition = whereIsPrimary;
                var plus = 0f;
                // too high for x
                if ((plus = whereIsPrimary.x + MaxExtents - LevelBounds.x) > 0)
                {
                    // Example with LevelBounds.x 100 and MaxExtents 2: at x 99, plus is 1 and the
                    // helper goes to -1, which is x minus the width.
                    newPosition.x = 0f - (MaxExtents - plus);
                    teleportHelperObject = true;
                } else if ((plus = whereIsPrimary.x - MaxExtents) < 0)
                {
                    // At x 1, plus is -1 and the helper goes to 100 + (2 - 1) = 101, which is x
                    // plus the width.
                    newPosition.x = LevelBounds.x + (MaxExtents + plus);
                    teleportHelperObject = true;
                }
                // too high for z
                if ((plus = whereIsPrimary.z + MaxExtents - LevelBounds.z) > 0)
                {
                    newPosition.z = 0f - (MaxExtents - plus);
                    teleportHelperObject = true;
                }
                else if ((plus = whereIsPrimary.z - MaxExtents) < 0)
                {
                    newPosition.z = LevelBounds.z + (MaxExtents + plus);
                    teleportHelperObject = true;
                }
                // if something changed so that a teleportation is needed
                if (teleportHelperObject)
                {
                    _levelBoundsHelperCollider.gameObject.active = true;
                    _levelBoundsHelperCollider.position = newPosition;
                }
                else
                {
                    _levelBoundsHelperCollider.gameObject.active = false;
                }
            }
        }
        /// <summary>
        /// Forwards helper contacts to OnCollisionEnter, so subclasses handle hits on the wrapped
        /// copy the same way as direct hits.
        /// </summary>
        private void OnHelperColliderCollisionEvent(Collision c)
        {
            OnCollisionEnter(c);
        }

        protected virtual void OnCollisionEnter(Collision c) {
            
        }
        #endregion

        #region Methods
        public override void ApplyDamage(Hashtable ht_damage) {
            // Validation order: the table must exist, contain 'amount', hold a non-null boxed
            // Int32 and be non-negative; anything else throws before lifepoints change.
            if (ht_damage == null) { throw new NullReferenceException("While trying to apply damage, the ht_damage hashtable was null :(.");}
            if (!ht_damage.ContainsKey("amount")) { throw new ArgumentException("Hashtable must contain key 'amount' for ApplyDamage to work! ");}
            if (ht_damage["amount"] == null) { throw new NullReferenceException("Amount of damage is null!");}
            // Compares exact runtime types, so a boxed long, short or float is rejected even if
            // the number would fit.
            if (ht_damage["amount"].GetType() != 1.GetType()) {
                throw new ArgumentException("The value of 'amount' must be from type Integer! Type was: " +
                                            ht_damage["amount"].GetType());
            }
            if ((int)ht_damage["amount"] < 0) { throw new ArgumentException("The value of 'amount' must be a non negative int!");}
            var amount = CalculateDamage(ht_damage);
            CurrentLifepoints -= amount;
            // The damage event sees lifepoints before clamping: 3 lifepoints hit for 5 report -2
            // and are then set to 0. No event is raised when the calculated amount is 0 or less.
            if (amount > 0 && ObjectDamaged != null ) ObjectDamaged(new ObjectDamagedEventArgs(ht_damage, CurrentLifepoints));
            if (CurrentLifepoints < 0 ) CurrentLifepoints = 0;
            // If lifepoints have risen above zero again, the flag is cleared so a later depletion
            // raises the event anew.
            if (_lifepointsDepletedEventSent && CurrentLifepoints > 0)
            {
                _lifepointsDepletedEventSent = false;
            }

            // Raised at most once while lifepoints stay at 0, carrying the damage table and the
            // position at depletion.
            if (CurrentLifepoints ==0 && LifepointsDepleted != null && !_lifepointsDepletedEventSent) 
            { 
                _lifepointsDepletedEventSent = true;
                LifepointsDepleted(this, new LifePointsDepletedEventArgs(ht_damage, transform.position));
            }
        }

        protected virtual int CalculateDamage(Hashtable ht_damage) {
            return (int)ht_damage["amount"];
        }

        private void OnDestroy() {

            if (_checkLevelBoundsColliderHelper && _levelBoundsHelperCollider) Destroy(_levelBoundsHelperCollider.gameObject);
        }

        /// <summary>
        /// Spawning is only requested: both overloads raise ObjectSpawnRequested, and
        /// DestroyThisObject likewise raises ObjectDestructionRequested; each does nothing when no
        /// one is subscribed.
        /// </summary>
        public void SpawnObject(ILevelObject levelObject, Vector3 position, Quaternion rotation) {
            if (ObjectSpawnRequested != null) ObjectSpawnRequested(this, new ObjectSpawnRequestedEventArgs(levelObject, position, rotation));
        }
        public void SpawnObject(ILevelObject levelObject, Vector3 position, Quaternion rotation, Vector3 velocity) {
            if (ObjectSpawnRequested != null) ObjectSpawnRequested(this, new ObjectSpawnRequestedEventArgs(levelObject, position, rotation, velocity));
        }

        public void DestroyThisObject() {
            if (ObjectDestructionRequested != null) ObjectDestructionRequested(this);
        }
        #endregion


        public float MaxSpeedOfRigidbody = 10f;
        public int MaxLifepoints = 1;
    }
}
