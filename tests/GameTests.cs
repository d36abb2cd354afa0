using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Highscore;
using ItemPool;
using ObjectPool;
using ObjectPool.Asteroids.VIRIDIAN;
using ObjectPool.Projectiles;
using UnityEditorFassade;
using UnityEngine;
using Xunit;

public class GameTests
{
    private static string Screen()
    {
        return Host.Screen().Replace("\r", "");
    }

    [Fact]
    public void StartingAGameBuildsTheFirstLevel()
    {
        Play.Scene("MainScene");
        IPlayerShip ship = Play.Ship;
        // Half of the 30 by 30 level bounds checked next; the ship starts there.
        Vector3 centre = new Vector3(15f, 0f, 15f);

        Assert.Equal(new Vector3(30f, 0f, 30f), GameLogicCoreInterface.LevelControls.LevelBounds);
        Assert.Equal(centre, ship.GameObjectReference().transform.position);
        List<IAsteroid> asteroids = Play.FindAll<IAsteroid>();
        Assert.Equal(4, asteroids.Count);
        // Every asteroid must lie farther from the centre than its MaxExtents plus a 0.4 margin.
        Assert.All(asteroids, a => Assert.True((a.GameObjectReference().transform.position - centre).magnitude > a.MaxExtents + 0.4f));
        Assert.Same(GameLogicCoreInterface.PlayerInput.GetAllItems()[0], ship.GetItem(ShipItemSlot.front));
        // The listing gives world x and z, so the ship at (15, 0, 15) shows as (15.0, 15.0).
        Assert.Contains("object ShieldedPlayerShip(Clone) at (15.0, 15.0)", Screen());
        Assert.Contains("label: HullIntegrityPoints: 1", Screen());
    }

