using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns an Insignialootclass wish into an insignia item (item_class "insignia", worn in slot 6).
/// Its boosts go into Itemclass.boosts as ("skill" or "spell", id, impact), which
/// Playerclass.what_is_skill_prof / what_is_spell_prof add while the insignia is worn; "other"
/// wishes raise the item's own stat fields, which Gamedata.calculate_playerstats adds like any
/// other equipment.
/// </summary>
public class InsigniaCreator : MonoBehaviour {

	public GameObject DM;

	private ItemReferencer item_ref;
	private Gamedata game_data;
	private SkillReferencer skill_ref;
	private SpellReferencer spell_ref;

	// "other" boosts: stat name and its range per size (index 0 small, 1 med, 2 big).
	private List<otherboost> otherboosts;

	/// <summary>
	/// Boot step 2 (SceneManagement), right after ItemCreator. Skills, spells and class names are
	/// only read when an insignia is made, since they are set up later in the boot.
	/// </summary>
	public void initiate_my_stuff() {
		item_ref = DM.GetComponent<ItemReferencer>();
		game_data = DM.GetComponent<Gamedata>();
		skill_ref = DM.GetComponent<SkillReferencer>();
		spell_ref = DM.GetComponent<SpellReferencer>();
		initiate_otherboosts();
	}

	void initiate_otherboosts() {
		otherboosts = new List<otherboost>();
		otherboosts.Add(new otherboost("str", 1, 1, 1, 2, 2, 3));
		otherboosts.Add(new otherboost("dex", 1, 1, 1, 2, 2, 3));
		otherboosts.Add(new otherboost("hp", 3, 5, 6, 9, 10, 14));
		otherboosts.Add(new otherboost("sp", 3, 5, 6, 9, 10, 14));
		otherboosts.Add(new otherboost("speed", 2, 3, 4, 6, 7, 9));
		otherboosts.Add(new otherboost("evade", 2, 4, 5, 7, 8, 11));
		otherboosts.Add(new otherboost("hit", 3, 5, 6, 9, 10, 14));
		otherboosts.Add(new otherboost("crit", 1, 1, 2, 2, 3, 4));
		otherboosts.Add(new otherboost("resfire", 5, 8, 9, 14, 15, 22));
		otherboosts.Add(new otherboost("rescold", 5, 8, 9, 14, 15, 22));
		otherboosts.Add(new otherboost("reselec", 5, 8, 9, 14, 15, 22));
		otherboosts.Add(new otherboost("respoison", 5, 8, 9, 14, 15, 22));
		otherboosts.Add(new otherboost("resmagic", 5, 8, 9, 14, 15, 22));
		otherboosts.Add(new otherboost("resdrain", 5, 8, 9, 14, 15, 22));
		otherboosts.Add(new otherboost("resstone", 5, 8, 9, 14, 15, 22));
		otherboosts.Add(new otherboost("rescrit", 5, 8, 9, 14, 15, 22));
		otherboosts.Add(new otherboost("ressleep", 5, 8, 9, 14, 15, 22));
		otherboosts.Add(new otherboost("resparal", 5, 8, 9, 14, 15, 22));
	}

