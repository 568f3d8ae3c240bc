// World jobs (entering a map, rest, fountains, teleports, dungeons, save and load, the party log,
// the cogwheel menu, popups): a new game with the default party on map 0 BRACYA,
// driven by the typed commands a player gives.
using System.Collections.Generic;
using System.Reflection;
using SpriteTile;
using Xunit;

/// <summary>
/// The tests share small helpers for casting, resting and checking mana, and each test starts its
/// own default game on map 0, so every state checked comes from the commands in that test.
/// </summary>
public class WorldTravelTests
{
	/// <summary>
	/// True only when every hero's mana equals its maximum, so one hero short of full, as after a
	/// single cast, makes it false.
	/// </summary>
	static bool mana_full(WorldInput w)
	{
		return w.players.TrueForAll(p => p.plsp == p.plspmax);
	}

	// Hero 4 casts LIGHT (the first map spell in her list), which costs mana.
	static void cast_light(Scene scene)
	{
		// One cast from a full party is enough to make mana_full false, the starting point of the
		// rest and fountain tests.
		scene.run("click WorldInput.CastBtn_clicked", "click WorldInput.MapSpellClicked 400");
	}

	/// <summary>
	/// Opens the rest panel, picks the goal by its row index and starts, then waits a second at a
	/// time until the resting panel closes; the rows are 0 sunrise, 1 healed, 2 mana, 3 both, 4
	/// fifteen turns and 5 sixty turns.
	/// </summary>
	static void rest(Scene scene, int goal)
	{
		WorldInput w = scene.get<WorldInput>();
		scene.run("click WorldInput.RestBtn_clicked", "click WorldInput.RestChoice_clicked " + goal, "click WorldInput.RestNowBtn_clicked");
		// The cap of 30 waits keeps a rest that never ends from hanging the test; the assert after
		// it turns that into a failure.
		for (int s = 0; s < 30 && w.RestingPanel.activeSelf; s++) scene.run("wait 1");
		Assert.False(w.RestingPanel.activeSelf);
	}

	[Fact]
	public void Rest_until_mana_is_refilled_and_break_off_a_rest()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput w = scene.get<WorldInput>();
			cast_light(scene);
			Assert.False(mana_full(w));
			scene.run("click WorldInput.RestBtn_clicked");
			Assert.Equal("REST UNTIL SUNRISE", scene.text("RestChoiceTexts_0"));
			Assert.Equal("EVERYONE IS HEALED", scene.text("RestChoiceTexts_1"));
			Assert.Equal("REST UNTIL MANA REFILLED", scene.text("RestChoiceTexts_2"));
			scene.run("click WorldInput.RestChoice_clicked 2", "click WorldInput.RestNowBtn_clicked");
			Assert.Equal("UNTIL\nFULL MANA", scene.text("RestingGoalLabel"));
			for (int s = 0; s < 30 && w.RestingPanel.activeSelf; s++) scene.run("wait 1");
			Assert.False(w.RestingPanel.activeSelf);
			Assert.True(mana_full(w));

