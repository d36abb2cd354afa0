/*
 * Declares the score side of the fassade: adding and resetting points, two score events, and
 * reading and saving local highscore entries.
 */
using Highscore;

namespace UnityEditorFassade
{
    public interface IScore
    {
        void AddScore(int amount);
        int CurrentScore { get; }

        event ScoreSystem.ScoreComboEventHandler ScoreComboNewPointsAdded;
        event ScoreSystem.ScoreChangedEventHandler ScoreChanged;

        void AddLocalScoreEntry(Highscore.HighscoreEntry scoreEntry);
        Highscore.HighscoreEntry[] GetLocalScoreEntries();

        void ResetScore();
    }

}
