using UnityEngine;
using UnityEditorFassade;

/// <summary>
/// Lights one ring per equal share of the maximum heat and makes all rings blink once heat goes
/// over the maximum.
/// </summary>
public class GUIHeatIndicatorRing : MonoBehaviour {

    private bool overheated;
    public FadeObject[] Rings;

   
    void Start() {
        foreach (FadeObject ring in Rings)
            ring.FadeOut();
    }

    void LateUpdate()
    {
		int heatLevel = (int)GameLogicCoreInterface.PlayerInput.GetPlayerShipReference().HeatLevel;
        int maxHeatLevel = (int)GameLogicCoreInterface.PlayerInput.GetPlayerShipReference().MaxHeatLevel;
        
        if(heatLevel > maxHeatLevel)
        {
            // Blinking starts only when heat first goes over the maximum, not again on every
            // frame.
            if(!overheated) { 
                overheated = true;
                //We made it this far and still aren't red? BLINK THEM INTO SUBMISSION!
                foreach (FadeObject ring in Rings)
                    ring.StartBlinking();
            }

            return;
        }
        else
        {
            overheated = false;
        }
        
        //arbitrarily cut MaxHeat into one segment per ring and light up a ring for each segment.

        int ticksToDisplay;

        if (heatLevel > 0)
        {
            ticksToDisplay = heatLevel * Rings.Length / maxHeatLevel;
        }
        else
        {
            ticksToDisplay = 0;
        }

        for (int i = 0; i < ticksToDisplay; i++)
            Rings[i].FadeIn();

        // All rings beyond the lit count are faded out, counting down from the last ring.
        for (int i = 0; i < Rings.Length - ticksToDisplay; i++)
            Rings[Rings.Length - 1 - i].FadeOut();
    }

}
