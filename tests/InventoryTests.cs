// Inventory, shop, level-up, quick actions, trainer and guild, each from a
// new game with the default party on map 0, driven by the buttons the typed commands call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests
{
	const string INV = "click InventoryScreenHandler.";

	[Fact]
	public void Inventory_equip_refuse_stash_sort_compare_stats_and_back_to_world_and_fight()
	{
		using (Scene scene = Scene.new_game())
		{
			InventoryScreenHandler inv = scene.get<InventoryScreenHandler>();
			Partyclass p = scene.party();

			// hero 0 of the scene's party, stats view
			inv.change_player_and_initiate_stats_view(0, false, false, true, false);
			Assert.Equal("Dakkone ( Level 1 )\nFighter ( Class Level 1 )\nNext Level: 100 more XP", scene.text("Char_classtext"));
			Assert.Equal("111 / 111", scene.text("Char_hptext"));
			Assert.Equal("15", scene.text("Char_strtext"));

			// from the world, as the hero picture does
			scene.run("click WorldInput.playerpic_clicked 0");
			Assert.Equal("ITEMS 1-7 OF 7", scene.text("PartyItemsText"));

			// a mage may not use the short bow (item 2): no EQUIP, the class popup names it
			scene.run(INV + "playerclick_inv 4", INV + "invstash_click 2");
			Assert.False(scene.shown("EquipBtn"));
			Assert.True(scene.shown("SeeClassBtn"));
			scene.run(INV + "show_itemclass_popup");
			Assert.Equal("short bow", scene.text("ClassAllowedItemnameText"));

			// the fighter equips the leather armor of the bag (item 3) and removes it again
			scene.run(INV + "playerclick_inv 0", INV + "invstash_click 3");
			Assert.True(scene.shown("EquipBtn"));
			Itemclass armor = p.partyinvitems[2];
			Itemclass worn = scene.hero(0).playerequipment[4];
			scene.run(INV + "equip_clicked");
			Assert.Same(armor, scene.hero(0).playerequipment[4]);
			Assert.Contains(worn, p.partyinvitems);
			scene.run(INV + "equipmentslot_clicked 4", INV + "remove_clicked");
			Assert.Equal("free", scene.hero(0).playerequipmenttracker[4]);
			Assert.Equal("ITEMS 1-8 OF 8", scene.text("PartyItemsText"));

			// the short bow to the stash and back
			scene.run(INV + "invstash_click 2", INV + "move_item_to_stash", INV + "stashBtnClick");
			Assert.Equal("ITEMS 1-1 OF 1", scene.text("PartyItemsText"));
			scene.run(INV + "invstash_click 1", INV + "move_item_to_inv");
			Assert.Equal("NO STASH ITEMS", scene.text("PartyItemsText"));
			scene.run(INV + "inventoryBtnClick");

			// the other heroes take off weapon, armor and boots: a second page of the bag
			for (int pl = 1; pl < 6; pl++)
			{
				scene.run(INV + "playerclick_inv " + pl);
				foreach (int slot in new[] { 3, 4, 10 })
					if (scene.hero(pl).playerequipmenttracker[slot].Equals("filled")) scene.run(INV + "equipmentslot_clicked " + slot, INV + "remove_clicked");
			}
			int count = p.partyinvitems.Count;
			Assert.True(count > 16);
			Assert.Equal("ITEMS 1-16 OF " + count, scene.text("PartyItemsText"));
			scene.run(INV + "itemsPlusBtn_clicked");
			Assert.Equal("ITEMS 17-" + count + " OF " + count, scene.text("PartyItemsText"));
			scene.run(INV + "invstash_click 1");
			Assert.Equal(16, inv.activeitemID);
			scene.run(INV + "itemsMinusBtn_clicked", INV + "playerclick_inv 0");
			Assert.Equal("ITEMS 1-16 OF " + count, scene.text("PartyItemsText"));

			// sorted by value: cheapest first
			scene.run(INV + "sort_invstash_by_value_Btn_clicked");
			List<int> prices = p.partyinvitems.Select(i => i.price).ToList();
			Assert.Equal(prices.OrderBy(x => x).ToList(), prices);

			// compare the short bow with the worn short sword
			int bow = p.partyinvitems.FindIndex(i => i.item_ID == 123);
			scene.run(INV + "invstash_click " + (bow + 1), INV + "compare_clicked");
			Assert.Equal("INVENTORY", scene.text("CompareLeftHeader"));
			Assert.StartsWith("short bow", scene.text("CompareLeftitemText"));
			Assert.StartsWith("short sword", scene.text("CompareRightitemText"));
			scene.run(INV + "compareBackBtn_clicked");

			// attack and resistance views
			scene.run(INV + "AttackBtn_clicked");
			Assert.Equal("" + scene.hero(0).plattackspeed, scene.text("AttacktimeText"));
			scene.run(INV + "ResistBtn_clicked");
			Assert.Equal(scene.hero(0).plrealresfire + "%", scene.text("ResFireText"));

			// back to the world
			scene.run(INV + "check_for_return_from_inventory");
			Assert.True(scene.shown("MapCanvas"));
			Assert.False(scene.shown("InventoryCanvas"));

			// to the wolves, into the fight, the inventory of hero 0 and back to the fight
			scene.walk_into_the_wolves();
			scene.run("click FightSceneManagement.FightIntro_SetAllAutoOff", "click FightSceneManagement.CommenceFightBtn_clicked", "wait 2",
				"click FightSceneManagement.playerpic_clicked 0");
			Assert.True(scene.shown("InventoryCanvas"));
			scene.run(INV + "invstash_click 1", INV + "equip_clicked");
			Assert.Contains("YOU CANNOT CHANGE YOUR EQUIPMENT DURING A FIGHT.", scene.text("ItemNarrativeText"));
			scene.run(INV + "check_for_return_from_inventory");
			Assert.True(scene.shown("FightCanvas"));
			Assert.False(scene.shown("InventoryCanvas"));
		}
	}

	// A shield pushes a two-handed weapon out of the hands, and a removed weapon leaves them free:
	// a later shield must not push the empty weapon slot into the bag as an item.
	[Fact]
	public void A_shield_after_a_two_handed_weapon_leaves_no_empty_item_in_the_bag()
	{
		using (Scene scene = Scene.new_game())
		{
			Partyclass p = scene.party();
			Playerclass fighter = scene.hero(0);
			ItemCreator creator = scene.get<ItemCreator>();
			for (int i = 0; i < 2; i++)
				p.partyinvitems.Add(creator.give_identified_item(new Lootclass(232, "random", "any", "random", "random", "random", "all", 1, 100000)));
			int bow = p.partyinvitems.FindIndex(i => i.item_ID == 123);
			scene.run("click WorldInput.playerpic_clicked 0", INV + "invstash_click " + (bow + 1), INV + "equip_clicked");
			Assert.Equal(2, fighter.plweaponhands);

			// the first shield takes the bow out of the hands, the second replaces the first
			scene.run(INV + "invstash_click " + (p.partyinvitems.FindIndex(i => i.item_ID == 232) + 1), INV + "equip_clicked");
			Assert.Equal("free", fighter.playerequipmenttracker[3]);
			scene.run(INV + "invstash_click " + (p.partyinvitems.FindIndex(i => i.item_ID == 232) + 1), INV + "equip_clicked");
			Assert.Equal(232, fighter.playerequipment[5].item_ID);
			Assert.DoesNotContain(p.partyinvitems, i => i.item_class == null);

			// the bow again, taken off by hand, then a shield
			scene.run(INV + "invstash_click " + (p.partyinvitems.FindIndex(i => i.item_ID == 123) + 1), INV + "equip_clicked",
				INV + "equipmentslot_clicked 3", INV + "remove_clicked",
				INV + "invstash_click " + (p.partyinvitems.FindIndex(i => i.item_ID == 232) + 1), INV + "equip_clicked");
			Assert.Equal(232, fighter.playerequipment[5].item_ID);
			Assert.DoesNotContain(p.partyinvitems, i => i.item_class == null);
			Assert.Equal("ITEMS 1-" + p.partyinvitems.Count + " OF " + p.partyinvitems.Count, scene.text("PartyItemsText"));
		}
	}

	[Fact]
	public void Shop_buy_refuse_sell_identify_compare_sort_page_and_specials()
	{
		using (Scene scene = Scene.new_game(seed: 5))
		{
			InventoryScreenHandler inv = scene.get<InventoryScreenHandler>();
			Partyclass p = scene.party();

			// the chest east of the start gives unidentified items
			scene.walk_to(140, 76);
			scene.run("click WorldInput.OpenBtn_clicked",
				INV + "hide_lootintroscreen", INV + "LootTakeAllBtn_clicked", INV + "check_for_return_from_inventory");

			scene.talk_from(138, 73);
			Assert.Equal("Olwen", scene.text("NPCNameText"));
			scene.run("click NPCScreenHandler.shopBtn_clicked");
			Assert.Equal("OLWEN'S STALL", scene.text("ShopOwnerText"));
			Assert.Equal("PAGE 1 / 1", scene.text("ShopItemspageText"));
			Assert.Equal("PARTY GOLD: " + p.partygold, scene.text("ShopGoldText"));

			// buy the first item at its price
			int gold = p.partygold;
			int bag = p.partyinvitems.Count;
			Itemclass offered = inv.shopitems[0];
			scene.run(INV + "shopslot_clicked 1");
			Assert.Equal("price: " + offered.price, scene.text("ShopPriceText"));
			scene.run(INV + "BuyBtn_clicked");
			Assert.Equal(gold - offered.price, p.partygold);
			Assert.Same(offered, p.partyinvitems[bag]);
			Assert.DoesNotContain(offered, inv.shopitems);
			Assert.Contains("A fine choice! Take good care of it.", scene.text("ItemNarrativeText"));

			// a purchase the party can't pay
			p.partygold = 10;
			int stock = inv.shopitems.Count;
			scene.run(INV + "shopslot_clicked 1", INV + "BuyBtn_clicked");
			Assert.Contains("You don't have enough gold for that, friend.", scene.text("ItemNarrativeText"));
			Assert.Equal(10, p.partygold);
			Assert.Equal(stock, inv.shopitems.Count);
			p.partygold = gold;

			// sell the bought item: 40% of its price (a premium one 60%)
			scene.run(INV + "invstash_click " + (bag + 1));
			string offer = scene.text("ShopPriceText");
			Assert.StartsWith("offer: ", offer);
			scene.run(INV + "SellBtn_clicked");
			Assert.Equal(gold + int.Parse(offer.Substring(7)), p.partygold);
			Assert.DoesNotContain(offered, p.partyinvitems);

			// identify an unidentified item from the chest for 30% of its price
			int unid = p.partyinvitems.FindIndex(i => i.identified.Equals("NO"));
			Assert.True(unid > -1);
			Itemclass found = p.partyinvitems[unid];
			gold = p.partygold;
			scene.run(INV + "invstash_click " + (unid + 1));
			Assert.Equal("ID fee: " + found.price * 30 / 100, scene.text("ShopIdentifyPriceText"));
			scene.run(INV + "IdentifyBtn_clicked");
			Assert.Equal("YES", found.identified);
			Assert.Equal(gold - found.price * 30 / 100, p.partygold);

			// compare a shop item with the worn one of its slot
			int worn = inv.shopitems.FindIndex(i => scene.hero(0).playerequipmenttracker[inv.itemslot_for_itemclass[i.item_class]].Equals("filled"));
			Assert.True(worn > -1);
			scene.run(INV + "shopslot_clicked " + (worn + 1), INV + "compare_shopitem_clicked");
			Assert.Equal("SHOP", scene.text("CompareLeftHeader"));
			Assert.Equal(inv.shopitems[worn].fullname, scene.text("CompareLeftitemText"));
			scene.run(INV + "compareBackBtn_clicked");

			// sorted by price, cheapest first
			scene.run(INV + "sort_shop_by_price_Btn_clicked");
			List<int> prices = inv.shopitems.Select(i => i.price).ToList();
			Assert.Equal(prices.OrderBy(x => x).ToList(), prices);
			Assert.Same(inv.shopitems, p.shopitems["1000_0"]);

			// a second page once the stall holds more than 8 items
			while (inv.shopitems.Count < 9) inv.shopitems.Add(inv.shopitems[0]);
			scene.run(INV + "sort_shop_by_type_Btn_clicked");
			Assert.Equal("PAGE 1 / 2", scene.text("ShopItemspageText"));
			scene.run(INV + "shopitemsPlusBtn_clicked");
			Assert.Equal("PAGE 2 / 2", scene.text("ShopItemspageText"));
			scene.run(INV + "shopslot_clicked 1");
			Assert.Equal(8, inv.shop_activeitemID);
			scene.run(INV + "shopitemsMinusBtn_clicked");
			Assert.Equal("PAGE 1 / 2", scene.text("ShopItemspageText"));

			// specials: identify all, then sell the whole bag
			Assert.Contains(p.partyinvitems, i => i.identified.Equals("NO"));
			scene.run(INV + "SpecialsBtn_clicked", INV + "id_all_special_selected");
			Assert.True(scene.shown("SpecialDoItBtn"));
			scene.run(INV + "special_execute_Btn_clicked");
			Assert.DoesNotContain(p.partyinvitems, i => i.identified.Equals("NO"));
			gold = p.partygold;
			scene.run(INV + "sell_all_inv_special_selected");
			Assert.StartsWith(p.partyinvitems.Count + " items affected.\nPrice: ", scene.text("SpecialOutcomeText"));
			int total = int.Parse(scene.text("SpecialOutcomeText").Split(' ').Last());
			scene.run(INV + "special_execute_Btn_clicked", INV + "BackFromSpecialsBtn_clicked");
			Assert.Empty(p.partyinvitems);
			Assert.Equal(gold + total, p.partygold);
			Assert.Equal("NO INVENTORY ITEMS", scene.text("PartyItemsText"));
			Assert.Equal("PARTY GOLD: " + p.partygold, scene.text("ShopGoldText"));
		}
	}

	[Fact]
	public void Level_up_raise_STR_DEX_and_a_spell_read_a_spellbook_choose_a_weapon_technique()
	{
		using (Scene scene = Scene.new_game())
		{
			int difficulty = scene.get<SaveLoadScript>().difficulty;
			Playerclass fighter = scene.hero(0), mage = scene.hero(4);
			// 130 experience each, as Elda's rewards for quests 0 and 1 give, and her spellbook BASICS
			// OF MAGIC MISSILE; the fighter's 1h blade at 10, as Garrick trains it
			foreach (Playerclass h in new[] { fighter, mage }) h.gain_exp(130, difficulty);
			scene.party().record_new_spellbook(11, 1);
			fighter.raise_skilllevel_by(2, 2);

			scene.run("click WorldInput.playerpic_clicked 0");
			Assert.StartsWith("Dakkone ( Level 1+ !! )", scene.text("Char_classtext"));
			Assert.True(scene.shown("LevelUpBtn"));
			scene.run(INV + "execute_levelup");
			Assert.Equal("DAKKONE HAS ADVANCED A LEVEL!", scene.text("LevelUpHeaderText"));
			Assert.Equal("AND A LEVEL 2 FIGHTER.", scene.text("LevelUpClasslevelText"));
			Assert.Equal("TALENTPOINTS +2", scene.text("LevelUpTPText"));
			Assert.True(scene.shown("LevelUpPanel"));
			scene.run(INV + "exit_levelupscreen");
			Assert.StartsWith("Dakkone ( Level 2 )\nFighter ( Class Level 2 )", scene.text("Char_classtext"));
			Assert.Equal(0, fighter.pllevelups);
			Assert.Equal(4, fighter.plleveluppoints);

			// STR 15 -> 16 costs (15-5)/3 = 3 talent points
			scene.run(INV + "raiseSTR_click");
			Assert.Equal("16", scene.text("Char_strtext"));
			Assert.Equal(1, fighter.plleveluppoints);

			// the first technique of the short sword, JAB, needs 10
			scene.run(INV + "WeaponBtn_clicked");
			Assert.Equal("JAB", scene.text("WeaponActionNames_1"));
			Assert.True(scene.shown("WeaponActionChoiceBtns_1"));
			scene.run(INV + "weaponactionchoice_clicked 1");
			Assert.Equal(1, fighter.platwillaction_actionid);
			Assert.True(scene.shown("WeaponActionTickedImages_1"));
			Assert.False(scene.shown("WeaponActionChoiceBtns_1"));

			// the mage: level up, STR 9 -> 10 and DEX 10 -> 11 for 2 each
			scene.run(INV + "playerclick_inv 4", INV + "execute_levelup", INV + "exit_levelupscreen", INV + "SpellsBtn_clicked");
			int tp = mage.plleveluppoints;
			Assert.Equal("TALENT POINTS: " + tp, scene.text("TPOwnerText"));
			Assert.Equal("RAISE STR FROM 9 TO 10\nFOR 2 TALENT POINTS", scene.text("RaiseSTRText"));
			scene.run(INV + "raiseSTR_click", INV + "raiseDEX_click");
			Assert.Equal(10, mage.plbaseSTR);
			Assert.Equal(11, mage.plbaseDEX);
			Assert.Equal(tp - 4, mage.plleveluppoints);
			Assert.Equal("TALENT POINTS: " + (tp - 4), scene.text("TPOwnerText"));

			// MAGIC MISSILE (spell 11, sorcery, second slot) 6 -> 8 for a talent point, then its book
			scene.run(INV + "spellgroup_selected 5", INV + "spellskillslot_clicked 2");
			Assert.Equal("MAGIC MISSILE", scene.text("SpellNarrativeNameText"));
			Assert.Equal("1 TALENT POINT RAISES\nSPELL PROFICIENCY BY 2", scene.text("RaiseSpellText"));
			Assert.True(scene.shown("SpellBooks_0"));
			scene.run(INV + "RaiseSpellBtn_clicked");
			Assert.Equal(8, mage.what_is_spell_prof(11, false));
			Assert.Equal(tp - 5, mage.plleveluppoints);
			Assert.StartsWith("8 (class cap:60)", scene.text("RaiseSpellCurrentText"));
			scene.run(INV + "spellbook_clicked 1");
			Assert.Equal("BASICS OF MAGIC MISSILE", scene.text("SpellBookNameLabel"));
		}
	}

	[Fact]
	public void Quick_actions_chosen_for_a_fight()
	{
		using (Scene scene = Scene.new_game())
		{
			List<quickaction> qas = scene.hero(0).plquickactions;
			scene.run("click WorldInput.playerpic_clicked 0", INV + "quickactionsBtn_clicked");
			Assert.True(scene.shown("QuickActionsPanel"));
			Assert.Equal("DAKKONE'S FIGHT SKILLS AND SPELLS:\n(SELECT ONE, THEN A BUTTON ABOVE)", scene.text("QADetailsHeader"));
			// the fighter's cooldown and daily skills, all at proficiency 3
			Assert.Equal("SHOULDER BASH I\nCOOLDOWN", scene.text("QAChoiceTexts_0"));
			Assert.Equal("HARDEN UP I\nCOOLDOWN", scene.text("QAChoiceTexts_1"));
			Assert.Equal("DETERMINATION I\nDAILY", scene.text("QAChoiceTexts_2"));
			Assert.False(scene.shown("QAChoiceBtns_3"));

			// HARDEN UP from button 1 onto button 5; button 1 is free now
			Assert.Equal("HARDEN UP I", qas[1].actionname);
			scene.run(INV + "QAchoice_clicked 1", INV + "QAslot_clicked 5");
			Assert.Equal("HARDEN UP I", qas[5].actionname);
			Assert.Equal("cooldown", qas[5].actiontype);
			Assert.Equal(20, qas[5].skillspellnumber);
			Assert.Equal(1, qas[5].skillspelllevel);
			Assert.Equal(1, qas.Count(q => q.skillspellnumber == 20 && q.actiontype.Equals("cooldown")));
			Assert.Equal("--free--", qas[1].actiontype);
			Assert.Equal(scene.get<ImageReferencer>().skill_pics[20], scene.host.find_object("QABtnImages_5").GetComponent<UnityEngine.UI.Image>().sprite);

			// without a chosen line a button takes nothing
			scene.run(INV + "QAslot_clicked 6");
			Assert.NotEqual(20, qas[6].skillspellnumber);

			// the mage's spells, and back
			scene.run(INV + "change_QAChoice_playerselection 4");
			Assert.Equal("MAGIC MISSILE I\nSPELL", scene.text("QAChoiceTexts_0"));
			scene.run(INV + "QAchoice_clicked 0", INV + "QAslot_clicked 0");
			Assert.Equal("spell", scene.hero(4).plquickactions[0].actiontype);
			Assert.Equal(11, scene.hero(4).plquickactions[0].skillspellnumber);
			scene.run(INV + "leave_quickactionschoice");
			Assert.False(scene.shown("QuickActionsPanel"));
		}
	}

	[Fact]
	public void Train_at_Garrick_and_the_refusals_talent_points_class_maximum_gold()
	{
		using (Scene scene = Scene.new_game())
		{
			Partyclass p = scene.party();
			Playerclass fighter = scene.hero(0);
			scene.talk_from(137, 75);
			Assert.Equal("Garrick", scene.text("NPCNameText"));
			scene.run("click NPCScreenHandler.TrainBtn_clicked");
			Assert.Equal("SKILL 1/4", scene.text("TrainedSkillCounterText"));
			Assert.Equal("nimble", scene.text("TrainedSkillNameText"));
			Assert.Equal("TALENT POINTS: 2  (NEEDED: 1)", scene.text("TalentpointText"));
			int gold = p.partygold;
			Assert.Equal("GOLD: " + gold + "  (cost: 120)", scene.text("GoldText"));
			Assert.Equal("SKILL IMPACT:  +4\nTRAIN ?", scene.text("TrainImpactText"));

			// nimble 0 -> 4 -> 7 for two talent points and 120 + 268 gold (sqrt(prof+1) * 120)
			scene.run("click NPCScreenHandler.TrainNowBtn_clicked", "click NPCScreenHandler.TrainNowBtn_clicked");
			Assert.Equal(7, fighter.what_is_skill_prof(24, false));
			Assert.Equal(0, fighter.plleveluppoints);
			Assert.Equal(gold - 120 - 268, p.partygold);
			Assert.Equal("CURRENT PROFICIENCY: 7", scene.text("CurrentProficiencyText"));
			// no talent point left
			Assert.False(scene.shown("TrainNowBtn"));
			Assert.Equal("YOU CAN'T TRAIN,\nYOU LACK TALENTPOINTS.", scene.text("TrainDenyText"));

			// the cleric (class maximum 5 for nimble) past her maximum
			scene.run("click NPCScreenHandler.player_clicked_for_training 5", "click NPCScreenHandler.TrainNowBtn_clicked");
			Assert.Equal("CLASS PRE-TRAIN MAX: 5", scene.text("ClassmaxText"));
			Assert.True(scene.shown("TrainNowBtn"));
			scene.run("click NPCScreenHandler.TrainNowBtn_clicked");
			Assert.Equal(7, scene.hero(5).what_is_skill_prof(24, false));
			Assert.Equal("YOU CAN'T TRAIN,\nCLASS MAX REACHED.", scene.text("TrainDenyText"));

			// the rogue's 1h blade (skill 4 of 4) costs sqrt(6+1) * 80 = 211 gold, more than the party has
			p.partygold = 200;
			scene.run("click NPCScreenHandler.player_clicked_for_training 2", "click NPCScreenHandler.TrainSkillUpBtn_clicked",
				"click NPCScreenHandler.TrainSkillUpBtn_clicked", "click NPCScreenHandler.TrainSkillUpBtn_clicked");
			Assert.Equal("1h blade", scene.text("TrainedSkillNameText"));
			Assert.Equal("GOLD: 200  (cost: 211)", scene.text("GoldText"));
			Assert.Equal("YOU CAN'T TRAIN,\nYOU LACK THE GOLD.", scene.text("TrainDenyText"));
			Assert.False(scene.shown("TrainNowBtn"));
			p.partygold = 211;
			scene.run("click NPCScreenHandler.player_clicked_for_training 2", "click NPCScreenHandler.TrainNowBtn_clicked");
			Assert.Equal(0, p.partygold);
			Assert.Equal(6 + 3, scene.hero(2).what_is_skill_prof(2, false));
		}
	}

	// Invokes the monument west of where the party stands (the way back of its map) and takes that way back
	// to the start of map 0.
	static void invoke_the_monument_beside(Scene scene, int x, int y)
	{
		scene.walk_to(x - 1, y);
		scene.run("click WorldInput.LookBtn_clicked", "click WorldInput.SearchBtn_clicked");
		scene.teleport_at(x, y);
	}

	[Fact]
	public void Six_monuments_invoked_Ysolde_rewards_her_guild_quest_and_a_druid_becomes_a_geomancer()
	{
		using (Scene scene = Scene.new_game())
		{
			Partyclass p = scene.party();
			scene.walk_to(137, 67);
			scene.teleport_at(149, 66);  // the druids' cove
			scene.talk_from(113, 186);
			Assert.Equal("Ysolde", scene.text("NPCNameText"));
			scene.run("click NPCScreenHandler.GuildBtn_clicked");
			Assert.Equal("GUILD OF GEOMANCERS", scene.text("GuildNameText"));
			Assert.StartsWith("As a geomancer, you have access", scene.text("GuildInfoText"));
			scene.run("click NPCScreenHandler.show_guild_quest");
			Assert.Equal("open", p.what_is_queststatus(39));
			Assert.True(scene.shown("GuildQuestGIVENLabel"));
			Assert.False(scene.shown("GuildClassChangeViewBtn"));
			scene.run("click NPCScreenHandler.backBtn_clicked");

			// the cove's monument, then those of maps 30, 36, 38, 41 and 43, entered east of the square of map 0
			invoke_the_monument_beside(scene, 113, 184);
			foreach ((int entrance_y, int x, int y) in new[] { (73, 141, 196), (74, 129, 147), (75, 228, 112), (76, 146, 122), (77, 102, 114) })
			{
				scene.teleport_at(147, entrance_y);
				invoke_the_monument_beside(scene, x, y);
			}
			Assert.All(new[] { 40, 47, 42, 43, 48, 51 }, q => Assert.Equal("fulfilled", p.what_is_queststatus(q)));
			Assert.Equal("fulfilled", p.what_is_queststatus(39));

			// Ysolde's guild view rewards the quest and opens the class change for the druid Berorm
			scene.walk_to(137, 67);
			scene.teleport_at(149, 66);
			scene.talk_from(113, 186);
			int gold = p.partygold;
			scene.run("click NPCScreenHandler.GuildBtn_clicked");
			Assert.Equal("rewarded", p.what_is_queststatus(39));
			Assert.Equal(gold + 3000, p.partygold);
			Assert.True(scene.shown("GuildClassChangeViewBtn"));
			scene.run("click NPCScreenHandler.show_guild_classchange");
			Assert.Equal("THE FOLLOWING CHARACTER CAN BECOME A GEOMANCER:", scene.text("GuildChangerIntroText"));
			Assert.StartsWith("THIS IS NOT REVERSABLE.  DO YOU WANT BERORM TO CHANGE HIS CLASS FROM DRUID TO GEOMANCER", scene.text("GuildChangeDetailText"));
			int bag = p.partyinvitems.Count;
			scene.run("click NPCScreenHandler.execute_classchange_Btn_clicked");
			Playerclass druid = scene.hero(3);
			Assert.Equal(17, druid.plclass);
			Assert.Equal(1, druid.plclasslevel);
			Assert.Equal(5, druid.what_is_skill_prof(21, false));
			Assert.Equal("Berorm ( level 1+ !! )\nGeomancer ( class level 1 )", scene.text("GuildNewMemberStatsText"));
			Assert.StartsWith("CONGRATULATIONS, BERORM IS NOW A GEOMANCER!", scene.text("GuildNewMemberMessage"));
			Assert.Equal(bag + 1, p.partyinvitems.Count);
			Itemclass insignia = p.partyinvitems[bag];
			Assert.Equal("insignia", insignia.item_class);
			Assert.Equal("YES", insignia.identified);
			Assert.True(scene.shown("GuildCongratulationsPanel"));
		}
	}
}
