using SpriteTile;
using System.Collections.Generic;
using UnityEngine;

public class Partyclass {
	public int partygold = 0;
	public int currentmap = 0;
	public string placename;
	public int posx = 0;
	public int posy = 0;
	public bool delay_next_mapmood = true;
	public int smalltimecount = 0;
	public int totalgametime = 0;
	public bool dungeon_run_active = false;
	public List<string> queststatus;
	public List<int> questtimestamp;
	public List<string> artefactsfound;
	public List<int> teleportpointset;
	public bool just_take_items_after_fight = false;
	public int last_used_rest_option_id = 0;
	public int lightspellduration;
	public int lightspellduration_initial;
	public int lightspellstrength = 0;
	public int wizardeyespellduration;
	public int wizardeyespellduration_initial;
	public int wizardeyespellstrength = 0;
	public int invisibilityspellduration;
	public int invisibilityspellduration_initial;
	public int invisibilityspellstrength = 0;
	public List<Itemclass> partyinvitems;
	public List<Itemclass> partystashitems;
	public string invorstashshown;
	public List<int> fightpositionx;
	public List<int> fightpositiony;
	public List<int> knownnpcs_NPCid; // just reminder for when you talk to somebody
	public List<int> knownnpcs_mapid;
	public List<int> knownnpcs_lasttime_talked_to;
	public List<int> drawnmapsknown;
	public List<List<List<bool>>> mapknowledge;
	public List<bool> maps_visited;
	public List<List<string>> conversationtopics;
	public List<List<int>> conversationtopicwhenheard;
	public List<List<int>> conversationtopiclastused;
	public List<List<int>> monsterspawnerdata; // each map has a list of spawnergroup kills per spawnergroup
	public List<List<string>> rdmfindscleared;
	public List<List<int>> specialfindscleared;
	public List<List<string>> usabletilesvisited;
	public List<List<string>> doorsunlocked;
	public List<List<int>> doorkeys;
	public List<List<string>> chestslooted;
	public List<List<string>> secretpassagesrevealed;
	public List<List<string>> trainingsunlocked;
	public List<bool> skillsknown;
	public List<bool> spellsknown;
	public List<List<string>> spellbooks; // to record whether a party has already seen a book so they can't re-get gold for it
	public List<int> monskilled; // lifetime counter that gets +1 for each monster killed
	public List<int> partyknowledgesuffix;
	public List<int> partyknowledgeprefix;
	public List<int> partyknowledgecond;
	public Dictionary<string,List<Itemclass>> shopitems; // stores pre-made list of shop items for use until shop is re-built.  Starts off as 'empty' list, then wiped between uses.
	public Dictionary<string,int> shop_lastvisited; // this stores when a shop was visited last, to determine when to assemble new ones
	public GameObject DM;
	[HideInInspector]
	public SkillReferencer skill_ref;
	[HideInInspector]
	public SpellReferencer spell_ref;
	[HideInInspector]
	public MapData map_ref;
	[HideInInspector]
	public QuestReferencer quest_ref;
	[HideInInspector]
	public PopupManager Popup_Mgr;
	[HideInInspector]
	public List<Playerclass> players;
	public List<bool> randommap_entered_before = new List<bool>();
	public Dictionary<int,created_rdm_mapClass> randommaps_saved = new Dictionary<int, created_rdm_mapClass>();
	// both gentle dungeon and world map should remember where they are
	public List<int> multientry_map_last_visited = new List<int>();
	public List<int> multientry_current_pos_x = new List<int>();
	public List<int> multientry_current_pos_y = new List<int>();
	public List<string> mgrTypename = new List<string>();
	public List<int> mgrposx = new List<int>();
	public List<int> mgrposy = new List<int>();
	public List<bool> mgrspottedparty = new List<bool>();
	public List<bool> mgrspotted_by_party = new List<bool>();
	public List<int> mgrspawneroriginID = new List<int>();
	
	public Partyclass () {

	}

	public List<string> handover_complete_queststatus_array() {
		return this.queststatus;
	}
	public void overwrite_complete_queststatus (List<string> newdata) {
		this.queststatus = newdata;
	}
	public int tell_me_queststatus_Count() {
		return queststatus.Count;
	}

	public void check_all_quickactions_for_updates(int pl) {
		// Assumes exactly 9 quickaction slots per player, the same count the level-check methods
		// scan.
		for (int i = 0; i < 9; i++) {
			quickaction temp = players[pl].plquickactions[i];
			if (temp.actiontype.Equals("--free--")) {
				continue; //hop out
			}
			if (temp.actiontype.Equals("spell")) {
				check_whether_spellquickaction_needs_new_level(pl, temp.skillspellnumber);
			} else if (temp.actiontype.Equals("cooldown") || temp.actiontype.Equals("daily")) {
				check_whether_skillquickaction_needs_new_level(pl, temp.skillspellnumber);
			} else {
				//debug error
				Debug.LogError("unsupported existing quickaction type in QA insignia update: " + temp.actiontype);
			}
		}
	}
	public void clear_any_map_knowledge_or_traces(int mapid, bool also_clear_EVER_VISITED) {
		if (also_clear_EVER_VISITED) {
			if (randommaps_saved.ContainsKey(mapid)) {
				randommaps_saved.Remove(mapid);
			}
			if (randommap_entered_before.Count > mapid) {
				randommap_entered_before[mapid] = false;
			}
		}
		// Clearing the map that holds the set teleport point resets all three entries to -1 and
		// removes every teleport point on any map that leads into the cleared map.
		if (teleportpointset [0] == mapid) {
			teleportpointset [0] = -1;
			teleportpointset [1] = -1;
			teleportpointset [2] = -1;
			for (int i = 0; i < map_ref.map_data.Count; i++) {
				for (int j = map_ref.map_data [i].teleportpoints.Count-1; j > -1; j--) {
					if (map_ref.map_data [i].teleportpoints [j].targetmap == mapid) {
						map_ref.map_data [i].teleportpoints.RemoveAt (j);
					}
				}
			}
		}
		// Each per-map list is first grown so that mapid is a valid index and then replaced with a
		// fresh empty list; the grow step stops the index assignment from throwing for a map never
		// seen before.
		while (mapid >= mapknowledge.Count) {
			mapknowledge.Add (new List<List<bool>>());
		}
		mapknowledge[mapid] = new List<List<bool>> ();
		while (mapid >= monsterspawnerdata.Count) {
			monsterspawnerdata.Add (new List<int>());
		}
		monsterspawnerdata[mapid] = new List<int> ();
		while (mapid >= rdmfindscleared.Count) {
			rdmfindscleared.Add (new List<string>());
		}
		rdmfindscleared[mapid] = new List<string> ();
		while (mapid >= specialfindscleared.Count) {
			specialfindscleared.Add (new List<int>());
		}
		specialfindscleared[mapid] = new List<int> ();
		while (mapid >= usabletilesvisited.Count) {
			usabletilesvisited.Add (new List<string>());
		}
		usabletilesvisited[mapid] = new List<string> ();
		while (mapid >= doorsunlocked.Count) {
			doorsunlocked.Add (new List<string>());
		}
		doorsunlocked[mapid] = new List<string> ();
		while (mapid >= doorkeys.Count) {
			doorkeys.Add (new List<int>());
		}
		doorkeys[mapid] = new List<int> ();
		while (mapid >= chestslooted.Count) {
			chestslooted.Add (new List<string>());
		}
		chestslooted[mapid] = new List<string> ();
		while (mapid >= secretpassagesrevealed.Count) {
			secretpassagesrevealed.Add (new List<string>());
		}
		secretpassagesrevealed[mapid] = new List<string> ();
		while (mapid >= maps_visited.Count) {
			maps_visited.Add (false);
		}
		maps_visited[mapid] = false;
	}
	public void record_a_map_entry(int mapid, int difficulty, bool with_popup_and_not_just_for_restore_savegame) {
		while (mapid >= maps_visited.Count) {
			maps_visited.Add(false);
		}
		if (!maps_visited [mapid]) {
			maps_visited [mapid] = true;
			if (with_popup_and_not_just_for_restore_savegame) {
				// Only the first new map entry after defaults passes true to the mood popup; later
				// entries pass false. The flag is cleared after one use.
				if (!delay_next_mapmood) {
					Popup_Mgr.popup_MapMood_by_mapid(mapid, false); // only with new map entry
				} else {
					Popup_Mgr.popup_MapMood_by_mapid (mapid, true);
					delay_next_mapmood = false;
				}
			}
		}
		// The quest check runs on every entry, not only on first visits, but never while restoring
		// a savegame.
		if (with_popup_and_not_just_for_restore_savegame) {
			check_common_questtrackers (difficulty);
		}
	}
	public bool was_random_map_ever_visited_and_then_flip_to_TRUE(int mapid) {
		bool wasbefore = true;
		bool previsited_bool = false;
		// check if random map was EVER VISITED so that it is treated as unknown so that new one is created
		if (randommap_entered_before.Count > mapid) {
			// need exact check, because might be null if it hasn't been visited ever before
			previsited_bool = randommap_entered_before [mapid];
			// When the flag and the saved dungeon disagree, the result is false so a new dungeon
			// is built. In both cases the flag is still set to true below.
			if (!randommap_entered_before[mapid] && randommaps_saved.ContainsKey(mapid)) {
				Debug.LogError("odd situation. 'rdm map entered before' says FALSE but party has a saved dgn for map " + mapid +".  will trust the FALSE and create a new dgn.");
			} else if (randommap_entered_before[mapid] == wasbefore && !randommaps_saved.ContainsKey(mapid)) {
				Debug.LogError("critical error. 'rdm map entered before' says TRUE but party has NO saved dgn for map " + mapid +". will now create a new dgn.");
				previsited_bool = false;
			}
		} else {
			// previsited_bool is already false here; the loop only pads the list up to and
			// including mapid.
			while (randommap_entered_before.Count <= mapid) {
				previsited_bool = false;
				// in case no entry has ever been made, create the bool array with up-to-date length up to that point
				randommap_entered_before.Add (false);
			}
		}
		randommap_entered_before [mapid] = true;
		return previsited_bool;
	}
	public int when_was_usable_tile_used_before(int mapid, int x, int y) {
		int timestamp = -1;
		bool errortextalready = false;
		// this is for CHEST CONTENTS = they remain the same as they were first time the chest was looted.
		while (mapid >= usabletilesvisited.Count) {
			usabletilesvisited.Add(new List<string>());
		}
		for (int i = 0; i < usabletilesvisited[mapid].Count; i++) {
			// Entries have the form "XxYxTIME", so a split on 'x' yields x, y and the timestamp. A
			// negative coordinate has no 'x' in it, so the fields stay in order.
			string[] alltxt = usabletilesvisited[mapid][i].Split(new char[]{'x'});
			if (alltxt[0].Equals(string.Empty+x) && alltxt[1].Equals(string.Empty+y)) {
				if (errortextalready) {
					Debug.LogWarning("found duplicate usabletilesvisited for same location " + x + " , " + y + ", in map " + mapid);
				}
				errortextalready = true;
				if (!int.TryParse(alltxt[2], out timestamp)) {
					Debug.LogError("unparseable timestamp in usabletilesvisited: " + usabletilesvisited[mapid][i]);
				}
			}
		}
		// Returns -1 when the tile was never used. With duplicate entries, the last match wins.
		return timestamp;
	}
	public void record_usable_tile_use(int mapid, int x, int y) {
		int index = -1;
		string ontxt = x + "x" + y + "x" + totalgametime;
		// this is for CHEST CONTENTS = they remain the same as they were first time the chest was looted.
		while (currentmap >= usabletilesvisited.Count) {
			usabletilesvisited.Add(new List<string>());
		}
		for (int i = 0; i < usabletilesvisited[currentmap].Count; i++) {
			string[] alltxt = usabletilesvisited[currentmap][i].Split(new char[]{'x'});
			if (alltxt[0].Equals(string.Empty+x) && alltxt[1].Equals(string.Empty+y)) {
				index = 0 + i;
			}
		}
		// An existing entry for the tile is overwritten with the new time, so each tile keeps only
		// one entry.
		if (index > -1) {
			usabletilesvisited[currentmap][index] = ontxt;
		} else {
			usabletilesvisited[currentmap].Add (ontxt);
		}
	}
	public void consider_new_maptiles(List<SpriteTile.Int2> vis_tiles) {
		while (currentmap >= mapknowledge.Count) {
			mapknowledge.Add(new List<List<bool>> ());
		}
		foreach (SpriteTile.Int2 pos in vis_tiles) {
			// resize pos x... resize list x > pos x
			while (pos.x >= mapknowledge[currentmap].Count) {
				mapknowledge [currentmap].Add (new List<bool>());
			}
			// resize pos y... resize list y > pos y
			while (pos.y >= mapknowledge[currentmap][pos.x].Count) {
				mapknowledge [currentmap][pos.x].Add (false);
			}
			mapknowledge [currentmap][pos.x][pos.y] = true;

		}
	}

