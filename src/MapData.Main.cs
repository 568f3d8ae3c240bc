using SpriteTile;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main piece of MapData: the map catalogue and its queries. A map id is the index into
/// map_data and into WorldInput.the_levels (src/levels/map_NN.txt for every non-random map). The
/// map's tiles and triggers are in its level file; teleport points, light sources, monster
/// spawners, readable texts and loot tables are the data set up here, keyed by those triggers.
/// </summary>
public partial class MapData : MonoBehaviour {

	[HideInInspector]
	public List<MapClass> map_data; // index = map id; built by initiate_my_stuff

	// Pictures of the drawn maps a party can carry (party.drawnmapsknown), index = drawn map id.
	// Id 0 is not handed out; 1 to 4 come from the guilds (NPCreferencer.cs quest_drawnmap_given).
	public List<Sprite> drawnmap_sprites;

	/// <summary>
	/// A drawn map: who drew or gave it (x = map id, y = NPC id) and what it shows.
	/// </summary>
	private class drawnmapclass {
		public Int2 owner_mapid_npcid;
		public string purposetext;
		public drawnmapclass(int owner_mapid, int owner_npcid, string text) {
			owner_mapid_npcid = new Int2(owner_mapid, owner_npcid);
			purposetext = text;
		}
	}
	private Dictionary<int, drawnmapclass> drawnmap_data = new Dictionary<int, drawnmapclass>();

	// map 0, BRACYA: where the party starts (Partyclass.set_party_defaults) and where the other maps lead back to
	private const int bracya_start_x = 137;
	private const int bracya_start_y = 73;

	/// <summary>
	/// Boot step 3. Builds every map, ids 0 to 99, in ascending order with no gaps: each set_ method
	/// appends at index Count, so the list position is the map id only in this order. Calling it
	/// again rebuilds the catalogue from scratch.
	/// </summary>
	public void initiate_my_stuff() {
		map_data = new List<MapClass>();

		set_map0_BRACYA_data();                                  // 0
		set_mapPLAIN_data(1);
		set_map2_SHELTER_data();                                 // 2
		for (int i = 3; i < 20; i++) {
			set_mapPLAIN_data(i);
		}
		set_mapCHAOSRIFT_data(20, true);                         // 20: the chaos rift
		set_mapMONUMENTS_data(21, "ICY VALLEY", "Frost crunches under your boots. The valley is silent, only the wind moves between the white trees.", true, 2
			, 126, 177, 12, 41, 38, 102, 11, 50);               // ICY VALLEY - FOREST, ICY VALLEY (ISOLATED)
		// the ice demons of the white forest, south of its monument
		map_data[21].monsterspawners.Add(new MonsterSpawnerClass("icy valley ice demons", 126, 195, "ice demon"
			, 100, 50, 15, 10
			, 1, 2, 30
			, 2, 2, 25, 25
			, 300, 3, 500, 3
			));
		set_mapPLAIN_data(22);
		set_map23_CASTLE_data();                                 // 23
		for (int i = 24; i < 27; i++) {
			set_mapPLAIN_data(i);
		}
		set_mapCHAOSRIFT_data(27, false);                        // 27: the first chaos rift
		set_mapPLAIN_data(28);
		set_mapPLAIN_data(29);
		set_mapMONUMENTS_data(30, "OUTLAW CAMP", "Cold ashes of campfires and trampled grass. Whoever camps here does not want to be found.", true, 0
			, 139, 196, 12, 47);                                 // OUTLAW CAMP
		set_mapPLAIN_data(31);
		set_mapMONUMENTS_data(32, "DRUID'S COVE", "Old stones stand in a ring by the water. The air hums faintly, as if the land itself was listening.", true, 5
			, 111, 184, 12, 40);                                 // DRUID'S COVE, entered from BRACYA at (149,66) onto (113,184)
		set_mapM_multi_gnomes_data(33, false);                   // 33: VASTNESS, sold by Hybwar (map 0, NPC 4)
		set_mapEmberOrcs_data(34, false);                        // 34: LAIR, sold by Hybwar
		set_mapPLAIN_data(35);
		set_mapMONUMENTS_data(36, "MOUNTAIN PATH", "A narrow path winds along the mountainside. Far up ahead you think you see the smoke of dragons.", true, 0
			, 127, 147, 12, 42, 80, 221, 11, 49);               // MOUNTAIN PATH (SOUTH), PATH TO DRAGONS
		set_mapM_multi_trolls_data(37);                          // 37: DEPTH, sold by Hybwar
		set_mapMONUMENTS_data(38, "VALLEY NORTH", "The northern valley opens wide before you, green hills under a pale sky.", true, 0
			, 226, 112, 12, 43, 71, 208, 11, 44);               // VALLEY NORTH (EAST), VALLEY NORTH (NORTHWEST)
		set_mapPLAIN_data(39);
		set_mapPLAIN_data(40);
		set_mapMONUMENTS_data(41, "ABYSS", "The ground falls away into darkness. Strange shapes float in the deep, and the air tastes of magic.", false, 6
			, 144, 122, 12, 48);                                 // ABYSS
		set_mapPLAIN_data(42);
		set_mapMONUMENTS_data(43, "RIVER CITY", "The river city lies quiet. Mercenaries watch the streets where merchants used to shout.", true, 1
			, 100, 114, 12, 51);                                 // RIVER CITY
		for (int i = 44; i < 58; i++) {
			set_mapPLAIN_data(i);
		}
		set_map58_CHASM_data();                                  // 58: the fight of fate
		set_map59_KRATOS_data();                                 // 59: Kratos' chest
		for (int i = 60; i < 99; i++) {
			set_mapPLAIN_data(i);
		}
		set_mapM_orc_data();                                     // 99: fixed id

		initiate_drawnmap_data();
	}

