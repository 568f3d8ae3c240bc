using UnityEngine;
using System.Collections.Generic;
using SpriteTile;

/// <summary>
/// The NPC catalogue: one list of NPCs per map id, and the NPC id is the index in that list. On the
/// map, an NPC is a tile on layer 9 whose trigger value is this NPC id.
/// </summary>
public partial class NPCReferencer : MonoBehaviour {

	const int number_of_maps = 100; // map ids 0..99, as in MapData

	public void initiate_my_stuff() {
		NPC_data_by_map = new List<List<NPCclass>>();
		for (int m = 0; m < number_of_maps; m++) {
			NPC_data_by_map.Add(new List<NPCclass>());
		}
		// what give_NPC hands back, after logging, for an unknown map or NPC id
		dummy = new_NPC("UNKNOWN", "someone you cannot make out", -1, 0);

		set_map0_NPCs();
		add_NPC(32, 0, set_druid_Ysolde());

		initiate_guild_data();
	}

	List<int> create_intlist(params int[] l) {
		List<int> mylist = new List<int>();
		foreach (int i in l) {
			mylist.Add(i);
		}
		return mylist;
	}

	/// <summary>
	/// A new NPC with every list empty, no shop, no training and no guild; the set_ methods fill in
	/// what the NPC offers.
	/// </summary>
	NPCclass new_NPC(string displayname, string appearance, int picid, int mood) {
		NPCclass npc = new NPCclass();
		npc.displayname = string.Empty + displayname;
		npc.appearance_if_never_spoken_to = string.Empty + appearance;
		npc.NPCpicid = picid;
		npc.happinessdisplayed = mood; // index into ImageReferencer.mood_pics: 0 happy, 1 calm, 2 grumpy
		npc.following_which_leader = -1;
		npc.goodbye_happy = "Farewell.";
		npc.goodbye_angry = "Go away.";
		npc.topics = new List<NPCclass.topic>();
		npc.dontknow_topic_text = "I know nothing about ";
		npc.dontknow_person_text = "I have never heard of ";
		npc.quest_impacts_and_triggers = new List<NPCclass.quest_impact>();
		npc.any_trainer_capabilities = new List<NPCclass.trainerstats>();
		npc.leader_for_a_guild = -1;
		npc.shop_specs = new NPCclass.shopstats(); // shop_active false
		return npc;
	}

	/// <summary>
	/// Appends the NPC to the map's list; its NPC id is its position there.
	/// </summary>
	void add_NPC(int mapid, int npcid, NPCclass npc) {
		NPC_data_by_map[mapid].Add(npc);
	}

	/// <summary>
	/// An answer that starts, rewards or follows up on a quest, for a topic already in the NPC's
	/// topics. Impacts are checked in list order against the quest status of the moment, so the
	/// later steps of a quest must come first.
	/// </summary>
	NPCclass.quest_impact new_quest_impact(NPCclass npc, string trigger, string text_to_show) {
		NPCclass.quest_impact qi = new NPCclass.quest_impact(trigger, false);
		qi.overriding_text_to_show = string.Empty + text_to_show;
		npc.quest_impacts_and_triggers.Add(qi);
		return qi;
	}

	/// <summary>
	/// The three steps of a quest that one topic of the giver handles: given and rewarded (text
	/// only), fulfilled (reward it), not yet given (start it). The topic's own text answers while
	/// the quest is open and not yet fulfilled.
	/// </summary>
	NPCclass.quest_impact add_quest_by_topic(NPCclass npc, string topictag, int questid, string text_when_rewarded, string text_on_reward) {
		NPCclass.quest_impact done = new_quest_impact(npc, topictag, text_when_rewarded);
		done.quests_that_are_requirements_to_be_rewarded.Add(questid);

		NPCclass.quest_impact reward = new_quest_impact(npc, topictag, text_on_reward);
		reward.quests_that_are_requirements_to_be_completed_but_unrewarded.Add(questid);
		reward.quests_this_rewards.Add(questid);

		NPCclass.quest_impact start = new_quest_impact(npc, topictag, string.Empty);
		start.quests_that_are_requirements_to_be_ungiven.Add(questid);
		start.quests_this_starts.Add(questid);
		return reward;
	}


	//------------------------------------------------------------------------------------------------
	// map 0: BRACYA, where the party starts (137,73)

	void set_map0_NPCs() {
		add_NPC(0, 0, set_trader_Olwen());
		add_NPC(0, 1, set_trainer_Garrick());
		add_NPC(0, 2, set_guildmaster_Brannoc());
		add_NPC(0, 3, set_chronicler_Elda());
		add_NPC(0, 4, set_tunnelfinder_Hybwar());
	}

