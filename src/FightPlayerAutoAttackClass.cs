/*
 * Plays one automatic turn for the party member at index pl. It works through a fixed order of
 * stages: healing, cooldown skills, a ranged spell, a weapon attack or a move toward a monster,
 * then the mana funnel skill, and finally a short wait. The local flag playeractionchoicemade is
 * set by whichever stage acts, and each later stage checks it and skips itself. Every stage reads
 * and writes shared state on f_scene and its calculator, such as timers, mana, the marked target
 * and the clickable tiles. At the end the turn either declares victory or hands control to the
 * next fight turn, at once or after a short timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using SpriteTile;

public class FightPlayerAutoAttackClass
{
     public GameObject DM;

     /// <summary>
     /// Every display, calculation, sound and spell call in pl_acts_automatically goes through this
     /// scene object, so it must be assigned before the first call.
     /// </summary>
     public FightSceneManagement f_scene;

     /// <summary>
     /// Indexed both by the acting player's pl and by slots 0 to 5 in the healing scan, so it must
     /// hold at least six entries.
     /// </summary>
     [HideInInspector]
     public List<Playerclass> players;

     public void pl_acts_automatically (int pl)
     {
          // Becomes true only when a spell's damage is expected to kill; victory is then declared
          // early, but only if no active monsters remain.
          bool all_dead = false;
          f_scene.AutoInProgressLabel.GetComponent<Text>().text = "CLICK ANY PLAYER PIC OR TACTICS BUTTON TO STOP AUTO MODE";
          // Set by every spell branch that actually casts; it delays the next fightturn so the
          // spell's effect can be seen.
          bool was_a_bolt = false;

          f_scene.auto_actor_inspect = pl;
          f_scene.auto_actor_tactic = players[pl].plautomatic_main_tactic;
          f_scene.show_playertargets(true,pl,f_scene.targettingtype,f_scene.attackrange,"foe",false,false);

          // Distance to the nearest monster, compared with 1 for adjacent-only actions and with
          // attackrange to decide whether to approach; the magic stage replaces it with the
          // distance to a marked target.
          int closestdistance = f_scene.calculator.distancetonextmonster (pl);

          // Gate shared by all stages: once one stage acts and sets this, every later stage is
          // skipped.
          bool playeractionchoicemade = false;

          //HEALING WITH PRIORITY OVER ATTACKING
          int heal_prof = players[pl].what_is_spell_prof (14,true);

          // Healing only runs when the player knows spell 14, auto-heal is enabled and the weakest
          // party member is below 80 percent health.
          if ( ! playeractionchoicemade  &  heal_prof > 0  & players[pl].plautomatic_heal == true  && f_scene.calculator.lowest_plhpratio() < 80)
          {
               // The hurt count covers living members below 70 percent and the alarmed count those
               // below 50; targetgroupid keeps the lowest ratio and stays -1 if nobody is hurt.
               int number_hurt = 0;
               int number_alarmed = 0;
               int lowestratio = 100;
               int targetgroupid = -1;
               for (int hpl = 0; hpl < 6; hpl++)
               {
                    int ratio = f_scene.calculator.playerhpratio(hpl);
                    // A member at 0 hp is skipped however low its ratio is, and the strict
                    // less-than keeps the earlier slot on a tie. Example: ratios 60, 45, 90 give
                    // hurt 2, alarmed 1 and target slot 1.
                    if (players[hpl].plhp > 0 && ratio < 70)
                    {
                         number_hurt ++;
                         if( ratio <50 ) {number_alarmed ++;}
                         if(ratio< lowestratio)
                         {
                              targetgroupid = 0+hpl;
                              lowestratio=ratio;
                         }
                    }
               }

               // Spell 47 is cast at the highest level its proficiency allows, and its mana cost
               // is taken from that level.
               int healingaura_profvalue =players[pl].what_is_spell_prof (47,true);
               int healingaura_level = f_scene.spell_ref.max_spelllevel_at_prof(47, healingaura_profvalue);
               int healingaura_mana = f_scene.spell_ref.manacost_by_level (47, healingaura_level);
               int currentmana = players[pl].plsp;

               // The aura wins when more than one member is alarmed or more than two are hurt;
               // currentmana > cost-1 means at least the cost. Example: three members at 60
               // percent trigger the aura.
               if((number_alarmed>1 || number_hurt>2) && healingaura_profvalue>0 && currentmana>(healingaura_mana-1))
               {//healing aura focus
                    playeractionchoicemade = true;
                    // Mana is deducted before the spell runs, and the timer grows by a cost based
                    // on proficiency rather than level.
                    players[pl].plsp = currentmana -healingaura_mana;
                    f_scene.QA_script.execute_healingaura_spell(pl,healingaura_level);
                    f_scene.calculator.fight_playerdata[pl].playertimer = f_scene.calculator.fight_playerdata[pl].playertimer +  f_scene.spell_ref.timecost_for_spellprof_notlevel(47,healingaura_profvalue);
               }
               else if(heal_prof>0)
               {
                    int healspell_level = f_scene.spell_ref.max_spelllevel_at_prof(14, heal_prof);
                    int healspell_mana = f_scene.spell_ref.manacost_by_level (14, healspell_level);

                    if(targetgroupid  > -1 && heal_prof>0 && currentmana>(healspell_mana-1))
                    {
                         playeractionchoicemade = true;
                         players[pl].plsp = currentmana -healspell_mana;
                         f_scene.calculator.spellheal_player_and_showtext_and_updatedisplay(pl, targetgroupid + 0, healspell_level);
                         f_scene.calculator.fight_playerdata[pl].playertimer = f_scene.calculator.fight_playerdata[pl].playertimer +  f_scene.spell_ref.timecost_for_spellprof_notlevel(14,heal_prof);
                         f_scene.Music_mgr.play_spell_sound("blessing");
                    }
               }
          }

          //*** BATTLE COOLDOWN SKILLS
          if (!playeractionchoicemade && players[pl].plautomatic_use_cooldowns == true  )
          {
               // Harden up (20) is tried before tank stance (33), and each is used only while its
               // tracker is below 1; at most one of them fires per turn.
               if (players[pl].what_is_skill_prof (20, true) > 0 && players[pl].what_is_tracker(20) <1)
               {
                    int level = f_scene.skill_ref.max_skilllevel_at_prof (20, players[pl].what_is_skill_prof (20, true));
                    f_scene.QA_script.execute_harden_up_skill(pl,level,true);
                    f_scene.update_fightspelldisplay();
                    playeractionchoicemade = true;
               }
               else if (players[pl].what_is_skill_prof (33, true) > 0 && players[pl].what_is_tracker (33) < 1)
               {
                    int level = f_scene.skill_ref.max_skilllevel_at_prof (33, players[pl].what_is_skill_prof (33, true));
                    f_scene.QA_script.execute_tank_stance_skill(pl,level,true);
                    f_scene.update_fightspelldisplay();
                    playeractionchoicemade = true;
               }

               // When a monster is adjacent, shield bash (26) or skill 27 only loads the scene's
               // targeting fields and records the recharge. They leave playeractionchoicemade
               // false, so a later stage still chooses the action.
               if ( ! playeractionchoicemade && closestdistance == 1)
               {
                    // ***DO SHIELD_BASH

                    if(players[pl].can_I_shield_bash(true,true))
                    {
                         f_scene.targettingtype ="skill";
                         f_scene.targettingnumber=26;
                         f_scene.targettinglevel= f_scene.skill_ref.max_skilllevel_at_prof (26, players[pl].what_is_skill_prof (26, true));
                         f_scene.calculator.record_a_rechargeable_skilluse(pl,26);
                    }
                    else if (players[pl].what_is_skill_prof (27, true) > 0 && players[pl].what_is_tracker (27) < 1)
                    {
                         f_scene.targettingtype ="skill";
                         f_scene.targettingnumber=27;
                         f_scene.targettinglevel= f_scene.skill_ref.max_skilllevel_at_prof (27, players[pl].what_is_skill_prof (27, true));
                          f_scene.calculator.record_a_rechargeable_skilluse(pl,27);
                    }
               }
          } //end of special and cooldown skill range of actions


          // The tactic string is expected as "magicattack#<spell id>"; the part after '#' picks
          // the spell.
          if (!playeractionchoicemade &&  players[pl].plautomatic_main_tactic.Contains("magicattack"))
          {//pick closest as target
               int targetid = f_scene.calculator.closestmonster_ID (pl);

               // A marked target that is still reachable (distance not -1) overrides the closest
               // monster. closestdistance follows it, which also changes the approach check in the
               // weapon stage.
               if(f_scene.marked_target_monid >-1 && f_scene.calculator.distanceto_marked_monster(pl)>-1)
               {//marked target is active - use it
                    targetid = 0 + f_scene.marked_target_monid;
                    closestdistance =f_scene.calculator.distance_pl_to_mon (pl, targetid);
               }

               int pl_indexx = f_scene.calculator.fight_playerdata [pl].posx;
               int pl_indexy = f_scene.calculator.fight_playerdata [pl].posy;
               int tg_indexx = f_scene.calculator.all_monsters [targetid].posx;
               int tg_indexy = f_scene.calculator.all_monsters [targetid].posy;
               // The spell is cast only when the line-of-sight factor toward the chosen target is
               // below 100.
               int fac = f_scene.calculator.calc_lineofsightfactor (pl_indexx, pl_indexy, tg_indexx, tg_indexy, true);

               //check for magicattack line of sight
               if (fac < 100)
               {
                    string[] s = players[pl].plautomatic_main_tactic.Split ('#');
                    int actualspell = -1;
                    // Only ids 11, 12, 15, 19, 34 and 42 are accepted; for these the parse cannot
                    // fail, so the fallback to 15 is only a guard.
                    if (s [1].Equals ("11") || s [1].Equals ("12") || s [1].Equals ("15") || s [1].Equals ("19") || s [1].Equals  ("34") || s [1].Equals  ("42"))
                    {
                         if (!int.TryParse (s [1], out actualspell))
                         {
                              Debug.LogError("unexpected parse error: " +s [1]);
                              actualspell = 15; //fireball
                         }
                    } else
                    {// not one of the usable options - reset them automatically to highest valid option if possible
                         Debug.LogError("invalid spellid for auto attack: " +s [1]);

                         // An invalid id is replaced by whichever of 11, 12 or 15 has the highest
                         // proficiency. Ties favour 11, then 15 over 12. Example: profs 5, 8, 8
                         // give 15.
                         int mymagicmissilepfofile = players[pl].what_is_spell_prof (11, true);
                         int mybolttpfofile = players[pl].what_is_spell_prof (12, true);
                         int myfirebpfofile = players[pl].what_is_spell_prof (15, true);

                         if (mymagicmissilepfofile >=mybolttpfofile)
                         {
                              if (mymagicmissilepfofile >= myfirebpfofile)
                              {
                                   actualspell = 11;
                              } else
                              {
                                   actualspell = 15;
                              }
                         }
                         else if (mybolttpfofile > myfirebpfofile)
                         {
                              actualspell = 12;
                         }
                         else
                         {
                              actualspell = 15;
                         }
                         // The corrected id is written back to the tactic, so later turns skip
                         // this correction.
                         players[pl].plautomatic_main_tactic = "magicattack#" + actualspell;
                    }

                    int mondex = 0 + targetid;
                    int spellprof = players[pl].what_is_spell_prof (actualspell, true);
                    int spelllevel = f_scene.spell_ref.max_spelllevel_at_prof (actualspell, spellprof);
                    int manacost = f_scene.spell_ref.manacost_by_level (actualspell, spelllevel);
                    // The reserve is a percentage of maximum mana, using integer division.
                    // Example: cap 30 with max 250 gives 75, so casting needs at least 75 mana and
                    // the spell cost.
                    int mincap = players[pl].plautomatic_magic_cap * players[pl].plspmax / 100;

                    if (players[pl].plsp >= manacost && players[pl].plsp >= mincap)
                    {
                         playeractionchoicemade = true;

                         // The cast time is charged before the effects are applied.
                         f_scene.calculator.fight_playerdata [pl].playertimer += f_scene.spell_ref.timecost_for_spellprof_notlevel (actualspell, spellprof);
                         // Spells 19 and 34 run through their own execute calls and leave this
                         // default object unchanged, and it is still passed to the kill check
                         // below.
                         damageparametersClass dmpC = new damageparametersClass ();
                         if (actualspell == 11)
                         {
                              dmpC = f_scene.QA_script.specify_damageparameters_for_magicmissile (spelllevel, pl, mondex);
                              f_scene.visualiser.send_projectile (f_scene.calculator.fight_playerdata [pl].posx, f_scene.calculator.fight_playerdata [pl].posy, f_scene.calculator.all_monsters [mondex].posx, f_scene.calculator.all_monsters [mondex].posy, "magicmissile", 0.20f, false);
                              f_scene.Music_mgr.play_spell_sound ("missile");
                              was_a_bolt = true;
                         } else if (actualspell == 12)
                         {
                              dmpC = f_scene.QA_script.specify_damageparameters_for_lightningstrike (spelllevel, pl, mondex);
                              f_scene.visualiser.show_particles_elec_immediate (f_scene.calculator.all_monsters [mondex].posx, f_scene.calculator.all_monsters [mondex].posy);
                              f_scene.Music_mgr.play_lightning_sound ();
                              was_a_bolt = true;
                         } else if (actualspell == 19)
                         {
                              f_scene.QA_script.execute_ignite_spell (pl, spelllevel);
                              was_a_bolt = true;
                         } else if (actualspell == 34)
                         {
                              f_scene.QA_script.execute_magicrupture_spell (pl, spelllevel);
                              was_a_bolt = true;
                         } else if (actualspell == 42)
                         {
                              dmpC = f_scene.QA_script.specify_damageparameters_for_meteor (spelllevel, pl, mondex);
                              f_scene.visualiser.show_particles_smoke_immediate (f_scene.calculator.all_monsters [mondex].posx, f_scene.calculator.all_monsters [mondex].posy);
                              f_scene.visualiser.turn_arena_tile_to_ashes(new Int2(f_scene.calculator.all_monsters [mondex].posx, f_scene.calculator.all_monsters [mondex].posy));
                              f_scene.Music_mgr.play_spell_sound ("explode");
                              was_a_bolt = true;
                         } else
                         {
                              // Any other id ends up as 15 (the hotspot effect); resetting
                              // actualspell keeps the spell-use record on a valid id.
                              if (actualspell != 15)
                              {
                                   Debug.LogError("invalid 'magicattack' spellid: " + actualspell);
                                   actualspell = 15;
                              }
                              dmpC = f_scene.QA_script.specify_damageparameters_for_hotspot (spelllevel, pl, mondex);
                              f_scene.visualiser.show_particles_fire_immediate (f_scene.calculator.all_monsters [mondex].posx, f_scene.calculator.all_monsters [mondex].posy);
                              f_scene.visualiser.turn_arena_tile_to_ashes(new Int2(f_scene.calculator.all_monsters [mondex].posx, f_scene.calculator.all_monsters [mondex].posy));
                              f_scene.Music_mgr.play_spell_sound ("fire");
                              was_a_bolt = true;
                         }
                         // Mana is deducted after the effect calls, and the display is refreshed
                         // so the new value shows.
                         players[pl].plsp = players[pl].plsp - manacost;



                         f_scene.update_playerdisplay (pl);


                         f_scene.calculator.record_spelluse_and_record_potential_gain (pl, actualspell);
                         // Only a predicted kill sets all_dead; the actual monster count is
                         // checked further down.
                         bool killanticipated = f_scene.calculator.nonweapon_damagetomonster_kill_advised (dmpC);
                         if (killanticipated)
                         {
                              all_dead = true;
                         }
                    }
               }
          }

          // A weapon attack is used for the "attack" tactic, and for magic or passive tactics when
          // a monster is within 1 step; this also covers a magic user whose spell was not cast.
          if (!playeractionchoicemade &&  (players[pl].plautomatic_main_tactic.Equals("attack") || (players [pl].plautomatic_main_tactic.Contains("magicattack")    && f_scene.calculator.distancetonextmonster (pl) < 2)    ||   (players [pl].plautomatic_main_tactic.Equals("passive")   && f_scene.calculator.distancetonextmonster (pl) < 2 )           ))
          {//attack (or also option of magicattack with adjacent monster) is player action

               bool need_approach = false;
               bool callinanyway=false;
               // Approach is needed when the nearest (or marked) monster is beyond attackrange.
               if (closestdistance > f_scene.attackrange)
               {
                    need_approach = true;
               } else
               {
                    //*** CHECK WHETHER THE ATTACK RANGE IS A SINGLE ADJACENT TARGET - if so, call the multitarget action NOW!
                    string weaponname2 = players [pl].platwillaction_name;
                    // The current weapon action is looked up by name to read its all_adjacent
                    // flag.
                    int actionid = f_scene.waction_ref.index_of_weaponaction (weaponname2);
                    WeaponactionsReferencer.Weaponactionclass wa = f_scene.waction_ref.weaponactions_data[actionid];

                    // Actions that hit every adjacent monster go through pl_multiattack, but only
                    // when a monster is exactly one step away.
                    if (closestdistance == 1 && wa.all_adjacent == true)
                    {//DO ALL_ADJACENT ACTION
                         playeractionchoicemade = true;
                         f_scene.pl_multiattack (pl);
                    } else
                    { //NOT AN ALL ADJACENT TARGET TYPE - Simply ATTACK A monster we can attack and hit
                         // The candidates are active clickable tiles that target a monster and
                         // whose reaction contains "attack".
                         List<FightSceneManagement.TileClickReaction> myreactions = new List<FightSceneManagement.TileClickReaction>();
                         foreach (KeyValuePair<string,FightSceneManagement.TileClickReaction> kvp in this.f_scene.clickable_tiles)
                         {
                              if (kvp.Value.active == true && kvp.Value.targettype.Equals ("monster") && kvp.Value.reaction.Contains ("attack"))
                              {
                                   myreactions.Add(kvp.Value);
                              }
                         }
                         if (myreactions.Count > 0)
                         {//we could attack something, with one of the range +targetting combinations available to the player

                              int the_target_index  = -1;

                              // Target priority is the marked monster if it is still active, then
                              // the monster that last targeted this player, then a random
                              // candidate. Later matches overwrite earlier ones, so the last match
                              // wins.
                              if(f_scene.marked_target_monid>-1 && f_scene.calculator.active_monsters_and_their_ID.Contains(f_scene.marked_target_monid))
                              {
                                   for(int c = 0; c < myreactions.Count; c ++)
                                   {
                                        if(myreactions[c].targetid ==f_scene.marked_target_monid)
                                        {
                                             the_target_index=c;
                                        }
                                   }
                              }

                              if(the_target_index==-1)
                              {
                                   //if marked target did not get used, see whether we are the recent victim of an enemy action
                                   for(int m =0; m < myreactions.Count; m++)
                                   {
                                        if(myreactions[m].targetid==f_scene.calculator.fight_playerdata[pl].last_monster_target)
                                        {
                                             the_target_index=m;
                                        }
                                   }
                              }

                              if(the_target_index==-1)
                              {
                                   // The integer Range excludes its maximum, giving an index from
                                   // 0 to Count-1.
                                   the_target_index = UnityEngine.Random.Range(0,myreactions.Count);
                              }

                              need_approach = false;
                              callinanyway = true;
                              f_scene.pl_attacks (pl, myreactions[the_target_index].targetid, myreactions[the_target_index].factor, false, true);
                         } else
                         {
                              // Even within attackrange, having no attackable tile falls back to
                              // moving closer.
                              need_approach = true;
                         }
                    }

               }
               if (callinanyway)
               {
                    playeractionchoicemade = true;
               }
               if (need_approach == true && ! playeractionchoicemade)
               {// NEED TO MOVE TOWARD AN ENEMY

                  //closest monster
                  int monsdex = f_scene.calculator.closestmonster_ID (pl);
                  // The approach always heads for the closest monster, not the marked one; a zero
                  // vector means no step is possible.
                  Int2 approachvector = f_scene.calculator.how_to_approach (f_scene.calculator.fight_playerdata [pl].posx, f_scene.calculator.fight_playerdata [pl].posy, f_scene.calculator.all_monsters [monsdex].posx, f_scene.calculator.all_monsters [monsdex].posy, true);
                  if (approachvector.x == 0 && approachvector.y ==0) {//out of reach
                       // playeractionchoicemade stays false here, so later stages and the final
                       // wait still run.
                       f_scene.small_wait_for_player(pl);
                  } else {
                       int spr = players [pl].what_is_skill_prof (22, true);
                       // Sprint (skill 22) is used only if enabled and its tracker is below 1. Its
                       // factor is 35 + 4 per level, so level 5 gives 55.
                       if (spr > 0 && players [pl].what_is_tracker (22) < 1 && players [pl].plautomatic_use_sprint == true) {
                            int level = f_scene.skill_ref.max_skilllevel_at_prof (22, spr);
                            f_scene.sprintfactor = 35 + level * 4;
                            f_scene.calculator.record_a_rechargeable_skilluse (pl, 22);
                            f_scene.calculator.record_skilluse_and_record_potential_gain (pl, 22);
                       }

                       playeractionchoicemade = true;
                       f_scene.execute_playermove_with_timer_sound_sprint(pl,approachvector.x,approachvector.y);
                  }
             }
          }


          // The mana funnel is tried for the "mana funnel" tactic, and for magic tactics whose
          // spell and weapon options both failed.
          if (!playeractionchoicemade    &&  (players [pl].plautomatic_main_tactic.Equals("mana funnel") || players[pl].plautomatic_main_tactic.Contains("magicattack"))    )
          {//no attack action decided - try and find a fitting skill action other than mana funnel (skills usually need more space and are ordered by prof level)

               // ***EXTRA USE MANA FUNNEL WITH PRIORITY (TO USE ITS CHARGED PROGRESS)
               int prof_manafunnel = players[pl].what_is_skill_prof(31,true);
               if(prof_manafunnel >0 && players[pl].what_is_tracker(31) < 1 )
               {
                    // The turn counts as decided as soon as the skill is usable; the marked
                    // monster, if still active, replaces the closest one as the target.
                    playeractionchoicemade = true;
                    {//WE CAN USE THIS
                         int monsdex = f_scene.calculator.closestmonster_ID (pl);
                         if(f_scene.marked_target_monid >-1 && f_scene.calculator.active_monsters_and_their_ID.Contains(f_scene.marked_target_monid))
                         {//chose marked target monster instead of closest
                              monsdex = 0+f_scene.marked_target_monid;
                         }
                         // The timer is charged and the recharge and skill-use progress are
                         // recorded before the damage parameters are built and checked for a kill.
                         f_scene.calculator.increase_playertimer_for_skilluse(pl,31);
                         f_scene.calculator.record_a_rechargeable_skilluse(pl,31);
                         int level = f_scene.skill_ref.max_skilllevel_at_prof(31,prof_manafunnel);
                         f_scene.calculator.record_a_rechargeable_skilluse(pl,31);
                         f_scene.calculator.record_skilluse_and_record_potential_gain(pl,31);
                         damageparametersClass dmpC = f_scene.QA_script.specify_damageparameters_for_mana_funnel(level,pl,monsdex);
                         bool killanticipated = f_scene.calculator.nonweapon_damagetomonster_kill_advised(dmpC);
                         if(killanticipated){all_dead =true;}
                         f_scene.visualiser.show_particles_smoke_immediate(f_scene.calculator.all_monsters[monsdex].posx,f_scene.calculator.all_monsters[monsdex].posy);
                         f_scene.Music_mgr.play_spell_sound("magicdam");
                    }
               }



          }

          // Victory needs both a predicted kill and an empty active-monster list; return skips the
          // wait and the turn hand-off.
          if (all_dead)
          {
               if (f_scene.calculator.active_monsters_and_their_ID.Count == 0) {
                    f_scene.fightoutcome = "victory";
                    f_scene.declare_victory ();
                    return;
               }
          }


          // If no stage acted, the player spends this turn waiting.
          if ( ! playeractionchoicemade )
          {//lazy wait
               f_scene.small_wait_for_player (pl);
          }

          if (f_scene.calculator.active_monsters_and_their_ID.Count > 0)
          {
               // Without a spell effect the next turn starts at once. Otherwise a timer triggers
               // "fightturn" after 0.22 - 0.01 * fightspeedstep seconds, so step 5 waits 0.17 s.
               if ( ! was_a_bolt )
               {
                    f_scene.fightturn();
               }
               else
               {
                    float oneshotwait = 0.22f - 0.01f * f_scene.fightspeedstep;
                    f_scene.waiting_on_timer = true;
                    f_scene.waiting_timertrigger = Time.time + oneshotwait;
                    f_scene.waiting_for_what = "fightturn";
                    f_scene.waiting_for_actor_ID = -1;
               }
          }
          else
          {
               // If the monsters ran out without the early path, victory is declared here unless
               // it is already recorded.
               if (! f_scene.fightoutcome.Equals("victory")){
                    f_scene.fightoutcome = "victory";
                    f_scene.declare_victory ();
                    return;
               }
          }


     }

}
