/*
 * A pressure plate that lights up and sinks when the player or a PuzzleCube enters it. Each frame
 * it sets its material from lit and counts the lit plates in platesInRoom. Once all of them are
 * lit, it sets puzzleSolved and from then on unlocks every Door-tagged object each frame. Leaving
 * the plate unlights it and raises it again, unless the puzzle is already solved or a cube is
 * still on it.
 */
using UnityEngine;

public class PuzzlePlate : MonoBehaviour
{
	public Vector3 startPosition;
	public Material material1;
	public Material material2;
	public GameObject myLight;
	public GameObject[] allDoors;
	public Door doorScript;

	public GameObject[] platesInRoom;
	public PuzzlePlate plateScript;
	public bool[] platesLit;
	public bool puzzleSolved;
	public bool lit;
	public bool blockOnPlate;
	public bool p1Lit;
	public bool p2Lit;
	public bool p3Lit;
	public int counter;
	public int plateNumber = 3;
	
	// Use this for initialization
	void Start () 
	{
		startPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{
		allDoors = GameObject.FindGameObjectsWithTag("Door");

		if(blockOnPlate)
		{
			lit = true;
		}
		
		if(lit)
		{
			renderer.material = material2;
		}
		else if(!lit)
		{
			renderer.material = material1;
		}
		
		counter = 0;
		
		// The puzzle is solved only when the count reaches platesInRoom.Length, so with 3 plates
		// all three must be lit in the same frame. An empty array never solves it, and nothing
		// here sets puzzleSolved back to false.
		foreach(GameObject plate in platesInRoom)
		{
			plateScript = plate.GetComponent<PuzzlePlate>();
			
			if(plateScript.lit)
			{
				counter++;
			}
			
			if(counter == platesInRoom.Length)
			{
				puzzleSolved = true;
				counter = 0;
			}
		}
		
		if(puzzleSolved)
		{
			foreach(GameObject door in allDoors)
			{
				if(door != null)
				{
					doorScript = door.GetComponent<Door>();
					doorScript.UnlockThis();
				}
			}
		}
	}

	void PuzzleSolvedTrue()
	{
		puzzleSolved = true;
		print ("all lit a.k.a. puzzleSolved is true");

	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "PuzzleCube")
		{
			blockOnPlate = true;
			
			if(!lit)
			{
				lit = true;
				moveDown();
			}
		}
		
		if(other.tag == "Player" && !lit)
		{
			lit = true;
			
			moveDown();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag =="PuzzleCube")
		{
			blockOnPlate = false;
			
			if(puzzleSolved)
			{
				lit = true;
				moveDown();
			}
			else
			{
				lit = false;
			}
			
			if(!puzzleSolved && !blockOnPlate)
			{
				transform.localPosition = startPosition;
			}
		}
		
		if(other.tag == "Player")
		{
			if(puzzleSolved)
			{
				lit = true;
				moveDown();
			}
			else
			{
				lit = false;
			}
			
			if(!puzzleSolved && !blockOnPlate)
			{
				transform.localPosition = startPosition;
			}
		}
	}

	void moveDown()
	{
		Vector3 tempPos = transform.position;
		tempPos.x = startPosition.x;
		// Sinks the plate 0.1 below its starting local position, so a start y of 1.0 becomes 0.9.
		// Because it builds from startPosition, repeated calls do not sink it further.
		tempPos.y = startPosition.y - 0.1f;
		tempPos.z = startPosition.z;
		
		transform.localPosition = tempPos;
	}
}
