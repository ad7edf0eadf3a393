using UnityEngine;

/// <summary>
/// One box of the dog message glitch (DogMessageGlitch spawns it and sets these fields). After
/// fixDelay seconds the box "fixes" itself with a screen break (screenBreak's CameraBreakEffect);
/// the first box's fix is what lets DogMessageGlitch (src) start spawning the next boxes.
/// </summary>
public class DogGlitchMessageController : MonoBehaviour
{
	public GameObject screenBreak;
	public float fixDelay;
	public DogMessageGlitch src;
	public bool isFirst;

	private bool isFixed;

	private void Update()
	{
		if (isFixed)
		{
			return;
		}
		fixDelay -= Time.deltaTime;
		if (fixDelay <= 0f)
		{
			isFixed = true;
			screenBreak.GetComponent<CameraBreakEffect>().enabled = true;
			if (isFirst)
			{
				src.canSpawn = true;
			}
		}
	}
}
