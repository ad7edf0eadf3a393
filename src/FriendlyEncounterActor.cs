using UnityEngine;

/// <summary>
/// A party member in a battle. Its health is the health of the party member in its slot
/// (partyMemberOrder among PartyManager's children), or its own when there is no party. On its
/// turn the player picks its move in its moveSelectionWindow. During the battle the block key
/// raises its guard for blockTime seconds: a hit landing then is blocked (halved), one landing in
/// the first perfectBlockTime seconds perfectly blocked (nothing gets through); the guard can be
/// raised again blockCooldown seconds after the last press.
/// </summary>
public class FriendlyEncounterActor : EncounterActor
{
	/// <summary>
	/// How high above its feet its middle is; projectiles and teeth aim there.
	/// </summary>
	public float centerHeight = 1f;

	public int partyMemberOrder;

	public MoveSelectionWindow moveSelectionWindow;

	public bool blocking;

	public bool perfectBlocking;

	/// <summary>
	/// Set when the member is down (no health left) and fading out of the fight.
	/// </summary>
	public bool fading;

	[SerializeField]
	private int maxHealth = 10;

	[SerializeField]
	private KeyCode blockKey = KeyCode.Space;

	[SerializeField]
	private float blockTime = 0.5f;

	[SerializeField]
	private float perfectBlockTime = 0.15f;

	[SerializeField]
	private float blockCooldown = 1f;

	// Below 0 until first needed (without a party member).
	private int health = -1;

	private float sinceBlock = float.MaxValue;

	private void Update()
	{
		sinceBlock += Time.deltaTime;
		if (EncounterController.BattleInitiated && Input.GetKeyDown(blockKey) && sinceBlock >= blockCooldown)
		{
			sinceBlock = 0f;
		}
		blocking = sinceBlock <= blockTime;
		perfectBlocking = sinceBlock <= perfectBlockTime;
	}

	private PartyMember GetPartyMember()
	{
		if (PartyManager.manager == null || partyMemberOrder >= PartyManager.manager.transform.childCount)
		{
			return null;
		}
		return PartyManager.manager.transform.GetChild(partyMemberOrder).GetComponent<PartyMember>();
	}

	public int GetHealth()
	{
		if (GetPartyMember() != null)
		{
			return GetPartyMember().GetCurrentHealth();
		}
		if (health < 0)
		{
			health = maxHealth;
		}
		return health;
	}

	private void SetHealth(int value)
	{
		if (GetPartyMember() != null)
		{
			GetPartyMember().SetHealth(value);
		}
		else
		{
			health = Mathf.Clamp(value, 0, maxHealth);
		}
		fading = GetHealth() <= 0;
	}

	/// <summary>
	/// With checkModifiers a Stinky member is hurt instead.
	/// </summary>
	public void Heal(int amount, bool checkModifiers)
	{
		if (checkModifiers && GetComponent<ModifierController>() != null && GetComponent<ModifierController>().CheckModifier(Modifier.MODIFIER.Stinky))
		{
			TakeDamage(amount, 0f);
			return;
		}
		SetHealth(GetHealth() + amount);
	}

	/// <summary>
	/// A hit: what gets past a barrier (unless ignored) comes off the health; Muscle_Memory halves it.
	/// </summary>
	public void TakeDamage(int amount, float shakeIntensity, bool ignoreBarrier = false)
	{
		if (Holds(this, Modifier.MODIFIER.Muscle_Memory))
		{
			amount /= 2;
		}
		if (!ignoreBarrier)
		{
			amount = ThroughBarrier(amount);
		}
		SetHealth(GetHealth() - amount);
		ShakeFromHit(shakeIntensity);
	}
}
