using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Compares two items of the same equipment slot for one hero, for the inventory's compare view
/// (InventoryScreenHandler.set_comparison_up): the left item is the candidate, the right one the
/// item the hero wears. run_comparison fills at most 10 rows; per row leftstats and rightstats
/// hold the texts and results says which side is better ("left", "right" or "equal").
/// </summary>
public class ItemcomparisonClass {

	public List<string> leftstats;
	public List<string> rightstats;
	public List<string> results;
	// Set by the caller before run_comparison; used for the names of insignia boosts.
	public SkillReferencer skill_ref;
	public SpellReferencer spell_ref;

	private Itemclass leftitem;
	private Itemclass rightitem;
	private List<bool> row_differs;

	private const int MAX_ROWS = 10;

	public ItemcomparisonClass(Itemclass l, Itemclass r) {
		leftitem = l;
		rightitem = r;
		leftstats = new List<string>();
		rightstats = new List<string>();
		results = new List<string>();
		row_differs = new List<bool>();
	}

	/// <summary>
	/// Rows for every stat either item has, in the order weapon, defence, attributes, chances,
	/// resistances, per-kill gains, insignia boosts, requirements. Weapon damage includes the
	/// hero's STR bonus over the weapon's requirement and the attack time the hero's speed gives,
	/// as Gamedata.calculate_playerstats counts them (at the lowest difficulty). With more than 10
	/// rows, rows whose values are equal go first, then the last rows.
	/// </summary>
	public void run_comparison(Playerclass hero) {
		leftstats = new List<string>();
		rightstats = new List<string>();
		results = new List<string>();
		row_differs = new List<bool>();

		// the hero's STR and speed without the worn (right) item, then with each item
		int str_right = Mathf.Max(2, hero.plrealSTR);
		int str_left = Mathf.Max(2, hero.plrealSTR - rightitem.str_plus + leftitem.str_plus);
		int speed_right = Mathf.Max(5, hero.plrealspeed);
		int speed_left = Mathf.Max(5, hero.plrealspeed - net_speed(rightitem) + net_speed(leftitem));

		// weapon
		if (leftitem.basespeed > 0 || rightitem.basespeed > 0) {
			add_row("Attack time ", attack_time(leftitem, speed_left), attack_time(rightitem, speed_right), false, string.Empty);
		}
		add_range_row("Slicing damage ", leftitem.dam_slice_min, str_bonus_max(leftitem, leftitem.dam_slice_max, str_left, 4), rightitem.dam_slice_min, str_bonus_max(rightitem, rightitem.dam_slice_max, str_right, 4));
		add_range_row("Piercing damage ", leftitem.dam_pierce_min, str_bonus_max(leftitem, leftitem.dam_pierce_max, str_left, 2), rightitem.dam_pierce_min, str_bonus_max(rightitem, rightitem.dam_pierce_max, str_right, 2));
		add_range_row("Force damage ", leftitem.dam_bludg_min, str_bonus_max(leftitem, leftitem.dam_bludg_max, str_left, 6), rightitem.dam_bludg_min, str_bonus_max(rightitem, rightitem.dam_bludg_max, str_right, 6));
		add_range_row("Fire damage ", leftitem.dam_fire_min, leftitem.dam_fire_max, rightitem.dam_fire_min, rightitem.dam_fire_max);
		add_range_row("Cold damage ", leftitem.dam_cold_min, leftitem.dam_cold_max, rightitem.dam_cold_min, rightitem.dam_cold_max);
		add_range_row("Lightning damage ", leftitem.dam_elec_min, leftitem.dam_elec_max, rightitem.dam_elec_min, rightitem.dam_elec_max);
		add_range_row("Magic damage ", leftitem.dam_magic_min, leftitem.dam_magic_max, rightitem.dam_magic_min, rightitem.dam_magic_max);
		add_range_row("Poison damage ", leftitem.dam_poison_min, leftitem.dam_poison_max, rightitem.dam_poison_min, rightitem.dam_poison_max);
		add_range_row("Drain damage ", leftitem.dam_drain_min, leftitem.dam_drain_max, rightitem.dam_drain_min, rightitem.dam_drain_max);
		if (leftitem.range > 1 || rightitem.range > 1) {
			add_row("Attack range ", Mathf.Max(1, leftitem.range), Mathf.Max(1, rightitem.range), true, string.Empty);
		}
		add_row("Accuracy ", leftitem.hit_boost, rightitem.hit_boost, true, string.Empty);

		// defence
		if (leftitem.AC_slice + leftitem.AC_pierce + leftitem.AC_bludg != 0 || rightitem.AC_slice + rightitem.AC_pierce + rightitem.AC_bludg != 0) {
			add_row_texts("DEF Sl/Pi/Fo " + leftitem.AC_slice + "/" + leftitem.AC_pierce + "/" + leftitem.AC_bludg,
				"DEF Sl/Pi/Fo " + rightitem.AC_slice + "/" + rightitem.AC_pierce + "/" + rightitem.AC_bludg,
				leftitem.AC_slice + leftitem.AC_pierce + leftitem.AC_bludg, rightitem.AC_slice + rightitem.AC_pierce + rightitem.AC_bludg, true);
		}
		add_row("Evade ", evade_for(leftitem, str_left), evade_for(rightitem, str_right), true, string.Empty);
		add_row("Speed ", net_speed_for(leftitem, str_left), net_speed_for(rightitem, str_right), true, string.Empty);

		// attributes
		add_row("Str ", leftitem.str_plus, rightitem.str_plus, true, string.Empty);
		add_row("Dex ", leftitem.dex_plus, rightitem.dex_plus, true, string.Empty);
		add_row("Health ", leftitem.hp_boost, rightitem.hp_boost, true, "%");
		add_row("Mana ", leftitem.sp_boost, rightitem.sp_boost, true, "%");
		add_row("Health regen ", leftitem.hp_regboost, rightitem.hp_regboost, true, string.Empty);
		add_row("Mana regen ", leftitem.sp_regboost, rightitem.sp_regboost, true, string.Empty);

		// chances
		add_row("Cut/bleed ", chance_with_str(leftitem.cut_chance, 0, leftitem, str_left), chance_with_str(rightitem.cut_chance, 0, rightitem, str_right), true, "%");
		add_row("Stun ", chance_with_str(leftitem.stun_chance, 2, leftitem, str_left), chance_with_str(rightitem.stun_chance, 2, rightitem, str_right), true, "%");
		add_row("Petrify ", leftitem.stone_chance, rightitem.stone_chance, true, "%");
		add_row("Crit ", leftitem.crit_chance, rightitem.crit_chance, true, "%");
		add_row("Lifesteal ", leftitem.lifesteal_perc, rightitem.lifesteal_perc, true, "%");
		add_row("vs. undead ", leftitem.undead_boost, rightitem.undead_boost, true, "%");

		// resistances
		add_row("Res fire ", leftitem.res_fire, rightitem.res_fire, true, "%");
		add_row("Res cold ", leftitem.res_cold, rightitem.res_cold, true, "%");
		add_row("Res lightning ", leftitem.res_elec, rightitem.res_elec, true, "%");
		add_row("Res poison ", leftitem.res_poison, rightitem.res_poison, true, "%");
		add_row("Res magic ", leftitem.res_magic, rightitem.res_magic, true, "%");
		add_row("Res drain ", leftitem.res_drain, rightitem.res_drain, true, "%");
		add_row("Res stoning ", leftitem.res_stone, rightitem.res_stone, true, "%");
		add_row("Res crit ", leftitem.res_crit, rightitem.res_crit, true, "%");
		add_row("Res sleep ", leftitem.res_sleep, rightitem.res_sleep, true, "%");
		add_row("Res paralysis ", leftitem.res_paral, rightitem.res_paral, true, "%");

		// per kill
		add_row("Health per kill ", leftitem.hp_perkill, rightitem.hp_perkill, true, "%");
		add_row("Mana per kill ", leftitem.sp_perkill, rightitem.sp_perkill, true, "%");
		add_row("Speed per kill ", leftitem.speed_perkill, rightitem.speed_perkill, true, string.Empty);

		// insignia boosts, one row per skill or spell either item boosts
		add_boost_rows();

		// requirements: lower is better; the hero's lack is marked
		if (leftitem.str_req > 1 || rightitem.str_req > 1) {
			add_row_texts(requirement_text("Str needed ", leftitem.str_req, str_left), requirement_text("Str needed ", rightitem.str_req, str_right), leftitem.str_req, rightitem.str_req, false);
		}
		if (leftitem.dex_req > 1 || rightitem.dex_req > 1) {
			add_row_texts(requirement_text("Dex needed ", leftitem.dex_req, hero.plrealDEX - rightitem.dex_plus + leftitem.dex_plus), requirement_text("Dex needed ", rightitem.dex_req, hero.plrealDEX), leftitem.dex_req, rightitem.dex_req, false);
		}

		cut_to_max_rows();
	}

