/*
 * Replaces the system cursor with a texture drawn in OnGUI at the mouse position, and swaps to a
 * clicked texture while a mouse button is pressed.
 */
using UnityEngine;

public class CursorChanger : MonoBehaviour
{
  public Texture2D normalCursor;
  public Texture2D clickedCursor;
  public CursorMode cursorMode = CursorMode.Auto;
  public Vector2 hotSpot = Vector2.zero;

  public Texture2D myCursor;

  public int cursorSizeX;
  public int cursorSizeY;

  // Use this for initialization
  void Start()
  {
    Screen.showCursor = false;
    Screen.lockCursor = false;
    myCursor = normalCursor;
  }

  // Update is called once per frame
  void Update()
  {
    // Pressing any of the three buttons selects the clicked texture. Releasing any one of them
    // restores the normal texture, even if another button is still held.
    if (Input.GetMouseButtonDown(0))
    {
      myCursor = clickedCursor;
    }
    if (Input.GetMouseButtonDown(1))
    {
      myCursor = clickedCursor;
    }
    if (Input.GetMouseButtonDown(2))
    {
      myCursor = clickedCursor;
    }
    if (Input.GetMouseButtonUp(0))
    {
      myCursor = normalCursor;
    }
    if (Input.GetMouseButtonUp(1))
    {
      myCursor = normalCursor;
    }
    if (Input.GetMouseButtonUp(2))
    {
      myCursor = normalCursor;
    }  
  }

  void OnGUI()
  {
    // The texture is centred on the pointer using integer halves; for example, a size of 33 gives
    // an offset of 16. GUI coordinates start at the top left, which matches mousePosition.
    GUI.DrawTexture(new Rect(Event.current.mousePosition.x - cursorSizeX / 2,
      Event.current.mousePosition.y - cursorSizeY / 2, cursorSizeX, cursorSizeY), myCursor);
  }
}
