using UnityEngine;
using System.Collections.Generic;
using System;
using SpriteTile;
using UnityEngine.UI;

public partial class WorldInput : MonoBehaviour {
	/// <summary>
	/// Opens the loading popup and lets the update loop run the "loading" step 0.1 seconds later,
	/// so the popup and hint can be drawn before the load blocks the frame.
	/// </summary>
	public void load_Btn_clicked()
	{
		LoadingPopupPanel.SetActive (true);
		LoadingPopupHintLabel.GetComponent<Text> ().text = string.Empty + Wiki_mgr.give_random_hint ();
		going_through_timed_sequence = true;
		SceneMgr.GetComponent<PopupManager> ().hide_all_panels ();
		sequencetrigger = Time.time+0.1f;
		sequence_instructions = "loading";
	}
	
	/// <summary>
	/// With quick saving, the map change is scheduled here 0.25 seconds after saving. With slow
	/// saving, complete_steps_after_saving schedules it instead, so exactly one path sets
	/// "teleporting".
	/// </summary>
	private void execute_saving_then_mapchange()
	{
		LoadingPopupPanel.SetActive (false);
		execute_savedata_command ();
		//if slow saving, the continuation of saving will then call enter_tilemap_as_load via "complete_steps_after_saving" below. 
		//if NOT slow saving, it's all done with the first save, so continue without waiting.
		if (DM.GetComponent<SaveLoadScript> ().slow_saving == false) 
		{
			going_through_timed_sequence = true;
			sequencetrigger = Time.time+0.25f;
			LoadingPopupPanel.SetActive (true);
			LoadingPopupHintLabel.GetComponent<Text> ().text = string.Empty + Wiki_mgr.give_random_hint ();
			sequence_instructions = "teleporting";
		}
	}
	
	private void execute_savedata_command()
	{
		// Set before either save call so the save routine treats this as a regular save from the
		// options menu.
		DM.GetComponent<SaveLoadScript>().regular_save_from_options_menu = true;
		if (DM.GetComponent<SaveLoadScript>().slow_saving == false | true) //TRIGGERING QUICK VARIANT SINCE SLOW SAVING SEEMS TO BE HAVING ISSUES
		{
			DM.GetComponent<SaveLoadScript>().save_all_partydata_quick(false);
			complete_steps_after_saving();
		}
		else
		{
			DM.GetComponent<SaveLoadScript>().save_all_partydata_stepbystep_DONTUSE(0,0);
		}
	}
	/// <summary>
	/// Public so the save routine can call back into it when step-by-step saving finishes; the
	/// quick path also calls it directly.
	/// </summary>
	public void complete_steps_after_saving()
	{
		Debug.Log ("continuing after saving");
		//if monsters are allowed to respawn in random dungeons after revisiting/re-entering to places, they can become very plentiful without the following command:
		DM.GetComponent<SaveLoadScript>().clear_rdm_map_used_list();

		SavingPopupPanel.SetActive(false);
		// Only the slow-saving path schedules the map change here; in the quick path
		// execute_saving_then_mapchange does it.
		if (DM.GetComponent<SaveLoadScript>().slow_saving == true) 
		{
			going_through_timed_sequence = true;
			sequencetrigger = Time.time+0.15f;
			LoadingPopupPanel.SetActive (true);
			LoadingPopupHintLabel.GetComponent<Text> ().text = string.Empty + Wiki_mgr.give_random_hint ();
			sequence_instructions = "teleporting";
		}
	}
	
	private void execute_loaddata_command()
	{
		DM.GetComponent<SaveLoadScript>().loadallpartydata();
		//if monsters are allowed to respawn in random dungeons after revisiting/re-entering to places, they can become very plentiful without the following command:
		DM.GetComponent<SaveLoadScript>().clear_rdm_map_used_list();

		LoadingPopupPanel.SetActive (false);
		// Enters at the position stored in the loaded party data, keeping monster groups and
		// rebuilding a random dungeon from saved data.
		enter_tilemap_as_load (party.currentmap, party.posx, party.posy,false, false);
	}
	
	/// <summary>
	/// Chooses how enter_tilemap rebuilds the map from whether the current map is random. from_load
	/// is always passed as true here, so a random dungeon keeps the saved party position unless it
	/// is -1.
	/// </summary>
	public void enter_tilemap_as_load(int mapid, int xcoord, int ycoord, bool need_to_delete_monstergroupdata, bool simple_return_no_rebuild_for_random)
	{
		//part of inferring if random dungeon is already built from before or need to read from raw grid and rebuild:
		if (map_ref.is_this_map_a_random_one(party.currentmap) == false)
		{
			enter_map_instructions = "normal";
		}
		else
		{
			if (simple_return_no_rebuild_for_random == true)//if calling for re-entering the SAME random dungeon it was in before, wihout passing to different random dungeon via a map exit
			{
				enter_map_instructions = "random dungeon already showing";
			}
			else
			{
				enter_map_instructions = "re-build random dungeon visited before";
			}
		}
		enter_tilemap (mapid, xcoord, ycoord, need_to_delete_monstergroupdata, true);
	}
	
	/// <summary>
	/// Replaces every monster-group list together so that indexes into them stay aligned;
	/// draw_monstergroup walks them by the index of mgrposx.
	/// </summary>
	public void clearmonstergroups()
	{
		party.mgrposx = new List<int> ();
		party.mgrposy = new List<int> ();
		party.mgrspottedparty = new List<bool> ();
		party.mgrspotted_by_party = new List<bool> ();
		party.mgrspawneroriginID = new List<int> ();
		party.mgrTypename = new List<string> ();
	}

