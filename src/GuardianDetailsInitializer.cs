/*
 * Builds the fixed roster of four guardians with thirteen powers between them: four for COCOMAMA,
 * three for VIRACOCHA, four for INTI and two for APOCATEQ. Each PowerDetails receives a power
 * type, a display name, an icon name, a description and two numbers. In every entry the first
 * number is 0, and the second is either 25, 5, 50, 40 or int.MaxValue. One display name,
 * "TRAIN\nHEROES", contains an embedded newline, so it renders on two lines.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The class has no state; its single static method can be called without creating an instance.
/// </summary>
public class GuardianDetailsInitializer
{
	// Call this to create all the guardians and powers at start of the game
	public static List<GuardianDetails> InitializeGuardianAndPowerDetails ()
	{
		// Every call allocates new guardian, power and list objects, so each call returns an
		// independent roster that callers can change without affecting any other. The guardians
		// and their powers keep the order in which they are written here.
		return new List<GuardianDetails> { 
			
			new GuardianDetails ( "COCOMAMA", "GUARDIAN OF GROWTH", new List<PowerDetails> {		// GUARDIAN OF GROWTH
				
				new PowerDetails ( PowerType.DECREASE_BOSS_HEALTH,
				                  "ATROPHY",
				                  "tired_human",
				                  "LIFE AND DEATH ENTWINED. BOSS MONSTERS HAVE LESS HEALTH.",
				                  0,
				                  25 ),
				
				new PowerDetails ( PowerType.DECREASE_MONSTERS_PER_LEVEL,
				                  "SPEED",
				                  "eylinn_3_2",
				                  "SPEED COMES FROM FOCUS AND DEDICATION. FEWER MONSTERS NEEDED TO CLEAR A LEVEL.",
				                  0,
				                  5 ),
				
				new PowerDetails ( PowerType.IDLE_GOLD,
				                  "BANKING",
				                  "arkana_3",
				                  "FOCUS ON INVESTING WISELY. GOLD DROPPED IS INCREAED WHEN YOU'RE NOT PLAYING.",
				                  0,
				                  int.MaxValue ),
				
				new PowerDetails ( PowerType.IDLE_DPS,
				                  "CONQUEST",
				                  "teared_flag",
				                  "YOUR HEROES ROAM THE COUNTRY, CLEARING EVEN MORE MONSTERS WHEN YOU'RE NOT PLAYING.",
				                  0,
				                  int.MaxValue )
			} ),
			
			new GuardianDetails ( "VIRACOCHA", "GUARDIAN OF LUCK", new List<PowerDetails> {		// GUARDIAN OF LUCK
				
				new PowerDetails ( PowerType.INCREASE_INFINITY_TOKEN_CHANCE,
				                  "LUCKY ROLL",
				                  "purification",
				                  "LUCK SMILES UPON YOU. INFINITY TOKENS ARE MORE LIKELY TO DROP.",
				                  0,
				                  25 ),
				
				new PowerDetails ( PowerType.INCREASE_INFINITY_TOKENS_DROPPED,
				                  "FORCE MULTIPLY",
				                  "fire_spirit",
				                  "LUCK IS WITH YOU. MORE INFINITY TOKENS WILL DROP.",
				                  0,
				                  int.MaxValue ),
				
				new PowerDetails ( PowerType.INCREASE_INFINITY_GEM_CHANCE,
				                  "JEWELED",
				                  "skaldi_1",
				                  "LIKE THE STARS THEMSELVES. INFINITY GEMS ARE MORE LIKELY TO DROP.",
				                  0,
				                  25 )
			} ),
			
			new GuardianDetails ( "INTI", "GUARDIAN OF RICHES", new List<PowerDetails> {			// GUARDIAN OF RICHES
				
				new PowerDetails ( PowerType.INCREASE_TREASURE_CHESTS,
				                  "TREASURE HUNTER",
				                  "inner_flame",
				                  "RICHES ABOUND. MORE TREASURE CHESTS APPEAR.",
				                  0,
				                  50 ),
				
				new PowerDetails ( PowerType.INCREASE_GOLD_DROP_FROM_CHESTS,
				                  "GILDED CHESTS",
				                  "yoton_5_2",
				                  "GOLD FALLS FROM THE SKIES. MORE GOLD IS DROPPED BY TREASURE CHESTS.",
				                  0,
				                  int.MaxValue ),
				
				new PowerDetails ( PowerType.INCREASE_GOLD_DROPPED,
				                  "MIDAS TOUCH",
				                  "frili_dance",
				                  "UNLIMITED WEALTH. INCREASE GOLD DROPPED BY ALL SOURCES.",
				                  0,
				                  int.MaxValue ),
				
				new PowerDetails ( PowerType.TEN_X_GOLD_CHANCE,
				                  "BOUNTY",
				                  "heal",
				                  "TEN TIMES THE GOLD! GIVES A CHANCE TO DROP 10X THE NORMAL AMOUNT OF GOLD.",
				                  0,
				                  40 )
			} ),
			
			new GuardianDetails ( "APOCATEQ", "GUARDIAN OF POWER", new List<PowerDetails> {		// GUARDIAN OF POWER
				
				new PowerDetails ( PowerType.INCREASE_TAP_DAMAGE,
				                  "FURY",
				                  "berserk_face",
				                  "POWER UNLEASED. TAPS DO MORE DAMAGE.",
				                  0,
				                  int.MaxValue ),
				
				new PowerDetails ( PowerType.TRADE_TOKENS_FOR_DPS,
				                  "TRAIN\nHEROES",
				                  "strengthening",
				                  "THE GUARDIAN TEACHES YOUR HEROES HOW TO BE EVEN MORE POWERFUL.",
				                  0,
				                  int.MaxValue )
			} ) };
			
	}
}
