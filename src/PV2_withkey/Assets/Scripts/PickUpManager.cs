/*
 * Caches the shielder parent's script at Start and forwards ClearPickUps to its ClearShielders.
 */
using UnityEngine;

public class PickUpManager : MonoBehaviour
{

	public GameObject shielderParent;
	public ShielderParent shielderParentScript;

	// Use this for initialization
	void Start ()
	{
		shielderParentScript = shielderParent.GetComponent<ShielderParent> ();

	}

	public void ClearPickUps ()
	{
		shielderParentScript.ClearShielders ();
	}
}
