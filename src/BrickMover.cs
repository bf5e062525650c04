using UnityEngine;

public class BrickMover : MonoBehaviour {

	/// <summary>
	/// At 10, one 0.1 s frame moves a brick 1 unit.
	/// </summary>
	public float speed = 10f; //flight speed of a thrown brick

	/// <summary>
	/// case0 to case3 match facings 0 to 3.
	/// </summary>
	public void case0(){//flies north
		GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed);
	}

	public void case1(){//flies east
		GetComponent<Rigidbody2D>().velocity = new Vector2(speed, 0);
	}

	public void case2(){//flies south
		GetComponent<Rigidbody2D>().velocity = new Vector2(0, -speed);
	}

	public void case3(){//flies west
		GetComponent<Rigidbody2D>().velocity = new Vector2(-speed, 0);
	}
}