	public void read_options()
	{
		// Copies movement options from the save settings on every map entry, so option changes
		// take effect on the next entry.
		given_stepdelay = DM.GetComponent<SaveLoadScript> ().stepdelay;
		given_movestopvicinity = DM.GetComponent<SaveLoadScript> ().movestopvicinity;
		resize_directional_buttons ();
	}

	/// <summary>
	/// Shows one entry of fontsizing_list per timed step and advances sequence_detail. After the
	/// last entry it marks messages as initiated and restarts the map entry it deferred.
	/// </summary>
	private void proceed_messagefont_sizing()
	{
		MessageText.GetComponent<Text>().text = string.Empty + fontsizing_list[sequence_detail];
		sequence_detail ++;
		if (sequence_detail < fontsizing_list.Count)
		{
			going_through_timed_sequence = true;
			sequencetrigger = 0.02f;
			sequence_instructions = "proceed_messagefont_sizing";
		}
		else
		{
			messages_initiated = true;
			// messages_initiated is now true, so this call takes the normal branch of
			// enter_tilemap and cannot loop back here.
			enter_tilemap (delayed_mapstart_detail.mapid, delayed_mapstart_detail.xcoord, delayed_mapstart_detail.ycoord, delayed_mapstart_detail.need_to_delete_monstergroupdata, delayed_mapstart_detail.from_load);
		}

	}
	
	private void commence_messagefont_sizing()
	{
		// Starts at the first entry of fontsizing_list; sequence_detail is shared with other timed
		// sequences, so it must be reset here.
		sequence_detail = 0;
		proceed_messagefont_sizing ();
	}


