using UnityEngine;

/// <summary>
/// Holds inspector references for building a level; every field is assigned in the editor, and no
/// setup logic lives here.
/// </summary>
public class BuildLevel : MonoBehaviour
{
    public int number_of_pipes;
    public GameObject white_position;
    public GameObject black_position;
    public Material white_material;
    public Material black_material;
    public GameObject pipe_prefab;
    public GameObject player_white;
    public GameObject player_black;
    public GameObject wall;
}
