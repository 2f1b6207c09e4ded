using UnityEngine;
using System.Collections;

public class PlayerPath : MonoBehaviour {

	public Vector3 target;
	public GameObject attackTarget;
	public bool clickedOnEnemy;
	public bool clickedOnBarrel;
	public bool clickedOnBoss;
	public float speed = 4.0f;
	public float moveSpeed = 4.0f;
	public bool canMove = true;
}
