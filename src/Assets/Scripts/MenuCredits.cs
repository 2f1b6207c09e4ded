/*
 * Scrolls a credits object upward in the UI: pressing P starts the roll after a one-second delay,
 * and pressing O puts it back at its starting height.
 */
using UnityEngine;
using System.Collections;

public class MenuCredits : MonoBehaviour
{
	public GameObject creditsCanvas;

	public GameObject movingObject;

	/// <summary>
	/// Local y position of movingObject. It starts at -228 and rises by scrollSpeed per second, so
	/// with scrollSpeed 50 it reaches -128 two seconds into the roll.
	/// </summary>
	private float scroll;

	public bool scrollStarted;

	public float scrollSpeed;

	void Start () 
	{
		scrollStarted = false;

		scroll = -228.0f;
	}

	void Update () 
	{

		if(Input.GetKeyDown(KeyCode.P))
		{
			StartCoroutine("CreditRoll");
		}

		if(Input.GetKeyDown(KeyCode.O))
		{
			Reset();
		}

		if(scrollStarted == true)
		{
			scroll = scroll + Time.deltaTime * scrollSpeed;
			movingObject.GetComponent<RectTransform>().localPosition = new Vector3 (0, scroll, 0);
		}
	}

	public IEnumerator CreditRoll()
	{
		yield return new WaitForSeconds(1.0f);

		scrollStarted = true;
	}

	public void Reset()
	{
		scrollStarted = false;

		scroll = -228.0f;
		movingObject.GetComponent<RectTransform>().localPosition = new Vector3 (0, scroll, 0);
	}
}
