/*
 * Declares what every level object offers: events for damage, depleted lifepoints, spawn requests
 * and destruction requests; read-only state such as lifepoints and points value; and methods to
 * reach the Unity game object and apply damage.
 */
using System.Collections;
using UnityEngine;

namespace ObjectPool
{
    //! ILevelObject interface.
    /*!
      BaseInterface for all Level Objects.
    */
    public interface ILevelObject
    {
        #region Events

        event LevelObject.ObjectDamagedEventHandler ObjectDamaged;

        event LevelObject.LifepointsDepletedEventHandler LifepointsDepleted;

        event LevelObject.ObjectSpawnRequestedEventHandler ObjectSpawnRequested;

        event LevelObject.ObjectDestructionRequestedHandler ObjectDestructionRequested;

        #endregion Events


        #region Properties
        int CurrentLifepoints { get; }

        bool IsMissionCritical { get; }

        int PointsValue { get; }

        Vector3 LevelBounds { get; set; }

        Transform PrefabReference { get; }

        float MaxExtents { get; }

        #endregion Properties


        #region Methods

        GameObject GameObjectReference();

        /// <summary>
        /// The damage data is an untyped table, and ShieldedPlayerShip reads an int under "amount",
        /// so callers hitting such a ship must supply that key.
        /// </summary>
        void ApplyDamage(Hashtable ht_damage);
        #endregion Methods
    }
}
