/*
 * Declares the level side of the fassade: loading levels or the main menu, spawning the player
 * ship, relaying the level objects' events, and reading the bounds and current level objects.
 */
using System.Collections.Generic;
using UnityEngine;
using Level;
using ObjectPool;

namespace UnityEditorFassade
{
    public interface ILevelControls
    {
        void LoadFirstLevel();
        void LoadNextLevel();
        void LoadMainMenue();

        void SpawnNewPlayerShip();

        event LevelObjects.LevelObjectSpawnedEventHandler LevelObjectSpawned;
        event LevelObjects.LevelObjectDestroyedEventHandler LevelObjectDestroyed;
        event LevelObjects.AllMissionCriticalObjectsDestroyedEventHandler AllMissionCriticalObjectsDestroyed;

        UnityEngine.Vector3 LevelBounds { get; }
        List<ObjectPool.ILevelObject> LevelObjects { get; }
    }
}
