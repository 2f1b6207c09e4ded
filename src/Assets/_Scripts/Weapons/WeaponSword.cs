using UnityEngine;
using System.Collections;

public class WeaponSword : MonoBehaviour {

	public bool enemyInRange;
	public bool canHit = true;
	public int damage = 1;
}