    [Fact]
    public void ArrowKeysTurnAndThrustTheShipWhichWrapsAtTheBorders()
    {
        IPlayerShip ship = Play.NewGame();
        Rigidbody body = ship.GameObjectReference().GetComponent<Rigidbody>();

        // Holding UpArrow (10 passed to Play.Key) leaves a velocity of 2 along z and none along x,
        // so thrust points along +z at the start.
        Play.Key("UpArrow", 10);
        Assert.Equal(0f, body.velocity.x, 3);
        Assert.Equal(2f, body.velocity.z, 3);

        Play.Key("LeftArrow");
        Assert.True(body.angularVelocity.y < 0f);
        Host.RunFrames(20);
        // After 20 frames of negative spin about y the nose has swung toward -x, which is screen
        // left.
        Assert.True(ship.GameObjectReference().transform.TransformDirection(Vector3.forward).x < -0.1f);
        Play.Key("DownArrow", 100);
        Assert.InRange(body.angularVelocity.magnitude, 0f, 0.1f);

        // From x 29.95 at 5 units per second the ship crosses the border at 30 and must reappear
        // between x 0 and 1.
        Play.Park(ship, 29.95f, 15f);
        body.velocity = new Vector3(5f, 0f, 0f);
        Host.RunFrames(3);
        Assert.InRange(body.position.x, 0f, 1f);

        Play.Key("Escape");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void SpaceFiresTheFrontWeaponWhoseShotHitsAndDamages()
    {
        IPlayerShip ship = Play.NewGame();
        IAsteroid asteroid = Play.Find<IAsteroid>();
        // Five units straight ahead of the ship at the centre.
        Play.Park(asteroid, 15f, 20f);

        Play.Key("space");
        ProjectileBase shot = Play.Find<ProjectileBase>();
        // The shot appears one unit in front of the ship, at z 16.
        Assert.Equal(new Vector3(15f, 0f, 16f), shot.transform.position);
        Assert.InRange(ship.HeatLevel, 27f, 30f);
        Play.Key("space");
        // A second press straight away adds no projectile.
        Assert.Single(Play.FindAll<ProjectileBase>());
        Host.RunFrames(1);
        // The shot flies along +z at 15 units per second.
        Assert.Equal(new Vector3(0f, 0f, 15f), shot.rigidbody.velocity);

        Host.RunFrames(20);
        Assert.Equal(1, asteroid.CurrentLifepoints);
        Assert.Empty(Play.FindAll<ProjectileBase>());
        // The hit cost the asteroid one of its 2 lifepoints and destroyed the shot, which then
        // converts to false.
        Assert.False(shot);
    }

    [Fact]
    public void AsteroidsTakeDamageSplitAndShieldedOnesAbsorbTheFirstHit()
    {
        Play.NewGame();
        IAsteroid asteroid = Play.Find<IAsteroid>();
        Play.Damage(asteroid, 1);
        Assert.Equal(1, asteroid.CurrentLifepoints);
        // With 2 lifepoints, the second point of damage removes the asteroid from FindAll at once.
        Play.Damage(asteroid, 1);
        Assert.DoesNotContain(asteroid, Play.FindAll<IAsteroid>());
        Host.RunFrames(1);
        // Fragments appear a frame later and are told apart by their 50 points.
        List<IAsteroid> fragments = Play.FindAll<IAsteroid>().FindAll(a => a.PointsValue == 50);
        Assert.Equal(2, fragments.Count);

        Hashtable fromAsteroid = new Hashtable();
        fromAsteroid["amount"] = 1;
        fromAsteroid["damageSource"] = "asteroid";
        fragments[0].ApplyDamage(fromAsteroid);
        Assert.Equal(1, fragments[0].CurrentLifepoints);

        GameLogicCoreInterface.LevelControls.LoadNextLevel();
        Host.RunFrames(1);
        ShieldedAsteroid shielded = Play.Find<ShieldedAsteroid>();
        // Damage of 5 only empties the shield of the next level's asteroid: its lifepoints stay at
        // 2 and its shield effect goes inactive.
        Play.Damage(shielded, 5);
        Assert.Equal(0, shielded.CurrentShieldStrength);
        Assert.Equal(2, shielded.CurrentLifepoints);
        Assert.False(shielded.ShieldEffect.active);
        Play.Damage(shielded, 1);
        Assert.Equal(1, shielded.CurrentLifepoints);

        // The copy gets a shield maximum of 2 before its first frame; one damage leaves 1, and 55
        // frames later it is back to 2.
        ShieldedAsteroid strong = (ShieldedAsteroid)UnityEngine.Object.Instantiate(Play.FindAll<ShieldedAsteroid>()[1]);
        strong.MaxShieldStrength = 2;
        Host.RunFrames(1);
        Play.Damage(strong, 1);
        Assert.Equal(1, strong.CurrentShieldStrength);
        Host.RunFrames(55);
        Assert.Equal(2, strong.CurrentShieldStrength);
    }

    [Fact]
    public void AsteroidsDestroyedInOneComboMultiplyPointsAndMoneyAndShowThePopup()
    {
        Play.NewGame();
        List<IAsteroid> asteroids = Play.FindAll<IAsteroid>();
        Play.Damage(asteroids[0], 5);
        Play.Damage(asteroids[1], 5);
        // Both asteroids were destroyed before this frame, so they count as one combo and the
        // popup shows x2.
        Host.RunFrames(1);
        Assert.Contains("object ComboPopup(Clone) at (2.0, 9.", Screen());
        Assert.Contains("text \"x2\"", Screen());

        // Worked: 2 asteroids × 100 points × combo 2 = 400, and money matches the score.
        Play.UntilScore(400);
        Assert.Equal(400, GameLogicCoreInterface.Score.CurrentScore);
        Assert.Equal(400, GameLogicCoreInterface.PlayerInput.Money);
        Host.RunFrames(55);
        Assert.DoesNotContain("ComboPopup", Screen());
    }

    [Fact]
    public void DestroyingEveryAsteroidLoadsALargerHarderLevel()
    {
        Play.NewGame();
        bool changed = false;
        Callback levelChanged = () => changed = true;
        Messenger.AddListener("LevelChanged", levelChanged);
        // Each pass destroys whatever asteroid comes first, fragments included, and runs a frame
        // so splits and the level switch can happen, until the 30-unit bounds change.
        while (GameLogicCoreInterface.LevelControls.LevelBounds.x == 30f)
        {
            Play.Damage(Play.Find<IAsteroid>(), 5);
            Host.RunFrames(1);
        }
        Messenger.RemoveListener("LevelChanged", levelChanged);

        Assert.True(changed);
        Assert.Equal(new Vector3(40f, 0f, 40f), GameLogicCoreInterface.LevelControls.LevelBounds);
        List<IAsteroid> asteroids = Play.FindAll<IAsteroid>();
        Assert.Equal(6, asteroids.Count);
        Assert.All(asteroids, a => Assert.IsType<ShieldedAsteroid>(a));
        // The ship is re-centred in the 40 by 40 level.
        Assert.Equal(new Vector3(20f, 0f, 20f), Play.Ship.GameObjectReference().transform.position);
    }

    [Fact]
    public void OverheatingWarnsAndBlinksTheRingsUntilTheShipCools()
    {
        IPlayerShip ship = Play.NewGame();
        Play.Key("space", 40);
        Assert.True(ship.HeatLevel > ship.MaxHeatLevel);
        Host.RunFrames(20);
        Assert.Contains("!!!HEAT LIMIT EXCEEDED!!!", Screen());
        // While overheated, no HeatRing line on screen shows alpha 1.00.
        Assert.DoesNotContain("alpha 1.00", string.Join("\n", Screen().Split('\n').Where(l => l.Contains("HeatRing"))));

        Host.RunFrames(80);
        Assert.InRange(ship.HeatLevel, 75f, 99f);
        Assert.DoesNotContain("HEAT LIMIT EXCEEDED", Screen());
        ship.RemoveHeat(ship.HeatLevel - 70f);
        Host.RunFrames(30);
        // Cooled to 70, the listing shows ring 2 fully lit and ring 3 dark.
        string screen = Screen();
        Assert.Contains("HeatRing2 at (-3.0, 28.0) alpha 1.00", screen);
        Assert.Contains("HeatRing3 at (-4.0, 28.0) alpha 0.00", screen);

        // A maximum that is not a multiple of the four rings, and one below their count.
        foreach (int maximum in new[] { 10, 2 })
        {
            ((PlayerShip)ship).HeatSinkInitialHeatThreshholdValue = maximum;
            ((PlayerShip)ship).HeatSinkInitialHeatExchangeRateValue = 0f;
            ship.ResetUpgrades();
            ship.RemoveHeat(ship.HeatLevel);
            ship.AddHeat(maximum);
            Host.RunFrames(1);
            // A textarea would be the error console shown in the last test, so its absence means
            // nothing was logged for this maximum.
            Assert.DoesNotContain("textarea", Screen());
        }
    }

    [Fact]
    public void ShieldsTakeHitsFirstThenTheHullLessItsArmour()
    {
        ShieldedPlayerShip ship = (ShieldedPlayerShip)Play.NewGame();
        Assert.Equal(1, ship.ShieldLifepoints);
        Play.Park(Play.Find<IAsteroid>(), 15f, 16f);
        // Parked one unit ahead, the asteroid touches the ship within a frame; the single shield
        // lifepoint takes the hit and the hull stays at 1.
        Host.RunFrames(1);
        Assert.Equal(0, ship.ShieldLifepoints);
        Assert.False(ship.ShieldsUp);
        Assert.Equal(1, ship.CurrentLifepoints);
        Host.RunFrames(1);
        Assert.DoesNotContain("object Shield at", Screen());

        // Damage of 3 tagged player is not applied: the hull keeps its single lifepoint.
        Play.Damage(ship, 3, "player");
        Assert.Equal(1, ship.CurrentLifepoints);
        ship.UpgradeArmor();
        Assert.Equal(2, ship.CurrentLifepoints);
        // Worked: armour raises lifepoints to 2, and damage 2 then takes only 1, leaving 1.
        Play.Damage(ship, 2);
        Assert.Equal(1, ship.CurrentLifepoints);

        Host.RunFrames(250);
        Assert.True(ship.ShieldsUp);
        Assert.Equal(1, ship.ShieldLifepoints);
        Assert.Contains("object Shield at", Screen());
        ship.ResetUpgrades();
    }

    [Fact]
    public void LosingEveryLifeEndsTheGameAndTheNameGoesIntoTheHighscore()
    {
        // The highscore list checked at the end starts empty.
        Play.ClearHighscore();
        Play.NewGame();
        Play.Damage(Play.Find<IAsteroid>(), 5);
        // One destroyed asteroid is worth 100 points.
        Play.UntilScore(100);
        for (int life = 3; life > 0; life--)
        {
            IPlayerShip ship = Play.Ship;
            Assert.DoesNotContain("textfield", Screen());
            Play.Damage(ship, 10);
            Play.Damage(ship, 10);
            Host.RunFrames(1);
            // Two hits of 10 end each life; a frame later a new ship replaces it, except after the
            // third.
            Assert.Equal(life > 1, ship != Play.Ship);
        }
        Host.RunFrames(30);
        // All three life icons have faded to alpha 0.
        Assert.Equal(3, Screen().Split('\n').Count(l => l.Contains("LifeIcon(Clone)") && l.EndsWith("alpha 0.00")));
        Assert.Contains("textfield: UnplayedNamer", Screen());
        Play.Key("n");
        Play.Key("h");
        // Letters sent through Play.Key leave the name field unchanged; the name arrives through
        // Host.Type.
        Assert.Contains("textfield: UnplayedNamer", Screen());

        Host.Type("Ada");
        Host.RunFrames(1);
        Play.Key("Return");
        Assert.Contains("Le score de Ada a ete correctement place", Screen());
        Play.Click("Classement");
        Host.RunFrames(1);
        // The name appears with its 100 points on the next, indented line.
        Assert.Contains("label: Ada\n  label: 100", Screen());
    }

    [Fact]
    public void ErrorConsoleShowsWhatWasLoggedUntilMenusAreDisabled()
    {
        Play.NewGame();
        Assert.DoesNotContain("textarea", Screen());
        Debug.Log("Console test");
        Host.RunFrames(1);
        Assert.Contains("textarea: Output: \n\nConsole test\n\nStacktrace:", Screen());

        Messenger.Broadcast("DisableMenus");
        Host.RunFrames(1);
        // After DisableMenus and one frame, the logged text no longer shows.
        Assert.DoesNotContain("Console test", Screen());
    }
}
