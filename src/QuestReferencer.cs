using UnityEngine;
using System.Collections.Generic;
using SpriteTile;

/// <summary>
/// Holds every quest of the game. The quest id is the index into quest_data, and the same index is
/// used by Partyclass.queststatus and questtimestamp. Quests are added in id order, with no gaps.
/// </summary>
public class QuestReferencer : MonoBehaviour {

	[HideInInspector]
	public List<questclass> quest_data = new List<questclass>(); // index = quest id

	public class questclass {
		public string questname; // shown in upper case in the quest popups; guild quests are looked up by it
		public string questnarrative; // the task text of the party log
		public bool displayed_in_partylog; // false for hidden bookkeeping quests (no popups, not listed)
		public Int2 origin_npc; // x = map id, y = NPC id of the one the log names as quest giver

		// Fulfilment, checked by Partyclass.check_common_questtrackers while the quest is open. Every
		// kind whose flag is set must be met, and at least one flag must be set for the check to act.
		public bool needs_mapentry_to_fulfil;
		public List<int> mapentries_needed; // map ids that all must have been entered
		public bool needs_NPC_to_be_talkedto;
		public List<Int2> NPCs_needed; // (map id, NPC id) pairs that all must have been talked to
		public bool needs_monsterkillcount_to_fulfil;
		public List<Int2> monsterkillcounts; // x = monster type id, y = kills needed of that type

		public List<string> keys_given; // "MAPxKEY", handed over when the quest opens

		// reward, handed out by whoever rewards the quest (see what_is_gold_and_exp_gain_from_quest_reward)
		public int reward_gold;
		public int reward_exp_each;

		public questclass(string name, string narrative, bool in_partylog, int origin_mapid, int origin_npcid, int gold, int exp_each) {
			questname = string.Empty + name;
			questnarrative = string.Empty + narrative;
			displayed_in_partylog = in_partylog;
			origin_npc = new Int2(origin_mapid, origin_npcid);
			needs_mapentry_to_fulfil = false;
			mapentries_needed = new List<int>();
			needs_NPC_to_be_talkedto = false;
			NPCs_needed = new List<Int2>();
			needs_monsterkillcount_to_fulfil = false;
			monsterkillcounts = new List<Int2>();
			keys_given = new List<string>();
			reward_gold = gold;
			reward_exp_each = exp_each;
		}
	}


	/// <summary>
	/// Returns [0] = gold for the party and [1] = experience for each hero. An unknown id logs an
	/// error and gives nothing.
	/// </summary>
	public List<int> what_is_gold_and_exp_gain_from_quest_reward(int questid) {
		List<int> gain = new List<int>();
		if (questid > -1 && questid < quest_data.Count) {
			gain.Add(quest_data[questid].reward_gold);
			gain.Add(quest_data[questid].reward_exp_each);
		} else {
			Debug.LogError("reward asked for unknown quest id: " + questid);
			gain.Add(0);
			gain.Add(0);
		}
		return gain;
	}

	/// <summary>
	/// Quest id of the first quest with exactly this name, -1 if there is none (the callers log it).
	/// </summary>
	public int what_is_index_of_questname(string questname) {
		for (int i = 0; i < quest_data.Count; i++) {
			if (quest_data[i].questname.Equals(questname)) {
				return i;
			}
		}
		return -1;
	}


	//------------------------------------------------------------------------------------------------
	// quest data

	// who the party log names as the giver of a quest: the NPC ids of map 0 (NPCReferencer)
	const int TRAINER = 1;
	const int WARRIOR_GUILDMASTER = 2;
	const int CHRONICLER = 3; // gives the BRACYA quests and writes down all other deeds of the party
	const int DRUID_ELDER = 0; // NPC id of Ysolde on map 32, leader of the GUILD OF GEOMANCERS