	/// <summary>
	/// Resets view, panel and fight state, then builds the map the way enter_map_instructions says.
	/// On the first call ever it only defers itself until message font sizing has run.
	/// </summary>
	public void enter_tilemap(int mapid, int xcoord, int ycoord, bool need_to_delete_monstergroupdata, bool from_load)
	{

		// The entry is recorded before the map_data check and the mapid fallback further down, so
		// an invalid mapid is still recorded as given.
		party.record_a_map_entry (mapid, DM.GetComponent<SaveLoadScript> ().difficulty, true);
		counter_till_message_cleared = 10;
		ready_to_update_lighttiles = false;
		reset_mapspell_pics ();
		daylightnotfullandneedsupdating = true;
		monstersrecentlyseennexttoparty = new List<int> ();
		in_rest_mode = false;
		RestingPanel.SetActive (false);
		MapOptionsPanel.SetActive(false);
		PartyLogPanel.SetActive (false);
		themap = map_ref.map_data [party.currentmap];
		FightPopupPanel.SetActive (false);
		MultiChoicePanel.SetActive (false);
		SavingPopupPanel.SetActive (false);
		LoadingPopupPanel.SetActive (false);
		RecallingMapPopupPanel.SetActive (false);
		CreateRdmDgnPanel.SetActive (false);
		waiting_for_fightcommencement = false;
		LookModeactive = false;
		playerpics_need_to_be_set = true;
		accepting_mainBtn_clicks = false;

		read_options ();

		clear_fightvariables ();
		show_all_specialbuttons ();

		//experimental positioning of font correction:
		if (messages_initiated == false) // we have initiated first-ever fenter_tilemap, and now that we've started it, it's time instead to go and fight set messagesizing before proceeding the actual map-entering
		{
			LoadingPopupPanel.SetActive (true);
			LoadingPopupHintLabel.GetComponent<Text> ().text = string.Empty + Wiki_mgr.give_random_hint ();
			going_through_timed_sequence = true;
			sequencetrigger = 0.02f;
			sequence_instructions = "commence_messagefont_sizing";
			delayed_mapstart_detail = new mapstart_capture (mapid, xcoord, ycoord, need_to_delete_monstergroupdata, from_load);
		}
		else //usual route, since by the time they are at stage to call for a fithe map_entering to take place, it needs to be all set-up from this next sentence:
		{
			// Clears any pending timed step so that a sequence started before entry cannot fire
			// after the map is built.
			going_through_timed_sequence = false;
			sequencetrigger = 0;
			sequence_instructions = "nothing";

			update_hpspdisplay ();
			MapNameText.GetComponent<Text> ().text = themap.mapdisplayname;
			MessageText.GetComponent<Text> ().text = string.Empty;
			Tile.SetCamera ();


			if (enter_map_instructions.Equals ("create random dungeon")) {
				//display panel:
				CreateRdmDgnPanel.SetActive (true);
				rdm_dgn_creator.create_dungeon (mapid, rdm_map_entered_FROM_mapid, rdm_map_entered_FROM_posx, rdm_map_entered_FROM_posy);
				DM.GetComponent<SaveLoadScript> ().take_note_of_rdm_map_being_used (mapid);
			} else {
			if (enter_map_instructions.Equals ("random dungeon already showing") | enter_map_instructions.Equals ("re-build random dungeon visited before"))//dont rebuild or change anything because we never left, OR we loaded. either way, if this is random dungeon we want everything back as it was in previous visit
			{
				// Requires a saved entry for mapid in randommaps_saved; the events stored there
				// replace the map's lights, teleports, spawners and dangers.
				created_rdm_mapClass q = party.randommaps_saved [mapid];
				//load all the necessary data, even if it is just for re-entering the same map at a different position - because it may have some events that have triggered changes on it.
				themap.lightsources = q.lightsources;
				themap.teleportpoints = q.teleportpoints;
				themap.monsterspawners = q.monsterspawners;
				themap.tiledangers = q.tiledangers;

				// Only a rebuild after leaving the dungeon moves the party. "Already showing"
				// keeps the current position.
				if (enter_map_instructions.Equals ("re-build random dungeon visited before")) { //value assigned further above this if near beginning of enter tilemap. If we're entering from re-entry map tile (same dungeon, shouldn't change position in any case) a special case

						//two cases: if BECOMING from load, OR being live:
					if (from_load == false) { //usual unspecial case: we are entering the map from a teleport point, so it would make sense that we'd like to start at the dungeon's entry teleport point:
						// Teleport point 0 is used as the dungeon's entry point, so a random
						// dungeon needs at least one teleport point.
						party.posx = themap.teleportpoints [0].posx;
						party.posy = themap.teleportpoints [0].posy;
					} else if (party.posx == -1 | party.posy == -1) // should only be happening for the very first time back
					{
						party.posx = themap.teleportpoints [0].posx;
						party.posy = themap.teleportpoints [0].posy;
						Debug.Log ("HAD TO set to teleport entry point @ " + party.posx + "," + party.posy + " because they were -1");
					}
				}

				//revolving around revisited random dungeons - make sure to overwrite all the data from the semi-final data to stored data if the latter exists.
				set_tileposition(party.posx, party.posy, true);
				// The level is loaded before the saved dungeon data is written over it, so the
				// stored tile changes are not wiped.
				Tile.LoadLevel(rdm_dgn_level);
				prepare_map_lighting();
				ready_to_update_lighttiles = true;
				dgn_builder.overwrite_Tile_from_dgn_data(q);
				// Later steps in this entry see the dungeon as already showing, so glow-tile
				// changes are applied to it.
				enter_map_instructions = "random dungeon already showing"; //so that glowtile related changes will occur!

				}  else {//normal cases
				if (enter_map_instructions.Equals ("normal") == false) {
					Debug.LogError ("invalid enter_map instructions: " + enter_map_instructions);
				}
				// An out-of-range mapid falls back to level 0 instead of throwing when the_levels
				// is indexed.
				if (the_levels.Count <= mapid) {
					Debug.LogError ("calling invalid mapid: " + mapid);
					mapid = 0;
				}
				set_tileposition (xcoord, ycoord, true);
				Tile.LoadLevel (the_levels [mapid]);
				prepare_map_lighting(); //needs to happen before worldtoguithings, because world to gui things will initiate blinking for light on comlightsources; prepare map lighting comes right after which needs to be able to turn that OFF
				ready_to_update_lighttiles = true;
			}
			// Layer visibility is reset after each load, because the lighting layer depends on
			// is_lighting_layer_active.
			set_proper_tilelayer_visibility ();
			set_tile_animations ();
			

			if (need_to_delete_monstergroupdata) {
				clearmonstergroups ();
			} else {
				// Kept monster groups are redrawn, because the level load replaced their marker
				// tiles.
				for (int i = 0; i < party.mgrposx.Count; i++) {
					draw_monstergroup (i);
				}
			}
			execute_questtriggered_mapchanges ();
			execute_multimap_entry_checks (); //thisshould check SORTED data - so before check_for_actionable_tiles and before draw_party, because they change visibility of tiles by layer.

			check_for_actionable_tiles ();
			draw_party ();
			// Runs again after the quest and entry checks, because these may change what the
			// party's passive actions see.
			playerpassiveactionoutcome ();//once more, because of talisman view may have radically changed effects
			SceneMgr.GetComponent<SceneManagement> ().play_ambience_music (themap.music_id);
			// A fight that is still pending at entry starts right away.
			if (fights > 0) {
				prepare_for_fight ();
			}
			}
		} //not messages_initiated
		
		
	} //enter_tilemap
	/// <summary>
	/// For each changing entrance of this map, removes it once its visit time has run out and
	/// places it again at a random position once the respawn time has passed.
	/// </summary>
	private void execute_multimap_entry_checks()
	{
		for (int i = 0; i < themap.multispawn_info_sets.Count; i++) //for each multi entry event that is supposed to be on this map
		{
			int dest_map = themap.multispawn_info_sets[i].destination_mapid;
			Int2 probable_present_map_pos = party.what_is_multientry_map_pos(dest_map); // var will change if exists for this to be updated.

			// An x of -1 means the entrance is currently off this map.
			if (probable_present_map_pos.x > -1)
			{//means that the journal has the map marked that it should be here if it still exists (and this is NOT revealing yet)
				// Example: last visit 100 plus a lifetime of 50 keeps the entrance while
				// totalgametime is below 150.
				if (party.what_is_multientry_last_visit(dest_map) + themap.multispawn_info_sets[i].time_required_till_visited_map_disappears > party.totalgametime)
				{//if inside the time limit, it means it exists. We still need to make a teleportentrance and the tile picture or it wont appear - 
					// Layer 1 (above floor) gets the entrance image; the level load does not
					// contain it.
					Tile.SetTile(probable_present_map_pos,1,themap.multispawn_info_sets[i].entrance_tile_image.x, themap.multispawn_info_sets[i].entrance_tile_image.y);
					
					// Walks backwards so that RemoveAt does not shift entries that are still to be
					// checked.
					for (int ijk = themap.teleportpoints.Count-1; ijk > -1; ijk--)
					{
						if (themap.teleportpoints[ijk].targetmap == dest_map)
						{
							themap.teleportpoints.RemoveAt(ijk); //in case somehow on exit it wasnt removed, just make sure it is removed here too now.
						}
					}
					themap.teleportpoints.Add (new TeleportpointClass(probable_present_map_pos.x,probable_present_map_pos.y, true, "ENTER", -1,-1, dest_map)); //make new entry point with ENTER description
				}
				else
				{//its off the map now! clear the journal mark for its presence (pass in "-1" making it off-map) and also clear any spawners or traces of debris on OTHER map::
					party.set_new_multientry_map_pos(dest_map, new Int2(-1, -1));
					party.clear_any_map_knowledge_or_traces(dest_map,true);
				}

			}

			// Read again because the branch above may have just set the position to -1, which lets
			// a respawn happen in the same pass.
			probable_present_map_pos = party.what_is_multientry_map_pos(dest_map); // var will change if exists or changed state to non-existent in case above, for this to be updated.
			//if not exists but should (because time limit has passed) create new pic and teleportpoint:
			if (probable_present_map_pos.x == -1 && party.what_is_multientry_last_visit(dest_map) + themap.multispawn_info_sets[i].time_required_till_disappeared_map_spawns_new < party.totalgametime)
			{//means that the journal shows it to not exist and also the time limit that it should reappear has matured
				// Random.Range with int bounds excludes the maximum, so every listed position can
				// be chosen; possible_positions must not be empty.
				probable_present_map_pos = themap.multispawn_info_sets[i].possible_positions[UnityEngine.Random.Range(0,themap.multispawn_info_sets[i].possible_positions.Count)];
				party.set_new_multientry_map_pos(dest_map, probable_present_map_pos); //set this as new position it will exist on since we had valid value
				Tile.SetTile(probable_present_map_pos,1,themap.multispawn_info_sets[i].entrance_tile_image.x, themap.multispawn_info_sets[i].entrance_tile_image.y);
				themap.teleportpoints.Add (new TeleportpointClass(probable_present_map_pos.x,probable_present_map_pos.y, true, "ENTER", -1,-1, dest_map)); //make new entry point with ENTER description
			}

		}
	}
	
