using UnityEngine;
using System.Collections.Generic;
using SpriteTile;
using UnityEngine.UI;

public partial class FightSceneManagement : ManagersThatResizeStuff {

	/// <summary>
	/// Handler for the WAIT button. It adds time to the acting player's timer and starts the next
	/// fight turn at once.
	/// </summary>
	public void click_on_WAITactionBtn() {
		bool accpt = true; //no other way to compare two bools with ==
		// The non-short-circuit & evaluates both sides. The check on playeracting > -1 stops the
		// code from indexing fight_playerdata with -1 when no player is acting.
		if (accepting_player_input == accpt & playeracting > -1) { //player needs time to settle before starting another action
			// Waiting adds at least 25 ticks. A larger fightspeedstep makes each wait longer, so
			// the turn loop moves forward faster.
			calculator.fight_playerdata [playeracting].playertimer += Mathf.Max (25, fightspeedstep);
			fightturn ();
		} else {
			Debug.LogError ("WAIT button clicked while actions are not allwowed. action player: " + playeracting);
		}
	}

	/// <summary>
	/// Charges a move to player pl's timer, shows sprint graphics or plays a step sound, then moves
	/// the player. sprintfactor is only read here and not reset, so a value set for one sprint
	/// stays in effect for later moves.
	/// </summary>
	public void execute_playermove_with_timer_sound_sprint(int pl, int targetx, int targety ) {
		//add moving time to player's freezetimer, play step sound, or play sprint graphics
		int pl_speed = calculator.calc_real_playerspeed_after_fightspells (pl);
		// The move cost is added on top of the timer the player already has, so an earlier wait or
		// action still counts. The "0 +" copies the value into a local before the timer field is
		// overwritten below.
		int moving_cost = 0 + calculator.fight_playerdata [pl].playertimer;
		if (sprintfactor > 0) { //sprint skill
			// Sprinting charges (100 - sprintfactor) * 100 / speed, so a sprintfactor of 25 at
			// speed 50 costs 75 * 100 / 50 = 150 ticks instead of the 10000 / 50 = 200 of a normal
			// step. Mathf.Max(1, ...) keeps a zero or negative speed from dividing by zero.
			moving_cost += (100 - sprintfactor) * 100 / Mathf.Max (1, pl_speed); //regular waiting at full stem, sprinting custs beyond full stem
			visualiser.show_sprintgraphics (calculator.fight_playerdata [pl].posx, calculator.fight_playerdata [pl].posy, targetx, targety);
		} else { //no sprint skill; regular waiting cost at full stem
			// Without sprint, one step costs 10000 / speed ticks; speed 100 costs 100 and speed 40
			// costs 250.
			moving_cost += 10000 / Mathf.Max (1, pl_speed);
			Music_mgr.play_world_sound ("step");
		}

		// The timer is written back before the move, so any timer checks made by move_player_to
		// already see the new freeze time.
		calculator.fight_playerdata [pl].playertimer = 0 + moving_cost;
		move_player_to(pl, targetx, targety);
	}

	/// <summary>
	/// Instead of running fightturn now, this sets a timer that the frame loop is expected to
	/// check. At fightspeedstep 0 the delay is 0.2 s and it shrinks by 0.01 s per step. At step 20
	/// and above it is zero or negative, so the trigger fires on the next check.
	/// </summary>
	private void delayed_fightturn() {
		float delay = 0.2f - 0.01f * fightspeedstep;
		waiting_on_timer = true;
		waiting_timertrigger = Time.time + delay;
		waiting_for_what = "fightturn";
		// The actor ID -1 marks this wait as a general turn advance and not one tied to a single
		// actor.
		waiting_for_actor_ID = -1;
	}

