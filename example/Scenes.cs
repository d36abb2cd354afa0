// Builds the game's three scenes in code, as the engine would load them from scene files, from
// the project's scripts with placeholder art: a Renderer and a SphereCollider. The GUI camera
// looks down from high above the play plane (y 0); the colliders that place the GUI rects sit at
// its height.
using System;
using ItemPool;
using ObjectPool;
using ObjectPool.Asteroids.VIRIDIAN;
using ObjectPool.Projectiles;
using ObjectPool.Projectiles.Properties;
using UnityEditorFassade;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Program.Main calls this before Host.LoadScene, which is given one of these three names;
    /// MainMenu is used when no argument is given.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("MainMenu", BuildMainMenu);
        Host.RegisterScene("MainScene", BuildMainScene);
        Host.RegisterScene("Highscore", BuildHighscore);
    }

    /// <summary>
    /// Puts the camera 100 units above the point (x, z) of the play plane with orthographic size
    /// 20; each scene builds its own.
    /// </summary>
    private static Camera GUICamera(float x, float z)
    {
        Camera camera = new GameObject("GUICamera", typeof(Camera)).GetComponent<Camera>();
        camera.transform.position = new Vector3(x, 100f, z);
        camera.orthographicSize = 20f;
        return camera;
    }

    /// <summary>
    /// The sphere sits at the camera's own position, so it is centered in that camera's view. The
    /// menus differ only by radius: 8 for options and highscore, 6 for the main menu and the name
    /// entry.
    /// </summary>
    private static Collider RectCollider(string name, Camera camera, float radius)
    {
        SphereCollider rect = new GameObject(name, typeof(SphereCollider)).GetComponent<SphereCollider>();
        rect.transform.position = camera.transform.position;
        rect.radius = radius;
        return rect;
    }

    private static void BuildMainMenu()
    {
        Camera camera = GUICamera(0f, 0f);
        GameObject menus = new GameObject("Menus");
        // Added first, so that its Start runs before the main menu's.
        GUIOptions options = menus.AddComponent<GUIOptions>();
        options.GUICamera = camera;
        options.OptionsCollider = RectCollider("OptionsRect", camera, 8f);
        options.ShowControlsDialog = true;
        GUIMainMenue mainMenu = menus.AddComponent<GUIMainMenue>();
        mainMenu.MainMenueGUICamera = camera;
        mainMenu.GUIMainMenueCollider = RectCollider("MainMenuRect", camera, 6f);
        mainMenu.Options = options;
        // Only a named Texture with no image, as placeholder art.
        mainMenu.backgroundTexture = new Texture { name = "Background" };
        // Set last, once both components exist, so the two menus point at each other: the main
        // menu through Options, the options menu back through PreviousMenue.
        options.PreviousMenue = mainMenu;
    }

    private static void BuildHighscore()
    {
        Camera camera = GUICamera(0f, 0f);
        GUIHighscore highscore = new GameObject("Highscore").AddComponent<GUIHighscore>();
        highscore.GUICamera = camera;
        highscore.HighscoreColliderForRect = RectCollider("HighscoreRect", camera, 8f);
    }

    private static void BuildMainScene()
    {
        // (15, 15) is half of each axis of the default MinimumLevelSize of 30 by 30.
        Camera camera = GUICamera(15f, 15f);

        // Inactive until its fields are set, so that Awake sees them, as it would in a scene file.
        GameObject core = new GameObject("GameLogic");
        core.active = false;
        GameLogicCoreInterface game = core.AddComponent<GameLogicCoreInterface>();
        // The last link has no SmallerAsteroid. The plain asteroid (radius 1, 2 lifepoints, 100
        // points) and the shielded one (150 points) both name it, with NumberOfSmallerAsteroids 2.
        Asteroid smallAsteroid = AsteroidPrefab<Asteroid>("SmallAsteroid", 0.5f, 1, 50, null);
        ShieldedAsteroid shieldedAsteroid = AsteroidPrefab<ShieldedAsteroid>("ShieldedAsteroid", 1f, 2, 150, smallAsteroid);
        // The shield is a child at the asteroid's center that carries only a Renderer.
        shieldedAsteroid.ShieldEffect = Child(shieldedAsteroid.transform, "AsteroidShield", Vector3.zero, typeof(Renderer));
        // GameLogicCoreInterface's Start buys WeaponItems[0] into the front slot, so the Blaster
        // is the ship's first weapon.
        game.WeaponItems = new Item[] { Blaster() };
        game.DefaultPlayerShip = Ship();
        game.PlayerShips = new PlayerShip[] { game.DefaultPlayerShip };
        game.EasyAsteroids = new Asteroid[] { AsteroidPrefab<Asteroid>("Asteroid", 1f, 2, 100, smallAsteroid) };
        game.MediumAsteroids = new Asteroid[] { shieldedAsteroid };
        // These replace the defaults BaseNumberOfAsteroids 4, LevelOfDifficultyIncreaseFrequency 5
        // and NextLevelSizeIncrease 5; AsteroidsIncreasePerLevel is set to its default of 2.
        game.BaseNumberOfAsteroids = 2;
        game.AsteroidsIncreasePerLevel = 2;
        game.LevelOfDifficultyIncreaseFrequency = 2;
        game.NextLevelSizeIncrease = 10;
        // Start broadcasts this camera with Lifes in GUIInitializeLifes. The Messenger drops a
        // message that has no listener, so GUILifes, added below, must be subscribed before that
        // Start runs.
        game.GUICamera = camera;
        core.active = true;

        new GameObject("Heat").AddComponent<GUIHeat>();
        new GameObject("Lifepoints").AddComponent<GUILifepoints>();
        GUIHeatIndicatorRing heatRings = new GameObject("HeatRings").AddComponent<GUIHeatIndicatorRing>();
        // Ring i sits at x = -2 - i, so the four rings run from -2 to -5 in a row at height 50 and
        // z 28.
        heatRings.Rings = new FadeObject[4];
        for (int i = 0; i < heatRings.Rings.Length; i++)
        {
            GameObject ring = new GameObject("HeatRing" + (i + 1), typeof(Renderer), typeof(FadeObject));
            ring.transform.position = new Vector3(-2f - i, 50f, 28f);
            heatRings.Rings[i] = ring.GetComponent<FadeObject>();
        }
        GUILifes lifes = new GameObject("Lifes").AddComponent<GUILifes>();
        // The icon template carries a FadeObject, so each life icon can fade in, fade out or
        // blink.
        lifes.LifeIconPrefab = Host.Prefab("LifeIcon", typeof(Renderer), typeof(FadeObject)).transform;
        GUIMultiplierHandler multiplier = new GameObject("Multiplier").AddComponent<GUIMultiplierHandler>();
        // The popup needs its TextMesh, since setting GUIPointsMultiplier.Multiplier writes "x"
        // and the number into it, such as x3 for 3.
        multiplier.ScoreComboItem = Host.Prefab("ComboPopup", typeof(TextMesh), typeof(GUIPointsMultiplier)).transform;
        GUIEnterNameForHighscore enterName = new GameObject("EnterName").AddComponent<GUIEnterNameForHighscore>();
        enterName.GUICamera = camera;
        enterName.EnterNameGUICollider = RectCollider("EnterNameRect", camera, 6f);
        new GameObject("ErrorConsole").AddComponent<GUIErrorConsole>().Visible = true;
    }

    /// <summary>
    /// A template with placeholder art and a body that stays on the play plane.
    /// </summary>
    public static GameObject Body(string name, float radius)
    {
        GameObject body = Host.Prefab(name, typeof(Renderer), typeof(SphereCollider), typeof(Rigidbody));
        body.GetComponent<SphereCollider>().radius = radius;
        body.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
        return body;
    }

    private static GameObject Child(Transform parent, string name, Vector3 localPosition, params Type[] components)
    {
        GameObject child = Host.Prefab(name, components);
        child.transform.parent = parent;
        // Set after parenting, so the position is relative to the parent: FrontSlot at (0, 0, 1)
        // lies one unit ahead of the hull along its z axis.
        child.transform.localPosition = localPosition;
        return child;
    }

    public static PlayerShip Ship()
    {
        GameObject hull = Body("ShieldedPlayerShip", 0.5f);
        ShieldedPlayerShip ship = hull.AddComponent<ShieldedPlayerShip>();
        // The ship's prefab reference is its own transform, as for the asteroids and the shot.
        ship.LevelObjectPrefabReference = hull.transform;
        ship.ShipTurnRateInitialValue = 1f;
        // ShipItemSlots and ShipItemSlotPositions run in parallel: slot front, at index 0, sits at
        // FrontSlot.
        ship.ShipItemSlots = new ShipItemSlot[] { ShipItemSlot.front };
        ship.ShipItemSlotPositions = new Transform[] { Child(hull.transform, "FrontSlot", new Vector3(0f, 0f, 1f)).transform };
        ship.ShieldEffect = Child(hull.transform, "Shield", Vector3.zero, typeof(Renderer));
        ship.ShieldMaxLifepoints = 1;
        ship.ShieldUpRechargeIntervall = 1f;
        ship.ShieldUpRechargeIntervallLifepointGain = 1;
        ship.ShieldDownRechargeTime = 5f;
        return ship;
    }

    public static T AsteroidPrefab<T>(string name, float radius, int lifepoints, int points, Asteroid smallerAsteroid) where T : Asteroid
    {
        GameObject body = Body(name, radius);
        // Generic so that the caller gets the concrete type back, as BuildMainScene does to set
        // ShieldedAsteroid.ShieldEffect.
        T asteroid = body.AddComponent<T>();
        asteroid.LevelObjectPrefabReference = body.transform;
        asteroid.MissionCritical = true;
        asteroid.MaxLifepoints = lifepoints;
        asteroid.PointsValueWhenDestroyed = points;
        asteroid.SmallerAsteroid = smallerAsteroid;
        asteroid.NumberOfSmallerAsteroids = 2;
        asteroid.initialImpulseToRigidbody = 1f;
        return asteroid;
    }

    /// <summary>
    /// A free weapon that fires a projectile with direct damage.
    /// </summary>
    public static Item Blaster()
    {
        GameObject shot = Body("Shot", 0.1f);
        ProjectileBase projectile = shot.AddComponent<ProjectileBase>();
        projectile.LevelObjectPrefabReference = shot.transform;
        // InitialVelocity points along z at 15 units a second, half of MaxSpeedOfRigidbody.
        projectile.InitialVelocity = new Vector3(0f, 0f, 15f);
        projectile.MaxSpeedOfRigidbody = 30f;
        shot.AddComponent<DirectDamage>().Damage = 1;
        Item blaster = Host.Prefab("Blaster", typeof(Item)).GetComponent<Item>();
        blaster.ItemPrefabReference = blaster.transform;
        blaster.Ammunition = projectile;
        blaster.HeatGeneratedOnUse = 30;
        // Item.Ready is false for 0.25 s of game time after each use, 12.5 of the stub engine's
        // 0.02 s frames, so it becomes ready again after about 13 frames.
        blaster.ReloadTime = 0.25f;
        return blaster;
    }
}
