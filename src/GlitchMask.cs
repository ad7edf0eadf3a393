/*
 * Cycles the SpriteMask through sprites in order every glitchUpdateTime seconds and wraps back to
 * the first. For example, 3 sprites show 0, 1, 2, 0 and so on.
 */
using UnityEngine;

public class GlitchMask : MonoBehaviour
{
	private void Start()
	{
		this.glitchTimer = this.glitchUpdateTime;
		this.spriteIndex = 0;
	}

	private void Update()
	{
		this.glitchTimer -= Time.deltaTime;
		if (this.glitchTimer <= 0f)
		{
			this.glitchTimer = this.glitchUpdateTime;
			base.GetComponent<SpriteMask>().sprite = this.sprites[this.spriteIndex];
			if (this.spriteIndex < this.sprites.Length - 1)
			{
				this.spriteIndex++;
			}
			else
			{
				this.spriteIndex = 0;
			}
		}
	}

	[SerializeField]
	private float glitchUpdateTime;

	[SerializeField]
	private Sprite[] sprites;

	private int spriteIndex;

	private float glitchTimer;
}