	private void set_proper_tilelayer_visibility()
	{//laters on maybe expand layers visibility consideration by storing that info for each map or forcing custom map designs with proper layer logic to save future rejigging
		Tile.SetLayerActive (0, true);//groundflorr = 0
		Tile.SetLayerActive (1, true);//abovefloor= 1
		Tile.SetLayerActive (2, true);//actormarkers= 2
		Tile.SetLayerActive (3, true);//abovemarkers= 3
		
		Tile.SetLayerActive (4, false);//msgfx = 4
		Tile.SetLayerActive (5, false);//trail   = 5
		Tile.SetLayerActive (6, false);//partysightblocked  = 6
		Tile.SetLayerActive (7, false);//minimapping  = 7
		
		Tile.SetLayerActive (8, false);//animations = 8
		
		Tile.SetLayerActive (9, false);//debris  = 9
		Tile.SetLayerActive (10, false);//rubble  = 10
		Tile.SetLayerActive (11, false);//halfblock  = 11
		// Lighting is the only layer whose state depends on a field rather than a constant.
		Tile.SetLayerActive (12, is_lighting_layer_active);//lighting = 12 --------- SPECIAL TREATMENT - GRADUALLY CHANGE (R  = 14)
		
		Tile.SetLayerActive (13, true);//UI = 13
		Tile.SetLayerActive (14, true);//UIcrosshair = 14
	}
	
	/// <summary>
	/// Keeps only ground, above-floor and UI layers for the minimap; markers, the crosshair and
	/// lighting are hidden.
	/// </summary>
	private void set_simplified_tilelayer_visibility_for_minimap()
	{//laters on maybe expand layers visibility consideration by storing that info for each map or forcing custom map designs with proper layer logic to save future rejigging
		Tile.SetLayerActive (0, true);//groundflorr = 0
		Tile.SetLayerActive (1, true);//abovefloor= 1
		Tile.SetLayerActive (2, false);//actormarkers= 2
		Tile.SetLayerActive (3, false);//abovemarkers= 3
		
		Tile.SetLayerActive (4, false);//msgfx = 4
		Tile.SetLayerActive (5, false);//trail   = 5
		Tile.SetLayerActive (6, false);//partysightblocked  = 6
		Tile.SetLayerActive (7, false);//minimapping  = 7
		
		Tile.SetLayerActive (8, false);//animations = 8
		
		Tile.SetLayerActive (9, false);//debris  = 9
		Tile.SetLayerActive (10, false);//rubble  = 10
		Tile.SetLayerActive (11, false);//halfblock  = 11
		Tile.SetLayerActive (12, false);//lighting = 12 --------- SPECIAL TREATMENT - GRADUALLY CHANGE (R  = 14)
		
		Tile.SetLayerActive (13, true);//UI = 13
		Tile.SetLayerActive (14, false);//UIcrosshair = 14
	}

	public void zoomchange()
	{
		// Clearing this flag makes set_tileposition recompute the camera offsets for the new zoom.
		screen_coords_determined = false;
		zoomed_in = !zoomed_in;
		set_tileposition (last_set_tilefocus_x, last_set_tilefocus_y,true);
	}

	float what_is_zoomedout_camsize()
	{
		return 9f;
	}
	float what_is_zoomedin_camsize()
	{
		return 5f;
	}

