/*
 * Holds one concrete item: naming strings, price, identification and curse state, stat
 * requirements and bonuses, resistances, armour classes, min/max damage per damage type, on-hit
 * chances, per-kill gains and a list of insignia boosts. Every field is public and set by outside
 * code, and only the boosts list is created here. A new item therefore starts with zero in every
 * number and null in every string.
 */
using UnityEngine;
using System.Collections.Generic;

public class Itemclass {
	
	public int item_ID;
	public string item_class;
	public string condition;
	public string prefix;
	public string suffix;
	public string fullname;
	public int price;
	public string identified;
	public string unid_fulltext;
	public int curse;
	public string fulltext;

	public int str_req;
	public int dex_req;
	
	public int str_plus;
	public int dex_plus;
	
	public int speed_plus;
	public int speed_malus;

	public int hp_boost;
	public int hp_regboost;
	public int sp_boost;
	public int sp_regboost;
	
	
	public int res_elec;
	public int res_fire;
	public int res_cold;
	public int res_magic;
	public int res_poison;
	public int res_drain;
	public int res_stone;
	public int res_crit;
	public int res_sleep;
	public int res_paral;
	
	public int res_dontuse1;
	public int res_dontuse2;
	
	public int AC_slice;
	public int AC_pierce;
	public int AC_bludg;
	public int evade_plus;
	
	public int dam_slice_min;
	public int dam_slice_max;
	public int dam_pierce_min;
	public int dam_pierce_max;
	public int dam_bludg_min;
	public int dam_bludg_max;
	
	public int dam_fire_min;
	public int dam_fire_max;
	
	public int dam_cold_min;
	public int dam_cold_max;
	public int dam_cold_slow;
	
	public int dam_elec_min;
	public int dam_elec_max;
	
	public int dam_magic_min;
	public int dam_magic_max;
	
	public int dam_poison_min;
	public int dam_poison_max;
	
	public int dam_drain_min;
	public int dam_drain_max;
	
	public int cut_chance;
	public int stun_chance;
	public int stone_chance;
	public int crit_chance;
	public int lifesteal_perc;
	public int undead_boost;
	
	public int basespeed;
	public int range;
	public int hit_boost;
	
	public int hp_perkill;
	public int sp_perkill;
	public int speed_perkill;

	public List<insignia_boosts> boosts;
	
	/// <summary>
	/// Creating the list here lets callers add boosts at once without checking for null.
	/// </summary>
	public Itemclass(){
		boosts = new List<insignia_boosts>();
	}
	
	/// <summary>
	/// One boost on an item, stored exactly as passed: boost_type is the kind string, boost_ID says
	/// which one and boost_impact gives its strength.
	/// </summary>
	public class insignia_boosts{
		public string boost_type;
		public int boost_ID;
		public int boost_impact;
		
		public insignia_boosts(string skillorspell, int skillspellid, int strength){
			boost_type = skillorspell;
			boost_ID = skillspellid;
			boost_impact = strength;
		}
		
	}
}
