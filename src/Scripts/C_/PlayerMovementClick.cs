/*
 * Moves the player by clicking with the right mouse button: while it is held, ray casts on
 * separate layer masks choose a ground destination and possibly an enemy, container or boss
 * target, and the first press also places a marker object. UpdateMove walks the transform toward
 * moveToDest each frame, treating Vector3.zero as no destination, and stops near that point or
 * within stopAt of the selected target. Keyboard input adds sneaking, rolling and stopping on top.
 * Each state method sets its own flag and Animator bool and clears the rest. Attack and roll start
 * coroutines that restore canMove, speed and canRoll after fixed delays.
 */
using UnityEngine;
using System.Collections;

public class PlayerMovementClick : MonoBehaviour {
	public float speed = 8.0f;
	public bool canMove = true;
	public bool canRoll = true;
	private Ray ray;
	private Vector3 targetPoint;
	public bool attacking;
	public bool running;
	public bool idling;
	public GameObject target;
	public GameObject swordCone;
	public WeaponSword swordScript;
	public GameObject[] enemies;
	private EnemyMain enemyScript;
	private EnemyAnimations enemyAnimScript;
	public GameObject[] barrels;
	private Barrel barrelScript;

	
	/// <summary>
	/// The ray casts in Update each use one of these masks: ground for destinations, then enemies,
	/// containers and the boss, tested separately.
	/// </summary>
	public LayerMask enemyMask;
	public LayerMask movementMask;
	public LayerMask containerMask;
	public LayerMask boomerMask;
	
	public GameObject attackTarget;
	public bool clickedOnEnemy;
	public bool clickedOnBarrel;
	private Ray ray2;
	private RaycastHit hit2;
	
	private Ray ray3;
	private RaycastHit hit3;
	
	private Ray ray4;
	private RaycastHit hit4;
	
	public float startToEndDist;

	public bool isMoving;
	public bool sneaking;
	public bool rolling;
	public bool clicked;
	public bool selected;
	
	public Animator anim;
	
	public GameObject clickEffect;
	public bool clickEffectInstantiated;
	/// <summary>
	/// Vector3.zero stands for no destination: UpdateMove only moves while this differs from zero,
	/// and arriving, attacking and the S key all set it back to zero.
	/// </summary>
	public Vector3 moveToDest = Vector3.zero;
	/// <summary>
	/// Clicked ground point at a fixed height; the marker is spawned here and moveToDest is built
	/// from it.
	/// </summary>
	public Vector3 realDest;
	
	/// <summary>
	/// Added to realDest's height to give moveToDest, so with the default the target height is 0.07
	/// + 1.0 = 1.07.
	/// </summary>
	public float floorOffset = 1.0f;
	/// <summary>
	/// Radius around moveToDest inside which the destination is cleared, so the exact point never
	/// has to be reached.
	/// </summary>
	public float stopDistanceOffset = 0.5f;
	
	public float distToTarget;
	/// <summary>
	/// Approach to a clicked target ends once distToTarget is at or below this value.
	/// </summary>
	public float stopAt;
	
	public GameObject boomer;
	
	private BossBoomer boomerScript;
	
