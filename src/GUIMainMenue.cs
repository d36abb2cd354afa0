/*
 * Main menu scene script that draws a full-screen background on every GUI pass. While visible, it
 * also draws a column of four buttons to start a game, open the highscores, show the options menu
 * or quit. S, H, O and Q are registered in the inherited _hotkeys table for the same actions.
 * Start also loads and then saves the options, which applies the stored video and audio settings
 * when the menu opens.
 */
using UnityEngine;
using UnityEditorFassade;
using ObjectPool;
using Tools;

public class GUIMainMenue : GUIMenue
{
    public bool UseForInitialization;
    public Camera MainMenueGUICamera;
    public Collider GUIMainMenueCollider;
    public GUISkin Skin;
    public GUIOptions Options;
    public Texture backgroundTexture;

    private Rect _menueRect;

    private void StartNewGame() {

        Application.LoadLevel("MainScene");
    }

    private void LoadHighscores() {

        Application.LoadLevel("Highscore");
    }

    private void LoadOptions() {
        Options.ShowMenue();
    }

    private void QuitGame() {
        Application.Quit();
    }
    
    private void DrawMainMenueButtons() {

        // Every button is as wide as the menu area.
        if (GUILayout.Button("Jouer", GUILayout.Width(_menueRect.width))) {
            StartNewGame();
        }

        if (GUILayout.Button("Classement", GUILayout.Width(_menueRect.width))) {
            LoadHighscores();
        }

        if (GUILayout.Button("Options", GUILayout.Width(_menueRect.width))) {
            LoadOptions();
        }

        if (GUILayout.Button("Quitter", GUILayout.Width(_menueRect.width))) {
            QuitGame();
        }
    }

	/// <summary>
	/// Subscribes for ui-keyboard interaction.
	/// </summary>
	private void Start () {
        // Resets the time scale to normal speed on entering the menu, whatever the previous scene
        // set.
        Time.timeScale = 1.0f;

        ShowMenue();

        // Saving runs the options' save coroutine, which applies the stored resolution, quality
        // level and volume.
        Options.LoadSettings();
        Options.SaveSettings();

        _hotkeys.Add("s", StartNewGame);
        _hotkeys.Add("h", LoadHighscores);
        _hotkeys.Add("o", LoadOptions);
        _hotkeys.Add("q", QuitGame);
	}

    private void OnGUI() {
        //Draws the background pic
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTexture);

        //Early exit
        if (!Visible) {
            // The background is drawn before this check, so it stays on screen while the menu
            // itself is hidden.
            return;
        }

        GUI.skin = Skin;

        // Recomputed on every pass, so the button column follows the collider's current on-screen
        // position.
        _menueRect = GUITools.GetRectFromCollider(MainMenueGUICamera, GUIMainMenueCollider);

        GUILayout.BeginArea(_menueRect);

        GUILayout.FlexibleSpace();

        DrawMainMenueButtons();

        GUILayout.FlexibleSpace();
        
        GUILayout.EndArea();
    }
}
