// Stand-in for the Minis MIDI package, which can't be had here: a MIDI device whose keys a caller
// presses and releases, raising the note events that a real keyboard would.
using UnityEngine.InputSystem;

namespace Minis
{
    public class MidiDevice : InputDevice
    {
        public event System.Action<MidiNoteControl, float> onWillNoteOn;
        public event System.Action<MidiNoteControl> onWillNoteOff;

        public MidiDevice(string product)
        {
            description.product = product;
        }

        // A key by its short name, such as "C#3"
        public void PressKey(string short_name, float velocity)
        {
            onWillNoteOn?.Invoke(new MidiNoteControl(this, short_name), velocity);
        }

        public void ReleaseKey(string short_name)
        {
            onWillNoteOff?.Invoke(new MidiNoteControl(this, short_name));
        }
    }

    public class MidiNoteControl
    {
        public MidiDevice device { get; }
        public string shortDisplayName { get; }

        public MidiNoteControl(MidiDevice device, string short_name)
        {
            this.device = device;
            shortDisplayName = short_name;
        }
    }
}
