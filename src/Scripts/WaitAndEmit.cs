/*
 * Keeps this object's particle system from emitting for waitTime seconds after Start, then turns
 * emission on.
 */
using UnityEngine;
using System.Collections;

public class WaitAndEmit : MonoBehaviour {

	private ParticleSystem thisParticleSystem;
	public float		waitTime;

	// Use this for initialization
	void Start ()
	{
		thisParticleSystem = GetComponent <ParticleSystem>();

		thisParticleSystem.enableEmission = false;

		StartCoroutine ("WaitAndEmitCoroutine");
	}
	
	private IEnumerator WaitAndEmitCoroutine ()
	{
		yield return new WaitForSeconds(waitTime);

		thisParticleSystem.enableEmission = true;
	}
}
