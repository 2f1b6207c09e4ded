/*
 * Lowers the cell bars ten seconds after Start: it plays a creak sound and this object's
 * animation, then starts StartLines2 in the narration two seconds later. BarAudio adds a temporary
 * AudioSource and destroys it once the clip ends. Because addedSource is never cleared, the sound
 * plays at most once per instance.
 */
using UnityEngine;
using System.Collections;

public class DungeonCellBars : MonoBehaviour {
	
	public bool opened;
	
	public GameObject narrationManager;
	public GameObject soundManager;
	
	private NarrationManager narrationManagerScript;
	private SoundManager soundManagerScript;
	
	private bool addedSource;
	private AudioClip openSound;
	private AudioSource openSource;
	
	// Use this for initialization
	void Start () {
		narrationManager = GameObject.Find("xNarrationManager");
		soundManager = GameObject.Find("xSoundManager");
		
		narrationManagerScript = narrationManager.GetComponent<NarrationManager>();
		soundManagerScript = soundManager.GetComponent<SoundManager>();
		
		openSound = (AudioClip)Resources.Load("sounds/MetalCreak_SOUND", typeof(AudioClip));
		StartCoroutine("LowerBars");
	}
	
	public IEnumerator LowerBars() {
		// The two waits add up to ten seconds before the bars move.
		yield return(new WaitForSeconds (5));
		yield return(new WaitForSeconds (5));
		
		StartCoroutine("BarAudio");
		
		animation.Play();
		
		// Delays the narration by two seconds after the sound and the animation start.
		yield return(new WaitForSeconds (2));
		
		narrationManagerScript.StartLines2();//2 is later on the path
	}
	
	public IEnumerator BarAudio() {
		if (!addedSource) {
			addedSource = true;
			var newOpenSource = this.gameObject.AddComponent<AudioSource> ();
			newOpenSource.clip = openSound;
			
			soundManagerScript.ChangeVolume();
			
			newOpenSource.Play ();
			openSource = newOpenSource;
			// The source is destroyed after the clip's length.
			yield return new WaitForSeconds (openSource.clip.length);
			openSource.clip = null;
			Destroy (openSource);
		}
	}
}
