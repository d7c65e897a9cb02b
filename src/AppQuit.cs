using UnityEngine;
using UnityEngine.InputSystem;

public class AppQuit : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Keyboard.current is null when no keyboard is connected.
        if (Keyboard.current != null && Keyboard.current.escapeKey.wasPressedThisFrame)
        {
            // Application.Quit is ignored in the Editor.
            Application.Quit();
        }
    }
}
