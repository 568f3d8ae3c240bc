/*
 * Drives the inventory screen's item grid: paging through party inventory or stash 16 slots at a
 * time, highlighting a clicked item, and deciding which action buttons and texts to show for it in
 * normal, shop or loot mode. Equippability is always judged against the currently selected player
 * `pl`, so frame colours and buttons must be refreshed after a player switch. `initiate_my_stuff`
 * fetches the shared referencers and party data that every other method reads, so it has to run
 * first. Click handlers push the old frame colour onto `highlights_active` before recolouring, and
 * `clear_all_possible_item_highlights` runs at the start of each action to undo the previous
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class InventoryScreenHandler : ManagersThatResizeStuff {

	/// <summary>
	/// Builds two parallel text columns with one row per player class, in the order of
	/// `game_data.shortnames_for_playerclasses`. Each row adds "YES" to one column and nothing to
	/// the other, so the newline added to both keeps the rows aligned. For example, a result of
	/// [YES, NO, YES] gives yes_column "YES\n\nYES" and no_column "\nNO\n".
	/// </summary>
	public void show_itemclass_popup() {
		string yes_column = @"";
		string no_column = @"";
		List<string> allowed = state_class_allowed_string();
		for (int i=0; i<allowed.Count; i++) {
			if (allowed[i].Equals("YES")) {
				yes_column += "YES";
			} else {
				no_column += "NO";
			}
			// A separator goes between rows only, so neither column ends with a trailing newline.
			if (i < allowed.Count - 1) {
				yes_column += "\n";
				no_column += "\n";
			}
		}
		Popup_Mgr.popup_ClassAllowed(yes_column, no_column, item_ref.itemtypes[seeclass_itemID].itemname);
	}

	/// <summary>
	/// Returns one "YES"/"NO" entry per player class for the item in `seeclass_itemID`, which
	/// `decide_on_invstash_buttons` set when it showed the see-class button.
	/// </summary>
	List<string> state_class_allowed_string() {
		List<string> strings = new List<string>();
		List<string> classes_allowed_this_item = new List<string>();
		// When the id is past the end of `itemtypes`, the error is logged and the empty list is
		// kept, so every class comes out "NO" rather than the method throwing.
		if (item_ref.itemtypes.Count > seeclass_itemID) {
			classes_allowed_this_item = item_ref.itemtypes[seeclass_itemID].itemclassesallowed;
		} else {
			Debug.LogError("itemID "+seeclass_itemID+" not a valid item to do see_class for");
		}
		for (int i=0; i<game_data.shortnames_for_playerclasses.Count; i++) {
			string classname = game_data.shortnames_for_playerclasses[i];
			if (classes_allowed_this_item.Contains(classname)) {
				strings.Add("YES");
			} else {
				strings.Add("NO");
			}
		}
		return strings;
	} 

	/// <summary>
	/// Returns the reasons the selected player `pl` cannot equip the item; an empty list means it
	/// can be equipped. The class check comes first: when the class fails, only "wrong class" is
	/// returned and the stats are never tested. With an allowed class, DEX 10 against dex_req 12
	/// and STR 15 against str_req 15 gives ["lack DEX"], because only a strictly lower stat fails.
	/// </summary>
	List<string> any_reason_this_item_is_not_equippable(Itemclass theitem) {
		List<string> reasons = new List<string>();
		
		string plclassname = game_data.shortnames_for_playerclasses[players[pl].plclass];
		if (item_ref.itemtypes[theitem.item_ID].itemclassesallowed.Contains(plclassname)) {
			if (players[pl].plrealDEX < theitem.dex_req) {
				reasons.Add("lack DEX");
			}
			if (players[pl].plrealSTR < theitem.str_req) {
				reasons.Add("lack STR");
			}
		} else {
			reasons.Add("wrong class");
		}
		return reasons;
	}
	
	/// <summary>
	/// Turns the reasons from `any_reason_this_item_is_not_equippable` into button states. The
	/// see-class button is switched off up front so that it only stays visible in the wrong-class
	/// branch.
	/// </summary>
	void decide_on_invstash_buttons(Itemclass theitem) {
		List<string> reasons_not_equippable = any_reason_this_item_is_not_equippable(theitem);
		SeeClassBtn.SetActive(false);
		if (reasons_not_equippable.Count == 0) {
			EquipBtn.SetActive(true);
			// Compare is offered only when the item's equipment slot already holds something to
			// compare against.
			if (is_this_slot_occupied(theitem)) {
				CompareBtn.SetActive(true);
			} else {
				CompareBtn.SetActive(false);
			}
			ItemPossibleText.SetActive(false);
		} else {
			EquipBtn.SetActive(false);
			CompareBtn.SetActive(false);
			ItemPossibleText.SetActive(true);
			// "wrong class" outranks any stat text. The stored item id is what
			// `show_itemclass_popup` later reads when the see-class button is pressed.
			if (reasons_not_equippable.Contains("wrong class")) {
				ItemPossibleText.GetComponent<Text>().text = @"";
				SeeClassBtn.SetActive(true);
				seeclass_itemID = theitem.item_ID;
			} else {
				SeeClassBtn.SetActive(false);
				if (reasons_not_equippable.Contains("lack DEX") && reasons_not_equippable.Contains("lack STR")) {
					ItemPossibleText.GetComponent<Text>().text = @"LACK STR+DEX";
				} else if (reasons_not_equippable.Contains("lack DEX")) {
					ItemPossibleText.GetComponent<Text>().text = @"LACK DEX";
				} else if (reasons_not_equippable.Contains("lack STR")) {
					ItemPossibleText.GetComponent<Text>().text = @"LACK STR";
				} else {
					// Fallback for a reason string this method does not know; the text is blanked
					// so no earlier message is left showing.
					Debug.LogWarning("unexpected item restriction: "+reasons_not_equippable[0]);
					ItemPossibleText.GetComponent<Text>().text = @"";
				}
			}
		}
	}
	
	/// <summary>
	/// `number` is the 1-based slot on the visible 16-slot page. Previous highlights are cleared
	/// first so that only one slot is ever cyan.
	/// </summary>
	public void invstash_click(int number) {
		clear_all_possible_item_highlights();
		bool itemfound = false;
		Itemclass theitem = new Itemclass();
		Music_mgr.play_UIbeep_sound();
		if (party.invorstashshown.Equals("inv")) {
			// Converts the slot to a 0-based list index: the page's first item is 1-based, so the
			// offset is 2. With inv_firstshowing 17 and slot 1 the index is 1 + 17 - 2 = 16, the
			// 17th item.
			activeitemID = number + inv_firstshowing -2;
			if (party.partyinvitems.Count > activeitemID) {
				theitem = party.partyinvitems[activeitemID];
				itemfound = true;
				ItemNarrativePanel.SetActive(true);
				// The frame's current colour (red or white) is saved before it is overwritten, so
				// clearing highlights can restore the equippability colour.
				highlights_active.Add( new highlight_trackerclass("invstash",  (number-1),  invstash_frame_pics[(number-1)].GetComponent<Image>().color ) );
				invstash_frame_pics[(number-1)].GetComponent<Image>().color = Color.cyan;
				// The move button offered is always the opposite list: inventory items can go to
				// the stash, stash items to the inventory.
				ToStashBtn.SetActive(true);
				ToInvBtn.SetActive(false);
			}
		} else {
			activeitemID = number + stash_firstshowing -2;
			if (party.partystashitems.Count > activeitemID) {
				theitem = party.partystashitems[activeitemID];
				itemfound = true;
				ItemNarrativePanel.SetActive(true);
				highlights_active.Add( new highlight_trackerclass("invstash",  (number-1),  invstash_frame_pics[(number-1)].GetComponent<Image>().color ) );
				invstash_frame_pics[(number-1)].GetComponent<Image>().color = Color.cyan;
				ToStashBtn.SetActive(false);
				ToInvBtn.SetActive(true);
			}
		}
		
		// A click on an empty slot leaves `itemfound` false, so none of the panels or buttons
		// change.
		if (itemfound) {
			if (theitem.identified.Equals("YES")) {
				set_itemnarrative(theitem.fulltext);
			} else {
				set_itemnarrative_big(theitem.unid_fulltext+"\n");
			}
			decide_on_invstash_buttons(theitem);
			// In shop mode the shop panel shows the clicked party item as something to sell or
			// identify, so buy, compare and class controls for shop stock are hidden.
			if (displaymode.Equals("shop")) {
				int sellprice = relevant_price_to_sell_to_shop();
				if (!(shop.prohibit_sell)) {
					ShopPriceText.GetComponent<Text>().text = "offer: "+sellprice;
					SellBtn.SetActive(true);
				} else {
					ShopPriceText.GetComponent<Text>().text = "I DON'T BUY ITEMS";
					SellBtn.SetActive(false);
				}
				ShopItemImage.GetComponent<Image>().sprite = pic_ref.give_item_pic(theitem.item_ID);
				if (theitem.identified.Equals("YES")) {
					set_itemnarrative(theitem.fulltext);
					IdentifyBtn.SetActive(false);
					ShopIdentifyCannotText.GetComponent<Text>().text = @"";
				} else {
					set_itemnarrative_big(theitem.unid_fulltext+"\n");
					int idcost = relevant_price_to_id_at_shop();
					// A fee of -1 from `relevant_price_to_id_at_shop` means this shop cannot
					// identify the item.
					if (idcost == -1) {
						IdentifyBtn.SetActive(false);
						ShopIdentifyCannotText.GetComponent<Text>().text = "Not my expertise, cannot identify.";
						ShopIdentifyPriceText.GetComponent<Text>().text = @"";
					} else {
						IdentifyBtn.SetActive(true);
						// Marks the identify target as the inventory/stash item rather than an
						// equipped one.
						does_id_btn_relate_to_equipment = false;
						ShopIdentifyCannotText.GetComponent<Text>().text = @"";
						ShopIdentifyPriceText.GetComponent<Text>().text = "ID fee: "+idcost;
					}
				}
				BuyBtn.SetActive(false);
				CompareShopBtn.SetActive(false);
				ShopSeeClassBtn.SetActive(false);
				ShopItemPossibleText.SetActive(false);
			} else if (displaymode.Equals("loot")) {
				LootToInvBtn.SetActive(false);
				LootToStashBtn.SetActive(false);
				CompareLootBtn.SetActive(false);
				LootSeeClassBtn.SetActive(false);
				LootItemPossibleText.SetActive(false);
			}
			// Party items cannot be removed from here; Remove stays hidden.
			RemoveBtn.SetActive(false);
			ItemButtonPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Pages forward by 16 when items exist beyond the last visible slot (first + 15). With
	/// inv_firstshowing 1 and 17 items, 17 &gt; 16, so the page moves to start at 17.
	/// </summary>
	public void itemsPlusBtn_clicked() {
		Music_mgr.play_turnpage_sound();
		clear_all_possible_item_highlights();
		if (party.invorstashshown.Equals("inv")) {
			if (party.partyinvitems.Count > inv_firstshowing + 15) {
				inv_firstshowing += 16;
				// The start is checked again after the step, so it is reset to 1 if it now points
				// past the end of the list.
				check_invstashstart_is_valid();
				update_invstash_pagedisplay();
				update_invstash_itemdisplay();
			} else {
				Debug.LogWarning("plus btn active when no effect. first is "+inv_firstshowing+" and arraycount is "+party.partyinvitems.Count);
			}
		} else {
			if (party.partystashitems.Count > stash_firstshowing + 15) {
				stash_firstshowing += 16;
				check_invstashstart_is_valid();
				update_invstash_pagedisplay();
				update_invstash_itemdisplay();
			} else {
				Debug.LogWarning("plus btn active when no effect. first is "+stash_firstshowing+" and arraycount is "+party.partystashitems.Count);
			}
		}
	}

	/// <summary>
	/// Pages back by 16, clamped at 1. A start of 17 becomes 1, and a start of 5 would also become
	/// 1 rather than -11.
	/// </summary>
	public void itemsMinusBtn_clicked() {
		Music_mgr.play_turnpage_sound();
		clear_all_possible_item_highlights();
		if (party.invorstashshown.Equals("inv")) {
			if (inv_firstshowing > 1) {
				inv_firstshowing = Mathf.Max(1,(inv_firstshowing - 16));
				check_invstashstart_is_valid();
				update_invstash_pagedisplay();
				update_invstash_itemdisplay();
			} else {
				Debug.LogWarning("minus btn active when no effect. first is "+inv_firstshowing+" and arraycount is "+party.partyinvitems.Count);
			}
		} else {
			if (stash_firstshowing > 1) {
				stash_firstshowing = Mathf.Max(1, (stash_firstshowing - 16));
				check_invstashstart_is_valid();
				update_invstash_pagedisplay();
				update_invstash_itemdisplay();
			} else {
				Debug.LogWarning("minus btn active when no effect. first is "+stash_firstshowing+" and arraycount is "+party.partystashitems.Count);
			}
		}

	}
	
	/// <summary>
	/// Paging starts are 1-based; a start past the end of the list (for example after items were
	/// taken) falls back to the first page.
	/// </summary>
	void check_lootstart_is_valid() {
		if (loot_firstshowing > lootitems.Count) {
			loot_firstshowing = 1;
		}
	}
	
	void check_shopstart_is_valid() {
		if (shop_firstshowing > shopitems.Count) {
			shop_firstshowing = 1;
		}
	}
	
	/// <summary>
	/// With 16 items and a start of 17, the start resets to 1. An empty list (count 0) also resets
	/// any start to 1.
	/// </summary>
	void check_invstashstart_is_valid() {
		if (inv_firstshowing > party.partyinvitems.Count) {
			inv_firstshowing = 1;
		}
		if (stash_firstshowing > party.partystashitems.Count) {
			stash_firstshowing = 1;
		}
	}

	/// <summary>
	/// Refreshes the inventory/stash toggle colours, the paging buttons and the range label for
	/// whichever list is shown.
	/// </summary>
	void update_invstash_pagedisplay() {
		if (party.invorstashshown.Equals("inv")) {
			InvViewBtn.GetComponent<Image>().color = Color.cyan;
			StashViewBtn.GetComponent<Image>().color = Color.white;
		} else {
			InvViewBtn.GetComponent<Image>().color = Color.white;
			StashViewBtn.GetComponent<Image>().color = Color.cyan;
		}
		
		string empty_string = "NO INVENTORY ITEMS";
		int whichlist_count = party.partyinvitems.Count;
		int whichlist_firstshow = inv_firstshowing;
		if (!party.invorstashshown.Equals("inv")) {
			empty_string = "NO STASH ITEMS";
			whichlist_count = party.partystashitems.Count;
			whichlist_firstshow = stash_firstshowing;
		}

		// Plus is shown under the same rule `itemsPlusBtn_clicked` uses, so the button is active
		// exactly when paging forward has an effect.
		if (whichlist_count > whichlist_firstshow + 15) {
			PartyItemsPlusBtn.SetActive(true);
		} else {
			PartyItemsPlusBtn.SetActive(false);
		}
		if (whichlist_firstshow > 1) {
			PartyItemsMinusBtn.SetActive(true);
		} else {
			PartyItemsMinusBtn.SetActive(false);
		}
		// Both conditions are tested; when either fails the "NO ... ITEMS" text stays. With a
		// start of 17 and 20 items the label reads "ITEMS 17-20 OF 20", because the last index is
		// min(20, 32).
		if (whichlist_firstshow > 0 & whichlist_count > 0) {
			int lastshowing = Mathf.Min(whichlist_count, whichlist_firstshow + 15); 
			empty_string = "ITEMS "+whichlist_firstshow+"-"+lastshowing+" OF "+whichlist_count;
		}
		PartyItemsText.GetComponent<Text>().text = @""+empty_string;
	}
	
	/// <summary>
	/// Switching to the inventory always returns it to page 1.
	/// </summary>
	public void inventoryBtnClick() {
		Music_mgr.play_turnpage_sound();
		party.invorstashshown = "inv";
		inv_firstshowing = 1;
		update_invstash_pagedisplay();
		update_invstash_itemdisplay();
	}
	
	/// <summary>
	/// Switching to the stash always returns it to page 1.
	/// </summary>
	public void stashBtnClick() {
		Music_mgr.play_turnpage_sound();
		party.invorstashshown = "stash";
		stash_firstshowing = 1;
		update_invstash_pagedisplay();
		update_invstash_itemdisplay();
	}
	
	/// <summary>
	/// Clears the item detail state; in shop mode it also refreshes the gold display and empties
	/// the shop item panel.
	/// </summary>
	void clear_highlights_invstashitems() {
		if (shop_or_loot_mode.Equals("shop")) {
			update_partygold_and_clear_shopitemdisplay();
		}
		clear_item_narrative();
		ItemButtonPanel.SetActive(false);
	}
	
	void clear_highlights_equipment() {
		if (shop_or_loot_mode.Equals("shop")) {
			update_partygold_and_clear_shopitemdisplay();
		}
		clear_item_narrative();
		ItemButtonPanel.SetActive(false);
	}
	
	/// <summary>
	/// Loot mode has its own action buttons, which are hidden here instead of the shared item
	/// button panel.
	/// </summary>
	void clear_highlights_loot() {
		clear_item_narrative();
		LootToInvBtn.SetActive(false);
		LootToStashBtn.SetActive(false);
		CompareLootBtn.SetActive(false);
		LootSeeClassBtn.SetActive(false);
		LootItemPossibleText.SetActive(false);
	}
	
	void clear_highlights_shop() {
		if (shop_or_loot_mode.Equals("shop")) {
			update_partygold_and_clear_shopitemdisplay();
		}
		clear_item_narrative();
		ItemButtonPanel.SetActive(false);
	}
	
	/// <summary>
	/// Redraws all 16 slots for the current page. Filled slots get the item picture and a red frame
	/// when the selected player cannot equip the item, white otherwise. Empty slots are hidden and
	/// their frame is reset to white, so colours from a previous page or player do not carry over.
	/// </summary>
	void update_invstash_itemdisplay() {
		clear_highlights_invstashitems();
		for (int i=0; i<16; i++) {
			if (party.invorstashshown.Equals("inv")) {
				// Slot i shows list index i + first - 1; with a start of 17, slot 0 shows index
				// 16.
				if (party.partyinvitems.Count > i+inv_firstshowing-1) {
					invstash_slot_pics[i].SetActive(true);
					invstash_slot_pics[i].GetComponent<Image>().sprite=pic_ref.give_item_pic(party.partyinvitems[i+inv_firstshowing-1].item_ID);
					List<string> reasons_not_equippable = any_reason_this_item_is_not_equippable(party.partyinvitems[i+inv_firstshowing-1]);
					if (reasons_not_equippable.Count > 0) {
						invstash_frame_pics[i].GetComponent<Image>().color=Color.red;
					} else {
						invstash_frame_pics[i].GetComponent<Image>().color=Color.white;
					}
				} else {
					invstash_slot_pics[i].SetActive(false);
					invstash_frame_pics[i].GetComponent<Image>().color=Color.white;
				}
			} else {
				if (party.partystashitems.Count > i+stash_firstshowing-1) {
					invstash_slot_pics[i].SetActive(true);
					invstash_slot_pics[i].GetComponent<Image>().sprite=pic_ref.give_item_pic(party.partystashitems[i+stash_firstshowing-1].item_ID);
					List<string> reasons_not_equippable = any_reason_this_item_is_not_equippable(party.partystashitems[i+stash_firstshowing-1]);
					if (reasons_not_equippable.Count > 0) {
						invstash_frame_pics[i].GetComponent<Image>().color=Color.red;
					} else {
						invstash_frame_pics[i].GetComponent<Image>().color=Color.white;
					}
				} else {
					invstash_slot_pics[i].SetActive(false);
					invstash_frame_pics[i].GetComponent<Image>().color=Color.white;
				}
			}
		}
	}

	/// <summary>
	/// Ends any pending timed wait, so `Update` does not fire a queued action after the popup is
	/// gone.
	/// </summary>
	void clear_popup() {
		LoadingPopupPanel.SetActive(false);
		waiting_on_timer = false;
		waiting_timertrigger = 0f;
		waiting_for_what = @"";
	}
	
	/// <summary>
	/// Entry point for opening the screen on a player. It resets to the character stats view and
	/// records whether a shop, loot or neither is active, with shop taking precedence if both flags
	/// are set.
	/// </summary>
	public void change_player_and_initiate_stats_view(int newpl, bool shop_here, bool loot_here, bool without_lootintro, bool was_I_in_fight) {
		am_I_in_fight = was_I_in_fight;
		clear_popup();
		if (shop_here) {
			shop_or_loot_mode = "shop";
		} else if (loot_here) {
			shop_or_loot_mode = "loot";
		} else {
			shop_or_loot_mode = "none";
		}
		displaymode = "stats";
		subdisplaymode_stats = "char";
		// The page-turn sound is skipped when arriving with loot.
		change_player_and_update_display(newpl, !loot_here);
		if (loot_here) {
			change_display_to_loot();
			// The loot intro overlay is shown unless the caller asks to skip it.
			if (!without_lootintro) {
				display_lootoverlay();
			}
		}
	}
	
	public void playerclick_inv(int newpl) {
		change_player_and_update_display(newpl, true);
	}
	
	/// <summary>
	/// Order matters: old highlights are undone before `pl` changes, and the display is refreshed
	/// afterwards so that frame colours and equipment reflect the new player.
	/// </summary>
	void change_player_and_update_display(int newpl, bool playturnpage) {
		clear_all_possible_item_highlights();
		select_player(newpl, playturnpage);
		update_playerdisplay(false);
		show_playerequipment();
	}

	
	/// <summary>
	/// Redraws whatever the current display mode and sub-mode show. In stats, shop and loot modes
	/// the inventory grid is redrawn too, because its red frames depend on the selected player.
	/// </summary>
	public void update_playerdisplay(bool playturnpage) {
		if (displaymode.Equals("stats")) {
			update_invstash_itemdisplay();
			if (subdisplaymode_stats.Equals("char")) {
				change_display_to_charstats(playturnpage);
			} else if (subdisplaymode_stats.Equals("attack")) {
				change_display_to_attackstats(playturnpage);
			} else if (subdisplaymode_stats.Equals("resist")) {
				change_display_to_resiststats(playturnpage);
			}
		} else if (displaymode.Equals("abilities")) {
			show_playerdetails_in_talentpointheader();
			if (subdisplaymode_abilities.Equals("skills")) {
				// An id of -1 means no skill or spell is selected, so no detail panel is drawn.
				if (activespellorskill_ID > -1) {
					display_skilldetail(activespellorskill_ID);
				}
			} else if (subdisplaymode_abilities.Equals("weapon")) {
				change_display_to_weapon_abilities();
			} else if (subdisplaymode_abilities.Equals("spells")) {
				if (activespellorskill_ID > -1) {
					display_spelldetail(activespellorskill_ID);
				}
			}
		} else if (displaymode.Equals("shop")) {
			update_shop_itemdisplay();
			update_invstash_itemdisplay();
		} else if (displaymode.Equals("loot")) {
			update_loot_itemdisplay();
			update_invstash_itemdisplay();
		}
	}
	
	void item_deselected() {
		ItemButtonPanel.SetActive(false);
	}

	/// <summary>
	/// Sets `pl` and redraws all six party portraits. The overlay for each follows a priority:
	/// selected (green) first, then dead (hp below 1), then pending level-ups, otherwise an empty
	/// overlay.
	/// </summary>
	public void select_player(int newpl, bool playturnpage) {
		if (playturnpage) {
			Music_mgr.play_turnpage_sound();
		}
		pl = (0+newpl);
		for (int i=0; i<6; i++) {
			playerpics[i].GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[i].plclass, players[i].plpic_index);
			
			if (pl == i) {
				playeroverlaypics[i].GetComponent<Image>().sprite = pic_ref.give_GREENHIGHLIGHT_overlaypic();
			} else if (players[i].plhp < 1) {
				playeroverlaypics[i].GetComponent<Image>().sprite = pic_ref.give_DEATH_overlaypic();
			} else if (players[i].pllevelups > 0) {
				playeroverlaypics[i].GetComponent<Image>().sprite = pic_ref.give_LEVELUP_overlaypic();
			} else {
				playeroverlaypics[i].GetComponent<Image>().sprite = pic_ref.give_EMPTY_overlaypic();
			}
		}
	}
	
	/// <summary>
	/// Deactivates every panel and mode-specific button of the screen after clearing highlights,
	/// leaving nothing showing.
	/// </summary>
	void hide_everything() {
		clear_all_possible_item_highlights();
		InventorySelectPanel.SetActive(false);
		InventorySortPanel.SetActive(false);
		InventoryChangePanel.SetActive(false);
		InventoryBigContentPanel.SetActive(false);
		EquipmentPanel.SetActive(false);
		ItemNarrativePanel.SetActive(false);
		ItemButtonPanel.SetActive(false);
		SpellNarrativePanel.SetActive(false);
		SkillNarrativePanel.SetActive(false);
		InvModeSelectPanel.SetActive(false);
		AbilitiesModeSelectPanel.SetActive(false);

		ShopHeaderPanel.SetActive(false);
		ShopContentPanel.SetActive(false);
		ShopSortPanel.SetActive(false);
		ShopChangePanel.SetActive(false);

		InvStatsModePanel.SetActive(false);

		LootChangePanel.SetActive(false);
		LootContentPanel.SetActive(false);
		LootActionPanel.SetActive(false);
		
		SpellGroupSelectPanel.SetActive(false);
		SkillGroupSelectPanel.SetActive(false);
		SpellsSkillsPanel.SetActive(false);
		
		WeaponActionChoicePanel.SetActive(false);
		
		ShopSeeClassBtn.SetActive(false);
		LootSeeClassBtn.SetActive(false);
		
		TalentpointPanel.SetActive(false);
		WeaponDetailPanel.SetActive(false);
		
		RaiseSpellInfoPanel.SetActive(false);
		RaiseSkillInfoPanel.SetActive(false);

		ComparisonPanel.SetActive(false);
		
		ShopSpecialsPanel.SetActive(false);
		
		LootIntroPanel.SetActive(false);
		LootWarningPanel.SetActive(false);
	}

	// Use this for initialization
	void Start () {
		// Default state: stats view, no shop or loot, first player, both lists on page 1.
		displaymode = "stats";
		shop_or_loot_mode = "none";
		pl = 0;
		inv_firstshowing = 1;
		stash_firstshowing = 1;
	}

	/// <summary>
	/// Rebuilds the level-up advice texts in a fixed order, so each text is identified by its
	/// position in the list.
	/// </summary>
	void initiate_leveluphelptexts() {
		leveluphelptexts = new List<string>();
		leveluphelptexts.Add("AS A FIGHTER, A GOOD TP INVESTMENT IS TO RAISE STRENGTH NOW, OR FIND A TRAINER TO IMPROVE THE SKILLS: DETERMINATION, SHOULDER BASH, HARDEN UP OR HIS CHOSEN WEAPON'S SKILL.");
		leveluphelptexts.Add("AS A BARBARIAN, A GOOD TP INVESTMENT IS TO RAISE STRENGTH NOW, OR FIND A TRAINER TO IMPROVE THE SKILLS: RAGE, SHOULDER BASH, REPULSION OR HIS CHOSEN WEAPON'S SKILL.");
		leveluphelptexts.Add("AS A RANGER, A GOOD TP INVESTMENT IS TO RAISE STR AND DEX NOW, OR FIND A TRAINER TO IMPROVE THE SKILLS: DETERMINATION, HARDEN UP, OR THE RANGED WEAPON SKILL.");
		leveluphelptexts.Add("AS AN ARCHER, A GOOD TP INVESTMENT IS TO RAISE STR AND DEX TO ALLOW FOR A MORE ADVANCED BOW, OR FIND A TRAINER TO IMPROVE THE SKILLS: DETERMINATION, AND RANGED WEAPON.");
		leveluphelptexts.Add("AS A ROGUE, A GOOD TP INVESTMENT IS TO RAISE DEX NOW, OR FIND A TRAINER TO IMPROVE THE SKILLS: LOCK PICKING, PERCEPTION, NO ESCAPE, SHADOW SHIFT, OR NIMBLE.");
		leveluphelptexts.Add("AS A MONK, A GOOD TP INVESTMENT COULD INVOLVE IMPROVING HIS HEAL SPELL OR HEALING HANDS SKILL, OR DEVELOP HIS FIGHTING POWER WITH A TRAINER FOR UNARMED COMBAT, OR THE DETERMINATION SKILL.");
		leveluphelptexts.Add("AS A CLERIC, A GOOD TP INVESTMENT IS THE HEAL, RESIST EVIL AND RESURRECT SPELLS (ONCE YOU KNOW IT), OR LATER FIND A TRAINER TO TEACH YOU THE EXORCISE AND HOLY CHANT SKILL, AND RELATED SPELLS.");
		leveluphelptexts.Add("AS A MAGE, YOU WANT TO INVEST IN THE MAGIC LORE SKILL, AND ATTACK AS WELL AS SUPPORT SPELLS.  YOU WILL SEEK TO FIND THE RIGHT BOOKS OR NPCs TO TEACH YOU NEW ONES.");
		leveluphelptexts.Add("AS A DRUID, YOU WANT TO INVEST IN ATTACK AS WELL AS SUPPORT SPELLS, LIKE LIGHTNING STRIKE, HOTSPOT OR POISON DART, AND VARIOUS RESISTANCE BOOSTS.");
		leveluphelptexts.Add("AS A WARRIOR, YOU USE TP TO BOOST YOUR WEAPON SKILL, AND SPECIALISE IN SKILLS LIKE TANK STANCE, SHIELD BASH, RAGE OR REPULSION.");
		leveluphelptexts.Add("AS A KNIGHT, YOU USE TP TO RAISE STRENGTH TO ALLOW USE OF EXOTIC ARMOR, AND SPECIALISE IN WEAPON AND OTHER SKILLS LIKE TANK STANCE OR SHIELD BASH.");
		leveluphelptexts.Add("AS A SAMURAI, YOU MAY WANT TO BOOST YOUR 2H WEAPON  AND DETERMINATION SKILL, OR START A SPECIALISATION IN SKILLS LIKE NIMBLE AND NO ESCAPE.");
		leveluphelptexts.Add("AS A BERSERKER, YOU USE TP TO BOOST YOUR WEAPON SKILL, STRENGTH AND SKILLS LIKE RAGE, REPULSION, SHOULDER BASH, ENDURE ELEMENTS AND BERSERKER'S WILL.");
		leveluphelptexts.Add("AS A MARKSMAN, YOU CONTINUE THE PATH TO SUPREME STR AND DEX TO ALLOW FOR USE OF THE MOST EXOTIC BOWS, AND UNLOCK THEIR ATTACK STYLES WITH A MAXIUM RANGED SKILL. EXTRA TP ARE GOOD FOR DETERMINATION SKILL.");
		leveluphelptexts.Add("AS AN ASSASSIN, YOU FURTHER ADVANCE THE ROGUE AND WEAPON SKILLS, AND SUPPLEMENT THEM WITH THE POISON BOOST SKILL, OR EVEN SPECIALISE TO LEARN THE POISON DART SPELL.");
		leveluphelptexts.Add("AS A PRIEST, YOU ADVANCE YOUR CLERIC SKILLS AND SPELLS BUT ALSO INVEST TO BECOME AN EXPERT IN THE DIVINE FAVOUR SKILL, OR RESURRECT SPELL.");
		leveluphelptexts.Add("AS AN EXORCIST, YOU FOCUS ON HOLY SMITE AND HOLY PLASMA SPELLS, AND OF COURSE THE ONE AND ONLY EXORCISE SKILL. HOLY CHANT SKILL US ALSO A USEFUL INVESTMENT.");
		leveluphelptexts.Add("AS A GEOMANCER, YOU SPEND TP TO LEARN AS MANY SPELLS AS YOU CAN FIND, AND LEARN THE DARK CHANNELING SKILL TO BECOME MORE POTENT.");
		leveluphelptexts.Add("AS A WIZARD, YOU WANT TO PERFECT THE MAGIC LORE SKILL AND MASTER EVEN THE MORE COSTLY SPELLS  LIKE MAGIC RUPTURE, BALL OF LIGHTNING, HASTE OR METEOR.");
		leveluphelptexts.Add("AS A WARLOCK, YOU SUPPLEMENT MIGHTY SPELLS AND THE MAGIC LORE SKILL WITH SOME CHOSEN FIGHTING ABILITIES AND SKILLS.");
		leveluphelptexts.Add("AS AN AVATAR, YOU HAVE ACCESS TO A WIDE ARRAY OF SKILLS AND SOME BASIC LEVEL SPELLS ARE ALSO A CHOICE TO CONSIDER.");
		leveluphelptexts.Add("AS AN ARCHMAGE, YOU SPEND YOUR TP WISELY ON BECOMING A TRUE MASTER OF YOUR CHOICE OF SPELLS.");
	}
	
	/// <summary>
	/// Maps an item class to its equipment slot index. All seven weapon classes share slot 3, while
	/// the other ten classes each get their own index, so slots 0 to 10 are all in use.
	/// </summary>
	void initiate_itemslots() {
		itemslot_for_itemclass = new Dictionary<string,int>();
		itemslot_for_itemclass["1h blade"] = 3;
		itemslot_for_itemclass["2h blade"] = 3;
		itemslot_for_itemclass["1h blunt"] = 3;
		itemslot_for_itemclass["2h blunt"] = 3;
		itemslot_for_itemclass["2h axe"] = 3;
		itemslot_for_itemclass["ranged"] = 3;
		itemslot_for_itemclass["staff"] = 3;
		itemslot_for_itemclass["shield"] = 5;
		itemslot_for_itemclass["armor"] = 4;
		itemslot_for_itemclass["cape"] = 2;
		itemslot_for_itemclass["helm"] = 1;
		itemslot_for_itemclass["gloves"] = 8;
		itemslot_for_itemclass["belt"] = 7;
		itemslot_for_itemclass["boots"] = 10;
		itemslot_for_itemclass["amulet"] = 0;
		itemslot_for_itemclass["ring"] = 9;
		itemslot_for_itemclass["insignia"] = 6;
	
	}
	
	/// <summary>
	/// Gives every registered medium and big button the sprite that `pic_ref` picks for its size.
	/// </summary>
	void choose_button_sizes() {
		for(int i=0; i<to_be_sized_medium_buttons.Count; i++) {
			to_be_sized_medium_buttons[i].GetComponent<Image>().sprite=pic_ref.sized_medium_button();
		}
		for(int i=0; i<to_be_sized_big_buttons.Count; i++) {
			to_be_sized_big_buttons[i].GetComponent<Image>().sprite=pic_ref.sized_big_button();
		}
	}
	
	/// <summary>
	/// Caches the data and manager components from `DM` and `SceneMgr`. `party` and `players` hold
	/// the references from `game_data`, so changes made through them act on that shared data.
	/// </summary>
	public void initiate_my_stuff() {
		pl = 0;
		game_data = DM.GetComponent<Gamedata>();
		item_ref = DM.GetComponent<ItemReferencer>();
		Popup_Mgr = SceneMgr.GetComponent<PopupManager>();
		item_creator = DM.GetComponent<ItemCreator>();
		insignia_creator = DM.GetComponent<InsigniaCreator>();
		pic_ref = DM.GetComponent<ImageReferencer>();
		name_ref = DM.GetComponent<NameReferencer>();
		NPC_ref = DM.GetComponent<NPCReferencer>();
		map_ref = DM.GetComponent<MapData>();
		skill_ref = DM.GetComponent<SkillReferencer>();
		spell_ref = DM.GetComponent<SpellReferencer>();
		waction_ref = DM.GetComponent<WeaponactionsReferencer>();
		Music_mgr = SceneMgr.GetComponent<MusicMgr>();
		Wiki_mgr = DM.GetComponent<WikiManager>();
		party = game_data.party_data;
		players = game_data.player_data;
		initiate_itemslots();
		initiate_leveluphelptexts();
		// The highlight list must exist before any click or clear runs, since they add to it and
		// read from it.
		highlights_active = new List<highlight_trackerclass>();
		fontsizes_set = false;
		choose_button_sizes();
		// Every tracked object is switched on and then off, so all of them end up inactive.
		flip_all_setactives(true);
		flip_all_setactives(false);
	}
	
	/// <summary>
	/// Polls the wait set up elsewhere. Once `Time.time` passes the trigger, the wait ends, and
	/// only the "return_from_inv" purpose triggers an action: leaving the inventory scene.
	/// </summary>
	void Update() {
		if (waiting_on_timer) {
			if (Time.time > waiting_timertrigger) {
				waiting_on_timer = false;
				if (waiting_for_what.Equals("return_from_inv")) {
					SceneMgr.GetComponent<SceneManagement>().return_from_inventory();
				}
			}
		}
	}
	
	/// <summary>
	/// Holds an NPC name, a location name, a skill maximum and a picture.
	/// </summary>
	class npctrainerdata {
		public string npcname;
		public string locationname;
		public int skillmax;
		public Sprite pic;
	}
	
	/// <summary>
	/// Records a slot recoloured for highlighting, with its area label and original colour, so the
	/// highlight can be undone.
	/// </summary>
	class highlight_trackerclass {
		public string mode;
		public int slot;
		public Color previouscolor;
		public highlight_trackerclass(string themode, int theslot, Color thecolor) {
			mode = themode;
			slot = theslot;
			previouscolor = thecolor;
		}
	}
	
}