	public void initiate_my_stuff() {
		quest_data = new List<questclass>();
		questclass q;

		// 0: the start quest of BRACYA (map 0): Elda sends the party to Garrick, fulfilled by talking to him.
		q = new_quest(0, "Garrick's message", "Elda, the chronicler of BRACYA, asked you to deliver a message to Garrick, the trainer of BRACYA. Talk to him, then return to Elda.", true, 0, CHRONICLER, 100, 50);
		add_NPC_condition(q, 0, TRAINER);
		// 1: fulfilled by entering map 2, the shelter where a fallen party wakes up again.
		q = new_quest(1, "the shelter", "Elda told you of the SHELTER, where fallen adventurers wake up again. Find it while you are still alive, then tell Elda.", true, 0, CHRONICLER, 150, 80);
		add_mapentry_condition(q, 2);
		// 2: fulfilled by killing three wolves (monster type 0).
		q = new_quest(2, "wolves", "Wolves attack travellers in the hills around BRACYA. Elda asked you to kill three of them and come back to her.", true, 0, CHRONICLER, 200, 60);
		add_killcount_condition(q, 0, 3);

		add_unused_quests(9);

		// 10-12: where the party last fell (Partyclass.register_circumstances_of_partydeath sets one to fulfilled)
		new_quest(10, "fallen on the surface", "The party fell and woke up in the SHELTER.", false, 0, CHRONICLER, 0, 0);
		new_quest(11, "fallen in the first chaos rift", "The party fell in the chaos rift and woke up in the SHELTER.", false, 0, CHRONICLER, 0, 0);
		new_quest(12, "fallen in the chaos rift", "The party fell in the chaos rift and woke up in the SHELTER.", false, 0, CHRONICLER, 0, 0);

		// 13-20: guild quests, looked up by the questname of guild_data (NPCReferencer). Guilds
		// without a guild master in the NPC data name the chronicler as origin.
		q = new_quest(13, "ice demon", "Find and defeat an ice demon in the white forest in the icy valley.", true, 0, WARRIOR_GUILDMASTER, 1500, 800);
		add_killcount_condition(q, 35, 1); // ICE DEMON
		q = new_quest(14, "dragon", "Slay a MATURE dragon (not young, not too powerful), and make sure not to venture too far into the dragons' den.", true, 0, CHRONICLER, 5000, 3000);
		add_killcount_condition(q, 46, 1); // MATURE DRAGON
		q = new_quest(15, "Ryld", "Put Ryld the dark knight in his place, who has betrayed Lord Aldrich and taken the river city in the south with his mercenaries.", true, 0, CHRONICLER, 4000, 2500);
		add_killcount_condition(q, 54, 1); // RYLD
		q = new_quest(16, "Kratos", "Defeat Kratos the evil spirit of the mountain. He is tough as metal, hurls lightning and is near immune to many types of attacks.", true, 0, CHRONICLER, 6000, 4000);
		add_killcount_condition(q, 71, 1); // KRATOS
		q = new_quest(17, "Deluon", "Defeat Deluon the evil tree spirit, south west of the forest.", true, 0, CHRONICLER, 2500, 1500);
		add_killcount_condition(q, 57, 1); // DELUON
		q = new_quest(18, "retrieve book", "Retrieve the FIRE BALL spellbook from the ember orc king. His cave can be told apart from the others by the skulls at its entrance.", true, 0, CHRONICLER, 2500, 1500);
		add_killcount_condition(q, 60, 1); // EMBER ORC KING, who carries the book
		q = new_quest(19, "ghouls", "Defeat 10 ghouls in the battlefields below the church.", true, 0, CHRONICLER, 2000, 1200);
		add_killcount_condition(q, 63, 10); // GHOUL
		q = new_quest(20, "master floaters", "Find and defeat three master floaters deep in their abyss.", true, 0, CHRONICLER, 4000, 2500);
		add_killcount_condition(q, 52, 3); // MASTER FLOATER

		add_unused_quests(27);
		// 28: guild quest "kill score", fulfilled by Partyclass once 40 monster types were killed.
		new_quest(28, "kill score", "Kill at least one each from 40 different types of opponents.", true, 0, CHRONICLER, 3000, 2000);

		add_unused_quests(31);
		// 32: Kratos' heart, opened with 34-36 when the chest on map 59 is found; Partyclass rewards it
		// (350 experience each) once 34, 35 and 36 are fulfilled. 34-36 are the three powers of the
		// heart the warp panel shows: learned in the SHELTER (map 2, Parnosz), in the first chaos
		// rift (map 27, Zalaan) and from Ysolde, the druids' elder (map 32, NPC 0).
		new_quest(32, "Kratos' heart", "You found Kratos' heart, an odd-shaped blue object full of power. Find those who can teach you its powers: Zalaan, Parnosz and the druids.", true, 0, CHRONICLER, 0, 350);
		add_unused_quests(33);
		q = new_quest(34, "power of Parnosz", "Learn from Parnosz how to use Kratos' heart.", false, 0, CHRONICLER, 0, 200);
		add_mapentry_condition(q, 2);
		q = new_quest(35, "power of Zalaan", "Learn from Zalaan how to use Kratos' heart.", false, 0, CHRONICLER, 0, 200);
		add_mapentry_condition(q, 27);
		q = new_quest(36, "power of the druids", "Learn from the druids how to use Kratos' heart.", false, 0, CHRONICLER, 0, 200);
		add_NPC_condition(q, 32, DRUID_ELDER);

		add_unused_quests(38);
		// 39: guild quest "blessings" of Ysolde (map 32), fulfilled by Partyclass once more than 5 of 40-51 are fulfilled.
		new_quest(39, "blessings", "Find at least 6 stone monuments across the lands and invoke their blessing by looking at their carvings.", true, 32, DRUID_ELDER, 3000, 2000);
		// 40-51: one per monument (39 + monument number), fulfilled when its carvings are read.
		List<string> monuments = new List<string> { "DRUID'S COVE", "ICY VALLEY - FOREST", "MOUNTAIN PATH (SOUTH)", "VALLEY NORTH (EAST)", "VALLEY NORTH (NORTHWEST)", "BRACYA (SNOWY MOUNTAINS)", "BRACYA (BROWN MOUNTAINS)", "OUTLAW CAMP", "ABYSS", "PATH TO DRAGONS", "ICY VALLEY (ISOLATED)", "RIVER CITY" };
		for (int m = 0; m < monuments.Count; m++) {
			new_quest(40 + m, "monument: " + monuments[m], "Invoke the blessing of the monument at " + monuments[m] + ".", false, 0, CHRONICLER, 0, 0);
		}

		add_unused_quests(53);
		// 54: Daklos has agreed to go peacefully (needed to hand over a geomancer crystal for him).
		new_quest(54, "Daklos", "Convince Daklos to go peacefully.", true, 0, CHRONICLER, 0, 500);
		add_unused_quests(55);
		// 56-58: tunnel systems bought in dialogue (VASTNESS, LAIR, DEPTH); fulfilled = its gates are open.
		new_quest(56, "tunnels: VASTNESS", "The gates to a vast tunnel system are open for you.", false, 0, CHRONICLER, 0, 0);
		new_quest(57, "tunnels: LAIR", "The gates to a lair are open for you.", false, 0, CHRONICLER, 0, 0);
		new_quest(58, "tunnels: DEPTH", "The gates to the depths are open for you.", false, 0, CHRONICLER, 0, 0);
	}

