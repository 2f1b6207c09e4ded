using UnityEngine;

public class VitalBar : MonoBehaviour
{
    public Texture troll;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        Debug.Log("asd");
        // Draws a 10-pixel square 10 pixels from the screen's top-left on every GUI event.
        GUI.DrawTexture(new Rect(10, 10, 10, 10), troll);
    }

}
