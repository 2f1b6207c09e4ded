/*
 * Empty component: its Start and Update bodies contain no code, so it adds no behaviour.
 */
using UnityEngine;

public class FinalBossAudio : MonoBehaviour
{
	void Start()
	{
	}

	void Update() 
	{ 
	}
}