	public string check_whether_spellquickaction_needs_new_level(int pl, int spellID) {
		string result = "NO";
		int prof = players[pl].what_is_spell_prof(spellID, true);
		int spelllevel = spell_ref.max_spelllevel_at_prof(spellID, prof);
		
		// ACHTUNG - check first whether that spell is suitable for quickactions! else it will get paradoxical reaction
		if (spell_ref.spells_data[spellID].spell_usable_in_fight) {
			bool found = false;
			int freeslot = -1;
			// Scanning from slot 8 down to 0 leaves freeslot at the lowest free index, so a newly
			// added spell takes the first free slot.
			for (int k = 8; k > -1; k--) {
				// check if any of them has a spell level change that needs aligning
				quickaction QA = players[pl].plquickactions[k];
				if (QA.actiontype.Equals("--free--")) {
					freeslot = 0 + k;
				} else if (QA.actiontype.Equals("spell") && spellID == QA.skillspellnumber) {
					found = true;
					// spell level check on later level tier?
					bool shouldchange = false;
					if (QA.skillspelllevel < spelllevel) {
						result = "INCREASED";
						shouldchange = true;
					} else if (QA.skillspelllevel > spelllevel) {
						result = "DECREASED";
						shouldchange = true;
					}
					// any new spell level to record?
					if (shouldchange) {
						SpellReferencer.SpellClass tempsp = spell_ref.spells_data[spellID];
						players[pl].plquickactions[k].actionname = tempsp.displayname_nobreak + " " + skill_ref.what_is_roman_number(spelllevel);
						players[pl].plquickactions[k].actiontype = "spell";
						players[pl].plquickactions[k].skillspellnumber = spellID;
						players[pl].plquickactions[k].skillspelllevel = spelllevel;
					}
				}
			}
			if (!found) {
				if (freeslot > -1) {
					result = "ADDED";
					SpellReferencer.SpellClass tempsp = spell_ref.spells_data[spellID];
					players[pl].plquickactions[freeslot].actionname = tempsp.displayname_nobreak + " " + skill_ref.what_is_roman_number(spelllevel);
					players[pl].plquickactions[freeslot].actiontype = "spell";
					players[pl].plquickactions[freeslot].skillspellnumber = spellID;
					players[pl].plquickactions[freeslot].skillspelllevel = spelllevel;
				} else {
					result = "FULL";
				}
			}
		}
		return result;
	}
	public string check_whether_skillquickaction_needs_new_level(int pl, int skillID) {
		string result = "NO";
		int prof = players[pl].what_is_skill_prof(skillID, true);
		int skilllevel = skill_ref.max_skilllevel_at_prof(skillID, prof);
		
		// Only cooldown and daily skills belong in quickaction slots; any other skill type returns
		// "NO".
		if (skill_ref.skills_data[skillID].skilltype.Equals("cooldown") || skill_ref.skills_data[skillID].skilltype.Equals("daily")) {
			bool found = false;
			int freeslot = -1;
			for (int k = 8; k > -1; k--) {
				// check if any of them has a skill level change that needs aligning
				quickaction QA = players[pl].plquickactions[k];
				if (QA.actiontype.Equals("--free--")) {
					freeslot = 0 + k;
				} else if ((QA.actiontype.Equals("cooldown") || QA.actiontype.Equals("daily")) && skillID == QA.skillspellnumber) {
					bool shouldchange = false;
					found = true;
					// skill level check on later level tier?
					if (QA.skillspelllevel < skilllevel) {
						result = "INCREASED";
						shouldchange = true;
					} else if (QA.skillspelllevel > skilllevel) {
						result = "DECREASED";
						shouldchange = true;
					}
					// any new skill level to record?
					if (shouldchange) {
						SkillReferencer.SkillClass tempsk = skill_ref.skills_data[skillID];
						players[pl].plquickactions[k].actionname = tempsk.displayname_nobreak + " " + skill_ref.what_is_roman_number(skilllevel);
						// The slot keeps its own actiontype (cooldown or daily) rather than taking
						// the skill's current type.
						players[pl].plquickactions[k].actiontype = string.Empty + QA.actiontype;
						players[pl].plquickactions[k].skillspellnumber = skillID;
						players[pl].plquickactions[k].skillspelllevel = skilllevel;
					}
				}
			}
			if (!found) {
				if (freeslot > -1) {
					result = "ADDED";
					SkillReferencer.SkillClass tempsk = skill_ref.skills_data[skillID];
					players[pl].plquickactions[freeslot].actionname = tempsk.displayname_nobreak + " " + skill_ref.what_is_roman_number(skilllevel);
					players[pl].plquickactions[freeslot].actiontype = tempsk.skilltype + string.Empty;
					players[pl].plquickactions[freeslot].skillspellnumber = skillID;
					players[pl].plquickactions[freeslot].skillspelllevel = skilllevel;
				} else {
					result = "FULL";
				}
			}
		}
		return result;
	}
	public void set_best_quickactions(int pl) {
		players [pl].set_empty_quickactions ();
		int currentindex = 0;
		List<int> bestskillsspellsfound = new List<int> ();
		List<bool> bestskillsspellsareskills = new List<bool> ();
		List<int> profs = new List<int> ();
		for (int j = 0; j < skill_ref.skills_data.Count; j++) {
			SkillReferencer.SkillClass SK = skill_ref.skills_data[j];
			if (SK.skilltype.Equals("cooldown") || SK.skilltype.Equals("daily")) {
				int prof = players[pl].what_is_skill_prof (j, USE_ONLY_INNER_BONUS: true);
				if (prof > 0) {
					// Insertion keeps profs in ascending order. -1 means no larger value exists
					// yet, so the entry is appended; an equal value goes after the existing ones.
					int index = index_to_put_in_by_prof (profs, prof);
					if (index == -1) {
						// means append at end
						profs.Add (prof);
						bestskillsspellsareskills.Add (true);
						bestskillsspellsfound.Add (j);
					} else {
						profs.Insert (index, prof);
						bestskillsspellsareskills.Insert (index, true);
						bestskillsspellsfound.Insert (index, j);
					}
				}
			}
		}
		for (int j = 0; j < spell_ref.spells_data.Count; j++) {
			SpellReferencer.SpellClass SP = spell_ref.spells_data [j];
			if (SP.spell_usable_in_fight) {
				int prof = players[pl].what_is_spell_prof (j, USE_ONLY_INNER_BONUS: true);
				if (prof > 0) {
					int index = index_to_put_in_by_prof (profs, prof);
					if (index == -1) {
						// means append at end
						profs.Add (prof);
						bestskillsspellsareskills.Add (false);
						bestskillsspellsfound.Add (j);
					} else {
						profs.Insert (index, prof);
						bestskillsspellsareskills.Insert (index, false);
						bestskillsspellsfound.Insert (index, j);
					}
				}
			}
		}
		// The sorted lists run from lowest to highest proficiency, so the loop walks them from the
		// end to fill up to 9 slots with the strongest entries first.
		for (int j = bestskillsspellsfound.Count - 1; (currentindex < 9) && (j > -1); currentindex++, j--) {
			if (bestskillsspellsareskills [j]) {
				int prof = profs [j];
				int foundskillid = bestskillsspellsfound [j];
				int skilllevel = skill_ref.max_skilllevel_at_prof (foundskillid, prof);
				SkillReferencer.SkillClass TK = skill_ref.skills_data [foundskillid];
				players [pl].plquickactions [currentindex].actionname = TK.displayname_nobreak + " " + skill_ref.what_is_roman_number (skilllevel);
				players [pl].plquickactions [currentindex].actiontype = TK.skilltype + string.Empty;
				players [pl].plquickactions [currentindex].skillspellnumber = foundskillid;
				players [pl].plquickactions [currentindex].skillspelllevel = skilllevel;
			} else {
				int prof = profs [j];
				int foundspellid = bestskillsspellsfound [j];
				int spelllevel = spell_ref.max_spelllevel_at_prof (foundspellid, prof);
				SpellReferencer.SpellClass TS = spell_ref.spells_data [foundspellid];
				players [pl].plquickactions [currentindex].actionname = TS.displayname_nobreak + " " + skill_ref.what_is_roman_number (spelllevel);
				players [pl].plquickactions [currentindex].actiontype = "spell";
				players [pl].plquickactions [currentindex].skillspellnumber = foundspellid;
				players [pl].plquickactions [currentindex].skillspelllevel = spelllevel;
			}
		}
	}
	public void record_spawnergroupkill(int spawnerID) {
		while (currentmap >= monsterspawnerdata.Count) {
			monsterspawnerdata.Add(new List<int>());
		}
		// accommodate larger arrays since only data IN monsterspawnerdata are the kills recorded
		while (spawnerID >= monsterspawnerdata[currentmap].Count) {
			monsterspawnerdata[currentmap].Add(0);
		}
		monsterspawnerdata [currentmap] [spawnerID] = monsterspawnerdata [currentmap] [spawnerID] + 1;
	}	
	public void override_spawnergroupkill(int spawnerID, int newfigure) {
		while (currentmap >= monsterspawnerdata.Count) {
			monsterspawnerdata.Add(new List<int>());
		}
		// accommodate larger arrays since only data IN monsterspawnerdata are the kills recorded
		while (spawnerID >= monsterspawnerdata[currentmap].Count) {
			monsterspawnerdata[currentmap].Add(0);
		}
		monsterspawnerdata[currentmap][spawnerID] = 0 + newfigure;
	}
	public void check_for_skillgain_in_combined_skilluse(int skillid, int difficulty) {
		// party joint use of skill - Stealth needs it
		List<int> exactplarray = new List<int> ();
		List<int> exactprofarray = new List<int> ();
		int currentproftally = 0;
		for (int j = 0; j < 6; j++) {
			if (players [j].plhp > 0) {
				int thisprof = players [j].what_is_skill_prof (skillid, USE_ONLY_INNER_BONUS: true);
				exactprofarray.Add (thisprof);
				exactplarray.Add (j);
				currentproftally += thisprof;
			}
		}
		// Weighted pick among living members: each one's chance of getting the skill use is their
		// proficiency out of the party total. Example: profs 10, 30 and 60 give a total of 100, so
		// a roll of 35 walks past 10 and then 30 and lands on the third member.
		int choice = UnityEngine.Random.Range (0, currentproftally);
		int indexatprofarray = 0;
		// CHOICE takes indexes of these arrays as score and subtracts them to find the one currently within the proficiency sections.
		while (exactprofarray[indexatprofarray] < choice) {
			// subtract so decreases choice
			choice -= exactprofarray [indexatprofarray];
			indexatprofarray++;
			if (indexatprofarray > (exactplarray.Count - 1)) {
				Debug.LogError("problem: trying to find joint party skill use winner, but it left the array range. amount over: " + choice);
				choice = UnityEngine.Random.Range (0, currentproftally);
				indexatprofarray = 0;
			}
		}
		int best_Pl = exactplarray [indexatprofarray];
		bool result = players [best_Pl].record_skilluse (skillid, this.skill_ref.skills_data [skillid].skillrepeatstoadvance, difficulty, this.skill_ref.skills_data [skillid].maxlevel_by_playerclass [this.players[best_Pl].plclass]);
		if (result) {
			players [best_Pl].increase_skilllevel (skillid, 1);
			check_whether_skillquickaction_needs_new_level(best_Pl, skillid);
		}
	}

