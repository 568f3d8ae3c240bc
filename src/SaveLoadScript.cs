// the save files are combinations of different data types. it's a mess.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the party, its six players and the game-wide settings between sessions. Slot data lives in
/// the PlayerPrefs store under keys built as "DoC_party" + slot + "_" + field, and player keys add
/// "pl" + index + "_". Settings use "DoC_" + field and belong to no slot. Backups take another
/// path: the chosen slot is loaded, flattened into one '^'-separated tag/value text in XMLData,
/// masked by toggle_mask_data and written to a file. Restore reverses those steps and then saves
/// the result into the selected slot.
/// </summary>
public class SaveLoadScript : XML_Parser {

	/// <summary>
	/// Read only at the end of the step-by-step save, when regular_save_from_options_menu is false,
	/// to hand control to the scene manager's post-save routine.
	/// </summary>
	public GameObject SceneMGr;
	/// <summary>
	/// Read only at the end of the step-by-step save, when regular_save_from_options_menu is true,
	/// to call the world input's post-save steps instead of the scene manager.
	/// </summary>
	public GameObject WorldMgr;
	/// <summary>
	/// Chooses which completion callback the default case of save_all_partydata_stepbystep_DONTUSE
	/// calls. Nothing in this class assigns it, so whoever starts that save sets it first.
	/// </summary>
	public bool regular_save_from_options_menu;

	/// <summary>
	/// Slot used by every load and save of party data. Start sets -1 for "none" and
	/// select_savegameslot sets a real one. Saving indexes savegameslot_in_use with it, and
	/// restoring a backup writes only when it lies between 0 and 8.
	/// </summary>
	private int savegameslot;
	/// <summary>
	/// Number put into the backup file name by give_filepath_for_backup. Start sets -1 and
	/// select_backupslot replaces it; both execute_backup_procedure and execute_restore_procedure
	/// use whatever value it holds.
	/// </summary>
	private int backupslot;
	/// <summary>
	/// Written to "DoC_overarchingdata_Appversion" by save_overarching_data. load_overarching_data
	/// does not read it back, so it keeps whatever value was assigned from outside this class.
	/// </summary>
	public string DoC_version ;
	/// <summary>
	/// One flag per slot 0 to 8. Start leaves it empty, and load_overarching_data rebuilds it with
	/// exactly nine entries from the "DoC_savegameslotinuse_N" keys, using false for any absent
	/// key.
	/// </summary>
	private List<bool> savegameslot_in_use;
	/// <summary>
	/// Global, not per slot: stored under "DoC_askedabouttutorial" and set to false when that key
	/// is absent.
	/// </summary>
	public bool asked_to_show_tutorial_before ;

	/// <summary>
	/// Every field from here through chosen_rest_option is a game-wide option.
	/// save_overarching_data writes each one under "DoC_" plus its own name. load_overarching_data
	/// reads it back, or assigns a fixed default when the key is missing, such as 60 for
	/// musicvolume, 100 for fightmusicfactor and 80 for soundvolume.
	/// </summary>
	public int musicvolume ;
	public int fightmusicfactor ;
	public int soundvolume;
	public int stepdelay;
	public int movestopvicinity;
	public int dirbutton_size;
	public string daynightcycle;
	public string whereto_itemsunequipped;
	public string whereto_itemsbought ;
	public string whereto_loottakeall;
	public int fightspeed;
	public string fightmessages_wanted ;
	public string fightongoingdamage_wanted ;
	public int fightmessage_fadetime ;
	/// <summary>
	/// Besides being stored as an option, this value is passed by xp_glitch_check to the experience
	/// formula, so changing it changes the cap that check applies.
	/// </summary>
	public int difficulty ;
	public bool autosave_eachmap;
	public bool show_dailyskillreset ;
	public bool alwaysshowhpbars ;
	public bool dir_buttons_work_like_clicks ;
	public bool dungeon_run_walkmode ;
	public bool hiddendungeon_run_walkmode ;
	public bool fightpatricles_surpressed;
	public bool mapzoom_restricted;
	public bool slow_saving;
	public string displaylighting;
	public string chosen_rest_option ;
	public string helperstring;

	/// <summary>
	/// Set together with savegameslot whenever a slot is selected. Unlike savegameslot, it is
	/// persisted under "DoC_lastsavegameslotused", and load_overarching_data sets -1 when that key
	/// is absent.
	/// </summary>
	private int last_used_savegameslot ;

	/// <summary>
	/// Always the first tag of a backup, so tell_me_backup_slot_name can read it as the second
	/// '^'-separated part without parsing the rest. Start sets "blank".
	/// </summary>
	private string backup_description_string ;

	/// <summary>
	/// Cursor of the step-by-step save, naming the case that runs next. save_substep counts within
	/// the two repeating steps, 14 for random maps and 20 for players, and restarts at 0 whenever
	/// the step advances.
	/// </summary>
	private int save_step;
	private int save_substep;
	/// <summary>
	/// Set by the step-by-step save and polled by Update. Once Time.time passes
	/// waiting_timertrigger and waiting_for_what equals "slow_safe", Update clears the flag and
	/// runs the next step.
	/// </summary>
	public bool waiting_on_timer;
	public float waiting_timertrigger;
	public string waiting_for_what;

	/// <summary>
	/// Ids of random maps noted since the list was last cleared, each held once. The quick save
	/// writes a random map's tile data only when its id is here or when told to save all maps, and
	/// step 14 of the step-by-step save requires the id to be here.
	/// </summary>
	private List<int> rdm_mapids_that_changed_since_loaded_state = new List<int>();


	/// <summary>
	/// Concatenating with "" turns a null argument into an empty string. The text is later written
	/// between '^' separators, so a '^' inside it would shift every following tag when the backup
	/// is read back.
	/// </summary>
	public void set_backup_description_string (string newtext) {
		this.backup_description_string = "" + newtext;
	}

	/// <summary>
	/// For backup_no 3 this yields persistentDataPath + "/backup_slot_3.xml". The file holds masked
	/// '^'-separated text rather than XML markup, and a negative number such as the -1 set by Start
	/// goes into the name unchanged.
	/// </summary>
	public string give_filepath_for_backup (int backup_no) {
		return Application.persistentDataPath +  "/backup_slot_" + backup_no + ".xml" ;
	}

