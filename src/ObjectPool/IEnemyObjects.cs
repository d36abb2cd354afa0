using System;

namespace ObjectPool
{
    /// <summary>
    /// Types of level difficulties.
    /// </summary>
    public enum LevelOfDifficulty
    {
        /// <summary>
        /// The order matters: EnemyObjects steps down through these values as numbers, and easy
        /// must stay first, at 0.
        /// </summary>
        easy,
        medium,
        hard,
        nightmare,
        impossible
    }

    /// <summary>
    /// Interface for the EnemyObjects class.
    /// Provides information about available enemy objects for the dictator.
    /// </summary>
    public interface IEnemyObjects
    {
        /// <summary>
        /// Gets a random object of Type IAsteroid.
        /// </summary>
        /// <param name="difficulty">The level of difficulty from which object will be chosen.</param>
        /// <returns>A reference of an instance that implements the IAsteroid interface.</returns>
        IAsteroid GetRandomAsteroidForLevelOfDifficulty(LevelOfDifficulty difficulty);
    }
}