			scene.run("click WorldInput.RestBtn_clicked");
			Assert.Equal("MANA IS FULL", scene.text("RestChoiceTexts_2"));
			// A rest started and then aborted at once ends with the break-off message and the
			// panel closed, so no wait loop is needed.
			scene.run("click WorldInput.RestNowBtn_clicked", "click WorldInput.RestAborted_clicked");
			Assert.Equal("You break off your rest.", scene.text("MessageText"));
			Assert.False(w.RestingPanel.activeSelf);
		}
	}

	// The goals but full mana (the test above): sunrise, healed, both, 15 and 60 turns.
	[Fact]
	public void The_other_rest_goals_end_the_rest_where_they_say()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput w = scene.get<WorldInput>();
			Partyclass party = w.party;
			List<Playerclass> pl = w.players;
			rest(scene, 0);
			// The check reads the time modulo 280: a rest that ends at 548 passes, as 548 = 280 +
			// 268.
			Assert.Equal(268, party.totalgametime % 280);  // stops at 267 and steps one on

			// HP 1 and mana 0 for every hero let the goals be told apart: healing alone must leave
			// mana short.
			pl.ForEach(p => { p.plhp = 1; p.plsp = 0; });
			rest(scene, 1);
			Assert.True(pl.TrueForAll(p => p.plhp == p.plhpmax));
			Assert.False(mana_full(w));

			pl.ForEach(p => { p.plhp = 1; p.plsp = 0; });
			rest(scene, 3);
			Assert.True(pl.TrueForAll(p => p.plhp == p.plhpmax) && mana_full(w));

			// Only HP is lowered before the timed rests, and the last check shows that their 75
			// turns in all do not heal everyone.
			pl.ForEach(p => { p.plhp = 1; });
			int t = party.totalgametime;
			rest(scene, 4);
			// Each timed goal adds exactly its turns: from 600, goal 4 ends at 615 and goal 5 then
			// at 675.
			Assert.Equal(t + 15, party.totalgametime);
			t = party.totalgametime;
			rest(scene, 5);
			Assert.Equal(t + 60, party.totalgametime);
			Assert.False(pl.TrueForAll(p => p.plhp == p.plhpmax));
		}
	}

	[Fact]
	public void The_mana_fountain_refills_once_a_day()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput w = scene.get<WorldInput>();
			cast_light(scene);
			scene.walk_to(133, 76);  // beside the fountain at (133,77)
			Assert.True(w.UseBtn.activeSelf);
			scene.run("click WorldInput.UseBtn_clicked");
			Assert.Equal("YOU DRINK AND REGAIN FULL MANA!", scene.text("MessageText"));
			Assert.True(mana_full(w));
			cast_light(scene);
			// A second drink the same day is refused, so the second cast's cost stays spent and
			// mana_full stays false.
			scene.run("click WorldInput.UseBtn_clicked");
			Assert.StartsWith("IT SEEMS TEMPORARILY DEPLETED.", scene.text("MessageText"));
			Assert.False(mana_full(w));
		}
	}

	// The SHELTER's health fountain heals the living heroes, not the fallen, once a day.
	[Fact]
	public void The_health_fountain_heals_the_living_once_a_day()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput w = scene.get<WorldInput>();
			// The health fountain is in the SHELTER, reached by the teleport at (134,66) on map 0.
			scene.teleport_at(134, 66);
			scene.walk_to(90, 114);
			// The last five tiles are taken by single right presses rather than a tap.
			for (int i = 0; i < 5; i++) scene.run("click WorldInput.RightBtn_clicked true");  // below the fountain at (95,115)
			w.players[1].plhp = 1;
			// Hero 2 at 0 HP counts as fallen and must still be at 0 after the drink, while hero 1
			// is healed to full.
			w.players[2].plhp = 0;
			scene.run("click WorldInput.UseBtn_clicked");
			Assert.Equal("YOU DRINK AND REGAIN FULL HEALTH!", scene.text("MessageText"));
			Assert.Equal(w.players[1].plhpmax, w.players[1].plhp);
			Assert.Equal(0, w.players[2].plhp);
			w.players[1].plhp = 1;
			scene.run("click WorldInput.UseBtn_clicked");
			Assert.StartsWith("IT SEEMS TEMPORARILY DEPLETED.", scene.text("MessageText"));
			Assert.Equal(1, w.players[1].plhp);
		}
	}

	// Each map change loads the level of the map entered, the party drawn on it; back on map 0 its
	// doors, chests and NPCs stand where map 0 has them.
	[Fact]
	public void Teleport_to_the_shelter_and_back()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput w = scene.get<WorldInput>();
			scene.walk_to(134, 66);
			Assert.True(w.TeleportBtn.activeSelf);
			Assert.Equal("ENTER", scene.text("TeleportBtnText"));
			scene.run("click WorldInput.TeleportBtn_clicked", "wait 1");
			Assert.Equal("SHELTER", scene.text("MapNameText"));
			Assert.Equal((2, 86, 112), (w.party.currentmap, w.party.posx, w.party.posy));
			// The map size of 120 by 130 shows that the SHELTER's level is loaded in place of map
			// 0's.
			Assert.Equal(new Int2(120, 130), Tile.GetMapSize());
			Assert.Equal(13, Tile.GetTile(new Int2(86, 112), 2).set);    // the party

			scene.walk_to(89, 110);  // the exit (89,108) lies in the dark: the last steps by the buttons
			scene.run("click WorldInput.DownBtn_clicked true", "click WorldInput.DownBtn_clicked true");
			Assert.Equal("LEAVE", scene.text("TeleportBtnText"));
			scene.run("click WorldInput.TeleportBtn_clicked", "wait 1");
			Assert.Equal("BRACYA", scene.text("MapNameText"));
			Assert.Equal((0, 134, 66), (w.party.currentmap, w.party.posx, w.party.posy));
			Assert.Equal(13, Tile.GetTile(new Int2(134, 66), 2).set);
			// Triggers on layers 7 and 9 are read after the return, showing that the map change
			// sets up map 0's doors, chests and NPCs again.
			Assert.Equal(2, Tile.GetTrigger(new Int2(131, 83), 7));      // the house door
			Assert.Equal(101, Tile.GetTrigger(new Int2(141, 77), 7));    // chest 1
			Assert.Equal(0, Tile.GetTrigger(new Int2(139, 73), 9));      // Olwen
			Assert.Equal(3, Tile.GetTrigger(new Int2(137, 70), 9));      // Elda
		}
	}

	[Fact]
	public void A_random_dungeon_is_built_left_and_found_again()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput w = scene.get<WorldInput>();
			Partyclass party = w.party;
			scene.walk_to(137, 66);
			scene.run("click WorldInput.TeleportBtn_clicked", "wait 4");
			Assert.Equal("ORC HIDEOUT", scene.text("MapNameText"));
			// The ORC HIDEOUT is map 99; the dungeon built on entry is kept in randommaps_saved
			// under that id, and the party arrives on its first teleport point.
			Assert.Equal(99, party.currentmap);
			created_rdm_mapClass dungeon = party.randommaps_saved[99];
			Assert.Equal((dungeon.teleportpoints[0].posx, dungeon.teleportpoints[0].posy), (party.posx, party.posy));
			Assert.Equal("LEAVE", scene.text("TeleportBtnText"));
			int x = party.posx, y = party.posy;
			// every lightsource wall (L) of the placed rooms carries a wall feature
			RdmDgnCreator creator = scene.get<RdmDgnCreator>();
			// Both grids are private fields of RdmDgnCreator, read by reflection after the build;
			// the loop indexes landmarks with the structure's x and y, so the two must have the
			// same size.
			var structure = (List<List<string>>)typeof(RdmDgnCreator).GetField("mapstructureinfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(creator);
			var landmarks = (List<List<Int2>>)typeof(RdmDgnCreator).GetField("landmarks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(creator);
			int lightwalls = 0;
			for (int cx = 0; cx < structure.Count; cx++)
				for (int cy = 0; cy < structure[cx].Count; cy++)
					if (structure[cx][cy] == "L") { lightwalls++; Assert.True(landmarks[cx][cy].x > -1); }
			Assert.True(lightwalls > 0);

			scene.run("click WorldInput.TeleportBtn_clicked", "wait 1");
			Assert.Equal((0, 137, 66), (party.currentmap, party.posx, party.posy));

			scene.run("click WorldInput.TeleportBtn_clicked", "wait 1");
			Assert.Equal("ORC HIDEOUT", scene.text("MapNameText"));
			// Assert.Same shows that the second entry reuses the stored dungeon object rather than
			// building a new one, which is why the party lands on its first arrival tile again.
			Assert.Same(dungeon, party.randommaps_saved[99]);
			Assert.Equal((99, x, y), (party.currentmap, party.posx, party.posy));
		}
	}

	[Fact]
	public void Saving_in_the_game_then_loading_returns_to_the_save()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput w = scene.get<WorldInput>();
			scene.walk_to(140, 76);
			scene.run("click WorldInput.save_Btn_clicked");
			Assert.False(w.SavingPopupPanel.activeSelf);
			scene.walk_to(137, 70);
			// The walk has to move the party away from the saved tile, or the load would show
			// nothing.
			Assert.NotEqual((140, 76), (w.party.posx, w.party.posy));
			scene.run("click WorldInput.load_Btn_clicked");
			Assert.False(w.LoadingPopupPanel.activeSelf);
			Assert.Equal("BRACYA", scene.text("MapNameText"));
			Assert.Equal((0, 140, 76), (w.party.currentmap, w.party.posx, w.party.posy));
		}
	}

	[Fact]
	public void A_load_after_a_map_change_brings_no_monsters_of_the_map_left()
	{
		// The test needs monster groups in the hideout under seed 4, which the NotEmpty check
		// demands.
		using (Scene scene = Scene.new_game(seed: 4))
		{
			WorldInput w = scene.get<WorldInput>();
			scene.walk_to(137, 66);
			scene.run("click WorldInput.TeleportBtn_clicked", "wait 4");  // into the orc hideout
			Assert.NotEmpty(w.party.mgrposx);
			scene.run("click WorldInput.TeleportBtn_clicked", "wait 1");  // LEAVE, with the autosave on BRACYA
			// Errors gathered so far are taken and dropped, so the check at the end covers only
			// the load.
			scene.host.take_errors();
			scene.run("click WorldInput.load_Btn_clicked", "wait 1");
			Assert.Equal(0, w.party.currentmap);
			Assert.Empty(w.party.mgrposx);
			Assert.Empty(scene.host.take_errors());
		}
	}

	[Fact]
	public void The_party_log_shows_an_open_quest_and_who_gave_it()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput w = scene.get<WorldInput>();
			scene.run("click WorldInput.LogBtn_click");
			Assert.Equal("OPEN QUESTS:  NONE", scene.text("OpenQuestsText"));
			scene.run("click LogViewManager.NPCsBtn_clicked");
			Assert.Equal("NO NPCS FOUND", scene.text("NPCsText"));
			scene.run("click WorldInput.back_from_PartyLogView");
			Assert.False(w.PartyLogPanel.activeSelf);

			scene.talk_from(137, 71);  // beside Elda
			// The two follow-ons take the job and then the message topic, which opens quest 0, and
			// back closes the talk.
			scene.run("click NPCScreenHandler.followon_question_clicked 0", "click NPCScreenHandler.followon_question_clicked 0", "click NPCScreenHandler.backBtn_clicked");
			scene.run("click WorldInput.LogBtn_click");
			Assert.True(w.PartyLogPanel.activeSelf);
			Assert.Equal("OPEN QUESTS:  1 of 1", scene.text("OpenQuestsText"));
			Assert.StartsWith("FROM: Elda (BRACYA)", scene.text("OpenQuestFromText"));
			scene.run("click LogViewManager.NPCsBtn_clicked");
			Assert.Equal("NPC   1 of 1:", scene.text("NPCsText"));
			Assert.Equal("Elda", scene.text("NPCsNameText"));
			scene.run("click LogViewManager.MapsBtn_clicked");
			Assert.Equal("NO MAPS OBTAINED YET", scene.text("MapsText"));
		}
	}

	[Fact]
	public void The_cogwheel_menu_and_the_powers_of_Kratos_heart()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput w = scene.get<WorldInput>();
			Partyclass party = w.party;
			// Before the heart is found, the warp button opens the options panel with the refusal
			// text and keeps the warp panel closed.
			scene.run("click WorldInput.CogwheelBtn_click", "click WorldInput.warpBtn_clicked");
			Assert.True(w.MapOptionsPanel.activeSelf);
			Assert.Equal("YOU DON'T KNOW HOW TO DO THIS YET\n(YOU NEED A CERTAIN ARTEFACT)", scene.text("WarpText"));
			Assert.False(w.WarpPanel.activeSelf);
			scene.run("click WorldInput.backfrom_cogwheelmenu");
			Assert.False(w.MapOptionsPanel.activeSelf);

			scene.walk_to(137, 67);  // up the road, clear of the find at (141,69) that stops a walk
			scene.teleport_at(143, 66);
			Assert.Equal("KRATOS' PEAK", scene.text("MapNameText"));
			scene.walk_to(32, 31);  // beside Kratos' chest (33,31)
			scene.run("click WorldInput.LookBtn_clicked", "click WorldInput.SearchBtn_clicked");
			// The search beside the chest gives the quest item KRATOS' HEART, and with it the
			// cogwheel shows a second refusal that names the heart.
			Assert.Equal("KRATOS' HEART", scene.text("QuestReceived_Nametext"));
			scene.run("click WorldInput.CogwheelBtn_click");
			Assert.Equal("YOU DON'T KNOW HOW TO USE KRATOS' HEART YET. FIND SOMEONE TO TEACH YOU.", scene.text("WarpText"));
			scene.run("click WorldInput.backfrom_cogwheelmenu");
			// (30,30) on KRATOS' PEAK leads back to (143,66) on map 0, where the next teleports
			// start.
			scene.teleport_at(30, 30);
			Assert.Equal((0, 143, 66), (party.currentmap, party.posx, party.posy));

			scene.teleport_at(146, 66);  // the first chaos rift: Zalaan's power
			Assert.Equal("fulfilled", party.what_is_queststatus(35));
			scene.teleport_at(40, 40);
			scene.teleport_at(149, 66);  // the druids' cove: Ysolde teaches their power and gives the guild quest of the monuments
			scene.talk_from(113, 186);
			// The guild visit and the guild quest it shows fulfil quest 36; searching the monument
			// after that fulfils quest 40.
			scene.run("click NPCScreenHandler.GuildBtn_clicked", "click NPCScreenHandler.show_guild_quest", "click NPCScreenHandler.backBtn_clicked");
			Assert.Equal("fulfilled", party.what_is_queststatus(36));
			scene.walk_to(112, 184);  // beside the monument (111,184)
			scene.run("click WorldInput.LookBtn_clicked", "click WorldInput.SearchBtn_clicked");
			Assert.Equal("fulfilled", party.what_is_queststatus(40));
			scene.teleport_at(113, 184);
			scene.teleport_at(134, 66);  // the shelter: Parnosz' power
			Assert.Equal("fulfilled", party.what_is_queststatus(34));
			// Entering the shelter now fulfils quest 34 and leaves quest 32 rewarded.
			Assert.Equal("rewarded", party.what_is_queststatus(32));

			scene.run("click WorldInput.CogwheelBtn_click");
			Assert.Equal("USE THE POWER OF KRATOS' HEART\n(YOU KNOW OF 3 POWERS)", scene.text("WarpText"));
			// The new mark is set while the party stands at the shelter arrival, so it reads
			// SHELTER and going to it later lands on map 2 at (86,112).
			scene.run("click WorldInput.warpBtn_clicked", "click WorldInput.WarpPowerA_set_new_mark");
			Assert.True(w.WarpPanel.activeSelf);
			Assert.Equal("AS ZALAAN TAUGHT YOU, YOU CAN:", scene.text("PowerSourceText"));
			Assert.Equal("SHELTER", scene.text("PowerAMarkLocationText"));
			scene.run("click WorldInput.warp_choice_clicked 1", "click WorldInput.WarpPowerB_go_to_castle", "wait 1");
			Assert.Equal((23, 30, 220), (party.currentmap, party.posx, party.posy));
			scene.run("click WorldInput.CogwheelBtn_click", "click WorldInput.warpBtn_clicked", "click WorldInput.WarpPowerA_go_to_mark", "wait 1");
			Assert.Equal((2, 86, 112), (party.currentmap, party.posx, party.posy));
			// Choice 2 lists the known monuments, only the one at the druids' cove, and warping
			// there lands on the monument tile (111,184) of map 32.
			scene.run("click WorldInput.CogwheelBtn_click", "click WorldInput.warpBtn_clicked", "click WorldInput.warp_choice_clicked 2");
			Assert.Equal("DRUID'S COVE", scene.text("MonumentLocationText"));
			Assert.Equal("#1 OF #1 KNOWN", scene.text("MonumentCounterText"));
			scene.run("click WorldInput.WarpPowerC_warpnow", "wait 1");
			Assert.Equal((32, 111, 184), (party.currentmap, party.posx, party.posy));
		}
	}

	[Fact]
	public void Popups_for_a_new_map_a_new_quest_and_the_daily_reset()
	{
		using (Scene scene = Scene.new_game())
		{
			PopupManager popups = scene.get<PopupManager>();
			Assert.StartsWith("The mountain village of BRACYA.", scene.text("MapMoodTextField"));
			Assert.Equal("move_out", popups.waiting_for_what_MapMood);  // in, held for a minute

			scene.talk_from(137, 71);
			scene.run("click NPCScreenHandler.followon_question_clicked 0", "click NPCScreenHandler.followon_question_clicked 0", "wait 1");
			Assert.Equal("GARRICK'S MESSAGE", scene.text("QuestReceived_Nametext"));
			// As with the map popup, the quest popup is checked by its waiting_for_what stage,
			// move_out, rather than by time passed.
			Assert.Equal("move_out", popups.waiting_for_what_QReceived);
			scene.run("click NPCScreenHandler.backBtn_clicked");

			rest(scene, 0);  // the night passes 140
			Assert.Equal("ALL DAILY SKILLS HAVE RESET", scene.text("DailyResetText"));
		}
	}
}