	/// <summary>
	/// Centres the camera on a tile and remembers it so a zoom change can re-centre on the same
	/// tile. Offsets are only recomputed when screen_coords_determined is false.
	/// </summary>
	public void set_tileposition(int tilecoordx, int tilecoordy, bool reset_zoom)
	{
					
		last_set_tilefocus_x = tilecoordx;
		last_set_tilefocus_y = tilecoordy;
		
		if (screen_coords_determined == false)
		{
			screen_coords_determined = true;
			// The tiny addends keep the division finite if the screen height reads 0.
			float screenratio = (Screen.width + 0.00001f) / (Screen.height + 0.00001f);
			if (zoomed_in == false)
			{
				// The offset scales with the distance from a 16:9 ratio. At 16:9, 1.7777 minus the
				// ratio is about 0, so x is 3.18. At 4:3 the ratio is 1.3333, the factor is -1 and
				// fixx is 0.8, so x is 2.38.
				float fixx = -0.8f * (1.7777f - screenratio) / -0.44439995f; 
				float fixy = 0.0f * (1.7777f - screenratio) / -0.44439995f;
				
				float finalposx_pre = 3.18f - fixx;
				finalposxvariant = Mathf.Round(finalposx_pre*100.0f)/100.0f; //rounding off to 2 decimals
				
				float finalposy_pre = 0.55f - fixy;
				finalposyvariant = Mathf.Round(finalposy_pre*100.0f)/100.0f; //rounding off to 2 decimals
				TheCamera.GetComponent<Camera>().orthographicSize = what_is_zoomedout_camsize();
			} else { //zoomed in
				// Same scaling as zoomed out, with 0.46: at 4:3, x is 1.8 - 0.46 = 1.34.
				float fixx = -0.46f * (1.7777f - screenratio) / -0.44439995f;
				float fixy = 0.0f * (1.7777f - screenratio) / -0.44439995f;
				
				float finalposx_pre = 1.8f - fixx;
				finalposxvariant = Mathf.Round(finalposx_pre*100.0f)/100.0f; //rounding off to 2 decimals
				
				float finalposy_pre = 0.3f - fixy;
				finalposyvariant = Mathf.Round(finalposy_pre*100.0f)/100.0f; //rounding off to 2 decimals
				TheCamera.GetComponent<Camera>().orthographicSize = what_is_zoomedin_camsize();
				
			}
		}
		//then reset camera of choosing:
		if (reset_zoom)
		{
			if (zoomed_in == false)
			{
				TheCamera.GetComponent<Camera>().orthographicSize = what_is_zoomedout_camsize();
			} else { //zoomed in
				TheCamera.GetComponent<Camera>().orthographicSize = what_is_zoomedin_camsize();
				
			}
		}
		
		// Each tile is 0.972 world units; for tile x 10 zoomed out at 16:9, 9.72 + 3.18 = 12.9.
		float precisefinalposx = (((float)tilecoordx) * 0.972f) + finalposxvariant;
		float precisefinalposy = (((float)tilecoordy) * 0.972f) +  finalposyvariant;
		TheCamera.transform.position = new Vector3 (precisefinalposx, precisefinalposy, TheCamera.transform.position.z);
	}
	
	/// <summary>
	/// The party is removed from its old tile before the position changes, so its marker is not
	/// left behind.
	/// </summary>
	public bool try_to_move_to(Int2 newposition)
	{
		if (movementpossible (newposition) == true) 
		{
			remove_party();
			party.posx = newposition.x;
			party.posy = newposition.y;
			draw_party();
			return true;
		}else {
			return false;
		}
	}

	private void nullify_crosshair()
	{
		steptarget = new Int2 (1, 1);
	}

	/// <summary>
	/// Returns walkable directions other than the run's forward and reverse, i.e. possible side
	/// turns for a dungeon run. It is empty when none are walkable.
	/// </summary>
	private List<Int2> tell_me_direction_options_without_turnback_or_go(Int2 go_direction)
	{
		List<Int2> list_of_direction_options = new List<Int2>();

		for (int i = 0; i < all_possible_directions.Count; i++) 
			{
				Int2 random_vector = all_possible_directions[i];
				if (!(random_vector.x == go_direction.x && random_vector.y == go_direction.y) 
				    && !(random_vector.x == (-go_direction.x) && random_vector.y == (-go_direction.y)))
			    {//all of the above are from dungeon-runs: meant to avoid the vectors 1. in forward or 2. backward. We still need to make sure 3. that it is not a wall:
					Int2 candidate_coord = new Int2 (party.posx + random_vector.x, party.posy + random_vector.y);
					if (isValidTileCoord(candidate_coord) == true) 
					{// the valid check will already safeguard that the coordiante is within bounds;
						list_of_direction_options.Add (random_vector);
					}
				}
			}


		return list_of_direction_options;
	}

	private bool has_dungeon_run_taken_me_here_before()
	{
		bool there_is_a_match = false;
		for (int i = 0; i < dungeon_run_tiles_visited.Count; i++) 
		{
			Int2 visited_tile = dungeon_run_tiles_visited [i];
			// Checks the party position against every tile the current run has passed.
			if (visited_tile.x == party.posx & dungeon_run_tiles_visited [i].y == party.posy) 
			{
				there_is_a_match = true;
			}
		}
		return there_is_a_match;
	}

	/// <summary>
	/// Only the four cardinal unit vectors continue the run; any other direction ends it and checks
	/// the current tile.
	/// </summary>
	private void execute_dungeon_run_move()
	{//x direction is either 0,1,-1; same for y. There are 8 possible varitions, out of which the one of all zeroes shouldn't ever be reached, but might be due to error - end the run, as no direction.
		if (dungeon_run_direction.x == 0 && dungeon_run_direction.y == 1) 
		{
			// false keeps the visited-tile list of the run instead of starting a new one.
			UpBtn_clicked(false);
		} else if (dungeon_run_direction.x == 0 && dungeon_run_direction.y == -1)
		{
			DownBtn_clicked(false);
		} else if (dungeon_run_direction.x == 1 && dungeon_run_direction.y == 0)
		{
			RightBtn_clicked(false);
		} else if (dungeon_run_direction.x == -1 && dungeon_run_direction.y == 0)
		{
			LeftBtn_clicked(false);
		} else {
			Debug.LogWarning("not a valid dungeon run direction to execute: " + dungeon_run_direction.x + "," + dungeon_run_direction.y);
			stop_dungeon_run();
			check_for_actionable_tiles();
		}
	}

