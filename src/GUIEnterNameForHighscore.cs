/*
 * Shows a game-over panel once the "PlayerLifesDepleted" message arrives. The panel first holds a
 * focused text field for the player's name, then a confirmation label after Enter is pressed.
 * Enter submits the current score under the typed name as a local highscore entry once, because
 * _playerNameInputFinished gates both the submit and the field. Buttons reload either the main
 * scene or the highscore scene, and so do the N and H keys in LateUpdate after submission. The
 * panel's rectangle is taken once in Start from a collider seen through the GUI camera.
 */
using UnityEngine;
using UnityEditorFassade;
using Highscore;
using Tools;

public class GUIEnterNameForHighscore : MonoBehaviour
{
    public GUISkin skin;
    public Camera GUICamera;
    public Collider EnterNameGUICollider;


    private Rect _guiRect;
    /// <summary>
    /// Set by the lifes-depleted handler; until then OnGUI draws nothing and LateUpdate ignores
    /// keys.
    /// </summary>
    private bool _lifesDepleted;

    private bool _playerNameInputFinished;

    /// <summary>
    /// Text shown in the name field at first, and the name submitted if Enter is pressed without
    /// editing it.
    /// </summary>
    private string _playerName = "UnplayedNamer";
    /// <summary>
    /// The first OnGUI pass that draws the field clears this, so focus is grabbed once rather than
    /// forced back every frame.
    /// </summary>
    private bool _focusTextFieldPlayerName = true;

	private void OnEnable() {
		Messenger.AddListener("PlayerLifesDepleted", LifesDepletedEventHandler);
	}

	private void OnDisable() {
		Messenger.RemoveListener("PlayerLifesDepleted", LifesDepletedEventHandler);
	}

    private void Start()
    {
        _guiRect = GUITools.GetRectFromCollider(GUICamera, EnterNameGUICollider);
    }

    private void LifesDepletedEventHandler()
    {
        // Repeated messages are ignored, so menus are disabled and focus is reset only on the
        // first one.
        if (_lifesDepleted == false)
        {
			Messenger.Broadcast("DisableMenus");
            Screen.showCursor = true;
            _lifesDepleted = true;
            _focusTextFieldPlayerName = true;
        }
    }

    private void NewGame()
    {
        Application.LoadLevel("MainScene");
    }

    private void ShowHighscore()
    {
        Application.LoadLevel("Highscore");
    }

    private void SubmitScore()
    {
        GameLogicCoreInterface.Score.AddLocalScoreEntry(new HighscoreEntry(_playerName, GameLogicCoreInterface.Score.CurrentScore));
    }

    private void LateUpdate()
    {
        // While the name is typed, N and H are letters of it, not hotkeys.
        if (!_lifesDepleted || !_playerNameInputFinished)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
            NewGame();
        }

        if (Input.GetKeyDown(KeyCode.H))
        {
            ShowHighscore();
        }
    }

    private void OnGUI()
    {
        if (!_lifesDepleted)
        {
            return;
        }

        GUI.skin = skin;

        GUILayout.BeginArea(_guiRect);
        GUILayout.BeginVertical();

        // Enter is tested before the text field is drawn in this pass; on that key event the score
        // is submitted and, from this pass on, the label replaces the field.
        if (_playerNameInputFinished == false && Event.current.type == EventType.keyDown && (Event.current.keyCode == KeyCode.KeypadEnter || Event.current.keyCode == KeyCode.Return))
        {
            _playerNameInputFinished = true;
            SubmitScore();
        }
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        if (_playerNameInputFinished == false)
        {
            // This control name ties the field to the FocusControl call below.
            GUI.SetNextControlName("TextFieldPlayerName");
            // The name is capped at 39 characters, and the field is as wide as the area.
            _playerName = GUILayout.TextField(_playerName, 39, GUILayout.Width(_guiRect.width));

            if (_focusTextFieldPlayerName)
            {
                _focusTextFieldPlayerName = false;
                GUI.FocusControl("TextFieldPlayerName");
            }
        }
        else
        {
            GUILayout.Label("Le score de " + _playerName + " a ete correctement place", GUILayout.ExpandHeight(false));
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (_playerNameInputFinished == false)
        {
            // Before submission both buttons leave the scene without recording a score, since only
            // the Enter branch calls SubmitScore.
            if (GUILayout.Button("Rejouer"))
            {
                NewGame();
            }

            if (GUILayout.Button("Classement"))
            {
                ShowHighscore();
            }
        }
        else
        {
            if (GUILayout.Button("Jouer"))
            {
                NewGame();
            }
            if (GUILayout.Button("Classement"))
            {
                ShowHighscore();
            }
        }
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }
}
