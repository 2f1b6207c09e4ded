/*
 * Moves the player toward the cursor while the "Left Mouse" axis is held and attacks a fixed
 * target with "Right Mouse". The cursor ray meets a horizontal plane through the player, the body
 * turns toward that point and moves along its facing, and Run, Idle and Attack keep the flags and
 * Animator bools in step. Attack locks canMove until AttackWait releases it.
 */
using UnityEngine;
using System.Collections;

public class PlayerMovement : MonoBehaviour {
	public float speed = 8.0f;
	public bool canMove = true;
	private Ray ray;
	private Vector3 targetPoint;
	public bool attacking;
	public bool running;
	public bool idling;
	public GameObject target;
	public GameObject swordCone;
	public WeaponSword swordScript;
	public GameObject[] enemies;
	private Enemy enemyScript;
	
	public LayerMask enemyMask;
	public LayerMask movementMask;
	
	public GameObject attackTarget;
	public bool clickedOnEnemy;
	private Ray ray2;
	private RaycastHit hit2;
	
	public float startToEndDist;

	public bool isMoving;
	public bool clicked;
	
	public Animator anim;
	
	
	

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		
		swordScript = swordCone.GetComponent<WeaponSword>();
		
		// Enemies are gathered once at start, so objects spawned later are not in this array.
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
	}
	
	// Update is called once per frame
	void Update () {
		if(canMove)
		{
		if(Input.GetAxis("Left Mouse") == 1)
		{
			// The plane sits at the player's height, so finding the aim point needs no colliders.
			Plane playerPlane = new Plane(Vector3.up, transform.position);
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			float hitdist = 0.0f;
			
			if(playerPlane.Raycast(ray, out hitdist))
			{
				targetPoint = ray.GetPoint(hitdist);
				
				// Turning is skipped within 1 unit of the cursor point.
				if(Vector3.Distance(targetPoint, transform.position) > 1f)
				{
					Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position);
					transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, speed * Time.deltaTime);
				}
			}
			
			
			// Moves along the current facing, not straight at the cursor, so the path curves while
			// the slerp catches up.
			transform.position += transform.forward * speed * Time.deltaTime;
			Run();
			
		}
		if(Input.GetAxis("Left Mouse") < 1)
		{
			Idle();
		}
		
		if(Input.GetAxis("Right Mouse") == 1)
		{
			transform.LookAt(target.transform);
			Attack();
			
		}
		
		
		}
	}
	
	//run state
	private void Run()
	{
		running = true;
		idling = false;
		attacking = false;
		
		anim.SetBool("idle", false);
		anim.SetBool("attacking", false);
		anim.SetBool("running", true);
	}
	
	//idle state
	private void Idle()
	{
		idling = true;
		running = false;
		attacking = false;
		
		anim.SetBool("running", false);
		anim.SetBool("attacking", false);
		anim.SetBool("idle", true);
	}
	
	
	//attack state
	private void Attack()
	{
		attacking = true;
		idling = false;
		running = false;
		
		anim.SetBool("idle", false);
		anim.SetBool("running", false);
		anim.SetBool("attacking", true);
		
		canMove = false;
		StartCoroutine(AttackWait());
	}
	
	IEnumerator AttackWait()
	{
		// Movement stays locked for 0.7 s after each attack.
		yield return new WaitForSeconds(0.7f);
		canMove = true;
        attacking = false;
	}
		
		
	
	
}
