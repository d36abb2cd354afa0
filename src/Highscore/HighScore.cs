/*
 * Keeps a local top-ten score table in Unity PlayerPrefs, storing each slot's name and score under
 * keys made of a fixed prefix plus the slot index 0 to 9. Saving reads all ten slots, appends the
 * new entry, sorts by score from high to low and writes back the first ten, so the lowest entry
 * drops off.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Highscore
{
    /// <summary>
    /// Holds a name and score that cannot change after construction.
    /// </summary>
    public class HighscoreEntry
    {
        private string mName;
        private int mScore;

        public HighscoreEntry (string name, int score)
        {
            mName = name;
            mScore = score;
        }

        public string Name
        {
            get { return mName; }
        }

        public int Score
        {
            get { return mScore;  }
        }
    }

    public class HighscoreSource
    {
        // Use this for initialization
        public HighscoreSource()
        {
        }

        #region SPECIFIC LOCAL HIGHSCORE IMPLEMENTATION

        private static string GetPlayerNamePref(int id)
        {
            string name = "pref_playerName_" + id.ToString();
            // A slot that was never written reads as an empty name, and its score reads as 0.
            return PlayerPrefs.GetString(name, "");
        }

        private static void SetPlayerNamePref(int id, string playerName)
        {
            string name = "pref_playerName_" + id.ToString();
            PlayerPrefs.SetString(name, playerName);
            // The save runs after every single write, so storing a full table saves twenty times.
            PlayerPrefs.Save();
        }

        private static int GetPlayerScorePref(int id)
        {
            string name = "pref_playerScore_" + id.ToString();
            return PlayerPrefs.GetInt(name, 0);
        }

        private static void SetPlayerScorePref(int id, int score)
        {
            string name = "pref_playerScore_" + id.ToString();
            PlayerPrefs.SetInt(name, score);
            PlayerPrefs.Save();
        }

        #endregion // SPECIFIC LOCAL HIGHSCORE IMPLEMENTATION

        #region LOCAL HIGHSCORE
        public static void SaveScoreToLocalHighscore(HighscoreEntry scoreEntry)
        {
            // add entry
            var modifiedHighscore = new List<HighscoreEntry>(GetLocalHighscoreEntries());
            // The list always holds eleven entries here, so indices 0 to 9 below are valid. For
            // example, if the lowest stored score is 50 and the new one is 30, the new entry sorts
            // to index 10 and is dropped.
            modifiedHighscore.Add(scoreEntry);

            // sort 
            modifiedHighscore = new List<HighscoreEntry>(modifiedHighscore.OrderByDescending(GetScore));

            // save 
            for (int i = 0; i < 10; i++)
            {
                SetPlayerNamePref(i, modifiedHighscore[i].Name);
                SetPlayerScorePref(i, modifiedHighscore[i].Score);
            }
        }
        #endregion // LOCAL HIGHSCORE

        #region LOCAL HIGHSCORE
        public static HighscoreEntry[] GetLocalHighscoreEntries()
        {
            HighscoreEntry[] highscores = new HighscoreEntry[10];

            for (int i = 0; i < 10; i++)
            {
                highscores[i] = new HighscoreEntry(GetPlayerNamePref(i), GetPlayerScorePref(i));
            }

            return highscores;
        }
        #endregion // LOCAL HIGHSCORE

        /// <summary>
        /// OrderByDescending keeps equal scores in their existing order, so a new entry that ties
        /// ranks below the stored entries with the same score.
        /// </summary>
        private static int GetScore(HighscoreEntry hse)
        {
            return hse.Score;
        }
    }
}
