using UnityEngine;

public class ResetPuzzle : MonoBehaviour 
{
	public GameObject[] cubesInRoom;
	public PushableCube cubeScript;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// P resets every listed cube. Each entry needs a PushableCube, or GetComponent returns
		// null and Reset throws.
		if(Input.GetKeyDown(KeyCode.P))
		{
			foreach(GameObject cube in cubesInRoom)
			{
				cubeScript = cube.GetComponent<PushableCube>();
				cubeScript.Reset();
			}
		}
	}
}
