/*
 * Builds the game's full table of monster and treasure chest definitions, each tied to the area
 * numbers where it may appear. Area 1 lists only the first knight. Every area from 2 to 99 that is
 * not a multiple of five shares a pool of regular monsters per block of ten. Each multiple of five
 * from 5 to 100 has exactly one entry of its own. The last five entries are the only ones built
 * with IsTreasureChest true.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The class derives from MonoBehaviour, but its one member is static, so callers reach it through
/// the class name without any component instance.
/// </summary>
public class MonsterDetailsInitializer : MonoBehaviour {

	/// <summary>
	/// Each call allocates a new list and new MonsterDetails objects, so a caller may edit what it
	/// receives without changing later results. Neither PrefabName nor MonsterName is unique:
	/// micro_zombie backs both LIL' CHOMP and MR CHOMPY, and MELTER appears in both the 51–59 and
	/// 81–89 pools, so neither string works as a key. Example: the entries listing area 23 are
	/// STINGER, RHED'IT, POLLEN, WHIP, QUIVER, RARE CHEST and MISSY CLAUS, while area 25 is listed
	/// only by PIP.
	/// </summary>
	public static List<MonsterDetails> InitializeMonstersData()
	{
		// Each array size in these initializers must equal its element count or the code does not
		// compile, so adding an area means changing the size as well. The chest spans skip
		// multiples of five: TREASURE CHEST 2–19, RARE CHEST 21–39, EPIC CHEST 41–79 and LEGENDARY
		// CHEST 81–99. MISSY CLAUS lists all 79 such areas from 2 to 99. LIL' CHOMP is the one
		// regular monster limited to areas 2–4. Entries built with three arguments get
		// IsTreasureChest false from that constructor.
		return new List<MonsterDetails>
		{
			new MonsterDetails("Knight", "CMDR. TAPITY", new int[1]{1}),
			new MonsterDetails("MonsterHornet-Yellow", "BUZZY", new int[7]{2,3,4,6,7,8,9}),
			new MonsterDetails("micro_zombie", "LIL' CHOMP", new int[3]{2,3,4}),
			new MonsterDetails("FlowerMonster-Red", "FLOZIE", new int[7]{2,3,4,6,7,8,9}),
			new MonsterDetails("micro_werewolf", "WOLFIE", new int[7]{2,3,4,6,7,8,9}),
			new MonsterDetails("CrawlingBug-Blue", "SKITTERS", new int[7]{2,3,4,6,7,8,9}),
			new MonsterDetails("Mushroom Monster-Purple", "FUNGO", new int[7]{2,3,4,6,7,8,9}),
			new MonsterDetails("micro_orc", "ORKLE", new int[8]{11,12,13,14,16,17,18,19}),
			new MonsterDetails("micro_skeleton", "SKELEE", new int[8]{11,12,13,14,16,17,18,19}),
			new MonsterDetails("CrawlingBug-Green", "CREEPERS", new int[8]{11,12,13,14,16,17,18,19}),
			new MonsterDetails("FlowerMonster-Brown", "FLEUR", new int[8]{11,12,13,14,16,17,18,19}),
			new MonsterDetails("Monster Cat Bat-Grey", "FUZZ", new int[8]{11,12,13,14,16,17,18,19}),
			new MonsterDetails("Mushroom Monster-Blue", "TOAD", new int[8]{11,12,13,14,16,17,18,19}),
			new MonsterDetails("micro_zombie", "MR CHOMPY", new int[1]{5}),
			new MonsterDetails("Mushroom Monster-Blue", "MEGA TOAD", new int[1]{10}),
			new MonsterDetails("Viking", "TOMMO THE VIKING", new int[1]{15}),
			new MonsterDetails("Micro_Wizard", "SPARKS", new int[1]{20}),
			new MonsterDetails("MonsterHornet-Blue", "STINGER", new int[8]{21,22,23,24,26,27,28,29}),
			new MonsterDetails("Monster Cat Bat-Red", "RHED'IT", new int[8]{21,22,23,24,26,27,28,29}),
			new MonsterDetails("FlowerMonster-Purple", "POLLEN", new int[8]{21,22,23,24,26,27,28,29}),
			new MonsterDetails("micro_dragon", "WHIP", new int[8]{21,22,23,24,26,27,28,29}),
			new MonsterDetails("skeleton_archer_green", "QUIVER", new int[8]{21,22,23,24,26,27,28,29}),
			new MonsterDetails("micro_ghost", "MINI BOO", new int[8]{31,32,33,34,36,37,38,39}),
			new MonsterDetails("micro_mummy", "BUNDLE", new int[8]{31,32,33,34,36,37,38,39}),
			new MonsterDetails("CrawlingBug-Purple", "BITER", new int[8]{31,32,33,34,36,37,38,39}),
			new MonsterDetails("FlowerMonster-Blue", "STALKER", new int[8]{31,32,33,34,36,37,38,39}),
			new MonsterDetails("skeleton_warrior_teal", "GUARD", new int[8]{31,32,33,34,36,37,38,39}),
			new MonsterDetails("Medieval Knight Blue", "PIP", new int[1]{25}),
			new MonsterDetails("MageFederica-NoWings-Blue", "PRINCESS EVIE", new int[1]{30}),
			new MonsterDetails("Bull Warrior-Grey", "BILLY BEEFCAKE", new int[1]{35}),
			new MonsterDetails("skeleton_king_purple", "KING BONES", new int[1]{40}),
			new MonsterDetails("skeleton_mage_red", "GUSTAV", new int[8]{41,42,43,44,46,47,48,49}),
			new MonsterDetails("skeleton_tom_happy", "DAISLEY", new int[8]{41,42,43,44,46,47,48,49}),
			new MonsterDetails("Necromancer Purple", "SHADOW", new int[8]{41,42,43,44,46,47,48,49}),
			new MonsterDetails("PlantMonster-Blue", "PLANTASIA", new int[8]{41,42,43,44,46,47,48,49}),
			new MonsterDetails("Monster Cat Bat-Purple", "HISS", new int[8]{41,42,43,44,46,47,48,49}),
			new MonsterDetails("PlantMonster-Red", "HYDRA'NGEA", new int[8]{51,52,53,54,56,57,58,59}),
			new MonsterDetails("Magma Demon-Orange", "MELTER", new int[8]{51,52,53,54,56,57,58,59}),
			new MonsterDetails("Bull Warrior-Blue", "HUFFER", new int[8]{51,52,53,54,56,57,58,59}),
			new MonsterDetails("Barbarian Aello-NoWings-Red", "SMASHER", new int[8]{51,52,53,54,56,57,58,59}),
			new MonsterDetails("Frog Spartan-Blue", "SPARTAN", new int[8]{51,52,53,54,56,57,58,59}),
			new MonsterDetails("Frog Spartan-Blue", "PRINCE LEOMITUS", new int[1]{45}),
			new MonsterDetails("Tiger Archer-Blue", "AIMZ", new int[1]{50}),
			new MonsterDetails("Barbarian Aello-NoWings-Red", "MS. LALA", new int[1]{55}),
			new MonsterDetails("Mage Federica-WithWings-White", "LADY BLESS", new int[1]{60}),
			new MonsterDetails("MaskedOrc-Green", "GRUFF", new int[8]{61,62,63,64,66,67,68,69}),
			new MonsterDetails("Lizard Mage-Red", "SCALEA", new int[8]{61,62,63,64,66,67,68,69}),
			new MonsterDetails("Magma Demon-Blue", "FROZEN", new int[8]{61,62,63,64,66,67,68,69}),
			new MonsterDetails("Frog Spartan-Orange", "OTU'AN", new int[8]{61,62,63,64,66,67,68,69}),
			new MonsterDetails("TreantGuard-Green", "TREANT GUARD", new int[8]{61,62,63,64,66,67,68,69}),
			new MonsterDetails("Archer Treka-NoWings-Black", "TREKA", new int[8]{71,72,73,74,76,77,78,79}),
			new MonsterDetails("MaskedOrc-Grey", "TUFFER", new int[8]{71,72,73,74,76,77,78,79}),
			new MonsterDetails("zombie_commoner", "ZOMBIE", new int[8]{71,72,73,74,76,77,78,79}),
			new MonsterDetails("Monster Cat Bat-Purple", "BATKIZ", new int[8]{71,72,73,74,76,77,78,79}),
			new MonsterDetails("Lizard Mage-Red", "LORD SLITH", new int[1]{65}),
			new MonsterDetails("zombie_fatty", "MOOSH", new int[1]{70}),
			new MonsterDetails("Knight Aidith-NoWings-Gold", "MOLTEN FURY", new int[1]{75}),
			new MonsterDetails("zombie_commoner", "LURCH", new int[1]{80}),
			new MonsterDetails("Barbarian Aello-WithWings-Black", "FLUTTERS", new int[8]{81,82,83,84,86,87,88,89}),
			new MonsterDetails("zombie_murderer", "LIGA", new int[8]{81,82,83,84,86,87,88,89}),
			new MonsterDetails("Bull Warrior-Grey", "MINOTAUR", new int[8]{81,82,83,84,86,87,88,89}),
			new MonsterDetails("Magma Demon-Orange", "MELTER", new int[8]{81,82,83,84,86,87,88,89}),
			new MonsterDetails("TreantGuard-Blue", "ELDER TREANT", new int[8]{81,82,83,84,86,87,88,89}),
			new MonsterDetails("Frog Spartan-Purple", "ZIL'IK", new int[8]{91,92,93,94,96,97,98,99}),
			new MonsterDetails("Mage Federica-WithWings-Pink", "FLUTTER", new int[8]{91,92,93,94,96,97,98,99}),
			new MonsterDetails("Necromancer Cyan", "ARCH MAGE", new int[8]{91,92,93,94,96,97,98,99}),
			new MonsterDetails("Lizard Mage-Blue", "NECRO SCALE", new int[8]{91,92,93,94,96,97,98,99}),
			new MonsterDetails("Tiger Archer-Purple", "CLAW SOLDIER", new int[8]{91,92,93,94,96,97,98,99}),
			new MonsterDetails("Magma Demon-Orange", "MASTER MELT", new int[1]{85}),
			new MonsterDetails("zombie_king", "ZOMBO", new int[1]{90}),
			new MonsterDetails("Monster Cat Bat-Purple", "EMPEROR BATKIZ", new int[1]{95}),
			new MonsterDetails("Knight Aidith-WithWings-Red", "AIDITH THE ENDER", new int[1]{100}),
			new MonsterDetails("chest_epic_gold", "LEGENDARY CHEST", new int[16]{81,82,83,84,86,87,88,89,91,92,93,94,96,97,98,99}, true),
			new MonsterDetails("chest_large_gold", "EPIC CHEST", new int[32]{41,42,43,44,46,47,48,49,51,52,53,54,56,57,58,59,61,62,63,64,66,67,68,69,71,72,73,74,76,77,78,79}, true),
			new MonsterDetails("chest_medium_gold", "RARE CHEST", new int[16]{21,22,23,24,26,27,28,29,31,32,33,34,36,37,38,39}, true),
			new MonsterDetails("chest_small_gold", "TREASURE CHEST", new int[15]{2,3,4,6,7,8,9,11,12,13,14,16,17,18,19}, true),
			new MonsterDetails("santaGirl_00_SD", "MISSY CLAUS", new int[79]{2,3,4,6,7,8,9,11,12,13,14,16,17,18,19,21,22,23,24,26,27,28,29,31,32,33,34,36,37,38,39,41,42,43,44,46,47,48,49,51,52,53,54,56,57,58,59,61,62,63,64,66,67,68,69,71,72,73,74,76,77,78,79,81,82,83,84,86,87,88,89,91,92,93,94,96,97,98,99}, true)
		};
	}
}
