/*
 * Turns the camera's glow effect on only while the level setup reports the tutorial or the main
 * menu reports it is showing, and checks both every frame.
 */
using UnityEngine;

public class CameraEffectManager : MonoBehaviour
{
  private SetupLevelGen levelSetupScript;
  private MainMenu mainMenuScript;

  public GlowEffect glowScript;
  public Vignetting vignetteScript;

  public Animator anim;

  // Use this for initialization
  void Start()
  {
    // Both objects are looked up by name only once, so they must exist when Start runs.
    levelSetupScript = GameObject.Find("xManager").GetComponent<SetupLevelGen>();
    mainMenuScript = GameObject.Find("MainMenuCanvas").GetComponent<MainMenu>();
    glowScript = GetComponent<GlowEffect>();
    vignetteScript = GetComponent<Vignetting>();
    anim = GetComponent<Animator>();
  }

  // Update is called once per frame
  void Update()
  {
    if (levelSetupScript.inTutorial || mainMenuScript.inMainMenu)
    {
      glowScript.enabled = true;
    }
    else
    {
      glowScript.enabled = false;
    }
  }
}
