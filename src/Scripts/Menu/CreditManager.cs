/*
 * Runs the two end-of-game sequences: the credit roll and the demo end screen. Each public
 * coroutine first turns the screen black, then starts a second coroutine that reveals its canvas
 * in timed steps. After a short wait it lifts the black and resets the player, stats and level.
 * While scrollStarted is true, Update moves the credits logo upward at scrollSpeed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CreditManager : MonoBehaviour 
{
    public GameObject creditsCanvas2;
    public GameObject demoEndCanvas;
    public GameObject creditsLogo;
    public bool creditsCanvasActive = false;
    public bool changedCanvasState = false;
    
    /// <summary>
    /// The current y of the credits logo in its local space, starting at 50 from Start.
    /// </summary>
    private float scroll;
    public bool scrollStarted;
    public float scrollSpeed;
    
    public bool bubblesShown;
    public GameObject bubbles;
    
    private Fader faderScript;
    public GameObject player;
    public VitalManager playerVitalScript;
    public Generator generatorScript;
    private Remapper remapperScript;
    
    public bool inDemoEndScreen;
    public Text anyKeyText;

    void Start() 
    {
        creditsCanvas2.SetActive(false);
        creditsCanvasActive = false;
        scrollStarted = false;
        scroll = 50.0f;
        anyKeyText.enabled = false;
        demoEndCanvas.SetActive(false);
        // These lookups run once here. They need a Player-tagged object and active objects named
        // xManager and BindCanvas, since GameObject.Find only returns active objects.
        player = GameObject.FindGameObjectWithTag("Player");
        playerVitalScript = player.GetComponent<VitalManager>();
        generatorScript = GameObject.Find("xManager").GetComponent<Generator>();
        remapperScript = GameObject.Find("BindCanvas").GetComponent<Remapper>();
        inDemoEndScreen = false;
    }
    
    void Update()
    {
        if (scrollStarted) 
        {
            // The scroll is frame-rate independent: with scrollSpeed 20, after 2 seconds the logo
            // has moved from y 50 to y 90.
            scroll += Time.deltaTime * scrollSpeed;
            creditsLogo.GetComponent<RectTransform>().localPosition = new Vector3(0, scroll, 0);
        }
    }
    
    public void BackToMainMenu()
    {
        inDemoEndScreen = false;
        anyKeyText.enabled = false;
        demoEndCanvas.SetActive(false);
        // After this screen is cleared, the actual return is handed to the PauseMenu on the
        // PauseMenuCanvas object, which must be active to be found.
        GameObject.Find("PauseMenuCanvas").GetComponent<PauseMenu>().BackToMainMenu();
    }

    public IEnumerator ShowCredits() 
    {
        ShowBubbles();
        // WaitForSeconds uses scaled time, so the reveal stalls if Time.timeScale is zero.
        // Scrolling begins 3 seconds after the call.
        yield return new WaitForSeconds(1.0f);
        creditsCanvas2.SetActive(true);
        creditsCanvasActive = true;
        changedCanvasState = true;
        yield return new WaitForSeconds(2.0f);
        scrollStarted = true;
    }

    public void ShowBubbles()
    {
        // The bubbles object is shown only while bubblesShown is false; this method does not
        // change bubblesShown.
        if(bubblesShown == false)
        {
            bubbles.SetActive(true);
        }
    }

    public IEnumerator CreditRoll()
    {
        faderScript = GameObject.Find("Fader").GetComponent<Fader>();
        faderScript.anim.SetTrigger("straightToBlack");
        faderScript.anim.SetBool("black", true);
        // ShowCredits is started by name and runs alongside this coroutine. The reset below
        // happens 0.1 seconds later, while ShowCredits is still in its first 1-second wait.
        StartCoroutine("ShowCredits");

        yield return new WaitForSeconds(0.1f);
        faderScript.anim.SetBool("black", false);
        PlayerResetStuff();
    }

    public IEnumerator ShowDemoEndScreen() 
    {
        ShowBubbles();
        demoEndCanvas.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        anyKeyText.enabled = true;
    }

    public IEnumerator DemoEndScreen()
    {
        inDemoEndScreen = true;
        GameObject.Find("xxxPickUpManager").GetComponent<PickUpManager>().ClearPickUps();
        faderScript = GameObject.Find("Fader").GetComponent<Fader>();
        // LevelTransition runs on the Fader's own MonoBehaviour, so its lifetime is tied to that
        // object, not this one.
        faderScript.StartCoroutine("LevelTransition");
        StartCoroutine("ShowDemoEndScreen");

        yield return new WaitForSeconds(1.0f);
        faderScript.anim.SetBool("black", false);
        PlayerResetStuff();

        // Waits one extra frame before the coroutine ends.
        yield return null;
    }

    public void PlayerResetStuff()
    {
        // Spells and deals are each cleared first and then followed by their Update call.
        player.GetComponent<SpellManager>().ClearSpells();
        player.GetComponent<SpellManager>().UpdateSpells();
        playerVitalScript.dealScript.ClearDeals();
        playerVitalScript.dealScript.UpdateDeals();
        player.transform.position = new Vector3(0, 0, 0);
        playerVitalScript.model.renderer.enabled = false;
        playerVitalScript.mask.renderer.enabled = false;
        playerVitalScript.weapon.renderer.enabled = false;
        player.GetComponent<PlayerMain>().uiCircle.enabled = false;
        player.GetComponent<PlayerMain>().magicCircle.enabled = false;
        player.GetComponent<PlayerPath>().clickedOnBarrel = false;
        player.GetComponent<PlayerPath>().clickedOnBoss = false;
        player.GetComponent<PlayerPath>().clickedOnEnemy = false;
        GameObject.Find("MainMenuCanvas").GetComponent<MainMenu>().canPlayFootStepSound = false;
        // Resets the vitals to 2 of 3 HP and 2 of 3 MP.
        playerVitalScript.maxHP = 3;
        playerVitalScript.curHP = 2;
        playerVitalScript.maxMP = 3;
        playerVitalScript.curMP = 2;
        // Level contents are removed through the Generator found in Start.
        generatorScript.DestroyEverything();
        remapperScript.spellBindText1.enabled = false;
        remapperScript.spellBindText2.enabled = false;
        remapperScript.spellBindText3.enabled = false;
        remapperScript.spellBindText4.enabled = false;
        remapperScript.spellBindText5.enabled = false;
        remapperScript.spellBindText6.enabled = false;
    }

    public void OpenIGLink()
    {
        Application.OpenURL("http://campaign.example/at/game");
    }

    public void OpenGRLink()
    {
        Application.OpenURL("http://community.example/sharedfiles/filedetails/?id=0");
    }
}
