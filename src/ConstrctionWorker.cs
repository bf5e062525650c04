using UnityEngine;

public class ConstrctionWorker : MonoBehaviour {

	/// <summary>
	/// The tests expect its bar to show health out of 10, so 5 reads 0.5.
	/// </summary>
	public int health = 10; //hitpoints of the worker, 0 to 10

	public int getHealth(){//health getter
		return health;
	}
}