	bool is_quest_map_condition_met(QuestReferencer.questclass quest) {
		// checking of quest has been fulfilled
		bool mapentrycond = true;
		// first check all visited maps.  ALL must be visited.  If we never pass here, then quest completes as soon as NPC talked to.
		for (int a = 0; a < quest.mapentries_needed.Count; a++) {
			int needed_visit = quest.mapentries_needed [a];
			while (needed_visit >= maps_visited.Count) {
				// first-use creation of size, also for redundancy in case it hasn't been stored properly.
				maps_visited.Add (false);
			}

			if (!maps_visited [needed_visit]) {
				mapentrycond = false;
			}
		}
		return mapentrycond;
	}
	bool is_quest_NPC_condition_met(QuestReferencer.questclass quest) {
		bool NPCmetcond = true;
		for (int a = 0; a < quest.NPCs_needed.Count; a++) {
			if (!is_NPC_known (quest.NPCs_needed[a].x, quest.NPCs_needed[a].y)) {
				NPCmetcond = false;
			}
		}
		return NPCmetcond;
	}
	bool is_quest_kill_condition_met(QuestReferencer.questclass quest) {
		bool killcountcond = true;
		for (int a = 0; a < quest.monsterkillcounts.Count; a++) {
			int killedamount = how_many_monsterkills (quest.monsterkillcounts [a].x);
			if (killedamount < quest.monsterkillcounts[a].y) {
				killcountcond = false;
			}
		}
		return killcountcond;
	}
	public void check_common_questtrackers(int difficulty) {
		bool cx = true;
		// using queststatus.count as safety check in case data isn't up-to-date, but most if not all of these quests are all near beginning, so would all be similar length.
		for (int q = 0; q < queststatus.Count; q++) {
			if (what_is_queststatus(q).Equals("open")) {
				// check if quest has been fulfilled now
				QuestReferencer.questclass relt = quest_ref.quest_data [q];
				bool mapentrycond = true;
				bool NPCmetcond = true;
				bool killcountcond = true;
				if (relt.needs_mapentry_to_fulfil) {
					mapentrycond = is_quest_map_condition_met(relt);
				}
				if (relt.needs_monsterkillcount_to_fulfil) {
					killcountcond = is_quest_kill_condition_met(relt);
				}
				if (relt.needs_NPC_to_be_talkedto) {
					NPCmetcond = is_quest_NPC_condition_met(relt);
				}
				// mark quest as fulfilled and log it
				if ((relt.needs_mapentry_to_fulfil == cx || relt.needs_monsterkillcount_to_fulfil == cx || relt.needs_NPC_to_be_talkedto == cx) && mapentrycond == cx && NPCmetcond == cx && killcountcond == cx) {
					update_quest_as_fulfilled(q, false);
					Debug.Log("Quest "+ q + " (" + relt.questname + ") on check was found to be completed now.");
				}
			}
		}
		// early check for Gimil, Old Cutter, Grobnar, Vorago, Zagaroth, the Music Lovers, Torgad, Calen-Daain, Benthan, Torloth, Slargruk, and Craig - Jackblades
		if (queststatus.Count > 39 && what_is_queststatus (39).Equals ("open")) {
			int killcountcond = 0;
			for (int a = 40; a < 52; a++) {
				if (queststatus.Count > a && what_is_queststatus(a).Equals("fulfilled")) {
					killcountcond++;
				}
			}
			if (killcountcond > 5) {
				update_quest_as_fulfilled (39, false);
			}
		}
		// early check for EXPLORER:SURFACE
		if (queststatus.Count > 28 && what_is_queststatus (28).Equals ("open")) {
			int killcountcond = 0;
			for (int a = 0; a < monskilled.Count; a++) {
				if (monskilled [a] > 0) {
					killcountcond++;
				}
			}
			if (killcountcond > 39) {
				update_quest_as_fulfilled (28, false);
			}
		}
		// early check for Chaos Rift questions
		if (queststatus.Count > 32 && what_is_queststatus(32).Equals("open")) {
			int killcountcond = 0;
			// The three checks read quests 34 to 36, so they only run once the list reaches index
			// 36. All three must be fulfilled or rewarded before quest 32 is rewarded with 350
			// experience each.
			if (queststatus.Count > 36) {
				if (what_is_queststatus (34).Equals ("fulfilled") || what_is_queststatus (34).Equals ("rewarded")) {
					killcountcond++;
				}
				if (what_is_queststatus (35).Equals ("fulfilled") || what_is_queststatus (35).Equals ("rewarded")) {
					killcountcond++;
				}
				if (what_is_queststatus (36).Equals ("fulfilled") || what_is_queststatus (36).Equals ("rewarded")) {
					killcountcond++;
				}
			}
			if (killcountcond > 2) {
				update_quest_as_rewarded (32, 0, 350, difficulty);
			}
		}
	}
	public bool update_quest_as_rewarded(int questid, int give_gold, int give_exp_each, int difficulty) {
		// "open" is accepted as well as "fulfilled", so a quest can go straight to rewarded. Any
		// other status returns false and changes nothing.
		if (what_is_queststatus (questid).Equals ("fulfilled") || what_is_queststatus (questid).Equals ("open")) {
			if (what_is_queststatus (questid).Equals ("open")) {
				Debug.LogWarning("quest " + questid + " was rewarded but right from 'open', it was never in 'fulfilled' but in status.  Should only be for Zalaan satchel I think.");
			}
			// reset teleporters if chaos rift -- MIGHT have to change it with new quests but leave it generic like this
			if (questid == 35) {
				teleportpointset = new List<int>();
				// important: this is the way to OVERRIDE the entrypoints to the chaos rift
				teleportpointset.Add(0);
				teleportpointset.Add(228);
				teleportpointset.Add(234);
			}
			queststatus[questid] = "rewarded";
			Debug.Log("quest " + questid + " changed to REWARDED");
			if (give_gold > 0) {
				partygold = partygold + give_gold;
			}
			if (give_exp_each > 0) {
				// Experience goes to all 6 players whatever their hp.
				for (int a = 0; a < 6; a++) {
					players [a].gain_exp (give_exp_each, difficulty);
				}
			}
			if (quest_ref.quest_data [questid].displayed_in_partylog) {
				Popup_Mgr.popup_quest_reward (quest_ref.quest_data [questid].questname.ToUpper (), give_gold, give_exp_each);
			}
			return true;
		} else {
			Debug.LogWarning("trying to update quest " + questid  +" as rewarded but it was not in 'fulfilled' but in status " + what_is_queststatus (questid));
			return false;
		}
	}
	public bool update_quest_as_fulfilled(int questid, bool override_whatever_status_previous) {
		bool position = true;
		// With override set, any status, including rewarded, is forced back to fulfilled.
		if (what_is_queststatus (questid).Equals ("open") || override_whatever_status_previous == position) {
			queststatus [questid] = "fulfilled";
			if (quest_ref.quest_data[questid].displayed_in_partylog) {
				Popup_Mgr.popup_quest_completed(quest_ref.quest_data[questid].questname.ToUpper());
			}
			Debug.Log ("quest " + questid + " changed to FULFILLED");
			return true;
		} else {
			Debug.LogWarning ("trying to update quest " + questid  +" as fulfilled but it was not in 'open' but in status " + what_is_queststatus (questid));
			return false;
		}
	}
	public void reset_quest_status_to_open(int questid) {
		while (questid >= queststatus.Count) {
			queststatus.Add ("unknown");
			questtimestamp.Add (-1);
		}
		queststatus [questid] = "open";
	}
	public void register_circumstances_of_partydeath(bool in_perm_chaos_rift, bool temporary_first_chaos_rift) {
		mgrposx = new List<int>();
		mgrposy = new List<int>();
		mgrspottedparty = new List<bool>();
		mgrspotted_by_party = new List<bool>();
		mgrspawneroriginID = new List<int>();
		mgrTypename = new List<string>();
		// The list is padded so that indexes 10 to 12 exist. Exactly one of these three becomes
		// fulfilled, chosen by where the party died.
		while (12 >= queststatus.Count) {
			queststatus.Add ("unknown");
			questtimestamp.Add (-1);
		}
		// The monster lists above are cleared, but mgrTypename is emptied last; the other lists
		// stay in step with it.
		queststatus [10] = "unknown";
		queststatus [11] = "unknown";
		queststatus [12] = "unknown";
		if (!in_perm_chaos_rift && !temporary_first_chaos_rift) {
			queststatus [10] = "fulfilled";
			questtimestamp [10] = 0 + totalgametime;
		} else if (temporary_first_chaos_rift) {
			queststatus [11] = "fulfilled";
			questtimestamp [11] = 0 + totalgametime;
		} else {
			queststatus [12] = "fulfilled";
			questtimestamp [12] = 0 + totalgametime;
		}
	}
	public bool register_new_quest_and_timestamp(int questid) {
		// what_is_queststatus pads both lists first, so the index writes below cannot go out of
		// range.
		if (what_is_queststatus (questid).Equals ("unknown")) {
			queststatus [questid] = "open";
			questtimestamp [questid] = 0 + totalgametime;
			if (quest_ref.quest_data[questid].displayed_in_partylog) {
				Popup_Mgr.popup_quest_received(quest_ref.quest_data[questid].questname.ToUpper());
			}
			// also check whether the quest comes with keys.  Currently only the midas quest does, so can do it here
			for (int a = 0; a < quest_ref.quest_data[questid].keys_given.Count; a++) {
				string[] hh = quest_ref.quest_data[questid].keys_given[a].Split(new char[]{'x'});
				int mapid = 0;
				int giventhiskey = 0;
				// The non-short-circuit & runs both parses, so giventhiskey is always set. Key
				// entries are "MAPxKEY".
				if (int.TryParse(hh[0], out mapid) & int.TryParse(hh[1], out giventhiskey)) {
					record_a_key_being_given(mapid, giventhiskey);
				} else {
					Debug.LogError("un-parseable keydata in quest data: " + quest_ref.quest_data[questid].keys_given[a]);
				}
			}
			Debug.Log ("quest " + questid + " OPENED");
			return true;
		} else {
			Debug.LogWarning ("trying to give quest " + questid + " but it is already in status " + what_is_queststatus (questid));
			return false;
		}
	}

