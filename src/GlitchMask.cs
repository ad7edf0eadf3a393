using UnityEngine;

/// <summary>
/// Cycles the SpriteMask through sprites in order, wrapping back to the first.
/// </summary>
public class GlitchMask : MonoBehaviour
{
	private void Start()
	{
		this.glitchTimer = this.glitchUpdateTime;
		this.curSprite = 0;
	}

	private void Update()
	{
		this.glitchTimer -= Time.deltaTime;
		if (this.glitchTimer <= 0f)
		{
			this.glitchTimer = this.glitchUpdateTime;
			base.GetComponent<SpriteMask>().sprite = this.sprites[this.curSprite];
			if (this.curSprite < this.sprites.Length - 1)
			{
				this.curSprite++;
			}
			else
			{
				this.curSprite = 0;
			}
		}
	}

	[SerializeField]
	private float glitchUpdateTime;

	[SerializeField]
	private Sprite[] sprites;

	private int curSprite;

	private float glitchTimer;
}
