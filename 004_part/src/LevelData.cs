using UnityEngine;

public class LevelData : MonoBehaviour
{
    /// <summary>
    /// Each entry pairs a top and bottom pipe with its own emitter position, particles and audio
    /// source.
    /// </summary>
    public struct PipeDataStruct {
        public GameObject top_pipe;
        public GameObject bottom_pipe;
        public Vector3 top_emmiter_position;
        public Vector3 bottom_emmiter_position;
        public GameObject top_particles;
        public GameObject bottom_particles;
        public AudioSource top_audio;
        public AudioSource bottom_audio;
        
    }

    /// <summary>
    /// Hidden from the Inspector so these arrays are filled at runtime rather than set in the
    /// scene.
    /// </summary>
    [HideInInspector]
    public PipeDataStruct[] white_player_data;
    [HideInInspector]
    public PipeDataStruct[] black_player_data;
    
    [HideInInspector]
    public GameObject white_player;
    [HideInInspector]
    public GameObject black_player;

    public struct WallsStruct {
        public GameObject white_left;
        public GameObject white_right;       
        public GameObject black_left;
        public GameObject black_right;        
    }
    [HideInInspector]
    public WallsStruct walls;


    public AudioClip[] audio_clip;
    public AudioClip bgm;

    /// <summary>
    /// Two separate flags, so both or neither can be true at once; nothing here keeps them
    /// exclusive.
    /// </summary>
    [HideInInspector]
    public bool white_wins, black_wins;

    public void DefaultData() {

    }

    public void ClearData() {

    }
}
