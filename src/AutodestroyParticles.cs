using UnityEngine;

public class AutodestroyParticles : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Fetched every frame; a missing ParticleSystem throws here.
        if (!gameObject.GetComponent<ParticleSystem>().IsAlive())
        {
            // Removes the whole object once every particle has died, including ones emitted after
            // Stop.
            Destroy(gameObject);
        }
    }
}
