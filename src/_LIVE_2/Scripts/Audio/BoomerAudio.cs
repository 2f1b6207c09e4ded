using UnityEngine; 
using System.Collections; 

//the boomer's explosions sound just as the gasser's do: final boom and all
public class BoomerAudio : GasserAudio
{
}