	/// <summary>
	/// Adds a quest with no fulfilment conditions yet. The id must be the next free index, as ids are
	/// list positions.
	/// </summary>
	questclass new_quest(int questid, string name, string narrative, bool in_partylog, int origin_mapid, int origin_npcid, int gold, int exp_each) {
		questclass q = new questclass(name, narrative, in_partylog, origin_mapid, origin_npcid, gold, exp_each);
		quest_data.Add(q);
		return q;
	}

	/// <summary>
	/// Fills the ids up to and including last_id with hidden quests that nothing opens.
	/// </summary>
	void add_unused_quests(int last_id) {
		while (quest_data.Count <= last_id) {
			new_quest(quest_data.Count, "unused quest " + quest_data.Count, string.Empty, false, 0, CHRONICLER, 0, 0);
		}
	}

	void add_mapentry_condition(questclass q, params int[] mapids) {
		q.needs_mapentry_to_fulfil = true;
		foreach (int m in mapids) {
			q.mapentries_needed.Add(m);
		}
	}

	void add_NPC_condition(questclass q, int mapid, int npcid) {
		q.needs_NPC_to_be_talkedto = true;
		q.NPCs_needed.Add(new Int2(mapid, npcid));
	}

	void add_killcount_condition(questclass q, int monstertype, int kills) {
		q.needs_monsterkillcount_to_fulfil = true;
		q.monsterkillcounts.Add(new Int2(monstertype, kills));
	}
}
