using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Set-up and the builder helpers that initiate_montypes_date (MonsterReferencer.MonsterTypes.cs) uses to fill
/// one monsterclass per creature. Every helper takes its values in the order the calls pass them
/// and writes them to the monsterclass / monsteraction fields the fight and log code read.
/// </summary>
public partial class MonsterReferencer : MonoBehaviour {

	/// <summary>
	/// One strength or weakness of a monster type, shown in the fight intro and the monster log once
	/// kills of that type + 1 exceed threshold; until then it shows as "?? ".
	/// </summary>
	public class monsterdetail {
		public int threshold;
		public string detail_text;
		/// <summary>
		/// True lists it under STRENGTH, false under WEAKNESS.
		/// </summary>
		public bool is_it_a_strength;

		public monsterdetail(int kills_needed, string text, bool strength) {
			this.threshold = kills_needed;
			this.detail_text = text;
			this.is_it_a_strength = strength;
		}
	}


	/// <summary>
	/// Boot step: builds the monster types, then the monster groups that refer to them by index.
	/// </summary>
	public void initiate_my_stuff() {
		initiate_montypes_date();
		initiate_mgroup_data();
	}//---------------------------------------


	//-------------------------------------------------------------- monsterclass setters

	/// <summary>
	/// Upper-case name and plural (log, fight intro), lower-case indefinite form (within a sentence),
	/// capitalised form (starts a message) and the object pronoun.
	/// </summary>
	void set_names(monsterclass m, string name, string pluralname, string sentencename, string bigsentencename, string thirdpersonname) {
		m.mon_name = name;
		m.mon_pluralname = pluralname;
		m.sentencename = sentencename;
		m.bigsentencename = bigsentencename;
		m.thirdpersonname = thirdpersonname;
	}

	void set_health(monsterclass m, int hp_min, int hp_max, int hp_regen, int hp_read_difficulty, bool does_it_bleed, bool is_it_an_undead) {
		m.hp_min = hp_min;
		m.hp_max = hp_max;
		m.hp_regen = hp_regen;
		m.hp_read_difficulty = hp_read_difficulty;
		m.does_it_bleed = does_it_bleed;
		m.is_it_an_undead = is_it_an_undead;
	}

	void set_mana(monsterclass m, int sp_min, int sp_max, int sp_regen) {
		m.sp_min = sp_min;
		m.sp_max = sp_max;
		m.sp_regen = sp_regen;
	}

	/// <summary>
	/// Below flee_considered_at_hp_percent the monster flees with flee_chance percent, below
	/// flee_hpcrit always.
	/// </summary>
	void set_flee_behaviour(monsterclass m, string flee_verb, int flee_considered_at_hp_percent, int flee_chance, int flee_hpcrit) {
		m.flee_verb = flee_verb;
		m.flee_considered_at_hp_percent = flee_considered_at_hp_percent;
		m.flee_chance = flee_chance;
		m.flee_hpcrit = flee_hpcrit;
	}

	void set_AC_and_evade(monsterclass m, int AC_slice, int AC_pierce, int AC_bludg, int evade) {
		m.AC_slice = AC_slice;
		m.AC_pierce = AC_pierce;
		m.AC_bludg = AC_bludg;
		m.evade = evade;
	}

	void set_lootmetrics(monsterclass m, int loot_mincount, int loot_maxcount, int loot_chancebyitem) {
		m.loot_mincount = loot_mincount;
		m.loot_maxcount = loot_maxcount;
		m.loot_chancebyitem = loot_chancebyitem;
	}

	void set_gold(monsterclass m, int chance_anygold_found, int gold_min, int gold_max) {
		m.chance_anygold_found = chance_anygold_found;
		m.gold_min = gold_min;
		m.gold_max = gold_max;
	}

	/// <summary>
	/// The ten resistances in the order monsterclass declares them: lightning, fire, cold, magic,
	/// poison, drain, stone, crit, sleep, paralysis.
	/// </summary>
	void set_resist(monsterclass m, int reselec, int resfire, int rescold, int resmagic, int respoison, int resdrain, int resstone, int rescrit, int ressleep, int resparal) {
		m.mon_reselec = reselec;
		m.mon_resfire = resfire;
		m.mon_rescold = rescold;
		m.mon_resmagic = resmagic;
		m.mon_respoison = respoison;
		m.mon_resdrain = resdrain;
		m.mon_resstone = resstone;
		m.mon_rescrit = rescrit;
		m.mon_ressleep = ressleep;
		m.mon_resparal = resparal;
	}


