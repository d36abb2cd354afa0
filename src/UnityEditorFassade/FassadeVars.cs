/*
 * Carries every tuning value and object collection that the fassade's Constructor needs, bundled
 * into one value. Values can only be set through the constructor, because every setter is private.
 * A default(FassadeVars) has zero numbers and null collections. Copying the struct copies only the
 * collection references, so copies share the same dictionaries and lists.
 */
using System.Collections.Generic;

using UnityEngine;

using ObjectPool;
using Level;
using ItemPool;

namespace UnityEditorFassade
{
    public struct FassadeVars
    {
        //level vars
        private int _BaseNumberOfAsteroids;
        /// <summary>
        /// Used only by Level.Constructor, as is NextLevelSizeIncrease.
        /// </summary>
        private int _LevelOfDifficultyIncreaseFrequency;
        private int _AsteroidsIncreasePerLevel;
        private int _NextLevelSizeIncrease;
        /// <summary>
        /// Becomes the interval of the score system's System.Timers.Timer, so it is in milliseconds
        /// and must be greater than zero for that timer to be created.
        /// </summary>
        private float _PointsComboIntervall;
        /// <summary>
        /// Written to the level geometry's MinimumLevelBounds.
        /// </summary>
        private Vector3 _MinimumLevelSize;

        //object pool vars
        private IPlayerShip _DefaultPlayerShip;
        private Dictionary<string, IPlayerShip> _PlayerShips;
        /// <summary>
        /// Asteroids are grouped by LevelOfDifficulty, with each key holding its own list.
        /// </summary>
        private Dictionary<LevelOfDifficulty, List<IAsteroid>> _Asteroids;

        //item pool
        private List<IItem> _WeaponItems;
        /// <summary>
        /// Both item lists go to the item pool, and the shop only sees them through the item pool's
        /// interfaces.
        /// </summary>
        private List<IItem> _UtilityItems;


        //some properties
        public int BaseNumberOfAsteroids
        {
            get { return _BaseNumberOfAsteroids; }
            private set { _BaseNumberOfAsteroids = value; }
        }
        public int LevelOfDifficultyIncreaseFrequency
        {
            get { return _LevelOfDifficultyIncreaseFrequency; }
            private set { _LevelOfDifficultyIncreaseFrequency = value; }
        }

        public int AsteroidsIncreasePerLevel
        {
            get { return _AsteroidsIncreasePerLevel; }
            private set { _AsteroidsIncreasePerLevel = value; }
        }

        public int NextLevelSizeIncrease
        {
            get { return _NextLevelSizeIncrease; }
            private set { _NextLevelSizeIncrease = value; }
        }

        public float PointsComboIntervall
        {
            get { return _PointsComboIntervall; }
            private set { _PointsComboIntervall = value; }
        }

        public Vector3 MinimumLevelSize
        {
            get { return _MinimumLevelSize; }
            private set { _MinimumLevelSize = value; }
        }

        public IPlayerShip DefaultPlayerShip
        {
            get { return _DefaultPlayerShip; }
            private set { _DefaultPlayerShip = value; }
        }

        public Dictionary<string, IPlayerShip> PlayerShips
        {
            get { return _PlayerShips; }
            private set { _PlayerShips = value; }
        }

        public Dictionary<LevelOfDifficulty, List<IAsteroid>> Asteroids
        {
            get { return _Asteroids; }
            private set { _Asteroids = value; }
        }

        public List<IItem> WeaponItems
        {
            get { return _WeaponItems; }
            private set { _WeaponItems = value; }
        }

        public List<IItem> UtilityItems
        {
            get { return _UtilityItems; }
            private set { _UtilityItems = value; }
        }


        //constructor
        public FassadeVars(List<IItem> weaponItems, List<IItem> utilityItems, int baseNumberOfAsteroids,
                           int levelOfDifficultyIncreaseFrequency, int asteroidsIncreasePerLevel, 
                           int nextLevelSizeIncrease, float pointsComboIntervall, Vector3 minimumLevelSize, 
                           IPlayerShip defaultPlayerShip, Dictionary<string, IPlayerShip> playerShips, 
                           Dictionary<LevelOfDifficulty, List<IAsteroid>> asteroids)
            : this()
        {
            //Level
            this.BaseNumberOfAsteroids = baseNumberOfAsteroids;
            // The : this() chain zeroes every field first. Without it the property setters could
            // not be called on a struct whose fields are not yet all assigned.
            this.LevelOfDifficultyIncreaseFrequency = levelOfDifficultyIncreaseFrequency;
            this.AsteroidsIncreasePerLevel = asteroidsIncreasePerLevel;
            this.NextLevelSizeIncrease = nextLevelSizeIncrease;
            this.PointsComboIntervall = pointsComboIntervall;
            this.MinimumLevelSize = minimumLevelSize;

            //ObjectPool
            this.DefaultPlayerShip = defaultPlayerShip;
            // The ship and asteroid collections are stored by reference, so later changes the
            // caller makes to them are seen by anyone reading these properties.
            this.PlayerShips = playerShips;
            this.Asteroids = asteroids;

            //ItemPool
            this.WeaponItems = weaponItems;
            this.UtilityItems = utilityItems;
        }
    }
}
