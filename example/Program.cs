// Does the engine's part: builds the scene, runs its first frame, then applies each typed line
// and runs a frame.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.InputSystem;

GameScene game = new GameScene();
// Taken before the first frame so that frame prints the texts only if it changed them.
string texts = Texts();
Frames(1);

string line;
// Stops at end of input or once a frame has called Application.Quit.
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Blank or all-space lines run no frame.
    if (words.Length == 0)
    {
        continue;
    }
    // Each accepted line runs one frame; wait N runs N, so wait 0 runs none.
    int frames = 1;
    switch (words[0])
    {
        // A wrong word count falls through to the usage line and runs no frame; a number that does
        // not parse throws.
        case "on" when words.Length == 4:
            game.MidiKeyboard(int.Parse(words[1])).PressKey(words[2], Number(words[3]));
            break;
        case "off" when words.Length == 3:
            game.MidiKeyboard(int.Parse(words[1])).ReleaseKey(words[2]);
            break;
        case "wait" when words.Length == 2:
            frames = int.Parse(words[1]);
            break;
        case "move" when words.Length == 4:
            // Find sees only active scene objects, so an inactive or prefab name gives the message
            // and runs no frame.
            GameObject target = GameObject.Find(words[1]);
            if (target == null)
            {
                Console.WriteLine("no active object " + words[1]);
                continue;
            }
            // Only x and y are typed; z is kept.
            target.transform.position = new Vector3(Number(words[2]), Number(words[3]), target.transform.position.z);
            break;
        case "esc":
            // Marks Escape as pressed for the frame about to run.
            Keyboard.current.escapeKey.Press();
            break;
        case "show":
            Show();
            break;
        default:
            Console.WriteLine("lines: on K NOTE VELOCITY | off K NOTE | wait N | move NAME X Y | esc | show");
            continue;
    }
    Frames(frames);
}
Console.WriteLine(Application.quitRequested ? "Application.Quit: the game ended" : "end of input");

// Runs frames, printing both texts after each frame that changes them
void Frames(int count)
{
    // Stops early if a frame requested quit, even partway through a wait.
    for (int i = 0; i < count && !Application.quitRequested; i++)
    {
        game.scene.RunFrame();
        string now = Texts();
        if (now != texts)
        {
            Console.WriteLine(now);
        }
        texts = now;
    }
}

string Texts()
{
    return "white: \"" + game.white_text.text + "\"  black: \"" + game.black_text.text + "\"";
}

// Each active object with its position, the jets and sounds that play, and the active displays
void Show()
{
    foreach (GameObject obj in game.scene.GetRootGameObjects())
    {
        // Inactive objects are skipped; prefabs never appear because they are not scene objects.
        if (!obj.activeSelf)
        {
            continue;
        }
        string state = obj.name + " " + obj.transform.position;
        ParticleSystem particles = obj.GetComponent<ParticleSystem>();
        if (particles != null && particles.isPlaying)
        {
            state += " playing";
        }
        AudioSource audio = obj.GetComponent<AudioSource>();
        if (audio != null && audio.isPlaying)
        {
            state += " sounds " + audio.clip.name;
        }
        Console.WriteLine(state);
    }
    for (int i = 0; i < Display.displays.Length; i++)
    {
        Console.WriteLine("display " + (i + 1) + (Display.displays[i].active ? " active" : " inactive"));
    }
}

float Number(string word)
{
    // Invariant culture so 0.5 parses the same under any locale.
    return float.Parse(word, CultureInfo.InvariantCulture);
}
