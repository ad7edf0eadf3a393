/*
 * Tags a path point with the facing used while walking toward it.
 */
using UnityEngine;

public class RudyPathNode : MonoBehaviour 
{
	public enum Direction {DOWN, UP, LEFT, RIGHT};
	public Direction currentDirection;
}
