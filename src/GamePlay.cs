/*
 * Runs the game as a state machine stepped once per FixedUpdate. Boot forgets old references and
 * welcome checks in each player in turn. Title waits for a key, build creates pipes and then
 * particles, and start spawns the players and loops the music. Play turns MIDI wind values into
 * particles and pipe audio until a win flag is set, and game over tears everything down and
 * returns to welcome. Each handler writes next_state, which StatesMachines commits after the
 * handler returns. Input is MidiInput's wind arrays, read by AnyKeyPressed as a rising edge over
 * both players.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Minis;

public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Kept as int in state and next_state and cast back in the switch.
    /// </summary>
    enum STATE {boot, welcome, title, build_lv1, start_lv1, play_lv1, game_over_lv1, new_game}

    // Data Access
    MidiInput midi;
    LevelData level_data;
    BuildLevel level_builder;
    Emmiters emmiters;
    
    public GameObject white_text;
    public GameObject black_text;
    public GameObject white_credits;
    public GameObject black_credits;

    Text w_text;
    Text b_text;

    public GameObject audio_source;
    AudioSource bgm;

    public GameObject win_white;
    public GameObject win_black;

    // States
    int state;
    /// <summary>
    /// Handlers write only next_state; the commit at the end of StatesMachines makes the new state
    /// run on the following FixedUpdate.
    /// </summary>
    int next_state;

    // Substates
    int sub_st;
    /// <summary>
    /// Sub-step counter used only by StWelcome, with the same write-then-commit pattern.
    /// </summary>
    int next_sub_st;
    /// <summary>
    /// Gates ReadInputs; set on every play tick and cleared when a player wins.
    /// </summary>
    bool enable_input;
    /// <summary>
    /// Combined key state seen by the previous AnyKeyPressed call, used for edge detection.
    /// </summary>
    bool key_last;

    // Start is called before the first frame update
    void Start()
    {
        // Access to data scripts
        midi =          gameObject.GetComponent<MidiInput>();
        // All four components are looked up on this same GameObject.
        level_data =    gameObject.GetComponent<LevelData>();
        level_builder = gameObject.GetComponent<BuildLevel>();
        emmiters =      gameObject.GetComponent<Emmiters>();

        w_text = white_text.GetComponent<Text>();
        b_text = black_text.GetComponent<Text>();
        bgm = audio_source.GetComponent<AudioSource>();

        w_text.text = "";
        b_text.text = "";

        white_credits.SetActive(false);
        black_credits.SetActive(false);

        // States initialization
        state = next_state = (int)STATE.boot;

        sub_st = next_sub_st = 0;

        enable_input = false;
        key_last = false;
    }

    void FixedUpdate()
    {
        StatesMachines();
    }


    /// <summary>
    /// STATES MACHINES
    /// </summary>
    void StatesMachines()
    {
        switch(state)
        {
            case (int)STATE.boot:
            StBoot();
            break;

            case (int)STATE.welcome:
            StWelcome();
            break;

            case (int)STATE.title:
            StTitle();
            break;

            case (int)STATE.build_lv1:
            StBuildLv1();
            break;

            case (int)STATE.start_lv1:
            StStartLv1();
            break;

            case (int)STATE.play_lv1:
            StPlayLv1();
            break;

            case (int)STATE.game_over_lv1:
            StGameOverLv1();
            break;

            case (int)STATE.new_game:
            StNewGame();
            break;

            default:
            break;
        }

        // A handler that leaves next_state alone keeps the machine in the same state.
        state = next_state;
    }

    void StBoot()
    {
        // Nulls the pipe references, so BuildLevel.Start must already have allocated the arrays.
        level_data.DefaultData();

        sub_st = next_sub_st = 0;
        next_state = (int)STATE.welcome;
        
    }

    void StWelcome()
    {
        float sum = 0;
        switch(sub_st)
        {
            case 0:
            w_text.text = "PRESS ANY KEY";
            b_text.text = "HOLD ON";
            next_sub_st++;
            break;

            // Waits until player 1 blows into any pipe; any nonzero total counts, negative values
            // included.
            case 1:
            // Check if any pipe is on
            sum = 0.0f;
            for (int i = 0; i < level_data.white_player_data.Length; i++)
            {
                sum += midi.windPlayer1[i];
            }
            if (sum != 0.0f)
            {
                next_sub_st++;
            }
            break;

            // AnyKeyPressed compares against its own previous call, which may be ticks or a whole
            // state earlier. If that call saw no wind, a single breath covers steps 1 and 2; if it
            // saw wind, the player must release and blow again.
            case 2:
            // Check key
            if (AnyKeyPressed()) 
            {
                w_text.text = "HOLD ON";
                b_text.text = "PRESS ANY KEY";
                next_sub_st++;
            }
            else
            {
                break;
            }
            break;

            case 3:
            // Check if any pipe is on
            sum = 0.0f;
            for (int i = 0; i < level_data.white_player_data.Length; i++)
            {
                sum += midi.windPlayer2[i];
            }
            if (sum != 0.0f)
            {
                next_sub_st++;
            }
            break;

            // The AnyKeyPressed call in step 2 returned true, so this step passes only after all
            // wind drops to zero and then rises again.
            case 4:
            // Check key
            if (AnyKeyPressed()) 
            {
                w_text.text = "";
                b_text.text = "";
                // 0xff parks the sub-step; StBoot and StGameOverLv1 reset it to 0 before welcome
                // runs again.
                next_sub_st = 0xff;
                next_state = (int)STATE.title;
            }
            else
            {
                break;
            }
            break;
        }

        sub_st = next_sub_st;
    }

    void StTitle()
    {
        // Texts and credits are reapplied on every tick until a key edge clears them.
        w_text.text = "~ INTERTWINED ~";
        b_text.text = "~ INTERTWINED ~";
        white_credits.SetActive(true);
        black_credits.SetActive(true);

        if (AnyKeyPressed()) 
        {
            w_text.text = "";
            b_text.text = "";
            white_credits.SetActive(false);
            black_credits.SetActive(false);

            next_state = (int)STATE.build_lv1;
        }
    }

    void StBuildLv1()
    {
        // Build pipes
        level_builder.BuildPipes();
        // Must follow BuildPipes, which computes the emitter positions that CreateParticles reads.
        emmiters.CreateParticles();

        w_text.text = "PRESS ANY KEY";
        b_text.text = "PRESS ANY KEY";
        next_state = (int)STATE.start_lv1;
    }

    void StStartLv1()
    {
        // CreatePlayers needs the pipes and walls made in the build state.
        if (AnyKeyPressed()) 
        {
            w_text.text = "";
            b_text.text = "";

            // Create Players
            level_builder.CreatePlayers(0);

            // Audio
            bgm.clip = level_data.bgm;
            bgm.loop = true;
            bgm.Play();
            next_state = (int)STATE.play_lv1;
        }
    }

    void StPlayLv1()
    {
        bool win = false;

        enable_input = true;

        ReadInputs();

        // Check endgame
        Vector3 position = Vector3.zero;
        Quaternion rot = Quaternion.Euler(Vector3.zero);
        // Nothing in this class sets the win flags; if both are set on one tick, both effects
        // spawn and black's texts overwrite white's.
        if (level_data.white_wins)
        {
            w_text.text = "YOU WIN";
            b_text.text = "YOU LOSE";
            position = level_data.white_player.transform.position;
            Instantiate(win_white, position, rot);
            win = true;
        }

        if (level_data.black_wins)
        {
            w_text.text = "YOU LOSE";
            b_text.text = "YOU WIN";
            position = level_data.black_player.transform.position;
            Instantiate(win_black, position, rot);
            win = true;
        }

        if (win)
        {
            enable_input = false;
            // Cleared so the next round does not end on its first play tick.
            level_data.white_wins = false;
            level_data.black_wins = false;
            next_state = (int)STATE.game_over_lv1;
            
            // Silences every emitter and pipe sound, using the same white i and black Length-1-i
            // pairing as ReadInputs.
            for (int i = 0; i < level_data.white_player_data.Length; i++)
            {
                level_data.white_player_data[i].bottom_particles.GetComponent<ParticleSystem>().Stop();
                level_data.black_player_data[level_data.white_player_data.Length - 1 - i].top_particles.GetComponent<ParticleSystem>().Stop();
                level_data.white_player_data[i].bottom_audio.Stop();
            }
            for (int i = 0; i < level_data.black_player_data.Length; i++)
            {
                level_data.black_player_data[i].bottom_particles.GetComponent<ParticleSystem>().Stop();
                level_data.white_player_data[level_data.black_player_data.Length - 1 - i].top_particles.GetComponent<ParticleSystem>().Stop();
                level_data.black_player_data[i].bottom_audio.Stop();
            }

            // Deactivated here and destroyed later by ClearData.
            level_data.white_player.SetActive(false);
            level_data.black_player.SetActive(false);
        
        }
    }

    /// <summary>
    /// On a key edge, stops the music, destroys the round's objects and returns to welcome at
    /// sub-step 0, so both players check in again and BuildPipes reruns with the same array length.
    /// </summary>
    void StGameOverLv1()
    {
        if (AnyKeyPressed()) 
        {
            bgm.Stop();
            level_data.ClearData();
            sub_st = next_sub_st = 0;
            next_state = (int)STATE.welcome;
        }
    }

    /// <summary>
    /// Only samples AnyKeyPressed, which updates key_last, and sets no next state.
    /// </summary>
    void StNewGame()
    {
        if (AnyKeyPressed()) 
        {

        }
    }

    /// <summary>
    /// UTILITIES
    /// </summary>

    void ReadInputs()
    {
        if (!enable_input)
        {
            return;
        }
        // Player 1's value at column i drives white column i's upward bottom emitter and the
        // downward top emitter of black column Length-1-i, which has the same height; with 8
        // columns, i = 0 pairs with black index 7. Only values above 0 count here, while
        // AnyKeyPressed accepts any nonzero value.
        for (int i = 0; i < level_data.white_player_data.Length; i++)
        {
            if (midi.windPlayer1[i] > 0)
            {
                level_data.white_player_data[i].bottom_particles.GetComponent<ParticleSystem>().Play();
                level_data.black_player_data[level_data.white_player_data.Length - 1 - i].top_particles.GetComponent<ParticleSystem>().Play();
                // Started only when silent, so a held note does not restart the clip every tick.
                if (!level_data.white_player_data[i].bottom_audio.isPlaying) 
                { 
                    level_data.white_player_data[i].bottom_audio.Play();
                }
            }
            else
            {
                level_data.white_player_data[i].bottom_particles.GetComponent<ParticleSystem>().Stop();
                level_data.black_player_data[level_data.white_player_data.Length - 1 - i].top_particles.GetComponent<ParticleSystem>().Stop();
                level_data.white_player_data[i].bottom_audio.Stop();
            }
        }

        for (int i = 0; i < level_data.black_player_data.Length; i++)
        {
            if (midi.windPlayer2[i] > 0)
            {
                level_data.black_player_data[i].bottom_particles.GetComponent<ParticleSystem>().Play();
                level_data.white_player_data[level_data.black_player_data.Length - 1 - i].top_particles.GetComponent<ParticleSystem>().Play();
                if (!level_data.black_player_data[i].bottom_audio.isPlaying) 
                { 
                    level_data.black_player_data[i].bottom_audio.Play();
                }
            }
            else
            {
                level_data.black_player_data[i].bottom_particles.GetComponent<ParticleSystem>().Stop();
                level_data.white_player_data[level_data.black_player_data.Length - 1 - i].top_particles.GetComponent<ParticleSystem>().Stop();
                level_data.black_player_data[i].bottom_audio.Stop();
            }
        }
    }

    /// <summary>
    /// Sums both players' wind and returns true only on a rising edge; totals of 0, 0.5, 0.7 and 0
    /// on successive calls give false, true, false, false.
    /// </summary>
    bool AnyKeyPressed()
    {
        float sum = 0.0f;
        bool key = false;

        for (int i = 0; i < level_data.white_player_data.Length; i++)
        {
            sum += midi.windPlayer1[i];
        }
        for (int i = 0; i < level_data.black_player_data.Length; i++)
        {
            sum += midi.windPlayer2[i];
        }

        if (sum != 0.0f)
        {
            key = true;
        }

        bool ret = key & !key_last;
        key_last = key;

        return (ret);
    }
}