	int net_speed(Itemclass item) {
		return item.speed_plus - item.speed_malus;
	}

	int attack_time(Itemclass item, int speed) {
		if (item.basespeed > 0) {
			return item.basespeed * 100 / speed;
		}
		return 10000 / speed;
	}

	// Max damage raised by STR over the requirement, by percent per point (4 slice, 2 pierce,
	// 6 force), as in Gamedata.calculate_playerstats.
	int str_bonus_max(Itemclass item, int maxdam, int str, int percent_per_point) {
		if (item.basespeed > 0 && str > item.str_req) {
			return maxdam * (100 + (str - item.str_req) * percent_per_point) / 100;
		}
		return maxdam;
	}

	int chance_with_str(int chance, int percent_per_point, Itemclass item, int str) {
		if (item.basespeed > 0 && chance > 0 && str > item.str_req) {
			return chance + (str - item.str_req) * percent_per_point;
		}
		return chance;
	}

	// STR relief of armour penalties: percent of STR over the requirement, 0 to 100.
	int str_relief(Itemclass item, int str) {
		if (item.str_req > 1) {
			return Mathf.Min(100, Mathf.Max(0, str * 100 / item.str_req - 100));
		}
		return 0;
	}

	int evade_for(Itemclass item, int str) {
		if (item.evade_plus < 0) {
			return item.evade_plus * (100 - str_relief(item, str)) / 100;
		}
		return item.evade_plus;
	}

