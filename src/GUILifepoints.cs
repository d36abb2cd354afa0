/*
 * Draws the player ship's current lifepoints as a text label at a tenth of the screen width and an
 * eighth of its height, on every GUI pass.
 */
using UnityEngine;
using UnityEditorFassade;

public class GUILifepoints : MonoBehaviour {
    void OnGUI() {
        GUI.Label(new Rect(Screen.width / 10, Screen.height / 8, 300, 100), "HullIntegrityPoints: "
            + GameLogicCoreInterface.PlayerInput.GetPlayerShipReference().CurrentLifepoints);
    }
}
