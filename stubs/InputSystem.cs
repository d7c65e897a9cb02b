// Stand-in for Unity's Input System (UnityEngine.InputSystem), which can't be had here: a keyboard
// whose Escape key a caller presses for one frame, and devices that a caller adds, which stay listed.
namespace UnityEngine.InputSystem
{
    public enum InputDeviceChange
    {
        Added
    }

    public struct InputDeviceDescription
    {
        public string product;
    }

    public class InputDevice
    {
        public InputDeviceDescription description;
    }

    public static class InputSystem
    {
        public static event System.Action<InputDevice, InputDeviceChange> onDeviceChange;
        public static System.Collections.Generic.List<InputDevice> devices { get; private set; } = new System.Collections.Generic.List<InputDevice>();

        public static void AddDevice(InputDevice device)
        {
            devices.Add(device);
            onDeviceChange?.Invoke(device, InputDeviceChange.Added);
        }

        // A new scene starts with no listeners, no devices and a fresh keyboard
        internal static void Reset()
        {
            onDeviceChange = null;
            devices = new System.Collections.Generic.List<InputDevice>();
            Keyboard.current = new Keyboard();
        }
    }

    public class KeyControl
    {
        int pressed_frame = -1;

        public bool wasPressedThisFrame => pressed_frame == Time.frameCount;

        // Pressed for the frame that runs next
        public void Press()
        {
            pressed_frame = Time.frameCount;
        }
    }

    public class Keyboard
    {
        public static Keyboard current { get; internal set; }
        public KeyControl escapeKey = new KeyControl();
    }
}