	NPCclass set_trader_Olwen() {
		NPCclass npc = new_NPC("Olwen", "a trader behind a stall full of weapons and armor", 0, 0);
		npc.topics.Add(new NPCclass.topic("hellonew", 0, true, "Welcome to BRACYA, travellers! I am Olwen. If you need weapons or armor, you have come to the right stall."));
		npc.topics.Add(new NPCclass.topic("hello", 0, true, "Ah, you again. Have a look, I got new wares since you were last here."));
		npc.topics.Add(new NPCclass.topic("job", 0, false, "I trade in weapons and armor, and I buy what you bring back from your journeys. Unidentified things I can look at for a fee. Just have a look at my wares."));
		npc.topics.Add(new NPCclass.topic("evil forces", 2, false, "Business is bad since the evil forces stir in these lands. Fewer travellers dare the roads to BRACYA."));
		npc.dontknow_topic_text = "Sorry, I only know about my wares, not about ";
		npc.dontknow_person_text = "Never heard of ";

		NPCclass.shopstats shop = new NPCclass.shopstats();
		shop.shop_active = true;
		shop.picid = 0;
		shop.displayname = "OLWEN'S STALL";
		shop.description = "WEAPONS AND ARMOR";
		shop.alignment = "all";
		shop.time_for_one_item_to_disappear = 40; // game time units: 280 make a day
		shop.size_of_shopstock = 12;
		shop.general_sale_pricelevel = 100; // percent of the item price the party pays
		shop.general_buy_pricelevel = 40; // percents of the item price the party gets
		shop.junk_buy_pricelevel = 10;
		shop.premium_buy_pricelevel = 60;
		shop.prohibit_buy = false;
		shop.prohibit_sell = false;
		shop.notjunk_itemclasses = new List<string> { "1h blade", "2h blade", "1h blunt", "2h blunt", "2h axe", "ranged", "staff", "shield", "armor", "cape", "helm", "gloves", "belt", "boots" };
		shop.premium_conditions = new List<string> { "masterwork", "expert", "perfect", "supreme" };
		shop.premium_prefix = new List<string>();
		shop.premium_suffix = new List<string>();
		shop.is_this_insignia_shop = false;
		shop.itemvariants = new List<Lootclass>();
		shop.itemvariants.Add(new Lootclass(-1, "melee weapons", "any", "good", "random", "random", "all", 10, 1500, 40));
		shop.itemvariants.Add(new Lootclass(-1, "ranged", "any", "good", "random", "random", "all", 10, 1500, 15));
		shop.itemvariants.Add(new Lootclass(-1, "staff", "any", "good", "random", "random", "all", 10, 1500, 10));
		shop.itemvariants.Add(new Lootclass(-1, "all armor", "any", "good", "random", "random", "all", 10, 1500, 35));
		shop.insigniavariants = new List<Insignialootclass>();
		shop.message_out_of_money = "You don't have enough gold for that, friend.";
		shop.message_thankyou_for_purchase = "A fine choice! Take good care of it.";
		shop.message_accepting_sale_to_him = "I'll take it. Here is your gold.";
		shop.message_when_identifying = "Let me have a closer look at this...";
		shop.unid_pricelevel = 20;
		shop.cursed_pricelevel = 5;
		shop.to_id_pricelevel = 30;
		shop.id_able_itemclasses = new List<string> { "1h blade", "2h blade", "1h blunt", "2h blunt", "2h axe", "ranged", "staff", "shield", "armor", "cape", "helm", "gloves", "belt", "boots" };
		npc.shop_specs = shop;
		return npc;
	}

