using UnityEngine;

public class LevelData : MonoBehaviour
{
    [System.Serializable]
    public struct PipeDataStruct
    {
        public GameObject top_pipe;
        public GameObject bottom_pipe;
        public Vector3 top_emmiter_position;
        public Vector3 bottom_emmiter_position;
        public GameObject top_particles;
        public GameObject bottom_particles;
    }
    [System.Serializable]
    public struct WallsStruct
    {
        public GameObject white_left;
        public GameObject white_right;
        public GameObject black_left;
        public GameObject black_right;
    }
    /// <summary>
    /// One array per side, so each player's pipe count is its array length.
    /// </summary>
    public PipeDataStruct[] white_player_data;
    public PipeDataStruct[] black_player_data;
    public GameObject white_player;
    public GameObject black_player;

    public WallsStruct walls;
}
