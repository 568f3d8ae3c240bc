/*
 * Holds the data for one NPC: display texts and goodbyes, chat topics, quest impacts tied to
 * questions, trainer entries, a guild leader value and shop settings. Topics form a conversation
 * graph by naming follow-on topic tags with their categories, and index_of_topic finds a topic by
 * its tag. quest_impact bundles quest requirements, quest state changes and effects such as keys,
 * door changes, spell and skill levels, spellbooks, maps, healing and resurrection under a trigger
 * question. shopstats and trainerstats are plain records.
 */
using System.Collections.Generic;

public class NPCclass {
	public string displayname;
	public string appearance_if_never_spoken_to;
	public int NPCpicid;
	public int happinessdisplayed;
	public int following_which_leader;
	public string goodbye_happy;
	public string goodbye_angry;
	public List<topic> topics;
	
	//==================
	public string dontknow_topic_text;
	public string dontknow_person_text;
	public List<quest_impact> quest_impacts_and_triggers;
	
	public List<trainerstats> any_trainer_capabilities;
	public int leader_for_a_guild;
	public shopstats shop_specs;
	
	/// <summary>
	/// Sets nothing, so topics, the other lists and shop_specs stay null until assigned;
	/// index_of_topic needs topics to be set first.
	/// </summary>
	public NPCclass(){}

	/// <summary>
	/// Scans every topic without stopping early, so when tags repeat the last match wins. It
	/// returns -1 when nothing matches. The string Equals used here is exact and case-sensitive.
	/// </summary>
	public int index_of_topic(string question){
		int relevant_index = -1;
		for(int i = 0; i < topics.Count; i++){
			if(topics[i].topictag.Equals(question)){
				relevant_index = 0+i;
			}
		}
		return relevant_index;
	}
	/// <summary>
	/// flowon_topic_tags and flowon_topic_category are parallel lists: the tag at index i goes with
	/// the category at index i. Every constructor and add_ helper appends to both together to keep
	/// them in step.
	/// </summary>
	public class topic {
		public string topictag;
		public int category;
		public string displaytext;
		public List<string> flowon_topic_tags = new List<string>();
		public List<int> flowon_topic_category = new List<int>();

		/// <summary>
		/// The tag is a single space rather than an empty string, and the display text is a
		/// placeholder.
		/// </summary>
		public topic(){ // blank chatbutton
			topictag = " ";
			category = 0;
			displaytext = "text not defined. please tell the developer";
			flowon_topic_tags = new List<string>();
			flowon_topic_category = new List<int>();
		}
		public topic(string deadend_tag, int deadend_category, bool just_add_JOB, string text){ // a deadend topic AND a standard chatbutton :)
			// Concatenating with string.Empty turns a null argument into an empty string rather
			// than storing null; the 0+ on ints changes nothing.
			topictag = string.Empty + deadend_tag;
			category = 0+deadend_category;
			displaytext = string.Empty + text;
			flowon_topic_tags = new List<string>();
			flowon_topic_category = new List<int>();
			// When set, "job" with category 0 is added before any other follow-on, so it always
			// sits at index 0; the later constructors do the same.
			if(just_add_JOB){
				flowon_topic_tags.Add("job");
				flowon_topic_category.Add(0);
			}
		}
		/// <summary>
		/// Example: tag "name" with just_add_JOB true and follow tag "town" gives the follow-ons
		/// ["job", "town"] with categories [0, follow_cat].
		/// </summary>
		public topic(string tag_with_one_followon, int its_category, bool just_add_JOB, string text, string follow_tag, int follow_cat){ // a standard chatbutton with a single followon :D
			topictag = string.Empty + tag_with_one_followon;
			category = 0 + its_category;
			displaytext = string.Empty + text;
			flowon_topic_tags = new List<string>();
			flowon_topic_category = new List<int>();
			if(just_add_JOB){
				flowon_topic_tags.Add("job");
				flowon_topic_category.Add(0);
			}
			flowon_topic_tags.Add(string.Empty + follow_tag);
			flowon_topic_category.Add(0 + follow_cat);
		}
		