	/// <summary>
	/// Loads the file text, still masked, into XMLData and returns true. When no file exists for
	/// that number it returns false and leaves XMLData untouched.
	/// </summary>
	bool read_backup_data (int backup_no) {
		if (System.IO.File.Exists(this.give_filepath_for_backup(backup_no))) {
			// The text stays masked here; execute_restore_procedure and tell_me_backup_slot_name
			// unmask it with toggle_mask_data after this call.
			this.XMLData = new System.Text.StringBuilder(System.IO.File.ReadAllText(this.give_filepath_for_backup(backup_no)));
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Writes XMLData as it stands, so callers mask it first. WriteAllText creates the file or
	/// replaces an existing one.
	/// </summary>
	bool write_backup_data (int backup_no) {
		System.IO.File.WriteAllText(this.give_filepath_for_backup(backup_no), this.XMLData.ToString() );
		Debug.Log("file written, filename: " + this.give_filepath_for_backup(backup_no));
		// Success is judged only by whether the file exists after the write.
		if (System.IO.File.Exists(this.give_filepath_for_backup(backup_no))) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Turns unmasked backup text in XMLData into party and player data, then saves it into the
	/// selected slot. The reads follow the exact tag order that
	/// compile_backup_data_from_current_savegameslot writes, so a field added to one side must be
	/// added at the same position on the other. Returns the negation of any_error. That flag is
	/// also set when the selected slot is outside 0 to 8; in that case the in-memory party has
	/// already been overwritten, but no slot is written.
	/// </summary>
	bool reassemble_and_overwrite_savegameslot_from_xmldata () {
		this.any_error = false;
		// The restore writes into the same Partyclass instance that Gamedata holds, so the
		// in-memory party changes even when the final save step is refused.
		Partyclass thepa = this.GetComponent<Gamedata>().party_data ;

		// Splitting yields tag and value in alternating parts. "partygold^120^currentmap^4^"
		// becomes "partygold", "120", "currentmap", "4" and a trailing empty part.
		this.static_stringparts = this.XMLData.ToString().Split('^');

		// Reset to 0 so the tag reads start from the first part of the freshly split text.
		this.file_tag_counter = 0;

		// The description is the first tag the backup writer emits, so it is the first one read
		// here.
		this.backup_description_string = this.check_tag_and_return_string("backup_description_string");

		// Scalars come next, in the writer's order: gold, current map, place name, position, the
		// two time counters and the dungeon-run flag.
		thepa.partygold = this.check_tag_and_read_int("partygold");
		thepa.currentmap = this.check_tag_and_read_int("currentmap");
		thepa.placename  = this.check_tag_and_return_string("placename");
		thepa.posx = this.check_tag_and_read_int("posx");
		thepa.posy = this.check_tag_and_read_int("posy");
		thepa.smalltimecount = this.check_tag_and_read_int("smalltimecount");
		thepa.totalgametime = this.check_tag_and_read_int("totalgametime");
		thepa.dungeon_run_active = this.check_tag_and_read_bool("dungeon_run_active");

		// queststatus is restored straight into the field, while the writer took its list from
		// handover_complete_queststatus_array.
		thepa.queststatus = this.check_tag_and_read_stringlist("queststatus");
		thepa.questtimestamp = this.check_tag_and_read_intlist("questtimestamp");
		thepa.artefactsfound = this.check_tag_and_read_stringlist("artefactsfound");
		thepa.teleportpointset = this.check_tag_and_read_intlist("teleportpointset");
		thepa.just_take_items_after_fight = this.check_tag_and_read_bool("just_take_items_after_fight");
		thepa.last_used_rest_option_id = this.check_tag_and_read_int("last_used_rest_option_id");

		// Nine spell timer values follow in fixed order: duration, strength and initial duration
		// for the light, wizard-eye and invisibility effects.
		thepa.lightspellduration = this.check_tag_and_read_int("lightspellduration");
		thepa.lightspellstrength = this.check_tag_and_read_int("lightspellstrength");
		thepa.lightspellduration_initial  = this.check_tag_and_read_int("lightspellduration_initial");
		thepa.wizardeyespellduration = this.check_tag_and_read_int("wizardeyespellduration");
		thepa.wizardeyespellstrength = this.check_tag_and_read_int("wizardeyespellstrength");
		thepa.wizardeyespellduration_initial  = this.check_tag_and_read_int("wizardeyespellduration_initial");
		thepa.invisibilityspellduration = this.check_tag_and_read_int("invisibilityspellduration");
		thepa.invisibilityspellstrength = this.check_tag_and_read_int("invisibilityspellstrength");
		thepa.invisibilityspellduration_initial  = this.check_tag_and_read_int("invisibilityspellduration_initial");

		// Item lists use check_tag_and_read_itemclasslist, the reader for what
		// append_xmldata_by_itemclasslist wrote on the backup side.
		thepa.partyinvitems = this.check_tag_and_read_itemclasslist("partyinvitems");
		thepa.partystashitems = this.check_tag_and_read_itemclasslist("partystashitems");
		// The writer put shop items and their last-visit counts together under this single tag.
		// This read fills shopitems, and the visit values are then taken from helper_shoplastvisit
		// below.
		thepa.shopitems = this.check_tag_and_read_shopdata("shopdata_keys");
		// in the next bit move fom the helper_shoplastvisit to the proper shop
		thepa.shop_lastvisited = new Dictionary<string, int>();
		// Each entry is copied into a newly created dictionary, so later changes to
		// helper_shoplastvisit do not reach the party's shop_lastvisited.
		foreach (KeyValuePair<string,int> kvp in helper_shoplastvisit) {
			thepa.shop_lastvisited[kvp.Key] = 0 + kvp.Value;
		}

		thepa.invorstashshown = this.check_tag_and_return_string("invorstashshown");
		thepa.fightpositionx = this.check_tag_and_read_intlist("fightpositionx");
		thepa.fightpositiony = this.check_tag_and_read_intlist("fightpositiony");
		thepa.knownnpcs_NPCid = this.check_tag_and_read_intlist("knownnpcs_NPCid");
		thepa.knownnpcs_mapid = this.check_tag_and_read_intlist("knownnpcs_mapid");
		thepa.knownnpcs_lasttime_talked_to = this.check_tag_and_read_intlist("knownnpcs_lasttime_talked_to");
		thepa.drawnmapsknown = this.check_tag_and_read_intlist("drawnmapsknown");
		// maps_visited and mapknowledge use the bool list readers matching
		// append_xmldata_by_boollist and append_xmldata_by_3dim_boollist.
		thepa.maps_visited = this.check_tag_and_read_boollist("maps_visited");
		thepa.mapknowledge = this.check_tag_and_read_3dim_boollist("mapknowledge");
		// Backups store no separate entered-before list, so it is rebuilt from whichever random
		// maps the text contains.
		thepa.randommap_entered_before = new List<bool>();
		// All random maps come from the single "randommaps_saved_map" tag. The writer concatenated
		// every map into it with '|' and '@' separators.
		thepa.randommaps_saved = this.check_tag_and_read_randommaps("randommaps_saved_map");
		// The list grows with false until the key is a valid index, and then that index is set
		// true. Keys 2 and 5 give false, false, true, false, false, true, whatever order the
		// dictionary yields them in.
		foreach (KeyValuePair<int, created_rdm_mapClass> kvp in thepa.randommaps_saved) {
			while (thepa.randommap_entered_before.Count <= kvp.Key) {
				thepa.randommap_entered_before.Add(false);
			}
			thepa.randommap_entered_before[kvp.Key] = true ;
			Debug.Log("set entered_vefore to true for " + kvp.Key);
		}
		thepa.multientry_current_pos_x = this.check_tag_and_read_intlist("multientry_current_pos_x");
		thepa.multientry_current_pos_y = this.check_tag_and_read_intlist("multientry_current_pos_y");
		thepa.multientry_map_last_visited = this.check_tag_and_read_intlist("multientry_map_last_visited");
		// Conversation data is kept as four groups indexed 0 to 3, and each group is saved under
		// its own numbered tag.
		thepa.conversationtopics[0] = this.check_tag_and_read_stringlist("conversationtopics0");
		thepa.conversationtopics[1] = this.check_tag_and_read_stringlist("conversationtopics1");
		thepa.conversationtopics[2] = this.check_tag_and_read_stringlist("conversationtopics2");
		thepa.conversationtopics[3] = this.check_tag_and_read_stringlist("conversationtopics3");
		thepa.conversationtopicwhenheard[0] = this.check_tag_and_read_intlist("conversationtopicwhenheard0");
		thepa.conversationtopicwhenheard[1] = this.check_tag_and_read_intlist("conversationtopicwhenheard1");
		thepa.conversationtopicwhenheard[2] = this.check_tag_and_read_intlist("conversationtopicwhenheard2");
		thepa.conversationtopicwhenheard[3] = this.check_tag_and_read_intlist("conversationtopicwhenheard3");
		thepa.conversationtopiclastused[0] = this.check_tag_and_read_intlist("conversationtopiclastused0");
		thepa.conversationtopiclastused[1] = this.check_tag_and_read_intlist("conversationtopiclastused1");
		thepa.conversationtopiclastused[2] = this.check_tag_and_read_intlist("conversationtopiclastused2");
		thepa.conversationtopiclastused[3] = this.check_tag_and_read_intlist("conversationtopiclastused3");
		thepa.monsterspawnerdata = this.check_tag_and_read_2dim_intlist("monsterspawnerdata");
		thepa.rdmfindscleared = this.check_tag_and_read_2dim_stringlist("rdmfindscleared");
		thepa.specialfindscleared = this.check_tag_and_read_2dim_intlist("specialfindscleared");
		thepa.usabletilesvisited = this.check_tag_and_read_2dim_stringlist("usabletilesvisited");
		thepa.doorsunlocked = this.check_tag_and_read_2dim_stringlist("doorsunlocked");
		thepa.doorkeys = this.check_tag_and_read_2dim_intlist("doorkeys");
		thepa.chestslooted = this.check_tag_and_read_2dim_stringlist("chestslooted");
		thepa.secretpassagesrevealed = this.check_tag_and_read_2dim_stringlist("secretpassagesrevealed");
		thepa.trainingsunlocked = this.check_tag_and_read_2dim_stringlist("trainingsunlocked");
		thepa.skillsknown = this.check_tag_and_read_boollist("skillsknown");
		thepa.spellsknown = this.check_tag_and_read_boollist("spellsknown");
		thepa.spellbooks = this.check_tag_and_read_2dim_stringlist("spellbooks");
		thepa.monskilled = this.check_tag_and_read_intlist("monskilled");
		// The mgr lists (type name, x, y, the two spotted flags and the spawner origin) are read
		// back in the order the writer emits them.
		thepa.mgrTypename = this.check_tag_and_read_stringlist("mgrTypename");
		thepa.mgrposx = this.check_tag_and_read_intlist("mgrposx");
		thepa.mgrposy = this.check_tag_and_read_intlist("mgrposy");
		thepa.mgrspottedparty = this.check_tag_and_read_boollist("mgrspottedparty");
		thepa.mgrspotted_by_party = this.check_tag_and_read_boollist("mgrspotted_by_party");
		thepa.mgrspawneroriginID = this.check_tag_and_read_intlist("mgrspawneroriginID");
		thepa.partyknowledgesuffix = this.check_tag_and_read_intlist("partyknowledgesuffix");
		thepa.partyknowledgeprefix = this.check_tag_and_read_intlist("partyknowledgeprefix");
		thepa.partyknowledgecond = this.check_tag_and_read_intlist("partyknowledgecond");

		// The backup stores three times the gold as a check value.
		int computed_checker = this.check_tag_and_read_int("checker");

		// When the stored check does not equal three times the restored gold, gold is capped at
		// 666. Gold 500 with checker 1500 stays 500. Gold 5000 with checker 900 becomes 666. Gold
		// 100 with a mismatched checker stays 100.
		if ((computed_checker) != (3 * thepa.partygold)) {
			thepa.partygold = Mathf.Min(666, thepa.partygold);
		}

		// Six player blocks are read, in order 0 to 5, and each is opened by a "player" tag whose
		// value is the index.
		for (int p_i = 0; p_i < 6; p_i++) {
			string checker = "";
			checker = this.check_tag_and_return_string("player");
			// A mismatch only logs a warning, and the values that follow are still assigned to
			// player p_i.
			if (!checker.Equals("" + p_i)) {
				Debug.LogWarning("was expecting player data for pl " + p_i + " but instead reads: " + checker);
			}
			thepa.players[p_i].playername = this.check_tag_and_return_string("playername");
			thepa.players[p_i].pllevel = this.check_tag_and_read_int("pllevel");
			thepa.players[p_i].plclasslevel = this.check_tag_and_read_int("plclasslevel");
			thepa.players[p_i].pllevelups  = this.check_tag_and_read_int("pllevelups");
			thepa.players[p_i].plleveluppoints = this.check_tag_and_read_int("plleveluppoints");
			thepa.players[p_i].plexp = this.check_tag_and_read_int("plexp");
			thepa.players[p_i].plexpfornextlevel = this.check_tag_and_read_int("plexpfornextlevel");
			thepa.players[p_i].plclass = this.check_tag_and_read_int("plclass");

			thepa.players[p_i].plpic_index = this.check_tag_and_read_int("plpic_index");
			thepa.players[p_i].is_male = this.check_tag_and_read_bool("is_male");

			thepa.players[p_i].playerfeats = this.check_tag_and_read_stringlist("playerfeats");
			thepa.players[p_i].playerequipment = this.check_tag_and_read_itemclasslist("playerequipment");
			thepa.players[p_i].playerequipmenttracker = this.check_tag_and_read_stringlist("playerequipmenttracker");
			thepa.players[p_i].plweaponhands = this.check_tag_and_read_int("plweaponhands");
			thepa.players[p_i].plautomatic_heal = this.check_tag_and_read_bool("plautomatic_heal");
			thepa.players[p_i].plsavedautomatic_heal = this.check_tag_and_read_bool("plsavedautomatic_heal");
			thepa.players[p_i].plautomatic_magic_cap = this.check_tag_and_read_int("plautomatic_magic_cap");
			thepa.players[p_i].plsavedautomatic_magic_cap = this.check_tag_and_read_int("plsavedautomatic_magic_cap");
			thepa.players[p_i].plautomatic_main_tactic = this.check_tag_and_return_string("plautomatic_main_tactic");
			thepa.players[p_i].plsavedautomatic_main_tactic = this.check_tag_and_return_string("plsavedautomatic_main_tactic");
			thepa.players[p_i].plautomatic_use_cooldowns = this.check_tag_and_read_bool("plautomatic_use_cooldowns");
			thepa.players[p_i].plsavedautomatic_use_cooldowns = this.check_tag_and_read_bool("plsavedautomatic_use_cooldowns");
			thepa.players[p_i].plautomatic_use_sprint = this.check_tag_and_read_bool("plautomatic_use_sprint");
			thepa.players[p_i].plsavedautomatic_use_sprint = this.check_tag_and_read_bool("plsavedautomatic_use_sprint");
			thepa.players[p_i].plautomaticinterrupt = this.check_tag_and_return_string("plautomaticinterrupt");
			thepa.players[p_i].plsavedautomaticinterrupt = this.check_tag_and_return_string("plsavedautomaticinterrupt");
			thepa.players[p_i].plautoactivated = this.check_tag_and_read_bool("plautoactivated");
			thepa.players[p_i].fightstartposition_relative_x = this.check_tag_and_read_int("fightstartposition_relative_x");
			thepa.players[p_i].fightstartposition_relative_y = this.check_tag_and_read_int("fightstartposition_relative_y");
			thepa.players[p_i].plhp = this.check_tag_and_read_int("plhp");
			thepa.players[p_i].plbasehpmax = this.check_tag_and_read_int("plbasehpmax");
			thepa.players[p_i].plhpmax = this.check_tag_and_read_int("plhpmax");
			thepa.players[p_i].plsp = this.check_tag_and_read_int("plsp");
			thepa.players[p_i].plbasespmax = this.check_tag_and_read_int("plbasespmax");
			thepa.players[p_i].plspmax = this.check_tag_and_read_int("plspmax");
			thepa.players[p_i].plhpsmallcount = this.check_tag_and_read_int("plhpsmallcount");
			thepa.players[p_i].plspsmallcount = this.check_tag_and_read_int("plspsmallcount");
			thepa.players[p_i].plhpregen = this.check_tag_and_read_int("plhpregen");
			thepa.players[p_i].plbasehpregen = this.check_tag_and_read_int("plbasehpregen");
			thepa.players[p_i].plspregen = this.check_tag_and_read_int("plspregen");
			thepa.players[p_i].plbasespregen = this.check_tag_and_read_int("plbasespregen");
			thepa.players[p_i].plbasespeed = this.check_tag_and_read_int("plbasespeed");
			thepa.players[p_i].plrealspeed = this.check_tag_and_read_int("plrealspeed");
			thepa.players[p_i].plbaseevade = this.check_tag_and_read_int("plbaseevade");
			thepa.players[p_i].plrealevade = this.check_tag_and_read_int("plrealevade");
			thepa.players[p_i].plattackspeed = this.check_tag_and_read_int("plattackspeed");
			thepa.players[p_i].plattackrange = this.check_tag_and_read_int("plattackrange");
			thepa.players[p_i].plbasetohit = this.check_tag_and_read_int("plbasetohit");
			thepa.players[p_i].plrealtohit = this.check_tag_and_read_int("plrealtohit");
			thepa.players[p_i].plhpperkill = this.check_tag_and_read_int("plhpperkill");
			thepa.players[p_i].plspperkill = this.check_tag_and_read_int("plspperkill");
			thepa.players[p_i].plspeedperkill = this.check_tag_and_read_int("plspeedperkill");
			thepa.players[p_i].plbaseSTR = this.check_tag_and_read_int("plbaseSTR");
			thepa.players[p_i].plrealSTR = this.check_tag_and_read_int("plrealSTR");
			thepa.players[p_i].plbaseDEX = this.check_tag_and_read_int("plbaseDEX");
			thepa.players[p_i].plrealDEX = this.check_tag_and_read_int("plrealDEX");

			thepa.players[p_i].plbasereselec = this.check_tag_and_read_int("plbasereselec");
			thepa.players[p_i].plbaseresfire = this.check_tag_and_read_int("plbaseresfire");
			thepa.players[p_i].plbaserescold = this.check_tag_and_read_int("plbaserescold");
			thepa.players[p_i].plbaseresmagic = this.check_tag_and_read_int("plbaseresmagic");
			thepa.players[p_i].plbaserespoison = this.check_tag_and_read_int("plbaserespoison");
			thepa.players[p_i].plbaseresdrain = this.check_tag_and_read_int("plbaseresdrain");
			thepa.players[p_i].plbaseresstone = this.check_tag_and_read_int("plbaseresstone");
			thepa.players[p_i].plbaserescrit = this.check_tag_and_read_int("plbaserescrit");
			thepa.players[p_i].plbaseressleep = this.check_tag_and_read_int("plbaseressleep");
			thepa.players[p_i].plbaseresparal = this.check_tag_and_read_int("plbaseresparal");
			thepa.players[p_i].plrealreselec = this.check_tag_and_read_int("plrealreselec");
			thepa.players[p_i].plrealresfire = this.check_tag_and_read_int("plrealresfire");
			thepa.players[p_i].plrealrescold = this.check_tag_and_read_int("plrealrescold");
			thepa.players[p_i].plrealresmagic = this.check_tag_and_read_int("plrealresmagic");
			thepa.players[p_i].plrealrespoison = this.check_tag_and_read_int("plrealrespoison");
			thepa.players[p_i].plrealresdrain = this.check_tag_and_read_int("plrealresdrain");
			thepa.players[p_i].plrealresstone = this.check_tag_and_read_int("plrealresstone");
			thepa.players[p_i].plrealrescrit = this.check_tag_and_read_int("plrealrescrit");
			thepa.players[p_i].plrealressleep = this.check_tag_and_read_int("plrealressleep");
			thepa.players[p_i].plrealresparal = this.check_tag_and_read_int("plrealresparal");

			thepa.players[p_i].plchancecut = this.check_tag_and_read_int("plchancecut");
			thepa.players[p_i].plchancestun = this.check_tag_and_read_int("plchancestun");
			thepa.players[p_i].plchancecritbase = this.check_tag_and_read_int("plchancecritbase");
			thepa.players[p_i].plchancecritreal = this.check_tag_and_read_int("plchancecritreal");
			thepa.players[p_i].plchancestone = this.check_tag_and_read_int("plchancestone");
			thepa.players[p_i].pldam_slice_min = this.check_tag_and_read_int("pldam_slice_min");
			thepa.players[p_i].pldam_slice_max = this.check_tag_and_read_int("pldam_slice_max");
			thepa.players[p_i].pldam_pierce_min = this.check_tag_and_read_int("pldam_pierce_min");
			thepa.players[p_i].pldam_pierce_max = this.check_tag_and_read_int("pldam_pierce_max");
			thepa.players[p_i].pldam_bludg_min = this.check_tag_and_read_int("pldam_bludg_min");
			thepa.players[p_i].pldam_bludg_max = this.check_tag_and_read_int("pldam_bludg_max");
			thepa.players[p_i].pldam_fire_min = this.check_tag_and_read_int("pldam_fire_min");
			thepa.players[p_i].pldam_fire_max = this.check_tag_and_read_int("pldam_fire_max");
			thepa.players[p_i].pldam_cold_min = this.check_tag_and_read_int("pldam_cold_min");
			thepa.players[p_i].pldam_cold_max = this.check_tag_and_read_int("pldam_cold_max");
			thepa.players[p_i].pldam_cold_slow= this.check_tag_and_read_int("pldam_cold_slow");
			thepa.players[p_i].pldam_elec_min  = this.check_tag_and_read_int("pldam_elec_min");
			thepa.players[p_i].pldam_elec_max  = this.check_tag_and_read_int("pldam_elec_max");
			thepa.players[p_i].pldam_magic_min  = this.check_tag_and_read_int("pldam_magic_min");
			thepa.players[p_i].pldam_magic_max  = this.check_tag_and_read_int("pldam_magic_max");
			thepa.players[p_i].pldam_poison_min  = this.check_tag_and_read_int("pldam_poison_min");
			thepa.players[p_i].pldam_poison_max  = this.check_tag_and_read_int("pldam_poison_max");
			thepa.players[p_i].pldam_drain_min  = this.check_tag_and_read_int("pldam_drain_min");
			thepa.players[p_i].pldam_drain_max  = this.check_tag_and_read_int("pldam_drain_max");
			thepa.players[p_i].pllifesteal  = this.check_tag_and_read_int("pllifesteal");
			thepa.players[p_i].plbaseundead_boost = this.check_tag_and_read_int("plbaseundead_boost");
			thepa.players[p_i].plrealundead_boost = this.check_tag_and_read_int("plrealundead_boost");
			thepa.players[p_i].plbaseAC_slice = this.check_tag_and_read_int("plbaseAC_slice");
			thepa.players[p_i].plbaseAC_pierce = this.check_tag_and_read_int("plbaseAC_pierce");
			thepa.players[p_i].plbaseAC_bludg = this.check_tag_and_read_int("plbaseAC_bludg");
			thepa.players[p_i].plAC_slice = this.check_tag_and_read_int("plAC_slice");
			thepa.players[p_i].plAC_pierce = this.check_tag_and_read_int("plAC_pierce");
			thepa.players[p_i].plAC_bludg = this.check_tag_and_read_int("plAC_bludg");
			thepa.players[p_i].platwillaction_name = this.check_tag_and_return_string("platwillaction_name");
			thepa.players[p_i].platwillaction_weaponid  = this.check_tag_and_read_int("platwillaction_weaponid");
			thepa.players[p_i].platwillaction_actionid  = this.check_tag_and_read_int("platwillaction_actionid");
			// Quick actions have their own reader, check_tag_and_read_quickactionlist, the
			// counterpart of append_xmldata_with_quickactionlist.
			thepa.players[p_i].plquickactions = this.check_tag_and_read_quickactionlist("plquickactions");

			thepa.players[p_i].plskilllevels = this.check_tag_and_read_intlist("plskilllevels");
			thepa.players[p_i].plskillincrementallearnings = this.check_tag_and_read_intlist("plskillincrementallearnings");
			thepa.players[p_i].plskillcooldailytracker = this.check_tag_and_read_intlist("plskillcooldailytracker");
			thepa.players[p_i].plspelllevels = this.check_tag_and_read_intlist("plspelllevels");
			thepa.players[p_i].plspellincrementallearnings = this.check_tag_and_read_intlist("plspellincrementallearnings");

			// The four facts counters close each player block; the next pass of the loop then
			// expects the following "player" tag.
			thepa.players[p_i].facts_deaths = this.check_tag_and_read_int("facts_deaths");
			thepa.players[p_i].facts_mobkills = this.check_tag_and_read_int("facts_mobkills");
			thepa.players[p_i].facts_damage_taken = this.check_tag_and_read_int("facts_damage_taken");
			thepa.players[p_i].facts_damage_dealt = this.check_tag_and_read_int("facts_damage_dealt");

		}

		// The slot is written only when no error was flagged while parsing.
		if (!this.any_error) {
			// save it to game
			if (this.savegameslot > -1 & this.savegameslot < 9) {
				// Passing true makes every random map in the restored data get written. The
				// changed-maps list may not name the maps that came from the backup.
				this.save_all_partydata_quick(true);
			} else {
				Debug.LogError ("could not save to savegame slot because slot selected is: " + this.savegameslot);
				any_error = true;
			}
		}

		bool return_bool = !this.any_error;
		return return_bool ;
	}

	/// <summary>
	/// Builds the backup text for the selected slot in XMLData as a flat sequence of "tag^value^"
	/// pairs, with list values encoded by the append helpers. This order is the contract that
	/// reassemble_and_overwrite_savegameslot_from_xmldata reads back, so both must change together.
	/// </summary>
	void compile_backup_data_from_current_savegameslot () {
		// A fresh builder, so nothing from an earlier backup or parse remains before the first
		// tag.
		this.XMLData = new System.Text.StringBuilder("");
		// Reloads the selected slot from the PlayerPrefs store first. The backup therefore holds
		// what is saved in that slot rather than unsaved changes, and the in-memory party is
		// replaced by the slot's contents as a side effect.
		this.loadallpartydata (); // to set all values in the objects

		Partyclass thepa = this.GetComponent<Gamedata>().party_data ;

		// The description goes first so tell_me_backup_slot_name can find it as the second '^'
		// part.
		this.XMLData.Append( "backup_description_string^" + this.backup_description_string + "^");

		// Scalar fields are written inline as "tag^value^"; gold 120 gives "partygold^120^".
		this.XMLData.Append("partygold^" + thepa.partygold + "^");
		this.XMLData.Append("currentmap^" + thepa.currentmap + "^");
		this.XMLData.Append("placename^" + thepa.placename + "^");
		this.XMLData.Append ("posx^" + thepa.posx + "^" );
		this.XMLData.Append ("posy^" + thepa.posy + "^");
		this.XMLData.Append ("smalltimecount^" + thepa.smalltimecount + "^");
		this.XMLData.Append ("totalgametime^" + thepa.totalgametime + "^");
		this.XMLData.Append ("dungeon_run_active^" + thepa.dungeon_run_active + "^");

		// List fields are written as the tag, then the helper's encoding of the list, then the
		// closing '^'.
		this.XMLData.Append ("queststatus^");
		// Quest status is taken from handover_complete_queststatus_array, the same source the
		// quick save uses, rather than from the queststatus field.
		this.append_xmldata_by_stringlist(thepa.handover_complete_queststatus_array());
		this.XMLData.Append ("^");
		this.XMLData.Append ("questtimestamp^");
		this.append_xmldata_by_intlist(thepa.questtimestamp);
		this.XMLData.Append ("^");
		this.XMLData.Append ("artefactsfound^");
		this.append_xmldata_by_stringlist(thepa.artefactsfound);
		this.XMLData.Append ("^");
		this.XMLData.Append ("teleportpointset^");
		this.append_xmldata_by_intlist(thepa.teleportpointset);
		this.XMLData.Append ("^");
		this.XMLData.Append ("just_take_items_after_fight^" + thepa.just_take_items_after_fight + "^");
		this.XMLData.Append ("last_used_rest_option_id^" + thepa.last_used_rest_option_id + "^");

		this.XMLData.Append ("lightspellduration^" + thepa.lightspellduration + "^");
		this.XMLData.Append ("lightspellstrength^" + thepa.lightspellstrength + "^");
		this.XMLData.Append ("lightspellduration_initial^" + thepa.lightspellduration_initial + "^");
		this.XMLData.Append ("wizardeyespellduration^" + thepa.wizardeyespellduration + "^");
		this.XMLData.Append ("wizardeyespellstrength^" + thepa.wizardeyespellstrength + "^");
		this.XMLData.Append ("wizardeyespellduration_initial^" + thepa.wizardeyespellduration_initial + "^");
		this.XMLData.Append ("invisibilityspellduration^" + thepa.invisibilityspellduration + "^");
		this.XMLData.Append ("invisibilityspellstrength^" + thepa.invisibilityspellstrength + "^");
		this.XMLData.Append ("invisibilityspellduration_initial^" + thepa.invisibilityspellduration_initial + "^");

		this.XMLData.Append ("partyinvitems^");
		this.append_xmldata_by_itemclasslist(thepa.partyinvitems, true);
		this.XMLData.Append ("^");
		this.XMLData.Append ("partystashitems^");
		this.append_xmldata_by_itemclasslist(thepa.partystashitems, false);
		this.XMLData.Append ("^");
		this.XMLData.Append ("shopdata_keys^");
		// Shop item lists and their last-visit counts are combined into the single value of the
		// "shopdata_keys" tag. The reader turns it back into shopitems and, through
		// helper_shoplastvisit, into shop_lastvisited.
		this.append_xmldata_by_shopkeydata_dictionary_and_visits (thepa.shopitems,thepa.shop_lastvisited);
		this.XMLData.Append ("^");
		this.XMLData.Append ("invorstashshown^" + thepa.invorstashshown + "^");
		this.XMLData.Append ("fightpositionx^");
		this.append_xmldata_by_intlist (thepa.fightpositionx);
		this.XMLData.Append ("^");
		this.XMLData.Append ("fightpositiony^");
		this.append_xmldata_by_intlist (thepa.fightpositiony);
		this.XMLData.Append ("^");
		this.XMLData.Append ("knownnpcs_NPCid^");
		this.append_xmldata_by_intlist (thepa.knownnpcs_NPCid);
		this.XMLData.Append ("^");
		this.XMLData.Append ("knownnpcs_mapid^");
		this.append_xmldata_by_intlist (thepa.knownnpcs_mapid);
		this.XMLData.Append ("^");
		this.XMLData.Append ("knownnpcs_lasttime_talked_to^");
		this.append_xmldata_by_intlist (thepa.knownnpcs_lasttime_talked_to);
		this.XMLData.Append ("^");
		this.XMLData.Append ("drawnmapsknown^");
		this.append_xmldata_by_intlist (thepa.drawnmapsknown);
		this.XMLData.Append ("^");
		this.XMLData.Append ("maps_visited^");
		this.append_xmldata_by_boollist (thepa.maps_visited);
		this.XMLData.Append ("^");
		this.XMLData.Append ("mapknowledge^");
		// mapknowledge, a list of lists of lists, is encoded by append_xmldata_by_3dim_boollist
		// into this one value.
		this.append_xmldata_by_3dim_boollist (thepa.mapknowledge);
		this.XMLData.Append ("^"); 

		// All random maps share one value. For each index of randommap_entered_before, the writer
		// appends "index|", then the map data or FALSE, then '@'. With flags true and false and
		// map 0 present, the value is "0|<map 0 data>@1|FALSE@".
		this.XMLData.Append ("randommaps_saved_map^");
		Debug.Log("backing up randommaps.  Count of how many I have 'entered_before' in array: " + thepa.randommap_entered_before.Count);
		for (int rd_i = 0; rd_i < thepa.randommap_entered_before.Count; rd_i++) {
			// The index is written even for maps never entered, so the value holds one "i|...@"
			// group per flag.
			this.XMLData.Append("" + rd_i + "|");
			if (thepa.randommap_entered_before[rd_i]) {
				if (thepa.randommaps_saved.ContainsKey(rd_i)) {
					this.append_xmldata_with_rdm_mapdata(thepa.randommaps_saved[rd_i]);
				} else {
					// A flagged map with no stored data is written as FALSE, the same as an index
					// never entered.
					Debug.LogWarning("cannot save rdm map " + rd_i + ". randommap_entered_before says TRUE but randommaps_saved does not contain that Key (yet?).");
					this.XMLData.Append("FALSE");
				}
			} else {
				this.XMLData.Append("FALSE");
			}
			this.XMLData.Append("@");
		}
		this.XMLData.Append ("^");

		this.XMLData.Append ("multientry_current_pos_x^");
		this.append_xmldata_by_intlist (thepa.multientry_current_pos_x);
		this.XMLData.Append ("^");
		this.XMLData.Append ("multientry_current_pos_y^");
		this.append_xmldata_by_intlist (thepa.multientry_current_pos_y);
		this.XMLData.Append ("^");
		this.XMLData.Append ("multientry_map_last_visited^");
		this.append_xmldata_by_intlist (thepa.multientry_map_last_visited);
		this.XMLData.Append ("^");
		// Each of the four conversation groups gets its own numbered tag, 0 to 3, for topics, time
		// heard and time last used.
		this.XMLData.Append ("conversationtopics0^");
		this.append_xmldata_by_stringlist (thepa.conversationtopics[0]);
		this.XMLData.Append ("^");
		this.XMLData.Append ("conversationtopics1^");
		this.append_xmldata_by_stringlist (thepa.conversationtopics[1]);
		this.XMLData.Append ("^");
		this.XMLData.Append ("conversationtopics2^");
		this.append_xmldata_by_stringlist (thepa.conversationtopics[2]);
		this.XMLData.Append ("^");
		this.XMLData.Append ("conversationtopics3^");
		this.append_xmldata_by_stringlist (thepa.conversationtopics[3]);
		this.XMLData.Append ("^");
		this.XMLData.Append ("conversationtopicwhenheard0^");
		this.append_xmldata_by_intlist (thepa.conversationtopicwhenheard[0]);
		this.XMLData.Append ("^");
		this.XMLData.Append ("conversationtopicwhenheard1^");
		this.append_xmldata_by_intlist (thepa.conversationtopicwhenheard[1]);
		this.XMLData.Append ("^");
		this.XMLData.Append ("conversationtopicwhenheard2^");
		this.append_xmldata_by_intlist (thepa.conversationtopicwhenheard[2]);
		this.XMLData.Append ("^");
		this.XMLData.Append ("conversationtopicwhenheard3^");
		this.append_xmldata_by_intlist (thepa.conversationtopicwhenheard[3]);
		this.XMLData.Append ("^");
		this.XMLData.Append ("conversationtopiclastused0^");
		this.append_xmldata_by_intlist (thepa.conversationtopiclastused[0]);
		this.XMLData.Append ("^");
		this.XMLData.Append ("conversationtopiclastused1^");
		this.append_xmldata_by_intlist (thepa.conversationtopiclastused[1]);
		this.XMLData.Append ("^");
		this.XMLData.Append ("conversationtopiclastused2^");
		this.append_xmldata_by_intlist (thepa.conversationtopiclastused[2]);
		this.XMLData.Append ("^");
		this.XMLData.Append ("conversationtopiclastused3^");
		this.append_xmldata_by_intlist (thepa.conversationtopiclastused[3]);
		this.XMLData.Append ("^");
		// The 2dim lists go through append_xmldata_with__2dim_intlist and
		// append_xmldata_with_2dim_stringlist, whose counterparts are the check_tag_and_read_2dim
		// readers.
		this.XMLData.Append ("monsterspawnerdata^");
		this.append_xmldata_with__2dim_intlist (thepa.monsterspawnerdata);
		this.XMLData.Append ("^");
		this.XMLData.Append ("rdmfindscleared^");
		this.append_xmldata_with_2dim_stringlist (thepa.rdmfindscleared);
		this.XMLData.Append ("^");
		this.XMLData.Append ("specialfindscleared^");
		this.append_xmldata_with__2dim_intlist (thepa.specialfindscleared);
		this.XMLData.Append ("^");
		this.XMLData.Append ("usabletilesvisited^");
		this.append_xmldata_with_2dim_stringlist (thepa.usabletilesvisited);
		this.XMLData.Append ("^");
		this.XMLData.Append ("doorsunlocked^");
		this.append_xmldata_with_2dim_stringlist (thepa.doorsunlocked);
		this.XMLData.Append ("^");
		this.XMLData.Append ("doorkeys^");
		this.append_xmldata_with__2dim_intlist (thepa.doorkeys);
		this.XMLData.Append ("^");
		this.XMLData.Append ("chestslooted^");
		this.append_xmldata_with_2dim_stringlist (thepa.chestslooted);
		this.XMLData.Append ("^");
		this.XMLData.Append ("secretpassagesrevealed^");
		this.append_xmldata_with_2dim_stringlist (thepa.secretpassagesrevealed);
		this.XMLData.Append ("^");
		this.XMLData.Append ("trainingsunlocked^");
		this.append_xmldata_with_2dim_stringlist (thepa.trainingsunlocked);
		this.XMLData.Append ("^");
		this.XMLData.Append ("skillsknown^");
		this.append_xmldata_by_boollist (thepa.skillsknown);
		this.XMLData.Append ("^");
		this.XMLData.Append ("spellsknown^");
		this.append_xmldata_by_boollist (thepa.spellsknown);
		this.XMLData.Append ("^");
		this.XMLData.Append ("spellbooks^");
		this.append_xmldata_with_2dim_stringlist (thepa.spellbooks);
		this.XMLData.Append ("^");
		this.XMLData.Append ("monskilled^");
		this.append_xmldata_by_intlist (thepa.monskilled);
		this.XMLData.Append ("^");
		this.XMLData.Append ("mgrTypename^");
		this.append_xmldata_by_stringlist (thepa.mgrTypename);
		this.XMLData.Append ("^");
		this.XMLData.Append ("mgrposx^");
		this.append_xmldata_by_intlist (thepa.mgrposx);
		this.XMLData.Append ("^");
		this.XMLData.Append ("mgrposy^");
		this.append_xmldata_by_intlist (thepa.mgrposy);
		this.XMLData.Append ("^");
		this.XMLData.Append ("mgrspottedparty^");
		this.append_xmldata_by_boollist (thepa.mgrspottedparty);
		this.XMLData.Append ("^");
		this.XMLData.Append ("mgrspotted_by_party^");
		this.append_xmldata_by_boollist (thepa.mgrspotted_by_party);
		this.XMLData.Append ("^");
		this.XMLData.Append ("mgrspawneroriginID^");
		this.append_xmldata_by_intlist (thepa.mgrspawneroriginID);
		this.XMLData.Append ("^");
		this.XMLData.Append ("partyknowledgesuffix^");
		this.append_xmldata_by_intlist (thepa.partyknowledgesuffix);
		this.XMLData.Append ("^");
		this.XMLData.Append ("partyknowledgeprefix^");
		this.append_xmldata_by_intlist (thepa.partyknowledgeprefix);
		this.XMLData.Append ("^");
		this.XMLData.Append ("partyknowledgecond^");
		this.append_xmldata_by_intlist (thepa.partyknowledgecond);
		this.XMLData.Append ("^");

		// The check value is three times the gold, so gold 200 is written with checker 600.
		// reassemble caps the gold at 666 when the two no longer match.
		int computed_checker = 3* thepa.partygold;
		this.XMLData.Append ("checker^" + computed_checker + "^");


		// now for each player one of these: playerclass thepl; and then within this loop, appending all thepl ones.
		for (int p_i = 0; p_i < 6; p_i++) {
			thepl = new Playerclass();

			// When Gamedata holds fewer than six players, the missing player's whole block,
			// including its "player" tag, is left out. The reader's per-index tag check then logs
			// a warning.
			if (this.GetComponent<Gamedata>().player_data.Count < (p_i+1)) {
				Debug.LogWarning("error. trying to save player " + p_i + " but gamedata has no playerclass array that long !! not saving player...");
			} else {
				thepl = this.GetComponent<Gamedata>().player_data[p_i];
				// The "player" tag carries the index, which the reader compares with its own loop
				// counter.
				this.XMLData.Append ("player^" + p_i + "^" );
				this.XMLData.Append("playername^" + thepl.playername + "^");
				this.XMLData.Append("pllevel^" + thepl.pllevel + "^");
				this.XMLData.Append("plclasslevel^" + thepl.plclasslevel + "^");
				this.XMLData.Append("pllevelups^" + thepl.pllevelups + "^");
				this.XMLData.Append("plleveluppoints^" + thepl.plleveluppoints + "^");
				this.XMLData.Append("plexp^" + thepl.plexp + "^");
				this.XMLData.Append("plexpfornextlevel^" + thepl.plexpfornextlevel + "^");
				this.XMLData.Append("plclass^" + thepl.plclass + "^");

				this.XMLData.Append("plpic_index^");
				// Appending the int directly gives the same text as string concatenation; the
				// closing '^' is added by the next call.
				this.XMLData.Append(thepl.plpic_index);
				this.XMLData.Append("^");

				this.XMLData.Append("is_male^");
				this.append_xmldata_by_bool(thepl.is_male);
				this.XMLData.Append("^");

				this.XMLData.Append("playerfeats^");
				this.append_xmldata_by_stringlist(thepl.playerfeats);
				this.XMLData.Append("^");
				this.XMLData.Append("playerequipment^");
				this.append_xmldata_by_itemclasslist(thepl.playerequipment, false);
				this.XMLData.Append("^");
				this.XMLData.Append("playerequipmenttracker^");
				this.append_xmldata_by_stringlist(thepl.playerequipmenttracker);
				this.XMLData.Append("^");
				this.XMLData.Append("plweaponhands^");
				this.XMLData.Append(thepl.plweaponhands);
				this.XMLData.Append("^");
				this.XMLData.Append("plautomatic_heal^");
				this.append_xmldata_by_bool(thepl.plautomatic_heal);
				this.XMLData.Append("^");
				this.XMLData.Append("plsavedautomatic_heal^");
				this.append_xmldata_by_bool(thepl.plsavedautomatic_heal);
				this.XMLData.Append("^");
				this.XMLData.Append("plautomatic_magic_cap^");
				this.XMLData.Append(thepl.plautomatic_magic_cap);
				this.XMLData.Append("^");
				this.XMLData.Append("plsavedautomatic_magic_cap^");
				this.XMLData.Append(thepl.plsavedautomatic_magic_cap);
				this.XMLData.Append("^");

				// The tactic strings are written as they are, so a '^' inside one would shift the
				// tag sequence on restore.
				this.XMLData.Append("plautomatic_main_tactic^");
				this.XMLData.Append(thepl.plautomatic_main_tactic + "^");
				this.XMLData.Append("plsavedautomatic_main_tactic^");
				this.XMLData.Append(thepl.plsavedautomatic_main_tactic + "^");
				this.XMLData.Append("plautomatic_use_cooldowns^");
				this.append_xmldata_by_bool(thepl.plautomatic_use_cooldowns);
				this.XMLData.Append("^");
				this.XMLData.Append("plsavedautomatic_use_cooldowns^");
				this.append_xmldata_by_bool(thepl.plsavedautomatic_use_cooldowns);
				this.XMLData.Append("^");
				this.XMLData.Append("plautomatic_use_sprint^");
				this.append_xmldata_by_bool(thepl.plautomatic_use_sprint);
				this.XMLData.Append("^");
				this.XMLData.Append("plsavedautomatic_use_sprint^");
				this.append_xmldata_by_bool(thepl.plsavedautomatic_use_sprint);
				this.XMLData.Append("^");
				this.XMLData.Append("plautomaticinterrupt^");
				this.XMLData.Append(thepl.plautomaticinterrupt + "^");
				this.XMLData.Append("plsavedautomaticinterrupt^");
				this.XMLData.Append(thepl.plsavedautomaticinterrupt + "^");

				this.XMLData.Append("plautoactivated^");
				this.append_xmldata_by_bool(thepl.plautoactivated);
				this.XMLData.Append("^");

				this.XMLData.Append("fightstartposition_relative_x^");
				this.XMLData.Append(thepl.fightstartposition_relative_x);
				this.XMLData.Append("^");
				this.XMLData.Append("fightstartposition_relative_y^");
				this.XMLData.Append(thepl.fightstartposition_relative_y);
				this.XMLData.Append("^");
				this.XMLData.Append("plhp^" + thepl.plhp + "^");
				this.XMLData.Append("plbasehpmax^" + thepl.plbasehpmax + "^");
				this.XMLData.Append("plhpmax^" + thepl.plhpmax + "^");
				this.XMLData.Append("plsp^" + thepl.plsp + "^");
				this.XMLData.Append("plbasespmax^" + thepl.plbasespmax + "^");
				this.XMLData.Append("plspmax^" + thepl.plspmax + "^");
				this.XMLData.Append("plhpsmallcount^" + thepl.plhpsmallcount + "^");
				this.XMLData.Append("plspsmallcount^" + thepl.plspsmallcount + "^");
				this.XMLData.Append("plhpregen^" + thepl.plhpregen + "^");
				this.XMLData.Append("plbasehpregen^" + thepl.plbasehpregen + "^");
				this.XMLData.Append("plspregen^" + thepl.plspregen + "^");
				this.XMLData.Append("plbasespregen^" + thepl.plbasespregen + "^");
				this.XMLData.Append("plbasespeed^" + thepl.plbasespeed + "^");
				this.XMLData.Append("plrealspeed^" + thepl.plrealspeed + "^");
				this.XMLData.Append("plbaseevade^" + thepl.plbaseevade + "^");
				this.XMLData.Append("plrealevade^" + thepl.plrealevade + "^");
				this.XMLData.Append("plattackspeed^" + thepl.plattackspeed + "^");
				this.XMLData.Append("plattackrange^" + thepl.plattackrange + "^");
				this.XMLData.Append("plbasetohit^" + thepl.plbasetohit + "^");
				this.XMLData.Append("plrealtohit^" + thepl.plrealtohit + "^");
				this.XMLData.Append("plhpperkill^" + thepl.plhpperkill + "^");
				this.XMLData.Append("plspperkill^" + thepl.plspperkill + "^");
				this.XMLData.Append("plspeedperkill^" + thepl.plspeedperkill + "^");
				this.XMLData.Append("plbaseSTR^" + thepl.plbaseSTR + "^");
				this.XMLData.Append("plrealSTR^" + thepl.plrealSTR + "^");
				this.XMLData.Append("plbaseDEX^" + thepl.plbaseDEX + "^");
				this.XMLData.Append("plrealDEX^" + thepl.plrealDEX + "^");

				this.XMLData.Append("plbasereselec^" + thepl.plbasereselec + "^");
				this.XMLData.Append("plbaseresfire^" + thepl.plbaseresfire + "^");
				this.XMLData.Append("plbaserescold^" + thepl.plbaserescold + "^");
				this.XMLData.Append("plbaseresmagic^" + thepl.plbaseresmagic + "^");
				this.XMLData.Append("plbaserespoison^" + thepl.plbaserespoison + "^");
				this.XMLData.Append("plbaseresdrain^" + thepl.plbaseresdrain + "^");
				this.XMLData.Append("plbaseresstone^" + thepl.plbaseresstone + "^");
				this.XMLData.Append("plbaserescrit^" + thepl.plbaserescrit + "^");
				this.XMLData.Append("plbaseressleep^" + thepl.plbaseressleep + "^");
				this.XMLData.Append("plbaseresparal^" + thepl.plbaseresparal + "^");
				this.XMLData.Append("plrealreselec^" + thepl.plrealreselec + "^");
				this.XMLData.Append("plrealresfire^" + thepl.plrealresfire + "^");
				this.XMLData.Append("plrealrescold^" + thepl.plrealrescold + "^");
				this.XMLData.Append("plrealresmagic^" + thepl.plrealresmagic + "^");
				this.XMLData.Append("plrealrespoison^" + thepl.plrealrespoison + "^");
				this.XMLData.Append("plrealresdrain^" + thepl.plrealresdrain + "^");
				this.XMLData.Append("plrealresstone^" + thepl.plrealresstone + "^");
				this.XMLData.Append("plrealrescrit^" + thepl.plrealrescrit + "^");
				this.XMLData.Append("plrealressleep^" + thepl.plrealressleep + "^");
				this.XMLData.Append("plrealresparal^" + thepl.plrealresparal + "^");

				this.XMLData.Append("plchancecut^" + thepl.plchancecut + "^");
				this.XMLData.Append("plchancestun^" + thepl.plchancestun + "^");
				this.XMLData.Append("plchancecritbase^" + thepl.plchancecritbase + "^");
				this.XMLData.Append("plchancecritreal^" + thepl.plchancecritreal + "^");
				this.XMLData.Append("plchancestone^" + thepl.plchancestone + "^");
				this.XMLData.Append("pldam_slice_min^" + thepl.pldam_slice_min + "^");
				this.XMLData.Append("pldam_slice_max^" + thepl.pldam_slice_max + "^");
				this.XMLData.Append("pldam_pierce_min^" + thepl.pldam_pierce_min + "^");
				this.XMLData.Append("pldam_pierce_max^" + thepl.pldam_pierce_max + "^");
				this.XMLData.Append("pldam_bludg_min^" + thepl.pldam_bludg_min + "^");
				this.XMLData.Append("pldam_bludg_max^" + thepl.pldam_bludg_max + "^");
				this.XMLData.Append("pldam_fire_min^" + thepl.pldam_fire_min + "^");
				this.XMLData.Append("pldam_fire_max^" + thepl.pldam_fire_max + "^");
				this.XMLData.Append("pldam_cold_min^" + thepl.pldam_cold_min + "^");
				this.XMLData.Append("pldam_cold_max^" + thepl.pldam_cold_max + "^");
				this.XMLData.Append("pldam_cold_slow^" + thepl.pldam_cold_slow + "^");
				this.XMLData.Append("pldam_elec_min^" + thepl.pldam_elec_min + "^");
				this.XMLData.Append("pldam_elec_max^" + thepl.pldam_elec_max + "^");
				this.XMLData.Append("pldam_magic_min^" + thepl.pldam_magic_min + "^");
				this.XMLData.Append("pldam_magic_max^" + thepl.pldam_magic_max + "^");
				this.XMLData.Append("pldam_poison_min^" + thepl.pldam_poison_min + "^");
				this.XMLData.Append("pldam_poison_max^" + thepl.pldam_poison_max + "^");
				this.XMLData.Append("pldam_drain_min^" + thepl.pldam_drain_min + "^");
				this.XMLData.Append("pldam_drain_max^" + thepl.pldam_drain_max + "^");
				this.XMLData.Append("pllifesteal^" + thepl.pllifesteal + "^");
				this.XMLData.Append("plbaseundead_boost^" + thepl.plbaseundead_boost + "^");
				this.XMLData.Append("plrealundead_boost^" + thepl.plrealundead_boost + "^");
				this.XMLData.Append("plbaseAC_slice^" + thepl.plbaseAC_slice + "^");
				this.XMLData.Append("plbaseAC_pierce^" + thepl.plbaseAC_pierce + "^");
				this.XMLData.Append("plbaseAC_bludg^" + thepl.plbaseAC_bludg + "^");
				this.XMLData.Append("plAC_slice^" + thepl.plAC_slice + "^");
				this.XMLData.Append("plAC_pierce^" + thepl.plAC_pierce + "^");
				this.XMLData.Append("plAC_bludg^" + thepl.plAC_bludg + "^");
				this.XMLData.Append("platwillaction_name^" + thepl.platwillaction_name + "^");
				this.XMLData.Append("platwillaction_weaponid^" + thepl.platwillaction_weaponid + "^");
				this.XMLData.Append("platwillaction_actionid^" + thepl.platwillaction_actionid + "^");

				XMLData.Append("plquickactions^");
				this.append_xmldata_with_quickactionlist(thepl.plquickactions);
				this.XMLData.Append("^");

				this.XMLData.Append("plskilllevels^");
				this.append_xmldata_by_intlist(thepl.plskilllevels);
				this.XMLData.Append("^");
				this.XMLData.Append("plskillincrementallearnings^");
				this.append_xmldata_by_intlist(thepl.plskillincrementallearnings);
				this.XMLData.Append("^");
				this.XMLData.Append("plskillcooldailytracker^");
				this.append_xmldata_by_intlist(thepl.plskillcooldailytracker);
				this.XMLData.Append("^");
				this.XMLData.Append("plspelllevels^");
				this.append_xmldata_by_intlist(thepl.plspelllevels);
				this.XMLData.Append("^");
				this.XMLData.Append("plspellincrementallearnings^");
				this.append_xmldata_by_intlist(thepl.plspellincrementallearnings);
				this.XMLData.Append("^");

				// The facts counters end each player block, matching the last reads of the
				// reader's player loop.
				this.XMLData.Append("facts_deaths^" + thepl.facts_deaths + "^");
				this.XMLData.Append("facts_mobkills^" + thepl.facts_mobkills + "^");
				this.XMLData.Append("facts_damage_taken^" + thepl.facts_damage_taken + "^");
				this.XMLData.Append("facts_damage_dealt^" + thepl.facts_damage_dealt + "^");

			}
		}
	}

	/// <summary>
	/// Backs up the selected slot into the file for backupslot in three steps: compile the slot
	/// into XMLData, mask it, write it. Compiling reloads the slot from the PlayerPrefs store
	/// first. Returns false only when the file is missing after the write.
	/// </summary>
	public bool execute_backup_procedure () {
		this.compile_backup_data_from_current_savegameslot();
		// Logs at most the first 30 characters; Mathf.Min keeps Substring in range when the text
		// is shorter.
		Debug.Log("xmldata compiled, starting with: " + this.XMLData.ToString().Substring(0, Mathf.Min(30,this.XMLData.ToString().Length)) );
		// Masking runs after compiling and before writing, so the file never holds the plain tag
		// text.
		this.toggle_mask_data();
		// The file name uses backupslot as it stands; while Start's -1 is still in place the name
		// becomes "backup_slot_-1.xml".
		bool status = this.write_backup_data(backupslot);
		if (status) {
			return true;
		} else {
			Debug.LogWarning("backup procedure aborted, write_backup returned FALSE");
			return false;
		}
	}

	/// <summary>
	/// Reverses a backup: read the file for backupslot, unmask it with the same toggle, then parse
	/// it and save it into the selected slot. Each failing step logs the stage that stopped the
	/// restore and returns false.
	/// </summary>
	public bool execute_restore_procedure () {
		// When the file is missing, the read fails before any unmasking or parsing, so nothing
		// changes.
		bool status = this.read_backup_data(backupslot);
		if (status) {
			// The mask is its own inverse, so the same call that masked the text on backup
			// restores it here.
			this.toggle_mask_data();
			// Parsing and the slot save happen in this one call, and a false result may still
			// leave the in-memory party overwritten.
			status = this.reassemble_and_overwrite_savegameslot_from_xmldata();
			if (status) {
				return true;
			} else {
				Debug.LogWarning("restore procedure aborted, reassemble returned FALSE");
				return false;
			}
		} else {
			Debug.LogWarning("restore procedure aborted, read_backup_data returned FALSE");
			return false;
		}
	}

	void test_string_stuff () {
	}


	/// <summary>
	/// Masks or unmasks XMLData by exclusive-or of each character with a repeating key. Running it
	/// twice returns the original text, because (c ^ k) ^ k equals c. The input is left in
	/// SecondaryXMLData and XMLData receives the result, so callers always read the outcome from
	/// XMLData.
	/// </summary>
	void toggle_mask_data () {
		// The current text moves into SecondaryXMLData and XMLData starts empty. The result is
		// built by appending one character per input character, so both texts have the same
		// length.
		this.SecondaryXMLData = new System.Text.StringBuilder(this.XMLData.ToString()); // mask will be secondary, XMLDta will be the masked
		this.XMLData = new System.Text.StringBuilder("");
		string mask = "hackersarecodersthatdonthavetheskillstomakegames";
		for (int si = 0; si < this.SecondaryXMLData.Length; si++) {
			// The key repeats by index modulo its length: character 0 pairs with key[0], and the
			// character at index key.Length pairs with key[0] again. The result of each XOR may be
			// any 16-bit value, so the masked text can hold control characters and '^' marks that
			// mean nothing until it is unmasked.
			this.XMLData.Append( (char)(this.SecondaryXMLData[si] ^ mask[ si % mask.Length ] ) ); // byte wise exclusive or, be mindful of data size !
		}
	}
	///////////////////////////////////////////////////
	///////////////////////////////////////////////////
	public void take_note_of_rdm_map_being_used (int mapid) {
		// The id is added only once however often the map is used, so the list length is the
		// number of distinct maps noted.
		if (!this.rdm_mapids_that_changed_since_loaded_state.Contains(mapid)) {
			this.rdm_mapids_that_changed_since_loaded_state.Add(mapid);
		}
	}

	/// <summary>
	/// A new list replaces the old one, so maps noted before this call no longer trigger a write in
	/// the quick save or in step 14.
	/// </summary>
	public void clear_rdm_map_used_list () {
		this.rdm_mapids_that_changed_since_loaded_state = new List<int>();
	}

	/// <summary>
	/// Stores one random map under refkey as an array joined by '@'. Entry 0 is
	/// "width#height#startx#starty". Entries 1 to 5 are tile layers 0, 1, 4, 6 and 7 encoded with
	/// the '#' and '$' separators, and entries 6 to 9 hold light sources, teleport points, monster
	/// spawners and tile dangers. Entries 10 to 14 are never assigned.
	/// </summary>
	private void save_rdm_mapdata_as_stringarray (string refkey, created_rdm_mapClass dgn) {
		// A new 15-entry array is created on each call, so no entry carries over from a previously
		// saved map.
		this.static_thearray_for_rdmmap = new string[15];
		// A 40 by 30 map starting at 2,5 gives "40#30#2#5". Both load_rdm_mapdata_from_stringarray
		// and loadallpartydata split this entry on '#'.
		this.static_thearray_for_rdmmap[0] = "" + dgn.mapwidth + "#" + dgn.mapheight + "#" + dgn.start_x + "#" + dgn.start_y;
		// Each layer encoding lands in the shared static_stringbuilder, so it is copied into the
		// array before the next layer reuses the builder.
		this.make_string_out_of_2dim_intlist(dgn.tiledata["layer0_tiledata"], '#', '$');
		this.static_thearray_for_rdmmap[1] = "" + this.static_stringbuilder.ToString();
		this.make_string_out_of_2dim_intlist(dgn.tiledata["layer1_tiledata"], '#', '$');
		this.static_thearray_for_rdmmap[2] = "" + this.static_stringbuilder.ToString();
		this.make_string_out_of_2dim_intlist(dgn.tiledata["layer4_tiledata"], '#', '$');
		this.static_thearray_for_rdmmap[3] = "" + this.static_stringbuilder.ToString();
		this.make_string_out_of_2dim_intlist(dgn.tiledata["layer6_tiledata"], '#', '$');
		this.static_thearray_for_rdmmap[4] = "" + this.static_stringbuilder.ToString();
		this.make_string_out_of_2dim_intlist(dgn.tiledata["layer7_tiledata"], '#', '$');
		this.static_thearray_for_rdmmap[5] = "" + this.static_stringbuilder.ToString();
		// The object lists use the make_a_string_out_of helpers with the same two separators as
		// the tile layers.
		this.static_thearray_for_rdmmap[6] = "" + this.make_a_string_out_of_lightsource_list(dgn.lightsources, '#', '$');
		this.static_thearray_for_rdmmap[7] = "" + this.make_a_string_out_of_teleportpoint_list(dgn.teleportpoints, '#', '$');
		this.static_thearray_for_rdmmap[8] = "" + this.make_a_string_out_of_monsterspawner_list(dgn.monsterspawners, '#', '$');
		this.static_thearray_for_rdmmap[9] = "" + this.make_a_string_out_of_tiledanger_list(dgn.tiledangers, '#', '$');
		// The ten entries are joined with '@', which is why the encodings inside them use only '#'
		// and '$'.
		PreviewLabs.PlayerPrefs.SetStringArray(refkey, this.static_thearray_for_rdmmap, "@");
	}

	/// <summary>
	/// Refills an existing map object from the array under refkey, in the same order the save uses.
	/// Each tile layer and object list is replaced by a new one before it is filled, so nothing
	/// from the object's earlier contents survives.
	/// </summary>
	private void load_rdm_mapdata_from_stringarray (string refkey, created_rdm_mapClass dgn) {
		// The array comes back split on '@'; entry 0 is the header, and entries 1 to 9 follow the
		// save order.
		this.static_thearray_for_rdmmap = PreviewLabs.PlayerPrefs.GetStringArray(refkey, "@");

		this.static_2nd_stringparts = this.static_thearray_for_rdmmap[0].Split('#');
		// int.TryParse sets its out value to 0 when it fails, and & runs all four parses. An
		// unparseable header field therefore ends as 0 rather than keeping its starting value; the
		// error is logged and loading continues.
		int mapwidthwidth = 250, mapheight = 250, startx = 0, starty = 0;
		if (
			int.TryParse( this.static_2nd_stringparts[0], out mapwidthwidth) &
			int.TryParse( this.static_2nd_stringparts[1], out mapheight)  &
			int.TryParse( this.static_2nd_stringparts[2], out startx)  &
			int.TryParse( this.static_2nd_stringparts[3], out starty)  ) {
		} else {
			Debug.LogError("loading rdm dgn data but entry 0 is not INT parse-able: " + this.static_thearray_for_rdmmap[0]);
		}

		// Only the start position is taken from the header. Width and height reach the object
		// through its constructor, which loadallpartydata calls with the parsed size before this
		// method.
		dgn.start_x = 0 + startx;
		dgn.start_y = 0 + starty;
		// Each layer gets a new list before parsing, and make_2dim_intlist_out_of_string fills the
		// list passed to it.
		dgn.tiledata["layer0_tiledata"] = new List<List<int>>();
		this.make_2dim_intlist_out_of_string(this.static_thearray_for_rdmmap[1], '#', '$', dgn.tiledata["layer0_tiledata"]);
		dgn.tiledata["layer1_tiledata"] = new List<List<int>>();
		this.make_2dim_intlist_out_of_string(this.static_thearray_for_rdmmap[2], '#', '$', dgn.tiledata["layer1_tiledata"]);
		dgn.tiledata["layer4_tiledata"] = new List<List<int>>();
		this.make_2dim_intlist_out_of_string(this.static_thearray_for_rdmmap[3], '#', '$', dgn.tiledata["layer4_tiledata"]);
		dgn.tiledata["layer6_tiledata"] = new List<List<int>>();
		this.make_2dim_intlist_out_of_string(this.static_thearray_for_rdmmap[4], '#', '$', dgn.tiledata["layer6_tiledata"]);
		dgn.tiledata["layer7_tiledata"] = new List<List<int>>();
		this.make_2dim_intlist_out_of_string(this.static_thearray_for_rdmmap[5], '#', '$', dgn.tiledata["layer7_tiledata"]);
		dgn.lightsources = new List<LightsourceClass>();
		this.make_a_lightsource_list_out_of_string(this.static_thearray_for_rdmmap[6], '#', '$', dgn.lightsources);
		dgn.teleportpoints = new List<TeleportpointClass>();
		this.make_a_teleportpoint_list_out_of_string(this.static_thearray_for_rdmmap[7], '#', '$', dgn.teleportpoints);
		dgn.monsterspawners = new List<MonsterSpawnerClass>();
		this.make_a_monsterspawner_list_out_of_string(this.static_thearray_for_rdmmap[8], '#', '$', dgn.monsterspawners);
		dgn.tiledangers = new List<TiledangerClass>();
		this.make_a_tiledanger_list_out_of_string(this.static_thearray_for_rdmmap[9], '#', '$', dgn.tiledangers);
	}
	////////////////////////
	////////////////////////
	public int tell_me_last_slot_used () {
		// Unlike the selected slot, this value survives restarts, because save_overarching_data
		// persists it and load_overarching_data reads it back.
		return this.last_used_savegameslot ;
	}

	public int tell_me_savegame_slot_selected () {
		return this.savegameslot;
	}

	/// <summary>
	/// Returns the lowest slot whose in-use flag is false. The loop walks from 8 down to 0 and each
	/// free slot overwrites the result, so with slots 0 and 1 used and slot 2 free it returns 2.
	/// When all nine are in use, the initial 0 is returned. savegameslot_in_use needs its nine
	/// entries from load_overarching_data first.
	/// </summary>
	public int tell_me_first_free_slot() {
		int first_free_slot = 0;
		for (int nxt_i = 8; nxt_i > -1; nxt_i--) {
			if (! (this.savegameslot_in_use[nxt_i])) {
				first_free_slot = 0 + nxt_i;
			}
		}
		return first_free_slot;
	}


	/// <summary>
	/// Sets both the working slot and the remembered last slot; the latter reaches storage only
	/// with the next save_overarching_data.
	/// </summary>
	public void select_savegameslot (int slot) {
		this.savegameslot = 0 + slot;
		this.last_used_savegameslot = 0 + slot;
		Debug.Log("official savegameslot active se to: " + slot );
	}

	public int tell_me_backup_slot_used () {
		return this.backupslot ;
	}

	/// <summary>
	/// The value is not checked here; the backup and restore procedures turn it into a file name as
	/// it is.
	/// </summary>
	public void select_backupslot (int slot) {
		this.backupslot = 0 + slot;
	}

	/// <summary>
	/// Writes one string per item, joined by '@'. A fresh builder per item keeps one item's text
	/// out of the next, and an empty list writes an empty array.
	/// </summary>
	private void save_Itemclasslist_as_array (string refkey, List<Itemclass> thelist) {
		this.static_thearray_items = new string[thelist.Count];
		for (int i_i = 0; i_i < thelist.Count; i_i++) {
			this.static_stringbuilder = new System.Text.StringBuilder("");

			this.turn_itemdata_to_string_to_append(thelist[i_i], this.static_stringbuilder, false);

			this.static_thearray_items[i_i] = this.static_stringbuilder.ToString();  // all of this only works because this is pretty much all one set of '|'-separated data.
		}
		// '@' joins the item strings, so an item's text from turn_itemdata_to_string_to_append
		// must not contain '@' to come back as one entry.
		PreviewLabs.PlayerPrefs.SetStringArray(refkey, this.static_thearray_items, "@");
	}

	/// <summary>
	/// Adds to result rather than replacing it, so callers pass a new list. Empty strings are
	/// skipped, and every other string becomes a new Itemclass filled by turn_string_to_itemdata.
	/// </summary>
	private void load_Itemclasslist_from_array (string refkey, List<Itemclass> result) {
		this.static_thearray_items = PreviewLabs.PlayerPrefs.GetStringArray(refkey, "@");
		if (this.static_thearray_items.Length > 0) {
			foreach (string thestring in this.static_thearray_items) {
				if (thestring.Length == 0) {
					continue;
				} else {
					result.Add( new Itemclass());
					this.turn_string_to_itemdata(thestring, result[result.Count -1 ]);
				}
			}
		}
	}

	/// <summary>
	/// Each quickaction becomes "name#type#number#level"; an action named "fireball" of type
	/// "spell", number 12, level 3 gives "fireball#spell#12#3". A '#' inside the name or type makes
	/// the loader reject the entry.
	/// </summary>
	private void save_quickactionlist_as_array (string refkey, List<quickaction> thelist) {
		this.static_thearray_otherstrings = new string[thelist.Count];
		for (int qa_i = 0; qa_i < thelist.Count ; qa_i++) {
			quickaction  curr = thelist[qa_i] ;
			this.static_thearray_otherstrings[qa_i] = curr.actionname + "#" + curr.actiontype + "#" + curr.skillspellnumber + "#" + curr.skillspelllevel;
		}
		PreviewLabs.PlayerPrefs.SetStringArray(refkey, this.static_thearray_otherstrings, "@");
	}

	/// <summary>
	/// Appends one quickaction per non-empty stored string. An entry that does not split into four
	/// parts, or whose last two parts are not integers, becomes a "--free--" action with -1 values.
	/// The list therefore keeps one entry per stored slot and positions do not shift.
	/// </summary>
	private void load_quickactionlist_from_array (string refkey, List<quickaction> result) {
		this.static_thearray_otherstrings = PreviewLabs.PlayerPrefs.GetStringArray(refkey, "@");
		if (this.static_thearray_otherstrings.Length > 0) {
			foreach (string thestring in this.static_thearray_otherstrings) {
				if (thestring.Length == 0) {
					continue;
				} else {
					quickaction toadd = new quickaction();
					this.static_stringparts = thestring.Split('#');
					if (this.static_stringparts.Length == 4) {
						int intskillelement = -1, intlevel = -1;
						// & runs both parses even when the first fails, and a failure in either
						// one selects the placeholder.
						if (int.TryParse(this.static_stringparts[2], out intskillelement) & int.TryParse(this.static_stringparts[3], out intlevel)) {
							toadd.actionname = this.static_stringparts[0];
							toadd.actiontype = this.static_stringparts[1];
							toadd.skillspellnumber = intskillelement;
							toadd.skillspelllevel = intlevel;
						} else {
							Debug.LogError("loading quickactionlist '" + refkey + "' from array but the last two are no both INT parse-able: " + thestring);
							// The placeholder uses the same "--free--" name that loadallpartydata
							// checks when deciding whether to assign default quick actions.
							toadd.actionname = "--free--";
							toadd.actiontype = "--free--";
							toadd.skillspellnumber = -1;
							toadd.skillspelllevel = -1;
						}
					} else {
						Debug.LogError("loading quickactionlist '" + refkey + "' from array but one element does not have exactly 4 elements: " + thestring);
						// Same placeholder as for unparseable numbers, so a malformed entry still
						// occupies its slot.
						toadd.actionname = "--free--";
						toadd.actiontype = "--free--";
						toadd.skillspellnumber = -1;
						toadd.skillspelllevel = -1;
					}
					result.Add(toadd);
				}
			}
		}
	}

	/// <summary>
	/// Stores a list of int lists. Each inner list is joined with '#', and the outer list is joined
	/// with '@' by SetStringArray. [[1,2],[],[3]] becomes "1#2", "" and "3", so an empty inner list
	/// keeps its position as an empty string.
	/// </summary>
	private void save_2dim_intlist_as_array (string refkey, List<List<int>> thelist) {
		this.static_thearray_otherstrings = new string[thelist.Count];
		this.static_longstring = "";
		for (int l_i = 0; l_i < thelist.Count; l_i++) {
			this.static_longstring = "";
			for (int m_i = 0; m_i < thelist[l_i].Count; m_i++) {
				this.static_longstring += "" + thelist[l_i][m_i];
				if (m_i < (thelist[l_i].Count - 1) ) {
					this.static_longstring += "#";
				}
			}
			this.static_thearray_otherstrings[l_i] = "" + this.static_longstring;
		}
		// SetStringArray puts '@' between the inner lists, which is why the inner separator is a
		// different character.
		PreviewLabs.PlayerPrefs.SetStringArray(refkey, this.static_thearray_otherstrings, "@");
	}

	/// <summary>
	/// Appends to result. Every stored string, even an empty one, adds an inner list first, so
	/// outer positions survive a round trip: "1#2", "" and "3" come back as [[1,2],[],[3]]. A value
	/// that fails to parse becomes 0 with a logged error.
	/// </summary>
	private void load_2dim_intlist_from_array (string refkey, List<List<int>> result) {
		this.static_thearray_otherstrings = PreviewLabs.PlayerPrefs.GetStringArray(refkey, "@");
		this.static_stringparts = new string[1];
		if (this.static_thearray_otherstrings.Length > 0) {
			foreach (string thestring in this.static_thearray_otherstrings) {
				// The inner list is added before the empty check, which keeps an empty entry as an
				// empty inner list instead of dropping it.
				result.Add( new List<int>() );
				if (thestring.Length == 0) {
					continue;
				} else {
					// Empty parts are skipped, so "1##2" loads as [1,2].
					this.static_stringparts = thestring.Split('#');
					foreach (string st in this.static_stringparts) {
						if (st.Length == 0) {
							// could have trailing empty stringparts ...
						} else {
							int stint = 0;
							if (int.TryParse(st, out stint)) {
								result[result.Count -1].Add(stint);
							} else {
								Debug.LogError("loading 2dim-intlist '" + refkey + "' from array but one element can't be parsed to int: " + st);
								// A 0 is added so the inner list keeps one value per stored part.
								result[result.Count-1].Add (0);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same layout as the int version: inner strings joined by '#', outer entries by '@'. A string
	/// containing '#' or '@' would be split apart on loading.
	/// </summary>
	private void save_2dim_stringlist_as_array (string refkey, List<List<string>> thelist) {
		this.static_thearray_otherstrings = new string[thelist.Count];
		this.static_longstring = "";
		for (int sl_i = 0; sl_i < thelist.Count; sl_i++) {
			this.static_longstring = "";
			for (int n_i = 0; n_i < thelist[sl_i].Count; n_i++) {
				this.static_longstring = this.static_longstring + "" +  thelist[sl_i][n_i];
				if (n_i < (thelist[sl_i].Count - 1) ) {
					this.static_longstring = this.static_longstring + '#' ;
				}
			}
			this.static_thearray_otherstrings[sl_i] = "" + this.static_longstring;
		}
		PreviewLabs.PlayerPrefs.SetStringArray(refkey, this.static_thearray_otherstrings, "@");
	}

	/// <summary>
	/// Mirrors load_2dim_intlist_from_array for strings. Each stored entry, even an empty one, gets
	/// an inner list, and empty parts are dropped, so "a##b" loads as ["a","b"].
	/// </summary>
	private void load_2dim_stringlist_from_array (string refkey, List<List<string>> result) {
		this.static_thearray_otherstrings = PreviewLabs.PlayerPrefs.GetStringArray(refkey, "@");
		this.static_stringparts = new string[1];
		foreach (string thestring in this.static_thearray_otherstrings) {
			result.Add( new List<string>() );
			if (thestring.Length == 0) {
				continue;
			} else {
				this.static_stringparts = thestring.Split('#');
				foreach (string st in this.static_stringparts) {
					if (st.Length == 0) {
						// could have trailing empty stringparts ...
					} else {
						result[result.Count -1].Add(st);
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads the layout save_2dim_boollist_as_array writes. Only the exact texts "TRUE" and "FALSE"
	/// count; anything else is logged and stored as false. An empty entry still yields an empty
	/// inner list.
	/// </summary>
	private void load_2dim_boollist_from_array (string refkey, List<List<bool>> result) {
		this.static_stringparts = PreviewLabs.PlayerPrefs.GetStringArray(refkey, "@");
		foreach (string thestring in this.static_stringparts) {
			result.Add( new List<bool>());
			if (thestring.Length == 0) {
				continue;
			} else {
				this.static_2nd_stringparts = thestring.Split('#');
				foreach (string tstring in this.static_2nd_stringparts) {
					if (tstring.Length == 0) {
						continue;
					}
					if (tstring.Equals("TRUE")) {
						result[result.Count -1].Add(true);
					} else if (tstring.Equals("FALSE")) {
						result[result.Count -1].Add(false);
					} else {
						Debug.LogError("loading 2dim boollist '" + refkey + "' from array but one element can't be parsed to bool: " + tstring);
						result[result.Count -1].Add( false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Unlike the 2dim loaders, an empty entry adds nothing here. Anything other than "TRUE" or
	/// "FALSE" becomes false with a logged error.
	/// </summary>
	private void load_boollist_from_array (string refkey, List<bool> result) {
		this.static_stringparts = PreviewLabs.PlayerPrefs.GetStringArray(refkey, "@");
		foreach (string thestring in this.static_stringparts) {
			if (thestring.Length == 0) {
				continue;
			} else {
				if (thestring.Equals("TRUE")) {
					result.Add(true);
				} else if (thestring.Equals("FALSE")) {
					result.Add(false);
				} else {
					Debug.LogError("loading boollist '" + refkey + "' from array but one element can't be parsed to bool: " + thestring);
					result.Add( false);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds party_data.mapknowledge directly instead of filling a passed list. Three separators
	/// nest the data: '@' between outer entries, '$' between middle lists and '#' between flags.
	/// "TRUE#FALSE$" followed by an empty entry loads as [[[true,false],[]],[]].
	/// </summary>
	private void load_mapknowledge_a_3dim_boollist_from_array (string refkey) {
		this.static_stringparts = PreviewLabs.PlayerPrefs.GetStringArray(refkey, "@");
		Partyclass thepa = this.GetComponent<Gamedata>().party_data;
		// A new outer list replaces the previous map knowledge before the first entry is added.
		thepa.mapknowledge = new List<List<List<bool>>>();
		foreach (string thestring in this.static_stringparts) {
			// Each stored entry becomes one list of lists, even an empty entry, so outer positions
			// survive the round trip.
			List<List<bool>> cur_addlist = new List<List<bool>>();
			if (thestring.Length == 0) {
				// empty entry means everything was false
			} else {
				// '$' separates middle lists, and '#' separates the flags inside each one.
				this.static_2nd_stringparts = thestring.Split('$');
				foreach (string thestring_2nd in this.static_2nd_stringparts) {
					List<bool> cur_addlist_2nd = new List<bool>();
					if (thestring_2nd.Length == 0) {
						// no check for length.  it's possible to save for only [0] ... entry 
					} else {
						this.static_3rd_stringparts = thestring_2nd.Split('#');
						foreach (string st in this.static_3rd_stringparts) {
							if (st.Length == 0) {
								continue;
							}
							if (st.Equals("TRUE")) {
								cur_addlist_2nd.Add(true);
							} else if (st.Equals("FALSE")) {
								cur_addlist_2nd.Add(false);
							} else {
								Debug.LogError("loading 3dim boollist '" + refkey + "' from array but one element can't be parsed to bool: " + st);
								cur_addlist_2nd.Add( false);
							}
						}
					}
					// The middle list is added even when empty, which makes "TRUE$" load as two
					// middle lists, [true] and [].
					cur_addlist.Add(cur_addlist_2nd);
				}
			}
			thepa.mapknowledge.Add(cur_addlist);
		}
	}

	/// <summary>
	/// Produces the format load_mapknowledge_a_3dim_boollist_from_array reads, with a separator
	/// only between items and never after the last. [[[true,false],[]],[]] gives "TRUE#FALSE$" and
	/// an empty string.
	/// </summary>
	private void save_3dim_boollist_as_array (string refkey, List<List<List<bool>>> thelist) {
		this.static_stringparts = new string[thelist.Count];
		for (int sl_i = 0; sl_i < thelist.Count; sl_i++) {
			this.static_longstring = "";
			for (int n_i = 0; n_i < thelist[sl_i].Count; n_i++) {
				string inner_longstring = "";
				for (int o_i = 0; o_i < thelist[sl_i][n_i].Count; o_i++) {
					if (thelist[sl_i][n_i][o_i]) {
						inner_longstring += "TRUE";
					} else {
						inner_longstring += "FALSE";
					}
					if (o_i < (thelist[sl_i][n_i].Count - 1) ) {
						inner_longstring = inner_longstring + '#' ;
					}
				}
				this.static_longstring = this.static_longstring + "" + inner_longstring;
				if (n_i < (thelist[sl_i].Count - 1) ) {
					this.static_longstring = this.static_longstring + '$' ;
				}
			}
			this.static_stringparts[sl_i] = "" + this.static_longstring;
		}
		// '@' joins the outer entries, so it never collides with the '$' and '#' used inside them.
		PreviewLabs.PlayerPrefs.SetStringArray(refkey, this.static_stringparts, "@");
	}

	/// <summary>
	/// Same as the 3dim writer without the '$' level: each inner list becomes "TRUE" and "FALSE"
	/// texts joined by '#', one array entry per inner list.
	/// </summary>
	private void save_2dim_boollist_as_array (string refkey, List<List<bool>> thelist) {
		this.static_stringparts = new string[thelist.Count];
		for (int sl_i = 0; sl_i < thelist.Count; sl_i++) {
			this.static_longstring = "";
			for (int oi = 0; oi < thelist[sl_i].Count; oi++) {
				if (thelist[sl_i][oi]) {
					this.static_longstring += "TRUE";
				} else {
					this.static_longstring += "FALSE";
				}
				if (oi < (thelist[sl_i].Count - 1) ) {
					this.static_longstring = this.static_longstring + '#' ;
				}
			}
			this.static_stringparts[sl_i] = "" + this.static_longstring;
		}
		PreviewLabs.PlayerPrefs.SetStringArray(refkey, this.static_stringparts, "@");
	}

	/// <summary>
	/// One array entry per flag, "TRUE" or "FALSE", the only texts the bool loaders accept.
	/// </summary>
	private void save_boollist_as_array (string refkey, List<bool> thelist) {
		this.static_stringparts = new string[thelist.Count];
		for (int sl_i = 0; sl_i < thelist.Count; sl_i++) {
			if (thelist[sl_i]) {
				this.static_stringparts[sl_i] = "TRUE";
			} else {
				this.static_stringparts[sl_i] = "FALSE";
			}
		}
		PreviewLabs.PlayerPrefs.SetStringArray(refkey, this.static_stringparts, "@");
	}

	/// <summary>
	/// Ints are stored as decimal text; load_intlist_from_array parses them back and turns failures
	/// into 0.
	/// </summary>
	private void save_intlist_as_array (string refkey, List<int> thelist) {
		this.static_stringparts = new string[thelist.Count];
		for (int sl_i = 0; sl_i < thelist.Count; sl_i++) {
			this.static_stringparts[sl_i] = "" + thelist[sl_i];
		}
		PreviewLabs.PlayerPrefs.SetStringArray(refkey, this.static_stringparts, "@");
	}

	private void load_intlist_from_array (string refkey, List<int> result) {
		this.static_stringparts = PreviewLabs.PlayerPrefs.GetStringArray(refkey, "@");
		foreach (string thestring in this.static_stringparts) {
			if (thestring.Length == 0) {
				continue;
			} else {
				int stint = 0;
				if (int.TryParse(thestring, out stint)) {
					result.Add(stint);
				} else {
					Debug.LogError("loading intlist '" + refkey + "' from array but one element can't be parsed to int: " + thestring);
					result.Add (0);
				}
			}
		}
	}

	/// <summary>
	/// Strings are stored as they are. A string containing '@', the join character, would come back
	/// as several entries, and an empty string would be dropped on loading.
	/// </summary>
	private void save_stringlist_as_array (string refkey, List<string> thelist) {
		this.static_stringparts = new string[thelist.Count];
		for (int sl_i = 0; sl_i < thelist.Count; sl_i++) {
			this.static_stringparts[sl_i] = thelist[sl_i];
		}
		PreviewLabs.PlayerPrefs.SetStringArray(refkey, this.static_stringparts, "@");
	}

	/// <summary>
	/// Skips empty entries, so a list saved with "" elements loads shorter than it was.
	/// </summary>
	private void load_stringlist_from_array (string refkey, List<string> result) {
		this.static_stringparts = PreviewLabs.PlayerPrefs.GetStringArray(refkey, "@");
		foreach (string thestring in this.static_stringparts) {
			if (thestring.Length == 0) {
				continue;
			} else {
				result.Add(thestring);
			}
		}
	}

	//////////////////////////////////
	//////////////////////////////////

	public void save_all_partydata_quick (bool save_all_maps_regardless) {
		// Saves the whole party and six players into the selected slot in one call and flushes at
		// the end. A random map is written only when its id is in the changed-maps list or
		// save_all_maps_regardless is true; fct is a constant true, so that comparison just tests
		// the flag. The selected slot must be 0 to 8, and load_overarching_data must already have
		// built savegameslot_in_use, or the next line indexes out of range.
		bool fct = true;
		// The in-use flag is set before save_overarching_data runs, so the stored
		// "DoC_savegameslotinuse_N" key already shows the slot as used.
		this.savegameslot_in_use[this.savegameslot] = true;
		this.save_overarching_data();
		Partyclass thepa = this.GetComponent<Gamedata>().party_data;
		// Slot 2 gives the prefix "DoC_party2_", so gold is stored under "DoC_party2_partygold".
		string keystartstring = "DoC_party" + this.savegameslot + "_";
		string thekey = "";

		thekey = keystartstring + "partygold";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.partygold);

		thekey = keystartstring + "currentmap";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.currentmap);

		thekey = keystartstring + "placename";
		PreviewLabs.PlayerPrefs.SetString(thekey, thepa.placename);

		thekey = keystartstring + "posx";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.posx);

		thekey = keystartstring + "posy";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.posy);

		thekey = keystartstring + "smalltimecount";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.smalltimecount);

		thekey = keystartstring + "totalgametime";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.totalgametime);

		thekey = keystartstring + "dungeon_run_active";
		PreviewLabs.PlayerPrefs.SetBool(thekey, thepa.dungeon_run_active);

		// Quest status is saved from handover_complete_queststatus_array, while loadallpartydata
		// reads it straight into queststatus.
		thekey = keystartstring + "queststatus";
		this.save_stringlist_as_array(thekey, thepa.handover_complete_queststatus_array());
		thekey = keystartstring + "questtimestamp";
		this.save_intlist_as_array(thekey, thepa.questtimestamp);
		thekey = keystartstring + "artefactsfound";
		this.save_stringlist_as_array(thekey, thepa.artefactsfound);
		thekey = keystartstring + "teleportpointset";
		this.save_intlist_as_array(thekey, thepa.teleportpointset);

		thekey = keystartstring + "just_take_items_after_fight";
		PreviewLabs.PlayerPrefs.SetBool(thekey, thepa.just_take_items_after_fight);
		thekey = keystartstring + "last_used_rest_option_id";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.last_used_rest_option_id);

		thekey = keystartstring + "lightspellduration";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.lightspellduration);
		thekey = keystartstring + "lightspellstrength";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.lightspellstrength);
		thekey = keystartstring + "lightspellduration_initial";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.lightspellduration_initial);
		thekey = keystartstring + "wizardeyespellduration";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.wizardeyespellduration);
		thekey = keystartstring + "wizardeyespellstrength";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.wizardeyespellstrength);
		thekey = keystartstring + "wizardeyespellduration_initial";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.wizardeyespellduration_initial);
		thekey = keystartstring + "invisibilityspellduration";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.invisibilityspellduration);
		thekey = keystartstring + "invisibilityspellstrength";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.invisibilityspellstrength);
		thekey = keystartstring + "invisibilityspellduration_initial";
		PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.invisibilityspellduration_initial);

		// Inventory, stash and every shop's list all use save_Itemclasslist_as_array, one
		// '@'-joined string array per list.
		thekey = keystartstring + "partyinvitems";
		this.save_Itemclasslist_as_array(thekey, thepa.partyinvitems);
		thekey = keystartstring + "partystashitems";
		this.save_Itemclasslist_as_array(thekey, thepa.partystashitems);
		// Shop names are collected as their items are saved and then stored as "shopdatakeys",
		// because loading has no other way to know which "shopitems_" and "shoplastvisited_" keys
		// exist.
		List<string> keylist = new List<string>();
		foreach (KeyValuePair<string, List<Itemclass>> kvp in thepa.shopitems) {
			string curkey = kvp.Key;
			keylist.Add(curkey);
			thekey = keystartstring + "shopitems_" + curkey;
			this.save_Itemclasslist_as_array(thekey, kvp.Value);
			thekey = keystartstring + "shoplastvisited_" + curkey;
			if (thepa.shop_lastvisited.ContainsKey(curkey)) {
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.shop_lastvisited[curkey]);
			} else {
				Debug.LogWarning("shopitems saved but had no LASTVISIT entry. created empty: " + kvp.Key );
				// A shop without a last-visit entry is stored with -100000 and a warning, so the
				// key that loading reads still exists.
				PreviewLabs.PlayerPrefs.SetInt(thekey, -100000);
			}
		}
		thekey = keystartstring + "shopdatakeys";
		this.save_stringlist_as_array (thekey, keylist);

		thekey = keystartstring + "invorstashshown";
		PreviewLabs.PlayerPrefs.SetString(thekey, thepa.invorstashshown);
		thekey = keystartstring + "fightpositionx";
		this.save_intlist_as_array(thekey, thepa.fightpositionx);
		thekey = keystartstring + "fightpositiony";
		this.save_intlist_as_array(thekey, thepa.fightpositiony);

		thekey = keystartstring + "knownnpcs_NPCid";
		this.save_intlist_as_array(thekey, thepa.knownnpcs_NPCid);
		thekey = keystartstring + "knownnpcs_mapid";
		this.save_intlist_as_array(thekey, thepa.knownnpcs_mapid);
		thekey = keystartstring + "knownnpcs_lasttime_talked_to";
		this.save_intlist_as_array(thekey, thepa.knownnpcs_lasttime_talked_to);
		thekey = keystartstring + "drawnmapsknown";
		this.save_intlist_as_array(thekey, thepa.drawnmapsknown);

		thekey = keystartstring + "maps_visited";
		this.save_boollist_as_array(thekey, thepa.maps_visited);

		// mapknowledge uses the three-separator layout of save_3dim_boollist_as_array.
		thekey = keystartstring + "mapknowledge";
		this.save_3dim_boollist_as_array(thekey, thepa.mapknowledge);

		// The flags are stored apart from the maps. loadallpartydata reads them first and looks
		// for a map key only where the flag is true.
		thekey = keystartstring + "randommap_entered_before";
		this.save_boollist_as_array(thekey, thepa.randommap_entered_before);

		// Map i is stored under "randommaps_saved_map" + i. A flagged map missing from
		// randommaps_saved is skipped with a warning, leaving any key from an earlier save in
		// place.
		for (int rdm_i = 0; rdm_i < thepa.randommap_entered_before.Count ; rdm_i++) {
			if (thepa.randommap_entered_before[rdm_i]) {
				if (thepa.randommaps_saved.ContainsKey(rdm_i)) {
					// The non-short-circuit | evaluates both sides. A map neither noted nor forced
					// keeps the data written by an earlier save.
					if  (
						(this.rdm_mapids_that_changed_since_loaded_state.Contains(rdm_i) ) |
						(save_all_maps_regardless == fct)
						) {
						thekey = keystartstring + "randommaps_saved_map" + rdm_i ;
						this.save_rdm_mapdata_as_stringarray(thekey, thepa.randommaps_saved[rdm_i]);
					}
				} else {
					Debug.LogWarning("cannot save rdm map " + rdm_i + ". randommap_entered_before says TRUE but randommaps_saved does not contain that Key (yet?).");
				}
			}
		}
		thekey = keystartstring + "multientry_current_pos_x";
		this.save_intlist_as_array(thekey, thepa.multientry_current_pos_x);
		thekey = keystartstring + "multientry_current_pos_y";
		this.save_intlist_as_array(thekey, thepa.multientry_current_pos_y);
		thekey = keystartstring + "multientry_map_last_visited";
		this.save_intlist_as_array(thekey, thepa.multientry_map_last_visited);

		// The four conversation groups are stored under keys ending in 0 to 3.
		thekey = keystartstring + "conversationtopics0";
		this.save_stringlist_as_array(thekey, thepa.conversationtopics[0]);
		thekey = keystartstring + "conversationtopics1";
		this.save_stringlist_as_array(thekey, thepa.conversationtopics[1]);
		thekey = keystartstring + "conversationtopics2";
		this.save_stringlist_as_array(thekey, thepa.conversationtopics[2]);
		thekey = keystartstring + "conversationtopics3";
		this.save_stringlist_as_array(thekey, thepa.conversationtopics[3]);
		thekey = keystartstring + "conversationtopicwhenheard0";
		this.save_intlist_as_array(thekey, thepa.conversationtopicwhenheard[0]);
		thekey = keystartstring + "conversationtopicwhenheard1";
		this.save_intlist_as_array(thekey, thepa.conversationtopicwhenheard[1]);
		thekey = keystartstring + "conversationtopicwhenheard2";
		this.save_intlist_as_array(thekey, thepa.conversationtopicwhenheard[2]);
		thekey = keystartstring + "conversationtopicwhenheard3";
		this.save_intlist_as_array(thekey, thepa.conversationtopicwhenheard[3]);
		thekey = keystartstring + "conversationtopiclastused0";
		this.save_intlist_as_array(thekey, thepa.conversationtopiclastused[0]);
		thekey = keystartstring + "conversationtopiclastused1";
		this.save_intlist_as_array(thekey, thepa.conversationtopiclastused[1]);
		thekey = keystartstring + "conversationtopiclastused2";
		this.save_intlist_as_array(thekey, thepa.conversationtopiclastused[2]);
		thekey = keystartstring + "conversationtopiclastused3";
		this.save_intlist_as_array(thekey, thepa.conversationtopiclastused[3]);

		// The 2dim lists keep their outer positions through save and load, including empty inner
		// lists.
		thekey = keystartstring + "monsterspawnerdata";
		this.save_2dim_intlist_as_array(thekey, thepa.monsterspawnerdata);
		thekey = keystartstring + "rdmfindscleared";
		this.save_2dim_stringlist_as_array(thekey, thepa.rdmfindscleared);
		thekey = keystartstring + "specialfindscleared";
		this.save_2dim_intlist_as_array(thekey, thepa.specialfindscleared);
		thekey = keystartstring + "usabletilesvisited";
		this.save_2dim_stringlist_as_array(thekey, thepa.usabletilesvisited);
		thekey = keystartstring + "doorsunlocked";
		this.save_2dim_stringlist_as_array(thekey, thepa.doorsunlocked);
		thekey = keystartstring + "doorkeys";
		this.save_2dim_intlist_as_array(thekey, thepa.doorkeys);
		thekey = keystartstring + "chestslooted";
		this.save_2dim_stringlist_as_array(thekey, thepa.chestslooted);
		thekey = keystartstring + "secretpassagesrevealed";
		this.save_2dim_stringlist_as_array(thekey, thepa.secretpassagesrevealed);
		thekey = keystartstring + "trainingsunlocked";
		this.save_2dim_stringlist_as_array(thekey, thepa.trainingsunlocked);
		thekey = keystartstring + "skillsknown";
		this.save_boollist_as_array(thekey, thepa.skillsknown);
		thekey = keystartstring + "spellsknown";
		this.save_boollist_as_array(thekey, thepa.spellsknown);
		thekey = keystartstring + "spellbooks";
		this.save_2dim_stringlist_as_array(thekey, thepa.spellbooks);
		thekey = keystartstring + "monskilled";
		this.save_intlist_as_array(thekey, thepa.monskilled);
		thekey = keystartstring + "mgrTypename";
		this.save_stringlist_as_array(thekey, thepa.mgrTypename);
		thekey = keystartstring + "mgrposx";
		this.save_intlist_as_array(thekey, thepa.mgrposx);
		thekey = keystartstring + "mgrposy";
		this.save_intlist_as_array(thekey, thepa.mgrposy);
		thekey = keystartstring + "mgrspottedparty";
		this.save_boollist_as_array(thekey, thepa.mgrspottedparty);
		thekey = keystartstring + "mgrspotted_by_party";
		this.save_boollist_as_array(thekey, thepa.mgrspotted_by_party);
		thekey = keystartstring + "mgrspawneroriginID";
		this.save_intlist_as_array(thekey, thepa.mgrspawneroriginID);
		thekey = keystartstring + "partyknowledgesuffix";
		this.save_intlist_as_array(thekey, thepa.partyknowledgesuffix);
		thekey = keystartstring + "partyknowledgeprefix";
		this.save_intlist_as_array(thekey, thepa.partyknowledgeprefix);
		thekey = keystartstring + "partyknowledgecond";
		this.save_intlist_as_array(thekey, thepa.partyknowledgecond);

		// Six players are expected. One missing from Gamedata is skipped with a warning, and its
		// keys keep their earlier values.
		for (int p_i = 0; p_i < 6; p_i++) {
			Playerclass thepl = new Playerclass();
			if (this.GetComponent<Gamedata>().player_data.Count < (p_i+1)) {
				Debug.LogWarning("error. trying to save player " + p_i + " but gamedata has no playerclass array that long !! not saving player...");
			} else {
				thepl = this.GetComponent<Gamedata>().player_data[p_i];
				// Player 3 in slot 2 uses the prefix "DoC_party2_pl3_", so its hit points are
				// stored under "DoC_party2_pl3_plhp".
				string keystartstring2 = keystartstring + "pl" + p_i + "_";

				thekey = keystartstring2 + "playername";
				PreviewLabs.PlayerPrefs.SetString(thekey, thepl.playername);
				thekey = keystartstring2 + "pllevel";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pllevel);
				thekey = keystartstring2 + "plclasslevel";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plclasslevel);
				thekey = keystartstring2 + "pllevelups";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pllevelups);
				thekey = keystartstring2 + "plleveluppoints";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plleveluppoints);
				thekey = keystartstring2 + "plexp";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plexp);
				thekey = keystartstring2 + "plexpfornextlevel";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plexpfornextlevel);
				thekey = keystartstring2 + "plclass";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plclass);

				thekey = keystartstring2 + "plpic_index";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plpic_index);
				thekey = keystartstring2 + "is_male";
				PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.is_male);

				thekey = keystartstring2 + "playerfeats";
				this.save_stringlist_as_array(thekey, thepl.playerfeats);
				thekey = keystartstring2 + "playerequipment";
				// Each player's equipment is stored as its own item list under that player's
				// prefix.
				this.save_Itemclasslist_as_array(thekey, thepl.playerequipment);
				thekey = keystartstring2 + "playerequipmenttracker";
				this.save_stringlist_as_array(thekey, thepl.playerequipmenttracker);
				thekey = keystartstring2 + "plweaponhands";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plweaponhands);
				thekey = keystartstring2 + "plautomatic_heal";
				PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plautomatic_heal);
				thekey = keystartstring2 + "plsavedautomatic_heal";
				PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plsavedautomatic_heal);
				thekey = keystartstring2 + "plautomatic_magic_cap";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plautomatic_magic_cap);
				thekey = keystartstring2 + "plsavedautomatic_magic_cap";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plsavedautomatic_magic_cap);
				thekey = keystartstring2 + "plautomatic_main_tactic";
				PreviewLabs.PlayerPrefs.SetString(thekey, thepl.plautomatic_main_tactic);
				thekey = keystartstring2 + "plsavedautomatic_main_tactic";
				PreviewLabs.PlayerPrefs.SetString(thekey, thepl.plsavedautomatic_main_tactic);
				thekey = keystartstring2 + "plautomatic_use_cooldowns";
				PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plautomatic_use_cooldowns);
				thekey = keystartstring2 + "plsavedautomatic_use_cooldowns";
				PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plsavedautomatic_use_cooldowns);
				thekey = keystartstring2 + "plautomatic_use_sprint";
				PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plautomatic_use_sprint);
				thekey = keystartstring2 + "plsavedautomatic_use_sprint";
				PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plsavedautomatic_use_sprint);
				thekey = keystartstring2 + "plautomaticinterrupt";
				PreviewLabs.PlayerPrefs.SetString(thekey, thepl.plautomaticinterrupt);
				thekey = keystartstring2 + "plsavedautomaticinterrupt";
				PreviewLabs.PlayerPrefs.SetString(thekey, thepl.plsavedautomaticinterrupt);
				thekey = keystartstring2 + "plautoactivated";
				PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plautoactivated);

				thekey = keystartstring2 + "fightstartposition_relative_x";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.fightstartposition_relative_x);
				thekey = keystartstring2 + "fightstartposition_relative_y";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.fightstartposition_relative_y);
				thekey = keystartstring2 + "plhp";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plhp);
				thekey = keystartstring2 + "plbasehpmax";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasehpmax);
				thekey = keystartstring2 + "plhpmax";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plhpmax);
				thekey = keystartstring2 + "plsp";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plsp);
				thekey = keystartstring2 + "plbasespmax";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasespmax);
				thekey = keystartstring2 + "plspmax";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plspmax);
				thekey = keystartstring2 + "plhpsmallcount";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plhpsmallcount);
				thekey = keystartstring2 + "plspsmallcount";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plspsmallcount);
				thekey = keystartstring2 + "plhpregen";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plhpregen);
				thekey = keystartstring2 + "plbasehpregen";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasehpregen);
				thekey = keystartstring2 + "plspregen";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plspregen);
				thekey = keystartstring2 + "plbasespregen";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasespregen);

				thekey = keystartstring2 + "plbasespeed";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasespeed);
				thekey = keystartstring2 + "plrealspeed";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealspeed);
				thekey = keystartstring2 + "plbaseevade";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseevade);
				thekey = keystartstring2 + "plrealevade";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealevade);
				thekey = keystartstring2 + "plattackspeed";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plattackspeed);
				thekey = keystartstring2 + "plattackrange";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plattackrange);
				thekey = keystartstring2 + "plbasetohit";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasetohit);
				thekey = keystartstring2 + "plrealtohit";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealtohit);
				thekey = keystartstring2 + "plhpperkill";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plhpperkill);
				thekey = keystartstring2 + "plspperkill";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plspperkill);
				thekey = keystartstring2 + "plspeedperkill";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plspeedperkill);
				thekey = keystartstring2 + "plbaseSTR";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseSTR);
				thekey = keystartstring2 + "plrealSTR";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealSTR);
				thekey = keystartstring2 + "plbaseDEX";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseDEX);
				thekey = keystartstring2 + "plrealDEX";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealDEX);

				thekey = keystartstring2 + "plbasereselec";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasereselec);
				thekey = keystartstring2 + "plbaseresfire";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseresfire);
				thekey = keystartstring2 + "plbaserescold";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaserescold);
				thekey = keystartstring2 + "plbaseresmagic";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseresmagic);
				thekey = keystartstring2 + "plbaserespoison";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaserespoison);
				thekey = keystartstring2 + "plbaseresdrain";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseresdrain);
				thekey = keystartstring2 + "plbaseresstone";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseresstone);
				thekey = keystartstring2 + "plbaserescrit";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaserescrit);
				thekey = keystartstring2 + "plbaseressleep";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseressleep);
				thekey = keystartstring2 + "plbaseresparal";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseresparal);
				thekey = keystartstring2 + "plrealreselec";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealreselec);
				thekey = keystartstring2 + "plrealresfire";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealresfire);
				thekey = keystartstring2 + "plrealrescold";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealrescold);
				thekey = keystartstring2 + "plrealresmagic";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealresmagic);
				thekey = keystartstring2 + "plrealrespoison";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealrespoison);
				thekey = keystartstring2 + "plrealresdrain";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealresdrain);
				thekey = keystartstring2 + "plrealresstone";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealresstone);
				thekey = keystartstring2 + "plrealrescrit";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealrescrit);
				thekey = keystartstring2 + "plrealressleep";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealressleep);
				thekey = keystartstring2 + "plrealresparal";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealresparal);

				thekey = keystartstring2 + "plchancecut";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plchancecut);
				thekey = keystartstring2 + "plchancestun";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plchancestun);
				thekey = keystartstring2 + "plchancecritbase";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plchancecritbase);
				thekey = keystartstring2 + "plchancecritreal";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plchancecritreal);
				thekey = keystartstring2 + "plchancestone";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plchancestone);
				thekey = keystartstring2 + "pldam_slice_min";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_slice_min);
				thekey = keystartstring2 + "pldam_slice_max";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_slice_max);
				thekey = keystartstring2 + "pldam_pierce_min";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_pierce_min);
				thekey = keystartstring2 + "pldam_pierce_max";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_pierce_max);
				thekey = keystartstring2 + "pldam_bludg_min";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_bludg_min);
				thekey = keystartstring2 + "pldam_bludg_max";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_bludg_max);
				thekey = keystartstring2 + "pldam_fire_min";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_fire_min);
				thekey = keystartstring2 + "pldam_fire_max";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_fire_max);
				thekey = keystartstring2 + "pldam_cold_min";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_cold_min);
				thekey = keystartstring2 + "pldam_cold_max";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_cold_max);
				thekey = keystartstring2 + "pldam_cold_slow";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_cold_slow);
				thekey = keystartstring2 + "pldam_elec_min";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_elec_min);
				thekey = keystartstring2 + "pldam_elec_max";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_elec_max);
				thekey = keystartstring2 + "pldam_magic_min";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_magic_min);
				thekey = keystartstring2 + "pldam_magic_max";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_magic_max);
				thekey = keystartstring2 + "pldam_poison_min";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_poison_min);
				thekey = keystartstring2 + "pldam_poison_max";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_poison_max);
				thekey = keystartstring2 + "pldam_drain_min";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_drain_min);
				thekey = keystartstring2 + "pldam_drain_max";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_drain_max);
				thekey = keystartstring2 + "pllifesteal";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pllifesteal);
				thekey = keystartstring2 + "plbaseundead_boost";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseundead_boost);
				thekey = keystartstring2 + "plrealundead_boost";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealundead_boost);
				thekey = keystartstring2 + "plbaseAC_slice";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseAC_slice);
				thekey = keystartstring2 + "plbaseAC_pierce";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseAC_pierce);
				thekey = keystartstring2 + "plbaseAC_bludg";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseAC_bludg);
				thekey = keystartstring2 + "plAC_slice";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plAC_slice);
				thekey = keystartstring2 + "plAC_pierce";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plAC_pierce);
				thekey = keystartstring2 + "plAC_bludg";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plAC_bludg);
				thekey = keystartstring2 + "platwillaction_name";
				PreviewLabs.PlayerPrefs.SetString(thekey, thepl.platwillaction_name);
				thekey = keystartstring2 + "platwillaction_weaponid";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.platwillaction_weaponid);
				thekey = keystartstring2 + "platwillaction_actionid";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.platwillaction_actionid);

				thekey = keystartstring2 + "plquickactions";
				this.save_quickactionlist_as_array(thekey, thepl.plquickactions);

				thekey = keystartstring2 + "plskilllevels";
				this.save_intlist_as_array(thekey, thepl.plskilllevels);
				thekey = keystartstring2 + "plskillincrementallearnings";
				this.save_intlist_as_array(thekey, thepl.plskillincrementallearnings);
				thekey = keystartstring2 + "plskillcooldailytracker";
				this.save_intlist_as_array(thekey, thepl.plskillcooldailytracker);
				thekey = keystartstring2 + "plspelllevels";
				this.save_intlist_as_array(thekey, thepl.plspelllevels);
				thekey = keystartstring2 + "plspellincrementallearnings";
				this.save_intlist_as_array(thekey, thepl.plspellincrementallearnings);

				thekey = keystartstring2 + "facts_deaths";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.facts_deaths);
				thekey = keystartstring2 + "facts_mobkills";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.facts_mobkills);
				thekey = keystartstring2 + "facts_damage_taken";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.facts_damage_taken);
				thekey = keystartstring2 + "facts_damage_dealt";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.facts_damage_dealt);
			}
		}
		// One flush after all party writes; save_overarching_data already flushed the settings
		// earlier in this call.
		PreviewLabs.PlayerPrefs.Flush();
	}

	/// <summary>
	/// Spreads the quick save over several frames. Each call runs one case of the switch and then
	/// schedules the next through save_step, save_substep and the timer that Update polls. Steps 14
	/// and 20 repeat with rising substeps, once per random map flag and once per player, before
	/// moving on. Steps 21 to 30 only add delay, except 25, which flushes. Any other step ends the
	/// sequence and calls the completion routine chosen by regular_save_from_options_menu.
	/// </summary>
	public void save_all_partydata_stepbystep_DONTUSE ( int step, int substep) {
		bool fct = true;
		bool ltheloop = true ;

		// fct records whether another step is scheduled; ltheloop records whether the step moves
		// on (true) or repeats with the next substep (false).
		Partyclass thepa = this.GetComponent<Gamedata>().party_data;
		string keystartstring = "DoC_party" + this.savegameslot + "_";
		string thekey = "";

		// Each step normally waits 0.04 seconds before the next one; step 0 overrides this with
		// 0.15 seconds.
		this.waiting_timertrigger = Time.time + 0.04f ;

		switch (step) {
			case 0: 
				this.waiting_timertrigger = Time.time + 0.15f ;
				break;

			case 1: 
				// Step 1 marks the slot used and writes the settings, with their flush, before the
				// first party keys.
				this.savegameslot_in_use[this.savegameslot] = true;
				this.save_overarching_data();

				// Same keys and order as save_all_partydata_quick; only the split into steps
				// differs.
				thekey = keystartstring + "partygold";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.partygold);

				thekey = keystartstring + "currentmap";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.currentmap);

				thekey = keystartstring + "placename";
				PreviewLabs.PlayerPrefs.SetString(thekey, thepa.placename);

				thekey = keystartstring + "posx";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.posx);

				thekey = keystartstring + "posy";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.posy);

				thekey = keystartstring + "smalltimecount";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.smalltimecount);

				thekey = keystartstring + "totalgametime";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.totalgametime);

				thekey = keystartstring + "dungeon_run_active";
				PreviewLabs.PlayerPrefs.SetBool(thekey, thepa.dungeon_run_active);
				break;

			case 2: 
				thekey = keystartstring + "queststatus";
				this.save_stringlist_as_array(thekey, thepa.handover_complete_queststatus_array());
				break;

			case 3: 
				thekey = keystartstring + "questtimestamp";
				this.save_intlist_as_array(thekey, thepa.questtimestamp);
				break;

			case 4: 
				thekey = keystartstring + "artefactsfound";
				this.save_stringlist_as_array(thekey, thepa.artefactsfound);
				break;

			case 5: 
				thekey = keystartstring + "teleportpointset";
				this.save_intlist_as_array(thekey, thepa.teleportpointset);
				break;

			case 6: 
				thekey = keystartstring + "just_take_items_after_fight";
				PreviewLabs.PlayerPrefs.SetBool(thekey, thepa.just_take_items_after_fight);
				thekey = keystartstring + "last_used_rest_option_id";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.last_used_rest_option_id);

				thekey = keystartstring + "lightspellduration";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.lightspellduration);
				thekey = keystartstring + "lightspellstrength";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.lightspellstrength);
				thekey = keystartstring + "lightspellduration_initial";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.lightspellduration_initial);
				thekey = keystartstring + "wizardeyespellduration";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.wizardeyespellduration);
				thekey = keystartstring + "wizardeyespellstrength";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.wizardeyespellstrength);
				thekey = keystartstring + "wizardeyespellduration_initial";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.wizardeyespellduration_initial);
				thekey = keystartstring + "invisibilityspellduration";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.invisibilityspellduration);
				thekey = keystartstring + "invisibilityspellstrength";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.invisibilityspellstrength);
				thekey = keystartstring + "invisibilityspellduration_initial";
				PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.invisibilityspellduration_initial);
				break;

			case 7: 
				thekey = keystartstring + "partyinvitems";
				this.save_Itemclasslist_as_array(thekey, thepa.partyinvitems);
				break;

			case 8: 
				thekey = keystartstring + "partystashitems";
				this.save_Itemclasslist_as_array(thekey, thepa.partystashitems);

				break;

			case 9: 
				// Step 9 saves every shop in one go, together with the list of shop names.
				List<string> keylist = new List<string>();
				foreach (KeyValuePair<string, List<Itemclass>> kvp in thepa.shopitems) {
					string curkey = kvp.Key;
					keylist.Add(curkey);
					thekey = keystartstring + "shopitems_" + curkey;
					this.save_Itemclasslist_as_array(thekey, kvp.Value);
					thekey = keystartstring + "shoplastvisited_" + curkey;
					if (thepa.shop_lastvisited.ContainsKey(curkey)) {
						PreviewLabs.PlayerPrefs.SetInt(thekey, thepa.shop_lastvisited[curkey]);
					} else {
						Debug.LogWarning("shopitems saved but had no LASTVISIT entry. created empty: " + kvp.Key);
						PreviewLabs.PlayerPrefs.SetInt(thekey, -100000);
					}
				}
				thekey = keystartstring + "shopdatakeys";
				this.save_stringlist_as_array(thekey, keylist);

				break;

			case 10:
				thekey = keystartstring + "invorstashshown";
				PreviewLabs.PlayerPrefs.SetString(thekey, thepa.invorstashshown);
				thekey = keystartstring + "fightpositionx";
				this.save_intlist_as_array(thekey, thepa.fightpositionx);
				thekey = keystartstring + "fightpositiony";
				this.save_intlist_as_array(thekey, thepa.fightpositiony);
				break;

			case 11: 
				thekey = keystartstring + "knownnpcs_NPCid";
				this.save_intlist_as_array(thekey, thepa.knownnpcs_NPCid);
				thekey = keystartstring + "knownnpcs_mapid";
				this.save_intlist_as_array(thekey, thepa.knownnpcs_mapid);
					thekey = keystartstring + "knownnpcs_lasttime_talked_to";
					this.save_intlist_as_array(thekey, thepa.knownnpcs_lasttime_talked_to);

					break;

			case 12: 
					thekey = keystartstring + "drawnmapsknown";
					this.save_intlist_as_array(thekey, thepa.drawnmapsknown);

					thekey = keystartstring + "maps_visited";
					this.save_boollist_as_array(thekey, thepa.maps_visited);

					thekey = keystartstring + "mapknowledge";
					this.save_3dim_boollist_as_array(thekey, thepa.mapknowledge);
					break;

			case 13: 
					thekey = keystartstring + "randommap_entered_before";
					this.save_boollist_as_array(thekey, thepa.randommap_entered_before);

				break;

			// Step 14 handles one random map per call, with substep as the map index. Once substep
			// reaches the flag count the case does nothing, and the sequence moves to step 15.
			case 14:
				if (substep < thepa.randommap_entered_before.Count) {
					// Clearing ltheloop keeps the same step and advances the substep instead.
					ltheloop = false;

					if (thepa.randommap_entered_before[substep]) {
						if (thepa.randommaps_saved.ContainsKey(substep)) {  // still needed. because if I unlock skip then that's true, and the dgn data is saved already.
							// Unlike the quick save there is no save-everything flag here; only
							// maps in the changed list are rewritten.
							if (this.rdm_mapids_that_changed_since_loaded_state.Contains(substep)) {
								thekey = keystartstring + "randommaps_saved_map" + substep ;
								this.save_rdm_mapdata_as_stringarray(thekey, thepa.randommaps_saved[substep]);
							}
						} else {
							Debug.LogWarning("cannot save rdm map " + substep + ". randommap_entered_before says TRUE but randommaps_saved does not contain that Key (yet?).");
						}
					}
				}
				break;

			case 15: 
					thekey = keystartstring + "multientry_current_pos_x";
					this.save_intlist_as_array(thekey, thepa.multientry_current_pos_x);
					thekey = keystartstring + "multientry_current_pos_y";
					this.save_intlist_as_array(thekey, thepa.multientry_current_pos_y);
					thekey = keystartstring + "multientry_map_last_visited";
					this.save_intlist_as_array(thekey, thepa.multientry_map_last_visited);

					break;

			case 16: 
					thekey = keystartstring + "conversationtopics0";
					this.save_stringlist_as_array(thekey, thepa.conversationtopics[0]);
					thekey = keystartstring + "conversationtopics1";
					this.save_stringlist_as_array(thekey, thepa.conversationtopics[1]);
					thekey = keystartstring + "conversationtopics2";
					this.save_stringlist_as_array(thekey, thepa.conversationtopics[2]);
					thekey = keystartstring + "conversationtopics3";
					this.save_stringlist_as_array(thekey, thepa.conversationtopics[3]);
					thekey = keystartstring + "conversationtopicwhenheard0";
					this.save_intlist_as_array(thekey, thepa.conversationtopicwhenheard[0]);
					thekey = keystartstring + "conversationtopicwhenheard1";
					this.save_intlist_as_array(thekey, thepa.conversationtopicwhenheard[1]);
					thekey = keystartstring + "conversationtopicwhenheard2";
					this.save_intlist_as_array(thekey, thepa.conversationtopicwhenheard[2]);
					thekey = keystartstring + "conversationtopicwhenheard3";
					this.save_intlist_as_array(thekey, thepa.conversationtopicwhenheard[3]);
					thekey = keystartstring + "conversationtopiclastused0";
					this.save_intlist_as_array(thekey, thepa.conversationtopiclastused[0]);
					thekey = keystartstring + "conversationtopiclastused1";
					this.save_intlist_as_array(thekey, thepa.conversationtopiclastused[1]);
					thekey = keystartstring + "conversationtopiclastused2";
					this.save_intlist_as_array(thekey, thepa.conversationtopiclastused[2]);
					thekey = keystartstring + "conversationtopiclastused3";
					this.save_intlist_as_array(thekey, thepa.conversationtopiclastused[3]);
					break;

			case 17: 
					thekey = keystartstring + "monsterspawnerdata";
					this.save_2dim_intlist_as_array(thekey, thepa.monsterspawnerdata);
					thekey = keystartstring + "rdmfindscleared";
					this.save_2dim_stringlist_as_array(thekey, thepa.rdmfindscleared);
					thekey = keystartstring + "specialfindscleared";
					this.save_2dim_intlist_as_array(thekey, thepa.specialfindscleared);
					thekey = keystartstring + "usabletilesvisited";
					this.save_2dim_stringlist_as_array(thekey, thepa.usabletilesvisited);
					thekey = keystartstring + "doorsunlocked";
					this.save_2dim_stringlist_as_array(thekey, thepa.doorsunlocked);
					thekey = keystartstring + "doorkeys";
					this.save_2dim_intlist_as_array(thekey, thepa.doorkeys);
					thekey = keystartstring + "chestslooted";
					this.save_2dim_stringlist_as_array(thekey, thepa.chestslooted);
					thekey = keystartstring + "secretpassagesrevealed";
					this.save_2dim_stringlist_as_array(thekey, thepa.secretpassagesrevealed);
					thekey = keystartstring + "trainingsunlocked";
					this.save_2dim_stringlist_as_array(thekey, thepa.trainingsunlocked);
					thekey = keystartstring + "skillsknown";
					this.save_boollist_as_array(thekey, thepa.skillsknown);
					thekey = keystartstring + "spellsknown";
					this.save_boollist_as_array(thekey, thepa.spellsknown);
					thekey = keystartstring + "spellbooks";
					this.save_2dim_stringlist_as_array(thekey, thepa.spellbooks);
					break;

			case 18: 
					thekey = keystartstring + "monskilled";
					this.save_intlist_as_array(thekey, thepa.monskilled);
					thekey = keystartstring + "mgrTypename";
					this.save_stringlist_as_array(thekey, thepa.mgrTypename);
					thekey = keystartstring + "mgrposx";
					this.save_intlist_as_array(thekey, thepa.mgrposx);
					thekey = keystartstring + "mgrposy";
					this.save_intlist_as_array(thekey, thepa.mgrposy);
					thekey = keystartstring + "mgrspottedparty";
					this.save_boollist_as_array(thekey, thepa.mgrspottedparty);
					thekey = keystartstring + "mgrspotted_by_party";
					this.save_boollist_as_array(thekey, thepa.mgrspotted_by_party);
					thekey = keystartstring + "mgrspawneroriginID";
					this.save_intlist_as_array(thekey, thepa.mgrspawneroriginID);
					break;

			case 19: 
					thekey = keystartstring + "partyknowledgesuffix";
					this.save_intlist_as_array(thekey, thepa.partyknowledgesuffix);
					thekey = keystartstring + "partyknowledgeprefix";
					this.save_intlist_as_array(thekey, thepa.partyknowledgeprefix);
					thekey = keystartstring + "partyknowledgecond";
					this.save_intlist_as_array(thekey, thepa.partyknowledgecond);
					break;

			case 20: 
				// Step 20 saves one player per call, substeps 0 to 5, with the same keys the quick
				// save uses.
				if (substep < 6) {
						ltheloop = false;
						Playerclass thepl = new Playerclass();
						int p_i = 0 + substep;
						if (this.GetComponent<Gamedata>().player_data.Count < (p_i+1)) {
							Debug.LogWarning("error. trying to save player " + p_i + " but gamedata has no playerclass array that long !! not saving player...");
						} else {
							thepl = this.GetComponent<Gamedata>().player_data[p_i];
							string keystartstring2 = keystartstring + "pl" + p_i + "_";

							thekey = keystartstring2 + "playername";
							PreviewLabs.PlayerPrefs.SetString(thekey, thepl.playername);
							thekey = keystartstring2 + "pllevel";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pllevel);
							thekey = keystartstring2 + "plclasslevel";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plclasslevel);
							thekey = keystartstring2 + "pllevelups";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pllevelups);
							thekey = keystartstring2 + "plleveluppoints";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plleveluppoints);
							thekey = keystartstring2 + "plexp";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plexp);
							thekey = keystartstring2 + "plexpfornextlevel";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plexpfornextlevel);
							thekey = keystartstring2 + "plclass";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plclass);

							thekey = keystartstring2 + "plpic_index";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plpic_index);
							thekey = keystartstring2 + "is_male";
							PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.is_male);

							thekey = keystartstring2 + "playerfeats";
							this.save_stringlist_as_array(thekey, thepl.playerfeats);
							thekey = keystartstring2 + "playerequipment";
							this.save_Itemclasslist_as_array(thekey, thepl.playerequipment);
							thekey = keystartstring2 + "playerequipmenttracker";
							this.save_stringlist_as_array(thekey, thepl.playerequipmenttracker);
							thekey = keystartstring2 + "plweaponhands";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plweaponhands);
							thekey = keystartstring2 + "plautomatic_heal";
							PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plautomatic_heal);
							thekey = keystartstring2 + "plsavedautomatic_heal";
							PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plsavedautomatic_heal);
							thekey = keystartstring2 + "plautomatic_magic_cap";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plautomatic_magic_cap);
							thekey = keystartstring2 + "plsavedautomatic_magic_cap";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plsavedautomatic_magic_cap);
							thekey = keystartstring2 + "plautomatic_main_tactic";
							PreviewLabs.PlayerPrefs.SetString(thekey, thepl.plautomatic_main_tactic);
							thekey = keystartstring2 + "plsavedautomatic_main_tactic";
							PreviewLabs.PlayerPrefs.SetString(thekey, thepl.plsavedautomatic_main_tactic);
							thekey = keystartstring2 + "plautomatic_use_cooldowns";
							PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plautomatic_use_cooldowns);
							thekey = keystartstring2 + "plsavedautomatic_use_cooldowns";
							PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plsavedautomatic_use_cooldowns);
							thekey = keystartstring2 + "plautomatic_use_sprint";
							PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plautomatic_use_sprint);
							thekey = keystartstring2 + "plsavedautomatic_use_sprint";
							PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plsavedautomatic_use_sprint);
							thekey = keystartstring2 + "plautomaticinterrupt";
							PreviewLabs.PlayerPrefs.SetString(thekey, thepl.plautomaticinterrupt);
							thekey = keystartstring2 + "plsavedautomaticinterrupt";
							PreviewLabs.PlayerPrefs.SetString(thekey, thepl.plsavedautomaticinterrupt);
							thekey = keystartstring2 + "plautoactivated";
							PreviewLabs.PlayerPrefs.SetBool(thekey, thepl.plautoactivated);

							thekey = keystartstring2 + "fightstartposition_relative_x";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.fightstartposition_relative_x);
							thekey = keystartstring2 + "fightstartposition_relative_y";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.fightstartposition_relative_y);
							thekey = keystartstring2 + "plhp";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plhp);
							thekey = keystartstring2 + "plbasehpmax";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasehpmax);
							thekey = keystartstring2 + "plhpmax";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plhpmax);
							thekey = keystartstring2 + "plsp";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plsp);
							thekey = keystartstring2 + "plbasespmax";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasespmax);
							thekey = keystartstring2 + "plspmax";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plspmax);
							thekey = keystartstring2 + "plhpsmallcount";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plhpsmallcount);
							thekey = keystartstring2 + "plspsmallcount";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plspsmallcount);
							thekey = keystartstring2 + "plhpregen";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plhpregen);
							thekey = keystartstring2 + "plbasehpregen";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasehpregen);
							thekey = keystartstring2 + "plspregen";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plspregen);
							thekey = keystartstring2 + "plbasespregen";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasespregen);

							thekey = keystartstring2 + "plbasespeed";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasespeed);
							thekey = keystartstring2 + "plrealspeed";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealspeed);
							thekey = keystartstring2 + "plbaseevade";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseevade);
							thekey = keystartstring2 + "plrealevade";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealevade);
							thekey = keystartstring2 + "plattackspeed";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plattackspeed);
							thekey = keystartstring2 + "plattackrange";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plattackrange);
							thekey = keystartstring2 + "plbasetohit";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasetohit);
							thekey = keystartstring2 + "plrealtohit";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealtohit);
							thekey = keystartstring2 + "plhpperkill";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plhpperkill);
							thekey = keystartstring2 + "plspperkill";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plspperkill);
							thekey = keystartstring2 + "plspeedperkill";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plspeedperkill);
							thekey = keystartstring2 + "plbaseSTR";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseSTR);
							thekey = keystartstring2 + "plrealSTR";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealSTR);
							thekey = keystartstring2 + "plbaseDEX";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseDEX);
							thekey = keystartstring2 + "plrealDEX";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealDEX);

							thekey = keystartstring2 + "plbasereselec";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbasereselec);
							thekey = keystartstring2 + "plbaseresfire";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseresfire);
							thekey = keystartstring2 + "plbaserescold";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaserescold);
							thekey = keystartstring2 + "plbaseresmagic";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseresmagic);
							thekey = keystartstring2 + "plbaserespoison";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaserespoison);
							thekey = keystartstring2 + "plbaseresdrain";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseresdrain);
							thekey = keystartstring2 + "plbaseresstone";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseresstone);
							thekey = keystartstring2 + "plbaserescrit";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaserescrit);
							thekey = keystartstring2 + "plbaseressleep";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseressleep);
							thekey = keystartstring2 + "plbaseresparal";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseresparal);
							thekey = keystartstring2 + "plrealreselec";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealreselec);
							thekey = keystartstring2 + "plrealresfire";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealresfire);
							thekey = keystartstring2 + "plrealrescold";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealrescold);
							thekey = keystartstring2 + "plrealresmagic";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealresmagic);
							thekey = keystartstring2 + "plrealrespoison";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealrespoison);
							thekey = keystartstring2 + "plrealresdrain";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealresdrain);
							thekey = keystartstring2 + "plrealresstone";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealresstone);
							thekey = keystartstring2 + "plrealrescrit";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealrescrit);
							thekey = keystartstring2 + "plrealressleep";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealressleep);
							thekey = keystartstring2 + "plrealresparal";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealresparal);

							thekey = keystartstring2 + "plchancecut";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plchancecut);
							thekey = keystartstring2 + "plchancestun";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plchancestun);
							thekey = keystartstring2 + "plchancecritbase";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plchancecritbase);
							thekey = keystartstring2 + "plchancecritreal";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plchancecritreal);
							thekey = keystartstring2 + "plchancestone";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plchancestone);
							thekey = keystartstring2 + "pldam_slice_min";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_slice_min);
							thekey = keystartstring2 + "pldam_slice_max";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_slice_max);
							thekey = keystartstring2 + "pldam_pierce_min";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_pierce_min);
							thekey = keystartstring2 + "pldam_pierce_max";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_pierce_max);
							thekey = keystartstring2 + "pldam_bludg_min";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_bludg_min);
							thekey = keystartstring2 + "pldam_bludg_max";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_bludg_max);
							thekey = keystartstring2 + "pldam_fire_min";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_fire_min);
							thekey = keystartstring2 + "pldam_fire_max";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_fire_max);
							thekey = keystartstring2 + "pldam_cold_min";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_cold_min);
							thekey = keystartstring2 + "pldam_cold_max";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_cold_max);
							thekey = keystartstring2 + "pldam_cold_slow";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_cold_slow);
							thekey = keystartstring2 + "pldam_elec_min";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_elec_min);
							thekey = keystartstring2 + "pldam_elec_max";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_elec_max);
							thekey = keystartstring2 + "pldam_magic_min";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_magic_min);
							thekey = keystartstring2 + "pldam_magic_max";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_magic_max);
							thekey = keystartstring2 + "pldam_poison_min";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_poison_min);
							thekey = keystartstring2 + "pldam_poison_max";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_poison_max);
							thekey = keystartstring2 + "pldam_drain_min";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_drain_min);
							thekey = keystartstring2 + "pldam_drain_max";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pldam_drain_max);
							thekey = keystartstring2 + "pllifesteal";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.pllifesteal);
							thekey = keystartstring2 + "plbaseundead_boost";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseundead_boost);
							thekey = keystartstring2 + "plrealundead_boost";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plrealundead_boost);
							thekey = keystartstring2 + "plbaseAC_slice";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseAC_slice);
							thekey = keystartstring2 + "plbaseAC_pierce";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseAC_pierce);
							thekey = keystartstring2 + "plbaseAC_bludg";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plbaseAC_bludg);
							thekey = keystartstring2 + "plAC_slice";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plAC_slice);
							thekey = keystartstring2 + "plAC_pierce";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plAC_pierce);
							thekey = keystartstring2 + "plAC_bludg";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.plAC_bludg);
							thekey = keystartstring2 + "platwillaction_name";
							PreviewLabs.PlayerPrefs.SetString(thekey, thepl.platwillaction_name);
							thekey = keystartstring2 + "platwillaction_weaponid";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.platwillaction_weaponid);
							thekey = keystartstring2 + "platwillaction_actionid";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.platwillaction_actionid);

							thekey = keystartstring2 + "plquickactions";
							this.save_quickactionlist_as_array(thekey, thepl.plquickactions);

							thekey = keystartstring2 + "plskilllevels";
							this.save_intlist_as_array(thekey, thepl.plskilllevels);
							thekey = keystartstring2 + "plskillincrementallearnings";
							this.save_intlist_as_array(thekey, thepl.plskillincrementallearnings);
							thekey = keystartstring2 + "plskillcooldailytracker";
							this.save_intlist_as_array(thekey, thepl.plskillcooldailytracker);
							thekey = keystartstring2 + "plspelllevels";
							this.save_intlist_as_array(thekey, thepl.plspelllevels);
							thekey = keystartstring2 + "plspellincrementallearnings";
							this.save_intlist_as_array(thekey, thepl.plspellincrementallearnings);

							thekey = keystartstring2 + "facts_deaths";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.facts_deaths);
							thekey = keystartstring2 + "facts_mobkills";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.facts_mobkills);
							thekey = keystartstring2 + "facts_damage_taken";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.facts_damage_taken);
							thekey = keystartstring2 + "facts_damage_dealt";
							PreviewLabs.PlayerPrefs.SetInt(thekey, thepl.facts_damage_dealt);
						}
				}
				break;

			// Steps 21 to 24 and 26 to 30 do nothing and only pass the 0.04 second delay on to the
			// next step.
			case 21: 
					break;

			case 22: 
					break;

			case 23: 
					break;

			case 24: 
					break;

			case 25: 
					// Party keys are flushed here, after all player steps; the settings were
					// already flushed during step 1.
					PreviewLabs.PlayerPrefs.Flush();
					break;

			case 26: 
					break;

			case 27: 
					break;

			case 28: 
					break;

			case 29: 
					break;

			case 30:
					break;

			// Step 31, or any other step without a case, ends the save: fct turns false so nothing
			// further is scheduled, and the completion callback runs.
			default: 
				fct = false;
				if (this.regular_save_from_options_menu) {
					this.WorldMgr.GetComponent<WorldInput>().complete_steps_after_saving();
				} else {
					this.SceneMGr.GetComponent<SceneManagement>().complete_post_save_startworldscene_routines();
				}
				break;
		}

		// Schedules the next call. A step that ran in full moves to step + 1 with substep 0, and a
		// repeating step stays with substep + 1. With three map flags, step 14 runs substeps 0, 1,
		// 2 and 3; substep 3 fails the bound and leaves ltheloop true, so the next call is step
		// 15, substep 0.
		if (fct) {
			if (ltheloop) {
				this.save_step = step + 1;
				this.save_substep = 0;
			} else {
				this.save_step = step;
				this.save_substep = substep + 1;
			}
			// The "slow_safe" text must match the one Update compares against, or the next step
			// never runs.
			this.waiting_for_what = "slow_safe" ;
			this.waiting_on_timer = true;
		}
	}

	/// <summary>
	/// Reads one key of any slot straight from storage, leaving the selected slot and the in-memory
	/// party untouched.
	/// </summary>
	public int preview_mapid_for_savegame (int sgslot) {
		string thekey = "";
		string keystartstring = "DoC_party" + sgslot + "_";
		thekey = keystartstring + "currentmap";
		return PreviewLabs.PlayerPrefs.GetInt(thekey);
	}

	/// <summary>
	/// Returns the class and portrait index of a player in any slot, packed as Int2(plclass,
	/// plpic_index), without loading the slot.
	/// </summary>
	public SpriteTile.Int2 preview_classid_for_player (int sgslot, int pl) {
		string thekey = "";
		string keystartstring = "DoC_party" + sgslot + "_pl" + pl + "_";
		thekey = keystartstring + "plclass";
		int a = PreviewLabs.PlayerPrefs.GetInt(thekey);
		thekey = keystartstring + "plpic_index";
		int b = PreviewLabs.PlayerPrefs.GetInt(thekey);
		return new SpriteTile.Int2(a,b);
	}

	/// <summary>
	/// Reads a single player's class level from any slot without loading it.
	/// </summary>
	public int preview_classlevel_for_player (int sgslot, int pl) {
		string thekey = "";
		string keystartstring = "DoC_party" + sgslot + "_pl" + pl + "_";
		thekey = keystartstring + "plclasslevel";
		return PreviewLabs.PlayerPrefs.GetInt(thekey);
	}

	/// <summary>
	/// Reads a single player's name from any slot without loading it.
	/// </summary>
	public string preview_name_of_player (int sgslot, int pl) {
		string thekey = "";
		string keystartstring = "DoC_party" + sgslot + "_pl" + pl + "_";
		thekey = keystartstring + "playername";
		return PreviewLabs.PlayerPrefs.GetString(thekey);
	}

	///////////////////////////////////////
	///////////////////////////////////////
	///////////////////////////////////////
	///////////////////////////////////////
	public void loadallpartydata () {
		// Loads the selected slot from the PlayerPrefs store into the Gamedata party and its first
		// six players. Every list is replaced by a new one before loading, so nothing from a
		// previously loaded slot remains. Keys read under a HasKey check get a fixed default when
		// absent. Afterwards it raises conversation topic ids below 1000, pads lists that must
		// match others in length, and fills empty quick action bars with defaults.
		Partyclass thepa = this.GetComponent<Gamedata>().party_data;
		string keystartstring = "DoC_party" + this.savegameslot + "_";
		string thekey = "";

		thekey = keystartstring + "partygold";
		thepa.partygold = PreviewLabs.PlayerPrefs.GetInt(thekey);

		thekey = keystartstring + "currentmap";
		thepa.currentmap = PreviewLabs.PlayerPrefs.GetInt(thekey);

		thekey = keystartstring + "placename";
		thepa.placename = PreviewLabs.PlayerPrefs.GetString(thekey);

		thekey = keystartstring + "posx";
		thepa.posx = PreviewLabs.PlayerPrefs.GetInt(thekey);

		thekey = keystartstring + "posy";
		thepa.posy = PreviewLabs.PlayerPrefs.GetInt(thekey);

		thekey = keystartstring + "smalltimecount";
		thepa.smalltimecount = PreviewLabs.PlayerPrefs.GetInt(thekey);

		thekey = keystartstring + "totalgametime";
		thepa.totalgametime = PreviewLabs.PlayerPrefs.GetInt(thekey);

		thekey = keystartstring + "dungeon_run_active";
		// Keys read under HasKey may be absent from a slot, so each gets a default: false here, 0
		// for last_used_rest_option_id and -1 for several spell timers.
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			thepa.dungeon_run_active = PreviewLabs.PlayerPrefs.GetBool(thekey);
		} else {
			thepa.dungeon_run_active = false;
		}

		thekey = keystartstring + "queststatus";
		thepa.queststatus = new List<string>();
		// Each list is set to a new instance and then filled, since the loaders append rather than
		// replace.
		load_stringlist_from_array (thekey, thepa.queststatus);
		thekey = keystartstring + "questtimestamp";
		thepa.questtimestamp = new List<int>();
		load_intlist_from_array (thekey, thepa.questtimestamp);
		thekey = keystartstring + "artefactsfound";
		thepa.artefactsfound = new List<string>();
		load_stringlist_from_array (thekey, thepa.artefactsfound);
		thekey = keystartstring + "teleportpointset";
		thepa.teleportpointset = new List<int>();
		load_intlist_from_array (thekey, thepa.teleportpointset);

		thekey = keystartstring + "just_take_items_after_fight";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			thepa.just_take_items_after_fight = PreviewLabs.PlayerPrefs.GetBool(thekey);
		} else {
			thepa.just_take_items_after_fight = false ;
		}
		thekey = keystartstring + "last_used_rest_option_id";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			thepa.last_used_rest_option_id = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			thepa.last_used_rest_option_id = 0 ;
		}

		thekey = keystartstring + "lightspellduration";
		thepa.lightspellduration = PreviewLabs.PlayerPrefs.GetInt(thekey);
		thekey = keystartstring + "lightspellstrength";
		thepa.lightspellstrength  = PreviewLabs.PlayerPrefs.GetInt(thekey);
		thekey = keystartstring + "lightspellduration_initial";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			thepa.lightspellduration_initial = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			thepa.lightspellduration_initial = -1 ;
		}
		thekey = keystartstring + "wizardeyespellduration";
		thepa.wizardeyespellduration  = PreviewLabs.PlayerPrefs.GetInt(thekey);
		thekey = keystartstring + "wizardeyespellstrength";
		thepa.wizardeyespellstrength = PreviewLabs.PlayerPrefs.GetInt(thekey);
		thekey = keystartstring + "wizardeyespellduration_initial";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			thepa.wizardeyespellduration_initial = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			thepa.wizardeyespellduration_initial = -1 ;
		}
		thekey = keystartstring + "invisibilityspellduration";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			thepa.invisibilityspellduration = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			thepa.invisibilityspellduration = -1 ;
		}
		thekey = keystartstring + "invisibilityspellstrength";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			thepa.invisibilityspellstrength = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			thepa.invisibilityspellstrength = -1 ;
		}
		thekey = keystartstring + "invisibilityspellduration_initial";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			thepa.invisibilityspellduration_initial = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			thepa.invisibilityspellduration_initial = -1 ;
		}

		thekey = keystartstring + "partyinvitems";
		thepa.partyinvitems = new List<Itemclass>();
		load_Itemclasslist_from_array (thekey, thepa.partyinvitems);
		thekey = keystartstring + "partystashitems";
		thepa.partystashitems = new List<Itemclass>();
		load_Itemclasslist_from_array (thekey, thepa.partystashitems);
		// Shop names come from "shopdatakeys", which the save writes alongside the per-shop keys.
		// Each name found leads to two more keys, "shopitems_" and "shoplastvisited_" followed by
		// the name.
		List<string> keylist = new List<string>();
		thekey = keystartstring + "shopdatakeys";
		keylist = new List<string>();
		load_stringlist_from_array (thekey, keylist);
		thepa.shopitems = new Dictionary<string, List<Itemclass>>();
		thepa.shop_lastvisited = new Dictionary<string, int>();

		// Empty names are skipped, so no key ending in the bare "shopitems_" prefix is read.
		foreach (string curkey in keylist) {
			if (curkey.Length == 0) {
				continue;
			}
			thekey = keystartstring + "shopitems_" + curkey ;
			thepa.shopitems[curkey] = new List<Itemclass>();
			load_Itemclasslist_from_array(thekey, thepa.shopitems[curkey]);
			thekey = keystartstring + "shoplastvisited_" + curkey ;
			thepa.shop_lastvisited[curkey] = PreviewLabs.PlayerPrefs.GetInt(thekey);
		}

		thekey = keystartstring + "invorstashshown";
		thepa.invorstashshown = PreviewLabs.PlayerPrefs.GetString(thekey);

		thekey = keystartstring + "fightpositionx";
		thepa.fightpositionx = new List<int>();
		load_intlist_from_array (thekey, thepa.fightpositionx);
		thekey = keystartstring + "fightpositiony";
		thepa.fightpositiony = new List<int>();
		load_intlist_from_array (thekey, thepa.fightpositiony);

		thekey = keystartstring + "knownnpcs_NPCid";
		thepa.knownnpcs_NPCid = new List<int>();
		load_intlist_from_array (thekey, thepa.knownnpcs_NPCid);
		thekey = keystartstring + "knownnpcs_mapid";
		thepa.knownnpcs_mapid = new List<int>();
		load_intlist_from_array (thekey, thepa.knownnpcs_mapid);
		thekey = keystartstring + "knownnpcs_lasttime_talked_to";
		thepa.knownnpcs_lasttime_talked_to = new List<int>();
		load_intlist_from_array (thekey, thepa.knownnpcs_lasttime_talked_to);
		thekey = keystartstring + "drawnmapsknown";
		thepa.drawnmapsknown = new List<int>();
		load_intlist_from_array (thekey, thepa.drawnmapsknown);

		// consequence of being false everywhere comes at what to build if array is too short ....
		thekey = keystartstring + "maps_visited";
		thepa.maps_visited = new List<bool>();
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			load_boollist_from_array(thekey, thepa.maps_visited);
		}

		thekey = keystartstring + "mapknowledge";
		// mapknowledge is assigned inside the helper, which is why no new list is created here.
		load_mapknowledge_a_3dim_boollist_from_array(thekey);

		thekey = keystartstring + "randommap_entered_before";
		// The flags load only when their key exists; with no flags, no random map is loaded.
		thepa.randommap_entered_before = new List<bool>();
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			load_boollist_from_array(thekey, thepa.randommap_entered_before);
		}
		// Maps are loaded only for flags that are true. A true flag whose key is missing is logged
		// and leaves that index out of randommaps_saved.
		thepa.randommaps_saved = new Dictionary<int, created_rdm_mapClass>();
		for (int rdm_i = 0; rdm_i < thepa.randommap_entered_before.Count ; rdm_i++) {
			if (thepa.randommap_entered_before[rdm_i]) {
				thekey = keystartstring + "randommaps_saved_map" + rdm_i;
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					// The header entry is parsed here only for the size, because
					// created_rdm_mapClass takes width and height in its constructor. The full
					// entry is parsed again in load_rdm_mapdata_from_stringarray.
					static_stringparts = PreviewLabs.PlayerPrefs.GetStringArray(thekey, "@");
					this.static_2nd_stringparts = this.static_stringparts[0].Split('#');
					// As in load_rdm_mapdata_from_stringarray, a failed TryParse replaces the
					// starting 250 with 0. The map is still constructed with that size after the
					// error is logged.
					int mapwidthwidth = 250, mapheight = 250, startx = 0, starty = 0;
					if (
						int.TryParse( this.static_2nd_stringparts[0], out mapwidthwidth) &
						int.TryParse( this.static_2nd_stringparts[1], out mapheight)  &
						int.TryParse( this.static_2nd_stringparts[2], out startx)  &
						int.TryParse( this.static_2nd_stringparts[3], out starty)  ) {
					} else {
						Debug.LogError("loading rdm dgn data but entry 0 is not INT parse-able: " + this.static_stringparts[0]);
					}
					// A new map object is made with the header's size and then filled by the
					// shared loader.
					thepa.randommaps_saved[rdm_i] = new created_rdm_mapClass(mapwidthwidth,mapheight);
					load_rdm_mapdata_from_stringarray(thekey, thepa.randommaps_saved[rdm_i]);
				} else {
					Debug.LogError("critical error. cannot load rdm map " + rdm_i + ". randommap_entered_before says TRUE but refkey for the map does not exist in PlayerPrefs.");
				}
			}
		}
		// The multi-entry lists are read only when their keys exist and stay empty otherwise.
		thekey = keystartstring + "multientry_current_pos_x";
		thepa.multientry_current_pos_x = new List<int>();
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			load_intlist_from_array (thekey, thepa.multientry_current_pos_x);
		}
		thekey = keystartstring + "multientry_current_pos_y";
		thepa.multientry_current_pos_y = new List<int>();
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			load_intlist_from_array (thekey, thepa.multientry_current_pos_y);
		}
		thekey = keystartstring + "multientry_map_last_visited";
		thepa.multientry_map_last_visited = new List<int>();
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			load_intlist_from_array (thekey, thepa.multientry_map_last_visited);
		}

		thekey = keystartstring + "conversationtopics0";
		thepa.conversationtopics[0] = new List<string>();
		load_stringlist_from_array (thekey, thepa.conversationtopics[0]);
		thekey = keystartstring + "conversationtopics1";
		thepa.conversationtopics[1] = new List<string>();
		load_stringlist_from_array (thekey, thepa.conversationtopics[1]);
		thekey = keystartstring + "conversationtopics2";
		thepa.conversationtopics[2] = new List<string>();
		load_stringlist_from_array (thekey, thepa.conversationtopics[2]);
		thekey = keystartstring + "conversationtopics3";
		thepa.conversationtopics[3] = new List<string>();
		load_stringlist_from_array (thekey, thepa.conversationtopics[3]);
		thekey = keystartstring + "conversationtopicwhenheard0";
		thepa.conversationtopicwhenheard[0] = new List<int>();
		load_intlist_from_array (thekey, thepa.conversationtopicwhenheard[0]);
		thekey = keystartstring + "conversationtopicwhenheard1";
		thepa.conversationtopicwhenheard[1] = new List<int>();
		load_intlist_from_array (thekey, thepa.conversationtopicwhenheard[1]);
		thekey = keystartstring + "conversationtopicwhenheard2";
		thepa.conversationtopicwhenheard[2] = new List<int>();
		load_intlist_from_array (thekey, thepa.conversationtopicwhenheard[2]);
		thekey = keystartstring + "conversationtopicwhenheard3";
		thepa.conversationtopicwhenheard[3] = new List<int>();
		load_intlist_from_array (thekey, thepa.conversationtopicwhenheard[3]);
		thekey = keystartstring + "conversationtopiclastused0";
		thepa.conversationtopiclastused[0] = new List<int>();
		load_intlist_from_array (thekey, thepa.conversationtopiclastused[0]);
		thekey = keystartstring + "conversationtopiclastused1";
		thepa.conversationtopiclastused[1] = new List<int>();
		load_intlist_from_array (thekey, thepa.conversationtopiclastused[1]);
		thekey = keystartstring + "conversationtopiclastused2";
		thepa.conversationtopiclastused[2] = new List<int>();
		load_intlist_from_array (thekey, thepa.conversationtopiclastused[2]);
		thekey = keystartstring + "conversationtopiclastused3";
		thepa.conversationtopiclastused[3] = new List<int>();
		load_intlist_from_array (thekey, thepa.conversationtopiclastused[3]);
		// Topic entries in group 0 whose first part is a number below 1000 get 1000 added, so
		// "12_x_y" becomes "1012_x_y". flockedtofix only decides whether a warning is logged at
		// the end.
		bool flockedtofix = false;
		// Walking backwards lets RemoveAt run without skipping entries. Each rewritten topic is
		// appended at the end, beyond the indexes still to be visited, so it is not rewritten
		// twice.
		for (int tpi = ( thepa.conversationtopics[0].Count - 1); tpi > -1; tpi--) {
			string topicstring = thepa.conversationtopics[0][tpi] + "";
			// Entries are split on '_', and the first part must parse as an int for the change to
			// apply.
			this.static_stringparts = topicstring.Split('_');
			int intpartentry = -1;
			if (int.TryParse(this.static_stringparts[0], out intpartentry)) {
				if (intpartentry < 1000) {
					thepa.conversationtopics[0].RemoveAt(tpi);
					// The entry is rebuilt from its first three '_' parts only. It moves to the
					// end of the list, and anything after a third '_' is dropped.
					thepa.conversationtopics[0].Add("" + (1000 + intpartentry) + "_" + this.static_stringparts[1] + "_" + this.static_stringparts[2]);
					flockedtofix = true;
				}
			} else {
				// An entry whose first part is not a number is logged and kept unchanged.
				Debug.LogError("cannot fix conv_topic mapid fix, mapid is: " + this.static_stringparts[0]);
			}
		}
		if (flockedtofix) {
			Debug.LogWarning("had to fix old mapid in conversation topics");
		}

		thekey = keystartstring + "monsterspawnerdata";
		thepa.monsterspawnerdata = new List<List<int>>();
		load_2dim_intlist_from_array(thekey, thepa.monsterspawnerdata);
		thekey = keystartstring + "rdmfindscleared";
		thepa.rdmfindscleared = new List<List<string>>();
		load_2dim_stringlist_from_array(thekey, thepa.rdmfindscleared);
		thekey = keystartstring + "specialfindscleared";
		thepa.specialfindscleared = new List<List<int>>();
		load_2dim_intlist_from_array(thekey, thepa.specialfindscleared);
		thekey = keystartstring + "usabletilesvisited";
		thepa.usabletilesvisited = new List<List<string>>();
		load_2dim_stringlist_from_array(thekey, thepa.usabletilesvisited);
		thekey = keystartstring + "doorsunlocked";
		thepa.doorsunlocked = new List<List<string>>();
		load_2dim_stringlist_from_array(thekey, thepa.doorsunlocked);
		thekey = keystartstring + "doorkeys";
		thepa.doorkeys = new List<List<int>>();
		load_2dim_intlist_from_array(thekey, thepa.doorkeys);
		thekey = keystartstring + "chestslooted";
		thepa.chestslooted = new List<List<string>>();
		load_2dim_stringlist_from_array(thekey, thepa.chestslooted);
		thekey = keystartstring + "secretpassagesrevealed";
		thepa.secretpassagesrevealed = new List<List<string>>();
		load_2dim_stringlist_from_array(thekey, thepa.secretpassagesrevealed);
		thekey = keystartstring + "trainingsunlocked";
		thepa.trainingsunlocked = new List<List<string>>();
		load_2dim_stringlist_from_array(thekey, thepa.trainingsunlocked);
		thekey = keystartstring + "skillsknown";
		thepa.skillsknown = new List<bool>();
		load_boollist_from_array(thekey, thepa.skillsknown);
		thekey = keystartstring + "spellsknown";
		thepa.spellsknown = new List<bool>();
		load_boollist_from_array(thekey, thepa.spellsknown);
		thekey = keystartstring + "spellbooks";
		thepa.spellbooks = new List<List<string>>();
		load_2dim_stringlist_from_array(thekey, thepa.spellbooks);
		thekey = keystartstring + "monskilled";
		thepa.monskilled = new List<int>();
		load_intlist_from_array(thekey, thepa.monskilled);
		thekey = keystartstring + "mgrTypename";
		thepa.mgrTypename = new List<string>();
		load_stringlist_from_array(thekey, thepa.mgrTypename);
		thekey = keystartstring + "mgrposx";
		thepa.mgrposx = new List<int>();
		load_intlist_from_array(thekey, thepa.mgrposx);
		thekey = keystartstring + "mgrposy";
		thepa.mgrposy = new List<int>();
		load_intlist_from_array(thekey, thepa.mgrposy);
		thekey = keystartstring + "mgrspottedparty";
		thepa.mgrspottedparty = new List<bool>();
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			load_boollist_from_array(thekey, thepa.mgrspottedparty);
		} else {
			// When no flags are stored, one false is added per entry of mgrposx, so the lists stay
			// the same length.
			for (int m_i = 0; m_i < thepa.mgrposx.Count; m_i ++) {
				thepa.mgrspottedparty.Add(false);
			}
		}
		thekey = keystartstring + "mgrspotted_by_party";
		thepa.mgrspotted_by_party = new List<bool>();
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			load_boollist_from_array(thekey, thepa.mgrspotted_by_party);
		} else {
			for (int m_i = 0; m_i < thepa.mgrposx.Count; m_i ++) {
				thepa.mgrspotted_by_party.Add(false);
			}
		}
		thekey = keystartstring + "mgrspawneroriginID";
		thepa.mgrspawneroriginID = new List<int>();
		load_intlist_from_array(thekey, thepa.mgrspawneroriginID);
		thekey = keystartstring + "partyknowledgesuffix";
		thepa.partyknowledgesuffix = new List<int>();
		load_intlist_from_array(thekey, thepa.partyknowledgesuffix);
		thekey = keystartstring + "partyknowledgeprefix";
		thepa.partyknowledgeprefix = new List<int>();
		load_intlist_from_array(thekey, thepa.partyknowledgeprefix);
		thekey = keystartstring + "partyknowledgecond";
		thepa.partyknowledgecond = new List<int>();
		load_intlist_from_array(thekey, thepa.partyknowledgecond);
		// Loads into the Playerclass objects already held by Gamedata. When there are fewer than
		// six, the missing players are skipped with a warning.
		for (int p_i = 0; p_i < 6; p_i++) {
			Playerclass thepl = new Playerclass();
			if (this.GetComponent<Gamedata>().player_data.Count < (p_i+1)) {
				Debug.LogWarning("error. trying to load player " + p_i + " but gamedata has no playerclass array that long !! not loading player...");
			} else {
				thepl = this.GetComponent<Gamedata>().player_data[p_i];
				string keystartstring2 = keystartstring + "pl" + p_i + "_";

				thekey = keystartstring2 + "playername";
				thepl.playername = PreviewLabs.PlayerPrefs.GetString(thekey);
				thekey = keystartstring2 + "pllevel";
				thepl.pllevel = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plclasslevel";
				thepl.plclasslevel = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pllevelups";
				thepl.pllevelups = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plleveluppoints";
				thepl.plleveluppoints = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plexp";
				thepl.plexp = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plexpfornextlevel";
				thepl.plexpfornextlevel = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plclass";
				thepl.plclass = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plpic_index";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plpic_index = PreviewLabs.PlayerPrefs.GetInt(thekey);
				} else {
					thepl.plpic_index = 0;  // safe (but still ugly) backup for graphics
				}
				thekey = keystartstring2 + "is_male";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.is_male = PreviewLabs.PlayerPrefs.GetBool(thekey);
				} else {
					thepl.is_male = true;  // safe (but still ugly) backup for graphics
				}
				thekey = keystartstring2 + "playerfeats";
				thepl.playerfeats = new List<string>();
				load_stringlist_from_array(thekey, thepl.playerfeats);
				thekey = keystartstring2 + "playerequipment";
				thepl.playerequipment = new List<Itemclass>();
				load_Itemclasslist_from_array(thekey, thepl.playerequipment);
				thekey = keystartstring2 + "playerequipmenttracker";
				thepl.playerequipmenttracker = new List<string>();
				load_stringlist_from_array(thekey, thepl.playerequipmenttracker);
				thekey = keystartstring2 + "plweaponhands";
				thepl.plweaponhands = PreviewLabs.PlayerPrefs.GetInt(thekey);
				// From here the automatic tactics keys fall back to fixed defaults when absent:
				// true for the heal, cooldown and sprint flags, 30 for the magic caps and "attack"
				// for the tactic strings.
				thekey = keystartstring2 + "plautomatic_heal";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plautomatic_heal = PreviewLabs.PlayerPrefs.GetBool(thekey);
				} else { 
					thepl.plautomatic_heal = true;
				}
				thekey = keystartstring2 + "plsavedautomatic_heal";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plsavedautomatic_heal = PreviewLabs.PlayerPrefs.GetBool(thekey);
				} else { 
					thepl.plsavedautomatic_heal = true;
				}
				thekey = keystartstring2 + "plautomatic_magic_cap";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plautomatic_magic_cap = PreviewLabs.PlayerPrefs.GetInt(thekey);
				} else { 
					thepl.plautomatic_magic_cap = 30;
				}
				thekey = keystartstring2 + "plsavedautomatic_magic_cap";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plsavedautomatic_magic_cap = PreviewLabs.PlayerPrefs.GetInt(thekey);
				} else { 
					thepl.plsavedautomatic_magic_cap = 30;
				}
				thekey = keystartstring2 + "plautomatic_main_tactic";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plautomatic_main_tactic = PreviewLabs.PlayerPrefs.GetString(thekey);
				} else { 
					thepl.plautomatic_main_tactic = "attack";
				}
				thekey = keystartstring2 + "plsavedautomatic_main_tactic";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plsavedautomatic_main_tactic = PreviewLabs.PlayerPrefs.GetString(thekey);
				} else { 
					thepl.plsavedautomatic_main_tactic = "attack";
				}
				thekey = keystartstring2 + "plautomatic_use_cooldowns";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plautomatic_use_cooldowns = PreviewLabs.PlayerPrefs.GetBool(thekey);
				} else { 
					thepl.plautomatic_use_cooldowns = true;
				}
				thekey = keystartstring2 + "plsavedautomatic_use_cooldowns";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plsavedautomatic_use_cooldowns = PreviewLabs.PlayerPrefs.GetBool(thekey);
				} else { 
					thepl.plsavedautomatic_use_cooldowns = true;
				}
				thekey = keystartstring2 + "plautomatic_use_sprint";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plautomatic_use_sprint = PreviewLabs.PlayerPrefs.GetBool(thekey);
				} else { 
					thepl.plautomatic_use_sprint = true;
				}
				thekey = keystartstring2 + "plsavedautomatic_use_sprint";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plsavedautomatic_use_sprint = PreviewLabs.PlayerPrefs.GetBool(thekey);
				} else { 
					thepl.plsavedautomatic_use_sprint = true;
				}
				thekey = keystartstring2 + "plautomaticinterrupt";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plautomaticinterrupt = PreviewLabs.PlayerPrefs.GetString(thekey);
				} else {
					thepl.plautomaticinterrupt = "attack";
				}
				thekey = keystartstring2 + "plsavedautomaticinterrupt";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plsavedautomaticinterrupt = PreviewLabs.PlayerPrefs.GetString(thekey);
				} else {
					thepl.plsavedautomaticinterrupt = "attack";
				}
				thekey = keystartstring2 + "plautomaticinterrupt";
				thepl.plautomaticinterrupt = PreviewLabs.PlayerPrefs.GetString(thekey);
				thekey = keystartstring2 + "plsavedautomaticinterrupt";
				thepl.plsavedautomaticinterrupt = PreviewLabs.PlayerPrefs.GetString(thekey);
				thekey = keystartstring2 + "plautoactivated";
				thepl.plautoactivated = PreviewLabs.PlayerPrefs.GetBool(thekey);

				thekey = keystartstring2 + "fightstartposition_relative_x";
				thepl.fightstartposition_relative_x = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "fightstartposition_relative_y";
				thepl.fightstartposition_relative_y = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plhp";
				thepl.plhp = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbasehpmax";
				thepl.plbasehpmax = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plhpmax";
				thepl.plhpmax = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plsp";
				thepl.plsp = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbasespmax";
				thepl.plbasespmax = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plspmax";
				thepl.plspmax = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plhpsmallcount";
				thepl.plhpsmallcount = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plspsmallcount";
				thepl.plspsmallcount = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plhpregen";
				thepl.plhpregen = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbasehpregen";
				thepl.plbasehpregen = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plspregen";
				thepl.plspregen = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbasespregen";
				thepl.plbasespregen = PreviewLabs.PlayerPrefs.GetInt(thekey);

				thekey = keystartstring2 + "plbasespeed";
				thepl.plbasespeed = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealspeed";
				thepl.plrealspeed = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaseevade";
				thepl.plbaseevade = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealevade";
				thepl.plrealevade = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plattackspeed";
				thepl.plattackspeed = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plattackrange";
				thepl.plattackrange = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbasetohit";
				// A slot without the to-hit keys gets 100 for both the base and the real value.
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plbasetohit = PreviewLabs.PlayerPrefs.GetInt(thekey);
				} else {
					thepl.plbasetohit = 100;
				}
				thekey = keystartstring2 + "plrealtohit";
				if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
					thepl.plrealtohit = PreviewLabs.PlayerPrefs.GetInt(thekey);
				} else {
					thepl.plrealtohit = 100;
				}
				thekey = keystartstring2 + "plhpperkill";
				thepl.plhpperkill = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plspperkill";
				thepl.plspperkill = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plspeedperkill";
				thepl.plspeedperkill = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaseSTR";
				thepl.plbaseSTR = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealSTR";
				thepl.plrealSTR = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaseDEX";
				thepl.plbaseDEX = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealDEX";
				thepl.plrealDEX = PreviewLabs.PlayerPrefs.GetInt(thekey);

				thekey = keystartstring2 + "plbasereselec";
				thepl.plbasereselec = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaseresfire";
				thepl.plbaseresfire = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaserescold";
				thepl.plbaserescold = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaseresmagic";
				thepl.plbaseresmagic = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaserespoison";
				thepl.plbaserespoison = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaseresdrain";
				thepl.plbaseresdrain = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaseresstone";
				thepl.plbaseresstone = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaserescrit";
				thepl.plbaserescrit = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaseressleep";
				thepl.plbaseressleep = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaseresparal";
				thepl.plbaseresparal = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealreselec";
				thepl.plrealreselec = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealresfire";
				thepl.plrealresfire = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealrescold";
				thepl.plrealrescold = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealresmagic";
				thepl.plrealresmagic = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealrespoison";
				thepl.plrealrespoison = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealresdrain";
				thepl.plrealresdrain = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealresstone";
				thepl.plrealresstone = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealrescrit";
				thepl.plrealrescrit = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealressleep";
				thepl.plrealressleep = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealresparal";
				thepl.plrealresparal = PreviewLabs.PlayerPrefs.GetInt(thekey);

				thekey = keystartstring2 + "plchancecut";
				thepl.plchancecut = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plchancestun";
				thepl.plchancestun = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plchancecritbase";
				thepl.plchancecritbase = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plchancecritreal";
				thepl.plchancecritreal = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plchancestone";
				thepl.plchancestone = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_slice_min";
				thepl.pldam_slice_min = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_slice_max";
				thepl.pldam_slice_max = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_pierce_min";
				thepl.pldam_pierce_min = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_pierce_max";
				thepl.pldam_pierce_max = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_bludg_min";
				thepl.pldam_bludg_min = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_bludg_max";
				thepl.pldam_bludg_max = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_fire_min";
				thepl.pldam_fire_min = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_fire_max";
				thepl.pldam_fire_max = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_cold_min";
				thepl.pldam_cold_min = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_cold_max";
				thepl.pldam_cold_max = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_cold_slow";
				thepl.pldam_cold_slow = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_elec_min";
				thepl.pldam_elec_min = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_elec_max";
				thepl.pldam_elec_max = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_magic_min";
				thepl.pldam_magic_min = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_magic_max";
				thepl.pldam_magic_max = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_poison_min";
				thepl.pldam_poison_min = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_poison_max";
				thepl.pldam_poison_max = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_drain_min";
				thepl.pldam_drain_min = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pldam_drain_max";
				thepl.pldam_drain_max = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "pllifesteal";
				thepl.pllifesteal = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaseundead_boost";
				thepl.plbaseundead_boost = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plrealundead_boost";
				thepl.plrealundead_boost = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaseAC_slice";
				thepl.plbaseAC_slice = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaseAC_pierce";
				thepl.plbaseAC_pierce = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plbaseAC_bludg";
				thepl.plbaseAC_bludg = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plAC_slice";
				thepl.plAC_slice = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plAC_pierce";
				thepl.plAC_pierce = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plAC_bludg";
				thepl.plAC_bludg = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "platwillaction_name";
				thepl.platwillaction_name = PreviewLabs.PlayerPrefs.GetString(thekey);
				thekey = keystartstring2 + "platwillaction_weaponid";
				thepl.platwillaction_weaponid = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "platwillaction_actionid";
				thepl.platwillaction_actionid = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "plquickactions";
				// Quick actions load through their own reader, which turns malformed entries into
				// "--free--" slots.
				thepl.plquickactions = new List<quickaction>();
				load_quickactionlist_from_array (thekey, thepl.plquickactions);

				thekey = keystartstring2 + "plskilllevels";
				thepl.plskilllevels = new List<int>();
				load_intlist_from_array(thekey, thepl.plskilllevels);
				thekey = keystartstring2 + "plskillincrementallearnings";
				thepl.plskillincrementallearnings = new List<int>();
				load_intlist_from_array(thekey, thepl.plskillincrementallearnings);
				thekey = keystartstring2 + "plskillcooldailytracker";
				thepl.plskillcooldailytracker = new List<int>();
				load_intlist_from_array(thekey, thepl.plskillcooldailytracker);
				thekey = keystartstring2 + "plspelllevels";
				thepl.plspelllevels = new List<int>();
				load_intlist_from_array(thekey, thepl.plspelllevels);
				thekey = keystartstring2 + "plspellincrementallearnings";
				thepl.plspellincrementallearnings = new List<int>();
				load_intlist_from_array(thekey, thepl.plspellincrementallearnings);

				thekey = keystartstring2 + "facts_deaths";
				thepl.facts_deaths = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "facts_mobkills";
				thepl.facts_mobkills = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "facts_damage_taken";
				thepl.facts_damage_taken = PreviewLabs.PlayerPrefs.GetInt(thekey);
				thekey = keystartstring2 + "facts_damage_dealt";
				thepl.facts_damage_dealt = PreviewLabs.PlayerPrefs.GetInt(thekey);

				// some generic intlists just to make sure they are right length
				if (thepl.plskilllevels.Count > thepl.plskillcooldailytracker.Count) {
					Debug.LogWarning("fixing skilltracker being shorter than skill levels");
					// Each tracker list is padded with zeros to the length of its level list, so
					// five skill levels and three trackers give two extra zeros. Tracker lists
					// longer than the level list are left as they are.
					while (thepl.plskilllevels.Count > thepl.plskillcooldailytracker.Count) {
						thepl.plskillcooldailytracker.Add(0);
					}
				}
				// The same padding applies to incremental skill learnings.
				if (thepl.plskilllevels.Count > thepl.plskillincrementallearnings.Count) {
					Debug.LogWarning("fixing skillincr_learnings being shorter than skill levels");
					while (thepl.plskilllevels.Count > thepl.plskillincrementallearnings.Count) {
						thepl.plskillincrementallearnings.Add(0);
					}
				}
				// Incremental spell learnings are padded the same way against spell levels.
				if (thepl.plspelllevels.Count > thepl.plspellincrementallearnings.Count) {
					Debug.LogWarning("fixing spellincr_learnings being shorter than spell levels");
					while (thepl.plspelllevels.Count > thepl.plspellincrementallearnings.Count) {
						thepl.plspellincrementallearnings.Add(0);
					}
				}

				// Runs only after every automatic tactics field has been loaded.
				thepl.sanitise_autotactics ();

				// after all these intlists being filled,
				// check if the quick actions list is empty, and if so use internal method to set bet priorities there.
				bool should_assign_default_quick = false;
				// The loop looks at the first nine slots, and any slot not named "--free--" sets
				// the flag. Defaults are assigned only when no existing slot is used, which
				// includes an empty list. Each missing slot below nine logs an error, so an empty
				// list logs nine.
				for (int qaloop = 0; qaloop < 9; qaloop++) {
					if (thepl.plquickactions.Count > qaloop) {
						if (!thepl.plquickactions[qaloop].actionname.Equals("--free--")) {
							should_assign_default_quick = true;
						}
					} else {
						Debug.LogError("player loaded only has " + thepl.plquickactions.Count + " quickactions, not 9.");
					}
				}
				if (!should_assign_default_quick) {
					Debug.Log("filling empty player quickactions on LOAD");
					// set_best_quickactions receives the player index and is called on the party
					// object, not on thepl.
					thepa.set_best_quickactions(p_i);
				}
			}
		}
	}

	/// <summary>
	/// Answers from the in-memory flags, not from storage, so it reports false for every slot until
	/// load_overarching_data has filled the list. The Count check keeps slot numbers past the end
	/// from throwing.
	/// </summary>
	public bool is_there_a_savegamefile (int slot) {
		if ( this.savegameslot_in_use.Count > slot && this.savegameslot_in_use[slot] ) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Checks the file on disk directly, so the answer does not depend on any loaded data.
	/// </summary>
	public bool is_there_a_backupfile (int slot) {
		if (System.IO.File.Exists(this.give_filepath_for_backup(slot))) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Reads and unmasks the whole backup just to return its description. The description is the
	/// second '^' part, because the backup starts with "backup_description_string^". XMLData is
	/// overwritten along the way, and a missing file or text without any '^' yields "--- EMPTY
	/// ---".
	/// </summary>
	public string tell_me_backup_slot_name (int slot) {
		if (this.is_there_a_backupfile(slot)) {
			this.read_backup_data(slot);
			this.toggle_mask_data();
			this.static_stringparts = this.XMLData.ToString().Split('^');
			if (this.static_stringparts.Length > 1) {
				return this.static_stringparts[1];
			} else {
				Debug.LogError("request for backup slot name but file has no length!!: " + slot );
				return "--- EMPTY ---";
			}
		} else {
			Debug.LogError("request for backup slot name but file did not exist!!: " + slot );
			return "--- EMPTY ---";
		}
	}
	///////////////////////////////////////

	public void save_overarching_data () {
		// Writes the game-wide values under "DoC_" keys shared by every slot, including the last
		// used slot and the slot-in-use flags, then flushes.
		string startstring = "DoC_";
		string thekey = "";

		// The version string is rewritten on every save of the settings.
		thekey = startstring + "overarchingdata_Appversion";
		PreviewLabs.PlayerPrefs.SetString(thekey, DoC_version);

		thekey = startstring + "askedabouttutorial";
		PreviewLabs.PlayerPrefs.SetBool(thekey, asked_to_show_tutorial_before);

		thekey = startstring + "lastsavegameslotused";
		PreviewLabs.PlayerPrefs.SetInt(thekey, this.last_used_savegameslot);

		// Nine flags are always written, one per slot, with false for any index the list does not
		// reach. This lets the call work even before load_overarching_data has filled the list.
		for (int si = 0; si < 9; si++) {
			thekey = startstring + "savegameslotinuse_" + si;
			if (this.savegameslot_in_use.Count > si) {
				PreviewLabs.PlayerPrefs.SetBool(thekey, this.savegameslot_in_use[si]);
			} else {
				PreviewLabs.PlayerPrefs.SetBool(thekey, false);
			}
		}

		thekey = startstring + "musicvolume";
		PreviewLabs.PlayerPrefs.SetInt(thekey, this.musicvolume);
		thekey = startstring + "fightmusicfactor";
		PreviewLabs.PlayerPrefs.SetInt(thekey, this.fightmusicfactor);
		thekey = startstring + "soundvolume";
		PreviewLabs.PlayerPrefs.SetInt(thekey, this.soundvolume);

		thekey = startstring + "stepdelay";
		PreviewLabs.PlayerPrefs.SetInt(thekey, this.stepdelay);
		thekey = startstring + "movestopvicinity";
		PreviewLabs.PlayerPrefs.SetInt(thekey, this.movestopvicinity);
		thekey = startstring + "dirbutton_size";
		PreviewLabs.PlayerPrefs.SetInt(thekey, this.dirbutton_size);

		thekey = startstring + "fightspeed";
		PreviewLabs.PlayerPrefs.SetInt(thekey, this.fightspeed);
		
		thekey = startstring + "fightmessages_wanted";
		PreviewLabs.PlayerPrefs.SetString(thekey, this.fightmessages_wanted);
		thekey = startstring + "fightongoingdamage_wanted";
		PreviewLabs.PlayerPrefs.SetString(thekey, this.fightongoingdamage_wanted);
		thekey = startstring + "fightmessage_fadetime";
		PreviewLabs.PlayerPrefs.SetInt(thekey, this.fightmessage_fadetime);

		thekey = startstring + "difficulty";
		PreviewLabs.PlayerPrefs.SetInt(thekey, this.difficulty);
		thekey = startstring + "daynightcycle";
		PreviewLabs.PlayerPrefs.SetString(thekey, this.daynightcycle);

		thekey = startstring + "whereto_itemsunequipped";
		PreviewLabs.PlayerPrefs.SetString(thekey, this.whereto_itemsunequipped);
		thekey = startstring + "whereto_itemsbought";
		PreviewLabs.PlayerPrefs.SetString(thekey, this.whereto_itemsbought);
		thekey = startstring + "whereto_loottakeall";
		PreviewLabs.PlayerPrefs.SetString(thekey, this.whereto_loottakeall);
		thekey = startstring + "autosave_eachmap";
		PreviewLabs.PlayerPrefs.SetBool(thekey, this.autosave_eachmap);
		thekey = startstring + "show_dailyskillreset";
		PreviewLabs.PlayerPrefs.SetBool(thekey, this.show_dailyskillreset);
		thekey = startstring + "alwaysshowhpbars";
		PreviewLabs.PlayerPrefs.SetBool(thekey, this.alwaysshowhpbars);
		thekey = startstring + "dir_buttons_work_like_clicks";
		PreviewLabs.PlayerPrefs.SetBool(thekey, this.dir_buttons_work_like_clicks);
		thekey = startstring + "dungeon_run_walkmode";
		PreviewLabs.PlayerPrefs.SetBool(thekey, this.dungeon_run_walkmode);
		thekey = startstring + "hiddendungeon_run_walkmode";
		PreviewLabs.PlayerPrefs.SetBool(thekey, this.hiddendungeon_run_walkmode);
		thekey = startstring + "fightpatricles_surpressed";
		PreviewLabs.PlayerPrefs.SetBool(thekey, this.fightpatricles_surpressed);
		thekey = startstring + "mapzoom_restricted";
		PreviewLabs.PlayerPrefs.SetBool(thekey, this.mapzoom_restricted);
		thekey = startstring + "slow_saving";
		PreviewLabs.PlayerPrefs.SetBool(thekey, this.slow_saving);
		thekey = startstring + "displaylighting";
		PreviewLabs.PlayerPrefs.SetString(thekey, this.displaylighting);
		thekey = startstring + "chosen_rest_option";
		PreviewLabs.PlayerPrefs.SetString(thekey, this.chosen_rest_option);

		// Every call ends with a flush, so settings reach storage even when no party data follows.
		PreviewLabs.PlayerPrefs.Flush();
	}

	/// <summary>
	/// Lowers a player's stored experience target to what what_exp_needed_for_next_level returns
	/// for pllevelups - 1 at the current difficulty. A higher value is replaced and a lower one
	/// kept: with a computed 1200, a stored 1500 becomes 1200 and 900 stays. All six players must
	/// exist in Gamedata, since no count check guards the index.
	/// </summary>
	public void xp_glitch_check () {
		for (int p_i = 0; p_i < 6 ; p_i++) {
			int correct_exp_needed = this.GetComponent<Gamedata>().player_data[p_i].what_exp_needed_for_next_level( this.GetComponent<Gamedata>().player_data[p_i].pllevelups-1, this.difficulty);
			if (this.GetComponent<Gamedata>().player_data[p_i].plexpfornextlevel > correct_exp_needed) {
				this.GetComponent<Gamedata>().player_data[p_i].plexpfornextlevel = 0 + correct_exp_needed;
				Debug.Log("changed to " + correct_exp_needed );
			}
		}
	}

	/// <summary>
	/// Reads the game-wide values written by save_overarching_data and assigns a fixed default to
	/// each absent key. It must run before any party save, because it is what gives
	/// savegameslot_in_use its nine entries.
	/// </summary>
	public void load_overarching_data () {
		this.test_string_stuff();
		string startstring = "DoC_";
		string thekey = "";

		thekey = startstring + "askedabouttutorial";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.asked_to_show_tutorial_before = PreviewLabs.PlayerPrefs.GetBool(thekey);
		} else {
			this.asked_to_show_tutorial_before = false;
		}

		thekey = startstring + "lastsavegameslotused";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.last_used_savegameslot = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			// -1 marks that no slot has been used yet.
			this.last_used_savegameslot = -1;
		}

		// Always nine entries, one per slot 0 to 8, whatever the store holds.
		this.savegameslot_in_use = new List<bool>();
		for (int si = 0; si < 9; si++) {
			thekey = startstring + "savegameslotinuse_" + si;
			// A slot whose key was never written counts as free.
			if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
				this.savegameslot_in_use.Add(PreviewLabs.PlayerPrefs.GetBool(thekey));
			} else {
				this.savegameslot_in_use.Add(false);
			}
		}

		thekey = startstring + "musicvolume";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.musicvolume = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			this.musicvolume = 60;
		}
		thekey = startstring + "fightmusicfactor";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.fightmusicfactor = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			this.fightmusicfactor = 100;
		}
		thekey = startstring + "soundvolume";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.soundvolume = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			this.soundvolume = 80;
		}

		thekey = startstring + "stepdelay";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.stepdelay = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			this.stepdelay = 6;
		}
		thekey = startstring + "movestopvicinity";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.movestopvicinity = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			this.movestopvicinity = 0;
		}
		thekey = startstring + "dirbutton_size";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.dirbutton_size = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			this.dirbutton_size = 4;
		}

		thekey = startstring + "fightspeed";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.fightspeed = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			this.fightspeed = 5;
		}
		thekey = startstring + "fightmessages_wanted";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.fightmessages_wanted = PreviewLabs.PlayerPrefs.GetString(thekey);
		} else {
			this.fightmessages_wanted = "YES";
		}
		thekey = startstring + "fightongoingdamage_wanted";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.fightongoingdamage_wanted = PreviewLabs.PlayerPrefs.GetString(thekey);
		} else {
			this.fightongoingdamage_wanted = "NO";
		}
		thekey = startstring + "fightmessage_fadetime";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.fightmessage_fadetime = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			this.fightmessage_fadetime = 4;
		}

		thekey = startstring + "difficulty";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.difficulty = PreviewLabs.PlayerPrefs.GetInt(thekey);
		} else {
			this.difficulty = 3;
		}
		thekey = startstring + "daynightcycle";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.daynightcycle = PreviewLabs.PlayerPrefs.GetString(thekey);
		} else {
			this.daynightcycle = "normal";
		}

		thekey = startstring + "whereto_itemsunequipped";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.whereto_itemsunequipped = PreviewLabs.PlayerPrefs.GetString(thekey);
		} else {
			this.whereto_itemsunequipped = "INVENTORY";
		}
		thekey = startstring + "whereto_itemsbought";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.whereto_itemsbought = PreviewLabs.PlayerPrefs.GetString(thekey);
		} else {
			this.whereto_itemsbought = "INVENTORY";
		}
		thekey = startstring + "whereto_loottakeall";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.whereto_loottakeall = PreviewLabs.PlayerPrefs.GetString(thekey);
		} else {
			this.whereto_loottakeall = "INVENTORY";
		}
		thekey = startstring + "autosave_eachmap";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.autosave_eachmap = PreviewLabs.PlayerPrefs.GetBool(thekey);
		} else {
			this.autosave_eachmap = true;
		}

		thekey = startstring + "show_dailyskillreset";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.show_dailyskillreset = PreviewLabs.PlayerPrefs.GetBool(thekey);
		} else {
			this.show_dailyskillreset = true;
		}

		thekey = startstring + "alwaysshowhpbars";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.alwaysshowhpbars = PreviewLabs.PlayerPrefs.GetBool(thekey);
		} else {
			this.alwaysshowhpbars = true;
		}

		thekey = startstring + "dir_buttons_work_like_clicks";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.dir_buttons_work_like_clicks = PreviewLabs.PlayerPrefs.GetBool(thekey);
		} else {
			this.dir_buttons_work_like_clicks = true;
		}
		thekey = startstring + "dungeon_run_walkmode";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.dungeon_run_walkmode = PreviewLabs.PlayerPrefs.GetBool(thekey);
		} else {
			this.dungeon_run_walkmode = false;
		}
		thekey = startstring + "hiddendungeon_run_walkmode";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.hiddendungeon_run_walkmode = PreviewLabs.PlayerPrefs.GetBool(thekey);
		} else {
			this.hiddendungeon_run_walkmode = false;
		}
		thekey = startstring + "fightpatricles_surpressed";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.fightpatricles_surpressed = PreviewLabs.PlayerPrefs.GetBool(thekey);
		} else {
			this.fightpatricles_surpressed = false;
		}
		thekey = startstring + "mapzoom_restricted";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.mapzoom_restricted = PreviewLabs.PlayerPrefs.GetBool(thekey);
		} else {
			this.mapzoom_restricted = false;
		}

		thekey = startstring + "slow_saving";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.slow_saving = PreviewLabs.PlayerPrefs.GetBool(thekey);
		} else {
			this.slow_saving = false;
		}
		thekey = startstring + "displaylighting";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.displaylighting = PreviewLabs.PlayerPrefs.GetString(thekey);
		} else {
			this.displaylighting = "FULL";
		}
		thekey = startstring + "chosen_rest_option";
		if (PreviewLabs.PlayerPrefs.HasKey(thekey)) {
			this.chosen_rest_option = PreviewLabs.PlayerPrefs.GetString(thekey);
		} else {
			this.chosen_rest_option = "previous";
		}
	}

	/// <summary>
	/// -1 for both slots means none is selected. savegameslot_in_use starts empty and gets its nine
	/// entries only from load_overarching_data.
	/// </summary>
	void Start () {
		this.savegameslot = -1;
		this.backupslot = -1;
		this.savegameslot_in_use = new List<bool>();
		this.waiting_on_timer = false;
		this.backup_description_string = "blank";
	}

	/// <summary>
	/// Drives the step-by-step save: a pending step runs once Time.time passes the trigger.
	/// waiting_on_timer is cleared first, so a step that schedules another sets it back to true.
	/// </summary>
	void Update () {
		if (this.waiting_on_timer) {
			if (Time.time > this.waiting_timertrigger) {
				this.waiting_on_timer = false;
				// Only the "slow_safe" wait is handled here; any other waiting_for_what value just
				// clears the flag.
				if (this.waiting_for_what.Equals("slow_safe")) {
					this.save_all_partydata_stepbystep_DONTUSE(this.save_step, this.save_substep);
				}
			}
		}
	}

	public void OnApplicationQuit () {
	}
}