	//-------------------------------------------------------------- strengths and weaknesses
	// Each group is (kills needed to reveal it, label, true = strength / false = weakness).

	List<monsterdetail> define_2_attributes(int t1, string d1, bool s1, int t2, string d2, bool s2) {
		List<monsterdetail> details = new List<monsterdetail>();
		details.Add(new monsterdetail(t1, d1, s1));
		details.Add(new monsterdetail(t2, d2, s2));
		return details;
	}

	List<monsterdetail> define_3_attributes(int t1, string d1, bool s1, int t2, string d2, bool s2, int t3, string d3, bool s3) {
		List<monsterdetail> details = define_2_attributes(t1, d1, s1, t2, d2, s2);
		details.Add(new monsterdetail(t3, d3, s3));
		return details;
	}

	List<monsterdetail> define_4_attributes(int t1, string d1, bool s1, int t2, string d2, bool s2, int t3, string d3, bool s3, int t4, string d4, bool s4) {
		List<monsterdetail> details = define_3_attributes(t1, d1, s1, t2, d2, s2, t3, d3, s3);
		details.Add(new monsterdetail(t4, d4, s4));
		return details;
	}

	List<monsterdetail> define_5_attributes(int t1, string d1, bool s1, int t2, string d2, bool s2, int t3, string d3, bool s3, int t4, string d4, bool s4, int t5, string d5, bool s5) {
		List<monsterdetail> details = define_4_attributes(t1, d1, s1, t2, d2, s2, t3, d3, s3, t4, d4, s4);
		details.Add(new monsterdetail(t5, d5, s5));
		return details;
	}


	//-------------------------------------------------------------- actions
	// Shared meanings: dist_min..dist_max = distance to the closest player at which the action may be
	// chosen; chance = relative weight among the usable actions; timecost = time relative to base
	// speed; recharge_needed = recharge the action's timer must reach (0 = none), and the timer
	// starts the fight at a random value in recharge_start_min..recharge_start_max; mana = sp spent
	// (negative: sp gained).

	/// <summary>
	/// What every action has: its type, the distances to the nearest player it is used at, mana,
	/// chance, time cost, recharge and sound. The builders below add the rest.
	/// </summary>
	monsteraction new_action(string type, int dist_min, int dist_max, int mana, int chance, int timecost, int recharge_needed, int recharge_start_min, int recharge_start_max, string soundid) {
		monsteraction a = new monsteraction();
		a.type = type;
		a.distance_to_any_enemy_min = dist_min;
		a.distance_to_any_enemy_max = dist_max;
		a.mana_required = mana;
		a.chance_if_possible = chance;
		a.timecost_relevant_to_basespeed = timecost;
		a.recharge_needed = recharge_needed;
		a.recharge_start_at_fightcommence_min = recharge_start_min;
		a.recharge_start_at_fightcommence_max = recharge_start_max;
		a.soundid = soundid;
		return a;
	}

	/// <summary>
	/// Step toward the closest player. actions[0] of every type is this, and its time cost is also
	/// the monster's plain move cost. The call gives no recharge, and a basic move must always be
	/// available, so it has none (monsteraction's default of 100 would ration it).
	/// </summary>
	monsteraction new_ADVANCE_action(int dist_min, int dist_max, int chance, int timecost, string soundid) {
		return new_action("advance", dist_min, dist_max, 0, chance, timecost, 0, 0, 0, soundid);
	}

	/// <summary>
	/// Hits one adjacent player. damages: "type@min@max" or "type@n" (crit, cut, lifesteal, stone),
	/// "cold@min@max@freeze".
	/// </summary>
	monsteraction new_MELEE_action(int dist_min, int dist_max, int mana, int chance, int timecost, int recharge_needed, int recharge_start_min, int recharge_start_max, int accuracy, string soundid, string actiontext, string[] damages) {
		monsteraction a = new_action("melee", dist_min, dist_max, mana, chance, timecost, recharge_needed, recharge_start_min, recharge_start_max, soundid);
		a.accuracy = accuracy;
		a.actiontext = actiontext;
		a.damages = new List<string>(damages);
		return a;
	}

	/// <summary>
	/// Ranged hit on one player in dist_min..dist_max. A shot only goes at players the monster can
	/// see, so line of sight is always needed (cover lowers accuracy, full cover blocks it).
	/// </summary>
	monsteraction new_SHOOT_action(int dist_min, int dist_max, int mana, int chance, int timecost, int recharge_needed, int recharge_start_min, int recharge_start_max, int accuracy, string soundid, string actiontext, string[] damages) {
		monsteraction a = new_MELEE_action(dist_min, dist_max, mana, chance, timecost, recharge_needed, recharge_start_min, recharge_start_max, accuracy, soundid, actiontext, damages);
		a.type = "shoot";
		a.lineofsightneeded = true;
		return a;
	}

