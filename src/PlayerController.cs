using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	public int bricks=0;
	private int facing = 2;//0=N,1=E,2=S,3=W
	public float maxSpeed = 5f; //Careful setting this too low, it ends up causing jittering/stuck player movement..
	[HideInInspector]
	public bool alive = true;
	public bool moveType = true; //True rigidbody velocity, false useing WSAD movement.
	public float turnAntiDelayOffset = 0.5f; //A shifting offset in the Direction calculation.
	private bool invulnerable; //a bool to prevent the player from being hurt after a hit
	public int playerHealth = 100; //health of the player
	public int lives = 3; //lives of the player
	
	public float fireRate = 0.5f; //fire rate of brick...
	public GameObject thrownBrick; //public variable for assinging prefab
	public Transform throwSpawn; //transform to spawn bricks
	private float nextFire; //time after which the next brick may be thrown
	
	private Animator anim; //animator
	
	public GameObject meleeup; //melee colliders for attackin
	public GameObject meleeleft;
	public GameObject meleedown;
	public GameObject meleeright;
	public int damage; //melee damage weapon damage
	
	public int costofWall;
	public GameObject Wall180;
	//Default player controls, we can assign and manage different ones per player runtime.
	public string Horizontal = "Horizontal_P1";
	public string Vertical = "Vertical_P1";
	public string Fire1 = "Fire1_P1";
	public string Fire2 = "Fire2_P1";
	public string Fire3 = "Fire3_P1";
	public string HoldFacing = "HoldFacing_P1";

	void Start(){ //when initialized
		anim = GetComponent<Animator>();
	}
	
	
	// Update is called once per frame
	void Update () {//Where we decide when scripts get called in the runtime loop
		// Holding the button fires repeatedly, at most once per fireRate seconds; one brick is
		// spent per throw, so the count never goes below zero.
		if (Input.GetButton(Fire1) && Time.time > nextFire && bricks >= 1) {//casting brick
			nextFire = Time.time + fireRate;
			GameObject brick=null;
			if(facing == 0){
				// Each spawn point is pushed half a unit out from throwSpawn toward the facing
				// side. Facing is always 0 to 3, so brick is set before the direction call below.
				brick =Instantiate(thrownBrick, throwSpawn.position + new Vector3(0.0f,.5f,0.0f), throwSpawn.rotation);
			}else if(facing ==1)
			{
				brick =Instantiate(thrownBrick, throwSpawn.position + new Vector3(.5f,0.0f,0.0f), throwSpawn.rotation);
			}else if(facing ==2)
			{
				brick =Instantiate(thrownBrick, throwSpawn.position + new Vector3(0.0f,-.5f,0.0f), throwSpawn.rotation);
			}else if(facing ==3)
			{
				brick =Instantiate(thrownBrick, throwSpawn.position + new Vector3(-.5f,0.0f,0.0f), throwSpawn.rotation);
			}
			if(facing == 0){
				brick.GetComponent<BrickMover>().case0();//Gets the mover script from the new brick, and sets its direction
			}else if(facing == 1){
				brick.GetComponent<BrickMover>().case1();//Gets the mover script from the new brick, and sets its direction
			}else if(facing == 2){
				brick.GetComponent<BrickMover>().case2();//Gets the mover script from the new brick, and sets its direction
			}else if(facing == 3){
				brick.GetComponent<BrickMover>().case3();//Gets the mover script from the new brick, and sets its direction
			}
			
			// The brick is spent only after a throw has been spawned and aimed.
			bricks--;//dec brick count

        }
		if (Input.GetButton(Fire2)) {//melee attack
			if(facing == 0){
				meleeup.GetComponent<Collider2D>().enabled = true;//sets selected melee collider to active
				anim.SetTrigger("Attack0");//sets the animator to look for Attack0
			}else if(facing ==1){
				meleeright.GetComponent<Collider2D>().enabled = true;
				anim.SetTrigger("Attack1");
			}else if(facing ==2){
				meleedown.GetComponent<Collider2D>().enabled = true;
				anim.SetTrigger("Attack2");
			}else if(facing ==3){
				meleeleft.GetComponent<Collider2D>().enabled = true;
				anim.SetTrigger("Attack3");
			}
			// Holding the button re-enables the collider every frame and queues one meleeOff per
			// frame, each firing 0.3 s later.
			Invoke("meleeOff", .3f);
        }
		
		// GetButtonDown places one wall per press. When bricks is below costofWall nothing is
		// spawned and nothing is charged.
		if (Input.GetButtonDown(Fire3) && bricks >= costofWall) {//spawn wall
			GameObject wall=null;
			if(facing == 0){
				wall =Instantiate(Wall180, throwSpawn.position + new Vector3(0.0f,.3f,0.0f), throwSpawn.rotation);
			}else if(facing ==1){
				wall =Instantiate(Wall180, throwSpawn.position + new Vector3(.3f,0.0f,0.0f), throwSpawn.rotation);
			}else if(facing ==2)
			{
				wall =Instantiate(Wall180, throwSpawn.position + new Vector3(0.0f,-.3f,0.0f), throwSpawn.rotation);
			}else if(facing ==3)
			{
				wall =Instantiate(Wall180, throwSpawn.position + new Vector3(-.3f,0.0f,0.0f), throwSpawn.rotation);
			}
			// Facing 0 keeps the prefab's own rotation, so there is no call for it.
			if(facing == 1){//facing north needs no rotation
				wall.GetComponent<WallHP>().case1();//needs a rotation of 90 degrees on orientation
			}else if(facing == 2){
				wall.GetComponent<WallHP>().case2();//needs a rotation of 180 degrees on orientation
			}else if(facing == 3){
				wall.GetComponent<WallHP>().case3();//needs a rotation of -90 degrees on orientation
			}
			bricks=bricks - costofWall;
		}
	}
	
	void FixedUpdate(){
		// Health is only ever clamped to exactly 0 by takeDamage, so checking for equality is
		// enough.
		if(playerHealth == 0){//test of health and life.. if 0, check lives, decrease by 1, play death animaton (invulnerable during this), and set health to 100. If no lives, the player dies
			if(lives > 0){
				lives--;
				toggleInvulnerable();
				// The toggle starts at 0.1 s and repeats every 0.3 s. It is cancelled at 2.3 s,
				// after 8 toggles, an even number, so the sprite ends up visible. Invulnerability
				// ends at 2.2 s, just before the flashing stops.
				InvokeRepeating("doflash", .1f, .3f);//flash effect on player sprite
				// stopFlash cancels the flashing alone, so queued meleeOff and toggleInvulnerable
				// calls still run.
				Invoke("stopFlash", 2.3f);
				Invoke("toggleInvulnerable", 2.2f);
				// Health is refilled in the same step that a life is spent, so the check above
				// does not take a second life on the next physics step.
				playerHealth = 100;
			}else{
				Death();
			}
		}	
		// After Death, movement and facing updates stop entirely, and the velocity is left as it
		// was last set.
		if (alive) {// if the player is alive move them. 
			//Simple WSAD movement
			// Direction - Enum represented by an int.
			float moveX = Input.GetAxisRaw (Horizontal);
			float moveY = Input.GetAxisRaw (Vertical); 

			if (moveType) { //True rigidbody velocity after triggering, false useing WSAD movement.
				// When using velocity, the physics engine resolves collisions. Translate moves the
				// transform directly and scales by deltaTime per step instead.
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (moveX * maxSpeed, moveY * maxSpeed); 
			} else {
				GetComponent<Rigidbody2D> ().transform.Translate (new Vector3 (moveX * maxSpeed * Time.deltaTime, moveY * maxSpeed * Time.deltaTime));				
			}

			//block to calculate  directional movement.
			if (!Input.GetButton (HoldFacing)) {//if we are holding facing direction, we shouldn't change direction... this allows for aiming, looping animations while running and holding facing dir, etc.
				// The offset favours horizontal facing. For example, with an offset of 0.5, input
				// (0.6, 1.0) still faces east, because 0.6 + 0.5 > 1.0. Zero input leaves the
				// facing unchanged.
				if (moveX > 0 && moveX + turnAntiDelayOffset > Mathf.Abs (moveY)) {
					facing = 1;
				} else if (moveX < 0 && Mathf.Abs (moveX) + turnAntiDelayOffset > Mathf.Abs (moveY)) {
					facing = 3;
				} else if (moveY > 0 && moveY + turnAntiDelayOffset > Mathf.Abs (moveX)) {
					facing = 0;
				} else if (moveY < 0 && Mathf.Abs (moveY) + turnAntiDelayOffset > Mathf.Abs (moveX)) {
					facing = 2;
				}
			}
			anim.SetInteger ("Direction", facing); //animator integer, tells the animatior the current direction
		}
	}
	
	public int getFacing(){ //for the getter in the cast brick method..I could have set facing to public... but setup a getter anyways
		return facing;
	}
	
	public void takeDamage(int dmg){//let the player "take" the damage, decrementing the health
		if(!invulnerable){
			// Damage greater than the current health clamps health to 0. Damage equal to health
			// also reaches exactly 0, through the subtraction.
			if(dmg> playerHealth){
				playerHealth = 0;
			} else {
				playerHealth = playerHealth - dmg;
			}
		}
	}
	
	void Death(){//sets trigger for dying, sets alive to false to stop movement.
		anim.SetTrigger("Death");
		alive = false;
	}
	void meleeOff(){//turns off the active melee collider after the attack
		// Only the first enabled collider is cleared on each call. Facing can change between
		// attacks, so several colliders can be active at once, and each one needs its own queued
		// call.
		if(meleeup.GetComponent<Collider2D>().enabled == true){
			meleeup.GetComponent<Collider2D>().enabled = false;
		}else if(meleeright.GetComponent<Collider2D>().enabled == true){
			meleeright.GetComponent<Collider2D>().enabled = false;
		}else if(meleedown.GetComponent<Collider2D>().enabled == true){
			meleedown.GetComponent<Collider2D>().enabled = false;
		}else if(meleeleft.GetComponent<Collider2D>().enabled == true){
			meleeleft.GetComponent<Collider2D>().enabled = false;
		}
	}
	
	public int getDamage(){//getter for melee damage
		return damage;
	}
	
	public void pickup(GameObject pick){//picksup item on collision
		
		if(pick.gameObject.tag == "Brick")//single brick
		{
			bricks++;
			Destroy(pick);
		}
		
		if(pick.gameObject.tag == "HealthPack")//health pack
		{
			playerHealth = 100;
			Destroy(pick);
		}
		
		if(pick.gameObject.tag == "LifePack")//life pack
		{
			lives++;
			Destroy(pick);
		}
		
		if(pick.gameObject.tag == "BrickPack")//brick pack
		{
			bricks=bricks+5;
			Destroy(pick);
		}


	}

    public int getHealth(){//health getter
        return playerHealth;
    }

	void doflash(){//flashes the player sprite
		GetComponent<SpriteRenderer>().enabled = !GetComponent<SpriteRenderer>().enabled;

	}

	void stopFlash(){//ends the flash effect on the player sprite
		CancelInvoke("doflash");
	}
	
	/// <summary>
	/// The flag is flipped rather than set, so each toggle must be paired with exactly one
	/// reversing toggle.
	/// </summary>
	void toggleInvulnerable(){//toggles the invulnerability, for if host is imortal or at health = 0 but with lives remaining
		invulnerable = !invulnerable;
	}

}
