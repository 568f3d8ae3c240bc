/*
 * Handles the party's world-map input: the OPEN and TALK buttons, taps on the landscape, and LOOK
 * mode, and it also runs per-turn time passage, the day/night light overlay on tile layer 12, the
 * stop when a monster comes near, and UI cleanup. Open and talk choices go into the shared
 * multichoice_reaction dictionary. Its keys are directions clockwise from north (0) to north-west
 * (7), with 8 for the party's own tile. The button handler and the tap handler both read it back,
 * so it must be refilled before either one reads it. A tap first tries the layer-3 marker tiles
 * and walks toward the tile only if no action ran.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SpriteTile;

public partial class WorldInput : MonoBehaviour {
	
	/// <summary>
	/// Checks one tile for openable doors, then for chests, by matching coordinates. Each match
	/// stores a reaction under buttonindex, with the list index for execute_open_door or
	/// execute_open_chest. It also sets the button picture and shows the button. A chest on the
	/// same tile as a door overwrites the door's entry, because the chest loop runs second.
	/// </summary>
	private void decide_doorchest_multichoice_for_direction(int x, int y, int buttonindex) {
		for (int i = 0; i < openable_doors.Count; i++) {
			int v_x = openable_doors[i].x;
			int v_y = openable_doors[i].y;
			if (x == v_x && y == v_y) {
				multichoice_reaction[buttonindex] = new multichoice_reactionClass("door", "open", i);
				// The picture comes from the layer-1 tile only when that tile is in set 2 (set 4
				// for chests). Otherwise a fixed entry of the same picture array is used.
				TileInfo t = Tile.GetTile(new Int2(v_x,v_y), 1);
				//showing set2 and set4 image!
				if (t.set == 2) {
					MultiChoiceImages[buttonindex].GetComponent<Image>().sprite = pic_ref.set2_pics[t.tile];
				} else {
					MultiChoiceImages[buttonindex].GetComponent<Image>().sprite = pic_ref.set2_pics[38];
				}
				MultiChoiceBtns[buttonindex].SetActive(true);
			}
		}
		for (int i = 0; i < openable_chests.Count; i++) {
			int v_x = openable_chests[i].x;
			int v_y = openable_chests[i].y;
			if (x == v_x && y == v_y) {
				multichoice_reaction[buttonindex] = new multichoice_reactionClass("chest", "open", i);
				TileInfo t = Tile.GetTile(new Int2(v_x,v_y), 1);
				//showing set2 and set4 image!
				if (t.set == 4) {
					MultiChoiceImages[buttonindex].GetComponent<Image>().sprite = pic_ref.set4_pics[t.tile];
				} else {
					MultiChoiceImages[buttonindex].GetComponent<Image>().sprite = pic_ref.set4_pics[2];
				}
				MultiChoiceBtns[buttonindex].SetActive(true);
			}
		}
	}
	
	private void passively_determine_doorchest_multichoices() {
		// A new dictionary drops the entries from the previous call. Buttons that were shown
		// before are not hidden here, so callers that show the panel call hide_multibuttons first.
		multichoice_reaction = new Dictionary<int, multichoice_reactionClass>();
		// North is y+1. For example, with the party at (5,5), button 3 (SE) checks tile (6,4).
		decide_doorchest_multichoice_for_direction(party.posx, party.posy+1, 0);		//N 0
		decide_doorchest_multichoice_for_direction(party.posx+1, party.posy+1, 1);	//NE 1
		decide_doorchest_multichoice_for_direction(party.posx+1, party.posy, 2);	//E 2
		decide_doorchest_multichoice_for_direction(party.posx+1, party.posy-1, 3);	//SE 3
		decide_doorchest_multichoice_for_direction(party.posx, party.posy-1, 4);		//S 4
		decide_doorchest_multichoice_for_direction(party.posx-1, party.posy-1, 5);	//SW 5
		decide_doorchest_multichoice_for_direction(party.posx-1, party.posy, 6);	//W 6
		decide_doorchest_multichoice_for_direction(party.posx-1, party.posy+1, 7);	//NW 7
		decide_doorchest_multichoice_for_direction(party.posx, party.posy, 8);		//party position 8
	}

	private void determine_and_show_doorchest_multichoices() {
		passively_determine_doorchest_multichoices();
		MultiChoiceInterActHeader.GetComponent<Text>().text = "OPEN WHICH OF THESE:";
		MultiChoicePanel.SetActive(true);
	}
	
	//---------------
	public void multichoiceBtn_clicked(int clockwise_index) {
		// Entries hold an action and a type. "open" pairs with "door" or "chest", each taking an
		// index into openable_doors or openable_chests. "talk" pairs with "NPC", whose index
		// points into talkable_NPCs, and the id found there is what is passed on.
		if (multichoice_reaction.ContainsKey(clockwise_index)) {
			if (multichoice_reaction[clockwise_index].action.Equals("open")) {
				if (multichoice_reaction[clockwise_index].type.Equals("door")) {
					MultiChoicePanel.SetActive(false);
					execute_open_door(multichoice_reaction[clockwise_index].index);
				} else if (multichoice_reaction[clockwise_index].type.Equals("chest")) {
					MultiChoicePanel.SetActive(false);
					execute_open_chest(multichoice_reaction[clockwise_index].index);
				} else {
					Debug.LogWarning("unexpected multi-btn type: "+multichoice_reaction[clockwise_index].type);
				}
			} else if (multichoice_reaction[clockwise_index].action.Equals("talk")) {
				if (multichoice_reaction[clockwise_index].type.Equals("NPC")) {
					MultiChoicePanel.SetActive(false);
					execute_talk_command(talkable_NPCs[multichoice_reaction[clockwise_index].index].id);
				} else {
					Debug.LogWarning("unexpected multi-btn type: "+multichoice_reaction[clockwise_index].type);
				}
			} else {
				Debug.LogWarning("unexpected multi-btn action: "+multichoice_reaction[clockwise_index].action);
			}
		} else {
			// Reached when a button is clicked whose direction held nothing in the last scan.
			Debug.LogError("click on multibtn "+clockwise_index+" occured but no instructions present");
		}
	}
	
	void hide_multibuttons() {
		for (int i = 0; i < MultiChoiceBtns.Count; i++) {
			MultiChoiceBtns[i].SetActive(false);
		}
	}
	
	//--------------- BUTTONS PROCESSING ----------------
	public void OpenBtn_clicked() {
		if (accepting_mainBtn_clicks) {
			clear_pathfinding_variables();
			// A single candidate is opened directly, without the panel. Two or more in any mix,
			// such as one door and one chest, go to the choice panel.
			if (openable_chests.Count == 1 && openable_doors.Count == 0) {
				execute_open_chest(0);
				
			} else if (openable_doors.Count == 1 && openable_chests.Count == 0) {
				execute_open_door(0);
				
			} else if (openable_chests.Count+openable_doors.Count > 1) {
				hide_multibuttons();
				determine_and_show_doorchest_multichoices();
			} else {
				Debug.LogError("OPEN button clicked but no entries in chest and door lists.  map: "+party.currentmap+" and pos: "+party.posx+" , "+party.posy);
			}
		} else {
			Debug.LogWarning("click on OPEN detected while mainclicks forbidden.");
		}
		// unlockspellbenefit is saved before check_for_actionable_tiles and written back after it.
		// Any change that call makes to unlockspellbenefit is therefore undone. This also runs
		// when the click was refused.
		int tempunlockspellbenefit = 0;
		tempunlockspellbenefit += unlockspellbenefit;
		check_for_actionable_tiles();
		unlockspellbenefit = 0;
		unlockspellbenefit += tempunlockspellbenefit;
	}
	
	//--------
	
	private void execute_talk_command(int index_of_NPC_in_range) {
		
		// A pending crosshair is removed before the scene switch to dialogue.
		if (waiting_for_crosshair_removal) {
			waiting_for_crosshair_removal = false;
			clear_crosshair();
		}
		// Callers pass the NPC's id from talkable_NPCs, not its position in that list.
		SceneMgr.GetComponent<SceneManagement>().go_to_NPCdialogue(index_of_NPC_in_range);
		//to make sure, by the way:
		LoadingPopupPanel.SetActive(false);
	}
	
	public void TalkBtn_clicked() {
		if (accepting_mainBtn_clicks) {
			
			// With one NPC in range, the talk is not run at once. It is queued as a timed sequence
			// tagged "talking", due 0.1 seconds later. Main-button clicks are blocked, and the
			// loading popup with a random hint is shown in the meantime.
			if (talkable_NPCs.Count == 1) {
				clear_pathfinding_variables();
				accepting_mainBtn_clicks = false;
				LoadingPopupPanel.SetActive(true);
				LoadingPopupHintLabel.GetComponent<Text>().text = "" + Wiki_mgr.give_random_hint();
				going_through_timed_sequence = true;
				sequencetrigger = Time.time + 0.1f;
				sequence_instructions = "talking";
				sequence_detail = 0;
				
			} else if (talkable_NPCs.Count > 1) {
				clear_pathfinding_variables();
				hide_multibuttons();
				determine_and_show_talk_multichoices();
				
			} else {
				Debug.LogError("talk button clicked but no entries in list.  map: "+party.currentmap+" and pos: "+party.posx+" , "+party.posy);
			}
		} else {
			Debug.LogWarning("click on TALK detected while mainclicks forbidden.");
		}
	}
	
	/// <summary>
	/// A first click on a visible tile moves the green crosshair there and writes a description. A
	/// second click on the same tile searches, but only when searching is allowed and the party
	/// stands on or next to the tile.
	/// </summary>
	private void process_LOOK_selection(Int2 thetilepos, bool able_to_execute_search) {
		bool truth = true;
		if (LOS_script.is_this_tile_visible(thetilepos)) {
			if (thetilepos.x == last_set_LOOKcrosshair.x && thetilepos.y == last_set_LOOKcrosshair.y && able_to_execute_search == truth) {
				//party standing adjacently to the GREEN clicked crosshair?
				if (Mathf.Abs(party.posx - thetilepos.x) < 2 && Mathf.Abs(party.posy - thetilepos.y) < 2) {
					SearchBtn_clicked();
				} else {
					MessageText.GetComponent<Text>().text = "IF YOU WERE CLOSER, YOU COULD SEARCH AT THAT SPOT.";
					counter_till_message_cleared = 9;
				}
			} else {
				clear_LOOK_crosshair();
				last_set_LOOKcrosshair = thetilepos;
				show_green_LOOK_crosshair();
				
				if (Mathf.Abs(party.posx - thetilepos.x) < 2 && Mathf.Abs(party.posy - thetilepos.y) < 2) {
					SearchBtn.SetActive(true);
				} else {
					SearchBtn.SetActive(false);
				}
				
				string my_sentence = "You see ";
					bool appended = false;
				//look for moving monster groups there
				for (int i = party.mgrposx.Count-1; i > -1; i--) {
					if (party.mgrposx[i] == thetilepos.x && party.mgrposy[i] == thetilepos.y) {
						int temp = mon_ref.give_monstergrouptype_index(party.mgrTypename[i]);
						string temp2 = mon_ref.monstergroups[temp].displayname;
						appended = true;
						my_sentence += temp2;
					}
				}
				if (!appended) {
					// A layer-6 tile counts only if the party has revealed the secret at this
					// spot. Its sentence replaces the "You see " start.
					if (Tile.GetTile(last_set_LOOKcrosshair, 6).tile != -1 && party.have_I_revealed_a_secret_here(party.currentmap, last_set_LOOKcrosshair.x, last_set_LOOKcrosshair.y)) {
						appended = true;
						my_sentence = "A secret passage. You can walk through it.";
					}
				}
				if (!appended) {
					//look for tiles on other layers
					TileInfo info_layer0 = Tile.GetTile(thetilepos, 0);
					TileInfo info_layer1 = Tile.GetTile(thetilepos, 1);
					TileInfo info_layer2 = Tile.GetTile(thetilepos, 2);
					TileInfo info_layer9 = Tile.GetTile(thetilepos, 9);
					TileInfo info_layer7 = Tile.GetTile(thetilepos, 7);
					TileInfo info_layer10 = Tile.GetTile(thetilepos, 10);
					TileParameters scr_param = DM.GetComponent<TileParameters>();
					
					// Layer 0 and layer 1 descriptions are joined with " and ". For example, the
					// descriptions A and B give "You see A and B." An empty description adds
					// nothing.
					if (info_layer0.tile != -1) {
						string temp = scr_param.give_tile_description(info_layer0.set, info_layer0.tile);
						if (!temp.Equals(string.Empty)) {
							appended = true;
							my_sentence += temp;
						}
					}
					if (info_layer1.tile != -1) {
						string temp = scr_param.give_tile_description(info_layer1.set, info_layer1.tile);
						if (!temp.Equals(string.Empty)) {
							string collect = string.Empty;
							if (appended) { collect = " and "; }
							appended = true;
							my_sentence += collect + temp;
						}
					}
					
					// Only the first of these occupied layers is described, in the order NPC
					// (layer 9), layer 2, door or chest (layer 7), then layer 10.
					if (info_layer9.tile != -1) {	//NPC exists here:
						int trigg = Tile.GetTrigger(thetilepos, 9);
						// The trigger is the NPC id. It must lie between 0 and the map's highest
						// NPC id, inclusive. A known NPC is shown as name plus appearance, and an
						// unknown one by appearance only.
						if (trigg > -1 && trigg < 1+NPC_ref.max_NPCid_in_map(party.currentmap)) {
							NPCclass temp = NPC_ref.give_NPC(party.currentmap, trigg);
							if (party.is_NPC_known(party.currentmap, trigg)) {
								string optional = string.Empty;
								if (appended) { optional = " and "; }
								my_sentence += optional + temp.displayname+", "+temp.appearance_if_never_spoken_to;
								appended = true;
							} else {
								string optional = string.Empty;
								if (appended) { optional = " and "; }
								appended = true;
								my_sentence += optional + temp.appearance_if_never_spoken_to;
							}
						} else {
							Debug.LogError("undefined NPCid in map "+party.currentmap+": "+trigg);
						}
					} else if (info_layer2.tile != -1) {
						string temp = scr_param.give_tile_description(info_layer2.set, info_layer2.tile);
						if (!temp.Equals(string.Empty)) {
							string collect = string.Empty;
							if (appended) { collect = " and "; }
							appended = true;
							my_sentence += collect + temp;
						}
					} else if (info_layer7.tile != -1) {
						int trigg = Tile.GetTrigger(thetilepos, 7);
						string collect = string.Empty;
						// A layer-7 trigger above 100 is a chest, with id = trigger − 100, so 103
						// means chest 3. Smaller triggers are door ids. Door 1 always reads as
						// open, and other doors must appear in door_difficulties. These texts are
						// appended without setting appended.
						if (trigg > 100) {
							int chestid = trigg-100;
							if (chestid > 0 && themap.chest_specifics.ContainsKey(chestid)) {
								if (party.have_I_looted_a_chest_here(party.currentmap, thetilepos.x, thetilepos.y)) {
									collect = ". You looted this chest already";
								} else {
									collect = ". Could be locked";
								}
								my_sentence += collect;
							} else {
								Debug.LogError("undefined chestid in map "+party.currentmap+": "+chestid);
							}
						} else {
							int doorid = 0;
							doorid += trigg;
							if (doorid == 1 || (doorid > 1 && themap.door_difficulties.ContainsKey(doorid))) {
								if (party.have_I_unlocked_a_door_here(party.currentmap, thetilepos.x, thetilepos.y) || doorid == 1) {
									collect = ". This door is open";
								} else {
									collect = ". Could be locked";
								}
								my_sentence += collect;
							} else {
								Debug.LogError("undefined doorid in map "+party.currentmap+": "+doorid);
							}
						}
					} else if (info_layer10.tile != -1) {
						appended = true;
						// The same adjacency test as for searching decides which hint is shown.
						if (Mathf.Abs(party.posx - thetilepos.x) < 2 && Mathf.Abs(party.posy - thetilepos.y) < 2) {
							my_sentence += ". Click again to read/inspect";
						} else {
							my_sentence += ". Move closer to read/inspect";
						}
					}
				}
				// The sentence always ends with a full stop. If nothing was appended, it reads
				// "You see nothing of interest."
				if (appended) { my_sentence += "."; }
				else { my_sentence += "nothing of interest."; }
				MessageText.GetComponent<Text>().text = my_sentence;
				counter_till_message_cleared = 9;
			}
		} else {
			MessageText.GetComponent<Text>().text = "YOU CAN'T SEE THERE.";
			counter_till_message_cleared = 9;
		}
		
	}
	//-------------
	private void check_for_message_to_be_cleared_on_move() {
		// Each move adds 3, and the text clears once the counter passes 10. A message set with 9
		// therefore clears on the next move (9+3=12). From 0 it takes four moves (3, 6, 9, 12).
		counter_till_message_cleared += 3;
		if (counter_till_message_cleared > 10) {
			MessageText.GetComponent<Text>().text = string.Empty;
			counter_till_message_cleared = 0;
		}
	}
	
	//--------------
	bool check_and_action_on_adjacent_tileposition(Int2 thetilepos) {
		// Acts on the marker on layer 3 of the tapped tile. Set 10 tiles 200, 240 and 280 trigger
		// use, talk and open. Set 11 tile 183 searches that spot. The method returns true only
		// when an action was started, and on false the caller walks toward the tile instead.
		bool successfullyactioned = false;
		TileInfo layer_3_info = Tile.GetTile(thetilepos, 3);
		if (layer_3_info.tile != -1) {
			if (layer_3_info.set == 10 && layer_3_info.tile == 200) {
				successfullyactioned = true;
				UseBtn_clicked();
			} else if (layer_3_info.set == 10 && layer_3_info.tile == 240) {
				// Talk choices are rebuilt here first, so talkable_NPCs and multichoice_reaction
				// describe the current spot before they are read.
				passively_determine_talk_multichoices();
				if (talkable_NPCs.Count == 1) {
					successfullyactioned = true;
					execute_talk_command(talkable_NPCs[0].id);
				} else if (talkable_NPCs.Count > 1) {
					// The party's position relative to the tapped tile is turned into the same
					// clockwise key the scan used. For example, a party at (5,4) tapping (5,5)
					// gives key 0, since the tile lies north of the party.
					int clockwise_index = -1;
					if (party.posx == thetilepos.x && party.posy == thetilepos.y-1) {
						clockwise_index = 0;
					} else if (party.posx == thetilepos.x-1 && party.posy == thetilepos.y-1) {
						clockwise_index = 1;
					} else if (party.posx == thetilepos.x-1 && party.posy == thetilepos.y) {
						clockwise_index = 2;
					} else if (party.posx == thetilepos.x-1 && party.posy == thetilepos.y+1) {
						clockwise_index = 3;
					} else if (party.posx == thetilepos.x && party.posy == thetilepos.y+1) {
						clockwise_index = 4;
					} else if (party.posx == thetilepos.x+1 && party.posy == thetilepos.y+1) {
						clockwise_index = 5;
					} else if (party.posx == thetilepos.x+1 && party.posy == thetilepos.y) {
						clockwise_index = 6;
					} else if (party.posx == thetilepos.x+1 && party.posy == thetilepos.y-1) {
						clockwise_index = 7;
					} else if (party.posx == thetilepos.x && party.posy == thetilepos.y) {
						clockwise_index = 8;
					}
					// A tap that is not on or next to the party gives −1. That case, or a key with
					// no entry, logs an error and returns false, so the party walks there instead.
					if (clockwise_index == -1 || !multichoice_reaction.ContainsKey(clockwise_index)) {
						Debug.LogError("position aludes to multiindex of "+clockwise_index+" but that does not exist at this spot. 0=top. 8=party. clockwise.");
					} else {
						multichoice_reactionClass myaction = multichoice_reaction[clockwise_index];
						if (myaction.action.Equals("talk") && myaction.type.Equals("NPC")) {
							successfullyactioned = true;
							execute_talk_command(talkable_NPCs[myaction.index].id);
						} else {
							Debug.LogError("not a TALK instruction despite tile 240 used in layer 10. action: "+myaction.action+". type: "+myaction.type);
						}
					}
				}
			} else if (layer_3_info.set == 10 && layer_3_info.tile == 280) {
				// The door and chest choices are rebuilt before the counts are read. The choice
				// panel is not shown on this path.
				passively_determine_doorchest_multichoices();
				if (openable_chests.Count == 1 && openable_doors.Count == 0) {
					successfullyactioned = true;
					execute_open_chest(0);
				} else if (openable_doors.Count == 1 && openable_chests.Count == 0) {
					successfullyactioned = true;
					execute_open_door(0);
				} else if (openable_chests.Count+openable_doors.Count > 1) {
					int clockwise_index = -1;
					if (party.posx == thetilepos.x && party.posy == thetilepos.y-1) {
						clockwise_index = 0;
					} else if (party.posx == thetilepos.x-1 && party.posy == thetilepos.y-1) {
						clockwise_index = 1;
					} else if (party.posx == thetilepos.x-1 && party.posy == thetilepos.y) {
						clockwise_index = 2;
					} else if (party.posx == thetilepos.x-1 && party.posy == thetilepos.y+1) {
						clockwise_index = 3;
					} else if (party.posx == thetilepos.x && party.posy == thetilepos.y+1) {
						clockwise_index = 4;
					} else if (party.posx == thetilepos.x+1 && party.posy == thetilepos.y+1) {
						clockwise_index = 5;
					} else if (party.posx == thetilepos.x+1 && party.posy == thetilepos.y) {
						clockwise_index = 6;
					} else if (party.posx == thetilepos.x+1 && party.posy == thetilepos.y-1) {
						clockwise_index = 7;
					} else if (party.posx == thetilepos.x && party.posy == thetilepos.y) {
						clockwise_index = 8;
					}
					if (clockwise_index == -1 || !multichoice_reaction.ContainsKey(clockwise_index)) {
						Debug.LogError("position aludes to multiindex of "+clockwise_index+" but that does not exist at this spot. 0=top. 8=party. clockwise.");
					} else {
						multichoice_reactionClass myaction = multichoice_reaction[clockwise_index];
						if (myaction.action.Equals("open")) {
							if (myaction.type.Equals("door")) {
								successfullyactioned = true;
								execute_open_door(myaction.index);
							} else if (myaction.type.Equals("chest")) {
								successfullyactioned = true;
								execute_open_chest(myaction.index);
							} else {
								Debug.LogError("OPEN instruction but neither door nor chest: "+myaction.type);
							}
						} else {
							Debug.LogError("not an OPEN instruction despite tile 280 used in layer 10.");
						}
					}
				}
			} else if (layer_3_info.set == 11 && layer_3_info.tile == 183) {
				successfullyactioned = true;
				// Search is pointed at the tapped tile by setting the LOOK crosshair state before
				// SearchBtn_clicked.
				LOOK_crosshair_active = true;
				last_set_LOOKcrosshair = new Int2(thetilepos.x, thetilepos.y);
				SearchBtn_clicked();
			}
		}
		
		return successfullyactioned;
	}
	
	public void landscape_click() {
		Int2 thetilepos;
		// In LOOK mode every tap is a look, and the accepting_mainBtn_clicks gate does not apply.
		if (LookModeactive) {
			Vector3 temp = Input.mousePosition;
			Tile.ScreenToMapPosition(new Vector2(temp.x, Input.mousePosition.y), out thetilepos);
			process_LOOK_selection(thetilepos, true);
			
		} else if (accepting_mainBtn_clicks) {
			check_for_message_to_be_cleared_on_move();
			safetyticker = 0;	//as long as clicks are being accepted the script is not blocked.
			Vector3 temp = Input.mousePosition;
			Tile.ScreenToMapPosition(new Vector2(temp.x, Input.mousePosition.y), out thetilepos);
			
			// Taps on tiles the party cannot see do nothing.
			if (LOS_script.is_this_tile_visible(thetilepos)) {
				bool successfulaction = check_and_action_on_adjacent_tileposition(thetilepos);	//can be a talk, use, open. in party vicinity.
				if (!successfulaction) {
					clear_pathfinding_variables();
					// A short step means a Manhattan distance below 2, that is, the same tile or
					// an orthogonal neighbour. A diagonal neighbour has distance 2, so it is not a
					// short step.
					just_short_step = ((Mathf.Abs(thetilepos.x-party.posx)+Mathf.Abs(thetilepos.y-party.posy)) < 2);
					moveToward_with_CrossHair_set(thetilepos);
				} else {
					// After an action on a marker, the actionable tiles are checked again.
					check_for_actionable_tiles();
				}
			}
		}
	}

	//--------------- PARTY ACTIONS IMPLICATIONS ------
	void playerpassiveactionoutcome() {
		// Time advances before lighting is updated, so the light uses the new game time.
		// Despawning, the fight check, monster moves and spawning follow in that fixed order.
		timepasses();
		update_lighting();
		despawnmonsters();
		plfightcheck();
		monstermoves();
		spawnmonsters();
		party_timepasses();
	}
	
	public void timepasses() {
		int timescale = themap.maptimescale;
		// smalltimecount grows by the map's time scale. One game-time unit passes each time it
		// goes over 5, so at scale 1 six calls make one unit. At most one unit passes per call,
		// and any excess carries over. For example, at scale 4: 4, then 8→2 with a tick, then 6→0
		// with a tick.
		party.smalltimecount += timescale;
		if (party.smalltimecount > 5) {
			party.smalltimecount -= 6;	
			party.totalgametime ++;
			reduce_mapspellduration();
			//check for skill refresh time;
			if (party.totalgametime % 280 == 140) {
				party.resetalldailyskills();
				if (DM.GetComponent<SaveLoadScript>().show_dailyskillreset) {
					SceneMgr.GetComponent<PopupManager>().popup_note_DailyReset();
				}
			}
		}
	}
	
	void clear_visibility_overrides() {
	}
	
	void update_visibility(int degree) {
		LOS_script.initiate_visibility_from_position(party.posx, party.posy);
	}
	
	public void reset_lighting_options() {
		Tile.SetLayerActive(12, true);	//ensures every tile is lit. Probably wastes cpu cycles. but fixes time-based lag in higher multiples.
		is_lighting_layer_active = true;
		daylightnotfullandneedsupdating = true;
		daylightoff_processed = false;
		update_lighting();
	}
	
	void prepare_map_lighting() {
		// The light array is rebuilt from this map's light sources before any light is computed.
		// The closing line then sets the layer flag from the day/night setting.
		LOS_script.light_array_initiated = false;
		LOS_script.lightsources = themap.lightsources;
		LOS_script.initiate_lightarray();
		reset_lighting_options();
		is_lighting_layer_active = ( !DM.GetComponent<SaveLoadScript>().daynightcycle.Equals("off") );
	}

	void update_lighting() {
		bool truth = true;
		// Nothing is drawn until ready_to_update_lighttiles is set. mod140 holds the time modulo
		// 280.
		if (ready_to_update_lighttiles) {
			int mod140 = party.totalgametime % 280;
			int overall_brightness = 100;
			bool alltilesshouldbelit = false;
			string step = DM.GetComponent<SaveLoadScript>().daynightcycle + string.Empty;
			// With the cycle "off", layer 12 is switched off once. Later calls do nothing until
			// reset_lighting_options clears daylightoff_processed.
			if (step.Equals("off") && daylightoff_processed == truth) {
			} else {
				if (step.Equals("off")) {
					daylightoff_processed = true;
					overall_brightness = 100;
					alltilesshouldbelit = true;
					Tile.SetLayerActive(12, false);
					is_lighting_layer_active = false;
				} else {
					if (themap.is_this_outdoor_map) {
						if (step.Equals("normal")) {
							// Outdoor brightness is −50 + |200−t|·2.5, clamped to 0–100. For
							// example, t=200 gives 0, t=170 gives 25, and t=140 gives 100, so at
							// this factor the dark stretch is t 141–259. The 2.8 factor narrows
							// that stretch. Indoor maps always use 0.
							overall_brightness = -50 + (int)(Mathf.Abs(200-mod140) * 2.5f);
						} else {
							overall_brightness = -50 + (int)(Mathf.Abs(200-mod140) * 2.8f);
						}
						overall_brightness = Mathf.Max(0, Mathf.Min(100, overall_brightness));
					} else {
						overall_brightness = 0;
					}
					if (overall_brightness > 99) {
						alltilesshouldbelit = true;
					}
					daylightnotfullandneedsupdating = false;
					//DETERMINE opposites;
					int new_x = Mathf.Min(LOS_script.visibilityrange_x, party.posx-1);
					int neg_x = Mathf.Min(LOS_script.visibilityrange_x, Tile.GetMapSize().x-party.posx-1);
					int new_y = Mathf.Min(LOS_script.visibilityrange_y, party.posy-1);
					int neg_y = Mathf.Min(LOS_script.visibilityrange_y, Tile.GetMapSize().y-party.posy-1);
					int lightspellradius = 0;
					if (themap.is_this_outdoor_map) {
						// Outdoors the radius is 115 plus the larger of 0.6×light-spell strength
						// and 3×brightness. Indoors it is 130 + 0.8×strength.
						lightspellradius = 115 + Mathf.Max((int)(party.lightspellstrength*.6f), overall_brightness*3);
					} else {
						lightspellradius = 130 + (int)(party.lightspellstrength*.8f);
					}
					List<List<int>> Lref = LOS_script.calculate_lighteffect(party.posx, party.posy, lightspellradius, new_x, neg_x, neg_y, new_y, alltilesshouldbelit);
					for (int i = 0; i < Lref.Count; i++) {
						for (int k = 0; k < Lref[i].Count; k++) {
							// Lref[0][0] is the window's south-west corner, so index i maps to map
							// x = posx − west reach + i.
							Int2 coordinatetoset = new Int2(i - new_x + party.posx, k - new_y + party.posy);
							if (coordinatetoset.x < 0 || coordinatetoset.y < 0 || coordinatetoset.x >= Tile.GetMapSize().x || coordinatetoset.y >= Tile.GetMapSize().y) {
								Debug.LogWarning("trying to set light for "+coordinatetoset.x+","+coordinatetoset.y+" when this should have been prevented.");
							} else {
								// The light value L becomes 320 + L/5, clamped to 320–341, and
								// that picks a tile in set 11. L below 30 gives 320, below 70
								// gives 340, and below 90 gives 341. At 90 or more the layer-12
								// tile is deleted.
								int finalbrightness = 320 + (Lref[i][k]/5);
								finalbrightness = Mathf.Max(320, finalbrightness);
								finalbrightness = Mathf.Min(341, finalbrightness);
								int brightnesstile = 0;
								if (finalbrightness < 326) {
									brightnesstile = 320;
								} else if (finalbrightness < 334) {
									brightnesstile = 340;
								} else if (finalbrightness < 338) {
									brightnesstile = 341;
								} else {
									//no brightness;
									brightnesstile = -1;
								}
								
								if (brightnesstile == -1) {
									Tile.DeleteTile(coordinatetoset, 12);
								} else {
									Tile.SetTile(coordinatetoset, 12, 11, brightnesstile);
								}
							}
						}
					}
				}
			}
		}
	}
	
	void cartographmap() {
		// Every tile visible from the party's position is passed to the party's map record.
		List<Int2> all_visible_tiles = LOS_script.all_visible_tiles(party.posx, party.posy);
		party.consider_new_maptiles(all_visible_tiles);
	}
	
	void checkmonstersinvicinity() {
		for (int x = 0; x < party.mgrposx.Count; x++) {
			// Distance is Manhattan distance.
			int monstermapdistfromparty = Mathf.Abs(party.posx - party.mgrposx[x]) + Mathf.Abs(party.posy - party.mgrposy[x]);
			
			// A visible group within given_movestopvicinity stops the walk. This happens only the
			// first time it is seen, because its index is remembered.
			if (monstermapdistfromparty < given_movestopvicinity+1) {
				//is this monster within sight?
				if (LOS_script.is_this_tile_visible(new Int2(party.mgrposx[x], party.mgrposy[x]))) {
					
					if (monstersrecentlyseennexttoparty.Contains(x)) {
						//monster had already been seen.
					} else {
						monstersrecentlyseennexttoparty.Add(x);
						//immediately stop walking
						clear_pathfinding_variables();
						
						MessageText.GetComponent<Text>().text = "You sense a monster nearby and stop.";
						counter_till_message_cleared = 9;
					
					}
				}
			} else if (monstersrecentlyseennexttoparty.Contains(x) && monstermapdistfromparty > given_movestopvicinity+1) {
				monstersrecentlyseennexttoparty.RemoveAt(monstersrecentlyseennexttoparty.IndexOf(x));
			}
		}
	}

	//--------------- WALK BUTTONS ------
	void clear_all_walkbuttons() {
		// Hides every walk-mode button, including look, map and options.
		UseBtn.SetActive(false);
		TalkBtn.SetActive(false);
		OpenBtn.SetActive(false);
		CastBtn.SetActive(false);
		LookBtn.SetActive(false);
		StopLookBtn.SetActive(false);
		SearchBtn.SetActive(false);
		RestBtn.SetActive(false);
		HelpBtn.SetActive(false);
		OptionsBtn.SetActive(false);
		TeleportBtn.SetActive(false);
		MapBtn.SetActive(false);
	}
	
	void clear_all_notifications() {
		// Removes from layer 3 every marker recorded in the five lists, then starts each list
		// empty. check_and_action_on_adjacent_tileposition reads layer 3, so taps cannot trigger
		// these actions again until new markers are placed.
		for (int i = 0; i < notifications_questionmarks_shown.Count; i++) {
			Tile.DeleteTile(notifications_questionmarks_shown[i], 3);
		}
		notifications_questionmarks_shown = new List<Int2>();
		for (int i = 0; i < notifications_exclamationmarks_shown.Count; i++) {
			Tile.DeleteTile(notifications_exclamationmarks_shown[i], 3);
		}
		notifications_exclamationmarks_shown = new List<Int2>();
		for (int i = 0; i < notifications_TALK_shown.Count; i++) {
			Tile.DeleteTile(notifications_TALK_shown[i], 3);
		}
		notifications_TALK_shown = new List<Int2>();
		for (int i = 0; i < notifications_OPEN_shown.Count; i++) {
			Tile.DeleteTile(notifications_OPEN_shown[i], 3);
		}
		notifications_OPEN_shown = new List<Int2>();
		for (int i = 0; i < notifications_USE_shown.Count; i++) {
			Tile.DeleteTile(notifications_USE_shown[i], 3);
		}
		notifications_USE_shown = new List<Int2>();
	}
}