	/// <summary>
	/// Brings output_min..output_max monsters of type summoned_type (an index into monstertypes);
	/// placement is "edge", "edge_all", "close by" or "close to player".
	/// </summary>
	monsteraction new_SUMMON_action(int dist_min, int dist_max, string other_condition, int mana, int chance, int timecost, int summoned_type, int count_min, int count_max, string placement, int recharge_needed, int recharge_start_min, int recharge_start_max, string soundid, string actiontext) {
		monsteraction a = new_action("summon", dist_min, dist_max, mana, chance, timecost, recharge_needed, recharge_start_min, recharge_start_max, soundid);
		a.other_condition = other_condition;
		a.output_id = summoned_type;
		a.output_min = count_min;
		a.output_max = count_max;
		a.output_type = new List<string>();
		a.output_type.Add(placement);
		a.actiontext = actiontext;
		return a;
	}

	/// <summary>
	/// Hits every player within dam_range of the monster. impact is the drawn effect ("fire",
	/// "frost", "poison", "smoke", "fire arena", "poison arena" or empty for none). With
	/// playerimpactshown the message lists each victim's damage after actiontext.
	/// </summary>
	monsteraction new_BLAST_action(int dist_min, int dist_max, int mana, int chance, int timecost, int recharge_needed, int recharge_start_min, int recharge_start_max, int accuracy, bool lineofsightneeded, bool playerimpactshown, int dam_range, string impact, string soundid, string actiontext, string[] damages) {
		monsteraction a = new_MELEE_action(dist_min, dist_max, mana, chance, timecost, recharge_needed, recharge_start_min, recharge_start_max, accuracy, soundid, actiontext, damages);
		a.type = "blast";
		a.lineofsightneeded = lineofsightneeded;
		a.playerimpactshown = playerimpactshown;
		a.dam_range_max = dam_range;
		a.output_type = new List<string>();
		a.output_type.Add(impact);
		return a;
	}

	/// <summary>
	/// Sends a ball up to dist_max tiles away that hits every player within dam_range (area) of where
	/// it lands. output_type[0] is the "hit optimal tile:true/false" option, output_type[1] the drawn
	/// ball ("fire ball", "frost ball", "lightning ball").
	/// </summary>
	monsteraction new_BALL_action(int dist_min, int dist_max, int mana, int chance, int timecost, int recharge_needed, int recharge_start_min, int recharge_start_max, int accuracy, bool lineofsightneeded, bool playerimpactshown, int dam_range, bool hit_optimal_tile, string balltype, string soundid, string actiontext, string[] damages) {
		monsteraction a = new_BLAST_action(dist_min, dist_max, mana, chance, timecost, recharge_needed, recharge_start_min, recharge_start_max, accuracy, lineofsightneeded, playerimpactshown, dam_range, hit_optimal_tile ? "hit optimal tile:true" : "hit optimal tile:false", soundid, actiontext, damages);
		a.type = "ball";
		a.output_type.Add(balltype);
		return a;
	}

	/// <summary>
	/// Leaps output_min..output_max tiles toward the party. output_type[0] is the teleport flag (as
	/// for RETREAT), output_type[1] "true" draws smoke around the landing tile.
	/// </summary>
	monsteraction new_JUMP_action(int dist_min, int dist_max, int chance, int timecost, int mana, int jump_min, int jump_max, bool teleport, bool smoke, int recharge_needed, int recharge_start_min, int recharge_start_max, string soundid, string actiontext) {
		monsteraction a = new_action("jump", dist_min, dist_max, mana, chance, timecost, recharge_needed, recharge_start_min, recharge_start_max, soundid);
		a.output_min = jump_min;
		a.output_max = jump_max;
		a.output_type = new List<string>();
		a.output_type.Add(teleport ? "true" : "false");
		a.output_type.Add(smoke ? "true" : "false");
		a.actiontext = actiontext;
		return a;
	}

