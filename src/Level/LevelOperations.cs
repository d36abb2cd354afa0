/*
 * Keeps a level counter, rebuilds the level for each number and maps the counter to a difficulty
 * tier. LoadFirstLevel and LoadNextLevel set the counter and call LoadLevel. LoadLevel clears the
 * objects, resizes the shared geometry, then spawns the ship and asteroids through LevelObjects.
 * SetLevelGeometry and SetLevelObjects must be called before any load.
 */
using System;
using Level;
using ObjectPool;
using UnityEngine;

namespace Level
{
	public interface ILevelOperations
	{
		Int32 LevelOfDifficultyIncreaseFrequency{ get; set; }

		Int32 CurrentLevel ();

		void LoadNextLevel();
	
		void LoadFirstLevel();
	
		LevelOfDifficulty GetCurrentLevelOfDifficulty ();

	}
}

internal sealed partial class LevelProgression : ILevelOperations
{
	private bool _isLevelLocked;
	private LevelObjects _levelObjects;
	private LevelGeometry _levelGeometry;
	private int _nextLevelSizeIncrease;

	/// <summary>
	/// The difficulty index rises by one every this many levels.
	/// </summary>
	private int _levelOfDifficultyIncreaseFrequency = 5;
	private int _currentLevel = 1;

	internal LevelProgression ()
	{		
		_currentLevel = 0; // Level will go to 1 after loading the first level
	}

	public Int32 LevelOfDifficultyIncreaseFrequency { 
		get { return _levelOfDifficultyIncreaseFrequency;}
		set { 
			if (value < 1)
				throw new ArgumentException ("Cannot assign a value less than 1 to LevelOfDifficultyIncreaseFrequency");
			_levelOfDifficultyIncreaseFrequency = value;}
	}

	public Int32 CurrentLevel ()
	{		
		return _currentLevel;
	}

	public LevelOfDifficulty GetCurrentLevelOfDifficulty ()
	{		
		
		// Level 1 returns easy directly, without the division below.
		if (_currentLevel == 1)
			return LevelOfDifficulty.easy;

		Array arrayLoD = Enum.GetValues (typeof(LevelOfDifficulty));
		Int32 nArrayLoD = arrayLoD.Length;
		Int32 levelOfDifficultyIndex = 0;

		try {
			// Integer division truncates before Floor sees it. Example with a frequency of 5:
			// levels 2 to 4 give index 0, levels 5 to 9 give 1, and level 12 gives 2.
			levelOfDifficultyIndex = (Int32)Mathf.Floor (CurrentLevel () / _levelOfDifficultyIncreaseFrequency);
		} catch (System.DivideByZeroException) {
			levelOfDifficultyIndex = 0;
		}

		LevelOfDifficulty levelOfDifficulty;

		// Indexes past the end clamp to the count minus one; with three enum values, level 40 at a
		// frequency of 5 gives index 8, clamped to 2.
		if (levelOfDifficultyIndex > nArrayLoD - 1) {
			levelOfDifficulty = (LevelOfDifficulty)(nArrayLoD - 1);
		} else {
			levelOfDifficulty = (LevelOfDifficulty)levelOfDifficultyIndex;
		}



		return levelOfDifficulty;
	}


	public void LoadNextLevel ()
	{		
		// Guards against a load started while another is in progress, for example from a handler
		// run during spawning; the nested call does nothing.
		if (!_isLevelLocked) {
			_isLevelLocked = true;
			_currentLevel += 1;
			LoadLevel(_currentLevel);
			_isLevelLocked = false;
		}

	}

	public void LoadFirstLevel ()
	{				
		if (!_isLevelLocked) {
			_isLevelLocked = true;
			_currentLevel = 1;
			LoadLevel(_currentLevel);
			_isLevelLocked = false;
		}
	}

	internal void SetNextLevelSizeIncrease (int nextLevelSizeIncrease)
	{
		_nextLevelSizeIncrease = nextLevelSizeIncrease;
	}

	internal void SetLevelGeometry (LevelGeometry levelGeometry)
	{
		_levelGeometry = levelGeometry;
	}

	internal void SetLevelObjects (LevelObjects levelObjects)
	{
		_levelObjects = levelObjects;
	}

	/// <summary>
	/// Clears the level, grows it by the size increase for each level after the first, then
	/// spawns the player ship and the asteroids, which keep clear of the ship.
	/// </summary>
	private void LoadLevel (int level)
	{
		_levelObjects.ResetLevelObjects ();
		// Growth is level minus one times the increase: with an increase of 10, level 3 grows x
		// and z by 20, so the 30 by 30 minimum becomes 50 by 50.
		_levelGeometry.InitializeLevelBounds ((level - 1) * _nextLevelSizeIncrease);
		// The ship is placed before the asteroids; SpawnAsteroids reads CurrentLevel, which the
		// caller has already updated.
		_levelObjects.SpawnPlayerShip ();
		_levelObjects.SpawnAsteroids ();
	}
}
