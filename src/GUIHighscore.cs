/*
 * Scene script that lists the locally stored highscores in a scrollable area. It offers buttons
 * and the M and N keys to return to the main menu or start a new game. The entries are read once
 * in Start, so they reflect the stored list as it was when the scene began.
 */
using UnityEngine;
using Highscore;
using Tools;

/// <summary>
/// + Displays the Highscores
/// + Contains functionality for loading the main-menue and starting a new game.
/// </summary>
public class GUIHighscore : MonoBehaviour {

    public GUISkin skin;
    public Camera GUICamera;
    public Collider HighscoreColliderForRect;

    private Vector2 _scrollPosition;
    private Rect _highscoresRect;
    private HighscoreEntry[] _highscores;

    private void Start() {
        Screen.showCursor = true;
        // The area is computed once here, not on every OnGUI pass.
        _highscoresRect = GUITools.GetRectFromCollider(GUICamera, HighscoreColliderForRect);
        _highscores = HighscoreSource.GetLocalHighscoreEntries();
    }

    private void StartNewGame() {
        Application.LoadLevel("MainScene");
    }

    private void ShowMainMenu() {
        Application.LoadLevel("MainMenu");
    }

    private void Update() {
        if (Input.GetKeyDown("m")) {
            ShowMainMenu();
        }

        if (Input.GetKeyDown("n")) {
            StartNewGame();
        }
    }

    private void OnGUI() {
        GUI.skin = skin;

        GUILayout.BeginArea(_highscoresRect);
        GUILayout.BeginVertical();

        _scrollPosition = GUILayout.BeginScrollView(_scrollPosition);

        // Each entry becomes a row with its name and score spread apart by flexible space;
        // concatenating with the empty string turns the score into text.
        foreach (HighscoreEntry entry in _highscores) {
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.Label(entry.Name);
            GUILayout.FlexibleSpace();
            GUILayout.Label(string.Empty + entry.Score);
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
        }

        GUILayout.EndScrollView();

        // The button row sits outside the scroll view, so it stays visible however many entries
        // there are.
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Retour")) {
            ShowMainMenu();
        }
        if (GUILayout.Button("Jouer")) {
            StartNewGame();
        }
        GUILayout.EndHorizontal();


        GUILayout.EndVertical();
        GUILayout.EndArea();
    }
}
