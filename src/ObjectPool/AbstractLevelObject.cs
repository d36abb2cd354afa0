/*
 * Declares the contract shared by level entities as an abstract MonoBehaviour: damage, depletion,
 * spawn and destruction events, lifepoint and scoring values, wrap-around bounds and a size
 * measure, with LevelObject supplying the concrete behaviour.
 */
using System.Collections;
using UnityEngine;

namespace ObjectPool {
    public abstract class AbstractLevelObject : MonoBehaviour, ILevelObject {
        #region Events
        public abstract event LevelObject.ObjectDamagedEventHandler ObjectDamaged;
        public abstract event LevelObject.LifepointsDepletedEventHandler LifepointsDepleted;
        public abstract event LevelObject.ObjectSpawnRequestedEventHandler ObjectSpawnRequested;
        public abstract event LevelObject.ObjectDestructionRequestedHandler ObjectDestructionRequested;
        #endregion
        #region Properties
        public abstract int CurrentLifepoints { get; protected set; }
        public abstract bool IsMissionCritical { get; }
        public abstract int PointsValue { get; }
        public abstract Vector3 LevelBounds { get; set; }
        /// <summary>
        /// The setter is internal, so only code in this assembly can reassign the prefab a subclass
        /// reports.
        /// </summary>
        public abstract Transform PrefabReference { get; internal set; }
        public abstract float MaxExtents { get; }
        #endregion
        #region Methods
        public abstract GameObject GameObjectReference();
        public abstract void ApplyDamage(Hashtable ht_damage);
        #endregion
    }
}
