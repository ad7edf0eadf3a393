using System.Collections.Generic;
using UnityEngine;

public class EnemyEncounterActor : MonoBehaviour
{
	public List<Animator> extraAnimators;
}
