/*
 * Debug animation driver. Pressing B clears the other state bools and sets walking; pressing C
 * does the same for attacking.
 */
using UnityEngine;

public class StumperAnimDemo : MonoBehaviour {
	public Animator anim;

	// Use this for initialization
	void Start ()
    {
        anim = GetComponent <Animator>();
	}
	
	// Update is called once per frame
	void Update ()
    {
		//WALKING
		if (Input.GetKeyDown(KeyCode.B))
		{
			// GetKeyDown is true only on the frame the key goes down, so holding the key does not
			// set the bools again.
			anim.SetBool("running", 	false);
			anim.SetBool("attacking",	false);
			anim.SetBool("fainted", 	false);
			anim.SetBool("idling", 		false);
			anim.SetBool("waking", 		false);
			anim.SetBool("walking", 	true);
		}

		// ATTACK
		if (Input.GetKeyDown(KeyCode.C))
		{
			anim.SetBool("running", 	false);
			anim.SetBool("fainted", 	false);
			anim.SetBool("idling", 		false);
			anim.SetBool("waking", 		false);
			anim.SetBool("walking", 	false);
			anim.SetBool("attacking",	true);
		}
    }
}
