/*
 * Runs a paged options menu, and initiate_my_stuff must run first because it caches the settings
 * object, the music manager, the player list and the picture lookup that every other method reads.
 * show_options then shows one panel from Optionspanels and fills its widgets from settings. It
 * also stores the caller string, so next_options and previous_options can page on in the same
 * mode. Each UI callback writes one value into the shared SaveLoadScript settings or into a shared
 * player record, then redraws the ticks, buttons or text that depend on that value, so the display
 * is read back from what was stored. Pages 7 and 8 edit the party's names, gender, portraits and
 * 5×5 combat start grid, or show a covering panel instead when opened from the main menu. The
 * panels are fitted to a 32-pixel grid, and the party grid is sized to the screen, once each, on
 * first use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OptionsHandler : ManagersThatResizeStuff {

	/// <summary>
	/// DM supplies SaveLoadScript, Gamedata and ImageReferencer, SceneMgr supplies MusicMgr, and
	/// WorldMgr supplies the WorldInput used when the day/night setting changes; all three must be
	/// assigned in the inspector.
	/// </summary>
	public GameObject DM, SceneMgr, WorldMgr;   
	
	[HideInInspector]
	private Gamedata game_data;
   	[HideInInspector]
   	private SaveLoadScript settings;
	[HideInInspector]
	private ImageReferencer pic_ref;
	[HideInInspector]
	private MusicMgr Music_mgr;
	/// <summary>
	/// Refers to Gamedata.player_data, so edits made here to names, pictures, gender and combat
	/// positions go straight into the game's player records; several loops below read entries 0 to
	/// 5, so the list needs at least six players.
	/// </summary>
	[HideInInspector]
	private List<Playerclass> players;    
  
   	/// <summary>
   	/// The order of this list must match the cases in show_options: 0 audio/difficulty/autosave, 1
   	/// battle, 2 in-game style, 3 item destinations, 4 rest, 5 walking, 6 performance, 7 party
   	/// looks, 8 combat positions.
   	/// </summary>
   	public List<GameObject> Optionspanels;
   	public GameObject OptionsPlusBtn;
   	public GameObject OptionsMinusBtn;
   	public GameObject OptionsHeaderText;
	public GameObject MusicSlider;
	public GameObject SoundSlider;
 	public GameObject DifficultySlider;
	public GameObject DifficultyText;
	public GameObject AutoSaveEnableBtn;
	public GameObject AutoSaveDisableBtn;
   	
 	public GameObject FightSpeedSlider;
 	public GameObject FightMessageEnableBtn;            // for max-detailed mode in battle
   	public GameObject FightMessageDisableBtn;
	public GameObject FightMessageFadeSlider;
 	public GameObject FightOngoingDamEnableBtn;            
   	public GameObject FightOngoingDamDisableBtn;
    public GameObject FightMusicSlider;
   	public GameObject FightMusicResultText;
   	public GameObject DayNightNormalTicked;
   	public GameObject DayNightLongTicked;
   	public GameObject DayNightOffTicked;
   	public GameObject NotifySkillResetEnableBtn;
	public GameObject NotifySkillResetDisableBtn;
   	
	public GameObject MapspeedSlider;
   	public GameObject MovestopSlider;
   	public GameObject MovestopText;
   	public GameObject DirBtnSlider;     	
   	public GameObject DirBtnResultText;
   	public GameObject RestPreviousTicked;
   	public GameObject RestSunriseTicked;
   	public GameObject RestSPHPTicked;
   	public GameObject AdjacentActionTicked;
   	public GameObject DungeonRunTicked;
   	public GameObject HiddenDungeonRunTicked;
   	public GameObject MapZoonRestrictionTicked;
   	public GameObject FightParticleSurpressedTicked;
   	public GameObject SlowSaveTicked;
   	public GameObject UnequipInvTicked;
   	public GameObject UnequipStashTicked;
   	public GameObject UnequipWhicheverTicked;
   	public GameObject LootInvTicked;
   	public GameObject LootStashTicked;
   	public GameObject LootWhicheverTicked;
   	public GameObject BuyInvTicked;
   	public GameObject BuyStashTicked;
   	public GameObject BuyWhicheverTicked;
   	
 	/// <summary>
 	/// Covers the portrait and name page when the menu is opened from the main menu, where there is
 	/// no party to edit.
 	/// </summary>
 	public GameObject NeedAPartyPanel_pics;
 	/// <summary>
 	/// Holds the last raw text read in name_changed.
 	/// </summary>
 	public string newname;
	/// <summary>
	/// These per-player lists are indexed 0 to 5 by player number, the same index the click
	/// handlers receive as pl.
	/// </summary>
	public List<GameObject> CandidateNameTextField;
	public List<GameObject> CandidatePic;

	public List<GameObject> FemaleEnableBtn;
	public List<GameObject> FemaleDisableBtn;
	public List<GameObject> ClassPicPlusBtn;
	public List<GameObject> ClassPicMinusBtn;

 	public GameObject NeedAPartyPanel_order;
	public GameObject HoldingPanel_for_partypos;
	/// <summary>
	/// Twenty-five tiles form a 5×5 grid, read row by row from the top; on each tile, child 0 is
	/// the portrait image and child 1 is the selection frame.
	/// </summary>
	public List<GameObject> Partypos_tiles;    //center at index of 12
	/// <summary>
	/// Index of the player picked for moving, or -1 when none is picked; show_partycombat_positions
	/// resets it to -1, and partycombatpos_tile_clicked relies on that reset having run.
	/// </summary>
	private int partypos_playerchosen;
		
	private int current_page_showing;
    /// <summary>
    /// The value "mainmenu" marks a call from outside a game; any other value lets pages 7 and 8
    /// edit the players.
    /// </summary>
    private string where_did_optionsmenu_get_called_from; 
    /// <summary>
    /// These one-shot flags make the grid fitting and the party grid sizing run only once for this
    /// object.
    /// </summary>
    private bool optionspanelsized;
    private bool fightpos_panel_sized;
    
    /// <summary>
    /// difficulty_names is indexed by difficulty minus 1, and dirbtn_interpretations by the
    /// direction-button size.
    /// </summary>
    private List<string> difficulty_names;
    private List<string> dirbtn_interpretations;  
	  
	void Start () {
 		optionspanelsized = false;                   // for screenadjustor
 		fightpos_panel_sized = false;                // for screenadjustor
	}
   
   	/// <summary>
   	/// Must be called before show_options or any callback, because it fills every cached reference
   	/// and both label lists that those methods read.
   	/// </summary>
   	public void initiate_my_stuff() {
   		settings = DM.GetComponent<SaveLoadScript>();    
   		Music_mgr = SceneMgr.GetComponent<MusicMgr>();
		game_data = DM.GetComponent<Gamedata>();
		players = game_data.player_data;
		pic_ref = DM.GetComponent<ImageReferencer>();
		// temporarily activate panels
		for (int i = 0; i < Optionspanels.Count; i++) {  
			Optionspanels[i].SetActive(true);           
		}
		// set all panels to inactive
		for (int i = 0; i < Optionspanels.Count; i++) {  
			Optionspanels[i].SetActive(false);
		}
		// Eight names cover difficulty 1 to 8; show_difficulty_name reads entry difficulty - 1, so
		// the difficulty slider range must stay 1 to 8.
		difficulty_names = create_list("VERY EASY", "EASY", "NORMAL", "HARD", "VERY HARD", "SPARTA", "LOS TIBURON", "SUICIDAL"); 
		// Seven entries cover direction-button sizes 0 to 6; entry 0 is also the text shown when
		// the buttons are off.
		dirbtn_interpretations = create_list("OFF. JUST CLICK WHERE TO GO", "TINY", "TYPICAL FOR TABLET", "MEDIUM", "TYPICAL FOR PHONE", "BIGGER", "MAX"); 
   	       	
  	}
  	
  	// have to setup automatically so positions are optionally able to be changed 
  	private void size_fightpospanel() {
   		// Runs only on the first visit to page 8, so later changes in screen resolution are not
   		// applied.
   		if (!fightpos_panel_sized) {
  			fightpos_panel_sized = true;      
			float minx_partypanel =  0.57600f * Screen.width;  
			float miny_partypanel = 0.71040f * Screen.height;              
			// The panel is made square, with a side equal to the smaller of 95% of each bound
			// minus 10 pixels, truncated. For 1920×1080, the bounds are 1105.92 and 767.232, which
			// give 1040 and 718, so the grid is 718×718.
			float w = Mathf.Min((int) (minx_partypanel * 0.95f - 10f), (int) (miny_partypanel * 0.95f - 10f));  
			RectTransform rectTransform = HoldingPanel_for_partypos.GetComponent<RectTransform>();
			rectTransform.sizeDelta = new Vector2(w, w);
   		}
   	}
  	
   	/// <summary>
   	/// A click selects the player standing on the tile, moves the selected player to an empty tile,
   	/// swaps two players, or clears the selection; clicking an empty tile with nothing selected
   	/// only plays the beep.
   	/// </summary>
   	public void partycombatpos_tile_clicked(int tileno) {
		// This is the inverse of the tile formula in show_partycombat_positions. Tile 3 is row 0,
		// column 3, which gives y = 2 and x = 1; tile 12 gives 0,0, the centre.
		int new_y_pos = 2-(tileno / 5);     // top row is +2, second row is +1, third row is 0 FOR tiles row, fourth row -1, fifth row -2
		int new_x_pos = -2 + (tileno % 5);  // 1st column = -2, 2nd column = -1, 3rd column = 0 for tiles column, 4th column = 1, 5th column = 2
		Music_mgr.play_UIbeep_sound();
		// 1) find out whether occupied      -1 = not occupied -> move, 0 to 5 = occupied by PLAYER -> switch or return
		int is_player_index_at_this_position = -1;
		// If two players shared a cell, the one with the higher index would be found here.
		for (int j = 0; j < 6; j++) {
			if (players[j].fightstartposition_relative_x == new_x_pos & players[j].fightstartposition_relative_y == new_y_pos) {
				is_player_index_at_this_position = 0 + j;
			}
		}
		// 2) move, switch or return - should depend on whether a player has been clicked first
		if (partypos_playerchosen > -1) {      // so player has been chosen
			if (is_player_index_at_this_position == -1) {       // so no player at position -> move
				players[partypos_playerchosen].fightstartposition_relative_x = new_x_pos;
				players[partypos_playerchosen].fightstartposition_relative_y = new_y_pos;
				// The redraw also clears the selection, so each move ends the pick.
				show_partycombat_positions();
			}
			else if (is_player_index_at_this_position == partypos_playerchosen) { // so player clicked, not wanting to change player pos -> return
				partypos_playerchosen = -1;     // none chosen
				// Only this tile's frame needs switching off, because this is the tile where the
				// selection frame was switched on.
				Partypos_tiles[tileno].transform.GetChild(1).gameObject.SetActive(false);           // so chosen pos frame is shut off
			}
			else {     // so player not clicked but switch players; players actually swap position [i  and j]
				// The clicked player takes over the selected player's old cell before the selected
				// player's coordinates are overwritten; doing it in the reverse order would lose
				// that cell.
				players[is_player_index_at_this_position].fightstartposition_relative_x = 0 + players[partypos_playerchosen].fightstartposition_relative_x;
				players[is_player_index_at_this_position].fightstartposition_relative_y = 0 + players[partypos_playerchosen].fightstartposition_relative_y;
				players[partypos_playerchosen].fightstartposition_relative_x = new_x_pos;
				players[partypos_playerchosen].fightstartposition_relative_y = new_y_pos;
				show_partycombat_positions();
			}
		}    
		else if (is_player_index_at_this_position > -1) {         //  switched on player selection, player not chosen first
			partypos_playerchosen = 0 + is_player_index_at_this_position;
			Partypos_tiles[tileno].transform.GetChild(1).gameObject.SetActive(true);
		}
	}
			
   	private void show_partycombat_positions() {
 		// deactivate all
 		for (int k = 0; k < Partypos_tiles.Count; k++) {
 			Partypos_tiles[k].transform.GetChild(0).gameObject.SetActive(false);           // so char picture is shut off
 			Partypos_tiles[k].transform.GetChild(1).gameObject.SetActive(false);           // so chosen pos frame is shut off
 		}
 		partypos_playerchosen = -1;
   		// activate as required
		for (int j = 0; j < 6; j++) {       
			// Maps coordinates back to a tile, with x + 2 as the column and 2 - y as the row from
			// the top. For x = 1 and y = 2, this gives 3 + 0 × 5 = 3. Coordinates must stay within
			// -2..2, or the index falls outside the 25 tiles.
			int tileno = players[j].fightstartposition_relative_x + 2 + (2 - players[j].fightstartposition_relative_y) * 5;
		// show tiles
			Partypos_tiles[tileno].transform.GetChild(0).gameObject.GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[j].plclass, players[j].plpic_index); 
			Partypos_tiles[tileno].transform.GetChild(0).gameObject.SetActive(true);           // so character picture is shown
    	}
   	}
	
   	/// <summary>
   	/// Redraws all six player rows; a male player shows the enable-female button and a female
   	/// player the disable one, so each button offers the other state.
   	/// </summary>
   	private void show_playerpics_and_gender() {
		for (int i = 0; i < 6; i++) {
			CandidatePic[i].GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[i].plclass, players[i].plpic_index);

			CandidateNameTextField[i].GetComponent<InputField>().text = "" + players[i].playername;
			FemaleEnableBtn[i].SetActive(players[i].is_male);
			FemaleDisableBtn[i].SetActive(!players[i].is_male);
			// The portrait index runs from 0 to 5; each arrow button is hidden at its end of the
			// range, and the click handlers check the same bounds again.
			ClassPicMinusBtn[i].SetActive(players[i].plpic_index > 0);
			ClassPicPlusBtn[i].SetActive(players[i].plpic_index < 5);
		}
   	}
   
   	/// <summary>
   	/// pl is the player index 0 to 5; after the change, all six rows are redrawn, not just this
   	/// one.
   	/// </summary>
   	public void ClassPic_Plus_clicked(int pl) {
   		if (players[pl].plpic_index < 5) {
   			players[pl].plpic_index++;
   			show_playerpics_and_gender();
   		}
   	}
   
   	public void ClassPic_Minus_clicked(int pl) {
   		if (players[pl].plpic_index > 0) {
			players[pl].plpic_index--;
			show_playerpics_and_gender();
   		}
   	}
   
   	/// <summary>
   	/// Marks the player female, and the redraw swaps which gender button shows for that row.
   	/// </summary>
   	public void Female_enable_click(int pl) {
  		players[pl].is_male = false;
  		show_playerpics_and_gender();
   	}
   
   	public void Female_disable_click(int pl) {
  		players[pl].is_male = true;
  		show_playerpics_and_gender();
  	}
   
   	/// <summary>
   	/// The field is rewritten in upper case, but the stored name is the text as read. A name of
   	/// zero or one character is not stored, so the player keeps the previous name.
   	/// </summary>
   	public void name_changed(int pl) {
   		newname = CandidateNameTextField[pl].GetComponent<InputField>().text;
		CandidateNameTextField[pl].GetComponent<InputField>().text = newname.ToUpper();
		if (newname.Length > 1) {
			players[pl].playername = "" + newname;
		}
   	}
   	
   	/// <summary>
   	/// The strings set by these three handlers must match the ones compared in show_restoptions.
   	/// </summary>
   	public void set_rest_previous() {
   		settings.chosen_rest_option = "previous";
   		show_restoptions();
   	}
   	
   	public void set_rest_sunrise() {
   		settings.chosen_rest_option = "sunrise";
   		show_restoptions();
   	}
   	
   	public void set_rest_sphp() {
   		settings.chosen_rest_option = "sphp";
   		show_restoptions();
   	}
   	
   	/// <summary>
   	/// Exactly one tick shows when the option holds one of the three strings, and any other value
   	/// shows none; show_itemdestinations and show_daynightbuttons follow the same pattern.
   	/// </summary>
   	private void show_restoptions() {
   		RestPreviousTicked.SetActive(settings.chosen_rest_option.Equals("previous"));
   		RestSunriseTicked.SetActive(settings.chosen_rest_option.Equals("sunrise")); 
   		RestSPHPTicked.SetActive(settings.chosen_rest_option.Equals("sphp"));
   	}
   	
   	/// <summary>
   	/// Each activate/deactivate pair below only flips one boolean setting, then redraws the page
   	/// that shows it.
   	/// </summary>
   	public void deactivate_slowsave() {
   		settings.slow_saving = false;
   		show_performance_options();
   	}
   	
   	public void activate_slowsave() {
   		settings.slow_saving = true;
   		show_performance_options();
   	}
   	
   	public void deactivate_FightParticle_surpression() {
   		settings.fightpatricles_surpressed = false;
   		show_performance_options();
   	}
   	
   	public void activate_FightPatricle_surpression() {
   		settings.fightpatricles_surpressed = true;
   		show_performance_options();
   	}
   	
   	public void deactivate_Mapzoomrestriction() {
   		settings.mapzoom_restricted = false;
   		show_performance_options();
   	}
   	
   	public void activate_Mapzoomrestriction() {
   		settings.mapzoom_restricted = true;
   		show_performance_options();
   	}
   	
   	public void deactivate_adjacent_action() {
   		settings.dir_buttons_work_like_clicks = false;
   		show_advanced_walking_options();
   	}
   	
   	public void activate_adjacent_action() {
   		settings.dir_buttons_work_like_clicks = true;
   		show_advanced_walking_options();
   	}
   	
   	public void deactivate_dungeon_run() {
   		settings.dungeon_run_walkmode = false;
   		show_advanced_walking_options();
   	}
   	
   	public void activate_dungeon_run() {
   		settings.dungeon_run_walkmode = true;
   		show_advanced_walking_options();
   	}
   	
   	public void deactivate_hiddendungeon_run() {
   		settings.hiddendungeon_run_walkmode = false;
   		show_advanced_walking_options();
   	}

   	public void activate_hiddendungeon_run() {
   		settings.hiddendungeon_run_walkmode = true;
   		show_advanced_walking_options();
   	}
   	   	   	   	
   	/// <summary>
   	/// Each tick mirrors its boolean setting directly.
   	/// </summary>
   	private void show_performance_options() {
   		MapZoonRestrictionTicked.SetActive(settings.mapzoom_restricted);
   		FightParticleSurpressedTicked.SetActive(settings.fightpatricles_surpressed);
   		SlowSaveTicked.SetActive(settings.slow_saving);
   	}
   	
   	private void show_advanced_walking_options() {
   		AdjacentActionTicked.SetActive(settings.dir_buttons_work_like_clicks);
   		DungeonRunTicked.SetActive(settings.dungeon_run_walkmode);
   		HiddenDungeonRunTicked.SetActive(settings.hiddendungeon_run_walkmode);
   	}
    
    /// <summary>
    /// Three settings (unequip, take-all loot and buy) each hold "INVENTORY", "STASH" or "WHAT IS
    /// OPEN"; these strings must match the comparisons in show_itemdestinations.
    /// </summary>
    public void set_unequip_inventory() {
    	settings.whereto_itemsunequipped = "INVENTORY";
    	show_itemdestinations();
    }
    
    public void set_unequip_stash() {
    	settings.whereto_itemsunequipped = "STASH";
    	show_itemdestinations();
    }

    public void set_unequip_whichever() {
    	settings.whereto_itemsunequipped = "WHAT IS OPEN";
    	show_itemdestinations();
    }
    
    public void set_loot_inventory() {
    	settings.whereto_loottakeall = "INVENTORY";
    	show_itemdestinations();
    }
    
    public void set_loot_stash() {
    	settings.whereto_loottakeall = "STASH";
    	show_itemdestinations();
    }
    
    public void set_loot_whichever() {
    	settings.whereto_loottakeall = "WHAT IS OPEN";
    	show_itemdestinations();
    }
    
    public void set_buy_inventory() {
    	settings.whereto_itemsbought = "INVENTORY";
    	show_itemdestinations();
    }
    
    public void set_buy_stash() {
    	settings.whereto_itemsbought = "STASH";
    	show_itemdestinations();
    }
    
    public void set_buy_whichever() {
    	settings.whereto_itemsbought = "WHAT IS OPEN";
    	show_itemdestinations();
    }
   
   	private void show_itemdestinations() {
   		UnequipInvTicked.SetActive(settings.whereto_itemsunequipped.Equals("INVENTORY"));
   		UnequipStashTicked.SetActive(settings.whereto_itemsunequipped.Equals("STASH"));
   		UnequipWhicheverTicked.SetActive(settings.whereto_itemsunequipped.Equals("WHAT IS OPEN"));
   		LootInvTicked.SetActive(settings.whereto_loottakeall.Equals("INVENTORY"));
   		LootStashTicked.SetActive(settings.whereto_loottakeall.Equals("STASH"));
   		LootWhicheverTicked.SetActive(settings.whereto_loottakeall.Equals("WHAT IS OPEN"));
   		BuyInvTicked.SetActive(settings.whereto_itemsbought.Equals("INVENTORY"));
   		BuyStashTicked.SetActive(settings.whereto_itemsbought.Equals("STASH"));
   		BuyWhicheverTicked.SetActive(settings.whereto_itemsbought.Equals("WHAT IS OPEN"));
   	}
   
   	/// <summary>
   	/// WorldInput is called after every change to daynightcycle, so that the lighting is reset for
   	/// the new value.
   	/// </summary>
   	private void cater_for_change_in_lightingoption() {
   		WorldMgr.GetComponent<WorldInput>().reset_lighting_options();
   	}
   
   	public void daynight_normal_clicked() {
   		settings.daynightcycle = "normal";
   		cater_for_change_in_lightingoption();
   		show_daynightbuttons();
   	}
   	
   	public void daynight_long_clicked() {
   		settings.daynightcycle = "long";
   		cater_for_change_in_lightingoption();
   		show_daynightbuttons();
   	}
   	
   	public void daynight_off_clicked() {
   		settings.daynightcycle = "off";
   		cater_for_change_in_lightingoption();
   		show_daynightbuttons();
   	}
   
   	private void show_daynightbuttons() {
   		DayNightNormalTicked.SetActive(settings.daynightcycle.Equals("normal"));
   		DayNightLongTicked.SetActive(settings.daynightcycle.Equals("long"));
   		DayNightOffTicked.SetActive(settings.daynightcycle.Equals("off"));
   	}
   	
 
   	public void mapwalkspeed_changed() {
		// The slider value is truncated toward zero into an int, and no label is updated for it.
		settings.stepdelay = (int) MapspeedSlider.GetComponent<Slider>().value;
   	}
   
   	public void movestop_changed() {
		settings.movestopvicinity = (int) MovestopSlider.GetComponent<Slider>().value;
   		show_movestoptext();
   	}
   	
   	private void show_movestoptext() {
   		if (settings.movestopvicinity == 0) {
   			MovestopText.GetComponent<Text>().text = "NEVER";
   		}
   		else {
   			// A value of 3 shows "3 STEPS" with "AWAY" on a second line.
   			MovestopText.GetComponent<Text>().text = "" + settings.movestopvicinity + " STEPS\nAWAY";
   		}   		  			
   	}
   	
   	public void dirbtn_off_clicked() {
   		settings.dirbutton_size = 0;
   		// Moves the slider to 0 as well, so that it agrees with the stored size.
   		DirBtnSlider.GetComponent<Slider>().value = 0f;
   		show_dirbtntext();
   	}
   	
   	
   	public void dirbtnsize_changed() {
   		settings.dirbutton_size = (int) DirBtnSlider.GetComponent<Slider>().value;
   		show_dirbtntext();
   	}
   	
   	private void show_dirbtntext() {
   		if (settings.dirbutton_size == 0) {
   			DirBtnResultText.GetComponent<Text>().text = "" + dirbtn_interpretations[0];
   		}
   		else {
   			// Here dirbutton_size must be 1 to 6 to index the list; a size of 4 shows "SIZE 4
   			// (TYPICAL FOR PHONE)".
   			DirBtnResultText.GetComponent<Text>().text = "SIZE " + settings.dirbutton_size + " (" + dirbtn_interpretations[settings.dirbutton_size] + ")";
   		}
   	}

 	/// <summary>
 	/// Zeroes both the setting and the slider so they agree, then passes the new value to the music
 	/// manager.
 	/// </summary>
 	public void off_music() {
		settings.musicvolume = 0;
		MusicSlider.GetComponent<Slider>().value = 0f;
		Music_mgr.change_musicvolume_to(settings.musicvolume, true);
	}

 	public void off_sound() {
		settings.soundvolume = 0;
		SoundSlider.GetComponent<Slider>().value = 0f;
		Music_mgr.change_soundvolume_to(0);
	}

	public void music_vol_changed() {
		// Stored as ten times the slider value, truncated, so a slider at 0.55 stores 5;
		// show_options divides by 10 to put the value back on the slider.
		settings.musicvolume = (int) (10 * MusicSlider.GetComponent<Slider>().value);
		Music_mgr.change_musicvolume_to(settings.musicvolume, true);
	}

	public void sound_vol_changed() {
		settings.soundvolume = (int) (10 * SoundSlider.GetComponent<Slider>().value);
		Music_mgr.change_soundvolume_to(settings.soundvolume);
		// Any playing sounds are stopped, and the page-turn sound is started, only after the new
		// volume has been passed on.
		Music_mgr.stop_all_sounds();
		Music_mgr.play_turnpage_sound();
	}

   	/// <summary>
   	/// The slider value is truncated to an int and stored; nothing else is refreshed.
   	/// </summary>
   	public void fightspeed_changed() {
   		settings.fightspeed = (int) FightSpeedSlider.GetComponent<Slider>().value;
   	}
    
   	public void fighttextfade_changed() {
   		settings.fightmessage_fadetime = (int) FightMessageFadeSlider.GetComponent<Slider>().value;
   	}

	private void show_fightmessagebuttons() {
  		// Any value other than "YES" counts as off, so the enable button shows.
  		FightMessageEnableBtn.SetActive(!settings.fightmessages_wanted.Equals("YES"));
    	FightMessageDisableBtn.SetActive(settings.fightmessages_wanted.Equals("YES"));
   	}
	
	public void fightmessages_enabled() {
		settings.fightmessages_wanted = "YES";
		show_fightmessagebuttons();
	}
	
	public void fightmessages_disabled() {
		settings.fightmessages_wanted = "NO";
		show_fightmessagebuttons();
	}

	private void show_fightongoingdambuttons() {
  		// Same rule as the fight messages: only "YES" shows the disable button.
  		FightOngoingDamEnableBtn.SetActive(!settings.fightongoingdamage_wanted.Equals("YES"));        
    	FightOngoingDamDisableBtn.SetActive(settings.fightongoingdamage_wanted.Equals("YES"));         
   	}
	
	public void fightongoingdam_enabled() {
		settings.fightongoingdamage_wanted = "YES";
		show_fightongoingdambuttons();
	}
	
	public void fightongoingdam_disabled() {
		settings.fightongoingdamage_wanted = "NO";
		show_fightongoingdambuttons();
	}

	/// <summary>
	/// Zeroes the setting and the slider together, but leaves FightMusicResultText unchanged.
	/// </summary>
	public void off_fightmusicfactor() {
		settings.fightmusicfactor = 0;
		FightMusicSlider.GetComponent<Slider>().value = 0f;
		Music_mgr.change_fightmusicfactor_to(settings.fightmusicfactor);
	}

   	public void fightmusicfactor_changed() {
   		// Uses the same ×10 scaling as the volume sliders, so a slider at 7.5 stores 75 and the
   		// text reads "75% OF GENERAL MUSIC VOLUME".
   		settings.fightmusicfactor = (int) (10 * FightMusicSlider.GetComponent<Slider>().value);
   		Music_mgr.change_fightmusicfactor_to(settings.fightmusicfactor);
   		FightMusicResultText.GetComponent<Text>().text = "" + settings.fightmusicfactor + "% OF GENERAL MUSIC VOLUME"; 
   	}
   
   	public void difficulty_changed() {
		settings.difficulty = (int) DifficultySlider.GetComponent<Slider>().value;
		Music_mgr.play_UIbeep_sound();                            // uses different slider in this OptionsHandler object from prior OptionsHandler object! (one with music)
		show_difficulty_name();
   	}
   	
   	private void show_difficulty_name() {
		// Difficulty 1 shows "VERY EASY"; a value of 0 or one above 8 would fall outside the list.
		DifficultyText.GetComponent<Text>().text = "" + difficulty_names[settings.difficulty - 1];
   	}
   	
   	public void autosave_enabled() {
 		bool on = true;                 
  		settings.autosave_eachmap = true;
  		// The enable button shows only while autosave is off, and the disable button only while it
  		// is on; show_options case 0 sets the same pair.
  		AutoSaveEnableBtn.SetActive(!settings.autosave_eachmap);
    	AutoSaveDisableBtn.SetActive(settings.autosave_eachmap == on);
   	}
   
   	public void autosave_disabled() {
   		bool on = true;
  		settings.autosave_eachmap = false;
  		AutoSaveEnableBtn.SetActive(!settings.autosave_eachmap);
    	AutoSaveDisableBtn.SetActive(settings.autosave_eachmap == on);
 	}
 
 	public void notifyskillreset_enabled() {
  		settings.show_dailyskillreset = true;
   		// Same paired-button pattern as autosave, also repeated in show_options case 2.
   		NotifySkillResetEnableBtn.SetActive(!settings.show_dailyskillreset);
		NotifySkillResetDisableBtn.SetActive(settings.show_dailyskillreset);
   	}
   
   	public void notifyskillreset_disabled() {
  		settings.show_dailyskillreset = false;
   		NotifySkillResetEnableBtn.SetActive(!settings.show_dailyskillreset);
		NotifySkillResetDisableBtn.SetActive(settings.show_dailyskillreset);
 	}

   	/// <summary>
   	/// Passes on the stored caller, so the main-menu or in-game mode carries over as the pages
   	/// change.
   	/// </summary>
   	public void next_options() {
   		if (current_page_showing < Optionspanels.Count - 1 ) {
   			Music_mgr.play_turnpage_sound();
  			show_options(current_page_showing + 1, where_did_optionsmenu_get_called_from);
  		}
   	  	else {
   	  		// Logs instead of paging when already on the last page.
   	  		Debug.LogError("options page+ clicked when not allowed. current page BEFORE was " + current_page_showing);
   	  	}
  	}
  	
   	public void previous_options() {
   		if (current_page_showing > 0) {
   			Music_mgr.play_turnpage_sound();
   			show_options(current_page_showing - 1, where_did_optionsmenu_get_called_from);
   		}
   		else {
   	  		Debug.LogError("options page- clicked when not allowed. current page BEFORE was " + current_page_showing);
   	  	}
   	}

	/// <summary>
	/// Runs the grid fitting before any panel is shown, stores the index and caller for paging,
	/// leaves only the chosen panel active, and refreshes that panel's widgets from settings.
	/// </summary>
	public void show_options(int index, string where_from) {     
		bool on = true;
		check_optionpanels_size();
		current_page_showing = 0 + index;
		where_did_optionsmenu_get_called_from = "" + where_from;
		// show / hide specific panel
		int i = 0;
		for (i = 0; i < Optionspanels.Count; i++) { 
			if (index == i) {
				Optionspanels[i].SetActive(true);                        // MakeRectFit_32 MUST be applied to ALL horizontal panels for predictable behaviour!!! - has been done
			}
			else {
				Optionspanels[i].SetActive(false);
			}
		}
		// The plus button is hidden on the last page, and the minus button on the first.
		OptionsPlusBtn.SetActive(index < (Optionspanels.Count - 1));
		OptionsMinusBtn.SetActive(index > 0);
		// With nine panels, index 2 shows "OPTIONS - PAGE 3 OF 9".
		OptionsHeaderText.GetComponent<Text>().text = "OPTIONS - PAGE " + (index + 1) + " OF " + Optionspanels.Count;
		switch (index) {
			case 0:         // music, difficulty, autosave
				// Divides the stored values by 10 to undo the scaling done in music_vol_changed
				// and sound_vol_changed.
				MusicSlider.GetComponent<Slider>().value = settings.musicvolume / 10;
   				SoundSlider.GetComponent<Slider>().value = settings.soundvolume / 10; 
   				DifficultySlider.GetComponent<Slider>().value = settings.difficulty;
				show_difficulty_name();
				AutoSaveEnableBtn.SetActive(!settings.autosave_eachmap);
  				AutoSaveDisableBtn.SetActive(settings.autosave_eachmap == on);
  				break;
  			case 1:     // battle
   				FightSpeedSlider.GetComponent<Slider>().value = settings.fightspeed;
 				show_fightmessagebuttons();
				show_fightongoingdambuttons();
   				FightMessageFadeSlider.GetComponent<Slider>().value = settings.fightmessage_fadetime;
   				// Undoes the ×10 scaling from fightmusicfactor_changed, while the text below shows
   				// the stored percentage itself.
   				FightMusicSlider.GetComponent<Slider>().value = settings.fightmusicfactor / 10;
   				FightMusicResultText.GetComponent<Text>().text = "" + settings.fightmusicfactor + "% OF GENERAL MUSIC VOLUME"; 
  				break;
  			case 2:      // ingame style
  				show_daynightbuttons();
  				NotifySkillResetEnableBtn.SetActive(!settings.show_dailyskillreset);
				NotifySkillResetDisableBtn.SetActive(settings.show_dailyskillreset);
				MapspeedSlider.GetComponent<Slider>().value = settings.stepdelay;
   				MovestopSlider.GetComponent<Slider>().value = settings.movestopvicinity;
				show_movestoptext();
   				DirBtnSlider.GetComponent<Slider>().value = settings.dirbutton_size;
				show_dirbtntext();
				break;
			case 3:
				show_itemdestinations();
				break;
			case 4:
				show_restoptions();
				break;
			case 5:
				show_advanced_walking_options();
				break;
			case 6:
				show_performance_options();
				break;
			case 7:
				// From the main menu there is no party, so the covering panel is shown and the
				// player rows are not drawn.
				if (where_did_optionsmenu_get_called_from.Equals("mainmenu")) {        // not ingame
					NeedAPartyPanel_pics.SetActive(true);
				}					
				else {
					NeedAPartyPanel_pics.SetActive(false);
					show_playerpics_and_gender();
				}
				break;
			case 8:						// party combat pos
				// The grid is sized even when the covering panel is shown, so the sizing happens
				// on the first visit to this page either way.
				size_fightpospanel();
				if (where_did_optionsmenu_get_called_from.Equals("mainmenu")) {						// not ingame
					NeedAPartyPanel_order.SetActive(true);
				}
				else {
					NeedAPartyPanel_order.SetActive(false);
					show_partycombat_positions();
				}				
				break;
			// An unknown index still leaves its panel active and the paging buttons set; only the
			// widget refresh is skipped.
			default:
				Debug.LogError("unsupported options page: " + index);
				break;
		}
	}
	
	private void check_optionpanels_size() {            // all 
		// The flag limits the fitting to one pass; because the fitting sets offsets from the
		// current rect, a second pass would start from the already fitted size.
		if (!optionspanelsized) {
			optionspanelsized = true;
 			for (int j = 0; j < Optionspanels.Count; j++) {       // first 'level panels'
				// With a width threshold of 2, makeRectfit32 takes the width left over after whole
				// 32-pixel cells. Under 2 pixels, it trims half of the remainder from each side;
				// otherwise, each side grows by half of the shortfall. A width of 200 leaves 8, so
				// each side moves 12 outwards, and with starting offsets of 0 the width becomes
				// 224, which is 7×32. Height always uses a fixed threshold of 5.
				makeRectfit32(Optionspanels[j], 2);
			}
		}
	}
  
	void Update () {
		
	}
   
  	/// <summary>
  	/// Copies the arguments into a new list in the given order, so each list index matches the
  	/// argument's position in the call.
  	/// </summary>
  	private List<string> create_list(params string[] stringlist) {
		List<string> thelist = new List<string>();
		foreach (string s in stringlist) {
			thelist.Add(s);
		}
		return thelist;
	}
}
