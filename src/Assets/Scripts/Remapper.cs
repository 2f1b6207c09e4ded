/*
 * Holds the player's bindings, a mouse button index for moving and casting and KeyCodes for the
 * other actions, and shows them in the bind menu's Text fields. Start finds OptionsMenu on the
 * object named "OptionsCanvas" and fills the labels once. UpdateRemapper must be called again
 * after a binding changes, or the labels go stale. BackToOptions hides this canvas and its
 * background and turns the options menu back on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Remapper : MonoBehaviour {

	public bool canZoom;
	public bool showBindText = true;

	//mouse buttons: 0 left, 1 right
	public int movementKey = 1;
	public int useSpellKey = 0;

	public KeyCode kcRoll = KeyCode.G;
	public KeyCode kcStop = KeyCode.S;
	public KeyCode kcSpell1 = KeyCode.Alpha1;
	public KeyCode kcSpell2 = KeyCode.Alpha2;
	public KeyCode kcSpell3 = KeyCode.Alpha3;
	public KeyCode kcSpell4 = KeyCode.Alpha4;
	public KeyCode kcSpell5 = KeyCode.Alpha5;
	public KeyCode kcSpell6 = KeyCode.Alpha6;
	public KeyCode kcSneak = KeyCode.LeftControl;
	public KeyCode kcPause = KeyCode.Escape;

	public Text movementKeyText;
	public Text rollKeyText;
	public Text sneakKeyText;
	public Text spell1KeyText;
	public Text spellBindText1;
	public Text spellBindText2;
	public Text spellBindText3;
	public Text spellBindText4;
	public Text spellBindText5;
	public Text spellBindText6;
	public Image bgImage;

	OptionsMenu optionsScript;

	void Start () {
		optionsScript = GameObject.Find("OptionsCanvas").GetComponent<OptionsMenu>();
		UpdateRemapper();
	}

	//shows the bound keys in the bind menu and under the spell icons
	public void UpdateRemapper () {
		// Only 0 and 1 get names; any other index n shows as "Mouse n", so 2 gives "Mouse 2".
		movementKeyText.text = movementKey == 0 ? "Left Mouse" : movementKey == 1 ? "Right Mouse" : "Mouse " + movementKey;
		rollKeyText.text = KeyName(kcRoll);
		sneakKeyText.text = KeyName(kcSneak);
		// kcSpell1 feeds two labels, this one and spellBindText1.
		spell1KeyText.text = KeyName(kcSpell1);
		spellBindText1.text = KeyName(kcSpell1);
		spellBindText2.text = KeyName(kcSpell2);
		spellBindText3.text = KeyName(kcSpell3);
		spellBindText4.text = KeyName(kcSpell4);
		spellBindText5.text = KeyName(kcSpell5);
		spellBindText6.text = KeyName(kcSpell6);
	}

	string KeyName (KeyCode key) {
		// Strips "Alpha" so Alpha1 shows as "1"; names such as LeftControl are shown unchanged.
		return key.ToString().Replace("Alpha", "");
	}

	public void BackToOptions () {
		// This relies on Start having set optionsScript.
		optionsScript.inBindMenu = false;
		bgImage.enabled = false;
		GetComponent<Canvas>().enabled = false;
		optionsScript.optionsMenu.enabled = true;
	}
}
