// Fights, loot and the fight of fate with the epilogue, driven by the typed
// commands and the public button methods. Fights that walking cannot reach quickly are set up with
// SceneManagement.go_to_fightscene, as the world does; a won fight is forced through the game's own
// damage call (FightCalculationsClass.monster_takes_damage_kill_advised).
using System;
using System.Collections.Generic;
using System.Linq;
using SpriteTile;
using Xunit;

/// <summary>
/// Each test builds its own game with Scene.new_game inside a using block and drives it only
/// through the scene's typed commands (click, tap, wait) or the game's own public methods. It then
/// checks fields of FightSceneManagement and the text or visibility of named UI objects.
/// </summary>
public class FightTests
{
	/// <summary>
	/// Looks the fight manager up through the scene on every call, so each helper needs only the
	/// Scene.
	/// </summary>
	static FightSceneManagement fight(Scene s) { return s.get<FightSceneManagement>(); }

	/// <summary>
	/// Opens a fight against the named monster groups the way the world does, turns every hero's
	/// auto mode off, commences the fight and returns once a hero may act or the fight has ended.
	/// </summary>
	static void start_fight(Scene s, params string[] groups)
	{
		MonsterReferencer mon = s.get<MonsterReferencer>();
		// Each group name becomes an index through give_monstergrouptype_index, and a parallel
		// list holds one 0 per group. For example, ("boss rat", "archers") passes two indices and
		// the list [0, 0].
		s.get<SceneManagement>().go_to_fightscene(groups.Select(g => mon.give_monstergrouptype_index(g)).ToList(), groups.Select(g => 0).ToList(), true);
		s.run("click FightSceneManagement.FightIntro_SetAllAutoOff", "click FightSceneManagement.CommenceFightBtn_clicked");
		wait_for_a_hero(s);
	}

	static void wait_for_a_hero(Scene s)
	{
		// Waits at most 30 single steps, and stops early once a hero has the turn (playeracting is
		// 0 or more) or the outcome leaves "fight". After 30 steps it returns regardless, so
		// callers still check playeracting.
		for (int i = 0; i < 30 && fight(s).playeracting < 0 && fight(s).fightoutcome == "fight"; i++) s.run("wait 1");
	}

	static void kill_all_monsters(Scene s)
	{
		FightCalculationsClass calc = fight(s).calculator;
		// The IDs are copied with ToList before the loop, so the loop does not walk
		// active_monsters_and_their_ID while the damage calls run. Each monster takes damage equal
		// to its current hp.
		foreach (int mid in calc.active_monsters_and_their_ID.ToList()) calc.monster_takes_damage_kill_advised(mid, calc.all_monsters[mid].hp);
	}

	// The whole fight log, page by page, through the log button.
	static string fight_log(Scene s)
	{
		s.run("click FightSceneManagement.click_on_FightLogBtn");
		string log = s.text("FightLogScrolltext");
		// The loop stops only when the plus button is hidden, and each further page is appended
		// after a newline.
		while (s.shown("FightLogPlusBtn"))
		{
			s.run("click FightSceneManagement.fightlogtext_plus_click");
			log += "\n" + s.text("FightLogScrolltext");
		}
		// The log is hidden again so later clicks reach the fight screen.
		s.run("click FightSceneManagement.hide_fightlog");
		return log;
	}

