/*
 * Options menu for screen resolution, fullscreen, quality level, audio volume and, optionally, a
 * control scheme, all stored in PlayerPrefs. Start builds the choice lists and writes defaults for
 * volume and control scheme when none are stored. ShowMenue and LoadSettings copy the stored
 * values into fields, and the draw methods cycle the indices with wrap-around. SaveSettings runs a
 * coroutine that stores, persists and then applies them. LoadSettings indexes _resolutions, so it
 * needs Start to have filled that list first.
 */
using System;
using System.Collections;
using UnityEditorFassade;
using Tools;
using UnityEngine;

/// <summary>
/// Gui options.
/// </summary>
public class GUIOptions : GUIMenue
{
    public enum ControlScheme
    {
        Keyboard,
        KeyboardAndMouse
    }


    public GUISkin Skin;
    public Camera GUICamera;
    public Collider OptionsCollider;
    public GUIMenue PreviousMenue;
    public bool ShowControlsDialog = false;


    private Rect _optionsRect;
    private float _audioVolume;

    /// <summary>
    /// Arrays of all enum values, used only for their lengths when cycling.
    /// </summary>
    private Array _qualityLevels;
    private Array _controlSchemes;
    /// <summary>
    /// Filtered in Start, so indices saved under "selectedResolutionIndex" refer to this filtered
    /// list, not to Screen.resolutions.
    /// </summary>
    private Resolution[] _resolutions;

    private int _selectedResolutionIndex;
    private int _selectedControlSchemeIndex;

    /// <summary>
    /// Refreshed from _selectedResolutionIndex whenever the video options are drawn; this value,
    /// not the index, is what gets applied on save.
    /// </summary>
    private Resolution _selectedResolution;
    private int _selectedQualityLevelIndex;
    private QualityLevel _selectedQualityLevel;

    private ControlScheme _selectedControlScheme;

    private bool _fullscreen;

    private void Start()
    {
        _qualityLevels = Enum.GetValues(typeof(QualityLevel));
        _controlSchemes = Enum.GetValues(typeof(ControlScheme));
        _resolutions = Screen.resolutions;
        // For example, with 800x600, 1024x768 and 1280x1024 offered, only the last two remain.
        Resolution[] largeResolutions = Array.FindAll(_resolutions, resolution => resolution.width >= 1024 && resolution.height >= 768);
        // Resolutions below 1024x768 are dropped only when several are offered and one is at least
        // that large, so a lone resolution or only smaller ones are kept.
        if (_resolutions.Length > 1 && largeResolutions.Length > 0)
        {
            _resolutions = largeResolutions;
        }

        //set initial audiovolume
        if (PlayerPrefs.GetFloat("audioVolume", -1) == -1)
        {
            PlayerPrefs.SetFloat("audioVolume", 0.5F);
            AudioListener.volume = 0.5F;
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.GetInt("selectedControlSchemeIndex", -1) == -1)
        {
            // A missing scheme defaults to index 1, the second ControlScheme value.
            PlayerPrefs.SetInt("selectedControlSchemeIndex", 1);
            PlayerPrefs.Save();
        }

        // B and S go into the inherited _hotkeys table for going back and saving.
        _hotkeys.Add("b", ShowPreviousMenu);
        _hotkeys.Add("s", SaveSettings);
    }

    public override void ShowMenue()
    {
        // LoadSettings runs on every show, so changes not saved on the last visit are replaced by
        // the stored values.
        base.ShowMenue();

        LoadSettings();
    }

    private void DrawVideoOptions()
    {
        //Resolution options
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("<"))
        {
            // Stepping left from index 0 wraps to the last resolution; stepping right from the
            // last wraps to 0.
            if (_selectedResolutionIndex - 1 < 0)
            {
                _selectedResolutionIndex = _resolutions.Length - 1;
            }
            else
            {
                _selectedResolutionIndex--;
            }
        }

        GUILayout.FlexibleSpace();
        GUILayout.Label(_selectedResolution.width + " x " + _selectedResolution.height);
        GUILayout.FlexibleSpace();

        if (GUILayout.Button(">"))
        {
            if (_selectedResolutionIndex + 1 >= _resolutions.Length)
            {
                _selectedResolutionIndex = 0;
            }
            else
            {
                _selectedResolutionIndex++;
            }
        }

        if (_selectedResolutionIndex > _resolutions.Length || _selectedResolutionIndex < 0)
        {
            _selectedResolutionIndex = 0;
        }

        // The chosen resolution is refreshed from the index after any button press in this row.
        _selectedResolution = _resolutions[_selectedResolutionIndex];
        GUILayout.EndHorizontal();

        _fullscreen = GUILayout.Toggle(_fullscreen, "Pleine ecran:");

