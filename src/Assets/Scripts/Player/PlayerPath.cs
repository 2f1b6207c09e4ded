using UnityEngine;
using System.Collections;

/// <summary>
/// Click-to-move for the boy. The movement button sets a ground destination or picks an enemy, boss
/// or container, which he walks up to and attacks.
/// </summary>
public class PlayerPath : MonoBehaviour {

	public Vector3 target;
	public GameObject attackTarget;
	public bool clickedOnEnemy;
	public bool clickedOnBarrel;
	public bool clickedOnBoss;
	public float speed = 4.0f;
	public float moveSpeed = 4.0f;
	public bool canMove = true;

	//layers: 8 the ground you can walk on, 9 enemies, 10 containers (and shrines), 11 bosses
	public LayerMask movementMask = 1 << 8;
	public LayerMask enemyMask = 1 << 9;
	public LayerMask containerMask = 1 << 10;
	public LayerMask bossMask = 1 << 11;

	public GameObject clickEffect;
	public GameObject swordCone;
	public float stopDistance = 0.1f;
	private Vector3? arrivedAt;//the destination last reached; a click sets a new one, even on the same spot
	public bool isMoving;

	private WeaponSword swordScript;
	private PlayerAnimations animScript;
	private Remapper remapperScript;
	private MainMenu mainMenuScript;
	private PauseMenu pauseMenuScript;

	// Use this for initialization
	void Start () {
		animScript = GetComponent<PlayerAnimations>();

		swordCone = transform.Find("SwordCone").gameObject;
		swordScript = swordCone.GetComponent<WeaponSword>();

		// BindCanvas, MainMenuCanvas and PauseMenuCanvas must be in the scene under those names,
		// with these scripts.
		remapperScript = GameObject.Find("BindCanvas").GetComponent<Remapper>();
		mainMenuScript = GameObject.Find("MainMenuCanvas").GetComponent<MainMenu>();
		pauseMenuScript = GameObject.Find("PauseMenuCanvas").GetComponent<PauseMenu>();

		clickEffect = (GameObject)Resources.Load("effects/MovementFlag", typeof(GameObject));

		// Starting at his own position, he stands still until the first click.
		target = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		//the boy is hidden in the main menu, stands still while paused and can't do anything fainted
		if(mainMenuScript.inMainMenu || pauseMenuScript.gamePaused || animScript.fainted)
		{
			isMoving = false;
			return;
		}

		if(canMove && Time.timeScale != 0)
		{
			// The button is checked while held, not just on the press, so each frame re-aims at
			// the pointer and dragging steers. The flag is placed only on the press.
			if(Input.GetMouseButton(remapperScript.movementKey))
			{
				Click();
			}
		}

		//stops movement
		if(Input.GetKey(remapperScript.kcStop))
		{
			ClearAttackTarget();
			target = transform.position;
		}

		//walk up to a clicked enemy, container or boss and attack it once it is in the sword's reach
		bool inReach = false;

		if(clickedOnEnemy || clickedOnBarrel || clickedOnBoss)
		{
			if(!AttackTargetValid())
			{
				ClearAttackTarget();
				target = transform.position;
			}
			else
			{
				// The destination follows the target each frame, at the boy's own height.
				Vector3 temp = attackTarget.transform.position;
				temp.y = transform.position.y;
				target = temp;

				// Both must hold: something is in the cone, and it is this target. Another enemy
				// in the cone doesn't count.
				inReach = swordScript.enemyInRange && swordScript.InReach(attackTarget);
			}
		}

		// This comes after the stop key and target checks, so those still run while he can't move.
		if(!canMove)
		{
			isMoving = false;
			return;
		}

		if(inReach && !animScript.rolling)
		{
			isMoving = false;

			LookAtFlat(attackTarget.transform.position);

			//bosses can only be hurt while they stagger
			if(!clickedOnBoss || WeaponSword.BossStaggering(attackTarget))
			{
				animScript.Attack();
			}
			else if(swordScript.canHit && !animScript.attacking)
			{
				animScript.Idling();
			}
		}
		else if(!animScript.attacking)
		{
			UpdateMove();
		}
	}

	//the movement button: the ground sets the destination, an enemy, container or boss becomes the attack target
	private void Click()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		if(Physics.Raycast(ray, out hit, 100.0f, movementMask))
		{
			Vector3 dest = hit.point;
			dest.y = transform.position.y;
			target = dest;
			arrivedAt = null;

			//instantiates a move flag at position wanted
			if(Input.GetMouseButtonDown(remapperScript.movementKey))
			{
				GameObject oldEffect = GameObject.Find("MovementFlag");
				if(oldEffect != null)
				{
					Destroy(oldEffect);
				}
				GameObject clickEf = Instantiate(clickEffect, hit.point, Quaternion.identity) as GameObject;
				clickEf.name = "MovementFlag";
			}
		}

		// While he rolls, a click still moves the destination but leaves the attack target as it
		// is.
		if(animScript.rolling)
		{
			return;
		}

		GameObject picked = null;
		bool pickedEnemy = false;
		bool pickedBarrel = false;
		bool pickedBoss = false;

