using UnityEngine;

/// <summary>
/// Keeps HP and MP within 0..max every frame.
/// </summary>
public class BossBoomerVitalManager : MonoBehaviour {
	public GameObject sleepEffect;
	
	public int curHP, curMP;
	public int maxHP, maxMP;
	public Texture mark;
	public bool showMark;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(curHP > 0){
			// Needs a Rigidbody; physics stays on while alive.
			gameObject.rigidbody.isKinematic = false;
		}
		
		//bounds manager
		if(curHP < 0){
			curHP = 0;
		}
		if(curMP < 0){
			curMP = 0;
		}
		if(curHP >= maxHP){
			curHP = maxHP;
		}
		if(curMP >= maxMP){
			curMP = maxMP;
		}
	}

	void OnGUI(){

	}
}
