/*
 * Serializable record of one guardian's name, title and powers; the constructor keeps the caller's
 * list object itself, not a copy.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GuardianDetails 
{
	public string GuardianName;
	public string GuardianTitle;
	public List<PowerDetails> Powers = new List<PowerDetails>();

	public GuardianDetails ( string guardianName, string guardianTitle, List<PowerDetails> powers )
	{
		this.GuardianName = guardianName;
		this.GuardianTitle = guardianTitle;
		this.Powers = powers;
	}
}
