/*
 * Lays out the playing field for two mirrored players. Start fetches the LevelData on the same
 * object and sizes both pipe arrays. BuildPipes then spawns a top and a bottom pipe per column for
 * each player, records each pipe, its AudioSource and the emitter point facing the gap, places
 * four walls and hands out clips. CreatePlayers spawns the players next to those pipes. Start must
 * run before BuildPipes, and BuildPipes before CreatePlayers, which reads the pipe positions and
 * wall references that BuildPipes stores.
 */
using UnityEngine;

public class BuildLevel : MonoBehaviour
{
    /// <summary>
    /// Vertical offset of each pipe centre from its player's anchor, up for the top pipe and down
    /// for the bottom one, so the two centres of a column sit 6.4 apart.
    /// </summary>
    private const float APERTURE_SIZE =  3.2f;
    /// <summary>
    /// Bound of a random shift applied equally to both pipes of a column, which moves the gap up or
    /// down without changing its size.
    /// </summary>
    private const float MAX_VARIATION =  0.8f;
    private const float PIPE_WIDTH    =  1f;

    private LevelData level_data;
    /// <summary>
    /// Column count per player; BuildPipes reads level_data.audio_clip at every index below it, and
    /// CreatePlayers reads column 1.
    /// </summary>
    public int number_of_pipes;
    /// <summary>
    /// Anchors that each player's columns are centred on horizontally and offset from vertically.
    /// </summary>
    public GameObject white_position;
    public GameObject black_position;
    public Material   white_material;
    public Material   black_material;
    public GameObject pipe_prefab;
    public GameObject player_white;
    public GameObject player_black;
    public GameObject wall;

    // Start is called before the first frame update
    void Start()
    {
        // Get level data
        level_data = gameObject.GetComponent<LevelData>();

        // Reallocate arrays
        level_data.white_player_data = new LevelData.PipeDataStruct[number_of_pipes];
        // Filled only by BuildPipes, so the length set here fixes the column count for every later
        // round.
        level_data.black_player_data = new LevelData.PipeDataStruct[number_of_pipes];
    }