	public string what_is_queststatus (int questid) {
		// Unknown quest ids grow both queststatus and questtimestamp together, so they keep the
		// same length.
		while (questid >= queststatus.Count) {
			queststatus.Add ("unknown");
			questtimestamp.Add (-1);
		}
		return queststatus [questid];
	}
	public Int2 partyskill_highestpl_and_aggregate_rating (int skillid) {
		int profwithinpart = 0;
		int highestplprof = -1;
		int highestpl = -1;
		int aggregateprofs = -1;
		for (int v = 0; v < 6; v++) {
			// only do that check for alive party members
			if (players [v].plhp > 0) {
				profwithinpart = players [v].what_is_skill_prof (skillid, USE_ONLY_INNER_BONUS: true);
				if (profwithinpart > highestplprof) {
					highestplprof = profwithinpart;
					highestpl = v;
				}
			}
		}
		// With nobody alive, member 0 is reported as the best so that callers still get a valid
		// index.
		if (highestpl < 0) {
			highestpl = 0;
		}
		highestpl = Mathf.Min (highestpl, 5);
		// The floor of 2 also applies when nobody is alive (highestplprof stays -1), so the
		// aggregate is never below 2.
		aggregateprofs = Mathf.Max (highestplprof, 2);
		for (int j = 0; j < 6; j++) {
			if (players [j].plhp > 0 && j != highestpl) {
				// gives a joint party proficiency that is HIGHER if also OTHERS have that skill!
				profwithinpart = players [j].what_is_skill_prof (skillid, USE_ONLY_INNER_BONUS: true);
				// formula here: maxvalue minus the aggregate so far, and then take 50% of that, and add THAT.  Of ADJUSTED Max value... so each additional character provides less (result: when adding more, value goes towards 100 asymptotically)
				// max value is 100, so 100-highestplprof => this number is 50% added to highestplprof
				// second part: only adds 50% of THAT increase, so each additional character provides less (result: when adding more, value goes towards 100 asymptotically)
				aggregateprofs = aggregateprofs + (int)((100 - aggregateprofs) * profwithinpart * 0.5F / 100);
			}
		}
		return new Int2 (highestpl, aggregateprofs);
	}
	public bool try_to_identify_itemfind(Itemclass theitem, int difficulty) {
		bool ureturn = true;
		bool fin = false;
		ItemCreator currentinstance = DM.GetComponent<ItemCreator> ();
		// this only measures how often the parts have been seen, but not how often the whole item.  Bug or feature, that's up to interpretation.  Maybe better this way.
		// find condition index
		int condindex = currentinstance.indexofcond (theitem.condition);
		float condpartmeasure = 0.0001F;
		// find prefix index
		int prefindex = currentinstance.indexofpre (theitem.prefix);
		float prefpartmeasure = 0.0001F;
		// find suffix index
		int sufindex = currentinstance.indexofsuf (theitem.suffix);
		float suffixpartmeasure = 0.0001F;
		float Identify = 0.0001F;
		bool gainset = false;
		// count how often this is seen
		if (condindex == 0) {
			condpartmeasure = 1F;
		} else {
			int condcount = how_often_have_I_seen_cond (condindex);
			// Sightings are scaled so that 20 reach 100, then divided by 100.01 so the result
			// stays just under 1. Example: 5 sightings give about 25/100.01 ≈ 0.25, and the square
			// root of that is about 0.5.
			float condnormal = Mathf.Min (100f, (condcount + 0.0001f) / 0.200001f) / 100.01f;
			condpartmeasure = Mathf.Pow (condnormal, 0.5F);
			// small chance to increase identify skill every 5 repetitions (decreases overruns)
			if (UnityEngine.Random.Range (0, (5 * condcount)) < 25) {
				gainset = true;
			}
			record_a_cond_being_seen (condindex);

		}
		if (prefindex == 0) {
			prefpartmeasure = 1F;
		} else {
			int prefcount = how_often_have_I_seen_prefix (prefindex);
			float prefnormal = Mathf.Min (100f, (prefcount + 0.0001f) / 0.200001f) / 100.01f;
			prefpartmeasure = Mathf.Pow (prefnormal, 0.5F);
			// small chance to increase identify skill every 5 repetitions (decreases overruns)
			if (UnityEngine.Random.Range (0, (5 * prefcount)) < 25) {
				gainset = true;
			}
			record_a_prefix_being_seen (prefindex);
		}
		if (sufindex == 0) {
			suffixpartmeasure = 1F;
		} else {
			int sufcount = how_often_have_I_seen_suffix (sufindex);
			float sufnormal = Mathf.Min (100f, (sufcount + 0.0001f) / 0.200001f) / 100.01f;
			suffixpartmeasure = Mathf.Pow (sufnormal, 0.5F);
			// small chance to increase identify skill every 5 repetitions (decreases overruns)
			if (UnityEngine.Random.Range (0, (5 * sufcount)) < 25) {
				gainset = true;
			}
			record_a_suffix_being_seen (sufindex);
		}
		// A part with index 0 counts as 1, so only the named parts can lower the product. Example:
		// two parts at 0.5 each give 0.25.
		Identify = (prefpartmeasure * suffixpartmeasure * condpartmeasure);
		int jointprofrating = 0;
		// ######## this part is from 'get_unique_native_item' in hm - just stealing the code but using it here
		int highestpl = -1;
		int profwithinpart = -1;
		int highestplprof = -1;
		for (int v = 0; v < 6; v++) {
			// only do that check for alive party members
			if (players [v].plhp > 0) {
				profwithinpart = players [v].what_is_skill_prof (9, USE_ONLY_INNER_BONUS: true);
				if (profwithinpart > highestplprof) {
					highestplprof = profwithinpart;
					highestpl = v;
				}
			}
		}
		jointprofrating = highestplprof;
		for (int j = 0; j < 6; j++) {
			if (players [j].plhp > 0 && j != highestpl) {
				// gives a joint party proficiency that is HIGHER if also OTHERS have that skill!
				profwithinpart = players [j].what_is_skill_prof (9, USE_ONLY_INNER_BONUS: true);
				// formula here: maxvalue minus the aggregate so far, and then take 65% of that, and add THAT.  Of ADJUSTED Max value... so each additional character provides less (result: when adding more, value goes towards 100 asymptotically)
				jointprofrating = jointprofrating + (int)((100 - jointprofrating) * profwithinpart * 0.65F / 100);
			}
		}
		// ################# done stealing >:-) from 'get_unique_native_item' in hm
		// THE IDENTIFICATION STEP: TAKING PARTY SKILL INTO ACCOUNT.
		Identify = Identify + ((jointprofrating + 0.0001f) / 200.0001f);
		// The base chance of a skill gain shrinks as difficulty rises: 25 out of 200 at difficulty
		// 0, and 25 out of 300 at difficulty 2.
		if (!gainset && UnityEngine.Random.Range (0, (200 + (difficulty * 50))) < 25) {
			gainset = true;
		}
		if ((Identify * 100) > UnityEngine.Random.Range(1,100)) {
			fin = ureturn;
			// this one has been immediately fulfilled, no end of adventure needed to register that it can be identified
			if (gainset) {
				check_for_skillgain_in_combined_skilluse (9, difficulty);
			}
		} else {
			fin = false;
			// On a failed identification a gain is still possible, but only when gainset holds and
			// a second roll under 26-difficulty passes.
			if (gainset == ureturn && UnityEngine.Random.Range(0,100) < (26-difficulty)) {
				check_for_skillgain_in_combined_skilluse (9, difficulty);
			}
		}
		return fin;
	}
	public int when_shop_last_visited(int mapid, int npcid) {
		// to make it unique, convert type from int to string
		string shopID = string.Empty + (1000 + mapid) + "_" + npcid;
		if (!shop_lastvisited.ContainsKey(shopID)) {
			// A shop that was never visited reads as -100000, so any elapsed-time check treats it
			// as long expired.
			shop_lastvisited [shopID] = (-100000);
		}
		// return what is in store
		return shop_lastvisited[shopID];
	}
	public void update_shopvisited_time(int mapid, int npcid) {
		// to make it unique, convert type from int to string
		string shopID = string.Empty + (1000 + mapid) + "_" + npcid;
		shop_lastvisited [shopID] = (0+totalgametime);
	}
	