		public topic(string tag_with_two_followons, int its_category, bool just_add_JOB, string text, string follow_tag1, int follow_cat1, string follow_tag2, int follow_cat2){
			// a standard chatbutton with two followons
			topictag = string.Empty + tag_with_two_followons;
			category = 0 + its_category;
			displaytext = string.Empty + text;
			flowon_topic_tags = new List<string>();
			flowon_topic_category = new List<int>();
			if(just_add_JOB){
				flowon_topic_tags.Add("job");
				flowon_topic_category.Add(0);
			}
			flowon_topic_tags.Add(string.Empty + follow_tag1);
			flowon_topic_category.Add(0 + follow_cat1);
			flowon_topic_tags.Add(string.Empty + follow_tag2);
			flowon_topic_category.Add(0 + follow_cat2);
		}
		
		/// <summary>
		/// The add_ helpers append after whatever the constructor put in. They never remove "job"
		/// or earlier follow-ons, and they do not check for duplicates.
		/// </summary>
		public void add_followon(string thetag, int thecategory){
			flowon_topic_tags.Add(string.Empty + thetag);
			flowon_topic_category.Add(0 + thecategory);
		}
		public void add_two_followons(string thetag1, int thecategory1, string thetag2, int thecategory2){
			flowon_topic_tags.Add(string.Empty + thetag1);
			flowon_topic_category.Add(0 + thecategory1);
			flowon_topic_tags.Add(string.Empty + thetag2);
			flowon_topic_category.Add(0 + thecategory2);
		}
		public void add_three_followons(string thetag1, int thecategory1, string thetag2, int thecategory2, string thetag3, int thecategory3){
			flowon_topic_tags.Add(string.Empty + thetag1);
			flowon_topic_category.Add(0 + thecategory1);
			flowon_topic_tags.Add(string.Empty + thetag2);
			flowon_topic_category.Add(0 + thecategory2);
			flowon_topic_tags.Add(string.Empty + thetag3);
			flowon_topic_category.Add(0 + thecategory3);
		}
	}
	//-------------------------------------------------------------------------------------------------------------------
	
	public class quest_impact {
		/// <summary>
		/// The constructor turns every flag off, empties every list, sets resurrect_penalty_xp_perc
		/// to 0 and uses -1 for drawn_map_id_given and item_ID. Only triggerquestion and
		/// must_retrigger_mapentry_tilechanges come from the caller. The quest requirement and
		/// quest change lists have the same names as those in MapClass.mapentry_impact.
		/// </summary>
		public string triggerquestion;
		public bool gives_a_key;
		public string keydata;
		public bool changes_door_locks_without_keys;
		public List<string> doorchanges;
		public bool must_retrigger_mapentry_tilechanges;
		public List<string> extra_topics_proposed;
		public List<int> extra_topics_categories;
		public List<int> quests_that_are_requirements_to_be_ungiven;
		public List<int> quests_that_are_requirements_to_be_open;
		public List<int> quests_that_are_requirements_to_be_completed_but_unrewarded;
		public List<int> quests_that_are_requirements_to_be_rewarded;
		public List<int> quests_that_are_requirements_to_be_UNrewarded;
		public List<int> quests_that_are_requirements_to_be_completed_or_rewarded;
		public List<int> quests_this_starts;
		public List<int> quests_this_completes;
		public List<int> quests_this_rewards;
		public string overriding_text_to_show;
		public bool grants_spelllevel;
		public List<string> spelllevel_granted;
		public bool grants_skilllevel;
		public List<string> skilllevel_granted;

		public bool learns_existence_of_skills;
		public List<int> learns_existence_of_skills_ids;
	
		public bool trainskills_unlocked;
		public List<string> trainskills_to_unlock;
	
		public bool gives_spellbooks;
		public List<string> spellbooks_to_give;

		public bool drawn_map_given;
		public int drawn_map_id_given;
		
		public bool heals_hp;
		public bool resurrects_dead;
		public int resurrect_penalty_xp_perc;
		public List<string> special_impact;
		public bool forget_NPCknown;
		/// <summary>
		/// Has a field initializer and is also set again in the constructor, so it is never null
		/// after construction.
		/// </summary>
		public List<string> NPCs_to_forget = new List<string>();