	//------------------------------------------------------------------------------------------------
	// queries

	/// <summary>
	/// False for a map drawn from its level file, true for a map RdmDgnCreator builds. An unknown id
	/// logs an error and counts as a level map.
	/// </summary>
	public bool is_this_map_a_random_one(int mapid) {
		if (mapid > -1 && mapid < map_data.Count) {
			return map_data[mapid].is_this_a_randomised_map;
		}
		Debug.LogError("asked whether unknown map " + mapid + " is random, map count is " + map_data.Count);
		return false;
	}

	/// <summary>
	/// The mood text shown on the first entry into a map. An unknown id logs an error and gives an
	/// empty text.
	/// </summary>
	public string give_mapwalkmessage(int mapid) {
		if (mapid > -1 && mapid < map_data.Count) {
			return map_data[mapid].walkmessage;
		}
		Debug.LogError("no walk message for unknown map " + mapid);
		return string.Empty;
	}

	/// <summary>
	/// Map id and NPC id of whoever drew or gave this drawn map, in the order give_NPC takes them.
	/// An unknown drawn map logs an error and gives the first NPC of map 0, so the caller still has
	/// an NPC to show.
	/// </summary>
	public Int2 give_drawnmap_owner_mapid_npcid(int drawnmapid) {
		if (drawnmap_data.ContainsKey(drawnmapid)) {
			return drawnmap_data[drawnmapid].owner_mapid_npcid;
		}
		Debug.LogError("unknown drawn map " + drawnmapid + ", no owner");
		return new Int2(0, 0);
	}

	public string give_drawnmap_purposetext(int drawnmapid) {
		if (drawnmap_data.ContainsKey(drawnmapid)) {
			return drawnmap_data[drawnmapid].purposetext;
		}
		Debug.LogError("unknown drawn map " + drawnmapid + ", no purpose text");
		return string.Empty;
	}

	/// <summary>
	/// The picture of a drawn map from drawnmap_sprites. A drawn map without a picture in the list
	/// logs a warning and gets the empty overlay picture.
	/// </summary>
	public Sprite give_drawnmap_sprite(int drawnmapid) {
		if (!drawnmap_data.ContainsKey(drawnmapid)) {
			Debug.LogError("unknown drawn map " + drawnmapid + ", no picture");
		}
		else if (drawnmap_sprites != null && drawnmap_sprites.Count > drawnmapid) {
			return drawnmap_sprites[drawnmapid];
		}
		else {
			Debug.LogWarning("no picture for drawn map " + drawnmapid + " in drawnmap_sprites");
		}
		return GetComponent<ImageReferencer>().give_EMPTY_overlaypic();
	}

