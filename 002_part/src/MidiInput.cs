using UnityEngine;

public class MidiInput : MonoBehaviour
{

    /// <summary>
    /// One wind value per entry for each player; how entries map to keyboards is not set here.
    /// </summary>
    public float[] windPlayer1;

    public float[] windPlayer2;

    public string[] midiKeyboards;
    public int numMidiKeyboards;
}
