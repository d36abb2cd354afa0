/*
 * Checks level progression, asteroid placement, the asteroid pool's difficulty lookup, the damage
 * and heat rules on level objects, score reset and the geometry helpers. Most facts build a bare
 * level through Play.NewLevel in an empty scene, or start MainScene through Play.NewGame. They
 * then drive it through the level's operation, object and geometry interfaces. The asserts read
 * counters, raised events, logged messages and computed vectors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LanroNex;
using ObjectPool;
using Tools;
using UnityEditorFassade;
using UnityEngine;
using Xunit;

public class LevelTests
{
    private static Asteroid Rock()
    {
        return Scenes.AsteroidPrefab<Asteroid>("Rock", 1f, 2, 100, null);
    }

    [Fact]
    public void DifficultyRisesWithEveryFifthLevelUpToTheLast()
    {
        // Zero asteroids per level, since only the level counter, the difficulty and the bounds
        // are under test here.
        Level.Constructor level = Play.NewLevel(0, new Vector3(30f, 0f, 30f), Rock());
        // Before LoadFirstLevel the counter stands at 0.
        Assert.Equal(0, level.LevelOperationsInterface.CurrentLevel());

        List<LevelOfDifficulty> difficulties = new List<LevelOfDifficulty>();
        level.LevelOperationsInterface.LoadFirstLevel();
        // Entry i − 1 holds the difficulty of level i. The first pass reads level 1 and each
        // LoadNextLevel moves one level on, so 25 passes end on level 26.
        for (int i = 1; i <= 25; i++)
        {
            difficulties.Add(level.LevelOperationsInterface.GetCurrentLevelOfDifficulty());
            level.LevelOperationsInterface.LoadNextLevel();
        }

        // Level 4 is still easy and level 5 is the first medium one. Level 12 reads hard and level
        // 25 impossible.
        Assert.Equal(LevelOfDifficulty.easy, difficulties[3]);
        Assert.Equal(LevelOfDifficulty.medium, difficulties[4]);
        Assert.Equal(LevelOfDifficulty.hard, difficulties[11]);
        Assert.Equal(LevelOfDifficulty.impossible, difficulties[24]);
        Assert.Equal(26, level.LevelOperationsInterface.CurrentLevel());
        // After the level changes, the bounds have grown from the 30 by 30 minimum to 280 by 280.
        Assert.Equal(new Vector3(280f, 0f, 280f), level.LevelGeometryInterface.LevelBounds);
        // A difficulty increase frequency of zero is refused with ArgumentException.
        Assert.Throws<ArgumentException>(() => level.LevelOperationsInterface.LevelOfDifficultyIncreaseFrequency = 0);
    }

    [Fact]
    public void AsteroidsWithoutRoomAreLeftOut()
    {
        // No spot in a 2 by 2 level is clear of the ship in its centre.
        Level.Constructor level = Play.NewLevel(5, new Vector3(2f, 0f, 2f), Rock());
        // Every log message raised while loading is collected, so the placement warnings can be
        // counted.
        List<string> logged = new List<string>();
        Application.RegisterLogCallback((message, stack, type) => logged.Add(message));
        level.LevelOperationsInterface.LoadFirstLevel();
        // Passing null removes the callback, so messages from later facts don't land in this list.
        Application.RegisterLogCallback(null);

        // No asteroid found room, so only the player ship is in the level.
        Assert.IsAssignableFrom<IPlayerShip>(Assert.Single(level.LevelObjectsInterface.GetLevelObjects()));
        // One warning per asteroid asked for: a base of five, with the increment set to zero.
        Assert.Equal(5, logged.FindAll(m => m == "To much stuff in area.").Count);
    }

    [Fact]
    public void EnemyObjectsNeedEasyAsteroidsAndFallBackToLowerDifficulties()
    {
        IAsteroid rock = Rock();
        Dictionary<LevelOfDifficulty, List<IAsteroid>> asteroids = new Dictionary<LevelOfDifficulty, List<IAsteroid>>();
        asteroids[LevelOfDifficulty.medium] = new List<IAsteroid> { rock };
        // A pool whose dictionary has no easy list is rejected.
        Assert.Throws<ArgumentException>(() => new ObjectPool.Constructor(Scenes.Ship(), new Dictionary<string, IPlayerShip>(), asteroids));

        asteroids[LevelOfDifficulty.easy] = new List<IAsteroid> { rock };
        asteroids[LevelOfDifficulty.hard] = new List<IAsteroid>();
        IEnemyObjects enemies = new ObjectPool.Constructor(Scenes.Ship(), new Dictionary<string, IPlayerShip>(), asteroids).EnemyObjectsInterface;
        // Impossible has no list and hard's list is empty, yet a lookup for impossible still
        // returns the rock held at the lower difficulties.
        Assert.Same(rock, enemies.GetRandomAsteroidForLevelOfDifficulty(LevelOfDifficulty.impossible));

        asteroids[LevelOfDifficulty.hard] = null;
        // A null list in the dictionary makes construction fail with NullReferenceException rather
        // than being skipped.
        Assert.Throws<NullReferenceException>(() => new ObjectPool.Constructor(Scenes.Ship(), new Dictionary<string, IPlayerShip>(), asteroids));
    }

    [Fact]
    public void DamageMustBeANonNegativeIntAndDepletesOnce()
    {
        Play.NewGame();
        IAsteroid asteroid = Play.Find<IAsteroid>();
        // ApplyDamage wants an int under the key "amount". A missing key, a negative value and a
        // float are each refused.
        Assert.Throws<ArgumentException>(() => asteroid.ApplyDamage(new Hashtable()));
        Assert.Throws<ArgumentException>(() => asteroid.ApplyDamage(new Hashtable { { "amount", -1 } }));
        Assert.Throws<ArgumentException>(() => asteroid.ApplyDamage(new Hashtable { { "amount", 1f } }));

        int depleted = 0, damaged = 0;
        asteroid.LifepointsDepleted += (sender, e) => depleted++;
        asteroid.ObjectDamaged += e => damaged++;
        // Two hits of 5 leave 0 lifepoints. ObjectDamaged counts both hits, while
        // LifepointsDepleted fires once.
        Play.Damage(asteroid, 5);
        Play.Damage(asteroid, 5);
        Assert.Equal(1, depleted);
        Assert.Equal(2, damaged);
        Assert.Equal(0, asteroid.CurrentLifepoints);
    }

    [Fact]
    public void HeatOverTheLimitWarnsUntilItDropsBelowIt()
    {
        IPlayerShip ship = Play.NewGame();
        int exceeded = 0, normal = 0;
        ship.HeatlimitExceeded += () => exceeded++;
        ship.HeatBackToNormal += () => normal++;

        // NewGame has reset the upgrades. Adding 100 heat raises no warning, while each further
        // unit above it raises HeatlimitExceeded again, two times in all.
        ship.AddHeat(100);
        Assert.Equal(0, exceeded);
        ship.AddHeat(1);
        ship.AddHeat(1);
        Assert.Equal(2, exceeded);
        // Taking off 2 brings heat back to 100, which is not below the limit, so HeatBackToNormal
        // stays silent. Removing 500 fires it once, and heat stops at 0 instead of going negative.
        ship.RemoveHeat(2f);
        Assert.Equal(0, normal);
        ship.RemoveHeat(500f);
        Assert.Equal(1, normal);
        Assert.Equal(0f, ship.HeatLevel);
        // Asking a fresh ship for its left slot throws ArgumentException.
        Assert.Throws<ArgumentException>(() => ship.GetItem(ShipItemSlot.left));
    }

    [Fact]
    public void ScoreRejectsNegativePointsAndResetDropsTheCombo()
    {
        Play.NewGame();
        IScore score = GameLogicCoreInterface.Score;
        Assert.Throws<ArgumentException>(() => score.AddScore(-1));
        // 50 points followed by a reset. After 1.7 s of real time, neither score nor money shows
        // the 50, so the reset dropped the pending combo.
        score.AddScore(50);
        score.ResetScore();
        System.Threading.Thread.Sleep(1700);
        Assert.Equal(0, score.CurrentScore);
        Assert.Equal(0, GameLogicCoreInterface.PlayerInput.Money);
    }

    [Fact]
    public void GeometryToolsMeasureAnglesWrapDirectionsAndPlaceGUIRects()
    {
        // GetAngleBetween measures around the axis from the first vector to the second, so left of
        // forward is 270 rather than −90. GetAngleToFaceTarget gives the signed turn, −90 for
        // left, and AngleDir gives 0 for parallel vectors. Each value is compared to 3 decimals.
        Assert.Equal(90f, Vector3GeometryTools.GetAngleBetween(Vector3.forward, new Vector3(1f, 0f, 0f), Vector3.up), 3);
        Assert.Equal(270f, Vector3GeometryTools.GetAngleBetween(Vector3.forward, Vector3.left, Vector3.up), 3);
        Assert.Equal(-90f, Vector3GeometryTools.GetAngleToFaceTarget(Vector3.forward, Vector3.left, Vector3.up), 3);
        Assert.Equal(0f, Vector3GeometryTools.AngleDir(Vector3.forward, Vector3.forward * 2f, Vector3.up));

        // The border helpers read the bounds of MainScene's level.
        Play.Scene("MainScene");
        // From x 25 to x 2 the result is +7, across the border, not the direct −23.
        Assert.Equal(new Vector3(7f, 0f, 0f), Level.Tools.CalculateDistanceVectorOverLevelBorder(new Vector3(25f, 0f, 5f), new Vector3(2f, 0f, 5f)));
        // CalculateDirectionToTarget gives the negated shorter offset. That is −7 for the wrapped
        // pair, and −4 from (5, 8) to (5, 12), where the direct +4 is shorter.
        Assert.Equal(new Vector3(-7f, 0f, 0f), Level.Tools.CalculateDirectionToTarget(new Vector3(25f, 0f, 5f), new Vector3(2f, 0f, 5f)));
        Assert.Equal(new Vector3(0f, 0f, -4f), Level.Tools.CalculateDirectionToTarget(new Vector3(5f, 0f, 8f), new Vector3(5f, 0f, 12f)));

        Screen.SetResolution(1024, 768, false);
        Camera camera = new GameObject("Camera", typeof(Camera)).GetComponent<Camera>();
        camera.transform.position = new Vector3(0f, 100f, 0f);
        camera.orthographicSize = 20f;
        SphereCollider rect = new GameObject("Rect", typeof(SphereCollider)).GetComponent<SphereCollider>();
        rect.transform.position = new Vector3(10f, 100f, 0f);
        rect.radius = 5f;
        Rect screenRect = GUITools.GetRectFromCollider(camera, rect);
        // These figures match a scale of 768 px over twice the size of 20, which is 19.2 px per
        // unit. A radius of 5 is then 96 px, so width and height are 192, x is 512 + 10 × 19.2 −
        // 96 = 608 and y is 384 − 96 = 288.
        Assert.Equal(new float[] { 608f, 288f, 192f, 192f }, new[] { screenRect.x, screenRect.y, screenRect.width, screenRect.height });
    }
}
