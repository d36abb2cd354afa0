/*
 * Exercises projectiles in a small level: property components on ProjectileBase, the legacy
 * projectile classes, sub-ammunition release and the MonoEvents relay. Prefabs are assembled on
 * the fly with a collider body, a reference to themselves and an InitialVelocity, then spawned
 * through the level so their clones register as level objects. LevelWithRocks supplies two fixed
 * rocks on the line x = 5. The facts count clones by name and read lifepoints and the host's
 * screen dump to see hits, explosions and spawned effects.
 */
using System.Collections.Generic;
using System.Linq;
using Level;
using ObjectPool;
using ObjectPool.Base;
using ObjectPool.Projectiles;
using ObjectPool.Projectiles.Properties;
using UnityEngine;
using Xunit;

public class ProjectileTests
{
    /// <summary>
    /// Writing InitialVelocity by reflection lets one helper serve every type that declares it as a
    /// public field.
    /// </summary>
    private static T Prefab<T>(string name, float radius, Vector3 velocity) where T : LevelObject
    {
        GameObject body = Scenes.Body(name, radius);
        T levelObject = body.AddComponent<T>();
        levelObject.LevelObjectPrefabReference = body.transform;
        typeof(T).GetField("InitialVelocity").SetValue(levelObject, velocity);
        return levelObject;
    }

    /// <summary>
    /// Pellets leave together from one spot; as triggers they don't hit each other.
    /// </summary>
    private static T Pellet<T>(string name, Vector3 velocity) where T : LevelObject
    {
        T pellet = Prefab<T>(name, 0.05f, velocity);
        pellet.GetComponent<SphereCollider>().isTrigger = true;
        return pellet;
    }

    private static Transform Spark()
    {
        return Host.Prefab("Spark", typeof(Renderer)).transform;
    }

    /// <summary>
    /// A first level with the ship and two resting rocks of 5 lifepoints, at (5, 10) and (5, 12).
    /// </summary>
    private static ILevelObjects LevelWithRocks(out Asteroid hit, out Asteroid near)
    {
        // Five lifepoints leave room to count several separate hits on the same rock.
        Asteroid rock = Scenes.AsteroidPrefab<Asteroid>("Rock", 1f, 5, 100, null);
        ILevelObjects level = Play.NewLevel(0, new Vector3(30f, 0f, 30f), rock).LevelObjectsInterface;
        level.SpawnPlayerShip();
        hit = level.SpawnObject(rock, new Vector3(5f, 0f, 10f), Quaternion.identity).GetComponent<Asteroid>();
        near = level.SpawnObject(rock, new Vector3(5f, 0f, 12f), Quaternion.identity).GetComponent<Asteroid>();
        // One frame passes before parking; Park then sets the rocks back on their spots at rest,
        // so shots from (5, 7) meet the first rock head on.
        Host.RunFrames(1);
        Play.Park(hit, 5f, 10f);
        Play.Park(near, 5f, 12f);
        return level;
    }

    private static int Count(ILevelObjects level, string name)
    {
        // Spawned copies carry Unity's "(Clone)" suffix, so names are matched with it.
        return level.GetLevelObjects().Count(o => o.GameObjectReference().name == name);
    }

    [Fact]
    public void ProjectilePropertiesDamageExplodeAndShowTheirEffect()
    {
        Asteroid hit, near;
        ILevelObjects level = LevelWithRocks(out hit, out near);
        ProjectileBase shot = Prefab<ProjectileBase>("Shot", 0.1f, new Vector3(0f, 0f, 10f));
        shot.gameObject.AddComponent<DirectDamage>().Damage = 2;
        ExplodeOnObjectHit explosion = shot.gameObject.AddComponent<ExplodeOnObjectHit>();
        explosion.Radius = 4f;
        shot.gameObject.AddComponent<EffectOnObjectHit>().Effect = Spark();
        // Info joins the text of each property. Explosive Damage shows 1 although only Radius was
        // set.
        Assert.Equal("\n\nDirectDamage: 2\n\nExplodes on impact.\n Explosive Damage: 1\n Explosion Radius: 4\n\n", shot.Info);

        // Fired from (5, 7) towards +z, the shot meets the rock centred at z 10, radius 1, at its
        // surface at z 9, where the spark appears.
        level.SpawnObject(shot, new Vector3(5f, 0f, 7f), Quaternion.identity);
        Host.RunFrames(20);
        // The hit rock ends 2 down and the near rock 1 down. The near rock's centre is 3 units
        // from the impact point, inside the radius of 4.
        Assert.Equal(3, hit.CurrentLifepoints);
        Assert.Equal(4, near.CurrentLifepoints);
        // No shot clone is left once it has hit.
        Assert.Equal(0, Count(level, "Shot(Clone)"));
        Assert.Contains("object Spark(Clone) at (5.0, 9.0)", Host.Screen());
    }