	[Fact]
	public void Walking_into_the_wolves_opens_the_fight_a_hero_steps_waits_and_the_party_flees()
	{
		using (Scene s = Scene.new_game())
		{
			s.walk_into_the_wolves();
			FightSceneManagement f = fight(s);
			Assert.True(s.shown("FightCanvas"));
			Assert.Equal("WOLVES", s.text("MontypePanelNames_1"));
			// The map position before the fight is kept, to check that fleeing puts the party back
			// on the same tile.
			int x = s.party().posx, y = s.party().posy;

			List<bool> at_start = s.heroes().Select(h => h.plautoactivated).ToList();
			s.run("click FightSceneManagement.FightIntro_SetAllAuto");
			Assert.All(s.heroes(), h => Assert.True(h.plautoactivated));
			s.run("click FightSceneManagement.FightIntro_SetAllSameAs");
			Assert.Equal(at_start, s.heroes().Select(h => h.plautoactivated).ToList());
			s.run("click FightSceneManagement.FightIntro_SetAllAutoOff", "click FightSceneManagement.CommenceFightBtn_clicked");
			Assert.All(s.heroes(), h => Assert.False(h.plautoactivated));
			wait_for_a_hero(s);

			// a step: a tap on a free tile beside the acting hero moves him there
			fightplayerclass hero = f.calculator.fight_playerdata[f.playeracting];
			// The neighbours are tried in the order x-1, y+1, y-1, x+1. First throws if none of
			// them is free.
			Int2 to = new[] { new Int2(hero.posx - 1, hero.posy), new Int2(hero.posx, hero.posy + 1), new Int2(hero.posx, hero.posy - 1), new Int2(hero.posx + 1, hero.posy) }
				.First(t => f.calculator.fight_movement_possible(t.x, t.y));
			s.run("tap " + to.x + " " + to.y, "click FightSceneManagement.click_on_fightarena");
			// The same fightplayerclass object is read after the tap, so its posx and posy show
			// the move.
			Assert.Equal(new[] { to.x, to.y }, new[] { hero.posx, hero.posy });

			// wait: the acting hero's timer goes up and the turn passes on
			wait_for_a_hero(s);
			// The acting hero is looked up again because the turn may have passed to another hero.
			hero = f.calculator.fight_playerdata[f.playeracting];
			int timer = hero.playertimer;
			f.click_on_WAITactionBtn();
			Assert.True(hero.playertimer > timer);

			// everyone walks to the west edge and flees
			for (int i = 0; i < 80 && f.fightoutcome == "fight"; i++)
			{
				wait_for_a_hero(s);
				// After 30 waits no hero may be acting; the round is skipped rather than indexing
				// with -1.
				if (f.playeracting < 0) continue;
				hero = f.calculator.fight_playerdata[f.playeracting];
				// Each hero walks towards column 1 in his own row and flees only once he stands on
				// it. The loop runs at most 80 rounds.
				if (hero.posx == 1) s.run("click FightSceneManagement.click_on_FLEEactionBtn");
				else s.run("tap 1 " + hero.posy, "click FightSceneManagement.click_on_fightarena");
			}
			// The extra wait lets the result screen fill in before its text is read.
			s.run("wait 2");
			Assert.Equal("fled", f.fightoutcome);
			Assert.Equal("YOU FLED THE BATTLE.", s.text("FightResultTopText"));
			Assert.Contains("flees from the battle.", fight_log(s));

			s.run("click FightSceneManagement.leave_fight_no_items", "wait 2");
			Assert.True(s.shown("MapCanvas"));
			Assert.False(s.shown("FightCanvas"));
			// After leaving, the party must be on map 0 at the tile recorded before the fight.
			Assert.Equal(new[] { 0, x, y }, new[] { s.party().currentmap, s.party().posx, s.party().posy });
		}
	}

