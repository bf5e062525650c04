using UnityEngine;

public class changeLevel : MonoBehaviour {
	public int currentLevel; //update current level
    void Start() {

    }


    void Update() {

    }

    void OnTriggerEnter2D(Collider2D coll) {//when something enters 2d collision box
        currentLevel = Application.loadedLevel;//gets current level
        // Levels are loaded by build index. Index 6 is the last level that is allowed to advance;
        // reaching it loads nothing further.
        if (coll.tag == "Player" && currentLevel < 6)//if its a player, and it is less than the final level
        { //level changes fired externally by completion trigger
            Application.LoadLevel(currentLevel + 1);//load the next level
        }
    }
}
