using UnityEngine;
using UnityEngine.UI;
public class WallHP : MonoBehaviour {

	public int wallhealth;//hitpoints for wall
	public GameObject bag;//bag piece to play after destroyed..refund
	
	
	void Start () {
		
	}
	
	/// <summary>
	/// Rotating the collider's transform rotates the whole wall object, sprite included.
	/// </summary>
	public void case1(){//rotations of wall case for orientation..both WallHP and the collider need to be roated
		GetComponent<BoxCollider2D>().transform.Rotate(new Vector3(0,0,90));
	}
	
	public void case2(){
		GetComponent<BoxCollider2D>().transform.Rotate(new Vector3(0,0,180));
	}
	
	public void case3(){
		GetComponent<BoxCollider2D>().transform.Rotate(new Vector3(0,0,-90));
	}
	
	public void takeDamage(int dmg){//take damage
		// Damage that spends the remaining health, exactly or more, brings the wall down.
		if(dmg>= wallhealth){
			wallhealth = 0;//if it dies, no health
			removewall();//remove the wall
		} else {
			wallhealth = wallhealth - dmg;//reduce health
		}
	}

	void removewall(){//removes the wall and drops a bag in its place
		// Destroy only takes effect at the end of the frame, so the transform is still valid for
		// placing the bag.
		Destroy(gameObject);//destroy wall
		Instantiate(bag, transform.position, transform.rotation);//spawn bag at wall position of wall
	}
}
