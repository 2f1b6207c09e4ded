/*
 * Swaps the sprites of two UI images so they show a character's current health and, for the
 * player, magic as a segmented ring. Start caches the character's VitalManager, loads every ring
 * sprite from the Resources folder under vitalCircle, then schedules one refresh a frame later
 * through the UpdateCircleAtStart coroutine. UpdateVitalCircle reads maxMP and curMP (player only)
 * and maxHP and curHP from that VitalManager. It picks the one sprite whose name encodes each
 * pair, writing magic to circle2 and health to circle. Between refreshes the only state kept is
 * the cached VitalManager and the loaded sprites, so each refresh rebuilds the picture from the
 * current values alone.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// The sprite fields follow one naming scheme: cX_Y is the health ring with X maximum and Y current
/// points, mX_Y is the magic ring with X maximum and Y current points, mX is that magic ring when
/// full, and bY is the sixteen-point ring at Y points. Start overwrites every one of these fields,
/// so sprites assigned in the Inspector are replaced at runtime.
/// </summary>
public class VitalCircle : MonoBehaviour {

	/// <summary>
	/// The character whose vitals are shown. Its tag decides whether the magic ring is updated, and
	/// it must carry a VitalManager, since Start takes that component from it and UpdateVitalCircle
	/// reads it without a null check.
	/// </summary>
	public GameObject thisCharacter;
	/// <summary>
	/// Cached in Start. If thisCharacter has no VitalManager, GetComponent leaves this null and
	/// every UpdateVitalCircle call throws.
	/// </summary>
	VitalManager vitalScript;
	
	/// <summary>
	/// The health ring image, set for every character whose maxHP is one of the handled sizes.
	/// </summary>
	public Image circle;

	/// <summary>
	/// The magic ring image, touched only when thisCharacter is tagged Player, so it may stay
	/// unassigned on other characters.
	/// </summary>
	public Image circle2;

	//HP Circle

		//Circle 2
			//HP 2
	public Sprite c2_2;

			//HP 1
	public Sprite c2_1;

			//HP 0
	public Sprite c2_0;

		//Circle 3
			//HP 3
	public Sprite c3_3;

			//HP 2
	public Sprite c3_2;

			//HP 1
	public Sprite c3_1;

			//HP 0
	public Sprite c3_0;

		//Circle 4
			//HP 4
	public Sprite c4_4;

			//HP 3
	public Sprite c4_3;

			//HP 2
	public Sprite c4_2;

			//HP 1
	public Sprite c4_1;

			//HP 0
	public Sprite c4_0;

		//Circle 5
			//HP 5
	public Sprite c5_5;

			//HP 4
	public Sprite c5_4;

			//HP 3
	public Sprite c5_3;

			//HP 2
	public Sprite c5_2;

			//HP 1
	public Sprite c5_1;

			//HP 0
	public Sprite c5_0;

		//Circle 6
			//HP 6
	public Sprite c6_6;

			//HP 5
	public Sprite c6_5;

			//HP 4
	public Sprite c6_4;

			//HP 3
	public Sprite c6_3;

			//HP 2
	public Sprite c6_2;

			//HP 1
	public Sprite c6_1;

			//HP 0
	public Sprite c6_0;

		//Circle 7
			//HP 7
	public Sprite c7_7;

			//HP 6
	public Sprite c7_6;

			//HP 5
	public Sprite c7_5;

			//HP 4
	public Sprite c7_4;

			//HP 3
	public Sprite c7_3;

			//HP 2
	public Sprite c7_2;

			//HP 1
	public Sprite c7_1;

			//HP 0
	public Sprite c7_0;

		//Circle 8
			//HP 8
	public Sprite c8_8;

			//HP 7
	public Sprite c8_7;

			//HP 6
	public Sprite c8_6;

			//HP 5
	public Sprite c8_5;

			//HP 4
	public Sprite c8_4;

			//HP 3
	public Sprite c8_3;

			//HP 2
	public Sprite c8_2;

			//HP 1
	public Sprite c8_1;

			//HP 0
	public Sprite c8_0;

//MP Circle
		//Full Mp Circles
			//MP 8
	public Sprite m8;

			//MP 7
	public Sprite m7;

			//MP 6
	public Sprite m6;

			//MP 5
	public Sprite m5;

			//MP 4
	public Sprite m4;

			//MP 3
	public Sprite m3;

			//MP 2
	public Sprite m2;

			//MP 1
	public Sprite m1;

			//MP 0
	public Sprite m0;

		//Mp Circle 2
			//Mp 2
	public Sprite m2_2;

			//Mp 1
	public Sprite m2_1;

			//Mp 0
	public Sprite m2_0;

		//Mp Circle 3
			//Mp 2
	public Sprite m3_2;

			//Mp 1
	public Sprite m3_1;

			//Mp 0
	public Sprite m3_0;

		//Mp Circle 4
			//Mp 3
	public Sprite m4_3;

			//Mp 2
	public Sprite m4_2;

			//Mp 1
	public Sprite m4_1;

			//Mp 0
	public Sprite m4_0;

		//Mp Circle 5
			//Mp 4
	public Sprite m5_4;

			//Mp 3
	public Sprite m5_3;

			//Mp 2
	public Sprite m5_2;

			//Mp 1
	public Sprite m5_1;

			//Mp 0
	public Sprite m5_0;

		//Mp Circle 6
			//Mp 5
	public Sprite m6_5;

			//Mp 4
	public Sprite m6_4;

			//Mp 3
	public Sprite m6_3;

			//Mp 2
	public Sprite m6_2;

			//Mp 1
	public Sprite m6_1;

			//Mp 0
	public Sprite m6_0;

		//Mp Circle 7
			//Mp 6
	public Sprite m7_6;

			//Mp 5
	public Sprite m7_5;

			//Mp 4
	public Sprite m7_4;

			//Mp 3
	public Sprite m7_3;

			//Mp 2
	public Sprite m7_2;

			//Mp 1
	public Sprite m7_1;

			//Mp 0
	public Sprite m7_0;

		//Mp Circle 8
			//Mp 7
	public Sprite m8_7;

			//Mp 6
	public Sprite m8_6;

			//Mp 5
	public Sprite m8_5;

			//Mp 4
	public Sprite m8_4;

			//Mp 3
	public Sprite m8_3;

			//Mp 2
	public Sprite m8_2;

			//Mp 1
	public Sprite m8_1;

			//Mp 0
	public Sprite m8_0;




	//Boss Circle
		//hp 16
	public Sprite b16;

		//hp 15
	public Sprite b15;

		//hp 14
	public Sprite b14;

		//hp 13
	public Sprite b13;

		//hp 12
	public Sprite b12;

		//hp 11
	public Sprite b11;

		//hp 10
	public Sprite b10;

		//hp 9
	public Sprite b9;

		//hp 8
	public Sprite b8;

		//hp 7
	public Sprite b7;

		//hp 6
	public Sprite b6;

		//hp 5
	public Sprite b5;

		//hp 4
	public Sprite b4;

		//hp 3
	public Sprite b3;

		//hp 2
	public Sprite b2;

		//hp 1
	public Sprite b1;

		//hp 0
	public Sprite b0;

	/// <summary>
	/// Load order does not matter, because each field has its own path and nothing reads the
	/// sprites until the deferred refresh. A path with no matching Sprite asset yields null, and a
	/// later refresh would assign that null to the image.
	/// </summary>
	void Start () {
		// This must happen before any UpdateVitalCircle call, which reads vitalScript without
		// checking it.
		vitalScript = thisCharacter.GetComponent<VitalManager>();

		//MP Circle 8 (arcane prodigy)
		//MP 7-0
		m8_7 = Resources.Load("vitalCircle/MagicCircle8_7", typeof(Sprite)) as Sprite;
		m8_6 = Resources.Load("vitalCircle/MagicCircle8_6", typeof(Sprite)) as Sprite;
		m8_5 = Resources.Load("vitalCircle/MagicCircle8_5", typeof(Sprite)) as Sprite;
		m8_4 = Resources.Load("vitalCircle/MagicCircle8_4", typeof(Sprite)) as Sprite;
		m8_3 = Resources.Load("vitalCircle/MagicCircle8_3", typeof(Sprite)) as Sprite;
		m8_2 = Resources.Load("vitalCircle/MagicCircle8_2", typeof(Sprite)) as Sprite;
		m8_1 = Resources.Load("vitalCircle/MagicCircle8_1", typeof(Sprite)) as Sprite;
		m8_0 = Resources.Load("vitalCircle/MagicCircle8_0", typeof(Sprite)) as Sprite;

		//MP Circle 7 (wizard)
		//MP 6-0
		m7_6 = Resources.Load("vitalCircle/MagicCircle7_6", typeof(Sprite)) as Sprite;
		m7_5 = Resources.Load("vitalCircle/MagicCircle7_5", typeof(Sprite)) as Sprite;
		m7_4 = Resources.Load("vitalCircle/MagicCircle7_4", typeof(Sprite)) as Sprite;
		m7_3 = Resources.Load("vitalCircle/MagicCircle7_3", typeof(Sprite)) as Sprite;
		m7_2 = Resources.Load("vitalCircle/MagicCircle7_2", typeof(Sprite)) as Sprite;
		m7_1 = Resources.Load("vitalCircle/MagicCircle7_1", typeof(Sprite)) as Sprite;
		m7_0 = Resources.Load("vitalCircle/MagicCircle7_0", typeof(Sprite)) as Sprite;

		//MP Circle 6 (hiebourcier)
		//MP 5-0
		m6_5 = Resources.Load("vitalCircle/MagicCircle6_5", typeof(Sprite)) as Sprite;
		m6_4 = Resources.Load("vitalCircle/MagicCircle6_4", typeof(Sprite)) as Sprite;
		m6_3 = Resources.Load("vitalCircle/MagicCircle6_3", typeof(Sprite)) as Sprite;
		m6_2 = Resources.Load("vitalCircle/MagicCircle6_2", typeof(Sprite)) as Sprite;
		m6_1 = Resources.Load("vitalCircle/MagicCircle6_1", typeof(Sprite)) as Sprite;
		m6_0 = Resources.Load("vitalCircle/MagicCircle6_0", typeof(Sprite)) as Sprite;

		//MP Circle 5 (magerie)
		//MP 4-0
		m5_4 = Resources.Load("vitalCircle/MagicCircle5_4", typeof(Sprite)) as Sprite;
		m5_3 = Resources.Load("vitalCircle/MagicCircle5_3", typeof(Sprite)) as Sprite;
		m5_2 = Resources.Load("vitalCircle/MagicCircle5_2", typeof(Sprite)) as Sprite;
		m5_1 = Resources.Load("vitalCircle/MagicCircle5_1", typeof(Sprite)) as Sprite;
		m5_0 = Resources.Load("vitalCircle/MagicCircle5_0", typeof(Sprite)) as Sprite;

		//MP Circle 4 (sorcerie)
		//MP 3-0
		m4_3 = Resources.Load("vitalCircle/MagicCircle4_3", typeof(Sprite)) as Sprite;
		m4_2 = Resources.Load("vitalCircle/MagicCircle4_2", typeof(Sprite)) as Sprite;
		m4_1 = Resources.Load("vitalCircle/MagicCircle4_1", typeof(Sprite)) as Sprite;
		m4_0 = Resources.Load("vitalCircle/MagicCircle4_0", typeof(Sprite)) as Sprite;

		//MP Circle 3 (acolyte)
		//MP 2-0
		m3_2 = Resources.Load("vitalCircle/MagicCircle3_2", typeof(Sprite)) as Sprite;
		m3_1 = Resources.Load("vitalCircle/MagicCircle3_1", typeof(Sprite)) as Sprite;
		m3_0 = Resources.Load("vitalCircle/MagicCircle3_0", typeof(Sprite)) as Sprite;

		//MP Circle 2 (esper)
		//MP 2-0
		m2_2 = Resources.Load("vitalCircle/MagicCircle2", typeof(Sprite)) as Sprite;
		// The m2_2 load above reads the same MagicCircle2 asset as m2 further down. At maxMP 2 the
		// full ring is therefore that shared sprite, while maxMP 3 to 8 use the separate full
		// sprites m3 to m8.
		m2_1 = Resources.Load("vitalCircle/MagicCircle2_1", typeof(Sprite)) as Sprite;
		m2_0 = Resources.Load("vitalCircle/MagicCircle2_0", typeof(Sprite)) as Sprite;

		//MP Circle 8 (arcane prodigy)
		//MP 8
		m8 = Resources.Load("vitalCircle/MagicCircle8", typeof(Sprite)) as Sprite;

		//MP Circle 7 (wizard)
		//MP 7
		m7 = Resources.Load("vitalCircle/MagicCircle7", typeof(Sprite)) as Sprite;

		//MP Circle 6 (hiebourcier)
		//MP 6
		m6 = Resources.Load("vitalCircle/MagicCircle6", typeof(Sprite)) as Sprite;

		//MP Circle 5 (magerie)
		//MP 5
		m5 = Resources.Load("vitalCircle/MagicCircle5", typeof(Sprite)) as Sprite;

		//MP Circle 4 (sorcerie)
		//MP 4
		m4 = Resources.Load("vitalCircle/MagicCircle4", typeof(Sprite)) as Sprite;

		//MP Circle 3 (acolyte)
		//MP 3
		m3 = Resources.Load("vitalCircle/MagicCircle3", typeof(Sprite)) as Sprite;

		//MP Circle 2 (esper)
		//MP 2
		m2 = Resources.Load("vitalCircle/MagicCircle2", typeof(Sprite)) as Sprite;

		// MagicCircle1 and MagicCircle0 use the same single-number naming as the full-ring assets
		// above, with no current-value suffix.
		m1 = Resources.Load("vitalCircle/MagicCircle1", typeof(Sprite)) as Sprite;
		m0 = Resources.Load("vitalCircle/MagicCircle0", typeof(Sprite)) as Sprite;


		//HP Circle 2
		c2_2 = Resources.Load("vitalCircle/VitalCircle2_2", typeof(Sprite)) as Sprite;
		// Health assets are named VitalCircleX_Y to match the fields cX_Y. Unlike the magic rings,
		// each full health ring has its own X_X asset, e.g. VitalCircle2_2 for c2_2.
		c2_1 = Resources.Load("vitalCircle/VitalCircle2_1", typeof(Sprite)) as Sprite;
		c2_0 = Resources.Load("vitalCircle/VitalCircle2_0", typeof(Sprite)) as Sprite;

		//HP Circle 3
		c3_3 = Resources.Load("vitalCircle/VitalCircle3_3", typeof(Sprite)) as Sprite;
		c3_2 = Resources.Load("vitalCircle/VitalCircle3_2", typeof(Sprite)) as Sprite;
		c3_1 = Resources.Load("vitalCircle/VitalCircle3_1", typeof(Sprite)) as Sprite;
		c3_0 = Resources.Load("vitalCircle/VitalCircle3_0", typeof(Sprite)) as Sprite;

		//HP Circle 4
		c4_4 = Resources.Load("vitalCircle/VitalCircle4_4", typeof(Sprite)) as Sprite;
		c4_3 = Resources.Load("vitalCircle/VitalCircle4_3", typeof(Sprite)) as Sprite;
		c4_2 = Resources.Load("vitalCircle/VitalCircle4_2", typeof(Sprite)) as Sprite;
		c4_1 = Resources.Load("vitalCircle/VitalCircle4_1", typeof(Sprite)) as Sprite;
		c4_0 = Resources.Load("vitalCircle/VitalCircle4_0", typeof(Sprite)) as Sprite;

		//HP Circle 5
		c5_5 = Resources.Load("vitalCircle/VitalCircle5_5", typeof(Sprite)) as Sprite;
		c5_4 = Resources.Load("vitalCircle/VitalCircle5_4", typeof(Sprite)) as Sprite;
		c5_3 = Resources.Load("vitalCircle/VitalCircle5_3", typeof(Sprite)) as Sprite;
		c5_2 = Resources.Load("vitalCircle/VitalCircle5_2", typeof(Sprite)) as Sprite;
		c5_1 = Resources.Load("vitalCircle/VitalCircle5_1", typeof(Sprite)) as Sprite;
		c5_0 = Resources.Load("vitalCircle/VitalCircle5_0", typeof(Sprite)) as Sprite;

		//HP Circle 6
		c6_6 = Resources.Load("vitalCircle/VitalCircle6_6", typeof(Sprite)) as Sprite;
		c6_5 = Resources.Load("vitalCircle/VitalCircle6_5", typeof(Sprite)) as Sprite;
		c6_4 = Resources.Load("vitalCircle/VitalCircle6_4", typeof(Sprite)) as Sprite;
		c6_3 = Resources.Load("vitalCircle/VitalCircle6_3", typeof(Sprite)) as Sprite;
		c6_2 = Resources.Load("vitalCircle/VitalCircle6_2", typeof(Sprite)) as Sprite;
		c6_1 = Resources.Load("vitalCircle/VitalCircle6_1", typeof(Sprite)) as Sprite;
		c6_0 = Resources.Load("vitalCircle/VitalCircle6_0", typeof(Sprite)) as Sprite;

		//HP Circle 7
		c7_7 = Resources.Load("vitalCircle/VitalCircle7_7", typeof(Sprite)) as Sprite;
		c7_6 = Resources.Load("vitalCircle/VitalCircle7_6", typeof(Sprite)) as Sprite;
		c7_5 = Resources.Load("vitalCircle/VitalCircle7_5", typeof(Sprite)) as Sprite;
		c7_4 = Resources.Load("vitalCircle/VitalCircle7_4", typeof(Sprite)) as Sprite;
		c7_3 = Resources.Load("vitalCircle/VitalCircle7_3", typeof(Sprite)) as Sprite;
		c7_2 = Resources.Load("vitalCircle/VitalCircle7_2", typeof(Sprite)) as Sprite;
		c7_1 = Resources.Load("vitalCircle/VitalCircle7_1", typeof(Sprite)) as Sprite;
		c7_0 = Resources.Load("vitalCircle/VitalCircle7_0", typeof(Sprite)) as Sprite;

		//HP Circle 8
		c8_8 = Resources.Load("vitalCircle/VitalCircle8_8", typeof(Sprite)) as Sprite;
		c8_7 = Resources.Load("vitalCircle/VitalCircle8_7", typeof(Sprite)) as Sprite;
		c8_6 = Resources.Load("vitalCircle/VitalCircle8_6", typeof(Sprite)) as Sprite;
		c8_5 = Resources.Load("vitalCircle/VitalCircle8_5", typeof(Sprite)) as Sprite;
		c8_4 = Resources.Load("vitalCircle/VitalCircle8_4", typeof(Sprite)) as Sprite;
		c8_3 = Resources.Load("vitalCircle/VitalCircle8_3", typeof(Sprite)) as Sprite;
		c8_2 = Resources.Load("vitalCircle/VitalCircle8_2", typeof(Sprite)) as Sprite;
		c8_1 = Resources.Load("vitalCircle/VitalCircle8_1", typeof(Sprite)) as Sprite;
		c8_0 = Resources.Load("vitalCircle/VitalCircle8_0", typeof(Sprite)) as Sprite;

		//HP Boss
		b16 = Resources.Load("vitalCircle/BossCircle_16_16", typeof(Sprite)) as Sprite;
		// Boss assets share the prefix BossCircle_16_ with the current points last, so b16 down to
		// b0 give one sprite for every value of a sixteen-point ring.
		b15 = Resources.Load("vitalCircle/BossCircle_16_15", typeof(Sprite)) as Sprite;
		b14 = Resources.Load("vitalCircle/BossCircle_16_14", typeof(Sprite)) as Sprite;
		b13 = Resources.Load("vitalCircle/BossCircle_16_13", typeof(Sprite)) as Sprite;
		b12 = Resources.Load("vitalCircle/BossCircle_16_12", typeof(Sprite)) as Sprite;
		b11 = Resources.Load("vitalCircle/BossCircle_16_11", typeof(Sprite)) as Sprite;
		b10 = Resources.Load("vitalCircle/BossCircle_16_10", typeof(Sprite)) as Sprite;
		b9 = Resources.Load("vitalCircle/BossCircle_16_9", typeof(Sprite)) as Sprite;
		b8 = Resources.Load("vitalCircle/BossCircle_16_8", typeof(Sprite)) as Sprite;
		b7 = Resources.Load("vitalCircle/BossCircle_16_7", typeof(Sprite)) as Sprite;
		b6 = Resources.Load("vitalCircle/BossCircle_16_6", typeof(Sprite)) as Sprite;
		b5 = Resources.Load("vitalCircle/BossCircle_16_5", typeof(Sprite)) as Sprite;
		b4 = Resources.Load("vitalCircle/BossCircle_16_4", typeof(Sprite)) as Sprite;
		b3 = Resources.Load("vitalCircle/BossCircle_16_3", typeof(Sprite)) as Sprite;
		b2 = Resources.Load("vitalCircle/BossCircle_16_2", typeof(Sprite)) as Sprite;
		b1 = Resources.Load("vitalCircle/BossCircle_16_1", typeof(Sprite)) as Sprite;
		b0 = Resources.Load("vitalCircle/BossCircle_16_0", typeof(Sprite)) as Sprite;

		// The coroutine is started by name, which Unity resolves on this component at runtime.
		// Renaming UpdateCircleAtStart without updating this string means the coroutine is not
		// found and no initial refresh happens.
		StartCoroutine("UpdateCircleAtStart");
	}

	/// <summary>
	/// Waits one frame before the first refresh, so values other components set in their own Start,
	/// including any the VitalManager sets, are in place whatever order Unity ran the Start methods
	/// in.
	/// </summary>
	public IEnumerator UpdateCircleAtStart () {
		
		// Yielding a plain value such as 0 resumes the coroutine on the next frame.
		yield return 0;
		UpdateVitalCircle();
	}
	
	
	/// <summary>
	/// Each block pairs one maximum with a ladder of exact matches on the current value plus a
	/// final &lt;= 0 case, so the chosen sprite is a pure lookup of the (maximum, current) pair.
	/// The ifs are not chained with else, but at most one fires per block because the tested values
	/// exclude each other. A maximum outside the handled sizes, or a current value above its
	/// maximum (e.g. curHP 5 with maxHP 4), matches nothing and leaves the previous sprite in
	/// place. A negative current value is drawn as empty.
	/// </summary>
	public void UpdateVitalCircle () {
		//magic pool
		if (thisCharacter.tag == "Player") {
			//arcane
			if (vitalScript.maxMP == 8){
				// The full ring at maxMP 8 uses m8 (MagicCircle8) rather than an 8_8 sprite. Every
				// other maxMP block does the same with its own mX, except maxMP 2, which uses
				// m2_2.
				if (vitalScript.curMP == 8) {
					circle2.sprite = m8;	
				}
				//7
				if (vitalScript.curMP == 7) {
					circle2.sprite = m8_7;
				}
				//6
				if (vitalScript.curMP == 6) {
					circle2.sprite = m8_6;
				}
				//5
				if (vitalScript.curMP == 5) {
					circle2.sprite = m8_5;
				}
				//4
				if (vitalScript.curMP == 4) {
					circle2.sprite = m8_4;
				}
				//3
				if (vitalScript.curMP == 3) {
					circle2.sprite = m8_3;
				}
				//2
				if (vitalScript.curMP == 2) {
					circle2.sprite = m8_2;
				}
				//1
				if (vitalScript.curMP == 1) {
					circle2.sprite = m8_1;
				}
				//MP 0
				if (vitalScript.curMP <= 0) {
					// Using <= 0 rather than == 0 means magic spent below zero still shows the
					// empty ring.
					circle2.sprite = m8_0;
				}	
			}
			//wizard
			if (vitalScript.maxMP == 7){
				if (vitalScript.curMP == 7) {
					circle2.sprite = m7;	
				}
				//6
				if (vitalScript.curMP == 6) {
					circle2.sprite = m7_6;
				}
				//5
				if (vitalScript.curMP == 5) {
					circle2.sprite = m7_5;
				}
				//4
				if (vitalScript.curMP == 4) {
					// For maxMP 7 and curMP 4 this is the branch taken: circle2 gets m7_4, loaded
					// from MagicCircle7_4.
					circle2.sprite = m7_4;
				}
				//3
				if (vitalScript.curMP == 3) {
					circle2.sprite = m7_3;
				}
				//2
				if (vitalScript.curMP == 2) {
					circle2.sprite = m7_2;
				}
				//1
				if (vitalScript.curMP == 1) {
					circle2.sprite = m7_1;
				}
				//MP 0
				if (vitalScript.curMP <= 0) {
					circle2.sprite = m7_0;
				}	
			}
			//hiebourcier
			if (vitalScript.maxMP == 6){
				if (vitalScript.curMP == 6) {
					circle2.sprite = m6;	
				}
				//5
				if (vitalScript.curMP == 5) {
					circle2.sprite = m6_5;
				}
				//4
				if (vitalScript.curMP == 4) {
					circle2.sprite = m6_4;
				}
				//3
				if (vitalScript.curMP == 3) {
					circle2.sprite = m6_3;
				}
				//2
				if (vitalScript.curMP == 2) {
					circle2.sprite = m6_2;
				}
				//1
				if (vitalScript.curMP == 1) {
					circle2.sprite = m6_1;
				}
				//MP 0
				if (vitalScript.curMP <= 0) {
					circle2.sprite = m6_0;
				}	
			}
			//magerie
			if (vitalScript.maxMP == 5){
				if (vitalScript.curMP == 5) {
					circle2.sprite = m5;	
				}
				//4
				if (vitalScript.curMP == 4) {
					circle2.sprite = m5_4;
				}
				//3
				if (vitalScript.curMP == 3) {
					circle2.sprite = m5_3;
				}
				//2
				if (vitalScript.curMP == 2) {
					circle2.sprite = m5_2;
				}
				//1
				if (vitalScript.curMP == 1) {
					circle2.sprite = m5_1;
				}
				//MP 0
				if (vitalScript.curMP <= 0) {
					circle2.sprite = m5_0;
				}	
			}
			//sorcerie
			if (vitalScript.maxMP == 4){
				if (vitalScript.curMP == 4) {
					// At maxMP 4, curMP 4 selects m4 (MagicCircle4) and curMP 3 selects m4_3, so
					// this ring has five pictures for its five values 0 to 4.
					circle2.sprite = m4;	
				}
				//3
				if (vitalScript.curMP == 3) {
					circle2.sprite = m4_3;
				}
				//2
				if (vitalScript.curMP == 2) {
					circle2.sprite = m4_2;
				}
				//1
				if (vitalScript.curMP == 1) {
					circle2.sprite = m4_1;
				}
				//MP 0
				if (vitalScript.curMP <= 0) {
					circle2.sprite = m4_0;
				}	
			}
			//acolyte
			if (vitalScript.maxMP == 3){
				if (vitalScript.curMP == 3) {
					circle2.sprite = m3;	
				}
				//2
				if (vitalScript.curMP == 2) {
					circle2.sprite = m3_2;
				}
				//1
				if (vitalScript.curMP == 1) {
					circle2.sprite = m3_1;
				}
				//MP 0
				if (vitalScript.curMP <= 0) {
					circle2.sprite = m3_0;
				}	
			}
			//esper
			if (vitalScript.maxMP == 2){
				if (vitalScript.curMP == 2) {
					circle2.sprite = m2_2;	
				}
				//1
				if (vitalScript.curMP == 1) {
					circle2.sprite = m2_1;
				}
				//MP 0
				if (vitalScript.curMP <= 0) {
					// No block exists for maxMP 1, 0 or above 8, so such a player's circle2 keeps
					// its previous sprite.
					circle2.sprite = m2_0;
				}	
			}
		}

		//Player HP Circle 2 (bandit)
		//HP 2
		if (vitalScript.maxHP == 2){
			// Health is updated for every character regardless of tag. Only maxHP values 2 to 8
			// and 16 have blocks, so e.g. maxHP 1 or 10 leaves circle unchanged.
			if (vitalScript.curHP == 2) {
				circle.sprite = c2_2;	
			}
			//HP 1
			if (vitalScript.curHP == 1) {
				circle.sprite = c2_1;
			}
			//HP 0
			if (vitalScript.curHP <= 0) {
				// Example: maxHP 2 with curHP -1 lands here and shows c2_0.
				circle.sprite = c2_0;
			}
		}


		//Player Circle 3 (thug)
		//HP 3
		if (vitalScript.maxHP == 3){
			if (vitalScript.curHP == 3) {
				circle.sprite = c3_3;	
			}
			//HP 2
			if (vitalScript.curHP == 2) {
				circle.sprite = c3_2;
			}
			//HP 1
			if (vitalScript.curHP == 1) {
				circle.sprite = c3_1;
			}
			//HP 0
			if (vitalScript.curHP <= 0) {
				circle.sprite = c3_0;
			}
		}


		//Player Circle 4 (mercenary)
		//HP 4
		if (vitalScript.maxHP == 4){
			if (vitalScript.curHP == 4) {
				circle.sprite = c4_4;	
			}
			//HP 3
			if (vitalScript.curHP == 3) {
				circle.sprite = c4_3;
			}
			//HP 2
			if (vitalScript.curHP == 2) {
				circle.sprite = c4_2;
			}
			//HP 1
			if (vitalScript.curHP == 1) {
				circle.sprite = c4_1;
			}
			//HP 0
			if (vitalScript.curHP <= 0) {
				// Example: maxHP 4 with curHP 0 selects c4_0, loaded from VitalCircle4_0.
				circle.sprite = c4_0;
			}
		}
	

		//Player Circle 5 (soldier)
		//HP 5
		if (vitalScript.maxHP == 5){
			if (vitalScript.curHP == 5) {
				circle.sprite = c5_5;	
			}
			//HP 4
			if (vitalScript.curHP == 4) {
				circle.sprite = c5_4;
			}
			//HP 3
			if (vitalScript.curHP == 3) {
				circle.sprite = c5_3;
			}
			//HP 2
			if (vitalScript.curHP == 2) {
				circle.sprite = c5_2;
			}
			//HP 1
			if (vitalScript.curHP == 1) {
				circle.sprite = c5_1;
			}
			//HP 0
			if (vitalScript.curHP <= 0) {
				circle.sprite = c5_0;
			}
		}


		//Player Circle 6 (knight)
		//HP 6
		if (vitalScript.maxHP == 6){
			if (vitalScript.curHP == 6) {
				circle.sprite = c6_6;	
			}
			//HP 5
			if (vitalScript.curHP == 5) {
				circle.sprite = c6_5;
			}
			//HP 4
			if (vitalScript.curHP == 4) {
				circle.sprite = c6_4;
			}
			//HP 3
			if (vitalScript.curHP == 3) {
				circle.sprite = c6_3;
			}
			//HP 2
			if (vitalScript.curHP == 2) {
				circle.sprite = c6_2;
			}
			//HP 1
			if (vitalScript.curHP == 1) {
				circle.sprite = c6_1;
			}
			//HP 0
			if (vitalScript.curHP <= 0) {
				circle.sprite = c6_0;
			}
		}

		//Player Circle 7 (knightmaster)
		//HP 7
		if (vitalScript.maxHP == 7){
			if (vitalScript.curHP == 7) {
				circle.sprite = c7_7;	
			}
			//HP 6
			if (vitalScript.curHP == 6) {
				circle.sprite = c7_6;
			}
			//HP 5
			if (vitalScript.curHP == 5) {
				circle.sprite = c7_5;
			}
			//HP 4
			if (vitalScript.curHP == 4) {
				circle.sprite = c7_4;
			}
			//HP 3
			if (vitalScript.curHP == 3) {
				circle.sprite = c7_3;
			}
			//HP 2
			if (vitalScript.curHP == 2) {
				circle.sprite = c7_2;
			}
			//HP 1
			if (vitalScript.curHP == 1) {
				circle.sprite = c7_1;
			}
			//HP 0
			if (vitalScript.curHP <= 0) {
				circle.sprite = c7_0;
			}
		}

		//Player Circle 8 (lord)
		//HP 8
		if (vitalScript.maxHP == 8){
			if (vitalScript.curHP == 8) {
				// The maxHP 8 and maxHP 16 blocks both test curHP 8, but only one of them runs for
				// a given maxHP. So curHP 8 shows c8_8 in one case and b8 in the other.
				circle.sprite = c8_8;	
			}
			//HP 7
			if (vitalScript.curHP == 7) {
				circle.sprite = c8_7;
			}
			//HP 6
			if (vitalScript.curHP == 6) {
				circle.sprite = c8_6;
			}
			//HP 5
			if (vitalScript.curHP == 5) {
				circle.sprite = c8_5;
			}
			//HP 4
			if (vitalScript.curHP == 4) {
				circle.sprite = c8_4;
			}
			//HP 3
			if (vitalScript.curHP == 3) {
				circle.sprite = c8_3;
			}
			//HP 2
			if (vitalScript.curHP == 2) {
				circle.sprite = c8_2;
			}
			//HP 1
			if (vitalScript.curHP == 1) {
				circle.sprite = c8_1;
			}
			//HP 0
			if (vitalScript.curHP <= 0) {
				circle.sprite = c8_0;
			}
		}




		//Player Circle 16 (Boss)
		//HP 16
		if (vitalScript.maxHP == 16){
			// The sixteen-point ring is chosen by maxHP alone, so a Player with maxHP 16 also gets
			// these sprites. The tag check above gates only the magic ring.
			if (vitalScript.curHP == 16) {
				circle.sprite = b16;	
			}
			//15
			if (vitalScript.curHP == 15) {
				circle.sprite = b15;
			}
			//14
			if (vitalScript.curHP == 14) {
				circle.sprite = b14;
			}
			//13
			if (vitalScript.curHP == 13) {
				circle.sprite = b13;
			}
			//12
			if (vitalScript.curHP == 12) {
				circle.sprite = b12;
			}
			//11
			if (vitalScript.curHP == 11) {
				circle.sprite = b11;
			}
			//10
			if (vitalScript.curHP == 10) {
				circle.sprite = b10;
			}
			//9
			if (vitalScript.curHP == 9) {
				circle.sprite = b9;
			}
			//8
			if (vitalScript.curHP == 8) {
				circle.sprite = b8;
			}
			//7
			if (vitalScript.curHP == 7) {
				circle.sprite = b7;
			}
			//6
			if (vitalScript.curHP == 6) {
				circle.sprite = b6;
			}
			//5
			if (vitalScript.curHP == 5) {
				circle.sprite = b5;
			}
			//4
			if (vitalScript.curHP == 4) {
				circle.sprite = b4;
			}
			//3
			if (vitalScript.curHP == 3) {
				circle.sprite = b3;
			}
			//2
			if (vitalScript.curHP == 2) {
				circle.sprite = b2;
			}
			//1
			if (vitalScript.curHP == 1) {
				circle.sprite = b1;
			}
			//HP 0
			if (vitalScript.curHP <= 0) {
				// Example: maxHP 16 with curHP 0 selects b0, loaded from BossCircle_16_0. A curHP
				// of 17 or more matches no test and keeps the previous sprite.
				circle.sprite = b0;
			}
		}
		
	}
}