	// DIALOG TOPIC FUNCTIONS
	public void register_use_of_topic(string rawquestion, int category, int cmap, int npcid) {
		// Greetings are never recorded as topics.
		if (!(rawquestion.Equals ("hellonew") || rawquestion.Equals ("hello"))) {
			string kewpie = string.Empty+rawquestion;
			// only local topics have the name priming
			if (category == 0) {
				// Local topics (category 0) get the map and NPC prefix, so the same words from
				// different NPCs stay separate entries.
				kewpie = string.Empty+(1000+cmap)+"_"+npcid+"_"+kewpie;
			}
			// also register as 'learn' if it wasn't in the list before.
			if (conversationtopics[category].Contains(kewpie)) {
				int index = conversationtopics[category].IndexOf(kewpie);
				conversationtopiclastused[category][index] = 0+totalgametime;
			} else {
				Debug.LogWarning("trying to update topic used timing when in fact it was never used before: " + kewpie );
				// call the other function that knows how to do it - already good with sorting and checking Lists for Dupes.
				register_new_topics(create_list(rawquestion), create_intlist(category), cmap, npcid);
			}
		}
	}
	public bool register_new_topics(List<string> newones, List<int> categories, int cmap, int npcid) {
		bool isnew = false;
		// only true if they match - alert for later if not
		if (newones.Count == categories.Count) {
			for (int a = 0; a < newones.Count; a++) {
				string kewpie = newones[a];
				int dialogcat = categories[a];
				// add each one, check first if duplicate
				string roundup = string.Empty+kewpie;
				if (dialogcat == 0) {
					roundup = string.Empty+(1000+cmap)+"_"+npcid+"_"+roundup;
				}
				// A topic already known is skipped, so the heard time stays at its first value.
				if (conversationtopics[dialogcat].Contains(roundup)) {
					// don't do anything but skip this one (normal if people respond again, otherwise 'learn' answer should have been removed already.
				} else {
					isnew = true;
					conversationtopics[dialogcat].Add(roundup);			
					conversationtopicwhenheard[dialogcat].Add(totalgametime);
					conversationtopiclastused[dialogcat].Add(totalgametime);
				}

			}
		} else {
			Debug.LogError("can't process followon topics and cats as they are not same count.  map: " + cmap + ", npc: " + npcid);
		}
		return isnew;
	}
	
