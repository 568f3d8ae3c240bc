// The rules and error paths of the data classes on the scene's DM, as their callers use them.
// Each test boots its own scene (tests/Scene.cs).
using System.Linq;
using Xunit;

namespace ReferencerTests
{
	public class MonsterReferencerTests
	{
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
	}

	public class ItemTests
	{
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
	}

	public class RdmDgnCreatorTests
	{
		// Each random map of MapData gets a dungeon with its LEAVE point back to where the party came
		// from, ready for report_dgn_as_complete.
		[Fact]
		public void Each_random_map_gets_a_dungeon_with_its_exit()
		{
			using (Scene scene = new Scene())
			{
				RdmDgnCreator creator = scene.get<RdmDgnCreator>();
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
				}
				Assert.Empty(scene.host.take_errors());
			}
		}
	}
}
