using UnityEngine;

/// <summary>
/// Holds the light and dark particle prefabs.
/// </summary>
public class Emmiters : MonoBehaviour
{
    public GameObject pf_particles_white;
    public GameObject pf_particles_black;
}
