// World jobs, run from the main menu as a player would, on map 0 (BRACYA):
// search, open, talk (quest 0 from open to rewarded), map spells and daily skills.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own scene and plays it from the main menu, and tests never run side by
/// side, since Scene.cs turns test parallelization off.
/// </summary>
public class WorldActionTests
{
	[Fact]
	public void Search_reads_the_sign_reveals_the_secret_passage_and_loots_the_find()
	{
		using (Scene scene = Scene.new_game())
		{
			Partyclass party = scene.get<WorldInput>().party;

			// the sign (133,70): LOOK puts the crosshair on it, SEARCH reads it
			scene.walk_to(133, 71);
			scene.run("click WorldInput.LookBtn_clicked", "click WorldInput.SearchBtn_clicked");
			Assert.StartsWith("BRACYA. Olwen trades east of the square", scene.text("MessageText"));

			// the secret passage (125,83) in the west wall of the house: noticed in passing, then searched
			scene.walk_to(130, 79);
			scene.walk_to(124, 79);
			scene.walk_to(124, 83);
			Assert.Equal("You notice something and stop. Click to SEARCH", scene.text("MessageText"));
			scene.run("click WorldInput.LookBtn_clicked", "click WorldInput.SearchBtn_clicked");
			Assert.Equal("You discover a secret passage !", scene.text("MessageText"));
			// The secret is recorded at the passage tile (125,83), not at (124,83) where the party
			// stands.
			Assert.True(party.have_I_revealed_a_secret_here(0, 125, 83));

			// the find under the stones (141,69): its gold goes to the party and the loot screen opens
			scene.walk_to(124, 78);
			scene.walk_to(135, 74);
			scene.walk_to(141, 70);
			// Gold is read just before the search so the check below isolates this find: for
			// example 200 before and a gain of 17 must give 217.
			int gold = party.partygold;
			scene.run("click WorldInput.LookBtn_clicked", "click WorldInput.SearchBtn_clicked");
			Assert.True(party.have_I_looted_a_rdmfind_here(0, 141, 69));
			// The amount is taken from the loot screen rather than fixed, and any value from 5 to
			// 40 passes; it must match both the party's gain and the shown text, which for 17
			// reads "17 GOLD".
			int found = scene.get<InventoryScreenHandler>().lootgoldgain;
			Assert.InRange(found, 5, 40);
			Assert.Equal(gold + found, party.partygold);
			Assert.Equal(found + " GOLD", scene.text("LootGoldfoundText"));
		}
	}

	/// <summary>
	/// Three OPEN outcomes are checked: a locked door opened without a key, a keyed door refused,
	/// and a chest looted; the refused door leaves no unlock record, unlike the other two.
	/// </summary>
	[Fact]
	public void Open_picks_the_house_door_loots_the_chest_and_a_keyed_door_wants_its_key()
	{
		using (Scene scene = Scene.new_game())
		{
			Partyclass party = scene.get<WorldInput>().party;

			// the house door (131,83), door 2: the rogue picks it
			scene.walk_to(134, 78);
			scene.walk_to(132, 83);
			scene.run("click WorldInput.OpenBtn_clicked");
			// The comparison is exact, so the newlines before and after the text are part of what
			// is checked.
			Assert.Equal("\nDoor unlocked!\n", scene.text("MessageText"));
			Assert.True(party.have_I_unlocked_a_door_here(0, 131, 83));

			// the steel door of the store house (131,63), door 8: key 1 of map 0, not had yet
			scene.walk_to(134, 77);
			scene.walk_to(135, 70);
			scene.walk_to(132, 63);
			scene.run("click WorldInput.OpenBtn_clicked");
			Assert.Equal("This door requires a key.  Which you don't have yet.", scene.text("MessageText"));
			Assert.False(party.have_I_unlocked_a_door_here(0, 131, 63));

			// the chest in the open (141,77): its gold goes to the party and the loot screen opens
			scene.walk_to(135, 70);
			scene.walk_to(140, 76);
			// As with the search find, gold is read just before the click, and the chest's amount
			// may lie anywhere from 20 to 120.
			int gold = party.partygold;
			scene.run("click WorldInput.OpenBtn_clicked");
			Assert.True(party.have_I_looted_a_chest_here(0, 141, 77));
			int found = scene.get<InventoryScreenHandler>().lootgoldgain;
			Assert.InRange(found, 20, 120);
			Assert.Equal(gold + found, party.partygold);
			Assert.True(scene.get<SceneManagement>().InventoryCanvas.activeSelf);
		}
	}

