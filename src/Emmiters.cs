using UnityEngine;

/// <summary>
/// Attaches particle jets to the emitter positions computed by BuildLevel; CreateParticles must run
/// after BuildPipes.
/// </summary>
public class Emmiters : MonoBehaviour
{
    // data
    private LevelData level_data;

    // Particle prefabs
    public GameObject pf_particles_white;
    public GameObject pf_particles_black;
    /// <summary>
    /// Jets start half a unit inside the pipe mouth.
    /// </summary>
    private const float EMITTER_OFFSET =  0.5f;

    // Start is called before the first frame update
    void Start()
    {
        level_data = gameObject.GetComponent<LevelData>();
    }

    public void CreateParticles()
    {
        Vector3 position = Vector3.zero;
        // Rotated -90 about x so the jet points up out of a bottom pipe; down is the opposite, for
        // top pipes.
        Quaternion up = Quaternion.Euler(new Vector3(-90, 0, 0));
        Quaternion down = Quaternion.Euler(new Vector3(90, 0, 0));

        for (int i = 0; i < level_data.white_player_data.Length; i++)
        {
            // emitter fan will start here
            position = level_data.white_player_data[i].top_emmiter_position;

            // remove particle offset
            position.y -= EMITTER_OFFSET; 

            // create particles
            level_data.white_player_data[i].top_particles = Instantiate(pf_particles_white, position, down);

            // emitter fan will start here
            position = level_data.white_player_data[i].bottom_emmiter_position;

            // remove particle offset
            position.y += EMITTER_OFFSET; 

            // create particles
            level_data.white_player_data[i].bottom_particles = Instantiate(pf_particles_white, position, up);

        }

        for (int i = 0; i < level_data.black_player_data.Length; i++)
        {
            // emitter fan will start here
            position = level_data.black_player_data[i].top_emmiter_position;

            // remove particle offset
            position.y -= EMITTER_OFFSET; 

            // create particles
            level_data.black_player_data[i].top_particles = Instantiate(pf_particles_black, position, down);


            // emitter fan will start here
            position = level_data.black_player_data[i].bottom_emmiter_position;

            // remove particle offset
            position.y += EMITTER_OFFSET; 

            // create particles
            level_data.black_player_data[i].bottom_particles = Instantiate(pf_particles_black, position, up);
        }
    }
}
