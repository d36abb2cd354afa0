/*
 * Builds every subsystem behind the fassade from one FassadeVars and wires them together. The item
 * and object pools come first, because the level takes the object pool's interfaces and the shop
 * takes the item pool's. The level settings are then written into the level objects and geometry,
 * and the three public parts are built last from the shared interfaces. PlayerInput, the level
 * controls and the score system hold the same IMoney, item transactions and level objects, so the
 * points the score pays out become the money the player spends.
 */
using ShopSystem;
using ObjectPool;
using ItemPool;
using Level;
using UnityEngine;

namespace UnityEditorFassade
{
    public class Constructor
    {
        private ItemPool.Constructor _ItemPool;
        private Level.Constructor _Level;
        private ObjectPool.Constructor _ObjectPool;
        private ShopSystem.Constructor _ShopSystem;

        private Level.ILevelGeometry _LevelGeometryReference;
        private ObjectPool.IEnemyObjects _IEnemyObjects;
        private Level.ILevelObjects _LevelObjectsReference;
        private Level.ILevelOperations _LevelOperationsReference;
        private ShopSystem.IMoney _IMoney;
        private ShopSystem.IItemTransactions _IItemTransactions;
        private ShopSystem.ISellItems _ISellItems;

        public Constructor(FassadeVars vars)
        {
            _ItemPool = new ItemPool.Constructor(vars.WeaponItems, vars.UtilityItems);
            _ObjectPool = new ObjectPool.Constructor(vars.DefaultPlayerShip, vars.PlayerShips, vars.Asteroids);
            // The level is given the object pool's player, enemy and special object interfaces,
            // which is why the object pool must be built first.
            _Level = new Level.Constructor(_ObjectPool.PlayerObjectsInterface, _ObjectPool.EnemyObjectsInterface, 
                                           _ObjectPool.SpecialObjectsInterface, vars.LevelOfDifficultyIncreaseFrequency, vars.NextLevelSizeIncrease);
            this._ShopSystem = new ShopSystem.Constructor(_ItemPool.IWeaponsInterface, _ItemPool.IUtilityItemsInterface);


            //wrap interfaces so they are ourse
            LevelGeometryReference = _Level.LevelGeometryInterface;
            IEnemyObjects = _ObjectPool.EnemyObjectsInterface;
            LevelOperationsReference = _Level.LevelOperationsInterface;
            IMoney = _ShopSystem.MoneyInterface;
            IItemTransactions = _ShopSystem.ItemTransactionsInterface;
            LevelObjectsReference = _Level.LevelObjectsInterface;

            //initial fassade settings
            LevelObjectsReference.BaseNumberOfAsteroids = vars.BaseNumberOfAsteroids;
            // The asteroid counts and the minimum level size are written onto the level interfaces
            // here, after the level exists and before any of the public parts are created.
            LevelObjectsReference.IncrementOfAsteroidsPerLevel = vars.AsteroidsIncreasePerLevel;
            LevelGeometryReference.MinimumLevelBounds = vars.MinimumLevelSize;

            _PlayerInput = new PlayerInput(LevelOperationsReference, LevelObjectsReference, IItemTransactions, IMoney);
            // The cast to the concrete PlayerInput is needed because the level controls call its
            // internal SetPlayerShip, which IPlayerInput does not declare.
            _LevelControls = new GameLevelControls((PlayerInput) _PlayerInput, LevelGeometryReference, LevelOperationsReference, 
                                               LevelObjectsReference, ItemSelling, IItemTransactions);

            // The score system subscribes to object destruction itself and pays its combo points
            // into the same IMoney that the player input spends from.
            _Score = new ScoreSystem(vars.PointsComboIntervall, IMoney, LevelObjectsReference);
        }

        /// <summary>
        /// The private properties below only wrap the reference fields and add no checks.
        /// </summary>
        private ILevelGeometry LevelGeometryReference
        {
            get { return _LevelGeometryReference; } 
            set { _LevelGeometryReference = value; }
        }

        private ObjectPool.IEnemyObjects IEnemyObjects
        {
            get { return _IEnemyObjects; }
            set { _IEnemyObjects = value; }
        }

        private ILevelObjects LevelObjectsReference
        {
            get { return _LevelObjectsReference; }
            set { _LevelObjectsReference = value; }
        }

        private ILevelOperations LevelOperationsReference
        {
            get { return _LevelOperationsReference; }
            set { _LevelOperationsReference = value; }
        }

        private ShopSystem.IMoney IMoney
        {
            get {return _IMoney; }
            set { _IMoney = value; }
        }

        private ShopSystem.IItemTransactions IItemTransactions
        {
            get { return  _IItemTransactions; }
            set { _IItemTransactions = value; }
        }

        private ShopSystem.ISellItems ItemSelling
        {
            get { return _ISellItems; }
            set { _ISellItems = value; }
        }

        private IPlayerInput _PlayerInput;
        /// <summary>
        /// Only these three properties are public; the subsystem constructors and their interfaces
        /// stay private.
        /// </summary>
        public IPlayerInput PlayerInput
        {
            get { return _PlayerInput; }
        }

        
        private ILevelControls _LevelControls;
        public ILevelControls LevelControls
        {
            get { return _LevelControls; }
        }

        private IScore _Score;
        public IScore Score
        {
            get { return _Score; }
        }
    }
}