	/// <summary>
	/// The drawn maps the guilds hand out with their quests (guild_data quest_drawnmap_given). A guild
	/// leader that is not in the NPC data is replaced by Elda, the chronicler of BRACYA (map 0, NPC 3),
	/// who also stands in as quest giver for those guilds.
	/// </summary>
	private void initiate_drawnmap_data() {
		drawnmap_data = new Dictionary<int, drawnmapclass>();
		// GUILD OF WARRIORS, quest "ice demon": Brannoc (map 0, NPC 2) leads the guild
		drawnmap_data[1] = new drawnmapclass(0, 2, "The white forest in the icy valley, where the ice demon dwells.");
		// GUILD OF WIZARDS, quest "master floaters"
		drawnmap_data[2] = new drawnmapclass(0, 3, "The way down into the abyss, where the master floaters hide in the deep.");
		// GUILD OF KNIGHTS, quest "dragon"
		drawnmap_data[3] = new drawnmapclass(0, 3, "The dragons' den. The mature dragons rest near its entrance; the old ones lie further in.");
		// GUILD OF PRIESTS, quest "retrieve book"
		drawnmap_data[4] = new drawnmapclass(0, 3, "The ember orc caves. The king's cave is the one with skulls put up at its entrance.");
	}

	//------------------------------------------------------------------------------------------------
	// the level maps. Triggers as in the level files: layer 4 random find n = rdmfind_specifics[n],
	// layer 6 secret passage 1-4 = secretpassage_difficulties, layer 7 door 2-8 = door_difficulties
	// (8 needs a key: keys_for_door8s), layer 7 trigger 100+n = chest_specifics[n], layer 10 trigger
	// n = look_texts[n] (10 to 12 without a text are the druids' monuments), layer 9 trigger = NPC id.

