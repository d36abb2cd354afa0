/*
 * Draws the player ship's current heat level as a text label near the top-left of the screen,
 * adding a warning while the ship is overheated. The overheated flag is set by the heat-limit
 * message and cleared both by the back-to-normal message and by a level change.
 */
using UnityEngine;
using UnityEditorFassade;

public class GUIHeat : MonoBehaviour {

    private bool _overheated;


	private void OnEnable() {
		Messenger.AddListener("LevelChanged", HeatBackToNormalEventHandler);
		Messenger.AddListener("PlayerShipHeatLimitExceeded", HeatlimitExceededEventHandler);
		Messenger.AddListener("PlayerShipHeatBackToNormal", HeatBackToNormalEventHandler);
	}

	private void OnDisable() {
		Messenger.RemoveListener("LevelChanged", HeatBackToNormalEventHandler);
		Messenger.RemoveListener("PlayerShipHeatLimitExceeded", HeatlimitExceededEventHandler);
		Messenger.RemoveListener("PlayerShipHeatBackToNormal", HeatBackToNormalEventHandler);
	}

    void Start() {
    }

    private void HeatBackToNormalEventHandler() {
        _overheated = false;
    }

    private void HeatlimitExceededEventHandler() {
        _overheated = true;
    }

    private void OnGUI() {
        string heatLevelString = "HeatLevel: " + GameLogicCoreInterface.PlayerInput.GetPlayerShipReference().HeatLevel;

        if (_overheated)
            heatLevelString += " !!!HEAT LIMIT EXCEEDED!!!";

        // The label sits at a tenth of the screen width and height; on 1920x1080 that is (192,
        // 108), sized 300x100.
        GUI.Label(new Rect(Screen.width / 10, Screen.height / 10, 300, 100), heatLevelString);

    }
}
