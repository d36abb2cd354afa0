/*
 * Turns its inspector fields into the game facade in Awake and keeps the facade's PlayerInput,
 * LevelControls and Score in static properties for other scripts. Start relies on those
 * properties: it subscribes to the level's events, loads the first level and buys the first
 * weapon. Update maps the arrow keys, Space and Escape to ship and level commands while lives
 * remain. Level events reach the GUI as Messenger broadcasts: heat changes, lives left, lives
 * depleted and level changes.
 */
using System.Collections.Generic;

using UnityEngine;

using ItemPool;
using Level;
using ObjectPool;

namespace UnityEditorFassade
{
    /// <summary>
    /// The game scene's first object. Builds the facade from its inspector fields, loads the first
    /// level, tells the GUI about the level's events by message and steers the ship by keyboard.
    /// </summary>
    public class GameLogicCoreInterface : MonoBehaviour
    {
        public Item[] WeaponItems;
        public Item[] UtilityItems;

        public int BaseNumberOfAsteroids = 4;
        public int LevelOfDifficultyIncreaseFrequency = 5;
        public int AsteroidsIncreasePerLevel = 2;
        public int NextLevelSizeIncrease = 5;
        /// <summary>
        /// In milliseconds.
        /// </summary>
        public float PointsComboIntervall = 1500f;
        public Vector3 MinimumLevelSize = new Vector3(30f, 0f, 30f);

        public PlayerShip DefaultPlayerShip;
        /// <summary>
        /// Keyed by their names.
        /// </summary>
        public PlayerShip[] PlayerShips;

        public Asteroid[] EasyAsteroids;
        public Asteroid[] MediumAsteroids;
        public Asteroid[] HardAsteroids;
        public Asteroid[] NightmareAsteroids;
        public Asteroid[] ImpossibleAsteroids;

        public int Lifes = 3;
        public Camera GUICamera;

        private int _lifesLeft;

        /// <summary>
        /// These are static, so each instance's Awake overwrites them, and they stay set after the
        /// object is destroyed.
        /// </summary>
        public static IPlayerInput PlayerInput { get; private set; }
        public static ILevelControls LevelControls { get; private set; }
        public static IScore Score { get; private set; }

        private void Awake()
        {
            Dictionary<string, IPlayerShip> playerShips = new Dictionary<string, IPlayerShip>();
            foreach (PlayerShip playerShip in PlayerShips)
                playerShips[playerShip.name] = playerShip;

            Dictionary<LevelOfDifficulty, List<IAsteroid>> asteroids = new Dictionary<LevelOfDifficulty, List<IAsteroid>>();
            // Each asteroid array, like WeaponItems and UtilityItems below, must be non-null,
            // because the List constructor throws ArgumentNullException on null. An empty array
            // gives an empty list for that difficulty.
            asteroids[LevelOfDifficulty.easy] = new List<IAsteroid>(EasyAsteroids);
            asteroids[LevelOfDifficulty.medium] = new List<IAsteroid>(MediumAsteroids);
            asteroids[LevelOfDifficulty.hard] = new List<IAsteroid>(HardAsteroids);
            asteroids[LevelOfDifficulty.nightmare] = new List<IAsteroid>(NightmareAsteroids);
            asteroids[LevelOfDifficulty.impossible] = new List<IAsteroid>(ImpossibleAsteroids);

            // PointsComboIntervall goes in milliseconds, so 1500 is 1.5 seconds.
            Constructor fassade = new Constructor(new FassadeVars(new List<IItem>(WeaponItems), new List<IItem>(UtilityItems),
                                                                  BaseNumberOfAsteroids, LevelOfDifficultyIncreaseFrequency,
                                                                  AsteroidsIncreasePerLevel, NextLevelSizeIncrease,
                                                                  PointsComboIntervall, MinimumLevelSize,
                                                                  DefaultPlayerShip, playerShips, asteroids));
            PlayerInput = fassade.PlayerInput;
            LevelControls = fassade.LevelControls;
            Score = fassade.Score;
        }

        private void Start()
        {
            _lifesLeft = Lifes;

            // Subscribed before LoadFirstLevel, so any object that call spawns already reaches the
            // handlers.
            LevelControls.LevelObjectSpawned += LevelObjectSpawnedEventHandler;
            LevelControls.LevelObjectDestroyed += LevelObjectDestroyedEventHandler;
            LevelControls.AllMissionCriticalObjectsDestroyed += AllMissionCriticalObjectsDestroyedEventHandler;

            LevelControls.LoadFirstLevel();
            PlayerInput.ResetItemsAndMoney();
            // Items and money are reset first. WeaponItems[0] must exist, and it goes into the
            // front slot.
            PlayerInput.BuyItem(WeaponItems[0], ShipItemSlot.front);

            // Sends Lifes, which equals _lifesLeft at this point, together with the GUI camera.
            Messenger<int, Camera>.Broadcast("GUIInitializeLifes", Lifes, GUICamera);
        }

        private void Update()
        {
            // With no lives left every key is ignored, Escape included.
            if (_lifesLeft <= 0)
                return;

            if (Input.GetKey(KeyCode.LeftArrow))
                PlayerInput.RotateLeft();
            if (Input.GetKey(KeyCode.RightArrow))
                PlayerInput.RotateRight();
            if (Input.GetKey(KeyCode.UpArrow))
                PlayerInput.FireMainEngine();
            if (Input.GetKey(KeyCode.DownArrow))
                PlayerInput.SlowDownRotation();
            if (Input.GetKey(KeyCode.Space))
                PlayerInput.UseItem(ShipItemSlot.front);
            // GetKeyDown fires once per press, unlike the held keys above, which act every frame.
            if (Input.GetKeyDown(KeyCode.Escape))
                LevelControls.LoadMainMenue();
        }

        private void LevelObjectSpawnedEventHandler(object sender, LevelObjectSpawnedEventArgs e)
        {
            IPlayerShip playerShip = e.LevelObjectInstance as IPlayerShip;
            if (playerShip == null)
                return;

            // Hooked up for each spawned ship, so each new ship after a lost life is wired up
            // again.
            playerShip.HeatlimitExceeded += HeatlimitExceededEventHandler;
            playerShip.HeatBackToNormal += HeatBackToNormalEventHandler;
        }

        private void HeatlimitExceededEventHandler()
        {
            Messenger.Broadcast("PlayerShipHeatLimitExceeded");
        }

        private void HeatBackToNormalEventHandler()
        {
            Messenger.Broadcast("PlayerShipHeatBackToNormal");
        }

        /// <summary>
        /// A destroyed player ship costs a life; a new one comes while lifes are left.
        /// </summary>
        private void LevelObjectDestroyedEventHandler(object sender, LevelObjectDestroyedEventArgs e)
        {
            if (!(e.LevelObject is IPlayerShip))
                return;

            // With Lifes 3, the first two losses broadcast 2 and 1 and spawn a new ship. The third
            // broadcasts 0 and PlayerLifesDepleted, and after that Update stops reading keys.
            _lifesLeft--;
            Messenger<int>.Broadcast("GUIUpdateLifes", _lifesLeft);

            if (_lifesLeft > 0)
                LevelControls.SpawnNewPlayerShip();
            else
                Messenger.Broadcast("PlayerLifesDepleted");
        }

        private void AllMissionCriticalObjectsDestroyedEventHandler()
        {
            // The next level is asked for before LevelChanged goes out.
            LevelControls.LoadNextLevel();
            Messenger.Broadcast("LevelChanged");
        }
    }
}
