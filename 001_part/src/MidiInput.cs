using UnityEngine;

public class MidiInput : MonoBehaviour
{
    // aquí se guardarán mis teclados midi
    public float[] windPlayer1;
    /// <summary>
    /// Wind readings for the second player, kept apart from the first.
    /// </summary>
    public float[] windPlayer2;
    public string[] midiKeyboards;
    public int numMidiKeyboards;
}
