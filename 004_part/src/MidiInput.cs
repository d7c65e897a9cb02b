using UnityEngine;

public class MidiInput : MonoBehaviour
{
    // public variables:
    public float[] windPlayer1 = new float[128];
    /// <summary>
    /// Sized 128 to match the MIDI range of 0 to 127 note or controller numbers.
    /// </summary>
    public float[] windPlayer2 = new float[128];
    public string[] midiKeyboards;
    public int numMidiKeyboards;
}
