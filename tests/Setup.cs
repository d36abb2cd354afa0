using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using ObjectPool;
using UnityEditorFassade;
using UnityEngine;
using Xunit;

// The scene is global, as in Unity: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class Setup
{
    [ModuleInitializer]
    internal static void Initialize()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".txt"));
        Scenes.Register();
        Host.RegisterScene("Empty", () => { });
    }
}

/// <summary>
/// Drives the example's scenes through the host's frame loop.
/// </summary>
internal static class Play
{
    internal static void Scene(string name)
    {
        Host.LoadScene(name);
        Host.RunFrames(1);
    }

    /// <summary>
    /// A new game with the ship's upgrades back at their defaults.
    /// </summary>
    internal static IPlayerShip NewGame()
    {
        Scene("MainScene");
        Ship.ResetUpgrades();
        List<IAsteroid> asteroids = FindAll<IAsteroid>();
        for (int i = 0; i < asteroids.Count; i++)
            Park(asteroids[i], 2f, 3f + 6f * i);
        return Ship;
    }

    internal static IPlayerShip Ship
    {
        get { return GameLogicCoreInterface.PlayerInput.GetPlayerShipReference(); }
    }

    internal static void Key(string name, int frames = 1)
    {
        Host.HoldKey(name, frames);
        Host.RunFrames(frames);
    }

    internal static void Click(string label, int number = 1)
    {
        Host.Click(label, number);
        Host.RunFrames(1);
    }

    internal static void Damage(ILevelObject target, int amount, string source = null)
    {
        Hashtable damage = new Hashtable();
        damage["amount"] = amount;
        if (source != null)
            damage["source"] = source;
        target.ApplyDamage(damage);
    }

    /// <summary>
    /// Waits, in real time, until the score's combo timer has paid out.
    /// </summary>
    internal static void UntilScore(int score)
    {
        for (int i = 0; i < 100 && GameLogicCoreInterface.Score.CurrentScore != score; i++)
            Thread.Sleep(50);
    }

    internal static T Find<T>() where T : class
    {
        return GameLogicCoreInterface.LevelControls.LevelObjects.Find(o => o is T) as T;
    }

    internal static List<T> FindAll<T>() where T : class
    {
        return GameLogicCoreInterface.LevelControls.LevelObjects.OfType<T>().ToList();
    }

    /// <summary>
    /// Puts the object at a spot and stops it.
    /// </summary>
    internal static void Park(ILevelObject levelObject, float x, float z)
    {
        Rigidbody body = levelObject.GameObjectReference().GetComponent<Rigidbody>();
        body.position = new Vector3(x, 0f, z);
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;
    }

    internal static void ClearHighscore()
    {
        for (int i = 0; i < 10; i++)
        {
            PlayerPrefs.SetString("pref_playerName_" + i, "");
            PlayerPrefs.SetInt("pref_playerScore_" + i, 0);
        }
    }

    /// <summary>
    /// A level built by Level.Constructor alone, in an empty scene, with the example's ship and
    /// the given easy asteroids.
    /// </summary>
    internal static Level.Constructor NewLevel(int asteroidCount, Vector3 minimumBounds, params Asteroid[] easyAsteroids)
    {
        Host.LoadScene("Empty");
        Dictionary<LevelOfDifficulty, List<IAsteroid>> asteroids = new Dictionary<LevelOfDifficulty, List<IAsteroid>>();
        asteroids[LevelOfDifficulty.easy] = new List<IAsteroid>(easyAsteroids);
        ObjectPool.Constructor pool = new ObjectPool.Constructor(Scenes.Ship(), new Dictionary<string, IPlayerShip>(), asteroids);
        Level.Constructor level = new Level.Constructor(pool.PlayerObjectsInterface, pool.EnemyObjectsInterface, pool.SpecialObjectsInterface, 5, 10);
        level.LevelObjectsInterface.BaseNumberOfAsteroids = asteroidCount;
        level.LevelObjectsInterface.IncrementOfAsteroidsPerLevel = 0;
        level.LevelGeometryInterface.MinimumLevelBounds = minimumBounds;
        return level;
    }
}
