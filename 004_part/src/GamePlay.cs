using UnityEngine;

public class GamePlay : MonoBehaviour
{
    // variabels for the game onject:
    public GameObject white_text, black_text;
    public GameObject white_credits, black_credits;
    public GameObject audio_source;
    public GameObject win_white, win_black;

    // states of the state machine
    private enum STATE
    {
        /// <summary>
        /// Values run upward from zero in declaration order, so inserting a state in the middle
        /// renumbers every later one.
        /// </summary>
        boot = 0,
        welcome,
        title,
        build_lv1,
        start_lv1,
        play_lv1,
        game_over_lv1,
        new_game,
    }
}
