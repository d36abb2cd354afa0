/*
 * Base for projectile add-ons on the same GameObject as a ProjectileBase: Start looks up that
 * component and subscribes five empty virtual handlers to its events, which subclasses override to
 * act on them.
 */
using ObjectPool.Base;
using ObjectPool;
using UnityEngine;

namespace ObjectPool.Projectiles.Properties { 
    /// <summary>
    /// RequireComponent makes Unity add a ProjectileBase when this component is added, so the
    /// GetComponent call in Start finds one.
    /// </summary>
    [RequireComponent(typeof (ProjectileBase))]
    public class ProjectilePropertyBase : MonoBehaviour {
        protected ProjectileBase BaseClass;

        protected string InfoString = "";

        /// <summary>
        /// Fills InfoString through SetPropertyInfo whenever it is still empty; the base version
        /// leaves it empty, so it is called again on every read.
        /// </summary>
        public string Info {
            get
            {
                if (InfoString == "")
                {
                    SetPropertyInfo();
                }
                return InfoString;
            }
        } 

        protected void Start () {
            BaseClass = gameObject.GetComponent<ProjectileBase>();
            BaseClass.Initialization += InitializationEventHandler;
            BaseClass.LifeTimeEnded += LifeTimeEndedEventHandler;
            BaseClass.LifepointsDepleted += LifepointsDepletedEventHandler;
            BaseClass.ObjectHit += ObjectHitEventHandler;
            BaseClass.SelfDestructed += SelfDestructEventHandler;


        }

        protected virtual void SetPropertyInfo()
        {
            InfoString = "";
        }

        protected virtual void InitializationEventHandler( InitializeEventArgs e) {

        }

        protected virtual void LifeTimeEndedEventHandler(LifetimeEndedEventArgs e) {
            
            
        }

        protected virtual void LifepointsDepletedEventHandler(ILevelObject sender, LifePointsDepletedEventArgs e) {
            
            
        }
        
        protected virtual void ObjectHitEventHandler(ObjectHitEventArgs e) {
        }
        protected virtual void SelfDestructEventHandler(SelfDestructEventArgs e) {
        }
    }
}