	/// <summary>
	/// Self-buff lasting output_min..output_max, shown as buffname; effects like "resfire@35@50".
	/// </summary>
	monsteraction new_BUFFSELF_action(int dist_min, int dist_max, string other_condition, int mana, int chance, int timecost, int duration_min, int duration_max, string buffname, int recharge_needed, int recharge_start_min, int recharge_start_max, string soundid, string actiontext, string[] effects) {
		monsteraction a = new_action("buff self", dist_min, dist_max, mana, chance, timecost, recharge_needed, recharge_start_min, recharge_start_max, soundid);
		a.other_condition = other_condition;
		a.output_min = duration_min;
		a.output_max = duration_max;
		a.target_condition_displaytext = buffname;
		a.actiontext = actiontext;
		a.damages = new List<string>(effects);
		return a;
	}

	/// <summary>
	/// Debuff on "ALL" players, or on one "HEALTHIEST", "SPELLCASTER" or random ("RANDOM") player
	/// within dam_range; lasts output_min..output_max, shown as debuffname.
	/// </summary>
	monsteraction new_DEBUFFENEMIES_action(int dist_min, int dist_max, string other_condition, int mana, int chance, int timecost, string targets, int dam_range, int duration_min, int duration_max, string debuffname, int recharge_needed, int recharge_start_min, int recharge_start_max, string soundid, string actiontext, string[] effects) {
		monsteraction a = new_BUFFSELF_action(dist_min, dist_max, other_condition, mana, chance, timecost, duration_min, duration_max, debuffname, recharge_needed, recharge_start_min, recharge_start_max, soundid, actiontext, effects);
		a.type = "debuff enemies";
		a.output_type = new List<string>();
		a.output_type.Add(targets);
		a.dam_range_max = dam_range;
		return a;
	}

	/// <summary>
	/// Heals output_min..output_max hp; a tenth of it also cures bleeding and/or poison when asked.
	/// </summary>
	monsteraction new_HEALSELF_action(int dist_min, int dist_max, string other_condition, int mana, int chance, int timecost, int heal_min, int heal_max, bool heals_bleeding, bool heals_poison, int recharge_needed, int recharge_start_min, int recharge_start_max, string soundid, string actiontext) {
		monsteraction a = new_action("heal self", dist_min, dist_max, mana, chance, timecost, recharge_needed, recharge_start_min, recharge_start_max, soundid);
		a.other_condition = other_condition;
		a.output_min = heal_min;
		a.output_max = heal_max;
		a.output_type = new List<string>();
		if (heals_bleeding) {
			a.output_type.Add("heal bleeding");
		}
		if (heals_poison) {
			a.output_type.Add("heal poison");
		}
		a.actiontext = actiontext;
		return a;
	}

	/// <summary>
	/// Moves output_min..output_max tiles away to a tile at least min_distance_after from every
	/// player. output_type[0] is the teleport flag ("true"/"false").
	/// </summary>
	monsteraction new_RETREAT_action(int dist_min, int dist_max, int min_distance_after, string other_condition, int chance, int timecost, int mana, int move_min, int move_max, bool teleport, int recharge_needed, int recharge_start_min, int recharge_start_max, string soundid, string actiontext) {
		monsteraction a = new_action("retreat", dist_min, dist_max, mana, chance, timecost, recharge_needed, recharge_start_min, recharge_start_max, soundid);
		a.output_id = min_distance_after;
		a.other_condition = other_condition;
		a.output_min = move_min;
		a.output_max = move_max;
		a.output_type = new List<string>();
		a.output_type.Add(teleport ? "true" : "false");
		a.actiontext = actiontext;
		return a;
	}

	/// <summary>
	/// Shows actiontext as a message of its own (no name in front).
	/// </summary>
	monsteraction new_TELL_action(int dist_min, int dist_max, int mana, int chance, int timecost, int recharge_needed, int recharge_start_min, int recharge_start_max, string soundid, string actiontext) {
		monsteraction a = new_action("tell", dist_min, dist_max, mana, chance, timecost, recharge_needed, recharge_start_min, recharge_start_max, soundid);
		a.actiontext = actiontext;
		return a;
	}

	/// <summary>
	/// The monster removes itself from the fight, credited to nobody. The call gives no text, so the
	/// action has none (an empty actiontext shows no message, the default would be printed).
	/// </summary>
	monsteraction new_DIE_action(int dist_min, int dist_max, int chance, int timecost, int recharge_needed, int recharge_start_min, int recharge_start_max, string soundid, bool show_a_skull) {
		monsteraction a = new_action("die", dist_min, dist_max, 0, chance, timecost, recharge_needed, recharge_start_min, recharge_start_max, soundid);
		a.actiontext = string.Empty;
		a.show_a_skull = show_a_skull;
		return a;
	}
}