	// NPC KNOWLEDGE FUNCTIONS:
	public bool is_NPC_known(int cmap, int npcid) {
		int index = index_of_NPC_known(cmap, npcid);
		if (index == -1) {
			return false;
		} else {
			return true;
		}
	}
	public void update_npc_time_last_talked_to(int cmap, int npcid, int difficulty) {
		int index = index_of_NPC_known(cmap, npcid);
		if (index == -1) {
			knownnpcs_NPCid.Add(npcid);
			knownnpcs_mapid.Add(cmap);
			knownnpcs_lasttime_talked_to.Add(totalgametime);
			// this function ONLY runs when an NPC is encountered, so only when that could actually mean the quest is solved!  PERFECT!
			check_common_questtrackers(difficulty);
		} else {
			knownnpcs_lasttime_talked_to[index] = (0+totalgametime);
		}
	}
	public void forget_NPC(int mapid, int npcid) {
		// triggered when dungeon abandoned, currently used for midgaard
		int index = index_of_NPC_known(mapid, npcid);
		if (index > -1) {
			knownnpcs_mapid.RemoveAt (index);
			knownnpcs_NPCid.RemoveAt (index);
			knownnpcs_lasttime_talked_to.RemoveAt (index);
		}
	}
	int index_of_NPC_known(int cmap, int npcid) {
		int index = -1;
		// A map or NPC id below zero never matches.
		if (cmap > -1 && npcid > -1) {
			// make this safe when one or the other is unknown (-1)
			if (knownnpcs_mapid.Count == knownnpcs_NPCid.Count && knownnpcs_mapid.Count == knownnpcs_lasttime_talked_to.Count) {
				for (int i = 0; i < Mathf.Min(Mathf.Min(knownnpcs_NPCid.Count, knownnpcs_mapid.Count), knownnpcs_lasttime_talked_to.Count); i++) {
					// is it a map/NPC match?
					if (knownnpcs_mapid[i] == cmap && knownnpcs_NPCid[i] == npcid) {
						index = 0+i;
					}
				}
			} else {
				Debug.LogWarning("mismatch in array count between knownnpcid (" + knownnpcs_NPCid.Count + "), knownnpcmap (" + knownnpcs_mapid.Count + ") and knownnpclasttalkedto (" + knownnpcs_lasttime_talked_to.Count + ")");
			}
		}
		return index;
	}
	
	
	// SKILL / SPELL KNOWLEDGE FUNCTIONS:
	public bool is_skill_known(int skillid) {
		bool stepf = false;
		if (skillid > -1) {
			// do arrays need resizing?
			if (skillsknown.Count > skillid) {
				stepf = skillsknown[skillid];
			} else {
				// in case of file corruption or unsafe storage make sure to return unknown either way
				stepf = false;
				while (skillsknown.Count <= skillid) {
					skillsknown.Add(false);
				}
			}
		}
		return stepf;
	}
	public void record_new_skill_discovered(int skillid) {
		if (skillid > -1) {
			// do arrays need resizing?
			if (skillsknown.Count > skillid) {
				skillsknown[skillid] = true;
			} else {
				while (skillsknown.Count <= skillid) {
					skillsknown.Add(false);
				}
				skillsknown[skillid] = true;
			}
		}
	}

	public bool is_spell_known(int spellid) {
		bool stepf = false;
		// A negative id returns false and skips the loop, because Count is never at or below a
		// negative number.
		if (spellsknown.Count > spellid && spellid > -1) {
			stepf = spellsknown[spellid];
		} else {
			stepf = false;
			while (spellsknown.Count <= spellid) {
				spellsknown.Add(false);
			}
		}
		return stepf;
	}
	public void record_new_spell_discovered(int spellid) {
		if (spellid > -1) {
			// do arrays need resizing?
			if (spellsknown.Count > spellid) {
				spellsknown[spellid] = true;
			} else {
				while (spellsknown.Count <= spellid) {
					spellsknown.Add(false);
				}
				spellsknown[spellid] = true;
			}
		}
	}
	public int how_many_spellbooksfound(int spellid) {
		// returns the amount of spellbooks found for this spell
		int count = 0;
		if (spellid > -1) {
			// do arrays need resizing?
			if (spellbooks.Count > spellid) {
				for (int j = 0 ; j < spellbooks[spellid].Count; j++) {
					// Book entries are "YES" or "NO" strings; only "YES" counts as owned.
					if (spellbooks[spellid][j].Equals("YES")) {
						count++;
					}
				}
			} else {
				// in case it wasn't recorded it isn't a crash
				count = 0;
				while (spellbooks.Count <= spellid) {
					spellbooks.Add(new List<string>());
				}
			}
		}
		return count;
	}
	public bool is_spellbook_owned(int spellid, int spellbook) {
		bool wasfound = false;
		if (spellid > -1 && spellbook > -1) {
			while (spellbooks.Count <= spellid) {
				spellbooks.Add(new List<string>());
			}
			while (spellbooks[spellid].Count <= spellbook) {
				spellbooks[spellid].Add("NO");
			}
			wasfound = spellbooks[spellid][spellbook].Equals("YES");
		}
		return wasfound;
	}
	public void record_new_spellbook(int spellid, int spellbook) {
		if (spellid > -1 && spellbook > -1) {
			while (spellbooks.Count <= spellid) {
				spellbooks.Add(new List<string>());
			}
			while (spellbooks[spellid].Count <= spellbook) {
				spellbooks[spellid].Add("NO");
			}
			spellbooks[spellid][spellbook] = "YES";
		}
	}

	// other KNOWLEDGE FUNCTIONS:
	public void give_drawn_map(int mapindex) {
		if (drawnmapsknown.Contains (mapindex)) {
			Debug.Log("drawn map given as duplicate: " + mapindex);
		} else {
			drawnmapsknown.Add(mapindex);
			Debug.Log("map " + mapindex + " given.");
		}
	}
	public bool is_drawn_map_owned(int mapindex) {
		if (drawnmapsknown.Contains (mapindex)) {
			return true;
		} else {
			return false;
		}
	}
	public int how_many_monsterkills(int mid) {
		int kills = 0;
		// Out-of-range or negative ids count as 0 kills and do not grow the list.
		if (monskilled.Count <= mid || mid < 0) {
			kills = 0;
		} else {
			kills = monskilled[mid];
		}
		return kills;
	}
	public void record_a_monsterkill(int mid, int difficulty) {
		if (mid > -1) {
			while (monskilled.Count <= mid ) {
				monskilled.Add(0);
			}
			monskilled[mid] = monskilled[mid]+1;
			check_common_questtrackers(difficulty);
		}
	}
	public int how_often_have_I_seen_suffix(int suffixid) {
		int occurences = 0;
		if (partyknowledgesuffix.Count <= suffixid || suffixid < 0) {
			occurences = 0;
		} else {
			occurences = partyknowledgesuffix[suffixid];
		}
		for (int j = 0; j < 6; j++) {
			// Each living NERD member counts as 10 extra sightings. This bonus is added on read,
			// so the stored counter never includes it.
			if (players [j].plhp > 0 && players[j].playerfeats.Contains("NERD")) {
				occurences = occurences + 10;
			}
		}
		return occurences;
	}
	public void record_a_suffix_being_seen(int suffixid) {
		// (value added cant be above 20 - its a KNOWLEDGE score for an aggregate count of an item part being seen)
		if (suffixid > -1) {
			while (partyknowledgesuffix.Count <= suffixid ) {
				partyknowledgesuffix.Add(0);
			}
			// Stored counts are capped at 20, which matches the point where the familiarity
			// measure in try_to_identify_itemfind stops growing.
			partyknowledgesuffix[suffixid] = Mathf.Min (20, partyknowledgesuffix [suffixid] + 1);
		}
	}
	public int how_often_have_I_seen_prefix(int prefixid) {
		int occurences = 0;
		if (partyknowledgeprefix.Count <= prefixid || prefixid < 0) {
			occurences = 0;
		} else {
			occurences = partyknowledgeprefix[prefixid];
		}
		for (int j = 0; j < 6; j++) {
			if (players [j].plhp > 0 && players[j].playerfeats.Contains("NERD")) {
				occurences = occurences + 10;
			}
		}
		return occurences;
	}
	public void record_a_prefix_being_seen(int prefixid) {
		if (prefixid > -1) {
			while (partyknowledgeprefix.Count <= prefixid ) {
				partyknowledgeprefix.Add(0);
			}
			partyknowledgeprefix[prefixid] = Mathf.Min (20, partyknowledgeprefix [prefixid] + 1);
		}
	}
	public int how_often_have_I_seen_cond(int condid) {
		int occurences = 0;
		if (partyknowledgecond.Count <= condid || condid < 0) {
			occurences = 0;
		} else {
			occurences = partyknowledgecond[condid];
		}
		for (int j = 0; j < 6; j++) {
			if (players [j].plhp > 0 && players[j].playerfeats.Contains("NERD")) {
				occurences = occurences + 10;
			}
		}
		return occurences;
	}
	public void record_a_cond_being_seen(int condid) {
		if (condid > -1) {
			while (partyknowledgecond.Count <= condid ) {
				partyknowledgecond.Add(0);
			}
			partyknowledgecond[condid] = Mathf.Min (20, partyknowledgecond [condid] + 1);
		}
	}
	public void record_a_key_being_given(int mapid, int keyid) {
		// (value isn't added to yet - can only be that you have the key or not).
		if (mapid > -1 && keyid > -1) {
			while (doorkeys.Count <= mapid ) {
				List<int> newlist = new List<int> ();
				doorkeys.Add(newlist);
			}
			if (!doorkeys[mapid].Contains(keyid)) {
				doorkeys[mapid].Add(keyid);
			}
		}
	}
	public void reset_all_skillcooldowntimers_for_all_players() {
		for (int j = 0; j < 6; j++) {
			// A step of 1000000 clears every cooldown to 0 through the Max(0, ...) floor.
			advance_all_skillcooldowntimers(j, 1000000);
		}
	}
	public void advance_all_skillcooldowntimers(int pl, int howmuch) {
		for (int j = 0; j < skill_ref.skills_data.Count; j++) {
			SkillReferencer.SkillClass SJ = skill_ref.skills_data [j];
			// Only cooldown skills count down here; daily skills are refilled by the reset
			// methods.
			if (SJ.skilltype.Equals ("cooldown")) {
				players [pl].plskillcooldailytracker [j] = Mathf.Max (0, players [pl].plskillcooldailytracker [j] - howmuch);
			}
		}
	}
	public void reset_one_daily_skill(int pl, int skillid) {
		SkillReferencer.SkillClass SJ = skill_ref.skills_data [skillid];
		if (SJ.skilltype.Equals ("daily")) {
			int prof = players[pl].what_is_skill_prof(skillid, USE_ONLY_INNER_BONUS: true);
			// Players without the skill keep their tracker value as it is.
			if (prof > 0) {
				players[pl].plskillcooldailytracker[skillid] = skill_ref.cooldailynumber_for_skillprof(skillid, prof);
			}
		} else {
			Debug.LogError("not a daily skill: " + skillid);
		}
	}
	public void resetalldailyskills() {
		for (int j = 0; j < skill_ref.skills_data.Count; j++) {
			SkillReferencer.SkillClass SJ = skill_ref.skills_data [j];
			if (SJ.skilltype.Equals ("daily")) {
				for (int p = 0; p < 6; p++) {
					int prof = players[p].what_is_skill_prof(j, USE_ONLY_INNER_BONUS: true);
					if (prof > 0) {
						players[p].plskillcooldailytracker[j] = skill_ref.cooldailynumber_for_skillprof(j, prof);
					}
				}
			}
		}
	}

