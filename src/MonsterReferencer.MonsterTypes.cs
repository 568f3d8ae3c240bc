/*
 * Fills the shared monstertypes list with every creature template, written out by hand with one
 * block per creature. Each block makes a new monsterclass, fills it through the set_* helpers, the
 * define_N_attributes helpers and direct field writes, gives it new action and loot lists, and
 * appends it. Every value is a literal, so balancing means editing numbers here. Order matters: a
 * creature's position in monstertypes is fixed by how many blocks come before it, and the seventh
 * argument of each summon action matches the position of the creature it brings. Inserting,
 * removing or moving a block therefore shifts every later position and breaks that match for any
 * summon that points past it.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class MonsterReferencer : MonoBehaviour {
	/// <summary>
	/// Runs straight through, with no branches and no input. Starting from an empty list, it
	/// appends 75 templates in the order written, so they land at positions 0 to 74; the entry
	/// numbers in the comments below follow from that order alone. A second call puts a new list of
	/// new objects into monstertypes, so anything still holding the earlier list or its entries
	/// keeps the old data. Blocks are separated only by dashed comment rules; each one reassigns
	/// the same local variable before writing to it.
	/// </summary>
	void initiate_montypes_date() {
		// Because a new list is assigned here, rather than adding to whatever monstertypes held
		// before, the first Add below always lands at position 0 and the positions counted in
		// later comments hold on every call.
		monstertypes = new List<monsterclass> ();

		monsterclass monsterdefinition = new monsterclass (); 
		
		// Entry 0, the wolf. Every block begins like this, by putting a new monsterclass into the
		// reused variable, so no value from the previous creature carries over into the next one.
		// All the writes that follow target that new object, and it is only listed by the Add at
		// the end of the block.
		monsterdefinition = new monsterclass();
		// picture_id comes first in every block. It is a plain number, and nothing in this method
		// checks whether two creatures share one.
		monsterdefinition.picture_id = 19;
		// set_names takes five strings in a fixed pattern, followed by most blocks: the upper-case
		// singular, the upper-case plural, the lower-case phrase with its article, the same phrase
		// capitalised, and a pronoun ("it", "him" or "her"). Unique creatures break the pattern:
		// Tzoahl repeats one name four times, Ryld and Deluon use their bare names, and the ember
		// orc king uses "the" instead of "a".
		set_names(monsterdefinition, "WOLF", "WOLVES", "a wolf", "A wolf", "it");
		// set_health takes two numbers, then a third and fourth number, then two flags. In every
		// block the first number is never above the second (90 and 120 here; the spheres pass 100
		// and 100). The last flag is true in every block whose attribute labels include "undead".
		// The vampire is the only one of those with both flags true.
		set_health(monsterdefinition, 90, 120, 3200, 8, true, false);
		// exp_gain is a bare integer. Across the list it runs from 6 (giant rat and the spheres)
		// up to 2880 (the undead dragon).
		monsterdefinition.exp_gain = 18;
		// first_encounter_danger_multiplier is never below 1.0 in any block. The highest value is
		// the young dragon's 2.55, so 1.1 here is a small step above the baseline.
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		// set_mana gets 0,0,0 for creatures with no spell-like actions. Some non-casters instead
		// pass 1,1,0: the zombie, chaos worm, worm spawn, chaos kempa, vortex, mud corpse and
		// ghoul.
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 180;
		monsterdefinition.str = 13;
		monsterdefinition.initial_fightstartdelay = 35;
		// set_flee_behaviour takes a message text and three numbers. Many undead creatures and
		// bosses pass 0,0,0; the minotaur and the floater pass 0,0,1. The message is ordinary
		// text, such as "runs away" or "does not budge".
		set_flee_behaviour(monsterdefinition, "runs away", 15,50,5);
		// set_AC_and_evade takes four numbers. The ghost, spectre, apparition and banshee pass
		// 99999 for the first three, and the vortex passes 9999. Across all blocks the fourth
		// number runs from 20 (zombie, mud corpse) to 315 (cute bunny).
		set_AC_and_evade(monsterdefinition, 7, 4, 5, 135);
		// Each creature gets its own new actions list, so two creatures never share a list object
		// even when their actions are written identically. Each action comes from a new_*_action
		// factory, and the list keeps them in the order added.
		monsterdefinition.actions = new List<monsteraction> ();
		// The first two numbers of the actions follow visible patterns. Every MELEE action passes
		// 1,1. Most ADVANCE actions pass 2,99. The archer's passes 16,99. Every block whose
		// attribute text says "does not move" or "immobile object" (the angry tree, Deluon and the
		// three spheres) passes 99,99.
		monsterdefinition.actions.Add( new_ADVANCE_action(2,99, 500,100, "step"));
		// Each damage string is a keyword joined to one to three numbers with '@'. Most have two
		// numbers ("pierce@2@47"); cut, crit and lifesteal have one ("cut@12"); every cold string
		// has three ("cold@45@124@16"). The two numbers are not always in ascending order: the
		// vortex uses "paralyse@80@35", and debuffs use negatives such as "accuracy@-20@-40".
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,70, 0,0,0,170, "animal growl", "bites", new string[]{"pierce@2@47","cut@12","crit@5"}));  
		// The seventh argument of a summon matches a position in this list. In each summon whose
		// message names the creature, this number equals the position where that creature is added
		// here. This block is entry 0, so 0 means another wolf. The eighth and ninth arguments
		// match the counts in messages, as with the chaos worm's 2,2, 3,3 and 4,4 for "spawns
		// 2/3/4 worms". The tenth argument is a placement text: "edge", "close by", "close to
		// player" or "edge_all".
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,10,85,0,1,1,"edge",1000,700,800,"animal growl","howls, and another wolf arrives"));
		// set_lootmetrics takes three numbers. In every block the first is never above the second,
		// and the third stays between 0 and 100.
		set_lootmetrics(monsterdefinition, 0,1, 2);
		// Like actions, the loot list is created new for each creature. The entries are Lootclass
		// objects built from literals.
		monsterdefinition.loot = new List<Lootclass>();
		// Lootclass takes a leading number, six strings and three numbers. The leading number is
		// -1 in most rows; the strange rat, fire acolyte and cute bunny use 335, 204 and 310. The
		// second string is a category ("jewelry", "ring", "random", "armor" and so on), and the
		// third is "any" or a two-letter code. Because these are plain strings, the compiler
		// cannot catch a misspelled category or code.
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",25,800,100));
		// set_gold takes three numbers. The first is 0, 2, 5, 10 or 100 across the list. In every
		// block the second is never above the third, from 0,0 up to the undead dragon's
		// 9000,16500.
		set_gold(monsterdefinition, 0,1,2);
		// set_resist takes ten numbers, each between 0 and 100 in every block. Several related
		// creatures repeat the same ten literally: both skeletons, the orc and orc warrior, the
		// huge spider and Tzoahl, and the giant rat and giant scorpion. A change to one row has to
		// be copied by hand to the others.
		set_resist(monsterdefinition, 0,0,15,0,0,0,0,10,20,0);
		// define_4_attributes takes four groups of number, label and flag; define_2, define_3 and
		// define_5 have the same shape with two, three or five groups. The flag is true beside
		// labels such as "fast" or "calls help" and false beside "no resistances" or "fire". The
		// same word can carry either flag depending on the creature: "armor" is false here but
		// true for the crusher.
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"fast",true,3,"armor",false,6,"calls help",true,8,"no resistances",false);
		// mon_focusonsametarget and mon_refocusonattacker are both between 0 and 99 in every
		// block. The spheres and the cute bunny set both to 0; the vortex sets only the second to
		// 0.
		monsterdefinition.mon_focusonsametarget = 98;
		monsterdefinition.mon_refocusonattacker = 20;
		// Appends the finished wolf at position 0. Each later block's Add lands one position
		// higher, and the summon numbers depend on those positions.
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass(); 
		
		// Entry 1, the giant rat. Its action list is the minimal pair used by many simple
		// creatures: one ADVANCE with 2,99 and one MELEE with 1,1. The bite carries two damage
		// strings, pierce and bludgeon, each with two numbers. Its resistance row is repeated
		// literally by the giant scorpion at entry 13.
		monsterdefinition.picture_id = 15;
		set_names(monsterdefinition, "GIANT RAT", "GIANT RATS","a giant rat","A giant rat","it");
		// The 3200 and 12 here sit in the same slots that the troll and strange rat fill with
		// 35000 and 16000. The flags true,false are the usual pair for living creatures that are
		// not undead.
		set_health(monsterdefinition, 19,27,3200, 12, true, false);
		monsterdefinition.exp_gain = 6;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 240;
		monsterdefinition.str = 5;
		monsterdefinition.initial_fightstartdelay = 26;
		set_flee_behaviour(monsterdefinition,"scurries away",15,60,5);
		set_AC_and_evade(monsterdefinition, 1, 1, 1, 145);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 2500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,125, 0,0,0,140, "rat squeak", "bites", new string[]{"pierce@1@17","bludgeon@1@8"}));  
		set_lootmetrics(monsterdefinition, 0,1, 1);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",25,800,100));
		set_gold(monsterdefinition, 2,1,2);
		set_resist(monsterdefinition, 20,0,40,0,50,0,0,20,80,0);
		// The attribute groups are passed in order of their leading numbers, 0, 2, 4 and 6. Labels
		// and flags are text and booleans that this method only passes along.
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"fast",true,2,"armor",false,4,"fire",false,6,"res poison",true);
		monsterdefinition.mon_focusonsametarget = 99;
		monsterdefinition.mon_refocusonattacker = 50;

		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass(); 
		
		// Entry 2, the orc. It is the first block with two loot rows. The first row passes "fi"
		// where most rows pass "any", and the rows end in 100 and 10. The orc warrior at entry 20
		// copies its resistance row and its define_4_attributes call word for word.
		monsterdefinition.picture_id = 7;
		set_names(monsterdefinition, "ORC", "ORCS", "an orc","An orc","him");
		set_health(monsterdefinition, 133,167,2200, 7, true, false);
		monsterdefinition.exp_gain = 14;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 110;
		monsterdefinition.str = 14;
		monsterdefinition.initial_fightstartdelay = 49;
		set_flee_behaviour(monsterdefinition,"scurries away",10,50,5);
		set_AC_and_evade(monsterdefinition, 24, 10, 8, 95);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 2500,90,"step"));
		// The damage strings here are "slice@5@47" and "bludgeon@4@18". Each is two numbers after
		// a keyword, like the rat's bite, but with larger values.
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,500, 115, 0,0,0,110, "physical", "strikes at", new string[]{"slice@5@47","bludgeon@4@18"}));
		set_lootmetrics(monsterdefinition, 2,3,25);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",15,120,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",75,300,10));
		set_gold(monsterdefinition, 100,5,85);
		set_resist(monsterdefinition, 20,10,50,0,20,10,0,10,20,0);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(1,"melee dam",true,3,"magic",false,5,"fire",false,7,"res cold",true);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass(); 
		
		// Entry 3, the orc mage. The orc warlord's summon passes 3, and its message says mages
		// approach. The orc mage has two SHOOT actions with identical first three numbers
		// (2,16,6); they differ in damage keyword and in the ninth value, 150 against 10000.
		monsterdefinition.picture_id = 13;
		set_names(monsterdefinition, "ORC MAGE", "ORC MAGES", "an orc mage","An orc mage","him");
		set_health(monsterdefinition, 154,227,2500, 10, true, false);
		monsterdefinition.exp_gain = 32;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 50,80, 330);
		monsterdefinition.speed = 100;
		monsterdefinition.str = 13;
		monsterdefinition.initial_fightstartdelay = 38;
		set_flee_behaviour(monsterdefinition,"scurries away",10,50,5);
		set_AC_and_evade(monsterdefinition, 20, 24, 4, 98);
		
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 20,100, "step"));
		monsterdefinition.actions.Add(new_SHOOT_action(2,16,6,350,130,0,0,0,150,"magicmissile","shoots a magic missile at",new string[]{"magic@12@33"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,16,6,250,120,0,0,0,10000,"hotspot","lets fire erupt around",new string[]{"fire@12@33"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 50,125, 0,0,0,110, "physical", "swings at", new string[]{"stun@5@13","bludgeon@14@38"}));
		set_lootmetrics(monsterdefinition, 2,4,50);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ma","random","random","random","all",55,240,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",25,300,30));
		// First block to set the spellbook fields. The minimum and maximum random spellbooks are
		// both 1 here, as in every block that sets them. The chance value is 800; across the list
		// it runs from 800 up to 10000.
		monsterdefinition.min_rdm_spellbooks = 1;
		monsterdefinition.max_rdm_spellbooks = 1;
		monsterdefinition.spellbooks_chancebyitem = 800;
		// rdm_spellbookspecs is never assigned in this method, yet Add is called on it directly.
		// This relies on every new monsterclass already holding its own list; otherwise the call
		// would throw. The same holds for fixed_spellbookfinds on the lich and the ember orc king.
		// In every spellbook_find_specs row the second number is never above the third.
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(11,1,2));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(15,1,2));
		set_gold(monsterdefinition, 100,25,145);
		set_resist(monsterdefinition, 30,10,40,30,20,20,0,10,30,20);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"ranged magic",true,1,"armor",false,3,"fire",false,5,"res cold",true);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------
		
		monsterdefinition = new monsterclass ();
		
		// Entry 4, the skeleton. The undead wizard and the headless knight summon it with a
		// seventh argument of 4. set_health passes 0 as its third number, as do the other
		// skeleton-like and corpse-like creatures. set_flee_behaviour passes 0,0,0.
		monsterdefinition.picture_id = 74;
		set_names(monsterdefinition, "SKELETON", "SKELETONS", "a skeleton", "A skeleton", "it");
		set_health(monsterdefinition, 85, 110, 0, 18, false,true);
		monsterdefinition.exp_gain = 11;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 114;
		monsterdefinition.str = 11;
		monsterdefinition.initial_fightstartdelay = 69;
		set_flee_behaviour(monsterdefinition,"scurries away",0,0,0);
		set_AC_and_evade(monsterdefinition, 20, 240, 4, 73);
		

		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 2500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,100, 0,0,0,110, "physical", "lunges at", new string[]{"bludgeon@6@22"}));  
		set_lootmetrics(monsterdefinition, 1,1,20);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","any","random","random","random","all",25,200,30));
		monsterdefinition.loot.Add(new Lootclass(-1,"amulet","any","random","random","random","all",75,300,10));
		set_gold(monsterdefinition, 10,5,12);
		// This resistance row is identical to the skeleton warrior's, and the define_4_attributes
		// call below is identical too. The two skeletons differ only in health, speed, armour,
		// actions and loot, and an edit to either row must be repeated on the other.
		set_resist(monsterdefinition, 60,40,85,0,100,0,100,80,100,0);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"undead",true,1,"magic",false,3,"res l/f/c/p",true,5,"pierce AC",true);
		monsterdefinition.mon_focusonsametarget = 50;
		monsterdefinition.mon_refocusonattacker = 95;
		monstertypes.Add(monsterdefinition);
		
		
		//------------------------------------
		
		monsterdefinition = new monsterclass ();
		
		// Entry 5, the skeleton warrior. It has five loot rows in five categories (melee weapons,
		// random, shield, ring, amulet), whose final numbers run 40, 6, 20, 3 and 2. The first
		// three rows pass "fi"; the ring and amulet pass "any", like the plain skeleton's.
		monsterdefinition.picture_id = 77;
		set_names(monsterdefinition, "SKELETON WARRIOR", "SKELETON WARRIORS", "a skeleton warrior", "A skeleton warrior", "it");
		set_health(monsterdefinition, 125, 155, 0, 21,false,true);
		monsterdefinition.exp_gain = 19;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 119;
		monsterdefinition.str = 13;
		monsterdefinition.initial_fightstartdelay = 59;
		set_flee_behaviour(monsterdefinition,"scurries away",0,0,0);
		set_AC_and_evade(monsterdefinition, 24, 290, 11, 78);
		
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 2500,90,"step"));
		// The warrior's attack mixes pierce and bludgeon, where the plain skeleton's has only
		// bludgeon.
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,100, 0,0,0,120, "physical", "swings at", new string[]{"pierce@5@24","bludgeon@4@16"}));  
		set_lootmetrics(monsterdefinition, 1,2,40);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"melee weapons","fi","random","random","random","all",25,200,40));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",25,200,6));
		monsterdefinition.loot.Add(new Lootclass(-1,"shield","fi","random","random","random","all",25,200,20));
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","any","random","random","random","all",25,200,3));
		monsterdefinition.loot.Add(new Lootclass(-1,"amulet","any","random","random","random","all",75,300,2));
		set_gold(monsterdefinition, 100,5,32);
		set_resist(monsterdefinition, 60,40,85,0,100,0,100,80,100,0);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"undead",true,1,"magic",false,3,"res l/f/c/p",true,5,"pierce AC",true);
		monsterdefinition.mon_focusonsametarget = 60;
		monsterdefinition.mon_refocusonattacker = 95;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass(); 
		
		// Entry 6, the spider. The huge spider at entry 8 and Tzoahl at entry 9 summon it with a
		// seventh argument of 6. Its danger multiplier, 1.2, is among the higher values in the
		// early entries. Its bite adds a poison string next to pierce.
		monsterdefinition.picture_id = 50;
		set_names(monsterdefinition, "SPIDER", "SPIDERS", "a spider","A spider", "it");
		set_health(monsterdefinition, 119,157,2200, 14, true, false);
		monsterdefinition.exp_gain = 21;
		monsterdefinition.first_encounter_danger_multiplier = 1.2f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 165;
		monsterdefinition.str = 11;
		monsterdefinition.initial_fightstartdelay = 36;
		set_flee_behaviour(monsterdefinition,"scurries away",10,50,5);
		set_AC_and_evade(monsterdefinition, 9, 35, 2, 85);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,2500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,105, 0,0,0,145, "insect", "bites", new string[]{"pierce@10@27","poison@4@12"})); 
		set_lootmetrics(monsterdefinition, 0,1,10);
		monsterdefinition.loot = new List<Lootclass>();
		// The spider has two jewelry rows with the same category and code. They differ in their
		// numbers (25,300,100 against 225,500,30), so the second row has a higher range and a
		// smaller final number.
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",25,300,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",225,500,30));
		set_gold(monsterdefinition, 5,1,20);
		set_resist(monsterdefinition, 0,0,0,20,98,30,0,0,90,40);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"poisons",true,1,"fast",true,5,"fire",false,3,"armor",false);
		monsterdefinition.mon_focusonsametarget = 50;
		monsterdefinition.mon_refocusonattacker = 99;
		monstertypes.Add(monsterdefinition);
		//-------------------
		
		monsterdefinition = new monsterclass ();
		
		// Entry 7, the archer. Its ADVANCE passes 16,99 and its bow SHOOT passes 2,15, so the two
		// pairs meet without overlapping. Its attribute text reads "keeps distance". Its danger
		// multiplier, 1.3, is the highest among the first eight entries.
		monsterdefinition.picture_id = 83;
		set_names(monsterdefinition, "ARCHER", "ARCHERS", "an archer","An archer","him");
		set_health(monsterdefinition, 319,457,2200, 8, true, false);
		monsterdefinition.exp_gain = 19;
		monsterdefinition.first_encounter_danger_multiplier = 1.3f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 155;
		monsterdefinition.str = 13;
		monsterdefinition.initial_fightstartdelay = 26;
			
		set_flee_behaviour(monsterdefinition,"runs away",18,90,10);
		set_AC_and_evade(monsterdefinition, 18, 25, 12, 135);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(16,99,25,90,"step"));
		monsterdefinition.actions.Add(new_SHOOT_action(2,15,0,2500,100,0,0,0,140,"bow","shoots at",new string[]{"pierce@12@124","cut@24","crit@3"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,100,115, 0,0,0,115, "physical", "swings at", new string[]{"bludgeon@10@60"}));
		// The archer's RETREAT is gated by "placetomove", where other RETREAT actions pass "none"
		// or a health phrase. Unlike most action messages, which start with a verb and leave out
		// the name, this one is a complete sentence that names the archer. Its fourteenth argument
		// is string.Empty, where the teleporting RETREATs pass "teleport" and the dragons pass
		// "explode".
		monsterdefinition.actions.Add(new_RETREAT_action(1,1,2,"placetomove", 500,90,0,1,1,false,0,0,0,string.Empty, "An archer retreats from your attack."));
		
		set_lootmetrics(monsterdefinition, 1,2,35);
		monsterdefinition.loot = new List<Lootclass>();
		// The archer has six loot rows, the most in the first twenty entries. They mix "any" and
		// "ar" codes. The final numbers run 200, 20, 70, 50, 20 and 20, so the first ranged row
		// ends in a number above 100; the ember orcs and the minotaur do the same elsewhere.
		monsterdefinition.loot.Add(new Lootclass(-1,"ranged","any","random","random","random","all",45,200,200)); 
		monsterdefinition.loot.Add(new Lootclass(-1,"ranged","any","random","random","random","all",125,900,20));
		monsterdefinition.loot.Add(new Lootclass(-1,"armor","ar","random","random","random","all",125,300,70));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ar","random","random","random","all",125,1200,50));  
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ar","random","random","random","all",925,3200,20));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",25,200,20));		
		set_gold(monsterdefinition, 100, 24, 160);		
		set_resist(monsterdefinition, 0,0,0,15,10,0,0,20,20,20);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"ranged",true,2,"keeps distance",true,7,"resistances",false,3,"armor",false);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 50;
		monstertypes.Add(monsterdefinition);
		//-------------------		
		monsterdefinition = new monsterclass (); 
		
		// Entry 8, the huge spider. Tzoahl's second summon brings it, with a seventh argument of 8
		// and a message that a huge spider emerges. Its own summon passes 6, the spider, with
		// counts 2,2, matching "some spiders appear".
		monsterdefinition.picture_id = 99;
		set_names(monsterdefinition, "HUGE SPIDER", "HUGE SPIDERS", "a huge spider","A huge spider","it");
		set_health(monsterdefinition, 795,880,6200, 19, true, false);
		monsterdefinition.exp_gain = 114;
		monsterdefinition.first_encounter_danger_multiplier = 1.3f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 172;
		monsterdefinition.str = 17;
		monsterdefinition.initial_fightstartdelay = 31;
		set_flee_behaviour(monsterdefinition,"scurries away",7,50,4);
		set_AC_and_evade(monsterdefinition, 33, 25, 19, 75);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,100, "step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 1500,105, 0,0,0,170, "insect", "bites", new string[]{"pierce@25@54","bludgeon@11@34","poison@8@17","cut@26"}));
		// The spit SHOOT passes 1,3 as its first two numbers, where the orc mage's missiles pass
		// 2,16. Its middle three values, 220,160,200, are nonzero where many SHOOTs have zeros.
		monsterdefinition.actions.Add(new_SHOOT_action(1,3,0,250,110, 220,160,200,140,"splash","spits at",new string[]{"poison@8@12"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,100,85,6,2,2,"edge",850,200,400,"insect","clicks and some spiders appear"));

		set_lootmetrics(monsterdefinition, 0,1,10);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",85,400,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",225,800,30));
		set_gold(monsterdefinition, 5,21,120);		
		set_resist(monsterdefinition, 20,0,40,35,99,55,20,20,99,60);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"poisons",true,1,"spits",true,3,"fire",false,1,"calls help",true);
		monsterdefinition.mon_focusonsametarget = 50;
		monsterdefinition.mon_refocusonattacker = 99;
		monstertypes.Add(monsterdefinition);
		//-------------------		
		
		monsterdefinition = new monsterclass ();
		
		// Entry 9, Tzoahl. As a unique creature, all four name forms are the same text, with "her"
		// as the pronoun. She is the only block that uses define_2_attributes. Her exp_gain of 631
		// and danger multiplier of 1.5 are the highest among the first ten entries.
		monsterdefinition.picture_id = 51;
		set_names(monsterdefinition, "TZOAHL THE HORRIBLE","TZOAHL THE HORRIBLE","TZOAHL THE HORRIBLE","TZOAHL THE HORRIBLE","her");
		set_health(monsterdefinition,1995,2380,7200, 24, true, false);
		monsterdefinition.exp_gain = 631;
		monsterdefinition.first_encounter_danger_multiplier = 1.5f;
		set_mana(monsterdefinition, 120,145,3000);
		monsterdefinition.speed = 160;
		monsterdefinition.str = 28;
		monsterdefinition.initial_fightstartdelay = 47;
		set_flee_behaviour(monsterdefinition,"scurries away",0,0,0);
		set_AC_and_evade(monsterdefinition, 70, 110, 30, 75);
		
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,80,100, "step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 700,98, 0,0,0,140, "insect", "bites", new string[]{"pierce@35@124","bludgeon@11@54","poison@28@34","cut@16"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,4,0,250,110, 270,240,270,170,"splash","spits poison at",new string[]{"poison@18@26"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,5,0,250,160, 470,240,370,270,"splash","fires a web at",new string[]{"paralyse@100@140"}));

		// Her two summons differ in their third argument. The spider summon (seventh argument 6,
		// counts 2,3) uses "none". The huge-spider summon (seventh argument 8, counts 1,1,
		// placement "close by") uses "half of health left". These condition phrases are plain
		// strings, so the compiler cannot check their spelling.
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,280,65,6,2,3,"edge",480,280,300,"insect","clicks and some spiders appear"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"half of health left",0,250,190,8,1,1,"close by",780,280,300,"insect","vibrates eerily, upon which a huge spider emerges from her womb"));
		
		
		set_lootmetrics(monsterdefinition, 1,1,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",585,2200,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",825,3500,30));
		set_gold(monsterdefinition, 100,221,520);		
		set_resist(monsterdefinition, 20,0,40,35,99,55,20,20,99,60);
		monsterdefinition.strengths_and_weaknesses = define_2_attributes(0,"poison, webs",true,10,"fire",false);
		monsterdefinition.mon_focusonsametarget = 50;
		monsterdefinition.mon_refocusonattacker = 95;
		monstertypes.Add(monsterdefinition);
		//--------------
		
		monsterdefinition = new monsterclass ();
		
		// Entry 10, the ghost. All three of its AC values are 99999, as on the spectre, apparition
		// and banshee. The ghost, spectre and banshee list "physically immune" among their
		// attributes. Its set_gold is 0,0,0.
		monsterdefinition.picture_id = 76;
		set_names(monsterdefinition, "GHOST", "GHOSTS", "a ghost","A ghost", "it");
		set_health(monsterdefinition, 135,210,4000, 48, false, true);
		monsterdefinition.exp_gain = 42;
		monsterdefinition.first_encounter_danger_multiplier = 1.25f;
		set_mana(monsterdefinition, 30,40,2000);
		monsterdefinition.speed = 90;
		monsterdefinition.str = 1000; // attack unavoidable
		monsterdefinition.initial_fightstartdelay = 75;
		set_flee_behaviour(monsterdefinition,"drifts away",0,0,0);
		set_AC_and_evade(monsterdefinition, 99999, 99999, 99999, 35);
		
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,2500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,800,100, 0,0,0,110, "ghost shout", "grasps", new string[]{"drain@12@38"}));
		// DEBUFFENEMIES takes a target text ("ALL" here, "RANDOM" on the floaters, dark wizard and
		// winged evil), a label ("CURSE"), and modifier strings in the same keyword@number@number
		// form as damage. Here every modifier is negative. The spectre and banshee repeat this
		// call with only their fifth and sixth numbers changed.
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,99,"none",18,190,140,"ALL",99,800,1000,"CURSE",1900,1700,1800,"ghost curse","screams and the party is cursed",new string[]{"accuracy@-20@-40","speed@-15@-20","evade@-10@-15","resdrain@-30@-45"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,99,4,250,120,230,230,230, 1000,"ghost shout","sends a draining stare at",new string[]{"drain@10@24"}));
		// BLAST passes false,false and 99 as its twelfth argument, followed by string.Empty. Other
		// BLASTs use 1, 2 or 3 in that slot, and a text such as "smoke", "fire" or "poison arena"
		// in the next one.
		monsterdefinition.actions.Add(new_BLAST_action(1,99,0,200,113,255,90,140,1000,false,false,99,string.Empty,"ghost curse","wails, causing paralysing fear", new string[]{"paralyse@50@90"}));
		
		set_lootmetrics(monsterdefinition, 1,1, 2);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"amulet","any","random","random","random","all",125,300,30));
		monsterdefinition.loot.Add(new Lootclass(-1,"amulet","any","random","random","random","all",275,600,10));
		set_gold(monsterdefinition, 0,0,0);		
		set_resist(monsterdefinition, 50,75,85,0,100,0,100,100,100,100);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"undead",true,0,"physically immune",true,2,"magic",false,5,"drain",false);
		monsterdefinition.mon_focusonsametarget = 50;
		monsterdefinition.mon_refocusonattacker = 95;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass (); 
		
		// Entry 11, the zombie. The undead wizard and the lich summon it with a seventh argument
		// of 11. Its own summon also passes 11, with counts 1,1 and placement "close by". It has
		// two MELEE actions: a bite with 200,200,200 in its middle three values, and a grab with
		// zeros there.
		monsterdefinition.picture_id = 75;
		set_names(monsterdefinition, "ZOMBIE", "ZOMBIES", "a zombie","A zombie","it");
		set_health(monsterdefinition, 325,555,0, 25, false, true);
		monsterdefinition.exp_gain = 33;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 1,1,0);
		monsterdefinition.speed = 90;
		monsterdefinition.str = 18;
		monsterdefinition.initial_fightstartdelay = 69;
		set_flee_behaviour(monsterdefinition,"scuffles away",0,0,0);
		set_AC_and_evade(monsterdefinition, 20, 120, 4, 20);
		// The zombie's second MELEE carries "stun@20@18". The pair is not in ascending order, one
		// more reason not to treat the two numbers as always low then high.
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 700,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,70, 200,200,200,110, "zombie", "bites", new string[]{"pierce@18@44","drain@1@10","poison@1@8"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 200,100, 0,0,0,130, "zombie", "grabs", new string[]{"bludgeon@2@18","stun@20@18"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",1,30,185,11,1,1,"close by",4300,700,3300,"undead growl","reaches into the ground, and another zombie rises up"));

		set_lootmetrics(monsterdefinition, 1,2,30);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"armor","fi","random","random","random","all",25,120,40));
		monsterdefinition.loot.Add(new Lootclass(-1,"armor","any","random","random","random","all",25,200,20));
		monsterdefinition.loot.Add(new Lootclass(-1,"helm","fi","random","random","random","all",25,120,20));
		monsterdefinition.loot.Add(new Lootclass(-1,"helm","any","random","random","random","all",25,200,10));
		monsterdefinition.loot.Add(new Lootclass(-1,"belt","fi","random","random","random","all",25,120,10));
		monsterdefinition.loot.Add(new Lootclass(-1,"belt","any","random","random","random","all",25,200,10));
		monsterdefinition.loot.Add(new Lootclass(-1,"boots","any","random","random","random","all",25,100,10));
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","any","random","random","random","all",25,200,3));
		monsterdefinition.loot.Add(new Lootclass(-1,"amulet","any","random","random","random","all",75,300,2));
		set_gold(monsterdefinition, 100,5,32);
		// The zombie's resistance row has 100 in the fifth, seventh and ninth positions, the same
		// three positions the skeletons fill with 100.
		set_resist(monsterdefinition, 20,0,90,0,100,50,100,50,100,100);
		// First use of define_5_attributes: five groups of number, label and flag. Its labels
		// "immune co/poi" and "fire, magic" sit in the same row shape as the shorter calls.
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"undead",true,1,"slow",false,3,"immune co/poi",true,5,"fire, magic",false,6,"AC pierce",true);
		monsterdefinition.mon_focusonsametarget = 50;
		monsterdefinition.mon_refocusonattacker = 50;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 12, the undead wizard. It is the first block with a HEALSELF action gated by "half
		// of health left", and the first with a teleporting RETREAT. It summons two kinds:
		// skeletons (seventh argument 4) at "close by" and a zombie (11) at "edge". Its
		// spellbooks_chancebyitem of 10000 is the highest value used anywhere; the lich, Kratos
		// and the undead dragon use it too.
		monsterdefinition.picture_id = 78;
		set_names(monsterdefinition, "UNDEAD WIZARD", "UNDEAD WIZARDS", "an undead wizard","An undead wizard","him");
		set_health(monsterdefinition, 654,827,2500, 20, false, true);
		monsterdefinition.exp_gain = 158;
		monsterdefinition.first_encounter_danger_multiplier = 1.4f;
		set_mana(monsterdefinition, 120,150, 330);
		monsterdefinition.speed = 110;
		monsterdefinition.str = 13;
		monsterdefinition.initial_fightstartdelay = 25;
		set_flee_behaviour(monsterdefinition,"scurries away",0,0,0);
		set_AC_and_evade(monsterdefinition, 70, 280, 12, 115);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 100,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 100,115, 0,0,0,115, "undead growl", "strikes at", new string[]{"drain@25@53","pierce@1@13"}));
		// HEALSELF takes a health-condition text in third place, then two flags (true,true here
		// and on every HEALSELF in the list), then a sound text and a message. It is added
		// fifth-from-last among nine actions; nothing in this method reorders the list after
		// construction.
		monsterdefinition.actions.Add(new_HEALSELF_action(1,99,"half of health left",15,3000,70,100,170,true,true,380,380,380,"undead spell","casts a spell and recovers some health"));
		monsterdefinition.actions.Add(new_RETREAT_action(1,1,2,"none", 800,50,5,2,3,true,310,240,280, "teleport", "chuckles and teleports"));
		monsterdefinition.actions.Add(new_SHOOT_action(2,16,9,350,95,0,0,0,165,"magicmissile","shoots a magic missile at",new string[]{"magic@22@43"}));
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,99,"none",30,2000,170,"ALL",99,600,800,"SLOWNESS CURSE",1900,1700,1800,"undead spell","extends both hands and curses",new string[]{"accuracy@-20@-40","speed@-35@-40","evade@-10@-15"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,99,0,1050,113, 230,230,230,1000,"ghost shout","sends a draining stare at",new string[]{"drain@11@29"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,350,145,4,2,3,"close by",1000,300,400,"undead spell","chants errily, and skeletons rise out of the ground"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,250,115,11,1,1,"edge",1000,0,100,"undead growl","growls, and a zombie approaches from afar"));
		// BUFFSELF carries positive modifier strings, here "resfire@35@50", under a label ("RESIST
		// FIRE"). The lich repeats this call almost exactly, changing only its sixth number from
		// 110 to 60.
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,99,"none",6,250,110,900,1100,"RESIST FIRE", 1500,1450,1450,"undead spell","casts a spell and becomes more resistant to fire",new string[]{"resfire@35@50"}));
		
		set_lootmetrics(monsterdefinition, 3,5, 90);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ma","random","random","random","all",155,440,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ma","random","random","random","evil",355,640,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","ma","random","random","random","evil",225,500,30));
		monsterdefinition.min_rdm_spellbooks = 1;
		monsterdefinition.max_rdm_spellbooks = 1;
		monsterdefinition.spellbooks_chancebyitem = 10000;
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(11,1,2));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(2,1,2));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(5,1,2));
		set_gold(monsterdefinition, 100,225,345);		
		set_resist(monsterdefinition, 50,45,85,66,100,50,100,100,100,100);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"undead",true,1,"AC force",false,0,"magic",true,5,"fire (but casts RESIST)",false,4,"AC pierce",true);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 90;
		
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass (); 
		
		// Entry 13, the giant scorpion. The headless knight summons it with a seventh argument of
		// 13 and counts 5,6. Both its attacks are MELEE with 1,1. The sting has nonzero middle
		// values (130,120,130) where the pincer has zeros, and it adds poison and paralyse to
		// pierce.
		monsterdefinition.picture_id = 100;
		set_names(monsterdefinition, "GIANT SCORPION", "GIANT SCORPIONS", "a giant scorpion","A giant scorpion","it");
		set_health(monsterdefinition, 59,72,3200, 22, true, false);
		monsterdefinition.exp_gain = 26;
		monsterdefinition.first_encounter_danger_multiplier = 1.15f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 230;
		monsterdefinition.str = 14;
		monsterdefinition.initial_fightstartdelay = 40;
		set_flee_behaviour(monsterdefinition,"scurries away",15,50,5);
		set_AC_and_evade(monsterdefinition, 35, 150, 80, 95);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 2500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 200,115, 0,0,0,110, "physical", "pinces", new string[]{"pierce@3@17","bludgeon@12@42","cut@16"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 700,105, 130,120,130,95, "physical", "stings", new string[]{"pierce@3@17","poison@13@19","paralyse@50@90"}));
		set_lootmetrics(monsterdefinition, 0,1, 2);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","any","random","random","random","all",225,1100,100));
		set_gold(monsterdefinition, 2,1,2);
		// This row is identical to the giant rat's resistance row at entry 1. The two are separate
		// literals, so changing one leaves the other as it is.
		set_resist(monsterdefinition, 20,0,40,0,50,0,0,20,80,0);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"fast",true,1,"armor fo/pi",true,0,"poison+paralyse",true,3,"armor slice",false,6,"res e/f/c/m",false);
		monsterdefinition.mon_focusonsametarget = 75;
		monsterdefinition.mon_refocusonattacker = 99;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		
		monsterdefinition = new monsterclass ();
		
		// Entry 14, the strange rat. The third number of its set_health, 16000, is the second
		// largest in the list after the troll's 35000; these two are the only creatures whose
		// attribute text says "regenerates". Both set_health flags are false. Its experience, 66,
		// is well above the other rats'.
		monsterdefinition.picture_id = 16;
		set_names(monsterdefinition, "STRANGE RAT", "STRANGE RATS", "a strange rat","A strange rat","it");
		set_health(monsterdefinition, 249,297,16000, 16, false, false);
		monsterdefinition.exp_gain = 66;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 20,10,8000);
		monsterdefinition.speed = 210;
		monsterdefinition.str = 8;
		monsterdefinition.initial_fightstartdelay = 22;
		set_flee_behaviour(monsterdefinition,"scurries away",0,0,0);
		set_AC_and_evade(monsterdefinition, 1, 1, 1, 195);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 100,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 200,95, 0,0,0,165, "rat squeak", "bites", new string[]{"pierce@5@27","bludgeon@1@8", "paralyse@50@90"}));  
		// The rat's BLAST passes 1 in third position and false,true as its flags. Its message ends
		// with "hits:", the same form used by the exploding spheres and the magic novas. Those
		// messages end in a colon, which the spheres and novas follow with a space.
		monsterdefinition.actions.Add(new_BLAST_action(1,99,1,1100,105, 210,100,130,1000,false,true,99,string.Empty, "rat spell","shrieks and hits:",new string[]{"magic@4@12","paralyse@50@40"}));
		set_lootmetrics(monsterdefinition, 1,1,100);
		monsterdefinition.loot = new List<Lootclass>();
		// This is the only loot row where the three descriptor slots hold "<blank>", "odd" and
		// "<blank>" instead of "random". Its leading number, 335, is one of only three
		// non-negative leading numbers in the list. Its ring category pairs with "any" and a final
		// 100.
		monsterdefinition.loot.Add(new Lootclass(335,"ring","any","<blank>","odd","<blank>","all",25,10000,100));
		set_gold(monsterdefinition, 100,10,42);
		set_resist(monsterdefinition, 30,20,60,70,80,30,0,30,90,30);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"fast",true,0,"armor",false,0,"magic",true,0,"evasion",true,1,"regenerates",true);
		monsterdefinition.mon_focusonsametarget = 40;
		monsterdefinition.mon_refocusonattacker = 95;
		
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();  
		
		// Entry 15, the angry tree. Its ADVANCE passes 99,99, as do Deluon and the three spheres,
		// every block whose attribute text says "does not move" or "immobile object". Its
		// initial_fightstartdelay, 122, is the highest in the list, and its set_flee_behaviour
		// text is "does not budge" with 0,0,0.
		monsterdefinition.picture_id = 95;
		set_names(monsterdefinition, "ANGRY TREE", "ANGRY TREES", "an angry tree","An angry tree","it");
		set_health(monsterdefinition, 1049,1397,1000, 18, false, false);
		monsterdefinition.exp_gain = 266;
		monsterdefinition.first_encounter_danger_multiplier = 1.3f;
		set_mana(monsterdefinition, 50,60,9000);
		monsterdefinition.speed = 100;
		monsterdefinition.str = 42;
		monsterdefinition.initial_fightstartdelay = 122;
		
		set_flee_behaviour(monsterdefinition,"does not budge",0,0,0);
		set_AC_and_evade(monsterdefinition, 100, 600, 250, 40);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(99,99,1,200,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 2000,160, 0,0,0,95, "dragon growl", "swings at", new string[]{"pierce@5@24","bludgeon@60@158", "stun@50@34"}));
		// The two boulder SHOOTs pass 2,12 and 10,99 as their first two numbers, so the pairs
		// overlap at 10 to 12. Deluon repeats this layout with 2,16 and 10,99 and larger damage.
		monsterdefinition.actions.Add(new_SHOOT_action(2,12,0,750,270,240,210,225,100,"missile", "throws a boulder at", new string[]{"bludgeon@22@84","stun@65@26"}));
		monsterdefinition.actions.Add(new_SHOOT_action(10,99,0,5,370,340,310,325,80,"missile", "throws a boulder at", new string[]{"bludgeon@22@74","stun@55@24"}));
		
		// The tree's summon passes 0, the wolf's position, with counts 2,3 and placement "edge",
		// matching "wolves come". Deluon's wolf summon also passes 0, but with counts 5,7.
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,300,85,0,2,3,"edge",1350,700,800,"dragon growl DEEP","growls, and wolves come to his aide!"));
		// ENTANGLED is the heaviest speed debuff among the early curses: "speed@-45@-60", against
		// the ghost's "speed@-15@-20".
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,99,"none",18,2000,140, "ALL",99,800,1000,"ENTANGLED",1900,1600,1700,"dragon growl DEEP","growls and the undergrowth grabs the party's feet!",new string[]{"accuracy@-12@-20","speed@-45@-60","evade@-30@-45"}));
		set_lootmetrics(monsterdefinition, 3,4,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","any","random","random","random","evil",250,1000,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ma","random","random","random","evil",355,940,80));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","any",355,940,60));
		set_gold(monsterdefinition, 100,310,542);
		
		set_resist(monsterdefinition, 20,0,80,80,75,50,0,70,20,30);
		// Each group here starts with 0. The tree's call matches Deluon's exactly, label for label
		// and flag for flag.
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"armor",true,0,"fire",false,0,"throws",true,0,"evasion",false,0,"does not move",false);
		monsterdefinition.mon_focusonsametarget = 40;
		monsterdefinition.mon_refocusonattacker = 95;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		


		monsterdefinition = new monsterclass (); 
		
		// Entry 16, the large bat. set_lootmetrics is 0,0,0, yet a jewelry loot row is still
		// attached. The vampire bat, crusher, giant ant and several others follow the same
		// arrangement. Its speed, 280, is among the highest in the list, behind only the vortex's
		// 350.
		monsterdefinition.picture_id = 170;
		set_names(monsterdefinition, "LARGE BAT", "LARGE BATS", "a large bat" ,"A large bat","it");
		set_health(monsterdefinition, 15, 21, 2200, 12, true, false);
		monsterdefinition.exp_gain = 7;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 280;
		monsterdefinition.str = 4;
		monsterdefinition.initial_fightstartdelay = 16;
		// Both bats pass 95 as the middle flee number, the highest in that slot; the ancient
		// dragon and elder dragon also pass 95 or close to it.
		set_flee_behaviour(monsterdefinition,"flies away",25,95,15);
		set_AC_and_evade(monsterdefinition, 1, 1, 1, 195);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 2500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,65, 0,0,0,220, "rat squeak", "bites", new string[]{"pierce@1@16"})); 
		set_lootmetrics(monsterdefinition, 0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",25,800,100));
		set_gold(monsterdefinition, 2,1,2);
		
		set_resist(monsterdefinition, 0,0,0,0,20,0,0,0,0,0);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"very fast",true,0,"no armor",false,2,"evasive",true,5,"no resistances",false);
		
		// Both bats set focus-on-same-target to 99 and refocus-on-attacker to 10. The spectre and
		// banshee use the same pair.
		monsterdefinition.mon_focusonsametarget = 99;
		monsterdefinition.mon_refocusonattacker = 10;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		
		monsterdefinition = new monsterclass ();
		
		// Entry 17, the vampire bat. Its bite carries "lifesteal@50", a keyword with one number.
		// The vampire uses the same keyword with 100, and the winged evil with 75. Its set_health
		// third number, 7200, matches Tzoahl's.
		monsterdefinition.picture_id = 49;
		set_names(monsterdefinition, "VAMPIRE BAT", "VAMPIRE BATS", "a vampire bat" ,"A vampire bat","it");
		set_health(monsterdefinition, 65, 91, 7200, 17, true, false);
		monsterdefinition.exp_gain = 23;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 245;
		monsterdefinition.str = 8;
		monsterdefinition.initial_fightstartdelay = 19;
		set_flee_behaviour(monsterdefinition,"flies away",15,95,8);
		set_AC_and_evade(monsterdefinition, 2, 8, 10, 180);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 2500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,125, 0,0,0,210, "rat squeak", "bites", new string[]{"pierce@9@32","lifesteal@50"})); 
		set_lootmetrics(monsterdefinition, 0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",25,800,100));
		set_gold(monsterdefinition, 2,1,2);
		
		set_resist(monsterdefinition, 0,0,10,40,30,80,0,0,20,0);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"very fast",true,0,"no armor",false,2,"evasive",true,1,"lifesteal",true);
		monsterdefinition.mon_focusonsametarget = 99;
		monsterdefinition.mon_refocusonattacker = 10;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass (); 
		
		// Entry 18, the crusher. It uses define_3_attributes with "armor" flagged true, the
		// opposite flag to the wolf's "armor". Its first AC number, 220, is far above the other
		// creatures around it. The ram MELEE has nonzero middle values, 330,200,240; the tail
		// swing has zeros.
		monsterdefinition.picture_id = 61;
		set_names(monsterdefinition, "CRUSHER", "CRUSHERS", "a crusher" ,"A crusher","him");
		set_health(monsterdefinition, 380,500,1400, 15, true, false);
		monsterdefinition.exp_gain = 43;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 100;
		monsterdefinition.str = 25;
		monsterdefinition.initial_fightstartdelay = 76;
		set_flee_behaviour(monsterdefinition,"tramples away",10,45,9);
		set_AC_and_evade(monsterdefinition, 220, 260, 80, 55);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,50,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,65, 330,200,240,140, "physical", "rams", new string[]{"pierce@10@45","bludgeon@30@75","stun@40@25"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,115, 0,0,0,150, "physical", "swings his tail at", new string[]{"pierce@10@15","bludgeon@10@50","stun@30@15"}));
		
		set_lootmetrics(monsterdefinition, 0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",25,800,100));
		set_gold(monsterdefinition, 0,1,2);
		
		set_resist(monsterdefinition, 0,70,85,0,40,20,0,60,0,20);
		
		monsterdefinition.strengths_and_weaknesses = define_3_attributes(0,"armor",true,1,"magic",false,2,"elements",true);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 60;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass (); 
		
		// Entry 19, the giant ant. Its own summon passes 19, so ants bring more ants, one or two
		// at a time at "edge". Both set_health flags are false. Its set_mana is 0,0,0 even though
		// it spits.
		monsterdefinition.picture_id = 26;
		set_names(monsterdefinition, "GIANT ANT", "GIANT ANTS", "a giant ant" ,"A giant ant","it");
		set_health(monsterdefinition, 35,58,1200, 12, false, false);
		monsterdefinition.exp_gain = 9;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 210;
		monsterdefinition.str = 12;
		monsterdefinition.initial_fightstartdelay = 16;
		set_flee_behaviour(monsterdefinition,"tramples away",0,0,0);
		set_AC_and_evade(monsterdefinition, 10, 41, 21, 35);
		
		
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 2500,80,"step"));
		// The spit is a SHOOT with 1,3 as its first two numbers, the same short pair as the huge
		// spider's spit and the hunter spider's hairs.
		monsterdefinition.actions.Add(new_SHOOT_action(1,3,0,250,160, 380,250,375,100,"spit", "spits at",new string[]{"poison@4@7"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,65, 0,0,0,100, "insect", "bites", new string[]{"pierce@11@36","bludgeon@4@14","slice@13@25","poison@2@4"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,80,85,19,1,2,"edge",3480,1000,2800,"insect","clicks and more ants appear"));

		set_lootmetrics(monsterdefinition, 0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",25,800,100));
		set_gold(monsterdefinition, 0,1,2);
		
		set_resist(monsterdefinition, 0,0,45,25,70,80,0,0,100,20);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"aggressive",true,0,"poison spit",true,1,"calls for help",true,1,"no evasion",false,3,"fire",false);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 10;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 20, the orc warrior. It shares its resistance row and attribute call with the orc
		// at entry 2. Its RAGE BUFFSELF is the first of several copies, reused with small changes
		// by the warlord, minotaur, overlord, Ryld, mercenary, ogre and ember orcs.
		monsterdefinition.picture_id = 9;
		set_names(monsterdefinition, "ORC WARRIOR", "ORC WARRIORS", "an orc warrior","An orc warrior","him");
		set_health(monsterdefinition, 189,257,2200, 7, true, false);
		monsterdefinition.exp_gain = 30;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 118;
		monsterdefinition.str = 19;
		monsterdefinition.initial_fightstartdelay = 49;
		set_flee_behaviour(monsterdefinition,"runs away",5,30,2);
		set_AC_and_evade(monsterdefinition, 44, 30, 48, 135);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 2500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,115, 0,0,0,120, "physical", "bashes", new string[]{"slice@11@47","bludgeon@18@38"}));
		// RAGE passes 1,3 as its first two numbers and "ogre" as its sound text, and that sound
		// text stays the same in every copy whatever the creature. Its modifier strings are mostly
		// positive, but "evade@-40@-52" is negative, so one buff can carry a penalty. Because each
		// copy is a separate literal, retuning RAGE means editing each one.
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,3,"none",0,1500,60,240,340,"RAGE",1300,950,1150,"ogre","enters a RAGE",new string[]{"ressleep@35@50","physdamage@50@70","accuracy@5@15","speed@10@20","evade@-40@-52"}));
		set_lootmetrics(monsterdefinition, 2,3,28);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",75,150,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",125,250,40));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",75,300,10));
		set_gold(monsterdefinition, 100,25,115);
		set_resist(monsterdefinition, 20,10,50,0,20,10,0,10,20,0);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(1,"melee dam",true,3,"magic",false,5,"fire",false,7,"res cold",true);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 21, the orc warlord. Its summon passes 3, the orc mage, with counts 2,2, matching
		// "2 mages approach". Its eleventh to thirteenth summon numbers, 9999,9800,9880, are among
		// the largest in the list. It is the first block with both HARDEN UP and RAGE.
		monsterdefinition.picture_id = 14;
		set_names(monsterdefinition, "ORC WARLORD", "ORC WARLORDS", "an orc warlord","An orc warlord","him");
		set_health(monsterdefinition, 1139,1327,2200, 7, true, false);
		monsterdefinition.exp_gain = 250;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 131;
		monsterdefinition.str = 23;
		monsterdefinition.initial_fightstartdelay = 34;
		set_flee_behaviour(monsterdefinition,"runs away",0,0,0);
		set_AC_and_evade(monsterdefinition, 92, 130, 48, 148);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,119, 0,0,0,140, "physical", "strikes", new string[]{"slice@21@47","bludgeon@28@52","crit@5"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,1500,85,3,2,2,"edge",9999,9800,9880,"ogre","roars and 2 mages approach"));
		monsterdefinition.actions.Add(new_SHOOT_action(2,11,0,1000,120,0,0,0,125,"bow","shoots at",new string[]{"pierce@12@44","cut@14"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,119, 300,200,220,110, "physical", "smashes", new string[]{"bludgeon@28@72","stun@60@23"}));
		// HARDEN UP carries "armor@45@60". The headless knight and the ember orc king repeat this
		// call exactly; Ryld and the mercenary use a variant with "undead spell" as the sound
		// text.
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,3,"none",0,250,70,640,840,"HARDEN UP", 1300,950,1150,"ogre","hardens up, boosting his armor",new string[]{"armor@45@60"}));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,3,"none",0,1500,60,240,340,"RAGE",1300,950,1150,"ogre","enters a RAGE",new string[]{"ressleep@35@50","physdamage@50@70","accuracy@5@15","speed@10@20","evade@-40@-52"}));
		set_lootmetrics(monsterdefinition, 4,5,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",275,550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",525,1250,40));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ba","random","random","random","all",275,550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ba","random","random","random","all",525,1250,40));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",275,800,20));
		set_gold(monsterdefinition, 100,325,515);
		set_resist(monsterdefinition, 15,35,45,10,30,10,10,25,30,30);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"melee and ranged",true,0,"magic",false,0,"calls help",true,1,"elements, poison",false);
		monsterdefinition.mon_focusonsametarget = 98;
		monsterdefinition.mon_refocusonattacker = 95;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 22, the spectre. The lich and wight summon it with a seventh argument of 22 and
		// counts 2,2. It has the same 99999 AC values and str 1000 as the ghost, but a much
		// shorter initial delay (18 against 75) and higher speed (190 against 90).
		monsterdefinition.picture_id = 23;
		set_names(monsterdefinition, "SPECTRE", "SPECTRES", "a spectre","A spectre","it");
		set_health(monsterdefinition, 235,310,7000, 48, false, true);
		monsterdefinition.exp_gain = 75;
		monsterdefinition.first_encounter_danger_multiplier = 1.45f;
		set_mana(monsterdefinition, 60,80,5000);
		monsterdefinition.speed = 190;
		monsterdefinition.str = 1000; // attack unavoidable
		monsterdefinition.initial_fightstartdelay = 18;
		set_flee_behaviour(monsterdefinition,"flies away",0,0,0);
		set_AC_and_evade(monsterdefinition, 99999, 99999, 99999, 85);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,800,90, 0,0,0,125, "ghost shout", "strangles", new string[]{"drain@22@48","paralyse@45@70"}));
		// This curse matches the ghost's at entry 10 except for its fifth number, 300 against 190.
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,99,"none",18,300,140,"ALL",99,800,1000,"CURSE",1900,1700,1800,"ghost curse","screams and the party is cursed",new string[]{"accuracy@-20@-40","speed@-15@-20","evade@-10@-15","resdrain@-30@-45"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,99,5,250,170,250,230,230, 1000,"ghost shout","sends a draining stare at",new string[]{"drain@15@32"}));
		monsterdefinition.actions.Add(new_BLAST_action(1,99,0,200,113,255,90,140,1000,false,false,99,string.Empty,"ghost curse","wails, causing paralysing fear", new string[]{"paralyse@55@95"}));
		
		set_lootmetrics(monsterdefinition, 1,1, 2);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"amulet","any","random","random","random","all",225,400,30));
		monsterdefinition.loot.Add(new Lootclass(-1,"amulet","any","random","random","random","all",375,800,10));
		set_gold(monsterdefinition, 0,0,0);		
		set_resist(monsterdefinition, 60,80,88,0,100,0,100,100,100,100);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"undead",true,0,"fast",true,0,"physically immune",true,2,"magic",false,5,"drain",false);
		monsterdefinition.mon_focusonsametarget = 99;
		monsterdefinition.mon_refocusonattacker = 10;
		
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		
		monsterdefinition = new monsterclass ();  
		// Entry 23, the lich. picture_id is set before a blank line, but the order of fields
		// within a block has no effect here, since every write lands on the same object before the
		// Add. Its experience, 858, and mana numbers, 520,550,20000, are the largest among the
		// undead casters.
		monsterdefinition.picture_id = 32;
		
		set_names(monsterdefinition, "LICH", "LICHES", "a lich","A lich","him");
		set_health(monsterdefinition, 1354,1527,3500, 20, false, true);
		monsterdefinition.exp_gain = 858;
		monsterdefinition.first_encounter_danger_multiplier = 1.25f;
		set_mana(monsterdefinition, 520,550,20000);
		monsterdefinition.speed = 110;
		monsterdefinition.str = 16;
		monsterdefinition.initial_fightstartdelay = 25;
		set_flee_behaviour(monsterdefinition,"flies away",0,0,0);
		set_AC_and_evade(monsterdefinition, 90, 330, 25, 145);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 50,80,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 100,100, 0,0,0,175, "undead growl", "gropes", new string[]{"drain@45@113","pierce@6@19"}));
		monsterdefinition.actions.Add(new_HEALSELF_action(1,99,"half of health left",45,500,60,220,290,true,true,520,380,380,"undead spell","casts a spell and recovers some health"));
		// This RETREAT passes 1,1,3 where the undead wizard's passes 1,1,2, and 2,6 where the
		// wizard's passes 2,3. Its last three numbers, 140,140,140, are lower than the wizard's
		// 310,240,280.
		monsterdefinition.actions.Add(new_RETREAT_action(1,1,3,"none",200,65,30,2,6,true,140,140,140, "teleport", "chuckles and teleports"));
		monsterdefinition.actions.Add(new_SHOOT_action(2,22,11,1350,92,0,0,0,1000,"magicmissile","shoots a magic missile at",new string[]{"magic@42@83"}));
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,99,"none",42,300,60,"ALL",99,650,800,"SLOWNESS CURSE",800,700,800,"undead spell","extends both hands and curses",new string[]{"accuracy@-20@-40","speed@-35@-40","evade@-10@-15"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,99,0,550,113, 150,150,150,1000,"ghost shout","sends a draining stare at",new string[]{"drain@31@79"}));
		// The lich summons spectres (22) "close by" and zombies (11) at "edge", two of each. The
		// wight at entry 62 repeats the spectre summon exactly.
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,250,145,22,2,2,"close by",1900,900,1100,"undead growl","chants errily, and spectres appear"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,80,115,11,2,2,"edge",1300,700,800,"undead growl","growls, and zombies approach from afar"));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,99,"none",6,250,60,900,1100,"RESIST FIRE", 1500,1450,1450,"undead spell","casts a spell and becomes more resistant to fire",new string[]{"resfire@35@50"}));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,99,"none",6,250,60,900,1100,"RESIST FIRE", 1500,1450,1450,"undead spell","casts a spell and becomes more resistant to magic",new string[]{"resmagic@35@50"}));
		set_lootmetrics(monsterdefinition, 5,6,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wi","random","random","random","all",1055,2440,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wi","random","random","random","evil",2355,3640,80));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wi","random","random","random","evil",3355,4940,80));
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","wi","random","random","random","evil",2225,4500,20));
		// fixed_spellbookfinds is a second spellbook list, used by the lich and the ember orc
		// king, and filled separately from the random rows. Like rdm_spellbookspecs, it is never
		// assigned in this method, so it must already exist on every new monsterclass.
		monsterdefinition.fixed_spellbookfinds.Add(new MapClass.spellbook_find_specs(17,2,3));
		monsterdefinition.min_rdm_spellbooks = 1;
		monsterdefinition.max_rdm_spellbooks = 1;
		monsterdefinition.spellbooks_chancebyitem = 10000;
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(11,3,4));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(2,4,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(5,4,5));
		set_gold(monsterdefinition, 100,2225,3345);		
		set_resist(monsterdefinition, 55,45,85,72,100,75,100,100,100,100);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"undead",true,1,"AC force",false,0,"magic",true,5,"fire (but casts RESIST)",false,4,"AC pierce",true);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 90;
		
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 24, the young dragon. The elder dragon summons it with a seventh argument of 24.
		// Its danger multiplier, 2.55, is the highest in the list, and its initial_fightstartdelay
		// of 8 is among the lowest. It is the first block with JUMP and BALL actions.
		monsterdefinition.picture_id = 1;
		set_names(monsterdefinition, "YOUNG DRAGON", "YOUNG DRAGONS", "a young dragon","A young dragon","him");
		set_health(monsterdefinition, 3139, 3527, 8200, 9, true, false);
		monsterdefinition.exp_gain = 220;
		monsterdefinition.first_encounter_danger_multiplier = 2.55f;
		set_mana(monsterdefinition, 300,350,4000);
		monsterdefinition.speed =200;
		monsterdefinition.str = 27;
		monsterdefinition.initial_fightstartdelay =8;
		set_flee_behaviour(monsterdefinition,"stomps away",4,80,2);
		set_AC_and_evade(monsterdefinition, 140, 330, 185, 65);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,350,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,500,130,0,0,0,175,"physical","gores",new string[]{"slice@5@37","bludgeon@28@72","pierce@2@47","crit@3"}));
		// JUMP takes two flags (false,true here) and ends with a sound text and a message. The
		// dragons pass "explode" as the sound text, the spiders and skeletal beast "stomp", and
		// the minotaur-style jumps string.Empty for both texts.
		monsterdefinition.actions.Add(new_JUMP_action(4,10,1200,150,0,3,4,false,true,240,240,240, "explode", "leaps forward"));
		monsterdefinition.actions.Add(new_SHOOT_action(1,2,5,800,135, 180,180,180,135,"hotspot","breathes fire at",new string[]{"fire@55@134"}));
		monsterdefinition.actions.Add(new_BLAST_action(1,99,0,1000,113,1255,1190,1240,1000,false,false,99,string.Empty,"dragon growl","growls, causing paralysing fear",new string[]{"paralyse@45@175"}));
		// The BALL's twelfth argument is 2 here and grows with the dragon family: 3 for the mature
		// dragon, 5 for the elder dragon and 6 for the ancient and undead dragons.
		monsterdefinition.actions.Add(new_BALL_action(1,12,70,3400,173,330,260,290,1000,true,true,2,false,"fire ball","fire","shoots a fire ball and hits: ",new string[]{"fire@15@54"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,400,165, 230,200,220,90,"physical","charges at",new string[]{"bludgeon@31@132","stun@90@27"}));
		
		
		set_lootmetrics(monsterdefinition,1,2,30);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","fi","random","random","random","all",275,550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","wa","random","random","random","all",375,550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",275,800,50));
		set_gold(monsterdefinition, 0,0,0);
		set_resist(monsterdefinition, 35,99,5,66,10,35,90,75,100,100);		
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"fire, melee",true,2,"magic",true,1,"cold",false,2,"poison",false);
		monsterdefinition.mon_focusonsametarget = 20;
		monsterdefinition.mon_refocusonattacker = 80;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 25, the chaos worm. All three summons bring entry 26, the worm spawn, with counts
		// 2,2, 3,3 and 4,4 to match their messages. Their conditions are "75 of health left",
		// "half of health left" and "fourth of health left". These phrases are only text, so the
		// compiler cannot check their spelling.
		monsterdefinition.picture_id = 62;
		set_names(monsterdefinition, "CHAOS WORM", "CHAOS WORMS", "a chaos worm","A chaos worm","it");
		set_health(monsterdefinition, 1425,1855,0, 6, true, false);
		monsterdefinition.exp_gain = 113;
		monsterdefinition.first_encounter_danger_multiplier = 1.5f;
		set_mana(monsterdefinition, 1,1,0);
		monsterdefinition.speed = 150;
		monsterdefinition.str = 17;
		monsterdefinition.initial_fightstartdelay = 39;
		set_flee_behaviour(monsterdefinition,"crawls away",0,0,0);
		set_AC_and_evade(monsterdefinition, 70, 60, 45,100);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,99, 0,0,0,169, "snarl", "bites",new string[]{"pierce@48@124","bludgeon@12@28","cut@20","crit@3"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 300,120, 0,0,0,170, "physical", "swings its tail at",new string[]{"bludgeon@42@118","stun@40@21"}));
		// All three worm summons pass 10000 as their fifth number and 99999,99999,99999 as their
		// eleventh to thirteenth, so they differ only in condition, counts and message.
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"75 of health left",0,10000,135,26,2,2,"close by",99999,99999,99999,"splash","spawns 2 worms from his wounds!"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"half of health left",0,10000,135,26,3,3,"close by",99999,99999,99999,"splash","spawns 3 worms from his wounds!"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"fourth of health left",0,10000,135,26,4,4,"close by",99999,99999,99999,"splash","spawns 4 worms from his wounds!"));
		
		set_lootmetrics(monsterdefinition, 1,1,2);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","any","random","random","random","all",425,1200,10));
		set_gold(monsterdefinition, 0,0,1);		
		set_resist(monsterdefinition, 10,35,35,20,10,60,50,35,90,80);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(1,"spawns minions",true,1,"cuts, stuns",true,3,"poison",false,4,"lightning, magic",false);
		monsterdefinition.mon_focusonsametarget = 98;
		monsterdefinition.mon_refocusonattacker = 55;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 26, the worm spawn. It copies the chaos worm's resistance row and three of its
		// four attribute groups, with "fast" replacing "spawns minions". It has no summon of its
		// own, and set_health's third number is 0, as on the worm.
		monsterdefinition.picture_id = 63; 
		set_names(monsterdefinition, "WORM SPAWN", "WORM SPAWNS", "a worm spawn","A worm spawn","it");
		set_health(monsterdefinition, 295,415,0, 6, true, false);
		monsterdefinition.exp_gain = 12;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 1,1,0);
		monsterdefinition.speed = 180;
		monsterdefinition.str = 12;
		monsterdefinition.initial_fightstartdelay = 19;
		set_flee_behaviour(monsterdefinition,"crawls away",0,0,0);
		set_AC_and_evade(monsterdefinition, 30, 20, 20,85);
		monsterdefinition.actions = new List<monsteraction>();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,99, 0,0,0,169, "snarl", "bites",new string[]{"pierce@24@62","bludgeon@6@16","cut@15"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 300,120, 0,0,0,170, "physical",	 "swings its tail at",new string[]{"bludgeon@22@68","stun@30@16"}));
		set_lootmetrics(monsterdefinition,1,1,1);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","any","random","random","random","all",425,1200,10));
		set_gold(monsterdefinition, 0,0,1);		
		set_resist(monsterdefinition, 10,35,35,20,10,60,50,35,90,80);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(1,"fast",true,1,"cuts, stuns",true,3,"poison",false,4,"lightning, magic",false);
		monsterdefinition.mon_focusonsametarget = 98;
		monsterdefinition.mon_refocusonattacker = 55;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 27, the chaos kempa. Its last summon passes 27, itself, with counts 1,1, after a
		// TELL action that announces it charging up. Its other two summons pass 28, the vortex:
		// one with counts 2,2 and "releasing 2 vortex", the other with 1,1. Its set_health range,
		// 4900 to 5700, is the widest among the mid-list creatures.
		monsterdefinition.picture_id = 55;
		set_names(monsterdefinition, "CHAOS KEMPA", "CHAOS KEMPAS", "a chaos kempa","A chaos kempa","it");
		set_health(monsterdefinition, 4900,5700,3000, 12, true, false);
		monsterdefinition.exp_gain = 275;
		monsterdefinition.first_encounter_danger_multiplier = 1.9f;
		set_mana(monsterdefinition, 1,1,0);
		monsterdefinition.speed = 100;
		monsterdefinition.str = 37;
		monsterdefinition.initial_fightstartdelay = 49;
		set_flee_behaviour(monsterdefinition,"stomps away",0,0,0);
		set_AC_and_evade(monsterdefinition, 300, 400, 245, 85);
		monsterdefinition.actions = new List<monsteraction>();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,80,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,100, 0,0,0,129, "physical", "punches",new string[]{"bludgeon@100@258","stun@50@32"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 200,145, 200,200,200,119, "physical", "kicks",new string[]{"bludgeon@120@328","stun@70@36"})); 
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,2000,25,28,2,2,"close by",99999,99999,99999, "swirl","vibrates, releasing 2 vortex"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,1000,25,28,1,1,"close by",1000,0,0, "swirl","vibrates, releasing a vortex"));
		monsterdefinition.actions.Add(new_SHOOT_action(2,10,0,600,160,800,600,780,195,"bow","fires a metal disc at",new string[]{"slice@85@167","cut@35"}));
		monsterdefinition.actions.Add(new_SHOOT_action(6,20,0,200,180,1200,600,880,155,"bow","fires a metal disc at",new string[]{"slice@65@157","cut@35"}));
		// TELL passes -100 as its third number, the only negative in that slot among the TELLs. It
		// has only a message, no damage strings, and string.Empty as its sound text.
		monsterdefinition.actions.Add(new_TELL_action(1,99,-100,65, 80,300,100,100,string.Empty,"The chaos kempa seems to charge up ..."));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",300,200,185,27,1,1,"close by",99999,99999,99999,"explode","uses his charge, splits himself in half and produces a new kempa!"));
		set_lootmetrics(monsterdefinition, 2, 4, 80);
		monsterdefinition.loot = new List<Lootclass>();
		// Ten loot rows: five categories with codes "wa", "kn" and "be", each listed twice. The
		// second five have larger second numbers (15000, 8000, 12000) and smaller final numbers (5
		// or 40) than the first five (5000, 4000, 6000 with 10 or 80).
		monsterdefinition.loot.Add(new Lootclass(-1,"armor","wa","random","random","random","all",1000,5000,10));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wa","random","random","random","all",1000,4000,80)); 
		monsterdefinition.loot.Add(new Lootclass(-1,"armor","kn","random","random","random","all",1000,5000,10));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","kn","random","random","random","all",1000,4000,80));
		monsterdefinition.loot.Add(new Lootclass(-1,"armor","be","random","random","random","evil",1000,6000,10));	
		monsterdefinition.loot.Add(new Lootclass(-1,"armor","wa","random","random","random","all",1000,15000,5));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wa","random","random","random","all",1000,8000,40)); 
		monsterdefinition.loot.Add(new Lootclass(-1,"armor","kn","random","random","random","all",1000,15000,5));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","kn","random","random","random","all",1000,8000,40));
		monsterdefinition.loot.Add(new Lootclass(-1,"armor","be","random","random","random","evil",1000,12000,5));	
		set_gold(monsterdefinition, 100,1000,4000);		
		set_resist(monsterdefinition, 10,10,25,10,20,30,70,35,90,90);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(1,"spawns vortex",false,0,"slow",true,1,"stuns",true,1,"armor",false,1,"resistances",false);
		monsterdefinition.mon_focusonsametarget = 20;
		monsterdefinition.mon_refocusonattacker = 55;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 28, the vortex, brought by the kempa's summons. Its AC values are 9999, not the
		// ghosts' 99999. Its resistances are 100 in nine of ten slots, with 0 in the fourth. Its
		// speed, 350, is the highest in the list, and its str is 100, as on the wight.
		monsterdefinition.picture_id = 203;
		set_names(monsterdefinition, "VORTEX", "VORTEX", "a vortex","A vortex","it");
		set_health(monsterdefinition, 75,85,5000, 50, false, false);
		monsterdefinition.exp_gain = 25;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 1,1,0);
		monsterdefinition.speed = 350;
		monsterdefinition.str = 100;
		monsterdefinition.initial_fightstartdelay = 1;
		set_flee_behaviour(monsterdefinition,"flies away",0,0,0);
		set_AC_and_evade(monsterdefinition, 9999, 9999, 9999, 45);
		monsterdefinition.actions = new List<monsteraction>();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 5000,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 1700,100, 0,0,0,200, "swirl", "paralyses", new string[]{"paralyse@80@35"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 200,40, 240,200,220,329, "lightning", "zaps", new string[]{"elec@20@48","paralyse@30@25"})); 
		// The vortex's BLAST passes 1,1 as its first two numbers, the same pair as MELEE, and
		// "smoke" as its thirteenth argument. The headless knight and Ryld use the same 1,1 and
		// "smoke" on their spinning-blade BLASTs.
		monsterdefinition.actions.Add(new_BLAST_action(1,1,0,200,200,300,300,300,1000,false,false,1, "smoke","ghost curse","emits a high pitched, paralysing sound", new string[]{"paralyse@50@110"}));
		
		set_lootmetrics(monsterdefinition, 0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","any","random","random","random","all",425,1200,10));
		set_gold(monsterdefinition, 0,0,1);		
		set_resist(monsterdefinition, 100,100,100,0,100,100,100,100,100,100);
		monsterdefinition.strengths_and_weaknesses = define_3_attributes(0,"fast",true,0,"paralyses",true,1,"magic",false);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 0;

		monstertypes.Add(monsterdefinition);
//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 29, the apparition. Its three summons differ only in the seventh argument: 30, 31
		// and 32, the positions of the red, blue and green spheres added next. All three use
		// "close to player" placement with 0,0,0 after it, where other summons have positive
		// numbers.
		monsterdefinition.picture_id = 56;
		set_names(monsterdefinition, "APPARITION", "APPARITIONS", "an apparition","An apparition","it");
		set_health(monsterdefinition, 1400,1600,4000, 48, false, true);
		monsterdefinition.exp_gain = 230;
		monsterdefinition.first_encounter_danger_multiplier = 1.8f;
		set_mana(monsterdefinition, 350,450,24000);
		monsterdefinition.speed = 150;
		monsterdefinition.str = 1000; // attack unavoidable
		monsterdefinition.initial_fightstartdelay = 18;
		set_flee_behaviour(monsterdefinition,"flies away",6,90,3);
		set_AC_and_evade(monsterdefinition, 99999, 99999, 99999, 85);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,50,80,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,200,120, 0,0,0,185, "ghost shout", "grasps", new string[]{"drain@52@208","paralyse@66@90"}));
		// The SHADOW curse has the largest accuracy penalty of the "ALL" curses:
		// "accuracy@-50@-80".
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,99,"none",18,300,50,"ALL",99,600,700,"SHADOW (-ACC/EVADE/RES DRAIN)",1900,1700,1800,"ghost curse","casts a shadow over the party",new string[]{"accuracy@-50@-80","evade@-30@-55","resdrain@-20@-25"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,4,0,80,133,0,0,0, 1000,"ghost shout","stares at",new string[]{"drain@60@85"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",10,100, 85,30,1,1,"close to player",0,0,0, "ghost shout","summons a strange sphere"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",10,100, 85,31,1,1,"close to player",0,0,0, "ghost shout","summons a strange sphere"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",10,100, 85,32,1,1,"close to player",0,0,0, "ghost shout","summons a strange sphere"));
		
		set_lootmetrics(monsterdefinition, 1,1, 100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","evil",2225,6400,30));
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",5375,2800,2));
		set_gold(monsterdefinition, 0,0,0);		
		set_resist(monsterdefinition, 10,95,95,20,100,95,100,90,100,100);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"undead",true,0,"fast",true,1,"summons bombs",true,2,"magic, lightning",false);
		
		monsterdefinition.mon_focusonsametarget = 50;
		monsterdefinition.mon_refocusonattacker = 80;
		
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 30, the red sphere; the blue and green spheres at 31 and 32 share every number
		// with it. Each sphere has an ADVANCE with 99,99, a TELL, a BLAST and a DIE action. The
		// TELL and BLAST both pass 99999999 as their fourth argument. The three differ only in
		// picture, names, the BLAST's texts and damage strings, and the attribute label "fire
		// damage".
		monsterdefinition.picture_id = 182;
		set_names(monsterdefinition, "RED SPHERE", "RED SPHERES", "a red sphere","A red sphere","it");
		set_health(monsterdefinition, 100,100,0, 18, false, false);
		monsterdefinition.exp_gain = 6;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 100;
		monsterdefinition.str = 1000; // attack unavoidable
		monsterdefinition.initial_fightstartdelay = 1;
		set_flee_behaviour(monsterdefinition,"rolls away",0,0,0);
		set_AC_and_evade(monsterdefinition, 50, 70, 40, 25);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(99,99,0,100,"step"));
		monsterdefinition.actions.Add(new_TELL_action(1,99,0,99999999,100,10100,10100,10100,string.Empty,"The strange sphere starts vibrating..."));
		// The BLAST's sixth number, 200100, and its following pair, 200000,200000, are the largest
		// action numbers in the list apart from the 99999999 just before them. Its message ends
		// with "hits: ", followed by a space.
		monsterdefinition.actions.Add(new_BLAST_action(1,99,0,99999999,0, 200100, 200000,200000,10000,false,true,1,"fire","fire","explodes and hits: ",new string[]{"fire@45@124","bludgeon@11@42"}));
		// DIE passes 10100 where the slime blob's DIE passes 10001; the rest of the two calls is
		// identical. Its eighth argument is string.Empty and its flag false.
		monsterdefinition.actions.Add(new_DIE_action(1,99,2,1,10100,10000,10000,string.Empty,false));
		set_lootmetrics(monsterdefinition, 0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","evil",2225,6400,30));
		set_gold(monsterdefinition, 0,0,0);		
		set_resist(monsterdefinition, 0,50,60,0,100,100,0,30,100,100);
		monsterdefinition.strengths_and_weaknesses = define_3_attributes(0,"immobile object",false,1,"explodes",true,1,"fire damage",true);
		monsterdefinition.mon_focusonsametarget = 0;
		monsterdefinition.mon_refocusonattacker = 0;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------
		monsterdefinition = new monsterclass ();
		
		monsterdefinition.picture_id = 180;
		// Entry 31, the blue sphere. It is identical to the red one except that its BLAST uses
		// "frost" and "freeze" as texts and a cold damage string with a third number, 16. Every
		// cold string in the list has three numbers.
		set_names(monsterdefinition, "BLUE SPHERE", "BLUE SPHERES", "a blue sphere","A blue sphere","it");
		set_health(monsterdefinition, 100,100,0, 18, false, false);
		monsterdefinition.exp_gain = 6;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 100;
		monsterdefinition.str = 1000; // attack unavoidable
		monsterdefinition.initial_fightstartdelay = 1;
		set_flee_behaviour(monsterdefinition,"rolls away",0,0,0);
		set_AC_and_evade(monsterdefinition, 50, 70, 40, 25);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(99,99, 0,100, "step"));
		monsterdefinition.actions.Add(new_TELL_action(1,99,0,99999999,100,10100,10100,10100,string.Empty,"The strange sphere starts vibrating..."));
		monsterdefinition.actions.Add(new_BLAST_action(1,99,0,99999999,0, 200100, 200000,200000,10000,false,true,1,"frost","freeze","explodes and hits: ",new string[]{"cold@45@124@16","bludgeon@11@42"}));
		monsterdefinition.actions.Add(new_DIE_action(1,99,2,1,10100,10000,10000,string.Empty,false));
		set_lootmetrics(monsterdefinition, 0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","evil",2225,6400,30));
		set_gold(monsterdefinition, 0,0,0);		
		set_resist(monsterdefinition, 0,50,60,0,100,100,0,30,100,100);
		monsterdefinition.strengths_and_weaknesses = define_3_attributes(0,"immobile object",false,1,"explodes",true,1,"cold damage",true);
		monsterdefinition.mon_focusonsametarget = 0;
		monsterdefinition.mon_refocusonattacker = 0;
		monstertypes.Add(monsterdefinition);
		//----------------------------------------------
		monsterdefinition = new monsterclass ();
		
		monsterdefinition.picture_id = 181;
		// Entry 32, the green sphere. Its BLAST uses "poison" and "splash" as texts, with poison
		// and bludgeon strings of two numbers each, and smaller values than the red sphere's fire.
		set_names(monsterdefinition, "GREEN SPHERE", "GREEN SPHERES", "a green sphere","A green sphere","it");
		set_health(monsterdefinition, 100,100,0, 18, false, false);
		monsterdefinition.exp_gain = 6;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 100;
		monsterdefinition.str = 1000; // attack unavoidable
		monsterdefinition.initial_fightstartdelay = 1;
		set_flee_behaviour(monsterdefinition,"rolls away",0,0,0);
		set_AC_and_evade(monsterdefinition, 50, 70, 40, 25);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(99,99, 0,100, "step"));
		monsterdefinition.actions.Add(new_TELL_action(1,99,0,99999999,100,10100,10100,10100,string.Empty,"The strange sphere starts vibrating..."));
		monsterdefinition.actions.Add(new_BLAST_action(1,99,0,99999999,0, 200100, 200000,200000,10000,false,true,1,"poison","splash","explodes and hits: ", new string[]{"poison@23@38","bludgeon@11@22"}));
		monsterdefinition.actions.Add(new_DIE_action(1,99,2,1,10100,10000,10000,string.Empty,false));
		set_lootmetrics(monsterdefinition, 0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","evil",2225,6400,30));
		set_gold(monsterdefinition, 0,0,0);		
		set_resist(monsterdefinition, 0,50,60,0,100,100,0,30,100,100);
		monsterdefinition.strengths_and_weaknesses = define_3_attributes(0,"immobile object",false,1,"explodes",true,1,"poison damage",true);
		monsterdefinition.mon_focusonsametarget = 0;
		monsterdefinition.mon_refocusonattacker = 0;
		monstertypes.Add(monsterdefinition);
		
		//------------------------------------
		
		monsterdefinition = new monsterclass ();
		
		// Entry 33, the troll. The third number of its set_health, 35000, is the largest in the
		// list, and its attributes open with "regenerates". It has only an ADVANCE and one MELEE.
		// Its initial_fightstartdelay of 1 is the lowest value used, shared with the vortex, the
		// spheres and the ogre.
		monsterdefinition.picture_id = 148;
		set_names(monsterdefinition, "TROLL", "TROLLS", "a troll", "A troll", "him");
		set_health(monsterdefinition, 1380, 1700, 35000, 7, true, false);
		monsterdefinition.exp_gain = 73;
		monsterdefinition.first_encounter_danger_multiplier = 1.4f;
		set_mana(monsterdefinition, 0, 0, 0);
		monsterdefinition.speed = 90;
		monsterdefinition.str = 31;
		monsterdefinition.initial_fightstartdelay = 1;
		set_flee_behaviour(monsterdefinition, "runs away", 8, 80, 3);
		set_AC_and_evade(monsterdefinition, 52, 135, 82, 98);
		monsterdefinition.actions = new List<monsteraction>();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,119, 0,0,0,120, "physical", "crushes",new string[]{"stun@80@31","bludgeon@88@198"}));
		
		set_lootmetrics(monsterdefinition,1,2,40);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",75,1300,10));
		// The troll's three loot rows end in 10, 3 and 1, the smallest final numbers of any block
		// with more than one row.
		monsterdefinition.loot.Add(new Lootclass(-1,"2h blunt","any","random","random","random","all",75,300,3));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ba","random","random","random","all",75,1000,1));
		set_gold(monsterdefinition, 100,45,185);
		set_resist(monsterdefinition, 20,20,35,0,15,0,80,10,0,0);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"regenerates",true,1,"magic",false,2,"poison, paralysis",false,3,"lightning",false);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		
		monsterdefinition = new monsterclass ();
		
		// Entry 34, the ice beast. Its frost breath is a MELEE with 1,1, not a SHOOT, so it
		// follows the melee pattern for its first two numbers. Its set_lootmetrics is 0,0,0, with
		// a single jewelry row coded "fi". Both set_health flags are false.
		monsterdefinition.picture_id = 92;
		set_names(monsterdefinition, "ICE BEAST", "ICE BEASTS", "an ice beast", "An ice beast", "it");
		set_health(monsterdefinition, 1600, 1940, 2200, 12, false, false);
		monsterdefinition.exp_gain = 125;
		monsterdefinition.first_encounter_danger_multiplier = 1.2f;
		set_mana(monsterdefinition, 0, 0, 0);
		monsterdefinition.speed = 120;
		monsterdefinition.str = 24;
		monsterdefinition.initial_fightstartdelay = 18;
		set_flee_behaviour(monsterdefinition, "runs away", 5, 80, 3);
		set_AC_and_evade(monsterdefinition, 112, 195, 62, 125);
		monsterdefinition.actions = new List<monsteraction>();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,89,0,0,0,182, "animal growl", "mauls",new string[]{"slice@35@57","bludgeon@28@82","pierce@22@67","crit@4","cut@30"}));
		// The breath's last numeric value, 490, is far above the other melees' 95 to 240. The ice
		// demon's breath goes higher still, to 540.
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 1400,119, 340,300,320,490, "freeze", "breathes frost at", new string[]{"cold@81@132@23"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 200,115, 0,0,0,122, "animal growl", "rams", new string[]{"bludgeon@68@152","pierce@22@67","stun@80@28"}));
		
		set_lootmetrics(monsterdefinition,0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","fi","random","random","random","all",275,550,100));
		set_gold(monsterdefinition, 0,0,0);
		set_resist(monsterdefinition, 0,0,99,20,80,0,0,25,30,30);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"ice breath",true,0,"fire",false,1,"does not bleed",true,1,"armor",true,2,"magic, lightning",false);
		monsterdefinition.mon_focusonsametarget 	= 99;
		monsterdefinition.mon_refocusonattacker = 95;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 35, the ice demon. After the dragons, it is the first creature with a BALL action:
		// a frost ball whose twelfth argument is 1. Its claw lists six damage strings, including a
		// cold string with three numbers. Its danger multiplier, 2.2, is second only to the young
		// dragon's.
		monsterdefinition.picture_id = 119;
		set_names(monsterdefinition, "ICE DEMON", "ICE DEMONS", "an ice demon", "An ice demon", "him");
		set_health(monsterdefinition, 2900, 3940, 2200, 22, false, false);
		monsterdefinition.exp_gain = 265;
		monsterdefinition.first_encounter_danger_multiplier = 2.2f;
		set_mana(monsterdefinition, 400, 500, 12000);
		monsterdefinition.speed = 140;
		monsterdefinition.str = 29;
		monsterdefinition.initial_fightstartdelay = 18;
		set_flee_behaviour(monsterdefinition, "runs away", 0, 0, 0);
		set_AC_and_evade(monsterdefinition, 162, 225, 102, 162);
		monsterdefinition.actions = new List<monsteraction>();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 100,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,89,0,0,0,172, "ghost shout", "claws at", new string[]{"slice@45@137","bludgeon@28@39","pierce@32@67","cold@25@48@10","crit@3","cut@40"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 1400,119, 340,300,320,540, "freeze", "breathes frost at", new string[]{"cold@71@192@35"}));
		monsterdefinition.actions.Add(new_BALL_action(1,12,40,4000,143, 300,260,290,1000,true,true,1,false,"frost ball","freeze","shoots a frost ball and hits: ",new string[]{"cold@65@144@16"}));
		
		set_lootmetrics(monsterdefinition,1,1,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",1275,4550,100));
		set_gold(monsterdefinition, 100,800,1200);
		set_resist(monsterdefinition, 30,0,99,70,99,40,80,60,90,90);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"ice magic",true,0,"fire",false,1,"does not bleed",true,1,"armor",true,2,"lightning",false);
		monsterdefinition.mon_focusonsametarget = 50;
		monsterdefinition.mon_refocusonattacker = 95;		
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 36, the hunter spider. Its resistance row matches the huge spider's except for the
		// first value, 10 instead of 20. Its JUMP passes "stomp" as its sound text, and its hair
		// SHOOT pairs poison with a high paralyse pair, "paralyse@82@130".
		monsterdefinition.picture_id = 149;
		set_names(monsterdefinition, "HUNTER SPIDER", "HUNTER SPIDERS", "a hunter spider","A hunter spider","it");
		set_health(monsterdefinition, 795,1180,2200, 19, true, false);
		monsterdefinition.exp_gain = 71;
		monsterdefinition.first_encounter_danger_multiplier = 1.35f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 195;
		monsterdefinition.str = 15;
		monsterdefinition.initial_fightstartdelay = 15;
		set_flee_behaviour(monsterdefinition,"scurries away",12,70,8);
		set_AC_and_evade(monsterdefinition, 43, 55, 16, 115);
		
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,100, "step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 700,88, 0,0,0,152, "insect", "bites", new string[]{"pierce@25@54","bludgeon@11@34","poison@14@27","cut@28"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,3,0,450,115, 270,160,200,140,"bow","shoots hairs at",new string[]{"poison@9@19","paralyse@82@130"}));
		monsterdefinition.actions.Add(new_JUMP_action(2,10,1200,135,0,1,3,false,false,240,230,240,"stomp","jumps forward"));
		set_lootmetrics(monsterdefinition, 0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",85,400,100));
		set_gold(monsterdefinition, 0,0,0);		
		set_resist(monsterdefinition, 10,0,40,35,99,55,20,20,99,60);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"poisons",true,1,"shoots paralysing hairs",true,0,"fire",false,2,"lightning",false);
		monsterdefinition.mon_focusonsametarget = 60;
		monsterdefinition.mon_refocusonattacker = 75;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 37, the stone golem. Its focus-on-same-target value of 20 is shared with the
		// dragons, the kempa and Kratos. Its boulder SHOOT passes 2,20 as its first two numbers,
		// and both set_health flags are false.
		monsterdefinition.picture_id = 69;
		
		set_names(monsterdefinition, "STONE GOLEM", "STONE GOLEMS", "a stone golem","A stone golem","him");
		set_health(monsterdefinition, 2800,4000,1000, 17, false, false);
		monsterdefinition.exp_gain = 170;
		monsterdefinition.first_encounter_danger_multiplier = 1.4f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 100;
		monsterdefinition.str = 34;
		monsterdefinition.initial_fightstartdelay = 85;
		
		set_flee_behaviour(monsterdefinition,"walks away",0,0,0);
		set_AC_and_evade(monsterdefinition, 300, 500, 182, 38);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 100,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,99, 0,0,0,129, "physical", "punches", new string[]{"stun@89@34","bludgeon@150@258"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,20,0,200,170, 190,190,190,120,"missile","throws a boulder at",new string[]{"bludgeon@32@94","stun@75@28"}));
		
		set_lootmetrics(monsterdefinition,1,1,30);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","any","random","random","random","all",375,1400,10));
		set_gold(monsterdefinition, 100,45,485);
		set_resist(monsterdefinition, 30,80,75,10,99,60,100,65,99,90);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0, "armor",true,0,"slow",false,1,"magic, lightning",false,1,"resistances",true);
		monsterdefinition.mon_focusonsametarget = 20;
		monsterdefinition.mon_refocusonattacker = 50;
			monstertypes.Add(monsterdefinition);
//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 38, the pestilent slime. Its summon passes 39, the slime blob added next. Unlike
		// the usual 1,99, it passes 1,4 as its first two numbers. Its BLAST uses "poison arena" as
		// the thirteenth argument; the undead dragon uses the same text.
		monsterdefinition.picture_id = 152;
		set_names(monsterdefinition, "PESTILENT SLIME", "PESTILENT SLIMES", "a pestilent slime","A pestilent slime","it");
		set_health(monsterdefinition, 449,597,2000, 22, false, false);
		monsterdefinition.exp_gain = 96;
		monsterdefinition.first_encounter_danger_multiplier = 1.35f;
		set_mana(monsterdefinition, 50,60,8000);
		monsterdefinition.speed = 100;
		monsterdefinition.str = 8;
		monsterdefinition.initial_fightstartdelay = 42;
		set_flee_behaviour(monsterdefinition,"slurps away",0,0,0);
		set_AC_and_evade(monsterdefinition, 50, 130, 1, 75);
		
		monsterdefinition.actions = new List<monsteraction>  ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,10,120,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 20,125,0,0,0,160, "splash", "splashes at",new string[]{"poison@33@52","paralyse@32@40"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,4,"none",8,200,145,39,1,2,"close by",210,180,200,"splash","spits out little blobs"));
		monsterdefinition.actions.Add(new_BLAST_action(1,99,1,300,130,170,150,170, 1000,false,false,99,"poison arena","splash","emits fast spreading gas",new string[]{"paralyse@5@70","poison@7@9"}));
		
		set_lootmetrics(monsterdefinition, 1,1,15);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",75,1400,10));
		set_gold(monsterdefinition, 100,10,42);
		set_resist(monsterdefinition, 30,30,10,70,99,50,20,60,90,90);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"poison touch+gas",true,0,"armor",false,1,"no bleeding",true,1,"evasion",false,2,"cold",false);
		monsterdefinition.mon_focusonsametarget = 40;
		monsterdefinition.mon_refocusonattacker = 35;
				monstertypes.Add(monsterdefinition);
//-----------------------------------		
		monsterdefinition = new monsterclass (); 
		
		// Entry 39, the slime blob. Its ADVANCE and MELEE both pass 555555 where others pass
		// values such as 500 or 2500. Its MELEE's fifth number is 0, and its middle values are
		// 9999. A DIE action follows, as on the spheres, and its attribute text says "dies on
		// attack".
		monsterdefinition.picture_id = 177;
		set_names(monsterdefinition, "SLIME BLOB", "SLIME BLOBS", "a slime blob","A slime blob","it");
		set_health(monsterdefinition, 35,42,2000, 22, false, false);
		monsterdefinition.exp_gain = 12;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 230;
		monsterdefinition.str = 3;
		monsterdefinition.initial_fightstartdelay = 6;
		
		set_flee_behaviour(monsterdefinition,"bounces away",0,0,0);
		set_AC_and_evade(monsterdefinition, 1, 51, 1, 45);
		monsterdefinition.actions = new List<monsteraction>   ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,555555,70,"splash"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 555555,0, 9999,9999,9999, 120, "splash", "tries to attach itself to", new string[]{"poison@14@19","paralyse@6@50"}));
		monsterdefinition.actions.Add(new_DIE_action(1,99,2,1,10001,10000, 10000,string.Empty,false));
		set_lootmetrics(monsterdefinition, 0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",75,1400,10));
		set_gold(monsterdefinition, 0,0,0);
		set_resist(monsterdefinition, 0,0,0,0,99,20,0,20,80,0);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"poisonous",true,1,"dies on attack",false,1,"no bleeding",true,1,"resistances",false);
		monsterdefinition.mon_focusonsametarget = 75;
		monsterdefinition.mon_refocusonattacker = 99;

				monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 40, the vampire, the only block with "undead" among its labels that passes true
		// for both set_health flags. Lifesteal appears on both its MELEE and its BLAST, with 100.
		// Its six random spellbook rows repeat some first numbers (12 twice, 4 twice) with
		// different ranges.
		monsterdefinition.picture_id = 79;
		set_names(monsterdefinition, "VAMPIRE", "VAMPIRES", "a vampire","A vampire","him");
		set_health(monsterdefinition, 1854, 2127, 6500, 14, true, true);
		monsterdefinition.exp_gain = 308;
		monsterdefinition.first_encounter_danger_multiplier = 1.8f;
		set_mana(monsterdefinition, 250,300,7330);
		monsterdefinition.speed = 180;
		monsterdefinition.str = 31;
		monsterdefinition.initial_fightstartdelay = 22;
		set_flee_behaviour(monsterdefinition,"floats away",0,0,0);
		set_AC_and_evade(monsterdefinition, 90, 140, 30, 185);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 10,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 200,100, 0,0,0,175, "undead growl", "strangles", new string[]{"drain@65@148","pierce@1@23","lifesteal@100"}));
		monsterdefinition.actions.Add(new_BLAST_action(1,99,75,100,133,570,440,480,1000,false,false,99,string.Empty,"undead spell","casts a blood curse", new string[]{"drain@45@99","paralyse@15@73","lifesteal@100"}));
		monsterdefinition.actions.Add(new_HEALSELF_action(1,99,"half of health left",55,8000,140,470,750,true,true,480,480,480,"undead spell","casts a spell and recovers some health"));
		// Its SHOOT passes 2,99 as its first two numbers, with "lightningstrike" as the sound
		// text, a spelling used only here; the wight and gnomes use "lightning".
		monsterdefinition.actions.Add(new_SHOOT_action(2,99,5,200,95,0,0,0,1000,"lightningstrike", "cast lightning strike at",new string[]{"elec@45@104","paralyse@42@60"}));

		set_lootmetrics(monsterdefinition, 2,3,70);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"cape","wi","random","random","random","all",2155,4440,20));
		monsterdefinition.loot.Add(new Lootclass(-1,"armor","wi","random","random","random","evil",2355,4640,20));
		monsterdefinition.loot.Add(new Lootclass(-1,"boots","wi","random","random","random","evil",1225,3500,10));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wi","random","random","random","all",2225,9500,20));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wi","random","random","random","all",525,3500,100));
		monsterdefinition.min_rdm_spellbooks = 1;
		monsterdefinition.max_rdm_spellbooks = 1;
		monsterdefinition.spellbooks_chancebyitem = 3000;
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(12,2,4));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(12,3,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(2,1,4));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(4,1,4));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(4,3,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(5,1,4));
		set_gold(monsterdefinition, 100,1225,3045);
		set_resist(monsterdefinition, 50,0,70,70,50,99,70,20,90,90);
		
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"undead",true,1,"fire",false,0,"lifesteal",true,1,"fire",false,1,"magic",true);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 85;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 41, the fire drake. The fire acolyte summons it with a seventh argument of 41. It
		// has the dragons' "hotspot" fire breath and a tail-swing MELEE with 1,1 and nonzero
		// middle values. Its danger multiplier, 1.05, is low for its health range.
		monsterdefinition.picture_id = 166;
		set_names(monsterdefinition, "FIRE DRAKE", "FIRE DRAKES", "a fire drake","A fire drake","him");
		set_health(monsterdefinition, 1639, 2027, 3200, 19, true, false);
		monsterdefinition.exp_gain = 120;
		monsterdefinition.first_encounter_danger_multiplier = 1.05f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 230;
		monsterdefinition.str = 23;
		monsterdefinition.initial_fightstartdelay = 8;
		set_flee_behaviour(monsterdefinition,"flies away",4,80,2);
		set_AC_and_evade(monsterdefinition, 110, 90, 65, 165);
		monsterdefinition.actions = new List<monsteraction>  ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,350,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,500,130,0,0,0,175,"physical","bites",new string[]{"slice@5@38","bludgeon@15@28","pierce@41@123","crit@3"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,2,0,200,165,190,180,180,125,"hotspot","breathes fire at",new string[]{"fire@55@154"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,400,165, 230,200,220,120,"physical","swings his tail at",new string[]{"bludgeon@41@122","stun@60@23"}));
				
		set_lootmetrics(monsterdefinition, 0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",275,800,50));
		set_gold(monsterdefinition, 0,0,0);
		set_resist(monsterdefinition, 25,99,5,26,10,25,70,55,80,80);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"fire, melee",true,0,"very fast",true,1,"cold",false,2,"poison",false);
		monsterdefinition.mon_focusonsametarget = 70;
		monsterdefinition.mon_refocusonattacker = 80;
		monstertypes.Add(monsterdefinition);
		//------------------------------------
		monsterdefinition = new monsterclass ();
		
		// Entry 42, the fire acolyte. Its RETREAT is gated by "half of health left" and passes
		// "teleport" as its sound text. Its BLAST names "fire arena". Its single loot row uses the
		// leading number 204 and "good" in the first descriptor slot.
		monsterdefinition.picture_id = 171;
		set_names(monsterdefinition, "FIRE ACOLYTE", "FIRE ACOLYTES", "a fire acolyte","A fire acolyte","him");
		set_health(monsterdefinition, 1954, 2427, 2500, 13, true, false);
		monsterdefinition.exp_gain = 308;
		monsterdefinition.first_encounter_danger_multiplier = 1.2f;
		set_mana(monsterdefinition, 420,550, 4330);
		monsterdefinition.speed = 130;
		monsterdefinition.str = 15;
		monsterdefinition.initial_fightstartdelay = 25;
		set_flee_behaviour(monsterdefinition,"runs away",0,0,0);
		set_AC_and_evade(monsterdefinition, 70, 70, 35, 145);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 50,100,"step"));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,99,"none",16,450,120,900,1100,"Armor boost", 1500,1450,1520,"undead spell","casts a spell and his skin hardens",new string[]{"armor@100@150"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 100,100, 0,0,0,175, "physical", "touches", new string[]{"fire@75@143","elec@20@43"}));
		monsterdefinition.actions.Add(new_HEALSELF_action(1,99,"half of health left",45,500,70,470,550,true,true,690,480,580,"undead spell","casts a spell and recovers some health"));
		monsterdefinition.actions.Add(new_RETREAT_action(1,1,2,"half of health left", 100,65,30,3,6,true,270,240,270, "teleport", "chuckles and teleports"));
		monsterdefinition.actions.Add(new_BALL_action(2,25,12,600,94,0,0,0,165,true,true,0,false,"fire ball","fire","shoots a fire bolt at ",new string[]{"fire@65@144"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,200,145,41,1,1,"edge",1800,1500,1550,"undead spell","crosses his arms, and a drake appears")); 
		monsterdefinition.actions.Add(new_BLAST_action(1,99,26,300,160,470,350,370,1000,false,false,99, "fire arena","splash","let's lava rain!",new string[]{"paralyse@30@100","fire@47@99"}));
		set_lootmetrics(monsterdefinition, 1,1,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(204,"armor","any","good","random","random","all",355,3440,50));
		monsterdefinition.min_rdm_spellbooks = 1;
		monsterdefinition.max_rdm_spellbooks = 1;
		monsterdefinition.spellbooks_chancebyitem = 2000;
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(16,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(19,1,5));
		set_gold(monsterdefinition, 100,325,545);
		set_resist(monsterdefinition, 35,85,5,72,40,80,50,30,80,80);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"fire magic",true,1,"cold",false,1,"teleports",true,1,"summons allies",true);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
	
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 43, the minotaur. Its JUMP passes string.Empty for both texts, and the overlord,
		// headless knight and ogre repeat that call identically. set_flee_behaviour passes 0,0,1,
		// as the floater does. Its third loot row ends in 150, above the usual 100 ceiling of the
		// other rows.
		monsterdefinition.picture_id = 150;
		set_names(monsterdefinition, "MINOTAUR", "MINOTAURS", "a minotaur","A minotaur","him");
		set_health(monsterdefinition, 2139, 2427, 2200, 7, true, false);
		monsterdefinition.exp_gain = 120;
		monsterdefinition.first_encounter_danger_multiplier = 1.45f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 145;
		monsterdefinition.str = 29;
		monsterdefinition.initial_fightstartdelay = 31;
		set_flee_behaviour(monsterdefinition,"runs away",0,0,1);
		set_AC_and_evade(monsterdefinition, 72, 115, 48, 128);
		monsterdefinition.actions = new List<monsteraction> ();
		
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,90,"step"));
		monsterdefinition.actions.Add(new_JUMP_action(2,99,5000,40,0,1,1,false,false,175,120,175,string.Empty,string.Empty));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,92, 0,0,0,170, "physical", "strikes",new string[]{"slice@41@147","bludgeon@50@94","crit@3"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,6,0,350,120,600,500,550,145,"bow","hurls a handaxe at",new string[]{"slice@21@47","bludgeon@20@50","stun@45@20"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,95, 330,200,220,140, "physical", "charges",new string[]{"bludgeon@51@152","stun@85@29"}));
		// The minotaur's RAGE matches the orc warrior's except for its seventh and eighth numbers,
		// 340,440 against 240,340.
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,3,"none",0,1500,60,340,440,"RAGE",1300,950,1150,"ogre","enters a RAGE",new string[]{"ressleep@35@50","physdamage@50@70","accuracy@5@15","speed@10@20","evade@-40@-52"}));
		
		set_lootmetrics(monsterdefinition, 1,3,50);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ba","random","random","random","all",275,550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ba","random","random","random","all",525,1250,40));
		monsterdefinition.loot.Add(new Lootclass(-1,"2h axe","any","random","random","random","all",275,1300,150));
		set_gold(monsterdefinition, 100,325,515);
		set_resist(monsterdefinition, 15,35,45,10,30,10,25,25,30,30);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"critical hits",true,0,"fast",true,1,"rage",true,1,"charges",true,1,"elements, poison",false);
		monsterdefinition.mon_focusonsametarget = 98;
		monsterdefinition.mon_refocusonattacker = 95;
		monstertypes.Add(monsterdefinition);
		//------------------------
		monsterdefinition = new monsterclass ();
		
		// Entry 44, the cute bunny. The fourth set_AC_and_evade value, 315, is the highest in the
		// list. Its exp_gain, 1140, ties with Ryld's. Both focus values are 0, and its single loot
		// row uses the leading number 310.
		monsterdefinition.picture_id = 154;
		set_names(monsterdefinition, "CUTE BUNNY", "CUTE BUNNIES", "a cute bunny","A cute bunny","him");
		set_health(monsterdefinition, 1839, 2127, 10200, 13, true, false);
		monsterdefinition.exp_gain = 1140;
		monsterdefinition.first_encounter_danger_multiplier = 1.15f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 200;
		monsterdefinition.str = 15;
		monsterdefinition.initial_fightstartdelay = 5;
		set_flee_behaviour(monsterdefinition,"runs away",0,0,0);
		set_AC_and_evade(monsterdefinition, 100, 100, 100, 315);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 30,100,"step"));
		monsterdefinition.actions.Add(new_JUMP_action(2,10,1200,1,0,1,9,false,false,40,40,40,string.Empty,"leaps at someone's throat"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,42, 0,0,0,400, "animal growl", "bites the throat of",new string[]{"slice@15@58","pierce@51@84","cut@60","crit@20"}));
		// This BLAST passes true,false as its flags, where the other non-damaging fear BLASTs pass
		// false,false. Its tenth argument is 1000, like theirs, and it uses "blessing" as its
		// sound text.
		monsterdefinition.actions.Add(new_BLAST_action(1,99,0,10000,65,1270,1150,1170,1000,true,false,99,string.Empty,"blessing","stops and looks SOOO CUTE, paralysing everyone",new string[]{"paralyse@80@150"}));
		set_lootmetrics(monsterdefinition, 1,1, 100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(310,"random","any","random","random","random","all",2275,8550,100));
		set_gold(monsterdefinition, 0,0,0);
		set_resist(monsterdefinition, 45,30,55,66,40,35,90,75,100,100);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"SO CUTE!",true,0,"CAN'T BE EVIL, CAN IT?",false,1,"crit hits",true,1,"magic, poison",false);
		monsterdefinition.mon_focusonsametarget = 0;
		monsterdefinition.mon_refocusonattacker = 0;
		monstertypes.Add(monsterdefinition);
//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 45, the overlord. Its action list follows the minotaur's layout with larger
		// numbers, and its RAGE uses "speed@15@30" and "evade@-60@-82" instead of 10@20 and
		// -40@-52. Its set_health range, 5839 to 6627, is among the highest of the non-boss
		// creatures.
		monsterdefinition.picture_id = 142;
		set_names(monsterdefinition, "OVERLORD", "OVERLORDS", "an overlord","An overlord","him");
		set_health(monsterdefinition, 5839, 6627, 2200, 7, true, false);
		monsterdefinition.exp_gain = 740;
		monsterdefinition.first_encounter_danger_multiplier = 1.2f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 155;
		monsterdefinition.str = 37;
		monsterdefinition.initial_fightstartdelay = 25;
		
		set_flee_behaviour(monsterdefinition,"runs away",0,0,0);
		set_AC_and_evade(monsterdefinition, 122, 185, 118, 135);
		monsterdefinition.actions = new List<monsteraction> ();
		
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,90,"step"));
		monsterdefinition.actions.Add(new_JUMP_action(2,99,5000,40,0,1,1,false,false,175,120,175,string.Empty,string.Empty));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,92, 0,0,0,199, "physical", "mauls",new string[]{"slice@51@127","bludgeon@110@184","crit@4"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,6,0,350,120,600,500,550,145,"bow","hurls a handaxe at",new string[]{"slice@31@57","bludgeon@40@68","stun@55@26"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,95, 330,200,220,140, "physical", "charges",new string[]{"bludgeon@81@182","stun@89@34"}));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,3,"none",0,1500,60,340,440,"RAGE",1300,950,1150,"ogre","enters a RAGE",new string[]{"ressleep@35@50","physdamage@50@70","accuracy@5@15","speed@15@30","evade@-60@-82"}));
		
		set_lootmetrics(monsterdefinition, 3,4,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ba","random","random","random","all",2275,6550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ba","random","random","random","all",4525,11250,30));
		monsterdefinition.loot.Add(new Lootclass(-1,"2h axe","any","random","random","random","all",2275,4300,50));
		set_gold(monsterdefinition, 100,1325,1515);
		set_resist(monsterdefinition, 20,65,45,20,60,20,45,25,60,40);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"critical hits",true,0,"fast",true,0,"rage",true,1,"charges",true,1,"lightning, magic",false);
		monsterdefinition.mon_focusonsametarget = 98;
		monsterdefinition.mon_refocusonattacker = 95;
		monstertypes.Add(monsterdefinition);
		//-------------------
		monsterdefinition = new monsterclass ();
		
		// Entry 46, the mature dragon. It shares its resistance row,
		// 40,99,10,75,20,45,95,80,100,100, with the elder dragon. It has the young dragon's action
		// layout with higher numbers, and the twelfth argument of its BALL rises from 2 to 3.
		monsterdefinition.picture_id = 2;
		set_names(monsterdefinition, "MATURE DRAGON", "MATURE DRAGONS", "a mature dragon","A mature dragon","him");
		set_health(monsterdefinition, 5139, 6127, 8200, 9, true, false);
		monsterdefinition.exp_gain = 480;
		monsterdefinition.first_encounter_danger_multiplier = 1.25f;
		set_mana(monsterdefinition, 500,550,4000);
		monsterdefinition.speed =200;
		monsterdefinition.str = 39;
		monsterdefinition.initial_fightstartdelay =8;
		set_flee_behaviour(monsterdefinition,"stomps away",4,80,2);
		set_AC_and_evade(monsterdefinition, 170, 380, 215, 65);
		
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,350,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,500,130,0,0,0,175,"physical","gores",new string[]{"slice@45@147","bludgeon@68@222","pierce@32@67","crit@3"}));
		monsterdefinition.actions.Add(new_JUMP_action(3,12,1200,150,0,4,6,false,true,240,240,240, "explode", "leaps forward"));
		monsterdefinition.actions.Add(new_SHOOT_action(1,3,5,800,135, 180,180,180,135,"hotspot","breathes fire at",new string[]{"fire@135@244"}));
		monsterdefinition.actions.Add(new_BLAST_action(1,99,0,10000,123,1255,1190,1240,1000,false,false,99,string.Empty,"dragon growl","growls, causing paralysing fear",new string[]{"paralyse@55@215"}));
		monsterdefinition.actions.Add(new_BALL_action(1,14,70,3900,173,330,260,290,1000,true,true,3,false,"fire ball","fire","shoots a fire ball and hits: ",new string[]{"fire@75@144"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,300,165, 230,200,220,90,"physical","charges at",new string[]{"bludgeon@141@262","stun@90@34"}));
		
		set_lootmetrics(monsterdefinition,1,2,30);
		
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","fi","random","random","random","all",875,1550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","wa","random","random","random","all",875,1550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",875,1800,50));
		set_gold(monsterdefinition, 100,1000,2500);
		set_resist(monsterdefinition, 40,99,10,75,20,45,95,80,100,100);		
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"fire, melee",true,2,"magic",true,1,"cold",false,2,"poison",false);
		monsterdefinition.mon_focusonsametarget = 20;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
	//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 47, the elder dragon. Its last three summons share the condition "fifth of health
		// left", "edge" placement and the numbers 50000,49500,49600. They differ in the fifth
		// argument (15, 25, 5), in the creature (72 is the ancient dragon, 73 the undead dragon)
		// and in the counts. The counts of 0,0 go with the message that the call is not answered.
		monsterdefinition.picture_id = 3;
		set_names(monsterdefinition, "ELDER DRAGON", "ELDER DRAGONS", "an elder dragon","An elder dragon","him");
		set_health(monsterdefinition, 9539, 13999, 2200, 15, true, false);
		monsterdefinition.exp_gain = 980;
		monsterdefinition.first_encounter_danger_multiplier = 1.2f;
		set_mana(monsterdefinition, 1000,1000,100);
		monsterdefinition.speed =180;
		monsterdefinition.str = 42;
		monsterdefinition.initial_fightstartdelay =28;
		set_flee_behaviour(monsterdefinition,"flies away",2,95,1);
		set_AC_and_evade(monsterdefinition, 220, 440, 255, 65);
		
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,200,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,500,130,0,0,0,185,"physical","gores",new string[]{"slice@105@187","bludgeon@148@282","pierce@42@67","crit@2"}));
		monsterdefinition.actions.Add(new_JUMP_action(3,12,1100,150,0,2,8,false,true,290,290,290, "explode", "majestically leaps forward"));
		monsterdefinition.actions.Add(new_SHOOT_action(1,3,0,800,135, 180,180,180,175,"hotspot","breathes fire at",new string[]{"fire@185@304"}));
		monsterdefinition.actions.Add(new_BLAST_action(1,99,0,5000,123,1255,1190,1240,1000,false,false,99,string.Empty,"dragon growl","growls, causing paralysing fear",new string[]{"paralyse@75@215"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,400,195, 270,200,220,110,"physical","charges at",new string[]{"bludgeon@191@472","stun@98@39"}));
		monsterdefinition.actions.Add(new_BALL_action(1,14,0,3900,173,430,360,390,1000,true,true,5,false,"fire ball","fire","shoots a fire ball and hits: ",new string[]{"fire@95@184"}));
		monsterdefinition.actions.Add(new_HEALSELF_action(1,99,"half of health left",0,1500,170,1870,2250,true,true,4580,3380,3380,"dragon growl DEEP","humms deeply and recovers some health"));
		// This summon brings the young dragon at entry 24. The three below point forward to
		// entries 72 and 73, which are added later in the method. That works because the summon
		// stores only a number at this point.
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,710,145,24,1,1,"edge",5000,2700,2800,"dragon growl DEEP","growls, calling a young dragon to his aid"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"fifth of health left",900,15,2045,72,1,1,"edge",50000,49500,49600,"summoning","pleads to ZOMOK for vengeance, and slumps down unconscious. Then ... an ancient dragon appears !"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"fifth of health left",900,25,2045,72,0,0,"edge",50000,49500,49600,"summoning","pleads to ZOMOK for vengeance, and slumps down unconscious. But his call is not answered"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"fifth of health left",900,5,2045,73,1,1,"edge",50000,49500,49600,"summoning","pleads to ZOMOK for vengeance, and slumps down unconscious. Then ... you hear evil draconic laughter, and an undead dragon appears !"));

		set_lootmetrics(monsterdefinition,1,2,60);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",2275,12800,50));
		set_gold(monsterdefinition, 100,3000,5500);
		set_resist(monsterdefinition, 40,99,10,75,20,45,95,80,100,100);		
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"fire, melee",true,1,"magic",true,1,"cold",false,1,"poison",false,1,"heals, summons",true);
		monsterdefinition.mon_focusonsametarget = 20;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 48, the headless knight. It summons skeletons (4) at "edge" with counts 2,3 and
		// giant scorpions (13) "close by" with counts 5,6. Its BLAST passes 1,1, as the vortex's
		// and Ryld's do. Its set_health third number is 500.
		monsterdefinition.picture_id = 109;
		set_names(monsterdefinition, "HEADLESS KNIGHT", "HEADLESS KNIGHTS", "a headless knight","A headless knight","him");
		set_health(monsterdefinition, 5354, 6027, 500, 12, false, true);
		monsterdefinition.exp_gain = 888;
		monsterdefinition.first_encounter_danger_multiplier = 1.15f;
		set_mana(monsterdefinition, 220,250,2000);
		monsterdefinition.speed = 160;
		monsterdefinition.str = 28;
		monsterdefinition.initial_fightstartdelay = 25;
		set_flee_behaviour(monsterdefinition,"runs away",0,0,0);
		set_AC_and_evade(monsterdefinition, 122, 185, 118, 165);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,80,"step"));
		monsterdefinition.actions.Add(new_JUMP_action(2,99,5000,40,0,1,1,false,false,175,120,175,string.Empty,string.Empty));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,92, 0,0,0,240, "physical", "slashes at",new string[]{"slice@31@77","bludgeon@28@52","crit@5","cut@10"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,92, 0,0,0,240, "physical", "hits and bashes at",new string[]{"slice@31@57","bludgeon@28@52","stun@59@27"}));
		monsterdefinition.actions.Add(new_BLAST_action(1,1,0,200,130,300,300,300,240, false,true,1,	"smoke","physical", "spins his blade around and hits: ",new string[]{"slice@31@87","cut@15"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,400,85,4,2,3,"edge",1300,600,700,"stomp","stomps on the ground, and skeletons appear"));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,3,"none",0,250,70,640,840,"HARDEN UP", 1300,950,1150,"ogre","hardens up, boosting his armor",new string[]{"armor@45@60"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",40,200,185,13,5,6,"close by",2300,1300,1500,"stomp","stomps, and scorpions crawl out of his neck and grow to giant size"));
		

		set_lootmetrics(monsterdefinition,2,3,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"1h blade","kn","random","random","random","all",1055,3440,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"shield","kn","random","random","random","evil",2355,3640,80));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","kn","random","random","random","evil",2355,4940,30)); 
		set_gold(monsterdefinition, 100,2225,3345);
		set_resist(monsterdefinition, 20,35,55,40,90,50,45,25,90,40);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"undead",true,0,"armor",true,0,"melee",true,1,"summons",true,1,"lightning, fire, magic",false);
		monsterdefinition.mon_focusonsametarget = 48;
		monsterdefinition.mon_refocusonattacker = 75;
		monstertypes.Add(monsterdefinition);
		//-------------------
		monsterdefinition = new monsterclass ();
		
		// Entry 49, the skeletal beast. The undead draconic warrior at entry 74 copies its health
		// numbers (1425, 1955, 0, 18) and its exp_gain of 119. Its set_lootmetrics is 0,0,0, with
		// one "fi" row.
		monsterdefinition.picture_id = 207;
		set_names(monsterdefinition, "SKELETAL BEAST", "SKELETAL BEASTS", "a skeletal beast","A skeletal beast","it");
		set_health(monsterdefinition, 1425, 1955, 0, 18, false,true);
		monsterdefinition.exp_gain = 119;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 200;
		monsterdefinition.str = 17;
		monsterdefinition.initial_fightstartdelay = 9;
		set_flee_behaviour(monsterdefinition,"scurries away",0,0,0);
		set_AC_and_evade(monsterdefinition, 70, 230, 35, 135);
		monsterdefinition.actions = new List<monsteraction>  ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,350,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,500,100,0,0,0,175,"animal growl","gores",new string[]{"pierce@15@94","bludgeon@24@86","slice@8@70"}));
		monsterdefinition.actions.Add(new_JUMP_action(3,10,1200,125,0,2,3,false,false,240,230,240,"stomp","jumps forward"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,100,165, 230,200,220,90,"physical", "charges at",new string[]{"bludgeon@21@142","stun@80@17"}));
						
		set_lootmetrics(monsterdefinition, 0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",25,200,6));
		set_gold(monsterdefinition, 0,0,0);
		set_resist(monsterdefinition, 35,99,55,16,100,55,90,75,100,100);
		monsterdefinition.strengths_and_weaknesses = define_3_attributes(0,"undead",true,1,"magic",false,1,"fire, poison",true);
		monsterdefinition.mon_focusonsametarget = 90;
		monsterdefinition.mon_refocusonattacker = 80;
		monstertypes.Add(monsterdefinition);
		//------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 50, the baby floater. Its summon brings 51, the floater added next, when "fifth of
		// health left", with counts 1,1 at "edge". Its RETREAT passes "teleport" with 2,2 where
		// the master and ancient floaters pass 3,3.
		monsterdefinition.picture_id = 27;
		set_names(monsterdefinition, "BABY FLOATER", "BABY FLOATERS", "a baby floater","A baby floater","him");
		set_health(monsterdefinition, 160,205,1200, 13, true, false);
		monsterdefinition.exp_gain = 30;
		monsterdefinition.first_encounter_danger_multiplier = 1.05f;
		set_mana(monsterdefinition, 100,115, 8000);
		monsterdefinition.speed = 100;
		monsterdefinition.str = 10;
		monsterdefinition.initial_fightstartdelay = 14;
		set_flee_behaviour(monsterdefinition,"flies away",10,85,4);
		set_AC_and_evade(monsterdefinition, 10, 10, 10, 165);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,100,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,300,100, 0,0,0,145, "physical","gnaws at",new string[]{"bludgeon@10@48","pierce@12@57","cut@10"}));
		monsterdefinition.actions.Add(new_RETREAT_action(1,1,2,"none", 100,65,5,2,2,true,310,250,260, "teleport", "teleports"));
		monsterdefinition.actions.Add(new_SHOOT_action(1,15,0,500,64,0,0,0,245, "ghost shout","stares at",new string[]{"paralyse@70@70","magic@24@57"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"fifth of health left",0,25,115,51,1,1,"edge",3750,2900,3100,"rat squeak","screams and a floater comes to his aid"));
		set_lootmetrics(monsterdefinition, 1,2,2);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",275,1800,50));
		set_gold(monsterdefinition, 100,45,165);
		set_resist(monsterdefinition, 20,15,15,70,20,40,30,20,100,100);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"shoots magic rays",true,1,"armor", false,1,"elements",false,3,"calls help",true);
		monsterdefinition.mon_focusonsametarget = 90;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
		//------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 51, the floater. The baby, master and ancient floaters all bring it with a seventh
		// argument of 51. It has three ray SHOOTs whose first three numbers are 1,15,0, and its
		// flee numbers are 0,0,1.
		monsterdefinition.picture_id = 28;
		set_names(monsterdefinition, "FLOATER", "FLOATERS", "a floater","A floater","him");
		set_health(monsterdefinition, 560,785,2200, 16, true, false);
		monsterdefinition.exp_gain = 90;
		monsterdefinition.first_encounter_danger_multiplier = 1.25f;
		set_mana(monsterdefinition, 300,345, 8000);
		monsterdefinition.speed = 100;
		monsterdefinition.str = 12;
		monsterdefinition.initial_fightstartdelay = 14;
		set_flee_behaviour(monsterdefinition,"flies away",0,0,1);
		set_AC_and_evade(monsterdefinition, 20, 15, 20, 165);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,100,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,300,100,0,0,0,155,"physical","gnaws at",new string[]{"bludgeon@15@62","pierce@52@87","cut@10"}));
		monsterdefinition.actions.Add(new_RETREAT_action(1,1,2,"none", 50,65,5,2,2,true,310,250,260, "teleport", "teleports"));
		monsterdefinition.actions.Add(new_SHOOT_action(1,15,0,500,64,0,0,0,265, "ghost shout","stares at",new string[]{"paralyse@85@100","magic@44@99"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,15,0,700,34,100,70,70,265, "ghost shout","directs a fiery ray at",new string[]{"fire@34@69"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,15,0,700,34,105,35,35,265, "ghost shout","directs a magic ray at",new string[]{"magic@44@99"}));

		set_lootmetrics(monsterdefinition, 1,2,7);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",375,1800,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"amulet","any","random","random","random","all",375,1800,50));
		set_gold(monsterdefinition, 100,95,265);
		set_resist(monsterdefinition, 24,19,22,78,24,50,45,25,100,100);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"shoots various rays",true,1,"evasive",true,1,"armor", false,1,"elements",false);
		monsterdefinition.mon_focusonsametarget = 90;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
		//------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 52, the master floater. Its DEBUFFENEMIES targets "RANDOM" with 3 as its
		// count-like argument, where the ghost-type curses pass "ALL" with 99. Its summon is gated
		// by "fifth of health left". It lists nineteen random spellbook rows, more than any other
		// block except the ancient floater.
		monsterdefinition.picture_id = 29;
		set_names(monsterdefinition, "MASTER FLOATER", "MASTER FLOATERS", "a master floater","A master floater","him");
		set_health(monsterdefinition, 860,1125,2200, 18, true, false);
		monsterdefinition.exp_gain = 220;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 900,1145, 4000);
		monsterdefinition.speed = 110;
		monsterdefinition.str = 14;
		monsterdefinition.initial_fightstartdelay = 14;
		set_flee_behaviour(monsterdefinition,"flies away",0,0,0);
		set_AC_and_evade(monsterdefinition, 30, 25, 30, 175);
		monsterdefinition.actions = new List<monsteraction> (); 
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,100,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,300,100,0,0,0,155,"physical","gnaws at",new string[]{"bludgeon@35@82","pierce@45@104","cut@14"}));
		monsterdefinition.actions.Add(new_RETREAT_action(1,1,2,"none", 50,35,10,3,3,true,310,250,260, "teleport", "teleports"));
		monsterdefinition.actions.Add(new_SHOOT_action(1,18,0,300,64,0,0,0,295, "ghost shout","stares at",new string[]{"paralyse@95@180","magic@54@112"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,17,1,700,34,120,70,90,265, "ghost shout","directs a fiery ray at",new string[]{"fire@50@99"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,20,1,700,34,112,45,65,265, "ghost shout","directs a magic ray at",new string[]{"magic@94@173"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,6,3,700,34,142,45,65,265, "ghost shout","directs a frost ray at",new string[]{"cold@33@118@21"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,12,6,700,34,182,45,65,305, "ghost shout","directs an evil ray at",new string[]{"drain@33@87"}));
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,3,"none",23,700,34,"RANDOM",3,300,3400,"WITHERED",425,355,400,"ghost curse","emits a withering ray",new string[]{"accuracy@-20@-40","speed@-35@-50","evade@-30@-45"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"fifth of health left",40,325,115,51,1,1,"edge",2750,2400,2500,"rat squeak","screams and a floater comes to his aid"));
		set_lootmetrics(monsterdefinition, 1,2,12);
		
		
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",1375,2800,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"amulet","any","random","random","random","all",1375,2800,50));
		monsterdefinition.min_rdm_spellbooks = 1;
		monsterdefinition.max_rdm_spellbooks = 1;
		monsterdefinition.spellbooks_chancebyitem = 3000;
		// Nineteen rows whose first numbers are 2 to 9, 11, 12, 14 to 19, 34, 38 and 42. The
		// ancient floater lists the same nineteen first numbers with wider ranges, and the undead
		// dragon lists eighteen of them, leaving out 18.
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(2,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(3,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(4,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(5,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(6,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(7,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(8,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(9,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(11,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(12,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(14,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(15,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(16,1,3));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(17,1,3));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(18,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(19,1,3));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(34,1,2));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(38,1,2));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(42,1,2));

		set_gold(monsterdefinition, 100,195,465);
		set_resist(monsterdefinition,28,24,27,84,28,60,65,29,100,100);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"shoots various rays",true,1,"evasive",true,1,"armor", false,1,"elements",false);
		monsterdefinition.mon_focusonsametarget = 90;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
		//---------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 53, the ancient floater. Its summon is gated by "fourth of health left" rather
		// than "fifth". Its BUFFSELF "Armor boost" carries "armor@170@240", the largest armor buff
		// in the list, and an unusually high fourth number of 66.
		monsterdefinition.picture_id  = 33;
		set_names(monsterdefinition, "ANCIENT FLOATER", "ANCIENT FLOATERS", "an ancient floater" ,"An ancient floater","him");
		set_health(monsterdefinition, 1860,2525,2200, 20, true, false);
		monsterdefinition.exp_gain = 420;
		monsterdefinition.first_encounter_danger_multiplier = 1.15f;
		set_mana(monsterdefinition, 900,1145, 4000);
		monsterdefinition.speed = 120;
		monsterdefinition.str = 15;
		monsterdefinition.initial_fightstartdelay = 14;		
		set_flee_behaviour(monsterdefinition,"flies away",0,0,0);
		set_AC_and_evade(monsterdefinition, 40, 35, 40, 175);
		monsterdefinition.actions = new List<monsteraction>();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,50,100,"step"));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,99,"none",66,9450,80,900,1100,"Armor boost", 1500,1450,1500,"undead spell","casts an armor spell",new string[]{"armor@170@240"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,300,100,0,0,0,165,"physical","gnaws at",new string[]{"bludgeon@55@99","pierce@65@124","cut@19"}));
		monsterdefinition.actions.Add(new_RETREAT_action(1,1,2,"none", 90,35,10,3,3,true,310,250,260, "teleport", "teleports"));
		monsterdefinition.actions.Add(new_SHOOT_action(1,21,0,300,64,0,0,0,325, "ghost shout","stares at",new string[]{"paralyse@97@220","magic@84@172"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,18,1,700,34,120,70,90,285, "ghost shout","directs a fiery ray at",new string[]{"fire@70@179"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,24,3,700,34,112,45,65,335, "ghost shout","directs a magic ray at",new string[]{"magic@144@253"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,7,7,700,34,142,45,65,265, "ghost shout","directs a frost ray at",new string[]{"cold@83@128@33"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,14,9,700,34,182,45,65,315, "ghost shout","directs an evil ray at",new string[]{"drain@73@147"}));
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,3,"none",23,700,34,"RANDOM",3,300,3400,"WITHERED",425,355,400,"ghost curse","directs a withering ray at",new string[]{"accuracy@-30@-60","speed@-45@-55","evade@-50@-75"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"fourth of health left",40,345,115,51,1,1,"edge",2750,2400,2500,"rat squeak","screams and a floater comes to his aid"));
		set_lootmetrics(monsterdefinition, 1,2,12);		
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",1375,2800,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"amulet","any","random","random","random","all",1375,2800,50));
		monsterdefinition.min_rdm_spellbooks = 1;
		monsterdefinition.max_rdm_spellbooks = 1;
		monsterdefinition.spellbooks_chancebyitem = 3000;
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(2,2,7));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(3,2,7));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(4,2,7));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(5,2,7));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(6,2,7));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(7,2,7));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(8,2,7));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(9,2,7));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(11,2,6));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(12,2,6));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(14,2,6));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(15,2,6));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(16,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(17,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(18,1,8));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(19,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(34,1,4));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(38,1,4));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(42,1,4));
		set_gold(monsterdefinition, 100,395,765);
		set_resist(monsterdefinition,30,27,30,87,31,64,80,31,100,100);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"shoots various rays",true,1,"evasive",true,1,"armor", false,1,"elements",false);
		monsterdefinition.mon_focusonsametarget = 90;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
		//-----------------------------
		
		monsterdefinition = new monsterclass ();
		
		// Entry 54, Ryld, a unique creature like Deluon: its article forms are the bare name. Its
		// summon passes 55, the mercenary added next, at "edge" with counts 2,3. Its loot rows all
		// use "kn" and "good" and end in 100. The mercenary copies its resistance row and
		// attribute call.
		monsterdefinition.picture_id = 167;
		set_names(monsterdefinition, "RYLD", "RYLDS", "Ryld","Ryld","him");
		set_health(monsterdefinition, 6439, 7027, 2200, 11, true, false);
		monsterdefinition.exp_gain = 1140;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 165;
		monsterdefinition.str = 31;
		monsterdefinition.initial_fightstartdelay = 35;
		set_flee_behaviour(monsterdefinition,"runs away",0,0,0);
		set_AC_and_evade(monsterdefinition, 210, 240, 175, 135);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,85,"step"));
		monsterdefinition.actions.Add(new_JUMP_action(2,99,5000,55,0,1,1,false,false,145,110,115,string.Empty,string.Empty));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,92, 0,0,0,204, "physical", "swings at",new string[]{"slice@151@317","bludgeon@70@154","crit@5","cut@45"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,98, 130,120,120,170, "physical", "hits and bashes",new string[]{"bludgeon@141@282","stun@80@29","slice@61@97","cut@18"}));
		// The spinning-blade BLAST matches the headless knight's in shape: 1,1 for its first two
		// numbers, false,true, a twelfth argument of 1, and "smoke". It has larger damage and
		// different middle numbers.
		monsterdefinition.actions.Add(new_BLAST_action(1,1,0,200,130,300,200,200,180,false,true,1,	"smoke","physical", "spins his blade around and hits: ",new string[]{"slice@71@177","cut@35"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,400,85,55,2,3,"edge",1300,600,700,"undead spell","shouts a warcry, and troops answer his call"));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,3,"none",0,350,70,440,460,"HARDEN UP", 1100,950,1100,"undead spell","hardens up, boosting his armor",new string[]{"armor@85@110"}));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,4,"none",0,850,60,300,340,"RAGE",1300,950,1150,"ogre","enters a RAGE",new string[]{"ressleep@35@50","physdamage@40@60","accuracy@5@15","speed@15@30","evade@-60@-82"}));
		
		set_lootmetrics(monsterdefinition, 4,4,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"2h blade","kn","good","random","random","evil",4275,8550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"shield","kn","good","random","random","evil",2275,6550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","kn","good","random","random","evil",1275,4550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","kn","good","random","random","all",2275,6550,100));
		set_gold(monsterdefinition, 100,2325,3515);
		set_resist(monsterdefinition, 10,25,55,30,18,40,45,45,90,50);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"melee",true,0,"fast",true,0,"rage",true,1,"elements, poison, magic",false);
		monsterdefinition.mon_focusonsametarget = 78;
		monsterdefinition.mon_refocusonattacker = 78;
		monstertypes.Add(monsterdefinition);
		//-------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 55, the mercenary. Ryld summons it. It has Ryld's melee pair and HARDEN UP and
		// RAGE with smaller numbers ("armor@45@60", "physdamage@20@35"), and the same resistance
		// row and attribute call.
		monsterdefinition.picture_id = 97;
		set_names(monsterdefinition, "MERCENARY", "MERCENARIES", "a mercenary","A mercenary","him");
		set_health(monsterdefinition, 1239, 1427, 2200, 11, true, false);
		monsterdefinition.exp_gain = 60;
		monsterdefinition.first_encounter_danger_multiplier = 1.15f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 165;
		monsterdefinition.str = 24;
		monsterdefinition.initial_fightstartdelay = 25;
		set_flee_behaviour(monsterdefinition,"runs away",0,0,0);
		set_AC_and_evade(monsterdefinition, 110, 140, 105, 155);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,85,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,92, 0,0,0,170, "physical", "swings at",new string[]{"slice@51@137","bludgeon@35@84","crit@2","cut@24"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,98, 130,120,120,160, "physical", "hits and bashes",new string[]{"bludgeon@41@132","stun@65@23","slice@31@77","cut@11"}));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,3,"none",0,350,70,440,460,"HARDEN UP", 1100,950,1100,"undead spell","hardens up, boosting his armor",new string[]{"armor@45@60"}));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,4,"none",0,850,60,300,340,"RAGE",1100,950,1050,"ogre","enters a RAGE",new string[]{"ressleep@35@50","physdamage@20@35","accuracy@5@15","speed@12@20","evade@-50@-72"}));
		set_lootmetrics(monsterdefinition, 2,2,70);
		monsterdefinition.loot = new List<Lootclass>();

		monsterdefinition.loot.Add(new Lootclass(-1,"2h blade","wa","good","random","random","evil",1275,3550,40));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wa","good","random","random","evil",1275,2550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wa","random","random","random","evil",275,1050,150));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wa","good","random","random","all",1275,3550,100));
		set_gold(monsterdefinition, 100,725,915);
		set_resist(monsterdefinition, 10,25,55,30,18,40,45,45,90,50);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"melee",true,0,"fast",true,0,"rage",true,1,"elements, poison, magic",false);
		monsterdefinition.mon_focusonsametarget = 78;
		monsterdefinition.mon_refocusonattacker = 78;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 56, the conjurer. Its MELEE passes 5 as its third number, as does the dark
		// wizard's, where most melees pass 0. It has three BALL actions. Its spellbook rows repeat
		// first number 16 three times and 9 twice with identical ranges.
		monsterdefinition.picture_id = 185;
		set_names(monsterdefinition, "CONJURER", "CONJURERS", "a conjurer","A conjurer","him");
		set_health(monsterdefinition, 854, 1027, 2500, 18, true, false);
		monsterdefinition.exp_gain = 68;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 420,550, 6330);
		monsterdefinition.speed = 130;
		monsterdefinition.str = 16;
		monsterdefinition.initial_fightstartdelay = 25;
		set_flee_behaviour(monsterdefinition,"runs away",0,0,0);
		set_AC_and_evade(monsterdefinition, 60, 60, 35, 145);
		monsterdefinition.actions = new List<monsteraction>();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 50,100,"step"));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,99,"none",16,450,120,900,1100,"Armor boost", 1500,1450,1520,"undead spell","casts a spell and his skin hardens",new string[]{"armor@100@150"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,5, 100,100, 0,0,0,175, "physical", "touches", new string[]{"magic@65@163","elec@20@53"}));
		monsterdefinition.actions.Add(new_HEALSELF_action(1,99,"half of health left",45,500,70,270,320,true,true,580,380,380,"undead spell","casts a spell and recovers some health"));
		monsterdefinition.actions.Add(new_BALL_action(2,25,17,600,94,100,100,100,155,true,true,0,false,"fire ball","fire","shoots a fire bolt at ",new string[]{"fire@85@154"}));
		monsterdefinition.actions.Add(new_BALL_action(2,25,22,250,94,400,300,330,1155,true,true,3,false,"lightning ball","lightning","shoots a lightning ball at ",new string[]{"elec@55@84","paralyse@40@65"}));
		monsterdefinition.actions.Add(new_BALL_action(1,12,70,3400,173,490,260,290,1000,true,true,2,false,"fire ball","fire","shoots a fire ball and hits: ",new string[]{"fire@55@94"}));
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,99,"none",30,200,170,"ALL",99,600,800,"BLURRY VISION CURSE",1900,1700,1800,"undead spell","extends both hands and curses",new string[]{"accuracy@-40@-60"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,3,20,250,135,230,160,200,170,"bow","shoots a poison dart at",new string[]{"poison@19@35"}));
		set_lootmetrics(monsterdefinition, 2,2,50);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"armor","wi","random","random","random","all",955,2040,30));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wi","random","random","random","all",655,2040,80));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wi","random","random","random","all",1655,6440,2));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wi","random","random","random","all",1255,4440,10));
		monsterdefinition.min_rdm_spellbooks = 1;
		monsterdefinition.max_rdm_spellbooks = 1;
		monsterdefinition.spellbooks_chancebyitem = 2000;
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(16,1,4));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(16,1,4));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(9,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(16,1,4));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(9,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(14,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(38,1,3));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(47,1,2));
		set_gold(monsterdefinition, 100,325,545);
		set_resist(monsterdefinition, 35,35,25,62,50,65,50,20,80,80);
		monsterdefinition.strengths_and_weaknesses = define_3_attributes(0,"ranged magic",true,1,"melee",false,1,"armor", false);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------
		
		monsterdefinition = new monsterclass ();
		
		// Entry 57, Deluon. It follows the angry tree's layout: an ADVANCE with 99,99, two boulder
		// SHOOTs (2,16 and 10,99), a wolf summon (seventh argument 0, counts 5,7) and an ENTANGLED
		// curse. Its define_5_attributes call is identical to the tree's. Its speed, 40, is the
		// lowest in the list.
		monsterdefinition.picture_id = 194;
		set_names(monsterdefinition, "DELUON", "DELUONS", "Deluon","Deluon","him");
		set_health(monsterdefinition, 5049, 6397, 7000, 18, false, false);
		monsterdefinition.exp_gain = 1266;
		monsterdefinition.first_encounter_danger_multiplier = 1.15f;
		set_mana(monsterdefinition,500,600,9000);
		monsterdefinition.speed = 40;
		monsterdefinition.str = 58;
		monsterdefinition.initial_fightstartdelay = 112;
		set_flee_behaviour(monsterdefinition, "does not budge",0,0,0);
		set_AC_and_evade(monsterdefinition, 150, 600, 250, 40);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(99,99,1,200,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 2000,140, 0,0,0,110, "dragon growl", "swings at", new string[]{"pierce@5@24","bludgeon@120@308", "stun@50@36"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,16,0,750,270,240,210,225,100,"missile", "throws a boulder at", new string[]{"bludgeon@92@234","stun@70@28"}));
		monsterdefinition.actions.Add(new_SHOOT_action(10,99,0,5,370,340,310,325,80,"missile", "throws a boulder at", new string[]{"bludgeon@82@184","stun@55@24"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,100, 25,0,5,7,"edge",1450,700,800,"dragon growl DEEP","growls, and wolves arrive!"));
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,99,"none",18,4000,40,"ALL",99,800,1000,"ENTANGLED",1900,1600,1700,"dragon growl DEEP","growls and the undergrowth grabs the party's feet!",new string[]{"accuracy@-15@-30","speed@-45@-60","evade@-40@-65"}));
		set_lootmetrics(monsterdefinition, 4,4,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","any","random","random","random","evil",1250,6000,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ma","random","random","random","evil",2355,4940,80));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","any",2355,4940,60));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","any",2355,4940,60));
		monsterdefinition.loot.Add(new Lootclass(-1,"staff","any","random","random","random","any",4355,11940,60));
		set_gold(monsterdefinition, 100,1310,2542);
		
		set_resist(monsterdefinition, 25,0,82,80,75,50,0,70,30,30);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"armor",true,0,"fire",false,0,"throws",true,0,"evasion",false,0,"does not move",false);
		monsterdefinition.mon_focusonsametarget = 90;
		monsterdefinition.mon_refocusonattacker = 55;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 58, the ember orc. It, the ember giant and the ember orc king all summon 58, so
		// each brings ember orcs. Its set_flee_behaviour passes 4,10,2, the same as the ember
		// giant's.
		monsterdefinition.picture_id = 192;
		set_names(monsterdefinition, "EMBER ORC", "EMBER ORCS", "an ember orc","An ember orc","him");
		set_health(monsterdefinition, 779, 927, 2200, 7, true, false);
		monsterdefinition.exp_gain = 33;
		monsterdefinition.first_encounter_danger_multiplier = 1.3f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 118;
		monsterdefinition.str = 21;
		monsterdefinition.initial_fightstartdelay = 44;
		set_flee_behaviour(monsterdefinition,"runs away",4,10,2);
		set_AC_and_evade(monsterdefinition, 62, 75, 51, 145);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,115, 0,0,0,137, "physical", "crushes",new string[]{"slice@41@147","bludgeon@35@88","fire@21@40"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,20,25,58,1,1,"edge",1650,700,800,"ogre","growls, and another ember orc approaches"));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,3,"none",0,450,60,280,340,"RAGE",1200,950,1150,"ogre","growls in RAGE",new string[]{"ressleep@35@50","physdamage@50@70","accuracy@5@15","speed@10@20","evade@-40@-52"}));
		set_lootmetrics(monsterdefinition, 2,3,35);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",75,550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",325,1550,40));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",875,3000,10));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ba","random","random","random","all",75,550,200));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ba","random","random","random","all",325,1550,40));		
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",375,2500,50)); 
		set_gold(monsterdefinition, 100,95,315);
		set_resist(monsterdefinition, 15,80,0,40,20,20,30,15,0,0);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"melee",true,0,"fire",true,3,"cold, poison",true,4,"paralysis",false);
		monsterdefinition.mon_focusonsametarget = 98;
		monsterdefinition.mon_refocusonattacker = 95;
		monstertypes.Add(monsterdefinition);
		//-----------------------
		monsterdefinition = new monsterclass ();
		
		// Entry 59, the ember giant. Its summon is identical to the ember orc's, message included,
		// so it also says "another ember orc approaches". It shares the ember orc's loot rows and
		// attribute call, with a slightly different resistance row.
		monsterdefinition.picture_id = 102;
		set_names(monsterdefinition, "EMBER GIANT", "EMBER GIANTS", "an ember giant","An ember giant","him");
		set_health(monsterdefinition, 1339, 1527, 2200, 9, true, false);
		monsterdefinition.exp_gain = 51;
		monsterdefinition.first_encounter_danger_multiplier = 1.5f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 98;
		monsterdefinition.str = 30;
		monsterdefinition.initial_fightstartdelay = 64;
		set_flee_behaviour(monsterdefinition,"runs away",4,10,2); 
		set_AC_and_evade(monsterdefinition, 92, 135, 71, 125);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,120, 0,0,0,137, "physical", "crushes",new string[]{"slice@41@147","bludgeon@115@238","fire@21@40","stun@45@28"}));  
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,20,25,58,1,1,"edge",1650,700,800,"ogre","growls, and another ember orc approaches"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,145, 200,200,200,140, "physical", "charges at",new string[]{"fire@21@40","bludgeon@131@232","stun@90@27"}));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,3,"none",0,450,60,280,340,"RAGE",1200,950,1150,"ogre","growls in RAGE",new string[]{"ressleep@35@50","physdamage@50@70","accuracy@5@15","speed@10@20","evade@-40@-52"}));
		set_lootmetrics(monsterdefinition, 2,3,35);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",75,550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",325,1550,40));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",875,3000,10));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ba","random","random","random","all",75,550,200));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ba","random","random","random","all",325,1550,40));		
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",375,2500,50)); 
		set_gold(monsterdefinition, 100,95,315);
		set_resist(monsterdefinition, 19,85,10,40,25,20,50,15,0,0);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"melee",true,0,"fire",true,3,"cold, poison",true,4,"paralysis",false);
		monsterdefinition.mon_focusonsametarget = 98;
		monsterdefinition.mon_refocusonattacker = 95;
		monstertypes.Add(monsterdefinition);
		//-------------------
		monsterdefinition = new monsterclass ();
		
		// Entry 60, the ember orc king. Its name forms use "the" rather than "an". Its loot rows
		// use the code "wl", and it adds one fixed spellbook row. Its summon brings 4 to 5 ember
		// orcs (58) at "edge".
		monsterdefinition.picture_id = 103;
		set_names(monsterdefinition, "EMBER ORC KING", "EMBER ORC KINGS", "the ember orc king","The ember orc king","him");
		set_health(monsterdefinition, 4439, 4727, 3200, 9, true, false);
		monsterdefinition.exp_gain = 592;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 133;
		monsterdefinition.str = 22;
		monsterdefinition.initial_fightstartdelay = 34;
		set_flee_behaviour(monsterdefinition,"runs away",0,0,0);
		set_AC_and_evade(monsterdefinition, 112, 155, 88,168);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,115, 0,0,0,137, "physical",	 "strikes",new string[]{"bludgeon@45@188","fire@91@140","crit@3"}));  
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,40,25,58,4,5,"edge",2650,1900,2200,"ogre","roars, and ember orcs appear"));
		monsterdefinition.actions.Add(new_BALL_action(2,25,12,600,94,0,0,0,165,true,true,0,false,"fire ball","fire","shoots a fire bolt at ",new string[]{"fire@75@184"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,2,5,800,105,180,180,180,135,"hotspot","breathes fire at",new string[]{"fire@95@164"}));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,3,"none",0,250,70,640,840,"HARDEN UP", 1300,950,1150,"ogre","hardens up, boosting his armor",new string[]{"armor@45@60"}));
		monsterdefinition.actions.Add(new_BALL_action(1,12,70,3400,173,330,260,290,1000,true,true,2,false,"fire ball","fire","shoots a fire ball and hits: ",new string[]{"fire@55@94"}));

		set_lootmetrics(monsterdefinition,3,3,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wl","random","random","random","all",875,2550,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wl","random","random","random","all",2325,4550,60));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wl","random","random","random","all",3875,9000,30));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",1375,4500,50)); 
		monsterdefinition.fixed_spellbookfinds.Add(new MapClass.spellbook_find_specs(16,2,4));
		set_gold(monsterdefinition, 100,995,1515);
		set_resist(monsterdefinition, 25,95,20,50,30,40,30,25,30,30);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"melee",true,0,"fire",true,3,"cold, poison",true,4,"paralysis",false);
		monsterdefinition.mon_focusonsametarget = 98;
		monsterdefinition.mon_refocusonattacker = 95;
		

		monstertypes.Add(monsterdefinition);
//-----------------------------------		
		monsterdefinition = new monsterclass (); 	
		
		// Entry 61, the mud corpse. The wight summons it with a seventh argument of 61 and counts
		// 2,2. Its set_mana is 1,1,0 and its set_health third number is 0, as on the zombie.
		monsterdefinition.picture_id = 139;
		set_names(monsterdefinition, "MUD CORPSE", "MUD CORPSES", "a mud corpse","A mud corpse","it");
		set_health(monsterdefinition, 525,655,0, 24, false, true);
		monsterdefinition.exp_gain = 31;
		monsterdefinition.first_encounter_danger_multiplier = 1.0f;
		set_mana(monsterdefinition, 1,1,0);
		monsterdefinition.speed = 85;
		monsterdefinition.str = 19;
		monsterdefinition.initial_fightstartdelay = 69;
		set_flee_behaviour(monsterdefinition,"scuffles away",0,0,0);
		set_AC_and_evade(monsterdefinition, 50, 30, 55, 20);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 300,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 600,100, 200,200,200,135, "zombie", "bites", new string[]{"pierce@18@24","drain@31@70","poison@8@14"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 1000,90, 0,0,0,115, "zombie", "lunges at", new string[]{"bludgeon@30@88"}));
		monsterdefinition.actions.Add(new_SHOOT_action(1,12,0,200,44, 240,200,220,110,"splash","throws infected mud at",new string[]{"poison@12@21","paralyse@25@60"}));
		set_lootmetrics(monsterdefinition, 1,2,3);
		
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"amulet","any","random","random","random","all",275,1300,2));
		set_gold(monsterdefinition,  10,25,32);
		set_resist(monsterdefinition,  50,70,80,0,100,50,0,50,100,100);		
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"undead",true,0,"slow",false,1,"immune elements/poison",true,2,"magic",false,1,"armor",false);
		monsterdefinition.mon_focusonsametarget = 50;
		monsterdefinition.mon_refocusonattacker = 50;

		monstertypes.Add(monsterdefinition);
		//--------------
		
		monsterdefinition = new monsterclass ();
		
		// Entry 62, the wight. It has str 100, as on the vortex. It summons spectres (22) and mud
		// corpses (61), two of each, "close by". Its lightning SHOOT passes 2,99,12 as its first
		// three numbers.
		monsterdefinition.picture_id = 131;
		set_names(monsterdefinition, "WIGHT", "WIGHTS", "a wight","A wight","him");
		set_health(monsterdefinition, 1254, 1337, 4500, 24, false, true);
		monsterdefinition.exp_gain = 258;
		monsterdefinition.first_encounter_danger_multiplier = 1.15f;
		set_mana(monsterdefinition, 320,350, 4000);
		monsterdefinition.speed = 110;
		monsterdefinition.str = 100;
		monsterdefinition.initial_fightstartdelay = 25;
		set_flee_behaviour(monsterdefinition,"flies away",0,0,0);
		set_AC_and_evade(monsterdefinition, 50, 230, 25, 145);  
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 50,80,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 100,100, 0,0,0,175, "undead growl", "gropes", new string[]{"drain@65@99","pierce@6@19"}));
		monsterdefinition.actions.Add(new_HEALSELF_action(1,99,"half of health left",45,500,60,170,210,true,true,620,380,380,"undead spell","casts a spell and recovers some health"));
		monsterdefinition.actions.Add(new_SHOOT_action(2,99,12,2050,82,0,0,0,1000, "lightning", "shoots a lightning strike at", new string[]{"elec@42@113","paralyse@40@65"}));
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,99,"none",42,300,60, "ALL",99,650,800,"SLOWNESS CURSE",800,700,800,"undead spell","extends both hands and curses",new string[]{"accuracy@-20@-30","speed@-20@-30","evade@-10@-15"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,99,0,550,113, 150,150,150,1000,"ghost shout","sends a draining stare at",new string[]{"drain@61@139"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,250,145,22,2,2,"close by",1900,900,1100,"undead growl","chants errily, and spectres appear"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,80,115,61,2,2,"close by",1300,700,800,"undead growl","growls, and corpses approach from the ground")); 

		set_lootmetrics(monsterdefinition, 1,1,30);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","evil",1055,2440,50));
		set_gold(monsterdefinition, 0,0,0);		
		set_resist(monsterdefinition, 45,35,80,62,100,70,100,80,100,100);
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"undead",true,1,"AC force",false,0,"magic",true,1,"fire",false,1,"AC pierce",true);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		// Entry 63, the ghoul. It has three MELEE actions and no other attack types. Its
		// refocus-on-attacker value of 5 is the lowest nonzero value in the list, paired with 99
		// for focus-on-same-target.
		monsterdefinition.picture_id = 21;
		set_names(monsterdefinition, "GHOUL", "GHOULS", "a ghoul","A ghoul","it");
		set_health(monsterdefinition, 1325, 1855, 0, 14, false, true);
		monsterdefinition.exp_gain = 62;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 1,1,0);
		monsterdefinition.speed = 155;
		monsterdefinition.str = 26;
		monsterdefinition.initial_fightstartdelay = 29;
		set_flee_behaviour(monsterdefinition,"scuffles away",0,0,0);
		set_AC_and_evade(monsterdefinition, 30, 50, 40, 120);
		monsterdefinition.actions = new List<monsteraction>  ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,500,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,200,100, 200,200,200,175,"zombie","bites",new string[]{"pierce@42@84","drain@41@90","poison@6@16"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,400,90, 0,0,0,145,"zombie","lunges at",new string[]{"bludgeon@36@98"}));		
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,1000,90, 0,0,0,165,"zombie","strangles",new string[]{"bludgeon@42@84","pierce@22@34","drain@91@155","stun@80@26"}));
		
		set_lootmetrics(monsterdefinition, 1,2,3);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",275,1300,2));
		set_gold(monsterdefinition,0,0,0);
		set_resist(monsterdefinition, 50,10,80,10,100,50,100,50,100,100);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"undead",true,0,"fast, strong",true,1,"fire, magic",false,1,"armor",false);
		monsterdefinition.mon_focusonsametarget = 99;
		monsterdefinition.mon_refocusonattacker = 5;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		
		monsterdefinition = new monsterclass ();
		
		// Entry 64, the banshee. The winged evil's summon passes 64, though that message reads
		// "something creeps out of its shadow" and does not name it. It has the ghost family's
		// 99999 AC and str 1000, and its curse matches the spectre's.
		monsterdefinition.picture_id = 137;
		set_names(monsterdefinition, "BANSHEE", "BANSHEES", "a banshee","A banshee","it");
		set_health(monsterdefinition, 635, 710, 2000, 38, false, true);
		monsterdefinition.exp_gain = 170;
		monsterdefinition.first_encounter_danger_multiplier = 1.15f;
		set_mana(monsterdefinition, 160,180,5000);
		monsterdefinition.speed = 230;
		monsterdefinition.str = 1000; // attack unavoidable
		monsterdefinition.initial_fightstartdelay = 13;
		set_flee_behaviour(monsterdefinition,"flies away",0,0,0);
		set_AC_and_evade(monsterdefinition, 99999, 99999, 99999, 155);
		monsterdefinition.actions = new List<monsteraction>  ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,500,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,800,90, 0,0,0,165, "ghost shout", "strangles", new string[]{"drain@42@98","elec@25@37","paralyse@75@70"}));
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,99,"none",18,300,140,"ALL",99,800,1000,"CURSE",1900,1700,1800,"ghost curse","screams and the party is cursed",new string[]{"accuracy@-20@-40","speed@-15@-20","evade@-10@-15","resdrain@-30@-45"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,99,5,500,170,210,210,210, 1000,"ghost shout","glares at",new string[]{"drain@39@92"}));
		monsterdefinition.actions.Add(new_BLAST_action(1,99,0,200,113,295,90,140,1000,false,false,99,string.Empty,"ghost curse","wails, causing paralysing fear", new string[]{"paralyse@66@95"}));
		
		set_lootmetrics(monsterdefinition, 1,2, 5);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","any","random","random","random","all",1225,5400,30));
		set_gold(monsterdefinition, 0,0,0);		
		set_resist(monsterdefinition, 60,80,88,10,100,40,100,100,100,100);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"undead",true,0,"fast",true,0,"physically immune",true,1,"magic",false);
		monsterdefinition.mon_focusonsametarget = 99;
		monsterdefinition.mon_refocusonattacker = 10;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 65, the dark wizard. It has three BUFFSELF actions (Armor boost, Haste, Evade
		// boost) with the same first six arguments, differing in their seventh and eighth numbers
		// and their modifier strings. Its BLINDNESS curse targets "RANDOM" with 99.
		monsterdefinition.picture_id = 47;
		set_names(monsterdefinition, "DARK WIZARD", "DARK WIZARDS", "a dark wizard","A dark wizard","him");
		set_health(monsterdefinition, 1154, 1227, 2500, 11, true, false);
		monsterdefinition.exp_gain = 208;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 500,600, 6330);
		monsterdefinition.speed = 138;
		monsterdefinition.str = 16;
		monsterdefinition.initial_fightstartdelay = 25;
		set_flee_behaviour(monsterdefinition,"runs away",0,0,0);
		set_AC_and_evade(monsterdefinition, 90, 110, 50, 165);
		monsterdefinition.actions = new List<monsteraction>();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 50,100,"step"));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,99,"none",16,450,50,900,1100,"Armor boost", 1500,1450,1520,"undead spell","casts a spell and his skin hardens",new string[]{"armor@100@150"}));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,99,"none",16,450,50,550,650,"Haste", 1300,1250,1300,"undead spell","casts a spell and speeds up",new string[]{"speed@40@50"}));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,99,"none",16,450,50,750,750,"Evade boost", 1200,950,1120,"undead spell","casts a spell and his image flickers",new string[]{"evade@50@70"}));
		
		monsterdefinition.actions.Add(new_MELEE_action(1,1,5, 100,100, 0,0,0,175, "physical", "touches", new string[]{"magic@45@93","elec@40@83"}));
		monsterdefinition.actions.Add(new_HEALSELF_action(1,99,"half of health left",35,500,70,270,320,true,true,520,380,380,"undead spell","casts a spell and recovers some health"));
		monsterdefinition.actions.Add(new_BALL_action(2,25,12,600,94,0,0,0,155,true,true,0,false,"fire ball","fire","shoots a fire bolt at ",new string[]{"fire@75@124"}));
		monsterdefinition.actions.Add(new_BALL_action(1,12,40,4000,143,480,360,390,1000,true,true,1,false,"frost ball","freeze","shoots a frost ball and hits: ",new string[]{"cold@55@124@20"}));
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,99,"none",42,300,60,"RANDOM",99,650,800,"BLINDNESS",800,700,800,"undead spell","extends both hands and curses",new string[]{"accuracy@-60@-70","evade@-60@-75"}));
		set_lootmetrics(monsterdefinition, 2,3,60);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"armor","wi","random","random","random","evil",955,2440,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wi","random","random","random","all",655,2440,80));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wi","random","random","random","all",2255,8440,10));
		monsterdefinition.min_rdm_spellbooks = 1;
		monsterdefinition.max_rdm_spellbooks = 1;
		monsterdefinition.spellbooks_chancebyitem = 4000;
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(16,1,4));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(8,1,5));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(7,3,6));
		set_gold(monsterdefinition, 100,625,1345);
		set_resist(monsterdefinition, 25,25,25,62,30,65,50,20,80,80);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"ranged magic",true,1,"magic buffs",true,1,"armor", false,1,"poison",false);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
		//---------------
		monsterdefinition = new monsterclass ();
		
		// Entry 66, the ogre. Its initial_fightstartdelay is 1, shared with the troll, vortex and
		// spheres. It repeats the minotaur's JUMP and the ember orcs' RAGE. Its first loot row
		// ends in 5, with a wide 1275 to 11300 range.
		monsterdefinition.picture_id = 11;
		set_names(monsterdefinition, "OGRE", "OGRES", "an ogre","An ogre","him");
		set_health(monsterdefinition, 1800, 2000, 3500, 9, true, false);
		monsterdefinition.exp_gain = 106;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 120;
		monsterdefinition.str = 38;
		monsterdefinition.initial_fightstartdelay = 1;
		set_flee_behaviour(monsterdefinition,"runs away",4,90,2);
		set_AC_and_evade(monsterdefinition, 102, 175, 172, 98);
		monsterdefinition.actions = new List<monsteraction>();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 500,90,"step"));
		monsterdefinition.actions.Add(new_JUMP_action(2,99,5000,40,0,1,1,false,false,175,120,175,string.Empty,string.Empty));		
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,3,"none",0,450,60,280,340,"RAGE",1200,950,1150,"ogre","growls in RAGE",new string[]{"ressleep@35@50","physdamage@50@70","accuracy@5@15","speed@10@20","evade@-40@-52"}));	
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,109, 0,0,0,110, "physical", "mauls",new string[]{"stun@85@34","bludgeon@108@228"}));
		
		set_lootmetrics(monsterdefinition, 1,2,40);
		monsterdefinition.loot = new List<Lootclass>();		
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",1275,11300,5)); 
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ba","random","random","random","all",175,1300,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"2h blunt","any","random","random","random","all",175,500,30)); 
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ba","random","random","random","all",175,3000,10));
		set_gold(monsterdefinition, 100,45,185);		
		set_resist(monsterdefinition, 30,40,45,10,25,10,80,30,20,20);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"armor, fast",true,1,"magic",false,2,"poison",false,3,"paralysis",false);
		monsterdefinition.mon_focusonsametarget = 90;
		monsterdefinition.mon_refocusonattacker = 85; 
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass ();
		
		// Entry 67, the winged evil. Its plural name is the same as the singular. Its RETREAT,
		// gated by "half of health left", passes the largest numbers of any RETREAT: 20000 and
		// 30000,29500,29600. It summons the banshee (64) once and skeletons (4) five or six at a
		// time.
		monsterdefinition.picture_id = 58;
		set_names(monsterdefinition, "WINGED EVIL","WINGED EVIL","a winged evil","A winged evil","it");
		set_health(monsterdefinition, 12725, 14855, 8000, 14, false, true);
		monsterdefinition.exp_gain = 668;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 240,251,3000);
		monsterdefinition.speed = 235;
		monsterdefinition.str = 27;
		monsterdefinition.initial_fightstartdelay = 9;
		set_flee_behaviour(monsterdefinition, "scuffles away",0,0,0);
		set_AC_and_evade(monsterdefinition, 190, 330, 165, 120);
		monsterdefinition.actions = new List<monsteraction>  ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,300,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,500,70, 0,0,0,245, "zombie","gropes", new string[]{"slice@82@164","drain@51@210","lifesteal@75"}));
		monsterdefinition.actions.Add(new_JUMP_action(3,8,1200,125,0,1,2,false,true,240,240,240, "explode", "leaps forward"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 400,165, 230,200,220,90,"physical","charges at",new string[]{"bludgeon@91@232","stun@70@27"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,150,145,64,1,1,"close by",9900,9400,8000,"undead growl","growls, and something creeps out of its shadow"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,150, 105,4,5,6,"close by",2900,2000,2200,"undead growl","sheds tine bone fragments, which grow into skeletons!"));
		monsterdefinition.actions.Add(new_SHOOT_action(1,2,5,700,84,282,245,265,215,"ghost shout","breathes evil fumes at",new string[]{"drain@133@217","poison@13@21"}));
		monsterdefinition.actions.Add(new_DEBUFFENEMIES_action(1,99,"none",18,300,60,"RANDOM",99,650,800,"EVIL SHADOW",1800,1700,1800,"undead spell","casts an evil shadow on",new string[]{"accuracy@-60@-70","resdrain@-20@-30","evade@-30@-45"}));
		monsterdefinition.actions.Add(new_BLAST_action(1,2,0,1100,120,700,300,300,1000,false,true,2,"fire","ghost curse","erupts in flames, burning: ",new string[]{"fire@170@260"}));
		monsterdefinition.actions.Add(new_BUFFSELF_action(1,99,"none",16,450,50,550,650,"Haste", 1300,1250,1300,"undead spell","warps time and speeds up",new string[]{"speed@40@50"}));
		monsterdefinition.actions.Add(new_RETREAT_action(1,1,3,"half of health left", 20000,50,35,2,2,true,30000,29500,29600, "teleport", "screams and jumps away"));
		set_lootmetrics(monsterdefinition, 1,1,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",4275,11300,2));
		set_gold(monsterdefinition, 0,0,0);
		set_resist(monsterdefinition, 35,98,45,16,100,65,100,70,100,100);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"undead",true,0,"fast, strong",true,1,"fire, magic", false,1,"armor",true);
		monsterdefinition.mon_focusonsametarget = 90;
		monsterdefinition.mon_refocusonattacker = 80;
		monstertypes.Add(monsterdefinition);
//-----------------------------------		
		monsterdefinition = new monsterclass();
		// Entry 68, the gnome. The gnome shaman summons it with a seventh argument of 68 and
		// counts 5,7. Its loot rows use "ro" and "any". Its fourth set_AC_and_evade value, 195,
		// ties with the strange rat and large bat.
		monsterdefinition.picture_id = 155;
		set_names(monsterdefinition, "GNOME", "GNOMES", "a gnome","A gnome","him");
		set_health(monsterdefinition, 79, 127, 4200, 9, true, false);
		monsterdefinition.exp_gain = 14;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 170;
		monsterdefinition.str = 10;
		monsterdefinition.initial_fightstartdelay = 49;
		set_flee_behaviour(monsterdefinition,"scurries away",10,50,5);
		set_AC_and_evade(monsterdefinition, 54, 40, 18, 195);
		monsterdefinition.actions = new List<monsteraction>  ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 2500,80,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 500,115, 0,0,0,190, "physical", "jabs at",new string[]{"slice@15@47","pierce@14@38"}));
		
		set_lootmetrics(monsterdefinition, 1,2,33);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ro","random","random","random","all",15,220,100));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",75,300,10));
		set_gold(monsterdefinition, 100,5,55);
		set_resist(monsterdefinition, 0,10,0,80,40,10,0,10,20,0);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"speed, evasion",true,1,"magic resistance",true,3,"fire, cold, lightning", false,7,"res poison",true);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass();
		
		// Entry 69, the gnome mage. Its layout mirrors the orc mage's (ADVANCE 2,99 with 20,100;
		// two SHOOTs; one MELEE), with lightning replacing the magic missile and the same
		// spellbook count fields.
		monsterdefinition.picture_id = 156;
		set_names(monsterdefinition, "GNOME MAGE", "GNOME MAGES", "a gnome mage","A gnome mage","him");
		set_health(monsterdefinition, 124,147,4500, 10, true, false);
		monsterdefinition.exp_gain = 32;
		monsterdefinition.first_encounter_danger_multiplier = 1.2f;
		set_mana(monsterdefinition, 50,80, 2330);
		monsterdefinition.speed = 190;
		monsterdefinition.str = 10;
		monsterdefinition.initial_fightstartdelay = 38;
		set_flee_behaviour(monsterdefinition,"scurries away",10,50,5);
		set_AC_and_evade(monsterdefinition, 20, 24, 4, 178);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 20,100, "step"));
		monsterdefinition.actions.Add(new_SHOOT_action(2,99,12,450,82,0,0,0,10000, "lightning", "shoots a lightning strike at", new string[]{"elec@32@73","paralyse@100@65"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,16,4,250,120,0,0,0,10000, "hotspot", "lets fire erupt around", new string[]{"fire@22@63"}));		
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 50,125, 0,0,0,110, "physical", "swings at", new string[]{"bludgeon@14@58"}));
		set_lootmetrics(monsterdefinition, 2,3,50);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ma","random","random","random","all",55,240,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wl","random","random","random","all",25,300,30));
		monsterdefinition.min_rdm_spellbooks = 1;
		monsterdefinition.max_rdm_spellbooks = 1;
		monsterdefinition.spellbooks_chancebyitem = 1100;
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(12,1,4));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(5,1,4));
		set_gold(monsterdefinition, 100,25,145);		
		set_resist(monsterdefinition, 0,10,0,80,40,10,0,10,20,0);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"speed, evasion",true,1,"magic res, li/strike",true,3,"fire, cold, lightning", false,7,"res poison",true);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
		//-----------------------------------		
		monsterdefinition = new monsterclass();
		
		// Entry 70, the gnome shaman. Its plural name, "GNOME SHAMAN", is the same as the
		// singular. It adds a frost BALL and a summon of gnomes (68), five to seven at a time, to
		// the gnome mage's layout, and its loot has four rows with final numbers 50, 30, 10 and 2.
		monsterdefinition.picture_id = 157;
		set_names(monsterdefinition, "GNOME SHAMAN", "GNOME SHAMAN", "a gnome shaman","A gnome shaman","him");
		set_health(monsterdefinition, 524,747,4500, 10, true, false);
		monsterdefinition.exp_gain = 92;
		monsterdefinition.first_encounter_danger_multiplier = 1.2f;
		set_mana(monsterdefinition, 250,280, 4330);
		monsterdefinition.speed = 190;
		monsterdefinition.str = 13;
		monsterdefinition.initial_fightstartdelay = 38;
		set_flee_behaviour(monsterdefinition,"scurries away",10,50,5);
		set_AC_and_evade(monsterdefinition, 20, 24, 4, 178);
		
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99, 20,100, "step"));
		monsterdefinition.actions.Add(new_SHOOT_action(2,99,12,450,82,0,0,0,10000, "lightning", "shoots a lightning strike at", new string[]{"elec@32@53","paralyse@100@65"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,16,4,250,120,0,0,0,10000, "hotspot", "lets fire erupt around", new string[]{"fire@52@93"}));
		monsterdefinition.actions.Add(new_BALL_action(1,12,40,100,143, 300,260,290, 1000,true,true,1,false,"frost ball","freeze", "shoots a frost ball and hits: ",new string[]{"cold@55@114@16"}));
		
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0, 50,125, 0,0,0,110, "physical", "swings at", new string[]{"bludgeon@34@78"}));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",0,380,85,68,5,7,"edge",3480,3200,3300,"insect","clicks and more gnomes appear"));
		set_lootmetrics(monsterdefinition,3, 4,80);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","ma","random","random","random","all",155,740,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wl","random","random","random","all",225,2300,30));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wl","random","random","random","all",925,7300,10));		
		monsterdefinition.loot.Add(new Lootclass(-1,"random","wl","random","random","random","all",1925,12300,2));
		monsterdefinition.min_rdm_spellbooks = 1;
		monsterdefinition.max_rdm_spellbooks = 1;
		monsterdefinition.spellbooks_chancebyitem = 1900;
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(12,1,4));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(5,1,4));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(8,1,3));
		
		set_gold(monsterdefinition, 100,25,145);
		set_resist(monsterdefinition, 0,20,20,80,40,10,0,10,20,50);
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"evasion, magic",true,1,"frost ball",true,3,"fire, cold, lightning", false,7,"res poison",true);
		monsterdefinition.mon_focusonsametarget = 80;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
//---------------------------------
		monsterdefinition = new monsterclass ();
		
		// Entry 71, Kratos. Both set_health flags are false. The first resistance value is 100 and
		// the others are 10 to 95. Its attacks combine elec and paralyse strings, including the
		// single largest elec pair, "elec@232@403", on its zap MELEE.
		monsterdefinition.picture_id = 38; // FINAL BOSS
		set_names(monsterdefinition, "KRATOS", "KRATOS", "KRATOS","KRATOS","him");
		set_health(monsterdefinition, 8000,9447,1200, 20, false, false);
		monsterdefinition.exp_gain = 992;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 850,980, 4330);
		monsterdefinition.speed = 115;
		monsterdefinition.str = 43;
		monsterdefinition.initial_fightstartdelay = 38;

		set_flee_behaviour(monsterdefinition, "scurries away",0,0,0);		
		set_AC_and_evade(monsterdefinition, 250, 424, 174, 108);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,520,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,450,115, 0,0,0,160, "physical","smashes",new string[]{"bludgeon@84@168","stun@35@33","elec@72@153","paralyse@20@55"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,450,105, 0,0,0,260, "lightning","zaps",new string[]{"elec@232@403","paralyse@80@95"}));
		monsterdefinition.actions.Add(new_SHOOT_action(2,99,9,210,82, 0,0,0,10000, "lightning", "shoots a lightning strike at", new string[]{"elec@102@203","paralyse@42@75"}));
		monsterdefinition.actions.Add(new_BALL_action(2,25,12,200,94,400,500,530,1155,true,true,3,false,"lightning ball","lightning","shoots a lightning ball at ",new string[]{"elec@75@134","paralyse@40@75"}));
		
		set_lootmetrics(monsterdefinition,3,5,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"ring","any","random","random","random","all",1155,20740,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"amulet","any","random","random","random","all",1225,22300,60));		
		monsterdefinition.min_rdm_spellbooks = 1;
		monsterdefinition.max_rdm_spellbooks = 1;
		monsterdefinition.spellbooks_chancebyitem = 10000;
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(38,3,5));
		set_gold(monsterdefinition, 100,2225,4145);		
		set_resist(monsterdefinition, 100,20,10,20,35,20,95,35,60,50);
		monsterdefinition.strengths_and_weaknesses = define_3_attributes(0,"evasion, cold, fire, magic",false,0,"lightning, armor",true,1,"life drain",false);
		monsterdefinition.mon_focusonsametarget = 20;
		monsterdefinition.mon_refocusonattacker = 90;
		monstertypes.Add(monsterdefinition);
//-----------------------------------		
		
		monsterdefinition = new monsterclass ();
		
		// Entry 72, the ancient dragon, brought by the elder dragon's first "fifth of health left"
		// summon. Its action list is the longest so far: three MELEE, two JUMP, a RETREAT, a
		// SHOOT, three BLAST, a BALL and a HEALSELF. The BALL's twelfth argument is 6.
		monsterdefinition.picture_id = 5;
		set_names(monsterdefinition, "ANCIENT DRAGON", "ANCIENT DRAGONS", "an ancient dragon","An ancient dragon","him");
		set_health(monsterdefinition, 21539, 25999, 2200, 15, true, false);
		monsterdefinition.exp_gain = 1880;
		monsterdefinition.first_encounter_danger_multiplier = 1.6f;
		set_mana(monsterdefinition, 1800,1950,4000);
		monsterdefinition.speed =180;
		monsterdefinition.str = 62;
		monsterdefinition.initial_fightstartdelay =18;
		set_flee_behaviour(monsterdefinition,"flies away",0,0,0);
		set_AC_and_evade(monsterdefinition, 320, 540, 355, 145);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,1,100,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,500,130,0,0,0,235,"physical","gores",new string[]{"slice@205@387","bludgeon@248@492","pierce@42@167","crit@5"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,100,80,0,0,0,285, "impact","rams",new string[]{"bludgeon@248@482","stun@98@68"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,100,140,280,200,220,285, "impact","stomps on",new string[]{"bludgeon@448@782","stun@99@62","crit@15"}));
		monsterdefinition.actions.Add(new_JUMP_action(3,12,200,150,0,2,8,false,true,290,290,290, "explode", "majestically leaps forward"));
		monsterdefinition.actions.Add(new_JUMP_action(1,20,200,95,0,1,1,false,true,50,50,50, "explode", "stomps forward"));
		monsterdefinition.actions.Add(new_RETREAT_action(1,1,2,"none", 80,70,0,3,7,false,600,0,0, "explode", "jumps to a new position"));
		monsterdefinition.actions.Add(new_SHOOT_action(1,4,15,400,125,180,180,180,215,"hotspot","breathes fire at",new string[]{"fire@225@394"}));
		monsterdefinition.actions.Add(new_BLAST_action(1,99,0,500,123,1255,1190,1240,1000,false,false,99,string.Empty,"dragon growl","growls, causing paralysing fear",new string[]{"paralyse@85@215"}));
		// The two magic novas differ in their second number (3 against 99) and their twelfth
		// argument (3 against 99). Their damage also differs, "magic@94@192" against
		// "magic@54@142". The undead dragon repeats this pair with larger damage.
		monsterdefinition.actions.Add(new_BLAST_action(1,3,100,300,165,510,200,230,1000,false,true,3,string.Empty,"magicdam","casts a dense magic nova and hits: ",new string[]{"magic@94@192"}));
		monsterdefinition.actions.Add(new_BLAST_action(1,99,100,300,165,510,200,230,1000,false,true,99,string.Empty,"magicdam","casts a wide magic nova and hits: ",new string[]{"magic@54@142"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,400,195, 270,200,220,310,"impact","whips his tail at",new string[]{"bludgeon@191@572","stun@98@44"}));
		monsterdefinition.actions.Add(new_BALL_action(1,14,70,3900,173,430,360,390,1000,true,true,6,false,"fire ball","fire","shoots a fire ball and hits: ",new string[]{"fire@145@264"}));
		monsterdefinition.actions.Add(new_HEALSELF_action(1,99,"half of health left",95,1500,170,1870,2250,true,true,4580,3380,3380,"dragon growl DEEP","humms deeply and recovers some health"));
		
		set_lootmetrics(monsterdefinition,2,2,100);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"jewelry","any","random","random","random","all",8275,32800,20));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",8275,32800,50));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",12275,52800,5));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",15275,72800,2));
		set_gold(monsterdefinition, 100,6000,12500);
		set_resist(monsterdefinition, 50,99,15,80,30,55,100,80,100,100);		
		monsterdefinition.strengths_and_weaknesses = define_5_attributes(0,"fire, melee",true,1,"magic, rams and stomps",true,1,"cold",false,1,"poison",false,1,"heals, summons",true);
		monsterdefinition.mon_focusonsametarget = 20;
		monsterdefinition.mon_refocusonattacker = 30;
		monstertypes.Add(monsterdefinition);
//-----------------------------------
		monsterdefinition = new monsterclass ();
		// Entry 73, the undead dragon, brought by the elder dragon's last summon. Its two TELL
		// actions carry spoken lines and no damage. Its summon messages begin with "'s" rather
		// than a verb. Its health range, 31539 to 35999, and exp_gain, 2880, are the largest in
		// the list.
		monsterdefinition.picture_id = 6;
		set_names(monsterdefinition, "UNDEAD DRAGON", "UNDEAD DRAGONS", "an undead dragon", "An undead dragon","him");
		set_health(monsterdefinition, 31539,35999, 200, 19, false, true);
		monsterdefinition.exp_gain = 2880;
		monsterdefinition.first_encounter_danger_multiplier = 1.6f;
		set_mana(monsterdefinition,3800,4950,4000);
		monsterdefinition.speed =220;
		monsterdefinition.str = 62;
		monsterdefinition.initial_fightstartdelay =28;
		set_flee_behaviour(monsterdefinition,"moves away",0,0,0);
		set_AC_and_evade(monsterdefinition, 350, 740, 325, 195);
		monsterdefinition.actions = new List<monsteraction> ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,1,100,"step"));
		monsterdefinition.actions.Add(new_TELL_action(2,99,0,15,35,900,800,800,string.Empty,"I WILL THOROUGHLY ENJOY YOUR DEATH"));
		monsterdefinition.actions.Add(new_TELL_action(2,99,0,15,35,900,800,800,string.Empty,"YOU WILL PAY FOR SLAYING ZOMOK'S CHILDREN"));
		// Both large summons bring 74, the undead draconic warrior added next, with counts 10,12.
		// The first is gated by "half of health left" with "edge"; the second by "none" with
		// "edge_all", the only use of that placement text. A third summon further down brings a
		// single warrior "close to player".
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"half of health left",800,410,195,74,10,12,"edge",15000,14700,14800,"summoning","'s eyes glow RED and undead draconic warriors appear all around you"));
		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",800,110,195,74,10,12,"edge_all",15000,14700,14800,"summoning","'s eyes glow RED and undead draconic warriors appear all around you"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,500,130,0,0,0,235,"physical","gores",new string[]{"slice@205@387","bludgeon@248@482","pierce@42@167","crit@5"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,50,100,80,0,0,0,285, "impact","rams",new string[]{"bludgeon@248@482","stun@98@57"}));
		monsterdefinition.actions.Add(new_JUMP_action(3,12,200,150,0,2,3,false,true,290,290,290, "explode", "majestically leaps forward"));
		monsterdefinition.actions.Add(new_JUMP_action(1,20,200,95,0,1,1,false,true,50,50,50, "explode", "stomps forward"));
		monsterdefinition.actions.Add(new_RETREAT_action(1,1,2,"none", 80,70,0,3,7,false,600,0,0, "explode", "jumps to a new position"));
		monsterdefinition.actions.Add(new_SHOOT_action(1,4,15,400,125,180,180,180,215,"hotspot","breathes fire at",new string[]{"fire@225@394"}));
		
		monsterdefinition.actions.Add(new_SHOOT_action(1,12,15,400,125,180,180,180,215,"impact","glares evily at",new string[]{"drain@100@124"}));
		monsterdefinition.actions.Add(new_BLAST_action(1,3,100,300,165,510,200,230,1000,false,true,3,string.Empty,"magicdam","casts a dense magic nova hitting:",new string[]{"magic@124@282"}));
		monsterdefinition.actions.Add(new_BLAST_action(1,99,100,300,165,510,200,230,1000,false,true,99,string.Empty,"magicdam","casts a wide magic nova hitting:",new string[]{"magic@74@162"}));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,400,195, 270,200,220,310,"impact","whips his tail bone at",new string[]{"bludgeon@141@332","stun@95@42"}));
		monsterdefinition.actions.Add(new_BALL_action(1,14,70,3900,173,430,360,390,1000,true,true,6,false,"fire ball","fire","shoots a fire ball and hits: ",new string[]{"fire@145@364"}));

		monsterdefinition.actions.Add(new_SUMMON_action(1,99,"none",40,150, 75,74,1,1,"close to player",1700,400,600,"summoning","'s eyes flicker and an undead draconic warrior appear right next to you"));
		monsterdefinition.actions.Add(new_BLAST_action(1,3,19,100,120,970,150,570,2000,false,false,3,"poison arena","splash","bursts out a cloud of thick ash",new string[]{"paralyse@55@140","poison@37@59"}));
		
		set_lootmetrics(monsterdefinition,3, 4,100);
		monsterdefinition.loot = new List<Lootclass>();		
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",12275,42800,40));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",16275,72800,9));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",23275,122800,4));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",23275,182800,2));
		monsterdefinition.loot.Add(new Lootclass(-1,"random","any","random","random","random","all",23275,252800,1));			
		monsterdefinition.min_rdm_spellbooks = 1;
		monsterdefinition.max_rdm_spellbooks = 1;
		monsterdefinition.spellbooks_chancebyitem = 10000;
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(2,3,9));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(3,3,9));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(4,3,9));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(5,3,9));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(6,3,9));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(7,3,9));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(8,3,8));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(9,3,9));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(11,3,8));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(12,3,8));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(14,3,8));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(15,3,8));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(16,2,7));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(17,2,7));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(19,2,7));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(34,2,6));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(38,2,6));
		monsterdefinition.rdm_spellbookspecs.Add(new MapClass.spellbook_find_specs(42,2,6));
		set_gold(monsterdefinition, 100,9000,16500);
		set_resist(monsterdefinition, 60,99,15,85,99,55,100,90,100,100);		
		monsterdefinition.strengths_and_weaknesses = define_4_attributes(0,"fire, melee",true,1,"magic, jumps",true,1,"cold",false,1,"summons",true);
		monsterdefinition.mon_focusonsametarget = 20;
		monsterdefinition.mon_refocusonattacker = 80;
		monstertypes.Add(monsterdefinition);
//-----------------------------------		
		
		monsterdefinition = new monsterclass ();
		
		// Entry 74, the undead draconic warrior and the last entry. Only the undead dragon summons
		// it. It copies the skeletal beast's health numbers and exp_gain, uses a JUMP with 3,3 as
		// its first two numbers, and its set_resist differs from the skeletal beast's only in the
		// fourth value, 26 against 16.
		monsterdefinition.picture_id = 153;
		set_names(monsterdefinition, "UNDEAD DRACONIC WARRIOR", "UNDEAD DRACONIC WARRIORS", "an undead draconic warrior", "An undead draconic warrior", "him");
		set_health(monsterdefinition, 1425, 1955, 0, 18, false, true);
		monsterdefinition.exp_gain = 119;
		monsterdefinition.first_encounter_danger_multiplier = 1.1f;
		set_mana(monsterdefinition, 0,0,0);
		monsterdefinition.speed = 240;
		monsterdefinition.str = 24;
		monsterdefinition.initial_fightstartdelay = 9;
		set_flee_behaviour(monsterdefinition,"scurries away",0,0,0);
		set_AC_and_evade(monsterdefinition, 70, 280, 35, 185);
		monsterdefinition.actions = new List<monsteraction>  ();
		monsterdefinition.actions.Add(new_ADVANCE_action(2,99,350,90,"step"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,500,100,0,0,0,175,"physical","attacks",new string[]{"drain@15@44","bludgeon@74@146"}));		
		monsterdefinition.actions.Add(new_JUMP_action(3,3,1200,125,0,2,2,false,false,240,230,240,"stomp","jumps forward"));
		monsterdefinition.actions.Add(new_MELEE_action(1,1,0,100,165, 230,200,220,90,"ghost curse","directs an eery scream at",new string[]{"drain@41@112","paralyse@70@80"}));
		
		set_lootmetrics(monsterdefinition, 0,0,0);
		monsterdefinition.loot = new List<Lootclass>();
		monsterdefinition.loot.Add(new Lootclass(-1,"random","fi","random","random","random","all",25,200,6));
		set_gold(monsterdefinition, 0,0,0);
		set_resist(monsterdefinition, 35,99,55,26,100,55,90,75,100,100);
		monsterdefinition.strengths_and_weaknesses = define_3_attributes(0,"undead",true,1,"magic",false,1,"fire, poison",true);
		monsterdefinition.mon_focusonsametarget = 90;
		monsterdefinition.mon_refocusonattacker = 80;
		// The final Add makes this entry position 74, so monstertypes ends with 75 templates. Any
		// later block added after this one would take position 75 and leave every earlier position
		// unchanged.
		monstertypes.Add(monsterdefinition);
		//------------------
	}
}
