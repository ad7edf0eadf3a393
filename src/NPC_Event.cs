using UnityEngine;

/// <summary>
/// Something a dialogue line does. The box holds on a line with an event until the event calls
/// EndEvent, which lets the NPC's box read on.
/// </summary>
public class NPC_Event : MonoBehaviour
{
	public virtual void DoEvent()
	{
		EndEvent();
	}

	public void EndEvent()
	{
		NPC npc = GetComponentInParent<NPC>();
		npc.GetNPCMessageBox().Read();
	}
}
