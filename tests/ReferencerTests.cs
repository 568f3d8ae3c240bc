// The data classes on the scene's DM (and a label's TextFade), as the boot leaves them and as their
// callers read them. Each test boots its own scene (tests/Scene.cs).
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace ReferencerTests
{
	public class MonsterReferencerTests
	{
		[Fact]
		public void Wolf_type_0_has_its_names_health_resistances_and_actions()
		{
			using (Scene scene = new Scene())
			{
				monsterclass wolf = scene.get<MonsterReferencer>().monstertypes[0];
				Assert.Equal(new[] { "WOLF", "WOLVES", "a wolf", "A wolf", "it" },
					new[] { wolf.mon_name, wolf.mon_pluralname, wolf.sentencename, wolf.bigsentencename, wolf.thirdpersonname });
				Assert.Equal((90, 120), (wolf.hp_min, wolf.hp_max));
				Assert.Equal((15, 10, 20, 0), (wolf.mon_rescold, wolf.mon_rescrit, wolf.mon_ressleep, wolf.mon_resfire));
				Assert.Equal(new[] { "advance", "melee", "summon" }, wolf.actions.Select(a => a.type));
				Assert.Equal("bites", wolf.actions[1].actiontext);
				Assert.Equal(new[] { "pierce@2@47", "cut@12", "crit@5" }, wolf.actions[1].damages);
				Assert.Equal((0, 1, 1, "edge"), (wolf.actions[2].output_id, wolf.actions[2].output_min, wolf.actions[2].output_max, wolf.actions[2].output_type[0]));
				Assert.Equal(0, wolf.actions[0].recharge_needed);
				Assert.Equal(4, wolf.strengths_and_weaknesses.Count);
			}
		}

		// Spawners name groups; an unknown name falls back to group 0 (wolves) with an error, the old
		// spelling "Tzoathl" finds "Tzoahl", and every group and summon names an existing type.
		[Fact]
		public void Group_names_give_their_index_and_unknown_names_fall_back_to_wolves()
		{
			using (Scene scene = new Scene())
			{
				MonsterReferencer mr = scene.get<MonsterReferencer>();
				mr.initiate_my_stuff();
				Assert.Empty(scene.host.take_errors());
				Assert.Equal(2, mr.give_monstergrouptype_index("orcs"));
				Assert.Equal(mr.give_monstergrouptype_index("Tzoahl"), mr.give_monstergrouptype_index("Tzoathl"));
				Assert.Empty(scene.host.take_errors());
				Assert.Equal(0, mr.give_monstergrouptype_index("Wolves"));
				Assert.Contains("Wolves", Assert.Single(scene.host.take_errors()));
			}
		}
	}

	public class SkillReferencerTests
	{
		[Fact]
		public void Passive_skill_nimble_has_no_levels_and_a_cap_per_class()
		{
			using (Scene scene = new Scene())
			{
				SkillReferencer sr = scene.get<SkillReferencer>();
				Assert.Equal(24, sr.quick_skillnamelookup.IndexOf("nimble"));
				Assert.Equal("passive", sr.skills_data[24].skilltype);
				Assert.Equal(-1, sr.max_skilllevel_at_prof(24, 40));
				Assert.Equal(-1, sr.next_skilllevel_at_prof(24, 40));
				Assert.Equal(0, sr.cooldailynumber_for_skillprof(24, 40));
				Assert.Equal(100, sr.timecost_for_skillprof(24, 40));
				Assert.Equal(22, sr.skills_data[24].maxlevel_by_playerclass.Count);
				Assert.Equal((20, 50, 90), (sr.skills_data[24].maxlevel_by_playerclass[0], sr.skills_data[24].maxlevel_by_playerclass[4], sr.skills_data[24].maxlevel_by_playerclass[14]));
			}
		}

		// A hero's cooldown skill at proficiency 35 is level IV in his quick actions, with the
		// recharge and time cost of level 4; level 16 is the last.
		[Fact]
		public void Cooldown_skill_harden_up_has_level_recharge_and_time_by_proficiency()
		{
			using (Scene scene = new Scene())
			{
				SkillReferencer sr = scene.get<SkillReferencer>();
				Partyclass party = scene.get<Gamedata>().party_data;
				Playerclass hero = party.players[0];
				hero.plskilllevels[20] = 35;
				Assert.Equal("ADDED", party.check_whether_skillquickaction_needs_new_level(0, 20));
				quickaction qa = hero.plquickactions.First(q => q.skillspellnumber == 20);
				Assert.Equal(("HARDEN UP IV", "cooldown", 4), (qa.actionname, qa.actiontype, qa.skillspelllevel));
				Assert.Equal(40, sr.next_skilllevel_at_prof(20, 35));
				Assert.Equal((920, 84), (sr.cooldailynumber_for_skilllevel(20, 4), sr.timecost_for_skillprof(20, 35)));
				Assert.Equal((16, 999, 600, 60), (sr.max_skilllevel_at_prof(20, 150), sr.next_skilllevel_at_prof(20, 150), sr.cooldailynumber_for_skillprof(20, 150), sr.timecost_for_skillprof(20, 150)));
				Assert.Equal((0, 1), (sr.max_skilllevel_at_prof(20, 0), sr.next_skilllevel_at_prof(20, 0)));
				Assert.Equal((50, 65), (sr.skills_data[20].maxlevel_by_playerclass[0], sr.skills_data[20].maxlevel_by_playerclass[9]));
			}
		}

		// A new day gives each hero the uses of his daily skills that his proficiency allows.
		[Fact]
		public void Daily_skill_divine_favour_gives_uses_per_day_by_proficiency()
		{
			using (Scene scene = new Scene())
			{
				SkillReferencer sr = scene.get<SkillReferencer>();
				Partyclass party = scene.get<Gamedata>().party_data;
				int[] profs = { 0, 1, 99, 150 };
				for (int p = 0; p < profs.Length; p++)
				{
					party.players[p].plskilllevels[17] = profs[p];
					party.players[p].plskillcooldailytracker[17] = -5;
				}
				party.resetalldailyskills();
				Assert.Equal(new[] { -5, 1, 2, 3 }, party.players.Take(4).Select(h => h.plskillcooldailytracker[17]));
				Assert.Equal(("daily", true), (sr.skills_data[17].skilltype, sr.skills_data[17].skill_usable_in_mapview));
				Assert.Equal((0, 99, 0), (sr.skills_data[17].maxlevel_by_playerclass[0], sr.skills_data[17].maxlevel_by_playerclass[15], sr.skills_data[17].maxlevel_by_playerclass[21]));
			}
		}

		[Fact]
		public void Roman_numbers_name_the_levels()
		{
			using (Scene scene = new Scene())
			{
				SkillReferencer sr = scene.get<SkillReferencer>();
				Assert.Equal(new[] { "", "I", "IV", "IX", "XI", "XIV", "XVI" }, new[] { 0, 1, 4, 9, 11, 14, 16 }.Select(sr.what_is_roman_number));
			}
		}
	}

	public class ItemTests
	{
		static Itemclass make(Scene scene, int itemid)
		{
			return scene.get<ItemCreator>().give_identified_item(new Lootclass(itemid, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
		}

		[Fact]
		public void ItemCreator_makes_an_item_of_a_named_type()
		{
			using (Scene scene = new Scene())
			{
				Itemclass sword = make(scene, 3);
				Assert.Equal((3, "1h blade", "YES"), (sword.item_ID, sword.item_class, sword.identified));
				Assert.Equal("short sword (1h)", sword.fullname);
				Assert.Equal((3, 12, 95, 10), (sword.dam_slice_min, sword.dam_slice_max, sword.basespeed, sword.str_req));
			}
		}

		// The warrior's insignia raises the skill it names while a hero wears it.
		[Fact]
		public void InsigniaCreator_makes_a_class_insignia_that_boosts_its_skill()
		{
			using (Scene scene = new Scene())
			{
				Itemclass ins = scene.get<InsigniaCreator>().create_insignia(new Insignialootclass("warrior", 0, new Insignialootclass.boost_wish(100, "skill", 27, 7, 9)), false);
				Assert.Equal((368, "insignia", "YES"), (ins.item_ID, ins.item_class, ins.identified));
				Itemclass.insignia_boosts boost = Assert.Single(ins.boosts);
				Assert.Equal(("skill", 27), (boost.boost_type, boost.boost_ID));
				Assert.InRange(boost.boost_impact, 7, 9);
				Playerclass hero = scene.get<Gamedata>().player_data[0];
				hero.plskilllevels[27] = 5;
				hero.playerequipment[6] = ins;
				hero.playerequipmenttracker[6] = "filled";
				Assert.Equal(5 + boost.boost_impact, hero.what_is_skill_prof(27, true));
				Assert.Empty(scene.host.take_errors());
			}
		}

		// Chests and shops name insignias by class or by id: an id that is no insignia type takes the
		// class's insignia, an unknown class the first one, each with an error.
		[Fact]
		public void InsigniaCreator_falls_back_for_an_id_or_class_that_is_no_insignia()
		{
			using (Scene scene = new Scene())
			{
				InsigniaCreator creator = scene.get<InsigniaCreator>();
				Assert.Equal(389, creator.create_insignia(new Insignialootclass(389, "warrior", 0), false).item_ID);
				Assert.Empty(scene.host.take_errors());
				Assert.Equal(368, creator.create_insignia(new Insignialootclass(3, "warrior", 0), false).item_ID);
				Assert.Contains("not an insignia type", Assert.Single(scene.host.take_errors()));
				Assert.Equal(359, creator.create_insignia(new Insignialootclass("nobody", 0), false).item_ID);
				Assert.Equal(2, scene.host.take_errors().Count);
			}
		}

		// Long sword (left) against the worn short sword (right), for a hero of STR 10, DEX 10 and
		// speed 100: the rows set_comparison_up shows.
		[Fact]
		public void Comparison_gives_rows_and_the_better_side()
		{
			using (Scene scene = new Scene())
			{
				Playerclass hero = scene.get<Gamedata>().player_data[0];
				hero.plrealSTR = 10; hero.plrealDEX = 10; hero.plrealspeed = 100;
				ItemcomparisonClass comp = new ItemcomparisonClass(make(scene, 5), make(scene, 3));
				comp.skill_ref = scene.get<SkillReferencer>();
				comp.run_comparison(hero);
				Assert.Equal(new[] { "Attack time 105", "Slicing damage 4-18", "Piercing damage 2-8", "Cut/bleed 10%", "Str needed 12 (lack)", "Dex needed 9" }, comp.leftstats);
				Assert.Equal(new[] { "Attack time 95", "Slicing damage 3-12", "Piercing damage 1-6", "Cut/bleed 8%", "Str needed 10", "Dex needed 8" }, comp.rightstats);
				Assert.Equal(new[] { "right", "left", "left", "left", "right", "right" }, comp.results);
			}
		}
	}

	public class TextFadeTests
	{
		// In map view a spell choice warning stays 2 s, fades over 1 s and is then blanked; a new
		// warning while one fades shows at full strength with a timer of its own.
		[Fact]
		public void Warning_label_shows_fades_and_clears()
		{
			using (Scene scene = Scene.new_game())
			{
				GameObject label = scene.get<WorldInput>().SpellChoiceWarningLabel;
				UnityEngine.UI.Text text = label.GetComponent<UnityEngine.UI.Text>();
				label.GetComponent<TextFade>().show_text("Not enough mana to cast this spell");
				scene.host.Frames(1.5f);
				Assert.Equal(("Not enough mana to cast this spell", 1f), (text.text, text.color.a));
				scene.host.Frames(1f);
				Assert.Equal("Not enough mana to cast this spell", text.text);
				Assert.InRange(text.color.a, 0.3f, 0.7f);
				label.GetComponent<TextFade>().show_text("No charges left for this skill today");
				scene.host.Frames(1.5f);
				Assert.Equal(("No charges left for this skill today", 1f), (text.text, text.color.a));
				scene.host.Frames(1.6f);
				Assert.Equal(("", 1f), (text.text, text.color.a));
			}
		}
	}

	public class RdmDgnCreatorTests
	{
		// Each random map of MapData gets a dungeon with its LEAVE point back to where the party came
		// from and as many rooms as the map asks for, ready for report_dgn_as_complete.
		[Fact]
		public void Each_random_map_gets_a_dungeon_with_its_exit_and_rooms()
		{
			using (Scene scene = new Scene())
			{
				RdmDgnCreator creator = scene.get<RdmDgnCreator>();
				MapData maps = scene.get<MapData>();
				BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
				foreach (int mapid in new[] { 33, 34, 37, 99 })
				{
					UnityEngine.Random.InitState(mapid);
					creator.create_dungeon(mapid, 0, 137, 66);
					for (int f = 0; f < 300 && creator.waiting_for_what != "report_dgn_as_complete"; f++) scene.host.Frames(SceneHost.frame_time);
					Assert.Equal("report_dgn_as_complete", creator.waiting_for_what);
					created_rdm_mapClass dgn = creator.retrieve_dungeon();
					TeleportpointClass exit = dgn.teleportpoints[0];
					Assert.Equal(("LEAVE", 0, 137, 66), (exit.buttontext, exit.targetmap, exit.targetx, exit.targety));
					Assert.InRange(exit.posx, dgn.start_x, dgn.start_x + dgn.mapwidth - 1);
					Assert.InRange(exit.posy, dgn.start_y, dgn.start_y + dgn.mapheight - 1);
					int intended = (int)typeof(RdmDgnCreator).GetField("howmanyroomsoriginallyintended", hidden).GetValue(creator);
					int placed = ((IList)typeof(RdmDgnCreator).GetField("placedrooms", hidden).GetValue(creator)).Count;
					Assert.InRange(intended, maps.map_data[mapid].randommap_min_rooms, maps.map_data[mapid].randommap_max_rooms);
					Assert.Equal(intended, placed);
				}
				Assert.Empty(scene.host.take_errors());
			}
		}
	}
}
