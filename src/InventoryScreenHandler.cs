/*
 * Runs the trading side of an inventory screen: selecting shop or loot slots, comparing an item
 * with what the active player has equipped, and buying, selling, identifying and moving items
 * between loot, shop, inventory and stash. The current selection lives in activeitemID,
 * shop_activeitemID and loot_activeitemID. Selection clicks and transactions call
 * clear_all_possible_item_highlights, which restores the recorded frame colors and resets the
 * inventory/stash and shop selections to -1 but leaves the loot selection alone. Loot and shop
 * lists are paged with 1-based first-showing counters, 12 and 8 slots per page. After each list
 * change the code validates the page start, then redraws the page label and the slots. Prices are
 * the item price scaled by shop percentage levels using integer division.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public partial class InventoryScreenHandler : ManagersThatResizeStuff
{
	/// <summary>
	/// Fills the comparison panel for two items: pictures and names first, then an
	/// ItemcomparisonClass run for the active player, whose results list drives up to ten stat
	/// rows.
	/// </summary>
	void set_comparison_up(Itemclass leftitem, Itemclass rightitem)
	{
		// IMAGE / TEXT
		CompareLeftitemImage.GetComponent<UnityEngine.UI.Image>().sprite = pic_ref.give_item_pic(leftitem.item_ID);
		CompareRightitemImage.GetComponent<UnityEngine.UI.Image>().sprite = pic_ref.give_item_pic(rightitem.item_ID);
		CompareLeftitemText.GetComponent<UnityEngine.UI.Text>().text = leftitem.fullname;
		CompareRightitemText.GetComponent<UnityEngine.UI.Text>().text = rightitem.fullname;
		
		// ITEMCOMPARISON CLASS
		ItemcomparisonClass the_comp = new ItemcomparisonClass(leftitem, rightitem);
		// The spell and skill references are handed over before run_comparison, which is run for
		// players[pl], so the stats reflect the currently selected player.
		the_comp.spell_ref = spell_ref;
		the_comp.skill_ref = skill_ref;
		
		
		
		the_comp.run_comparison(players[pl]);
		
		// compare RESULTS
		for (int q = 0; q < 10; q++)
		{
			// Rows are filled only for the first results.Count entries, and leftstats and
			// rightstats are read at the same index, so they must be at least as long as results.
			// With 4 results, rows 0-3 are filled and shown and rows 4-9 are blanked and hidden.
			if (the_comp.results.Count > q)
			{
				CompareLeftTexts[q].GetComponent<UnityEngine.UI.Text>().text = the_comp.leftstats[q];
				CompareRightTexts[q].GetComponent<UnityEngine.UI.Text>().text = the_comp.rightstats[q];
				CompareResultPanels[q].SetActive(true);
				if (the_comp.results[q].Equals("left")) // highlight bigger left value. Utilizes dark red vs dark green prefab situation
				{
					CompareLeftPlusses[q].SetActive(true);
					CompareRightPlusses[q].SetActive(false);
					CompareEquals[q].SetActive(false);
				}
				else if (the_comp.results[q].Equals("right")) // highlight bigger right value. Utilizes dark red vs dark green prefab situation
				{
					CompareLeftPlusses[q].SetActive(false);
					CompareRightPlusses[q].SetActive(true);
					CompareEquals[q].SetActive(false);
				}
				else // these are the same values, not inequal. use to indicate "still an upgrade" but doesn't change much
				{
					CompareLeftPlusses[q].SetActive(false);
					CompareRightPlusses[q].SetActive(false);
					CompareEquals[q].SetActive(true);
				}
			}
			else
			{
				// The text is cleared as well as the row hidden, so values from an earlier, longer
				// comparison do not stay in the hidden row.
				CompareLeftTexts[q].GetComponent<UnityEngine.UI.Text>().text = string.Empty;
				CompareRightTexts[q].GetComponent<UnityEngine.UI.Text>().text = string.Empty;
				CompareResultPanels[q].SetActive(false);
			}
			
		}
	}

	/// <summary>
	/// Closes the comparison panel and leaves the selection and highlights as they were.
	/// </summary>
	public void compareBackBtn_clicked()
	{
		ComparisonPanel.SetActive(false);
		Music_mgr.play_turnpage_sound();
	}
	
	
	public void compare_lootitem_clicked()
	{

		// loot_activeitemID is -1 when nothing is selected, so the lower bound rejects that case
		// and the upper bound rejects an index past the end of the list.
		if ((loot_activeitemID > -1) & (loot_activeitemID < lootitems.Count))
		{
			

			string leftname = "LOOT";
			
			
			
			Itemclass lootitem = lootitems[loot_activeitemID];

			
			// A comparison is offered only when the player has something equipped in the slot this
			// item class maps to. The equipment lookup below uses the same itemslot_for_itemclass
			// mapping.
			if (is_this_slot_occupied(lootitem))
			{		
				Itemclass equipmentitem = players[pl].playerequipment[itemslot_for_itemclass[lootitem.item_class]];
				
				
				// If either side is unidentified, a message is shown instead of the comparison.
				// Only the exact string NO counts as unidentified.
				if ((lootitem.identified.Equals("NO")) | (equipmentitem.identified.Equals("NO")))
				{
					set_itemnarrative_big("\nBoth items need to be identified.\n");
				}
				else
				{
					// The header is set and the rows are filled before the panel is activated, so
					// the panel appears already filled.
					CompareLeftHeader.GetComponent<UnityEngine.UI.Text>().text = leftname;
					set_comparison_up(lootitem, equipmentitem);
					ComparisonPanel.SetActive(true);
					
					Music_mgr.play_turnpage_sound();
				}
			}
			else
			{
				Debug.LogWarning("compare Btn clicked button clicked but no item in the respective equip slot: " + itemslot_for_itemclass[lootitem.item_class]);	
			}
			
		}
		else
		{
			Debug.LogWarning("compare loot Btn clicked button clicked but no loot item at index " + loot_activeitemID);	
		}

		
	}
	
	
	/// <summary>
	/// Same flow as the loot comparison, but it reads the shop selection and labels the left column
	/// SHOP.
	/// </summary>
	public void compare_shopitem_clicked()
	{

		if ((shop_activeitemID > -1) & (shop_activeitemID < shopitems.Count))
		{
			

			string leftname = "SHOP";
			
			
			
			Itemclass shopitem = shopitems[shop_activeitemID];

			
			if (is_this_slot_occupied(shopitem))
			{		
				Itemclass equipmentitem = players[pl].playerequipment[itemslot_for_itemclass[shopitem.item_class]];
				
				
				if ((shopitem.identified.Equals("NO")) | (equipmentitem.identified.Equals("NO")))
				{
					set_itemnarrative_big("\nYou need to identify your equipped item first.\n");
				}
				else
				{
					CompareLeftHeader.GetComponent<UnityEngine.UI.Text>().text = leftname;
					set_comparison_up(shopitem, equipmentitem);
					ComparisonPanel.SetActive(true);
					
					Music_mgr.play_turnpage_sound();
				}
			}
			else
			{
				Debug.LogWarning("compare Btn clicked button clicked but no item in the respective equip slot: " + itemslot_for_itemclass[shopitem.item_class]);	
			}
			
		}
		else
		{
			Debug.LogWarning("compare shop Btn clicked button clicked but no shop item at index " + shop_activeitemID);	
		}
		
	}
	
	/// <summary>
	/// Compares the selected inventory or stash item, chosen by party.invorstashshown, with the
	/// equipped item in the same slot. itemA starts as a placeholder, and there_was_an_item records
	/// whether the index actually hit the list that is shown.
	/// </summary>
	public void compare_clicked()
	{
		Itemclass itemA = new Itemclass();
		bool there_was_an_item = false;

		string leftname = string.Empty;
		
		if (party.invorstashshown.Equals("inv"))
		{
			// activeitemID is checked against whichever list is shown. A display value other than
			// inv or stash logs a warning and leaves there_was_an_item false.
			if (party.partyinvitems.Count > activeitemID)
			{
				itemA = party.partyinvitems[activeitemID];
				there_was_an_item = true;
				leftname = "INVENTORY";
			}
		}
		else if (party.invorstashshown.Equals("stash"))
		{
			if (party.partystashitems.Count > activeitemID)
			{
				itemA = party.partystashitems[activeitemID];
				there_was_an_item = true;
				leftname = "STASH";
			}
		}
		else
		{
			Debug.LogWarning("unknown compare category based off party left side display choice: " + party.invorstashshown);
		}

		if (there_was_an_item)
		{
			if (is_this_slot_occupied(itemA))
			{		
				Itemclass equipmentitem = players[pl].playerequipment[itemslot_for_itemclass[itemA.item_class]];
				
				
				if ((itemA.identified.Equals("NO")) | (equipmentitem.identified.Equals("NO")))
				{
					set_itemnarrative_big("\nYou need to identify both items first.\n");
				}
				else
				{
					CompareLeftHeader.GetComponent<UnityEngine.UI.Text>().text = leftname;
					set_comparison_up(itemA, equipmentitem);
					ComparisonPanel.SetActive(true);
					
					Music_mgr.play_turnpage_sound();
				}
			}
			else
			{
				Debug.LogWarning("compare Btn clicked button clicked but no item in the respective equip slot: " + itemslot_for_itemclass[itemA.item_class]);	
			}
		}
		else
		{
			Debug.LogWarning("compare Btn clicked button clicked but no item in inv/stash array at index " + activeitemID);	
		}
	}
	
	/// <summary>
	/// Maps the item class to an equipment slot index and reports the slot as occupied unless its
	/// tracker entry is exactly free. Any other tracker string counts as occupied.
	/// </summary>
	bool is_this_slot_occupied(Itemclass theitem)
	{
		string theitemclass = theitem.item_class;
		int theslot = itemslot_for_itemclass[theitemclass];
		
		
		if (players[pl].playerequipmenttracker[theslot].Equals("free"))
		{return false;}
		else {return true;}
		
	}
	

	
	
	/// <summary>
	/// Sell price for the selected inventory or stash item. The item price is scaled by one
	/// percentage level, chosen in this priority: unidentified, cursed, premium, general, junk. The
	/// result is then floored at 1. With no selection the method returns 1.
	/// </summary>
	int relevant_price_to_sell_to_shop()
	{
		int answer = 1;

		if (activeitemID > -1)
		{
			Itemclass item = new Itemclass();
			if (party.invorstashshown.Equals("inv"))
			{	
				item = party.partyinvitems[activeitemID];
			}
			else
			{
				item = party.partystashitems[activeitemID];
			}
			answer = item.price;

			// The order of checks matters: an unidentified item gets the unid level even if it is
			// cursed or premium, and a curse value above -1 outranks the class checks.
			if (item.identified.Equals("NO"))
			{
				answer = answer * shop.unid_pricelevel / 100;
			}
			else if (item.curse > -1) // CURSED
			{
				answer = answer * shop.cursed_pricelevel / 100;
			}
			else if (shop.notjunk_itemclasses.Contains(item.item_class))
			{
				// PREMIUM
				if (shop.premium_conditions.Contains(item.condition) | shop.premium_prefix.Contains(item.prefix) | shop.premium_suffix.Contains(item.suffix))
				{
					// Premium applies when any one of condition, prefix or suffix is listed by the
					// shop. For example, price 200 at a premium level of 150 gives 200 * 150 / 100
					// = 300.
					answer = answer * shop.premium_buy_pricelevel / 100;
				}
				else
				{
					answer = answer * shop.general_buy_pricelevel / 100;
				}
			}
			else // JUNK
			{
				// Item classes not listed in notjunk_itemclasses are priced as junk.
				answer = answer * shop.junk_buy_pricelevel / 100;
			}
			// Integer division truncates, so a small price can reach 0. Price 3 at a junk level of
			// 20 gives 60 / 100 = 0, which this line raises to 1.
			answer = Mathf.Max(1,answer);
		}
		
		
		return answer;
	}
	
	/// <summary>
	/// Identification price for a given item: its price times to_id_pricelevel percent, or -1 when
	/// the shop does not identify that item class. There is no floor here, so a cheap item can cost
	/// 0.
	/// </summary>
	int relevant_price_to_id_at_shop_with_item(Itemclass theitem)
	{
		int answer = theitem.price;

		answer = answer * shop.to_id_pricelevel / 100;
			

			if (shop.id_able_itemclasses.Contains(theitem.item_class))
			{
					return answer;
			}
			else
			{
				return -1;
			}
		
	}
	
	/// <summary>
	/// Same calculation as relevant_price_to_id_at_shop_with_item, but for the selected inventory
	/// or stash item. It also returns -1 when nothing is selected.
	/// </summary>
	int relevant_price_to_id_at_shop()
	{
		int answer = 1;

		if (activeitemID > -1)
		{
			Itemclass item = new Itemclass();
			if (party.invorstashshown.Equals("inv"))
			{	
				item = party.partyinvitems[activeitemID];
			}
			else
			{
				item = party.partystashitems[activeitemID];
			}
			answer = item.price;

			
			answer = answer * shop.to_id_pricelevel / 100;
			

			if (shop.id_able_itemclasses.Contains(item.item_class))
			{
					return answer;
			}
			else
			{
				return -1;
			}
		}
		else
		{
			return -1;
		}

	}	
	
	/// <summary>
	/// The buy price is the shop item price scaled by general_sale_pricelevel percent, with no
	/// floor. For example, price 50 at level 120 costs 60. An invalid selection logs an error and
	/// yields 1.
	/// </summary>
	int relevant_price_to_buy_from_shop()
	{
		int answer = 1;

		if ((shop_activeitemID > -1) & (shop_activeitemID < shopitems.Count))
		{
			Itemclass item = shopitems[shop_activeitemID];
		
			answer = item.price * shop.general_sale_pricelevel / 100;
		}
		else
		{
			Debug.LogError("invalid BUY price calc request: activeitemID is " + shop_activeitemID + " and items.count is " + shopitems.Count);
		}
		
		return answer;
	}
	
	public void SellBtn_clicked()
	{
		// The index must fall inside the list that is currently shown, not merely inside either
		// list.
		if ((activeitemID > -1) & (((activeitemID < party.partyinvitems.Count) & (party.invorstashshown.Equals("inv"))) | ((activeitemID < party.partystashitems.Count) & (party.invorstashshown.Equals("stash")))))
		{
			// FIND PRICE
			int itemprice = relevant_price_to_sell_to_shop();
			
			
			// REMOVE ITEM FROM OWNERSHIP AT PARTY
			if (party.invorstashshown.Equals("inv"))
			{
				// The price was computed before RemoveAt because relevant_price_to_sell_to_shop
				// reads the item at activeitemID. After removal that index would point at the next
				// item or past the end.
				party.partyinvitems.RemoveAt(activeitemID);
			}
			else
			{
				party.partystashitems.RemoveAt(activeitemID);
			}
			
			
			// ADD GOLD TO PARTY
			party.partygold = party.partygold + itemprice;
			Particles_gold_fromshop_to_party.GetComponent<ParticleSystem>().Play();
			Music_mgr.play_gold_sound();
			
			// REQUIRED UPPKEEP
			clear_all_possible_item_highlights();
			// After removal the page start may point past the end of the shorter list, so it is
			// validated before the page label and the slots are redrawn.
			check_invstashstart_is_valid();
			update_invstash_pagedisplay();
			update_invstash_itemdisplay();

			
		}
		else
		{
			Debug.LogError("activeitemID is -1 or outside array but SELL button was able to be clicked...: " + activeitemID);
		}
	}
	
	/// <summary>
	/// Identifies an item for gold. When does_id_btn_relate_to_equipment is set, activeitemID is
	/// used as an equipment slot index of the active player rather than as a list index.
	/// </summary>
	public void IdentifyBtn_clicked()
	{
		// IDENTIFYING ON EQUIPMENT
		if (does_id_btn_relate_to_equipment)
		{
			// EQUIPMENT IS FILLED. EASY CALCULATE, it's the active item ID
			if (players[pl].playerequipmenttracker[activeitemID].Equals("filled"))
			{
				int itemprice = relevant_price_to_id_at_shop_with_item(players[pl].playerequipment[activeitemID]);
				
				// The check is strictly greater-than, so the party may spend its gold down to
				// exactly 0.
				if (itemprice > party.partygold)
				{
					Music_mgr.play_fail_sound();
					clear_all_possible_item_highlights();
					set_itemnarrative_big("\n" + shop.message_out_of_money + "\n");
				}
				else
				{
					players[pl].playerequipment[activeitemID].identified = "YES";
					
					// need to store temp full text because it gets nulled by the clearhighlights. ultra lame. I just need the fulltext for the narrative
					string tempfulltext = players[pl].playerequipment[activeitemID].fulltext + "";
			
					// SUBTRACT GOLD FROM PARTY
					party.partygold = party.partygold - itemprice;
					Particles_gold_fromparty_to_shop.GetComponent<ParticleSystem>().Play();
					Music_mgr.play_gold_sound();
					
					
					// Clearing resets activeitemID to -1, so every read through activeitemID has
					// to happen before this call.
					clear_all_possible_item_highlights();
					set_itemnarrative(tempfulltext);
				}
			}
			else
			{
				Debug.LogError("cannot execute identify on EQUIPMENT item because activeitemid is " + activeitemID + " but tracker says " + players[pl].playerequipmenttracker[activeitemID]);
			}
		}
		
		// NOT IDENTIFYING ON EQUIPMENT, do the NOT PARTY version which is INV/STASH
		else
		{
			
			// Uses the same shown-list bounds check as selling.
			if ((activeitemID > -1) & (((activeitemID < party.partyinvitems.Count) & (party.invorstashshown.Equals("inv"))) | ((activeitemID < party.partystashitems.Count) & (party.invorstashshown.Equals("stash")))))
			{
				// FIND PRICE
				int itemprice = relevant_price_to_id_at_shop();
				
				if (itemprice > party.partygold)
				{
					Music_mgr.play_fail_sound();
					clear_all_possible_item_highlights();
					set_itemnarrative_big("\n" + shop.message_out_of_money + "\n");
				}
				else
				{
					string tempfulltext;
				
					// IDENTIFY THE ITEM
					
					
					if (party.invorstashshown.Equals("inv"))
					{	
						party.partyinvitems[activeitemID].identified = "YES";
						tempfulltext = party.partyinvitems[activeitemID].fulltext + "";
					}
					else
					{
						party.partystashitems[activeitemID].identified = "YES";
						tempfulltext = party.partystashitems[activeitemID].fulltext + "";
					}

	
					
					
					
					
					// SUBTRACT GOLD FROM PARTY
					party.partygold = party.partygold - itemprice;
					Particles_gold_fromparty_to_shop.GetComponent<ParticleSystem>().Play();
					Music_mgr.play_gold_sound();
					// REQUIRED UPPKEEP
					clear_all_possible_item_highlights();
					// The inventory and stash view is revalidated and redrawn after the change so
					// the slots reflect the newly identified item.
					check_invstashstart_is_valid();
					update_invstash_pagedisplay();
					update_invstash_itemdisplay();
					set_itemnarrative(tempfulltext);

				}
				
	
				
			}
			else
			{
				Debug.LogError("activeitemID is -1 or outside array but ID button was able to be clicked...: " + activeitemID);
			}
		}
    }
	
	/// <summary>
	/// Buys the selected shop item. The price is checked against party gold, the item goes to
	/// inventory or stash according to the buy-destination setting, and it is then removed from the
	/// shop list.
	/// </summary>
	public void BuyBtn_clicked()
	{
		// IF THING WE ARE SELLING IS NOT BS
        if ((shop_activeitemID > -1) & (shop_activeitemID < shopitems.Count))
		{
    		
    		// FIND PRICE AND THE ITEM
    		int itemprice = relevant_price_to_buy_from_shop();
    		// The item reference is kept here because the RemoveAt below shifts the list under
    		// shop_activeitemID.
    		Itemclass item = shopitems[shop_activeitemID];
    		
    		// DO YOU HAVE ENOUGH GOLD
                if (itemprice > party.partygold)
                {
                    Music_mgr.play_fail_sound();
                    clear_all_possible_item_highlights();
                    set_itemnarrative_big("\n" + shop.message_out_of_money + "\n");
                }
                else
                {
                
                    // SUBTRACT GOLD FROM PARTY
                    party.partygold = party.partygold - itemprice;
                    Particles_gold_fromparty_to_shop.GetComponent<ParticleSystem>().Play();
                    Music_mgr.play_gold_sound();
                    
        			
        			// ADD ITEM TO PARTY
        
        			
        			if (DM.GetComponent<SaveLoadScript>().whereto_itemsbought.Equals("INVENTORY") | (DM.GetComponent<SaveLoadScript>().whereto_itemsbought.Equals("WHAT IS OPEN") & party.invorstashshown.Equals("inv")))
        			{
        				// Reached when the setting is INVENTORY, or WHAT IS OPEN while the
        				// inventory is shown. Every other case, including WHAT IS OPEN while the
        				// stash is shown, sends the item to the stash.
        				add_item_to_inv(item);
        			}
        			else
        			{
        			    add_item_to_stash(item);
        			}
        			
        			
        			// REMOVE ITEM FROM SHOP AND UPDATE THE DISPLAY STATUSES
        			shopitems.RemoveAt(shop_activeitemID);
        		    // RemoveAt runs before this clear because the clear sets shop_activeitemID to
        		    // -1. The shop page start is then revalidated for the shorter list, and the
        		    // inventory and stash view is redrawn for the added item.
        		    clear_all_possible_item_highlights();
        		    check_shopstart_is_valid();
        		    update_shop_pagedisplay();
        		    update_shop_itemdisplay();
        		    
        		    update_invstash_pagedisplay();
        			update_invstash_itemdisplay();




        			set_itemnarrative_big("\n" + shop.message_thankyou_for_purchase + "\n");
    			}
			
			
			
			
		}
    	else
    	{
    		Debug.LogError("invalid BUY btn click: activeitemID is " + shop_activeitemID + " and items.count is " + shopitems.Count);
    	}
		
		
	}

	/// <summary>
	/// Moves all loot into the party first, then leaves, so the return from the inventory happens
	/// only after the loot list has been emptied.
	/// </summary>
	public void Forgot_TakeAllLoot_then_leave_Btn_click()
	{
		LootTakeAllBtn_clicked();
		SceneMgr.GetComponent<SceneManagement>().return_from_inventory();
	}
	
	/// <summary>
	/// Moves every loot item to inventory or stash according to the take-all destination setting,
	/// which follows the same INVENTORY / WHAT IS OPEN rule as buying.
	/// </summary>
	public void LootTakeAllBtn_clicked()
	{
		if (lootitems.Count > 0)
		{

			// Walks from the end so that RemoveAt(q) never shifts an index still to be visited.
			// With 3 items it handles q = 2, 1, 0 and leaves the list empty. The loot view is
			// refreshed after each removal.
			for (int q = lootitems.Count - 1; q > -1; q--)
			{
				Itemclass theitem = lootitems[q];
				
				
				// ADD ITEM TO PARTY
    			if (DM.GetComponent<SaveLoadScript>().whereto_loottakeall.Equals("INVENTORY") | (DM.GetComponent<SaveLoadScript>().whereto_loottakeall.Equals("WHAT IS OPEN") & party.invorstashshown.Equals("inv")))
    			{
    				add_item_to_inv(theitem);
    			}
    			else
    			{
    			    add_item_to_stash(theitem);
    			}
				
				
				// REMOVE ITEM FROM LOOT AND UPDATE THE DISPLAY STATUSES
    			lootitems.RemoveAt(q);
    		    check_lootstart_is_valid();
    		    update_loot_pagedisplay();
    		    update_loot_itemdisplay();
			

					
			}
		
			// One inventory sound is played for the whole batch, using slot 2 rather than each
			// item's own slot.
			Music_mgr.play_inv_sound_for_itemslot(2);
			update_invstash_pagedisplay();
   			update_invstash_itemdisplay();


		}
		// The tracked highlight list is replaced without restoring any colors. This line runs even
		// when there was no loot.
		highlights_active = new List<highlight_trackerclass>();
	}
	/// <summary>
	/// Moves the selected loot item to the inventory. clear_all_possible_item_highlights does not
	/// reset loot_activeitemID, so the selection is still valid for the lookup after it.
	/// </summary>
	public void LootToInvBtn_clicked()
	{
		if ((loot_activeitemID > -1) & (loot_activeitemID < lootitems.Count))
		{
			// MAKE COLOR OF POSSIBLE FLIP QUOTED ITEM BACK TO NORMAL, NULL HIGHLIGHTS
			clear_all_possible_item_highlights();			
			
			Itemclass item = lootitems[loot_activeitemID];
			
	
			// ADD ITEM TO PARTY
			add_item_to_inv(item);
			
				
			// REMOVE ITEM FROM LOOT AND UPDATE THE DISPLAY STATUSES
			lootitems.RemoveAt(loot_activeitemID);
		    check_lootstart_is_valid();
		    update_loot_pagedisplay();
		    update_loot_itemdisplay();
		    
		    update_invstash_pagedisplay();
			update_invstash_itemdisplay();

			// The sound is chosen from the item's equipment slot, using the item reference kept
			// before removal.
			int the_itemslot = itemslot_for_itemclass[item.item_class];

			Music_mgr.play_inv_sound_for_itemslot(the_itemslot);
			
		}
    	else
    	{
    		Debug.LogError("invalid LOOT TO INV btn click: activeitemID is " + loot_activeitemID + " and items.count is " + lootitems.Count);
    	}
	}
	
	/// <summary>
	/// Same steps as moving loot to the inventory, but the item goes into the stash.
	/// </summary>
	public void LootToStashBtn_clicked()
	{
		if ((loot_activeitemID > -1) & (loot_activeitemID < lootitems.Count))
		{
			// MAKE COLOR OF POSSIBLE FLIP QUOTED ITEM BACK TO NORMAL, NULL HIGHLIGHTS
			clear_all_possible_item_highlights();			
			
			
			Itemclass item = lootitems[loot_activeitemID];
			
	
			// ADD ITEM TO PARTY
			add_item_to_stash(item);
			
				
			// REMOVE ITEM FROM LOOT AND UPDATE THE DISPLAY STATUSES
			lootitems.RemoveAt(loot_activeitemID);
		    check_lootstart_is_valid();
		    update_loot_pagedisplay();
		    update_loot_itemdisplay();
		    
		    update_invstash_pagedisplay();
			update_invstash_itemdisplay();

			int the_itemslot = itemslot_for_itemclass[item.item_class];

			Music_mgr.play_inv_sound_for_itemslot(the_itemslot);
				
		}
    	else
    	{
    		Debug.LogError("invalid LOOT TO STASH btn click: activeitemID is " + loot_activeitemID + " and items.count is " + lootitems.Count);
    	}
	}
	
	
	/// <summary>
	/// Selects the shop item under a clicked slot. slot is 1-based: the frame index is slot - 1 and
	/// the item index is (slot - 1) + (shop_firstshowing - 1). For example, slot 3 on a page
	/// starting at 9 selects item 10 and highlights frame 2.
	/// </summary>
	public void shopslot_clicked(int slot)
	{
		clear_all_possible_item_highlights();

		int theitemindex = slot - 2 + shop_firstshowing;
		
		int themeactualslot = slot - 1;
		
	
		// A click on an empty slot past the end of the list leaves nothing selected.
		if (shopitems.Count > theitemindex)
		{
			shop_activeitemID = 0 + theitemindex;
			Itemclass item = shopitems[theitemindex];
	
			
			ShopItemImage.GetComponent<UnityEngine.UI.Image>().sprite = pic_ref.give_item_pic(item.item_ID);
			
			// The frame's current color, red or white as set by update_shop_itemdisplay, is
			// recorded so clear_all_possible_item_highlights can put it back. Only then is the
			// frame turned cyan.
			highlights_active.Add(new highlight_trackerclass("shop", themeactualslot, shopslot_frames[themeactualslot].GetComponent<UnityEngine.UI.Image>().color));
			shopslot_frames[themeactualslot].GetComponent<UnityEngine.UI.Image>().color = Color.cyan;
			
			ShopPriceText.GetComponent<UnityEngine.UI.Text>().text = "price: " + relevant_price_to_buy_from_shop();
			
			// Only the exact string YES shows the full text; anything else shows the unidentified
			// text.
			if (item.identified.Equals("YES"))
			{
                set_itemnarrative(item.fulltext);
			}
			else
			{
				set_itemnarrative_big(item.unid_fulltext + "\n");
			}
			
			// Shop items can only be bought from this view, so the sell and identify controls are
			// hidden and their texts cleared.
			SellBtn.SetActive(false);
			BuyBtn.SetActive(true);
			IdentifyBtn.SetActive(false);
			ShopIdentifyPriceText.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
			ShopIdentifyCannotText.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
			

			// CHECK TO SEE IF THERE IS A REASON TO NOT DISPLAY ITEM AS POSSIBLE/IMPOSSIBLE FOR CURRENT PLAYER				
			List <string> item_restriction = any_reason_this_item_is_not_equippable(item);
			
			// DISPLAY SOMETHING ABOUT ITEM BEING RESTRICTED BASED OFF VALUES
			if (item_restriction.Count > 0)
			{
				// TEXT IS ACTIVE
				ShopItemPossibleText.SetActive(true);
				
				
				
				// WRONG CLASS ONLY
				if (item_restriction.Contains("wrong class"))
				{
					// A wrong class restriction takes precedence over stat shortfalls. The text is
					// blanked, the see-class button is shown, and seeclass_itemID remembers which
					// item the button refers to.
					ShopItemPossibleText.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
					ShopSeeClassBtn.SetActive(true);
					seeclass_itemID = 0 + item.item_ID;
				}
				
				
				// NON-CLASS PROBLEMS
				else
				{
					ShopSeeClassBtn.SetActive(false);
					// Stat shortfalls map to LACK STR+DEX, LACK DEX or LACK STR. Any other
					// restriction string logs its first entry and shows no text.
					if (item_restriction.Contains("lack DEX") & item_restriction.Contains("lack STR"))
					{ShopItemPossibleText.GetComponent<UnityEngine.UI.Text>().text = "LACK STR+DEX";}
					
					else
					{
						if (item_restriction.Contains("lack DEX"))
						{ShopItemPossibleText.GetComponent<UnityEngine.UI.Text>().text = "LACK DEX";}
					
						else if (item_restriction.Contains("lack STR"))
						{ShopItemPossibleText.GetComponent<UnityEngine.UI.Text>().text = "LACK STR";}
						
						else
						{
							Debug.LogWarning("unexpected item restriction: " + item_restriction[0]);
							ShopItemPossibleText.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
						}
					}
				}
			}
			
			
			else
			{
				ShopItemPossibleText.SetActive(false);
				ShopSeeClassBtn.SetActive(false);
			}
			

			
			
			// The compare button is offered only if the active player has something in this item's
			// equipment slot.
			if (is_this_slot_occupied(item))
			{
				CompareShopBtn.SetActive(true);
			}
			else
			{
				CompareShopBtn.SetActive(false);
			}
			Music_mgr.play_UIbeep_sound();
		}
		else
		{
			shop_activeitemID = -1;
		}
	}
	

	/// <summary>
	/// Loot counterpart of shopslot_clicked, with the same slot-to-index arithmetic against
	/// loot_firstshowing. It shows transfer buttons instead of shop controls and sets no price or
	/// picture.
	/// </summary>
	public void lootslot_clicked(int slot)
	{
		clear_all_possible_item_highlights();

		int theitemindex = slot - 2 + loot_firstshowing;
		
		int themeactualslot = slot - 1;
		
	
		if (lootitems.Count > theitemindex)
		{
			loot_activeitemID = 0 + theitemindex;
			Itemclass item = lootitems[theitemindex];
			
		
			highlights_active.Add(new highlight_trackerclass("loot", themeactualslot, lootslot_frames[themeactualslot].GetComponent<UnityEngine.UI.Image>().color));
			lootslot_frames[themeactualslot].GetComponent<UnityEngine.UI.Image>().color = Color.cyan;
			

			if (item.identified.Equals("YES"))
			{
                set_itemnarrative(item.fulltext);
			}
			else
			{
				set_itemnarrative_big(item.unid_fulltext + "\n");
			}

			
			LootToInvBtn.SetActive(true);
			LootToStashBtn.SetActive(true);
			List <string> item_restriction = any_reason_this_item_is_not_equippable(item);
			
			// DISPLAY SOMETHING ABOUT ITEM BEING RESTRICTED BASED OFF VALUES
			if (item_restriction.Count > 0)
			{
				// TEXT IS ACTIVE
				LootItemPossibleText.SetActive(true);
				
				
				
				// WRONG CLASS ONLY
				if (item_restriction.Contains("wrong class"))
				{
					LootItemPossibleText.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
					LootSeeClassBtn.SetActive(true);
					seeclass_itemID = 0 + item.item_ID;
				}
				
				
				// NON-CLASS PROBLEMS
				else
				{
					LootSeeClassBtn.SetActive(false);
					if (item_restriction.Contains("lack DEX") & item_restriction.Contains("lack STR"))
					{LootItemPossibleText.GetComponent<UnityEngine.UI.Text>().text = "LACK STR+DEX";}
					
					else
					{
						if (item_restriction.Contains("lack DEX"))
						{LootItemPossibleText.GetComponent<UnityEngine.UI.Text>().text = "LACK DEX";}
					
						else if (item_restriction.Contains("lack STR"))
						{LootItemPossibleText.GetComponent<UnityEngine.UI.Text>().text = "LACK STR";}
						
						else
						{
							Debug.LogWarning("unexpected item restriction: " + item_restriction[0]);
							LootItemPossibleText.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
						}
					}
				}
			}
			
			
			else
			{
				LootItemPossibleText.SetActive(false);
				LootSeeClassBtn.SetActive(false);
			}
			
			if (is_this_slot_occupied(item))
			{
				CompareLootBtn.SetActive(true);
			}
			else
			{
				CompareLootBtn.SetActive(false);
			}
			Music_mgr.play_UIbeep_sound();
		}
		else
		{
			loot_activeitemID = -1;
		}
	}
	
	
	/// <summary>
	/// Undoes every recorded highlight by restoring the saved frame color for its mode. It then
	/// empties the tracker, resets the shop detail area and the other highlight sets, and clears
	/// the inventory/stash and shop selections. loot_activeitemID is not reset here.
	/// </summary>
	void clear_all_possible_item_highlights()
	{
		foreach (highlight_trackerclass hl in highlights_active)
		{
			if (hl.mode.Equals("shop"))
			{
				shopslot_frames[hl.slot].GetComponent<UnityEngine.UI.Image>().color = hl.previouscolor;
			}
			else if (hl.mode.Equals("loot"))
			{
				lootslot_frames[hl.slot].GetComponent<UnityEngine.UI.Image>().color = hl.previouscolor;
			}
			else if (hl.mode.Equals("equip"))
			{
				equipmentslot_frames[hl.slot].GetComponent<UnityEngine.UI.Image>().color = hl.previouscolor;
			}
			else if (hl.mode.Equals("invstash"))
			{
				invstash_frame_pics[hl.slot].GetComponent<UnityEngine.UI.Image>().color = hl.previouscolor;
			}
			else
			{
				Debug.LogWarning("unknown mode for highlight reversal: " + hl.mode);
			}
		}
		// A new list replaces the old one, so the same highlight is never restored twice.
		highlights_active = new List <highlight_trackerclass>();
		
		update_partygold_and_clear_shopitemdisplay();
		clear_highlights_invstashitems();
		clear_highlights_equipment();
		clear_highlights_shop();
		clear_highlights_loot();
		// Callers that still need the selected item must read it before calling this method.
		activeitemID = -1;
		shop_activeitemID = -1;
	}
	
	/// <summary>
	/// Advances one loot page of 12. The guard Count &gt; first + 11 means items exist beyond the
	/// current page: from a start of 1 with 13 items, 13 &gt; 12, so the page start moves to 13.
	/// </summary>
	public void lootitemsPlusBtn_clicked()
	{
        if (lootitems.Count > (loot_firstshowing + 11))
        {
        	clear_all_possible_item_highlights();
        	
        	// increment loot_first
			loot_firstshowing = loot_firstshowing + 12;
				
			// adjust if necessary due to increments
			check_lootstart_is_valid();
			
			// update "MORE"/"PAGE" buttons in the loot area
			update_loot_pagedisplay();
		
			// update item PICTURES
			update_loot_itemdisplay();
			
			Music_mgr.play_turnpage_sound();	
        }
        else
        {
            Debug.LogWarning("loot plus btn active when no effect. first is " + loot_firstshowing + " and arraycount is " + lootitems.Count);    
        }
    }
    
	
	public void lootitemsMinusBtn_clicked()
	{
        // Steps back 12 but never below 1, so a start of 5 returns to 1 rather than -7.
        if (loot_firstshowing > 1)
        {
        	clear_all_possible_item_highlights();
        	
        	// decrement loot_first
			loot_firstshowing = Mathf.Max(1, loot_firstshowing - 12);
				
			// adjust if necessary due to increments
			check_lootstart_is_valid();
			
			// update "MORE"/"PAGE" buttons in the loot area
			update_loot_pagedisplay();
		
			// update item PICTURES
			update_loot_itemdisplay();
			
			Music_mgr.play_turnpage_sound();	
        }
        else
        {
            Debug.LogWarning("loot minus btn active when no effect. first is " + loot_firstshowing + " and arraycount is " + lootitems.Count);    
        }
    }
    
    
    /// <summary>
    /// Shop paging works the same way with 8 slots per page: Count &gt; first + 7 means an item
    /// exists past the visible eight.
    /// </summary>
    public void shopitemsPlusBtn_clicked()
	{
        if (shopitems.Count > (shop_firstshowing + 7))
        {
        	clear_all_possible_item_highlights();
        	
        	// increment shop_first
			shop_firstshowing = shop_firstshowing + 8;
				
			// adjust if necessary due to increments
			check_shopstart_is_valid();
			
			// update "MORE"/"PAGE" buttons in the shop area
			update_shop_pagedisplay();
		
			// update item PICTURES
			update_shop_itemdisplay();
			
			Music_mgr.play_turnpage_sound();	
        }
        else
        {
            Debug.LogWarning("shop plus btn active when no effect. first is " + shop_firstshowing + " and arraycount is " + shopitems.Count);    
        }
    }
    
	
	public void shopitemsMinusBtn_clicked()
	{
        if (shop_firstshowing > 1)
        {
        	clear_all_possible_item_highlights();
        	
        	// decrement shop_first
			shop_firstshowing = Mathf.Max(1, shop_firstshowing - 8);
				
			// adjust if necessary due to increments
			check_shopstart_is_valid();
			
			// update "MORE"/"PAGE" buttons in the shop area
			update_shop_pagedisplay();
		
			// update item PICTURES
			update_shop_itemdisplay();
			
			Music_mgr.play_turnpage_sound();	
        }
        else
        {
            Debug.LogWarning("shop minus btn active when no effect. first is " + shop_firstshowing + " and arraycount is " + shopitems.Count);    
        }
    }
    
    
	/// <summary>
	/// Switches the screen to shop mode. It hides everything, then re-enables the equipment,
	/// narrative, mode tab, shop and inventory panels.
	/// </summary>
	public void change_display_to_shop()
	{

		displaymode = "shop";
		
		Music_mgr.play_turnpage_sound();
		
		// toggle visible panels
		hide_everything();
		
		EquipmentPanel.SetActive(true);
		select_player(pl, false);
		show_playerequipment();
		
		ItemNarrativePanel.SetActive(true);
		clear_item_narrative();
		ItemButtonPanel.SetActive(false);
		
		ShopSeeClassBtn.SetActive(false);
		ShopItemPossibleText.SetActive(false);
		
		
		InvModeSelectPanel.SetActive(true);
		// Only the tab matching shop_or_loot_mode is visible, and the shop tab is tinted cyan as
		// the active one.
		ShopBtn.SetActive(shop_or_loot_mode.Equals("shop"));
		LootBtn.SetActive(shop_or_loot_mode.Equals("loot"));
		StatsBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		AbilitiesBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		ShopBtn.GetComponent<UnityEngine.UI.Image>().color = Color.cyan;
		LootBtn.GetComponent<UnityEngine.UI.Image>().color = Color.white;
		ShopHeaderPanel.SetActive(true);
		display_clear_shopheaderstuff();
		update_partygold_and_clear_shopitemdisplay();
		
		
		ShopContentPanel.SetActive(true);
		// Paging restarts at item 1 each time the shop opens, and the start is validated before
		// the page label and slots are drawn.
		shop_firstshowing = 1;
		check_shopstart_is_valid();
		update_shop_pagedisplay();
		update_shop_itemdisplay();
		
		ShopSortPanel.SetActive(true);
		ShopChangePanel.SetActive(true);
		
		InvStatsModePanel.SetActive(false);
		
		CharDetailsPanel.SetActive(false);

		
		// INVENTORY
		InventorySelectPanel.SetActive(true);
		

	
		// INVENTORY
		InventorySortPanel.SetActive(true);
		InventoryChangePanel.SetActive(true);
		check_invstashstart_is_valid();
		update_invstash_pagedisplay();
		InventoryBigContentPanel.SetActive(true);
		
		
		update_invstash_itemdisplay();

	}

	
	/// <summary>
	/// Redraws the 12 loot slots for the current page. Slot A shows item A + loot_firstshowing - 1,
	/// with a red frame when the active player has any restriction on it and a white frame
	/// otherwise. Empty slots hide their picture.
	/// </summary>
	void update_loot_itemdisplay()
	{
		// STOP ANY RED BORDERS IN THE DISPLAY
		clear_highlights_loot();
		
		// go through the display slots INSIDE the loot panel
		for (int A = 0; A < 12; A++)
		{
			// a candidate item int array slot exists
			if (lootitems.Count > A + loot_firstshowing - 1)
			{
				lootslot_pics[A].SetActive(true);
				// MAKE PIC SPRITE 
				lootslot_pics[A].GetComponent<UnityEngine.UI.Image>().sprite = pic_ref.give_item_pic(lootitems[A + loot_firstshowing- 1].item_ID);
				
				
				// RED BORDER IF POSSIBLE
				List <string> item_restriction = any_reason_this_item_is_not_equippable(lootitems[A + loot_firstshowing- 1]);
				
				// color it red if possible
				if (item_restriction.Count > 0)
				{
					lootslot_frames[A].GetComponent<UnityEngine.UI.Image>().color = Color.red;
				}
				else
				{
					lootslot_frames[A].GetComponent<UnityEngine.UI.Image>().color = Color.white;   
				}
			}
			else
			{
				lootslot_pics[A].SetActive(false);
				lootslot_frames[A].GetComponent<UnityEngine.UI.Image>().color = Color.white;
			}
		}
		
		// The take-all button is available only while loot remains.
		LootTakeAllBtn.SetActive((lootitems.Count > 0));
	}
	
	
	/// <summary>
	/// Shop version of the slot redraw, with 8 slots per page and the same red or white frame rule.
	/// </summary>
	void update_shop_itemdisplay()
	{
		// STOP ANY RED BORDERS IN THE DISPLAY
		clear_highlights_shop();
		
		// go through the display slots INSIDE the shop panel
		for (int A = 0; A < 8; A++)
		{
			// a candidate item int array slot exists
			if (shopitems.Count > A + shop_firstshowing - 1)
			{
				shopslot_pics[A].SetActive(true);
				// MAKE PIC SPRITE 
				shopslot_pics[A].GetComponent<UnityEngine.UI.Image>().sprite = pic_ref.give_item_pic(shopitems[A + shop_firstshowing- 1].item_ID);
				
				
				// RED BORDER IF POSSIBLE
				List <string> item_restriction = any_reason_this_item_is_not_equippable(shopitems[A + shop_firstshowing- 1]);
				
				// color it red if possible
				if (item_restriction.Count > 0)
				{
					shopslot_frames[A].GetComponent<UnityEngine.UI.Image>().color = Color.red;
				}
				else
				{
					shopslot_frames[A].GetComponent<UnityEngine.UI.Image>().color = Color.white;   
				}
			}
			else
			{
				shopslot_pics[A].SetActive(false);
				shopslot_frames[A].GetComponent<UnityEngine.UI.Image>().color = Color.white;
			}
		}
	}
	
	/// <summary>
	/// Refreshes the party gold label and resets the shop detail area to an empty picture, no price
	/// and no action buttons, so nothing still looks selected after a clear.
	/// </summary>
	void update_partygold_and_clear_shopitemdisplay()
	{		
		ShopGoldText.GetComponent<UnityEngine.UI.Text>().text = "PARTY GOLD: " + party.partygold;
		ShopItemImage.GetComponent<UnityEngine.UI.Image>().sprite = pic_ref.give_EMPTY_overlaypic();	
		ShopPriceText.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
		
		SellBtn.SetActive(false);
		BuyBtn.SetActive(false);
		CompareShopBtn.SetActive(false);
		IdentifyBtn.SetActive(false);
		
		ShopItemPossibleText.SetActive(false);
		ShopSeeClassBtn.SetActive(false);
		
		ShopIdentifyPriceText.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
		ShopIdentifyCannotText.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
	}
	
	/// <summary>
	/// Updates the loot paging buttons and the page label. The label stays NO ITEMS when the list
	/// is empty.
	/// </summary>
	void update_loot_pagedisplay()
	{
		string thepage = "NO ITEMS";
		int loottotal = lootitems.Count;
		int yourloot = loot_firstshowing;
		
		if (loottotal > (yourloot + 11))
		{
			LootItemsPlusBtn.SetActive(true);
		}
		else
		{
			LootItemsPlusBtn.SetActive(false);
		}
	
		
		if (yourloot > 1)
		{
			LootItemsMinusBtn.SetActive(true);
		}
		else
		{
			LootItemsMinusBtn.SetActive(false);
		}
		
		
		
		if (yourloot > 0 & loottotal > 0)
		{
            // Total pages round up: 25 items gives 25 / 12 = 2, and 25 > 24 adds a third page. The
            // shown page is loot_firstshowing / 12 + 1, so a start of 1 is page 1 and a start of
            // 13 is page 2.
            int totalpages = loottotal/12;
            if (loottotal > totalpages * 12)
            {totalpages++;}
            int showpage = (yourloot / 12) + 1;
			thepage = "PAGE " + showpage + " / " + totalpages;
		}
		LootItemspageText.GetComponent<UnityEngine.UI.Text>().text = string.Empty + thepage;
	}


}