	public bool do_I_have_the_key (int mapid, int keyid) {
		bool ureturn = false;
		// A map beyond the list means no keys. Only the upper bound is checked, so mapid must be
		// zero or more.
		if (doorkeys.Count > mapid && doorkeys [mapid].Contains (keyid)) {
			ureturn = true;
		}
		return ureturn;
	}
	public bool have_I_unlocked_a_door_here(int mapid, int xcoord, int ycoord) {
		bool wasfound = false;
		// Coordinates are stored as "XxY" strings. Example: 12,7 becomes "12x7".
		string coord = "" + xcoord + "x" + ycoord;
		if (doorsunlocked.Count > mapid && doorsunlocked[mapid].Contains(coord)) {
			wasfound = true;
		}
		return wasfound;
	}
	public void record_a_door_being_unlocked(int mapid, int xcoord, int ycoord) {
		string coord = "" + xcoord + "x" + ycoord;
		while (doorsunlocked.Count <= mapid) {
			List<string> nuls = new List<string>();
			doorsunlocked.Add(nuls);
		}
		if (!doorsunlocked[mapid].Contains(coord)) {
			doorsunlocked[mapid].Add(coord);
		}
	}
	public void record_a_door_being_RE_locked(int mapid, int xcoord, int ycoord) {
		string coord = "" + xcoord + "x" + ycoord;
		while (doorsunlocked.Count <= mapid) {
			List<string> nuls = new List<string>();
			doorsunlocked.Add(nuls);
		}
		if (doorsunlocked[mapid].Contains(coord)) {
			int indos = doorsunlocked[mapid].IndexOf(coord);
			doorsunlocked[mapid].RemoveAt(indos);
		}
	}
	public bool have_I_looted_a_chest_here(int mapid, int xcoord, int ycoord) {
		bool wasfound = false;
		string coord = "" + xcoord + "x" + ycoord;
		if (chestslooted.Count > mapid && chestslooted[mapid].Contains(coord)) {
			wasfound = true;
		}
		return wasfound;
	}
	public void record_a_chest_being_looted(int mapid, int xcoord, int ycoord) {
		string coord = "" + xcoord + "x" + ycoord;
		while (chestslooted.Count <= mapid) {
			List<string> nuls = new List<string>();
			chestslooted.Add(nuls);
		}
		if (!chestslooted[mapid].Contains(coord)) {
			chestslooted[mapid].Add(coord);
		}
	}
	public bool have_I_looted_a_rdmfind_here(int mapid, int xcoord, int ycoord) {
		bool wasfound = false;
		string coord = "" + xcoord + "x" + ycoord;
		if (rdmfindscleared.Count > mapid && rdmfindscleared[mapid].Contains(coord)) {
			wasfound = true;
		}
		return wasfound;
	}
	public void record_a_rdmfind_being_looted(int mapid, int xcoord, int ycoord) {
		string coord = "" + xcoord + "x" + ycoord;
		while (rdmfindscleared.Count <= mapid) {
			List<string> nuls = new List<string>();
			rdmfindscleared.Add(nuls);
		}
		if (!rdmfindscleared[mapid].Contains(coord)) {
			rdmfindscleared[mapid].Add(coord);
		}
	}
	public bool have_I_unlocked_a_skilltraining_here(int mapid, int npcid, int skillid) {
		bool wasfound = false;
		// Trainings use "NPCxSKILL" as the key in place of coordinates, one list per map.
		string coord = "" + npcid + "x" + skillid;
		if (trainingsunlocked.Count > mapid && trainingsunlocked[mapid].Contains(coord)) {
			wasfound = true;
		}
		return wasfound;
	}
	public void record_a_training_being_unlocked(int mapid, int npcid, int skillid) {
		string coord = "" + npcid + "x" + skillid;
		while (trainingsunlocked.Count <= mapid) {
			List<string> nuls = new List<string>();
			trainingsunlocked.Add(nuls);
		}
		if (!trainingsunlocked[mapid].Contains(coord)) {
			trainingsunlocked[mapid].Add(coord);
		}
	}
	public bool have_I_revealed_a_secret_here(int mapid, int xcoord, int ycoord) {
		bool wasfound = false;
		string coord = "" + xcoord + "x" + ycoord;
		if (secretpassagesrevealed.Count > mapid && secretpassagesrevealed[mapid].Contains(coord)) {
			wasfound = true;
		}
		return wasfound;
	}
	public void record_a_secret_being_revealed(int mapid, int xcoord, int ycoord) {
		string coord = "" + xcoord + "x" + ycoord;
		while (secretpassagesrevealed.Count <= mapid) {
			List<string> nuls = new List<string>();
			secretpassagesrevealed.Add(nuls);
		}
		if (!secretpassagesrevealed[mapid].Contains(coord)) {
			secretpassagesrevealed[mapid].Add(coord);
		}
	}

