/*
 * Runs several parts of the inventory screen: the pre-fight quick-action picker, a single switch
 * for the whole UI, the return and loot summary in loot mode, and the shop "specials" bulk
 * actions. For quick actions, quickactionsBtn_clicked opens the panel and hands off to
 * change_QAChoice_playerselection. That method sets QApl, redraws the nine slot images and
 * rebuilds three parallel choice lists sorted by proficiency. Each special is a two-step flow: a
 * *_selected method previews the count and price and stores its key in SpecialsChoiceSelected,
 * then special_execute_Btn_clicked reruns the same filter to apply it. The price calls take no
 * item argument, so the code sets activeitemID and party.invorstashshown before each one and
 * restores invorstashshown afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using SpriteTile;		//for the "Int2" data type

public partial class InventoryScreenHandler : ManagersThatResizeStuff {
////////////////DISPLAYING AND SELECTING QUIKACTIONS IN PREFIGHT"///////////////////

	//shows the current combat action choices of the player
	private void show_current_QAs () {	//this only shows the plquickactions, it does not highlite buttons, etc.
		// Each of the nine slots takes its sprite from its actiontype string. "--free--" uses the
		// empty overlay, "spell" indexes spell_pics and "cooldown" or "daily" index skill_pics,
		// both by skillspellnumber. Any other type only logs an error and leaves that slot's
		// previous sprite in place.
		for (int q=0;q<9;q++){
			quickaction myQA = players[QApl].plquickactions[q];
			if (myQA.actiontype.Equals("--free--")) {		//free, no QA assigned for that button
				QABtnImages[q].GetComponent<Image>().sprite = pic_ref.give_EMPTY_overlaypic();
			} else if (myQA.actiontype.Equals("spell")) {		//it's a spell..
				QABtnImages[q].GetComponent<Image>().sprite = pic_ref.spell_pics[myQA.skillspellnumber];
			} else if (myQA.actiontype.Equals("cooldown") | myQA.actiontype.Equals("daily")) {		//a fight usable skill
				QABtnImages[q].GetComponent<Image>().sprite = pic_ref.skill_pics[myQA.skillspellnumber];
			} else {
				Debug.LogError("unsupported existing quickaction type in QA slelection view: "+myQA.actiontype);
			}
		}
	}

	private void highlight_QA_player () {
		// Only the overlay whose index equals QApl is active, so QApl=2 lights overlay 2 and turns
		// the other five off.
		for (int q=0;q<6;q++){
			QAplayeroverlaypics[q].SetActive(QApl==q);
		}
	}

	/// <summary>
	/// Switches the picker to player thepl. It resets the selection and rebuilds the sorted list of
	/// that player's fight-usable spells and skills from scratch, so nothing from the previously
	/// shown player carries over.
	/// </summary>
	public void change_QAChoice_playerselection (int thepl) {	//this is the OTHER normal path to come into his class/screen after opening it, but this is used 2nd!
		QApl = 0+thepl;
		Music_mgr.play_turnpage_sound();

		highlight_QA_player();
		show_current_QAs();
		// The player name is uppercased and joined to a fixed instruction line for the header.
		QADetailsHeader.GetComponent<Text>().text = (players[QApl].playername).ToUpper()+"'S FIGHT SKILLS AND SPELLS:\n(SELECT ONE, THEN A BUTTON ABOVE)";
		reset_QAchoice_selected();
		// New lists replace the old ones on every call. The three stay parallel, so the same index
		// in QAChoice_type, QAChoice_prof and QAChoice_id describes one choice.
		QAChoice_type = new List<string>();	//type of spell or skill (must be a valid quickaction too!)
		QAChoice_prof = new List<int>();	//prof level need to be sorted greatest to smallest
		QAChoice_id = new List<int>();
		for (int i=0;i<players[QApl].plspelllevels.Count;i++){
			// The index i is used both in plspelllevels and in spells_data, so both lists must
			// share spell ids. A spell is offered only when the player's level is above zero and
			// the spell is flagged usable in fight.
			if (players[QApl].plspelllevels[i]>0 && spell_ref.spells_data[i].spell_usable_in_fight){		//know the spell AND can use it in fight
				add_QA_choice("spell",i,players[QApl].plspelllevels[i]);
			}
		}
		for (int i=0;i<players[QApl].plskilllevels.Count;i++){
			// Only skills of type "cooldown" or "daily" are offered, the same two skill types
			// show_current_QAs can draw. The skill's own type string is stored as the choice type.
			if (players[QApl].plskilllevels[i]>0 && ( skill_ref.skills_data[i].skilltype.Equals("cooldown") | skill_ref.skills_data[i].skilltype.Equals("daily") )) {
				add_QA_choice(skill_ref.skills_data[i].skilltype,i,players[QApl].plskilllevels[i]);
			}
		}
		// The rebuilt list is always shown from its first entry.
		QAChoice_displaystart = 0;
		display_QAchoices();
	}

	//this is the first of the 2 normal paths to come into his class after opening this screen!:
	public void quickactionsBtn_clicked () {
		// The panel and all six player portraits are set up before the selection defaults to the
		// current player pl.
		QuickActionsPanel.SetActive(true);
		show_QAplayerrange();
		Music_mgr.play_turnpage_sound();
		change_QAChoice_playerselection(pl);
	}

	private void show_QAplayerrange () {
		for (int q=0;q<6;q++){
			QAplayerpics[q].GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[q].plclass,players[q].plpic_index);
		}
	}

	/// <summary>
	/// The insert position comes from the proficiency list alone and is then used for all three
	/// lists, which keeps the list sorted greatest first and the entries aligned.
	/// </summary>
	private void add_QA_choice (string type, int spellskillid, int prof) {
		int index_2_put_in = index_to_put_in_by_value(QAChoice_prof,prof);

		QAChoice_type.Insert(index_2_put_in,type);
		QAChoice_id.Insert(index_2_put_in,spellskillid);
		QAChoice_prof.Insert(index_2_put_in,prof);
	}
	private int index_to_put_in_by_value (List<int> listsofar, int newint) {
		// Scans backwards from the last entry until it meets one strictly greater than newint,
		// then returns the slot just after it. With [5,3,3] and newint 3, the scan passes both 3s,
		// stops at 5 and returns 1, so a new tie goes ahead of older equal entries. An empty list
		// or a new largest value (for example 6) runs the index down to -1 and returns 0.
		int index_2_return = (listsofar.Count)-1;
		bool foundspot = false;
		while (index_2_return>-1 & !foundspot){
			if (listsofar[index_2_return]>newint){
				foundspot = true;
			} else {
				index_2_return--;
			}
		}
		// The index is stepped one past the found element, or from -1 to 0 when none was greater.
		index_2_return++;
		return index_2_return;
	}

	//_______________________________________________________________________________________________________________________________

	public void leave_quickactionschoice () {
		// Only hides the panel; QApl and the choice lists keep their values.
		QuickActionsPanel.SetActive(false);
	}


////////////////////////////////////////////////////////////////////////////////////////
////////////////////////////INITIALISATION OF SCREEN////////////////////////////////////
	private void flip_all_setactives (bool value) {
		///////////////////MAIN SCREEN MODE ACTIVE PANELS
		InventorySelectPanel.SetActive(value);
		// Sets each listed panel, button and slot image of all modes to value, except
		// SpellsSkillsPanel, which is set active either way. The fixed loop counts (16, 9, 12, 8,
		// 12, 8, 8 and 10) must not exceed the lengths of the matching arrays, or the loops go out
		// of range.
		InventorySortPanel.SetActive(value);
		InventoryChangePanel.SetActive(value);
		InventoryBigContentPanel.SetActive(value);
		PartyItemsPlusBtn.SetActive(value);
		PartyItemsMinusBtn.SetActive(value);
		for (int i=0;i<16;i++){
			invstash_slot_pics[i].SetActive(value);
		}
		ItemButtonPanel.SetActive(value);
		EquipBtn.SetActive(value);
		RemoveBtn.SetActive(value);
		ToStashBtn.SetActive(value);
		SeeClassBtn.SetActive(value);
		ToInvBtn.SetActive(value);
		CompareBtn.SetActive(value);
		TalentpointPanel.SetActive(value);
		RaiseSTRBtn.SetActive(value);
		RaiseDEXBtn.SetActive(value);
		RaiseSpellInfoPanel.SetActive(value);
		RaiseSpellImage.SetActive(value);
		for (int i=0;i<9;i++){
			SpellBooks[i].SetActive(value);
		}
		RaiseSpellBtn.SetActive(value);
		RaiseSkillInfoPanel.SetActive(value);
		RaiseSkillImage.SetActive(value);
		TrainerMinusBtn.SetActive(value);
		TrainerPlusBtn.SetActive(value);
		TrainerImage.SetActive(value);


		////2x PANELS COVERING NEITHER TOP NOR LEFT - middle between player formation & Magic Skilsl - ie WEAPON DETAILS + EQUIPMENT
		WeaponDetailPanel.SetActive(value);
		EquipmentPanel.SetActive(value);
		for (int i=0;i<12;i++){
			equipmentslot_pics[i].SetActive(value);
			equipmentslot_blankpics[i].SetActive(value);
		}


		////_3x PANELS best to put these at end so they are overlaid on the rest!

		ItemNarrativePanel.SetActive(value);

		SpellNarrativePanel.SetActive(value);
		SpellNarrativeImage.SetActive(value);
		SkillNarrativePanel.SetActive(value);
		SkillNarrativeImage.SetActive(value);


		/////////_____NEW8DEC PANEL
		InvModeSelectPanel.SetActive(value);
		ShopBtn.SetActive(value);
		LootBtn.SetActive(value);
		AbilitiesModeSelectPanel.SetActive(value);
		/////////_________BUY/SELL SCREEN ACTIVE PANELS:

		ShopHeaderPanel.SetActive(value);
		BuyBtn.SetActive(value);
		SellBtn.SetActive(value);
		CompareShopBtn.SetActive(value);
		IdentifyBtn.SetActive(value);
		ShopContentPanel.SetActive(value);
		for (int i=0;i<8;i++){
			shopslot_pics[i].SetActive(value);
		}
		ShopSortPanel.SetActive(value);
		ShopChangePanel.SetActive(value);
		ShopItemsPlusBtn.SetActive(value);
		ShopItemsMinusBtn.SetActive(value);
		ShopSeeClassBtn.SetActive(value);

		/////////_______STATS SCREEN PANELS

		InvStatsModePanel.SetActive(value);
		CharDetailsPanel.SetActive(value);
		LevelUpBtn.SetActive(value);
		AttackDetailsPanel.SetActive(value);	//must be under the char details panel
		ResistDetailsPanel.SetActive(value);

		///// LOOT MODE PANELS IN ORDER OF (FROM HIGH TO LOW) MOST UPPER CORNER:
		LootChangePanel.SetActive(value);
		LootItemsPlusBtn.SetActive(value);
		LootItemsMinusBtn.SetActive(value);
		LootSeeClassBtn.SetActive(value);

		LootContentPanel.SetActive(value);
		for (int i=0;i<12;i++){
			lootslot_pics[i].SetActive(value);
		}

		LootActionPanel.SetActive(value);
		LootTakeAllBtn.SetActive(value);
		LootToInvBtn.SetActive(value);
		LootToStashBtn.SetActive(value);
		CompareLootBtn.SetActive(value);



		/////////_____SPELLSKILL ROSTER & USE___13JAN_______
		SpellGroupSelectPanel.SetActive(value);
		SkillGroupSelectPanel.SetActive(value);
		// This call ignores value, so SpellsSkillsPanel ends up active whichever way the rest is
		// switched.
		SpellsSkillsPanel.SetActive(true);
		for (int i=0;i<8;i++){
			SpellSkillslot_image[i].SetActive(value);
			SpellSkillslot_image[i].SetActive(value);
		}


		//_______PLAYER ACTIONS PANEL TICKED & RADIO ACTION CHOICE PICKER PANELS______
		WeaponActionChoicePanel.SetActive(value);
		for (int i=0;i<8;i++){
			WeaponActionPanels[i].SetActive(value);
			WeaponActionTickedImages[i].SetActive(value);
			WeaponActionChoiceBtns[i].SetActive(value);
			WeaponActionRedcrossImages[i].SetActive(value);
		}


		/////////________COMPARISON PANEL FOR USE OF ALL SCREENS_________________
		ComparisonPanel.SetActive(value);
		for (int i=0;i<10;i++){
			CompareResultPanels[i].SetActive(value);
			CompareLeftPlusses[i].SetActive(value);
			CompareRightPlusses[i].SetActive(value);
			CompareEquals[i].SetActive(value);
		}


		////////////////////SHOP SPECIALS PANEL_______
		ShopSpecialsPanel.SetActive(value);
		SpecialPleaseselectText.SetActive(value);
		SellStashChoiceBtn.SetActive(value);
		SellStashSelectedImage.SetActive(value);
		SellInvChoiceBtn.SetActive(value);
		SellInvSelectedImage.SetActive(value);
		IdAllChoiceBtn.SetActive(value);
		IdAllSelectedImage.SetActive(value);
		SellCursedChoiceBtn.SetActive(value);
		SellCursedSelectedImage.SetActive(value);
		SellBlandChoiceBtn.SetActive(value);
		SellBlandSelectedImage.SetActive(value);
		SpecialDoItBtn.SetActive(value);


		////////////////////LOOT GAINED PANEL_______
		LootIntroPanel.SetActive(value);
		LootNoSpellbooksText.SetActive(value);
		Loot_bookpic.SetActive(value);
		Loot_bookPlusBtn.SetActive(value);
		Loot_bookMinusBtn.SetActive(value);

		///////////////////___WARNING POPUP PANEL
		LootWarningPanel.SetActive(value);

		//////////////////////LOADING PANEL________1 TOTAL NOW
		LoadingPopupPanel.SetActive(value);

		//////////////////////LEVELING UP PANEL________1 TOTAL NOW
		LevelUpPanel.SetActive(value);


		// The quick-action panel is part of the same switch, so turning everything on also shows
		// it.
		QuickActionsPanel.SetActive(value);
	}
////////////////////////////LOOT WARNING POP IN LOOT MODE ONLY/////////////////////////////

	public void hide_warningscreen () {
		LootWarningPanel.SetActive(false);
	}

	/// <summary>
	/// In loot mode with items still lying in the loot, the warning panel opens and nothing else
	/// happens. In every other case the loading popup and a random hint are shown. The return
	/// itself is not done here: only the waiting flag, a trigger time of now plus 0.05 seconds and
	/// the tag "return_from_inv" are set.
	/// </summary>
	public void check_for_return_from_inventory () {
		if (shop_or_loot_mode.Equals("loot")) {
			if (lootitems.Count > 0) {
				LootWarningPanel.SetActive(true);
			} else {
				LoadingPopupPanel.SetActive(true);
				LoadingPopupHintLabel.GetComponent<Text>().text = ""+Wiki_mgr.give_random_hint();
				waiting_on_timer = true;
				waiting_timertrigger = Time.time+0.05f;
				waiting_for_what = "return_from_inv";
			}
		} else {
			LoadingPopupPanel.SetActive(true);
			LoadingPopupHintLabel.GetComponent<Text>().text = ""+Wiki_mgr.give_random_hint();
			waiting_on_timer = true;
			waiting_timertrigger = Time.time+0.05f;
			waiting_for_what = "return_from_inv";
		}
	}

	public void hide_lootintroscreen () {
		Music_mgr.play_function_music(2,1.1f);
		LootIntroPanel.SetActive(false);
	}

	private void display_lootoverlay () {
		// Item text by count: 0 gives "NO ITEMS", 1 gives "1 ITEM" and 5 gives "5 ITEMS".
		if (lootitems.Count<1) {	//items always come before gold to keep code style easier
			LootItemsfoundText.GetComponent<Text>().text = "NO ITEMS";
		} else if (lootitems.Count==1) {
			LootItemsfoundText.GetComponent<Text>().text = ""+""+"1 ITEM";
		} else {
			LootItemsfoundText.GetComponent<Text>().text = ""+""+""+lootitems.Count+" ITEMS";
		}

		// Any gold value below 1, including a negative one, shows "NO GOLD".
		if (lootgoldgain<1) {
			LootGoldfoundText.GetComponent<Text>().text = "NO GOLD";
		} else {
			LootGoldfoundText.GetComponent<Text>().text = ""+""+""+lootgoldgain+" GOLD";
		}

		// With books found, browsing restarts at the first one. With none, the header and title
		// are cleared and the picture and both arrow buttons are hidden.
		if (loot_spellbooks.Count>0) {
			LootNoSpellbooksText.SetActive(false);
			spellbookshown_index = 0;
			show_spellbook_found();
		} else {
			LootNoSpellbooksText.SetActive(true);
			Loot_bookheader.GetComponent<Text>().text = "";
			Loot_booktitle.GetComponent<Text>().text = "";
			Loot_bookpic.SetActive(false);
			Loot_bookPlusBtn.SetActive(false);
			Loot_bookMinusBtn.SetActive(false);
		}

		// The panel is shown only after all its texts and images are filled.
		LootIntroPanel.SetActive(true);
	}

	public void next_spellbook () {
		// The guard uses the same test that decides the plus button's visibility in
		// show_spellbook_found. A click past the last book only logs an error and changes nothing.
		if (loot_spellbooks.Count>spellbookshown_index+1) {
			spellbookshown_index++;
			show_spellbook_found();
			Music_mgr.play_turnpage_sound();
		} else {
			Debug.LogError("spellbook + should not have been visible, yet click occured");
		}
	}

	public void prev_spellbook () {
		// Mirrors next_spellbook: at index 0 the minus button should be hidden, so a click there
		// only logs an error.
		if (spellbookshown_index>0) {
			spellbookshown_index--;
			show_spellbook_found();
			Music_mgr.play_turnpage_sound();
		} else {
			Debug.LogError("spellbook - should not have been visible, yet click occured");
		}
	}

	private void show_spellbook_found() {
		// Each loot_spellbooks entry is an Int2 whose x is the spell id and y the book type. With
		// three books at index 1 the header reads "SPELLBOOKS FOUND 2/3:". The plus button shows
		// while a later book exists and the minus button while the index is above 0, so at index 0
		// of 3 only plus is visible.
		if (loot_spellbooks.Count>spellbookshown_index) {
			int howmany_of_total = 1+spellbookshown_index;
			int totaldisplayed = loot_spellbooks.Count;
			if (loot_spellbooks.Count==1) {
				Loot_bookheader.GetComponent<Text>().text = "SPELLBOOK FOUND:";
			} else {
				Loot_bookheader.GetComponent<Text>().text = "SPELLBOOKS FOUND "+howmany_of_total+"/"+totaldisplayed+":";
			}

			Loot_bookPlusBtn.SetActive(loot_spellbooks.Count>spellbookshown_index+1);
			Loot_bookMinusBtn.SetActive(spellbookshown_index>0);
			Int2 spellitemid = loot_spellbooks[spellbookshown_index];
			int bookspellid = spellitemid.x;
			int bookspellbooktype = loot_spellbooks[spellbookshown_index].y;
			string part1 = "";
			// A book type beyond the end of spellbooknames leaves the first part empty, so the
			// title is only the spell's display name.
			if (bookspellbooktype<spell_ref.spellbooknames.Count) {
				part1 = spell_ref.spellbooknames[bookspellbooktype];
			}
			string part2 = ""+spell_ref.spells_data[bookspellid].displayname_nobreak;
			Loot_booktitle.GetComponent<Text>().text = part1+""+part2;
			Loot_bookpic.GetComponent<Image>().sprite = pic_ref.give_spellbook_pic(bookspellbooktype);
			Loot_bookpic.SetActive(true);
		} else {
			Debug.LogError("not a valid book index: "+spellbookshown_index);
		}
	}
	//_________





	/////////////////////////////////////////////////////////////////////////////////////
	///////////////////////SPECIAL SELLS - MAIN GEN STAY MODE ONLY/////////////////////
	public void sell_all_stash_special_selected () {
		// All choices are reset first, then this choice's button is swapped for its selected
		// image. This leaves exactly one option marked.
		unselect_all_specials();
		SpecialsChoiceSelected = "sell_all_stash";

		SellStashChoiceBtn.SetActive(false);
		SellStashSelectedImage.SetActive(true);

		// The current view string is saved and then switched to "stash" while prices are read,
		// because the price call gets no list argument. It is restored once the loop ends.
		string starting_option = ""+party.invorstashshown;
		party.invorstashshown = "stash";
		int totalsellprice = 0;
		int howmanyitems_affected = party.partystashitems.Count;
		// Every stash item counts. Each price is read by pointing activeitemID at one index and
		// adding the result to the total.
		for (int i=party.partystashitems.Count-1;i>-1;i--) {
			activeitemID = i;
			totalsellprice+=relevant_price_to_sell_to_shop();
		}
		party.invorstashshown = ""+starting_option;

		SpecialPleaseselectText.SetActive(false);
		// A shop with prohibit_sell hides the DO IT button whatever the count. Otherwise zero
		// items also hide it, so execution cannot start with nothing to sell. One item uses the
		// singular wording and more than one the plural.
		if (shop.prohibit_sell) {
			SpecialOutcomeText.GetComponent<Text>().text = "The shopowner does not buy items.";
			SpecialDoItBtn.SetActive(false);
		} else {
			if (howmanyitems_affected>1) {
				SpecialOutcomeText.GetComponent<Text>().text = ""+howmanyitems_affected+" items affected.\nPrice: "+totalsellprice;
				SpecialDoItBtn.SetActive(true);
			} else if (howmanyitems_affected==1) {
				SpecialOutcomeText.GetComponent<Text>().text = ""+howmanyitems_affected+" item affected.\nPrice: "+totalsellprice;
				SpecialDoItBtn.SetActive(true);
			} else {
				SpecialOutcomeText.GetComponent<Text>().text = ""+"No stash items.";
				SpecialDoItBtn.SetActive(false);
			}
		}
	}

	public void sell_all_inv_special_selected () {
		unselect_all_specials();
		SpecialsChoiceSelected = "sell_all_inv";

		SellInvChoiceBtn.SetActive(false);
		SellInvSelectedImage.SetActive(true);

		string starting_option = ""+party.invorstashshown;
		party.invorstashshown = "inv";
		int totalsellprice = 0;
		// Same flow as the stash version, but over the inventory list with the view set to "inv".
		int howmanyitems_affected = party.partyinvitems.Count;
		for (int i=party.partyinvitems.Count-1;i>-1;i--) {
			activeitemID = i;
			totalsellprice+=relevant_price_to_sell_to_shop();
		}
		party.invorstashshown = ""+starting_option;

		SpecialPleaseselectText.SetActive(false);
		if (shop.prohibit_sell) {
			SpecialOutcomeText.GetComponent<Text>().text = "The shopowner does not buy items.";
			SpecialDoItBtn.SetActive(false);
		} else {
			if (howmanyitems_affected>1) {
				SpecialOutcomeText.GetComponent<Text>().text = ""+howmanyitems_affected+" items affected.\nPrice: "+totalsellprice;
				SpecialDoItBtn.SetActive(true);
			} else if (howmanyitems_affected==1) {
				SpecialOutcomeText.GetComponent<Text>().text = ""+howmanyitems_affected+" item affected.\nPrice: "+totalsellprice;
				SpecialDoItBtn.SetActive(true);
			} else {
				SpecialOutcomeText.GetComponent<Text>().text = ""+"No inventory\nitems.";
				SpecialDoItBtn.SetActive(false);
			}
		}
	}

	public void id_all_special_selected () {
		unselect_all_specials();
		SpecialsChoiceSelected = "id_all";

		IdAllChoiceBtn.SetActive(false);
		IdAllSelectedImage.SetActive(true);

		string starting_option = ""+party.invorstashshown;
		int totalsellprice = 0;
		// Unlike the sell-all choices, this count is built up only from items that pass the
		// filter: unidentified items whose item_class appears in shop.id_able_itemclasses. Both
		// the inventory and the stash are scanned.
		int howmanyitems_affected = 0;
		party.invorstashshown = "inv";
		for (int i=party.partyinvitems.Count-1;i>-1;i--) {
			if (party.partyinvitems[i].identified.Equals("NO") && shop.id_able_itemclasses.Contains(party.partyinvitems[i].item_class)) {
				activeitemID = i;
				totalsellprice+=relevant_price_to_id_at_shop();
				howmanyitems_affected++;
			}
		}
		party.invorstashshown = "stash";
		for (int i=party.partystashitems.Count-1;i>-1;i--) {
			if (party.partystashitems[i].identified.Equals("NO") && shop.id_able_itemclasses.Contains(party.partystashitems[i].item_class)) {
				activeitemID = i;
				totalsellprice+=relevant_price_to_id_at_shop();
				howmanyitems_affected++;
			}
		}
		party.invorstashshown = ""+starting_option;

		//equipment:
		for (int pl=0;pl<6;pl++){
			// Inside this loop pl is the local player index, which hides the field pl. Equipped
			// items are counted when their slot tracker reads "filled" and they are unidentified;
			// this test does not check id_able_itemclasses. Their price comes from the overload
			// that takes the item, so activeitemID is not used here.
			for (int slotindex=0;slotindex<12;slotindex++){
				if (players[pl].playerequipmenttracker[slotindex].Equals("filled") && players[pl].playerequipment[slotindex].identified.Equals("NO")) {
					totalsellprice+=relevant_price_to_id_at_shop_with_item(players[pl].playerequipment[slotindex]);
					howmanyitems_affected++;
				}
			}
		}
		SpecialPleaseselectText.SetActive(false);
		// ID costs gold instead of paying it, and prohibit_sell is not checked. If the party has
		// less gold than the total, the button is hidden and "(TOO MUCH !)" is appended. For
		// example, 3 items at a total of 120 with 100 gold shows the warning and no button.
		if (howmanyitems_affected>1) {
			SpecialOutcomeText.GetComponent<Text>().text = ""+howmanyitems_affected+" items affected.\nPrice: "+totalsellprice;
			if (party.partygold<totalsellprice) {
				SpecialDoItBtn.SetActive(false);
				SpecialOutcomeText.GetComponent<Text>().text = ""+howmanyitems_affected+" items affected.\nPrice: "+totalsellprice+" (TOO MUCH !)";
			} else {
				SpecialDoItBtn.SetActive(true);
			}
		} else if (howmanyitems_affected==1) {
			SpecialOutcomeText.GetComponent<Text>().text = ""+howmanyitems_affected+" item affected.\nPrice: "+totalsellprice;
			if (party.partygold<totalsellprice) {
				SpecialDoItBtn.SetActive(false);
				SpecialOutcomeText.GetComponent<Text>().text = ""+howmanyitems_affected+" item affected.\nPrice: "+totalsellprice+" (TOO MUCH !)";
			} else {
				SpecialDoItBtn.SetActive(true);
			}
		} else {
			SpecialOutcomeText.GetComponent<Text>().text = ""+"No unidentified items\nthe owner can ID.";
			SpecialDoItBtn.SetActive(false);
		}
	}

	public void sell_all_cursed_special_selected () {
		unselect_all_specials();
		SpecialsChoiceSelected = "sell_all_cursed";

		SellCursedChoiceBtn.SetActive(false);
		SellCursedSelectedImage.SetActive(true);

		string starting_option = ""+party.invorstashshown;
		int totalsellprice = 0;
		int howmanyitems_affected = 0;
		party.invorstashshown = "inv";
		for (int i=party.partyinvitems.Count-1;i>-1;i--) {
			// An item counts as cursed when curse is above -1, but only once identified.
			// Unidentified cursed items are left out of the preview and the sale.
			if (party.partyinvitems[i].curse>-1 && party.partyinvitems[i].identified.Equals("YES")) {
				activeitemID = i;
				totalsellprice+=relevant_price_to_sell_to_shop();
				howmanyitems_affected++;
			}
		}
		party.invorstashshown = "stash";
		for (int i=party.partystashitems.Count-1;i>-1;i--) {
			if (party.partystashitems[i].curse>-1 && party.partystashitems[i].identified.Equals("YES")) {
				activeitemID = i;
				totalsellprice+=relevant_price_to_sell_to_shop();
				howmanyitems_affected++;
			}
		}

		party.invorstashshown = ""+starting_option;

		SpecialPleaseselectText.SetActive(false);
		if (shop.prohibit_sell) {
			SpecialOutcomeText.GetComponent<Text>().text = "The shopowner does not buy items.";
			SpecialDoItBtn.SetActive(false);
		} else {
			if (howmanyitems_affected>1) {
				SpecialOutcomeText.GetComponent<Text>().text = ""+howmanyitems_affected+" items affected.\nPrice: "+totalsellprice;
				SpecialDoItBtn.SetActive(true);
			} else if (howmanyitems_affected==1) {
				SpecialOutcomeText.GetComponent<Text>().text = ""+howmanyitems_affected+" item affected.\nPrice: "+totalsellprice;
				SpecialDoItBtn.SetActive(true);
			} else {
				SpecialOutcomeText.GetComponent<Text>().text = ""+"No cursed\nitems.";
				SpecialDoItBtn.SetActive(false);
			}
		}
	}

	public void sell_all_bland_special_selected () {
		unselect_all_specials();
		SpecialsChoiceSelected = "sell_all_bland";

		SellBlandChoiceBtn.SetActive(false);
		SellBlandSelectedImage.SetActive(true);

		string starting_option = ""+party.invorstashshown;
		int totalsellprice = 0;
		int howmanyitems_affected = 0;
		party.invorstashshown = "inv";
		for (int i=party.partyinvitems.Count-1;i>-1;i--) {
			// Blandness is decided by is_this_item_bland, and equipped items are not scanned.
			if (is_this_item_bland(party.partyinvitems[i])) {
				activeitemID = i;
				totalsellprice+=relevant_price_to_sell_to_shop();
				howmanyitems_affected++;
			}
		}
		party.invorstashshown = "stash";
		for (int i=party.partystashitems.Count-1;i>-1;i--) {
			if (is_this_item_bland(party.partystashitems[i])) {
				activeitemID = i;
				totalsellprice+=relevant_price_to_sell_to_shop();
				howmanyitems_affected++;
			}
		}

		party.invorstashshown = ""+starting_option;

		SpecialPleaseselectText.SetActive(false);
		if (shop.prohibit_sell) {
			SpecialOutcomeText.GetComponent<Text>().text = "The shopowner does not buy items.";
			SpecialDoItBtn.SetActive(false);
		} else {
			if (howmanyitems_affected>1) {
				SpecialOutcomeText.GetComponent<Text>().text = ""+howmanyitems_affected+" items affected.\nPrice: "+totalsellprice;
				SpecialDoItBtn.SetActive(true);
			} else if (howmanyitems_affected==1) {
				SpecialOutcomeText.GetComponent<Text>().text = ""+howmanyitems_affected+" item affected.\nPrice: "+totalsellprice;
				SpecialDoItBtn.SetActive(true);
			} else {
				SpecialOutcomeText.GetComponent<Text>().text = ""+"No bland\nitems.";
				SpecialDoItBtn.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Insignia are never bland. Any other item is bland only when both prefix and suffix are
	/// "&lt;blank&gt;" and its condition maps to an index below 4. A condition that indexofcond
	/// cannot find (-1) logs an error and counts as not bland.
	/// </summary>
	private bool is_this_item_bland (Itemclass theitem) {
		if (theitem.item_class.Equals("insignia")) {	//condition is always decrepit for this but def shouldn't be bland
			return false;
		}
		int condition_index = item_creator.indexofcond(theitem.condition);
		if (condition_index==-1) {
			Debug.LogError("unsupported item condition: "+theitem.condition);
			return false;
		}
		if (theitem.suffix.Equals("<blank>") && theitem.prefix.Equals("<blank>") && condition_index<4) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each branch repeats the filter used by its preview, so the items removed and the gold paid
	/// match what the panel showed. Each price is read while the item is still at activeitemID and
	/// only then removed, and gold is changed once after both lists are processed.
	/// </summary>
	public void special_execute_Btn_clicked () {
		if (SpecialsChoiceSelected.Equals("sell_all_stash")) {
			string starting_option = ""+party.invorstashshown;
			party.invorstashshown = "stash";
			int totalsellprice = 0;
			for (int i=party.partystashitems.Count-1;i>-1;i--) {		//must iterate this way or it skips items as the upper index gets smaller AS they get removed!
				activeitemID = i;
				totalsellprice+=relevant_price_to_sell_to_shop();
				party.partystashitems.RemoveAt(activeitemID);	//must remove carefully as difference between item lists
			}
			party.partygold = (party.partygold)+totalsellprice;
			Music_mgr.play_gold_sound();
			party.invorstashshown = ""+starting_option;
			initialise_specials_panel();
		} else if (SpecialsChoiceSelected.Equals("sell_all_inv")) {		
			string starting_option = ""+party.invorstashshown;
			party.invorstashshown = "inv";
			int totalsellprice = 0;
			for (int i=party.partyinvitems.Count-1;i>-1;i--) {		//must iterate this way or it skips items as the upper index gets smaller AS they get removed!
				activeitemID = i;
				totalsellprice+=relevant_price_to_sell_to_shop();
				party.partyinvitems.RemoveAt(activeitemID);	//must remove carefully as difference between item lists
			}
			party.partygold = (party.partygold)+totalsellprice;
			Music_mgr.play_gold_sound();
			party.invorstashshown = ""+starting_option;
			initialise_specials_panel();
		} else if (SpecialsChoiceSelected.Equals("id_all")) {
			string starting_option = ""+party.invorstashshown;
			int totalsellprice = 0;
			party.invorstashshown = "inv";
			for (int i=party.partyinvitems.Count-1;i>-1;i--) {
				if (party.partyinvitems[i].identified.Equals("NO") && shop.id_able_itemclasses.Contains(party.partyinvitems[i].item_class)) {
					activeitemID = i;
					totalsellprice+=relevant_price_to_id_at_shop();
					party.partyinvitems[i].identified = "YES";
				}
			}
			party.invorstashshown = "stash";
			for (int i=party.partystashitems.Count-1;i>-1;i--) {
				if (party.partystashitems[i].identified.Equals("NO") && shop.id_able_itemclasses.Contains(party.partystashitems[i].item_class)) {
					activeitemID = i;
					totalsellprice+=relevant_price_to_id_at_shop();
					party.partystashitems[i].identified = "YES";
				}
			}

			//equipment:
			for (int pl=0;pl<6;pl++){
				for (int slotindex=0;slotindex<12;slotindex++){
					if (players[pl].playerequipmenttracker[slotindex].Equals("filled") && players[pl].playerequipment[slotindex].identified.Equals("NO")) {
						totalsellprice+=relevant_price_to_id_at_shop_with_item(players[pl].playerequipment[slotindex]);
						players[pl].playerequipment[slotindex].identified = "YES";
					}
				}
			}

			// The ID total is subtracted from the party's gold, while the sell branches add their
			// totals.
			party.partygold = (party.partygold)-totalsellprice;
			Music_mgr.play_gold_sound();
			party.invorstashshown = ""+starting_option;
			initialise_specials_panel();
		} else if (SpecialsChoiceSelected.Equals("sell_all_cursed")) {	//only affects unequipped items
			string starting_option = ""+party.invorstashshown;
			int totalsellprice = 0;
			party.invorstashshown = "inv";
			for (int i=party.partyinvitems.Count-1;i>-1;i--) {		//must iterate this way or it skips items as the upper index gets smaller AS they get removed!
				if (party.partyinvitems[i].curse>-1 && party.partyinvitems[i].identified.Equals("YES")) {
					activeitemID = i;
					totalsellprice+=relevant_price_to_sell_to_shop();
					party.partyinvitems.RemoveAt(activeitemID);	//must remove carefully as difference between item lists
				}
			}
			party.invorstashshown = "stash";
			for (int i=party.partystashitems.Count-1;i>-1;i--) {		//must iterate this way or it skips items as the upper index gets smaller AS they get removed!
				if (party.partystashitems[i].curse>-1 && party.partystashitems[i].identified.Equals("YES")) {
					activeitemID = i;
					totalsellprice+=relevant_price_to_sell_to_shop();
					party.partystashitems.RemoveAt(activeitemID);	//must remove carefully as difference between item lists
				}
			}
			party.partygold = (party.partygold)+totalsellprice;
			Music_mgr.play_gold_sound();
			party.invorstashshown = ""+starting_option;
			initialise_specials_panel();
		} else if (SpecialsChoiceSelected.Equals("sell_all_bland")) {
			string starting_option = ""+party.invorstashshown;
			int totalsellprice = 0;
			party.invorstashshown = "inv";
			for (int i=party.partyinvitems.Count-1;i>-1;i--) {		//must iterate this way or it skips items as the upper index gets smaller AS they get removed!
				if (is_this_item_bland(party.partyinvitems[i])) {
					activeitemID = i;
					totalsellprice+=relevant_price_to_sell_to_shop();
					party.partyinvitems.RemoveAt(activeitemID);	//must remove carefully as difference between item lists
				}
			}
			party.invorstashshown = "stash";
			for (int i=party.partystashitems.Count-1;i>-1;i--) {		//must iterate this way or it skips items as the upper index gets smaller AS they get removed!
				if (is_this_item_bland(party.partystashitems[i])) {
					activeitemID = i;
					totalsellprice+=relevant_price_to_sell_to_shop();
					party.partystashitems.RemoveAt(activeitemID);	//must remove carefully as difference between item lists
				}
			}
			party.partygold = (party.partygold)+totalsellprice;
			Music_mgr.play_gold_sound();
			party.invorstashshown = ""+starting_option;
			initialise_specials_panel();
		} else {
			Debug.LogError("with a specialchoiceselect of "+SpecialsChoiceSelected+" the DO IT button should not have been active!");
		}

		// The particle effect plays after every branch, including the one that only logs an error.
		Particles_gold_shopspecial.GetComponent<ParticleSystem>().Play();
	}



	//______completed special-sell functionalities
	private void initialise_specials_panel () {
		// Called after each execution as well as on opening. All choices are cleared, so a new
		// preview is needed before DO IT shows again, and the gold label shows the updated total.
		unselect_all_specials();
		SpecialShopOwnerImage.GetComponent<Image>().sprite = ShopOwnerImage.GetComponent<Image>().sprite;
		SpecialPartygoldText.GetComponent<Text>().text = "PARTY GOLD: "+party.partygold;
	}

	private void unselect_all_specials () {
		// "none" matches no branch in special_execute_Btn_clicked, which marks the state as having
		// nothing to execute.
		SpecialsChoiceSelected = "none";

		SellStashChoiceBtn.SetActive(true);
		SellStashSelectedImage.SetActive(false);
		SellInvChoiceBtn.SetActive(true);
		SellInvSelectedImage.SetActive(false);
		IdAllChoiceBtn.SetActive(true);
		IdAllSelectedImage.SetActive(false);
		SellCursedChoiceBtn.SetActive(true);
		SellCursedSelectedImage.SetActive(false);
		SellBlandChoiceBtn.SetActive(true);
		SellBlandSelectedImage.SetActive(false);
		SpecialPleaseselectText.SetActive(true);
		SpecialOutcomeText.GetComponent<Text>().text = "";
		SpecialDoItBtn.SetActive(false);
	}

	public void SpecialsBtn_clicked () {
		// Item highlights are cleared before the panel opens, since bulk actions can remove or
		// change the highlighted items.
		clear_all_possible_item_highlights();
		initialise_specials_panel();
		Music_mgr.play_turnpage_sound();
		ShopSpecialsPanel.SetActive(true);
	}

	public void BackFromSpecialsBtn_clicked () {
		// Bulk sells can shorten the inventory and stash lists while the panel is open. That is
		// why check_invstashstart_is_valid runs before the page and item views are redrawn.
		ShopSpecialsPanel.SetActive(false);
		clear_all_possible_item_highlights();
		check_invstashstart_is_valid();
		update_invstash_pagedisplay();
		update_invstash_itemdisplay();
		Music_mgr.play_turnpage_sound();
	}
}