		RaycastHit enemyHit;
		// Each click picks one thing: an enemy first, then a boss, then a container. Each ray
		// reaches 100 units.
		if(Physics.Raycast(ray, out enemyHit, 100.0f, enemyMask) && enemyHit.collider.tag == "Enemy")
		{
			EnemyMain enemyScript = enemyHit.collider.GetComponent<EnemyMain>();

			if(enemyScript != null && !enemyScript.fainted && !enemyScript.waking)
			{
				picked = enemyHit.collider.gameObject;
				pickedEnemy = true;
			}
		}

		RaycastHit bossHit;
		if(picked == null && Physics.Raycast(ray, out bossHit, 100.0f, bossMask) && bossHit.collider.tag == "Boss")
		{
			if(WeaponSword.IsBoss(bossHit.collider.gameObject) && !WeaponSword.BossFainted(bossHit.collider.gameObject))
			{
				picked = bossHit.collider.gameObject;
				pickedBoss = true;
			}
		}

		RaycastHit containerHit;
		if(picked == null && Physics.Raycast(ray, out containerHit, 100.0f, containerMask) && containerHit.collider.tag == "Container")
		{
			Barrel barrelScript = containerHit.collider.GetComponent<Barrel>();

			if(barrelScript != null && !barrelScript.opened)
			{
				picked = containerHit.collider.gameObject;
				pickedBarrel = true;
			}
		}

		// Every click drops the old target, so a ground click ends an attack.
		ClearAttackTarget();

		if(picked != null)
		{
			attackTarget = picked;
			clickedOnEnemy = pickedEnemy;
			clickedOnBarrel = pickedBarrel;
			clickedOnBoss = pickedBoss;
			SetMouseOver(picked, true);
		}
	}

	//move the player toward the destination
	private void UpdateMove()
	{
		Vector3 dest = target;
		dest.y = transform.position.y;

		// A click sets arrivedAt to null, so a new destination always counts as unreached.
		if(target != arrivedAt && Vector3.Distance(transform.position, dest) > stopDistance)
		{
			isMoving = true;

			bool sneakHeld = Input.GetKey(remapperScript.kcSneak);

			if(!animScript.rolling)
			{
				if(sneakHeld)
				{
					animScript.Sneak();//plays sneak anim, speed 1.5
				}
				else
				{
					animScript.Run();//plays run anim
					speed = moveSpeed;
				}

				//roll, not while sneaking or going for a target
				if(Input.GetKey(remapperScript.kcRoll) && !sneakHeld && animScript.canRoll && !clickedOnEnemy && !clickedOnBarrel && !clickedOnBoss)
				{
					animScript.Roll();
				}
			}

			LookAtFlat(dest);
			// MoveTowards never overshoots: at speed 4 and 0.02 s a frame, he covers 0.08 units.
			transform.position = Vector3.MoveTowards(transform.position, dest, speed * Time.deltaTime);
		}
		else
		{
			isMoving = false;
			//the destination is used up: a teleport doesn't walk the boy back
			arrivedAt = target;

			if(!animScript.rolling && swordScript.canHit)
			{
				animScript.Idling();
			}
		}
	}

	private void LookAtFlat(Vector3 point)
	{
		point.y = transform.position.y;

		// He turns only when the point is more than 0.01 away on the flat, where a direction
		// exists.
		if((point - transform.position).sqrMagnitude > 0.0001f)
		{
			transform.LookAt(point);
		}
	}

	//is the clicked thing still there to be hit?
	private bool AttackTargetValid()
	{
		if(attackTarget == null || !attackTarget.activeInHierarchy)
		{
			return false;
		}

		if(clickedOnEnemy)
		{
			EnemyMain enemyScript = attackTarget.GetComponent<EnemyMain>();
			return enemyScript != null && !enemyScript.fainted && !enemyScript.waking;
		}

		if(clickedOnBarrel)
		{
			Barrel barrelScript = attackTarget.GetComponent<Barrel>();
			Shrine shrineScript = attackTarget.GetComponent<Shrine>();
			// A shrine counts as a container and is used up once activated.
			return barrelScript != null && !barrelScript.opened && (shrineScript == null || !shrineScript.shrineActivated);
		}

		// Anything else is treated as a boss. BossFainted is true for anything that isn't a boss,
		// so that target is dropped too.
		return !WeaponSword.BossFainted(attackTarget);
	}

	public void ClearAttackTarget()
	{
		if(attackTarget != null)
		{
			SetMouseOver(attackTarget, false);
		}

		attackTarget = null;
		clickedOnEnemy = false;
		clickedOnBarrel = false;
		clickedOnBoss = false;
	}

	private void SetMouseOver(GameObject obj, bool over)
	{
		if(obj.GetComponent<EnemyMain>() != null)
		{
			obj.GetComponent<EnemyMain>().mouseOver = over;
		}
		if(obj.GetComponent<Barrel>() != null)
		{
			obj.GetComponent<Barrel>().mouseOver = over;
		}
		if(WeaponSword.IsBoss(obj))
		{
			MonoBehaviour boss = WeaponSword.BossScript(obj);
			// The boss scripts share no type, only a public mouseOver field, which is set by
			// reflection.
			boss.GetType().GetField("mouseOver").SetValue(boss, over);
		}
	}
}
