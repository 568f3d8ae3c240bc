/*
 * Runs the character-sheet side of the inventory screen. It switches between the character, attack
 * and resistance stat pages and the skills page, fills them with the current player's values, and
 * applies a level-up. Each page switch records displaymode and its sub mode, calls
 * hide_everything, then turns on only the panels that page needs, tinting the chosen tab cyan and
 * the rest white. Every view reads players[pl], so pl must point at the shown player before any
 * call. execute_levelup changes that player's base values, calls game_data.calculate_playerstats,
 * and opens LevelUpPanel, which exit_levelupscreen closes after redrawing the player.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;	//for list
using System;	//for type
using System.Linq;

public partial class InventoryScreenHandler : ManagersThatResizeStuff {






	/// <summary>
	/// Fills the eight skill slots with the skills of the group chosen by current_skillgroup.
	/// Skills in that group beyond the eighth get no slot.
	/// </summary>
	void display_skills() {


		// Clears the skill detail first so no text from a skill of the previously shown group
		// stays on screen.
		clear_skilldetail();
		string currskillgroup = skill_ref.skillgroupnames [current_skillgroup] ;
		// Rebuilt on every call, so entry i always holds the skills_data index of the skill drawn
		// in slot i.
		skillsinthisgroupandtheirID = new List <int> ();

		// Starts at 1, so entry 0 of skills_data is never placed in a slot. A skill belongs to the
		// group when its skillgroup text exactly equals the group name.
		for (int i = 1; i < skill_ref.skills_data.Count; i++) {
			if ( skill_ref.skills_data[i].skillgroup.Equals (currskillgroup)) {
				skillsinthisgroupandtheirID.Add ( i ) ;

			} 

		}

		// Eight is the fixed number of slots. For example, with three skills in the group, slots 0
		// to 2 are filled and slots 3 to 7 are hidden.
		for (int i = 0; i < 8 ; i++) {
			if (skillsinthisgroupandtheirID.Count > i) {
				SpellSkillslot_image[i].SetActive(true);
				int id = skillsinthisgroupandtheirID [i];
				// Known skills show their own picture and display name. Unknown ones still take
				// their slot but show the question mark and a placeholder label, so the player can
				// see how many skills the group holds.
				if (party.is_skill_known (id)) {

					SpellSkillslot_image[i].SetActive(true);
					SpellSkillslot_image[i].GetComponent<UnityEngine.UI.Image>().sprite = pic_ref.skill_pics [id];
					SpellSkillslot_text[i].GetComponent<UnityEngine.UI.Text>().text = skill_ref.skills_data[id].displayname;

				} else {

					SpellSkillslot_image[i].SetActive(true);
					SpellSkillslot_image[i].GetComponent<UnityEngine.UI.Image>().sprite = pic_ref.questionmark;
					SpellSkillslot_text[i].GetComponent<UnityEngine.UI.Text>().text = "UNKNOWN\nSKILL";

				}

			} else {

				// Unused slots are hidden and their text emptied, so labels from a larger group
				// shown before do not remain.
				SpellSkillslot_image[i].SetActive(false);
				SpellSkillslot_text[i].GetComponent<UnityEngine.UI.Text>().text = string.Empty;

			}
		}


	}








	/// <summary>
	/// Switches to the abilities page with the skills sub mode. Unlike the stat pages, it does not
	/// change whether the shop and loot buttons are visible; it only tints them white.
	/// </summary>
	public void change_display_to_skill_abilities() {

		// The mode strings are set before hide_everything and before any panel is drawn, so code
		// that checks displaymode sees the new page.
		displaymode = "abilities";
		subdisplaymode_abilities = "skills";

		hide_everything ();

		InvModeSelectPanel.SetActive (true);
		StatsBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		AbilitiesBtn.GetComponent<UnityEngine.UI.Image>().color = Color.cyan;
		ShopBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		LootBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;

		AbilitiesModeSelectPanel.SetActive (true);
		SkillsBtn.GetComponent<UnityEngine.UI.Image>().color = Color.cyan;
		WeaponBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		SpellsBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;

		TalentpointPanel.SetActive (true);
		show_playerdetails_in_talentpointheader ();
		SkillNarrativePanel.SetActive (true);


		SkillGroupSelectPanel.SetActive (true);
		// Opens on the first skill group (index 0) every time this page is entered.
		skillgroup_selected (0);


		SpellNarrativePanel.SetActive (false);
		SpellGroupSelectPanel.SetActive (false);
		WeaponDetailPanel.SetActive (false);
		WeaponActionChoicePanel.SetActive (false);



		// The shared spell/skill slot panel stays on. Only the raise-info panel switches, so the
		// skill version shows and the spell version is hidden.
		SpellsSkillsPanel.SetActive (true);
		RaiseSpellInfoPanel.SetActive (false);
		RaiseSkillInfoPanel.SetActive (true);







	}






	/// <summary>
	/// Shows the character stat page. playturnpage lets a caller redraw the page without the
	/// page-turn sound.
	/// </summary>
	public void change_display_to_charstats(bool playturnpage) {


		if (playturnpage) {
			Music_mgr.play_turnpage_sound ();
		}

		displaymode = "stats";
		subdisplaymode_stats = "char";

		hide_everything ();

		EquipmentPanel.SetActive (true);
		show_playerequipment ();

		ItemNarrativePanel.SetActive (true);
		clear_item_narrative (); 

		ItemButtonPanel.SetActive (false);

		InvModeSelectPanel.SetActive (true);
		// Only one of the shop and loot tabs is shown, chosen by shop_or_loot_mode; with any other
		// value both are hidden.
		ShopBtn.SetActive (shop_or_loot_mode.Equals ("shop"));
		LootBtn.SetActive (shop_or_loot_mode.Equals ("loot"));
		StatsBtn.GetComponent<UnityEngine.UI.Image>().color = Color.cyan;
		AbilitiesBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		ShopBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		LootBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;

		InvStatsModePanel.SetActive (true);
		StatsModeSelectPanel.SetActive (true);
		CharBtn.GetComponent<UnityEngine.UI.Image>().color = Color.cyan;
		AttackBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		ResistancesBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;

		CharDetailsPanel.SetActive (true);
		// Called after CharDetailsPanel is turned on so its text fields are filled on a visible
		// panel.
		show_pl_charstats();
		AttackDetailsPanel.SetActive (false);
		ResistDetailsPanel.SetActive (false);

		InventorySelectPanel.SetActive (true);
		InventorySortPanel.SetActive (true);
		InventoryChangePanel.SetActive (true);

		// The stash start position is checked before the page counter and items are drawn, so both
		// use a valid starting point.
		check_invstashstart_is_valid ();
		update_invstash_pagedisplay ();


		InventoryBigContentPanel.SetActive(true);

		// Item contents are drawn only after InventoryBigContentPanel is active.
		update_invstash_itemdisplay ();





	}


	/// <summary>
	/// Same sequence as the character page, except the attack tab is tinted and AttackDetailsPanel
	/// is filled instead.
	/// </summary>
	public void change_display_to_attackstats(bool playturnpage) {


		if (playturnpage) {
			Music_mgr.play_turnpage_sound ();
		}




		displaymode = "stats";
		subdisplaymode_stats = "attack";

		hide_everything ();

		EquipmentPanel.SetActive (true);
		show_playerequipment ();

		ItemNarrativePanel.SetActive (true);
		clear_item_narrative (); 

		ItemButtonPanel.SetActive (false);

		InvModeSelectPanel.SetActive (true);
		ShopBtn.SetActive (shop_or_loot_mode.Equals ("shop"));
		LootBtn.SetActive (shop_or_loot_mode.Equals ("loot"));
		StatsBtn.GetComponent<UnityEngine.UI.Image>().color = Color.cyan;
		AbilitiesBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		ShopBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		LootBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;

		InvStatsModePanel.SetActive (true);
		StatsModeSelectPanel.SetActive (true);
		CharBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		AttackBtn.GetComponent<UnityEngine.UI.Image>().color = Color.cyan;
		ResistancesBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;

		CharDetailsPanel.SetActive (false);
		AttackDetailsPanel.SetActive (true);
		show_pl_attackstats ();
		ResistDetailsPanel.SetActive (false);


		InventorySelectPanel.SetActive (true);
		InventorySortPanel.SetActive (true);
		InventoryChangePanel.SetActive (true);

		check_invstashstart_is_valid ();
		update_invstash_pagedisplay ();


		InventoryBigContentPanel.SetActive(true);

		update_invstash_itemdisplay ();



	}

	/// <summary>
	/// Redraws the current player with the same index before hiding the level-up panel, so the
	/// screen shows the values execute_levelup just changed.
	/// </summary>
	public void exit_levelupscreen() {

		change_player_and_update_display (pl, false);
		LevelUpPanel.SetActive (false);

	}


	/// <summary>
	/// Applies one pending level-up to players[pl] and fills LevelUpPanel with the result. It uses
	/// up one pllevelups per call and does not check that one is pending; show_pl_charstats only
	/// shows the level-up button while pllevelups is above 0.
	/// </summary>
	public void execute_levelup() {


		Music_mgr.play_levelup_sound ();

		players [pl].pllevel = players [pl].pllevel + 1;
		players [pl].plclasslevel = players [pl].plclasslevel + 1;
		players[pl].pllevelups = players[pl].pllevelups - 1;


		//tp
		int tp_gain = players [pl].what_tp_gained_on_levelup ();
		// Talent points are added before the bonus below, so a "tp +" bonus adds on top of this
		// amount.
		players[pl].plleveluppoints = players[pl].plleveluppoints + tp_gain ;
		
		//hp
		int HPgain = (UnityEngine.Random.Range (90, 110) + UnityEngine.Random.Range (-5, 6) + UnityEngine.Random.Range (-5, 6)) * players [pl].what_hp_gained_on_levelup () / 100 ;
		// Above difficulty 5, each extra level cuts the gain by a factor of 1 + 0.15 per level.
		// For example, a gain of 20 at difficulty 7 becomes 20 * 100 / 130 = 15 in integer math.
		if (DM.GetComponent<SaveLoadScript> ().difficulty > 5) {
			int hpnerf = DM.GetComponent<SaveLoadScript> ().difficulty - 5 ;
			HPgain = HPgain * 100 / (100 + hpnerf * 15 ) ;
		}
		// Integer division can bring a small gain down to 0, so health always rises by at least 1.
		HPgain = Mathf.Max (1, HPgain);
		players [pl].plhpmax = players [pl].plhpmax + HPgain ;
       	// Max and base max rise by the same amount. Current HP grows only while the player is
       	// above 0 HP, so a downed player is not brought back by levelling.
       	players [pl].plbasehpmax = players [pl].plbasehpmax + HPgain ;
        if (players[pl].plhp > 0) {
            players[pl].plhp = players[pl].plhp + HPgain;
        }

		//sp
		int SPgain = (UnityEngine.Random.Range (90, 110) + UnityEngine.Random.Range (-5, 6) + UnityEngine.Random.Range (-5, 6)) * players [pl].what_sp_gained_on_levelup () / 100 ;
		if (DM.GetComponent<SaveLoadScript> ().difficulty > 5) {
			int spnerf = DM.GetComponent<SaveLoadScript> ().difficulty - 5 ;
			SPgain = SPgain * 100 / (100 + spnerf * 15 ) ;
		}
		// Integer division maps Range(0, 13), which gives 0 to 12, to 0 for 0 to 9 and to 1 for 10
		// to 12. The mana floor is therefore 0 in 10 of 13 cases and 1 in the other 3, unlike the
		// fixed floor of 1 for health.
		SPgain = Mathf.Max (UnityEngine.Random.Range (0, 13) / 10, SPgain);	//it's an int. 

		players [pl].plspmax = players [pl].plspmax + SPgain ;
       	players [pl].plbasespmax = players [pl].plbasespmax + SPgain ;
       	// Unlike HP, current mana is raised whatever the player's state.
       	players [pl].plsp = players [pl].plsp + SPgain;




		//update display
		LevelUpHeaderText.GetComponent<UnityEngine.UI.Text>().text = players [pl].playername.ToUpper() + " HAS ADVANCED A LEVEL!";
		// Set before the class bonus, so these lines show the regular gains even though HPgain or
		// SPgain may be reassigned below.
		LevelUpLevelText.GetComponent<UnityEngine.UI.Text>().text = "HE IS NOW OVERALL LEVEL " + players [pl].pllevel + "," ;
		LevelUpClasslevelText.GetComponent<UnityEngine.UI.Text>().text = "AND A LEVEL "+ players [pl].plclasslevel + " " + name_ref.give_classname(players [pl].plclass).ToUpper() + "." ;
		
		LevelUpHPText.GetComponent<UnityEngine.UI.Text>().text = "HEALTH + " + HPgain ;
		LevelUpSPText.GetComponent<UnityEngine.UI.Text>().text = "MANA + " + SPgain ;
		LevelUpTPText.GetComponent<UnityEngine.UI.Text>().text = "TALENTPOINTS +" + tp_gain ;

		LevelUpExtraImage.GetComponent<UnityEngine.UI.Image>().sprite = pic_ref.give_playerclass_pic (players [pl].plclass , players[pl].plpic_index ) ;
		LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = string.Empty;





		//class specific bonus
		string specspecial = players [pl].what_extra_gained_on_levelup ();
			// For an "hp" class, HPgain is replaced by a second roll based on the regular gain and
			// added again. Its factor runs from 100 to 129 percent, and the result is at least one
			// more than the regular gain. For example, a regular gain of 15 with a roll of 120
			// gives 18 more.
			if (specspecial.Equals ("hp")) {
				HPgain = Mathf.Max(HPgain + 1, (UnityEngine.Random.Range (100, 110) + UnityEngine.Random.Range (0, 11) + UnityEngine.Random.Range (0, 11)) * HPgain / 100 );
				players [pl].plhpmax = players [pl].plhpmax + HPgain; 
				players [pl].plbasehpmax = players [pl].plbasehpmax + HPgain;

                if (players[pl].plhp > 0) {
                    players[pl].plhp = players[pl].plhp + HPgain;
                }

				LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = "BONUS: HEALTH + " + HPgain;


			} else if (specspecial.Equals ("sp")) {
				// Same as the health bonus, applied to mana. It is added to current mana without
				// any condition.
				SPgain = Mathf.Max(SPgain + 1, (UnityEngine.Random.Range (100, 110) + UnityEngine.Random.Range (0, 11) + UnityEngine.Random.Range (0, 11)) * SPgain / 100 );
				players [pl].plspmax = players [pl].plspmax + SPgain; 
				players [pl].plbasespmax = players [pl].plbasespmax + SPgain;
				players [pl].plsp = players [pl].plsp + SPgain;

				LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = "BONUS: MANA + " + SPgain;


			} else if (specspecial.Equals ("str")) {
				players [pl].plbaseSTR = 1 + players [pl].plbaseSTR;
				LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = "BONUS: STRENGTH + 1";


			} else if (specspecial.Equals ("dex")) {
				players [pl].plbaseDEX = 1 + players [pl].plbaseDEX;
				LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = "BONUS: DEXTERITY + 1";

			} else if (specspecial.Contains("acc +")) {
				// The starting value is reassigned after a failed parse because TryParse sets
				// result to 0 when it fails.
				int result = 3;
				// Reads the single character just after "acc +", at index 5, so "acc +4" gives 4.
				// Only one digit is read.
				if (! int.TryParse ( specspecial[5]+string.Empty, out result) ) {
					Debug.LogError("invalid levelup bonus: " + specspecial);
					result = 3;
				}
				players [pl].plbasetohit = result + players [pl].plbasetohit ;
				LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = "BONUS: ACCURACY + " + result;
			} else if (specspecial.Contains("evade +")) {
				int result = 3;
				// Index 7 is the character right after "evade +", so "evade +2" gives 2.
				if (! int.TryParse ( specspecial[7]+string.Empty, out result) ) {
					Debug.LogError("invalid levelup bonus: " + specspecial);
					result = 3;
				}
				players [pl].plbaseevade = result + players [pl].plbaseevade ;
				LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = "BONUS: EVASION + " + result;
			} else if (specspecial.Contains("armor +")) {
				int result = 5;
				// Index 7 follows "armor +". The same value is added to all three armor classes.
				if (! int.TryParse ( specspecial[7]+string.Empty, out result) ) {
					Debug.LogError("invalid levelup bonus: " + specspecial);
					result = 5;
				}
				players [pl].plbaseAC_bludg = result + players [pl].plbaseAC_bludg ;
				players [pl].plbaseAC_pierce = result + players [pl].plbaseAC_pierce;
				players [pl].plbaseAC_slice = result + players [pl].plbaseAC_slice ;
				LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = "BONUS: ARMOR CLASS + " + result + "/" + result + "/" + result;
			} else if (specspecial.Contains("resist elem +")) {
				int result = 3;
				// Index 13 follows "resist elem +". The value is added to cold, lightning, fire
				// and poison resistance, but not to magic or drain.
				if (! int.TryParse ( specspecial[13]+string.Empty, out result) ) {
					Debug.LogError("invalid levelup bonus: " + specspecial);
					result = 3;
				}
				players [pl].plbaserescold = result + players [pl].plbaserescold ;
				players [pl].plbasereselec = result + players [pl].plbasereselec;
				players [pl].plbaseresfire = result + players [pl].plbaseresfire ;
				players [pl].plbaserespoison = result + players [pl].plbaserespoison ;
				LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = "BONUS: RESIST CO/FI/LI/PO + " + result;
			} else if (specspecial.Contains("speed +")) {
				int result = 2;
				// Index 7 follows "speed +".
				if (! int.TryParse ( specspecial[7]+string.Empty, out result) ) {
					Debug.LogError("invalid levelup bonus: " + specspecial);
					result = 2;
				}
				players [pl].plbasespeed = result + players [pl].plbasespeed ;
				LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = "BONUS: SPEED + " + result;
			} else if (specspecial.Contains("crit +")) {
				int result = 1;
				// Index 6 follows "crit +". The value goes to plchancecritbase.
				if (! int.TryParse ( specspecial[ 6]+string.Empty, out result) ) {
					Debug.LogError("invalid levelup bonus: " + specspecial);
					result = 1;
				}
				players [pl].plchancecritbase = players [pl].plchancecritbase + result;
				LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = "BONUS: CRITICAL HITS +"+ result+"%";
			} else if (specspecial.Contains("vs undead +")) {
				int result = 5;
				// This bonus reads two characters, at indexes 11 and 12, so "vs undead +10" gives
				// 10. A single digit followed by another non-digit character fails to parse and
				// falls back to 5.
				string s = string.Empty + specspecial[11] + specspecial [12] + string.Empty;
				if (! int.TryParse ( s, out result) ) {
					Debug.LogError("invalid levelup bonus: " + specspecial);
					result = 5;
				}
				players [pl].plbaseundead_boost = result + players [pl].plbaseundead_boost ;
				LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = "BONUS: DAM VS UNDEAD +"+ result+"%";
			} else if (specspecial.Contains("tp +")) {
				int result = 1;
				if (! int.TryParse ( specspecial[ 4]+string.Empty, out result) ) {
					Debug.LogError("invalid levelup bonus: " + specspecial);
					result = 1;
				}
				// Adds to the same plleveluppoints that already received tp_gain above.
				players [pl].plleveluppoints = players [pl].plleveluppoints + result;
				LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = "BONUS: TALENTPOINTS + " + result;
			} else {
				Debug.LogError("invalid levelup bonus: " + specspecial);
				players [pl].plbaseSTR = 1 + players [pl].plbaseSTR;
				LevelUpExtraText.GetComponent<UnityEngine.UI.Text>().text = "BONUS: STRENGTH + 1";
				
			}
		// Called only after all base values have changed, the same call the stat views make before
		// they read the player's real values.
		game_data.calculate_playerstats (pl);









		
		//help text
		string help_text = give_levelup_class_hints( players[pl].plclass );
		
		LevelUpHelpText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + help_text ;





		//and display the panel
		LevelUpPanel.SetActive (true);



		



	}


	/// <summary>
	/// Returns the stored hint for plclass, or an error message when the index is negative or at
	/// least the list's count.
	/// </summary>
	public string give_levelup_class_hints(int plclass) {
		if (leveluphelptexts.Count > plclass & plclass > -1) {
			return string.Empty + leveluphelptexts [plclass];
		} else {
			return "INTERNAL ERROR. NO CLASS HELP TEXT FOR CLASS " + plclass + ". PLEASE TELL THE DEVELOPER.";
		}
	}


	/// <summary>
	/// Same sequence as the other stat pages, with the resistance tab tinted and ResistDetailsPanel
	/// filled.
	/// </summary>
	public void change_display_to_resiststats(bool playturnpage) {

		if (playturnpage) {
			Music_mgr.play_turnpage_sound ();
		}






		displaymode = "stats";
		subdisplaymode_stats = "resist";

		hide_everything ();

		EquipmentPanel.SetActive (true);
		show_playerequipment ();

		ItemNarrativePanel.SetActive (true);
		clear_item_narrative (); 

		ItemButtonPanel.SetActive (false);

		InvModeSelectPanel.SetActive (true);
		ShopBtn.SetActive (shop_or_loot_mode.Equals ("shop"));
		LootBtn.SetActive (shop_or_loot_mode.Equals ("loot"));
		StatsBtn.GetComponent<UnityEngine.UI.Image>().color = Color.cyan;
		AbilitiesBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		ShopBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		LootBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;

		InvStatsModePanel.SetActive (true);
		StatsModeSelectPanel.SetActive (true);
		CharBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		AttackBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		ResistancesBtn.GetComponent<UnityEngine.UI.Image>().color = Color.cyan;

		CharDetailsPanel.SetActive (false);
		AttackDetailsPanel.SetActive (false);
		ResistDetailsPanel.SetActive (true);
		show_pl_resiststats ();

		InventorySelectPanel.SetActive (true);
		InventorySortPanel.SetActive (true);
		InventoryChangePanel.SetActive (true);

		check_invstashstart_is_valid ();
		update_invstash_pagedisplay ();


		InventoryBigContentPanel.SetActive(true);

		update_invstash_itemdisplay ();



	}



	/// <summary>
	/// Fills the character panel. It calls calculate_playerstats first so the real STR, DEX, speed,
	/// evade and armor values match current equipment and base stats.
	/// </summary>
	private void show_pl_charstats() {
		//to check that all the live props are done
		game_data.calculate_playerstats (pl);

		//level up chance
		if (players[pl].pllevelups > 0) {
			LevelUpBtn.SetActive (true);
			FeatText.GetComponent<UnityEngine.UI.Text>().text = string.Empty ;
		} else {
			LevelUpBtn.SetActive (false);
			if ( players[pl].playerfeats.Count > 0) {
				FeatText.GetComponent<UnityEngine.UI.Text>().text = "BIRTH FEAT:\n" + players[pl].playerfeats[0].ToUpper();
			} else {
				FeatText.GetComponent<UnityEngine.UI.Text>().text = "BIRTH FEAT:\nNONE" ;
			}
		}

		string any_levelups = string.Empty;
		if (players [pl].pllevelups > 0) {
			// Added right after the level number, e.g. "( Level 4+ !! )", to flag a pending
			// level-up.
			any_levelups = "+ !!" ;
		}

		string playername_and_level_txt =  players[pl].playername + " ( Level " + players[pl].pllevel + any_levelups + " )" ;
		string class_playerlevel_txt = name_ref.give_classname(players [pl].plclass) + " ( Class Level " + players [pl].plclasslevel + " )";
		string xp_for_next = "Next Level: " + players [pl].plexpfornextlevel + " more XP" ;

		Char_classtext.GetComponent<UnityEngine.UI.Text>().text = playername_and_level_txt + "\n" + class_playerlevel_txt + "\n" + xp_for_next ;
		Char_hptext.GetComponent<UnityEngine.UI.Text>().text = players[pl].plhp.ToString() + " / " + players[pl].plhpmax.ToString() ;
		Char_sptext.GetComponent<UnityEngine.UI.Text>().text = players[pl].plsp.ToString() + " / " + players[pl].plspmax.ToString() ;
		Char_goldtext.GetComponent<UnityEngine.UI.Text>().text = string.Empty + party.partygold ;
		Char_strtext.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players[pl].plrealSTR ;
		Char_dextext.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players[pl].plrealDEX ;
		Char_speedtext.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players[pl].plrealspeed ;
		Char_evadetext.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players[pl].plrealevade ;

		Char_ACslicetext.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players[pl].plAC_slice ;
		Char_ACpiercetext.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players[pl].plAC_pierce ;
		Char_ACforcetext.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players[pl].plAC_bludg ;




	}

	/// <summary>
	/// Fills the attack panel after refreshing the player's derived stats. Each damage type shows
	/// "min-max" only when its max is above 0, otherwise "----"; each percentage shows a value only
	/// when above 0.
	/// </summary>
	private void show_pl_attackstats() {
		//to check that all the live props are done
		game_data.calculate_playerstats (pl);

		AttacktimeText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plattackspeed ;
		// The accuracy field also shows plattackrange in brackets after the to-hit value.
		AccuracyText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plrealtohit + "(" + players [pl].plattackrange + ")" ;
		if (players [pl].pldam_slice_max > 0) {
			SliceText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].pldam_slice_min + "-" + players [pl].pldam_slice_max;
		} else {
			SliceText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].pldam_pierce_max > 0) {
			PierceText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].pldam_pierce_min + "-" + players [pl].pldam_pierce_max;
		} else {
			PierceText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].pldam_bludg_max > 0) {
			ForceText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].pldam_bludg_min + "-" + players [pl].pldam_bludg_max;
		} else {
			ForceText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].plrealundead_boost > 0) {
			UndeadText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plrealundead_boost + "%";
		} else {
			UndeadText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].pldam_elec_max > 0) {
			ElecText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].pldam_elec_min + "-" + players [pl].pldam_elec_max;
		} else {
			ElecText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].pldam_fire_max > 0) {
			FireText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].pldam_fire_min + "-" + players [pl].pldam_fire_max;
		} else {
			FireText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].pldam_cold_max > 0) {
			ColdText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].pldam_cold_min + "-" + players [pl].pldam_cold_max;
			if (players [pl].pldam_cold_slow > 0) {
				ColdText.GetComponent<UnityEngine.UI.Text>().text = ColdText.GetComponent<UnityEngine.UI.Text>().text;
			}
		} else {
			ColdText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].pldam_poison_max > 0) {
			PoisonText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].pldam_poison_min + "-" + players [pl].pldam_poison_max;
		} else {
			PoisonText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].pldam_magic_max > 0) {
			MagicText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].pldam_magic_min + "-" + players [pl].pldam_magic_max;
		} else {
			MagicText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].pldam_drain_max > 0) {
			DrainText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].pldam_drain_min + "-" + players [pl].pldam_drain_max;
		} else {
			DrainText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].pllifesteal > 0) {
			LifeStealText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].pllifesteal + "%";
		} else {
			LifeStealText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].plchancestone > 0) {
			StoneText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plchancestone + "%";
		} else {
			StoneText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].plchancecritreal > 0) {
			CriticalText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plchancecritreal + "%";
		} else {
			CriticalText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].plchancecut > 0) {
			BleedText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plchancecut + "%";
		} else {
			BleedText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}

		if (players [pl].plchancestun > 0) {
			StunText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plchancestun + "%";
		} else {
			StunText.GetComponent<UnityEngine.UI.Text>().text = "----";
		}
		// The paralyse field is always shown as "----"; no player value is read for it.
		ParalyseText.GetComponent<UnityEngine.UI.Text>().text = "----";

		if (players [pl].plhpperkill > 0) {
			BonusHPText.GetComponent<UnityEngine.UI.Text>().text = "+" + players [pl].plhpperkill + "% HP";
		} else {
			// The empty per-kill fields keep a leading space, unlike the other empty fields.
			BonusHPText.GetComponent<UnityEngine.UI.Text>().text = " ----";
		}

		if (players [pl].plspperkill > 0) {
			BonusSPText.GetComponent<UnityEngine.UI.Text>().text = "+" + players [pl].plspperkill + "% mana";
		} else {
			BonusSPText.GetComponent<UnityEngine.UI.Text>().text = " ----";
		}

		if (players [pl].plspeedperkill > 0) {
			BonusSpeedText.GetComponent<UnityEngine.UI.Text>().text = "+" + players [pl].plspeedperkill + " speed";
		} else {
			BonusSpeedText.GetComponent<UnityEngine.UI.Text>().text = " ----";
		}
	}


	/// <summary>
	/// Shows ten resistances as percentages after refreshing derived stats. Unlike the attack page,
	/// zero and negative values are printed as numbers, not as "----".
	/// </summary>
	private void show_pl_resiststats() {
		//to check that all the live props are done
		game_data.calculate_playerstats (pl);


		ResElecText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plrealreselec + "%" ;
		ResFireText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plrealresfire + "%" ;
		ResColdText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plrealrescold + "%" ;
		ResPoisonText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plrealrespoison + "%" ;
		ResMagicText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plrealresmagic + "%" ;
		ResDrainText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plrealresdrain + "%" ;
		ResStoneText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plrealresstone + "%" ;
		ResCritText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plrealrescrit + "%" ;
		ResSleepText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plrealressleep + "%" ;
		ResParaText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + players [pl].plrealresparal + "%" ;





	}


	/// <summary>
	/// Draws the twelve equipment slots of the current player after clearing any slot highlight.
	/// </summary>
	private void show_playerequipment() {

		clear_highlights_equipment ();

		for (int i = 0; i < 12; i++) {
			// A tracker entry of "free" means the slot is empty, so the blank picture is shown.
			// Any other entry uses the item_ID of playerequipment at the same index to look up the
			// item picture.
			if (players [pl].playerequipmenttracker[i].Equals("free")) {
				equipmentslot_pics [i].SetActive (false);
				equipmentslot_blankpics[i].SetActive(true);
			} else {
				equipmentslot_pics [i].SetActive (true);
				equipmentslot_blankpics[i].SetActive(false);
				equipmentslot_pics [i].GetComponent<UnityEngine.UI.Image>().sprite = pic_ref.items_pics [players [pl].playerequipment [i].item_ID] ;
			}
		}


	}







}
