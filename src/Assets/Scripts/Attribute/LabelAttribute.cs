/*
 * An inspector attribute that holds whatever label objects are given, unchanged.
 */
using UnityEngine;

public class LabelAttribute : PropertyAttribute
{
	public readonly object[] Label;
	
	public LabelAttribute(params object[] Label)
	{
		this.Label = Label;
	}
}
