/*
 * Tests the game scripts end to end through the example's GameScene. Each test gets a fresh
 * instance, whose scene resets the engine's static state, and then drives it with MIDI presses on
 * numbered keyboards and stepped frames. Tap, TapUntil, ToTitle and ToRound chain the game from
 * the welcome screen to the title, the built level and a running round, so each test starts from a
 * known state. Checks read the two texts, scene objects by name, positions, playing jets and
 * sounds, the displays and the quit flag.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

// The engine's state is static, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game, driven through the example's scene with the stand-in's keyboards and frames.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Black keys from C#3 to A#4; each key's index is the wind slot it is expected to fill, slots
    /// 0 to 9, though the level has eight columns.
    /// </summary>
    static readonly string[] black_keys = { "C#3", "D#3", "F#3", "G#3", "A#3", "C#4", "D#4", "F#4", "G#4", "A#4" };

    GameScene game = new GameScene();
    MidiInput midi;
    LevelData level_data;

    public GameTests()
    {
        midi = game.main.GetComponent<MidiInput>();
        level_data = game.main.GetComponent<LevelData>();
        // Runs Awake and Start for the scene's scripts before any test presses a key.
        Frames(1);
    }

    void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            game.scene.RunFrame();
        }
    }

    // A fresh press of keyboard k: every key up for a frame, then C#3 down for a frame and held for one more
    void Tap(int k)
    {
        game.MidiKeyboard(1).ReleaseKey("C#3");
        game.MidiKeyboard(2).ReleaseKey("C#3");
        Frames(1);
        game.MidiKeyboard(k).PressKey("C#3", 0.8f);
        Frames(2);
    }

    void TapUntil(int k, string white_text)
    {
        // At most four taps; if the text still differs after them, the assert fails.
        for (int i = 0; i < 4 && game.white_text.text != white_text; i++)
        {
            Tap(k);
        }
        Assert.Equal(white_text, game.white_text.text);
    }

    // From the welcome to the title: player 1 blows, then player 2
    void ToTitle()
    {
        TapUntil(1, "HOLD ON");
        TapUntil(2, "~ INTERTWINED ~");
    }

    // On from the title to the level, then the round
    void ToRound()
    {
        // From the title, Tap(2) builds the level and Tap(1) starts the round, as the title and
        // build tests show; keyboard 1 is left holding C#3.
        ToTitle();
        Tap(2);
        Tap(1);
    }

    void Texts(string white, string black)
    {
        Assert.Equal(white, game.white_text.text);
        Assert.Equal(black, game.black_text.text);
    }

    GameObject[] Named(string name)
    {
        // Unlike GameObject.Find, this includes inactive objects; copies carry the "(Clone)"
        // suffix.
        return game.scene.GetRootGameObjects().Where(obj => obj.name == name).ToArray();
    }

    static bool Plays(GameObject particles)
    {
        return particles.GetComponent<ParticleSystem>().isPlaying;
    }

    [Fact]
    public void KeyboardsMapBlackKeysToWindSlots()
    {
        for (int i = 0; i < black_keys.Length; i++)
        {
            game.MidiKeyboard(1).PressKey(black_keys[i], 0.5f);
            game.MidiKeyboard(2).PressKey(black_keys[i], 0.25f);
            Assert.Equal(0.5f, midi.windPlayer1[i]);
            Assert.Equal(0.25f, midi.windPlayer2[i]);
            game.MidiKeyboard(1).ReleaseKey(black_keys[i]);
            Assert.Equal(0f, midi.windPlayer1[i]);
        }
        // A white key and a third keyboard must leave every slot as it was.
        float[] before = midi.windPlayer1.Concat(midi.windPlayer2).ToArray();
        game.MidiKeyboard(1).PressKey("C3", 1f);
        game.MidiKeyboard(3).PressKey("D#3", 1f);
        Assert.Equal(before, midi.windPlayer1.Concat(midi.windPlayer2));

        // A keyboard already connected when the scene starts plays as well
        GameScene connected = new GameScene();
        connected.MidiKeyboard(1);
        connected.scene.RunFrame();
        connected.MidiKeyboard(1).PressKey("D#3", 0.5f);
        Assert.Equal(0.5f, connected.main.GetComponent<MidiInput>().windPlayer1[1]);
    }

    [Fact]
    public void WelcomeWaitsForPlayerOneThenAFreshPressOfPlayerTwo()
    {
        // A press released before the frame runs does not advance the welcome.
        game.MidiKeyboard(1).PressKey("C#3", 1f);
        game.MidiKeyboard(1).ReleaseKey("C#3");
        Frames(1);
        Texts("PRESS ANY KEY", "HOLD ON");
        Tap(2);
        Tap(2);
        Texts("PRESS ANY KEY", "HOLD ON");

        Tap(1);
        Texts("HOLD ON", "PRESS ANY KEY");
        // Player 1 still held at the turn, so player 2's first press counts as held
        Tap(2);
        Texts("HOLD ON", "PRESS ANY KEY");
        game.MidiKeyboard(2).ReleaseKey("C#3");
        Frames(1);
        game.MidiKeyboard(2).PressKey("C#3", 1f);
        Frames(1);
        Texts("", "");
    }

    [Fact]
    public void TitleShowsCreditsUntilAFreshPress()
    {
        ToTitle();
        Texts("~ INTERTWINED ~", "~ INTERTWINED ~");
        Assert.True(Named("WhiteCredits")[0].activeSelf);
        Assert.True(Named("BlackCredits")[0].activeSelf);

        Tap(2);
        Assert.False(Named("WhiteCredits")[0].activeSelf);
        Assert.False(Named("BlackCredits")[0].activeSelf);
        // 32 = 8 columns × top and bottom pipe × 2 players.
        Assert.Equal(32, Named("Pipe(Clone)").Length);
    }

    [Fact]
    public void BuildLaysMirroredRowsWithWallsClipsAndJets()
    {
        ToTitle();
        Tap(2);
        Texts("PRESS ANY KEY", "PRESS ANY KEY");
        Assert.Equal(32, Named("Pipe(Clone)").Length);
        Assert.Equal(4, Named("Wall(Clone)").Length);
        // One jet per pipe, 32 in all, and none plays until a key is held.
        Assert.Equal(32, Named("JetWhite(Clone)").Concat(Named("JetBlack(Clone)")).Count(jet => !Plays(jet)));

        for (int i = 0; i < 8; i++)
        {
            LevelData.PipeDataStruct white = level_data.white_player_data[i];
            LevelData.PipeDataStruct black = level_data.black_player_data[i];
            // White runs left to right from its anchor at x -6; black is stored left to right, though built from the right
            Assert.Equal(-9.5f + i, white.bottom_pipe.transform.position.x, 4);
            Assert.Equal(2.5f + i, black.bottom_pipe.transform.position.x, 4);
            // Top and bottom pipes sit 6.4 apart, so with the top in 2.4..4 the bottom lies in
            // -4..-2.4.
            Assert.Equal(6.4f, white.top_pipe.transform.position.y - white.bottom_pipe.transform.position.y, 4);
            Assert.InRange(white.top_pipe.transform.position.y, 2.4f, 4f);
            // The black column built with white column i takes its offset
            Assert.Equal(white.top_pipe.transform.position.y, level_data.black_player_data[7 - i].top_pipe.transform.position.y);
            foreach (AudioSource audio in new[] { white.top_audio, white.bottom_audio, black.top_audio, black.bottom_audio })
            {
                Assert.Same(level_data.audio_clip[i], audio.clip);
            }
            Assert.Equal(white.bottom_pipe.transform.position.x, white.bottom_particles.transform.position.x);
        }
        // Each wall lies one unit past its row's outer columns: -9.5 - 1 = -10.5 and -2.5 + 1 =
        // -1.5, mirrored for black.
        Assert.Equal(new[] { -10.5f, -1.5f, 1.5f, 10.5f }, new[] { level_data.walls.white_left, level_data.walls.white_right, level_data.walls.black_left, level_data.walls.black_right }.Select(wall => wall.transform.position.x));
    }

    [Fact]
    public void RoundStartPlacesPlayersAndLoopsTheMusic()
    {
        ToRound();
        Texts("", "");
        Assert.Equal("(-9.00, 0.00, 0.00)", GameObject.Find("P1").transform.position.ToString());
        Assert.Equal("(3.00, 0.00, 0.00)", GameObject.Find("P2").transform.position.ToString());
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.loop);
        Assert.Same(level_data.bgm, music.clip);
    }

    [Fact]
    public void HeldKeysBlowOwnBottomJetAndOpponentsMirroredTopJet()
    {
        ToRound();
        // ToRound's last Tap left C#3 held on keyboard 1; releasing it leaves only D#3 and F#3,
        // slots 1 and 2.
        game.MidiKeyboard(1).ReleaseKey("C#3");
        game.MidiKeyboard(1).PressKey("D#3", 0.9f);
        game.MidiKeyboard(1).PressKey("F#3", 0.9f);
        game.MidiKeyboard(2).PressKey("C#3", 0.9f);
        Frames(1);
        LevelData.PipeDataStruct[] white = level_data.white_player_data;
        LevelData.PipeDataStruct[] black = level_data.black_player_data;
        // White slot i blows its own bottom jet and black's top jet 7 - i; black slot 0 mirrors to
        // white column 7.
        Assert.True(Plays(white[1].bottom_particles) && Plays(black[6].top_particles) && white[1].bottom_audio.isPlaying);
        Assert.True(Plays(white[2].bottom_particles) && Plays(black[5].top_particles) && white[2].bottom_audio.isPlaying);
        Assert.True(Plays(black[0].bottom_particles) && Plays(white[7].top_particles) && black[0].bottom_audio.isPlaying);
        Assert.Equal(6, Named("JetWhite(Clone)").Concat(Named("JetBlack(Clone)")).Count(Plays));
        Assert.Equal(3, Named("Pipe(Clone)").Count(pipe => pipe.GetComponent<AudioSource>().isPlaying));

        game.MidiKeyboard(1).ReleaseKey("D#3");
        Frames(1);
        Assert.False(Plays(white[1].bottom_particles) || Plays(black[6].top_particles) || white[1].bottom_audio.isPlaying);
        Assert.True(Plays(white[2].bottom_particles));
    }

    [Fact]
    public void LeftWallKnocksThePlayerBack()
    {
        ToRound();
        GameObject p1 = GameObject.Find("P1");
        // x -10.2 overlaps the wall at -10.5: |dx| × 2 = 0.6 is less than 0.5 + 1, the sum of the
        // two box widths.
        p1.transform.position = new Vector3(-10.2f, 0, 0);
        Frames(1);
        Assert.Equal(0.5f, p1.GetComponent<Rigidbody>().velocity.x, 4);
        // Ten frames at 0.02 s and 0.5 units/s move the player 0.1, from -10.2 to -10.1; the pair
        // still overlaps, so no new OnTriggerEnter is sent.
        Frames(10);
        Assert.Equal(-10.1f, p1.transform.position.x, 4);
        Texts("", "");
    }

    [Theory]
    [InlineData("P1", 1.5f, "YOU WIN", "YOU LOSE", "WinWhite(Clone)")]
    [InlineData("P2", 10.5f, "YOU LOSE", "YOU WIN", "WinBlack(Clone)")]
    public void RightWallWinsTheRound(string player, float wall_x, string white, string black, string effect)
    {
        ToRound();
        // Holding a key first makes jets and a pipe sound play, so the checks below show that the
        // win stops them.
        game.MidiKeyboard(2).PressKey("D#3", 1f);
        Frames(1);
        GameObject winner = GameObject.Find(player);
        // P1 goes to -1.5 on white's right wall, P2 to 10.5 on black's.
        winner.transform.position = new Vector3(player == "P1" ? -wall_x : wall_x, 0, 0);
        Frames(2);
        Texts(white, black);
        Assert.Equal(winner.transform.position.ToString(), Named(effect)[0].transform.position.ToString());
        Assert.DoesNotContain(Named("JetWhite(Clone)").Concat(Named("JetBlack(Clone)")), Plays);
        Assert.DoesNotContain(Named("Pipe(Clone)"), pipe => pipe.GetComponent<AudioSource>().isPlaying);
        Assert.Null(GameObject.Find("P1"));
        Assert.Null(GameObject.Find("P2"));

        // 60 frames are 1.2 s, past the win effect's 1 s duration, by which time it has left the
        // scene.
        Frames(60);
        Assert.Empty(Named(effect));
    }

    [Fact]
    public void AWallSetToWinBeforeItsStartWins()
    {
        ToRound();
        // Spawned and set in one step, before the wall's Start
        GameObject wall = UnityEngine.Object.Instantiate(game.main.GetComponent<BuildLevel>().wall, new Vector3(-6, 0, 0), Quaternion.Euler(Vector3.zero));
        // The mode set here has to hold through the wall's Start, which runs at the beginning of
        // the next RunFrame.
        wall.GetComponent<WallBehavior>().SetMode(1);
        GameObject.Find("P1").transform.position = new Vector3(-6, 0, 0);
        Frames(2);
        Texts("YOU WIN", "YOU LOSE");
    }

    [Fact]
    public void AFreshPressAfterAWinClearsTheLevelForANewRound()
    {
        ToRound();
        GameObject.Find("P1").transform.position = new Vector3(-1.5f, 0, 0);
        Frames(2);
        Tap(1);
        Texts("PRESS ANY KEY", "HOLD ON");
        // Tap takes three frames, fewer than the win effect's 50, so that effect may still be
        // present and is left out of the list.
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new[] { "App", "BlackAnchor", "BlackCredits", "BlackText", "Main", "Music", "WhiteAnchor", "WhiteCredits", "WhiteText" },
            game.scene.GetRootGameObjects().Select(obj => obj.name).Where(name => name != "WinWhite(Clone)").OrderBy(name => name, StringComparer.Ordinal));

        ToRound();
        GameObject.Find("P2").transform.position = new Vector3(10.5f, 0, 0);
        Frames(2);
        Texts("YOU LOSE", "YOU WIN");
    }

    [Fact]
    public void DisplaysAreActivatedAndEscapeQuits()
    {
        // The example made a second display inactive; after the constructor's first frame, every
        // display is active.
        Assert.True(Display.displays.All(display => display.active));
        Frames(5);
        Assert.False(Application.quitRequested);
        Keyboard.current.escapeKey.Press();
        Frames(1);
        Assert.True(Application.quitRequested);
    }
}