	/// <summary>
	/// Builds one insignia from the wish. insigniaitemID -1 takes the insignia type of
	/// insigniaclass (a name of Gamedata.names_for_playerclasses); another id takes that insignia
	/// type. Each boost wish exists with chance_to_exist percent: "skill"/"spell" boost skill or
	/// spell whichone by minboost..maxboost, "random" boosts a random skill or spell the class can
	/// learn by minboost..maxboost, and "other" adds a general stat of size othertype ("any_small",
	/// "any_med", "any_big"). The item comes identified unless unidentified is true.
	/// </summary>
	public Itemclass create_insignia(Insignialootclass spec, bool unidentified) {
		int classid = index_of_classname(spec.insigniaclass);
		int itemid = spec.insigniaitemID;
		if (itemid > -1 && !is_insignia_type(itemid)) {
			Debug.LogError("insignia item id " + itemid + " is not an insignia type. using the insignia of class " + spec.insigniaclass + " instead.");
			itemid = -1;
		}
		if (itemid == -1) {
			itemid = insignia_itemid_for_class(classid);
		}

		Itemclass theitem = new_insignia_item(itemid);
		List<Insignialootclass.boost_wish> wishes = spec.ins_boosts;
		for (int i = 0; i < wishes.Count; i++) {
			Insignialootclass.boost_wish wish = wishes[i];
			// chance_to_exist is a percentage; 100 always exists.
			if (Random.Range(0, 100) >= wish.chance_to_exist) {
				continue;
			}
			if (wish.skillorspellorother.Equals("skill") || wish.skillorspellorother.Equals("spell")) {
				add_skillspell_boost(theitem, wish.skillorspellorother, wish.whichone, roll(wish.minboost, wish.maxboost));
			}
			else if (wish.skillorspellorother.Equals("random")) {
				add_random_skillspell_boost(theitem, classid, roll(wish.minboost, wish.maxboost));
			}
			else if (wish.skillorspellorother.Equals("other")) {
				add_other_boost(theitem, size_of_othertype(wish.othertype));
			}
			else {
				Debug.LogError("unknown insignia boost kind: " + wish.skillorspellorother);
			}
		}
		finish_insignia(theitem, unidentified);
		return theitem;
	}

	/// <summary>
	/// A small insignia for loot (chests with minorinsignia_chance): the insignia of a random
	/// class, one random skill or spell of that class by 1-3, a second one half of the time, and a
	/// small general boost one time in three. Comes identified.
	/// </summary>
	public Itemclass give_minor_insignia() {
		int classid = Random.Range(0, game_data.names_for_playerclasses.Count);
		Itemclass theitem = new_insignia_item(insignia_itemid_for_class(classid));
		add_random_skillspell_boost(theitem, classid, roll(1, 3));
		if (Random.Range(0, 100) < 50) {
			add_random_skillspell_boost(theitem, classid, roll(1, 3));
		}
		if (Random.Range(0, 100) < 33) {
			add_other_boost(theitem, 0);
		}
		finish_insignia(theitem, false);
		return theitem;
	}

	// -1 (with an error) for a name that is no player class.
	int index_of_classname(string classname) {
		int idx = game_data.names_for_playerclasses.IndexOf(classname);
		if (idx == -1) {
			Debug.LogError("insignia for unknown player class: " + classname);
		}
		return idx;
	}

	bool is_insignia_type(int itemid) {
		return itemid < item_ref.itemtypes.Count && item_ref.itemtypes[itemid].valid_itemtype && item_ref.itemtypes[itemid].itemclass.Equals("insignia");
	}

	/// <summary>
	/// The insignia type worn by exactly this class (ItemReferencer: 359 + class id). An unknown
	/// class gets the first insignia type, with an error.
	/// </summary>
	int insignia_itemid_for_class(int classid) {
		int first_insignia = -1;
		string shortname = string.Empty;
		if (classid > -1) {
			shortname = game_data.shortnames_for_playerclasses[classid];
		}
		for (int i = 0; i < item_ref.itemtypes.Count; i++) {
			if (is_insignia_type(i)) {
				if (first_insignia == -1) {
					first_insignia = i;
				}
				List<string> allowed = item_ref.itemtypes[i].itemclassesallowed;
				if (allowed.Count == 1 && allowed[0].Equals(shortname)) {
					return i;
				}
			}
		}
		Debug.LogError("no insignia type for player class id " + classid + ". using item " + first_insignia);
		return Mathf.Max(0, first_insignia);
	}

	Itemclass new_insignia_item(int itemid) {
		Itemclass theitem = new Itemclass();
		theitem.item_ID = itemid;
		theitem.item_class = "insignia";
		theitem.condition = "<blank>";
		theitem.prefix = "<blank>";
		theitem.suffix = "<blank>";
		theitem.curse = -1;
		// Every item has a requirement above 0 (XML_Parser writes str_req 0 as an empty slot).
		theitem.str_req = 1;
		theitem.dex_req = 1;
		theitem.boosts = new List<Itemclass.insignia_boosts>();
		return theitem;
	}

