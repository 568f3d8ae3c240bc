/*
 * Handles the world-map menus and modes: finishing a generated random dungeon, sizing buttons and
 * the directional pad, the party log, the options menu with its three warp powers, stepping
 * through known monuments, the USE button, the animated map view and the rest panel. Delayed steps
 * are scheduled through the shared going_through_timed_sequence, sequencetrigger and
 * sequence_instructions fields, which a timed caller later acts on by name. CogwheelBtn_click sets
 * any_WARP and power_A/B/C from quest states, and warpBtn_clicked and warp_choice_clicked read
 * them later. Map mode moves through the mapmode_stage string, with each unfinished stage of
 * mapmode_update rescheduling itself 0.02 seconds ahead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;  
using SpriteTile;

public partial class WorldInput : MonoBehaviour {

/// <summary>
/// Stores the dungeon just generated as the saved random map for the current map and forgets
/// earlier exploration of that slot. With autosave on, it puts the party on the first teleport
/// point and schedules the named step "saving_then_rdm_dgn_enter_map" 0.1 seconds later behind the
/// saving popup. Otherwise it enters the map at once.
/// </summary>
public void proceed_with_processing_created_map()
{
		created_rdm_mapClass rdm_dgn_data = rdm_dgn_creator.retrieve_dungeon();
		
		//  put rdm_dgn_data into partydata  
		  party.randommaps_saved[ party.currentmap ] = rdm_dgn_data;
		  // The old knowledge and traces belong to the previous layout of this map slot, so they
		  // are cleared before the new layout is entered.
		  party.clear_any_map_knowledge_or_traces( party.currentmap, false);
		enter_map_instructions = "re-build random dungeon visited before";		
		CreateRdmDgnPanel.SetActive(false); 
	if( DM.GetComponent<SaveLoadScript>().autosave_eachmap)
	{ 
	   // Reads teleportpoints[0] directly, so the generated dungeon must have at least one
	   // teleport point or this throws.
	   party.posx = rdm_dgn_data.teleportpoints[0].posx;
	   party.posy = rdm_dgn_data.teleportpoints[0].posy;
	   						SavingPopupPanel.SetActive( true );   
						SavingPopupHintLabel.GetComponent<Text>().text = ""+Wiki_mgr.give_random_hint();
		   
		   	      going_through_timed_sequence = true;
				  sequencetrigger = Time.time+ 0.1f;
					  sequence_instructions = "saving_then_rdm_dgn_enter_map";
	}
	else{
		// On this path party.posx and party.posy are not changed here, and -1, -1 are passed as
		// the coordinates.
		enter_tilemap( party.currentmap, -1, -1, true, false); 
	}  
		
}


/// <summary>
/// Runs the save with the loading popup hidden, then shows the popup again with a new hint and
/// schedules the named step "teleporting" 0.25 seconds later.
/// </summary>
void save_dgn_on_mapchange_after_rdm_dgn_created()
{ 
						LoadingPopupPanel.SetActive( false );
	  execute_savedata_command();
	  
	      going_through_timed_sequence = true;
          sequencetrigger = Time.time+ 0.25f;
					   LoadingPopupPanel.SetActive( true );
						LoadingPopupHintLabel.GetComponent<Text>().text = ""+Wiki_mgr.give_random_hint();
			 
						sequence_instructions = "teleporting";  
}


	/// <summary>
	/// Gives every button in the two lists the medium or big button sprite that pic_ref currently
	/// returns.
	/// </summary>
	void choose_button_sizes()
	{
		for(var i=0;i<to_be_sized_medium_buttons.Count;i++)
		{
			to_be_sized_medium_buttons[i].GetComponent<Image>().sprite = pic_ref.sized_medium_button();
		}
		for(var i=0;i<to_be_sized_big_buttons.Count;i++)
		{
			to_be_sized_big_buttons[i].GetComponent<Image>().sprite = pic_ref.sized_big_button();
		}
	}

		

		/// <summary>
		/// A size setting of 0 hides the directional pad. Otherwise the panel's top-right anchor is
		/// set in screen fractions, and Screen.width and Screen.height cancel out of the result.
		/// For example, size 3 gives a factor of 0.1+0.21=0.31, so the x anchor is
		/// 0.02+0.31*0.76≈0.256 and the y anchor is 0.03+0.31*0.879≈0.302.
		/// </summary>
		public void resize_directional_buttons()
		{
			int dirbutton_size = DM.GetComponent<SaveLoadScript>().dirbutton_size;
			if( dirbutton_size == 0)
			{
				DirectionsPanel.SetActive(false);
			}
			else
			{
				DirectionsPanel.SetActive(true);
				float maxpx = 0.76f*Screen.width;
				float maxpy = 0.879f*Screen.height;
				float px = (0.1f + 0.07f*dirbutton_size) * maxpx;
				float py = (0.1f + 0.07f*dirbutton_size) * maxpy;
				float xnow = 0.02f + px/Screen.width;
				float ynow = 0.03f + py/Screen.height;
				RectTransform dirpanel_rect = DirectionsPanel.GetComponent<RectTransform>();
				dirpanel_rect.anchorMax = new Vector2(xnow,ynow);
				
				
				
				 
				
				// The dungeon-run frame shows only when walk mode is on and its hidden variant is
				// off. Like the active image below, it is refreshed only when the pad is visible.
				DungeonRunFrame.SetActive( DM.GetComponent<SaveLoadScript>().dungeon_run_walkmode   & ! DM.GetComponent<SaveLoadScript>().hiddendungeon_run_walkmode  );
				DungeonRunActiveImage.SetActive( party.dungeon_run_active );
			
			}
		}
		
		/// <summary>
		/// Map view needs the pad even when the player has turned it off, so a stored size of 0 is
		/// treated as 3 for layout only and the saved setting is left unchanged. With any nonzero
		/// setting this does nothing, and the pad keeps the layout from resize_directional_buttons.
		/// </summary>
		void force_show_dirbuttons_for_mapview()
		{
			int dirbutton_size = DM.GetComponent<SaveLoadScript>().dirbutton_size;
			if(dirbutton_size == 0)
			{
				dirbutton_size = 3; // always show these buttons
				DirectionsPanel.SetActive(true);
							float maxpx = 0.76f*Screen.width;
				float maxpy = 0.879f*Screen.height;
				float px = (0.1f + 0.07f*dirbutton_size) * maxpx;
				float py = (0.1f + 0.07f*dirbutton_size) * maxpy;
				float xnow = 0.02f + px/Screen.width;
				float ynow = 0.03f + py/Screen.height;
				RectTransform dirpanel_rect = DirectionsPanel.GetComponent<RectTransform>();
				dirpanel_rect.anchorMax = new Vector2(xnow,ynow);
				
				
			}	
		}
		
		
public void LogBtn_click()
{
	clear_pathfinding_variables();
	
	// The common quest trackers are refreshed against the current difficulty before the log opens,
	// so the log shows up-to-date quest states.
	party.check_common_questtrackers( DM.GetComponent<SaveLoadScript>().difficulty );

		
					 
	PartyLogPanel.SetActive(true);
	// The log always opens on the quest tab.
	LogMgr.QuestBtn_clicked();
}			
		
public void back_from_PartyLogView()
		{
			PartyLogPanel.SetActive(false);
		}				
		
	/// <summary>
	/// Opens the options menu and works out which warp powers are known. The counters and flags are
	/// reset each time, then rebuilt from quest states. If quest 32 is in any state other than
	/// "unknown", quests 34 to 36 are registered when missing. Each of 35, 34 and 36 that is
	/// "fulfilled" or "rewarded" then unlocks power A, B or C in that order and adds one to
	/// any_WARP.
	/// </summary>
	public void CogwheelBtn_click()
	{
		clear_pathfinding_variables();
		
		Music_mgr.play_UIbeep_sound();			
		activate_optionsafety();
		MapOptionsPanel.SetActive(true);		
		
				any_WARP = 0; 
				power_A = false; power_B = false; power_C = false;				
				if( ! party.what_is_queststatus(32).Equals("unknown")) 
				{
						// Covers quests 34, 35 and 36, which should be open whenever quest 32 is.
						// Missing ones are registered here and a warning is logged.
						for(int i=34;i<(34+3);i++)
						{
							if(party.what_is_queststatus(i).Equals("unknown"))
							{
								party.register_new_quest_and_timestamp( i ); // for Zalaan Powers
								Debug.LogWarning("kratos function quest #"+i+" wasn't open despite 32 was open. fixed now.");
							}
						} 
						
						
						// The non-short-circuit | on two bools gives the same result as ||, but
						// both status lookups always run.
						if(party.what_is_queststatus(35).Equals("fulfilled") |  party.what_is_queststatus(35).Equals("rewarded")) 
						{
							any_WARP = any_WARP +1;    power_A = true;				
						}				
						if(party.what_is_queststatus(34).Equals("fulfilled") |  party.what_is_queststatus(34).Equals("rewarded")) 
						{
							any_WARP = any_WARP +1;    power_B = true;
						}											
						if(party.what_is_queststatus(36).Equals("fulfilled") |  party.what_is_queststatus(36).Equals("rewarded")) 
						{
							any_WARP = any_WARP +1;    power_C = true;
						}

				}		
				
				WarpPanel.SetActive( false );
				
				// The text depends on the power count: one, several, none with quest 32 "open"
				// (told to find a teacher), or none otherwise (told an artefact is needed).
				if(any_WARP == 1)
				{
					WarpText.GetComponent<Text>().text = "USE THE POWER OF KRATOS' HEART\n(YOU KNOW OF ONE POWER)";
				}
				else if(any_WARP > 1)
				{
					WarpText.GetComponent<Text>().text = "USE THE POWER OF KRATOS' HEART\n(YOU KNOW OF "+any_WARP+" POWERS)";
				}
				else if(party.what_is_queststatus(32).Equals("open")) 
				{
					WarpText.GetComponent<Text>().text = "YOU DON'T KNOW HOW TO USE KRATOS' HEART YET. FIND SOMEONE TO TEACH YOU.";
				}
				else
				{
					WarpText.GetComponent<Text>().text = "YOU DON'T KNOW HOW TO DO THIS YET\n(YOU NEED A CERTAIN ARTEFACT)";				
				}
	
	}	
		
		/// <summary>
		/// Resets all three choice buttons to white and hides all three power panels. This lets
		/// each warp choice start from a clean state before it highlights its own button.
		/// </summary>
		void whiten_all_warpchoices_hide_all_panels()
		{
			WarpChoice_A_Btn.GetComponent<Image>().color = Color.white; 
			WarpChoice_B_Btn.GetComponent<Image>().color = Color.white;
			WarpChoice_C_Btn.GetComponent<Image>().color = Color.white;
			PowerAPanel.SetActive(false); PowerBPanel.SetActive(false); PowerCPanel.SetActive(false);
		}
		
		
		/// <summary>
		/// Hides the warp button, counter and arrows first, and shows them again only when both the
		/// list position and the monument id are in range. The counter is 1-based: with 3 known
		/// monuments and index 1 it reads "#2 OF #3 KNOWN", and both arrows show.
		/// </summary>
		void show_chosen_monumentWarp()
		{
							MonumentWarpBtn.SetActive(false);  
								MonumentCounterText.GetComponent<Text>().text = "";
								MonumentMinusBtn.SetActive(false);
								MonumentPlusBtn.SetActive(false);
								
			if( monuments_known_and_their_game_index.Count > monument_known_index_chosen ) 
			{
					int monument_id_chosen = monuments_known_and_their_game_index[ monument_known_index_chosen ];  
					 // A monument id with no location text leaves the warp button hidden and puts
					 // the warning text into the location label.
					 if(monument_location_text.Count > monument_id_chosen)
								{  MonumentLocationText.GetComponent<Text>().text = "" +  monument_location_text[monument_id_chosen] ;
								 MonumentWarpBtn.SetActive(true);  
								MonumentCounterText.GetComponent<Text>().text = "#"+(monument_known_index_chosen+1)+" OF #"+monuments_known_and_their_game_index.Count+" KNOWN"; 
								MonumentMinusBtn.SetActive(monument_known_index_chosen>0);
								MonumentPlusBtn.SetActive(  monuments_known_and_their_game_index.Count-1 > monument_known_index_chosen );
								}
								else{ Debug.LogWarning( "invalid index for mon_locationtexts: " + monument_id_chosen ); MonumentLocationText.GetComponent<Text>().text = "invalid index for mon_locationtexts: " + monument_id_chosen;
								}
			
			} 
			else
			{
					Debug.LogWarning( "invalid index of known monuments: " + monument_known_index_chosen + " vs. array of knowns.Count of "+monuments_known_and_their_game_index.Count );
			}
		}
		
		/// <summary>
		/// Moves forward only while a later known monument exists, so the index stays at most
		/// Count-1.
		/// </summary>
		public void Monument_PlusBtn_clicked()
		{
			 if( monuments_known_and_their_game_index.Count-1 > monument_known_index_chosen )
			 {
				 monument_known_index_chosen++;
				 show_chosen_monumentWarp();
			 }
		}
		
		/// <summary>
		/// Moves back only above 0, so the index never goes negative.
		/// </summary>
		public void Monument_MinusBtn_clicked()
		{
			if( monument_known_index_chosen > 0 )
			{
				monument_known_index_chosen--;
				show_chosen_monumentWarp();
			}
		}
		
		
		/// <summary>
		/// Teleports to the chosen known monument. The party position, map and place name are set
		/// from monument_coords before the map is entered as a load, and the options menu is then
		/// closed.
		/// </summary>
		public void WarpPowerC_warpnow()
		{ //choose from list of monuments
			
		 if( monuments_known_and_their_game_index.Count > monument_known_index_chosen ) 
		{
			int monument_id_chosen = monuments_known_and_their_game_index[ monument_known_index_chosen ]; 
			
							bool recalc_necessary = true;
							// When the target is on the current map, recalc_necessary is false and
							// is passed to enter_tilemap_as_load.
							if( party.currentmap == monument_coords[ monument_id_chosen   ].id )
							{ 
								recalc_necessary = false; 
							}
							party.posx = 0 + monument_coords[ monument_id_chosen  ].x;
			  party.posy = 0 + monument_coords[ monument_id_chosen  ].y;
			  party.currentmap = 0 + monument_coords[ monument_id_chosen  ].id;
			  party.placename = map_ref.map_data[party.currentmap].mapdisplayname + "";
							
							Music_mgr.play_spell_sound( "teleport" ); 
				SceneMgr.GetComponent<PopupManager>().hide_all_panels(); 
				enter_tilemap_as_load( party.currentmap, party.posx, party.posy, recalc_necessary, false);
				MapOptionsPanel.SetActive(false);  
		 
			} 
			else
			{
				Debug.LogWarning( "invalid index of known monuments: " + monument_known_index_chosen + " vs. array of knowns.Count of "+monuments_known_and_their_game_index.Count );
			}
		}
		
		/// <summary>
		/// Choices 0, 1 and 2 map to powers A, B and C. Each branch clears and whitens all choices,
		/// tints its own button cyan, sets the source text, and shows its panel only if that power
		/// is known. Any other value only logs an error.
		/// </summary>
		public void warp_choice_clicked(int choice)
		{
			Music_mgr.play_turnpage_sound();
			if(choice == 0) { whiten_all_warpchoices_hide_all_panels(); WarpChoice_A_Btn.GetComponent<Image>().color = Color.cyan; 
			if(power_A){   
					PowerSourceText.GetComponent<Text>().text = "AS ZALAAN TAUGHT YOU, YOU CAN:";
					// The mark is usable only when its map index is not negative and is below the
					// number of maps in map_data. Otherwise the panel reports the mark as no
					// longer accessible and hides the warp button.
					if( party.teleportpointset[0] > -1 & map_ref.map_data.Count > party.teleportpointset[0] )
					{
						PowerAMarkLocationText.GetComponent<Text>().text = map_ref.map_data[  party.teleportpointset[0]  ].mapdisplayname+""; 
						PowerAMarkLocationText2.GetComponent<Text>().text = "";
						PowerAWarpBtn.SetActive(true);
					}
					else
					{
						PowerAMarkLocationText.GetComponent<Text>().text = "NO LONGER ACCESSIBLE" ; PowerAMarkLocationText2.GetComponent<Text>().text = "(RANDOM MAP RESET)";
						PowerAWarpBtn.SetActive(false);
					}
				}
				else{
					PowerSourceText.GetComponent<Text>().text = "NO-ONE TAUGHT YOU THIS POWER YET."; PowerAMarkLocationText2.GetComponent<Text>().text = "";
					PowerAWarpBtn.SetActive(false);
				}
			PowerAPanel.SetActive(power_A); } 
			else if(choice == 1) { whiten_all_warpchoices_hide_all_panels(); WarpChoice_B_Btn.GetComponent<Image>().color = Color.cyan; 
			if(power_B) { PowerSourceText.GetComponent<Text>().text = "AS PARNOSZ TAUGHT YOU, YOU CAN:"; } else{ PowerSourceText.GetComponent<Text>().text = "NO-ONE TAUGHT YOU THIS POWER YET."; }
				PowerBPanel.SetActive(power_B); } 
			else if(choice == 2) { whiten_all_warpchoices_hide_all_panels(); WarpChoice_C_Btn.GetComponent<Image>().color = Color.cyan; 			
				if(power_C) { PowerSourceText.GetComponent<Text>().text = "AS THE DRUIDS TAUGHT YOU, YOU CAN:"; 
						// The list is rebuilt each time this tab opens. Each fulfilled quest from
						// 40 to 51 adds monument id i-39, so quest 40 gives id 1 and quest 45
						// gives id 6.
						monuments_known_and_their_game_index = new List<int>(); 
				
				for(int i=40;i<(40+12);i++)
						{
							if( party.what_is_queststatus(i).Equals("fulfilled") )
							{
								monuments_known_and_their_game_index.Add( i-39 );
							} 
						} 
						
						// The selection always restarts at the first known monument when the tab
						// is reopened.
						if(monuments_known_and_their_game_index.Count > 0)
						{	monument_known_index_chosen = 0;
								show_chosen_monumentWarp();
						}
						else
						{  
							 MonumentLocationText.GetComponent<Text>().text = "NONE INVOKED YET" ;
							 MonumentWarpBtn.SetActive(false);  
								MonumentCounterText.GetComponent<Text>().text = "";
								MonumentMinusBtn.SetActive(false);
								MonumentPlusBtn.SetActive(false);
						}
					} else{ PowerSourceText.GetComponent<Text>().text = "NO-ONE TAUGHT YOU THIS POWER YET.";   }		
				PowerCPanel.SetActive(power_C); } 
			else
			{ Debug.LogError("unsupported Kratos power choice: #"+choice);}
		}
		
		
		/// <summary>
		/// Stores the current map and position as the mark in teleportpointset slots 0 to 2. Choice
		/// 0 is then shown again so the panel displays the new location.
		/// </summary>
		public void WarpPowerA_set_new_mark()
		{	Music_mgr.play_nice_effect();
			party.teleportpointset[0] = 0 + party.currentmap ; 
			party.teleportpointset[1] = 0 + party.posx;  
			party.teleportpointset[2] = 0 + party.posy;
			warp_choice_clicked(0);			
		}
		
		public void WarpPowerA_go_to_mark()
		{	 
			 // The mark is used only if the map index is within map_data and both coordinates are
			 // from 0 to 249. Otherwise an error is logged and the fail sound plays.
			 if( party.teleportpointset[0] > -1 &  party.teleportpointset[0] < map_ref.map_data.Count & party.teleportpointset[1] > -1 & party.teleportpointset[1] < 250 & party.teleportpointset[2] > -1 & party.teleportpointset[2] < 250 )
			{
				bool recalc_necessary = true;
							if( party.currentmap == party.teleportpointset[0] )
							{ 
								recalc_necessary = false; 
							}
							party.posx = 0 + party.teleportpointset[1];
			  party.posy = 0 + party.teleportpointset[2];
			  party.currentmap = 0 + party.teleportpointset[0];
			  party.placename = map_ref.map_data[party.currentmap].mapdisplayname + "";
							
							Music_mgr.play_spell_sound( "teleport" ); 
				SceneMgr.GetComponent<PopupManager>().hide_all_panels(); 
				enter_tilemap_as_load( party.currentmap, party.posx, party.posy, recalc_necessary, false);
				MapOptionsPanel.SetActive(false);  
			}
			else
			{
				Debug.LogError("invalid teleport_WARP_mark: map "+party.teleportpointset[0]+", x "+party.teleportpointset[1]+", y "+party.teleportpointset[2]); Music_mgr.play_fail_sound();
			}
		}		
		
		
		/// <summary>
		/// A fixed warp to map 2 at (86, 112). The same-map check only affects the recalc flag.
		/// </summary>
		public void WarpPowerB_go_to_shelter()
		{
			bool recalc_necessary= true; 
			 if( party.currentmap == 2 )
							{ 
								recalc_necessary = false; 
							}
			int teleport_to_map = 2;  int targetx = 86 ; int targety = 112;
			party.posx = 0 + targetx;   party.posy = 0 + targety; party.currentmap = 0 + teleport_to_map;  party.placename = map_ref.map_data[party.currentmap].mapdisplayname + ""; 

							Music_mgr.play_spell_sound( "teleport" ); 
				SceneMgr.GetComponent<PopupManager>().hide_all_panels(); 
				enter_tilemap_as_load( party.currentmap, party.posx, party.posy, recalc_necessary, false);
				MapOptionsPanel.SetActive(false);   
		}
		
		public void WarpPowerB_go_to_castle()
		{
			bool recalc_necessary= true; 
			 if( party.currentmap == 23 )
							{ 
								recalc_necessary = false; 
							}
			// Resolves to x 30 and y 220 on map 23.
			int teleport_to_map = 23;  int targetx = 3 + 8 + 19 ; int targety = 5 + 210 + 5;
			party.posx = 0 + targetx;   party.posy = 0 + targety; party.currentmap = 0 + teleport_to_map;  party.placename = map_ref.map_data[party.currentmap].mapdisplayname + ""; 

							Music_mgr.play_spell_sound( "teleport" ); 
				SceneMgr.GetComponent<PopupManager>().hide_all_panels(); 
				enter_tilemap_as_load( party.currentmap, party.posx, party.posy, recalc_necessary, false);
				MapOptionsPanel.SetActive(false);   
		}
		
		public void WarpExitBtn_clicked()
		{
			 WarpPanel.SetActive( false );
		}
	
	         /// <summary>
	         /// Opens the first known power in the order A, B, C. If none is known, the choice
	         /// stays 0 after an error is logged.
	         /// </summary>
	         void show_warp_choices()
	         {
		          int chosen = 0;
		          if( ! power_A )
		          { 
			          if( power_B )
			          { 
				          chosen = 1; 
			          }
			          else if( power_C )
			          { 
				          chosen = 2; 
			          }
			          else
			          {  Debug.LogError("tried all 3 Kratos powers but none are available, how did it get to this screen?"); } 
		          }
		
		          warp_choice_clicked( chosen ); 
	         }
		
		
	/// <summary>
	/// Relies on any_WARP as it was last computed by CogwheelBtn_click, so that call must come
	/// first.
	/// </summary>
	public void warpBtn_clicked()
	{ 
		if( any_WARP < 1)
				{
					Music_mgr.play_fail_sound();
				}
				else
				{  show_warp_choices();  
					WarpPanel.SetActive(true);   
				} 
	}
	
		public void backfrom_cogwheelmenu()
		{
			MapOptionsPanel.SetActive(false);
		}

		
		
		public void deactivate_optionsafety()
		{
			 OptionSafetyPanel.SetActive(false);
		}
		
		 void activate_optionsafety()
		{
			 OptionSafetyPanel.SetActive(true);
		}
		
		/// <summary>
		/// Shows the success or failure text and sets counter_till_message_cleared to 9. "mana
		/// refill" refills all six players, including fallen ones. "health refill" heals only
		/// players above 0 hp. An unknown effect still shows the success text and plays the sound,
		/// but only logs a warning.
		/// </summary>
		public void execute_USE_effect( Usable_Tile_Specs specs, bool success )
		{
					if( success ) {
							MessageText.GetComponent<Text>().text = "" + specs.successtext; counter_till_message_cleared = 9; 
							Music_mgr.play_nice_effect(); if( specs.effect.Equals("mana refill") )
							{
								for( int i=0;i<6;i++){
											players[i].plsp = players[i].plspmax;
										}
								update_hpspdisplay(); 
							}	
							else if( specs.effect.Equals("health refill") )
							{
								for( int i=0;i<6;i++){ if(players[i].plhp>0) players[i].plhp = players[i].plhpmax; }
								update_hpspdisplay();
							}
							else
							{
								Debug.LogWarning("unknown outcome for USE effect: " + specs.effect);
							}
					}
					else { MessageText.GetComponent<Text>().text = "" + specs.nosuccesstext; counter_till_message_cleared = 9; }
					
		}
		
		/// <summary>
		/// Acts only while main button clicks are accepted. Only a single usable tile is handled.
		/// With more than one tile nothing happens, and with none an error is logged.
		/// </summary>
		public void UseBtn_clicked(){
			
			
		  if(accepting_mainBtn_clicks){
		  
		  if( usable_tiles_pos.Count == 1)
		  { 
		  			
		  			// A return value of -1 is treated as "never used" by both branches below.
		  			int uses_done_earlier = party.when_was_usable_tile_used_before( party.currentmap, usable_tiles_pos[0].x, usable_tiles_pos[0].y );		
		  			Usable_Tile_Specs relevant_tiletype_info = usable_tiles_info[0];		  			
		  			if( relevant_tiletype_info.once_only  )
		  			{
		  				if( uses_done_earlier == -1 )
		  				{
		  					execute_USE_effect( relevant_tiletype_info, true );
		  					party.record_usable_tile_use( party.currentmap, usable_tiles_pos[0].x, usable_tiles_pos[0].y );
		  				}
		  				else
		  				{
		  					execute_USE_effect( relevant_tiletype_info, false );
		  					
		  				}
		  			}
		  			else if( relevant_tiletype_info.needs_daily_reset )
		  			{ 
		  				// The tile refuses use if it was last used less than 240 units of
		  				// party.totalgametime ago. For example, a tile used at 1000 fails at 1200,
		  				// since 1000 > 960, and works again at 1300, since 1000 is not above 1060.
		  				if(uses_done_earlier > party.totalgametime - 4*60  & uses_done_earlier != -1 )
		  				{	execute_USE_effect( relevant_tiletype_info, false ); } 
		  				else
		  				{
		  					execute_USE_effect( relevant_tiletype_info, true );
		  					party.record_usable_tile_use( party.currentmap, usable_tiles_pos[0].x, usable_tiles_pos[0].y );
		  				} 
		  			}
		  			else
		  			{
		  				// Tiles with neither limit always succeed, and each use is still recorded.
		  				execute_USE_effect( relevant_tiletype_info, true );
		  					party.record_usable_tile_use( party.currentmap, usable_tiles_pos[0].x, usable_tiles_pos[0].y );		  			
		  			}
				}
				else if ( usable_tiles_pos.Count > 1)
				{
				}
				else
				{
					Debug.LogError( "USE button clicked but no entries in list.  map: " + party.currentmap + " and party pos: " + party.posx + " , " + party.posy );
				}
				}
				else{ Debug.LogWarning("click on USE detected while mainclicks forbidden.");} 
		}
		
		/// <summary>
		/// Remembers the current camera size before jumping to the target. Flip_camsize_back
		/// depends on that stored value to restore the size and hide the recalling popup.
		/// </summary>
		void Flip_camsize_once( float quicktarget)
		{ 
				  mapmode_quickflipstartcamsize = TheCamera.GetComponent<Camera>().orthographicSize;			   					   					 
				 TheCamera.GetComponent<Camera>().orthographicSize = quicktarget;
		}
		
		void Flip_camsize_back()
		{
		TheCamera.GetComponent<Camera>().orthographicSize = mapmode_quickflipstartcamsize ;  
 		RecallingMapPopupPanel.SetActive(false);
		
		}
		
	/// <summary>
	/// Enters map mode. Clicks are blocked, walking and crosshair state is cleared, and the Zoom
	/// and Map buttons are swapped for Exit. The recalling popup with a hint shows only while
	/// mapmode_flipped_before is false. The zoom target is 22, or 14 when map zoom is restricted,
	/// and the view starts centred on the party.
	/// </summary>
	public void MapBtn_clicked()
	{
	 	clear_pathfinding_variables();
	 	clear_all_walkbuttons();	
	 	clear_crosshair();
	 	clear_all_specialbuttons();
	 	
	 	accepting_mainBtn_clicks = false;
	 	in_map_mode = true;
	 	 
	 	
	 	if( !mapmode_flipped_before)
	 	{
	 			 RecallingMapPopupPanel.SetActive(true);
								  RecallingMapPopupHintLabel.GetComponent<Text>().text = ""+Wiki_mgr.give_random_hint();
	 	}
	 	
		// The minimap mask is built before the first scheduled mapmode_update, which then flips or
		// zooms the camera.
		construct_mapview(); mapmode_stage = "quickflipin_before_zooming";
		mapmode_targetcamsize = 22f;  if( DM.GetComponent<SaveLoadScript>().mapzoom_restricted) {mapmode_targetcamsize = 14f;} 
		mapmode_currentx = party.posx; mapmode_currenty = party.posy;
		set_next_mapmode_timeinterval();
		show_mapmode_buttons();
	} 
		 
    void clear_all_specialbuttons()
    {
		ZoomBtn.SetActive(false);
		MapBtn.SetActive(false);
		ExitMapBtn.SetActive(true);
    }
    
    void show_all_specialbuttons()
    {
		ZoomBtn.SetActive(true);
		MapBtn.SetActive(true);
		ExitMapBtn.SetActive(false);
    }
    
    
void hide_mapmode_buttons(){ 
		resize_directional_buttons(); // which will restore the dirbutton bar to user settings
}

void show_mapmode_buttons(){ 
		force_show_dirbuttons_for_mapview();
 
}    

	/// <summary>
	/// Copies the current map's teleport points into Int2 positions for the minimap masking call.
	/// </summary>
	List<Int2> give_teleportpoints()
	{
		List<Int2> to_ret = new List<Int2>();
		for(int i=0;i<themap.teleportpoints.Count;i++)
		{
			to_ret.Add( new Int2(themap.teleportpoints[i].posx , themap.teleportpoints[i].posy)   );
		}
		return to_ret;
		
	}

	/// <summary>
	/// Switches the tile layers to their simplified minimap visibility. It then masks the whole map
	/// from the party's knowledge of the current map, unless CHEATMODE_fullmap is passed as true,
	/// and passes the party position and teleport points to the mask.
	/// </summary>
	void construct_mapview()
	{
		List<Int2> teleports = give_teleportpoints();  
		set_simplified_tilelayer_visibility_for_minimap();
		LOS_script.mask_wholemap_as_minimap_using_knowledge( party.mapknowledge[party.currentmap], CHEATMODE_fullmap, party.posx, party.posy, teleports );
		
		
	} 

	/// <summary>
	/// Deletes the tile at the party position on layer 13, then restores the normal layer
	/// visibility.
	/// </summary>
	void clean_up_tilemap_after_mapmode()
	{
		Tile.DeleteTile( new Int2 ( party.posx, party.posy), 13);		 
		
		set_proper_tilelayer_visibility();
	}

	/// <summary>
	/// Schedules the next "mapmode" step 0.02 seconds ahead. The animation goes on only while each
	/// stage keeps calling this.
	/// </summary>
	void set_next_mapmode_timeinterval()
	{
		   going_through_timed_sequence = true;
          sequencetrigger = Time.time+ 0.02f;
          sequence_instructions = "mapmode";
	}



	
	/// <summary>
	/// Each press widens the view by 10 percent, capped at 50, so 22 becomes 24.2.
	/// </summary>
	public void more_zoomout_mapmode()
	{
		mapmode_targetcamsize = Mathf.Min(50f, (mapmode_targetcamsize * 1.1f) );
		
		mapmode_stage = "reach_zoomtarget"; set_next_mapmode_timeinterval();
	}

	/// <summary>
	/// Each press narrows the view by 10 percent, but never below the zoomed-out camera size.
	/// </summary>
	public void more_zoomin_mapmode()
	{
		mapmode_targetcamsize = Mathf.Max(what_is_zoomedout_camsize(), (mapmode_targetcamsize * 0.9f) );
		
		mapmode_stage = "reach_zoomtarget"; set_next_mapmode_timeinterval();
		
	}

	 

	/// <summary>
	/// The stage machine runs in this order. On a first visit, the camera snaps to the target size
	/// and then back, one tick each, before animating. On later visits, the &amp; binds tighter
	/// than |, so "quickflipin_before_zooming" is handled like "reach_zoomtarget".
	/// "return_to_normal" animates back to the play zoom and then restores normal input.
	/// </summary>
	void mapmode_update()
	{ bool booltrue = true;
		float now_camsize = TheCamera.GetComponent<Camera>().orthographicSize;
		
			

		
		if( mapmode_stage.Equals("quickflipin_before_zooming") & mapmode_flipped_before == false){
		Flip_camsize_once( mapmode_targetcamsize ); mapmode_stage = "quickflipback_before_zooming"; set_next_mapmode_timeinterval(); }
			else if( mapmode_stage.Equals("quickflipback_before_zooming") &  mapmode_flipped_before == false  ){
		Flip_camsize_back(); mapmode_stage = "reach_zoomtarget"; set_next_mapmode_timeinterval(); }
		else if( mapmode_stage.Equals("reach_zoomtarget") |  mapmode_stage.Equals("quickflipin_before_zooming") & mapmode_flipped_before == booltrue  )
		{
			
			float cambuffer = mapmode_targetcamsize - now_camsize;
			// The step is a tenth of three times the current size, capped at 3 per tick, and
			// signed toward the target. From 14 to 22 the size goes 17, 20, and then snaps to 22
			// once the remaining 2 is under 3.01. Any target below the current size satisfies
			// cambuffer<0.01 and snaps in one tick.
			float maxchange = Mathf.Min(30f, now_camsize*3f )/10f;
			float newchange = maxchange *(cambuffer/Mathf.Abs(cambuffer));
		 
			
			if( Mathf.Abs(cambuffer) < newchange+0.01f | cambuffer<0.01f)
			{
				now_camsize = mapmode_targetcamsize;
				
				
			}
			else{
				now_camsize = now_camsize + newchange;
				set_next_mapmode_timeinterval();
				
			}
			TheCamera.GetComponent<Camera>().orthographicSize = now_camsize;
		}
		else if( mapmode_stage.Equals("return_to_normal") ){
			// The return target is the zoomed-in or zoomed-out size, depending on zoomed_in. The
			// step is 1.5 per tick, or 3 above size 15.
			mapmode_targetcamsize = what_is_zoomedin_camsize();
			if(!zoomed_in) mapmode_targetcamsize = what_is_zoomedout_camsize();
			
			float cambuffer = mapmode_targetcamsize - now_camsize;
			float fakemax = 1.5f;  if(now_camsize > 15f){ fakemax = 3f; } 
			float newchange = fakemax *(cambuffer/Mathf.Abs(cambuffer));
			
			if( Mathf.Abs(cambuffer) < newchange+0.01f | Mathf.Abs(cambuffer)<0.01f)
			{
				now_camsize = mapmode_targetcamsize;
				// When the target is reached, map mode ends. The directional pad goes back to user
				// settings, the minimap tile and layers are cleaned up, the special buttons
				// return, actionable tiles are re-checked and clicks are accepted again before the
				// party is drawn.
				in_map_mode = false;
				hide_mapmode_buttons();
				
				clean_up_tilemap_after_mapmode();
				show_all_specialbuttons();  
				check_for_actionable_tiles(); 
								accepting_mainBtn_clicks = true;
				draw_party();
			}
			else{
				now_camsize = now_camsize + newchange;
				set_next_mapmode_timeinterval();
				
			}
			TheCamera.GetComponent<Camera>().orthographicSize = now_camsize;
		}
	}
	
	/// <summary>
	/// Starts the zoom back and recentres the tile position on the party right away. The
	/// directional pad returns to user settings immediately rather than when the animation
	/// finishes.
	/// </summary>
	public void Leave_mapmode_Btn_clicked()
	{
		mapmode_stage = "return_to_normal";
		set_tileposition( party.posx, party.posy, false);
		set_next_mapmode_timeinterval(); 
		hide_mapmode_buttons();
		Music_mgr.play_UIbeep_sound();
	} 
		

	/// <summary>
	/// Opens the rest panel and builds the choices list so that index matches option id: 0 sunrise,
	/// 1 healing, 2 mana, 3 both, and 4 and 5 always available. Unavailable options get a red
	/// cross. The selected option hides its button and shows its tickmark. The default is the first
	/// available of 0, 1 and 2, or else 4.
	/// </summary>
	public void RestBtn_clicked()
	{ bool booltrue = true;
		 
		
		 clear_pathfinding_variables();
		 
					
		 
		 
		in_rest_mode = false;
		 
		RestingPanel.SetActive(true);
		Music_mgr.play_UIbeep_sound();
		
				MapBtn.SetActive(false);
									RestingProgressPanel.SetActive(false);
				RestingChoicePanel.SetActive(true);
				rest_option_selected = -1;
				bool enablehealrest = false; bool enablemagerest = false; bool manablock = false;
				List<bool> choices = new List<bool>();
				// Only players above 0 hp are counted. One wounded player enables healing rest.
				for(int i=0;i<6;i++){ if(players[i].plhp>0){ int hp = players[i].plhp; int sp = players[i].plsp; int hpmax = players[i].plhpmax; int spmax = players[i].plspmax;
					if(hp < hpmax){ enablehealrest = true; } 
					// Mana rest is enabled when a living player lacks mana and either the map
					// allows regeneration or that player can overcome the block. manablock is set
					// only for a player with neither. Enabled mana rest takes priority over the
					// block message.
					if(sp < spmax & (themap.map_allows_for_sp_regen == booltrue |  players[i].can_this_player_overcome_manarecoveryblock() == booltrue) ){ enablemagerest = true; }
					else if(sp < spmax & (themap.map_allows_for_sp_regen == false & players[i].can_this_player_overcome_manarecoveryblock() == false )) { manablock = true; }
					} }
				
				
				
				for(int i=0;i<6;i++){ RestChoiceBtns[i].SetActive(true); RestChoiceTickmarks[i].SetActive(false); RestChoiceRedCrosses[i].SetActive(false);  } 
				if( themap.is_this_outdoor_map )
				{ rest_option_selected = 0;  choices.Add(true); RestChoiceTexts[0].GetComponent<Text>().text = "REST UNTIL SUNRISE"; RestChoiceBtns[0].SetActive(false); RestChoiceTickmarks[0].SetActive(true);}
				else
				{ choices.Add(false); RestChoiceTexts[0].GetComponent<Text>().text = "NO SUNRISE TO WAIT FOR"; RestChoiceRedCrosses[0].SetActive(true); RestChoiceBtns[0].SetActive(false);}
				
				
				
				if(enablehealrest){ choices.Add(true); RestChoiceTexts[1].GetComponent<Text>().text = "REST UNTIL HEALED"; if(rest_option_selected == -1) { rest_option_selected = 1; RestChoiceBtns[1].SetActive(false); RestChoiceTickmarks[1].SetActive(true);} }
				else
				{ choices.Add(false); RestChoiceTexts[1].GetComponent<Text>().text = "EVERYONE IS HEALED"; RestChoiceRedCrosses[1].SetActive(true); RestChoiceBtns[1].SetActive(false); }
				
				
				
				if(enablemagerest){ choices.Add(true); RestChoiceTexts[2].GetComponent<Text>().text = "REST UNTIL MANA REFILLED"; if(rest_option_selected == -1) { rest_option_selected = 2; RestChoiceBtns[2].SetActive(false); RestChoiceTickmarks[2].SetActive(true);} }
				else if(manablock){ choices.Add(false); RestChoiceTexts[2].GetComponent<Text>().text = "MANA CAN'T RECHARGE HERE"; RestChoiceRedCrosses[2].SetActive(true); RestChoiceBtns[2].SetActive(false);}
				else
				{ choices.Add(false); RestChoiceTexts[2].GetComponent<Text>().text = "MANA IS FULL"; RestChoiceRedCrosses[2].SetActive(true); RestChoiceBtns[2].SetActive(false);}
				
				
				// "Both" is available when either healing or mana rest is. The label reads "BOTH"
				// in both branches.
				if(enablehealrest==booltrue | enablemagerest==booltrue){ choices.Add(true); RestChoiceTexts[3].GetComponent<Text>().text = "BOTH"; }
				else
				{ choices.Add(false); RestChoiceTexts[3].GetComponent<Text>().text = "BOTH"; RestChoiceRedCrosses[3].SetActive(true); RestChoiceBtns[3].SetActive(false);}
				
				
				// the last two rest options are always available; option 4 is the fallback selection
				choices.Add(true); choices.Add(true);
				if(rest_option_selected == -1){ rest_option_selected = 4; RestChoiceBtns[4].SetActive(false); RestChoiceTickmarks[4].SetActive(true);}
				
				// The saved preference can override the default. "previous" reselects the last
				// used option if its id is within the six entries and is available. "sphp" prefers
				// 3, then 1, then 2, and keeps the current selection if none of them is available.
				string choice_string = DM.GetComponent<SaveLoadScript>().chosen_rest_option+"";
				if( choice_string.Equals( "previous") )
				{
					if(choices.Count > party.last_used_rest_option_id)
					{
						if( choices[party.last_used_rest_option_id] ) 
						{
							RestChoiceBtns[rest_option_selected].SetActive(true); RestChoiceTickmarks[rest_option_selected].SetActive(false);
							rest_option_selected = 0 + party.last_used_rest_option_id;
							RestChoiceBtns[rest_option_selected].SetActive(false); RestChoiceTickmarks[rest_option_selected].SetActive(true);
						}
					}
					else
					{  Debug.LogError("invalid last used rest option id: "+party.last_used_rest_option_id);  }
				}
				else if( choice_string.Equals( "sphp") )
				{
							RestChoiceBtns[rest_option_selected].SetActive(true); RestChoiceTickmarks[rest_option_selected].SetActive(false);
							if( choices[3] ) { rest_option_selected = 3; }
							else if( choices[1] ) { rest_option_selected = 1; }
							else if( choices[2] ) { rest_option_selected = 2; }
							
							RestChoiceBtns[rest_option_selected].SetActive(false); RestChoiceTickmarks[rest_option_selected].SetActive(true);
				}
				
				
		// Sets restdelay to 0.05 when the rest panel opens.
		restdelay = 0.05f;
	}
}
