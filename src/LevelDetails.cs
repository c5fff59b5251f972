/*
 * Hold plain data. A level is a number plus its monster list, and a monster is a prefab name, a
 * display name, the areas it may appear in and a treasure-chest flag.
 */
using System.Collections.Generic;

public class LevelDetails {

	public int LevelNumber;
	public List<MonsterDetails> Monsters;
	
	public LevelDetails(int levelNumber, List<MonsterDetails> monsters) {
		LevelNumber = levelNumber;
		// The list is stored by reference, so later changes to it show up here.
		Monsters = monsters;
	}
}

public class MonsterDetails {

	public string PrefabName;
	public string MonsterName;

	public bool IsTreasureChest;

	public int[] ValidAreas;

	/// <summary>
	/// Leaves every field at its default: null strings and array, and IsTreasureChest false.
	/// </summary>
	public MonsterDetails() {}

	public MonsterDetails(string prefabName, string monsterName, int[] validAreas) {
		PrefabName = prefabName;
		MonsterName = monsterName;
		ValidAreas = validAreas;
		IsTreasureChest = false;
	}

	public MonsterDetails(string prefabName, string monsterName, int[] validAreas, bool isTreasureChest)
	{
		PrefabName = prefabName;
		MonsterName = monsterName;
		ValidAreas = validAreas;
		IsTreasureChest = isTreasureChest;
	}
}
