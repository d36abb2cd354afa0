/*
 * Spawns a multiplier item at the scored position whenever the score combo reports new points with
 * a multiplier above 1. It subscribes to the score's event on enable and unsubscribes on disable.
 * Each spawned item's multiplier is set right after it is instantiated.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEditorFassade;

public class GUIMultiplierHandler : MonoBehaviour
{
    private List<GUIPointsMultiplier> _activePointsMultiplier;
    public Transform ScoreComboItem;

    void Start()
    {
        _activePointsMultiplier = new List<GUIPointsMultiplier>();
    }

    private void OnEnable()
    {
        GameLogicCoreInterface.Score.ScoreComboNewPointsAdded += ScoreComboNewPointsAddedEventHandler;
    }

    private void OnDisable()
    {
        GameLogicCoreInterface.Score.ScoreComboNewPointsAdded -= ScoreComboNewPointsAddedEventHandler;
    }

    private void GUIPointsDestroyedEventHandler(GUIPointsMultiplier sender, GUIPointsDestroyedEventArgs e)
    {
        _activePointsMultiplier.Remove(sender);
    }

    private void ScoreComboNewPointsAddedEventHandler(object sender, ScoreComboEventArgs e)
    {
        // A multiplier of 1 or less spawns nothing.
        if (e.Multiplier <= 1)
        {
            return;
        }

        Transform scoreComboItem = (Transform)Instantiate(ScoreComboItem, e.Position, ScoreComboItem.rotation);
        GUIPointsMultiplier guiPointsMultiplier = scoreComboItem.GetComponent<GUIPointsMultiplier>();
        guiPointsMultiplier.Multiplier = e.Multiplier;
    }


}
