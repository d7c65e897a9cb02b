using UnityEngine;

public class BuildLevel : MonoBehaviour
{
    public int number_of_pipes;


    public GameObject white_position, black_position;
    public Material white_material, black_material;
    public GameObject pipe_prefab;
    public GameObject player_white, player_black;
    public GameObject wall;

    public void BuildPipes() {

    }

    public void CreatePlayers(int mode)
    {
        // The result of this lookup is discarded, so the mode argument changes nothing here.
        GameObject.FindGameObjectWithTag("Player");
    }
}