	NPCclass set_trainer_Garrick() {
		NPCclass npc = new_NPC("Garrick", "a scarred man watching some youngsters at their exercises", 1, 1);
		NPCclass.topic t = new NPCclass.topic("hellonew", 0, true, "Hah! New blood. I am Garrick. I train those who want to survive out there.");
		t.add_followon("Elda", 3);
		npc.topics.Add(t);
		npc.topics.Add(new NPCclass.topic("hello", 0, true, "Back for more training? Good. Sweat now, bleed less later."));
		npc.topics.Add(new NPCclass.topic("job", 0, false, "I train fighters to handle a blade, to dodge blows and to search their surroundings. Some tricks, like picking locks, I only teach to friends of my friends."));
		npc.topics.Add(new NPCclass.topic("Elda", 3, false, "Elda, the chronicler? She writes down everything that happens in BRACYA. If she sent you: fine, I got her message. Tell her so."));
		npc.topics.Add(new NPCclass.topic("evil forces", 2, false, "The beasts in the hills grow bolder every week. Train well before you leave BRACYA."));
		npc.dontknow_topic_text = "Don't waste my time with ";
		npc.dontknow_person_text = "Never met anyone called ";

		// skill 24 evasion, 10 search, 30 lock picking (opened by Elda's reward for quest 0), 2 one-handed
		// blades (up to the first weapon techniques, which need 10)
		npc.any_trainer_capabilities.Add(new NPCclass.trainerstats(24, false, 10, 120));
		npc.any_trainer_capabilities.Add(new NPCclass.trainerstats(10, false, 10, 100));
		npc.any_trainer_capabilities.Add(new NPCclass.trainerstats(30, true, 8, 150));
		npc.any_trainer_capabilities.Add(new NPCclass.trainerstats(2, false, 15, 80));
		return npc;
	}

	NPCclass set_guildmaster_Brannoc() {
		NPCclass npc = new_NPC("Brannoc", "a broad warrior in a worn chain mail, with a sword at his side", 2, 2);
		npc.topics.Add(new NPCclass.topic("hellonew", 0, true, "Stand straight when you talk to me. I am Brannoc, master of the GUILD OF WARRIORS in BRACYA."));
		npc.topics.Add(new NPCclass.topic("hello", 0, true, "Warriors are always welcome here."));
		npc.topics.Add(new NPCclass.topic("job", 0, false, "I lead the GUILD OF WARRIORS. Some of your party may join us, once you have done what the guild asks. Look at the guild to learn more.", "ice demon", 0));
		npc.topics.Add(new NPCclass.topic("ice demon", 0, false, "The task of our guild: find and defeat an ice demon in the white forest in the icy valley. Come back when it is done."));
		npc.topics.Add(new NPCclass.topic("evil forces", 2, false, "Evil forces? Let them come. A warrior fears nothing."));
		npc.dontknow_topic_text = "I have no time for talk about ";
		npc.dontknow_person_text = "I don't know anyone called ";
		npc.leader_for_a_guild = 9; // GUILD OF WARRIORS, guild_data key
		return npc;
	}

	NPCclass set_chronicler_Elda() {
		NPCclass npc = new_NPC("Elda", "an old woman with ink-stained fingers, writing in a thick book", 3, 0);
		npc.topics.Add(new NPCclass.topic("hellonew", 0, true, "Greetings, strangers. I am Elda, I keep the chronicle of BRACYA and write down the deeds of all who pass through."));
		npc.topics.Add(new NPCclass.topic("hello", 0, true, "Welcome back. Any deeds for my chronicle?"));
		NPCclass.topic t = new NPCclass.topic("job", 0, false, "I write the chronicle of BRACYA. And I have tasks for able people: a message to deliver, wolves to hunt, and a place you should know.");
		t.add_three_followons("message", 0, "wolves", 0, "shelter", 0);
		npc.topics.Add(t);
		npc.topics.Add(new NPCclass.topic("message", 0, false, "Garrick, the trainer, does not answer my letters. Please talk to him, and come back to tell me that he got my message.", "Garrick", 3));
		npc.topics.Add(new NPCclass.topic("wolves", 0, false, "Wolves prowl the hills around BRACYA and attack travellers. Kill three of them, then come back, and I will pay you and write it into the chronicle."));
		npc.topics.Add(new NPCclass.topic("shelter", 0, false, "Fallen adventurers wake up again in the SHELTER. Find the place while you are still alive, so you know your way there. Then come back to me."));
		npc.topics.Add(new NPCclass.topic("Garrick", 3, false, "Garrick trains fighters here in BRACYA. A grumpy man, but he knows his trade."));
		npc.topics.Add(new NPCclass.topic("evil forces", 2, false, "For years the chronicle tells of evil forces rising in these lands. Monsters grow bolder, and nobody knows who drives them."));
		npc.topics.Add(new NPCclass.topic("Lord Aldrich", 3, false, "Lord Aldrich rules these lands. But his dark knight Ryld betrayed him and took the river city in the south with his mercenaries.", "Ryld", 3));
		npc.topics.Add(new NPCclass.topic("Ryld", 3, false, "Ryld the dark knight: a traitor to Lord Aldrich, holding the river city in the south with his mercenaries."));
		npc.topics.Add(new NPCclass.topic("Parnosz", 3, false, "Parnosz? A learned man, much older than me. The chronicle mentions him often, but he keeps to himself."));
		npc.dontknow_topic_text = "My chronicle says nothing about ";
		npc.dontknow_person_text = "My chronicle does not know anyone called ";

		// quest 0: fulfilled once Garrick (map 0, NPC 1) was talked to; the reward also opens his lock picking
		// training and hands over key 1 of map 0
		NPCclass.quest_impact reward = add_quest_by_topic(npc, "message", 0,
			"You delivered my message already. Thank you again.",
			"So Garrick got my message at last. Thank you! Take this gold for your trouble, and this old key: it opens the locked door of BRACYA. And Garrick will now teach you to pick locks, I made sure of it.");
		reward.trainskills_unlocked = true;
		reward.trainskills_to_unlock.Add("0x1x30"); // map 0, NPC 1, skill 30
		reward.gives_a_key = true;
		reward.keydata = "0x1"; // map 0, key 1: the door8 at (131,63) of map 0
		// quest 2: three wolves killed
		add_quest_by_topic(npc, "wolves", 2,
			"The hills are a bit safer thanks to you.",
			"Three wolves less in the hills! Here is your reward, and your deed goes into the chronicle.");
		// quest 1: map 2 (SHELTER) entered; the reward also hands over the spellbook BASICS OF MAGIC MISSILE
		// (spell 11, book 1)
		reward = add_quest_by_topic(npc, "shelter", 1,
			"You know the way to the SHELTER now. Let's hope you never need it.",
			"So you found the SHELTER. Good, now you know where you wake up when things go wrong. Here, for your trouble, and an old spellbook from my shelves.");
		reward.gives_spellbooks = true;
		reward.spellbooks_to_give.Add("11x1");
		return npc;
	}

