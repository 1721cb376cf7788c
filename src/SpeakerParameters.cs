/*
 * Holds who speaks in a narrative window, with which emotion, and on which side.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeakerParameters
{
    public SpeakerParameters(Speaker spiker, Emotion emotion, bool SpikerIsLeft)
    {
        this.spiker = spiker;
        this.emotion = emotion;
        
        // The constructor stores SpikerIsLeft as side, so true means the left side.
        side = SpikerIsLeft;
    }

    public Speaker spiker { get; set; }
    public Emotion emotion { get; set; }
    public bool side { get; set; }
}