	// Quest 0 goes open -> fulfilled -> rewarded through the party's own quest code. Then map
	// access: a tunnel system bought from Hybwar and entered by its gate beside him.
	[Fact]
	public void Elda_gives_quest_0_Garrick_fulfils_it_her_reward_key_opens_the_steel_door_and_Hybwar_sells_the_VASTNESS()
	{
		using (Scene scene = Scene.new_game())
		{
			Partyclass party = scene.get<WorldInput>().party;

			scene.talk_from(137, 71);
			Assert.Equal("Elda", scene.text("NPCNameText"));
			Assert.Equal("TOPICS 1-2 of 2", scene.text("TopicCounterText"));
			scene.run("click NPCScreenHandler.followon_question_clicked 0");   // job
			Assert.Equal("message", scene.text("FollowonBtnTexts_0"));
			scene.run("click NPCScreenHandler.followon_question_clicked 0");   // message
			// Hearing the message topic opens quest 0 at once; no separate accept step is clicked.
			Assert.Equal("open", party.what_is_queststatus(0));
			Assert.Equal("GARRICK'S MESSAGE", scene.text("QuestReceived_Nametext"));
			scene.run("click NPCScreenHandler.backBtn_clicked");

			scene.talk_from(137, 75);
			Assert.Equal("Garrick", scene.text("NPCNameText"));
			Assert.Equal("fulfilled", party.what_is_queststatus(0));
			Assert.Equal("GARRICK'S MESSAGE", scene.text("QuestCompleted_Nametext"));
			scene.run("click NPCScreenHandler.backBtn_clicked");

			// Walking and talking are split here, unlike talk_from, so the gold can be read after
			// the walk and before the talk that pays the reward.
			scene.walk_to(137, 71);
			int gold = party.partygold;
			scene.run("click WorldInput.TalkBtn_clicked");
			// The topic is found by its button text instead of a fixed index; if no button reads
			// "message", FindIndex gives -1 and that value is what the next click passes.
			int message = scene.get<NPCScreenHandler>().QuestionBtnTexts.FindIndex(t => t.GetComponent<UnityEngine.UI.Text>().text == "message");
			scene.run("click NPCScreenHandler.topic_clicked " + message);
			Assert.Equal("rewarded", party.what_is_queststatus(0));
			Assert.StartsWith("So Garrick got my message at last.", scene.text("NPCAnswerText"));
			// The reward is exactly 100 gold plus key 1 of map 0, the key the steel door asked for
			// in the test above.
			Assert.Equal(gold + 100, party.partygold);
			Assert.True(party.do_I_have_the_key(0, 1));
			scene.run("click NPCScreenHandler.topic_clicked " + message);
			Assert.Equal("You delivered my message already. Thank you again.", scene.text("NPCAnswerText"));
			scene.run("click NPCScreenHandler.backBtn_clicked");

			scene.walk_to(135, 68);
			scene.walk_to(132, 63);
			scene.run("click WorldInput.OpenBtn_clicked");
			Assert.Equal("You open the door with your key!", scene.text("MessageText"));
			Assert.True(party.have_I_unlocked_a_door_here(0, 131, 63));

			// map access: Hybwar (137,82) sells the VASTNESS, whose entrance (135,84) is beside him
			scene.walk_to(135, 68);
			scene.walk_to(136, 75);
			scene.talk_from(137, 81);
			Assert.Equal("Hybwar", scene.text("NPCNameText"));
			scene.run("click NPCScreenHandler.followon_question_clicked 0");   // job
			Assert.Equal("VASTNESS", scene.text("FollowonBtnTexts_0"));
			// Gold is set to 5000 and the purchase leaves 0, so the VASTNESS costs exactly 5000;
			// buying it is recorded as quest 56 fulfilled.
			party.partygold = 5000;
			scene.run("click NPCScreenHandler.followon_question_clicked 0");   // VASTNESS
			Assert.Equal(0, party.partygold);
			Assert.Equal("fulfilled", party.what_is_queststatus(56));
			Assert.EndsWith("Entrance is next to Hybwar as you would expect.", scene.text("NPCAnswerText"));
			scene.run("click NPCScreenHandler.backBtn_clicked");
			scene.teleport_at(135, 84);
			// The entrance leads to map 33, shown as GNOME LABYRINTH, and a teleport taken at once
			// on arrival returns the party to the entrance tile itself.
			Assert.Equal((33, "GNOME LABYRINTH"), (party.currentmap, scene.text("MapNameText")));
			scene.run("click WorldInput.TeleportBtn_clicked", "wait 1");   // its way back
			Assert.Equal((0, 135, 84), (party.currentmap, party.posx, party.posy));
		}
	}

	[Fact]
	public void The_mage_casts_light_for_its_mana()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput world = scene.get<WorldInput>();
			Playerclass mage = world.players[4];
			int sp = mage.plsp;

