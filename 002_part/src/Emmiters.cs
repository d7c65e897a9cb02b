using UnityEngine;

public class Emmiters : MonoBehaviour
{

    /// <summary>
    /// Particle prefabs, one per side, so white and black emitters can be told apart by their
    /// effects.
    /// </summary>
    public GameObject pf_particles_white, pf_particles_black;
}
