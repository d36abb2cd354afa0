/*
 * Runs the player's ship: rigidbody steering and thrust, a heat gauge fed by item use and drained
 * on a timer, armour-based damage reduction, and items mounted in named slots. Upgrade values,
 * upgrade counts and the slot-to-item map are static, so they outlive a single ship instance.
 * Awake applies those stored upgrades to the new instance and rebuilds the item objects from the
 * static map. Engine methods raise thruster events for visuals, while UseItem adds heat and sets
 * off the overheat and cooled-down events. Mounted items ask the ship to spawn objects through an
 * event the ship subscribes to when it adds them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ItemPool;
using UnityEngine;

namespace ObjectPool {
    /// <summary>
    /// This is the main ship class. It manages the upgrades and item slots.
    /// </summary>
    public class PlayerShip : LevelObject, IPlayerShip {
        /// <summary>
        /// Static flag so defaults are applied only once per run; ResetUpgrades sets it again to
        /// force a fresh initialisation.
        /// </summary>
        private static bool _initializeUpgradesWithDefaultValues = true;

        public float AngularVelocityThreshhold = 0.1f;
        public float AngularVelocityEngineEffectThreshhold = 0.1f;
        public float SlowDownRotationForceMultiplier = 1.5f;

        public float ShipTurnRateInitialValue = 10f;

        public int MainEngineUpgradeCostValue = 1000;
        public float MainEngineThrustInitialValue = 10f;
        public float MainEngineThrustUpdateValue = 10f;

        public int HeatSinkUpgradeCostValue = 1000;
        public int HeatSinkInitialHeatThreshholdValue = 100;
        public int HeatSinkHeatThreshholdUpdateValue = 10;
        public float HeatSinkInitialHeatExchangeRateValue = 1.5f;
        public float HeatSinkHeatExchangeRateUpdateValue = 1f;

        public int ArmorUpgradeCostValue = 1000;
        public int ArmorDamageAbsorptionInitialValue = 1;
        public int ArmorDamageAbsorptionUpdateValue = 1;

        /// <summary>
        /// These statics hold upgrade results shared by every PlayerShip instance, so a newly
        /// created ship inherits earlier upgrades.
        /// </summary>
        private static float _shipTurnRate = 0f;
        private static float _mainEngineThrust = 0f;

        private static float _currentHeatThreshhold = 0f;
        private static float _currentHeatExchangeRate = 0f;

        private static int _currentArmorAbsorptionValue = 0;

        private static int _numberOfEngineUpgrades = 0;
        private static int _numberOfHeatsinkUpgrades = 0;
        private static int _numberOfArmorUpgrades = 0;


        private float _currentHeatLevel;

        private bool _overheated;

        public delegate void LeftEngineFireingEventHandler();

        public event LeftEngineFireingEventHandler LeftEngineFirering;

        public delegate void RightEngineFireingEventHandler();

        public event RightEngineFireingEventHandler RightEngineFireing;

        public delegate void MainEngineFireingEventHandler();

        public event MainEngineFireingEventHandler MainEngineFireing;

        public delegate void OverheatedEventHandler();

        public event OverheatedEventHandler HeatlimitExceeded;

        public delegate void HeatBackToNormalEventHandler();

        public event HeatBackToNormalEventHandler HeatBackToNormal;

        private string _shipClass;

        public ShipItemSlot[] ShipItemSlots;

        public Transform[] ShipItemSlotPositions;

        /// <summary>
        /// Static so the slot assignments survive the ship being destroyed; the per-instance
        /// dictionaries below hold this ship's spawned objects and mount points.
        /// </summary>
        private static Dictionary<ShipItemSlot, IItem> _items;

        private Dictionary<ShipItemSlot, GameObject> _itemSlotItemInstances;

        private Dictionary<ShipItemSlot, Transform> _itemSlotPositions;

        public float ShipTurnRateUpdateValue;

        public Transform EffectOnDeath;

        /// <summary>
        /// In seconds; with an exchange rate of 1.5 the sink removes 1.5 heat per tick, i.e. 15
        /// heat per second.
        /// </summary>
        private const float HeatReductionTimerIntervall = 0.1f;

        #region Unity stuff

        private void Awake() {
            // Upgrades must be applied before items are mounted, and InitializeShipItems must
            // build the slot dictionaries before AddItem indexes them.
            InitializeUpgrades();
            InitializeShipItems();

            if (_items.Count > 0) {
                // Create a copy of _items, as it gets modified by AddItem below (enumeration modified error)
                Dictionary<ShipItemSlot, IItem> itemsCopy = new Dictionary<ShipItemSlot, IItem>(_items);

                foreach (KeyValuePair<ShipItemSlot, IItem> shipItem in itemsCopy) {
                    if (shipItem.Value != null) {
                        // Empty slots are stored as null and are skipped, so only assigned items
                        // get a spawned object.
                        AddItem(shipItem.Value, shipItem.Key);
                    }
                }
            }

            InvokeRepeating("HeatSinkRemoveHeatEvent", 0, HeatReductionTimerIntervall);
            // On death the ship spawns its death effect and destroys itself through this handler.
            LifepointsDepleted += SpawnOnDeathEffect;
        }

        private void InitializeUpgrades() {
            if (_initializeUpgradesWithDefaultValues) {
                _initializeUpgradesWithDefaultValues = false;

                _shipTurnRate = ShipTurnRateInitialValue;

                _mainEngineThrust = MainEngineThrustInitialValue;

                _currentHeatThreshhold = HeatSinkInitialHeatThreshholdValue;
                _currentHeatExchangeRate = HeatSinkInitialHeatExchangeRateValue;

                _currentArmorAbsorptionValue = ArmorDamageAbsorptionInitialValue;

                _numberOfArmorUpgrades = 0;
                _numberOfEngineUpgrades = 0;
                _numberOfHeatsinkUpgrades = 0;
            }

            // Runs on every Awake, so each new instance gets its stored engine upgrades added on
            // top of the base maximum speed: 2 upgrades at 10 add 20.
            MaxSpeedOfRigidbody += _numberOfEngineUpgrades * MainEngineThrustUpdateValue;

            if (GameObjectReference() != null) {
                // Hit points equal the armour absorption value, so with the default of 1 and no
                // upgrades the ship has 1 lifepoint.
                MaxLifepoints = _currentArmorAbsorptionValue;
                CurrentLifepoints = MaxLifepoints;
            }
        }

        private void InitializeShipItems() {
            // Filled from the inspector array only once per run; later instances reuse the static
            // map and its stored items.
            if (_items == null) {
                _items = new Dictionary<ShipItemSlot, IItem>();

                foreach (ShipItemSlot itemSlot in ShipItemSlots) {
                    _items.Add(itemSlot, null);
                }
            }

            if (_itemSlotItemInstances == null) {
                _itemSlotItemInstances = new Dictionary<ShipItemSlot, GameObject>();

                foreach (ShipItemSlot itemSlot in ShipItemSlots) {
                    _itemSlotItemInstances.Add(itemSlot, null);
                }
            }

            if (_itemSlotPositions == null) {
                // Slots and positions are paired by index, so both arrays must have the same
                // length and order.
                if (ShipItemSlots.Length != ShipItemSlotPositions.Length) {
                    throw new ArgumentException("ShipItemSlots and ShipItemSlotsPositions must have the same length!");
                }

                // One table checks both arrays for duplicates, so a repeated slot or a transform
                // used twice stops initialisation with an exception.
                Hashtable keysAndValues = new Hashtable();

                foreach (ShipItemSlot entry in ShipItemSlots) {
                    if (keysAndValues.ContainsKey(entry)) {
                        throw new ArgumentException("Ship Item Slots must not contain duplicate ShipItemSlot entries!");
                    } else {
                        keysAndValues.Add(entry, null);
                    }
                }

                foreach (Transform entry in ShipItemSlotPositions) {
                    if (keysAndValues.ContainsKey(entry)) {
                        throw new ArgumentException("Ship Item Slot Positions must not contain duplicate entries!");
                    } else {
                        keysAndValues.Add(entry, null);
                    }
                }

                _itemSlotPositions = new Dictionary<ShipItemSlot, Transform>();

                for (int i = 0; i < ShipItemSlots.Length; ++i) {
                    _itemSlotPositions.Add(ShipItemSlots[i], ShipItemSlotPositions[i]);
                }
            }
        }

        #endregion

        #region Ship Movement

        public void RotateLeft() {
            RotateLeft(1f);
        }

        public void RotateRight() {
            RotateRight(1f);
        }

        public void SlowDownRotation() {
            SlowDownRotation(1f);
        }

        /// <summary>
        /// Turning left fires the right-side thruster event; the torque is negative about the Y
        /// axis and ignores mass because of VelocityChange.
        /// </summary>
        public void RotateLeft(float percentageOfMaxEngineOutput) {
            if (RightEngineFireing != null) {
                RightEngineFireing();
            }

            if (rigidbody) {
                // The absolute value means a negative percentage cannot reverse the turn
                // direction; only the method chosen sets the direction.
                rigidbody.AddTorque(0, -_shipTurnRate * Mathf.Abs(percentageOfMaxEngineOutput), 0, ForceMode.VelocityChange);
            }
        }

        public void RotateRight(float percentageOfMaxEngineOutput) {
            if (LeftEngineFirering != null) {
                LeftEngineFirering();
            }

            if (rigidbody) {
                rigidbody.AddTorque(0, _shipTurnRate * Mathf.Abs(percentageOfMaxEngineOutput), 0, ForceMode.VelocityChange);
            }
        }

        public void SlowDownRotation(float percentageOfMaxEngineOutput) {
            if (!rigidbody) return;

            Vector3 currentAngularVelocity = rigidbody.angularVelocity;

            // Below the threshold the spin is left as is, so tiny residual rotation is not braked.
            if (currentAngularVelocity.magnitude > AngularVelocityThreshhold) {
                // Braking torque is proportional to the current spin, so it weakens as the
                // rotation slows down.
                rigidbody.AddTorque(-rigidbody.angularVelocity * SlowDownRotationForceMultiplier);

                if (rigidbody.angularVelocity.magnitude > (AngularVelocityEngineEffectThreshhold * Mathf.Abs(percentageOfMaxEngineOutput))) {
                    // Positive Y spin is the direction RotateRight produces, so the opposite
                    // (right-side) thruster event is shown when braking it.
                    if (rigidbody.angularVelocity.y > 0) {
                        if (RightEngineFireing != null) RightEngineFireing();
                    }
                    else {
                        if (LeftEngineFirering != null) LeftEngineFirering();
                    }
                }
            }
        }

        public void FireMainEngine() {
            FireMainEngine(1f);
        }

        public void FireMainEngine(float percentageOfMaxEngineOutput) {
            if (MainEngineFireing != null) {
                MainEngineFireing();
            }
            // Pushes along the ship's local forward (Z) axis; thrust is the stored value scaled by
            // the absolute percentage.
            rigidbody.AddRelativeForce(0, 0, _mainEngineThrust * Mathf.Abs(percentageOfMaxEngineOutput), ForceMode.Force);
        }

        #endregion

        public void UseItem(ShipItemSlot itemSlot) {
            // Makes sure the dictionaries exist before indexing; an unknown slot makes the
            // dictionary indexer throw.
            InitializeShipItems();

            GameObject itemSlotReference = _itemSlotItemInstances[itemSlot];

            if (itemSlotReference == null) return;

            IItem item = itemSlotReference.GetComponent<Item>();
            // Heat is added only when the item actually fires; the item's own Ready flag is the
            // sole gate checked here.
            if (item.Ready) {
                item.UseItem();
                AddHeat(item.HeatGenerated);
            }
        }

        public String ShipClass {
            get { return _shipClass; }
            set { _shipClass = value; }
        }

        #region Upgrades & Updates

        public int MainEngineUpgradeCost {
            get { return MainEngineUpgradeCostValue; }
        }

        public int ArmorUpgradeCost {
            get { return ArmorUpgradeCostValue; }
        }

        public int HeatSinkUpgradeCost {
            get { return HeatSinkUpgradeCostValue; }
        }

        public int MainEngineUpgrades {
            get { return _numberOfEngineUpgrades; }
        }

        public int ArmorUpgrades {
            get { return _numberOfArmorUpgrades; }
        }

        public int HeatSinkUpgrades {
            get { return _numberOfHeatsinkUpgrades; }
        }

        public void UpgradeMainEngine() {
            // An engine upgrade raises turn rate, thrust and maximum speed together, and the
            // static counter lets later instances reapply the speed bonus.
            _shipTurnRate += ShipTurnRateUpdateValue;
            _mainEngineThrust += MainEngineThrustUpdateValue;
            _numberOfEngineUpgrades++;

            MaxSpeedOfRigidbody += MainEngineThrustUpdateValue;
        }

        public void UpgradeArmor() {
            _currentArmorAbsorptionValue += ArmorDamageAbsorptionUpdateValue;
            _numberOfArmorUpgrades++;

            if (GameObjectReference() != null) {
                // The armour bonus raises both damage absorption and maximum lifepoints by the
                // same amount, then refills health.
                MaxLifepoints += ArmorDamageAbsorptionUpdateValue;
                CurrentLifepoints = MaxLifepoints;
            }
        }

        public void UpgradeHeatSink() {
            _currentHeatThreshhold += HeatSinkHeatThreshholdUpdateValue;
            _currentHeatExchangeRate += HeatSinkHeatExchangeRateUpdateValue;
            _numberOfHeatsinkUpgrades++;
        }

        public void ResetUpgrades() {
            // Removes the speed bonus before the counters are zeroed; after that
            // InitializeUpgrades adds back zero upgrades' worth and resets lifepoints.
            MaxSpeedOfRigidbody -= _numberOfEngineUpgrades * MainEngineThrustUpdateValue;
            _initializeUpgradesWithDefaultValues = true;
            InitializeUpgrades();
        }

        #endregion


        #region HeatSystem

        private void HeatSinkRemoveHeatEvent() {
            // Skipped while the game is paused through a time scale of zero, so heat does not
            // drain during pauses.
            if (Time.timeScale == 0) return;

            RemoveHeat(_currentHeatExchangeRate);
        }

        public void AddHeat(int amount) {
            _currentHeatLevel += amount;

            // Every call that leaves the level above the threshold raises the event again, not
            // only the first crossing.
            if (_currentHeatLevel > _currentHeatThreshhold) {
                _overheated = true;

                if (HeatlimitExceeded != null) {
                    HeatlimitExceeded();
                }
            }
        }

        public void RemoveHeat(float amount) {
            // Heat never goes below zero: at 1.0 with 1.5 removed the level becomes 0.
            if ((_currentHeatLevel - amount) < 0) {
                _currentHeatLevel = 0;
            }
            else {
                _currentHeatLevel -= amount;
            }


            // Strictly below the threshold, so a level equal to the threshold still counts as
            // overheated.
            if (_overheated && (_currentHeatLevel < _currentHeatThreshhold)) {
                _overheated = false;

                if (HeatBackToNormal != null) {
                    HeatBackToNormal();
                }
            }
        }

        public float HeatLevel {
            get { return _currentHeatLevel; }
        }

        public float MaxHeatLevel {
            get { return _currentHeatThreshhold; }
        }

        #endregion

        #region IDamageable Impl

        protected override int CalculateDamage(Hashtable ht_damage) {
            // Hits tagged with the string source "player" do nothing, so the ship ignores its own
            // projectiles.
            if (ht_damage.ContainsKey("source") && ht_damage["source"].GetType() == typeof (string) &&
                (string) ht_damage["source"] == "player") return 0;

            int rawDamage = base.CalculateDamage(ht_damage);
            int damageAfterArmor = rawDamage - _currentArmorAbsorptionValue;

            // Armour subtracts a flat amount but every hit deals at least 1: raw 5 with armour 2
            // gives 3, raw 1 with armour 2 gives 1.
            if (damageAfterArmor <= 0) damageAfterArmor = 1;

            return damageAfterArmor;
        }

        #endregion

        #region ILevelObject impl

        private void SpawnOnDeathEffect(object sender, LifePointsDepletedEventArgs e) {
            if (EffectOnDeath) {
                Instantiate(EffectOnDeath, transform.position, transform.rotation);
            }

            // Called last, after the effect has been spawned at the ship's current position.
            DestroyThisObject();
        }

        #endregion

        #region ItemHandling

        /// <summary>
        /// Just a delegation handler that passes the requested object up to the SpawnObject() method.
        /// Is used as a callback for ObjectSpawnRequested-events on the spawned item transform. 
        /// </summary>
        private void ItemObjectSpawnRequestHandler(IItem sender, ObjectSpawnRequestedEventArgs e) {
            // The spawned object must carry a LevelObject component; without one the handler
            // throws instead of spawning.
            ILevelObject lo = e.ObjectToSpawn.GameObjectReference().GetComponent<LevelObject>(); 

            if (lo == null) {
                throw new ArgumentException("Item has requested the spawning of an object, that has no LevelObject script attached! This is not allowed.");
                
            }
            // The item decides whether an initial velocity is passed to the spawned object.
            if (e.UseVelocity) {
                SpawnObject(lo, e.Position, e.Rotation, e.Velocity);
            }
            else {
                SpawnObject(lo, e.Position, e.Rotation);
            }
        }

        public void AddItem(IItem item, ShipItemSlot slot) {
            if (item == null) {
                throw new NullReferenceException("Item that should be added is null :(.");
            }

            InitializeShipItems();

            // An occupied slot is emptied first, so its old object is destroyed and unsubscribed
            // before the new one is mounted.
            if (_itemSlotItemInstances[slot] != null) {
                RemoveItem(slot);
            }

            _items[slot] = item;

            // The prefab is instantiated as a Transform, then parented to the slot's mount point
            // with a zeroed local pose so it sits exactly on it.
            _itemSlotItemInstances[slot] = (((Transform) GameObject.Instantiate(item.PrefabReference,
                                                                               _itemSlotPositions[slot].position,
                                                                               _itemSlotPositions[slot].rotation))).gameObject;

            _itemSlotItemInstances[slot].transform.parent = _itemSlotPositions[slot];

            // Subscribing here lets the item's spawn requests go through the ship; RemoveItem
            // unsubscribes the same handler.
            _itemSlotItemInstances[slot].GetComponent<Item>().ObjectSpawnRequested += ItemObjectSpawnRequestHandler;
            _itemSlotItemInstances[slot].transform.localPosition = Vector3.zero;
            _itemSlotItemInstances[slot].transform.localRotation = Quaternion.Euler(Vector3.zero);
            _itemSlotItemInstances[slot].GetComponent<Item>().ShipGameobject = this.gameObject;
        }

        public IItem RemoveItem(ShipItemSlot slot) {
            InitializeShipItems();
            IItem removedItem = GetItem(slot);
            // Read before the slot is cleared, so both the item data and its spawned object can be
            // handled.
            GameObject gameObjectReference = _itemSlotItemInstances[slot];

            if (gameObjectReference != null) {
                // The ship link is cleared and the handler detached before destruction, so the
                // removed item no longer points back to this ship.
                gameObjectReference.GetComponent<Item>().ShipGameobject = null;
                gameObjectReference.GetComponent<Item>().ObjectSpawnRequested -= ItemObjectSpawnRequestHandler;
                Destroy(gameObjectReference);
            }

            _items[slot] = null;
            _itemSlotItemInstances[slot] = null;

            return removedItem;
        }

        public IItem GetItem(ShipItemSlot slot) {
            InitializeShipItems();

            if (_items.ContainsKey(slot)) {
                return _items[slot];
            }

            // Only slots from the initial ShipItemSlots array exist; any other value is rejected
            // here.
            throw new ArgumentException("This ship doesn't possess the item slot: " + slot);
        }

        public ShipItemSlot[] GetAvailableItemSlots() {
            return ShipItemSlots;
        }

        #endregion
    }
}
