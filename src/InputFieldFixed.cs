/*
 * Subclass of InputField that adds no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputFieldFixed : InputField
{
}
