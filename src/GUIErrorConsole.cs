/*
 * Collects Unity log messages through the registered log callback and shows them in a scrollable
 * panel covering the centre half of the screen. The panel appears once at least one message has
 * arrived and the menu is visible. HandleLog appends to a lazily created list and raises the flag
 * that OnGUI checks first. The callback is registered on enable and cleared on disable, next to
 * the base menu's own enable and disable steps.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEditorFassade;

public class GUIErrorConsole : GUIMenue
{
    public GUISkin Skin;

    private Vector2 _scrollViewPosition;
    private bool _gotMessages;
    /// <summary>
    /// Created on the first log message and null until then, which is why OnGUI returns before
    /// iterating it when no message has arrived.
    /// </summary>
    private List<ConsoleOutput> _outputList;

    public bool GotMessages
    {
        get { return _gotMessages; }
    }

    private void OnEnable()
    {
        base.OnEnable();
        Application.RegisterLogCallback(HandleLog);
    }

    private void OnDisable()
    {
        base.OnDisable();
        Application.RegisterLogCallback(null);
    }

    private void Start()
    {
    }

    private void Test()
    {
        Debug.Log("TEST");
    }

    /// <summary>
    /// The new keyword hides the base class OnGUI rather than overriding it.
    /// </summary>
    public new void OnGUI()
    {
        GUI.skin = Skin;

        if (!GotMessages)
        {
            return;
        }

        // On a 1024x768 screen these are 256 and 192, giving a panel at (256, 192) sized 512x384.
        _fourthOfScreenWidth = Screen.width / 4;
        _fourthOfScreenHeight = Screen.height / 4;

        if (Visible)
        {
            Rect guiRect = new Rect(_fourthOfScreenWidth, _fourthOfScreenHeight, _fourthOfScreenWidth * 2, _fourthOfScreenHeight * 2);

            GUILayout.BeginArea(guiRect);

            GUILayout.Label(
                "There console has reported one or more messages. This isn't necessarily a bad thing. " +
                "If there is an exception, please report it, so I can fix it :).\n\n");

            _scrollViewPosition = GUILayout.BeginScrollView(_scrollViewPosition);

            foreach (ConsoleOutput item in _outputList)
            {
                GUILayout.Label(string.Empty);
                GUILayout.TextArea("Output: \n\n" + item.Output + "\n\nStacktrace: \n\n" + item.Stack);
                GUILayout.Label(string.Empty);
            }

            GUILayout.EndScrollView();

            GUILayout.EndArea();
        }
    }

    /// <summary>
    /// Every log type is recorded; the type argument is not used.
    /// </summary>
    private void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (_outputList == null)
        {
            _outputList = new List<ConsoleOutput>();
        }

        _gotMessages = true;
        _outputList.Add(new ConsoleOutput(logString, stackTrace));
    }
}

struct ConsoleOutput
{
    private string _output;
    private string _stack;

    public ConsoleOutput(string output, string stack)
    {
        _output = output;
        _stack = stack;
    }

    public string Output
    {
        get { return _output; }
        private set { _output = value; }
    }

    public string Stack
    {
        get { return _stack; }
        private set { _stack = value; }
    }
}