	//PATHFINDING:
	private void stop_dungeon_run()
	{
		dungeon_run_in_process = false;
		dungeon_run_tiles_visited = new List<Int2>();
	}

	public void UpBtn_clicked(bool fresh_click)
	{
		bool cwt = true;
		// Every press ends the run first; it is switched on again below only if the run conditions
		// still hold.
		dungeon_run_in_process = false;
		if (fresh_click) 
		{
			dungeon_run_tiles_visited = new List<Int2>();
			dungeon_run_restricted_to_ONE_so_far = false;
		}
		if (LookModeactive == true) //only adjust crosshair for looking
		{
			Int2 crosshair_destination_var = new Int2(last_set_LOOKcrosshair.x, last_set_LOOKcrosshair.y+1);
			process_LOOK_selection(crosshair_destination_var,false);
		} else if (accepting_mainBtn_clicks == true)
		{
			clear_crosshair();
			nullify_crosshair();//know to be invalid if dir btn clicked.
			check_for_message_to_be_cleared_on_move();
			bool special_interaction_with_adjacent = false;
			Int2 new_dir_btn_direction = new Int2(party.posx,party.posy+1);if (DM.GetComponent<SaveLoadScript> ().dir_buttons_work_like_clicks == true) 
			{//check for special cases and return true if special interaction happened:
				special_interaction_with_adjacent = check_and_action_on_adjacent_tileposition(new_dir_btn_direction);
			}
			if (special_interaction_with_adjacent == false)
			{// set proper variables and move on into direction
				// & binds tighter than |, so the hidden walk mode alone starts a run even when the
				// party has no dungeon run active.
				if (party.dungeon_run_active == cwt & DM.GetComponent<SaveLoadScript>().dungeon_run_walkmode == cwt | DM.GetComponent<SaveLoadScript>().hiddendungeon_run_walkmode == cwt)
				{//DUNGEON RUN:
					dungeon_run_in_process = true;
					dungeon_run_direction = new Int2(0,1);
					dungeon_run_tiles_visited.Add(new Int2(party.posx, party.posy));
				}
				moveToward(new_dir_btn_direction, false);
			} else {
				check_for_actionable_tiles();
			}
		}
		
		else if (in_map_mode == true)
		{
			// Map mode scrolls by half the camera size and is clamped near the top edge so the
			// view stays on the map.
			mapmode_currenty = Mathf.Min (mapmode_currenty+((int)TheCamera.GetComponent<Camera>().orthographicSize/2), (Tile.GetMapSize().y - ((int)(TheCamera.GetComponent<Camera>().orthographicSize/1.5f)) )); //dimxy or coord-wise 0-based maxwindex is -1 of this
			set_tileposition(mapmode_currentx,mapmode_currenty, false);
		}
	}
	
	/////DOWN:
	public void DownBtn_clicked(bool fresh_click)
	{
		bool cwt = true;
		dungeon_run_in_process = false;
		if (fresh_click) 
		{
			dungeon_run_tiles_visited = new List<Int2>();
			dungeon_run_restricted_to_ONE_so_far = false;
		}
		if (LookModeactive == true) //only adjust crosshair for looking
		{
			Int2 crosshair_destination_var = new Int2(last_set_LOOKcrosshair.x, last_set_LOOKcrosshair.y-1);
			process_LOOK_selection(crosshair_destination_var,false);
		}  else  if (accepting_mainBtn_clicks == true)
		{
			clear_crosshair();
			nullify_crosshair();//know to be invalid if dir btn clicked.
			check_for_message_to_be_cleared_on_move();
			bool special_interaction_with_adjacent = false;
			Int2 new_dir_btn_direction = new Int2(party.posx,party.posy-1);
			if (DM.GetComponent<SaveLoadScript> ().dir_buttons_work_like_clicks == true) 
			{//check for special cases and return true if special interaction happened:
				special_interaction_with_adjacent = check_and_action_on_adjacent_tileposition(new_dir_btn_direction);
			}
			if (special_interaction_with_adjacent == false)
			{
				if (party.dungeon_run_active == cwt & DM.GetComponent<SaveLoadScript>().dungeon_run_walkmode == cwt | DM.GetComponent<SaveLoadScript>().hiddendungeon_run_walkmode == cwt)
				{
					dungeon_run_in_process = true;
					dungeon_run_direction = new Int2(0,-1);
					dungeon_run_tiles_visited.Add(new Int2(party.posx, party.posy));
				}
				moveToward(new_dir_btn_direction,false);
			} else {
				check_for_actionable_tiles();
			}
		}
		else if (in_map_mode == true)
		{
			// Clamped to at least 10 plus half the camera size from the bottom edge.
			mapmode_currenty = Mathf.Max (mapmode_currenty-((int)TheCamera.GetComponent<Camera>().orthographicSize/2), (10 + ((int)(TheCamera.GetComponent<Camera>().orthographicSize/2))) );
			set_tileposition(mapmode_currentx,mapmode_currenty, false);
		}
	}
	
