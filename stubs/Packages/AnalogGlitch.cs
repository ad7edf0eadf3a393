// Plain stand-in for Kino.AnalogGlitch (a camera image effect: rendering, not rebuilt here). It
// keeps the values the scripts set and draws nothing.
using UnityEngine;

namespace Kino
{
	public class AnalogGlitch : MonoBehaviour
	{
		public float scanLineJitter;
		public float horizontalShake;
		public float colorDrift;
	}
}
