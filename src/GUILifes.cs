/*
 * Shows remaining lives as a row of icon instances parented to the GUI camera, driven by two
 * messages. "GUIInitializeLifes" destroys any previous icons and spawns one per life, each shifted
 * left by DistanceBetweenLifeIcons. "GUIUpdateLifes" then fades icons in or out to match the
 * count, so it relies on the initialize message having built the list first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEditorFassade;

public class GUILifes : MonoBehaviour {

    public Transform LifeIconPrefab;

    public float DistanceBetweenLifeIcons = 1f;

    /// <summary>
    /// Scales the anchor point: x and z scale the quarter-screen x and y, and y scales the camera
    /// height used as depth.
    /// </summary>
    public Vector3 positionModifier = Vector3.one;

    private Vector3 _lifepointsDisplayPosition;
    private List<FadeObject> _lifeIcons;

	
    private void OnEnable() {
        Messenger<int, Camera>.AddListener("GUIInitializeLifes", InitalizeLifesDisplay);
        Messenger<int>.AddListener("GUIUpdateLifes", UpdateLifesDisplay);

    }
	
    private void OnDisable() {
		Messenger<int, Camera>.RemoveListener("GUIInitializeLifes", InitalizeLifesDisplay);
        Messenger<int>.RemoveListener("GUIUpdateLifes", UpdateLifesDisplay);
    }

    private void InitalizeLifesDisplay(int numberOfLifes, Camera guiCamera) {

        // The integer division happens before the conversion to float.
        float fourthOfScreenHeight = Screen.height / 4;
        float fourthOfScreenWidth = Screen.width / 4;

        if (_lifeIcons == null) {
            _lifeIcons = new List<FadeObject>();
        }
        else {
            //Remove all old icons.
            foreach (FadeObject obj in _lifeIcons) {
                Destroy(obj.gameObject);
            }
            _lifeIcons.Clear();
        }
        

        // With the default modifier on an 800x600 screen, the screen point is (200, 150, camera
        // height), turned into a world position by the GUI camera.
        _lifepointsDisplayPosition = guiCamera.ScreenToWorldPoint(new Vector3(fourthOfScreenWidth * positionModifier.x, fourthOfScreenHeight * positionModifier.z, guiCamera.transform.position.y * positionModifier.y));
        for (int i = 0; i < numberOfLifes; i++) {
            // Icon i sits i spacings left of the anchor, so the first life is rightmost.
            Transform lifeIcon = Instantiate(LifeIconPrefab, _lifepointsDisplayPosition + (Vector3.left * i * DistanceBetweenLifeIcons), LifeIconPrefab.rotation) as Transform;
            _lifeIcons.Add(lifeIcon.GetComponent<FadeObject>());
            lifeIcon.parent = guiCamera.transform;
        }
    }

    private void UpdateLifesDisplay(int remainingLifes) {
        // Icons at index remainingLifes and above fade out and the rest fade in; with 3 icons and
        // 1 life left, indices 2 and 1 fade out and 0 fades in. A count of 0 or less fades all
        // out, and a count at or above the icon count fades all in.
        int i = _lifeIcons.Count - 1;
        //Fade-out remaining lifes
        for (; i > remainingLifes - 1; i--) {
            _lifeIcons[i].FadeOut();
        }
        //Keep remaining lifes
        for (; i >= 0; i--) {
            _lifeIcons[i].FadeIn();
        }
    }
}