	// He sells the tunnel systems whose entrances are beside him (map 33, 34, 37): each topic's special
	// impact takes the gold, fulfils quest 56, 57 or 58 and has a new system built on the next entry.
	NPCclass set_tunnelfinder_Hybwar() {
		NPCclass npc = new_NPC("Hybwar", "a dusty dwarf with a lantern, leaning on a pickaxe by three dark gates", 5, 1);
		npc.topics.Add(new NPCclass.topic("hellonew", 0, true, "Hybwar is the name. I find tunnel systems, and for a fee I open their gates for you."));
		npc.topics.Add(new NPCclass.topic("hello", 0, true, "Looking for tunnels again?"));
		NPCclass.topic t = new NPCclass.topic("job", 0, false, "I sell the way into three kinds of tunnels: a VASTNESS of gnome tunnels for 5000 gold, an ember orc LAIR for 8000 and the troll DEPTH for 15000. Their gates are next to me.");
		t.add_three_followons("VASTNESS", 0, "LAIR", 0, "DEPTH", 0);
		npc.topics.Add(t);
		foreach (string tunnels in new string[] { "VASTNESS", "LAIR", "DEPTH" }) {
			npc.topics.Add(new NPCclass.topic(tunnels, 0, false, "The " + tunnels + "? A fine choice."));
			new_quest_impact(npc, tunnels, string.Empty).special_impact.Add(tunnels);
		}
		npc.dontknow_topic_text = "Hybwar knows tunnels, not ";
		npc.dontknow_person_text = "Hybwar never dug with anyone called ";
		return npc;
	}

	//------------------------------------------------------------------------------------------------
	// map 32: DRUID'S COVE

	// Talking to her teaches the power of the druids (quest 36); her guild view opens the guild quest
	// "blessings" (quest 39), without which the monuments give no blessing.
	NPCclass set_druid_Ysolde() {
		NPCclass npc = new_NPC("Ysolde", "a woman in a green cloak, kneeling by the old stones", 4, 1);
		npc.topics.Add(new NPCclass.topic("hellonew", 0, true, "I am Ysolde, elder of the druids. These stones hold the old powers of the land. Whoever carries Kratos' heart can travel back to every stone whose carvings he has invoked."));
		npc.topics.Add(new NPCclass.topic("hello", 0, true, "The stones remember you."));
		npc.topics.Add(new NPCclass.topic("job", 0, false, "I tend the stones and lead the GUILD OF GEOMANCERS. Invoke the stones across the lands, and a druid of your party may join us. Look at the guild to learn more."));
		npc.dontknow_topic_text = "The stones say nothing about ";
		npc.dontknow_person_text = "The stones do not know anyone called ";
		npc.leader_for_a_guild = 17; // GUILD OF GEOMANCERS, guild_data key
		return npc;
	}
}
