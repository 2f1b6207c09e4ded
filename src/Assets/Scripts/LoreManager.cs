/*
 * Shows a one-off lore panel with a title and body picked by index from two lists filled in Start,
 * and hides it again through LeaveLore. Update keeps the panel hidden while the PauseMenu reports
 * the game paused, and brings it back on unpause if it is still open. Two flags split the state:
 * loreShown records that a lore entry has already been displayed, and loreShowning records that
 * the panel is currently open.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LoreManager : MonoBehaviour 
{
	public PauseMenu pauseMenuScript;

	public GameObject loreBGImage;

	public Image leaveButtonImage;

	public Text loreTitleText;
	public Text loreText;
	public Text leaveText;

	/// <summary>
	/// Set by the first ShowLore call and not cleared anywhere in this class, so every later
	/// ShowLore call is ignored.
	/// </summary>
	public bool loreShown;
	/// <summary>
	/// True from ShowLore until LeaveLore; Update reads it to restore the panel once the pause menu
	/// closes.
	/// </summary>
	public bool loreShowning;

	/// <summary>
	/// Parallel to loreTitleTextList: Start appends the entries in matching order, so indexes 0
	/// through 8 pair each title with its text. Any entries already set in the Inspector come first
	/// and shift those indexes.
	/// </summary>
	public List<string> loreTextList = new List<string>();
	public List<string> loreTitleTextList = new List<string>();

	void Start () 
	{
		// Finds the pause menu by object name and replaces any Inspector value; if no object has
		// that name, this line throws.
		pauseMenuScript = GameObject.Find("PauseMenuCanvas").GetComponent<PauseMenu>();

		loreBGImage.SetActive(false);

		leaveButtonImage.enabled = false;
		leaveText.enabled = false;

		loreShown = false;
		loreShowning = false;

		//ADD NEW LORE TITLE/TEXT WHEN AN INDEX NEEDED
		loreTitleTextList.Add("Boy's Dream Journal");
		loreTextList.Add("Is this a dream? Maybe. Probably. It feels like one. Kind of, anyway. My memories, my mind, seems... off." + "\n" + "\n" + "I can't recall how I got here. I'm not quite sure where \"here\" is, either. It's weird. I can't seem to remember much. I feel like I'm totally in control, but there is this... guide or something." + "\n" + "And it wants me to go in a certain direction.");

		loreTitleTextList.Add("Notice");
		loreTextList.Add("Please don't put any prisoners into cell no. 1 until the ceiling is fixed." + "\n" + "\n" + "Do fix that ceiling, please." + "\n" + "\n" + "And fix those other holes as well. The dungeon is full of them.");

		loreTitleTextList.Add("Of Gods and Magic - Part 1");
		loreTextList.Add("Nobody knows if the Gods actually exist. Except the Gods, of course. If they exist. Despite this, it is commonly believed that magic is a gift from the Gods and can only be used if the Gods allow it. There is no written record of Gods ever taking anyone's magic away, however, though there are stories involving this, as well as other punishments for losing the favor of the Gods.");

		loreTitleTextList.Add("Guardians - Part 1");
		loreTextList.Add("The Guardians are old. Very old. This is how far the research into them has gotten." + "\n" + "\n" + "The magical technology behind them is simply beyond our current understanding, which is strange considering that they have probably been here long before the discovery of magic. The official discovery of magic, anyway.");

		loreTitleTextList.Add("Guardians - Part 2");
		loreTextList.Add("Many believe that the Guardians were assembled by a powerful magician, who took his knowledge to his grave. According to this theory, what we know of magic today is only a fraction of what this fabled \"Prime Magician\", as the scholars call him, knew." + "\n" + "\n" + "Though the PMT (Prime Magician Theory) is a popular one, very little evidence to the Prime Magician's actual existence has been found.");

		loreTitleTextList.Add("Guardians - Part 3");
		loreTextList.Add("The common people (who obviously have never seen a Guardian, or even the remains of one) claim that the Guardians are the Gods' creations. What these people don't take into account, is that no-one has actually ever seen a God, or even heard one." + "\n" + "\n" + "We have seen magicians. Quite a few of them, in fact. This is but one of the reasons why the PMT is the leading theory of the Guardians' origins");

		loreTitleTextList.Add("Notice");
		loreTextList.Add("Please take care of the rat problem." + "\n" + "\n" + "I don't care how big they are or how many legs they walk on. Four legs, two legs, whatever. They have to go." + "\n" + "\n" + "The dungeon has enough pests as it is." + "\n" + "\n" + "Thank you.");

		loreTitleTextList.Add("Of Gods and Magic - Part 2");
		loreTextList.Add("Whatever its origins, magic can be taught and learned like any other skill. It is used in a variety of ways, both good and bad. Those that believe that magic is a gift from the Gods - that is to say, most people - tend to use it cautiously so as not to anger the Gods." + "\n" + "There is no record of Gods punishing those that use magic maliciously, but if magic is used to commit a crime, other punishments will surely ensue.");

		loreTitleTextList.Add("Of Gods and Magic - Part 3");
		loreTextList.Add("There are old scriptures about the Gods, written long before the discovery of magic. They are written in an ancient dialect, which makes them difficult to read, but the parts that have been deciphered speak of the Gods as if they were real and once walked the earth, among the people." + "\n" + "\n" + "Who actually wrote these texts is yet to be discovered.");
	}

	void Update () 
	{
		// Hiding the panel every frame while paused keeps it from drawing over the pause menu, and
		// loreShowning is left as it was so the panel can return.
		if (pauseMenuScript.gamePaused == true)
		{
			loreBGImage.SetActive(false);
			leaveButtonImage.enabled = false;
			leaveText.enabled = false;
		}

		// Runs only for a panel that was opened and not left, so a closed panel stays hidden after
		// unpausing.
		if (pauseMenuScript.gamePaused == false && loreShowning == true)
		{
			loreBGImage.SetActive(true);
			leaveButtonImage.enabled = true;
			leaveText.enabled = true;
		}
	}

	public void ShowLore(int titleIndex, int loreIndex)
	{
		if (!loreShown)
		{
			// Title and body take separate indexes, so any title can pair with any body; for
			// example, the "Notice" title appears at both index 1 and index 6. An index below zero
			// or at least the list count throws ArgumentOutOfRangeException.
			loreTitleText.text = loreTitleTextList[titleIndex];
			loreText.text = loreTextList[loreIndex];

			loreBGImage.SetActive(true);
			leaveButtonImage.enabled = true;
			leaveText.enabled = true;

			loreShown = true;
			loreShowning = true;
		}
	}

	/// <summary>
	/// Closes the panel but leaves loreShown set, so ShowLore will not open any lore again.
	/// </summary>
	public void LeaveLore()
	{
		loreBGImage.SetActive(false);
		leaveButtonImage.enabled = false;
		leaveText.enabled = false;

		loreShowning = false;
	}
}