	[Fact]
	public void A_hero_attacks_by_tapping_casts_a_quick_action_marks_a_target_and_goes_on_auto_by_the_tactics_editor()
	{
		using (Scene s = Scene.new_game())
		{
			start_fight(s, "wolves");
			FightSceneManagement f = fight(s);

			// help and log for the acting hero
			int pl = f.playeracting;
			s.run("click FightSceneManagement.click_on_FightHelpBtn");
			Assert.Equal(s.heroes()[pl].playername.ToUpper() + "'s QUICKACTIONS ARE:", s.text("FightHelpHeaderText"));
			s.run("click FightSceneManagement.leave_FightHelp", "click FightSceneManagement.click_on_FightLogBtn");
			Assert.Equal("Page 1 of 1", s.text("FightLogPagesText"));
			s.run("click FightSceneManagement.hide_fightlog");

			// mark a target: no time passes, the same hero keeps the turn
			s.run("click FightSceneManagement.click_on_Mark_Target_Btn");
			Assert.Equal("AUTO TARGET", s.text("ChooseTargetTypeText"));
			int mid = f.calculator.active_monsters_and_their_ID[0];
			// The target is the first active monster, tapped at its own arena tile.
			monster_pos(f, mid, out int mx, out int my);
			s.run("tap " + mx + " " + my, "click FightSceneManagement.click_on_fightarena");
			Assert.Equal(mid, f.marked_target_monid);
			// Marking a target must leave the turn with the same hero.
			Assert.Equal(pl, f.playeracting);

			// a quick action: Berorm's lightning strike on a wolf
			for (int i = 0; i < 20 && f.playeracting != 3; i++) { s.run("click FightSceneManagement.click_on_WAITactionBtn"); wait_for_a_hero(s); }
			int sp = s.heroes()[3].plsp;
			s.run("click FightSceneManagement.act_on_quickactionclick 0");
			Assert.Equal("LIGHTNING STRIKE I", s.text("ChooseTargetTypeText"));
			// The spell points drop as soon as the quick action is chosen, before any target is
			// tapped.
			Assert.True(s.heroes()[3].plsp < sp);
			// The first active monster is read again, since the list may have changed since the
			// mark.
			mid = f.calculator.active_monsters_and_their_ID[0];
			monster_pos(f, mid, out mx, out my);
			s.run("tap " + mx + " " + my, "click FightSceneManagement.click_on_fightarena");
			Assert.Contains("Berorm casts a lightning strike to hit a wolf", fight_log_when_allowed(s));

			// an attack by tapping a wolf next to the acting hero (they come close fast)
			wait_for_a_wolf_beside_a_hero(s, out int attacker, out int ax, out int ay);
			s.run("tap " + ax + " " + ay, "click FightSceneManagement.click_on_fightarena", "click FightSceneManagement.show_fightstats_click");
			// The hero's stats count exactly one hit try after the single tap on the adjacent
			// wolf.
			Assert.Equal("1", s.text("PlayerStatsHitTries_" + attacker));
			s.run("click FightSceneManagement.hide_fightstats_click");

			// the tactics editor: the acting hero is never to be interrupted; then he goes on auto in his own turn
			wait_for_a_hero(s);
			pl = f.playeracting;
			s.run("click FightSceneManagement.show_autotactics", "click FightSceneManagement.autochoices_playerclicked " + pl,
				"click FightSceneManagement.autochoices_interruptMinus_clicked", "click FightSceneManagement.autochoices_interruptMinus_clicked");
			Assert.Equal("own never", s.heroes()[pl].plautomaticinterrupt);
			Assert.Equal("NEVER", s.text("auto_HPText"));
			s.run("click FightSceneManagement.leave_autotactics");
			f.auto_actor_inspect = -1;
			s.run("click FightSceneManagement.auto_Btn_turningON " + pl);
			Assert.True(s.heroes()[pl].plautoactivated);
			Assert.Equal(pl, f.auto_actor_inspect);
		}
	}

	[Fact]
	public void A_refused_holy_smite_costs_nothing_and_a_healing_aura_lowers_the_casters_poison()
	{
		using (Scene s = Scene.new_game())
		{
			start_fight(s, "wolves");
			FightSceneManagement f = fight(s);
			int pl = f.playeracting;
			Playerclass hero = s.heroes()[pl];
			// The spell points are set high so that a refusal can be told apart from a lack of
			// points.
			hero.plsp = 100;
			for (int q = 0; q < 2; q++)
			{
				// Quick actions 0 and 1 are overwritten as level 1 spells 21 and 47 for this hero.
				hero.plquickactions[q].actiontype = "spell";
				hero.plquickactions[q].skillspellnumber = q == 0 ? 21 : 47;
				hero.plquickactions[q].skillspelllevel = 1;
			}
			// An active smite effect for this hero is added first, so casting from slot 0 must be
			// refused.
			f.calculator.active_fightspells.Add(f.QA_script.specify_fightspell_from_holysmite_spell(pl, 1));
			int timer = f.calculator.fight_playerdata[pl].playertimer;
			s.run("click FightSceneManagement.act_on_quickactionclick 0");
			Assert.Equal("There is already a Holy Smite effect active for " + hero.playername + ".", f.messagetext);
			// The spell points and the fight timer are compared as one tuple; both must be
			// unchanged after the refusal.
			Assert.Equal((100, timer), (hero.plsp, f.calculator.fight_playerdata[pl].playertimer));

			// The ticker is raised to 100 so that casting slot 1 must lower it into the 0 to 99
			// range.
			f.calculator.fight_playerdata[pl].poisonticker = 100;
			s.run("click FightSceneManagement.act_on_quickactionclick 1");
			Assert.InRange(f.calculator.fight_playerdata[pl].poisonticker, 0, 99);
		}
	}