	int net_speed_for(Itemclass item, int str) {
		return item.speed_plus - item.speed_malus * (100 - str_relief(item, str)) / 100;
	}

	string requirement_text(string label, int req, int herovalue) {
		if (herovalue < req) {
			return label + req + " (lack)";
		}
		return label + req;
	}

	void add_row(string label, int left, int right, bool higher_is_better, string unit) {
		if (left == 0 && right == 0) {
			return;
		}
		add_row_texts(label + left + unit, label + right + unit, left, right, higher_is_better);
	}

	// Damage ranges are compared by their sum (the average doubled).
	void add_range_row(string label, int leftmin, int leftmax, int rightmin, int rightmax) {
		if (leftmax <= 0 && rightmax <= 0) {
			return;
		}
		add_row_texts(label + leftmin + "-" + leftmax, label + rightmin + "-" + rightmax, leftmin + leftmax, rightmin + rightmax, true);
	}

	void add_row_texts(string lefttext, string righttext, int leftvalue, int rightvalue, bool higher_is_better) {
		leftstats.Add(lefttext);
		rightstats.Add(righttext);
		if (leftvalue == rightvalue) {
			results.Add("equal");
			row_differs.Add(false);
		}
		else if ((leftvalue > rightvalue) == higher_is_better) {
			results.Add("left");
			row_differs.Add(true);
		}
		else {
			results.Add("right");
			row_differs.Add(true);
		}
	}

	void add_boost_rows() {
		List<Itemclass.insignia_boosts> all = new List<Itemclass.insignia_boosts>();
		all.AddRange(leftitem.boosts);
		all.AddRange(rightitem.boosts);
		List<string> done = new List<string>();
		for (int i = 0; i < all.Count; i++) {
			string key = all[i].boost_type + "-" + all[i].boost_ID;
			if (done.Contains(key)) {
				continue;
			}
			done.Add(key);
			int left = boost_sum(leftitem, all[i].boost_type, all[i].boost_ID);
			int right = boost_sum(rightitem, all[i].boost_type, all[i].boost_ID);
			string label = boost_name(all[i].boost_type, all[i].boost_ID) + " +";
			add_row_texts(label + left, label + right, left, right, true);
		}
	}

	int boost_sum(Itemclass item, string boosttype, int id) {
		int sum = 0;
		for (int i = 0; i < item.boosts.Count; i++) {
			if (item.boosts[i].boost_type.Equals(boosttype) && item.boosts[i].boost_ID == id) {
				sum += item.boosts[i].boost_impact;
			}
		}
		return sum;
	}

	string boost_name(string boosttype, int id) {
		string name = null;
		if (boosttype.Equals("skill")) {
			name = skill_ref.skills_data[id].displayname_nobreak;
		}
		else if (boosttype.Equals("spell")) {
			name = spell_ref.spells_data[id].displayname_nobreak;
		}
		if (string.IsNullOrEmpty(name)) {
			name = boosttype + " " + id;
		}
		return name;
	}

	// Drops rows with equal values from the end first, then the last rows, down to 10.
	void cut_to_max_rows() {
		for (int i = results.Count - 1; i > -1 && results.Count > MAX_ROWS; i--) {
			if (!row_differs[i]) {
				remove_row(i);
			}
		}
		while (results.Count > MAX_ROWS) {
			remove_row(results.Count - 1);
		}
	}

	void remove_row(int i) {
		leftstats.RemoveAt(i);
		rightstats.RemoveAt(i);
		results.RemoveAt(i);
		row_differs.RemoveAt(i);
	}
}
