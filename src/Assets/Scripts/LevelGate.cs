using UnityEngine;
using System.Collections;

public class LevelGate : MonoBehaviour {

	//the tutorial gate opens once its guard faints
	public void Open () {
		gameObject.SetActive(false);
	}
}
