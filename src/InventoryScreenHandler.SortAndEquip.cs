/*
 * Runs the shop, sorting, equipping and stat-raising actions of the inventory screen.
 * prepare_for_shopentry loads a shop's stock from party.shopitems under a map-and-NPC key and
 * replaces part of it based on elapsed game time. It sets shopprefix, which pass_back_shopitems
 * needs before any shop sort can store its result. Each sort helper drains its input list into a
 * new list, so the handlers assign the result back, reset the first shown index and redraw. Equip
 * and remove move items between the party inventory or stash and a player's equipment slots,
 * keeping the tracker strings, weapon-hand count and at-will action in step, then recompute stats
 * and redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class InventoryScreenHandler : ManagersThatResizeStuff
{	
	/// <summary>
	/// Shop stock is paged in groups of 8, with shop_firstshowing as a 1-based index of the first
	/// visible item.
	/// </summary>
	void update_shop_pagedisplay()
	{
		string just_text_to_show= "NO ITEMS";
		int shop_itemcount = shopitems.Count;
		int shop_firstshowing_here = shop_firstshowing;
		
		// Plus is offered only when an item exists beyond the current eight, e.g. first 1 and 9
		// items gives 9 > 8.
		if (shop_itemcount > (shop_firstshowing_here + 7) ) {
			ShopItemsPlusBtn.SetActive(true);
		} else {
			ShopItemsPlusBtn.SetActive(false);
		}
		if (shop_firstshowing_here > 1 ) {
			ShopItemsMinusBtn.SetActive(true);
		} else {
			ShopItemsMinusBtn.SetActive(false);
		}
		
		// Example: 17 items gives 17/8 = 2 full pages plus a remainder, so 3 pages; first 9 gives
		// 9/8 + 1 = page 2. A first index of 0 or an empty stock keeps "NO ITEMS".
		if (shop_firstshowing_here > 0 & shop_itemcount > 0) {
			int total_pages = shop_itemcount/8;
			if (shop_itemcount > (total_pages * 8)) {
				total_pages ++;}
			int current_page = (shop_firstshowing_here/8) + 1;
			just_text_to_show = "PAGE " + current_page + " / " + total_pages;
		}
		ShopItemspageText.GetComponent<Text>().text = string.Empty + just_text_to_show;
	}

	void display_clear_shopheaderstuff()
	{
		// Shows the owner's picture and display name from the shop loaded by
		// prepare_for_shopentry.
		ShopOwnerImage.GetComponent<Image>().sprite = pic_ref.give_npc_pic (shop.picid);
		ShopOwnerText.GetComponent<Text>().text = shop.displayname;
	}

	void pass_back_shopitems()
	{
		// "none" marks that no shop key has been set yet, so there is no dictionary entry to
		// write.
		if (shopprefix.Equals ("none")) {
			Debug.LogError("cannot pass back shopitems because none were read!");
		} else {
			// The sort helpers empty the list they are given, and that list is the object stored
			// under this key, so this write makes the dictionary hold the sorted list.
			party.shopitems[shopprefix] = shopitems;
		}
	}
	
	public void prepare_for_shopentry(int NPCid)
	{
		shop = NPC_ref.give_NPC(party.currentmap, NPCid).shop_specs;
		
		// Key example: map 3 and NPC 12 give "1003_12"; the shop list is stored per map and NPC.
		shopprefix = string.Empty + (1000 + party.currentmap) + "_" + NPCid;
		
		if (!party.shopitems.ContainsKey (shopprefix)) {
			// if this shop has never been visited before, initiate its item list here
			party.shopitems[shopprefix] = new List<Itemclass>();
		}
		// shopitems is the same list object as the dictionary entry, so additions and removals
		// below change the stored stock directly.
		shopitems = party.shopitems[shopprefix];
		
		///// which items have disappeared from their stock?
		// create as many items that are now gone
		int duration_since_last_shop_visit = party.totalgametime - party.when_shop_last_visited(party.currentmap, NPCid);
		int intended_shopitemcount = shop.size_of_shopstock;
		int current_shopitemcount = shopitems.Count;
		
		// In this method new_shopitems_to_create counts items deleted by the loop below, and
		// old_items_to_remove counts items added. The deletion count is capped by both the current
		// and the intended stock size. Example: 500 time units at 100 per item gives 5.
		int new_shopitems_to_create = Mathf.Min(current_shopitemcount, Mathf.Min(intended_shopitemcount,  
		                                                                          duration_since_last_shop_visit / shop.time_for_one_item_to_disappear));
		// Random.Range with int bounds excludes the maximum, so the factor is 3 to 6. The
		// multiplication runs before the integer division. Example: 2 deletions, intended 20,
		// current 10 and factor 3 give 2 + 30/10 = 5 additions. When the stock is above its
		// intended size this term is negative.
		int old_items_to_remove = new_shopitems_to_create + (intended_shopitemcount - current_shopitemcount) * Random.Range(3,7)/10;	
		// Below 20% of the intended size the refill factor becomes 6 or 7, so more of the gap is
		// filled.
		if (current_shopitemcount < (int) (0.2f*intended_shopitemcount))
		{// if the stock is very small: go towards a 50% turnover
			old_items_to_remove = new_shopitems_to_create + (intended_shopitemcount - current_shopitemcount) * Random.Range(6,8)/10;	
		}
		
		// Example: intended 10, current 20, 10 deletions and 5 additions give min(10, 5) = 5. The
		// extra deletions are (20..79)*5/100, which is 1 to 3.
		if (current_shopitemcount > Mathf.Max(0, intended_shopitemcount)) 
		{// for cases when the intended shopitemcount was reduced below the previous stock size, 
			// remove more old items
			new_shopitems_to_create += (20+Random.Range(0,60))*Mathf.Min(current_shopitemcount - intended_shopitemcount, old_items_to_remove)/100;
		}
		
		// Each step deletes one random item; the index range shrinks as the list does.
		for (; new_shopitems_to_create > 0; new_shopitems_to_create--)
		{// remove old items
			int whichto_delete = Random.Range(0, shopitems.Count);
			shopitems.RemoveAt(whichto_delete);
		}
		
		/////items to be added
		
		// find total chance
		int total_chance_intended = 0;
		// Total weight of the variant list this shop draws from, used as the upper bound of each
		// roll.
		if (!shop.is_this_insignia_shop) {
			for (int i = 0; i < shop.itemvariants.Count; i++) {
				total_chance_intended += shop.itemvariants[i].chance;
			}
		} else {
			for (int i = 0; i < shop.insigniavariants.Count; i++) {
				total_chance_intended += shop.insigniavariants[i].chance;
			}
		}
		
		// create new items into the item pool
		int chance_here = 0;
		// lastindex is the size of the variant list in use; when it is 0 no items are added,
		// because indexing that list would fail.
		int lastindex = shop.itemvariants.Count;
		if (shop.is_this_insignia_shop) {
			lastindex = shop.insigniavariants.Count;}
		
		while (old_items_to_remove > 0 & lastindex > 0)
		{
			// The index restarts at 0 for every new item; with a single variant no roll is made
			// and that variant is used.
			int itemvariant_index_here = 0;
			if (!shop.is_this_insignia_shop) {
				Lootclass itemvariant_here = shop.itemvariants[itemvariant_index_here];
				if (shop.itemvariants.Count >= 2) {
					// Roll in 0..total-1, then walk the list, subtracting each weight until one is
					// not smaller than the remainder. Example: weights 5,3,2 and roll 7: 5 < 7
					// leaves 2, and 3 ≥ 2 picks the second variant.
					chance_here = Random.Range(0,total_chance_intended);
					while (itemvariant_here.chance < chance_here) {// and increase the index
						chance_here -= itemvariant_here.chance;
						itemvariant_index_here ++;
						// If the walk passes the last variant, it rerolls and starts again from
						// the first.
						if (itemvariant_index_here >= shop.itemvariants.Count) {
							Debug.Log("problem: trying to find itemcharacteristics match for shop item, but it left the range. amount over: " + chance_here+ ".  will try again.");
							chance_here = Random.Range(0,total_chance_intended);
							itemvariant_index_here = 0;
						}
						itemvariant_here = shop.itemvariants[itemvariant_index_here];
					}
				}
				Itemclass newitem = item_creator.give_item(itemvariant_here);
				// Shop stock is marked identified when it is created.
				newitem.identified = "YES";
				shopitems.Add (newitem);
				old_items_to_remove --;	
			} else {
				// Insignia shops use the same weighted walk over insigniavariants and create
				// insignias instead of items.
				Insignialootclass insignia_here = shop.insigniavariants[itemvariant_index_here];
				if (shop.insigniavariants.Count >= 2) {
					chance_here = Random.Range(0,total_chance_intended);
					while (insignia_here.chance < chance_here) {// and increase the index
						chance_here -= insignia_here.chance;
						itemvariant_index_here ++;
						if (itemvariant_index_here >= shop.insigniavariants.Count) {
							Debug.Log("problem: trying to find insignia characteristics match for shop item, but it left the range. amount over: " + chance_here+ ".  will try again.");
							chance_here = Random.Range(0,total_chance_intended);
							itemvariant_index_here = 0;
						}
						insignia_here = shop.insigniavariants[itemvariant_index_here];
					}
				}
				Itemclass newinsignia = insignia_creator.create_insignia(insignia_here, false);
				newinsignia.identified = "YES";
				shopitems.Add (newinsignia);
				old_items_to_remove --;	
			}
		}
		// Stores the visit time that the elapsed-time calculation above reads on the next entry.
		party.update_shopvisited_time(party.currentmap,NPCid);
	}

	public void initiate_shopview()
	{
		// Leaves fight mode so the equip and remove handlers below will act, and sets shop mode
		// before the display switch reads it.
		clear_popup();
		am_I_in_fight = false;
		shop_or_loot_mode = "shop";
		change_display_to_shop();
	}


	/// <summary>
	/// Rebuilds the screen for loot mode. Only the tab button for the current shop_or_loot_mode is
	/// shown, and the loot tab is tinted cyan. The loot action buttons start hidden until an item
	/// is chosen.
	/// </summary>
	public void change_display_to_loot(){
		displaymode = "loot";
		Music_mgr.play_turnpage_sound();
		hide_everything();
		EquipmentPanel.SetActive(true);
		select_player(pl, false);
		show_playerequipment();
		ItemNarrativePanel.SetActive(true);
		clear_item_narrative();
		ItemButtonPanel.SetActive(false);
		
		InvModeSelectPanel.SetActive(true);
		ShopBtn.SetActive(shop_or_loot_mode.Equals("shop"));
		LootBtn.SetActive(shop_or_loot_mode.Equals("loot"));
		
		StatsBtn.GetComponent<Image>().color = Color.white;
		AbilitiesBtn.GetComponent<Image>().color = Color.white;
		
		ShopBtn.GetComponent<Image>().color = Color.white;
		LootBtn.GetComponent<Image>().color = Color.cyan;
		
		LootChangePanel.SetActive(true);
		LootToInvBtn.SetActive(false);
		LootToStashBtn.SetActive(false);
		CompareLootBtn.SetActive(false);
		LootSeeClassBtn.SetActive(false);
		LootItemPossibleText.SetActive(false);
		
		// Loot paging restarts at item 1 and is validated before the page text and item slots are
		// drawn.
		loot_firstshowing = 1;
		check_lootstart_is_valid();
		update_loot_pagedisplay();
		update_loot_itemdisplay ();
		LootContentPanel.SetActive(true);
		LootActionPanel.SetActive(true);
		
		InvStatsModePanel.SetActive (false);
		CharDetailsPanel.SetActive(false);

		InventorySelectPanel.SetActive(true);
		InventorySortPanel.SetActive(true);
		InventoryChangePanel.SetActive(true);
		// The inventory or stash side is validated and redrawn as well, since it shares the
		// screen.
		check_invstashstart_is_valid();
		update_invstash_pagedisplay();
		InventoryBigContentPanel.SetActive(true);
		update_invstash_itemdisplay();
	}

	public void lootBtn_clicked()
	{
		change_display_to_loot();
	}

	public void shopBtn_clicked()
	{
		change_display_to_shop();
	}

	public void sort_shop_by_classfit_Btn_clicked()
	{
		clear_all_possible_item_highlights();
		// The result replaces shopitems because the old list is emptied by the sort;
		// pass_back_shopitems then stores the new list under the shop key.
		shopitems = sort_by_classfit(shopitems);
		pass_back_shopitems();
		shop_firstshowing = 1;
		check_shopstart_is_valid();
		update_shop_pagedisplay();
		update_shop_itemdisplay();
		Music_mgr.play_turnpage_sound();

	}
	
	public void sort_shop_by_type_Btn_clicked()
	{
		clear_all_possible_item_highlights();
		shopitems = sort_by_type(shopitems);
		pass_back_shopitems();
		shop_firstshowing = 1;
		check_shopstart_is_valid();
		update_shop_pagedisplay();
		update_shop_itemdisplay();
		Music_mgr.play_turnpage_sound();

	}
	
	public void sort_shop_by_price_Btn_clicked()
	{
		clear_all_possible_item_highlights();
		// Shop prices sort ascending; unidentified items are not pushed to the end here.
		shopitems = sort_by_price(shopitems, false);
		pass_back_shopitems();
		shop_firstshowing = 1;
		check_shopstart_is_valid();
		update_shop_pagedisplay();
		update_shop_itemdisplay();
		Music_mgr.play_turnpage_sound();

	}
		
	public void sort_invstash_by_value_Btn_clicked()
	{
		clear_all_possible_item_highlights();
		// Sorts whichever of inventory or stash is shown and resets only that list's first shown
		// index. Unidentified items count as the highest price and end up last.
		if (party.invorstashshown.Equals("inv")) {
			party.partyinvitems = sort_by_price(party.partyinvitems, true);
			inv_firstshowing = 1;
		} else {
			party.partystashitems = sort_by_price(party.partystashitems, true);		
			stash_firstshowing = 1;
		}
		
		check_invstashstart_is_valid();
		update_invstash_pagedisplay();
		update_invstash_itemdisplay();
		Music_mgr.play_turnpage_sound();

	}

	public void sort_invstash_by_type_Btn_clicked()
	{
		clear_all_possible_item_highlights();
		if (party.invorstashshown.Equals("inv")) {
			// The sorted list is assigned back because sort_by_type empties the list it is given.
			party.partyinvitems = sort_by_type(party.partyinvitems);
			inv_firstshowing = 1;
		} else {
			party.partystashitems = sort_by_type(party.partystashitems);		
			stash_firstshowing = 1;
		}
		
		check_invstashstart_is_valid();
		update_invstash_pagedisplay();
		update_invstash_itemdisplay();
		Music_mgr.play_turnpage_sound();

	}

	public void sort_invstash_by_classfit_Btn_clicked()
	{
		clear_all_possible_item_highlights();
		if (party.invorstashshown.Equals("inv")) {
			// Same pattern as the other list sorts: the result is a new list and the old one is
			// emptied.
			party.partyinvitems = sort_by_classfit(party.partyinvitems);
			inv_firstshowing = 1;
		} else {
			party.partystashitems = sort_by_classfit(party.partystashitems);		
			stash_firstshowing = 1;
		}
		
		check_invstashstart_is_valid();
		update_invstash_pagedisplay();
		update_invstash_itemdisplay();
		Music_mgr.play_turnpage_sound();

	}

	/// <summary>
	/// Stable partition: items with no reason against equipping for the current player come first
	/// in their original order, then all others. The input list is emptied.
	/// </summary>
	List< Itemclass > sort_by_classfit(List< Itemclass > inputlist)
	{
		List< Itemclass > returnlist = new List< Itemclass > ();
		
		// fill returnlist with items in inputlist that are equippable by current player
		for (int i = 0; i < inputlist.Count; i++) {
			// An empty reason list means the item can be equipped; i-- keeps the index on the
			// element that moves into the removed position.
			if (any_reason_this_item_is_not_equippable(inputlist[i]).Count == 0) {
				returnlist.Add( inputlist[i]);
				inputlist.RemoveAt(i);
				i--;}
		}
		
		// throw anything else into returnlist, too
		for (int i = 0; i < inputlist.Count; i--, i++) {
			returnlist.Add(inputlist[i]);
			inputlist.RemoveAt(i);
		}
		return returnlist;
	}

	/// <summary>
	/// Groups items by item_ID in ascending order from 0 to itemtypes.Count-1, keeping their
	/// original order within each ID. This is O(types × items).
	/// </summary>
	List< Itemclass > sort_by_type(List< Itemclass > inputlist)
	{
		List< Itemclass > returnlist = new List< Itemclass > ();
		
		// in order of the itemtypes specified, sequentially sort them into the returnlist
		for (int i = 0; i < item_ref.itemtypes.Count; i++) {
			for (int e = 0; e < inputlist.Count; e++) {
				if (inputlist[e].item_ID == i) {
					returnlist.Add( inputlist[e]);
					inputlist.RemoveAt(e);
					e--;}
			}
		}
		// Items whose item_ID falls outside that range stay in the input list and are only logged;
		// the returned list holds just the matched items.
		if (inputlist.Count > 0) {
			Debug.LogError("inputlist sorted by type but stuff left at the end, for example itemid " + inputlist[0].item_ID + " with itemclass " + inputlist[0].item_class);}

		return returnlist;
	}

	/// <summary>
	/// Insertion sort into ascending price order, using a parallel returnprices list so the index
	/// search compares ints. With the flag set, items marked "NO" use 999999999 and sort last. The
	/// input list is emptied.
	/// </summary>
	List< Itemclass > sort_by_price(List< Itemclass > inputlist, bool make_unidentified_most_valuable)
	{
		List< Itemclass > returnlist = new List< Itemclass > ();
		List< int > returnprices = new List<int> ();
		
		// put in price order
		for (int i = 0; i < inputlist.Count; i++) {
			int price_here = inputlist[i].price;
			if (make_unidentified_most_valuable && inputlist[i].identified.Equals("NO")) {
				price_here = 999999999;
			}
			// An item is placed before the first strictly higher price, so equal prices keep their
			// input order. Example: [10,20,20] with 15 goes at index 1, and another 20 is
			// appended.
			int index_here = index_to_put_in_by_price(returnprices, price_here);
			if (index_here == -1) {
				returnprices.Add(price_here);
				returnlist.Add( inputlist[i]);
				inputlist.RemoveAt(i);
				i--;
			} else {
				returnprices.Insert(index_here, price_here);
				returnlist.Insert(index_here, inputlist[i]);
				inputlist.RemoveAt(i);
				i--;
			}
		}
		
		if (inputlist.Count > 0) {
			Debug.LogError("inputlist sorted by price but stuff left at the end, for example itemid " + inputlist[0].item_ID + " with itemclass " + inputlist[0].item_class);}

		return returnlist;
	}
	
	/// <summary>
	/// Returns the first index whose price is greater than newprice, or -1 when there is none,
	/// including on an empty list.
	/// </summary>
	int index_to_put_in_by_price(List<int> listsofar, int newprice)
	{
		int index_to_check_now = 0;
		bool found = false;
	

		while ((listsofar.Count > index_to_check_now) & (!found)) {
			if (listsofar[index_to_check_now] > newprice) {
				found = true;
			} else {
				index_to_check_now++;
			}
		}
		if (listsofar.Count <= index_to_check_now) {
			index_to_check_now = -1; // this is needed for Insert() function for not-found cases
		}
	
		return index_to_check_now;
	}

	int TP_needed_to_raise_stat(int statnow)
	{
		// Cost grows by one TP per three points above 5, with a minimum of 2. Example: stat 14
		// costs 9/3 = 3, while stat 10 gives 5/3 = 1 and so costs 2.
		return(Mathf.Max(2, (statnow-5)/3));
	}

	public void raiseSTR_click()
	{
		// The button is hidden first; stats are recalculated and the display refreshed in both
		// branches.
		RaiseSTRBtn.SetActive(false);
		
		int strnow = players[pl].plbaseSTR;
		int TP_needed = TP_needed_to_raise_stat(strnow);
		int TP_available = players[pl].plleveluppoints;
		
		// Too few TP leaves the stat and points unchanged and only logs the click.
		if (TP_needed > TP_available) {
			Debug.LogError("dangerous click on RaiseSTR Btn despite the TP needed not available (" + TP_available + " vs. " + TP_needed);
		} else {
			Music_mgr.play_levelup_sound();
			TP_available -= TP_needed;
			strnow ++;
			players[pl].plleveluppoints = 0 + TP_available;
			players[pl].plbaseSTR = 0 + strnow;
		}
		
		game_data.calculate_playerstats(pl);
		
		update_playerdisplay(false);
	}

	public void raiseDEX_click()
	{
		RaiseDEXBtn.SetActive(false);
		
		// Same TP rule and update order as raiseSTR_click, applied to base DEX.
		int dexnow = players[pl].plbaseDEX;
		int TP_needed = TP_needed_to_raise_stat(dexnow);
		int TP_available = players[pl].plleveluppoints;
		
		if (TP_needed > TP_available) {
			Debug.LogError("dangerous click on RaiseDEX Btn despite the TP needed not available (" + TP_available + " vs. " + TP_needed);
		} else {
			Music_mgr.play_levelup_sound();
			TP_available -= TP_needed;
			dexnow ++;
			players[pl].plleveluppoints = 0 + TP_available;
			players[pl].plbaseDEX = 0 + dexnow;
		}
		
		game_data.calculate_playerstats(pl);
		
		update_playerdisplay(false);
	}

	public void equipmentslot_clicked(int slot)
	{
		clear_all_possible_item_highlights();
		// activeitemID now holds an equipment slot index, which execute_remove_clicked reads.
		activeitemID = 0 + slot;

		// Only filled slots react; clicking an empty slot leaves the buttons and narrative as they
		// were.
		if (players[pl].playerequipmenttracker[slot].Equals("filled")) {
			IdentifyBtn.SetActive(false);
			EquipBtn.SetActive(false);
			RemoveBtn.SetActive(true);
			ItemPossibleText.SetActive(false);

			ToStashBtn.SetActive(false);
			SeeClassBtn.SetActive(false);
			ToInvBtn.SetActive(false);
			CompareBtn.SetActive(false);
			
			ItemButtonPanel.SetActive(true);
			Itemclass item_here = players[pl].playerequipment[slot];

			// The slot's frame colour from before the cyan tint is stored with the highlight
			// entry.
			highlights_active.Add(new highlight_trackerclass("equip", slot,
			                                                 equipmentslot_frames[slot].GetComponent<Image>().color));

			equipmentslot_frames[slot].GetComponent<Image>().color = Color.cyan;

			if (item_here.identified.Equals("YES")) {
				set_itemnarrative(item_here.fulltext);
			} else {
				set_itemnarrative_big(item_here.unid_fulltext + "\n");
				if (displaymode.Equals("shop")) {
					// A price of -1 means this shop cannot identify the item, so the identify
					// button stays hidden.
					int price_for_id = relevant_price_to_id_at_shop_with_item(item_here);
					ShopItemImage.GetComponent<Image>().sprite = pic_ref.give_item_pic (item_here.item_ID);
					if (price_for_id == -1)
					{
						IdentifyBtn.SetActive(false);					
						ShopIdentifyCannotText.GetComponent<Text>().text = "Not my expertise, cannot identify.";
						ShopIdentifyPriceText.GetComponent<Text>().text = string.Empty;
					} else {
						IdentifyBtn.SetActive(true);
						// Marks that the identify button now refers to an equipment slot rather
						// than a list item.
						does_id_btn_relate_to_equipment = true;
						ShopIdentifyCannotText.GetComponent<Text>().text = string.Empty;
						ShopIdentifyPriceText.GetComponent<Text>().text = "ID fee: " + price_for_id;
					}
				}
			}
			Music_mgr.play_UIbeep_sound();
		}
	}

	public void remove_clicked()
	{
		// During a fight only the warning text is shown and the equipment is left untouched.
		if (am_I_in_fight) {
			set_itemnarrative_big("\nYOU CANNOT CHANGE YOUR EQUIPMENT DURING A FIGHT.\n");
		} else {
			execute_remove_clicked();
		}
	}

	void execute_remove_clicked()
	{
		// The item goes to the inventory when the setting is "INVENTORY", or "WHAT IS OPEN" while
		// the inventory is shown; otherwise it goes to the stash.
		if (players[pl].playerequipmenttracker[activeitemID].Equals("filled")) {
			int slot_here = itemslot_for_itemclass[players[pl].playerequipment[activeitemID].item_class];
			Music_mgr.play_inv_sound_for_itemslot(slot_here);
			
			if (DM.GetComponent<SaveLoadScript>().whereto_itemsunequipped.Equals("INVENTORY") |
			    (DM.GetComponent<SaveLoadScript>().whereto_itemsunequipped.Equals("WHAT IS OPEN") & party.invorstashshown.Equals("inv")))
			{
				add_item_to_inv(players[pl].playerequipment[activeitemID]);
			} else {
				add_item_to_stash(players[pl].playerequipment[activeitemID]);
			}
			
			// The slot gets an empty Itemclass and the "free" marker, which other checks test
			// instead of null.
			players[pl].playerequipment[activeitemID] = new Itemclass();
			players[pl].playerequipmenttracker[activeitemID] = "free";
			// Slot 6 holds the insignia and slot 3 the weapon. Removing the weapon resets its
			// action id and hand count, and recalculates stats before choosing a new at-will
			// action.
			if (activeitemID == 6) {
				check_insignia_removal_impact(pl);
			} else if (activeitemID == 3) {
				players[pl].platwillaction_weaponid = -1;
				players[pl].plweaponhands = 1;
				game_data.calculate_playerstats(pl);
				waction_ref.reset_atwillaction_to_best(pl);
			}
			// The list that received the item is revalidated and redrawn, then the player and
			// equipment views.
			check_invstashstart_is_valid();
			update_invstash_pagedisplay();
			update_invstash_itemdisplay();
			update_playerdisplay(false);
			show_playerequipment();
		} else {
			// is that even possible? in case of race conditions (clicking off within 0.1 sec)
			Debug.LogWarning ("remove click with NO activeID poiting to real slot! pl: " + pl + ", slot: " + activeitemID);
		}
		clear_all_possible_item_highlights();
	}

	public void CharBtn_clicked()
	{
		change_display_to_charstats(true);
	}
	public void AttackBtn_clicked()
	{
		change_display_to_attackstats(true);
	}
	public void ResistBtn_clicked()
	{
		change_display_to_resiststats(true);
	}

	public void statsBtn_clicked()
	{
		change_display_to_charstats(false);
		Music_mgr.play_turnpage_sound();
	}

	public void abilitiesBtn_clicked()
	{
		change_display_to_skill_abilities();
	}

	public void SkillsBtn_clicked()
	{
		change_display_to_skill_abilities();
	}

	public void SpellsBtn_clicked()
	{
		change_display_to_spell_abilities();
	}
	public void WeaponBtn_clicked()
	{
		change_display_to_weapon_abilities();
		Music_mgr.play_turnpage_sound();
	}

	public void equip_clicked()
	{
		if (am_I_in_fight) {
			set_itemnarrative_big("\nYOU CANNOT CHANGE YOUR EQUIPMENT DURING A FIGHT.\n");
		} else {
			execute_equip_clicked();
		}
	}

	/// <summary>
	/// activeitemID here indexes the shown inventory or stash list, and the target slot comes from
	/// the item's class.
	/// </summary>
	void execute_equip_clicked()
	{
		bool reset_atwillaction = false;	
		Itemclass itemhere;
		if (party.invorstashshown.Equals ("inv")) {
			itemhere = party.partyinvitems [activeitemID];
		} else {		
			itemhere = party.partystashitems [activeitemID];
		}
		string typehere = itemhere.item_class;
		int slot = itemslot_for_itemclass[typehere];

		
		bool found = true;
		
		// A ring goes to slot 11 only when slot 11 is free and slot 9 is filled; otherwise it
		// keeps the mapped slot.
		if (typehere.Equals("ring")) {
			if (players[pl].playerequipmenttracker[11].Equals("free") & players[pl].playerequipmenttracker[9].Equals("filled")) {
				// left ring open and right ring filled? put into the left one!
				found = true;
				slot = 11;
			}}
		else if (typehere.Equals("2h blade") | typehere.Equals("2h axe") | typehere.Equals("2h blunt")|typehere.Equals("ranged") | typehere.Equals("staff") 
		    && players[pl].playerequipmenttracker[5].Equals("filled")) {
			// bows or 2h will occupy the shield slot
			if (DM.GetComponent<SaveLoadScript>().whereto_itemsunequipped.Equals("INVENTORY") |
			    (DM.GetComponent<SaveLoadScript>().whereto_itemsunequipped.Equals("WHAT IS OPEN") & party.invorstashshown.Equals("inv")))
			{
				add_item_to_inv(players[pl].playerequipment[5]);
			} else {
				add_item_to_stash(players[pl].playerequipment[5]);
			}
			players[pl].playerequipment[5] = new Itemclass();
			players[pl].playerequipmenttracker[5] = "free";
			found = true;
		}
		
		// A shield on a player wielding a two-handed weapon moves the weapon out of slot 3, drops
		// the hand count to 1 and marks the at-will action for reset.
		if (typehere.Equals("shield") & players[pl].plweaponhands>1) {
			reset_atwillaction = true;
			players[pl].platwillaction_weaponid = -1;
			
			Debug.Log("due to shield over 2h weapon, atwillaction now " + players[pl].platwillaction_weaponid);
			if (DM.GetComponent<SaveLoadScript>().whereto_itemsunequipped.Equals("INVENTORY") |
			    (DM.GetComponent<SaveLoadScript>().whereto_itemsunequipped.Equals("WHAT IS OPEN") & party.invorstashshown.Equals("inv")))
			{
				add_item_to_inv(players[pl].playerequipment[3]);
			} else {
				add_item_to_stash(players[pl].playerequipment[3]);
			}
			players[pl].playerequipment[3] = new Itemclass();
			players[pl].playerequipmenttracker[3] = "free";
			players[pl].plweaponhands = 1;
			found = true;
		}
		
		string insignia_equip_message = string.Empty;
		
		if (found) 
		{// for all thes stuff holding up, put that item into the backpack
			// When the target slot is filled, its item moves to the inventory or stash by the same
			// setting as removal. An insignia's removal effects run before the new one is placed.
			if (players[pl].playerequipmenttracker[slot].Equals("free")) 
			{// if this equipment slot is free (could also be I just freed it, in the cases above)
			} else 
			{// otherwise, put what has been in that slot back into the backpack
				if (DM.GetComponent<SaveLoadScript>().whereto_itemsunequipped.Equals("INVENTORY") |
				    (DM.GetComponent<SaveLoadScript>().whereto_itemsunequipped.Equals("WHAT IS OPEN") & party.invorstashshown.Equals("inv")))
				{
					add_item_to_inv(players[pl].playerequipment[slot]);
				} else {
					add_item_to_stash(players[pl].playerequipment[slot]);
				}
				if (slot == 6) {
					check_insignia_removal_impact(pl);
				} 
			}
			// The same Itemclass object moves from the list into the slot; it is removed from the
			// list further down.
			players[pl].playerequipment[slot] = itemhere;
			players[pl].playerequipmenttracker[slot] = "filled";
			// Equipping an insignia may teach spells or skills, and the note is shown after the
			// redraw.
			if (slot == 6) {
				check_insignia_equip_impact(pl);
				insignia_equip_message = "\nYour quickactions got updated for any insignia boost applicable.";
			}
			Music_mgr.play_inv_sound_for_itemslot(slot);
			// plweaponhands follows the weapon slot: two-handed types count as 2, no weapon as 1.
			if (slot == 3) {
				if (typehere.Equals("2h blade") | typehere.Equals("2h axe") | typehere.Equals("2h blunt") |
				    typehere.Equals("ranged") | typehere.Equals("staff")) {
					players[pl].plweaponhands = 2;
				} else if (typehere.Equals("1h blade") | typehere.Equals("shield") | typehere.Equals("1h blunt")) {
					players[pl].plweaponhands = 1;
				}
				reset_atwillaction = true;
			}
		} 
		// Displaced items were appended to the end of a list, so activeitemID still points to the
		// equipped item when it is removed here.
		if (party.invorstashshown.Equals ("inv")) {
			party.partyinvitems.RemoveAt (activeitemID);
		} else {		
			party.partystashitems.RemoveAt (activeitemID);
		}
		
		check_invstashstart_is_valid();
		update_invstash_pagedisplay();
		update_invstash_itemdisplay();
		// Stats are recalculated before the at-will action is reset, so the reset sees the new
		// equipment.
		game_data.calculate_playerstats(pl);
		update_playerdisplay(false);
		show_playerequipment();	
		if (reset_atwillaction) {waction_ref.reset_atwillaction_to_best(pl);}
		if (!insignia_equip_message.Equals(string.Empty)){
			set_itemnarrative_big("\n"+insignia_equip_message+"\n");}
	}

	/// <summary>
	/// Refreshes quickactions, then lowers the at-will action id if it exceeds the maximum the
	/// current weapon allows without the insignia.
	/// </summary>
	void check_insignia_removal_impact(int pl){
		party.check_all_quickactions_for_updates(pl);
		int maxweaponaction_for_pl = waction_ref.max_weaponaction_for_pl(pl, players[pl].platwillaction_weaponid);
		if (players[pl].platwillaction_actionid > maxweaponaction_for_pl) {
			players[pl].platwillaction_actionid = maxweaponaction_for_pl;
			Debug.Log("downgraded weapon attack style due to insignia removal");
		}
	}
	
	/// <summary>
	/// For each boost of the insignia in slot 6, a spell or skill the player lacks is raised to
	/// level 1 and recorded as discovered. Quickactions are then refreshed.
	/// </summary>
	void check_insignia_equip_impact(int pl){
		Itemclass itemhere = players[pl].playerequipment[6];
		Debug.Log ("checking insignia impact");
		for (int i = 0; i< itemhere.boosts.Count; i++){
			Itemclass.insignia_boosts boost_here = itemhere.boosts[i];
			if (boost_here.boost_type.Equals("spell")) {
				if (players[pl].what_is_spell_prof(boost_here.boost_ID, false) < 1) {
					Debug.Log("getting spell " + boost_here.boost_ID +" to 1 due to insignia teaching you");
					players[pl].raise_spelllevel_safely_by(boost_here.boost_ID, 1);
					party.record_new_spell_discovered(boost_here.boost_ID);
				} 
			} else if (itemhere.boosts[i].boost_type.Equals("skill")) {
				if (players[pl].what_is_skill_prof(boost_here.boost_ID, false) < 1) {
					players[pl].increase_skilllevel(boost_here.boost_ID, 1);
					party.record_new_skill_discovered(boost_here.boost_ID);
					Debug.Log("getting skill " + boost_here.boost_ID +" to 1 due to insignia teaching you");
				} else {
					Debug.Log("for player " + pl + " skill "  + boost_here.boost_ID +
					          " will be boosted, but because skill before was already "+ players[pl].what_is_skill_prof(boost_here.boost_ID, false) +
					          ", no need to set to 1 first.");
				}
			} else {
				Debug.LogError("invalivd boost type in equipped item: " + itemhere.boosts[i].boost_type);
			}
		}
		party.check_all_quickactions_for_updates(pl);
	}

	public void add_item_to_inv(Itemclass theitem)
	{
		party.partyinvitems.Add (theitem);
	}

	public void add_item_to_stash(Itemclass theitem)
	{
		party.partystashitems.Add (theitem);
	}
	/// <summary>
	/// The item is read and appended to the stash before RemoveAt, because removal would shift the
	/// list at activeitemID. The sound follows the slot mapped from the item's class.
	/// </summary>
	public void move_item_to_stash()
	{
		int slot = itemslot_for_itemclass[party.partyinvitems[activeitemID].item_class];
		Music_mgr.play_inv_sound_for_itemslot(slot);
		party.partystashitems.Add (party.partyinvitems[activeitemID]);
		party.partyinvitems.RemoveAt (activeitemID);
		clear_all_possible_item_highlights();
		check_invstashstart_is_valid();
		update_invstash_pagedisplay();
		update_invstash_itemdisplay();
	}
	
	public void move_item_to_inv()
	{
		// Mirror of move_item_to_stash, moving from the stash to the inventory.
		int slot = itemslot_for_itemclass[party.partystashitems[activeitemID].item_class];
		Music_mgr.play_inv_sound_for_itemslot(slot);
		party.partyinvitems.Add(party.partystashitems[activeitemID]);
		party.partystashitems.RemoveAt(activeitemID);
		clear_all_possible_item_highlights();
		check_invstashstart_is_valid();
		update_invstash_pagedisplay();
		update_invstash_itemdisplay();
	}


	public void spellbook_clicked(int bookid)
	{
		// Shows a fading label only for books the party owns for the active spell. "Book of" is
		// used when bookid has no entry in spellbooknames.
		if (party.is_spellbook_owned(activespellorskill_ID, bookid)) {
			string name_book = "Book of";
			if (bookid < spell_ref.spellbooknames.Count) {
				name_book = spell_ref.spellbooknames[bookid];
			}
			string spell_name = string.Empty + spell_ref.spells_data[activespellorskill_ID].displayname_nobreak;
			SpellBookNameLabel.GetComponent<TextFade> ().show_text (name_book + string.Empty + spell_name);}
	}
}
