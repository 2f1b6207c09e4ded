using UnityEngine;
using System.Collections;

public class Fader : MonoBehaviour {

	public Animator anim;

	void Awake () {
		anim = GetComponent<Animator>();
	}

	//fades to black, holds while the level changes behind it, then fades back in
	public IEnumerator LevelTransition () {
		anim.SetBool("black", true);
		yield return new WaitForSeconds(1.5f);
		anim.SetBool("black", false);
	}
}
