using UnityEngine;

public class WallBehavior : MonoBehaviour
{
	private const float force = 0.5f;
	private int mode = 0; //0 is knockback; 1 is win condition
	private LevelData level_data;

	// Use this for initialization
	void Start ()
	{
		level_data = GameObject.Find("Main").GetComponent <LevelData> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	//function to allow this to become a win region
	public void SetMode(int m)
	{
		// Values other than 0 or 1 leave the mode unchanged.
		switch (m) {
		case 0:
			mode = 0;
			break;
		case 1:
			mode = 1;
			break;
		}//end where modes are set
	}//end SETMODE

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag != "Player") {
			return;
		}//end CONDITION - only players can be knocked back


		//initializing for knockback
		Vector3 knockback = Vector3.zero;

		switch (mode) {
		//Knockback
		case 0:
			// The push points from the wall's centre toward the player, with unit length, so the
			// impulse is always 0.5 whatever the distance.
			knockback = (other.gameObject.transform.position - gameObject.transform.position ).normalized;
			other.gameObject.GetComponent <Rigidbody> ().AddForce (WallBehavior.force * knockback, ForceMode.Impulse);
			break; //end case 0 / knockback
		//this is a win region - a player has fallen in
		case 1:
			// Falling in makes that player win: P1 entering sets white_wins, P2 entering sets
			// black_wins.
			if (other.gameObject.name == "P1") {
				level_data.white_wins = true;
			}//end CONDITION - P1 falls into the win region
		
			if (other.gameObject.name == "P2") {
				level_data.black_wins = true;
			}
			break;
		}//end SWITCH mode



	}//end ONTRIGGERENTER

}//end WallBehavior
