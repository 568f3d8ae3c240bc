/*
 * Describes an insignia that a loot roll or shop can produce: an item ID or -1, a class string, a
 * chance, and a list of boost_wish entries. Each boost_wish names a skill, spell or "other" boost
 * with its own chance and boost range.
 */
using UnityEngine;
using System.Collections.Generic;

public class Insignialootclass {

	public int insigniaitemID;
	public string insigniaclass;
	public List<boost_wish> ins_boosts;
	public int chance;
	
	public Insignialootclass(){

	}
	/// <summary>
	/// Copies the params boosts into a fresh list, so later changes to the caller's array do not
	/// reach ins_boosts; with no boosts the list is simply empty.
	/// </summary>
	public Insignialootclass(int ins_itemid, string playerclass, int chancetoexist, params boost_wish[] boosts){
		insigniaitemID = ins_itemid;
		insigniaclass = playerclass;
		chance = chancetoexist;
		ins_boosts = new List<boost_wish>();
		foreach(boost_wish ins_boost in boosts){
			ins_boosts.Add(ins_boost);
		}
	}
	public Insignialootclass(string playerclass, int chancetoexist, params boost_wish[] boosts){
		insigniaitemID = -1; //-1 IDs mean that we do not look for something by ID but create insignia entirely from random.
		insigniaclass = playerclass;
		chance = chancetoexist;
		ins_boosts = new List<boost_wish>();
		foreach(boost_wish ins_boost in boosts){
			ins_boosts.Add(ins_boost);
		}
	}
	public class boost_wish{
		public int chance_to_exist;
		public string skillorspellorother;
		public int whichone; // if OTHER, this has to be -1
		public int minboost; // other must be -1
		public int maxboost; // other must be -1
		public string othertype;
		public boost_wish(int chance, string skill_or_spell, int skillspellid, int min, int max){
			chance_to_exist = chance;
			skillorspellorother = skill_or_spell;
			whichone = skillspellid;
			minboost = min;
			maxboost = max;
			othertype = "N/A this is spell or skill";
		}
		/// <summary>
		/// The "other" form fixes skillorspellorother to "other" and whichone, minboost and
		/// maxboost to -1, as the field comments require; othertype carries the kind of boost.
		/// </summary>
		public boost_wish(int chance, string type_of_OTHER_boost){
			chance_to_exist = chance;
			skillorspellorother = "other";
			whichone = -1;
			minboost = -1;
			maxboost = -1;
			othertype = string.Empty + type_of_OTHER_boost;
		}
	}

}
