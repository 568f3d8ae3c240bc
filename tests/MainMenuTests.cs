// The main menu's jobs, each run from the boot with the commands a player types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class MainMenuTests
{
	// A restart: the game is quit (the settings store is written) and started again on the same data folder.
	static SceneHost restart(Scene scene)
	{
		// Quit runs first so the settings store is written before the new host boots on the same
		// data folder. The new host does not replace scene.host, so callers must send commands to
		// the returned host.
		scene.host.Quit();
		// Reuses the scene's data folder and output, so the new host finds the slots and settings
		// that the quit host wrote.
		SceneHost host = new SceneHost(scene.data_dir, 2, scene.output);
		// The host has to be booted before any Command or text_of call on it, because the tests
		// expect it to be sitting in the main menu.
		host.Boot();
		return host;
	}

	[Fact]
	public void Boot_runs_the_init_steps_to_READY_then_shows_the_main_menu()
	{
		using (Scene scene = new Scene())
		{
			string[] steps = { "CREATING POWERFUL ITEMS...", "SUMMONING MIGHTY MONSTERS...", "INVITING HELPFUL NPCS...", "SETTING DARING QUESTS...",
				"CALLING HEROIC ADVENTURERS...", "LEARNING SKILLS AND SPELLS...", "ACCESSING FOREIGN LOCATIONS...", "READY !" };
			// Splitting on newlines, trimming and dropping blank lines makes only the order of the
			// step lines count, not their spacing. All eight lines must be present, and READY must
			// come last.
			Assert.Equal(steps, scene.text("InitText").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray());
			Assert.False(scene.shown("InitLoadScreen"));
			Assert.True(scene.shown("MainmenuPanel"));
			// Reaching the main menu must switch the menu player to this clip.
			Assert.Equal("MusicPieces_functions_and_menues_0", scene.get<MusicMgr>().AudioPlayer_functions_and_menus.clip.name);
			// the inventory slots, tinted red while the boot stages them, get their colour back
			UnityEngine.Transform slots = scene.get<InventoryScreenHandler>().InventoryBigContentPanel.transform;
			// Reads children 0 to 15 of the inventory content panel, so the panel must have at
			// least 16 children or GetChild throws.
			Assert.All(Enumerable.Range(0, 16), i => Assert.NotEqual(UnityEngine.Color.red, slots.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().color));
			// Any error logged during the boot fails the test here.
			Assert.Empty(scene.host.take_errors());
		}
	}

	[Fact]
	public void New_game_starts_in_a_free_slot_and_asks_before_overwriting_a_used_one()
	{
		using (Scene scene = Scene.new_game())
		{
			// Scene.new_game leaves the party in the world with slot 0 already saved. Returning to
			// the main menu makes NEW GAME clickable.
			scene.run("click SceneManagement.return_from_worldview", "click MainMenuHandler.NEWGAME_MenuBtn_clicked");
			// A used slot offers OVERWRITE and shows its saved heroes. The free slot 1 offers
			// START NEW.
			Assert.Equal("OVERWRITE", scene.text("gameslotbuttontexts_0"));
			Assert.Equal("Dakkone\nLevel 1 Fighter", scene.text("gameslot_player0_texts_0"));
			Assert.Equal("START NEW", scene.text("gameslotbuttontexts_1"));

			// Clicking a used slot first asks for confirmation; the default-party question stays
			// hidden until the overwrite is confirmed.
			scene.run("click MainMenuHandler.gameslot_button_clicked 0");
			Assert.True(scene.shown("ConfirmOverwritePanel"));
			Assert.False(scene.shown("ConfirmDefaultPanel"));
			// Confirming moves on to the party question and records slot 0 as the target of the
			// new game.
			scene.run("click MainMenuHandler.overwriteConfirmBtn_clicked");
			Assert.True(scene.shown("ConfirmDefaultPanel"));
			Assert.Equal(0, scene.get<SaveLoadScript>().tell_me_savegame_slot_selected());

			// Cancelling and then picking the free slot skips the overwrite question entirely. The
			// selected slot changes to 1.
			scene.run("click MainMenuHandler.overwriteCancelBtn_clicked", "click MainMenuHandler.gameslot_button_clicked 1");
			Assert.True(scene.shown("ConfirmDefaultPanel"));
			Assert.False(scene.shown("ConfirmOverwritePanel"));
			Assert.Equal(1, scene.get<SaveLoadScript>().tell_me_savegame_slot_selected());
		}
	}

	// Rolls until a class is offered, takes the first one offered and its first feat, and names the hero.
	static void create_hero(Scene scene, string name)
	{
		CharCreationHandler cc = scene.get<CharCreationHandler>();
		// A roll may offer no class, so the loop rolls again until some class button is shown. The
		// do-while form guarantees at least one roll.
		do cc.rollBtn_clicked(); while (!cc.ClassChoiceBtns.Any(b => b.activeSelf));
		// FindIndex gives the position of the first shown button, and ClassChoiceClicked takes
		// that position.
		cc.ClassChoiceClicked(cc.ClassChoiceBtns.FindIndex(b => b.activeSelf));
		// Feats are chosen only when the class shows any, and then the first shown feat is taken.
		if (cc.FeatChoiceBtns.Any(b => b.activeSelf)) cc.feat_clicked(cc.FeatChoiceBtns.FindIndex(b => b.activeSelf));
		cc.AcceptBtn_clicked();
		// name_changed validates the typed name; AddToPartyBtn_clicked then adds the hero under
		// that name.
		scene.run("type CandidateNameTextField " + name, "click CharCreationHandler.name_changed", "click CharCreationHandler.AddToPartyBtn_clicked");
	}

	[Fact]
	public void Character_creation_refuses_short_and_duplicate_names_sorts_deletes_and_journeys_onward()
	{
		using (Scene scene = new Scene())
		{
			CharCreationHandler cc = scene.get<CharCreationHandler>();
			// In a fresh scene slot 0 is free, so no overwrite question appears and the party
			// creation screen opens directly.
			scene.run("click MainMenuHandler.NEWGAME_MenuBtn_clicked", "click MainMenuHandler.gameslot_button_clicked 0",
				"click MainMenuHandler.createPartyBtn_clicked");
			Assert.Equal("ROLL your first character", scene.text("HeaderText"));
			create_hero(scene, "ROBIN");

			// After the second roll the header changes from the ROLL prompt to the class prompt.
			scene.run("click CharCreationHandler.create_another_character", "click CharCreationHandler.rollBtn_clicked");
			Assert.Equal("Now choose your class", scene.text("HeaderText"));
			while (!cc.ClassChoiceBtns.Any(b => b.activeSelf)) cc.rollBtn_clicked();
			cc.ClassChoiceClicked(cc.ClassChoiceBtns.FindIndex(b => b.activeSelf));
			cc.AcceptBtn_clicked();
			Assert.Equal("Choose name and appearance.", scene.text("HeaderText"));
			// A one-letter name is refused, and the add button stays hidden.
			scene.run("type CandidateNameTextField A", "click CharCreationHandler.name_changed");
			Assert.Equal("TOO SHORT", scene.text("CandidateNameWarning"));
			Assert.False(cc.AddToPartyBtn.activeSelf);
			// A name already in the party is refused as DUPLICATE, even though it is long enough.
			scene.run("type CandidateNameTextField ROBIN", "click CharCreationHandler.name_changed");
			Assert.Equal("DUPLICATE", scene.text("CandidateNameWarning"));
			Assert.False(cc.AddToPartyBtn.activeSelf);
			scene.run("type CandidateNameTextField MARLA", "click CharCreationHandler.name_changed", "click CharCreationHandler.AddToPartyBtn_clicked");
			// Four more heroes bring the party to six. A full party switches the header to the
			// stats hint and shows JOURNEY ONWARD.
			foreach (string name in new[] { "KAEL", "EDDA", "BRISA", "TAMSIN" })
			{
				cc.create_another_character();
				create_hero(scene, name);
			}
			Assert.Equal("CLICK ON A PIC TO SEE STATS", scene.text("HeaderText"));
			Assert.True(cc.JourneyOnwardBtn.activeSelf);

			// Moving slot 0 down swaps the first two heroes, so MARLA comes before ROBIN. Deleting
			// slot 5 frees the last place, which held TAMSIN, and with five heroes JOURNEY ONWARD
			// is hidden again.
			scene.run("click CharCreationHandler.partySortDownBtn_clicked 0", "click CharCreationHandler.partySlotDeleteBtn_clicked 5");
			Assert.Equal("MARLA", scene.text("MemberNameTexts_0"));
			Assert.Equal("ROBIN", scene.text("MemberNameTexts_1"));
			Assert.Equal("--FREE--", scene.text("MemberNameTexts_5"));
			Assert.False(cc.JourneyOnwardBtn.activeSelf);
			scene.run("click CharCreationHandler.create_another_character");
			// The header names the ordinal of the slot being filled, here the freed sixth.
			Assert.Equal("ROLL your sixth character", scene.text("HeaderText"));
			create_hero(scene, "DORRAN");

			scene.run("click CharCreationHandler.JourneyOnwardBtn_clicked");
			Assert.True(scene.shown("ConfirmCinematicsPanel"));
			Gamedata game = scene.get<Gamedata>();
			// The final order keeps the swapped pair, then the heroes in the order they were
			// added, with DORRAN in the freed slot 5.
			Assert.Equal(new[] { "MARLA", "ROBIN", "KAEL", "EDDA", "BRISA", "DORRAN" }, game.player_data.Select(p => p.playername).ToArray());
			// Every created hero starts alive at full hit points and has equipment slot 3 filled;
			// that is the weapon slot, per the default-party test.
			Assert.All(game.player_data, p => Assert.True(p.plhp > 0 && p.plhp == p.plhpmax && p.playerequipmenttracker[3] == "filled"));
			Assert.Empty(scene.host.take_errors());
		}
	}

	[Fact]
	public void Default_party_has_six_heroes_with_classes_gear_and_figures_then_asks_for_the_prologue()
	{
		using (Scene scene = new Scene())
		{
			scene.run("click MainMenuHandler.NEWGAME_MenuBtn_clicked", "click MainMenuHandler.gameslot_button_clicked 0",
				"click MainMenuHandler.defaultPartyBtn_clicked");
			Assert.True(scene.shown("ConfirmCinematicsPanel"));
			Gamedata game = scene.get<Gamedata>();
			Assert.Equal(new[] { "Dakkone", "Talberon", "Jamik", "Berorm", "Bienor", "Arlais" }, game.player_data.Select(p => p.playername).ToArray());
			// Class numbers are compared as stored, in party order.
			Assert.Equal(new[] { 0, 2, 4, 8, 7, 6 }, game.player_data.Select(p => p.plclass).ToArray());
			// weapons: short sword, short sword, dagger, three quarterstaffs; armour: leather armour for the first three, robes
			Assert.Equal(new[] { 3, 3, 1, 60, 60, 60 }, game.player_data.Select(p => p.playerequipment[3].item_ID).ToArray());
			Assert.Equal(new[] { 181, 181, 181, 180, 180, 180 }, game.player_data.Select(p => p.playerequipment[4].item_ID).ToArray());
			Playerclass dakkone = game.player_data[0];
			Assert.Equal(111, dakkone.plhpmax);             // 101, +10 for a fighter
			Assert.Equal(8, dakkone.plskilllevels[2]);      // 1h blade
			Assert.Equal(6, game.player_data[1].plskilllevels[8]);   // the ranger's bow skill
			// Single throws unless each hero has exactly one feat, so a hero with no feat or two
			// feats fails too.
			Assert.All(game.player_data, p => Assert.Equal("INHERITANCE", p.playerfeats.Single()));
			Assert.InRange(game.party_data.partygold, 100000 + 600, 199999 + 600);   // the random start, and 100 each
			Assert.Equal(6 + 1, game.party_data.partyinvitems.Count);   // an inherited piece each, the ranger's bow
		}
	}

	[Fact]
	public void Prologue_yes_shows_its_pages_then_the_world_start_and_no_goes_straight_into_the_world()
	{
		using (Scene scene = new Scene())
		{
			scene.run("click MainMenuHandler.NEWGAME_MenuBtn_clicked", "click MainMenuHandler.gameslot_button_clicked 0",
				"click MainMenuHandler.defaultPartyBtn_clicked", "click SceneManagement.YES_cinematics_clicked");
			Assert.StartsWith("BRACYA\n\nEvil forces are stirring.", scene.text("CinematicText"));
			// The map stays hidden while the prologue runs.
			Assert.False(scene.shown("MapCanvas"));
			// The wait commands advance the host. After 18 the last page is up, and the further 6
			// and 2 bring the world start.
			scene.run("wait 18");
			Assert.Equal("Your journey begins.", scene.text("CinematicText"));
			scene.run("wait 6", "wait 2");
			Assert.Equal("BRACYA", scene.text("MapNameText"));
			Partyclass party = scene.get<Gamedata>().party_data;
			// The new party starts on map 0 at (137, 73).
			Assert.Equal((0, 137, 73), (party.currentmap, party.posx, party.posy));
			// Entering the world writes the chosen slot, so slot 0 now has a savegame file.
			Assert.True(scene.get<SaveLoadScript>().is_there_a_savegamefile(0));

			scene.run("click SceneManagement.return_from_worldview", "click MainMenuHandler.NEWGAME_MenuBtn_clicked",
				"click MainMenuHandler.gameslot_button_clicked 1", "click MainMenuHandler.defaultPartyBtn_clicked",
				"click SceneManagement.NO_cinematics_clicked");
			// NO shows the world right away and never shows the cinematic canvas, yet slot 1 is
			// still saved.
			Assert.True(scene.shown("MapCanvas"));
			Assert.False(scene.shown("CinematicCanvas"));
			Assert.True(scene.get<SaveLoadScript>().is_there_a_savegamefile(1));
			Assert.Empty(scene.host.take_errors());
		}
	}

	[Fact]
	public void A_saved_game_loads_from_its_slot_after_a_restart()
	{
		using (Scene scene = Scene.new_game())
		{
			SceneHost host = restart(scene);
			// Commands go to the restarted host, because scene.run would still address the quit
			// one.
			host.Command("click MainMenuHandler.LOADGAME_MenuBtn_clicked");
			// The slot labels come from the saved file. Slot 0 shows LOAD GAME, its location and
			// its sixth hero, while slot 1 reads as free.
			Assert.Equal("LOAD GAME", host.text_of("gameslotbuttontexts_0"));
			Assert.Equal("Location: BRACYA", host.text_of("gameslotlocationtexts_0"));
			Assert.Equal("Arlais\nLevel 1 Cleric", host.text_of("gameslot_player5_texts_0"));
			Assert.Equal("SLOT #1 FREE", host.text_of("gameslotlocationtexts_1"));
			host.Command("click MainMenuHandler.gameslot_button_clicked 0");
			// The wait gives the load time to finish before the map name is read.
			host.Command("wait 3");
			Assert.Equal("BRACYA", host.text_of("MapNameText"));
			Gamedata game = host.get<Gamedata>();
			Assert.Equal("Dakkone", game.player_data[0].playername);
			// The loaded party is back at the start position that was saved.
			Assert.Equal((0, 137, 73), (game.party_data.currentmap, game.party_data.posx, game.party_data.posy));
		}
	}

	[Fact]
	public void A_slot_is_backed_up_under_a_label_and_restored_into_a_free_slot()
	{
		using (Scene scene = Scene.new_game())
		{
			scene.run("click SceneManagement.return_from_worldview", "click MainMenuHandler.LOADGAME_MenuBtn_clicked",
				"click MainMenuHandler.backup_restore_button_clicked 0");
			// Backup slot 1 is labelled B and starts empty.
			Assert.Equal("B) --- empty ---", scene.text("Backupnamelabels_1"));
			scene.run("click MainMenuHandler.backup_now_clicked 1");
			// Picking the empty B slot asks for confirmation of a new backup.
			Assert.StartsWith("YOU SELECTED THE FREE BACKUP SLOT 'B'", scene.text("BackupRestoreConfirmText"));
			// The typed label is taken by backupname_changed, and the confirm click writes the
			// backup.
			scene.run("type BackupnameField CAVE", "click MainMenuHandler.backupname_changed", "click MainMenuHandler.confirmed_backuprestore_action");
			Assert.Equal("BACKUP\nSAVED", scene.text("DailyResetText"));
			// The backup file on disk is named after the backup slot index, not the save slot.
			Assert.True(File.Exists(Path.Combine(scene.data_dir, "backup_slot_1.xml")));

			// Reopening the panel from save slot 1 shows the label stored with backup B.
			scene.run("click MainMenuHandler.backup_restore_button_clicked 1");
			Assert.Equal("B) CAVE", scene.text("Backupnamelabels_1"));
			scene.run("click MainMenuHandler.restore_now_clicked 1");
			// A restore always targets a free savegame slot; here that is slot 1.
			Assert.StartsWith("YOU ARE ABOUT TO RESTORE THIS BACKUP FILE INTO A FREE SAVEGAME SLOT", scene.text("BackupRestoreConfirmText"));
			scene.run("click MainMenuHandler.confirmed_backuprestore_action");
			Assert.Equal("SAVEGAME\nRESTORED", scene.text("DailyResetText"));
			// The restored slot shows the same location and first hero as the backed-up slot 0.
			Assert.Equal("Location: BRACYA", scene.text("gameslotlocationtexts_1"));
			Assert.Equal("Dakkone\nLevel 1 Fighter", scene.text("gameslot_player0_texts_1"));
			Assert.Empty(scene.host.take_errors());
		}
	}

	[Fact]
	public void A_restored_backup_keeps_a_stall_that_sells_an_insignia()
	{
		using (Scene scene = Scene.new_game())
		{
			// Talks from (138, 73), next to the start position, then opens the shop.
			scene.talk_from(138, 73);
			scene.run("click NPCScreenHandler.shopBtn_clicked");
			List<Itemclass> stall = scene.party().shopitems["1000_0"];
			// Putting an insignia first in the stall means the restored stall must keep both this
			// extra item and its place.
			stall.Insert(0, scene.get<InsigniaCreator>().create_insignia(new Insignialootclass("warrior", 0, new Insignialootclass.boost_wish(100, "skill", 27, 7, 9)), false));
			// The names are captured before saving so they can be compared after the restore.
			List<string> names = stall.Select(i => i.fullname).ToList();
			// Leaves the inventory, saves, backs slot 0 up into B, restores B into free slot 1,
			// then loads slot 1.
			scene.run("click InventoryScreenHandler.check_for_return_from_inventory", "click WorldInput.save_Btn_clicked", "click SceneManagement.return_from_worldview",
				"click MainMenuHandler.LOADGAME_MenuBtn_clicked", "click MainMenuHandler.backup_restore_button_clicked 0", "click MainMenuHandler.backup_now_clicked 1",
				"type BackupnameField CAVE", "click MainMenuHandler.backupname_changed", "click MainMenuHandler.confirmed_backuprestore_action",
				"click MainMenuHandler.backup_restore_button_clicked 1", "click MainMenuHandler.restore_now_clicked 1", "click MainMenuHandler.confirmed_backuprestore_action",
				"click MainMenuHandler.gameslot_button_clicked 1", "wait 3");
			Assert.Equal("BRACYA", scene.text("MapNameText"));
			// The stall must come back with the same items in the same order.
			Assert.Equal(names, scene.party().shopitems["1000_0"].Select(i => i.fullname).ToList());
		}
	}

	[Fact]
	public void Options_pages_slider_and_toggle_are_kept_over_a_restart()
	{
		using (Scene scene = new Scene())
		{
			OptionsHandler options = scene.get<OptionsHandler>();
			scene.run("click SceneManagement.go_to_optionsmenu_from_mainmenu");
			// The options have nine pages, and the first is shown on entry.
			Assert.Equal("OPTIONS - PAGE 1 OF 9", scene.text("OptionsHeaderText"));
			// The slider value is read only when difficulty_changed runs. Disabling autosave shows
			// the enable button in its place.
			scene.run("slide DifficultySlider 5", "click OptionsHandler.difficulty_changed", "click OptionsHandler.autosave_disabled");
			Assert.Equal("VERY HARD", scene.text("DifficultyText"));
			Assert.True(options.AutoSaveEnableBtn.activeSelf);
			// Each next click shows panel page - 1. Page 3 sets the move-stop slider to 3, and
			// page 4 sends loot to the stash.
			for (int page = 2; page <= 9; page++)
			{
				scene.run("click OptionsHandler.next_options");
				Assert.Equal("OPTIONS - PAGE " + page + " OF 9", scene.text("OptionsHeaderText"));
				Assert.True(options.Optionspanels[page - 1].activeSelf);
				if (page == 3) scene.run("slide MovestopSlider 3", "click OptionsHandler.movestop_changed");
				if (page == 4) scene.run("click OptionsHandler.set_loot_stash");
			}
			// On the last page the forward button is hidden.
			Assert.True(options.NeedAPartyPanel_order.activeSelf);
			Assert.False(options.OptionsPlusBtn.activeSelf);
			scene.run("click SceneManagement.return_from_options");
			Assert.True(scene.shown("MainmenuPanel"));
			Assert.False(scene.shown("OptionsCanvas"));

			// The chosen options must survive a quit and a fresh boot.
			SceneHost host = restart(scene);
			SaveLoadScript settings = host.get<SaveLoadScript>();
			// Difficulty 5, autosave off, move-stop 3 and STASH are read back from the settings
			// store.
			Assert.Equal((5, false, 3, "STASH"), (settings.difficulty, settings.autosave_eachmap, settings.movestopvicinity, settings.whereto_loottakeall));
			host.Command("click SceneManagement.go_to_optionsmenu_from_mainmenu");
			// The difficulty label is rebuilt from the stored value.
			Assert.Equal("VERY HARD", host.text_of("DifficultyText"));
		}
	}

	[Fact]
	public void Credits_pages_help_topics_links_and_the_way_back_to_the_main_menu_from_the_world()
	{
		using (Scene scene = new Scene())
		{
			scene.run("click SceneManagement.show_credits");
			Assert.True(scene.shown("CreditsCanvas"));
			Assert.Equal("CREDITS PAGE 1 OF 6", scene.text("Headertext"));
			CreditsHandler credits = scene.get<CreditsHandler>();
			// Page 1 hides the back button, and the last page hides the forward button.
			Assert.False(credits.PrevBtn.activeSelf);
			for (int page = 2; page <= 6; page++)
			{
				scene.run("click CreditsHandler.next_creditspage");
				Assert.Equal("CREDITS PAGE " + page + " OF 6", scene.text("Headertext"));
			}
			Assert.False(credits.NextBtn.activeSelf);
			Assert.True(credits.PrevBtn.activeSelf);
			scene.run("click CreditsHandler.prev_creditspage");
			Assert.Equal("CREDITS PAGE 5 OF 6", scene.text("Headertext"));
			Assert.True(credits.NextBtn.activeSelf);
			scene.run("click SceneManagement.show_mainmenu", "click SceneManagement.show_help");
			HelpHandler help = scene.get<HelpHandler>();
			// The delegate reads the header text anew on each call, after every click.
			Func<string> header = () => help.Headertext.GetComponent<UnityEngine.UI.Text>().text;
			Assert.Equal("HELP PAGE 1 OF 76", header());
			// Each entry holds a HelpHandler method and the page it must show.
			string[] topics = { "show_exploring_helppage 2", "show_inventory_helppage 24", "show_NPCs_helppage 38", "show_combat_helppage 43",
				"show_classes_helppage 70", "show_other_helppage 75", "next_helppage 76", "prev_helppage 75", "show_topiclist 1" };
			foreach (string topic in topics)
			{
				string[] t = topic.Split(' ');
				scene.run("click HelpHandler." + t[0]);
				Assert.Equal("HELP PAGE " + t[1] + " OF 76", header());
				// Exactly one help page may be active, at index page - 1.
				Assert.Equal(new[] { int.Parse(t[1]) - 1 }, Enumerable.Range(0, 76).Where(i => help.HelpPages[i].activeSelf).ToArray());
			}

			// Console output is captured for the link clicks and restored in finally, so a failing
			// click cannot leave it redirected.
			TextWriter console = Console.Out;
			StringWriter printed = new StringWriter();
			Console.SetOut(printed);
			try { scene.run("click SceneManagement.open_blog_in_browser", "click SceneManagement.open_kickstarter_in_browser", "click SceneManagement.open_appratings_in_browser"); }
			finally { Console.SetOut(console); }
			// The carriage returns are stripped so the comparison works on either line ending.
			Assert.Equal("OpenURL: http://game-blog.example\nOpenURL: https://www.kickstarter.com/projects/CREATOR_ID/example-game-expansion\n",
				printed.ToString().Replace("\r", ""));

			scene.run("click SceneManagement.show_mainmenu");
			// Starts a default game so the way back from the world can be tested.
			scene.start_default_game();
			// The cogwheel and the option safety must be passed before returning to the menu is
			// possible.
			scene.run("click WorldInput.CogwheelBtn_click", "click WorldInput.deactivate_optionsafety", "click SceneManagement.return_from_worldview");
			Assert.True(scene.shown("MainmenuPanel"));
			Assert.False(scene.shown("MapCanvas"));
			// Leaving the world brings the menu music back.
			Assert.Equal("MusicPieces_functions_and_menues_0", scene.get<MusicMgr>().AudioPlayer_functions_and_menus.clip.name);
			Assert.Empty(scene.host.take_errors());
		}
	}
}
