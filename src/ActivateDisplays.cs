/*
 * Activates every attached display beyond the primary one, index zero, on Awake.
 */
using UnityEngine;

public class ActivateDisplays : MonoBehaviour
{
    void Awake()
    {
        for (int i = 1; i < Display.displays.Length; i++)
        {
            Display.displays[i].Activate();
        }
    }
}
