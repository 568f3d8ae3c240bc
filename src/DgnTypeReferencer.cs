/*
 * Holds the settings for each kind of random dungeon: the room categories it draws from and how
 * strongly, weighted tile lists for walls, floors, features, doors, treasure and decoration, the
 * monster spawner setups, and the percent and per-ten-thousand chances that shape connections and
 * corridor spawners. initiate_my_stuff fills spot_letters first and then builds the five types in
 * a fixed order, so each type's list index stays stable. The helpers tile, tiles, ch, categories,
 * create_intlist and spawner only turn inline argument lists into the nested classes. spawner
 * reads spot_letters, so it yields empty chance tables if called before initiate_my_stuff has set
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

// the dungeon types the random dungeon creator (RdmDgnCreator) builds from.
// index in dgn_types = MapClass.randommap_dgn_type:
// 0 orc hideout, 1 ember orc lair, 2 crypt, 3 gnome labyrinth, 4 troll cave
public class DgnTypeReferencer : MonoBehaviour
{
	/// <summary>
	/// Rebuilt from empty on each initiate_my_stuff call, so a second call replaces the five types
	/// instead of appending copies.
	/// </summary>
	public List<DgnTypeClass> dgn_types = new List<DgnTypeClass>();

	//the monster spawner spot letters a room matrix knows, in the order the spawner helpers below take their chances
	private List<string> spot_letters = new List<string>();

	/// <summary>
	/// One SpriteTile set/tile with a relative weight inside its list. factor: door difficulty (1 = always open, 2..7
	/// locked), treasure content (1..4 = random find of that tier, 101..104 = chest of tier factor-100), or light
	/// intensity of a wall/floor feature (0 = no light). second_factor: tier of a random find hidden under a floor
	/// feature (0 = none).
	/// </summary>
	public class Tile_info_plus_chance
	{
		public int set;
		public int tile;
		/// <summary>
		/// A relative weight, not a percentage: the orc hideout floor features weigh 77 in total,
		/// so tile 104 with weight 8 gets 8 of 77, about 10 percent.
		/// </summary>
		public int chance;
		public int factor;
		public int second_factor;
		public Tile_info_plus_chance (int t_set, int t_tile, int t_chance, int t_factor, int t_second_factor)
		{ set = t_set; tile = t_tile; chance = t_chance; factor = t_factor; second_factor = t_second_factor; }
	}

	/// <summary>
	/// A spawner configuration: chances holds a weight for every spot letter ("1","2","3","X","Y","Z","!"),
	/// exist_chances how likely (out of 10000) a rare spot ("1","2","3") gets the spawner at all.
	/// spawner is the template copied onto each spot (its position is set there).
	/// </summary>
	public class Monsterspawner_plus_chance
	{
		/// <summary>
		/// Keyed by spot letter; spawner() writes all seven letters of spot_letters, so a lookup by
		/// any of them finds a value.
		/// </summary>
		public Dictionary<string, int> chances = new Dictionary<string, int>();
		/// <summary>
		/// spawner() stores 10000 for X, Y, Z and !, so only 1, 2 and 3 can hold values below 10000
		/// here.
		/// </summary>
		public Dictionary<string, int> exist_chances = new Dictionary<string, int>();
		public MonsterSpawnerClass spawner;
	}

	//a room category (see DgnRoomReferencer) and the weight multiplier of its rooms in this dungeon type
	public class Roomcategory_plus_chance
	{
		public string category;
		/// <summary>
		/// Scales the within-category probability of the category's rooms: a room of probability 10
		/// in common (multiplier 5 in the orc hideout) weighs 50, one of probability 10 in treasure
		/// (multiplier 1) weighs 10.
		/// </summary>
		public int chance_multiplier;
		public Roomcategory_plus_chance (string c_category, int c_multiplier)
		{ category = c_category; chance_multiplier = c_multiplier; }
	}

	/// <summary>
	/// Every list starts empty, not null, so a type that leaves one unset still has an empty list;
	/// entrance_look has no default and stays null unless set.
	/// </summary>
	public class DgnTypeClass
	{
		/// <summary>
		/// The category strings must match those DgnRoomReferencer registers; a name with no rooms
		/// there contributes no rooms.
		/// </summary>
		public List<Roomcategory_plus_chance> roomcategories = new List<Roomcategory_plus_chance>();
		public List<Tile_info_plus_chance> walls = new List<Tile_info_plus_chance>();
		public List<Tile_info_plus_chance> wallfeatures = new List<Tile_info_plus_chance>();
		public List<Tile_info_plus_chance> floors = new List<Tile_info_plus_chance>();
		public List<Tile_info_plus_chance> floorfeatures = new List<Tile_info_plus_chance>();
		/// <summary>
		/// The orc hideout's door weights total 100, so an open door (factor 1) comes with weight
		/// 40 of 100 and locked ones share the other 60.
		/// </summary>
		public List<Tile_info_plus_chance> doors = new List<Tile_info_plus_chance>();
		/// <summary>
		/// Loose finds (factor 1..4) and chests (101..104) share one weighted list;
		/// tile(4,1,30,101) is a tier 1 chest.
		/// </summary>
		public List<Tile_info_plus_chance> sure_treasure = new List<Tile_info_plus_chance>();
		public List<Tile_info_plus_chance> super_treasure = new List<Tile_info_plus_chance>();
		public List<Tile_info_plus_chance> good_deco_tiles = new List<Tile_info_plus_chance>();
		public List<Tile_info_plus_chance> junk_deco_tiles = new List<Tile_info_plus_chance>();
		public List<Monsterspawner_plus_chance> monsterspawners_rare_and_sure = new List<Monsterspawner_plus_chance>();
		public Tile_info_plus_chance entrance_look; //only set and tile are used: the exit drawn on the entry spot
		/// <summary>
		/// Out of 10000: the orc hideout's 500 is 5 percent, its 250 for floor features 2.5
		/// percent.
		/// </summary>
		public int chance_of_wallfeature_tenthousand;
		public int chance_of_floorfeature_tenthousand;
		public int chance_of_second_corridor_hundredlimit;
		/// <summary>
		/// Whole percentages; the gnome labyrinth is the only type that rates secret passages (25)
		/// above doors (15).
		/// </summary>
		public int chance_of_wallconnect_being_door_perc;
		public int chance_of_wallconnect_being_secretpassage_perc;
		//stacked chances out of 10000 per corridor tile: rand3 first, then rand2, then rand1
		public int chance_of_corr_having_rand3_spawner;
		public int chance_of_corr_having_rand2_spawner;
		public int chance_of_corr_having_rand1_spawner;
		//relative weights of secret passage levels 1 to 4
		public List<int> relative_chances_of_secret_passage_difficulties = new List<int>();
		/// <summary>
		/// Every type below also sets it to true explicitly.
		/// </summary>
		public bool all_rooms_must_be_connected = true;
	}

	public DgnTypeReferencer() {}

	// tile shorthands
	private Tile_info_plus_chance tile (int set, int tileid, int chance)
	{ return new Tile_info_plus_chance(set, tileid, chance, 0, 0); }
	/// <summary>
	/// The shorter overloads leave factor and second_factor at 0, meaning no light and no hidden
	/// find; door and treasure entries use the four-argument form, since their factor ranges do not
	/// include 0.
	/// </summary>
	private Tile_info_plus_chance tile (int set, int tileid, int chance, int factor)
	{ return new Tile_info_plus_chance(set, tileid, chance, factor, 0); }
	private Tile_info_plus_chance tile (int set, int tileid, int chance, int factor, int second_factor)
	{ return new Tile_info_plus_chance(set, tileid, chance, factor, second_factor); }

	/// <summary>
	/// Copies the params array into a new list in argument order.
	/// </summary>
	private List<Tile_info_plus_chance> tiles (params Tile_info_plus_chance[] tilelist)
	{ List<Tile_info_plus_chance> tlist = new List<Tile_info_plus_chance>(); foreach (Tile_info_plus_chance t in tilelist) { tlist.Add(t); } return tlist; }

	private List<int> create_intlist (params int[] intlist)
	{ List<int> ilist = new List<int>(); foreach (int i in intlist) { ilist.Add(i); } return ilist; }

	/// <summary>
	/// A spawner configuration. chances: weights for the spot letters 1,2,3,X,Y,Z,! in this order; exist: chances
	/// out of 10000 for the rare letters 1,2,3. The monster group appears once the party comes within 12 steps,
	/// next to the spot, at most max_ever times.
	/// </summary>
	private Monsterspawner_plus_chance spawner (string mgroupname, int max_ever, int[] chances, int[] exist)
	{
		Monsterspawner_plus_chance msp = new Monsterspawner_plus_chance();
		// Loops over spot_letters, not over chances, so entries of chances beyond the seventh are
		// ignored.
		for (int p = 0; p < spot_letters.Count; p++)
		{
			// A shorter chances array leaves the trailing letters at weight 0: ch(40, 0) gives '1'
			// weight 40 and every other letter 0.
			msp.chances[spot_letters[p]] = (p < chances.Length) ? chances[p] : 0;
			// Only letters 1, 2 and 3 read exist: with ch(0,5000,4000) a '2' spot gets 5000 of
			// 10000 and a '3' spot 4000; a missing exist entry for these three also gives 10000.
			msp.exist_chances[spot_letters[p]] = (p < 3 && p < exist.Length) ? exist[p] : 10000;
		}
		// tag, pos, group, despawn day/night chance, despawn min distance to spawn/group, max at once day/night,
		// max ever, too close day/night, too far day/night, spawn chance (per mille) day, radius day, chance night, radius night
		msp.spawner = new MonsterSpawnerClass("rdmdgn", -1, -1, mgroupname, 0, 0, 20, 20, 1, 1, max_ever, 0, 0, 12, 12, 1000, 1, 1000, 1);
		return msp;
	}

	/// <summary>
	/// Returns the params array itself, so a call site can write ch(0, 0, 0, 60, 25, 10, 0) instead
	/// of new int[]{...}.
	/// </summary>
	private int[] ch (params int[] c) { return c; }

	private List<Roomcategory_plus_chance> categories (params object[] category_and_multiplier)
	{
		List<Roomcategory_plus_chance> clist = new List<Roomcategory_plus_chance>();
		// Reads name and multiplier pairs; a trailing name without a multiplier is dropped by the
		// p + 1 bound, and a pair given in the wrong order throws InvalidCastException at the
		// cast.
		for (int p = 0; p + 1 < category_and_multiplier.Length; p += 2)
		{ clist.Add(new Roomcategory_plus_chance((string)category_and_multiplier[p], (int)category_and_multiplier[p+1])); }
		return clist;
	}

	/// <summary>
	/// Resets both lists, and spot_letters must be set before any spawner() call below so the
	/// chance tables get filled.
	/// </summary>
	public void initiate_my_stuff()
	{
		// This order is the column order of every ch(...) weight array below: 1, 2, 3, X, Y, Z, !.
		spot_letters = new List<string>(){"1","2","3","X","Y","Z","!"};
		dgn_types = new List<DgnTypeClass>();

		//	set 1 dungeon: walls (not walkable, opaque) and floors (walkable, see-through)
		//	set 2 doors and stairs, set 4 objects (chests 1-16), set 5 terrain (rocks, mushrooms)
		//	only walkable objects are used on floors, as they may stand in a corridor

		// 0 ORC HIDEOUT
		DgnTypeClass d = new DgnTypeClass();
		d.roomcategories = categories("entrance", 2, "common", 5, "orc", 4, "treasure", 1, "boss", 4);
		d.walls = tiles(tile(1,1,60), tile(1,2,25), tile(1,3,15));
		d.floors = tiles(tile(1,132,60), tile(1,133,25), tile(1,134,15));
		// Only the first two wall features carry a factor, so only they give light (intensity 60);
		// the rest have 0.
		d.wallfeatures = tiles(tile(4,169,30,60), tile(4,189,10,60), tile(4,134,15), tile(4,144,10), tile(4,158,10), tile(4,162,10), tile(4,163,10), tile(4,165,5));
		// Tile 104 (weight 8) hides a tier 1 find and tile 274 (weight 4) a tier 2 find; the other
		// floor features hide nothing.
		d.floorfeatures = tiles(tile(4,172,10,70), tile(4,170,5,40), tile(4,111,15), tile(4,109,15), tile(4,173,10), tile(4,161,10), tile(4,104,8,0,1), tile(4,274,4,0,2));
		// Weights 40+30+15+10+5 make 100: 40 percent open doors, the rest locked at levels 2 to 5.
		d.doors = tiles(tile(2,44,40,1), tile(2,35,30,2), tile(2,38,15,3), tile(2,43,10,4), tile(2,46,5,5));
		d.sure_treasure = tiles(tile(4,274,30,1), tile(4,116,20,1), tile(4,1,30,101), tile(4,3,20,102));
		d.super_treasure = tiles(tile(4,112,20,3), tile(4,2,30,102), tile(4,4,30,103), tile(4,6,20,104));
		d.good_deco_tiles = tiles(tile(4,248,30), tile(4,249,20), tile(4,70,20), tile(4,66,15), tile(4,127,15));
		d.junk_deco_tiles = tiles(tile(4,264,25), tile(4,271,20), tile(4,274,15), tile(4,278,15), tile(4,280,15), tile(4,290,10));
		// 'orcs' has no weight on 1 to 3, so its exist chances of 0 are never consulted for it.
		d.monsterspawners_rare_and_sure.Add(spawner("orcs",            1, ch( 0, 0, 0,60,25,10, 0), ch(0,0,0)));
		d.monsterspawners_rare_and_sure.Add(spawner("orc mage party",  1, ch( 0,20,10,15,40,20, 0), ch(0,5000,4000)));
		d.monsterspawners_rare_and_sure.Add(spawner("orc warriors",    1, ch( 0, 0,40,10,25,50, 0), ch(0,0,4000)));
		// max_ever 2 lets this group appear twice, while the other groups of this type appear at
		// most once.
		d.monsterspawners_rare_and_sure.Add(spawner("rats",            2, ch(50, 0, 0,10, 0, 0, 0), ch(6000,0,0)));
		d.monsterspawners_rare_and_sure.Add(spawner("archers",         1, ch(20,30, 0, 5,10,20, 0), ch(5000,5000,0)));
		// The only configuration of this type with weight on '!'; likewise, the last spawner of
		// every type below is its only one with weight on '!'.
		d.monsterspawners_rare_and_sure.Add(spawner("orc warlord",     1, ch( 0, 0, 0, 0, 0, 0,100), ch(0,0,0)));
		d.entrance_look = tile(2,31,1);
		d.chance_of_wallfeature_tenthousand = 500;
		d.chance_of_floorfeature_tenthousand = 250;
		d.chance_of_second_corridor_hundredlimit = 30;
		d.chance_of_wallconnect_being_door_perc = 25;
		d.chance_of_wallconnect_being_secretpassage_perc = 3;
		d.chance_of_corr_having_rand3_spawner = 5;
		d.chance_of_corr_having_rand2_spawner = 10;
		d.chance_of_corr_having_rand1_spawner = 25;
		// Level 1 secret passages get 50 of 100, level 4 only 5.
		d.relative_chances_of_secret_passage_difficulties = create_intlist(50, 30, 15, 5);
		d.all_rooms_must_be_connected = true;
		// The Add order fixes the index: this is type 0, and inserting a type before it would
		// shift the meaning of every later MapClass.randommap_dgn_type value.
		dgn_types.Add(d);

		// 1 EMBER ORC LAIR
		d = new DgnTypeClass();
		d.roomcategories = categories("entrance", 1, "common", 8, "orc", 4, "treasure", 1, "boss", 4);
		d.walls = tiles(tile(1,89,50), tile(1,91,30), tile(1,93,20));
		d.floors = tiles(tile(1,90,50), tile(1,92,30), tile(1,94,20));
		d.wallfeatures = tiles(tile(4,169,30,70), tile(4,190,15,60), tile(4,145,15), tile(4,146,10), tile(4,148,10), tile(4,159,10), tile(4,132,10));
		// Tile 108 hides a tier 2 find and tile 274 a tier 3 find, one tier above the orc
		// hideout's.
		d.floorfeatures = tiles(tile(4,172,15,80), tile(4,173,15), tile(4,110,15), tile(4,161,15), tile(4,133,10), tile(4,108,8,0,2), tile(4,274,4,0,3));
		// Factor 6 is the highest lock level any of the five types uses (the crypt uses it too); 7
		// from the allowed 2..7 range is never used.
		d.doors = tiles(tile(2,49,30,1), tile(2,43,30,3), tile(2,46,20,4), tile(2,37,15,5), tile(2,51,5,6));
		d.sure_treasure = tiles(tile(4,274,25,2), tile(4,264,15,2), tile(4,3,35,102), tile(4,5,25,102));
		d.super_treasure = tiles(tile(4,112,15,4), tile(4,4,30,103), tile(4,6,30,104), tile(4,13,25,104));
		d.good_deco_tiles = tiles(tile(4,250,30), tile(4,251,20), tile(4,70,25), tile(4,127,25));
		d.junk_deco_tiles = tiles(tile(4,263,20), tile(4,272,15), tile(4,264,20), tile(4,303,15), tile(4,290,15), tile(4,280,15));
		d.monsterspawners_rare_and_sure.Add(spawner("ember orcs",        1, ch( 0, 0, 0,70,30,15, 0), ch(0,0,0)));
		d.monsterspawners_rare_and_sure.Add(spawner("ember orc giants",  1, ch( 0,20,40,10,40,50, 0), ch(0,4000,3000)));
		d.monsterspawners_rare_and_sure.Add(spawner("orc warriors",      1, ch(30,20, 0,10,20,20, 0), ch(5000,5000,0)));
		d.monsterspawners_rare_and_sure.Add(spawner("orcs",              2, ch(40, 0, 0,10, 0, 0, 0), ch(6000,0,0)));
		d.monsterspawners_rare_and_sure.Add(spawner("ember orc king",    1, ch( 0, 0, 0, 0, 0, 0,100), ch(0,0,0)));
		d.entrance_look = tile(2,59,1);
		d.chance_of_wallfeature_tenthousand = 600;
		d.chance_of_floorfeature_tenthousand = 300;
		d.chance_of_second_corridor_hundredlimit = 35;
		d.chance_of_wallconnect_being_door_perc = 35;
		d.chance_of_wallconnect_being_secretpassage_perc = 4;
		d.chance_of_corr_having_rand3_spawner = 8;
		d.chance_of_corr_having_rand2_spawner = 15;
		d.chance_of_corr_having_rand1_spawner = 30;
		d.relative_chances_of_secret_passage_difficulties = create_intlist(30, 35, 25, 10);
		d.all_rooms_must_be_connected = true;
		dgn_types.Add(d);

		// 2 CRYPT
		d = new DgnTypeClass();
		d.roomcategories = categories("entrance", 2, "common", 4, "crypt", 5, "treasure", 2, "boss", 4);
		d.walls = tiles(tile(1,113,50), tile(1,115,30), tile(1,117,20));
		// Only two floor tiles in this type, weighted 60 and 40.
		d.floors = tiles(tile(1,114,60), tile(1,116,40));
		d.wallfeatures = tiles(tile(4,164,25,40), tile(4,167,10,50), tile(4,165,20), tile(4,166,15), tile(4,163,20), tile(4,135,10), tile(4,154,5));
		d.floorfeatures = tiles(tile(4,170,10,40), tile(4,171,5,40), tile(4,100,10), tile(4,103,10), tile(4,110,15), tile(4,163,10), tile(4,104,10,0,1), tile(4,111,5,0,3));
		d.doors = tiles(tile(2,49,25,1), tile(2,39,35,2), tile(2,37,25,4), tile(2,51,15,6));
		d.sure_treasure = tiles(tile(4,104,25,1), tile(4,111,20,2), tile(4,1,25,101), tile(4,3,30,102));
		d.super_treasure = tiles(tile(4,112,20,4), tile(4,4,25,103), tile(4,8,30,104), tile(4,16,25,104));
		d.good_deco_tiles = tiles(tile(4,130,25), tile(4,127,20), tile(4,117,20), tile(4,114,20), tile(4,122,15));
		d.junk_deco_tiles = tiles(tile(4,100,20), tile(4,105,15), tile(4,106,15), tile(4,109,20), tile(4,116,15), tile(4,279,15));
		d.monsterspawners_rare_and_sure.Add(spawner("skeletons",         1, ch( 0, 0, 0,50,20,10, 0), ch(0,0,0)));
		d.monsterspawners_rare_and_sure.Add(spawner("zombies",           1, ch(30, 0, 0,30,20,10, 0), ch(5000,0,0)));
		d.monsterspawners_rare_and_sure.Add(spawner("skeleton warriors", 1, ch( 0,20, 0,10,40,30, 0), ch(0,5000,0)));
		// ghouls is the only crypt configuration with weight on all of 1, 2 and 3, so rare spots
		// of all three kinds can get it.
		d.monsterspawners_rare_and_sure.Add(spawner("ghouls",            1, ch(20,30,20,10,20,30, 0), ch(5000,4000,3000)));
		d.monsterspawners_rare_and_sure.Add(spawner("spectres",          1, ch( 0, 0,30, 0, 0,20, 0), ch(0,0,3000)));
		d.monsterspawners_rare_and_sure.Add(spawner("wight",             1, ch( 0, 0, 0, 0, 0, 0,100), ch(0,0,0)));
		d.entrance_look = tile(2,33,1);
		d.chance_of_wallfeature_tenthousand = 500;
		d.chance_of_floorfeature_tenthousand = 400;
		d.chance_of_second_corridor_hundredlimit = 25;
		d.chance_of_wallconnect_being_door_perc = 30;
		d.chance_of_wallconnect_being_secretpassage_perc = 6;
		d.chance_of_corr_having_rand3_spawner = 6;
		d.chance_of_corr_having_rand2_spawner = 12;
		d.chance_of_corr_having_rand1_spawner = 25;
		d.relative_chances_of_secret_passage_difficulties = create_intlist(40, 30, 20, 10);
		d.all_rooms_must_be_connected = true;
		dgn_types.Add(d);

		// 3 GNOME LABYRINTH: many small rooms, hidden passages everywhere
		d = new DgnTypeClass();
		// Among DgnRoomReferencer's categories, gnome rooms use the '?' connection letter most.
		d.roomcategories = categories("entrance", 2, "gnome", 6, "common", 1, "treasure", 1, "boss", 4);
		d.walls = tiles(tile(1,20,50), tile(1,21,30), tile(1,22,20));
		d.floors = tiles(tile(1,135,50), tile(1,136,30), tile(1,137,20));
		d.wallfeatures = tiles(tile(4,167,25,50), tile(4,169,10,50), tile(4,140,10), tile(4,141,10), tile(4,149,10), tile(4,154,10), tile(4,162,15), tile(4,129,10));
		d.floorfeatures = tiles(tile(4,282,10,30), tile(4,170,5,40), tile(4,250,15), tile(4,285,15), tile(4,107,10), tile(4,132,10), tile(4,306,8,0,2), tile(4,116,5,0,1));
		d.doors = tiles(tile(2,56,40,2), tile(2,48,25,1), tile(2,52,20,3), tile(2,50,15,5));
		d.sure_treasure = tiles(tile(4,300,20,1), tile(4,116,20,2), tile(4,7,30,101), tile(4,12,30,102));
		d.super_treasure = tiles(tile(4,303,20,3), tile(4,9,30,103), tile(4,13,25,104), tile(4,16,25,104));
		d.good_deco_tiles = tiles(tile(4,248,25), tile(4,45,20), tile(4,46,20), tile(4,279,20), tile(4,130,15));
		d.junk_deco_tiles = tiles(tile(4,300,20), tile(4,301,15), tile(4,302,15), tile(4,304,15), tile(4,306,15), tile(4,285,20));
		d.monsterspawners_rare_and_sure.Add(spawner("gnomes",       1, ch( 0, 0, 0,70,30,20, 0), ch(0,0,0)));
		d.monsterspawners_rare_and_sure.Add(spawner("gnome mages",  1, ch( 0,30,30,15,40,50, 0), ch(0,4000,3000)));
		d.monsterspawners_rare_and_sure.Add(spawner("ants",         2, ch(40, 0, 0,10, 0, 0, 0), ch(6000,0,0)));
		d.monsterspawners_rare_and_sure.Add(spawner("pest slimes",  1, ch(30,20, 0, 5,10, 0, 0), ch(5000,5000,0)));
		d.monsterspawners_rare_and_sure.Add(spawner("stone golem",  1, ch( 0, 0,20, 0, 0,10, 0), ch(0,0,3000)));
		d.monsterspawners_rare_and_sure.Add(spawner("gnome shaman", 1, ch( 0, 0, 0, 0, 0, 0,100), ch(0,0,0)));
		d.entrance_look = tile(2,25,1);
		d.chance_of_wallfeature_tenthousand = 400;
		d.chance_of_floorfeature_tenthousand = 250;
		// 60 is the highest value of this field among the five types.
		d.chance_of_second_corridor_hundredlimit = 60;
		d.chance_of_wallconnect_being_door_perc = 15;
		d.chance_of_wallconnect_being_secretpassage_perc = 25;
		d.chance_of_corr_having_rand3_spawner = 4;
		d.chance_of_corr_having_rand2_spawner = 8;
		d.chance_of_corr_having_rand1_spawner = 20;
		d.relative_chances_of_secret_passage_difficulties = create_intlist(25, 35, 25, 15);
		d.all_rooms_must_be_connected = true;
		dgn_types.Add(d);

		// 4 TROLL CAVE: rough caves, few doors
		d = new DgnTypeClass();
		// The only type that draws hall rooms.
		d.roomcategories = categories("entrance", 2, "cave", 6, "hall", 1, "treasure", 1, "boss", 4);
		d.walls = tiles(tile(1,29,50), tile(1,30,30), tile(1,31,20));
		d.floors = tiles(tile(1,96,40), tile(1,98,30), tile(1,100,20), tile(1,138,10));
		d.wallfeatures = tiles(tile(4,189,20,60), tile(4,163,25), tile(4,132,20), tile(4,133,15), tile(4,165,10));
		// Mixes set 5 terrain with set 4 objects: tile(5,79,15,30) gives light at 30, and
		// tile(5,148,6,0,1) hides a tier 1 find.
		d.floorfeatures = tiles(tile(5,79,15,30), tile(4,172,5,70), tile(5,100,15), tile(5,103,10), tile(5,50,15), tile(5,89,10), tile(5,96,10), tile(5,148,6,0,1), tile(4,106,4,0,2));
		d.doors = tiles(tile(2,44,60,1), tile(2,36,25,3), tile(2,46,15,5));
		d.sure_treasure = tiles(tile(5,149,25,1), tile(4,111,20,2), tile(4,15,30,101), tile(4,14,25,102));
		d.super_treasure = tiles(tile(4,112,20,3), tile(4,14,30,103), tile(4,4,25,103), tile(4,13,25,104));
		d.good_deco_tiles = tiles(tile(4,106,25), tile(4,102,25), tile(4,173,25), tile(5,91,25));
		d.junk_deco_tiles = tiles(tile(5,101,20), tile(5,104,20), tile(5,51,20), tile(4,110,20), tile(4,109,20));
		d.monsterspawners_rare_and_sure.Add(spawner("pair of trolls",  1, ch( 0, 0, 0,70,35,20, 0), ch(0,0,0)));
		d.monsterspawners_rare_and_sure.Add(spawner("group of trolls", 1, ch( 0,20,40,10,40,50, 0), ch(0,4000,3000)));
		d.monsterspawners_rare_and_sure.Add(spawner("vampire bats",    2, ch(40,20, 0,10, 0, 0, 0), ch(6000,4000,0)));
		d.monsterspawners_rare_and_sure.Add(spawner("crushers",        1, ch(30, 0, 0,10,10, 0, 0), ch(5000,0,0)));
		d.monsterspawners_rare_and_sure.Add(spawner("pair of ogres",   1, ch( 0, 0, 0, 0, 0, 0,100), ch(0,0,0)));
		d.entrance_look = tile(2,63,1);
		d.chance_of_wallfeature_tenthousand = 300;
		d.chance_of_floorfeature_tenthousand = 400;
		d.chance_of_second_corridor_hundredlimit = 20;
		// 5 percent doors and 2 percent secret passages, the lowest of the five types for both.
		d.chance_of_wallconnect_being_door_perc = 5;
		d.chance_of_wallconnect_being_secretpassage_perc = 2;
		d.chance_of_corr_having_rand3_spawner = 5;
		d.chance_of_corr_having_rand2_spawner = 10;
		d.chance_of_corr_having_rand1_spawner = 20;
		d.relative_chances_of_secret_passage_difficulties = create_intlist(60, 25, 10, 5);
		d.all_rooms_must_be_connected = true;
		dgn_types.Add(d);
	}

	void Start () {
	}

	void Update () {
	}
}