		public bool item_required;
		public int item_ID;

		public quest_impact(string trigger, bool tilechanges_recompute_needed){
			triggerquestion = string.Empty + trigger;
			gives_a_key = false;
			keydata = string.Empty;
			changes_door_locks_without_keys = false;
			doorchanges = new List<string>();
			extra_topics_proposed = new List<string>();
			extra_topics_categories = new List<int>();
			must_retrigger_mapentry_tilechanges = tilechanges_recompute_needed;
			quests_that_are_requirements_to_be_ungiven = new List<int>();
			quests_that_are_requirements_to_be_open = new List<int>();
			quests_that_are_requirements_to_be_completed_but_unrewarded = new List<int>();
			quests_that_are_requirements_to_be_rewarded = new List<int>();
			quests_that_are_requirements_to_be_UNrewarded = new List<int>();
			quests_that_are_requirements_to_be_completed_or_rewarded = new List<int>();
			quests_this_starts = new List<int>();
			quests_this_completes = new List<int>();
			quests_this_rewards = new List<int>();
			overriding_text_to_show = string.Empty;
			gives_spellbooks = false;
			spellbooks_to_give = new List<string>();

			drawn_map_given = false;
			drawn_map_id_given = -1;

			trainskills_unlocked = false;
			trainskills_to_unlock = new List<string>();
			grants_spelllevel = false;
			spelllevel_granted = new List<string>();
			grants_skilllevel = false;
			skilllevel_granted = new List<string>();
			learns_existence_of_skills = false;
			learns_existence_of_skills_ids = new List<int>();
			heals_hp = false;
			resurrects_dead = false;
			resurrect_penalty_xp_perc = 0;
			special_impact = new List<string>();
			forget_NPCknown = false;
			NPCs_to_forget = new List<string>();
			item_required = false;
			item_ID = -1;
		}
	}
	
//=========================================================================================================================================================
	public class shopstats{
		/// <summary>
		/// Shop settings for an NPC: price levels for selling, buying, junk, premium, unidentified,
		/// cursed and identification, item class lists, stock size, messages and the item and
		/// insignia variants offered.
		/// </summary>
		public bool shop_active;
		public int picid;
		public string displayname;
		public string description;
		public string alignment;
		public int time_for_one_item_to_disappear;


		public int size_of_shopstock;

		public int general_sale_pricelevel;
		public int general_buy_pricelevel;
		public int junk_buy_pricelevel;
		public int premium_buy_pricelevel;
		public bool prohibit_buy;
		public bool prohibit_sell;
		
		public List<string> notjunk_itemclasses;
		public List<string> premium_conditions;
		public List<string> premium_prefix;
		public List<string> premium_suffix;
		
		public bool is_this_insignia_shop;
		/// <summary>
		/// Reuses the same Lootclass and Insignialootclass records that the map loot tables use.
		/// </summary>
		public List<Lootclass> itemvariants;
		public List<Insignialootclass> insigniavariants;
		public string message_out_of_money;
		public string message_thankyou_for_purchase;
		public string message_accepting_sale_to_him;
		
public string message_when_identifying;
		public int unid_pricelevel;
		public int cursed_pricelevel;
		public int to_id_pricelevel;
		public List<string> id_able_itemclasses; // item classes which this may identify
		
/// <summary>
/// Only shop_active, prohibit_buy and prohibit_sell are set, all to false; the lists, price levels
/// and messages stay null or 0 until outside code fills them.
/// </summary>
public shopstats(){
	shop_active = false;
	prohibit_buy = false;
	prohibit_sell = false;
		}
	}
//=========================================================================================================================================================
	public class trainerstats{
		/// <summary>
		/// One trainable skill entry: the skill ID, whether it starts locked, the highest
		/// proficiency level offered and the gold cost, all stored as passed to the constructor.
		/// </summary>
		public int skillid;
		public bool locked_until_eligible;
		public int max_proficiencylevel;
		public int goldcost;

		public trainerstats(int skill_id, bool locked, int maxprof, int cost){
			skillid = skill_id;
			locked_until_eligible = locked;
			max_proficiencylevel = maxprof;
			goldcost = cost;
		}
	}
}
