/*
 * Draws a character's HP, and for the player MP too, as rows of image pips that follow the
 * character on screen. Update copies current and max values from VitalManager, starts the
 * UpdateVitals2 rebuild when any row flag is false, and each frame places this RectTransform above
 * the character's circle. UpdateVitals clears the flags; UpdateVitals2 deletes old pips, waits a
 * frame, then builds each unflagged row.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class VitalUI : MonoBehaviour
{

	public VitalManager vitalScript;
    OptionsMenu optionsScript;

	public GameObject thisCharacter;

	public Vector2 screenPos;

	private RectTransform rectTransform;

	public Image HP;
	public Image HPEmpty;
	public Image MP;
	public Image MPEmpty;
	public int HPamount;
	public int maxHPamount;
	public int MPamount;
	public int maxMPamount;

	public float offset;

	public bool HPset;
	public bool HPEmptyset;
	public bool MPset;
	public bool MPEmptyset;

	public EnemyMain enemyScript;
	public SpellManager spellScript;
	public BossBoomer boomerScript;

	public Image circle;
	public bool started;

	// Use this for initialization
	void Start () {
        offset = 12f;
        optionsScript = GameObject.Find("OptionsCanvas").GetComponent<OptionsMenu>();
		vitalScript = thisCharacter.GetComponent<VitalManager> ();

		rectTransform = GetComponent<RectTransform> ();

		// circle, used by Update for placement, comes from the script matching the tag; of the
		// Boss tag only the object named Guardian_Boomer is handled.
		if (thisCharacter.tag == "Enemy") {
			enemyScript = thisCharacter.GetComponent<EnemyMain>();
			circle = enemyScript.uiCircle;
		}

		if (thisCharacter.tag == "Player") {
			spellScript = thisCharacter.GetComponent<SpellManager>();
			circle = spellScript.playerCircleImage;
		}

		if (thisCharacter.tag == "Boss" && thisCharacter.name == "Guardian_Boomer") {
			boomerScript = thisCharacter.GetComponent<BossBoomer>();
			circle = boomerScript.uiCircle;
		}
    }
	
	// Update is called once per frame
	void Update () {
		HPamount = vitalScript.curHP;
		maxHPamount = vitalScript.maxHP;
		MPamount = vitalScript.curMP;
		maxMPamount = vitalScript.maxMP;
		


			if(!HPset || !MPset || !HPEmptyset || !MPEmptyset) {
				// started is set once and not cleared in this class, so Update launches
				// UpdateVitals2 at most one time; flags cleared later by UpdateVitals do not
				// restart it from here.
				if(!started) {
					StartCoroutine("UpdateVitals2");
					started = true;
				}
			}

		screenPos = Camera.main.WorldToScreenPoint (circle.transform.position);
		Vector2 newPosition = transform.position;
		// Shifting left by half the row width centres the HP row: with maxHP 10 and offset 12 the
		// pips span 120 pixels, so x starts 60 left of the circle.
		float height = maxHPamount;
		if (thisCharacter.tag == "Boss") {
			newPosition.x = screenPos.x-height*offset/2;
			newPosition.y = screenPos.y+115f;
		} 
		if (thisCharacter.tag == "Enemy") {
			newPosition.x = screenPos.x-height*offset/2;
			newPosition.y = screenPos.y+55f;
		} 
		if (thisCharacter.tag == "Player") {
			newPosition.x = screenPos.x-height*offset/2;
			newPosition.y = screenPos.y+65f;

		}
		rectTransform.anchoredPosition = newPosition;
	
	}

	public void UpdateVitals() {
		HPset = false;
		HPEmptyset = false;
		MPset = false;
		MPEmptyset = false;
	}
	
	public IEnumerator UpdateVitals2 () {
		
		foreach (Transform child in transform)
		{
			// Every child is destroyed, not only rows about to be rebuilt, so a row whose flag is
			// still true stays empty.
			if(child != null) Destroy(child.gameObject);
		}

		 // Destroy takes effect at the end of the frame, so waiting one frame lets old pips go
		 // before new ones are added.
		 yield return 0;

			// With HP at zero or below nothing is built and no flag is set.
			if (HPamount > 0) {

			if(!HPEmptyset) {
				for (int i = 0; i < maxHPamount; i++) {
					Image newHPEmpty = Instantiate(HPEmpty) as Image;
					newHPEmpty.name = "HPEmpty";
					newHPEmpty.transform.SetParent (gameObject.transform, false);
					RectTransform rectTransform = newHPEmpty.GetComponent <RectTransform>();
					Vector3 temp = transform.position;
					// Pip i sits offset*i from the left, e.g. i = 3 at 36; anchoredPosition keeps
					// only x and y.
					temp.x = offset*i;
					temp.y = 0;
					rectTransform.anchoredPosition = temp;
				}
				HPEmptyset = true;
			}
			if(!HPset) {
				for (int i = 0; i < HPamount; i++) {
					Image newHP = Instantiate(HP) as Image;
					newHP.name = "HP";
					
					if(thisCharacter.tag == "Player") {
                        newHP.color = optionsScript.spBarColor;
					} else {
                        newHP.color = optionsScript.spBarColor;
                    }
					
					newHP.transform.SetParent (gameObject.transform, false);
					RectTransform rectTransform = newHP.GetComponent <RectTransform>();
					Vector3 temp = transform.position;
					temp.x = offset*i;
						temp.y = 0;
					rectTransform.anchoredPosition = temp;
				}
				HPset = true;
			}
			// Only the player gets MP rows, placed 12 pixels below the HP row.
			if(thisCharacter.tag == "Player") {
				if(!MPEmptyset) {
					for (int i = 0; i < maxMPamount; i++) {
						Image newMPEmpty = Instantiate(MPEmpty) as Image;
						newMPEmpty.name = "MPEmpty";
						newMPEmpty.transform.SetParent (gameObject.transform, false);
						RectTransform rectTransform = newMPEmpty.GetComponent <RectTransform>();
						Vector3 temp = transform.position;
						temp.x = offset*i;
						temp.y = -12f;
						rectTransform.anchoredPosition = temp;
					}
					MPEmptyset = true;
				}
				if(!MPset) {
					for (int i = 0; i < MPamount; i++) {
						Image newMP = Instantiate(MP) as Image;
						newMP.name = "MP";
                        newMP.color = optionsScript.magicBarColor;
						newMP.transform.SetParent (gameObject.transform, false);
						RectTransform rectTransform = newMP.GetComponent <RectTransform>();
						Vector3 temp = transform.position;
						temp.x = offset*i; 
						temp.y = -12f;
						rectTransform.anchoredPosition = temp;
					}
					MPset = true;
				}
			}
		}

	}
}
