using UnityEngine;

public class LevelData : MonoBehaviour
{
    /// <summary>
    /// Per-pipe data for each side, one entry per top and bottom pipe pair.
    /// </summary>
    public PipeDataStruct[] white_player_data;
    public PipeDataStruct[] black_player_data;

    public GameObject white_player;
    public GameObject black_player;
    
    /// <summary>
    /// Links a pipe pair to its emitter positions and the particle objects they use.
    /// </summary>
    public struct PipeDataStruct
    {
        public GameObject top_pipe;
        public GameObject bottom_pipe;

        public Vector3 top_emmiter_position;
        public Vector3 bottom_emmiter_position;

        public GameObject top_particles;
        public GameObject bottom_particles;
    }
}