	// The acting hero steps towards the nearest monster; he waits where the step is blocked.
	static void approach(Scene s)
	{
		FightSceneManagement f = fight(s);
		fightplayerclass hero = f.calculator.fight_playerdata[f.playeracting];
		// Picks the monster with the smallest distance_pl_to_mon from the acting hero. First
		// throws if no monster is active.
		int nearest = f.calculator.active_monsters_and_their_ID.OrderBy(m => f.calculator.distance_pl_to_mon(f.playeracting, m)).First();
		monster_pos(f, nearest, out int mx, out int my);
		int x = hero.posx, y = hero.posy;
		s.run("tap " + mx + " " + my, "click FightSceneManagement.click_on_fightarena");
		// If input is still accepted and the hero has not moved, the tap did nothing, and WAIT
		// passes the turn. Without this, the next call would repeat the same blocked tap for the
		// same hero.
		if (f.accepting_player_input && hero.posx == x && hero.posy == y) s.run("click FightSceneManagement.click_on_WAITactionBtn");
	}

	static void monster_pos(FightSceneManagement f, int mid, out int x, out int y)
	{
		x = f.calculator.all_monsters[mid].posx;
		y = f.calculator.all_monsters[mid].posy;
	}

	static string fight_log_when_allowed(Scene s)
	{
		// The helper first waits for a hero's turn, because the log button is clicked only then.
		wait_for_a_hero(s);
		return fight_log(s);
	}

	// The heroes close in until the acting one has a wolf to hit next to him.
	static void wait_for_a_wolf_beside_a_hero(Scene s, out int pl, out int x, out int y)
	{
		FightSceneManagement f = fight(s);
		// Allows up to 80 rounds of approaching before giving up with an exception.
		for (int i = 0; i < 80; i++)
		{
			wait_for_a_hero(s);
			// FirstOrDefault yields a pair with a null Key when no active tile offers an attack on
			// a monster.
			KeyValuePair<string, FightSceneManagement.TileClickReaction> hit = f.clickable_tiles.FirstOrDefault(t => t.Value.active && t.Value.reaction.StartsWith("attack") && t.Value.targettype == "monster");
			if (hit.Key != null && f.calculator.fight_playerdata[f.playeracting].status == "alive")
			{
				pl = f.playeracting;
				// Tile keys are "x,y" strings, so "5,3" gives x 5 and y 3.
				string[] xy = hit.Key.Split(',');
				x = int.Parse(xy[0]);
				y = int.Parse(xy[1]);
				return;
			}
			approach(s);
		}
		throw new Exception("no wolf came next to a hero");
	}

	[Fact]
	public void Monsters_bite_shoot_and_cast_and_a_defeat_wakes_the_party_in_the_shelter()
	{
		using (Scene s = Scene.new_game())
		{
			start_fight(s, "boss rat", "archers");
			FightSceneManagement f = fight(s);
			// Heroes only step or wait here and never attack, so the monsters are left to decide
			// the fight within 300 rounds.
			for (int i = 0; i < 300 && f.fightoutcome == "fight"; i++)
			{
				if (f.playeracting >= 0) approach(s);
				else s.run("wait 1");
			}
			s.run("wait 2");
			Assert.Equal("defeat", f.fightoutcome);
			string log = fight_log(s);
			Assert.Contains("A giant rat bites", log);
			Assert.Contains("An archer shoots at", log);
			Assert.Contains("A strange rat shrieks and hits:", log);
			Assert.Equal("YOU WERE DEFEATED. YOU LOST SOME EXPERIENCE.", s.text("FightResultTopText"));
			Assert.Equal("(DEAD)", s.text("FightResult_leveltext_0"));

			s.run("click FightSceneManagement.leave_fight_no_items", "wait 2");
			// A defeat wakes the party on map 2 at tile (92, 112).
			Assert.Equal(new[] { 2, 92, 112 }, new[] { s.party().currentmap, s.party().posx, s.party().posy });
			Assert.Equal("SHELTER", s.text("MapNameText"));
			// Integer percentages are used; for example, 80 of 111 hp gives 8000 / 111 = 72,
			// inside 69 to 84.
			Assert.All(s.heroes(), h => Assert.InRange(h.plhp * 100 / h.plhpmax, 69, 84));
		}
	}

