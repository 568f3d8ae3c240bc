/*
 * Holds NPC records grouped by map and a table of guild definitions, and answers lookups into
 * both. An NPC is addressed by a map index and an id within that map. max_NPCid_in_map gives the
 * highest usable id, and give_NPC returns the record itself. Both log an error rather than throw
 * when the map or NPC index is past the end. initiate_guild_data rebuilds the guild table from
 * scratch, filling one guildclass for each key from 9 to 18 with join requirements, quest text, an
 * insignia reward and skill and spell gains.
 */
using UnityEngine;
using System.Collections.Generic;
using SpriteTile;



public partial class NPCReferencer : MonoBehaviour {

	
	
	/// <summary>
	/// Fallback that give_NPC hands back whenever the requested map or NPC index is past the end,
	/// so callers get this object instead of an exception for out-of-range ids.
	/// </summary>
	private NPCclass dummy;
	
	
	/// <summary>
	/// The outer index is the map id and the inner index is the NPC id, so NPC n of map m lives at
	/// [m][n] and valid NPC ids in a map run densely from 0 to that inner list's Count - 1.
	/// </summary>
	[HideInInspector]
	private List<List<NPCclass>> NPC_data_by_map = new List<List<NPCclass>>();
					 // this is the main NPC data structure by map

	[HideInInspector]
	public Dictionary<int, guildclass> guild_data = new Dictionary<int, guildclass>(); // 9,19 is the index

	
	// main NPC using function
	public int max_NPCid_in_map(int cmap){
		// The bounds check only guards the upper end: a negative cmap passes it and reaches the
		// list indexer, which throws. With 3 maps loaded, cmap 2 with 4 NPCs returns 3, and a map
		// with an empty list returns -1.
		if(NPC_data_by_map.Count > cmap)
			return NPC_data_by_map[cmap].Count - 1;
		else Debug.LogError("mapid "+cmap+" not initiated in terms of NPC data! count is: "+NPC_data_by_map.Count);
		// Reached only after the error is logged, so an uninitialised map yields 0, the same value
		// a map holding exactly one NPC returns; callers cannot tell the two apart by the result
		// alone.
		return 0;
	}
	/// <summary>
	/// Validates in two stages, map first and NPC second, so each failure logs a message naming the
	/// level that was missing; only when both checks pass is the stored record returned.
	/// </summary>
	public NPCclass give_NPC(int cmap, int npcid){
		// Starts false so any failed check leaves it unset and the method falls through to the
		// fallback.
		bool NPCexists = false;
		if(NPC_data_by_map.Count > cmap){
			// Only evaluated once the map index is known to exist, so the inner list access here
			// cannot go past the outer list. Example: map 1 holding 5 NPCs with npcid 5 fails this
			// test and logs the NPC error.
			if(NPC_data_by_map[cmap].Count > npcid)
				NPCexists = true;
			else Debug.LogError("NPCid "+npcid+" in mapid "+cmap+" not initiated in terms of NPC data!");
		}
		else Debug.LogError("mapid "+cmap+" not initiated in terms of NPC data!");

		// As with max_NPCid_in_map, negative ids pass both checks above and fail here at the list
		// indexer rather than returning the fallback.
		if(NPCexists)
			return NPC_data_by_map[cmap][npcid];
		else return dummy;
	}
	//// main NPC using function END


	
	
	
	// guild related
	void initiate_guild_data(){
		// Replaces the dictionary outright, so any entries stored before this call are discarded,
		// and repeated calls leave exactly the ten entries built below.
		guild_data = new Dictionary<int, guildclass>();
		
		
		// Each guild follows the same pattern: a fresh guildclass gets its own new lists, so
		// editing one guild's gains never touches another's, and it is stored under a key equal to
		// its classid.
		guildclass tempguild = new guildclass();
		// A class id may appear in several guilds' lists, for example 0 here and in keys 10 and
		// 11, so looking up guilds by class can match more than one entry.
		tempguild.classes_that_can_change = create_intlist(new int[3]{0,1,2});
		tempguild.classid = 9;
		tempguild.guildheader = "GUILD OF WARRIORS";
		tempguild.guildinfotext = "As a warrior, you will retain a broad spectrum of weapon and armor options: using shields, or two-handed weapons, or even ranged weapons.  You can focus on fast and light combat, or heavy armor and defensive skill buffs.  The choice for those who like choices.";
		tempguild.quest_drawnmap_given = 1;
		tempguild.guildquest_picid = 0;
		tempguild.questname = "ice demon";
		tempguild.questinfotext = "Find and defeat an ice demon in the white forest in the icy valley <see map>.";
		// Every insignia in this table ends with an "any_small" boost_wish after one or two
		// specific ones; the constructor takes a variable number of them.
		tempguild.insignia_given = new Insignialootclass("warrior", 0, new Insignialootclass.boost_wish(100, "skill", 27, 7, 9), new Insignialootclass.boost_wish(100, "any_small"));
		// The gains lists hold Int2 pairs and are created even when nothing is added, so code
		// reading them sees an empty list rather than null.
		tempguild.skillgains_on_join = new List<Int2>();
		tempguild.skillgains_on_join.Add(new Int2(33,5));
		// Left empty for this guild; keys 9 through 14 add no spell gains.
		tempguild.spellgains_on_join = new List<Int2>();
		// Assigning through the indexer overwrites an existing key instead of throwing as Add
		// would, so a repeated key would silently keep only the later guild.
		guild_data[9] = tempguild;
		
		
		guildclass tempguild2 = new guildclass();
		tempguild2.classes_that_can_change = create_intlist(new int[1]{0});
		tempguild2.classid = 10;
		tempguild2.guildheader = "GUILD OF KNIGHTS";
		tempguild2.guildinfotext = "As a knight, you will most always fight with a 2-handed blade, but you can also be an expert with a shield and one-handed blade or blunt weapons. You know powerful defensive and offensive skills, at proficiency levels others may never reach.";
		tempguild2.quest_drawnmap_given = 3;
		tempguild2.guildquest_picid = 2;
		tempguild2.questname = "dragon";
		tempguild2.questinfotext = "Slay a MATURE dragon (not young, not too powerful), and make sure not to venure too far into the dragons' den. <see map to find it>.";
		tempguild2.insignia_given = new Insignialootclass("knight", 0, new Insignialootclass.boost_wish(100, "skill", 3, 12, 14), new Insignialootclass.boost_wish(100, "any_small"));
		tempguild2.skillgains_on_join = new List<Int2>();
		tempguild2.skillgains_on_join.Add(new Int2(26,10));
		tempguild2.spellgains_on_join = new List<Int2>();
		guild_data[10] = tempguild2;
		
		guildclass tempguild2a = new guildclass();
		// Two starting classes, 0 and 5, may join this guild; class 5 also appears in key 15's
		// list.
		tempguild2a.classes_that_can_change = create_intlist(new int[]{0,5});
		tempguild2a.classid = 11;
		tempguild2a.guildheader = "GUILD OF SAMURAI"; //unshown
		tempguild2a.guildinfotext = "As a samurai, you will combine the skills of war (harden up, certain 2-handed blades) with the skills of  combat tactics (shadow shift, determination, nimble, no escape). And a samurai never dishonours his master by fleeing from a battle.";
		tempguild2a.quest_drawnmap_given = -1;
		tempguild2a.guildquest_picid = 5;
		tempguild2a.questname = "Ryld"; //unshown
		tempguild2a.questinfotext = "Put Ryld the dark knight in its place, who has betrayed Lord Aldrich and taken the river city in the south with his mercenaries. The confrontation would be dangerous, but you have to uphold the honor of your master.";
		// One of the guilds whose insignia carries two specific boost_wish entries before the
		// final "any_small" one.
		tempguild2a.insignia_given = new Insignialootclass("samurai", 0, new Insignialootclass.boost_wish(100, "skill", 3, 12, 14), new Insignialootclass.boost_wish(100, "skill", 13, 6, 8), new Insignialootclass.boost_wish(100, "any_small"));
		tempguild2a.skillgains_on_join = new List<Int2>();
		tempguild2a.skillgains_on_join.Add(new Int2(14,10));
		tempguild2a.spellgains_on_join = new List<Int2>();
		// Key 11 is the only guild here that sets item_given; the others leave it and itemspecs at
		// guildclass's defaults.
		tempguild2a.item_given = true;
		// Describes the item handed over on joining, paired with the flag above.
		tempguild2a.itemspecs = new Lootclass(22, "2h blade", "any", "masterwork", "<blank>", "<blank>", "all", 425, 5300, 2);
		guild_data[11] = tempguild2a;
		
		
		
		guildclass tempguild3 = new guildclass();
		tempguild3.classes_that_can_change = create_intlist(new int[1]{1});
		tempguild3.classid = 12;
		tempguild3.guildheader = "GUILD OF BERSERKERS"; //unshown
		tempguild3.guildinfotext = "As a berserker, you will be able to reach far greater proficiency in the true forms of combat: delivering devastating blows with two-handed weapons and bashing and rage skills, while using your will to withstand your opponent's might.  The ultimate goal for any serious brawler.";
		tempguild3.quest_drawnmap_given = -1;
		tempguild3.guildquest_picid = 6;
		tempguild3.questname = "Kratos"; //unshown
		tempguild3.questinfotext = "Defeat Kratos the evil spirit of the mountain.  He is tough as metal, hurls lightning and is near immune to many types of attacks.";
		tempguild3.insignia_given = new Insignialootclass("berserker", 0, new Insignialootclass.boost_wish(100, "skill", 19, 5, 7), new Insignialootclass.boost_wish(100, "any_small"));
		tempguild3.skillgains_on_join = new List<Int2>();
		tempguild3.skillgains_on_join.Add(new Int2(34,10));
		tempguild3.spellgains_on_join = new List<Int2>();
		guild_data[12] = tempguild3;
		
		
		guildclass tempguild4 = new guildclass();
		tempguild4.classes_that_can_change = create_intlist(new int[1]{3});
		tempguild4.classid = 13;
		tempguild4.guildheader = "GUILD OF MARKSMEN"; //unshown
		tempguild4.guildinfotext = "As a marksman, you become so devoted to the art of ranged weapons that you surpass the skill level of any other class, launching powerful attacks with supreme precision.  A very specialised profession, but with a clear advantage in certain situations.";
		tempguild4.quest_drawnmap_given = -1;
		tempguild4.guildquest_picid = 7;
		tempguild4.questname = "Deluon"; //unshown
		tempguild4.questinfotext = "Defeat Deluon the evil tree spirit, south west of the forest.";
		tempguild4.insignia_given = new Insignialootclass("marksman", 0, new Insignialootclass.boost_wish(100, "skill", 8, 10, 12), new Insignialootclass.boost_wish(100, "any_small"));
		tempguild4.skillgains_on_join = new List<Int2>();
		tempguild4.skillgains_on_join.Add(new Int2(8,10));
		tempguild4.spellgains_on_join = new List<Int2>();
		guild_data[13] = tempguild4;
		
		
		
		guildclass tempguild5 = new guildclass();
		tempguild5.classes_that_can_change = create_intlist(new int[1]{4});
		tempguild5.classid = 14;
		tempguild5.guildheader = "GUILD OF ASSASSINS"; //unshown
		tempguild5.guildinfotext = "As an assassin, you progress to unique capabilities relating to deadliness and stealth: critical hits, poisoned attacks shadow shift teleportation, boosting flanking bonusses while negating the ones targetting you. Also keeping up the common thievery trades like picking locks.";
		tempguild5.quest_drawnmap_given = -1;
		tempguild5.guildquest_picid = 4;
		tempguild5.questname = "kill score"; //unshown
		// Trailing line breaks are part of the stored text, so wherever it is displayed it ends
		// with blank lines.
		tempguild5.questinfotext = "Kill at least one each from 40 different types of opponents.\n\n";
		tempguild5.insignia_given = new Insignialootclass("assassin", 0, new Insignialootclass.boost_wish(100, "skill", 38, 10, 12), new Insignialootclass.boost_wish(100, "any_small"));
		tempguild5.skillgains_on_join = new List<Int2>();
		tempguild5.skillgains_on_join.Add(new Int2(38,5));
		// Unlike most guilds, this one grants two skill gains on joining.
		tempguild5.skillgains_on_join.Add(new Int2(14,5));
		tempguild5.spellgains_on_join = new List<Int2>();
		guild_data[14] = tempguild5;

		
		
		
		
		guildclass tempguild6a = new guildclass();
		// Shares class 6 with key 16, so a member of that class qualifies for both the priest and
		// exorcist entries.
		tempguild6a.classes_that_can_change = create_intlist(new int[2]{5,6});
		tempguild6a.classid = 15;
		tempguild6a.guildheader = "GUILD OF PRIESTS"; //unshown
		tempguild6a.guildinfotext = "As a priest, you devote yourself to be aiding those in need. You provide healing and even revive the dead, but also holy support for the fighting companions.";
		tempguild6a.quest_drawnmap_given = 4;
		tempguild6a.guildquest_picid = 3;
		tempguild6a.questname = "retrieve book"; //unshown
		tempguild6a.questinfotext = "Retrieve the FIRE BALL spellbook from the ember orc king. His cave can be visually distinguished from the others as he tends to put up skulls at the entrance. <check map>";
		tempguild6a.insignia_given = new Insignialootclass("priest", 0, new Insignialootclass.boost_wish(100, "spell", 47, 6, 8), new Insignialootclass.boost_wish(100, "any_small"));
		tempguild6a.skillgains_on_join = new List<Int2>();
		tempguild6a.skillgains_on_join.Add(new Int2(17,5));
		tempguild6a.spellgains_on_join = new List<Int2>();
		// Spell gains start at key 15; the priest, exorcist, geomancer and wizard entries each add
		// two.
		tempguild6a.spellgains_on_join.Add(new Int2(47,5));
		tempguild6a.spellgains_on_join.Add(new Int2(48,5));
		guild_data[15] = tempguild6a;
		
		

		guildclass tempguild6b = new guildclass();
		tempguild6b.classes_that_can_change = create_intlist(new int[1]{6});
		tempguild6b.classid = 16;	
		tempguild6b.guildheader = "GUILD OF EXORCISTS"; //unshown
		tempguild6b.guildinfotext = "As an exorcist, you are destined to fight the forces of evil using specialised magic, skills and also directly with weapons.";
		tempguild6b.quest_drawnmap_given = -1;
		tempguild6b.guildquest_picid = 9;
		tempguild6b.questname = "ghouls"; //unshown
		tempguild6b.questinfotext = "Defeat 10 ghouls in the battlefields below the church.";
		tempguild6b.insignia_given = new Insignialootclass("exorcist", 0, new Insignialootclass.boost_wish(100, "skill", 18, 6, 8), new Insignialootclass.boost_wish(100, "any_small"));
		tempguild6b.skillgains_on_join = new List<Int2>();
		tempguild6b.skillgains_on_join.Add(new Int2(18,5));
		tempguild6b.spellgains_on_join = new List<Int2>();
		tempguild6b.spellgains_on_join.Add(new Int2(21,5));
		tempguild6b.spellgains_on_join.Add(new Int2(22,5));
		guild_data[16] = tempguild6b;

		
		
		

		
		guildclass tempguild7 = new guildclass();
		tempguild7.classes_that_can_change = create_intlist(new int[1]{8}); // met woodsman
		tempguild7.classid = 17;
		tempguild7.guildheader = "GUILD OF GEOMANCERS"; 
		tempguild7.guildinfotext = "As a geomancer, you have access to a wide range of elemental powers, and unlike druids you can reach significant levels of magic lore to enhance your knowledge via spellbooks.";
		tempguild7.quest_drawnmap_given = -1;
		tempguild7.guildquest_picid = 8;
		tempguild7.questname = "blessings"; //unshown
		tempguild7.questinfotext = "Find at least 6 stone monuments across the lands and invoke their blessing by looking at their carvings.";
		// The insignia carries two spell boost_wish entries before the "any_small" one.
		tempguild7.insignia_given = new Insignialootclass("geomancer", 0, new Insignialootclass.boost_wish(100, "spell", 16, 3, 5), new Insignialootclass.boost_wish(100, "spell", 38, 3, 5), new Insignialootclass.boost_wish(100, "any_small"));
		tempguild7.skillgains_on_join = new List<Int2>();
		tempguild7.skillgains_on_join.Add(new Int2(21,5));
		tempguild7.spellgains_on_join = new List<Int2>();
		tempguild7.spellgains_on_join.Add(new Int2(19,5));
		tempguild7.spellgains_on_join.Add(new Int2(42,5));
		guild_data[17] = tempguild7;
		
		
		
		guildclass tempguild8 = new guildclass();
		tempguild8.classes_that_can_change = create_intlist(new int[]{7});  // met farmer
		tempguild8.classid = 18;
		tempguild8.guildheader = "GUILD OF WIZARDS"; //unshown
		tempguild8.guildinfotext = "As a wizard, you will focus almost entirely on magic lore and passive as well as aggressive spells that aid you in your quest for ever greater knowledge.  A wizard can wield a potent staff, however does not really entertain any form of physical combat, nor does he try to wear significant armor.";
		tempguild8.quest_drawnmap_given = 2;
		tempguild8.guildquest_picid = 1;
		tempguild8.questname = "master floaters"; //unshown
		tempguild8.questinfotext = "Find and defeat three master floaters deep in their abyss <see map>.";
		// The only insignia here whose first boost_wish is of type "random" rather than "skill" or
		// "spell".
		tempguild8.insignia_given = new Insignialootclass("wizard", 0, new Insignialootclass.boost_wish(100, "random", 27, 7, 9), new Insignialootclass.boost_wish(100, "any_small"));
		// Created empty and never filled, so joining this guild grants spells only.
		tempguild8.skillgains_on_join = new List<Int2>();
		tempguild8.spellgains_on_join = new List<Int2>();
		tempguild8.spellgains_on_join.Add(new Int2(17,5));
		tempguild8.spellgains_on_join.Add(new Int2(34,5));
		guild_data[18] = tempguild8;
		
	}
	//// guild interaction END
	
	
	
}