			scene.run("click WorldInput.CastBtn_clicked");
			Assert.Equal(new[] { "spell" }, world.ChoosableSpellSkillType[4]);
			Assert.Equal(new[] { 13 }, world.ChoosableSpellSkillId[4]);
			scene.run("click WorldInput.MapSpellClicked 400");
			Assert.Equal("\nYOU CAST LIGHT.", scene.text("MessageText"));
			// The cast leaves a running light duration on the party, costs the caster mana and
			// closes the spell panel.
			Assert.True(world.party.lightspellduration > 0);
			Assert.True(mage.plsp < sp);
			Assert.False(world.ChooseMapSpellPanel.activeSelf);
		}
	}

	// A party of six monks, created as a player does: each monk has the daily skill healing hands.
	static void create_monk_party(Scene scene)
	{
		// The same menu path as Scene.start_default_game, but with createPartyBtn, so all six
		// heroes are made through the creation screen.
		scene.run("click MainMenuHandler.NEWGAME_MenuBtn_clicked", "click MainMenuHandler.gameslot_button_clicked 0",
			"click MainMenuHandler.createPartyBtn_clicked");
		CharCreationHandler creation = scene.get<CharCreationHandler>();
		for (int hero = 0; hero < 6; hero++)
		{
			if (hero > 0) scene.run("click CharCreationHandler.create_another_character");
			// Stats are rerolled until class choice button 5 shows; the loop has no bound, so it
			// ends only once a roll makes that button active.
			do scene.run("click CharCreationHandler.rollBtn_clicked"); while (!creation.ClassChoiceBtns[5].activeSelf);
			scene.run("click CharCreationHandler.ClassChoiceClicked 5");
			// Only the first active feat button is taken; with none active FindIndex gives -1 and
			// no feat is clicked.
			int feat = creation.FeatChoiceBtns.FindIndex(b => b.activeSelf);
			if (feat > -1) scene.run("click CharCreationHandler.feat_clicked " + feat);
			scene.run("click CharCreationHandler.AcceptBtn_clicked", "click CharCreationHandler.AddToPartyBtn_clicked");
		}
		scene.run("click CharCreationHandler.JourneyOnwardBtn_clicked", "click SceneManagement.NO_cinematics_clicked", "wait 2");
	}

	[Fact]
	public void Healing_hands_heals_a_target_until_its_daily_charges_are_spent()
	{
		using (Scene scene = new Scene())
		{
			create_monk_party(scene);
			WorldInput world = scene.get<WorldInput>();
			Playerclass monk = world.players[0];
			Playerclass target = world.players[2];

			scene.run("click WorldInput.CastBtn_clicked");
			int skill_slot = world.ChoosableSpellSkillType[0].IndexOf("skill");
			Assert.Equal(28, world.ChoosableSpellSkillId[0][skill_slot]);
			// The charges left today are read rather than fixed, so the test holds for whatever
			// the rolled monk has, as long as it is at least one.
			int charges = monk.what_is_tracker(28);
			Assert.True(charges > 0);

			target.plhp = 1;
			scene.run("click WorldInput.MapSpellClicked " + skill_slot);
			Assert.True(world.ChooseMapSpellTargetPanel.activeSelf);
			scene.run("click WorldInput.PlayerSpellTarget_clicked 2");
			Assert.Equal(target.playername.ToUpper() + " RECEIVED HEALING.", scene.text("MessageText"));
			Assert.True(target.plhp > 1);
			Assert.Equal(charges - 1, monk.what_is_tracker(28));

			// Spends each remaining charge with the same three clicks; starting at 1 counts the
			// charge already used above, so the tracker ends at 0.
			for (int used = 1; used < charges; used++)
				scene.run("click WorldInput.CastBtn_clicked", "click WorldInput.MapSpellClicked " + skill_slot, "click WorldInput.PlayerSpellTarget_clicked 2");
			Assert.Equal(0, monk.what_is_tracker(28));
			// With no charges left, the skill click shows the warning and the target panel stays
			// closed.
			scene.run("click WorldInput.CastBtn_clicked", "click WorldInput.MapSpellClicked " + skill_slot);
			Assert.Equal("No charges left for this skill today", scene.text("SpellChoiceWarningLabel"));
			Assert.False(world.ChooseMapSpellTargetPanel.activeSelf);
		}
	}

	[Fact]
	public void Divine_favour_revives_the_fallen_and_heals_the_party_once()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput world = scene.get<WorldInput>();
			Playerclass priest = world.players[0];
			// One level and one charge of skill 17 give the priest the divine favour to spend at
			// once.
			priest.raise_skilllevel_by(17, 1);
			priest.add_to_tracker(17, 1);
			Playerclass fallen = world.players[1], wounded = world.players[2];
			fallen.plhp = 0;
			// Max HP of 10000 keeps the heal from being capped, so the exact gain can be read: 1 +
			// 300 = 301.
			wounded.plhpmax = 10000;
			wounded.plhp = 1;

			scene.run("click WorldInput.CastBtn_clicked");
			scene.run("click WorldInput.MapSpellClicked " + world.ChoosableSpellSkillId[0].IndexOf(17));
			Assert.Equal("EVERYONE RECEIVED DIVINE HEALING.", scene.text("MessageText"));
			Assert.Equal(fallen.plhpmax, fallen.plhp);
			Assert.Equal(1 + 300, wounded.plhp);   // one healing aura at level 16, not one for each hero
		}
	}
}