	void add_skillspell_boost(Itemclass theitem, string skillorspell, int id, int impact) {
		if (impact < 1) {
			return;
		}
		// Two wishes for the same skill or spell add up in one boost.
		for (int i = 0; i < theitem.boosts.Count; i++) {
			if (theitem.boosts[i].boost_type.Equals(skillorspell) && theitem.boosts[i].boost_ID == id) {
				theitem.boosts[i].boost_impact += impact;
				return;
			}
		}
		theitem.boosts.Add(new Itemclass.insignia_boosts(skillorspell, id, impact));
	}

	/// <summary>
	/// A random skill or spell that the class can learn (maxlevel_by_playerclass above 0). With no
	/// such skill or spell (or no known class) a small general boost is given instead.
	/// </summary>
	void add_random_skillspell_boost(Itemclass theitem, int classid, int impact) {
		List<string> kinds = new List<string>();
		List<int> ids = new List<int>();
		if (classid > -1) {
			for (int i = 1; i < skill_ref.skills_data.Count; i++) {
				List<int> maxlevels = skill_ref.skills_data[i].maxlevel_by_playerclass;
				if (maxlevels != null && maxlevels.Count > classid && maxlevels[classid] > 0) {
					kinds.Add("skill");
					ids.Add(i);
				}
			}
			for (int i = 1; i < spell_ref.spells_data.Count; i++) {
				List<int> maxlevels = spell_ref.spells_data[i].maxlevel_by_playerclass;
				if (maxlevels != null && maxlevels.Count > classid && maxlevels[classid] > 0) {
					kinds.Add("spell");
					ids.Add(i);
				}
			}
		}
		if (ids.Count == 0) {
			add_other_boost(theitem, 0);
			return;
		}
		int pick = Random.Range(0, ids.Count);
		add_skillspell_boost(theitem, kinds[pick], ids[pick], impact);
	}

	int size_of_othertype(string othertype) {
		if (othertype.Equals("any_small")) {
			return 0;
		}
		if (othertype.Equals("any_med")) {
			return 1;
		}
		if (othertype.Equals("any_big")) {
			return 2;
		}
		Debug.LogError("unknown insignia boost type: " + othertype + ". using any_small");
		return 0;
	}

	void add_other_boost(Itemclass theitem, int size) {
		otherboost ob = otherboosts[Random.Range(0, otherboosts.Count)];
		int amount = roll(ob.mins[size], ob.maxs[size]);
		switch (ob.stat) {
			case "str": theitem.str_plus += amount; break;
			case "dex": theitem.dex_plus += amount; break;
			case "hp": theitem.hp_boost += amount; break;
			case "sp": theitem.sp_boost += amount; break;
			case "speed": theitem.speed_plus += amount; break;
			case "evade": theitem.evade_plus += amount; break;
			case "hit": theitem.hit_boost += amount; break;
			case "crit": theitem.crit_chance += amount; break;
			case "resfire": theitem.res_fire += amount; break;
			case "rescold": theitem.res_cold += amount; break;
			case "reselec": theitem.res_elec += amount; break;
			case "respoison": theitem.res_poison += amount; break;
			case "resmagic": theitem.res_magic += amount; break;
			case "resdrain": theitem.res_drain += amount; break;
			case "resstone": theitem.res_stone += amount; break;
			case "rescrit": theitem.res_crit += amount; break;
			case "ressleep": theitem.res_sleep += amount; break;
			case "resparal": theitem.res_paral += amount; break;
			default: Debug.LogError("unknown insignia stat boost: " + ob.stat); break;
		}
	}

	// min..max with both ends included; max below min gives min.
	int roll(int min, int max) {
		if (max < min) {
			return min;
		}
		return Random.Range(min, max + 1);
	}