	[Fact]
	public void A_victory_gives_experience_levels_gold_loot_and_a_spellbook()
	{
		using (Scene s = Scene.new_game())
		{
			// The gold is read before the fight, to check later that the found gold is added to
			// it.
			int gold = s.party().partygold;
			start_fight(s, "boss rat", "undead wizard");
			FightSceneManagement f = fight(s);
			kill_all_monsters(s);
			// After the forced kills, a WAIT click and two seconds of waiting come before the
			// outcome is asserted.
			s.run("click FightSceneManagement.click_on_WAITactionBtn", "wait 2");

			Assert.Equal("victory", f.fightoutcome);
			Assert.Equal("YOU ARE VICTORIOUS !", s.text("FightResultTopText"));
			Assert.True(f.gold_earned > 0 && f.loot_earned.Count > 0);
			Assert.Equal("YOU FIND " + f.gold_earned + " GOLD AND " + f.loot_earned.Count + " ITEMS.", s.text("FightResultLootText"));
			string xp = s.text("FightResult_exptext_0");
			Assert.Matches(@"^\+\d+ XP$", xp);
			// All six heroes must show the same XP text as hero 0.
			Assert.All(Enumerable.Range(1, 5), p => Assert.Equal(xp, s.text("FightResult_exptext_" + p)));
			Assert.All(Enumerable.Range(0, 6), p => Assert.Equal("( GAINED A LEVEL ! )", s.text("FightResult_gainedleveltext_" + p)));
			Assert.All(s.heroes(), h => Assert.Equal(1, h.pllevelups));
			Assert.Matches("^(BASICS|PRINCIPLES) OF ", s.text("FightResult_booktitle"));
			Assert.Equal("CHECK ITEMS", s.text("FightResult_LeaveFight_items_btn_text"));

			// The counts are saved because the fight's loot fields are compared with the inventory
			// after leaving.
			int found = f.loot_earned.Count, earned = f.gold_earned;
			s.run("click FightSceneManagement.leave_fight_get_loot", "wait 2");
			Assert.True(s.shown("InventoryCanvas"));
			Assert.Equal(found, s.get<InventoryScreenHandler>().lootitems.Count);
			Assert.Equal(gold + earned, s.party().partygold);
		}
	}

	[Fact]
	public void A_victory_above_difficulty_5_leaves_the_monsters_loot_ceilings_as_they_were()
	{
		using (Scene s = Scene.new_game())
		{
			// The difficulty is set before the fight starts, so the fight runs at level 7.
			s.get<SaveLoadScript>().difficulty = 7;
			start_fight(s, "boss rat", "undead wizard");
			FightSceneManagement f = fight(s);
			// Collects the distinct loot entries of every active monster, so each entry's maxgold
			// is read once.
			List<Lootclass> loot = f.calculator.active_monsters_and_their_ID.SelectMany(m => f.calculator.all_monsters[m].mc.loot).Distinct().ToList();
			List<int> ceilings = loot.Select(l => l.maxgold).ToList();
			kill_all_monsters(s);
			Assert.NotEmpty(f.loot_earned);
			// The same entries are read again after the kills, and their maxgold values must be
			// unchanged.
			Assert.Equal(ceilings, loot.Select(l => l.maxgold).ToList());
		}
	}