	/// <summary>
	/// The start: the village of BRACYA. Around the start (137,73) it holds one of everything the
	/// world acts on: five NPCs, a door, a locked door, two chests, a random find, a secret passage,
	/// a mana fountain, a sign, a light source, a wolf spawner, and the ways to the shelter, the orc
	/// hideout, the chasm, Kratos' peak, the first chaos rift, the druids' cove, the other maps of the
	/// monuments and, beside Hybwar, the three tunnel systems he sells; the chaos rift lies far out at
	/// (228,234). Two monuments lie far out at (48,41) and (162,214).
	/// </summary>
	private void set_map0_BRACYA_data() {
		int mapid = 0;
		if (map_data.Count > mapid) {
			Debug.LogError("map " + mapid + " cannot be set as it already exists");
			return;
		}
		MapClass map = new MapClass();
		map.mapid = mapid;

		map.is_this_a_randomised_map = false;
		map.is_this_outdoor_map = true;
		map.music_id = 0;
		map.mapdisplayname = "BRACYA";
		map.walkmessage = "The mountain village of BRACYA. Smoke rises from the chimneys, and the villagers eye you with curiosity. Adventurers are rare here, and welcome.";
		map.maptimescale = 10;

		// entrances: the shelter, the orc hideout (random, built on entry), the chasm, Kratos' peak,
		// the first chaos rift, the druids' cove, the chaos rift
		map.teleportpoints.Add(new TeleportpointClass(134, 66, true, "ENTER", 86, 112, 2));
		map.teleportpoints.Add(new TeleportpointClass(137, 66, true, "ENTER", -1, -1, 99));
		map.teleportpoints.Add(new TeleportpointClass(140, 66, true, "ENTER", 30, 30, 58));
		map.teleportpoints.Add(new TeleportpointClass(143, 66, true, "ENTER", 30, 30, 59));
		map.teleportpoints.Add(new TeleportpointClass(146, 66, true, "ENTER", 40, 40, 27));
		map.teleportpoints.Add(new TeleportpointClass(149, 66, true, "ENTER", 113, 184, 32));
		map.teleportpoints.Add(new TeleportpointClass(228, 234, true, "ENTER", 40, 40, 20));
		// east of the square, the maps of the monuments, each arriving on the way back beside its (first) monument
		map.teleportpoints.Add(new TeleportpointClass(147, 72, true, "ENTER", 128, 177, 21));
		map.teleportpoints.Add(new TeleportpointClass(147, 73, true, "ENTER", 141, 196, 30));
		map.teleportpoints.Add(new TeleportpointClass(147, 74, true, "ENTER", 129, 147, 36));
		map.teleportpoints.Add(new TeleportpointClass(147, 75, true, "ENTER", 228, 112, 38));
		map.teleportpoints.Add(new TeleportpointClass(147, 76, true, "ENTER", 146, 122, 41));
		map.teleportpoints.Add(new TeleportpointClass(147, 77, true, "ENTER", 102, 114, 43));
		// beside Hybwar (137,82): the tunnel systems he sells (random, built on entry as the orc hideout)
		map.teleportpoints.Add(new TeleportpointClass(135, 84, true, "ENTER", -1, -1, 33));
		map.teleportpoints.Add(new TeleportpointClass(137, 84, true, "ENTER", -1, -1, 34));
		map.teleportpoints.Add(new TeleportpointClass(139, 84, true, "ENTER", -1, -1, 37));

		// the brazier by the chest
		map.lightsources.Add(new LightsourceClass(141, 80, 150));

		// wolves roam the hills north east of the village, away from the start
		map.monsterspawners.Add(new MonsterSpawnerClass("bracya wolves", 160, 95, "wolves"
			, 100, 50, 15, 10        /*despawn chance day, night (per mille), min distance party to spawner, to group*/
			, 1, 2, 30               /*at once day, night, ever*/
			, 2, 2, 25, 25           /*too close day, night, too far day, night*/
			, 300, 3, 500, 3         /*spawn chance day (per mille), radius day, chance night, radius night*/
			));

		// the sign south west of the start (layer 10 trigger 1)
		map.look_texts[1] = "BRACYA. Olwen trades east of the square, Garrick trains north of it, Brannoc of the GUILD OF WARRIORS waits west of it and Elda the chronicler south of it. The roads south lead to the SHELTER, the hideout of the orcs and the chasm.";

		// the find under the stones south east of the start (layer 4 trigger 1)
		map.rdmfind_specifics[1] = set_SIMPLE_lootspec(0, 1, 1, 20, 120, 5, 40, 10, 25
			/*difficulty, randommapitems, max randommapitem, randomitemvaluemin,max,goldmin,max,chance_per_mille_min_spellbook, insignias*/);
		// the chest in the open (layer 7 trigger 101) and the chest behind the locked door (trigger 102)
		map.chest_specifics[1] = set_SIMPLE_lootspec(0, 1, 2, 30, 240, 20, 120, 10, 25);
		map.chest_specifics[2] = set_SIMPLE_lootspec(10, 1, 2, 80, 340, 60, 240, 30, 55);

		// the house door (layer 7 trigger 2) and the secret passage in its west wall (layer 6 trigger 1)
		// are made for a new party: the rolled values (16-18, 15-18) are beyond its lock picking and perception
		map.door_difficulties[2] = 3;
		map.secretpassage_difficulties[1] = 1;
		// the steel door of the store house needs the key 1 of this map
		map.keys_for_door8s["131x63"] = 1;

		// the quests of the two monuments (45 at (48,41), 46 at (162,214)), fulfilled when invoked
		map.impacts_on_mapentry = new List<MapClass.mapentry_impact> { start_quest_on_entry(45), start_quest_on_entry(46) };

		map_data.Add(map);
	}

	/// <summary>
	/// The shelter: a fallen party wakes here at (92,112), the warp of Parnosz' power arrives at
	/// (86,112). A health fountain and a way back to BRACYA.
	/// </summary>
	private void set_map2_SHELTER_data() {
		int mapid = 2;
		if (map_data.Count > mapid) {
			Debug.LogError("map " + mapid + " cannot be set as it already exists");
			return;
		}
		MapClass map = new MapClass();
		map.mapid = mapid;

		map.is_this_a_randomised_map = false;
		map.is_this_outdoor_map = false;
		map.music_id = 1;
		map.mapdisplayname = "SHELTER";
		map.walkmessage = "Warm light and quiet. This is the shelter, where Parnosz tends to those who fell on their way.";
		map.maptimescale = 10;

		map.teleportpoints.Add(new TeleportpointClass(89, 108, true, "LEAVE", 134, 66, 0));
		map.lightsources.Add(new LightsourceClass(89, 116, 120));

		map.impacts_on_mapentry = new List<MapClass.mapentry_impact> { };

		map_data.Add(map);
	}