	/////RIGHT:
	public void RightBtn_clicked(bool fresh_click)
	{
		bool cwt = true;
		dungeon_run_in_process = false;
		if (fresh_click) 
		{
			dungeon_run_tiles_visited = new List<Int2>();
			dungeon_run_restricted_to_ONE_so_far = false;
		}
		if (LookModeactive == true) //only adjust crosshair for looking
		{
			Int2 crosshair_destination_var = new Int2(last_set_LOOKcrosshair.x+1, last_set_LOOKcrosshair.y);
			process_LOOK_selection(crosshair_destination_var,false);
		} else if (accepting_mainBtn_clicks == true) 
		{
			clear_crosshair();
			nullify_crosshair();//know to be invalid if dir btn clicked.
			check_for_message_to_be_cleared_on_move();
			bool special_interaction_with_adjacent = false;
			Int2 new_dir_btn_direction = new Int2(party.posx+1,party.posy);
			if (DM.GetComponent<SaveLoadScript> ().dir_buttons_work_like_clicks == true) 
			{//check for special cases and return true if special interaction happened:
				special_interaction_with_adjacent = check_and_action_on_adjacent_tileposition(new_dir_btn_direction);
			}
			if (special_interaction_with_adjacent == false)
			{
				if (party.dungeon_run_active == cwt & DM.GetComponent<SaveLoadScript>().dungeon_run_walkmode == cwt | DM.GetComponent<SaveLoadScript>().hiddendungeon_run_walkmode == cwt) 
				{
					dungeon_run_in_process = true;
					dungeon_run_direction = new Int2(1,0);
					dungeon_run_tiles_visited.Add(new Int2(party.posx, party.posy));
				}
				moveToward(new_dir_btn_direction, false);
			} else {
				check_for_actionable_tiles();
			}
		}
		
		else if (in_map_mode == true)
		{
			mapmode_currentx = Mathf.Min (mapmode_currentx+((int)TheCamera.GetComponent<Camera>().orthographicSize/2), (Tile.GetMapSize().x - ((int)TheCamera.GetComponent<Camera>().orthographicSize))); //dimxy or coord-wise 0-based maxwindex is -1 of this
			set_tileposition(mapmode_currentx,mapmode_currenty, false);
		}
	}
	
	/////LEFT:
	public void LeftBtn_clicked(bool fresh_click)
	{
		bool cwt = true;
		dungeon_run_in_process = false;
		if (fresh_click) 
		{
			dungeon_run_tiles_visited = new List<Int2>();
			dungeon_run_restricted_to_ONE_so_far = false;
		}
		if (LookModeactive == true) //only adjust crosshair for looking
		{
			Int2 crosshair_destination_var = new Int2(last_set_LOOKcrosshair.x-1, last_set_LOOKcrosshair.y);
			process_LOOK_selection(crosshair_destination_var,false);
		}  else if (accepting_mainBtn_clicks == true) 
		{
			clear_crosshair();
			nullify_crosshair();//know to be invalid if dir btn clicked.
			check_for_message_to_be_cleared_on_move();
			bool special_interaction_with_adjacent = false;
			Int2 new_dir_btn_direction = new Int2(party.posx-1,party.posy);
			if (DM.GetComponent<SaveLoadScript> ().dir_buttons_work_like_clicks == true) 
			{//check for special cases and return true if special interaction happened:
				special_interaction_with_adjacent = check_and_action_on_adjacent_tileposition(new_dir_btn_direction);
			}
			if (special_interaction_with_adjacent == false)
			{
				if (party.dungeon_run_active == cwt & DM.GetComponent<SaveLoadScript>().dungeon_run_walkmode == cwt | DM.GetComponent<SaveLoadScript>().hiddendungeon_run_walkmode == cwt) 
				{
					dungeon_run_in_process = true;
					dungeon_run_direction = new Int2(-1,0);
					dungeon_run_tiles_visited.Add(new Int2(party.posx, party.posy));
				}
				moveToward(new_dir_btn_direction, false);
			} else {
				check_for_actionable_tiles();
			}
		}
		else if (in_map_mode == true)
		{
			// Clamped to at least 10 plus 1.25 times the camera size from the left edge.
			mapmode_currentx = Mathf.Max (mapmode_currentx-((int)TheCamera.GetComponent<Camera>().orthographicSize/2), (10 + ((int)(TheCamera.GetComponent<Camera>().orthographicSize*1.25f))) );
			set_tileposition(mapmode_currentx,mapmode_currenty, false);
		}
	}
	
	public void playerpic_clicked(int pl)
	{
		clear_pathfinding_variables ();
		accepting_mainBtn_clicks = false;
		// The clicked player index is carried in sequence_detail to
		// execute_playerinventory_noloot_command.
		sequence_detail = 0 + pl; //since using medtyp for WHICH button is clicked
		LoadingPopupPanel.SetActive (true);
		LoadingPopupHintLabel.GetComponent<Text> ().text = string.Empty + Wiki_mgr.give_random_hint ();
		going_through_timed_sequence = true;
		sequencetrigger = Time.time+restdelay;
		// The inventory opens after restdelay, once the loading popup has been shown.
		sequence_instructions = "inventory_noloot";
	}
	
	private void execute_playerinventory_noloot_command()
	{
		if (waiting_for_crosshair_removal) {
			waiting_for_crosshair_removal = false;
			clear_crosshair ();
		}
		SceneMgr.GetComponent<SceneManagement> ().go_to_inventory_from_worldview (sequence_detail, false, false, true);
		LoadingPopupPanel.SetActive (false);
	}
	
