/*
 * Builds configuration records for randomly generated dungeon maps and appends them to the shared
 * map_data list, which Start replaces with an empty list. Each set_ method checks the list size
 * against the requested id, fills a new MapClass with layout, music, text and time-scale settings,
 * and then appends it. Each one gets its loot tiers 1 to 4 from set_SIMPLE_lootspec, once for
 * random finds and once for chests. The small create_ helpers turn params arrays into lists.
 */
using SpriteTile;
using System.Collections.Generic;
using UnityEngine;


public partial class MapData : MonoBehaviour {

	/// <summary>
	/// Passing with_boss both allows and requires a boss room, raises the room range from 5–9 to
	/// 13–15, and switches the display name.
	/// </summary>
	private void set_mapEmberOrcs_data(int mapid, bool with_boss) {
		// The id is rejected only when the list already holds more than mapid entries. For
		// example, with Count 5, mapid 3 is refused and mapid 5 passes. An accepted map is
		// appended at the end, so its list position equals mapid only when Count equals mapid.
		if (map_data.Count > mapid) {
			Debug.LogError("map " + mapid + " cannot be set as it already exists");
			return;
		}
		MapClass map = new MapClass();
		map.mapid = mapid;

		map.is_this_a_randomised_map = true;
		map.randommap_exitbuttontext = "LEAVE";
		map.randommap_dgn_type = 1;
		map.randommap_can_contain_bossroom = with_boss;
		map.randommap_must_contain_bossroom = with_boss;
		map.randommap_min_rooms = 5;
		map.randommap_max_rooms = 9;
		if (with_boss) {
			map.randommap_min_rooms = 13;
			map.randommap_max_rooms = 15;
		}
		map.randommap_vastness = 12;
		map.is_this_outdoor_map = false;
		map.music_id = 4;
		map.mapdisplayname = "EMBER ORC LAIR";
		if (with_boss) {
			map.mapdisplayname = "EMBER ORC HQ";
		}
		map.walkmessage = "You hear loud orcish voices. These inhabitants don't seem to be afraid to attract attention, they are probably not your average orcs.";
		map.maptimescale = 3;

		// Tiers 1 to 4 are filled and index 0 is left untouched. In the arguments 0, 1, 2, 130,
		// 940, 22, 310, 100, 125, tier 1 asks for difficulty 0, 1–2 items worth 130–940, 22–310
		// gold, and spellbook and insignia chances of 100 and 125.
		map.rdmfind_specifics[1] = set_SIMPLE_lootspec(0, 1, 2, 130, 940, 22, 310, 100, 125
			/*difficulty, randommapitems, max randommapitem, randomitemvaluemin,max,goldmin,max,chance_per_mille_min_spellbook, insignias*/);
		map.rdmfind_specifics[2] = set_SIMPLE_lootspec(0, 1, 3, 290, 1440, 112, 510, 150, 255);
		map.rdmfind_specifics[3] = set_SIMPLE_lootspec(12, 1, 3, 430, 2640, 362, 910, 280, 425);
		map.rdmfind_specifics[4] = set_SIMPLE_lootspec(20, 2, 3, 830, 3440, 512, 2110, 350, 425);

		map.chest_specifics[1] = set_SIMPLE_lootspec(0, 1, 3, 230, 840, 112, 440, 100, 125);
		map.chest_specifics[2] = set_SIMPLE_lootspec(10, 2, 4, 480, 1340, 262, 640, 150, 225);
		map.chest_specifics[3] = set_SIMPLE_lootspec(14, 2, 4, 430, 2640, 562, 1310, 280, 425);
		map.chest_specifics[4] = set_SIMPLE_lootspec(18, 3, 4, 1030, 5640, 1412, 4340, 500, 700);

		map.impacts_on_mapentry = new List<MapClass.mapentry_impact> { };
		
		map_data.Add(map);
	}
	/// <summary>
	/// Unlike the orc lair, a boss room is always allowed here and force_boss only makes it
	/// mandatory. force_boss also triples loot through bosspretuner.
	/// </summary>
	private void set_mapM_multi_gnomes_data(int mapid, bool force_boss) {
		if (map_data.Count > mapid) {
			Debug.LogError("map " + mapid + " cannot be set as it already exists");
			return;
		}
		MapClass map = new MapClass();
		map.mapid = mapid;

		map.is_this_a_randomised_map = true;
		map.am_I_a_multispawned_map = true;
		map.randommap_exitbuttontext = "LEAVE";
		map.randommap_dgn_type = 3;
		map.randommap_can_contain_bossroom = true;
		map.randommap_must_contain_bossroom = force_boss;		
		map.randommap_min_rooms = 20;
		map.randommap_max_rooms = 42;		
		map.randommap_vastness = 12;
		map.is_this_outdoor_map = false;
		map.music_id = 8;
		map.mapdisplayname = "GNOME LABYRINTH";
		map.walkmessage = "You squeeze into the gnome entrance and find a delicate system of tunnels.  Everything looks carefully laid out and crafted, although you find the patterns and design confusing. You feel like every wall could actually be a hidden door.  And you feel being watched.";
		map.maptimescale = 2;
		// With force_boss, the multiplier 3 raises the highest item value, so tier 1's cap of 240
		// becomes 720. Chest tiers 2 to 4 also scale their chance values, so tier 3 gets 750 and
		// 1200. Tier 4's insignia chance stays at 2700 while its spellbook chance becomes 1500.
		int bosspretuner = 1;
		if (force_boss) {
			bosspretuner = 3;
		}
		map.rdmfind_specifics[1] = set_SIMPLE_lootspec(0, 1, 1, 30, 240 * bosspretuner, 12, 110, 10, 25);
		map.rdmfind_specifics[2] = set_SIMPLE_lootspec(0, 1, 2, 90, 340 * bosspretuner, 12, 210, 30, 55);
		map.rdmfind_specifics[3] = set_SIMPLE_lootspec(12, 1, 2, 230, 640 * bosspretuner, 62, 410, 80, 225);
		map.rdmfind_specifics[4] = set_SIMPLE_lootspec(20, 2, 2, 530, 2440 * bosspretuner, 112, 510, 90, 435);

		map.chest_specifics[1] = set_SIMPLE_lootspec(0, 1, 2, 30, 240 * bosspretuner, 32, 340, 10, 115);
		map.chest_specifics[2] = set_SIMPLE_lootspec(10, 1, 2, 80, 340 * bosspretuner, 62, 540, 30 * bosspretuner, 125 * bosspretuner);
		map.chest_specifics[3] = set_SIMPLE_lootspec(14, 1, 3, 230, 640 * bosspretuner, 212, 840, 250 * bosspretuner, 400 * bosspretuner);
		map.chest_specifics[4] = set_SIMPLE_lootspec(18, 2, 3, 430, 1640 * bosspretuner, 412, 1340, 500 * bosspretuner, 2700);

		map.impacts_on_mapentry = new List<MapClass.mapentry_impact> { };

		map_data.Add(map);
	}
	/// <summary>
	/// The boss room is optional here, and the loot values are fixed with no boss multiplier.
	/// </summary>
	private void set_mapM_multi_trolls_data(int mapid) {
		if (map_data.Count > mapid) {
			Debug.LogError("map " + mapid + " cannot be set as it already exists");
			return;
		}
		MapClass map = new MapClass();
		map.mapid = mapid;

		map.is_this_a_randomised_map = true;
		map.am_I_a_multispawned_map = true;
		map.randommap_exitbuttontext = "LEAVE";
		map.randommap_dgn_type = 4;
		map.randommap_can_contain_bossroom = true;
		map.randommap_must_contain_bossroom = false;
		map.randommap_min_rooms = 10;
		map.randommap_max_rooms = 16;
		map.randommap_vastness = 12;
		map.is_this_outdoor_map = false;
		map.music_id = 7;
		map.mapdisplayname = "TROLL CAVE";
		map.walkmessage = "You venture into a huge cave entrance, noticing that it seems artifically carved out by the trolls.  You can only wonder how much effort is involved to forge a cave into the mountain.  But you can already hear the bearers of such physical power reacting to your presence, as loud stomping footsteps are approaching.";
		map.maptimescale = 4;

		map.rdmfind_specifics[1] = set_SIMPLE_lootspec(0, 1, 1, 30, 140, 12, 110, 10, 25);
		map.rdmfind_specifics[2] = set_SIMPLE_lootspec(0, 1, 2, 90, 340, 12, 210, 30, 55);
		map.rdmfind_specifics[3] = set_SIMPLE_lootspec(12, 1, 2, 230, 640, 62, 410, 80, 225);
		map.rdmfind_specifics[4] = set_SIMPLE_lootspec(20, 2, 2, 530, 2440, 112, 510, 90, 435);

		map.chest_specifics[1] = set_SIMPLE_lootspec(0, 1, 2, 30, 140, 12, 140, 10, 25);
		map.chest_specifics[2] = set_SIMPLE_lootspec(10, 1, 2, 80, 340, 62, 440, 30, 125);
		map.chest_specifics[3] = set_SIMPLE_lootspec(14, 1, 3, 230, 640, 212, 740, 250, 400);
		map.chest_specifics[4] = set_SIMPLE_lootspec(18, 2, 3, 430, 1640, 412, 1340, 500, 700);

		map.impacts_on_mapentry = new List<MapClass.mapentry_impact> { };
		
		map_data.Add(map);
	}
	/// <summary>
	/// The id is always 99, so this map is added only while the list holds at most 99 entries.
	/// </summary>
	private void set_mapM_orc_data() {
		int mapid = 99;
		if (map_data.Count > mapid) {
			Debug.LogError("map " + mapid + " cannot be set as it already exists");
			return;
		}
		MapClass map = new MapClass();
		map.mapid = mapid;

		map.is_this_a_randomised_map = true;
		map.am_I_a_multispawned_map = true;
		map.randommap_exitbuttontext = "LEAVE";
		map.randommap_dgn_type = 0;
		map.randommap_can_contain_bossroom = false;
		map.randommap_must_contain_bossroom = false;
		map.randommap_min_rooms = 40;
		map.randommap_max_rooms = 50;
		map.randommap_vastness = 12;
		map.is_this_outdoor_map = false;
		map.music_id = 3;
		map.mapdisplayname = "ORC HIDEOUT";
		map.walkmessage = "You hear distant noises.";
		map.maptimescale = 3;

		map.rdmfind_specifics[1] = set_SIMPLE_lootspec(0, 1, 1, 30, 140, 12, 110, 10, 25);
		map.rdmfind_specifics[2] = set_SIMPLE_lootspec(0, 1, 2, 90, 340, 12, 210, 30, 55);
		map.rdmfind_specifics[3] = set_SIMPLE_lootspec(12, 1, 3, 230, 640, 62, 410, 80, 225);
		map.rdmfind_specifics[4] = set_SIMPLE_lootspec(20, 2, 3, 530, 2440, 112, 1110, 150, 425);

		map.chest_specifics[1] = set_SIMPLE_lootspec(0, 1, 3, 30, 140, 12, 140, 10, 25);
		map.chest_specifics[2] = set_SIMPLE_lootspec(10, 2, 3, 80, 340, 62, 440, 30, 125);
		map.chest_specifics[3] = set_SIMPLE_lootspec(14, 2, 3, 230, 640, 212, 740, 250, 400);
		map.chest_specifics[4] = set_SIMPLE_lootspec(18, 3, 4, 430, 1640, 412, 1340, 500, 700);
		
		map.impacts_on_mapentry = new List<MapClass.mapentry_impact> { };
		
		map_data.Add(map);
	}
	/// <summary>
	/// A plain data holder with public fields and no behaviour of its own. possible_positions uses
	/// the same Int2 pairs that create_Int2list builds.
	/// </summary>
	public class multispawner {
		public int destination_mapid;
		public int time_required_till_visited_map_disappears;
		public int time_required_till_disappeared_map_spawns_new;
		public List<SpriteTile.Int2> possible_positions;
		public SpriteTile.Int2 entrance_tile_image;
	}
	/// <summary>
	/// Packs the nine tuning numbers into one loot_specs. The item value range becomes a single
	/// Lootclass entry whose other arguments are fixed, and the two chance arguments are stored
	/// unchanged.
	/// </summary>
	private MapClass.loot_specs set_SIMPLE_lootspec(int difficulty, int minitems, int maxitems
		, int minvalue, int maxvalue
		, int mingold, int maxgold
		, int chance_in_tenthousand_for_minor_spellbook
		, int chance_in_tenthousand_for_minor_insignia) {
		MapClass.loot_specs spec = new MapClass.loot_specs();
		spec.difficulty_to_get = difficulty;
		spec.min_rdm_items = minitems;
		spec.max_rdm_items = maxitems;
		// Each spec gets exactly one item rule, so every item drawn here uses the same
		// minvalue–maxvalue range.
		spec.rdm_itemspecs.Add(new Lootclass(-1
			, "random"
			, "any"
			, "random", "random", "random", "all"
			, minvalue, maxvalue
			, 100
			));
		spec.min_gold = mingold;
		spec.max_gold = maxgold;
		// Adding 0 leaves the value as passed, so 100 is stored as 100.
		spec.minorspellbooks_chance = 0+chance_in_tenthousand_for_minor_spellbook;
		spec.minorinsignia_chance = 0+chance_in_tenthousand_for_minor_insignia;

		return spec;
	}
	/// <summary>
	/// Copies the params strings in order, and no arguments gives an empty list.
	/// </summary>
	private List<string> create_list(params string[] stringlist) {
		List<string> mylist = new List<string> { };
		foreach (string s in stringlist) {
			mylist.Add(s);
		}
		return mylist;
	}
	/// <summary>
	/// Reads the ints as x,y pairs. For example, 3, 4, 7, 8 gives (3,4) and (7,8). With an odd
	/// count, the last value is written to x but never added, so 3, 4, 7 gives only (3,4).
	/// </summary>
	private List<SpriteTile.Int2> create_Int2list(params int[] intlist) {
		List<SpriteTile.Int2> mylist = new List<SpriteTile.Int2> { };
		bool is_first = true;
		// The starting value -1,-1 is overwritten before any add, because a pair is added only
		// after both x and y have been assigned.
		SpriteTile.Int2 intpair = new Int2(-1, -1);
		foreach (int i in intlist) {
			if (is_first) {
				is_first = false;
				intpair.x = i;
			}
			else {
				is_first = true;
				intpair.y = i;
				mylist.Add(intpair);
			} 
		}		
		return mylist;
	}
	/// <summary>
	/// Copies the params ints in order, and no arguments gives an empty list.
	/// </summary>
	private List<int> create_intlist(params int[] intlist) {
		List<int> mylist = new List<int> { };
		foreach (int i in intlist) {
			mylist.Add(i);
		}
		return mylist;
	}
	/// <summary>
	/// Assigning a new list drops any maps added earlier. Afterwards Count is 0, so any
	/// non-negative id passes the existing-map check in the set_ methods.
	/// </summary>
	void Start () {
		map_data = new List<MapClass>();
	}	
	void Update () {
		
	}
}
