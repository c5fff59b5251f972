/*
 * Builds the game's starting catalogue of twenty-one heroes, each with four or five skills, as
 * plain in-memory data and returns it as one list. The single static method works through
 * brace-scoped blocks, one per hero. Each block picks a level number and builds that hero's
 * SkillDetails list, taking costs from Util.SkillCostForHeroLevelAndSkillLevel and trigger levels
 * from the Constants skill-level fields. It then wraps the list in a HeroDetails whose level-up
 * cost comes from Util.BaseCostForHero and appends it. The class keeps no fields, so calls share
 * no state here and need no particular order.
 */
using UnityEngine;
using System.Collections.Generic;

//This class should be used to create information about the skills, heroes, and bosses in the game. 

public class HeroDetailsInitializer : MonoBehaviour
{

	/// <summary>
	/// Builds the full starting roster and returns a new list on every call, so each caller gets
	/// its own HeroDetails and SkillDetails objects. Heroes are added in rising boss level order
	/// (1, 5, 10 … 100), and within a hero the skills run from first to fifth skill level. Every
	/// hero starts at hero level 1, not employed, not unlocked, with no skill purchased.
	/// </summary>
	public static List<HeroDetails> InitializeHeroAndSkillDetails() { // provides basic hero details
		// Entries are only ever appended, so position and boss level are tied. Index 0 holds boss
		// level 1, and each index i from 1 to 20 holds boss level 5 × i; for example, index 4 is
		// boss level 20 (SPARKS) and index 20 is boss level 100 (AIDITH). Any lookup by position
		// depends on this block order, and inserting or moving a block shifts every later index.
		List<HeroDetails> heroDetailList = new List<HeroDetails> ();

		{
			// The braces around each hero let every block redeclare
			// heroLevelForSkillCostCalculations and skillDetails; without them the second block's
			// declarations would clash with these and fail to compile. This value is the first
			// argument of every skill-cost call in the block. In each of the twenty-one blocks it
			// equals the bossLevel given to the hero, so skill prices follow the hero's place in
			// the roster.
			int heroLevelForSkillCostCalculations = 1;
			// A new list per block gives each hero its own skills. Reusing one list across blocks
			// would hand every hero the same growing list, so later heroes' skills would show up
			// under earlier heroes too.
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			// The five TAPITY skills are the only INCREASE_TAP_DAMAGE_BY_PERCENT skills in the
			// catalogue, and their factors rise 0.5, 1, 1.5, 2, 3 from the first slot to the
			// fifth. Cost and trigger level both read the same Constants field, here
			// firstSkillLevel. With heroLevelForSkillCostCalculations = 1, this cost is
			// Util.SkillCostForHeroLevelAndSkillLevel(1, Constants.firstSkillLevel).
			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT,
				skillName: "STRIKE",
				skillUnLockSpriteName: "blade_strike_1",
				skillFactor: 0.5f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel(heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription1"));
			
			// skillDescription takes a string of the form SkillDescriptionN. For this hero N runs
			// 1 to 5, but between heroes it jumps (CHOMPY starts at 7, TOAD at 13). So the string
			// cannot be rebuilt from a hero's position and skill index and has to be copied
			// exactly as written.
			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT,
				skillName: "STAB",
				skillUnLockSpriteName: "blade_strike_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel(heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription2"));

			// Sprite names are passed as plain strings. Nothing in this method checks that a
			// sprite of that name exists, so a misspelled name still builds a SkillDetails without
			// complaint.
			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT,
				skillName: "SHARPEN",
				skillUnLockSpriteName: "blade_strike_3",
				skillFactor: 1.5f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel(heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription3"));

			// Each SkillDetails in the catalogue is created with skillPurchased false, so a
			// freshly built list carries no purchases at all. A caller that needs purchase state
			// must set it on the returned objects after this method finishes.
			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT,
				skillName: "SLICE",
				skillUnLockSpriteName: "blade_swing",
				skillFactor: 2f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription4"));

			// The fifth slot uses Constants.fifthSkillLevel for both the cost and
			// triggeredOnHeroLevel. This is the highest slot any hero reaches; eight of the
			// twenty-one heroes stop at the fourth slot instead.
			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT,
				skillName: "BLADE RAIN",
				skillUnLockSpriteName: "blades_flurry",
				skillFactor: 3f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fifthSkillLevel),
				triggeredOnHeroLevel: Constants.fifthSkillLevel,
				skillDescription: "SkillDescription5"));

			// TAPITY and CHOMPY are the only heroes given dialogue. Here bossLockedText holds four
			// lines and bossUnlockedText holds ten. The lines are fixed literals, so wording such
			// as "30 SECONDS" and "TAP THE 2" does not change when any timer or level numbering
			// defined elsewhere changes. Util.BaseCostForHero receives the literal 1, not the
			// block's variable.
			heroDetailList.Add (
				new HeroDetails (
					                bossLevel: 1,
					                heroLevel: 1,
					                heroName: "TAPITY",
					                levelUpCost: Util.BaseCostForHero (1),
					                isEmployed: false,
					                isUnlocked: false,
					                skillDetails: skillDetails, 
					                landingPageText: "FIGHT! DEFEND! TRIUMPH! THIS IS THE WAY OF THE KNIGHT.", 
					                bossLockedText: new string[]{ 
						"AHHHH! MONSTERS ARE ATTACKING THE VILLAGE!", 
						"DON'T WORRY, I'LL TRAIN YOU TO DEFEAT THE HORDES.", 
						"YOU'LL HAVE TO BEAT ME IN LESS THAN 30 SECONDS TO PROVE YOU'RE READY.", 
						"QUICK! TAP TAP TAP TO TRAIN!" }, 
					                bossUnlockedText: new string[]{ 
						"AH, EXCELLENT TAPPING! NOW YOU'RE READY FOR THE MONSTERS.", 
						"AS YOU'VE BESTED ME HERE'S SOME GOLD.", 
						"YOU CAN USE GOLD TO HIRE HEROES, LIKE ME.", 
						"LEVEL HEROES UP AND YOU CAN BUY SKILLS FOR THEM.", 
						"TAP ON THE HERO TO SEE AVAILABLE SKILLS. SKILLS UNLOCK AS YOU LEVEL UP THE HERO.",
						"LEVELLING ME UP WILL INCREASE HOW MUCH DAMAGE YOU DO WHEN YOU TAP.",
						"SEE THAT NUMBER AT THE TOP NEXT TO THE TAP ICON?",
						"THAT'S HOW STRONG YOUR TAPS ARE CURRENTLY.",
						"ONE LAST THING - NOW YOU'VE BEATEN ME YOU CAN GO TO THE NEXT LEVEL.",
						"TAP THE 2 AT THE TOP OF THE SCREEN TO GO TO THE NEXT LEVEL!" }
					));

		}
		{
			// CHOMPY's skills are priced at level 5, matching bossLevel 5, so each cost here is
			// Util.SkillCostForHeroLevelAndSkillLevel(5, slot). The trace for the third slot is
			// SkillCostForHeroLevelAndSkillLevel(5, Constants.thirdSkillLevel).
			int heroLevelForSkillCostCalculations = 5;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			// Every INCREASE_HERO_PERCENT_DPS skill in the catalogue has factor 1. These entries
			// therefore differ from one another only in name, sprite, slot, cost and description
			// string, and raising one factor makes it the odd one out among dozens of peers.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "BLEED",
				skillUnLockSpriteName: "blood_boil",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription7"));

			// Slot two again pairs Constants.secondSkillLevel with both the price and the trigger
			// level. Changing only one of the two would price a skill for one slot while
			// triggering it at another.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "WOUND",
				skillUnLockSpriteName: "silence_dise",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription8"));

			// Every INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS skill in the catalogue carries factor
			// 0.01, one hundredth of the factor on the INCREASE_HERO_PERCENT_DPS skills around it.
			// A block copied from a neighbouring entry that kept 1f here would give this skill a
			// factor a hundred times its peers'.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS,
				skillName: "SQUISH",
				skillUnLockSpriteName: "silence_hemer",
				skillFactor: 0.01f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription9"));

			// BLOOD NET returns to INCREASE_HERO_PERCENT_DPS after SQUISH, so a hero's skill types
			// need not be grouped. Code reading these lists must check skillType on each entry
			// rather than assume a type from the slot.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "BLOOD NET",
				skillUnLockSpriteName: "silence_llost",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription10"));

			// INCREASE_CRITICAL_TAP_DAMAGE_MULTIPLER appears on six heroes (CHOMPY, TOMMO,
			// BEEFCAKE, BONES, LURCH, BATKIZ), each time with factor 1. CHOMPY's instance sits in
			// the fifth slot, as do all but BEEFCAKE's.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_CRITICAL_TAP_DAMAGE_MULTIPLER,
				skillName: "TRAINED",
				skillUnLockSpriteName: "silence_wildor",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fifthSkillLevel),
				triggeredOnHeroLevel: Constants.fifthSkillLevel,
				skillDescription: "SkillDescription11"));

			// CHOMPY's one-line bossLockedText and eight-line bossUnlockedText are the last
			// dialogue in the catalogue. From TOAD onward every hero passes empty arrays rather
			// than null, so readers of those fields see a length of zero, not a null reference.
			heroDetailList.Add (
				new HeroDetails (
					                bossLevel: 5,
					                heroLevel: 1,
					                heroName: "CHOMPY",
					                levelUpCost: Util.BaseCostForHero (5),
					                isEmployed: false,
					                isUnlocked: false,
					                skillDetails: skillDetails,
					                landingPageText: "CHOMPY JUST WANTS TO BE FRIENDS, YOU LOOK SO TASTY!",
					                bossLockedText: new string[]{ "WOAH, A TRULY FEARSOME BEASTIE! QUICK, TAP FOR YOUR LIFE! CHAAARGE!" },
					                bossUnlockedText: new string[]{ 
						"AHA! GOOD STUFF! I KNEW YOU COULD DO IT!", 
						"NOW YOU'VE BEATEN THE BOSS YOU CAN HIRE HIM AS A NEW HERO.", 
						"BOSSES WHEN HIRED WILL ADD THEIR DAMAGE TO HELP BEAT MORE MONSTERS.", 
						"EVEN BETTER THAN THAT THOUGH ...", 
						"YOUR HEROES WILL EARN GOLD FOR YOU WHILE YOU'RE NOT PLAYING!", 
						"GET STUCK WITHOUT ENOUGH GOLD TO LEVEL ANY HERO OR SKILL UP?", 
						"COME BACK WHEN YOUR HEROES HAVE EARNED SOME MORE AND TRY AGAIN.", 
						"OK, THAT'S ALL FOR NOW, BACK AT THOSE MONSTERS CADET!" }
				                ));
		}
		{
			// TOAD's skills are priced at level 10. Only four skills follow, so this hero's list
			// has Count 4 and no entry uses Constants.fifthSkillLevel.
			int heroLevelForSkillCostCalculations = 10;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			// POISON and the two skills after it share the INCREASE_HERO_PERCENT_DPS type and
			// factor 1. They are told apart only by name, sprite, slot and the price each slot's
			// constant produces.
			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "POISON",
				skillUnLockSpriteName: "cahorash_1",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription13"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "INFECT",
				skillUnLockSpriteName: "cahorash_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription14"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "TORMENT",
				skillUnLockSpriteName: "cahorash_3",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription15"));

			// FOREST STAFF fills the fourth and final slot. Index 3 is therefore the last valid
			// index into TOAD's skillDetails, and skillDetails[4] does not exist for this hero.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS,
				skillName: "FOREST STAFF",
				skillUnLockSpriteName: "rizar_1",
				skillFactor: 0.01f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription16"));

			// bossLevel 10, the literal passed to BaseCostForHero and
			// heroLevelForSkillCostCalculations above are three separate copies of one number.
			// Moving this hero to another boss level means editing all three together.
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 10, 
					                    heroLevel: 1, 
					                    heroName: "TOAD", 
					                    levelUpCost: Util.BaseCostForHero(10), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "THE LAST PERSON TO SIT ON HIM DOESN'T SIT ANYMORE.", 
					                    bossLockedText: new string[] {  }, 
					                    bossUnlockedText: new string[] {  }
				                    ));
		}
		{
			// TOMMO's skills are priced at level 15 and fill all five slots. The mix uses four
			// different skill types.
			int heroLevelForSkillCostCalculations = 15;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "CLEAVE",
				skillUnLockSpriteName: "slash_axe_strike",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription19"));

			// INCREASE_CRITICAL_TAP_CHANCE appears on three heroes (TOMMO, EVIE, BLESS), each time
			// with factor 0.05. The skill name keeps its exclamation mark as part of the stored
			// string.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_CRITICAL_TAP_CHANCE,
				skillName: "UPGRADE!",
				skillUnLockSpriteName: "shining_axe",
				skillFactor: 0.05f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription20"));

			// SMASH in the third slot is INCREASE_HERO_PERCENT_DPS at factor 1. Its cost is
			// SkillCostForHeroLevelAndSkillLevel(15, Constants.thirdSkillLevel).
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "SMASH",
				skillUnLockSpriteName: "2haxe_cleave",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription21"));

			// THROWING AXE is another INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS skill at factor 0.01.
			// This one sits in the fourth slot, where SQUISH sat in the third.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS,
				skillName: "THROWING AXE",
				skillUnLockSpriteName: "2haxe_skull",
				skillFactor: 0.01f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription22"));

			// WHIRLWIND takes the fifth slot with the critical multiplier type at factor 1, the
			// same placement as CHOMPY's TRAINED.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_CRITICAL_TAP_DAMAGE_MULTIPLER,
				skillName: "WHIRLWIND",
				skillUnLockSpriteName: "2haxe_whirlwind",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fifthSkillLevel),
				triggeredOnHeroLevel: Constants.fifthSkillLevel,
				skillDescription: "SkillDescription23"));

			// TOMMO is appended fourth, at index 3, and that index follows the 5 × i pattern (5 ×
			// 3 = 15).
			heroDetailList.Add(new HeroDetails (
					                   bossLevel: 15,
					                   heroLevel: 1,
					                   heroName: "TOMMO",
					                   levelUpCost: Util.BaseCostForHero(15),
					                   isEmployed: false,
					                   isUnlocked: false,
					                   skillDetails: skillDetails,
					                   landingPageText: "ALL HIS FRIENDS CALL HIM MAD-EYE, HE HAS NO IDEA WHY.",
					                   bossLockedText: new string[] { },
					                   bossUnlockedText: new string[] { }
				                   ));
		}
		{
			// SPARKS's skills are priced at level 20, so the first cost traced through is
			// SkillCostForHeroLevelAndSkillLevel(20, Constants.firstSkillLevel).
			int heroLevelForSkillCostCalculations = 20;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			// CALL OF POWER, LAZER RAIN and ELIXIR OF WRATH fill slots one to three with identical
			// type and factor, so their prices differ only by slot.
			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "CALL OF POWER",
				skillUnLockSpriteName: "elrik_1",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription25"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "LAZER RAIN",
				skillUnLockSpriteName: "elrik_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription26"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "ELIXIR OF WRATH",
				skillUnLockSpriteName: "elrik_3",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription27"));

			// MIND ALTER is the first INCREASE_ALL_HERO_PERCENT_DPS skill in the catalogue. Across
			// the catalogue this type carries 0.25 on ten skills and 0.5 on ELECTRIFY alone.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_ALL_HERO_PERCENT_DPS,
				skillName: "MIND ALTER",
				skillUnLockSpriteName: "elrik_4",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription28"));

			// BLOOM puts the INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS type into the fifth slot at
			// 0.01. The type's factor stays the same whichever slot holds it.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS,
				skillName: "BLOOM",
				skillUnLockSpriteName: "elrik_5",
				skillFactor: 0.01f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fifthSkillLevel),
				triggeredOnHeroLevel: Constants.fifthSkillLevel,
				skillDescription: "SkillDescription29"));

			// bossLevel 20 matches the level variable and the BaseCostForHero literal. This is the
			// fifth hero in the list, at index 4.
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 20, 
					                    heroLevel: 1, 
					                    heroName: "SPARKS", 
					                    levelUpCost: Util.BaseCostForHero(20), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "A LITTLE BIT OF THIS, A LITTLE BIT OF THAT. BLAMMO!", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// PIP's skills are priced at level 25. The hero carries two
			// INCREASE_ALL_HERO_PERCENT_DPS skills and one gold skill, so three of its five slots
			// fall outside INCREASE_HERO_PERCENT_DPS.
			int heroLevelForSkillCostCalculations = 25;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "CUT",
				skillUnLockSpriteName: "cutting_blow",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription31"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "CHARGE",
				skillUnLockSpriteName: "dagger_flash",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription32"));

			// THRUST and SHIELD BREAK give this hero the same type twice in a row at 0.25 each.
			// They are separate entries with separate prices, so both appear and both can be
			// bought.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_ALL_HERO_PERCENT_DPS,
				skillName: "THRUST",
				skillUnLockSpriteName: "dorvan_2",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription33"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_ALL_HERO_PERCENT_DPS,
				skillName: "SHIELD BREAK",
				skillUnLockSpriteName: "dorvan_3",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription34"));

			// SPRINT is the first INCREASE_PERCENT_GOLD_DROPPED skill. The catalogue has five of
			// this type: four at 0.25 and LUCKY STRIKE at 0.5.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_PERCENT_GOLD_DROPPED,
				skillName: "SPRINT",
				skillUnLockSpriteName: "dorvan_4",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fifthSkillLevel),
				triggeredOnHeroLevel: Constants.fifthSkillLevel,
				skillDescription: "SkillDescription35"));

			// The landing text, like every landingPageText here, is a single fixed upper-case
			// literal passed straight through.
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 25, 
					                    heroLevel: 1, 
					                    heroName: "PIP", 
					                    levelUpCost: Util.BaseCostForHero(25), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "YEAH, HE DOES SHARPEN HIS SWORD ON DRAGONS.", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// EVIE's skills are priced at level 30. Only four follow, so Count is 4 and the last
			// slot used is the fourth.
			int heroLevelForSkillCostCalculations = 30;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			// SPARK, ENLIGHTEN and BLESSING all use INCREASE_HERO_PERCENT_DPS at factor 1 in slots
			// one to three. The skill name SPARK is separate from the hero named SPARKS at boss
			// level 20.
			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "SPARK",
				skillUnLockSpriteName: "arkana_4",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription37"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "ENLIGHTEN",
				skillUnLockSpriteName: "arkana_5",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription38"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "BLESSING",
				skillUnLockSpriteName: "blessing_of_protection",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription39"));

			// ALL SEEING puts the critical-chance type at 0.05 into the fourth slot, which is
			// EVIE's last. TOMMO holds the same type in its second slot.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_CRITICAL_TAP_CHANCE,
				skillName: "ALL SEEING",
				skillUnLockSpriteName: "transparancy",
				skillFactor: 0.05f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription40"));

			// EVIE is appended at index 6 (5 × 6 = 30). The indentation of this call differs from
			// its neighbours but does not affect the result.
			heroDetailList.Add(new HeroDetails (
				                   bossLevel: 30,
				                   heroLevel: 1,
				                   heroName: "EVIE",
				                   levelUpCost: Util.BaseCostForHero(30),
				                   isEmployed: false,
				                   isUnlocked: false,
				                   skillDetails: skillDetails,
				                   landingPageText: "FINE, AS LONG AS SHE'S HAD HER BEAUTY SLEEP!",
				                   bossLockedText: new string[] { },
				                   bossUnlockedText: new string[] { }
			                   ));
		}
		{
			// BEEFCAKE's skills are priced at level 35. The list holds four entries, so index 3 is
			// its last skill.
			int heroLevelForSkillCostCalculations = 35;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			// Slots one to three here are all INCREASE_HERO_PERCENT_DPS at 1, the most common
			// pattern in the catalogue.
			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "REND",
				skillUnLockSpriteName: "urgrosh_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription43"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "CONSUME",
				skillUnLockSpriteName: "urgrosh_3",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription44"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "FOCUS",
				skillUnLockSpriteName: "urgrosh_4",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription45"));

			// ELIXIR OF STRENGTH is the only critical-multiplier skill placed in the fourth slot;
			// the other five sit in the fifth. Its cost is SkillCostForHeroLevelAndSkillLevel(35,
			// Constants.fourthSkillLevel).
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_CRITICAL_TAP_DAMAGE_MULTIPLER,
				skillName: "ELIXIR OF STRENGTH",
				skillUnLockSpriteName: "urgrosh_5",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription46"));

			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 35, 
					                    heroLevel: 1, 
					                    heroName: "BEEFCAKE", 
					                    levelUpCost: Util.BaseCostForHero(35), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "LIKES TO WORK OUT. ALL DAY.", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// BONES's skills are priced at level 40 and fill all five slots.
			int heroLevelForSkillCostCalculations = 40;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "DRAGON'S TOOTH",
				skillUnLockSpriteName: "darh_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription49"));

			// ENRAGE puts the all-hero type at 0.25 into the second slot, the earliest slot this
			// type reaches except BENEDICTION's first slot on BLESS.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_ALL_HERO_PERCENT_DPS,
				skillName: "ENRAGE",
				skillUnLockSpriteName: "darh_3",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription50"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "DEATH STARE",
				skillUnLockSpriteName: "darh_4",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription51"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "DEATH'S END",
				skillUnLockSpriteName: "darh_5",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription52"));

			// CLASH closes with the critical multiplier at factor 1 in the fifth slot. Its sprite
			// string comes from a different name family than BONES's other four, which is allowed
			// because nothing here groups sprites by hero.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_CRITICAL_TAP_DAMAGE_MULTIPLER,
				skillName: "CLASH",
				skillUnLockSpriteName: "horok_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fifthSkillLevel),
				triggeredOnHeroLevel: Constants.fifthSkillLevel,
				skillDescription: "SkillDescription53"));

			// BONES sits at index 8, which follows the 5 × i pattern (5 × 8 = 40).
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 40, 
					                    heroLevel: 1, 
					                    heroName: "BONES", 
					                    levelUpCost: Util.BaseCostForHero(40), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "FEELS NO PAIN BUT INFLICTS ENOUGH FOR A LIFETIME.", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// LEOMITUS's skills are priced at level 45 and fill all five slots.
			int heroLevelForSkillCostCalculations = 45;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "PIERCE",
				skillUnLockSpriteName: "polearm_piercing",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription55"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "POISON DART",
				skillUnLockSpriteName: "polearm_poison",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription56"));

			// SPIRAL is INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS at 0.01 in the third slot, priced as
			// SkillCostForHeroLevelAndSkillLevel(45, Constants.thirdSkillLevel).
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS,
				skillName: "SPIRAL",
				skillUnLockSpriteName: "polearm_spirals",
				skillFactor: 0.01f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription57"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "KILL SHOT",
				skillUnLockSpriteName: "cintara_4",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription58"));

			// RALLY ends the list with the all-hero type at 0.25 in the fifth slot.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_ALL_HERO_PERCENT_DPS,
				skillName: "RALLY",
				skillUnLockSpriteName: "cintara_5",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fifthSkillLevel),
				triggeredOnHeroLevel: Constants.fifthSkillLevel,
				skillDescription: "SkillDescription59"));

			// LEOMITUS is appended at index 9 (5 × 9 = 45).
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 45, 
					                    heroLevel: 1, 
					                    heroName: "LEOMITUS", 
					                    levelUpCost: Util.BaseCostForHero(45), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "FASTEST SPEAR IN THE SEVEN SEAS.", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// AIMZ's skills are priced at level 50. Four skills follow, so this hero's
			// skillDetails has Count 4.
			int heroLevelForSkillCostCalculations = 50;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "TAKE AIM",
				skillUnLockSpriteName: "sight",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription61"));

			// FERAL CLAW brings the all-hero type in at the second slot with 0.25.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_ALL_HERO_PERCENT_DPS,
				skillName: "FERAL CLAW",
				skillUnLockSpriteName: "heilak_2",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription62"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "BLOOD RAGE",
				skillUnLockSpriteName: "heilak_3",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription63"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "POSSESSED",
				skillUnLockSpriteName: "heilak_4",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription64"));

			// The arguments here are indented differently from the other heroes. Named arguments
			// make their order and layout irrelevant to which parameter each value fills.
			heroDetailList.Add (new HeroDetails (
				bossLevel: 50, 
				heroLevel: 1, 
				heroName: "AIMZ", 
				levelUpCost: Util.BaseCostForHero(50), 
				isEmployed: false, 
				isUnlocked: false, 
				skillDetails: skillDetails, 
				landingPageText: "TRUE ZEN IS SEEING THE ARROW PIERCE THE EYE.", 
				bossLockedText: new string[] { }, 
				bossUnlockedText: new string[] { }
			));
		}
		{
			// LALA's skills are priced at level 55 and fill all five slots, the first four of them
			// INCREASE_HERO_PERCENT_DPS at 1.
			int heroLevelForSkillCostCalculations = 55;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "WIELD",
				skillUnLockSpriteName: "axe",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription67"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "CLEAN STRIKE",
				skillUnLockSpriteName: "2haxe_strike",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription68"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "DECAPITATE",
				skillUnLockSpriteName: "fresh_blood_1",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription69"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "QUICK DEATH",
				skillUnLockSpriteName: "polearm_strike_3",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription70"));

			// TITANIC STRIKE adds the 0.01 tap-from-DPS type in the fifth slot, priced as
			// SkillCostForHeroLevelAndSkillLevel(55, Constants.fifthSkillLevel).
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS,
				skillName: "TITANIC STRIKE",
				skillUnLockSpriteName: "polearm_strike_4",
				skillFactor: 0.01f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fifthSkillLevel),
				triggeredOnHeroLevel: Constants.fifthSkillLevel,
				skillDescription: "SkillDescription71"));

			// LALA is appended at index 11 (5 × 11 = 55).
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 55, 
					                    heroLevel: 1, 
					                    heroName: "LALA", 
					                    levelUpCost: Util.BaseCostForHero(55), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "HER GLOVES ARE MADE OF PUPPY FUR. SO SOFT!", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// BLESS's skills are priced at level 60. This hero and SLITH are the only ones after
			// TAPITY whose first slot is not INCREASE_HERO_PERCENT_DPS.
			int heroLevelForSkillCostCalculations = 60;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			// BENEDICTION puts the all-hero type at 0.25 into the first slot. It can therefore
			// come from the cheapest slot's price, SkillCostForHeroLevelAndSkillLevel(60,
			// Constants.firstSkillLevel).
			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_ALL_HERO_PERCENT_DPS,
				skillName: "BENEDICTION",
				skillUnLockSpriteName: "gabriel_1_2",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription73"));

			// HEAVEN'S STRIKE is a gold skill at 0.25 in the second slot. BLESS ends up with three
			// different non-DPS skill types: all-hero, gold and critical chance.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_PERCENT_GOLD_DROPPED,
				skillName: "HEAVEN'S STRIKE",
				skillUnLockSpriteName: "gabriel_3",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription74"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "LAST PRAYER",
				skillUnLockSpriteName: "gabriel_4_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription75"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "ASCEND",
				skillUnLockSpriteName: "gabriel_5_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription76"));

			// ETERNAL GUARD is the third and last critical-chance skill, again at 0.05, here in
			// the fifth slot.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_CRITICAL_TAP_CHANCE,
				skillName: "ETERNAL GUARD",
				skillUnLockSpriteName: "solveyn_3",
				skillFactor: 0.05f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fifthSkillLevel),
				triggeredOnHeroLevel: Constants.fifthSkillLevel,
				skillDescription: "SkillDescription77"));

			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 60, 
					                    heroLevel: 1, 
					                    heroName: "BLESS", 
					                    levelUpCost: Util.BaseCostForHero(60), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "COME CLOSER, I WON'T BITE. MUCH.", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// SLITH's skills are priced at level 65. Four skills follow, and the first is the 0.01
			// tap-from-DPS type rather than a hero DPS skill.
			int heroLevelForSkillCostCalculations = 65;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS,
				skillName: "ARCANA",
				skillUnLockSpriteName: "isenna_1_2",
				skillFactor: 0.01f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription79"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "VISION",
				skillUnLockSpriteName: "isenna_2_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription80"));

			// VISION, SILENCE and SHADOW RAY use INCREASE_HERO_PERCENT_DPS at 1 in slots two to
			// four, with SHADOW RAY last at index 3.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "SILENCE",
				skillUnLockSpriteName: "isenna_3",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription81"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "SHADOW RAY",
				skillUnLockSpriteName: "isenna_4_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription82"));

			// SLITH is appended at index 13 (5 × 13 = 65).
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 65, 
					                    heroLevel: 1, 
					                    heroName: "SLITH", 
					                    levelUpCost: Util.BaseCostForHero(65), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "HE'S TURNED A WHOLE JUNGLE TO JELLY. TWICE.", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// MOOSH's skills are priced at level 70 and fill all five slots: four hero DPS skills
			// followed by one tap-from-DPS skill.
			int heroLevelForSkillCostCalculations = 70;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "RAKE",
				skillUnLockSpriteName: "rizar_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription85"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "INFECTION",
				skillUnLockSpriteName: "transform_resist_icon_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription86"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "VIRUS",
				skillUnLockSpriteName: "transformation_aura",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription87"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "PLAGUE",
				skillUnLockSpriteName: "transformation_infection",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription88"));

			// ZOMBIE BITE closes with factor 0.01, keeping the tap-from-DPS type's factor
			// unchanged across all ten of its skills.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS,
				skillName: "ZOMBIE BITE",
				skillUnLockSpriteName: "zaordan",
				skillFactor: 0.01f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fifthSkillLevel),
				triggeredOnHeroLevel: Constants.fifthSkillLevel,
				skillDescription: "SkillDescription89"));

			// MOOSH is appended at index 14 (5 × 14 = 70).
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 70, 
					                    heroLevel: 1, 
					                    heroName: "MOOSH", 
					                    levelUpCost: Util.BaseCostForHero(70), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "THE LAST ARMY TO ATTACK HIM HASN'T BEEN SEEN SINCE.", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// FURY's skills are priced at level 75. Slots three to five are all gold skills, the
			// most of that type on any one hero.
			int heroLevelForSkillCostCalculations = 75;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "GOLD HOOK",
				skillUnLockSpriteName: "molahar_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription91"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "SMELTING",
				skillUnLockSpriteName: "puts_5",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription92"));

			// GOLDEN AURA and FAERY both use INCREASE_PERCENT_GOLD_DROPPED at 0.25 as separate
			// entries, so a hero holding both has two gold skills of the same factor.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_PERCENT_GOLD_DROPPED,
				skillName: "GOLDEN AURA",
				skillUnLockSpriteName: "yellow_flash",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription93"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_PERCENT_GOLD_DROPPED,
				skillName: "FAERY",
				skillUnLockSpriteName: "eylinn_4_3",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription94"));

			// LUCKY STRIKE is the only gold skill at 0.5, twice the 0.25 used by the other four.
			// Its cost is SkillCostForHeroLevelAndSkillLevel(75, Constants.fifthSkillLevel).
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_PERCENT_GOLD_DROPPED,
				skillName: "LUCKY STRIKE",
				skillUnLockSpriteName: "zoom_7",
				skillFactor: 0.5f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fifthSkillLevel),
				triggeredOnHeroLevel: Constants.fifthSkillLevel,
				skillDescription: "SkillDescription95"));

			// FURY is appended at index 15 (5 × 15 = 75).
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 75, 
					                    heroLevel: 1, 
					                    heroName: "FURY", 
					                    levelUpCost: Util.BaseCostForHero(75), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "HELL HATH NO ... WELL, JUST STAY OUT OF THE WAY.", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// LURCH's skills are priced at level 80 and fill all five slots: four hero DPS skills
			// and a critical multiplier.
			int heroLevelForSkillCostCalculations = 80;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "HOBBLE",
				skillUnLockSpriteName: "mace_punch",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription97"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "CRUNCH",
				skillUnLockSpriteName: "mace_strike",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription98"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "BLACKJACK",
				skillUnLockSpriteName: "mage_punch",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription99"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "SKULL CRUSH",
				skillUnLockSpriteName: "scull_mace",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription100"));

			// DECIMATE is a critical-multiplier skill at factor 1 in the fifth slot, matching
			// CHOMPY's, TOMMO's and BONES's placement.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_CRITICAL_TAP_DAMAGE_MULTIPLER,
				skillName: "DECIMATE",
				skillUnLockSpriteName: "spiked_mace",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fifthSkillLevel),
				triggeredOnHeroLevel: Constants.fifthSkillLevel,
				skillDescription: "SkillDescription101"));

			// LURCH is appended at index 16 (5 × 16 = 80).
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 80, 
					                    heroLevel: 1, 
					                    heroName: "LURCH", 
					                    levelUpCost: Util.BaseCostForHero(80), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "GOES FOR THE ANKLES, NEVER MISSES.", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// MELT's skills are priced at level 85. Four skills follow, so Count is 4.
			int heroLevelForSkillCostCalculations = 85;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "KINDLE",
				skillUnLockSpriteName: "azimant_1_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription103"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "FLAME",
				skillUnLockSpriteName: "azimant_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription104"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "INFERNO",
				skillUnLockSpriteName: "azimant_3",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription105"));

			// DRAGON'S BREATH puts the all-hero type at 0.25 into the fourth slot, MELT's last.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_ALL_HERO_PERCENT_DPS,
				skillName: "DRAGON'S BREATH",
				skillUnLockSpriteName: "azimant_5",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription106"));

			// MELT is appended at index 17 (5 × 17 = 85).
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 85, 
					                    heroLevel: 1, 
					                    heroName: "MELT", 
					                    levelUpCost: Util.BaseCostForHero(85), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "TOOK A VACATION ON THE SUN, BROUGHT A SWEATER.", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// ZOMBO's skills are priced at level 90. Four skills follow, so Count is 4.
			int heroLevelForSkillCostCalculations = 90;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "SPLATTER",
				skillUnLockSpriteName: "altera_10",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription109"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "EYE GOUGE",
				skillUnLockSpriteName: "azimant_6_2",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription110"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "POWER PUNCH",
				skillUnLockSpriteName: "darh_1",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription111"));

			// TRANSFORM ends ZOMBO's list with the 0.01 tap-from-DPS type in the fourth slot.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS,
				skillName: "TRANSFORM",
				skillUnLockSpriteName: "horok_5",
				skillFactor: 0.01f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription112"));

			// ZOMBO is appended at index 18 (5 × 18 = 90).
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 90, 
					                    heroLevel: 1, 
					                    heroName: "ZOMBO", 
					                    levelUpCost: Util.BaseCostForHero(90), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "HIS ONE EYE CAN SEE BEYOND TIME. HANDY.", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// BATKIZ's skills are priced at level 95 and fill all five slots, with two all-hero
			// skills back to back in slots two and three.
			int heroLevelForSkillCostCalculations = 95;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "CHARM",
				skillUnLockSpriteName: "legath_1",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription115"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_ALL_HERO_PERCENT_DPS,
				skillName: "MAGIC MISSILE",
				skillUnLockSpriteName: "legath_2",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription116"));

			// ELECTRIFY is the only all-hero skill at 0.5; the other ten of its type use 0.25. Its
			// cost is SkillCostForHeroLevelAndSkillLevel(95, Constants.thirdSkillLevel).
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_ALL_HERO_PERCENT_DPS,
				skillName: "ELECTRIFY",
				skillUnLockSpriteName: "legath_3",
				skillFactor: 0.5f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription117"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_TAP_DAMAGE_BY_PERCENT_OF_DPS,
				skillName: "PULSE",
				skillUnLockSpriteName: "legath_5",
				skillFactor: 0.01f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription118"));

			// SHOCK WAVE is the sixth and last critical-multiplier skill, at factor 1 in the fifth
			// slot.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_CRITICAL_TAP_DAMAGE_MULTIPLER,
				skillName: "SHOCK WAVE",
				skillUnLockSpriteName: "psionic_shock",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fifthSkillLevel),
				triggeredOnHeroLevel: Constants.fifthSkillLevel,
				skillDescription: "SkillDescription119"));

			// BATKIZ is appended at index 19 (5 × 19 = 95).
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 95, 
					                    heroLevel: 1, 
					                    heroName: "BATKIZ", 
					                    levelUpCost: Util.BaseCostForHero(95), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "THE REAL FLYING PURPLE PEOPLE EATER.", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		{
			// AIDITH's skills are priced at level 100, the highest level passed to any skill-cost
			// call here. Four skills follow, so Count is 4.
			int heroLevelForSkillCostCalculations = 100;
			List<SkillDetails> skillDetails = new List<SkillDetails>();

			skillDetails.Add(new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "UNMAKER",
				skillUnLockSpriteName: "altera_3",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.firstSkillLevel),
				triggeredOnHeroLevel: Constants.firstSkillLevel,
				skillDescription: "SkillDescription121"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "DEATH WING",
				skillUnLockSpriteName: "altera_5",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.secondSkillLevel),
				triggeredOnHeroLevel: Constants.secondSkillLevel,
				skillDescription: "SkillDescription122"));

			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_HERO_PERCENT_DPS,
				skillName: "EVISCERATE",
				skillUnLockSpriteName: "altera_7",
				skillFactor: 1f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.thirdSkillLevel),
				triggeredOnHeroLevel: Constants.thirdSkillLevel,
				skillDescription: "SkillDescription123"));

			// NIGHT'S MINION is the last skill built and the last all-hero skill at 0.25, in
			// AIDITH's fourth and final slot.
			skillDetails.Add (new SkillDetails (
				skillType: SkillType.INCREASE_ALL_HERO_PERCENT_DPS,
				skillName: "NIGHT'S MINION",
				skillUnLockSpriteName: "altera_9",
				skillFactor: 0.25f,
				skillPurchased: false,
				skillCost: Util.SkillCostForHeroLevelAndSkillLevel (heroLevelForSkillCostCalculations, Constants.fourthSkillLevel),
				triggeredOnHeroLevel: Constants.fourthSkillLevel,
				skillDescription: "SkillDescription124"));

			// AIDITH is appended last, at index 20 (5 × 20 = 100). The returned list therefore
			// ends at boss level 100.
			heroDetailList.Add (new HeroDetails (
					                    bossLevel: 100, 
					                    heroLevel: 1, 
					                    heroName: "AIDITH", 
					                    levelUpCost: Util.BaseCostForHero(100), 
					                    isEmployed: false, 
					                    isUnlocked: false, 
					                    skillDetails: skillDetails, 
					                    landingPageText: "RESPONSIBLE FOR THE END OF TIMES, LOVES HER JOB.", 
					                    bossLockedText: new string[] { }, 
					                    bossUnlockedText: new string[] { }
				                    ));
		}
		// After this return the class holds no reference to the list. The result has 21
		// HeroDetails and 97 SkillDetails in total: thirteen heroes with five skills and eight
		// with four. That takes 97 calls to Util.SkillCostForHeroLevelAndSkillLevel and 21 calls
		// to Util.BaseCostForHero per call of this method.
		return heroDetailList;
	}
}