	/// <summary>
	/// The castle the warp of Parnosz' power reaches, arriving at (30,220).
	/// </summary>
	private void set_map23_CASTLE_data() {
		int mapid = 23;
		if (map_data.Count > mapid) {
			Debug.LogError("map " + mapid + " cannot be set as it already exists");
			return;
		}
		MapClass map = new MapClass();
		map.mapid = mapid;

		map.is_this_a_randomised_map = false;
		map.is_this_outdoor_map = false;
		map.music_id = 2;
		map.mapdisplayname = "CASTLE OF LORD ALDRICH";
		map.walkmessage = "Banners hang in the great hall of Lord Aldrich's castle. Guards nod as you pass.";
		map.maptimescale = 10;

		map.teleportpoints.Add(new TeleportpointClass(30, 214, true, "LEAVE", bracya_start_x, bracya_start_y, 0));
		map.lightsources.Add(new LightsourceClass(24, 224, 150));
		map.lightsources.Add(new LightsourceClass(36, 224, 150));

		map.impacts_on_mapentry = new List<MapClass.mapentry_impact> { };

		map_data.Add(map);
	}

	/// <summary>
	/// The chaos rifts: 20 the rift itself (entered from BRACYA at (228,234), the entry point quest 35
	/// sets), 27 the first, temporary rift (entered from BRACYA at (146,66); entering it teaches the
	/// power of Zalaan, quest 35). Where the party falls is told apart by these ids
	/// (FightSceneManagement.remember_circumstances_of_death). Both arrive and leave at (40,40).
	/// </summary>
	private void set_mapCHAOSRIFT_data(int mapid, bool permanent) {
		if (map_data.Count > mapid) {
			Debug.LogError("map " + mapid + " cannot be set as it already exists");
			return;
		}
		MapClass map = new MapClass();
		map.mapid = mapid;

		map.is_this_a_randomised_map = false;
		map.is_this_outdoor_map = false;
		map.music_id = 7;
		map.mapdisplayname = "CHAOS RIFT";
		map.walkmessage = "Reality is torn here. Colours bleed into each other and the ground shifts under your feet.";
		if (!permanent) {
			map.mapdisplayname = "FIRST CHAOS RIFT";
			map.walkmessage = "A fresh tear in the world, still flickering. It may not stay open for long.";
		}
		map.maptimescale = 10;

		if (permanent) {
			map.teleportpoints.Add(new TeleportpointClass(40, 40, true, "LEAVE", 228, 234, 0));
		} else {
			map.teleportpoints.Add(new TeleportpointClass(40, 40, true, "LEAVE", 146, 66, 0));
		}

		map.impacts_on_mapentry = new List<MapClass.mapentry_impact> { };

		map_data.Add(map);
	}

	/// <summary>
	/// An outdoor map with one or two of the druids' monuments. monumentdata holds x, y, look index
	/// (11 or 12) and quest (39 + monument number) per monument, as WorldInput.SearchLookAndOpen.cs
	/// SearchBtn_clicked reads and numbers them for this map; the quest opens when the map is
	/// entered, and invoking the monument fulfils it. Next to each monument, two tiles east, a way
	/// leads back to BRACYA; the way in from BRACYA arrives on the first of them. These maps have no look text for 11 or 12: a text there would replace
	/// the monument.
	/// </summary>
	private void set_mapMONUMENTS_data(int mapid, string displayname, string walkmessage, bool outdoor, int music, params int[] monumentdata) {
		if (map_data.Count > mapid) {
			Debug.LogError("map " + mapid + " cannot be set as it already exists");
			return;
		}
		MapClass map = new MapClass();
		map.mapid = mapid;

		map.is_this_a_randomised_map = false;
		map.is_this_outdoor_map = outdoor;
		map.music_id = music;
		map.mapdisplayname = displayname;
		map.walkmessage = walkmessage;
		map.maptimescale = 10;

		map.impacts_on_mapentry = new List<MapClass.mapentry_impact> { };
		for (int i = 0; i + 3 < monumentdata.Length; i += 4) {
			map.teleportpoints.Add(new TeleportpointClass(monumentdata[i] + 2, monumentdata[i + 1], true, "LEAVE", bracya_start_x, bracya_start_y, 0));
			map.impacts_on_mapentry.Add(start_quest_on_entry(monumentdata[i + 3]));
		}

		map_data.Add(map);
	}

