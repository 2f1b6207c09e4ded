/*
 * Hurts an enemy that touches a shield piece, then removes the piece through its parent. Start
 * finds the player's sword cone for hit sounds and loads the hit effect; a hit costs one HP, plays
 * audio, refreshes the enemy's vital circle, spawns the effect and calls DisableShielder with this
 * piece's number.
 */
using UnityEngine;

public class Shielder : MonoBehaviour
{
	public VitalManager enemyVitalScript;
	public VitalCircle enemyVitalCircleScript;
	public EnemyMain enemyScript;
	public GameObject player;
	public GameObject playerSwordCone;
	public bool damaged;
	public GameObject shielderParent;
	private ShielderParent parentScript;
	public GameObject hitEffect;
	public int thisShielderNumber;

	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		playerSwordCone = player.GetComponent<PlayerAnimations> ().swordCone;
		parentScript = shielderParent.GetComponent<ShielderParent> ();
		hitEffect = Resources.Load ("effects/HitByShielderEffect") as GameObject;
		damaged = false;
	}

	void OnTriggerEnter (Collider other)
	{
		// damaged blocks a second hit while the piece is active; DisableShielder sets it back to
		// false, so a reactivated piece can hit again.
		if (other.tag == "Enemy" && damaged == false) {
			enemyVitalScript = other.GetComponent<VitalManager> ();
			enemyScript = other.GetComponent<EnemyMain> ();
			enemyVitalCircleScript = other.GetComponent<EnemyMain> ().circle.GetComponent<VitalCircle> ();
			// Fainted or waking enemies are ignored and do not use up the piece.
			if (!enemyScript.fainted && !enemyScript.waking) {

				// While the enemy flashes no HP is taken, yet the flash, sounds, effect and loss
				// of the piece still happen.
				if (enemyVitalScript.flashing == false) {
					enemyVitalScript.curHP = enemyVitalScript.curHP - 1;
					
					
				}
				enemyVitalScript.StartCoroutine ("Flash");
				other.gameObject.GetComponent<EnemyAudio> ().StartCoroutine ("HurtAudio");
				if (other.name == "CastleGuard") {
					playerSwordCone.GetComponent<SwordAudio> ().StartCoroutine ("MetalHitAudio");
				}	
				if (other.name == "Rat") {
					playerSwordCone.GetComponent<SwordAudio> ().StartCoroutine ("SoftHitAudio");
				}	
				if (other.name == "Ghost") {
					playerSwordCone.GetComponent<SwordAudio> ().StartCoroutine ("SoftHitAudio");
				}
				enemyVitalCircleScript.UpdateVitalCircle ();
				damaged = true;
				Instantiate (hitEffect, other.transform.position, Quaternion.identity);
				parentScript.DisableShielder (thisShielderNumber);
				
			}
		}
	}
}
