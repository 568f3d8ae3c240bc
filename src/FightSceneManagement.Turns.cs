/*
 * Runs the turn loop and the end-of-fight flow for a party of six against spawned monsters.
 * fightturn looks first for a monster whose timer is below 1, then for a living player whose timer
 * is below 1. If neither is ready, it advances every timer, spell effect and regeneration instead.
 * Every branch ends by setting waiting_for_what, waiting_timertrigger and waiting_on_timer, so the
 * next step runs after a short delay. The declare_ methods apply XP penalties and schedule a
 * result step, and the matching execute_ methods fill the result panel and play sounds when that
 * step fires. The calculator object holds the shared fight state: per-slot status strings
 * ("alive", "fled", "dead"), the monster list, the active monster IDs and the active fight spells.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SpriteTile;
using System;

//this script controls all fights

public partial class FightSceneManagement : ManagersThatResizeStuff {

	// script functions
	/////////////////////////////////////
	
	
	//these functions are executed from fightturn, which is called at the end of player actions.
	
	
	//fight run-off
	/////////////////////////////////////	
	
	void declare_fled()
	{
		// Clears any pending timed step first, so nothing scheduled earlier can fire before the
		// "end_fled" step set at the end of this method.
		waiting_on_timer = false;
		hide_playeractionchoices();
		
		Debug.Log("YOU FLED!");
		//player XP
		for(int f = 0; f < 6; f++)
		{
			// Fled members lose 3% of the experience needed for their next level, and all others
			// lose 10%. Example: if 500 is needed, a fled member loses 500*3/100 = 15 and the
			// others lose 50. Integer division truncates, so with 20 needed a fled member loses 0.
			if(calculator.fight_playerdata[f].status.Equals("fled"))
			{
				int lossfactor = 3;
				int lostexp = players[f].what_exp_needed_for_next_level(0, difficulty) * lossfactor / 100;
				players[f].lose_exp(lostexp);
			}
			else{  //alive or dead
				int lossfactor = 10;
				int lostexp = players[f].what_exp_needed_for_next_level(0, difficulty) * lossfactor / 100;
				players[f].lose_exp(lostexp);
			}
		}
		
		
		// The fled result screen is built by execute_fled once this one-second timer fires.
		waiting_for_what = "end_fled";
		waiting_timertrigger = Time.time + 1f;
		waiting_on_timer = true;
	}
	
	
	
	void declare_loss()
	{
		waiting_on_timer = false;
		
		// A loss in which at least one member fled is handled as a flight, so the flight penalties
		// and the fled screen replace the defeat ones.
		bool someonefled = false;
		for(int f = 0; f < 6; f++)
		{
			if(calculator.fight_playerdata[f].status.Equals("fled")) {someonefled = true;}
		}
		
		if(someonefled)
		{
			fightoutcome = "fled";
			declare_fled();
		}
		else
		{
			hide_playeractionchoices();
			Debug.Log("YOU WERE DEFEATED!");
			//player HP/SP as well as XP
			for(int f = 0; f < 6; f++)
			{
				// Int Random.Range excludes its upper bound, so HP comes back as 70 to 84 percent
				// of max. Example: plhpmax 200 with a roll of 70 gives 140.
				players[f].plhp = players[f].plhpmax * UnityEngine.Random.Range(70,85) / 100;
				// Random.Range(6,10) returns 6 to 9 here, so with plspmax 90 the restored SP lies
				// between 90/9 = 10 and 90/6 = 15.
				players[f].plsp = 0 + players[f].plspmax / UnityEngine.Random.Range(6,10);  //spmax/6 + up to spmax/10,    hence between spmax/10 and spmax/6
				int lossfactor = 10;
				int lostexp = players[f].what_exp_needed_for_next_level(0, difficulty) * lossfactor / 100;
				players[f].lose_exp(lostexp);
			}
			// execute_defeat builds the defeat screen when this timer fires.
			waiting_for_what = "end_defeat";
			waiting_timertrigger = Time.time + 1f;
			waiting_on_timer = true;
		}
	}
	
	
	public void declare_victory()
	{
		// Cancels any pending step before choosing which end step to schedule.
		waiting_on_timer = false;
		
		hide_playeractionchoices();
		//yay!
		
		if(no_flee == false)
		{
			waiting_for_what = "end_victoryscreen";
			waiting_timertrigger = Time.time + 1f;
			waiting_on_timer = true;
		}
		else
		{  //no_flee is true. we're coming the machinery fight, but we are not fleeing.
			// A no_flee victory on map 58 skips the result screen and goes to the epilogue chain
			// after 1.5 s. Input is switched off first so no player action can begin during the
			// wait. On any other map it falls back to the normal victory screen with a warning.
			if(party.currentmap == 58)
			{
				accepting_player_input = false;
				waiting_for_what = "epilogue_prep";
				waiting_timertrigger = Time.time + 1.5f;
				waiting_on_timer = true;
			}
			else
			{
				Debug.LogWarning("no_flee fight but not in map58 chasm like expected. map: " + party.currentmap);
				waiting_for_what = "end_victoryscreen";
				waiting_timertrigger = Time.time + 1f;
				waiting_on_timer = true;
			}
		}
	}
	
	
	void execute_epilogue_prep()
	{
		// The first half of the epilogue chain: it stops the music, starts the fanfare, and
		// schedules the "epilogue" step that execute_epilogue handles.
		Music_mgr.stop_music();
		Music_mgr.play_fanfare_sound();
		waiting_for_what = "epilogue";
		waiting_timertrigger = Time.time + 2.5f; //fanfare is 3s
		waiting_on_timer = true;
	}
	
	void execute_epilogue()
	{
		// Shows the loading panel before asking SceneManagement to switch to the epilogue.
		LoadingPopupPanel.SetActive(true);
		SceneMgr.GetComponent<SceneManagement>().go_to_epilogue();
	}
	
	
	
	
	void execute_victory()
	{
		// Builds the victory screen in order: records spawner kills, splits XP, rolls spellbooks,
		// sets the loot text and buttons, and shows the spell-skill gain texts.
		Music_mgr.stop_music();
		Music_mgr.play_fanfare_sound();
		
		//winning and doing that was hard! and even registering it!
		foreach(int spwn in encounter_spawnerIDs)
		{
			// Each spawner group that took part in this encounter is recorded as killed on the
			// party.
			party.record_spawnergroupkill(spwn);
		}
			
		//make victory screen visible
		FightResultPanel.SetActive(true);
		FightResultContentPanel.SetActive(true);
		FightStatsPanel.SetActive(false);
	
		//distribute exp
		int pointsforthosethatfled = 2;
		// XP is split by weight: 10 for a living member, 2 for a fled one, 0 for the dead. The
		// denominator is the sum of these weights. Example: exp_earned 120 with four alive and two
		// fled gives a denominator of 44, so each living member gets 1200/44 = 27 and each fled
		// one 240/44 = 5.
		int pointsforthosewhoarealive = 10;
		// If every member is dead the denominator stays 0, but the divisions below only run in the
		// alive and fled branches, so they are never reached in that case.
		int denominator = 0;
		for(int f = 0; f < 6; f++)
		{
			//player XP
			if(calculator.fight_playerdata[f].status.Equals("alive"))
			{
				denominator += pointsforthosewhoarealive;
			}
			else if(calculator.fight_playerdata[f].status.Equals("fled"))
			{
				denominator += pointsforthosethatfled;
			}
			else
			{
				//nothing for the dead
			}
		}
		
		for(int f = 0; f < 6; f++)
		{
			//player XP
			int expamount = 0;
			// whathappened holds gain_exp's return value. The display treats 1 as one level gained
			// and any value above 1 as that many levels.
			int whathappened = 0;
			if(calculator.fight_playerdata[f].status.Equals("alive"))
			{
				// Mathf.Max guarantees that a living member gains at least 2 XP and a fled member
				// at least 1, even when the share truncates to 0.
				expamount = Mathf.Max(2, exp_earned*pointsforthosewhoarealive/denominator);
				whathappened = players[f].gain_exp(expamount, difficulty);
			}
			else if(calculator.fight_playerdata[f].status.Equals("fled"))
			{
				expamount = Mathf.Max(1, exp_earned*pointsforthosethatfled/denominator);
				whathappened = players[f].gain_exp(expamount, difficulty);
			}
			else
			{
				//nothing to expgain for the dead
			}
			
			//let's show the results!
			FightResult_playerpics[f].GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[f].plclass, players[f].plpic_index);
			
			// expamount stays 0 only for members who are neither alive nor fled. They show
			// "(DEAD)" if HP is below 1, otherwise how much XP remains until the next level.
			if(expamount == 0)
			{
				FightResult_exptext[f].GetComponent<Text>().text = "NO XP";
				if(players[f].plhp < 1)
				{
					FightResult_leveltext[f].GetComponent<Text>().text = "(DEAD)";
				}
				else
				{
					FightResult_leveltext[f].GetComponent<Text>().text = "(" + players[f].plexpfornextlevel + " MORE TILL NEXT LEVEL)";
				}
				FightResult_gainedleveltext[f].GetComponent<Text>().text = "";
			}
			else
			{
				FightResult_exptext[f].GetComponent<Text>().text = "+" + expamount + " XP";
				
				if(whathappened == 1)
				{
					FightResult_leveltext[f].GetComponent<Text>().text = "";
					FightResult_gainedleveltext[f].GetComponent<Text>().text = "( GAINED A LEVEL ! )";
					// Stats are recalculated for this slot only after at least one level was
					// gained.
					game_data.calculate_playerstats(f);
				}
				else if(whathappened > 1)
				{
					FightResult_leveltext[f].GetComponent<Text>().text = "";
					FightResult_gainedleveltext[f].GetComponent<Text>().text = "( GAINED " + whathappened + " LEVELS !! )";
					game_data.calculate_playerstats(f);
				}
				else
				{
					FightResult_leveltext[f].GetComponent<Text>().text = "(" + players[f].plexpfornextlevel + " MORE TILL NEXT LEVEL)";
					FightResult_gainedleveltext[f].GetComponent<Text>().text = "";
				}
			}
		}
		
		

		
		// An index of -1 means no spellbook is shown. The header, picture and browse buttons stay
		// hidden unless show_spellbook_found fills them in below.
		spellbookshown_index = -1;
		FightResult_bookheader.GetComponent<Text>().text = "";
		FightResult_booktitle.GetComponent<Text>().text = "";
		FightResult_bookpic.SetActive(false);
		FightResult_bookPlusBtn.SetActive(false);
		FightResult_bookMinusBtn.SetActive(false);
		
		//spellbook chance roll, goes before the loot generator that accounts for these
		List<int> chancelist23 = new List<int>();
		// Collects one chance per entry of encounter_monstergroupIDs, in the same order, taken
		// from that monster group's per-ten-thousand minor spellbook chance.
		for(int x = 0; x < encounter_monstergroupIDs.Count; x++)
		{
			chancelist23.Add(mon_ref.monstergroups[ encounter_monstergroupIDs[x] ].in_tenthousand_chance_for_minor_spellbookfind);
		}
		calculator.add_minor_spellbooks(chancelist23);
		//roll and give magic spellbooks
		if(spellbooks_earned.Count > 0)
		{
			// Books are rolled and the first one is displayed only when spellbooks_earned is not
			// empty. next_spellbook and prev_spellbook then page through spellbooks_rolled from
			// index 0.
			spellbookshown_index = 0;
			calculator.roll_and_give_all_spellbooks_found();
			visualiser.show_spellbook_found();
		}
		
		
		FightResultTopText.GetComponent<Text>().text = "YOU ARE VICTORIOUS !";
	
		// With items, the loot button and the just-take toggle are shown. With gold only, or with
		// nothing, only the leave-without-items button is shown.
		if(loot_earned.Count > 0)
		{
			FightResultLootText.GetComponent<Text>().text = "YOU FIND " + gold_earned + " GOLD AND " + loot_earned.Count + " ITEMS.";
			FightResult_LeaveFightNoItemsBtn.SetActive(false);
			FightResult_LeaveFightGetLootBtn.SetActive(true);
			set_justtake_visuals();
		}
		else if(gold_earned > 0)
		{
			FightResultLootText.GetComponent<Text>().text = "YOU FIND " + gold_earned + " GOLD BUT NO ITEMS.";
			FightResult_LeaveFightNoItemsBtn.SetActive(true);
			FightResult_LeaveFightGetLootBtn.SetActive(false);
		}
		else
		{
			FightResultLootText.GetComponent<Text>().text = "YOU FOUND NEITHER GOLD NOR ITEMS.";
			FightResult_LeaveFightNoItemsBtn.SetActive(true);
			FightResult_LeaveFightGetLootBtn.SetActive(false);
		}
		
		// The list is read at indices 0 to 5, one text per party slot, so it must hold at least
		// six entries.
		List<string> texts = calculator.provide_spellskillgainPlusTexts();
		for(int x = 0; x < 6; x++)
		{
			FightResult_gainedspellskilltext[x].GetComponent<Text>().text = texts[x];
		}
	}
	
	
	void set_justtake_visuals()
	{
		// Mirrors party.just_take_items_after_fight in the leave button's label. Only the toggle
		// that switches to the other state is shown.
		if(party.just_take_items_after_fight)
		{
			FightResult_LeaveFight_items_btn_text.GetComponent<Text>().text = "TAKE ALL AND LEAVE";
			FightResult_JustTakeDisableBtn.SetActive(true);
			FightResult_JustTakeEnableBtn.SetActive(false);
		}
		else
		{
			FightResult_LeaveFight_items_btn_text.GetComponent<Text>().text = "CHECK ITEMS";
			FightResult_JustTakeDisableBtn.SetActive(false);
			FightResult_JustTakeEnableBtn.SetActive(true);
		}
	}
	/// <summary>
	/// The two click handlers flip the party flag and then refresh the buttons, so the label always
	/// matches the stored setting.
	/// </summary>
	public void JustTake_enable_click()
	{
		party.just_take_items_after_fight = true;
		set_justtake_visuals();
	}
	public void JustTake_disable_click()
	{
		party.just_take_items_after_fight = false;
		set_justtake_visuals();
	}
	
	
	void execute_fled()
	{
		// Fills the result panel for a flight. Every slot shows NO XP, no spellbook, no loot, and
		// only the leave-without-items button.
		Music_mgr.stop_music();
		
		//make fled screen visible
		FightResultPanel.SetActive(true);
		FightResultContentPanel.SetActive(true);
		FightStatsPanel.SetActive(false);
		
		//determine exp
		int pointsforthosethatfled = 2;
		int pointsforthosewhoarealive = 10;
		int denominator = 0;
		for(int f = 0; f < 6; f++)
		{
			//player XP
			if(calculator.fight_playerdata[f].status.Equals("alive"))
			{
				denominator += pointsforthosewhoarealive;
			}
			else if(calculator.fight_playerdata[f].status.Equals("fled"))
			{
				denominator += pointsforthosethatfled;
			}
		}
		
		
		for(int f = 0; f < 6; f++)
		{
			//player XP
			FightResult_playerpics[f].GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[f].plclass, players[f].plpic_index);
			FightResult_gainedleveltext[f].GetComponent<Text>().text = "";
			
			// Only the "fled" status gets the FLED label. Every other status falls through to the
			// DEAD label.
			if(calculator.fight_playerdata[f].status.Equals("fled"))
			{
				FightResult_exptext[f].GetComponent<Text>().text = "NO XP";
				FightResult_leveltext[f].GetComponent<Text>().text = "(FLED)";
			}
			else
			{
				FightResult_exptext[f].GetComponent<Text>().text = "NO XP";
				FightResult_leveltext[f].GetComponent<Text>().text = "(DEAD)";
			}
		}
		
		
		//SPELLBOOKS: show none
		spellbookshown_index = -1;
		FightResult_bookheader.GetComponent<Text>().text = "";
		FightResult_booktitle.GetComponent<Text>().text = "";
		FightResult_bookpic.SetActive(false);
		FightResult_bookPlusBtn.SetActive(false);
		FightResult_bookMinusBtn.SetActive(false);
			
		FightResultTopText.GetComponent<Text>().text = "YOU FLED THE BATTLE.";
		FightResultLootText.GetComponent<Text>().text = "";
		FightResult_LeaveFightNoItemsBtn.SetActive(true);
		FightResult_LeaveFightGetLootBtn.SetActive(false);
		
		List<string> texts = calculator.provide_spellskillgainPlusTexts();
		for(int x = 0; x < 6; x++)
		{
			FightResult_gainedspellskilltext[x].GetComponent<Text>().text = texts[x];
		}
		// The game-over sound is played for a flight as well as for a defeat.
		Music_mgr.play_gameover_sound();
	}
	
	
	void execute_defeat()
	{
		// Fills the defeat panel like execute_fled, then moves the party through
		// remember_circumstances_of_death before showing the skill gain texts.
		Music_mgr.stop_music();
		
		//make defeat screen visible
		FightResultPanel.SetActive(true);
		FightResultContentPanel.SetActive(true);
		FightStatsPanel.SetActive(false);
		
		//determine exp
		int pointsforthosethatfled = 2;
		int pointsforthosewhoarealive = 10;
		int denominator = 0;
		for(int f = 0; f < 6; f++)
		{
			//player XP
			if(calculator.fight_playerdata[f].status.Equals("alive"))
			{
				denominator += pointsforthosewhoarealive;
			}
			else if(calculator.fight_playerdata[f].status.Equals("fled"))
			{
				denominator += pointsforthosethatfled;
			}
		}
		
		
		for(int f = 0; f < 6; f++)
		{
			//player XP
			FightResult_playerpics[f].GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[f].plclass, players[f].plpic_index);
			FightResult_gainedleveltext[f].GetComponent<Text>().text = "";
			
			if(calculator.fight_playerdata[f].status.Equals("fled"))
			{
				FightResult_exptext[f].GetComponent<Text>().text = "NO XP";
				FightResult_leveltext[f].GetComponent<Text>().text = "(FLED)";
			}
			else
			{
				FightResult_exptext[f].GetComponent<Text>().text = "NO XP";
				FightResult_leveltext[f].GetComponent<Text>().text = "(DEAD)";
			}
		}
		
		//SPELLBOOKS: show none
		spellbookshown_index = -1;
		FightResult_bookheader.GetComponent<Text>().text = "";
		FightResult_booktitle.GetComponent<Text>().text = "";
		FightResult_bookpic.SetActive(false);
		FightResult_bookPlusBtn.SetActive(false);
		FightResult_bookMinusBtn.SetActive(false);
		
		
		FightResultTopText.GetComponent<Text>().text = "YOU WERE DEFEATED. YOU LOST SOME EXPERIENCE.";
		FightResultLootText.GetComponent<Text>().text = "YOUR CONSCIOUSNESS FADES...";
		FightResult_LeaveFightNoItemsBtn.SetActive(true);
		FightResult_LeaveFightGetLootBtn.SetActive(false);
		Music_mgr.play_gameover_sound();

		remember_circumstances_of_death();

		List<string> texts = calculator.provide_spellskillgainPlusTexts();
		for(int x = 0; x < 6; x++)
		{
			FightResult_gainedspellskilltext[x].GetComponent<Text>().text = texts[x];
		}
	}
	
	void remember_circumstances_of_death()
	{
		// Passes whether the party died on map 20 and whether on map 27. It then shows the world
		// death message and moves the party to map 2, tile 92,112, named SHELTER, so play resumes
		// there.
		party.register_circumstances_of_partydeath( (party.currentmap == 20), (party.currentmap == 27) );
		WorldMgr.GetComponent<WorldInput>().display_death_message();
		party.posx = 92;
		party.posy = 112;
		party.currentmap = 2;
		party.placename = "SHELTER";
	}
	
	
	public void next_spellbook()
	{
		// The next index must exist in spellbooks_rolled. With a count of 2, index 0 moves to 1.
		// At index 1 the test 2 > 2 fails and an error is logged instead.
		if(spellbooks_rolled.Count > spellbookshown_index + 1) //+1 needed, e.g. index 0 and count is 2 for 2 custombooks
		{
			spellbookshown_index++;
			visualiser.show_spellbook_found();
		}
		else
		{
			Debug.LogError("spellbook + should not have been visible, yet click occured");
		}
	}
	
	public void prev_spellbook()
	{
		// Index 0 is the first book, so it cannot move further back.
		if( spellbookshown_index > 0 )
		{
			spellbookshown_index--;
			visualiser.show_spellbook_found();
		}
		else
		{
			Debug.LogError("spellbook - should not have been visible, yet click occured");
		}
	}
	
	
	
	
	//MESSAGE FIELDS
	/////////////////////////////////////
	
	public void add_message_just_to_fightlog(string message)
	{
		// Adds the message to the fight log only, with nothing shown on screen.
		fightlogtext.Add(message);
	}
	
	public void show_message_short_retainer(string message)
	{
		// The latest message is kept in messagetext and always logged. It is shown on screen only
		// when fight_messages_wanted is set, fading after fight_messages_fadetime in the top or
		// bottom field depending on message_at_top.
		messagetext = message;
		fightlogtext.Add(message);
		
		if(fight_messages_wanted)
		{
			if(message_at_top)
			{
				FightmessageChoice_TopText.GetComponent<TextFlashing>().show_text_and_start_fading(message, fight_messages_fadetime);
			}
			else
			{
				FightmessageChoice_BottomText.GetComponent<TextFlashing>().show_text_and_start_fading(message, fight_messages_fadetime);
			}
		}
	}
	
	
	
	//FIGHTINGENGINE
	/////////////////////////////////////
	
	public void fightturn()
	{
		// Because this is always true, the test below counts a living member unless that member
		// has auto activated and a main tactic of "passive".
		bool someoneispassive = true;
		
		// Safeguard: with no active monsters left, victory is declared here, and the return stops
		// the turn.
		if(calculator.active_monsters_and_their_ID.Count < 1)
		{
			fightoutcome = "victory"; //in exit button this is reacted upon
			Debug.LogWarning("using safeguard fightturn check to declare victory");
			declare_victory();
			return;
		}

		
		// A turn only runs while fightoutcome is "fight"; for any other outcome this call does
		// nothing.
		if(fightoutcome.Equals("fight"))
		{
			// Input is switched off and the acting player cleared before the next actor is chosen.
			// pl_acts turns input back on only for a manual action.
			accepting_player_input = false;
			abortbutton_showing = false;
			playeracting = -1;
			hide_playeractionchoices();
			
			if(fight_messages_wanted)
			{
				visualiser.determine_right_fightmessagefield();
			}
			
		  /////////////////		
		  //time-select
		  /////////////////
		  
			int choosenmonstertotakeaction = -1;
			int factorUPmonstertime = 0;
			
		  	
		  	//count for balance
		  	int num_of_entities_that_might_take_action = 0;
		  	// This count only changes the delay before a monster acts. It includes living
		  	// non-passive players plus every active monster.
		  	for(int pl=0;pl<6;pl++)
			{
				if(calculator.fight_playerdata[pl].status.Equals("alive")
				& !(players[pl].plautoactivated == someoneispassive & players[pl].plautomatic_main_tactic.Equals("passive")) )
				{
					num_of_entities_that_might_take_action ++;
				}
			}
			//monsters:
			num_of_entities_that_might_take_action += calculator.active_monsters_and_their_ID.Count;
			
			if(num_of_entities_that_might_take_action < 1) {Debug.Log("everyone is dead or passive ...");}
		  
		  
		  	//let's scout:
			for(int t = calculator.active_monsters_and_their_ID.Count - 1; t > -1; t--)
			{
				int monid = calculator.active_monsters_and_their_ID[t];
				factorUPmonstertime = calculator.all_monsters[monid].monstertimer;
				if(factorUPmonstertime < 1){choosenmonstertotakeaction = monid;}
			}
			
			
			if(choosenmonstertotakeaction > -1) //found one!
			{
				//sleep fightspeed step length
				float fightdashnorm = 0.13f - 0.01f * fightspeedstep;
				// The base delay is 0.13 - 0.01*fightspeedstep seconds, scaled by (5+n)/10 when
				// fewer than 5 entities can act. Example: fightspeedstep 3 gives 0.10 s, and with
				// 2 actors 0.07 s. Back-to-back monster actions then multiply it by 0.8, down to
				// at least 0.02 s.
				if(num_of_entities_that_might_take_action < 5){fightdashnorm = fightdashnorm * (5 + num_of_entities_that_might_take_action)/10f;}
				
				if(last_action_was_already_a_mon_action)
				{
					fightdashnorm = Mathf.Max(0.02f, fightdashnorm*0.8f);  //since we're repeating a monsteraction, it's fair to be faster
				}
				// Stays true until a player is chosen, so only repeated monster actions get the
				// shorter delay.
				last_action_was_already_a_mon_action = true;
				
				waiting_on_timer = true;
				waiting_timertrigger = Time.time + fightdashnorm;
				waiting_for_what = "mon_acts";
				// For "mon_acts" this is the monster's index in all_monsters; for "pl_acts" it is
				// the player slot.
				waiting_for_actor_ID = choosenmonstertotakeaction;
			}
		  	else
			{ //let's check players
								
				int a_player_is_acting_because_we_found_him = -1;	
				int player_timer = 100;
				
				// The player scan runs upwards, so the highest living slot with a timer below 1 is
				// chosen. Dead and fled members are skipped.
				for(int pl=0;pl<6;pl++)
				{
					if(calculator.fight_playerdata[pl].status.Equals("alive"))
					{
						player_timer = calculator.fight_playerdata[pl].playertimer;
						if(player_timer < 1){a_player_is_acting_because_we_found_him = 0 + pl;}
					}
				}
				
				
				if(a_player_is_acting_because_we_found_him > -1)
				{
					last_action_was_already_a_mon_action = false;
					
					float fightdashnorm = 0.13f - 0.01f * fightspeedstep;
					waiting_on_timer = true;
					waiting_timertrigger = Time.time + fightdashnorm;
					waiting_for_what = "pl_acts";
					waiting_for_actor_ID = a_player_is_acting_because_we_found_him;
				}
				else
				{
					//nobody is acting, fight round continues, but this type of step is always regaining and affliction effects:
					
					
					//add for tweaking purpose:
					fightroundcounter += fightspeedstep;
					
					// Order of the idle step: entity timers and recharges first, then fight spell
					// timers, then monster effects, which can kill the last monster and win, then
					// player effects, where false means defeat, then regeneration. The early
					// returns skip regeneration and the next scheduled step.
					progress_timer_and_recharges_of_all_entities();
					progress_fightspell_timers();
					
					bool analyse_mon = calculator.progress_monstereffects();
					if(analyse_mon && calculator.active_monsters_and_their_ID.Count < 1)
					{
						fightoutcome = "victory";
						declare_victory();
						return;
					}
					bool analyse_pl = calculator.progress_playereffects();
					if(analyse_pl == false)
					{
						fightoutcome = "defeat";
						Debug.Log("declare_loss flag 2.");
						declare_loss();
						return;
					}
					
					// Only the player slots and monster IDs returned as changed by regeneration
					// are redrawn.
					List<int> playershealed = calculator.regenerate_hpsp_for_players(fightspeedstep, map_allows_for_sp_regen);
					for(int i = 0; i < playershealed.Count; i++)
					{
						update_playerdisplay(playershealed[i]);
					}
					List<int> monstershealed = calculator.regenerate_hpsp_for_monsters(fightspeedstep);
					for(int i = 0; i < monstershealed.Count; i++)
					{
						calculator.update_monsterconditions(monstershealed[i]);
					}
					
					// With nobody ready, fightturn calls itself again after 0.02 s through the
					// timer. It keeps looping this way until some timer falls below 1 or the fight
					// ends.
					float fightdashnorm = 0.02f;
					waiting_on_timer = true;
					waiting_timertrigger = Time.time + fightdashnorm;
					waiting_for_what = "fightturn";
					waiting_for_actor_ID = -1;
				}
			}
		}
	}
	
	
	
	
	//VISUAL FUNCTIONS FOR FIGHTS
	/////////////////////////////////////
	
	//visual stuff put here because the old takespellclass connects things to spelllevels and can access those from parties etc. 
	//the new takespellclass only passes the key, and key can then either be a takespellclass key or a fightspells key
	
	public void show_fire_hit_to_player(int pl)
	{
		// Fire particles are placed at the player's fight-grid position kept in fight_playerdata.
		visualiser.show_particles_fire_immediate(calculator.fight_playerdata[pl].posx, calculator.fight_playerdata[pl].posy);
	}
	
	public void show_magic_hit_to_player(int pl)
	{
	}
	
	
	public void show_fire_hit_to_monster(int mid)
	{
		visualiser.show_particles_fire_immediate(calculator.all_monsters[mid].posx, calculator.all_monsters[mid].posy);
	}
	
	public void show_magic_hit_to_monster(int mid)
	{
	}
	
	// PLAYER & MONSTER COMBAT FUNCTIONS
	/////////////////////////////////////
	public void process_playerdeath(int pl)
	{
		// Marks the slot dead and zeroes HP and SP. It then counts the death, shows death
		// particles, removes the player's tiles and the spells targeting them, plays the sound,
		// and redraws the monster HP bars.
		calculator.fight_playerdata[pl].status = "dead";
		players[pl].plhp = 0;
		players[pl].plsp = 0;
		
		players[pl].facts_deaths = players[pl].facts_deaths + 1;  //stat
		
		visualiser.show_particles_death(calculator.fight_playerdata[pl].posx, calculator.fight_playerdata[pl].posy);
		remove_player(pl);
		
		Music_mgr.play_fight_sound("playerdeath");
		calculator.update_all_monsterhpbars();   //to remove hp bar remains!
	}
	
	void progress_fightspell_timers()
	{
		//at least one timer must have concluded to update display
		bool something_concluded_so_update = false;

		for(int s = calculator.active_fightspells.Count -1; s > -1; s--)
		{
            // Each active spell loses fightspeedstep from timeleft on every idle step and is
            // removed once it drops below 1. Example: 10 with step 4 becomes 6, then 2, then -2
            // and is removed. The spell display is refreshed once, only if something ended.
            calculator.active_fightspells[s].timeleft = calculator.active_fightspells[s].timeleft - fightspeedstep;
            
            if(calculator.active_fightspells[s].timeleft < 1)
            {
            	//remove fx and info from things
            	remove_fightspell(s);
            	something_concluded_so_update = true;
            }
		}
		
		if(something_concluded_so_update)
		{
		  update_fightspelldisplay();
		}
	}
	
	
	void remove_player(int pl)
	{
		// Undraws the player, then marks every active spell aimed at this player slot as expired
		// and removes it.
		undraw_player(pl);
		update_playerdisplay(pl);
		
		bool something_concluded_so_update = false;
		
		for(int s = 0; s < calculator.active_fightspells.Count; s++)
		{
			fightspellClass curr_entry = calculator.active_fightspells[s];
		
			if(curr_entry.targetgroup.Equals("player") & curr_entry.targetID == pl)
			{
				calculator.active_fightspells[s].timeleft = -1;
				remove_fightspell(s);
				something_concluded_so_update = true;
			}
		}
		if(something_concluded_so_update)
		{
		  update_fightspelldisplay();
		}
	}
	
	
	
	
	void clear_playervisuals(int pl)
	{
		// Uses the player's grid position from fight_playerdata to clear layers 2 to 9 at that
		// tile.
		int i = 0 + calculator.fight_playerdata[pl].posx;
		int j = 0 + calculator.fight_playerdata[pl].posy;
		
		for(int p = 2; p < 10; p++) //from 2 to 9, thus not 0 or 1 (big tile sprit layers), and not 10 (particles fx)
		{
			Tile.DeleteTile(new Int2(i, j), p);
		}
	}
	
	
	
	
	//MONSTERS SPAWN
	/////////////////////////////////////
	
	void register_new_monster(int monsterclassID, bool is_this_a_boss, int location_x, int location_y, bool minion_less_XP)
	{
		// The new entry is built from the monstertypes template. Its ID is its index in
		// all_monsters, which is also added to the active list.
		monsterclass thismon = mon_ref.monstertypes[monsterclassID];
		
		fightmonsterclass entry = new fightmonsterclass();
		entry.still_active = true;
		entry.is_a_boss = is_this_a_boss;
		entry.posx = location_x;
		entry.posy = location_y;
		entry.picid = thismon.picture_id;
		entry.monstertype = monsterclassID;
		entry.minion_for_XP = minion_less_XP;
		entry.last_player_to_hurt_him = -1;  //this is to identify who is responsible for kill, players don't hurt themselves
		
		//time
		int initmon = 0 + thismon.initial_fightstartdelay; 
		// Int Random.Range excludes the upper bound. Example: initial_fightstartdelay 50 gives a
		// start timer from 15 to 102 (range 15 up to 103).
		entry.monstertimer = UnityEngine.Random.Range((int)(initmon*0.3f), (int)(initmon*1.7f) + 18);
		if (deebug_movedecisions) {
			Debug.Log("start time for mon set to " + initmon);
		}

		//entities have a secret schedule, where they use their energy every X rounds. This is so ppl who stop to read message don't get ganked easily. And may be useful also for other stuff later on.
		entry.effectsscheduler = UnityEngine.Random.Range(1, 46); //46 is not included btw, so 1 to 45
		
		//monster bodyconditions
		entry.stunticker = 0;
		entry.stuntype = "none";
		entry.poisonticker = 0;
		entry.bleedeffect = 0;
		entry.coldeffect = 0;
		entry.preferredtarget = -1; //does not use this here
	
		
		//hp/sp
		entry.mc = thismon;
		// The +1 makes hp_max itself reachable. Example: above difficulty 5, difficulty 7
		// multiplies by 130/100, so 40 HP becomes 52.
		entry.hpmax = UnityEngine.Random.Range(thismon.hp_min, thismon.hp_max + 1);
		
		//15% more health per difficulty step above 5
		if(difficulty > 5) {entry.hpmax = entry.hpmax * (100+15*(difficulty-5))/100;}
		
		entry.hp = entry.hpmax;
		entry.hpregen = thismon.hp_regen;
		entry.hpsmallcount = 0;
		entry.spmax = UnityEngine.Random.Range(thismon.sp_min, thismon.sp_max + 1);
		entry.sp = entry.spmax;
		entry.spregen = thismon.sp_regen;
		entry.spsmallcount = 0;
		
		entry.action_rechargetimers = new List<int>();
		for(int b = 0; b < thismon.actions.Count; b++)
		{
			// One starting recharge timer per monster action, drawn from that action's min up to,
			// but not including, its max.
			entry.action_rechargetimers.Add( UnityEngine.Random.Range( entry.mc.actions[b].recharge_start_at_fightcommence_min, entry.mc.actions[b].recharge_start_at_fightcommence_max));
		}
		
		calculator.all_monsters.Add(entry);
		// The entry was just appended, so Count - 1 is its ID.
		calculator.active_monsters_and_their_ID.Add(calculator.all_monsters.Count - 1);
	}
	
	void set_player_acting(int pl)
	{
		// Warns if the previous actor was not cleared, then sets the new one anyway.
		if(playeracting > -1) {Debug.LogWarning("setting playeracting to " + pl + " but it was oddly not -1 before, but " + playeracting);}
		playeracting = pl;
	}
	
	
	
	
	//player management stuff
	/////////////////////////////////////
	
	
	public void auto_Btn_turningOFF(int pl)
	{
		// Turning auto off only changes the flag and the button; the player is asked for input at
		// their next turn.
		players[pl].plautoactivated = false;
		update_auto_Btn(pl);
	}
	
	public void auto_Btn_turningON(int pl)
	{
		bool t = true;
		bool f = false;
		
		players[pl].plautoactivated = true;
		update_auto_Btn(pl);
		
		//if player is in current limbo, go start setting actions!
		if(pl == playeracting & accepting_player_input == t)
		{
			accepting_player_input = f;
			playeracting = -1;
			fightturn();
		}
	}
	
	void pl_acts(int pl)
	{
		bool t = true;
		set_player_acting(pl);
		
		AutoInProgressLabel.GetComponent<Text>().text = "";
		
		string tac = players[pl].plautomatic_main_tactic;
		string intr = players[pl].plautomaticinterrupt;
		bool set_action = true;
		
		bool abort_auto = false;
		
		
		
		targettingtype = "normal";
		targettingnumber = -1;
		targettinglevel = -1;
		
		
		// The action is manual when the tactic is "manual", an interrupt was clicked, or auto is
		// off. An interrupt click also switches this player's auto off and is consumed here.
		if(tac.Equals("manual") | (interruptclicked == t) | (players[pl].plautoactivated == false))
		{
			if(interruptclicked == t)
			{
				interruptclicked = false;
				players[pl].plautoactivated = false;
				update_auto_Btn(pl);
			}
			
			set_action = false;
		}
		else
		{
			if(!(intr.Equals("any never") | intr.Equals("own never")))
			{
				// Abort rules compare percentage HP ratios. Example: with "any HP < 25%" and some
				// member at 20, auto is switched off and a message is shown.
				int hpratio = calculator.playerhpratio(pl);
				int worsthpratio = calculator.lowest_plhpratio();
				
				//autoabortrules
				if(   (intr.Equals("own HP < 50%") & hpratio < 50)
					| (intr.Equals("own HP < 25%") & hpratio < 25) 
					| (intr.Equals("any HP < 50%") & worsthpratio < 50) 
					| (intr.Equals("any HP < 25%") & worsthpratio < 25) )
				{
					abort_auto = true;
					
					
					
					string message = players[pl].playername + "'s auto abort rule was triggered: " + intr;
					show_message_short_retainer(message);
					update_playerdisplay(pl);
				}
			}
		}
		
		
		if(abort_auto)
		{
			players[pl].plautoactivated = false;
			update_auto_Btn(pl);
			set_action = false;
		}
		
		
		
		// Start details are set in both paths, before either the manual choices or the automatic
		// script run.
		set_playeraction_start_details(pl);
		
		
		if(set_action == false)
		{
			// Manual path: highlight the actor, show the choices and targets, and only then accept
			// input.
			interruptclicked = false;
			setactinghighlight(pl);
			show_playeractionchoices_and_targets(pl);
			
			accepting_player_input = true;
		}
		else
		{
			// Automatic path: plauto_script chooses and performs the action for this slot.
			plauto_script.pl_acts_automatically(pl);
		}
	}
	
	
	public bool anyone_attackable()
	{
		bool t = true;
		// True when at least one active clickable tile targets a monster with a reaction
		// containing "attack".
		bool monster_was_attackable = false;
		foreach(KeyValuePair<string, TileClickReaction> entry in clickable_tiles)
		{
			if(entry.Value.active == t & entry.Value.targettype.Equals("monster") & entry.Value.reaction.Contains("attack"))
			{
				monster_was_attackable = true;
			}
		}
		return monster_was_attackable;
	}
	
	
	public void small_wait_for_player(int pl)
	{
		// Delays the player by the larger of 25 and twice fightspeedstep. Example: step 10 adds
		// 25; step 20 adds 40.
		calculator.fight_playerdata[pl].playertimer = calculator.fight_playerdata[pl].playertimer + Mathf.Max(25, fightspeedstep*2);
	}
	
	
	public void clear_clickable_tiles_and_related_graphics()
	{
		foreach(KeyValuePair<string, TileClickReaction> entry in clickable_tiles)
		{
			if(entry.Value.tilelayer_I_am_visible_in > -1)
			{
				// Keys are "x,y" strings. The single & runs both TryParse calls before the tile in
				// the recorded layer is deleted.
				string[] poss = entry.Key.Split(',');
				int clickx = 0;
				int clicky = 0;
				if(Int32.TryParse(poss[0], out clickx) & Int32.TryParse(poss[1], out clicky) )
				{
					Tile.DeleteTile(new Int2(clickx, clicky), entry.Value.tilelayer_I_am_visible_in);
				}
				else
				{
					Debug.LogError("unparseable position in tileclickreaction: " + entry.Key);
				}
			}
		}
		
		// The dictionary and the spell target list are replaced with new empty ones, not cleared
		// in place.
		clickable_tiles = new Dictionary<string, TileClickReaction>();
		whichplayerisavalidspelltarget = new List<int>();
	}
}