    /// <summary>
    /// Main click handler for the arena. A click on a tile with an active reaction runs that
    /// reaction. A click anywhere else moves the acting player one step, unless a target or abort
    /// choice is still pending. When input is blocked, the click can only set interruptclicked.
    /// </summary>
    public void click_on_fightarena() {
		if (accepting_player_input) {

			// this only works because main camera has no rotation/translation
			Vector3 mpos = Input.mousePosition;
			Int2 mapcoord;
			// The mouse position is converted straight to map coordinates, which only holds as
			// long as the camera stays as the comment above says.
			Tile.ScreenToMapPosition (new Vector2 (mpos.x, Input.mousePosition.y), out mapcoord);

			TileClickReaction mpointedtile = is_there_a_tileclickreaction (mapcoord.x, mapcoord.y);
			// Only tiles marked with a reaction start an action. Other clicks fall through to the
			// abort check or the step-move below.
			if (mpointedtile.active) {
				if (mpointedtile.reaction.Equals ("marker")) { //black targetting cross
					// Choosing a marker only changes the target. No time is spent, so fightturn is
					// not called.
					set_new_marked_target (mpointedtile.targetid);
					//current turn is ongoing, no need to fight turn
				}
				else if ((mpointedtile.reaction.Equals("attack_los") | mpointedtile.reaction.Equals("attack")) && mpointedtile.targettype.Equals("monster")) {
					//in case of melee it can have all adjacent attribute: a solution to knowing is to check waction_ref for data
					string curplayer_wpaction = players[playeracting].platwillaction_name;
					int widapos = waction_ref.index_of_weaponaction(curplayer_wpaction);
					// index_of_weaponaction's result is used as an index into weaponactions_data
					// without a check, so every player's platwillaction_name must be found in
					// waction_ref.
					WeaponactionsReferencer.Weaponactionclass applicablewaction = waction_ref.weaponactions_data[widapos];


					if(applicablewaction.all_adjacent) { //all adjacent mobs'll be straignt hit now
						
						// Input is turned off before the attack so clicks made while the attack
						// and its effects run cannot start a second action.
						accepting_player_input = false;
						pl_multiattack(playeracting);
					}
					else { //just one monster is being attacked
						accepting_player_input = false;
						pl_attacks (playeracting, mpointedtile.targetid,mpointedtile.factor,false, true);
					}
				}
				else if ((mpointedtile.reaction.Equals("shield bash") | mpointedtile.reaction.Equals("shoulder bash")) && mpointedtile.targettype.Equals("monster")) {
					//could just propagate it all with targettinglevel
					if(mpointedtile.reaction.Equals("shield bash")) {
						// The bash reactions set the targetting fields to skill 26 or 27 at the
						// highest level allowed by the player's proficiency. After that they use
						// the same attack path as a normal weapon click.
						targettingtype = "skill";
						targettingnumber = 26; //convenient to fit in a big number scheme, i know
						targettinglevel = skill_ref.max_skilllevel_at_prof(26,players[playeracting].what_is_skill_prof(26, true));
					}
					else if(mpointedtile.reaction.Equals("shoulder bash")) {
						targettingtype = "skill";
						targettingnumber = 27; //convenient to fit in a big number scheme, i know
						targettinglevel = skill_ref.max_skilllevel_at_prof(27,players[playeracting].what_is_skill_prof(27, true));
					}
					

					string curplayer_wpaction = players[playeracting].platwillaction_name;
					int widapos = waction_ref.index_of_weaponaction(curplayer_wpaction);
					WeaponactionsReferencer.Weaponactionclass applicablewaction = waction_ref.weaponactions_data[widapos];

					if(applicablewaction.all_adjacent) { //all adjacent mobs'll be straignt hit now
						accepting_player_input = false;
						pl_multiattack(playeracting);
					}
					else {
						accepting_player_input = false;
						pl_attacks (playeracting,mpointedtile.targetid,mpointedtile.factor,false, true);
					}
				}
				else if (mpointedtile.reaction.Equals("exorcise") && mpointedtile.targettype.Equals("monster")) {

					//PARAMETER &
					bool monsterkilled = false;
					accepting_player_input = false;

					// = THE SPELL EFFECT
					//		calculate params
					damageparametersClass attackparams = QA_script.specify_damageparameters_for_exorcise (aborting_level, playeraborting, mpointedtile.targetid);
					//		play animation and sound
					visualiser.show_particles_holycross (calculator.all_monsters [mpointedtile.targetid].posx, calculator.all_monsters [mpointedtile.targetid].posy);
					Music_mgr.play_spell_sound ("blessing");
					//		apply effect
					calculator.record_skilluse_and_record_potential_gain (playeraborting, aborting_skillspellnumber);
					bool monsterkill = calculator.nonweapon_damagetomonster_kill_advised(attackparams);
					if(monsterkill) {
						monsterkilled = true;
					}

					// = CONTINUATION
					if(monsterkilled) {
						// Victory is checked only after a kill. It returns before
						// delayed_fightturn so that no further turn is scheduled after the fight
						// has ended.
						if (calculator.active_monsters_and_their_ID.Count <= 0) { //victory
							fightoutcome = "victory";
							declare_victory();
							return; //victory interrupts the remaining code, and all further fightturn activity
						}
		 			}
		 			delayed_fightturn ();
				}
				else if ((mpointedtile.reaction.Equals ("abortable_los") | mpointedtile.reaction.Equals("abortable")) && mpointedtile.targettype.Equals ("monster")) {
					//PARAMETERS
					bool proceedwithfightturn = false;
					bool skillupdated = false;

					// = THE SPELL EFFECT
					//	- calculate parameters
					//	- apply data to char. script
					//	- trigger coroutines for present animations if any
					if (aborting_type.Equals ("spell")) {
						// Each supported spell follows the same order: work out the damage
						// parameters, show the effect and play the sound, record the use, then
						// apply damage. The damage call reports whether the hit was a kill.
						if (aborting_skillspellnumber == 9) { //poison dart
							//PARAMETER
							accepting_player_input = false;

							//calculate
							damageparametersClass attackparams = QA_script.specify_damageparameters_for_poisondart (aborting_level, playeraborting, mpointedtile.targetid);
							//animate
							visualiser.send_projectile (calculator.fight_playerdata [playeraborting].posx, calculator.fight_playerdata [playeraborting].posy,
								calculator.all_monsters [mpointedtile.targetid].posx, calculator.all_monsters [mpointedtile.targetid].posy, "poisondart", 0.25f, false); //0.25f speed at fightspeedstep 0		
							// The projectile speed values are given for fightspeedstep 0. The
							// delayed fightturn below makes up for the projectile's flight time.
							Music_mgr.play_spell_sound ("bowhit");
							//apply
							calculator.record_spelluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);
							skillupdated = true;
							bool monsterkill = calculator.nonweapon_damagetomonster_kill_advised(attackparams);
							if(monsterkill){
								proceedwithfightturn = true;
							}
						} else if (aborting_skillspellnumber == 11) { //missile
							//PARAMETER
							accepting_player_input = false;

							//calculate
							damageparametersClass attackparams = QA_script.specify_damageparameters_for_magicmissile (aborting_level, playeraborting, mpointedtile.targetid);
							//animate
							visualiser.send_projectile (calculator.fight_playerdata [playeraborting].posx, calculator.fight_playerdata [playeraborting].posy,
								calculator.all_monsters [mpointedtile.targetid].posx, calculator.all_monsters [mpointedtile.targetid].posy, "magicmissile", 0.2f, false); //0.2f speed at fightspeedstep 0
							Music_mgr.play_spell_sound ("missile");
							//apply
							calculator.record_spelluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);
							skillupdated = true;
							bool monsterkill = calculator.nonweapon_damagetomonster_kill_advised(attackparams); 
							if(monsterkill){
								proceedwithfightturn = true;
							}
						} else if (aborting_skillspellnumber == 12) { //lightning strike
							//PARAMETER
							accepting_player_input = false;

							//calculate
							damageparametersClass attackparams = QA_script.specify_damageparameters_for_lightningstrike (aborting_level, playeraborting, mpointedtile.targetid);
							//animate
							visualiser.show_particles_elec_immediate (calculator.all_monsters [mpointedtile.targetid].posx, calculator.all_monsters [mpointedtile.targetid].posy);
							Music_mgr.play_lightning_sound ();
							//apply
							calculator.record_spelluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);
							skillupdated = true;
							bool monsterkill = calculator.nonweapon_damagetomonster_kill_advised(attackparams); 
							if(monsterkill){
								proceedwithfightturn = true;
							}
						} else if (aborting_skillspellnumber == 15) { //hot spot
							//PARAMETER
							accepting_player_input = false;

							//calculate
							damageparametersClass attackparams = QA_script.specify_damageparameters_for_hotspot (aborting_level, playeraborting, mpointedtile.targetid);
							//modify arena for effects
							visualiser.show_particles_fire_immediate(calculator.all_monsters [mpointedtile.targetid].posx,  calculator.all_monsters [mpointedtile.targetid].posy);
							// Fire-based spells also leave an ash tile on the arena where the
							// target stood.
							visualiser.turn_arena_tile_to_ashes(new Int2(calculator.all_monsters [mpointedtile.targetid].posx,  calculator.all_monsters [mpointedtile.targetid].posy));
							Music_mgr.play_spell_sound ("fire");
							//apply effect
							calculator.record_spelluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);
							skillupdated = true;
							bool monsterkill = calculator.nonweapon_damagetomonster_kill_advised(attackparams); 
							if(monsterkill){
								proceedwithfightturn = true;
							}
						} else if (aborting_skillspellnumber == 22) { //holy plasma
							//PARAMETER
							accepting_player_input = false;

							//calculate
							//create the fightspell on the target
							calculator.active_fightspells.Add (QA_script.specify_fightspell_from_holyplasma_spell (mpointedtile.targetid, aborting_level));
							update_fightspelldisplay ();

							//no physical effect
							string msg = players[playeraborting].playername + " splashes " +  calculator.all_monsters [mpointedtile.targetid].mc.sentencename + " with some holy plasma.";
							show_message_short_retainer (msg);
							Music_mgr.play_spell_sound ("splash");
							calculator.record_spelluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);

						}	else if (aborting_skillspellnumber == 42) { //meteor
							//PARAMETER
							accepting_player_input = false;

							//calculate
							damageparametersClass attackparams = QA_script.specify_damageparameters_for_meteor (aborting_level, playeraborting, mpointedtile.targetid);
							//modify arena for effects
							visualiser.show_particles_smoke_immediate(calculator.all_monsters [mpointedtile.targetid].posx,  calculator.all_monsters [mpointedtile.targetid].posy);
							visualiser.turn_arena_tile_to_ashes(new Int2(calculator.all_monsters [mpointedtile.targetid].posx,  calculator.all_monsters [mpointedtile.targetid].posy));
							Music_mgr.play_spell_sound ("explode");
							//apply effect
							calculator.record_spelluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);
							skillupdated = true;
							bool monsterkill = calculator.nonweapon_damagetomonster_kill_advised(attackparams); 
							if(monsterkill){
								proceedwithfightturn = true;
							}
						} else {
							// For a spell number that is not handled, skillupdated stays false, so
							// the turn moves on immediately and nothing is recorded as used.
							Debug.Log ("unsupported spell targetting for spellid: " + aborting_skillspellnumber);
						}
						// = CONTINUATION
						if(proceedwithfightturn) {
							if(calculator.active_monsters_and_their_ID.Count <= 0) { //victory
								fightoutcome = "victory";
								declare_victory();
								return; //victory interrupts the remaining code, and all further fightturn activity
							}
		 				}
					}
					else if (aborting_type.Equals ("cooldown")) {
						if (aborting_skillspellnumber == 31) { //mana drain
							//PARAMETER
							accepting_player_input = false;

							//calculate
							damageparametersClass attackparams = QA_script.specify_damageparameters_for_mana_funnel (aborting_level, playeraborting, mpointedtile.targetid);
							//animate
							visualiser.show_particles_smoke_immediate (calculator.all_monsters [mpointedtile.targetid].posx,  calculator.all_monsters [mpointedtile.targetid].posy);
							Music_mgr.play_spell_sound("magicdam");
							//apply
							calculator.record_skilluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);
							skillupdated = true;
							bool monsterkill = calculator.nonweapon_damagetomonster_kill_advised(attackparams); 
							if(monsterkill){
								proceedwithfightturn = true;
							}
						} else {
							Debug.Log ("unsupported spell targetting for spellid: " + aborting_skillspellnumber);
						}
						// = CONTINUATION
						if(proceedwithfightturn) {
							if(calculator.active_monsters_and_their_ID.Count <= 0) { //victory
								fightoutcome = "victory";
								declare_victory();
								return; //victory interrupts the remaining code, and all further fightturn activity
							}
		 				}
					}
					else if (aborting_type.Equals ("daily")) {
					} else {
						Debug.LogError("unsupported aborting_type (not spell, daily, cooldown): " + aborting_type);
					}

					// Once an effect has been applied, the turn goes through the short delay so
					// that animations and projectiles can play. Without an effect the turn moves
					// on immediately.
					if (!skillupdated) {
						fightturn (); //2020-04-05 if the skill did not have an action (e.g. could not locate monster), we proceed with the timers immediately. no requirement for the EXactly to register the actual effect.
					} else {
						delayed_fightturn (); //to give two types of treatment to monsterkill: right here or in coroutine. also to compensate projectilespeed.
					}
				}
				else if ((mpointedtile.reaction.Equals ("abortable_los") | mpointedtile.reaction.Equals("abortable")) && mpointedtile.targettype.Equals ("player")) { //PLAYER
					//PARAMETERS
					bool skillupdated = false;

					// = THE SPELL EFFECT
					if (aborting_type.Equals ("spell")) {
						//initializing immutable variables from different scopes
						int calcparam_targetplayer = 0 + mpointedtile.targetid;
						int calcparam_casterlevel = 0 + aborting_level;
						int calcparam_castedskillID = 0 + aborting_skillspellnumber;

						// The spell use is recorded before the switch, so it is also recorded for
						// a spell id that reaches the default case.
						calculator.record_spelluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);

						// None of these player-target cases set skillupdated, so each one is
						// followed by an immediate fightturn and not the delayed one.
						switch (calcparam_castedskillID) {
						case 1: //resevil
							//PARAMETER
							accepting_player_input = false;


							//apply
							calculator.active_fightspells.Add (QA_script.specify_fightspell_from_resevil_spell(playeraborting, calcparam_targetplayer, calcparam_casterlevel));
							update_fightspelldisplay ();

							//physicalise
							string msg1 = players[playeraborting].playername + " boosts " +  players[calcparam_targetplayer].playername + "'s resistance against evil and life draining attacks.";
							show_message_short_retainer (msg1);
							Music_mgr.play_spell_sound ("blessing");

							break;
						case 2: //resfire
							//PARAMETER
							accepting_player_input = false;

							//apply
							calculator.active_fightspells.Add ( QA_script.specify_fightspell_from_resfire_spell(playeraborting, calcparam_targetplayer , calcparam_casterlevel));
							update_fightspelldisplay ();

							//physicalise
							string msg2 = players[playeraborting].playername + " boosts the fire resistance of " +  players[calcparam_targetplayer].playername + ".";
							show_message_short_retainer (msg2);
							Music_mgr.play_spell_sound ("blessing");

							break;
						case 3: //rescold
							//PARAMETER
							accepting_player_input = false;

							//apply
							calculator.active_fightspells.Add ( QA_script.specify_fightspell_from_rescold_spell(playeraborting, calcparam_targetplayer , calcparam_casterlevel));
							update_fightspelldisplay ();

							//physicalise
							string msg3 = players[playeraborting].playername + " boosts the cold resistance of " +  players[calcparam_targetplayer].playername + ".";
							show_message_short_retainer (msg3);
							Music_mgr.play_spell_sound ("blessing");

							break;
						case 4: //respoison
							//PARAMETER
							accepting_player_input = false;

							//apply
							calculator.active_fightspells.Add ( QA_script.specify_fightspell_from_respoison_spell(playeraborting, calcparam_targetplayer, calcparam_casterlevel));
							update_fightspelldisplay ();

							//physicalise
							string msg4 = players[playeraborting].playername + " boosts the poison resistance of " +  players[calcparam_targetplayer].playername + ".";
							show_message_short_retainer (msg4);
							Music_mgr.play_spell_sound ("blessing");

							break;
						case 5: //resmagic
							//PARAMETER
							accepting_player_input = false;

							//apply
							calculator.active_fightspells.Add ( QA_script.specify_fightspell_from_resmagic_spell(playeraborting, calcparam_targetplayer, calcparam_casterlevel));
							update_fightspelldisplay ();

							//physicalise
							string msg5 = players[playeraborting].playername + " boosts the magic resistance of " + players[calcparam_targetplayer].playername + ".";
							show_message_short_retainer (msg5);
							Music_mgr.play_spell_sound ("blessing");

							break;
						case 6: //reselec
							//PARAMETER
							accepting_player_input = false;

							//apply
							calculator.active_fightspells.Add ( QA_script.specify_fightspell_from_reselec_spell(playeraborting, calcparam_targetplayer, calcparam_casterlevel));
							update_fightspelldisplay ();

							//physicalise
							string msg6 = players[playeraborting].playername + " boosts the lightning resistance of " +  players[calcparam_targetplayer].playername + ".";
							show_message_short_retainer (msg6);
							Music_mgr.play_spell_sound ("blessing");

							break;
						case 7: //salutaris 
							//PARAMETER
							accepting_player_input = false;

							//apply
							calculator.active_fightspells.Add ( QA_script.specify_fightspell_from_ACboost_spell(playeraborting, calcparam_targetplayer, calcparam_casterlevel));
							update_fightspelldisplay ();

							//physicalise
							string msg7 = players[playeraborting].playername + " boosts the armor of " + players[calcparam_targetplayer].playername + ".";
							show_message_short_retainer (msg7);
							Music_mgr.play_spell_sound ("blessing");

							break;
						case 14: //heal (paladin only). applicable stat: playerclass SIZ
							//PARAMETER
							accepting_player_input = false;

							//apply
							calculator.spellheal_player_and_showtext_and_updatedisplay(playeraborting, calcparam_targetplayer, calcparam_casterlevel);

							//physicalise
							string msg14 = players[playeraborting].playername + " magically heals " + players[calcparam_targetplayer].playername + ".";
							show_message_short_retainer (msg14);
							Music_mgr.play_spell_sound ("blessing");

							break;
						case 17: //greater speed (temp.)
							//PARAMETER
							accepting_player_input = false;

							//apply
							calculator.active_fightspells.Add ( QA_script.specify_fightspell_from_haste_spell(playeraborting, calcparam_targetplayer, calcparam_casterlevel));
							update_fightspelldisplay ();

							//physicalise
							string msg17 = players[playeraborting].playername + " boosts the speed of " + players[calcparam_targetplayer].playername + ".";
							show_message_short_retainer (msg17);
							Music_mgr.play_spell_sound ("blessing");

							break;
						default:
							Debug.LogError ("spell " + calcparam_castedskillID + " not expected in abortable tilereaction click");
							break;
						}
					}
					else if (aborting_type.Equals ("cooldown")) {
					}
					else if (aborting_type.Equals ("daily")) {
						//initializing immutable variables from different scopes
						int calcparam_targetplayer = 0 + mpointedtile.targetid;
						int calcparam_casterlevel = 0 + aborting_level;
						int calcparam_castedskillID = 0 + aborting_skillspellnumber;
						// Here too the skill use is recorded before the switch, so an unexpected
						// skill id is still recorded.
						calculator.record_skilluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);

							switch (calcparam_castedskillID) {
								case 28: //healing hands

									//PARAMETER
									accepting_player_input = false;

									//fx
									QA_script.execute_healinghand_skill(playeraborting,calcparam_targetplayer, calcparam_casterlevel);

									//physicalise
									string msg14 = players[playeraborting].playername + " uses his healing powers on " + players[calcparam_targetplayer].playername + ".";
									show_message_short_retainer (msg14);
									Music_mgr.play_spell_sound("blessing");

									break;
								default:
									Debug.LogError ("skill " + calcparam_castedskillID + " not expected in abortable tilereaction click");
									break;
							 }
					} else {
						Debug.LogError("unsupported aborting_type (not spell, daily, cooldown): " + aborting_type);
					}

					if (!skillupdated) {
						fightturn (); //2020-04-05 if the skill did not have an action (e.g. could not locate monster), we proceed with the timers immediately. no requirement for the EXactly to register the actual effect.
					} else {
						delayed_fightturn (); //to give two types of treatment to monsterkill: right here or in coroutine. also to compensate projectilespeed.
					}
				}
				else if (mpointedtile.reaction.Equals ("areaattack")) {
					//PARAMETERS
					bool skillupdated = false;
					bool monsterkillwarranted = false;

					// = THE SPELL EFFECT

					if (aborting_type.Equals ("spell")) {
						if (aborting_skillspellnumber == 8) { //frostball
							//PARAMETER
							accepting_player_input = false;
							// The ball spells are resolved against the clicked tile (mapcoord) and
							// not against a target id. The create call reports whether any monster
							// was killed.
							monsterkillwarranted = QA_script.create_frostball_fom_player (playeraborting, mapcoord, aborting_level);
							Music_mgr.play_spell_sound ("freeze");

							//apply
							calculator.record_spelluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);
							skillupdated = true;

							// The Manhattan distance from caster to tile sets the projectile
							// speed; for example, a tile 3 away gives 0.15 + 0.03 = 0.18.
							int distancetotile = Mathf.Abs (calculator.fight_playerdata [playeraborting].posx - mapcoord.x) + Mathf.Abs (calculator.fight_playerdata [playeraborting].posy - mapcoord.y);
							visualiser.send_projectile (calculator.fight_playerdata [playeraborting].posx, calculator.fight_playerdata [playeraborting].posy,
								mapcoord.x, mapcoord.y, "cold", 0.15f + 0.01f * distancetotile, true); //from 0.15f (dist 0) to 0.2f (dist 5)
							show_message_short_retainer (string.Empty + players [playeraborting].playername + " hurls a frost ball.");
						} else if (aborting_skillspellnumber == 16) { //fireball
							//PARAMETER
							accepting_player_input = false;
							monsterkillwarranted = QA_script.create_fireball_fom_player (playeraborting, mapcoord, aborting_level);
							Music_mgr.play_spell_sound ("fire");

							//apply
							calculator.record_spelluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);
							skillupdated = true;

							int distancetotile = Mathf.Abs (calculator.fight_playerdata [playeraborting].posx - mapcoord.x) + Mathf.Abs (calculator.fight_playerdata [playeraborting].posy - mapcoord.y);
							visualiser.send_projectile (calculator.fight_playerdata [playeraborting].posx, calculator.fight_playerdata [playeraborting].posy,
								mapcoord.x, mapcoord.y, "fire", 0.15f + 0.01f * distancetotile, true); //from 0.15f (dist 0) to 0.2f (dist 5)
							show_message_short_retainer (string.Empty + players [playeraborting].playername + " hurls a fire ball.");
						} else if (aborting_skillspellnumber == 38) { //arc lightning (bolt ball)
							//PARAMETER
							accepting_player_input = false;
							monsterkillwarranted = QA_script.create_lightningball_fom_player (playeraborting, mapcoord, aborting_level);
							Music_mgr.play_spell_sound ("lightning");

							//apply
							calculator.record_spelluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);
							skillupdated = true;

							int distancetotile = Mathf.Abs (calculator.fight_playerdata [playeraborting].posx - mapcoord.x) + Mathf.Abs (calculator.fight_playerdata [playeraborting].posy - mapcoord.y);
							visualiser.send_projectile (calculator.fight_playerdata [playeraborting].posx, calculator.fight_playerdata [playeraborting].posy,
								mapcoord.x, mapcoord.y, "lightning", 0.15f + 0.01f * distancetotile, true); //from 0.15f (dist 0) to 0.2f (dist 5)
							show_message_short_retainer (string.Empty + players [playeraborting].playername + " hurls a sphere that explodes into lightning strikes."); //balls
						}
						// = CONTINUATION
						if(monsterkillwarranted) {
							if(calculator.active_monsters_and_their_ID.Count <= 0) { //victory
								fightoutcome = "victory";
								declare_victory();
								return; //victory interrupts the remaining code, and all further fightturn activity
							}
		 				}
					}

					else if (aborting_type.Equals ("cooldown")) {
					}

					else if (aborting_type.Equals ("daily")) {
					} else {
						Debug.LogError("unsupported aborting_type (not spell, daily, cooldown): " + aborting_type);
					}

					if (!skillupdated) {
						fightturn (); //2020-04-05 if the skill did not have an action (e.g. could not locate monster), we proceed with the timers immediately. no requirement for the EXactly to register the actual effect.
					} else {
						delayed_fightturn (); //to give two types of treatment to monsterkill: right here or in coroutine. also to compensate projectilespeed.
					}
				}
				else if (mpointedtile.reaction.Equals ("teleport")) {
					//PARAMETERS
					bool skillupdated = false;
					bool monsterkillwarranted = false; //in case level gets cleared by a slowattack

					// = THE SPELL EFFECT
					if (aborting_type.Equals ("spell")) {
						Debug.LogError ("unsupported SPELL TELEPORT reaction, skillid: " + aborting_skillspellnumber);
					}
					else if (aborting_type.Equals ("cooldown")) {
						if (aborting_skillspellnumber == 22) { //agility
							//PARAMETER
							//data on the spell
							accepting_player_input = false;
							// The agility sprint factor is 20 + 5 per level; level 2 gives 30, so
							// the move costs 70 * 100 / speed.
							sprintfactor = 20 + aborting_level * 5;

							//apply
							calculator.record_skilluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);
							skillupdated = true;
							execute_playermove_with_timer_sound_sprint (playeraborting, mapcoord.x, mapcoord.y);
						}else {
							Debug.LogError ("unsupported cooldown TELEPORT reaction, skillid: " + aborting_skillspellnumber);
						}
					}
					else if (aborting_type.Equals ("daily")) {
						// The daily teleport moves the player directly with move_player_to, so
						// unlike the agility sprint it adds no move cost to the timer.
						if (aborting_skillspellnumber == 14) { //teleport daily spell, collusion
							//PARAMETER
							accepting_player_input = false;

							//apply
							Music_mgr.play_spell_sound ("teleport");
							calculator.record_skilluse_and_record_potential_gain(playeraborting, aborting_skillspellnumber);
							skillupdated = true;
							move_player_to (playeraborting,mapcoord.x,mapcoord.y);
							show_message_short_retainer (string.Empty + players [playeraborting].playername + " emerges out of the shadows!");
						} else {
							Debug.LogError ("unsupported daily TELEPORT reaction, skillid: " + aborting_skillspellnumber);
						}
					} else {
						Debug.LogError("unsupported aborting_type (not spell, daily, cooldown): " + aborting_type);
					}

					// = CONTINUATION
					if(monsterkillwarranted) { //crit hit kills mobs in a slow attack
						if(calculator.active_monsters_and_their_ID.Count <= 0) { //victory
							fightoutcome = "victory";
							declare_victory();
							return; //victory interrupts the remaining code, and all further fightturn activity
						}
		 			}

					if (!skillupdated) {
						fightturn ();//2020-04-05 if the skill did not have an action (e.g. could not locate monster), we proceed with the timers immediately. no requirement for the EXactly to register the actual effect.
					} else {
						delayed_fightturn (); //to give two types of treatment to monsterkill: right here or in coroutine. also to compensate projectilespeed.
					}
				}
				else {
					Debug.LogError("could not react to tileclickreaction with this reaction: " 	+ mpointedtile.reaction + " and this targettype: " + mpointedtile.targettype);
				}
			} else if (abortbutton_showing) {
				Debug.Log ("not reacting to arena click because you should select target OR abort btn");
			} else {
				// one step towards the clicked tile, along the axis with the larger distance
				if (!(calculator.fight_playerdata [playeracting].posx == mapcoord.x & calculator.fight_playerdata [playeracting].posy == mapcoord.y)) {
					// Only one axis changes: the one with the larger distance. A tie is broken at
					// random with a 50% chance, so a diagonal target is reached in zigzag steps.
					int ChoosenStepX = 0 + calculator.fight_playerdata [playeracting].posx;
					int ChoosenStepY = 0 + calculator.fight_playerdata [playeracting].posy;

					int distancex = mapcoord.x - calculator.fight_playerdata [playeracting].posx;
					int distancexabs = Mathf.Abs (distancex);
					int distancey = mapcoord.y - calculator.fight_playerdata [playeracting].posy;
					int distanceyabs = Mathf.Abs (distancey);

					// The & and | here do not short-circuit, so Random.Range is called on every
					// click. It only changes the result when both distances are equal.
					if (distancexabs > distanceyabs | (distancexabs == distanceyabs && Random.Range(0,100)<50) ) { //priority is distance, or if equal distance then random chance
						if (distancexabs > 0) {
							// Dividing the distance by its absolute value gives -1 or +1, so the
							// step is always a single tile in the target's direction.
							ChoosenStepX += distancex / distancexabs;
						}

					} else {
						if (distanceyabs > 0) {
							ChoosenStepY += distancey / distanceyabs;
						}
					}

					// If the chosen tile is blocked, nothing happens: no time is spent, and the
					// other axis is not tried.
					if (calculator.fight_movement_possible (ChoosenStepX, ChoosenStepY)) {
						execute_playermove_with_timer_sound_sprint(playeracting, ChoosenStepX, ChoosenStepY );
						fightturn();
					}
				}
			}
		} else {
			// (!accepting_player_input) so the player is busy with actions... unless on auto mode
			if(calculator.count_playersnot_onauto() == 0) { //see gameontimeout
				interruptclicked = true;
			}
		}
	}

	/// <summary>
	/// Attacks every monster at distance exactly 1 from player pl. The list of targets is built
	/// first, because kills made during the attacks can change active_monsters_and_their_ID.
	/// </summary>
	public void pl_multiattack(int pl) {
		List<int> monstersinaoeattack = new List<int>();
		for (int i=0; i < calculator.active_monsters_and_their_ID.Count; i++) {
			int mid = calculator.active_monsters_and_their_ID [i];
			if (calculator.precicedistance_monster_to_player(mid, pl) == 1) { //adjacent
				monstersinaoeattack.Add (mid);
			}
		}

		for (int i=0; i < monstersinaoeattack.Count; i++) {
			// Only the first attack gets true as the last argument, so whatever that flag controls
			// happens once per multi-attack and not once per monster.
			pl_attacks (pl, monstersinaoeattack [i], 0, true , (i==0)); //forcehit on, because it will apply to all monsters at whom the attack aims. so even forced miss is a chance to hit.
		}

		// If no monsters are left after all the attacks, the fight ends in victory and no further
		// turn runs.
		if (calculator.active_monsters_and_their_ID.Count > 0) { //all attacks applied, OR interrupted in attack proceris if no monsters left, so HERE we skip proceding with the fightturn
			fightturn ();
		} else {
			fightoutcome = "victory";
			declare_victory ();
			return; //victory interrupts the remaining code, and all further fightturn activity
		}
	}
}
