/*
 * Spawns a short-lived chaser that waits a second, then slides along the ground toward the player,
 * leaving eye effects and a trail of prints until it dies. Start randomizes the rotator's facing
 * and starts StartChasing; that coroutine clears stopped and launches Spawn and Prints, and Update
 * moves the object only while startedChasingPlayer is set and stopped is clear. Spawn ends the
 * chase by setting stopped, triggers the die animation and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class BossFinalEye : MonoBehaviour {

	public float moveSpeed;

	public float distanceToPlayer;

	public bool stopped;
	public bool startedChasingPlayer;

	public GameObject effect;
	public bool spawnStarted;

	public GameObject myLight;

	public GameObject snowdust;

	public GameObject printEffect;

	public Transform target;
	public Vector3 attackTarget;
	public GameObject player;

	public GameObject rotator;
	public GameObject rotating;

	private float rotAngle;

	private Animator anim;
	public GameObject animatedObject;

	private RaycastHit hit;
	private Vector3 forward;

	public bool rayHittingBoss;

	public GameObject eyeEffect;

	void Start () {
		if (GameObject.FindGameObjectWithTag ("Player") != null) {
			player = GameObject.FindGameObjectWithTag ("Player");
		}

		effect = (GameObject)Resources.Load ("effects/EyeEffect1", typeof(GameObject));
		printEffect = (GameObject)Resources.Load ("effects/Eyeprint1", typeof(GameObject));

		myLight.SetActive (true);
		snowdust.SetActive (false);

		rotator.GetComponent<Rotate> ().enabled = false;
		rotating.GetComponent<MoveTowards> ().enabled = false;

		anim = animatedObject.GetComponent<Animator> ();

		// The int Random.Range excludes 5, so rand is 1-4, giving one of four right-angle yaw
		// angles.
		int rand = Random.Range (1, 5);

		if (rand == 1) {
			rotAngle = 0f;
		}

		if (rand == 2) {
			rotAngle = 90f;
		}

		if (rand == 3) {
			rotAngle = 180f;
		}

		if (rand == 4) {
			rotAngle = 270f;
		}

		rotator.transform.rotation = Quaternion.Euler (0f, rotAngle, 0f);
		stopped = true;
		StartCoroutine ("StartChasing");
	}

	void Update () {

		if (GameObject.FindGameObjectWithTag ("Player") != null) {
			player = GameObject.FindGameObjectWithTag ("Player");
			distanceToPlayer = Vector3.Distance (transform.position, player.transform.position);
			target = player.transform;
		}

		// Movement aims at the player's XZ position with y fixed at 0, and rotation is yaw only;
		// while rayHittingBoss is true the facing is held.
		if (startedChasingPlayer && !stopped) {

			Vector3 whereToAttack = this.transform.position;

			whereToAttack.x = target.position.x;
			whereToAttack.y = 0f;
			whereToAttack.z = target.position.z;

			attackTarget = whereToAttack;
			transform.position = Vector3.MoveTowards (transform.position, attackTarget, moveSpeed * Time.deltaTime);

			Vector3 dir = target.position - transform.position;

			float angle = Quaternion.LookRotation(dir).eulerAngles.y;
			Quaternion targetRotation = Quaternion.Euler(0f, angle, 0f);

			if (!rayHittingBoss) {
				transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, 5 * Time.deltaTime);
			}
		}
	}

	IEnumerator StartChasing () {
		yield return new WaitForSeconds (1f);

		// spawnStarted keeps Spawn and Prints from starting twice.
		if (!spawnStarted) {
			spawnStarted = true;

			if (!startedChasingPlayer) {
				startedChasingPlayer = true;
				snowdust.SetActive (true);
				rotator.SetActive (true);
				stopped = false;


			}

			StartCoroutine ("Spawn");
			StartCoroutine ("Prints");
		}
	}

	/// <summary>
	/// One effect right away, then one every 4 s for i from 1 to 3; the fourth 4 s wait (i = 4)
	/// only delays the end, so four effects appear, the chaser stops at 16 s and is destroyed 3 s
	/// later.
	/// </summary>
	IEnumerator Spawn () {

		{					//starts immediately

			Instantiate (effect, transform.position, Quaternion.identity);
		
		}

		for (int i = 1; i < 5; i ++) {

			yield return new WaitForSeconds (4f);

			if (i <= 3) {
				Instantiate (effect, transform.position, Quaternion.identity);
			}
		}



		snowdust.SetActive (false);
		myLight.SetActive (false);
		eyeEffect.SetActive (false);

		stopped = true;

		anim.SetTrigger ("die");

		yield return new WaitForSeconds (3f);

		Destroy (this.gameObject);
	}

	/// <summary>
	/// One print right away plus 79 more at 0.2 s intervals: 80 prints over 15.8 s, each at height
	/// 0.2 under the chaser.
	/// </summary>
	IEnumerator Prints () {

		Vector3 spiderTempPos2 = transform.position;
		spiderTempPos2.x = transform.position.x;
		spiderTempPos2.y = 0.2f;
		spiderTempPos2.z = transform.position.z;

		Instantiate (printEffect, spiderTempPos2, transform.rotation);

		for (int i = 1; i < 80; i ++) {

			yield return new WaitForSeconds (.2f);

			Vector3 spiderTempPos = transform.position;
			spiderTempPos.x = transform.position.x;
			spiderTempPos.y = 0.2f;
			spiderTempPos.z = transform.position.z;

			Instantiate (printEffect, spiderTempPos, transform.rotation);
		}

	}
}
