/*
 * Tracks how many of four shield pieces the player holds and shows that many. ShielderPickup
 * raises shielderAmount and calls UpdateShielders, which activates the first N pieces; a Shielder
 * that hits lowers the count through DisableShielder, which hides that one piece and plays a
 * sound; ClearShielders resets all to zero. Start caches the Shielder scripts these calls use.
 */
using UnityEngine;
using System.Collections;

public class ShielderParent : MonoBehaviour
{

	public GameObject shielder1;
	public GameObject shielder2;
	public GameObject shielder3;
	public GameObject shielder4;
	public Shielder shielder1script;
	public Shielder shielder2script;
	public Shielder shielder3script;
	public Shielder shielder4script;

	private bool addedSource;
	public AudioClip mySound;
    private AudioSource mySource;
	private SoundManager soundManagerScript;

	public int shielderAmount;

	// Use this for initialization
	void Start ()
	{
		shielder1script = shielder1.GetComponent<Shielder> ();
		shielder2script = shielder2.GetComponent<Shielder> ();
		shielder3script = shielder3.GetComponent<Shielder> ();
		shielder4script = shielder4.GetComponent<Shielder> ();
		shielderAmount = 0;
		shielder1.SetActive (false);
		shielder2.SetActive (false);
		shielder3.SetActive (false);
		shielder4.SetActive (false);

		soundManagerScript = GameObject.Find ("xSoundManager").GetComponent<SoundManager>();

		mySound = (AudioClip)Resources.Load("sounds/Spell_Ancient_Armor_Hit1_SOUND",typeof(AudioClip));
	}

	public void DisableShielder (int shielderNumber)
	{
		// The count drops even for a number outside 1 to 4, in which case no piece is hidden.
		shielderAmount -= 1;
		StartCoroutine("MyAudio");
		if (shielderNumber == 1) {
			shielder1script.damaged = false;
			shielder1.SetActive (false);
		}
		if (shielderNumber == 2) {
			shielder2script.damaged = false;
			shielder2.SetActive (false);
		}
		if (shielderNumber == 3) {
			shielder3script.damaged = false;
			shielder3.SetActive (false);
		}
		if (shielderNumber == 4) {
			shielder4script.damaged = false;
			shielder4.SetActive (false);
		}
	}

	public void UpdateShielders ()
	{
		// Clamps the count to 4; a negative count matches no case below and leaves the pieces as
		// they are.
		if (shielderAmount >= 4) {
			shielderAmount = 4;			
		}

		// Count and visible pieces can differ after a hit: with three held, losing piece 1 leaves
		// 2 and 3 shown, and the next pickup makes the count 3 and shows 1 to 3.
		if (shielderAmount == 0) {
			shielder1.SetActive (false);
			shielder2.SetActive (false);
			shielder3.SetActive (false);
			shielder4.SetActive (false);
		}
		if (shielderAmount == 1) {
			shielder1.SetActive (true);
			shielder2.SetActive (false);
			shielder3.SetActive (false);
			shielder4.SetActive (false);
		}
		if (shielderAmount == 2) {
			shielder1.SetActive (true);
			shielder2.SetActive (true);
			shielder3.SetActive (false);
			shielder4.SetActive (false);
		}
		if (shielderAmount == 3) {
			shielder1.SetActive (true);
			shielder2.SetActive (true);
			shielder3.SetActive (true);
			shielder4.SetActive (false);
		}
		if (shielderAmount == 4) {
			shielder1.SetActive (true);
			shielder2.SetActive (true);
			shielder3.SetActive (true);
			shielder4.SetActive (true);
		}
	}

	public void ClearShielders ()
	{
		shielderAmount = 0;

		shielder1script.damaged = false;
		shielder2script.damaged = false;
		shielder3script.damaged = false;
		shielder4script.damaged = false;
		shielder1.SetActive (false);
		shielder2.SetActive (false);
		shielder3.SetActive (false);
		shielder4.SetActive (false);

	}
	
	public IEnumerator MyAudio() {
		// A call made while a clip plays returns at once without sound; the temporary AudioSource
		// is removed after the clip's length.
		if (!addedSource) {
			addedSource = true;
			AudioSource newMySource = gameObject.AddComponent<AudioSource>(); 
			newMySource.clip = mySound;
			soundManagerScript.ChangeVolume();
			newMySource.Play();
			mySource = newMySource;
			yield return new WaitForSeconds(mySource.clip.length);
			mySource.clip = null;
			Destroy (mySource);
			addedSource = false;
		}
	}
}
