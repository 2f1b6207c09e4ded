using UnityEngine;
using System.Collections;

public class LevelGate : MonoBehaviour {

	public bool open;

	//the tutorial gate opens once its guard faints
	public void Open () {
		open = true;
		gameObject.SetActive(false);
	}
}
