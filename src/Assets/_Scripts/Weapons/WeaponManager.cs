/*
 * Switches among six weapon child objects found by name in Start, keeping one active at a time.
 * Each Enable method activates its own child, deactivates the other five and sets six public bools
 * to match. Start marks the sword in the bools but changes no child's active state, so until the
 * first Enable call the bools describe the sword whatever the children show.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour {

	public GameObject sword;
	public GameObject blowpipe;
	public GameObject drum;
	public GameObject hammer;
	public GameObject quarterstaff;
	public GameObject slingshot;
	public bool swordActive;
	public bool blowpipeActive;
	public bool drumActive;
	public bool hammerActive;
	public bool quarterstaffActive;
	public bool slingshotActive;

	// Use this for initialization
	void Start () {
		// Each name must match a direct child; a missing one makes the .gameObject access throw,
		// which stops the rest of Start and leaves later fields unset.
		sword = transform.Find("Sword").gameObject;
		blowpipe = transform.Find("Blowpipe").gameObject;
		drum = transform.Find("Drum").gameObject;
		hammer = transform.Find("Hammer").gameObject;
		quarterstaff = transform.Find("Quarterstaff").gameObject;
		slingshot = transform.Find("Slingshot").gameObject;
		swordActive = true;
		blowpipeActive = false;
		drumActive = false;
		hammerActive = false;
		quarterstaffActive = false;
		slingshotActive = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Needs Start to have run, as it touches all six fields; setting every child, not just the old
	/// and new one, lets this work from any prior weapon.
	/// </summary>
	public void EnableSword(){
		sword.SetActive(true);
		blowpipe.SetActive(false);
		drum.SetActive(false);
		hammer.SetActive(false);
		quarterstaff.SetActive(false);
		slingshot.SetActive(false);
		swordActive = true;
		blowpipeActive = false;
		drumActive = false;
		hammerActive = false;
		quarterstaffActive = false;
		slingshotActive = false;
	}

	public void EnableBlowpipe(){
		sword.SetActive(false);
		blowpipe.SetActive(true);
		drum.SetActive(false);
		hammer.SetActive(false);
		quarterstaff.SetActive(false);
		slingshot.SetActive(false);
		swordActive = false;
		blowpipeActive = true;
		drumActive = false;
		hammerActive = false;
		quarterstaffActive = false;
		slingshotActive = false;
	}

	public void EnableDrum(){
		sword.SetActive(false);
		blowpipe.SetActive(false);
		drum.SetActive(true);
		hammer.SetActive(false);
		quarterstaff.SetActive(false);
		slingshot.SetActive(false);
		swordActive = false;
		blowpipeActive = false;
		drumActive = true;
		hammerActive = false;
		quarterstaffActive = false;
		slingshotActive = false;
	}

	public void EnableHammer(){
		sword.SetActive(false);
		blowpipe.SetActive(false);
		drum.SetActive(false);
		hammer.SetActive(true);
		quarterstaff.SetActive(false);
		slingshot.SetActive(false);
		swordActive = false;
		blowpipeActive = false;
		drumActive = false;
		hammerActive = true;
		quarterstaffActive = false;
		slingshotActive = false;
	}

	/// <summary>
	/// Named Staff but drives the quarterstaff child and flag.
	/// </summary>
	public void EnableStaff(){
		sword.SetActive(false);
		blowpipe.SetActive(false);
		drum.SetActive(false);
		hammer.SetActive(false);
		quarterstaff.SetActive(true);
		slingshot.SetActive(false);
		swordActive = false;
		blowpipeActive = false;
		drumActive = false;
		hammerActive = false;
		quarterstaffActive = true;
		slingshotActive = false;
	}

	/// <summary>
	/// A new weapon needs its own field, flag, Find in Start and a line in every Enable method.
	/// </summary>
	public void EnableSlingshot(){
		sword.SetActive(false);
		blowpipe.SetActive(false);
		drum.SetActive(false);
		hammer.SetActive(false);
		quarterstaff.SetActive(false);
		slingshot.SetActive(true);
		swordActive = false;
		blowpipeActive = false;
		drumActive = false;
		hammerActive = false;
		quarterstaffActive = false;
		slingshotActive = true;
	}
}
