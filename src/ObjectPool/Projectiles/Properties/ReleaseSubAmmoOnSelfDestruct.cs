/*
 * Fires the inherited sub-ammunition volley when the projectile raises SelfDestructed, and reports
 * that behaviour through Info.
 */
namespace ObjectPool.Projectiles.Properties {
    public class ReleaseSubAmmoOnSelfDestruct : ContainsSubAmmunitionBase {
        protected override void SetPropertyInfo()
        {
            InfoString = "Releases Subammo on self destruction of projectile.";
        }

        protected override void SelfDestructEventHandler(SelfDestructEventArgs e)
        {
            ReleaseSubAmmunition();
        }
    }
}
