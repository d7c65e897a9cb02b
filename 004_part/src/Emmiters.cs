using UnityEngine;

public class Emmiters : MonoBehaviour
{
    public GameObject pf_particles_white, pf_particles_black;

    /// <summary>
    /// Nothing is instantiated yet, so the particle prefabs are not used.
    /// </summary>
    public void CreateParticles() {
 
    }
}
