/*
 * Drives the main menu, options and highscore screens by clicks and held keys. Results are read
 * from the host's text dump of the GUI, the loaded scene name, PlayerPrefs and the screen and
 * audio settings. Options saved on one visit are checked both as stored prefs and as shown on the
 * next visit. The highscore facts write entries through HighscoreSource after Play.ClearHighscore
 * has emptied all ten slots.
 */
using System.Linq;
using Highscore;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuButtonsAndHotkeysOpenTheScenes()
    {
        Play.Scene("MainMenu");
        // Stripping carriage returns lets the expected layout, one button per line, match on any
        // line ending.
        Assert.Contains("button: Jouer\n  button: Classement\n  button: Options\n  button: Quitter", Host.Screen().Replace("\r", ""));

        // Classement opens Highscore and hotkey s opens MainScene. Hotkey o shows the options,
        // where Sauvegarder appears and Quitter is gone.
        Play.Click("Classement");
        Assert.Equal("Highscore", Application.loadedLevelName);

        Play.Scene("MainMenu");
        Play.Key("s");
        Assert.Equal("MainScene", Application.loadedLevelName);

        Play.Scene("MainMenu");
        Play.Key("o");
        Assert.Contains("button: Sauvegarder", Host.Screen());
        Assert.DoesNotContain("button: Quitter", Host.Screen());
        // Inside the options, q doesn't quit. b goes back to the main menu, where q does.
        Play.Key("q");
        Assert.False(Host.QuitRequested);
        Play.Key("b");
        Play.Key("q");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void OptionsAreSavedAppliedAndShownNextTime()
    {
        Play.Scene("MainMenu");
        Play.Click("Options");
        // One step of > selects resolution index 1, shown later as 1280 x 1024. The toggle turns
        // on full screen and the slider sets 0.3.
        Play.Click(">");
        Play.Click("Pleine ecran:");
        Host.Slide(0.3f, 1);
        Play.Click(">", 3);
        Play.Click("Sauvegarder");
        Host.RunFrames(1);

        Assert.Equal(1, PlayerPrefs.GetInt("selectedResolutionIndex"));
        Assert.Equal(1, PlayerPrefs.GetInt("fullScreen"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("audioVolume"));
        // The control scheme stays at index 0, which the next visit shows as Keyboard.
        Assert.Equal(0, PlayerPrefs.GetInt("selectedControlSchemeIndex"));
        Assert.Equal(1280, Screen.width);
        Assert.True(Screen.fullScreen);
        Assert.Equal(0.3f, AudioListener.volume);

        Play.Click("Retour");
        Assert.Contains("button: Jouer", Host.Screen());

        Play.Scene("MainMenu");
        Play.Key("o");
        Host.RunFrames(1);
        string options = Host.Screen();
        Assert.Contains("label: 1280 x 1024", options);
        Assert.Contains("toggle: [x] Pleine ecran:", options);
        Assert.Contains("slider: 0.30", options);
        Assert.Contains("label: Keyboard\n", options.Replace("\r", ""));
        // Resets the window to 1024 by 768, so the saved 1280 width doesn't carry into other
        // facts.
        Screen.SetResolution(1024, 768, false);

        // A display that offers only resolutions below 1024x768 keeps them.
        Resolution[] offered = Host.Resolutions;
        Host.Resolutions = new[] { new Resolution { width = 800, height = 600 }, new Resolution { width = 640, height = 480 } };
        try
        {
            // The prefs saved above still hold resolution index 1 at this point.
            Play.Scene("MainMenu");
            Play.Key("o");
            Host.RunFrames(1);
            Assert.Contains("label: 640 x 480", Host.Screen());
        }
        finally
        {
            // Restored in finally, so a failed check can't leave the narrowed list behind for
            // other facts.
            Host.Resolutions = offered;
        }
    }

    [Fact]
    public void HighscoreScreenListsTheEntriesAndLeads()
    {
        Play.ClearHighscore();
        HighscoreSource.SaveScoreToLocalHighscore(new HighscoreEntry("Grace", 500));
        Play.Scene("Highscore");
        string screen = Host.Screen();
        // Ten label lines start with a digit although only one entry was saved, so all ten slots
        // are listed.
        Assert.Equal(10, screen.Split('\n').Count(l => l.StartsWith("  label: ") && l.Length > 9 && char.IsDigit(l[9])));
        // Grace's score label comes directly under her name.
        Assert.Contains("label: Grace\n  label: 500", screen.Replace("\r", ""));

        Play.Click("Retour");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Play.Scene("Highscore");
        // Both hotkey n and the Jouer button start MainScene, while Retour returns to MainMenu.
        Play.Key("n");
        Assert.Equal("MainScene", Application.loadedLevelName);
        Play.Scene("Highscore");
        Play.Click("Jouer");
        Assert.Equal("MainScene", Application.loadedLevelName);
    }

    [Fact]
    public void HighscoreKeepsTheBestTenInOrder()
    {
        Play.ClearHighscore();
        // Scores 1 to 11 go into ten slots. The list keeps P11 down to P2 in descending order, and
        // P1, the lowest, is dropped.
        for (int i = 1; i <= 11; i++)
            HighscoreSource.SaveScoreToLocalHighscore(new HighscoreEntry("P" + i, i));

        HighscoreEntry[] entries = HighscoreSource.GetLocalHighscoreEntries();
        Assert.Equal(Enumerable.Range(2, 10).Reverse().Select(i => "P" + i), entries.Select(e => e.Name));
        Assert.Equal(11, entries[0].Score);
    }
}
