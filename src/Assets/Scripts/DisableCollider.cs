using UnityEngine;
using System.Collections;

public class DisableCollider : MonoBehaviour {
	
	public BoxCollider col;
	public float timeBeforeDisable = 1;
	// Use this for initialization
	void Start () {
		// Requires a BoxCollider on this object, or col is null when the wait ends.
		col = GetComponent<BoxCollider>();
		StartCoroutine(WaitAndDisable());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator WaitAndDisable () {
		// WaitForSeconds uses scaled time, so a zero timeScale delays the disable.
		yield return new WaitForSeconds(timeBeforeDisable);
		col.enabled = false;
	}
}
