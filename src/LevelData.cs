/*
 * Holds the state the other scripts on this GameObject share: one record per pipe column for each
 * player, the four walls, both player objects, the audio clips and the win flags. BuildLevel
 * allocates and fills the column arrays, Emmiters adds the particle objects, and GamePlay reads
 * all of it. DefaultData only forgets references, while ClearData also destroys the objects behind
 * them.
 */
using UnityEngine;

public class LevelData : MonoBehaviour
{
    // Data for every pipe
    public struct PipeDataStruct
    {
        /// <summary>
        /// A struct, so callers write fields through the array element, as in
        /// white_player_data[i].top_pipe = x; changing a local copy would leave the array
        /// unchanged.
        /// </summary>
        public GameObject top_pipe;
        public GameObject bottom_pipe;
        // Offset to instantiate paticle emitters
        public Vector3 top_emmiter_position;
        public Vector3 bottom_emmiter_position;
        // Particles
        public GameObject top_particles;
        public GameObject bottom_particles;
        //Audio
        public AudioSource top_audio;
        public AudioSource bottom_audio;
    }

    public struct WallsStruct
    {
        /// <summary>
        /// Walls one unit beyond each player's outermost columns.
        /// </summary>
        public GameObject white_left;
        public GameObject white_right;
        public GameObject black_left;
        public GameObject black_right;
    }



    // Arrays internally in level data, will be accessed from level builder
    [HideInInspector]
    public PipeDataStruct[] white_player_data;
    /// <summary>
    /// Both arrays run left to right in world x; black index Length-1-i was built in the same step
    /// as white index i and has the same height.
    /// </summary>
    [HideInInspector]
    public PipeDataStruct[] black_player_data;

    // Player object
    [HideInInspector]
    public GameObject white_player;
    [HideInInspector]
    public GameObject black_player;

    // Walls instances
    [HideInInspector]
    public WallsStruct        walls;

    /// <summary>
    /// Indexed by column; BuildPipes reads one clip per column, so it needs at least that many
    /// entries.
    /// </summary>
    public AudioClip[] audio_clip;
    public AudioClip bgm;



    // Game status
    [HideInInspector]
    public bool white_wins;
    /// <summary>
    /// Read and cleared by GamePlay during play.
    /// </summary>
    [HideInInspector]
    public bool black_wins;


    public void DefaultData()
    {
        // Used at boot and forgets references without destroying anything; emitter positions and
        // player references are kept, and both arrays must already be allocated.
        for(int i = 0; i < white_player_data.Length; i++)
        {
            white_player_data[i].bottom_audio = null;
            white_player_data[i].top_audio = null;

            white_player_data[i].bottom_particles = null;
            white_player_data[i].top_particles = null;
          
            white_player_data[i].bottom_pipe = null;
            white_player_data[i].top_pipe = null;
        }   
        for(int i = 0; i < black_player_data.Length; i++)
        {
            black_player_data[i].bottom_audio = null;
            black_player_data[i].top_audio = null;

            black_player_data[i].bottom_particles = null;
            black_player_data[i].top_particles = null;
          
            black_player_data[i].bottom_pipe = null;
            black_player_data[i].top_pipe = null;
        }

        walls.black_left = null;
        walls.black_right = null;
        walls.white_left = null;
        walls.white_right = null;
    }


    // Clears all ressources
    public void ClearData()
    {
        // Destroys each object still referenced and nulls its slot, so a second call finds only
        // nulls. Audio references are only nulled, since those components live on the pipes
        // destroyed below. Emitter positions stay until BuildPipes overwrites them.
        for (int i = 0; i < white_player_data.Length; i++) 
        {  
            white_player_data[i].bottom_audio = null; 
            white_player_data[i].top_audio = null; 
            if (white_player_data[i].bottom_particles != null) 
            { 
                Destroy(white_player_data[i].bottom_particles); 
                white_player_data[i].bottom_particles = null; 
            } 
            if (white_player_data[i].top_particles != null) 
            { 
                Destroy(white_player_data[i].top_particles); 
                white_player_data[i].top_particles = null; 
            } 
            if (white_player_data[i].bottom_pipe != null) 
            { 
                Destroy(white_player_data[i].bottom_pipe); 
                white_player_data[i].bottom_pipe = null; 
            } 
            if (white_player_data[i].top_pipe != null) 
            { 
                Destroy(white_player_data[i].top_pipe); 
                white_player_data[i].top_pipe = null; 
            } 
        } 
        for (int i = 0; i < black_player_data.Length; i++) 
        { 
            black_player_data[i].bottom_audio = null; 
            black_player_data[i].top_audio = null; 
            if (black_player_data[i].bottom_particles != null) 
            { 
                Destroy(black_player_data[i].bottom_particles); 
                black_player_data[i].bottom_particles = null; 
            } 
            if (black_player_data[i].top_particles != null) 
            { 
                Destroy(black_player_data[i].top_particles); 
                black_player_data[i].top_particles = null; 
            } 
            if (black_player_data[i].bottom_pipe != null) 
            { 
                Destroy(black_player_data[i].bottom_pipe); 
                black_player_data[i].bottom_pipe = null; 
            } 
            if (black_player_data[i].top_pipe != null) 
            { 
                Destroy(black_player_data[i].top_pipe); 
                black_player_data[i].top_pipe = null; 
            } 
        } 
 
        // The players were deactivated by GamePlay when the round ended and are destroyed here
        // like any other object.
        if (white_player != null) 
        { 
            Destroy(white_player); 
            white_player = null; 
        } 
        if (black_player != null) 
        { 
            Destroy(black_player); 
            black_player = null; 
        } 
        if (walls.black_left != null) 
        { 
            Destroy(walls.black_left); 
            walls.black_left = null; 
        } 
        if (walls.black_right != null) 
        { 
            Destroy(walls.black_right); 
            walls.black_right = null; 
        } 
        if (walls.white_left != null) 
        { 
            Destroy(walls.white_left); 
            walls.white_left = null; 
        } 
        if (walls.white_right != null) 
        { 
            Destroy(walls.white_right); 
            walls.white_right = null; 
        } 
    }

}
