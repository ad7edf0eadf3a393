/// <summary>
/// What the party's follow chain passes along: the direction a member faces.
/// </summary>
public class PartyFollowData
{
	public enum Direction
	{
		UP,
		DOWN,
		LEFT,
		RIGHT
	}
}
