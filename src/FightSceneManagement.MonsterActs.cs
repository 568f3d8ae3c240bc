/*
 * Runs one monster's turn in a tile-based fight and then hands control back to the fight loop. The
 * monster either flees, because of low health or a boss rule, or picks one action at random from
 * those its current situation allows. Every path adds time to the monster's monstertimer, which
 * spaces out when it acts again. Each action type then resolves its own movement, hit roll,
 * damage, spell effects, visuals, sound and message text. Most rules and calculations live on the
 * shared calculator object, and this code strings them together in order.
 */
using UnityEngine;
using System.Collections.Generic;
using SpriteTile;


public partial class FightSceneManagement : ManagersThatResizeStuff {






	/// <summary>
	/// Plays the full turn of the monster stored at index monacter in calculator.all_monsters. It
	/// always ends by calling fightturn(), declare_victory() or declare_loss(), so each monster
	/// turn either continues the fight or ends it.
	/// </summary>
	private void mon_acts(int monacter) {
		bool debug = true;
		
		// mcr is read for the flee checks and the early values only. Later code reaches the same
		// monster again through calculator.all_monsters[monacter].
		fightmonsterclass mcr = calculator.all_monsters[monacter];
		
		// Health as a whole percentage, using integer division. For example, hp 30 of hpmax 120
		// gives 25. hpmax is floored at 1 so the division can never be by zero.
		int mon_hp = 0 + mcr.hp;
		int mon_hp_max = Mathf.Max(1,mcr.hpmax);
		int mon_percent_hp = mon_hp * 100 / mon_hp_max;
		
		// Two flee thresholds in health percent. Below the critical one the monster always flees.
		// Between the critical one and the appreciable one it flees only if it passes a
		// flee_chance roll.
		int mon_flee_hp_critical = 0 + mcr.mc.flee_hpcrit;
		int mon_flee_hp_appreciable = 0 + mcr.mc.flee_considered_at_hp_percent;
		
		// Effective speed after active fight spells. Every time cost below is divided by this
		// value, which is floored at 1.
		int mon_speed = calculator.calc_real_monsterspeed_after_fightspells(monacter);
		
		// Action 0 in the monster's list sets the base time for flee steps. The code reads it
		// without checking the count, so every monster type needs at least one action.
		monsteraction mon_basic_action = mcr.mc.actions[0];
		
		// Time for one basic step, varied by a roll of 95 to 105 percent (Random.Range with ints
		// excludes the top). For example, timecost 100 at speed 100 gives 95 to 105. At speed 200
		// it gives 47 to 52. The result is never below 1.
		int basic_action_time = Mathf.Max(1,(mon_basic_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
		
		// Example with appreciable 40, critical 10 and flee_chance 30: at 25% health the monster
		// flees on a roll of 0 to 29. At 5% health it always flees. At 50% health it never flees
		// for health reasons.
		bool should_flee = false;
		if (mon_percent_hp < mon_flee_hp_appreciable) {
			if (mon_percent_hp < mon_flee_hp_critical) {
				should_flee = true;
			}
			else {
				int chance_to_flee = 0 + mcr.mc.flee_chance;
				if (UnityEngine.Random.Range(0,100) < chance_to_flee) {
					should_flee = true;
				}
			}
		}
		
		
		
		// Once any boss has spawned and the kill count has reached the spawn count, every
		// remaining monster flees whatever its health. This check overrides the health result
		// above.
		if (bossmonstersspawned > 0 & bossmonsterskilled+1 > bossmonstersspawned) {
			should_flee = true;
		}
		
		
		
		// A fleeing monster either leaves the arena, if it already stands on a border row or
		// column, or steps one tile toward the outside and keeps going on later turns.
		if (should_flee) {
			int i_am_at_x = 0 + mcr.posx;
			int i_am_at_y = 0 + mcr.posy;
			
			int advisable_directionnumber = -1;
			
			// The border test treats 1 and arenasize_x or arenasize_y as the outermost coordinates
			// in each axis.
			if ( (i_am_at_x == arenasize_x) | (i_am_at_x == 1) | (i_am_at_y == 1) | (i_am_at_y == arenasize_y)) {
				string hideousfleemessage = "" + mcr.mc.bigsentencename + " flees from the battle.";
				show_message_short_retainer(hideousfleemessage);
				// Health is set to 0 and the kill credit is cleared before removal, so the monster
				// leaves the fight as gone without the flee counting as a player kill.
				mcr.hp = 0;
				calculator.all_monsters[monacter].last_player_to_hurt_him = -1; // because the monster fleeing does not mean the player has killed him, he has exploratively fled :)
				calculator.remove_monster(monacter, false);
			}
			else {
				// Distance in tiles to each of the four borders. These values are compared to pick
				// the passable step that heads toward a near border.
				int moving_right_is_toward_far_border_x = arenasize_x - i_am_at_x;				
				int moving_down_is_toward_far_border_y = arenasize_y - i_am_at_y;
				
				int moving_left_is_toward_new_border_x = i_am_at_x - 1;
				int moving_up_is_toward_new_border_y = i_am_at_y - 1;
				
				// Starts high so that the first passable direction found always becomes the
				// choice. Only the rightward check writes a distance into it.
				int border_thats_closest = 30;
				
				// Directions are checked in the order right, down, up, left. Numbering is 0 right,
				// 1 down, 2 left, 3 up, which the switch below turns into coordinate changes.
				if (calculator.fight_movement_possible(i_am_at_x+1,i_am_at_y)) {
					advisable_directionnumber = 0;
					border_thats_closest = 0 + moving_right_is_toward_far_border_x;
				}
				
				if (calculator.fight_movement_possible(i_am_at_x,i_am_at_y+1)) {
					if (advisable_directionnumber == -1 || moving_down_is_toward_far_border_y < border_thats_closest) {
						advisable_directionnumber = 1;					
					}
				}
				
				if (calculator.fight_movement_possible(i_am_at_x,i_am_at_y-1)) {
					if (advisable_directionnumber == -1 || moving_up_is_toward_new_border_y < border_thats_closest) {
						advisable_directionnumber = 3;					
					}
				}
				
				if (calculator.fight_movement_possible(i_am_at_x-1,i_am_at_y)) {
					if (advisable_directionnumber == -1 || moving_left_is_toward_new_border_x < border_thats_closest) {
						advisable_directionnumber = 2;					
					}
				}
				
			}
			
			
			// Direction -1 means no tile next to the monster was passable, or that the monster
			// just left the arena. In both cases it only takes the forced pause. A real step costs
			// basic_action_time and moves the monster one tile.
			switch(advisable_directionnumber) {
				case -1:
					//no move available, monster takes the forced pause instead
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(15,fightspeedstep);
					break;
				
				case 0:
					calculator.all_monsters[monacter].monstertimer += basic_action_time;
					move_monster_to(monacter,calculator.all_monsters[monacter].posx+1,calculator.all_monsters[monacter].posy);
					break;
				case 1:
					calculator.all_monsters[monacter].monstertimer += basic_action_time;
					move_monster_to(monacter,calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy+1);
					break;
				case 2:
					calculator.all_monsters[monacter].monstertimer += basic_action_time;
					move_monster_to(monacter,calculator.all_monsters[monacter].posx-1,calculator.all_monsters[monacter].posy);
					break;
				case 3:
					calculator.all_monsters[monacter].monstertimer += basic_action_time;
					move_monster_to(monacter,calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy-1);
					break;
		
			}
			
			
			
			
		}
		else {
			
			// Both lists are built in step for each usable action: the action index and its
			// weight. piled_chances holds the sum of all the weights for the roll below.
			List<int> monacts_to_do = new List<int>();
			List<int> monacts_chances = new List<int>();
			
			int piled_chances = 0;
			
			// Distance to the nearest player. It is checked against every action's allowed
			// distance band, so for example melee actions can demand a distance of 1.
			int closestdistance = distancetonextplayer(monacter);
			
			
			
			// Each action starts out usable and is struck off by any failed check: distance band,
			// recharge, mana, then the special condition named in other_condition.
			for (int i = 0; i < calculator.all_monsters[monacter].mc.actions.Count;i++) {
				bool useable = true;
				monsteraction somaction = calculator.all_monsters[monacter].mc.actions[i];
				
			
				
				
				
				// The band is inclusive. A distance equal to distance_to_any_enemy_min or
				// distance_to_any_enemy_max still counts as in range.
				if (closestdistance < somaction.distance_to_any_enemy_min | closestdistance > somaction.distance_to_any_enemy_max) {
					useable = false;
				}
				
				
				// action_rechargetimers is indexed in step with mc.actions. The action is usable
				// only once its timer has built up to at least recharge_needed. Using it subtracts
				// that amount again further below.
				if (somaction.recharge_needed > 0) {
					int recharge_needed = 0 + somaction.recharge_needed;
					int rechargeticker = 0;
					// If the timer list is too short for this index, the error is logged and the
					// ticker stays 0. Any action that needs recharge then stays unusable.
					if (calculator.all_monsters[monacter].action_rechargetimers.Count > i) {
						rechargeticker = calculator.all_monsters[monacter].action_rechargetimers[i];
					}
					else {
						Debug.LogError("no recharge timer kep for action " + i + " for monster " + monacter);
					}
					if (recharge_needed > rechargeticker) {
						useable = false;
					}
					
				}
				
				if ( (somaction.mana_required > 0) & (useable == debug) & (somaction.mana_required > calculator.all_monsters[monacter].sp) ) { //< This debug result is just here to skip this if-statement when debugging, so when playing set debug=true
					useable = false;
				}
				
				if (useable) {
					
					// Special conditions are matched as exact strings. "none", "lineofsight" and
					// any text that does not match leave the action usable.
					string special_requirement = somaction.other_condition;
					
					if (special_requirement.Equals("none")) {
						
					}
					else if (special_requirement.Equals("lineofsight")) {
						
					}
					else if (special_requirement.Equals("placetomove")) {
						// "placetomove" only requires at least one passable tile right next to the
						// monster. The direction found is not kept.
						int monitx = 0 + calculator.all_monsters[monacter].posx;
						int monity = 0 + calculator.all_monsters[monacter].posy;
						int general_direction = -1;
						
						if (calculator.fight_movement_possible(monitx+1,monity)) {
							general_direction = 0;						
						}
						else if (calculator.fight_movement_possible(monitx,monity+1)) {							
							general_direction = 1;
						}
						else if (calculator.fight_movement_possible(monitx,monity-1)) {							
							general_direction = 3;
						}
						else if (calculator.fight_movement_possible(monitx-1,monity)) {						
							general_direction = 2;						
						}
						
						if (general_direction < 0) {
							useable = false;
						}
						
					}
					else if (special_requirement.Equals("fourth of health left")) {
						// Health thresholds use the same whole-number percentage as above, so they
						// pass at or below the limit. For example, "fourth of health left" allows
						// 25% but not 26%.
						if ((mon_hp * 100 /mon_hp_max) > 25)	{
							useable = false;
						}
						
					}
					else if (special_requirement.Equals("fifth of health left")) {
						if ((mon_hp * 100 /mon_hp_max) > 20)	{
							useable = false;
						}
						
					}
					else if (special_requirement.Equals("half of health left")) {
						if ((mon_hp * 100 /mon_hp_max) > 50)	{
							useable = false;
						}
						
					}  
					else if (special_requirement.Equals("75 of health left")) {
						if ((mon_hp * 100 /mon_hp_max) > 75)	{
							useable = false;
						}
						
					}
					else if (special_requirement.Equals("third of health left")) {
						if ((mon_hp * 100 /mon_hp_max) > 33)	{
							useable = false;
						}
						
					}
					
					
				}
				
				// Only actions that passed every check are entered with their chance_if_possible
				// weight.
				if (useable) {
					monacts_to_do.Add(i);
					monacts_chances.Add(somaction.chance_if_possible);
					piled_chances += somaction.chance_if_possible;
				}
			}
			// With no usable action the monster only loses a forced pause of at least 15 time
			// units and does nothing else.
			if (monacts_to_do.Count < 1) {
				//this should never be allowed, as there's always the possibility of basic attacks or standing and forecasting, but just to be sure
				calculator.all_monsters[monacter].monstertimer += Mathf.Max(15,fightspeedstep);
				
			}
			else {
				// With a single candidate the roll is skipped and that action is taken directly.
				int chosen_action = 0;
				if (monacts_to_do.Count > 1) {
					//roll the dice: monacts_chances[0] to monacts_chances[monacts_chances.Count-1] will go separate ways if 
					//they're the highest on the roll (unless there are spaces in the monacts_chances, but that won't happen)
					
					int monact_chances_index = 0;
					// Weighted pick: the roll runs from 0 to piled_chances-1. While the current
					// weight is below the remaining roll, that weight is subtracted and the next
					// candidate is tried. For example, weights 50, 30, 20 and a roll of 65 go to
					// the second candidate (65-50=15, and 30 is not below 15).
					int roll_result = UnityEngine.Random.Range(0,piled_chances);
					
					
					
					//if result is less than the first chance, this is the outcome. Otherwise add to index and reduce result by current chance
					
					while(monacts_chances[monact_chances_index] < roll_result) {
						roll_result -= monacts_chances[monact_chances_index];
						monact_chances_index ++;
						
						if (monact_chances_index > monacts_to_do.Count-1) {
							monact_chances_index = 1;
							Debug.LogWarning("action roll procedure exceeded allowed chances");
						}
					}
					// The picked position in the candidate list is turned back into the monster's
					// own action index. That index then reads the action data and the recharge
					// timers.
					chosen_action = monacts_to_do[monact_chances_index];
				}
				else {
					chosen_action = monacts_to_do[0];
				}
				
				monsteraction actually_chosen_mon_action = calculator.all_monsters[monacter].mc.actions[chosen_action];
				
				
				// Positive mana_required is paid from the monster's sp.
				if (actually_chosen_mon_action.mana_required > 0) {
					calculator.all_monsters[monacter].sp -= actually_chosen_mon_action.mana_required;
				}
				// Subtracting a negative cost raises sp. For example, mana_required -5 adds 5 sp.
				if (actually_chosen_mon_action.mana_required < 0) {
					//negative mana_required is mana absorb
					calculator.all_monsters[monacter].sp -= actually_chosen_mon_action.mana_required;
				}
				
				// Spends the recharge built up for this action. If the timer drops below zero, a
				// warning is logged and play continues.
				if (actually_chosen_mon_action.recharge_needed > 0) {
					calculator.all_monsters[monacter].action_rechargetimers[chosen_action] -= actually_chosen_mon_action.recharge_needed;
					if (calculator.all_monsters[monacter].action_rechargetimers[chosen_action] < 0) {
						Debug.LogWarning("recharge timer for action " + actually_chosen_mon_action.type + " was depleted below zero.");
					}
				}
				
				// "advance" moves toward the closest player along the step returned by
				// how_to_approach.
				if (actually_chosen_mon_action.type.Equals("advance")) {
					int firstPlayerTargeted = calculator.closestplayernumber(monacter);
					SpriteTile.Int2 intended_destination = calculator.how_to_approach(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy,calculator.fight_playerdata[firstPlayerTargeted].posx,calculator.fight_playerdata[firstPlayerTargeted].posy,false);
					
					// A destination of (0,0) is read as "no way to approach". The monster then
					// only takes the forced pause and does not move.
					if (intended_destination.x == 0  & intended_destination.y == 0) {
						//attempt at approach failed, monster takes a forced pause instead
						calculator.all_monsters[monacter].monstertimer += Mathf.Max(15,fightspeedstep);
					}
					else {
						calculator.all_monsters[monacter].monstertimer += basic_action_time;
						move_monster_to(monacter,intended_destination.x,intended_destination.y);
					}
					
				}
				else if (actually_chosen_mon_action.type.Equals("melee")) {
					
					
					// Melee candidates are living players in the six player slots at an exact
					// distance of 1 from the monster.
					List<int> someone_to_hit = new List<int>();
					
					for (int i = 0; i < 6; i++) {
						// Only players whose status is exactly "alive" count as targets here and
						// in the shoot branch.
						if (calculator.fight_playerdata[i].status.Equals("alive") && calculator.precicedistance_monster_to_player(monacter,i) == 1) {
							someone_to_hit.Add(i);
						}
					}
					
					bool preferredtargetisthere = false;
					int attack_this_player = -1;
					
					// The last target is kept only when it is still adjacent, there is more than
					// one choice and a 0 to 99 roll falls below mon_focusonsametarget. Otherwise a
					// random adjacent player is picked.
					if (someone_to_hit.Contains(calculator.all_monsters[monacter].preferredtarget) & someone_to_hit.Count > 1 
					    &&  calculator.all_monsters[monacter].mc.mon_focusonsametarget > UnityEngine.Random.Range(0,100)) {
						preferredtargetisthere = true;
						attack_this_player = calculator.all_monsters[monacter].preferredtarget;
					}
					
					if(!preferredtargetisthere) {
						int chosen_target = UnityEngine.Random.Range(0,someone_to_hit.Count);
						
						if (someone_to_hit.Count <= chosen_target) {
							Debug.Log("about to crash because I tried playertarget #" +chosen_target + " but playertargets array.count is " + someone_to_hit.Count);
						}
						attack_this_player = someone_to_hit[UnityEngine.Random.Range(0,someone_to_hit.Count)];
					}
					
					
					// The chosen player is stored as preferredtarget, so the next melee or shoot
					// action can prefer the same player again.
					calculator.all_monsters[monacter].preferredtarget = attack_this_player;					
					
					// Damage parameters are built before the hit roll, so they are ready for both
					// the evasion-training check and damagetoplayer.
					damageparametersClass DamagePLAYERonmymelee = calculator.specify_damageparameters_based_on_mon_action(actually_chosen_mon_action,attack_this_player,monacter);
					
					
					
					// Melee time uses the chosen action's own timecost with the same 95 to 105
					// percent spread, not the basic action time.
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
					
					
					
					int to_hit_modifier = 0;
					int to_hit_base = 0 + actually_chosen_mon_action.accuracy;
					// Player evade after fight spells. It is the divisor in the hit formula below.
					int target_player_evade = calculator.calc_real_playerevade_after_fightspells(attack_this_player);
					
					
					int monstemo_chance_multiplier = 0;
					
					// Difficulty scales accuracy by a multiplier in tenths. Difficulty 0 gives 8
					// (80%), difficulty 4 gives 10 (100%) and difficulty 8 gives 14 (140%),
					// applied by the division by 10 below.
					if (difficulty > 5) {
						monstemo_chance_multiplier = (int)(8.5f + (float)difficulty * 0.75f);
					}
					else {
						monstemo_chance_multiplier = (int)(8f + (float)difficulty * 0.65f);
					}
					
					// Integer scaling. For example, accuracy 60 with multiplier 14 gives 840/10 =
					// 84.
					to_hit_base = (to_hit_base * monstemo_chance_multiplier)/10;
					
					
					// Flanking bonus depends on how many monsters stand next to the target player.
					int bonus_chances = calculator.calc_flankimpact(calculator.monstersnexttoplayer(attack_this_player));
					
					
					int my_evasion_
					= players[attack_this_player].what_is_skill_prof(24,true);
					
					
					// Evasion skill 24 reduces the flanking bonus in proportion. For example,
					// bonus 20 with skill 25 gives 75*20/100 = 15.
					bonus_chances = (100-my_evasion_) * bonus_chances/100; //TO allow flanking damage, the percentage chance of flanking info is multiplied by remaining flankingimpact percent chance		
					
					
					// Flanking lowers the target's evade, but never below 1. Only in this case can
					// the player earn an evasion skill-use record.
					if (bonus_chances > 0) {
						
						
						target_player_evade -= bonus_chances;
						target_player_evade = Mathf.Max(1,target_player_evade);
						
						if (my_evasion_ > 0) {
						int total_damage_incoming_theoretical_maximum = DamagePLAYERonmymelee.dam_bludg_max + DamagePLAYERonmymelee.dam_cold_max + DamagePLAYERonmymelee.dam_drain_max 
							+ DamagePLAYERonmymelee.dam_elec_max + DamagePLAYERonmymelee.dam_fire_max + DamagePLAYERonmymelee.dam_magic_max + DamagePLAYERonmymelee.dam_pierce_max
							+ DamagePLAYERonmymelee.dam_poison_max + DamagePLAYERonmymelee.dam_slice_max;
							
						// Evasion use is recorded only when the summed maximum damage of this
						// attack exceeds half the player's evasion skill, so weak hits do not
						// train it.
						if (total_damage_incoming_theoretical_maximum > my_evasion_/2) {
						
							calculator.record_skilluse_and_record_potential_gain(attack_this_player,24); //skill no. 24 = evasion
							
							
						}
						
						}
						
						
					}
					
					

					
					to_hit_base -= to_hit_modifier;
					// A stunned target doubles the numerator of the hit formula below. The name
					// suggests speed, but the value only scales hit chance.
					int spellspeedboosted_monsterspeed = 1;
					to_hit_base += calculator.calc_accuracyboost_for_monster(monacter);
					
					if (calculator.fight_playerdata[attack_this_player].stunticker > 0) {
						//player is stunned
						spellspeedboosted_monsterspeed = 2;
					}
				
					// Guards the division in the hit formula against an evade of 0.
					if (target_player_evade == 0) {
						target_player_evade++;
					}
					
					// Hit chance per mille. (to_hit*stun*1000)/evade is integer division, then
					// ×0.52 minus evade×0.2, clamped to 1..999. For example, to_hit 60 and evade
					// 50 give 60000/50=1200, then 624-10=614. If the target is stunned, 1238 is
					// clamped to 999.
					int probability_of_hit_out_of_thousand_rolls = Mathf.Max(1,Mathf.Min(((int)((to_hit_base * spellspeedboosted_monsterspeed * 1000)/target_player_evade * 0.52f - target_player_evade * 0.2f)),999));
					
					
					
					// "physical" actions play their sound only after the roll, as a hit or miss
					// sound. Every other soundid plays up front.
					if (actually_chosen_mon_action.soundid.Equals("physical")) {
						
					}
					else {
						Music_mgr.play_fight_sound(actually_chosen_mon_action.soundid);
					}
					
					int hit_roll = UnityEngine.Random.Range(0,1000);
					
					// A hit sends the damage parameters to damagetoplayer with its particle effect
					// not delayed, since melee has no projectile to wait for.
					if (hit_roll < probability_of_hit_out_of_thousand_rolls) {
						visualiser.next_particle_effect_is_delayed = false;
						damagetoplayer(DamagePLAYERonmymelee);
						
						
						if (actually_chosen_mon_action.soundid.Equals("physical")) {
							Music_mgr.play_physical_hit_sound();
						}
						
					}
					else {
						show_miss(calculator.fight_playerdata[attack_this_player].posx,calculator.fight_playerdata[attack_this_player].posy);
						if (actually_chosen_mon_action.soundid.Equals("physical")) {
							Music_mgr.play_miss_sound();
						}
					}
					
				}
				else if (actually_chosen_mon_action.type.Equals("shoot")) {
					// Three lists built in step for each shooting target: player slot, cover
					// penalty taken from line of sight, and distance.
					List<int> someone_to_hit = new List<int>();
					List<int> chances_of_someone_to_hit = new List<int>();
					List<int> distances_of_someone_to_hit = new List<int>();
					
					//create a list of targets, but only count ppl that can be seen (player may be at fullcover tile, which blocks even such shots)
					for (int i = 0; i < 6; i++) {
						if (calculator.fight_playerdata[i].status.Equals("alive")) {
							int individual_playerdistance = (calculator.precicedistance_monster_to_player(monacter,i));
							// Inclusive range check on each player's own exact distance, written
							// as greater than min-1 and less than max+1.
							if (individual_playerdistance > (actually_chosen_mon_action.distance_to_any_enemy_min-1)
							    & individual_playerdistance < (actually_chosen_mon_action.distance_to_any_enemy_max+1)) {
							//is within applicable range
								
								if (!actually_chosen_mon_action.lineofsightneeded) {
									someone_to_hit.Add(i);
									chances_of_someone_to_hit.Add(0);
									distances_of_someone_to_hit.Add(individual_playerdistance);
								}
								else {
									//distance is right and player is visible. Now we just employ a more nuanced lineofsightcheck than a simple yes-or-no one
									int spot_of_player_x = 0 + calculator.fight_playerdata[i].posx;
									int spot_of_player_y = 0 + calculator.fight_playerdata[i].posy;
									
									int monster_x = 0 + calculator.all_monsters[monacter].posx;
									int monster_y = 0 + calculator.all_monsters[monacter].posy;
									
									// A line-of-sight factor of 99 or more excludes the player.
									// Lower values keep the player and are later subtracted from
									// to_hit as cover.
									int lineofsight_factor = calculator.calc_lineofsightfactor(monster_x,monster_y,spot_of_player_x,spot_of_player_y,true);
									
									if (lineofsight_factor < 99) {
										someone_to_hit.Add(i);
										chances_of_someone_to_hit.Add(lineofsight_factor);
										distances_of_someone_to_hit.Add(individual_playerdistance);
									}
									
								}
								
								
								

							}
						}
					}
					
					bool preferredtargetisthere = false;
					int attack_this_player = -1;
					int chance_of_cover_to_be_hit = 0;
					int shoot_distance_to_target = 0;
					
					// With no reachable target the monster loses a flat 10 time units and the shot
					// is dropped. Mana and recharge have already been spent above.
					if (someone_to_hit.Count < 1) {
						//no applicable target found
						calculator.all_monsters[monacter].monstertimer += 10;
					}
					else {
						
						// Same sticky-target rule as melee. The cover penalty and distance are
						// then read at the same list position as the chosen player.
						if (someone_to_hit.Contains(calculator.all_monsters[monacter].preferredtarget) & someone_to_hit.Count > 1
						    &&  calculator.all_monsters[monacter].mc.mon_focusonsametarget > UnityEngine.Random.Range(0,100)) {
							preferredtargetisthere = true;
							attack_this_player = calculator.all_monsters[monacter].preferredtarget;
							chance_of_cover_to_be_hit = chances_of_someone_to_hit[someone_to_hit.IndexOf(attack_this_player)];
							shoot_distance_to_target = distances_of_someone_to_hit[someone_to_hit.IndexOf(attack_this_player)];
						}
						
						if(!preferredtargetisthere) {
							int randomselector = UnityEngine.Random.Range(0,someone_to_hit.Count);
							attack_this_player = someone_to_hit[randomselector];
							chance_of_cover_to_be_hit = chances_of_someone_to_hit[randomselector];
							shoot_distance_to_target = distances_of_someone_to_hit[randomselector];
						}
						
						
						
						calculator.all_monsters[monacter].preferredtarget = attack_this_player;					
						
						// Damage parameters are built before the hit roll for the evasion check
						// and damagetoplayer, as in melee.
						damageparametersClass DamagePLAYERoninbound = calculator.specify_damageparameters_based_on_mon_action(actually_chosen_mon_action,attack_this_player,monacter);
						
						
						
						calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
						
						int to_hit_base = 0 + actually_chosen_mon_action.accuracy;
						int target_player_evade = calculator.calc_real_playerevade_after_fightspells(attack_this_player);
						
						
						int monstemo_chance_multiplier = 0;
						
						if (difficulty > 5) {
							monstemo_chance_multiplier = (int)(8.5f + (float)difficulty * 0.75f);
						}
						else {
							monstemo_chance_multiplier = (int)(8f + (float)difficulty * 0.65f);
						}
						
						to_hit_base = (to_hit_base * monstemo_chance_multiplier)/10;
						
						
						int bonus_chances = calculator.calc_flankimpact(calculator.monstersnexttoplayer(attack_this_player));
						int my_evasion_
						= players[attack_this_player].what_is_skill_prof(24,true);
						bonus_chances = (100-my_evasion_) * bonus_chances/100; //To allow flanking damage, the percentage chance of flanking info is multiplied by remaining flankingimpact percent chance		
						
						
						if (bonus_chances > 0) {
							
							
							target_player_evade -= bonus_chances;
							target_player_evade = Mathf.Max(1,target_player_evade);
							
							if (my_evasion_ > 0) {
								int total_damage_incoming_theoretical_maximum = DamagePLAYERoninbound.dam_bludg_max + DamagePLAYERoninbound.dam_cold_max + DamagePLAYERoninbound.dam_drain_max 
									+ DamagePLAYERoninbound.dam_elec_max + DamagePLAYERoninbound.dam_fire_max + DamagePLAYERoninbound.dam_magic_max + DamagePLAYERoninbound.dam_pierce_max
										+ DamagePLAYERoninbound.dam_poison_max + DamagePLAYERoninbound.dam_slice_max;
								
								if (total_damage_incoming_theoretical_maximum > my_evasion_/2) {
								
									calculator.record_skilluse_and_record_potential_gain(attack_this_player,24); //skill no. 24 = evasion
									
									
								}
								
							}
							
							
						}
						
						
						
						// Cover lowers accuracy point for point, then the monster's accuracy boost
						// from fight spells is added.
						to_hit_base -= chance_of_cover_to_be_hit;
						to_hit_base += calculator.calc_accuracyboost_for_monster(monacter);
						
						// The range penalty applies only past distance 3 and beyond 20% of the
						// maximum range. For example, distance 6 with max 10 gives 60%, so the
						// base penalty is -(60-20) = -40.
						if (shoot_distance_to_target > 3 && (shoot_distance_to_target * 100 / actually_chosen_mon_action.distance_to_any_enemy_max) > 20) { //range penalty only kicks in beyond 20 percent of the maximum range
							int penalty_for_not_being_at_mean_range = -(shoot_distance_to_target * 100 / actually_chosen_mon_action.distance_to_any_enemy_max - 20);
							
							// Difficulty softens the penalty. Difficulty 3 keeps 100% of it (-40),
							// difficulty 8 keeps 60% (-24). to_hit is then kept at 20 or more.
							penalty_for_not_being_at_mean_range = penalty_for_not_being_at_mean_range * (124-difficulty*8)/100;
							
							to_hit_base = Mathf.Max(20,to_hit_base + penalty_for_not_being_at_mean_range);
							
							
						}
						
						
						
						int spellspeedboosted_monsterspeed = 1;
						
						if (calculator.fight_playerdata[attack_this_player].stunticker > 0) {
							//player is stunned
							spellspeedboosted_monsterspeed = 2;
						}
						
						if (target_player_evade == 0) {
							target_player_evade++;
						}
						
						// Same hit formula as melee, after cover and range have changed to_hit.
						int probability_of_hit_out_of_thousand_rolls = Mathf.Max(1,Mathf.Min(((int)((to_hit_base * spellspeedboosted_monsterspeed * 1000)/target_player_evade * 0.52f - target_player_evade * 0.2f)),999));
						
						// The soundid picks the visual. Magic missile and the default arrow send a
						// projectile, while lightning and hotspot show an effect on the target
						// tile. Hotspot also turns that tile to ashes whether or not the shot
						// hits.
						if (actually_chosen_mon_action.soundid.Equals("magicmissile")) {
							visualiser.send_projectile(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy,
							                           calculator.fight_playerdata[attack_this_player].posx,calculator.fight_playerdata[attack_this_player].posy,
							                           "magicmissile",0.2f,false);
							Music_mgr.play_spell_sound("missile");
							
						}
						else if (actually_chosen_mon_action.soundid.Equals("lightningstrike")) {
							visualiser.show_particles_elec_immediate(calculator.fight_playerdata[attack_this_player].posx,calculator.fight_playerdata[attack_this_player].posy);
							Music_mgr.play_lightning_sound();
                            
                        }        
						else if (actually_chosen_mon_action.soundid.Equals("hotspot")) {
							visualiser.show_particles_fire_immediate(calculator.fight_playerdata[attack_this_player].posx,calculator.fight_playerdata[attack_this_player].posy);
							
							visualiser.turn_arena_tile_to_ashes(new SpriteTile.Int2(calculator.fight_playerdata[attack_this_player].posx,calculator.fight_playerdata[attack_this_player].posy));
							
							Music_mgr.play_spell_sound("fire");
                            
                        }
                        else {
							
							visualiser.send_projectile(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy,
							                           calculator.fight_playerdata[attack_this_player].posx,calculator.fight_playerdata[attack_this_player].posy,
							                           "arrow",0.15f,true);
							if (!actually_chosen_mon_action.soundid.Equals("bow")) {
								Music_mgr.play_fight_sound(actually_chosen_mon_action.soundid);
							}
						}
						

						int hit_roll = UnityEngine.Random.Range(0,1000);
						
						if (hit_roll < probability_of_hit_out_of_thousand_rolls) {
							// The particle effect is delayed on a hit, unlike melee.
							visualiser.next_particle_effect_is_delayed = true;
							damagetoplayer(DamagePLAYERoninbound);
							
							if (actually_chosen_mon_action.soundid.Equals("bow")) {
								Music_mgr.play_fight_sound("bowhit");
							}
						}
						else {
							show_miss(calculator.fight_playerdata[attack_this_player].posx,calculator.fight_playerdata[attack_this_player].posy);
							
							if (actually_chosen_mon_action.soundid.Equals("bow")) {
								Music_mgr.play_fight_sound("bow");
							}
							// Misses get their own message. actiontext containing "!" ends with "
							// But misses." Otherwise the player's name is added before ", but
							// misses.".
							if (!actually_chosen_mon_action.actiontext.Equals(string.Empty)) {
								string message = "...";
								if (actually_chosen_mon_action.actiontext.Contains("!")) {
									message = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext + " But misses.";
								}
								else {
									message = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext + " " + players[attack_this_player].playername + ", but misses.";
								}
								show_message_short_retainer(message);
							}
							else {
								Debug.LogWarning("no fightmessage for SHOOT monaction as playerimpactshown is FALSE and actiontext is ''");
							}
						}
						
						
					}
					
					
					
				}
				
				else if (actually_chosen_mon_action.type.Equals("burst")) {
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
					
				}
				else if (actually_chosen_mon_action.type.Equals("blast")) {
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
					// Every player within dam_range_max of the monster is hit, optionally only
					// with line of sight. No hit roll is made.
					List<int> playersintherightrange = calculator.players_in_range_around_centre(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy,actually_chosen_mon_action.dam_range_max,actually_chosen_mon_action.lineofsightneeded);
					
					// multipletargetmessage is reset before the damage loop, and a ";" is added
					// after every damaged player except the last. The text is only shown when
					// playerimpactshown is true.
					multipletargetmessage = string.Empty;
					
					
					for (int i = 0; i < playersintherightrange.Count; i++) {
						damageparametersClass thurdamage = calculator.specify_damageparameters_based_on_mon_action(actually_chosen_mon_action,playersintherightrange[i],monacter);
						thurdamage.just_short_dam_message = true;
						visualiser.next_particle_effect_is_delayed = false;
						damagetoplayer(thurdamage);
						if (i < playersintherightrange.Count-1) {
							multipletargetmessage += ";";
						}
					}
					
					// output_type[0] picks the blast visual. "fire arena" and "poison arena" cover
					// every arena tile, while the others use layered tiles up to dam_range_max
					// around the monster.
					string impacttype = actually_chosen_mon_action.output_type[0];
					
					if (!impacttype.Equals(string.Empty)) {
						
						
						if (impacttype.Equals("fire")) {
							List<SpriteTile.Int2> tiles_of_hit = calculator.relative_tiles_hit_in_cumulative_layers(actually_chosen_mon_action.dam_range_max);
							
							visualiser.show_fireball_impacts_except_visual_where_playershit(new SpriteTile.Int2(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy),playersintherightrange,tiles_of_hit,false);
						}
						else if (impacttype.Equals("fire arena")) {
							List<SpriteTile.Int2> tiles_of_hit = calculator.all_arena_tiles();
							
							visualiser.show_fireball_impacts_except_visual_where_playershit(new SpriteTile.Int2(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy),playersintherightrange,tiles_of_hit,true);
						}
						else if (impacttype.Equals("frost") | impacttype.Equals("cold")) {
							List<SpriteTile.Int2> tiles_of_hit = calculator.relative_tiles_hit_in_cumulative_layers(actually_chosen_mon_action.dam_range_max);
							visualiser.show_frostball_impacts_except_visual_where_playershit(new SpriteTile.Int2(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy),playersintherightrange,tiles_of_hit,false);
						}
						else if (impacttype.Equals("poison arena")) {
							List<SpriteTile.Int2> tiles_of_hit = calculator.all_arena_tiles();
							
							visualiser.show_poisonball_impacts_except_visual_where_playershit(new SpriteTile.Int2(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy),playersintherightrange,tiles_of_hit,true);
						}
						else if (impacttype.Equals("poison")) {
							List<SpriteTile.Int2> tiles_of_hit = calculator.relative_tiles_hit_in_cumulative_layers(actually_chosen_mon_action.dam_range_max);
							
							visualiser.show_poisonball_impacts_except_visual_where_playershit(new SpriteTile.Int2(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy),playersintherightrange,tiles_of_hit,false);
						}
						else if (impacttype.Equals("smoke")) {
							List<SpriteTile.Int2> tiles_of_hit = calculator.relative_tiles_hit_in_cumulative_layers(actually_chosen_mon_action.dam_range_max);
							
							visualiser.show_smokeball_impacts_nomatter_if_playershit(new SpriteTile.Int2(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy),tiles_of_hit,false);
						}
                        
                        
						
					}
					
					Music_mgr.play_spell_sound(actually_chosen_mon_action.soundid);
					
					
					
					
					// Without player impact messages, the monster's own actiontext is shown. A "!"
					// in the text skips the closing period. With impact messages, the monster
					// name, actiontext and the gathered multipletargetmessage form one line.
					if (!actually_chosen_mon_action.playerimpactshown) {
							//playerimpact will not show own message as timetext is independent, so monster has own timetext to use here
						if (!actually_chosen_mon_action.actiontext.Equals(string.Empty)) {
							
							string message = "...";
							if (actually_chosen_mon_action.actiontext.Contains("!")) {
								message = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext;
							}
							else {
								message = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext + ".";
							}
							show_message_short_retainer(message);
							

						}
						else {
							Debug.LogWarning("no fightmessage for BLAST monaction as playerimpactshown is FALSE and actiontext is ''");
						}
					}
					else {
						multipletargetmessage = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext + multipletargetmessage + ".";
						
						show_message_short_retainer(multipletargetmessage);
					}
					
				}
				
				else if (actually_chosen_mon_action.type.Equals("ball")) {
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
					
					// Ball actions choose a target tile instead of a player. The last argument
					// asks for the optimal tile when output_type[0] is exactly "hit optimal
					// tile:true".
					string where_to_send = "LAYER";
					
					SpriteTile.Int2 inbound_target = calculator.where_to_send_BALL_effect(new Int2(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy),actually_chosen_mon_action.distance_to_any_enemy_max,
					                                                                      actually_chosen_mon_action.dam_range_max,where_to_send,actually_chosen_mon_action.lineofsightneeded,
					                                                                      actually_chosen_mon_action.output_type[0].Equals("hit optimal tile:true"));
					
					// The players hit are those in layered range around the chosen target tile,
					// not around the monster.
					List<int> playersintherightrange = calculator.players_in_layered_range_around_centre(inbound_target.x,inbound_target.y, actually_chosen_mon_action.dam_range_max, actually_chosen_mon_action.lineofsightneeded);
					
					
					string impacttype = string.Empty; 
					
					
					
					// Set before the visuals so the impact effects wait for the projectile.
					visualiser.next_particle_effect_is_delayed = true;
					
					// output_type[1] picks the visual and projectile. Without a second entry, the
					// ball still deals damage but shows no ball effect.
					if (actually_chosen_mon_action.output_type.Count > 1) {
						impacttype = actually_chosen_mon_action.output_type[1];
					
						if (impacttype.Equals("fire ball")) {
							List<SpriteTile.Int2> tiles_of_hit = calculator.relative_tiles_hit_in_cumulative_layers(actually_chosen_mon_action.dam_range_max);
							
							visualiser.show_fireball_impacts_except_visual_where_playershit(inbound_target,playersintherightrange,tiles_of_hit,false);
							
							// Projectile time grows with Manhattan distance. For example, 5 tiles
							// give 0.15 + 0.05 = 0.20.
							int tiles_from_source_to_target = Mathf.Abs(calculator.all_monsters[monacter].posx-inbound_target.x) + Mathf.Abs(calculator.all_monsters[monacter].posy-inbound_target.y);
							
							visualiser.send_projectile(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy,inbound_target.x,inbound_target.y,"fire",0.15f + (0.01f * (float)tiles_from_source_to_target),true);
						}
						else if (impacttype.Equals("frost ball")) {
							List<SpriteTile.Int2> tiles_of_hit = calculator.relative_tiles_hit_in_cumulative_layers(actually_chosen_mon_action.dam_range_max);
							visualiser.show_frostball_impacts_except_visual_where_playershit(inbound_target,playersintherightrange,tiles_of_hit,false);
							
							int tiles_from_source_to_target = Mathf.Abs(calculator.all_monsters[monacter].posx-inbound_target.x) + Mathf.Abs(calculator.all_monsters[monacter].posy-inbound_target.y);
							
							visualiser.send_projectile(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy,inbound_target.x,inbound_target.y,"cold",0.15f + (0.01f * (float)tiles_from_source_to_target),true);
						}
						else if (impacttype.Equals("lightning ball")) {
							List<SpriteTile.Int2> tiles_of_hit = calculator.relative_tiles_hit_in_cumulative_layers(actually_chosen_mon_action.dam_range_max);
							
							visualiser.show_lightningball_impacts_except_visual_where_playershit(inbound_target,playersintherightrange,tiles_of_hit,false);
							
							int tiles_from_source_to_target = Mathf.Abs(calculator.all_monsters[monacter].posx-inbound_target.x) + Mathf.Abs(calculator.all_monsters[monacter].posy-inbound_target.y);
							
							visualiser.send_projectile(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy,inbound_target.x,inbound_target.y,"lightning",0.15f + (0.01f * (float)tiles_from_source_to_target),true);
						}
                        
                    
						
					}
					multipletargetmessage = string.Empty;
					
					// Each hit player takes damage without an elemental hit sound, because the
					// spell sound plays once after the loop.
					for (int i = 0; i < playersintherightrange.Count; i++) {
						damageparametersClass thisplayer = calculator.specify_damageparameters_based_on_mon_action(actually_chosen_mon_action,playersintherightrange[i],monacter);
						thisplayer.sound_wanted_for_elemental_hit = false;
						thisplayer.just_short_dam_message = true;
						damagetoplayer(thisplayer);
						if (i < playersintherightrange.Count-1) {
							multipletargetmessage += ";";
						}
						
					}
					
					Music_mgr.play_spell_sound(actually_chosen_mon_action.soundid);
					
					if (!actually_chosen_mon_action.playerimpactshown) {
						//playerimpact will not show own message as timetext is independent, so monster has own timetext to use here
						if (!actually_chosen_mon_action.actiontext.Equals(string.Empty)) {
							
							string message = "...";
							if (actually_chosen_mon_action.actiontext.Contains("!")) {
								message = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext;
							}
							else {
								message = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext + ".";
							}
							show_message_short_retainer(message);
							
							
						}
						else {
							Debug.LogWarning("no fightmessage for BALL monaction as playerimpactshown is FALSE and actiontext is ''");
						}
					}
					else {
						multipletargetmessage = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext + multipletargetmessage + ".";
						
						show_message_short_retainer(multipletargetmessage);
					}
					
				}
				
				
				else if (actually_chosen_mon_action.type.Equals("debuff enemies")) {
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
					bool debuffstuck = false;
					
					// output_type[0] picks the debuff target. "ALL" affects every player, while
					// "HEALTHIEST", "SPELLCASTER" and any other text look for one player within
					// dam_range_max. A result of -1 means none was found.
					if (actually_chosen_mon_action.output_type[0].Equals("ALL")) {
						calculator.active_fightspells.Add(QA_script.specify_fightspell_from_debuff_to_players(actually_chosen_mon_action,true,-1));
						debuffstuck = true;
					}
					else if (actually_chosen_mon_action.output_type[0].Equals("HEALTHIEST")) {
						int foundtarget = calculator.healthiest_playertarget(monacter,actually_chosen_mon_action.dam_range_max);
						
						if (foundtarget > -1) {
							calculator.active_fightspells.Add(QA_script.specify_fightspell_from_debuff_to_players(actually_chosen_mon_action,false,foundtarget));
							debuffstuck = true;
						}
						else {
							Debug.LogWarning("could not find suitable healthy playertarget for debuff spell from monstertype " + calculator.all_monsters[monacter].mc.bigsentencename);
						}
						
					}
					else if (actually_chosen_mon_action.output_type[0].Equals("SPELLCASTER")) {
						int foundtarget = calculator.spellcaster_playertarget(monacter,actually_chosen_mon_action.dam_range_max);
						
						if (foundtarget > -1) {
							calculator.active_fightspells.Add(QA_script.specify_fightspell_from_debuff_to_players(actually_chosen_mon_action,false,foundtarget));
							debuffstuck = true;
						}
						else {
							Debug.LogWarning("could not find suitable spellcastertarget for debuff spell from monstertype " + calculator.all_monsters[monacter].mc.bigsentencename);
						}
						
					}
					else {
						int foundtarget = calculator.random_playertarget(monacter,actually_chosen_mon_action.dam_range_max);
						
						if (foundtarget > -1) {
							calculator.active_fightspells.Add(QA_script.specify_fightspell_from_debuff_to_players(actually_chosen_mon_action,false,foundtarget));
							debuffstuck = true;
						}
						else {
							Debug.LogWarning("could not find suitable random playertarget for debuff spell from monstertype " + calculator.all_monsters[monacter].mc.bigsentencename);
						}
					}
					
					// Display, sound and message run only when a debuff was actually added to
					// active_fightspells.
					if (debuffstuck) {
						update_fightspelldisplay();
						Music_mgr.play_fight_sound(actually_chosen_mon_action.soundid);
						
						if (!actually_chosen_mon_action.actiontext.Equals(string.Empty)) {
							string message = "...";
							if (actually_chosen_mon_action.actiontext.Contains("!")) {
								message = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext;
							}
							else {
								message = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext + ".";
							}
							show_message_short_retainer(message);
						}
					}
					
					
				}
				else if (actually_chosen_mon_action.type.Equals("magic all enemy")) {
					
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
					
					
				}
				
				else if (actually_chosen_mon_action.type.Equals("magic all")) {
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
				}
				
				else if (actually_chosen_mon_action.type.Equals("heal")) {
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
					
				}
				
				else if (actually_chosen_mon_action.type.Equals("buff self")) {
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
					
					calculator.active_fightspells.Add(QA_script.specify_fightspell_from_buff_to_self(actually_chosen_mon_action,monacter));
					update_fightspelldisplay();
					
					Music_mgr.play_spell_sound(actually_chosen_mon_action.soundid);
					
					if (!actually_chosen_mon_action.actiontext.Equals(string.Empty)) {
						string message = "" + calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext + ".";
						show_message_short_retainer(message);
					}
				}
				
				else if (actually_chosen_mon_action.type.Equals("heal all")) {
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
					
					
					
				}
				
				else if (actually_chosen_mon_action.type.Equals("heal self")) {
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
					
					
					// Heal amount is rolled from output_min to output_max inclusive, because the
					// upper bound is raised by 1 for the integer Random.Range.
					int lifegiven = UnityEngine.Random.Range(actually_chosen_mon_action.output_min,actually_chosen_mon_action.output_max+1);
					
					if (actually_chosen_mon_action.output_type.Contains("heal bleeding")) {
						// Healing also cuts bleeding or poison by a tenth of the heal. For
						// example, a heal of 45 lowers bleedeffect from 10 to 6, and never below
						// 0.
						int one_tenth = lifegiven/10;
						int old_bleedeffect = calculator.all_monsters[monacter].bleedeffect;
						if (old_bleedeffect > 0) {
							calculator.all_monsters[monacter].bleedeffect = Mathf.Max(old_bleedeffect - one_tenth,0);
						}
					}
					
					if (actually_chosen_mon_action.output_type.Contains("heal poison")) {
						int one_tenth = lifegiven/10;
						int old_poisonticker = calculator.all_monsters[monacter].poisonticker;
						if (old_poisonticker > 0) {
							calculator.all_monsters[monacter].poisonticker = Mathf.Max(old_poisonticker - one_tenth,0);
						}
					}
					
					
					heal_monsterhp_and_show_healtext(monacter, lifegiven);
					
					Debug.Log("based on heal self impact of " + actually_chosen_mon_action.output_min + " to " + actually_chosen_mon_action.output_max + ", he healed " + lifegiven);
					calculator.update_monsterconditions(monacter);
					
					Music_mgr.play_spell_sound(actually_chosen_mon_action.soundid);
					
					if (!actually_chosen_mon_action.actiontext.Equals(string.Empty)) {
						string message = "" + calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext + ".";
						show_message_short_retainer(message);
					}
				}
				
				else if (actually_chosen_mon_action.type.Equals("retreat")) {
					
				
					
						
					// where_to_retreat gets the distance band and output_id. A result of (0,0) is
					// read as failure.
					SpriteTile.Int2 intended_destination = calculator.where_to_retreat(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy,actually_chosen_mon_action.output_min,actually_chosen_mon_action.output_max,actually_chosen_mon_action.output_id);
					
					// A failed retreat costs only the forced pause. A successful one costs the
					// action's own time and moves the monster.
					if (intended_destination.x == 0  & intended_destination.y == 0) {
						//attempt at retreat failed, monster takes a forced pause instead
						calculator.all_monsters[monacter].monstertimer += Mathf.Max(15,fightspeedstep);
					}
					else {
						calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
						
						move_monster_to(monacter,intended_destination.x,intended_destination.y);
						if (!actually_chosen_mon_action.soundid.Equals(string.Empty)) {
							Music_mgr.play_spell_sound(actually_chosen_mon_action.soundid);
						}
						
						if (!actually_chosen_mon_action.actiontext.Equals(string.Empty)) {
							string message = "...";
							if (actually_chosen_mon_action.actiontext.Contains("!")) {
								message = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext;
							}
							else {
								message = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext + ".";
							}
							show_message_short_retainer(message);
						}
						
						
					}
					
				}
				
				else if (actually_chosen_mon_action.type.Equals("jump")) {
					
				
					
					
					// Jump targets come from the output_min to output_max band. (0,0) again marks
					// failure.
					SpriteTile.Int2 intended_destination = calculator.where_to_jump(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy,actually_chosen_mon_action.output_min,actually_chosen_mon_action.output_max);
					
					if (intended_destination.x == 0  & intended_destination.y == 0) {
						//attempt at jump failed, monster takes a forced pause instead
						calculator.all_monsters[monacter].monstertimer += Mathf.Max(15,fightspeedstep);
					}
					else {
						calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
						
						move_monster_to(monacter,intended_destination.x,intended_destination.y);
						if (!actually_chosen_mon_action.soundid.Equals(string.Empty)) {
							Music_mgr.play_spell_sound(actually_chosen_mon_action.soundid);
						}
						
						if (actually_chosen_mon_action.output_type.Count < 2) {
							Debug.LogError("not enough JUMP action data. output type count says " + actually_chosen_mon_action.output_type.Count);
						}
						else {
							
							
							// The monster has already moved, so a "TRUE" second output entry (any
							// case) shows smoke around its new spot, in a radius of 2.
							if (actually_chosen_mon_action.output_type[1].ToUpper().Equals("TRUE")) {
								visualiser.next_particle_effect_is_delayed = false;
								List<SpriteTile.Int2> tiles_of_hit = calculator.relative_tiles_hit_in_cumulative_layers(2); //range of 2 hard-coded for simplicity atm
								visualiser.show_smokeball_impacts_nomatter_if_playershit(new SpriteTile.Int2(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy),tiles_of_hit,false);
							}
							
						}
						
						if (!actually_chosen_mon_action.actiontext.Equals(string.Empty)) {
							string message = "...";
							if (actually_chosen_mon_action.actiontext.Contains("!")) {
								message = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext;
							}
							else {
								message = calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext + ".";
							}
							show_message_short_retainer(message);
						}
						
						
					}
					
				}
				
				else if (actually_chosen_mon_action.type.Equals("summon")) {
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
					
					
					// The summon count is rolled inclusive of output_max, then capped so active
					// monsters stay at 40 or fewer. For example, 38 active and a roll of 4 give 2.
					int howmanysummoned = UnityEngine.Random.Range(actually_chosen_mon_action.output_min,actually_chosen_mon_action.output_max+1);
					
					howmanysummoned = Mathf.Max(0,Mathf.Min(40-calculator.active_monsters_and_their_ID.Count,howmanysummoned));
					
					int whichmonstertypetosummon = 0 + actually_chosen_mon_action.output_id;
					
					string wheretosummon = actually_chosen_mon_action.output_type[0];
					
					bool anythingsummoned = false;
					
					for (int i=0; i < howmanysummoned; i++) {
						Int2 summonspot = new Int2(-1,-1);
						
						if (wheretosummon.Equals("close by")) {
							summonspot = calculator.closest_free_spot_to_me(calculator.all_monsters[monacter].posx,calculator.all_monsters[monacter].posy,distance_coords);
						}
						else if (wheretosummon.Equals("edge") | wheretosummon.Equals("edge_all")) {
							// "edge" uses the closest edge spot below difficulty 6 and any edge
							// spot from 6 up. "edge_all" always uses any edge spot.
							if (difficulty < 6 & !wheretosummon.Equals("edge_all")) {
								summonspot = calculator.closest_edge_spot_for_mon();
							}
							else {
								summonspot = calculator.any_edge_spot_for_mon();
							}
							
						}
						else if (wheretosummon.Equals("close to player")) {
							summonspot = calculator.any_spot_close_to_players(distance_coords);
						}
						else {
							Debug.Log("unsupported SUMMON destination: " + wheretosummon);
						}
						
						
						// (-1,-1) marks that no spot was found. That summon is skipped while the
						// loop goes on with the rest.
						if (!(summonspot.x == -1 & summonspot.y == -1)) {
							add_monster(whichmonstertypetosummon,false,summonspot.x,summonspot.y,1,true,true);
							// The new monster is taken to be the last entry of all_monsters, and
							// its health bar is refreshed.
							calculator.update_mon_hpbar(calculator.all_monsters.Count-1);
							anythingsummoned = true;
						}
						
					}
					
					// The message appears only if at least one monster arrived. A warning is
					// logged only when some were rolled but none could be placed.
					if (anythingsummoned) {
						if (!actually_chosen_mon_action.actiontext.Equals(string.Empty)) {
							string message = "" + calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext + "!";
							show_message_short_retainer(message);
						}
						
					}
					else if (howmanysummoned > 0) {
						Debug.LogWarning("summon unsuccessful");
					}
					
					if (!actually_chosen_mon_action.soundid.Equals(string.Empty)) {
						Music_mgr.play_spell_sound(actually_chosen_mon_action.soundid);
					}
				}
				
				
				else if (actually_chosen_mon_action.type.Equals("die")) {
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
					
					
					
					if (!actually_chosen_mon_action.actiontext.Equals(string.Empty)) {
						string message = "" + calculator.all_monsters[monacter].mc.bigsentencename + " " + actually_chosen_mon_action.actiontext + "!";
						show_message_short_retainer(message);
					}
					
					calculator.all_monsters[monacter].last_player_to_hurt_him = -1; // because the monster dying on its own does not mean the player has killed him, he has perished for no reason :)
					
					if (!actually_chosen_mon_action.soundid.Equals(string.Empty)) {
						Music_mgr.play_spell_sound(actually_chosen_mon_action.soundid);
					}
					
					calculator.remove_monster(monacter,false);
					
				}
				
				else if (actually_chosen_mon_action.type.Equals("tell")) {
					calculator.all_monsters[monacter].monstertimer += Mathf.Max(1,(actually_chosen_mon_action.timecost_relevant_to_basespeed  * UnityEngine.Random.Range(95,106))/Mathf.Max(1,mon_speed));
					
					// "tell" shows actiontext alone, without the monster's name in front.
					string message = actually_chosen_mon_action.actiontext + ".";
					
					show_message_short_retainer(message);
					
					
					if (!actually_chosen_mon_action.soundid.Equals(string.Empty)) {
						Music_mgr.play_spell_sound(actually_chosen_mon_action.soundid);
					}
					
				}
				
				
				
				
				else {
					// Unknown action types log an error and cost a flat 15 time units, so the
					// fight still moves on.
					Debug.LogError("un-coded or unsupported monsteraction type: " + actually_chosen_mon_action.type);
					calculator.all_monsters[monacter].monstertimer += 15;
				}
				
				
				
				
			}
			
		}
		
		// Runs after every branch, including flee and self-removal. If players live and monsters
		// remain, the fight continues. If no monster remains, it is a victory, and if no player
		// lives, it is a defeat.
		if (calculator.anyone_alive()) {
			if (calculator.active_monsters_and_their_ID.Count > 0) {
				fightturn();
			}
			else {
				Debug.Log("all monsters dead or fled");
				fightoutcome = "victory";
				declare_victory();
			}
		}
		else {
			
			fightoutcome = "defeat";
			Debug.Log("declare_loss flag 1, added.");
			declare_loss();
			
		}
		
	}
	
	
	
}
