/*
 * Keeps one shared list of 67 first names in a static field, so any code can read it without
 * making a NameList.
 */
using System.Collections.Generic;

/// <summary>
/// First names the buddy recognises as a person's name, first letter upper case.
/// </summary>
public class NameList
{
	/// <summary>
	/// The entries are exact strings under default string equality, so a lookup such as
	/// Names.Contains("alex") finds nothing while "Alex" matches. The list is public and not
	/// read-only, so any change to it is seen by every reader.
	/// </summary>
	public static List<string> Names = new List<string>
	{
		"Aaron", "Adam", "Alex", "Alice", "Amanda", "Amy", "Andrew", "Anna", "Anthony", "Ashley",
		"Ben", "Benjamin", "Brandon", "Brian", "Charles", "Charlotte", "Chris", "Christopher", "Daniel", "David",
		"Emily", "Emma", "Eric", "Ethan", "Grace", "Hannah", "Henry", "Isaac", "Jack", "Jacob",
		"James", "Jason", "Jennifer", "Jessica", "John", "Jonathan", "Joseph", "Joshua", "Justin", "Kevin",
		"Laura", "Liam", "Lisa", "Lucas", "Lucy", "Mark", "Mary", "Matthew", "Michael", "Mia",
		"Nathan", "Nicholas", "Noah", "Olivia", "Paul", "Rachel", "Richard", "Robert", "Ryan", "Samuel",
		"Sarah", "Sophia", "Steven", "Thomas", "Tyler", "William", "Zachary"
	};
}