    [Fact]
    public void SubAmmunitionIsReleasedThroughTheLevelWithinItsSpread()
    {
        Asteroid hit, near;
        ILevelObjects level = LevelWithRocks(out hit, out near);
        ProjectileBase shell = Prefab<ProjectileBase>("Shell", 0.1f, new Vector3(0f, 0f, 10f));
        // The short lifetime ends within the 10 frames run below. At x 20 the shell passes far
        // from the rocks.
        shell.LifeTime = 0.1f;
        ReleaseSubAmmoOnLifeTimeEnd release = shell.gameObject.AddComponent<ReleaseSubAmmoOnLifeTimeEnd>();
        release.SubAmmo = Pellet<ProjectileBase>("Pellet", new Vector3(0f, 0f, 10f));
        release.NumberOfProjectiles = 3;
        release.WeaponSpread = new Vector3(1f, 0f, 0f);

        level.SpawnObject(shell, new Vector3(20f, 0f, 5f), Quaternion.identity);
        Host.RunFrames(10);
        // The shell is gone and exactly three pellets have entered the level.
        Assert.Equal(0, Count(level, "Shell(Clone)"));
        List<ILevelObject> pellets = level.GetLevelObjects().FindAll(o => o.GameObjectReference().name == "Pellet(Clone)");
        Assert.Equal(3, pellets.Count);
        // Each pellet's forward lies within 45 degrees of world forward, and the extra 0.01
        // absorbs float error.
        Assert.All(pellets, p => Assert.InRange(Vector3.Angle(Vector3.forward, p.GameObjectReference().transform.TransformDirection(Vector3.forward)), 0f, 45.01f));
    }

    [Fact]
    public void LegacyProjectilesDamageExplodeAndReleaseSubAmmunition()
    {
        Asteroid hit, near;
        ILevelObjects level = LevelWithRocks(out hit, out near);
        Projectile pellet = Pellet<Projectile>("OldPellet", new Vector3(0f, 0f, -10f));
        pellet.OnCollisionEffect = Spark();
        SubAmmoProjectile bomb = Prefab<SubAmmoProjectile>("OldBomb", 0.1f, new Vector3(0f, 0f, 10f));
        bomb.OnCollisionEffect = Spark();
        bomb.SubAmmo = pellet;
        bomb.NumberOfProjectiles = 2;

        // The legacy bomb costs the hit rock 1 lifepoint, removes itself and leaves two pellets
        // behind.
        level.SpawnObject(bomb, new Vector3(5f, 0f, 7f), Quaternion.identity);
        Host.RunFrames(20);
        Assert.Equal(4, hit.CurrentLifepoints);
        Assert.Equal(0, Count(level, "OldBomb(Clone)"));
        Assert.Equal(2, Count(level, "OldPellet(Clone)"));
        Assert.Contains("object Spark(Clone)", Host.Screen());

        ExplosiveProjectile shell = Prefab<ExplosiveProjectile>("OldShell", 0.1f, new Vector3(0f, 0f, 10f));
        shell.OnCollisionEffect = Spark();
        shell.Damage = 2;
        shell.Radius = 4f;
        // A legacy shell from the same start takes the hit rock from 4 to 2 with its damage of 2,
        // and the near rock ends at 4.
        level.SpawnObject(shell, new Vector3(5f, 0f, 7f), Quaternion.identity);
        Host.RunFrames(20);
        Assert.Equal(2, hit.CurrentLifepoints);
        Assert.Equal(4, near.CurrentLifepoints);
    }

    [Fact]
    public void MonoEventsPassOnCollisionAndTriggerMessages()
    {
        Host.LoadScene("Empty");
        // The Rigidbody lets Unity send collision messages for contacts with the plain colliders
        // created below.
        MonoEvents events = new GameObject("Events", typeof(SphereCollider), typeof(Rigidbody), typeof(MonoEvents)).GetComponent<MonoEvents>();
        List<string> seen = new List<string>();
        events.OnCollisionEnterEvent += c => seen.Add("collision enter " + c.gameObject.name);
        events.OnCollisionExitEvent += c => seen.Add("collision exit " + c.gameObject.name);
        events.OnTriggerEnterEvent += c => seen.Add("trigger enter " + c.name);

        GameObject wall = new GameObject("Wall", typeof(SphereCollider));
        // Default sphere radii are 0.5, so centres 0.5 apart overlap and the first frames bring a
        // collision enter. Moving the wall to x 5 separates them for the exit.
        wall.transform.position = new Vector3(0.5f, 0f, 0f);
        Host.RunFrames(2);
        wall.transform.position = new Vector3(5f, 0f, 0f);
        Host.RunFrames(1);
        // A trigger zone created at the origin overlaps at once and is reported as a trigger
        // enter.
        new GameObject("Zone", typeof(SphereCollider)).GetComponent<SphereCollider>().isTrigger = true;
        Host.RunFrames(1);

        // The order of the three messages is checked as well.
        Assert.Equal(new[] { "collision enter Wall", "collision exit Wall", "trigger enter Zone" }, seen);
    }
}
