/*
 * Resolves one monster's attack on one player in the fight scene. It rolls stun, paralysis and a
 * critical hit, then adds physical damage reduced by armour and elemental damage reduced by
 * resistances. It also applies bleed, freeze and poison, and can heal the monster through
 * lifesteal. The total goes to take_damage_and_show_damagetext_and_vibrate, after which the
 * player's conditions and display are refreshed and a fight message is built. All state lives in
 * players, calculator.fight_playerdata and calculator.all_monsters, indexed by the target and
 * actor ids carried in damp.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class FightSceneManagement : ManagersThatResizeStuff {

				/// <summary>
				/// The order of steps matters: stun and paralysis are set before any damage, the
				/// crit roll comes before the physical blocks that use it, and the cut check sits
				/// between pierce and bludgeon, so bleed only sees slice and pierce damage.
				/// </summary>
				void damagetoplayer(damageparametersClass damp) {		//class storing all the essential parameters
								string damagemessageend;
								int i = 0 + damp.target_id;      //target is a player
								int j = 0 + damp.actor_id;       //actor is a monster
								bool playerispoisoned = false;
								bool playerisfrozen = false;
								string stunmessage = string.Empty;
								bool critted = false;
								int lifestealactual = 0;
								string sentence = string.Empty;
								int totaldamage = 0;
								int damagetotry;
								int damagetoplayer;
								int electricalresist;
								float thisplayerAC;
								int critchance = 0 + damp.crit_chance;

								int stun_chance = 0 + damp.stun_chance; ;
								// Random.Range with ints returns 0 to 99, so a stun_chance of 100
								// or more always stuns and 0 never does.
								if (UnityEngine.Random.Range(0, 100) < stun_chance) {
												bool stunresisted = false;
												// Skill 34 acts as a percent chance to shrug the
												// stun off; its use is recorded only when the player
												// has some of it.
												int stun_resist_perc = players[i].what_is_skill_prof(34, true);
												if (stun_resist_perc > 0) {
																if (UnityEngine.Random.Range(0, 100) < stun_resist_perc) {
																				stunresisted = true;
																}
																calculator.record_skilluse_and_record_potential_gain(i, 34);
												}
												if (!stunresisted) {
																stunmessage = "stunning";
																int totalspeed = calculator.calc_real_playerspeed_after_fightspells(i);
																// Base stun time falls as speed rises, and Max(1,
																// ...) keeps a zero speed from dividing by zero;
																// speed 50 gives 200.
																int initialstuntime = 10000 / Mathf.Max(1, totalspeed);
																int stunpower = 0 + damp.stun_strength; ;
																int difficulty_stun = 100;
																// The nested checks add 15, 15, 10 and 10 for
																// difficulty above 4, 5, 6 and 7, so stun power ends
																// between 100% and 150%; at difficulty 6 a strength
																// of 20 becomes 26.
																if (difficulty > 4) {
																				difficulty_stun += 15;
																				if (difficulty > 5) {
																								difficulty_stun += 15;
																								if (difficulty > 6) {
																												difficulty_stun += 10;
																												if (difficulty > 7) {
																																difficulty_stun += 10;
																												}
																								}
																				}
																}
																stunpower = stunpower * difficulty_stun / 100;
																// Stuns do not stack: the ticker keeps whichever is
																// longer, the new stun scaled down by strength or
																// the one already running; 200 time, 26 power and 40
																// strength give 130.
																calculator.fight_playerdata[i].stunticker = Mathf.Max((initialstuntime * stunpower) / players[i].plrealSTR, calculator.fight_playerdata[i].stunticker);
																calculator.fight_playerdata[i].stuntype = "stunned";

												}
								}
								int paralyse_chance = 0 + damp.paralyse_chance;
								int paralyse_strength = 0 + damp.paralyse_strength;
								// Paralysis resistance cuts both the chance and the strength, and
								// is subtracted from the strength once more. With chance 60,
								// strength 50 and resistance 20, the attempt is 48% and the added
								// ticks are 40 - 20 = 20.
								if (paralyse_strength > 0) {
												int respara = calculator.respara_forplayer_afterfightspells(i);
												int paraattempt = paralyse_chance * (100 - respara) / 100;
												int parabypercent = paralyse_strength * (100 - respara) / 100 - respara;
												if (paraattempt > 0 && parabypercent > 0 && UnityEngine.Random.Range(0, 100) < paraattempt) {
																stunmessage = "paralysing";
																// Unlike a stun, paralysis adds to the existing
																// ticker, because parabypercent is positive here. It
																// also replaces the stun type and the message word.
																calculator.fight_playerdata[i].stunticker = Mathf.Max(calculator.fight_playerdata[i].stunticker + parabypercent, calculator.fight_playerdata[i].stunticker);
																calculator.fight_playerdata[i].stuntype = "paralysed";
												}
								}

								// A crit needs two rolls: one below critchance and then one above
								// the player's crit resistance, so a resistance of 99 or more
								// blocks every crit.
								if (critchance > 0) {
												float rescrit = calculator.rescrit_forplayer_afterfightspells(i);
												if (UnityEngine.Random.Range(0, 100) < critchance) {
																if (UnityEngine.Random.Range(0, 100) > rescrit) {
																				critted = true;
																}
												}
								}
								int critbymagicpercentracialdef = 0;
								// Sums the physical damage percentages of active fight spells
								// aimed at all monsters, at everyone, or at this monster alone.
								// The total scales every physical damage type below.
								for (int fi = 0; fi < calculator.active_fightspells.Count; fi++) {
												fightspellClass thisfs = calculator.active_fightspells[fi];
												if (thisfs.targetgroup.Equals("monsters") | thisfs.targetgroup.Equals("all") | (thisfs.targetgroup.Equals("monster") & thisfs.targetID == j)) {
																critbymagicpercentracialdef += thisfs.physdamageimpact_percent;
												}
								}
								// The fight-spell armour bonus is added on top of each of the
								// slice, pierce and bludgeon armour values.
								float thisplayerACcomppp = (float)(calculator.calc_ACboost_for_player_from_fightspells(i));

								bool creatures_commenting_to_fight_happen_now = false;
								int damage_slice_max = 0 + damp.dam_slice_max;
								int damage_slice_min = 0 + damp.dam_slice_min;
								if (damage_slice_max > 0) {
												// Marks the hit as physical so the physical hit
												// sound can play later; any elemental part clears
												// this again.
												creatures_commenting_to_fight_happen_now = true;
												thisplayerAC = players[i].plAC_slice + thisplayerACcomppp;
												if (critted) {
																// On a crit the damage is the maximum times 1.0 up
																// to (2.0 + addfactorcrit/10). At difficulty 7,
																// addfactorcrit is 14 + 2 = 16, so the factor runs
																// from 1.0 to 3.6; the crit also halves armour.
																int addfactorcrit = difficulty * 2;
																if (difficulty > 6) {
																				addfactorcrit += (difficulty - 6) * 2;
																}
																damagetotry = damage_slice_max * (UnityEngine.Random.Range(0, 11 + addfactorcrit) + 10) / 10;
																thisplayerAC /= 2f;
												}
												else {
																// The +1 is needed because the int Range excludes
																// its upper bound, so the maximum itself can be
																// rolled.
																damagetotry = UnityEngine.Random.Range(damage_slice_min, damage_slice_max + 1);
												}
												damagetotry = damagetotry * (100 + critbymagicpercentracialdef) / 100;
												// Armour first subtracts a tenth of itself, then
												// multiplies by 0.95 per 10 points. Damage 50
												// against armour 40 gives (50 - 4) * 0.8145 ≈ 37;
												// the result never goes below 0.
												damagetoplayer = Mathf.Max(0, (int)((float)(damagetotry - (0.1f * thisplayerAC)) * Mathf.Pow(0.95f, thisplayerAC / 10f)));
												totaldamage += damagetoplayer;
								}
								int damage_pierce_max = 0 + damp.dam_pierce_max;
								int damage_pierce_min = 0 + damp.dam_pierce_min;
								if (damage_pierce_max > 0) {
												creatures_commenting_to_fight_happen_now = true;
												thisplayerAC = players[i].plAC_pierce + thisplayerACcomppp;
												if (critted) {
																// Here the crit bonus is only difficulty * 2,
																// without the extra step above difficulty 6 that
																// slice and bludgeon get.
																damagetotry = damage_pierce_max * (UnityEngine.Random.Range(0, 11 + difficulty * 2) + 10) / 10;
																thisplayerAC /= 2f;
												}
												else {
																damagetotry = UnityEngine.Random.Range(damage_pierce_min, damage_pierce_max + 1);
												}
												damagetotry = damagetotry * (100 + critbymagicpercentracialdef) / 100;
												damagetoplayer = Mathf.Max(0, (int)((float)(damagetotry - (0.1f * thisplayerAC)) * Mathf.Pow(0.95f, thisplayerAC / 10f)));
												totaldamage += damagetoplayer;
								}
								int bleeddivisor = 25;
								int cut_chance = 0 + damp.cut_chance;
								if (cut_chance > 0) {
												if (UnityEngine.Random.Range(0, 100) < cut_chance) {
																// A successful cut adds a twenty-fifth of the damage
																// so far to existing bleed, always at least 1; 60
																// damage adds 2.
																calculator.fight_playerdata[i].bleedeffect = Mathf.Max(1, totaldamage / bleeddivisor) + calculator.fight_playerdata[i].bleedeffect;
												}
								}
								int damage_bludg_max = 0 + damp.dam_bludg_max;
								int damage_bludg_min = 0 + damp.dam_bludg_min;
								if (damage_bludg_max > 0) {
												creatures_commenting_to_fight_happen_now = true;
												thisplayerAC = players[i].plAC_bludg + thisplayerACcomppp;
												// This crit factor is worked out even when there was
												// no crit; it is only used in the crit branch.
												int addfactorcrit = difficulty * 2;
												if (difficulty > 6) {
																addfactorcrit += (difficulty - 6) * 2;
												}
												if (critted) {
																damagetotry = damage_bludg_max * (UnityEngine.Random.Range(0, 11 + addfactorcrit) + 10) / 10;
																thisplayerAC /= 2f;
												}
												else {
																damagetotry = UnityEngine.Random.Range(damage_bludg_min, damage_bludg_max + 1);
												}
												damagetotry = damagetotry * (100 + critbymagicpercentracialdef) / 100;
												damagetoplayer = Mathf.Max(0, (int)((float)(damagetotry - (0.1f * thisplayerAC)) * Mathf.Pow(0.95f, thisplayerAC / 10f)));
												totaldamage += damagetoplayer;
								}

								bool particles_wanted_elemental = damp.particles_wanted_for_elemental_hit;
								bool sound_wanted_elemental = damp.sound_wanted_for_elemental_hit;
								bool sound_wanted_physical = damp.sound_wanted_for_physical_hit;

								int damage_elec_max = 0 + damp.dam_elec_max;
								int damage_elec_min = 0 + damp.dam_elec_min;
								if (damage_elec_max > 0) {
												// Any elemental part clears the physical flag, so a
												// hit that mixes in an element plays its elemental
												// sound and not the physical one.
												creatures_commenting_to_fight_happen_now = false;
												damagetotry = UnityEngine.Random.Range(damage_elec_min, damage_elec_max + 1);
												// electricalresist is reused to hold each element's
												// resistance in turn. A resistance above 100 clamps
												// the damage to 0, while a negative one increases
												// it.
												electricalresist = calculator.reselec_forplayer_afterfightspells(i);
												damagetoplayer = Mathf.Max(0, damagetotry * (100 - electricalresist) / 100);
												totaldamage += damagetoplayer;

												if (particles_wanted_elemental) {
																visualiser.show_particles_elec_timing_per_previous_instructions(calculator.fight_playerdata[i].posx, calculator.fight_playerdata[i].posy);
												}
												if (sound_wanted_elemental) {
																Music_mgr.play_lightning_sound();
												}
								}
								int damage_fire_max = 0 + damp.dam_fire_max;
								int damage_fire_min = 0 + damp.dam_fire_min;
								if (damage_fire_max > 0) {
												creatures_commenting_to_fight_happen_now = false;
												damagetotry = UnityEngine.Random.Range(damage_fire_min, damage_fire_max + 1);
												electricalresist = calculator.resfire_forplayer_afterfightspells(i);
												damagetoplayer = Mathf.Max(0, damagetotry * (100 - electricalresist) / 100);
												totaldamage += damagetoplayer;

												// Fire damage melts existing cold effect point for
												// point, stopping at zero.
												if (calculator.fight_playerdata[i].coldeffect > 0) {
																calculator.fight_playerdata[i].coldeffect = Mathf.Max(0, calculator.fight_playerdata[i].coldeffect - Mathf.Max(0, damagetoplayer));
												}

												if (particles_wanted_elemental) {
																visualiser.show_particles_fire_timing_per_previous_instructions(calculator.fight_playerdata[i].posx, calculator.fight_playerdata[i].posy);
												}
												if (sound_wanted_elemental) {
																Music_mgr.play_fight_sound("fire");
												}
								}
								int damage_drain_max = 0 + damp.dam_drain_max;
								int damage_drain_min = 0 + damp.dam_drain_min;
								if (damage_drain_max > 0) {
												creatures_commenting_to_fight_happen_now = false;
												damagetotry = UnityEngine.Random.Range(damage_drain_min, damage_drain_max + 1);
												electricalresist = calculator.resdrain_forplayer_afterfightspells(i);
												damagetoplayer = Mathf.Max(0, damagetotry * (100 - electricalresist) / 100);

												totaldamage += damagetoplayer;
												if (particles_wanted_elemental) { }



												if (sound_wanted_elemental) { }
								}
								int damage_cold_max = 0 + damp.dam_cold_max;
								int damage_cold_min = 0 + damp.dam_cold_min;
								int cold_freeze_qual = 0 + damp.cold_freeze;
								if (damage_cold_max > 0) {
												creatures_commenting_to_fight_happen_now = false;
												damagetotry = UnityEngine.Random.Range(damage_cold_min, damage_cold_max + 1);
												electricalresist = calculator.rescold_forplayer_afterfightspells(i);
												damagetoplayer = Mathf.Max(0, damagetotry * (100 - electricalresist) / 100);
												totaldamage += damagetoplayer;
												// Freeze strength is cut by cold resistance; the
												// player only counts as frozen, and cold effect only
												// grows, if something remains.
												cold_freeze_qual = Mathf.Max(0, cold_freeze_qual * (100 - electricalresist) / 100);
												if (cold_freeze_qual > 0) {
																playerisfrozen = true;
																calculator.fight_playerdata[i].coldeffect = calculator.fight_playerdata[i].coldeffect + cold_freeze_qual;
												}

												if (particles_wanted_elemental) {
																visualiser.show_particles_cold_timing_per_previous_instructions(calculator.fight_playerdata[i].posx, calculator.fight_playerdata[i].posy);
												}
												if (sound_wanted_elemental) {
																Music_mgr.play_fight_sound("freeze");
												}
								}
								int damage_magic_max = 0 + damp.dam_magic_max;
								int damage_magic_min = 0 + damp.dam_magic_min;
								if (damage_magic_max > 0) {
												creatures_commenting_to_fight_happen_now = false;
												damagetotry = UnityEngine.Random.Range(damage_magic_min, damage_magic_max + 1);
												electricalresist = calculator.resmagic_forplayer_afterfightspells(i);
												damagetoplayer = Mathf.Max(0, damagetotry * (100 - electricalresist) / 100);

												totaldamage += damagetoplayer;
												if (particles_wanted_elemental) { }
												if (sound_wanted_elemental) { }
								}
								int damage_poison_max = 0 + damp.dam_poison_max;
								int damage_poison_min = 0 + damp.dam_poison_min;
								if (damage_poison_max > 0) {
												// Poison adds nothing to this hit's damage, and
												// resistance does not reduce it; the roll goes
												// straight onto the poison ticker to be dealt later.
												damagetotry = UnityEngine.Random.Range(damage_poison_min, damage_poison_max + 1);
												playerispoisoned = true;
												calculator.fight_playerdata[i].poisonticker = calculator.fight_playerdata[i].poisonticker + damagetotry;

												if (particles_wanted_elemental) {
																visualiser.show_particles_poison_immediate(calculator.fight_playerdata[i].posx, calculator.fight_playerdata[i].posy);
												}
												if (sound_wanted_elemental) { }
								}
								// This copy of the total is the figure shown on screen, used in
								// messages and passed to the damage call.
								int damageforscreenandlifesteal = 0 + totaldamage;

								int htp;
								int ltp;
								int ltm;
								// Lifesteal is based on the damage the player can actually lose,
								// capped at current hp. The percentage is rounded half up through
								// the remainder, never below 1. Then it is capped at the monster's
								// missing hp. For 37 damage at 35%, 1295 / 100 = 12 with remainder
								// 95, so 13 is stolen.
								if (damp.lifesteal_percentage > 0) {
												htp = Mathf.Min(totaldamage, players[i].plhp);
												ltp = Mathf.Max(1, Mathf.Min(htp, damp.lifesteal_percentage * htp / 100));
												if (((damp.lifesteal_percentage * htp) % 100) > 49 & ltp < htp) {
																ltp++;
												}
												ltm = Mathf.Min(ltp, calculator.all_monsters[j].hpmax - calculator.all_monsters[j].hp);
												lifestealactual = 0 + ltm;
								}
								else {
												lifestealactual = 0;
								}
								// Only a purely physical hit reaches this sound, since every
								// elemental block cleared the flag.
								if (creatures_commenting_to_fight_happen_now) {
												if (sound_wanted_physical) { Music_mgr.play_physical_hit_sound(); }
								}




								if (lifestealactual > 0) {
												// The heal is applied and shown before the player
												// takes damage, and is capped at the monster's
												// maximum hp.
												calculator.all_monsters[j].hp = Mathf.Min(calculator.all_monsters[j].hpmax, calculator.all_monsters[j].hp + lifestealactual);
												show_hpimpact(lifestealactual, "heal", calculator.all_monsters[j].posx, calculator.all_monsters[j].posy);

								}
								// Returns whether the player died, which decides between the
								// normal message and the killing message.
								bool deadaftertakingdamage = take_damage_and_show_damagetext_and_vibrate(i, damageforscreenandlifesteal, "damage");

								// Conditions are refreshed before the display, so the display
								// reflects the new bleed, poison, cold and stun values.
								update_playerconditions(i);
								update_playerdisplay(i);

								// Pronoun used in every suffix of the fight message.
								string hisorherstr = "him";
								if (!players[i].is_male) {
												hisorherstr = "her";
								}


								if (!deadaftertakingdamage) {
												// The short form is for hits on several targets: it
												// has no monster name, verb or full stop, and is
												// appended to multipletargetmessage.
												if (damp.just_short_dam_message) {
																sentence = players[i].playername + " (for " + damageforscreenandlifesteal + ")";
												}
												else {
																sentence = calculator.all_monsters[j].mc.bigsentencename + " " + damp.verb_for_fightmessage + " " + players[i].playername + " for " + damageforscreenandlifesteal + " points of damage";
												}

												// Suffixes are added in a fixed order: lifesteal,
												// freeze, poison, crit, then stun or paralysis,
												// which share one word.
												if (lifestealactual > 0) {
																sentence = sentence + ", stealing " + lifestealactual + " health";
												}
												if (playerisfrozen) {
																sentence = sentence + ", freezing " + hisorherstr;
												}
												if (playerispoisoned) {
																sentence = sentence + ", poisoning " + hisorherstr;
												}
												if (critted) {
																sentence = sentence + ", critically hitting " + hisorherstr;
												}
												if (!stunmessage.Equals(string.Empty)) {
																sentence = sentence + ", " + stunmessage + " " + hisorherstr;
												}
												
												if (damp.just_short_dam_message) {
																multipletargetmessage = multipletargetmessage + " " + sentence;
												}
												else {
																sentence = sentence + ".";
																show_message_short_retainer(sentence);
												}
								}
								else {
												// A killing blow mentions only the crit; lifesteal,
												// freeze, poison and stun are left out of the
												// message.
												damagemessageend = string.Empty;
												if (critted) {
																damagemessageend = ", critically hitting " + hisorherstr;
												}
												if (damp.just_short_dam_message) {
																sentence = players[i].playername + " (for " + damageforscreenandlifesteal + "), killing " + hisorherstr;
																multipletargetmessage = multipletargetmessage + " " + sentence;
												}
												else {
																sentence = calculator.all_monsters[j].mc.bigsentencename + " " + damp.verb_for_fightmessage + " " + players[i].playername + " for " +   damageforscreenandlifesteal   + " points of damage" + damagemessageend + ", killing " + hisorherstr + ".";
																show_message_short_retainer(sentence);
												}

												// Death handling runs only after the message is
												// built, so the message still uses the player's name
												// and data from before death.
												process_playerdeath(i);
								}
				}



}