        //Quality options
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("<"))
        {
            if (_selectedQualityLevelIndex - 1 < 0)
            {
                _selectedQualityLevelIndex = _qualityLevels.Length - 1;
            }
            else
            {
                _selectedQualityLevelIndex--;
            }
        }

        GUILayout.FlexibleSpace();
        // Enum.GetName looks the index up as a QualityLevel value, and the same index is later
        // cast back to QualityLevel when saving.
        GUILayout.Label(string.Empty + Enum.GetName(typeof(QualityLevel), _selectedQualityLevelIndex));
        GUILayout.FlexibleSpace();

        if (GUILayout.Button(">"))
        {
            if (_selectedQualityLevelIndex + 1 >= _qualityLevels.Length)
            {
                _selectedQualityLevelIndex = 0;
            }
            else
            {
                _selectedQualityLevelIndex++;
            }
        }
        GUILayout.EndHorizontal();
    }


    private void DrawAudioOptions()
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label("Volume audio: ", GUILayout.ExpandWidth(false));
        // The slider range 0 to 1 matches AudioListener.volume; the label truncates it to a whole
        // percentage, so 0.537 shows as 53%.
        _audioVolume = GUILayout.HorizontalSlider(_audioVolume, 0, 1, GUILayout.ExpandWidth(true));
        GUILayout.Label((int)(_audioVolume * 100) + "%", GUILayout.ExpandWidth(false));
        GUILayout.Label(" ", GUILayout.ExpandWidth(false));
        GUILayout.EndHorizontal();
    }

    private void DrawControlsOptions()
    {

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("<"))
        {
            if (_selectedControlSchemeIndex - 1 < 0)
            {
                _selectedControlSchemeIndex = _controlSchemes.Length - 1;
            }
            else
            {
                _selectedControlSchemeIndex--;
            }
        }

        GUILayout.FlexibleSpace();
        // The scheme index is shown as its ControlScheme name, with the same wrap-around as the
        // other selectors.
        GUILayout.Label(string.Empty + Enum.GetName(typeof(ControlScheme), _selectedControlSchemeIndex));
        GUILayout.FlexibleSpace();

        if (GUILayout.Button(">"))
        {
            if (_selectedControlSchemeIndex + 1 >= _controlSchemes.Length)
            {
                _selectedControlSchemeIndex = 0;
            }
            else
            {
                _selectedControlSchemeIndex++;
            }
        }

        GUILayout.EndHorizontal();
    }

    private void ShowPreviousMenu()
    {
        PreviousMenue.ShowMenue();
    }

    /// <summary>
    /// Order matters here: store, persist, apply the resolution, then wait a frame before setting
    /// quality and volume.
    /// </summary>
    private IEnumerator ExecuteSaveSettings()
    {
        // First save changes
        PlayerPrefs.SetFloat("audioVolume", _audioVolume);
        PlayerPrefs.SetInt("selectedResolutionIndex", _selectedResolutionIndex);
        PlayerPrefs.SetInt("selectedControlSchemeIndex", _selectedControlSchemeIndex);
        PlayerPrefs.SetInt("selectedQualityLevel", _selectedQualityLevelIndex);

        // PlayerPrefs has no bool type, so fullscreen is stored as 1 or 0, matching the == 1 test
        // in LoadSettings.
        if (_fullscreen)
        {
            PlayerPrefs.SetInt("fullScreen", 1);
        }
        else
        {
            PlayerPrefs.SetInt("fullScreen", 0);
        }

        //then persist them
        PlayerPrefs.Save();

        // then apply changes
        if (Screen.currentResolution.width != _selectedResolution.width ||
        Screen.currentResolution.height != _selectedResolution.height ||
        _fullscreen != Screen.fullScreen)
        {
            // The resolution call is made only when the size or fullscreen state differs from the
            // current screen.
            Screen.SetResolution(_selectedResolution.width, _selectedResolution.height, _fullscreen);

        }

        // Quality level and volume are applied one frame later, after the resolution call.
        yield return null;
        QualitySettings.currentLevel = (QualityLevel)_selectedQualityLevelIndex;

        AudioListener.volume = _audioVolume;
    }

    private void OnGUI()
    {
        //Whenever menue is not visible, return early
        if (!Visible)
        {
            return;
        }

        GUI.skin = Skin;

        // Recomputed on every pass, so the panel follows the collider's current on-screen
        // position.
        _optionsRect = GUITools.GetRectFromCollider(GUICamera, OptionsCollider);

        GUILayout.BeginArea(_optionsRect);
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();

        DrawVideoOptions();
        DrawAudioOptions();

        // The controls row appears only when ShowControlsDialog is true; it is false by default.
        if (ShowControlsDialog)
        {
            DrawControlsOptions();
        }

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Retour"))
        {
            ShowPreviousMenu();
        }

        if (GUILayout.Button("Sauvegarder"))
        {
            SaveSettings();
        }
        GUILayout.EndHorizontal();


        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndArea();
    }

    public void LoadSettings()
    {

        // A missing key reads as 0.
        _audioVolume = PlayerPrefs.GetFloat("audioVolume");

        // A stored index outside the current list, for example after fewer resolutions are
        // offered, falls back to 0.
        int selectedResolutionIndex = PlayerPrefs.GetInt("selectedResolutionIndex");
        if (selectedResolutionIndex < 0 || selectedResolutionIndex >= _resolutions.Length)
        {
            _selectedResolutionIndex = 0;
        }
        else
        {
            _selectedResolutionIndex = selectedResolutionIndex;
        }

        // The scheme index is range-checked the same way and falls back to 0 when out of range.
        int selectedControlSchemeIndex = PlayerPrefs.GetInt("selectedControlSchemeIndex");
        if (selectedControlSchemeIndex < 0 || selectedControlSchemeIndex >= _controlSchemes.Length)
        {
            _selectedControlSchemeIndex = 0;
        }
        else
        {
            _selectedControlSchemeIndex = selectedControlSchemeIndex;
        }

        if (PlayerPrefs.GetInt("fullScreen") == 1)
        {
            _fullscreen = true;
        }
        else
        {
            _fullscreen = false;
        }

        // Safe to index here because the value was just brought into range.
        _selectedResolution = _resolutions[_selectedResolutionIndex];

        // The stored number becomes the quality index directly; a missing key gives 0.
        _selectedQualityLevel = (QualityLevel)PlayerPrefs.GetInt("selectedQualityLevel");
        _selectedQualityLevelIndex = (int)_selectedQualityLevel;
    }

    /// <summary>
    /// Returns at once, while the coroutine does the work, with quality and volume applied a frame
    /// later.
    /// </summary>
    public void SaveSettings()
    {
        StartCoroutine(ExecuteSaveSettings());
    }
}
