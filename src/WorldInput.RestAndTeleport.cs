/*
 * Runs resting on the world map, teleport-point travel, the fight announcement and quest-driven
 * map edits on entry. Resting is a timed loop. RestNowBtn_clicked queues the "resting" sequence,
 * and each resting() step either queues itself again, ends the rest, or ends it and hands off to
 * prepare_for_fight. TeleportBtn_clicked takes a same-map, fixed-map or random-map path, sets
 * party position and map, and queues "saving_then_mapchange" or "teleporting";
 * execute_teleporting_command then enters the map. The fight label grows step by step before the
 * fight scene loads, and execute_questtriggered_mapchanges applies each map-entry impact whose
 * quest conditions all hold.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using SpriteTile;


public partial class WorldInput : MonoBehaviour {
	public void RestNowBtn_clicked(){
		// Reset so the 15- and 60-turn options count steps from this rest only.
		restcounter=0;
		RestingProgressPanel.SetActive(true);
		in_rest_mode=true;
		Music_mgr.play_UIbeep_sound();

		RestingProgressLabel.GetComponent<Text>().text="RESTING\n";
		//0 morning; 1 healing;2 full sp;3 all;4 15 turns, 5  60 turns
		party.last_used_rest_option_id=0+rest_option_selected;
		switch (rest_option_selected){
		case 0: RestingGoalLabel.GetComponent<Text>().text="UNTIL\nMORNING";break;
		case 1: RestingGoalLabel.GetComponent<Text>().text="UNTIL\nHEALED";break;
		case 2: RestingGoalLabel.GetComponent<Text>().text="UNTIL\nFULL MANA";break;
		case 3: RestingGoalLabel.GetComponent<Text>().text="UNTIL\nFULLY RECOVERED";break;
		case 4: RestingGoalLabel.GetComponent<Text>().text="FOR 15\nTURNS";break;
		case 5: RestingGoalLabel.GetComponent<Text>().text="FOR 60\nTURNS";break;
		}
				// Queue the first resting() step restdelay seconds from now; resting() sets these
				// same three fields again to keep going.
				going_through_timed_sequence=true;
				sequencetrigger=Time.time+restdelay;
				sequence_instructions="resting";
				MapBtn.SetActive(false);
		RestingChoicePanel.SetActive(false);
	}
	public void RestChoice_clicked(int choice){
		Music_mgr.play_UIbeep_sound();
		// After stop_rest the selection is -1, so the first pick of a new rest logs this error but
		// still goes on to select the choice.
		if (rest_option_selected>-1 && RestChoiceBtns.Count>rest_option_selected){
		RestChoiceBtns[rest_option_selected].SetActive(true);
		RestChoiceTickmarks[rest_option_selected].SetActive(false);
		}else{
			Debug.LogError ("rest_option_selected "+rest_option_selected+" was not defined");
		}
		// The chosen option's button is hidden and its tick shown, the reverse of the old one, so
		// only one tick is visible at a time.
		RestChoiceBtns[choice].SetActive(false);
		RestChoiceTickmarks[choice].SetActive(true);
		rest_option_selected=0+choice;
	}
	/// <summary>
	/// dicesum is 70 plus four rolls of 0..9 plus a bonus of 0..14 from Max(0, roll 1..99 minus
	/// 85), so 70..120. The skill is scaled by that percentage with integer division; e.g. skill 50
	/// and dicesum 90 give 45. Wizard eye strength is then added while its duration is above zero.
	/// </summary>
	private int calculate_perception_fluctuationoutcome(int partyskill,bool add_wizard_eyespell){
		int dicesum=70+Random.Range(0,10)+Random.Range(0,10)+Random.Range(0,10)+Random.Range(0,10)+Mathf.Max (0,Random.Range (1,100)-85);
		int myvalue=partyskill*dicesum/100;
		if (party.wizardeyespellduration>0){
			myvalue+=party.wizardeyespellstrength;
		}
		return myvalue;
	}
		private void resting(){
		bool true_stop_false_continue=false;
		restcounter++;
		// restcounter%30/3 gives 0..9, so each sign is held for three steps and the pattern
		// repeats every 30 steps; e.g. restcounter 7 gives index 2, "..:...".
		int heartbeatcounter=(restcounter%30/3);//(0,1,2,3,4,5,6,7,8,9);
		List<string> heartbeatsigns=create_list (new string[] {":.....",".:....","..:...","...:..","....:.",".....:","....:.","...:..","..:...",".:...." });
		RestingProgressLabel.GetComponent<Text>().text="RESTING\n"+heartbeatsigns[heartbeatcounter];
		bool see_if_I_need_to_still_heal=false;
		bool see_if_I_need_to_sp_regen=false;
		bool am_I_being_called_now=false;
		int hp,hm,sp,sm;

		// Only living players count, so a dead member with missing hp never keeps an "until
		// healed" rest going.
		for (int i=0;i<6;i++){
			if (players[i].plhp>0){
				hp=players[i].plhp;sp=players[i].plsp;hm=players[i].plhpmax;sm=players[i].plspmax;
				if (hp<hm){
					see_if_I_need_to_still_heal=true;
				}
						// Missing mana only counts where it can regenerate, so on a map blocking
						// regen the mana options end at once unless a player can overcome the
						// block.
						if (sp<sm && (themap.map_allows_for_sp_regen==true || players[i].can_this_player_overcome_manarecoveryblock()==true)){
							see_if_I_need_to_sp_regen=true;
						}
			}
		}
		if (rest_option_selected==0){//until morning
		// The rest ends when game time modulo 280 is 267; the extra tick then moves it to 268.
		if (party.totalgametime%280==267){
				true_stop_false_continue=true;
				party.totalgametime++;//+1 to compensate for 280
			}
		}else if (rest_option_selected==1){//until healed
			if (!see_if_I_need_to_still_heal){
				true_stop_false_continue=true;
			}
		}else if (rest_option_selected==2){//until full sp
			if (!see_if_I_need_to_sp_regen){
				true_stop_false_continue=true;
			}
		}else if (rest_option_selected==3){//until full sp AND full hp
			if (!see_if_I_need_to_sp_regen && !see_if_I_need_to_still_heal){
				true_stop_false_continue=true;
			}
		}else if (rest_option_selected==4){//15 turns
			// restcounter is raised before this check, so steps 1..15 run
			// playerpassiveactionoutcome and the 16th ends the rest. The 60-turn option works the
			// same way.
			if (restcounter>15){
				true_stop_false_continue=true;
			}
		}else if (rest_option_selected==5){//60 turns
			if (restcounter>60){
				true_stop_false_continue=true;
			}
		}
		Int2 closest_mgroup=closest_monstergroup();
		// closest_monstergroup returns y 99 when there are no groups, so only a group within
		// Manhattan distance 4 can interrupt the rest.
		if (closest_mgroup.y<5){
			Int2 total_stealth=party.partyskill_highestpl_and_aggregate_rating(10+0);
			int somewhat_nerfed_stealth=(int)(1f*total_stealth.y);
			int mgroup_ref_index=mon_ref.give_monstergrouptype_index(party.mgrTypename[closest_mgroup.x]);
			int quietrating=mon_ref.monstergroups[mgroup_ref_index].quietness;
			// Quietness is scaled by (79+7*difficulty)%; e.g. quietness 40 stays 40 at difficulty
			// 3 and drops to 31 at difficulty 0.
			quietrating=quietrating*(79+7*DM.GetComponent<SaveLoadScript>().difficulty)/100;
			int my_perceptionoutcome=calculate_perception_fluctuationoutcome (somewhat_nerfed_stealth,true);
			// A floor of 5 lets even a very low rating notice a near group with quietness below 5.
			my_perceptionoutcome=Mathf.Max (my_perceptionoutcome,5);
			// Each of four rolls lands above 90 (91..99) with a 9-in-100 chance, and each hit
			// multiplies the outcome by 3/2 with integer division; e.g. 20 becomes 30, then 45.
			for (int r=0;r<4;r++){if (Random.Range (0,100)>90){my_perceptionoutcome=my_perceptionoutcome*3/2;}}
			// When the roll beats the scaled quietness, the rest ends with the enemy message and a
			// skill gain check for skill 10.
			if (my_perceptionoutcome>quietrating){
				true_stop_false_continue=true;
				am_I_being_called_now=true;
				party.check_for_skillgain_in_combined_skilluse(10,DM.GetComponent<SaveLoadScript>().difficulty);
			}
		}
		// The 10000-step cap ends a rest whose goal can never be met.
		if (restcounter>10000 || true_stop_false_continue==true){
			if (am_I_being_called_now==true){
				rest_stopped_monstersnear();
			}else{
				stop_rest ();
			}
		}else{
			// One passive step per rest tick; if it leaves fights above zero, the rest is closed
			// before fight preparation starts.
			playerpassiveactionoutcome();
			if (fights>0){
				stop_rest ();
				prepare_for_fight ();
			}else{
							going_through_timed_sequence=true;
							sequencetrigger=Time.time+restdelay;
							sequence_instructions="resting";				
			}
		}
	}
	private void prepare_for_fight(){
					// Clicks stay blocked until the fight sequence is done, and "announce_fight"
					// follows 0.2 seconds later.
					accepting_mainBtn_clicks=false;//don't take map-node-clicks during fight preparation
		Music_mgr.stop_music();
		clear_pathfinding_variables ();
		clear_crosshair ();
		MapBtn.SetActive (false);
				going_through_timed_sequence=true;
				sequencetrigger=Time.time+0.2f;
				sequence_instructions="announce_fight";
	}

		public void display_death_message(){
			MessageText.GetComponent<Text>().text="You awaken to Parnosz' voice.";
			counter_till_message_cleared=1;//so it's cleared at the next entering
		}
			private void rest_stopped_monstersnear(){
				MessageText.GetComponent<Text>().text="You hear enemies nearby!";
				// The larger count keeps this message on screen longer than the death message,
				// whose count is 1.
				counter_till_message_cleared=9;//so it's cleared at next entering, but also to be seen through the load of next map
				stop_rest ();
			}
			/// <summary>
			/// Every way a rest ends goes through here; it resets the selection to -1 and checks
			/// the party's tile for actions again.
			/// </summary>
			private void stop_rest(){
			in_rest_mode=false;
			rest_option_selected=-1;
			RestingPanel.SetActive (false);
					check_for_actionable_tiles ();
		}
	public void RestAborted_clicked(){
		MessageText.GetComponent<Text>().text="You break off your rest.";
		counter_till_message_cleared=9;//so it's cleared at the next entering
		stop_rest ();
	}
	/// <summary>
	/// Scans the parallel lists mgrposx/mgrposy by Manhattan distance; e.g. party (3,4) and group
	/// (5,1) give 2+3=5. The strict &lt; keeps the first of equally near groups, and with no group
	/// under 99 it returns (-1,99).
	/// </summary>
	private Int2 closest_monstergroup(){
		Int2 closest=new Int2(-1,99);
		for (int h=0;h<party.mgrposx.Count;h++){
			int length=Mathf.Abs (party.posx-party.mgrposx[h])+Mathf.Abs (party.posy-party.mgrposy[h]);
			if (length<closest.y){
				closest.y=length;
				closest.x=h;
			}
		}
		return closest;
	}
	private void execute_teleporting_command(){//no popup on map change anymore (looks odd, only flickers)
					LoadingPopupPanel.SetActive (false);
			// sequence_detail is 1 only when TeleportBtn_clicked took a map-changing path, and
			// that is passed as the changing-map flag.
			enter_tilemap (party.currentmap,party.posx,party.posy,sequence_detail==1,false);
	}
	public void TeleportBtn_clicked(){
		// The click guard is turned off at once, so a second click during the transition only logs
		// an error.
		if (accepting_mainBtn_clicks==true){
			enter_map_instructions="normal";
			accepting_mainBtn_clicks=false;
		LoadingPopupPanel.SetActive (true);
		LoadingPopupHintLabel.GetComponent<Text>().text=""+Wiki_mgr.give_random_hint();
		clear_all_walkbuttons ();
		if (map_ref.map_data[party.currentmap].am_I_a_multispawned_map){
			party.record_multientry_leaving_as_last_visit(party.currentmap);
		}
		// A target on the current map only moves the party; sequence_detail 0 marks that no map
		// change happens.
		if (themap.teleportpoints[affected_teleportpoint_index].targetmap==party.currentmap){//if it's a same-map teleport...
			sequence_detail=0;//(not changing maps)
			party.posx=themap.teleportpoints[affected_teleportpoint_index].targetx;//but relocating pointer
			party.posy=themap.teleportpoints[affected_teleportpoint_index].targety;
			if (DM.GetComponent<SaveLoadScript>().autosave_eachmap==true){
				SavingPopupPanel.SetActive (true);
				SavingPopupHintLabel.GetComponent<Text>().text=""+Wiki_mgr.give_random_hint();
								going_through_timed_sequence=true;
								sequencetrigger=Time.time+0.1f;
								sequence_instructions="saving_then_mapchange";
			}else{
								going_through_timed_sequence=true;
								sequencetrigger=Time.time+0.05f;
								sequence_instructions="teleporting";
			}
		}else{
			int mapindex=themap.teleportpoints[affected_teleportpoint_index].targetmap;
						sequence_detail=1;//(will change maps normally)
			// The groups of the map left behind go now, before the autosave below, or a load would put them
			// on the new map.
			clearmonstergroups();
			// For a fixed map the party is placed at the teleport target right away, so the
			// autosave below stores the new map and position.
			if (map_ref.is_this_map_a_random_one(mapindex)==false){
				party.posx=themap.teleportpoints[affected_teleportpoint_index].targetx;
				party.posy=themap.teleportpoints[affected_teleportpoint_index].targety;
				party.currentmap=0+mapindex;
				if (DM.GetComponent<SaveLoadScript>().autosave_eachmap==true){
					SavingPopupPanel.SetActive (true);
					SavingPopupHintLabel.GetComponent<Text>().text=""+Wiki_mgr.give_random_hint();
									going_through_timed_sequence=true;
									sequencetrigger=Time.time+0.1f;
									sequence_instructions="saving_then_mapchange";
				}else{
									going_through_timed_sequence=true;
									sequencetrigger=Time.time+0.05f;
									sequence_instructions="teleporting";
				}
			}else{//if you ask for a random map...
				// This call also marks the map as visited, so only the first entry builds a new
				// dungeon and later entries rebuild the visited one.
				bool has_this_random_one_been_visited_before=party.was_random_map_ever_visited_and_then_flip_to_TRUE(mapindex);
				if (has_this_random_one_been_visited_before==true){

					enter_map_instructions="re-build random dungeon visited before";
					if (DM.GetComponent<SaveLoadScript>().autosave_eachmap==true){
						SavingPopupPanel.SetActive (true);
						SavingPopupHintLabel.GetComponent<Text>().text=""+Wiki_mgr.give_random_hint();
										going_through_timed_sequence=true;
										sequencetrigger=Time.time+0.1f;
										sequence_instructions="saving_then_mapchange";
					}else{
										going_through_timed_sequence=true;
										sequencetrigger=Time.time+0.05f;
										sequence_instructions="teleporting";
					}
				}else{
					enter_map_instructions="create random dungeon";
					// The origin map and position are stored here, and this branch has no
					// autosave, unlike the others.
					rdm_map_entered_FROM_mapid=0+party.currentmap;
					rdm_map_entered_FROM_posx=0+party.posx;
					rdm_map_entered_FROM_posy=0+party.posy;
									going_through_timed_sequence=true;
									sequencetrigger=Time.time+0.05f;
									sequence_instructions="teleporting";
				}
				// Both random-map paths leave the position at -1,-1 with currentmap set to the
				// target.
				party.posx=-1;party.posy=-1;
				party.currentmap=0+mapindex;
			}
		}
		// The teleport spell sound plays only when the button reads "TELEPORT"; any other text
		// plays nothing.
		switch (TeleportBtnText.GetComponent<Text>().text){
		case "TELEPORT": Music_mgr.play_spell_sound("teleport");break;
		default: break;
		}
		}else{
			Debug.LogError ("not accepting clicks but TELEPORT was clicked");
		}
	}
	/// <summary>
	/// Sets the fight count to zero and gives each list a fresh empty instance for the next
	/// encounter.
	/// </summary>
	private void clear_fightvariables(){
		fights=0;
		index_of_mgroups_to_remove_and_undraw=new List <int> ();
		fightparticipants_mgrouptypeindex=new List <int> ();
		fightparticipants_spawnerorigin=new List <int> ();
		fightlocation_tiles=new List <TileInfo> ();
	}
	private void highlight_attackers_and_commence_fight(){
		Music_mgr.play_encounter_sound();
		// Ascending order lets grow_fightlabel_then_call_fight remove groups from the highest
		// index down, so removing one never shifts the indices still waiting.
		index_of_mgroups_to_remove_and_undraw.Sort();//(weirdly for using the list later, but fine)
		fightpopupcounter=1;
		grow_fightlabel_then_call_fight ();
		waiting_for_fightcommencement=true;
		FightPopupPanel.SetActive(true);
	}
		/// <summary>
		/// Each call raises fightpopupcounter from its start of 1 and scales the four labels by
		/// 0.05*min(25,counter), e.g. 0.5 at 10 and a cap of 1.25 from 25. Once past 40 it removes
		/// the fighting groups and loads the fight scene.
		/// </summary>
		private void grow_fightlabel_then_call_fight(){
			if (fightpopupcounter>40){
				waiting_for_fightcommencement=false;
				for (int j=index_of_mgroups_to_remove_and_undraw.Count-1;j>-1;j--){
					undraw_monstergroup(index_of_mgroups_to_remove_and_undraw[j]);
					remove_mgroup(index_of_mgroups_to_remove_and_undraw[j]);
				}
				if (waiting_for_crosshair_removal==true){
					waiting_for_crosshair_removal=false;
					clear_crosshair ();
				}
				SceneMgr.GetComponent<SceneManagement>().go_to_fightscene (fightparticipants_mgrouptypeindex,fightparticipants_spawnerorigin,themap.map_allows_for_sp_regen);
			}else{
				fightpopupcounter++;
				float sizing=0.05f*Mathf.Min(25,fightpopupcounter);//increasing to maximum size after 25
				for (int i=0;i<4;i++){
					FightLabels[i].transform.localScale=new Vector3(sizing,sizing,sizing);
				}
				// The next growth step is due 0.02 seconds later.
				fightwait_next_step=Time.time+0.02f;
			}
		}

	public void execute_questtriggered_mapchanges (){
		// An impact is applied only if every quest in all six requirement lists has the needed
		// status; empty lists add no condition.
		for (int i=0;i<themap.impacts_on_mapentry.Count;i++){
			MapClass.mapentry_impact data_entries=themap.impacts_on_mapentry[i];
			bool do_the_mod=true;
					List<int> req1=data_entries.quests_that_are_requirements_to_be_ungiven;
						for (int j=0;j<req1.Count;j++){if (!party.what_is_queststatus(req1[j]).Equals("unknown")){do_the_mod=false;}}
						List<int> req2=data_entries.quests_that_are_requirements_to_be_open;
						for (int j=0;j<req2.Count;j++){if (!party.what_is_queststatus(req2[j]).Equals("open")){do_the_mod=false;}}
						List<int> req3=data_entries.quests_that_are_requirements_to_be_completed_but_unrewarded;
						for (int j=0;j<req3.Count;j++){if (!party.what_is_queststatus(req3[j]).Equals("fulfilled")){do_the_mod=false;}}
						List<int> req4=data_entries.quests_that_are_requirements_to_be_rewarded;
						for (int j=0;j<req4.Count;j++){if (!party.what_is_queststatus(req4[j]).Equals("rewarded")){do_the_mod=false;}}
						List<int> req5=data_entries.quests_that_are_requirements_to_be_UNrewarded;
						// "UNrewarded" accepts both "open" and "fulfilled".
						for (int j=0;j<req5.Count;j++){if (!party.what_is_queststatus(req5[j]).Equals("open") &&!party.what_is_queststatus(req5[j]).Equals("fulfilled")){do_the_mod=false;}}
						List<int> req6=data_entries.quests_that_are_requirements_to_be_completed_or_rewarded;
						for (int j=0;j<req6.Count;j++){if (!(party.what_is_queststatus(req6[j]).Equals("rewarded") || party.what_is_queststatus(req6[j]).Equals("fulfilled")) ){do_the_mod=false;}}
				if (do_the_mod==true){
								// Rewards are applied first, then completions, then new quests, in
								// that order.
								for (int j=0;j<data_entries.quests_this_rewards.Count;j++){
										List<int> rewards=quest_ref.what_is_gold_and_exp_gain_from_quest_reward (data_entries.quests_this_rewards[j]);
									party.update_quest_as_rewarded (data_entries.quests_this_rewards[j],rewards[0],rewards[1],DM.GetComponent<SaveLoadScript>().difficulty);
								}
								for (int j=0;j<data_entries.quests_this_completes.Count;j++){
									party.update_quest_as_fulfilled (data_entries.quests_this_completes[j],false);
								}
								for (int j=0;j<data_entries.quests_this_starts.Count;j++){
									party.register_new_quest_and_timestamp(data_entries.quests_this_starts[j]);
								}
								if (data_entries.deactivate_spawners==true){
									for (int j=0;j<data_entries.deactivate_what_spawners.Count;j++){
										int affected_spawner=data_entries.deactivate_what_spawners[j];//for readability
										// An index beyond the map's spawners only logs a warning.
										// Otherwise the spawner's count is raised to its maximum
										// so it stops spawning, and one already at its maximum is
										// left alone.
										if (themap.monsterspawners.Count>affected_spawner){ 
											int this_spawncount=what_is_spawncount (party.currentmap,affected_spawner);//both should be zero, or at least equal, but still sleep safety
											if (this_spawncount<themap.monsterspawners[affected_spawner].maxever_spawnedgroups){
												party.override_spawnergroupkill (affected_spawner,themap.monsterspawners[affected_spawner].maxever_spawnedgroups);
												Debug.Log ("spawner "+affected_spawner+" deactivated by setting spawned_yet to "+themap.monsterspawners[affected_spawner].maxever_spawnedgroups);
											}
										}else{
											Debug.LogWarning ("deactivating more spawners than present: #"+affected_spawner);
										}
									}
								}
								if (data_entries.changes_tiles==true){
									for (int j=0;j<data_entries.tiles_it_removes.Count;j++){
										// Tile removal strings are "layer x y" joined by 'x'; the
										// first field is the layer and goes as DeleteTile's second
										// argument.
										string[] tileremovedata=data_entries.tiles_it_removes[j].Split ('x');
										int fx=0,fy=0,fz=0;
										// Each & here is non-short-circuit, so every TryParse runs
										// even after one has failed.
										if (int.TryParse (tileremovedata[0],out fx)&int.TryParse (tileremovedata[1],out fy)&int.TryParse (tileremovedata[2],out fz)){
											Tile.DeleteTile(new Int2(fy,fz),fx);
										}else{
											Debug.LogError ("un-parseable tile_remove data in mapentryimpact: "+data_entries.tiles_it_removes[j]);
										}
									}
									for (int j=0;j<data_entries.tiles_it_sets.Count;j++){
										string[] tilesetdata=data_entries.tiles_it_sets[j].Split ('x');
										int fx=0,fy=0,fz=0,fa=0,fb=0;
										// Tile set strings have five 'x'-separated fields: layer,
										// x, y, set and tile id.
										if (int.TryParse (tilesetdata[0],out fx)&int.TryParse (tilesetdata[1],out fy)&int.TryParse (tilesetdata[2],out fz)
											&int.TryParse (tilesetdata[3],out fa)&int.TryParse (tilesetdata[4],out fb)){
											Tile.SetTile(new Int2(fy,fz),fx,new TileInfo(fa,fb));
											// For set 10 each tile id range maps to a trigger
											// number counted from 1; e.g. id 0 gives 1, id 25
											// gives 6, id 65 gives 6. An id outside every range
											// leaves trigger 0 and only logs an error.
											if (fa==10){//set NEW TRIGGER
												int trigger=0;
												if (fb>-1 && fb<12){trigger=fb+1;}
												if (fb>19 && fb<32){trigger=fb-19;}
												if (fb>39 && fb<52){trigger=fb-39;}
												if (fb>59 && fb<84){trigger=fb-59;}
												if (fb>99 && fb<108){trigger=fb-99;}
												if (fb>119 && fb<127){trigger=fb-119;}
												if (fb>139 && fb<144){trigger=fb-139;}
												if (fb>159 && fb<172){trigger=fb-159;}
												if (fb>179 && fb<186){trigger=fb-179;}
												if (trigger>0){
													Tile.SetTrigger(new Int2(fy,fz),fx,trigger);
												}else{
													Debug.LogError("dynamically set tile from system set #10, tileid "+fb+" but not within the expected ranges, so could not set trigger.");
												}
											}
										}else{
											Debug.LogError ("un-parseable tile_set data in mapentryimpact: "+data_entries.tiles_it_sets[j]);
										}
									}
								}
								if (data_entries.removes_teleportpoints==true){
									for (int j=0;j<data_entries.teleports_it_removes.Count;j++){
										// Teleport removal strings are "x@y", and every teleport
										// point at that position is removed, walking backwards so
										// RemoveAt keeps the remaining indices valid.
										string[] teleportremovedata=data_entries.teleports_it_removes[j].Split ('@');
										int zx=100,zy=100;
										if (int.TryParse (teleportremovedata[0],out zx)&int.TryParse (teleportremovedata[1],out zy)){
											for (int k=themap.teleportpoints.Count-1;k>-1;k--){
												if (themap.teleportpoints[k].posx==zx & themap.teleportpoints[k].posy==zy){
													themap.teleportpoints.RemoveAt (k);
												}
											}
										}else{
											Debug.LogError ("un-parseable remove_tp data in mapentryimpact: "+data_entries.teleports_it_removes[j]);
										}
									}
								}
								if (data_entries.adds_teleportpoints==true){
									for (int j=0;j<data_entries.teleports_it_adds.Count;j++){
										string[] teleportadddata=data_entries.teleports_it_adds[j].Split ('@');
										int zx=100,zy=100,za=100,zb=100,zc=0;
										//posx+@+posy+@+_destroyonuninterest(false/true)+@+_description+@+_targetmap+@+_targetx+@+_targety
										if (int.TryParse (teleportadddata[0],out zx)&int.TryParse (teleportadddata[1],out zy) & (teleportadddata[2].ToUpper().Equals("FALSE") || teleportadddata[2].ToUpper().Equals("TRUE")) &int.TryParse (teleportadddata[4],out za)&int.TryParse (teleportadddata[5],out zb)&int.TryParse (teleportadddata[6],out zc)){
											themap.teleportpoints.Add (new TeleportpointClass(zx,zy,teleportadddata[2].ToUpper().Equals("TRUE"),""+teleportadddata[3],za,zb,zc));
										}else{
											Debug.LogError ("un-parseable add_tp data in mapentryimpact: "+data_entries.teleports_it_adds[j]);
										}
									}
								}
								if (data_entries.adds_lightsources==true){
									for (int j=0;j<data_entries.lightsources_it_adds.Count;j++){
										// Light strings are three 'x'-separated integers, passed
										// in order to LightsourceClass.
										string[] lightadddata=data_entries.lightsources_it_adds[j].Split ('x');
										int zx=0,zy=0,za=0;
										if (int.TryParse (lightadddata[0],out zx)&int.TryParse (lightadddata[1],out zy)&int.TryParse (lightadddata[2],out za)){
											themap.lightsources.Add(new LightsourceClass (zx,zy,za));
										}else{
											Debug.LogError ("un-parseable add_light data in mapentryimpact: "+data_entries.lightsources_it_adds[j]);
										}
									}
								}
				}
			}
		}
}
