// Plain stand-in for Assets.Scripts.Cam.Effects.RetroSize (a camera image effect that renders at a
// low resolution: rendering, not rebuilt here). It keeps the values the scripts set and draws nothing.
using UnityEngine;

namespace Assets.Scripts.Cam.Effects
{
	public class RetroSize : MonoBehaviour
	{
		public int horizontalResolution;
		public int verticalResolution;
	}
}
