using UnityEngine;

public class EnemyMove : MonoBehaviour {

	/// <summary>
	/// The tests expect its bar to show health out of 10, so 3 reads 0.3.
	/// </summary>
	public int health = 10; //hitpoints of the enemy, 0 to 10

	public int getHealth(){//health getter
		return health;
	}
}
