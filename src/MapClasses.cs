/*
 * Defines the description of one map and the loot and spawner records it holds. MapClass carries
 * map settings, random-map generation values, light sources, teleports, spawners, tile dangers,
 * look texts, and int-keyed loot tables for random finds and chests. It also holds door and secret
 * passage difficulty tables, rolled in the constructor, and a lookup of the key a door8 at a given
 * tile needs. loot_specs groups Lootclass, Insignialootclass and spellbook_find_specs entries with
 * count and gold ranges, and mapentry_impact lists quest conditions and map changes tied to
 * entering the map. MonsterSpawnerClass holds day and night spawn limits and tests whether the
 * party stands inside its spawn band.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapClass{
	public int mapid;
	public bool is_this_a_randomised_map = false;
	public bool am_I_a_multispawned_map = false;
	public List<MapData.multispawner> multispawn_info_sets = new List<MapData.multispawner>();
	public string randommap_exitbuttontext = "LEAVE";
	public int randommap_dgn_type;
	public bool randommap_can_contain_bossroom;
	public bool randommap_must_contain_bossroom;
	public int randommap_min_rooms;
	public int randommap_max_rooms;
	public int randommap_vastness;
	public int music_id;
	public bool is_this_outdoor_map;
	public bool dense_fightarena;
	public bool map_allows_for_sp_regen = true;
	public string mapdisplayname = string.Empty;
	public string walkmessage = string.Empty;
	public int maptimescale = 10;
	public List<LightsourceClass> lightsources = new List<LightsourceClass>();
	public List<TeleportpointClass> teleportpoints = new List<TeleportpointClass>();
	public List<MonsterSpawnerClass> monsterspawners = new List<MonsterSpawnerClass>();
	public List<TiledangerClass> tiledangers = new List<TiledangerClass>();
	public Dictionary<int,string> look_texts = new Dictionary<int, string>();
	
	
	public List<mapentry_impact> impacts_on_mapentry = new List<mapentry_impact>();

	/// <summary>
	/// Random finds and chests use separate tables, so the same int key may appear in both with
	/// different specs.
	/// </summary>
	public Dictionary<int,loot_specs> rdmfind_specifics = new Dictionary<int, loot_specs>();
	public Dictionary<int,int> door_difficulties = new Dictionary<int, int>();
	public Dictionary<int,int> secretpassage_difficulties = new Dictionary<int, int>();
	/// <summary>
	/// Keyed by the tile string that what_key_needed_for_door8 builds (x, then "x", then y); the
	/// value is the key ID it returns.
	/// </summary>
	public Dictionary<string,int> keys_for_door8s = new Dictionary<string, int>();
	public Dictionary<int,loot_specs> chest_specifics = new Dictionary<int, loot_specs>();

	/// <summary>
	/// Repeats the field initializer defaults, so a new map has sp regen on, time scale 10, exit
	/// text "LEAVE" and empty collections. tiledangers keeps its initializer list, while both
	/// difficulty tables are replaced and rolled below, so each MapClass instance gets its own
	/// random difficulties.
	/// </summary>
	public MapClass(){
		map_allows_for_sp_regen = true;
		am_I_a_multispawned_map = false;
		multispawn_info_sets = new List<MapData.multispawner>();
		randommap_exitbuttontext = "LEAVE";
		lightsources = new List<LightsourceClass>();
		teleportpoints = new List<TeleportpointClass>();
		monsterspawners = new List<MonsterSpawnerClass>();
		mapdisplayname = string.Empty;
		walkmessage = string.Empty; // a message which may display when the party steps are taken in one direction
		maptimescale = 10;
		impacts_on_mapentry = new List<mapentry_impact>();
		look_texts = new Dictionary<int, string>();
		rdmfind_specifics = new Dictionary<int, loot_specs>();
		chest_specifics = new Dictionary<int, loot_specs>();
		keys_for_door8s = new Dictionary<string, int>();
		door_difficulties = new Dictionary<int, int>();
		// Fills keys 2 through 8 with 8*i plus 0 to 2, since Unity's int Random.Range excludes its
		// upper bound. For example, i=2 gives 16 to 18 and i=8 gives 64 to 66. A higher key is
		// therefore always harder, and no entry exists for 0, 1 or anything above 8.
		for (int i = 2; i < 9; i++) {
			door_difficulties[i] = 8*i + Random.Range(0,3);
		}
		secretpassage_difficulties = new Dictionary<int, int>();
		// Fills keys 1 through 4 with 5+10*i plus 0 to 3. For example, i=1 gives 15 to 18 and i=4
		// gives 45 to 48, so the ranges never overlap.
		for (int i = 1; i < 5; i++) {
			secretpassage_difficulties[i] = 5 + 10*i + Random.Range(0,4);
		}
	}
	/// <summary>
	/// Builds the lookup key from the coordinates, so tile (12,7) reads the entry "12x7"; entries
	/// must be stored in that same format. A missing entry logs a warning naming the map and tile,
	/// and the method returns 0.
	/// </summary>
	public int what_key_needed_for_door8(int xcoord, int ycoord){
		int theid = 0; //default. if the coder forgot to set it, the door8 is closed forever so that he notices it.
		string thetag = string.Empty + xcoord + "x" + ycoord;
		if(keys_for_door8s.ContainsKey(thetag)){
			theid = keys_for_door8s[thetag];
		} else {
			Debug.LogWarning("no key defined for door8 in map " + mapid + " at pos " + xcoord + "," + ycoord + ". using 0.");
		}
		return theid;
	}
	
	/// <summary>
	/// One loot table. The random-spec lists (rdm_) and the fixed-find lists (fixed_) are separate
	/// fields, each with its own count range or chance field.
	/// </summary>
	public class loot_specs{
		public List<Lootclass> rdm_itemspecs = new List<Lootclass>();
		public int min_rdm_items = 0; //set to 0 if there is not random item found (so lootclass will be basically empty)
		public int max_rdm_items = 0;
		public List<Lootclass> fixed_itemfinds = new List<Lootclass>();
		/// <summary>
		/// The gold range 1 to 10 and difficulty 10 are defaults; the constructor below sets these
		/// same values again, along with zero counts and chances and fresh lists.
		/// </summary>
		public int min_gold = 1;
		public int max_gold = 10;
		public int difficulty_to_get = 10;
		public string appearance = string.Empty; //this is optional and will NOT be fed into the rdm_itemspecs nor any item lists. it is just an assigned graphics of the finding
		public List<Insignialootclass> fixed_insigniafinds = new List<Insignialootclass>();
		public List<spellbook_find_specs> rdm_spellbookspecs = new List<spellbook_find_specs>();
		public int min_rdm_spellbooks = 0;
		public int max_rdm_spellbooks = 0;
		public int spellbooks_chancebyitem;
		public List<spellbook_find_specs> fixed_spellbookfinds = new List<spellbook_find_specs>();
		public int minorspellbooks_chance;
		public int minorinsignia_chance;
		
		public loot_specs(){
			min_rdm_items = 0;
			max_rdm_items = 0;
			rdm_itemspecs = new List<Lootclass>();
			fixed_itemfinds = new List<Lootclass>();
			fixed_insigniafinds = new List<Insignialootclass>();
			min_gold = 1;
			max_gold = 10;
			difficulty_to_get = 10;
			appearance = string.Empty;
			min_rdm_spellbooks = 0;
			max_rdm_spellbooks = 0;
			spellbooks_chancebyitem = 0;
			minorspellbooks_chance = 0;
			minorinsignia_chance = 0;
			rdm_spellbookspecs = new List<spellbook_find_specs>();
			fixed_spellbookfinds = new List<spellbook_find_specs>();
		}
	}

	/// <summary>
	/// Pairs a spell ID with a spellbook level range; the min and max are stored without an order
	/// check.
	/// </summary>
	public class spellbook_find_specs{ // just a list item
		
		public int spellid;
		public int min_spellbook_level;
		public int max_spellbook_level;

		public spellbook_find_specs(int spell_id, int minlevel, int maxlevel){
			spellid = spell_id;
			min_spellbook_level = minlevel;
			max_spellbook_level = maxlevel;
		}
	}
	
	public class trap_specs{
		public trap_specs(){
			
			
		}
	}
	
	/// <summary>
	/// The quest lists hold quest IDs. Each bool switch sits beside the list it belongs to:
	/// changes_tiles with the tile lists, deactivate_spawners with spawner IDs, and
	/// adds_lightsources, adds_teleportpoints and removes_teleportpoints with their string lists.
	/// </summary>
	public class mapentry_impact{ // things that will happen when this map is freshly entered
		
		//quests =======
		public List<int> quests_that_are_requirements_to_be_ungiven;
		public List<int> quests_that_are_requirements_to_be_open;
		public List<int> quests_that_are_requirements_to_be_completed_but_unrewarded;
		public List<int> quests_that_are_requirements_to_be_rewarded;
		public List<int> quests_that_are_requirements_to_be_UNrewarded;
		public List<int> quests_that_are_requirements_to_be_completed_or_rewarded;
		public List<int> quests_this_starts;
		public List<int> quests_this_completes;
		public List<int> quests_this_rewards;
		//changeslive ========
		public bool changes_tiles = false;
		public List<string> tiles_it_removes;
	 	public List<string> tiles_it_sets;
		public bool deactivate_spawners = false;
		public List<int> deactivate_what_spawners;
		public bool adds_lightsources = false;
		public List<string> lightsources_it_adds;
		public bool adds_teleportpoints = false;
		public List<string> teleports_it_adds;
		public bool removes_teleportpoints = false;
		public List<string> teleports_it_removes;
		
		
		/// <summary>
		/// Turns every switch off and creates every list empty, so a new impact carries no quests
		/// and no changes until filled.
		/// </summary>
		public mapentry_impact(){
			//quests =====
			quests_that_are_requirements_to_be_ungiven = new List<int>();
			quests_that_are_requirements_to_be_open = new List<int>();
			quests_that_are_requirements_to_be_completed_but_unrewarded = new List<int>();
			quests_that_are_requirements_to_be_rewarded = new List<int>();
			quests_that_are_requirements_to_be_UNrewarded = new List<int>();
			quests_that_are_requirements_to_be_completed_or_rewarded = new List<int>();
			quests_this_starts = new List<int>();
			quests_this_completes = new List<int>();
			quests_this_rewards = new List<int>();
			//changes
			changes_tiles = false;
			tiles_it_removes = new List<string>();
			tiles_it_sets = new List<string>();
			deactivate_spawners = false;
			deactivate_what_spawners = new List<int>();
			adds_lightsources = false;
			lightsources_it_adds = new List<string>();
			adds_teleportpoints = false;
			teleports_it_adds = new List<string>();
			removes_teleportpoints = false;
			teleports_it_removes = new List<string>();
		}
	}
}

/// <summary>
/// Describes one loot candidate, either by item ID or by filter strings for item class, user class,
/// condition, prefix, suffix and alignment, plus a gold range.
/// </summary>
public class Lootclass{
	public int itemID;
	public string itemclass;
	public string userclass;
	public string condition;
	public string pre;
	public string suf;
	public string alignment;
	public int mingold;
	public int maxgold;
	public int chance;

	public Lootclass(){
	}
	
	/// <summary>
	/// This form leaves chance at 0, and the parameterless form leaves every field at its default;
	/// only the ten-argument form sets chance.
	/// </summary>
	public Lootclass(int itemID_or_minusone, string itemclass_or_random_or_jewelry, string userclass_mo_br_or_ANY, string condition_or_random_or_good, string pre_or_random_or_elem_damage, string suf_or_random_or_nonblank, string alignment_or_all, int minprice, int maxprice){
		itemID = itemID_or_minusone;
		itemclass = itemclass_or_random_or_jewelry; //"random" or "jewelry"
		userclass = userclass_mo_br_or_ANY;
		condition = condition_or_random_or_good;
		pre = pre_or_random_or_elem_damage;
		suf = suf_or_random_or_nonblank;
		alignment = alignment_or_all;
		mingold = minprice;
		maxgold = maxprice;
	}
	public Lootclass(int itemID_or_minusone, string itemclass_or_random_or_jewelry, string userclass_mo_br_or_ANY, string condition_or_random_or_good, string pre_or_random_or_elem_damage, string suf_or_random_or_nonblank, string alignment_or_all, int minprice, int maxprice, int thechance){
		itemID = itemID_or_minusone;
		itemclass = itemclass_or_random_or_jewelry; //"random" or "jewelry"
		userclass = userclass_mo_br_or_ANY;
		condition = condition_or_random_or_good;
		pre = pre_or_random_or_elem_damage;
		suf = suf_or_random_or_nonblank;
		alignment = alignment_or_all;
		mingold = minprice;
		maxgold = maxprice;
		chance = thechance;
	}
}

//--------------------------------------------------------monsterspawners--------------------------------------------------------

public class MonsterSpawnerClass{
	/// <summary>
	/// A spawner keeps separate DAY and NIGHT values for despawn chance, groups present at once,
	/// spawn distance band, spawn chance and radius, plus one shared maxever_spawnedgroups.
	/// </summary>
	public string tag;
	public bool spawner_active = true;
	public int posx;
	public int posy;
	public string monstergroupname;
	public int despawn_DAY_chance;
	public int despawn_NIGHT_chance;
	public int despawn_min_distance_party_to_spawn;
	public int despawn_min_distance_party_to_mgroup;
	public int max_around_at_one_time_DAY;
	public int max_around_at_one_time_NIGHT;
	public int maxever_spawnedgroups;
	public int spawn_too_close_to_spawn_DAY;
	public int spawn_too_far_to_spawn_DAY;
	public int spawn_too_close_to_spawn_NIGHT;
	public int spawn_too_far_to_spawn_NIGHT;
	public int spawn_change_DAY;
	public int spawn_radius_DAY;
	public int spawn_change_NIGHT;
	public int spawn_radius_NIGHT;
	
	/// <summary>
	/// The parameter order differs from the field order. Both too_close values come before both
	/// too_far values, each DAY then NIGHT, and the sp_chance values go into the spawn_change
	/// fields. spawner_active always starts true.
	/// </summary>
	public MonsterSpawnerClass(string thetag, int theposx, int theposy, string mgroupname, int de_DAY_chance, int de_NIGHT_chance, int de_min_dist_to_spawn, int de_min_dist_to_mgroup,
	                           int max_atonce_DAY, int max_atonce_NIGHT, int max_EVER, int too_close_to_spawn_DAY, int too_close_to_spawn_NIGHT, int too_far_to_spawn_DAY,
	                           int too_far_to_spawn_NIGHT, int sp_chance_DAY, int sp_radius_DAY, int sp_chance_NIGHT, int sp_radius_NIGHT){
		spawner_active = true;
		tag = thetag;
		posx = theposx;
		posy = theposy;
		monstergroupname = mgroupname;
		despawn_DAY_chance = de_DAY_chance;
		despawn_NIGHT_chance = de_NIGHT_chance;
		despawn_min_distance_party_to_spawn = de_min_dist_to_spawn;
		despawn_min_distance_party_to_mgroup = de_min_dist_to_mgroup;
		max_around_at_one_time_DAY = max_atonce_DAY;
		max_around_at_one_time_NIGHT = max_atonce_NIGHT;
		maxever_spawnedgroups = max_EVER;
		spawn_too_close_to_spawn_DAY = too_close_to_spawn_DAY;
		spawn_too_far_to_spawn_DAY = too_far_to_spawn_DAY;
		spawn_too_close_to_spawn_NIGHT = too_close_to_spawn_NIGHT;
		spawn_too_far_to_spawn_NIGHT = too_far_to_spawn_NIGHT;
		spawn_change_DAY = sp_chance_DAY;
		spawn_radius_DAY = sp_radius_DAY;
		spawn_change_NIGHT = sp_chance_NIGHT;
		spawn_radius_NIGHT = sp_radius_NIGHT;
	}
	/// <summary>
	/// Uses Manhattan distance and returns true only for an active spawner whose band, for the
	/// current time of day, strictly contains the party's distance. Example: a spawner at (10,10)
	/// and the party at (13,14) are 3+4=7 apart. With a DAY band of 3 and 10 the result is true,
	/// but a close value of 7 or a far value of 7 gives false, because both bounds are excluded.
	/// </summary>
	public bool is_spawner_active_and_closeby(int partyposx, int partyposy, bool daytime){
		bool answer = true;
		if(!spawner_active){
			answer = false;
		} else {
			int distance_to_party = Mathf.Abs(partyposx - posx) + Mathf.Abs(partyposy - posy);
			int spawndistance_min;
			int spawndistance_max;
			if(daytime){
				spawndistance_min = spawn_too_close_to_spawn_DAY;
				spawndistance_max = spawn_too_far_to_spawn_DAY;
			} else {
				spawndistance_min = spawn_too_close_to_spawn_NIGHT;
				spawndistance_max = spawn_too_far_to_spawn_NIGHT;				
			}
			if(distance_to_party <= spawndistance_min || distance_to_party >= spawndistance_max){
				answer = false;
			}
		}
		return answer;
	}
	
}