    // Public signal to create pipes
    public void BuildPipes()
    {
        Vector3     position         = Vector3.zero;
        Vector3     black_pos        = Vector3.zero;
        Quaternion  rot              = Quaternion.Euler(Vector3.zero);
        Vector3     tmp              = Vector3.zero;

        float       variation        = 0;
        GameObject  pipe_instance    = null;

        float width = 0;

        // Create pipes and fill level data
        for (int i = 0; i < number_of_pipes; i++)
        {
            // One draw per column, shared by white column i and the black column built in the same
            // step, so both players get the same heights in mirrored order.
            variation = Random.Range(-MAX_VARIATION, MAX_VARIATION);


            // Calculate Top white pipe instance
            position  = white_position.transform.position;
            black_pos = black_position.transform.position; 
            // With 8 pipes, width is 8 / 2 * 1 - 0.5 = 3.5, so white runs from anchor - 3.5 at i =
            // 0 to anchor + 3.5 at i = 7, and black runs the other way.
            width     = number_of_pipes / 2.0f * PIPE_WIDTH - 0.5f; 
            position.x -= width - i * PIPE_WIDTH;
            black_pos.x += width - i * PIPE_WIDTH;



            position.y += APERTURE_SIZE;
            black_pos.y += APERTURE_SIZE;
            position.y += variation;
            black_pos.y += variation;

            // Instantiate pipe
            pipe_instance = Instantiate(pipe_prefab, position, rot);

            // Inherit material property
            pipe_instance.GetComponent<Renderer>().material = white_material;

            // Fill white level data 
            level_data.white_player_data[i].top_pipe  =    pipe_instance;
            level_data.white_player_data[i].top_audio =    pipe_instance.GetComponent<AudioSource>();

        

            // Calculate emitter position
            tmp = pipe_instance.transform.position;
            // Bounds are in world space, so subtracting half the height puts the emitter on the
            // top pipe's lower face, the edge toward the gap.
            tmp.y -= pipe_instance.GetComponent<Renderer>().bounds.size.y/2;

            // Fill pipe data with emitter position
            level_data.white_player_data[i].top_emmiter_position = tmp;




            // Instantiate black top pipe instance
            pipe_instance = Instantiate(pipe_prefab, black_pos, rot);

            // Inherit material property
            pipe_instance.GetComponent<Renderer>().material = black_material;
            
            // Fill black level data 
            level_data.black_player_data[number_of_pipes-1 - i].top_pipe = pipe_instance;
            // Stored at the reversed index because black columns are built right to left, which
            // leaves both arrays ordered left to right in world x; black index number_of_pipes-1-i
            // shares the variation of white index i.
            level_data.black_player_data[number_of_pipes-1 - i].top_audio =    pipe_instance.GetComponent<AudioSource>();

            // Calculate emitter position
            tmp = pipe_instance.transform.position;
            tmp.y -= pipe_instance.GetComponent<Renderer>().bounds.size.y/2;

            // Fill pipe data with emitter position
            level_data.black_player_data[number_of_pipes-1 - i].top_emmiter_position = tmp;

            

            // Calculate bot white pipe instance
            position.y = white_position.transform.position.y;
            // Reset to the anchor height first, since position.y still carries the top pipe's
            // offset.
            black_pos.y = black_position.transform.position.y;
            
            position.y -= APERTURE_SIZE;
            black_pos.y -= APERTURE_SIZE;

            position.y += variation;
            black_pos.y += variation;
            


            // Instantiate pipe
            pipe_instance = Instantiate(pipe_prefab, position, rot);
            
            // Inherit material property
            pipe_instance.GetComponent<Renderer>().material = white_material;

            // Fill white level data 
            level_data.white_player_data[i].bottom_pipe =   pipe_instance;
            level_data.white_player_data[i].bottom_audio = pipe_instance.GetComponent<AudioSource>();
            // Calculate emitter position
            tmp = pipe_instance.transform.position;
            // The bottom pipe's emitter sits on its upper face, again the edge toward the gap.
            tmp.y += pipe_instance.GetComponent<Renderer>().bounds.size.y/2;

            // Fill pipe data with emitter position
            level_data.white_player_data[i].bottom_emmiter_position = tmp;


            // Instantiate black bot pipe instance
            pipe_instance = Instantiate(pipe_prefab, black_pos, rot);
            
            // Inherit material property
            pipe_instance.GetComponent<Renderer>().material = black_material;
            
            // Fill black level data 
            level_data.black_player_data[number_of_pipes-1 - i].bottom_pipe =   pipe_instance;
            level_data.black_player_data[number_of_pipes-1 - i].bottom_audio =  pipe_instance.GetComponent<AudioSource>();
            
            // Calculate emitter position
            tmp = pipe_instance.transform.position;
            tmp.y += pipe_instance.GetComponent<Renderer>().bounds.size.y/2;

            // Fill pipe data with emitter position
            level_data.black_player_data[number_of_pipes-1 - i].bottom_emmiter_position = tmp;
        }

        tmp = Vector3.zero;
        // Create walls
        tmp = level_data.white_player_data[0].bottom_pipe.transform.position;
        tmp.y =0;
        tmp.x -= 1;
        level_data.walls.white_left = Instantiate(wall, tmp, rot);
        tmp =  level_data.white_player_data[number_of_pipes - 1].bottom_pipe.transform.position;
        tmp.y =0;

        tmp.x += 1;
        level_data.walls.white_right = Instantiate(wall, tmp, rot);


        // Index 0 is the leftmost black column because of the reversed storage, so the left wall
        // still lands on the left.
        tmp = level_data.black_player_data[0].bottom_pipe.transform.position;
        tmp.x -= 1;
        tmp.y =0;
        level_data.walls.black_left = Instantiate(wall, tmp, rot);
        tmp = level_data.black_player_data[number_of_pipes - 1].bottom_pipe.transform.position;
        tmp.x += 1;

        tmp.y =0;
        level_data.walls.black_right = Instantiate(wall, tmp, rot);

        // Columns at the same index share clip k, so both players' leftmost columns get
        // audio_clip[0].
        for (int k = 0; k < number_of_pipes; k++)
        {
            level_data.white_player_data[k].top_audio.clip = level_data.audio_clip[k];
            level_data.black_player_data[k].top_audio.clip = level_data.audio_clip[k];
            level_data.white_player_data[k].bottom_audio.clip = level_data.audio_clip[k];
            level_data.black_player_data[k].bottom_audio.clip = level_data.audio_clip[k];
        }
    }



    /// <summary>
    /// Only mode 0 spawns anything; modes 1 and 2, and any other value, change nothing.
    /// </summary>
    public void CreatePlayers(int mode)
    {
        Vector3 position = Vector3.zero;
        Quaternion rot = Quaternion.Euler(new Vector3(0, 0, 90));

        switch(mode)
        {
            case 0:
            {
                                // Create endless player
                position = level_data.white_player_data[1].bottom_pipe.transform.position;
                // Half a column left of column 1, which with PIPE_WIDTH 1 is midway between
                // columns 0 and 1.
                position.x -= 0.5f;
                position.y = 0;
                level_data.white_player = Instantiate(player_white, position, rot);
                level_data.white_player.name = "P1";

                level_data.walls.white_left.GetComponent<WallBehavior>().SetMode(0);
                level_data.walls.white_right.GetComponent<WallBehavior>().SetMode(1);

                position = level_data.black_player_data[1].bottom_pipe.transform.position;
                position.x -= 0.5f;
                position.y = 0;
                level_data.black_player = Instantiate(player_black, position, rot);
                level_data.black_player.name = "P2";

                level_data.walls.black_left.GetComponent<WallBehavior>().SetMode(0);
                level_data.walls.black_right.GetComponent<WallBehavior>().SetMode(1);

            }
            break;

            case 1:
            {

            }
            break;

            case 2:
            {

            }
            break;
        }






    }
}
