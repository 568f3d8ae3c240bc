/*
 * Describes an item type template: its name and class, mana and price ranges, rarity values per
 * tier, forbidden conditions, prefixes and suffixes, allowed classes, requirements, attack range
 * and speed, damage ranges, armour classes and weapon actions. The constructor marks the template
 * valid or not, zeroes the rarities and sets the class to "N/A". The set_ helpers then fill
 * related fields in pairs or triples. Only special_boosts is created here, so the other lists stay
 * null until outside code assigns them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Itemtypeclass{
	
	public bool valid_itemtype;

	public string itemname;
	
	public string itemclass;
	
	public int minmana;
	public int maxmana;
	
	public int baseprice;
	public int maxprice;
	public string alignment;
	
	public List<string> forbidcond;
	public List<string> forbidpre;
	public List<string> forbidsuf;
	
	public int raritylow;
	public int raritymid;
	public int rarityhigh;
	
	public List<string> itemclassesallowed;
	
	public int strreq;
	public int dexreq;
	
	public int attackrange;
	public int attackspeed;
	
	public int cutchance;
	public int stunchance;
	
	public int mindamslice;
	public int maxdamslice;
	
	public int mindampierce;
	public int maxdampierce;
	
	public int mindambludg;
	public int maxdambludg;
	
	public int ACslice;
	public int ACpierce;
	public int ACbludg;
	
	public int speedmalus;
	public int evadeplus;
	public List<string> special_boosts;
	public List<string> weaponactions;
	public List<int> weaponactions_prof_req;

	
	public Itemtypeclass(bool entries_following){
		valid_itemtype = entries_following;
		raritylow = 0;
		raritymid = 0;
		rarityhigh = 0;
		itemclass = "N/A";
		special_boosts = new List<string>();
	}
	/// <summary>
	/// The 0+ in these setters changes nothing. Each value is stored as given, with no range check
	/// and no check that low, mid and high or any min and max are in order.
	/// </summary>
	public void set_rarities(int low, int mid, int high){
		raritylow = 0+low;
		raritymid = 0+mid;
		rarityhigh = 0+high;
	}
	public void set_mana(int min, int max){
		minmana = 0 + min;
		maxmana = 0 + max;
	}
	public void set_base_and_max_price(int basepr, int maxpr){
		baseprice = 0+basepr;
		maxprice = 0+maxpr;
	}
	public void set_str_dex_req(int str, int dex){
		strreq = 0+str;
		dexreq = 0+dex;
	}
	public void set_cut_and_stun_chance(int cut, int stun){
		cutchance = 0+cut;
		stunchance = 0+stun;
	}
	public void set_attack_range_and_speed(int range, int speed){
		attackrange = 0+range;
		attackspeed = 0+speed;
	}
	public void set_damages_slice_pierce_bludg(int s_min, int s_max, int p_min, int p_max, int b_min, int b_max){
		mindamslice = 0+s_min;
		maxdamslice = 0+s_max;
		mindampierce = 0+p_min;
		maxdampierce = 0+p_max;
		mindambludg = 0+b_min;
		maxdambludg = 0+b_max;
	}
	public void set_AC_slice_pierce_bludgeon(int sl, int pi, int bl){
		ACslice = 0+sl;
		ACpierce = 0+pi;
		ACbludg = 0+bl;
	}
}
