using ObjectPool;
using System;
using System.Collections.Generic;

namespace ObjectPool
{
    /// <summary>
    /// Defined IEnemyObjects inteface.
    /// Provides information about available enemy objects for the dictator.
    /// </summary>
    internal class EnemyObjects : IEnemyObjects
    {
        #region Private member variables

        /// <summary>
        /// Random number generator, created on first use.
        /// </summary>
        private Random _random;

        /// <summary>
        /// A dictionary that contains one list for each level of difficulty.
        /// Each contained list has references to objects of the type IAsteroid.
        /// </summary>
        private Dictionary<LevelOfDifficulty, List<IAsteroid>> _asteroids;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the EnemyObjects class.
        /// </summary>
        /// <param name="asteroids">A dictionary that contains a list of references to asteroids for each level of difficulty.</param>
        internal EnemyObjects(Dictionary<LevelOfDifficulty, List<IAsteroid>> asteroids)
        {
            // The constructor enforces that easy has a non-empty list and that no list or entry is
            // null. Selection depends on this.
            if (asteroids == null)
                throw new ArgumentException("asteroids-dictionary must not be null!");

            if (!asteroids.ContainsKey(LevelOfDifficulty.easy))
                throw new ArgumentException("The asteroids-dictionary must contain at least one asteroid for the lowest difficulty level!");

            if (asteroids[LevelOfDifficulty.easy] == null)
                throw new ArgumentException("The asteroids-dictionary must contain at least one asteroid for the lowest difficulty level!");

            if (asteroids[LevelOfDifficulty.easy].Count == 0)
                throw new ArgumentException("The asteroids-dictionary must contain at least one asteroid for the lowest difficulty level!");

            // Every difficulty's list is checked, not only easy.
            foreach (List<IAsteroid> asteroidList in asteroids.Values)
            {
                if (asteroidList == null)
                    throw new NullReferenceException("A value for the asteroids is null!");

                foreach (var item in asteroidList)
                {
                    if (item == null)
                        throw new NullReferenceException("A reference to an Asteroid is null!");
                }
            }

            _asteroids = asteroids;
        }
        #endregion

        /// <summary>
        /// Gets a random object of Type IAsteroid.
        /// </summary>
        /// <param name="difficulty">The level of difficulty from which object will be chosen.</param>
        /// <returns>A reference of an instance that implements the IAsteroid interface.</returns>
        public IAsteroid GetRandomAsteroidForLevelOfDifficulty(LevelOfDifficulty difficulty)
        {
            // A missing difficulty falls back to the next lower one, ending at easy, which is
            // guaranteed to exist.
            if (!_asteroids.ContainsKey(difficulty))
                return GetRandomAsteroidForLevelOfDifficulty(difficulty - 1);

            List<IAsteroid> currentDifficultyLevelAsteroids = _asteroids[difficulty];

            // An empty list also falls back one level. The difficulty > 0 test stops the descent
            // at easy, which is non-empty.
            if (currentDifficultyLevelAsteroids.Count == 0 && difficulty > 0)
                return GetRandomAsteroidForLevelOfDifficulty(difficulty - 1);

            // The generator is created once and reused, because new Randoms made in quick
            // succession can repeat values.
            if (_random == null)
                _random = new Random();

            // Next(n) returns a value in [0, n), which is always a valid index.
            int randomObjectNumber = _random.Next(currentDifficultyLevelAsteroids.Count);
            return currentDifficultyLevelAsteroids[randomObjectNumber];
        }
    }
}