	/// <summary>
	/// The chasm of the final fight: a pair of winged evil creatures (a fight of fate, no fleeing)
	/// comes out of it when the party takes its first step from (30,30). Winning it leads to the
	/// epilogue (FightSceneManagement.declare_victory).
	/// </summary>
	private void set_map58_CHASM_data() {
		int mapid = 58;
		if (map_data.Count > mapid) {
			Debug.LogError("map " + mapid + " cannot be set as it already exists");
			return;
		}
		MapClass map = new MapClass();
		map.mapid = mapid;

		map.is_this_a_randomised_map = false;
		map.is_this_outdoor_map = false;
		map.music_id = 6;
		map.mapdisplayname = "THE CHASM";
		map.walkmessage = "The chasm swallows all light. Something huge stirs below, and you know there will be no running from what comes.";
		map.maptimescale = 10;

		map.teleportpoints.Add(new TeleportpointClass(30, 30, true, "LEAVE", 140, 66, 0));

		// one group ever, always spawned once the party moves within 20 tiles
		map.monsterspawners.Add(new MonsterSpawnerClass("chasm fate", 30, 36, "pair of winged evil"
			, 0, 0, 99, 99
			, 1, 1, 1
			, 0, 0, 20, 20
			, 1000, 1, 1000, 1
			));

		map.impacts_on_mapentry = new List<MapClass.mapentry_impact> { };

		map_data.Add(map);
	}

	/// <summary>
	/// Kratos' mountain, entered from BRACYA at (143,66): his cracked chest is the random find 12 at
	/// (33,31), which gives his heart instead of loot (WorldInput.SearchLookAndOpen.cs SearchBtn_clicked).
	/// </summary>
	private void set_map59_KRATOS_data() {
		int mapid = 59;
		if (map_data.Count > mapid) {
			Debug.LogError("map " + mapid + " cannot be set as it already exists");
			return;
		}
		MapClass map = new MapClass();
		map.mapid = mapid;

		map.is_this_a_randomised_map = false;
		map.is_this_outdoor_map = true;
		map.music_id = 5;
		map.mapdisplayname = "KRATOS' PEAK";
		map.walkmessage = "The summit is scorched by lightning. This was the seat of Kratos, the spirit of the mountain.";
		map.maptimescale = 10;

		map.teleportpoints.Add(new TeleportpointClass(30, 30, true, "LEAVE", 143, 66, 0));

		// Kratos' chest: found at once, its content is set by the find itself
		map.rdmfind_specifics[12] = set_SIMPLE_lootspec(0, 1, 1, 30, 140, 12, 110, 10, 25);

		map.impacts_on_mapentry = new List<MapClass.mapentry_impact> { };

		map_data.Add(map);
	}

	/// <summary>
	/// An entry impact that opens the quest when the map is entered while the quest is unknown.
	/// </summary>
	private MapClass.mapentry_impact start_quest_on_entry(int questid) {
		MapClass.mapentry_impact impact = new MapClass.mapentry_impact();
		impact.quests_that_are_requirements_to_be_ungiven.Add(questid);
		impact.quests_this_starts.Add(questid);
		return impact;
	}

	/// <summary>
	/// A map id nothing refers to: a level map with a name and nothing else.
	/// </summary>
	private void set_mapPLAIN_data(int mapid) {
		if (map_data.Count > mapid) {
			Debug.LogError("map " + mapid + " cannot be set as it already exists");
			return;
		}
		MapClass map = new MapClass();
		map.mapid = mapid;

		map.is_this_a_randomised_map = false;
		map.is_this_outdoor_map = true;
		map.music_id = 0;
		map.mapdisplayname = "UNCHARTED LANDS";
		map.walkmessage = "Nobody has charted these lands yet.";
		map.maptimescale = 10;

		map.impacts_on_mapentry = new List<MapClass.mapentry_impact> { };

		map_data.Add(map);
	}
}
