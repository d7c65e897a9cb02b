/*
 * Builds the scene that the game's scripts run in. It creates an App object with ActivateDisplays
 * and AppQuit, and a Main object with MidiInput, LevelData, BuildLevel, Emmiters and GamePlay. It
 * then fills those scripts' public fields with named clips, materials, anchors, prefabs, texts and
 * a music source. All of this happens in the constructor before any frame runs, and Awake is only
 * called at the first RunFrame, so the scripts find their fields already set. MidiKeyboard creates
 * numbered MIDI devices on demand for playing notes.
 */
using System.Collections.Generic;
using Minis;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the game's scene and prefabs would hold, with blank placeholders for art and sound.
/// </summary>
public class GameScene
{
    // The keys of the pipe columns, whose notes name the placeholder clips
    static readonly string[] notes = { "C#3", "D#3", "F#3", "G#3", "A#3", "C#4", "D#4", "F#4" };

    /// <summary>
    /// Must be initialised before main: field initialisers run in order, and Scene's constructor
    /// makes this the active scene that every new GameObject joins.
    /// </summary>
    public Scene scene = new Scene();
    public GameObject main = new GameObject("Main");
    public Text white_text;
    public Text black_text;
    Dictionary<int, MidiDevice> keyboards = new Dictionary<int, MidiDevice>();

    public GameScene()
    {
        // Set after the scene exists, because Scene's constructor resets the displays to a single
        // active one; this adds a second, inactive display.
        Display.displays = new Display[] { new Display(true), new Display() };
        GameObject app = new GameObject("App");
        app.AddComponent<ActivateDisplays>();
        app.AddComponent<AppQuit>();

        main.AddComponent<MidiInput>();
        LevelData level_data = main.AddComponent<LevelData>();
        BuildLevel build_level = main.AddComponent<BuildLevel>();
        Emmiters emmiters = main.AddComponent<Emmiters>();
        GamePlay game_play = main.AddComponent<GamePlay>();

        level_data.audio_clip = new AudioClip[notes.Length];
        for (int i = 0; i < notes.Length; i++)
        {
            level_data.audio_clip[i] = new AudioClip { name = "note " + notes[i] };
        }
        level_data.bgm = new AudioClip { name = "bgm" };

        build_level.number_of_pipes = notes.Length;
        build_level.white_position = new GameObject("WhiteAnchor");
        build_level.white_position.transform.position = new Vector3(-6, 0, 0);
        build_level.black_position = new GameObject("BlackAnchor");
        build_level.black_position.transform.position = new Vector3(6, 0, 0);
        build_level.white_material = new Material { name = "white" };
        build_level.black_material = new Material { name = "black" };

        // Prefabs stay out of the scene, so they get no Awake or Update and GameObject.Find never
        // returns them; only their Instantiate copies take part.
        build_level.pipe_prefab = scene.CreatePrefab("Pipe");
        build_level.pipe_prefab.AddComponent<Renderer>().bounds.size = new Vector3(1, 4, 1);
        build_level.pipe_prefab.AddComponent<AudioSource>();

        build_level.wall = scene.CreatePrefab("Wall");
        Collider wall_collider = build_level.wall.AddComponent<Collider>();
        // An overlap is reported only when one collider is a trigger and one of the two objects
        // has a Rigidbody; the wall supplies the trigger and the players supply the Rigidbody.
        wall_collider.isTrigger = true;
        wall_collider.size = new Vector3(1, 20, 1);
        build_level.wall.AddComponent<WallBehavior>();

        build_level.player_white = Player("PlayerWhite");
        build_level.player_black = Player("PlayerBlack");

        emmiters.pf_particles_white = Particles("JetWhite", true, 0);
        emmiters.pf_particles_black = Particles("JetBlack", true, 0);

        game_play.white_text = new GameObject("WhiteText");
        white_text = game_play.white_text.AddComponent<Text>();
        game_play.black_text = new GameObject("BlackText");
        black_text = game_play.black_text.AddComponent<Text>();
        game_play.white_credits = new GameObject("WhiteCredits");
        game_play.black_credits = new GameObject("BlackCredits");
        game_play.audio_source = new GameObject("Music");
        game_play.audio_source.AddComponent<AudioSource>();
        game_play.win_white = Particles("WinWhite", false, 1);
        game_play.win_white.AddComponent<AutodestroyParticles>();
        game_play.win_black = Particles("WinBlack", false, 1);
        game_play.win_black.AddComponent<AutodestroyParticles>();
    }

    GameObject Player(string name)
    {
        GameObject player = scene.CreatePrefab(name);
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        return player;
    }

    // A jet loops and waits to be played; a win effect plays once, for a set time
    GameObject Particles(string name, bool loop, float duration)
    {
        GameObject prefab = scene.CreatePrefab(name);
        ParticleSystem particles = prefab.AddComponent<ParticleSystem>();
        particles.loop = loop;
        particles.duration = duration;
        // Example: Particles("WinWhite", false, 1) gives playOnAwake true, so each copy starts
        // playing when Instantiate wakes it; a looping jet stays stopped until something plays it.
        particles.playOnAwake = !loop;
        return prefab;
    }

    /// <summary>
    /// MIDI keyboard k, added as a device the first time it is used.
    /// </summary>
    public MidiDevice MidiKeyboard(int k)
    {
        // Adding the device lists it in InputSystem.devices and raises onDeviceChange, so a
        // keyboard made before or after the first frame can be found either way; the tests check
        // both.
        if (!keyboards.ContainsKey(k))
        {
            keyboards[k] = new MidiDevice("Keyboard " + k);
            InputSystem.AddDevice(keyboards[k]);
        }
        return keyboards[k];
    }
}
