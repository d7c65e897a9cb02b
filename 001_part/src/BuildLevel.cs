using UnityEngine;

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
    
    /// <summary>
    /// With number_of_pipes at zero or below no rows or walls are built; otherwise this makes 160
    /// pipes per row.
    /// </summary>
    public void BuildPipes()
    {
        for(var i = 0; i < number_of_pipes; i++)
        {
            // One wall is placed per row, always at the same fixed point, so each row adds another
            // copy there.
            Instantiate(wall, new Vector3(3.438812F, 5.185533F, 0F), Quaternion.identity, transform);
            
            // Each row holds 40 columns 0.2 units apart, so a side spans 8 units from its anchor's
            // x (0 to 7.8).
            for(var j = 0; j < 40; j++)
            {
                // The anchors are read on every column, so moving them between calls shifts the
                // next rows built.
                var position_white = white_position.transform.position;
                var position_black = black_position.transform.position;

                var pipe_white_top = Instantiate(pipe_prefab,
                    new Vector3(position_white.x + (j * 0.2F), 6.5F - 1.4F * i, 0),
                    Quaternion.identity,
                    transform);
                
                var pipe_black_top = Instantiate(pipe_prefab,
                    new Vector3(position_black.x + (j * 0.2F), 6.5F - 1.4F * i, 0),
                    Quaternion.identity,
                    transform);

                // The bottom pipe of a row sits 0.6 below its top pipe; rows step down by 1.4 from
                // y 6.5, so row 1 has its top at 5.1 and its bottom at 4.5.
                var pipe_white_down = Instantiate(pipe_prefab,
                    new Vector3(position_white.x + (j * 0.2F), 6.5F - 1.4F * i - 0.6F, 0),
                    Quaternion.identity,
                    transform);

                var pipe_black_down = Instantiate(pipe_prefab,
                    new Vector3(position_black.x + (j * 0.2F), 6.5F - 1.4F * i - 0.6F, 0),
                    Quaternion.identity,
                    transform);

                // Columns 0 to 19 take the white material and 20 to 39 the black one, on both
                // sides and both pipes of a row, so every row is half white, half black.
                if (j < 20)
                    pipe_white_top.GetComponent<SpriteRenderer>().material = pipe_black_down.GetComponent<SpriteRenderer>().material =
                        pipe_black_top.GetComponent<SpriteRenderer>().material = pipe_white_down.GetComponent<SpriteRenderer>().material = white_material;

                else
                    pipe_white_top.GetComponent<SpriteRenderer>().material = pipe_black_down.GetComponent<SpriteRenderer>().material =
                        pipe_black_top.GetComponent<SpriteRenderer>().material = pipe_white_down.GetComponent<SpriteRenderer>().material = black_material;
            }
        }
    }

    /// <summary>
    /// A mode other than 0, 1 or 2 places only the wall and no players.
    /// </summary>
    public void CreatePlayers(int mode)
    {
        Instantiate(wall, new Vector3(3.438812F, 1.914467F, 0F), Quaternion.identity, transform);
        
        var position_white = white_position.transform.position;
        var position_black = black_position.transform.position;
	
        switch(mode)
        {
            // Modes 0 and 1 place the pieces at the same spots; only mode 2 differs.
            case 0:
            {
                var player_white_instantiated = Instantiate(player_white,
                    new Vector3(position_white.x, position_white.y- 0.6F , 0),
                    Quaternion.identity, transform);

                player_white_instantiated.GetComponent<SpriteRenderer>().material = white_material;
            
                // The dark piece starts 7.6 to the right of its anchor, at the last columns of its
                // side, and 0.25 above it.
                var player_black_instantiated = Instantiate(player_black,
                    new Vector3(position_black.x + 7.6F, position_black.y + 0.25F , 0),
                    Quaternion.identity, transform);
            
                player_black_instantiated.GetComponent<SpriteRenderer>().material = black_material;
            
                break;
            }
            case 1:
            {
                var player_white_instantiated = Instantiate(player_white,
                    new Vector3(position_white.x, position_white.y- 0.6F , 0),
                    Quaternion.identity, transform);
            
                player_white_instantiated.GetComponent<SpriteRenderer>().material = white_material;
            
                var player_black_instantiated = Instantiate(player_black,
                    new Vector3(position_black.x + 7.6F, position_black.y + 0.25F , 0),
                    Quaternion.identity, transform);
            
                player_black_instantiated.GetComponent<SpriteRenderer>().material = black_material;
            
                break;
            }
            case 2:
            {
                // Mode 2 moves both pieces one unit further right, to 1 and 8.6 from their
                // anchors.
                var player_white_instantiated = Instantiate(player_white,
                    new Vector3(position_white.x + 1, position_white.y- 0.6F , 0),
                    Quaternion.identity, transform);

                player_white_instantiated.GetComponent<SpriteRenderer>().material = white_material;
            
                var player_black_instantiated = Instantiate(player_black,
                    new Vector3(position_black.x + 8.6F, position_black.y + 0.25F , 0),
                    Quaternion.identity, transform);
            
                player_black_instantiated.GetComponent<SpriteRenderer>().material = black_material;
						
                break;
            }
        }
    }
}
