using ObjectPool;
using UnityEngine;

namespace ItemPool
{
    /// <summary>
    /// An item that a player ship carries in one of its slots and that the shop sells.
    /// </summary>
    public interface IItem
    {
        int Price { get; }

        /// <summary>
        /// False until the item's reload time has passed since its last use.
        /// </summary>
        bool Ready { get; }

        /// <summary>
        /// Heat that one use adds to the ship.
        /// </summary>
        int HeatGenerated { get; }

        Transform PrefabReference { get; }

        void UseItem();
    }

    /// <summary>
    /// A ship's item. On use it asks for its ammunition to be spawned where it sits, moving with
    /// the ship; the ship passes the request on to the level.
    /// </summary>
    public class Item : MonoBehaviour, IItem
    {
        public delegate void ObjectSpawnRequestedEventHandler(IItem sender, ObjectSpawnRequestedEventArgs e);
        public event ObjectSpawnRequestedEventHandler ObjectSpawnRequested;

        public int ItemPrice;
        public int HeatGeneratedOnUse;
        public Transform ItemPrefabReference;
        public LevelObject Ammunition;
        /// <summary>
        /// In seconds.
        /// </summary>
        public float ReloadTime = 0.5f;
        /// <summary>
        /// Set by the ship that carries the item.
        /// </summary>
        public GameObject ShipGameobject;

        private float _readyTime;

        public int Price {
            get { return ItemPrice; }
        }

        public bool Ready {
            get { return Time.time >= _readyTime; }
        }

        public int HeatGenerated {
            get { return HeatGeneratedOnUse; }
        }

        public Transform PrefabReference {
            get { return ItemPrefabReference; }
        }

        public void UseItem() {
            _readyTime = Time.time + ReloadTime;
            if (ObjectSpawnRequested != null) {
                ObjectSpawnRequested(this, new ObjectSpawnRequestedEventArgs(Ammunition, transform.position, transform.rotation,
                                                                             ShipGameobject.GetComponent<Rigidbody>().velocity));
            }
        }
    }
}