	/// <summary>
	/// Only meaningful during a run; when no run is active it returns false and logs a warning.
	/// </summary>
	private bool can_I_continue_dungeon_run_direction()
	{
		if (dungeon_run_in_process == true) 
		{
			Int2 attempted_progress_coords = new Int2 (party.posx + dungeon_run_direction.x, party.posy + dungeon_run_direction.y);
			return isValidTileCoord (attempted_progress_coords);
		} else {
			Debug.LogWarning("asking for dungeon run check when NOT active");
			return false;
		}
	}

	private bool isValidTileCoord(Int2 coords)
	{
		// The bounds are tested first, and || stops there, so movementpossible only sees
		// coordinates on the map.
		if (coords.x < 0 || coords.y < 0 || coords.x >= Tile.GetMapSize().x || coords.y >= Tile.GetMapSize().y || !movementpossible(coords))
		    return false;
		
		return true;
	}
	
	private List<Int2> walkableAdjacentTilesCoordForTileCoord(Int2 tileCoord)
	{
		
		List<Int2> possible_cardinals = new List<Int2> ();
		List<Int2> generated_random_order_tiles = new List<Int2> ();
		int counter_for_the_random_generation = 0;
		// add up-down-left-right coordinates to figure out walkable things as getting our further steps of SP
		bool can_evaluate = false;
		//first check if beyond allowed radius if unit's movement is limited
		if ( (Mathf.Abs (tileCoord.x - party.posx) + Mathf.Abs (tileCoord.y - party.posy) > pathfindboundary_absolut) | Mathf.Abs (tileCoord.x - party.posx) > pathfindboundary_x | Mathf.Abs (tileCoord.y - party.posy) > pathfindboundary_y) 
		{
				can_evaluate = false;
		} else {
			can_evaluate = true;
		} if (can_evaluate == true) 
		{

			Int2 tileAbove = new Int2 (tileCoord.x, tileCoord.y + 1);
			if (isValidTileCoord (tileAbove) & !does_Int2list_contain_Int2 (spClosedSteps, tileAbove)) {
				possible_cardinals.Add (tileAbove);  
				counter_for_the_random_generation += 1;
			}
			
			Int2 tileLeft = new Int2 (tileCoord.x - 1, tileCoord.y);
			if (isValidTileCoord (tileLeft) & !does_Int2list_contain_Int2 (spClosedSteps, tileLeft)) {
				possible_cardinals.Add (tileLeft); 
				counter_for_the_random_generation += 1;
			}

			Int2 tileBelow = new Int2 (tileCoord.x, tileCoord.y - 1);
			if (isValidTileCoord (tileBelow) & !does_Int2list_contain_Int2 (spClosedSteps, tileBelow)) {
				possible_cardinals.Add (tileBelow);
				counter_for_the_random_generation += 1;
			}
			
			Int2 tileRight = new Int2 (tileCoord.x + 1, tileCoord.y);
			if (isValidTileCoord (tileRight) & !does_Int2list_contain_Int2 (spClosedSteps, tileRight)) {
				possible_cardinals.Add (tileRight);
				counter_for_the_random_generation += 1;
			}
		}
		
		//now pick the candidate out of the four possibilities at random

		for (;counter_for_the_random_generation>0; counter_for_the_random_generation -= 1)
		{
			int random_rock = UnityEngine.Random.Range (0, counter_for_the_random_generation);
			generated_random_order_tiles.Add (new Int2 (possible_cardinals [random_rock].x, possible_cardinals [random_rock].y));
			possible_cardinals.RemoveAt (random_rock);
		}

		return generated_random_order_tiles;
	}
	
	public void clear_pathfinding_variables()
	{
		spOpenSteps = new List<ShortestPathStep>();
		spClosedSteps = new List<Int2>();
		shortestPath = new List<ShortestPathStep>();
		currentStepAction = false;
		// -1,-1 is outside every map, marking that no move is pending.
		pendingMove = new Int2 (-1, -1); //a marker for missing, setting outside of possible search if some dont reset it
		dungeon_run_in_process = false;
		dungeon_run_direction = new Int2 (-1, -1);
		dungeon_run_tiles_visited = new List<Int2> ();
		dungeon_run_restricted_to_ONE_so_far = false;
		
	}

	private void accelerate_all_cleanup_timers()
	{
	}

	private void clear_crosshair()
	{
		waiting_for_crosshair_removal = false;
		// Layer 14 is the crosshair layer.
		Tile.DeleteTile (steptarget,14);
	}
	private void show_green_crosshair()
	{
		Tile.SetTile(steptarget,14,11,189);
	}
	private void show_red_crosshair_with_timer(float waittimer)
	{
		Tile.SetTile (steptarget, 14, 11, 190);
		waiting_for_crosshair_removal = true;
		// The red crosshair stays until crosshair_removal_trigger passes and it is cleared.
		crosshair_removal_trigger = Time.time + waittimer;
	}

	
	/////// STEP BY STEP MOVEMENT:
	private void moveToward_with_CrossHair_set(Int2 target)
	{
		//reset crosshair-tile:
		if ((steptarget.x > -1) | (steptarget.y > -1)) 
		{
			clear_crosshair();
		}
		steptarget.x = target.x;
		steptarget.y = target.y;
		// Example: a target two tiles away gets a crosshair; an adjacent target, with distance 1,
		// does not.
		if ((Mathf.Abs(target.x - party.posx) + Mathf.Abs(target.y - party.posy)) > 1)//if adjacent, no need for crosshair during movement since we already see by vision the new position.
		{
			show_green_crosshair();
		}
		//set pending move regardless of looks below, because we need to pass on the tileposition the crosshair now aims at to other function:
		moveToward(target,true);
	}
}