	public bool clickedOnBoss;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		
		swordScript = swordCone.GetComponent<WeaponSword>();
	}
	
	// Update is called once per frame
	void Update () {
		// Looked up again each frame, so spawned or destroyed objects are reflected at once;
		// boomer is null while no object of that clone name exists.
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		barrels = GameObject.FindGameObjectsWithTag("Container");
		boomer = GameObject.Find("Guardian_Boomer(Clone)");
		if(canMove)
		{
		// While the button is held, every frame re-aims the destination and re-evaluates which
		// target is under the cursor.
		if(Input.GetMouseButton(1))
		{			
				ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray2, out hit2, 100.0f, movementMask))
				{
					
				}
				
				realDest = transform.position;
				
				// Only the hit's x and z carry over; the height is pinned to 0.07 wherever the ray
				// struck.
				realDest.x = hit2.point.x;
				realDest.y = 0.07f;
				realDest.z = hit2.point.z;
				
				Vector3 vec3Dest = realDest;
				if(vec3Dest != Vector3.zero)
				{
					// moveToDest is the point actually walked to, floorOffset above realDest.
					moveToDest = vec3Dest;
					moveToDest.y = moveToDest.y + floorOffset;
				}

				Ray enemyRay = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit enemyHit;
				
				// Enemy under the cursor: every enemy's hover flag is cleared first so at most one
				// stays marked, then the hit one is marked unless rolling.
				if(Physics.Raycast(enemyRay, out enemyHit, 100.0f, enemyMask))
				{
					foreach(GameObject enemy in enemies)
					{
						enemyScript = enemy.GetComponent<EnemyMain>();
						
						if(enemyScript.mouseOver)
						{
							enemyScript.mouseOver = false;
						}
						
					}
					if(!rolling)
					{	
		
						enemyScript = enemyHit.collider.gameObject.GetComponent<EnemyMain>();
						enemyAnimScript = enemyHit.collider.gameObject.GetComponent<EnemyAnimations>();
						
						// Fainted or waking enemies are neither highlighted nor targeted, and
						// clickedOnEnemy keeps its earlier value.
						if(!enemyScript.fainted && !enemyAnimScript.waking)
						{
							enemyScript.mouseOver = true;
							
							attackTarget = enemyHit.collider.gameObject;
							
							clickedOnEnemy = true;
						}
						
					}
				}
				else
				{
					// No enemy hit: attackTarget is dropped only if neither a barrel nor the boss
					// holds it, judged by those flags from the previous frame.
					if(!clickedOnBoss && !clickedOnBarrel)
					{
						attackTarget = null;
					}
					
					clickedOnEnemy = false;
					
					foreach(GameObject enemy in enemies)
					{
						enemyScript = enemy.GetComponent<EnemyMain>();
						
						enemyScript.mouseOver = false;
					}
					
				}
				
				
				
				
				Ray ray3 = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit3;
				
				// Same hover-and-target pattern for containers; running after the enemy check, a
				// container hit replaces an enemy chosen in the same frame.
				if(Physics.Raycast(ray3, out hit3, 100.0f, containerMask))
				{
					foreach(GameObject containerMaybe in barrels)
					{
						barrelScript = containerMaybe.GetComponent<Barrel>();
						
						if(barrelScript.mouseOver)
						{
							barrelScript.mouseOver = false;
						}
						
					}
					if(!rolling)
					{	
		
						barrelScript = hit3.collider.gameObject.GetComponent<Barrel>();
						
						barrelScript.mouseOver = true;
							
						attackTarget = hit3.collider.gameObject;
							
						clickedOnBarrel = true;
						
					
					}
				}
				else
				{
					// Uses the enemy flag already updated this frame and the boss flag from the
					// previous frame.
					if(!clickedOnEnemy && !clickedOnBoss)
					{
						attackTarget = null;
					}
					
					clickedOnBarrel = false;
					
					foreach(GameObject containerMaybe in barrels)
					{
						barrelScript = containerMaybe.GetComponent<Barrel>();
						
						barrelScript.mouseOver = false;
					}
					
				}
				
				
				// Boss checks run only while the boss object exists, and its single script is
				// flagged directly.
				if(boomer != null)
				{
					
					
					Ray ray4 = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit4;
					
					if(Physics.Raycast(ray4, out hit4, 100.0f, boomerMask))
					{
						// Last of the three checks, so a boss hit takes attackTarget over an enemy
						// or container hit in the same frame.
						if(!rolling)
						{	
			
							boomerScript = boomer.GetComponent<BossBoomer>();
							
							boomerScript.mouseOver = true;
								
							attackTarget = hit4.collider.gameObject;
								
							clickedOnBoss = true;
							
						
						}
					}
					else
					{
							if(!clickedOnEnemy && !clickedOnBarrel)
							{
								attackTarget = null;
							}
							
							clickedOnBoss = false;
							
							boomerScript = boomer.GetComponent<BossBoomer>();
							
							boomerScript.mouseOver = false;
						
						
					}
				}
				
				
			
		}
		
		// Only on the first frame of a right click: the previous marker, found by name, gives way
		// to a new clickEffect at realDest, and the rename is what lets the next click find it.
		if(Input.GetMouseButtonDown(1))
		{//instantiates a move flag at position wanted
			GameObject oldEffect = GameObject.Find("MovementFlag");
			Destroy(oldEffect);
			GameObject clickEf = Instantiate(clickEffect, realDest, Quaternion.identity) as GameObject;
			clickEf.name = "MovementFlag";
		}
        //move/update/move the player
		UpdateMove();
		
		
		// An attack starts once the sword reports something in range and a target of that kind is
		// selected; a boss must also be staggering.
		if(clickedOnEnemy && swordScript.enemyInRange && !rolling)
		{
			Attack();
		}
		
		if(clickedOnBarrel && swordScript.enemyInRange && !rolling)
		{
			Attack();
		}
		
		if(clickedOnBoss && swordScript.enemyInRange && boomerScript.staggering && !rolling)
		{
			Attack();
		}
		}
		//if holding the left control key, sneak
		if(Input.GetKey(KeyCode.LeftControl)){//holding down left control to sneak, can only sneak while moving
			// Sneaking needs an active move and no attack; this and the checks below sit outside
			// the canMove block, so they still run while an attack has locked movement.
			if(isMoving && !attacking){
				sneaking = true;
				running = false;
				rolling = false;
			}
		}else{
			sneaking = false;
		}
        //hold g to roll
        if(Input.GetKey(KeyCode.G) && isMoving && !attacking && !rolling && canRoll && !clickedOnEnemy && !clickedOnBarrel && !clickedOnBoss){
            // A roll needs an active move, no attack, no roll already running, the cooldown
            // cleared and no target selected.
            running = false;
            rolling = true;
            Roll();
        }
		//stops movement
        if(Input.GetKey(KeyCode.S)){
            moveToDest = Vector3.zero;
        }
		
		
		// Speed is picked again every frame, 1.5 when sneaking and 4 otherwise; during a roll
		// neither branch runs, so the value RollWait sets is kept.
		if(sneaking && !rolling)
		{
			speed = 1.5f;
		}
		
		if(!sneaking && !rolling)
		{
			speed = 4.0f;
		}
		
		
		// Attacking freezes movement with zero speed and a cleared destination, so walking resumes
		// only after the right button sets a new one.
		if(attacking)
		{
			speed = 0.0f;
			realDest = transform.position;
			moveToDest = Vector3.zero;
		}
		
	}
	
	
	/// <summary>
	/// Steps straight toward moveToDest at speed units per second, e.g. speed 4 over a 0.02 s frame
	/// moves the player 0.08 units.
	/// </summary>
	private void UpdateMove()
	{
        //if destination isn't just the vector3 zero, and if the player isn't at their destination, start moving toward it
		if(moveToDest != Vector3.zero && transform.position != moveToDest)		
        {	
			isMoving = true;
			
			// Aims at the destination at the player's own height so the model only turns about the
			// vertical axis.
			transform.LookAt(new Vector3(moveToDest.x, transform.position.y, moveToDest.z));
			transform.position += (moveToDest - transform.position).normalized * speed * Time.deltaTime;
			
			if(!sneaking && !rolling)
			{
				Run();//plays run anim
			}
			
			if(sneaking)
			{
				Sneak();//plays sneak anim
			}
			
			
            //player stops at destination
			if(Vector3.Distance(transform.position, moveToDest) < (stopDistanceOffset))
			{
				
                // With stopDistanceOffset 0.5, a player 0.4 units away lands here, and the next
                // call takes the idle branch.
                moveToDest = Vector3.zero;
			
                
			}
			
			
			// With a target chosen, walking also ends within stopAt of it, so the player halts
			// near the enemy, container or boss instead of at the clicked ground point.
			if(attackTarget != null && (clickedOnEnemy ||clickedOnBarrel || clickedOnBoss))
			{
				distToTarget = Vector3.Distance(transform.position, attackTarget.transform.position);
				
				if(distToTarget <= stopAt && attackTarget != null)
				{
					moveToDest = Vector3.zero;
				}
			}
		}else if(swordScript.canHit){
			// Idle is entered only when the sword reports canHit; otherwise isMoving and the
			// current animation state stay as they were.
			isMoving = false;
			Idle();
		}
	}
	
	
	
	//run state
	private void Run()
	{
		// Does nothing while rolling or sneaking, so the walk loop does not override those
		// animations.
		if(!rolling && !sneaking)
		{
			running = true;
			sneaking = false;
			idling = false;
			attacking = false;
			rolling = false;
			
			anim.SetBool("idle", false);
			anim.SetBool("attacking", false);
			anim.SetBool("sneaking", false);
			anim.SetBool("rolling", false);
			anim.SetBool("running", true);
		}
	}
	
	//sneak state
	private void Sneak()
	{
		// Ignored during a roll, keeping the rolling animation until RollWait clears the flag.
		if(!rolling)
		{
			sneaking = true;
			running = false;
			idling = false;
			attacking = false;
			rolling = false;
			
			anim.SetBool("idle", false);
			anim.SetBool("attacking", false);
			anim.SetBool("running", false);
			anim.SetBool("rolling", false);
			anim.SetBool("sneaking", true);
		}
	}
	
	//roll state
	private void Roll()
	{
		if(!sneaking && !attacking){ //wont roll if sneaking or attacking
			// Flags and Animator bools change together, leaving rolling as the only true one.
			rolling = true;
			sneaking = false;
			running = false;
			idling = false;
			attacking = false;
			
			anim.SetBool("idle", false);
			anim.SetBool("attacking", false);
			anim.SetBool("running", false);
			anim.SetBool("sneaking", false);
			anim.SetBool("rolling", true);
			
            //has the player wait with canRoll bool  
			StartCoroutine(RollWait());
		}
	}
	
    //idle state
	private void Idle()
	{
		// Clears every other flag, rolling included, so reaching idle ends a roll even before
		// RollWait does.
		idling = true;
		sneaking = false;
		running = false;
		attacking = false;
		rolling = false;
		
		anim.SetBool("running", false);
		anim.SetBool("sneaking", false);
		anim.SetBool("attacking", false);
		anim.SetBool("rolling", false);
		anim.SetBool("idle", true);
	}
	
    //attack state
	private void Attack()
	{
		// canMove goes false at once, keeping Update from reaching the attack checks again until
		// AttackWait restores it.
		attacking = true;
		sneaking = false;
		idling = false;
		running = false;
		rolling = false;
		
		anim.SetBool("idle", false);
		anim.SetBool("running", false);
		anim.SetBool("sneaking", false);
		anim.SetBool("rolling", false);
		anim.SetBool("attacking", true);
		
        //player can't move while attacking
		canMove = false;
		
        //after a short wait player can move
		StartCoroutine(AttackWait());
	}
	
	/// <summary>
	/// Releases the attack lock after 0.05 s and sets speed back to the running value of 4.
	/// </summary>
	IEnumerator AttackWait()
	{
		yield return new WaitForSeconds(0.05f);
		canMove = true;
        attacking = false;
		speed = 4f;
	}
	
    //move the player towards their roll direction
    IEnumerator RollWait()
    {
        // Timeline from roll start: speed becomes 8 at 0.1 s, rolling ends at 0.65 s and another
        // roll is allowed at 1.05 s.
        canRoll = false;//can't roll again until this method is over
        running = false;
        yield return new WaitForSeconds(0.1f);
		speed = 8.0f;	
        yield return new WaitForSeconds(0.55f);//this how long it takes for the player to finish their roll
        rolling = false;
        yield return new WaitForSeconds (0.4f);//player waits for this long to roll again
        canRoll = true;

    }
	
	
}
