/*
 * Describes one monster group: name, picture, pursuit chance and range, perception, random-move
 * chance, a main monster id with a count range, a support monster id with its own chance and count
 * range, a boss flag, quietness, display name and a spellbook-find chance. Values are copied in
 * unchanged; no constructor checks ranges or ties the ids to monster data.
 */
using UnityEngine;

public class mgroupclass {

	public string groupname;
	public int picid;
	public int pursuechance_if_noticed;
	public int pursuerange;
	public int perception;
	public int randommove_chance;
	public int main_mon_id;
	public int main_mon_count_min;
	public int main_mon_count_max;
	public int chance_for_supportmonsters;
	public int support_mon_id;
	public int support_mon_count_min;
	public int support_mon_count_max;
	public bool is_main_mon_a_BOSS;
	public int quietness;
	public string displayname;
	public int in_tenthousand_chance_for_minor_spellbookfind;
	public bool no_flee_fight_of_fate;
	
	/// <summary>
	/// The shorter overload copies all seventeen arguments into the matching fields and fixes
	/// no_flee_fight_of_fate at false.
	/// </summary>
	public mgroupclass(string g_name, int g_picid, int g_pursuechance,int p_range,int g_perception, int rdmmove_chance,int main_monID, int main_min,int main_max, int chance_for_support, int support_monID ,int support_min, int support_max, bool is_main_BOSS, int quietness_100_max,string display_name,int minor_spellbookchance_in_tenthousand)
		{
		this.groupname = g_name;
		this.picid = g_picid;
		this.pursuechance_if_noticed = g_pursuechance;
		this.pursuerange = p_range;
		this.perception = g_perception;
		this.randommove_chance = rdmmove_chance;
		this.main_mon_id = main_monID;
		// Both counts are stored as given; neither constructor checks that min is at most max, for
		// either main or support monsters.
		this.main_mon_count_min = main_min;
		this.main_mon_count_max = main_max;
		this.chance_for_supportmonsters = chance_for_support;
		this.support_mon_id = support_monID;
		this.support_mon_count_min = support_min;
		this.support_mon_count_max = support_max;
		this.is_main_mon_a_BOSS=is_main_BOSS;
		this.quietness = quietness_100_max;
		this.displayname=display_name;
		this.in_tenthousand_chance_for_minor_spellbookfind=minor_spellbookchance_in_tenthousand;
		this.no_flee_fight_of_fate = false;
		}
	
	    /// <summary>
	    /// Takes the same seventeen arguments plus no_flee_fight as an eighteenth, which it assigns
	    /// to no_flee_fight_of_fate.
	    /// </summary>
	    public mgroupclass(string g_name, int g_picid, int g_pursuechance, int p_range, int g_perception, int rdmmove_chance, int main_monID, int main_min, int main_max, int chance_for_support, int support_monID, int support_min, int support_max, bool is_main_BOSS, int quietness_100_max, string display_name, int minor_spellbookchance_in_tenthousand, bool no_flee_fight)
        {
            this.groupname = g_name;
            this.picid = g_picid;
            this.pursuechance_if_noticed = g_pursuechance;
            this.pursuerange = p_range;
            this.perception = g_perception;
            this.randommove_chance = rdmmove_chance;
            this.main_mon_id = main_monID;
            this.main_mon_count_min = main_min;
            this.main_mon_count_max = main_max;
            this.chance_for_supportmonsters = chance_for_support;
            this.support_mon_id = support_monID;
            this.support_mon_count_min = support_min;
            this.support_mon_count_max = support_max;
            this.is_main_mon_a_BOSS = is_main_BOSS;
            this.quietness = quietness_100_max;
            this.displayname = display_name;
            this.in_tenthousand_chance_for_minor_spellbookfind = minor_spellbookchance_in_tenthousand;
            this.no_flee_fight_of_fate = no_flee_fight;
        }

        /// <summary>
        /// Leaves the strings null, the numbers 0 and both flags false, for callers that assign
        /// fields afterwards.
        /// </summary>
        public mgroupclass() { }
}