	public void set_party_defaults () {
		// the default
		delay_next_mapmood = true;
		// Starting gold is random, from 100000 to 199999.
		partygold = 100000+UnityEngine.Random.Range(0,100000);
		currentmap = 0;
		placename = "BRACYA";
		posx = 137;
		posy = 73;
		
		smalltimecount = 0;
		totalgametime = 0;
		
		dungeon_run_active = false;
		
		queststatus = new List<string>();
		questtimestamp = new List<int>();
		artefactsfound = new List<string>();
		
		// this is OVERWRITTEN also entirely when starting a game from savegame.
		teleportpointset = new List<int>();
		// Teleport data is the triple (mapid, targetx, targety), always read as indexes 0 to 2.
		teleportpointset.Add(0); // mapid
		teleportpointset.Add(228); // targetx
		teleportpointset.Add(234); // targety
		
		just_take_items_after_fight = false;
		last_used_rest_option_id = 0;
		lightspellduration = -1;
		lightspellduration_initial = -1;
		lightspellstrength = 0;
		wizardeyespellduration = -1;
		wizardeyespellduration_initial = -1;
		wizardeyespellstrength = 0;
		invisibilityspellduration = -1;
		invisibilityspellduration_initial = -1;
		invisibilityspellstrength = 0;
		
		partyinvitems = new List<Itemclass>();
		partystashitems = new List<Itemclass>();
		invorstashshown = "inv";
		
		//as new
		fightpositionx = new List<int>();
		fightpositiony = new List<int>();
		// the field positions are invariable and not related to characters in them, but the battle return function 'reinteract_after_battle' makes that so.
		// first position 1 from battle
		fightpositionx.Add(0);
		fightpositiony.Add(0);
		// second position 3 from battle
		fightpositionx.Add(-1);
		fightpositiony.Add(1);
		// third position 5 from battle
		fightpositionx.Add(-1);
		fightpositiony.Add(-2);
		// this is the straight on 2
		fightpositionx.Add(-2);
		fightpositiony.Add(2);
		// this is the diagonal behind 1 = 4 from battle
		fightpositionx.Add(-2);
		fightpositiony.Add(0);
		// this is the diagonal behind 3 = 6 from battle
		fightpositionx.Add(-2);
		fightpositiony.Add(-2);
		
		
		knownnpcs_NPCid = new List<int>();
		knownnpcs_mapid = new List<int>();
		knownnpcs_lasttime_talked_to = new List<int>();
		drawnmapsknown = new List<int>();
		mapknowledge = new List<List<List<bool>>>();
		maps_visited = new List<bool>();
		conversationtopics = new List<List<string>>();
		conversationtopicwhenheard = new List<List<int>>();
		conversationtopiclastused = new List<List<int>>();
		// Topic categories are 0 local, 1 rumor, 2 map-specific and 3 global-specific; category 0
		// entries carry the map and NPC prefix.
		for (int a = 0; a < 4; a++) { // for now its 0-source local 1-rumor 2-mapspecific 3-globalspecific in that order
			List<string> nulldialoglist = new List<string>();
			conversationtopics.Add (nulldialoglist);
			List<int> nullintdialoglist1 = new List<int>();
			conversationtopicwhenheard.Add (nullintdialoglist1);
			List<int> nullintdialoglist2 = new List<int>();
			conversationtopiclastused.Add (nullintdialoglist2);
		}
		// first thing any new party knows are these starting topics.
		conversationtopics [2].Add ("evil forces");
		conversationtopicwhenheard [2].Add (1);
		conversationtopiclastused [2].Add (1);
		conversationtopics [3].Add ("Lord Aldrich");
		conversationtopicwhenheard [3].Add (1);
		conversationtopiclastused [3].Add (1);
		conversationtopics [3].Add ("Parnosz");
		conversationtopicwhenheard [3].Add (1);
		conversationtopiclastused [3].Add (1);
		monsterspawnerdata = new List<List<int>>();
		rdmfindscleared = new List<List<string>>();
		specialfindscleared = new List<List<int>>();
		usabletilesvisited = new List<List<string>>();
		doorsunlocked = new List<List<string>>();
		doorkeys = new List<List<int>>();
		chestslooted = new List<List<string>>();
		secretpassagesrevealed = new List<List<string>>();
		trainingsunlocked = new List<List<string>>();
		
		//stable condition tracker, is tested in character class created too
		skillsknown = new List<bool>();
		spellsknown = new List<bool>();
		// ZERO is a dummy - in codes 0 is always included to avoid 'index out of range' mistakes
		skillsknown.Add(false);
		skillsknown.Add(true);//1 merchant
		skillsknown.Add(true);//2 put to sleep
		skillsknown.Add(true);//3 bless & sanctum
		skillsknown.Add(true);//4 confuse
		skillsknown.Add(true);//5 track
		skillsknown.Add(true);//6 sneakisometric
		skillsknown.Add(true);//7 sneakisometric
		skillsknown.Add(true);//8 lockpicking
		skillsknown.Add(true);//9 identify item items
		skillsknown.Add(true);//10 dark light cave
		skillsknown.Add(true);//11 dark light dungeon
		skillsknown.Add(true);//12 traps detection
		skillsknown.Add(true);//13 traps disarming
		skillsknown.Add(true);//14 surplus
		skillsknown.Add(true);//15 surplus
		skillsknown.Add(true);//16 surplus
		skillsknown.Add(true);//17 surplus
		skillsknown.Add(true);//18 surplus
		skillsknown.Add(true);//19 surplus
		skillsknown.Add(true);//20 surplus
		skillsknown.Add(true);//21 surplus
		skillsknown.Add(true);//22 surplus
		skillsknown.Add(true);//23 surplus
		skillsknown.Add(true);//24 surplus
		skillsknown.Add(true);//25 surplus
		skillsknown.Add(true);//26 surplus
		skillsknown.Add(true);//27 surplus
		skillsknown.Add(true);//28 RTSL
		skillsknown.Add(true);//29 RTSL
		skillsknown.Add(true);//30 RTSL
		skillsknown.Add(true);//31 RTSL
		skillsknown.Add(false);//32 nulltype
		skillsknown.Add(true);//33 swimming
		spellsknown.Add(false);
		spellsknown.Add(true);//1 cursed healing
		spellsknown.Add(true);//2 slow poison
		spellsknown.Add(true);//3 continual light
		spellsknown.Add(true);//4 wizard eye 
		spellsknown.Add(true);//5 [un]lock
		spellsknown.Add(true);//6 surplus
		spellsknown.Add(true);//7 surplus
		spellsknown.Add(false);//8 re-nulltype
		spellsknown.Add(true);//9 mild healing
		spellsknown.Add(true);//10 mild damage
		spellsknown.Add(true);//11 invisibility - self
		spellsknown.Add(true);//12 cure paralysis
		spellsknown.Add(true);//13 web
		spellsknown.Add(true);//14 dispel magic / detect magic
		spellsknown.Add(true);//15 teleport
		spellsknown.Add(false);//16 re-nulltype
		spellsknown.Add(true);//17 area healing
		spellsknown.Add(true);//18 area damage
		spellsknown.Add(false);//19 surplus
		spellsknown.Add(false);//20
		spellbooks = new List<List<string>>();
		
		// stable entry to count monsters
		monskilled = new List<int>();
		
		// stable counter for partyknowledge
		partyknowledgesuffix = new List<int>();
		partyknowledgeprefix = new List<int>();
		partyknowledgecond = new List<int>();
		
		
		shopitems = new Dictionary<string, List<Itemclass>>();
		shop_lastvisited = new Dictionary<string, int>();
		// PUTTING THIS IN PARTYCLASS SO THAT IT CAN SAVED IN SAVEGAMES:
		// randommaps_entered_before is a sizing array to indicate when a DGN has been entered in the past and is then from saved data, or isn't entered and is then totally new.
		// randommap_entered_before is now in PARTY, so that it can be SAVED.
		randommap_entered_before = new List<bool>();
		// randommaps_saved is the library with mapobject stuff.  Over the course of gameplay this can become rather large, but it shouldn't be since mostly triggers for types that do not get removed.
		// randommaps_saved and randommap_entered_before are inside PARTY so that they can be SAVED.
		randommaps_saved = new Dictionary<int, created_rdm_mapClass>();
		// these are to hold and store positions of multi entry maps like worldmap and gentle dungeon - but peripherally also gnome / elven / spider dgn's, as they too can know when visited and where last exit was for story implications
		multientry_current_pos_x = new List<int> ();
		multientry_current_pos_y = new List<int> ();
		multientry_map_last_visited = new List<int> ();
	}
	public void set_new_multientry_map_pos(int mapid, Int2 pos) {
		// Unknown positions and visit times read as -1.
		while (mapid >= multientry_current_pos_x.Count) {
			multientry_current_pos_x.Add (-1);
		}
		while (mapid >= multientry_current_pos_y.Count) {
			multientry_current_pos_y.Add (-1);
		}
		multientry_current_pos_x [mapid] = pos.x;
		multientry_current_pos_y [mapid] = pos.y;
	}
	public SpriteTile.Int2 what_is_multientry_map_pos(int mapid) {
		while (mapid >= multientry_current_pos_x.Count) {
			multientry_current_pos_x.Add (-1);
		}
		while (mapid >= multientry_current_pos_y.Count) {
			multientry_current_pos_y.Add (-1);
		}
		return new SpriteTile.Int2(multientry_current_pos_x[mapid], multientry_current_pos_y[mapid]);
	}
	public int what_is_multientry_last_visit(int mapid) {
		while (mapid >= multientry_map_last_visited.Count) {
			multientry_map_last_visited.Add (-1);
		}
		return multientry_map_last_visited [mapid];
	}
	public void record_multientry_leaving_as_last_visit (int mapid) {
		while (mapid >= multientry_map_last_visited.Count) {
			multientry_map_last_visited.Add (-1);
		}
		// The time of leaving is saved so that later checks can measure how long ago the map was
		// visited.
		multientry_map_last_visited[mapid] = (0+totalgametime);
	}

	List<int> create_intlist(params int[] intlist) {
		List<int> intreturn = new List<int> ();
		foreach (int item in intlist) {
			intreturn.Add (item);
		}
		return intreturn;
	}
	List<string> create_list(params string[] stringlist) {
		List<string> intreturn = new List<string> ();
		foreach (string item in stringlist) {
			intreturn.Add (item);
		}
		return intreturn;
	}
	
	int index_to_put_in_by_prof(List<int> listsofar, int newprof) {
		int counter = 0;
		bool givenup = false;
		// this adds profs from lowest to highest keeping track of their index in the seperate array
		while (listsofar.Count > counter && !givenup) {
			// if the existing proficiency is higher, place the new one at this index
			if (listsofar[counter] > newprof) {
				givenup = true;
			} else {
				counter++;
			}
		}
		// Finding no larger entry is reported as -1 and not as Count; callers treat -1 as
		// "append".
		if (listsofar.Count <= counter) {
			counter = -1;
		}
		return counter;
	}
}