	[Fact]
	public void Loot_goes_to_inventory_and_stash_one_by_one_or_all_and_leaving_with_loot_left_warns()
	{
		using (Scene s = Scene.new_game())
		{
			InventoryScreenHandler inv = s.get<InventoryScreenHandler>();
			ItemCreator creator = s.get<ItemCreator>();
			// what a chest hands over (WorldInput.SearchLookAndOpen.cs): items, gold and two spellbooks (spell, book type)
			inv.lootitems = Enumerable.Range(0, 13).Select(i => creator.give_item(new Lootclass(i % 2 == 0 ? 3 : 181, "random", "any", "random", "random", "random", "all", 10, 500))).ToList();
			inv.loot_spellbooks = new List<Int2> { new Int2(11, 1), new Int2(2, 2) };
			inv.lootgoldgain = 55;
			// Opens the inventory from the world view with loot waiting, as a chest would.
			s.get<SceneManagement>().go_to_inventory_from_worldview(0, false, true, false);
			s.run("wait 1");
			Assert.Equal("13 ITEMS", s.text("LootItemsfoundText"));
			Assert.Equal("55 GOLD", s.text("LootGoldfoundText"));
			Assert.Equal("SPELLBOOKS FOUND 1/2:", s.text("Loot_bookheader"));
			Assert.Equal("BASICS OF MAGIC MISSILE", s.text("Loot_booktitle"));
			s.run("click InventoryScreenHandler.next_spellbook");
			Assert.Equal("SPELLBOOKS FOUND 2/2:", s.text("Loot_bookheader"));
			Assert.Equal("PRINCIPLES OF RESIST FIRE", s.text("Loot_booktitle"));
			s.run("click InventoryScreenHandler.prev_spellbook", "click InventoryScreenHandler.hide_lootintroscreen");
			Assert.Equal("SPELLBOOKS FOUND 1/2:", s.text("Loot_bookheader"));
			// Thirteen loot items fill two pages.
			Assert.Equal("PAGE 1 / 2", s.text("LootItemspageText"));

			List<Itemclass> bag = s.party().partyinvitems, stash = s.party().partystashitems;
			int in_bag = bag.Count;
			Itemclass first = inv.lootitems[0], second = inv.lootitems[1];
			// After the first item moves to the bag, the next item takes slot 1, so the second
			// click of slot 1 sends the original second item to the stash.
			s.run("click InventoryScreenHandler.lootslot_clicked 1", "click InventoryScreenHandler.LootToInvBtn_clicked");
			Assert.Equal(in_bag + 1, bag.Count);
			Assert.Contains(first, bag);
			s.run("click InventoryScreenHandler.lootslot_clicked 1", "click InventoryScreenHandler.LootToStashBtn_clicked");
			Assert.Equal(new List<Itemclass> { second }, stash);
			Assert.Equal(11, inv.lootitems.Count);
			// Eleven items fit on one page where thirteen needed two.
			Assert.Equal("PAGE 1 / 1", s.text("LootItemspageText"));

			// Leaving with loot still present shows the warning and keeps the inventory open.
			s.run("click InventoryScreenHandler.check_for_return_from_inventory");
			Assert.True(s.shown("LootWarningPanel"));
			Assert.True(s.shown("InventoryCanvas"));
			s.run("click InventoryScreenHandler.hide_warningscreen");
			Assert.False(s.shown("LootWarningPanel"));
			s.run("click InventoryScreenHandler.check_for_return_from_inventory", "click InventoryScreenHandler.Forgot_TakeAllLoot_then_leave_Btn_click", "wait 1");
			Assert.Empty(inv.lootitems);
			// The bag holds the one item moved earlier plus the eleven taken by Take All, 12 in
			// all.
			Assert.Equal(in_bag + 12, bag.Count);
			Assert.True(s.shown("MapCanvas"));
			Assert.False(s.shown("InventoryCanvas"));
		}
	}

	[Fact]
	public void The_fight_of_fate_in_the_chasm_cannot_be_fled_and_winning_it_plays_the_epilogue_to_the_main_menu()
	{
		using (Scene s = Scene.new_game())
		{
			// Taps (140, 66) up to eight times until the party stands at y 66, then teleports from
			// there.
			for (int i = 0; i < 8 && s.party().posy != 66; i++) s.run("tap 140 66", "click WorldInput.landscape_click", "wait 2");
			s.run("click WorldInput.TeleportBtn_clicked", "wait 3");
			Assert.Equal("THE CHASM", s.text("MapNameText"));
			// Steps through y 31 to 35 at x 30 until the fight screen opens.
			for (int y = 31; y < 36 && !s.shown("FightCanvas"); y++) s.run("tap 30 " + y, "click WorldInput.landscape_click", "wait 2");
			Assert.Equal("THIS IS A FIGHT OF FATE. NO FLEEING.", s.text("FightIntroWarningTextRed_HIGH"));

			s.run("click FightSceneManagement.FightIntro_SetAllAutoOff", "click FightSceneManagement.CommenceFightBtn_clicked");
			wait_for_a_hero(s);
			FightSceneManagement f = fight(s);
			int pl = f.playeracting;
			s.run("click FightSceneManagement.click_on_FLEEactionBtn");
			// A refused flee leaves the hero alive and still in the fight.
			Assert.Equal("alive", f.calculator.fight_playerdata[pl].status);
			Assert.Equal("FATE is holding " + s.heroes()[pl].playername + " back from fleeing the battle.", f.messagetext);

			kill_all_monsters(s);
			s.run("click FightSceneManagement.click_on_WAITactionBtn", "wait 3");
			Assert.True(s.shown("CinematicCanvas"));
			Assert.False(s.shown("FightCanvas"));
			Assert.Equal("The fight of fate is won.", s.text("CinematicText"));
			// The cinematic shows its texts in timed steps; after the final 12-second wait the
			// main menu must be showing.
			s.run("wait 6");
			Assert.Equal("The evil forces are broken, and the lands can breathe again.", s.text("CinematicText"));
			s.run("wait 12");
			Assert.False(s.shown("CinematicCanvas"));
			Assert.True(s.shown("MainmenuCanvas"));
			Assert.True(s.shown("MainmenuPanel"));
		}
	}
}