	/// <summary>
	/// Name, price and texts. The price is the type's base price plus 150 per boost point of
	/// skills and spells and 60 per point of the general boosts.
	/// </summary>
	void finish_insignia(Itemclass theitem, bool unidentified) {
		Itemtypeclass thetype = item_ref.itemtypes[theitem.item_ID];
		theitem.fullname = DM.GetComponent<ItemCreator>().capfront(thetype.itemname);
		int price = thetype.baseprice;
		string lines = string.Empty;
		for (int i = 0; i < theitem.boosts.Count; i++) {
			lines += "\n" + boost_displayname(theitem.boosts[i]) + " +" + theitem.boosts[i].boost_impact;
			price += 150 * theitem.boosts[i].boost_impact;
		}
		int generalpoints = 0;
		lines += statline("Boosts Str by: ", theitem.str_plus, string.Empty, ref generalpoints, 10);
		lines += statline("Boosts Dex by: ", theitem.dex_plus, string.Empty, ref generalpoints, 10);
		lines += statline("Boosts health by: ", theitem.hp_boost, "%", ref generalpoints, 1);
		lines += statline("Boosts mana by: ", theitem.sp_boost, "%", ref generalpoints, 1);
		lines += statline("Boosts Speed by: ", theitem.speed_plus, string.Empty, ref generalpoints, 1);
		lines += statline("Bonus to evade: ", theitem.evade_plus, string.Empty, ref generalpoints, 1);
		lines += statline("Boosts accuracy by ", theitem.hit_boost, string.Empty, ref generalpoints, 1);
		lines += statline("Chance to crit/hit: +", theitem.crit_chance, "%", ref generalpoints, 3);
		lines += statline("Resist fire: ", theitem.res_fire, "%", ref generalpoints, 1);
		lines += statline("Resist cold: ", theitem.res_cold, "%", ref generalpoints, 1);
		lines += statline("Resist lightning: ", theitem.res_elec, "%", ref generalpoints, 1);
		lines += statline("Resist poison: ", theitem.res_poison, "%", ref generalpoints, 1);
		lines += statline("Resist magic: ", theitem.res_magic, "%", ref generalpoints, 1);
		lines += statline("Resist lifedrain: ", theitem.res_drain, "%", ref generalpoints, 1);
		lines += statline("Resist stoning: ", theitem.res_stone, "%", ref generalpoints, 1);
		lines += statline("Resist critical hits: ", theitem.res_crit, "%", ref generalpoints, 1);
		lines += statline("Resist sleep: ", theitem.res_sleep, "%", ref generalpoints, 1);
		lines += statline("Resist paralysis: ", theitem.res_paral, "%", ref generalpoints, 1);
		price += 60 * generalpoints;
		if (theitem.item_ID == 389) {
			lines += "\nLets mana recover where it is blocked";
		}
		theitem.price = price;
		theitem.fulltext = theitem.fullname + "\n" + lines + "\n";
		theitem.unid_fulltext = "\n\n" + theitem.fullname + "\n\n\n";
		if (unidentified) {
			theitem.identified = "NO";
		}
		else {
			theitem.identified = "YES";
		}
	}

	string statline(string label, int value, string unit, ref int points, int pointweight) {
		if (value == 0) {
			return string.Empty;
		}
		points += value * pointweight;
		return "\n" + label + value + unit;
	}

	string boost_displayname(Itemclass.insignia_boosts b) {
		if (b.boost_type.Equals("skill")) {
			string skillname = skill_ref.skills_data[b.boost_ID].displayname_nobreak;
			if (!string.IsNullOrEmpty(skillname)) {
				return "Skill " + skillname;
			}
		}
		if (b.boost_type.Equals("spell")) {
			string spellname = spell_ref.spells_data[b.boost_ID].displayname_nobreak;
			if (string.IsNullOrEmpty(spellname)) {
				spellname = spell_ref.spells_data[b.boost_ID].spellname;
			}
			if (!string.IsNullOrEmpty(spellname)) {
				return "Spell " + spellname;
			}
		}
		return b.boost_type + " " + b.boost_ID;
	}

	void Start() {
	}

	void Update() {
	}

	/// <summary>
	/// A general stat an "other" boost wish can raise, with its range for each size.
	/// </summary>
	class otherboost {
		public string stat;
		public int[] mins;
		public int[] maxs;
		public otherboost(string thestat, int smallmin, int smallmax, int medmin, int medmax, int bigmin, int bigmax) {
			stat = thestat;
			mins = new int[] { smallmin, medmin, bigmin };
			maxs = new int[] { smallmax, medmax, bigmax };
		}
	}
}
