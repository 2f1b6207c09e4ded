/*
 * Sets the attached AudioSource to a random pitch between 0.85 and 1.15 once, at start.
 */
using UnityEngine; 
using System; 

public class RandomPitch : MonoBehaviour
{
	void Start()
	{
		GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(.85f, 1.15f);
	}

	void Update() 
	{
	}
}
