// Stand-in for Unity's standard-asset image effects GlowEffect and Vignetting: behaviours that are switched on
// and off, with nothing to draw.
public class GlowEffect : UnityEngine.MonoBehaviour { }
public class Vignetting : UnityEngine.MonoBehaviour { }
