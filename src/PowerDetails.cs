/*
 * Describes one upgradable power: its type, display text, icon, current level and maximum level.
 * Its token cost is computed from those fields whenever it is read.
 */
using UnityEngine;
using System;

[Serializable]

public class PowerDetails {

	public PowerType PowerType;
	public string PowerName;
	public string IconSpriteName;
	public int PowerLevel;
	public string PowerDescription;
	public int MaxLevel;
	
	int powerCost;

	public PowerDetails(PowerType powerType, string powerName, string iconSpriteName, string powerDescription, int powerLevel, int maxLevel)
	{
		this.PowerType = powerType;
		this.PowerName = powerName;
		this.IconSpriteName = iconSpriteName;
		this.PowerDescription = powerDescription;
		this.PowerLevel = powerLevel;
		this.MaxLevel = maxLevel;
	}

	public int PowerCost
	{
		get 
		{
			// The cost is recomputed from the current state on every read, so the private field
			// only caches the most recent result.
			powerCost = Util.TokenCostForPower(this);
			return this.powerCost; 
		}
		set {
			this.powerCost = value;
		}
	}


}
