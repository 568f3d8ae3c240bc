/*
 * Holds one character's full state as public fields: identity, experience, base and derived combat
 * stats, twelve equipment slots with a parallel "free"/"filled" tracker, auto-battle settings in
 * current and saved pairs, and index-based skill and spell lists. Experience goes through
 * gain_exp, which banks level-ups in pllevelups and sizes each next step with
 * what_exp_needed_for_next_level, while the what_*_gained_on_levelup methods look up per-class
 * rewards by plclass. Skill and spell uses are counted by record_skilluse and record_spelluse
 * against thresholds that grow every ten levels; they only report a level-up and leave the level
 * change to the caller. Proficiency lookups add boosts from the item in equipment slot 6 and pad
 * short lists with zeros. initiate_playerstuff creates every list, so the index-based methods have
 * entries to read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Playerclass {
	//only basic data below
	public string playername;
	public int pllevel;
	public int plclasslevel;
	/// <summary>
	/// Level-ups earned by gain_exp but not yet applied; pllevel is never changed in this class,
	/// and pending level-ups enter the exp formula as already_raised.
	/// </summary>
	public int pllevelups;
	public int plleveluppoints;
	public int plexp;
	/// <summary>
	/// Experience still missing for the next banked level-up; gain_exp lowers it and adds the next
	/// requirement whenever it drops below 1, and lose_exp raises it again.
	/// </summary>
	public int plexpfornextlevel;
	/// <summary>
	/// Index into every per-class table here; what_exp_needed_for_next_level has no fallback, so it
	/// must stay within 0 to 21 there.
	/// </summary>
	public int plclass;
	public int plpic_index;
	public bool is_male;
	public List<string> playerfeats;
	/// <summary>
	/// Twelve slots after initiate_playerstuff; slot 5 is checked for shield bashing and slot 6
	/// holds the item whose boosts feed skill and spell proficiency.
	/// </summary>
	public List<Itemclass> playerequipment;
	/// <summary>
	/// Parallel to playerequipment: "filled" marks an occupied slot and "free" is the starting
	/// value; the checks in this class trust this string rather than inspecting the item.
	/// </summary>
	public List<string> playerequipmenttracker;
	public int plweaponhands;
	
	//to save the settings of the autobrasain
	public string plautomaticinterrupt;
	/// <summary>
	/// Each plautomatic_* setting has a plsaved* twin; initiate_playerstuff gives both the same
	/// value and sanitise_autotactics converts both tactic strings.
	/// </summary>
	public string plsavedautomaticinterrupt;
	public string plautomatic_main_tactic;
	public string plsavedautomatic_main_tactic;
	public int plautomatic_magic_cap;
	public int plsavedautomatic_magic_cap;
	public bool plautomatic_use_cooldowns;
	public bool plsavedautomatic_use_cooldowns;
	public bool plautomatic_use_sprint;
	public bool plsavedautomatic_use_sprint;
	public bool plautomatic_heal;
	public bool plsavedautomatic_heal;
	public bool plautoactivated;

    //the fightstart position
    public int fightstartposition_relative_x;
    public int fightstartposition_relative_y;
	
	public int plhp;
	/// <summary>
	/// base fields hold unmodified values and the matching real or max fields the values in use;
	/// initiate_playerstuff starts each real value equal to its base.
	/// </summary>
	public int plbasehpmax;
	public int plhpmax;
	public int plsp;
	public int plbasespmax;
	public int plspmax;
	public int plhpsmallcount;
	public int plspsmallcount;
	public int plhpregen;
	public int plbasehpregen;
	public int plspregen;
	public int plbasespregen;
	public int plbasespeed;
	public int plrealspeed;
	public int plbaseevade;
	public int plrealevade;
	public int plattackspeed;
	public int plattackrange;
	public int plbasetohit;
	public int plrealtohit;
	public int plhpperkill;
	public int plspperkill;
	public int plspeedperkill;
	
	public int plbaseSTR;
	public int plrealSTR;
	public int plbaseDEX;
	public int plrealDEX;
	
	public int plbasereselec;
	public int plbaseresfire;
	public int plbaserescold;
	public int plbaseresmagic;
	public int plbaserespoison;
	public int plbaseresdrain;
	public int plbaseresstone;
	public int plbaserescrit;
	public int plbaseressleep;
	public int plbaseresparal;
	
	public int plrealreselec;
	public int plrealresfire;
	public int plrealrescold;
	public int plrealresmagic;
	public int plrealrespoison;
	public int plrealresdrain;
	public int plrealresstone;
	public int plrealrescrit;
	public int plrealressleep;
	public int plrealresparal;
	
	public int plchancecut;
	public int plchancestun;
	public int plchancecritbase;
	public int plchancecritreal;
	public int plchancestone;
	
	public int pldam_slice_min;
	public int pldam_slice_max;
	public int pldam_pierce_min;
	public int pldam_pierce_max;
	public int pldam_bludg_min;
	public int pldam_bludg_max;
	public int pldam_fire_min;
	public int pldam_fire_max;
	public int pldam_cold_min;
	public int pldam_cold_max;
	public int pldam_cold_slow;
	public int pldam_elec_min;
	public int pldam_elec_max;
	public int pldam_magic_min;
	public int pldam_magic_max;
	public int pldam_poison_min;
	public int pldam_poison_max;
	public int pldam_drain_min;
	public int pldam_drain_max;
	
	public int pllifesteal;
	public int plbaseundead_boost;
	public int plrealundead_boost;
	
	public int plbaseAC_slice;
	public int plbaseAC_pierce;
	public int plbaseAC_bludg;
	public int plAC_slice;
	public int plAC_pierce;
	public int plAC_bludg;
	
	public string platwillaction_name;
	public int platwillaction_weaponid;
	public int platwillaction_actionid;
	
	/// <summary>
	/// Nine entries after set_empty_quickactions.
	/// </summary>
	public List<quickaction> plquickactions;
	
	public List<int> plskilllevels;
	/// <summary>
	/// Progress toward the next level per skill; record_skilluse resets it to 0 on a level-up and
	/// sometimes holds it back when the skill is above its class maximum.
	/// </summary>
	public List<int> plskillincrementallearnings;
	/// <summary>
	/// Per-skill counter parallel to plskilllevels; can_I_shield_bash refuses an in-fight bash
	/// while entry 26 is 1 or more.
	/// </summary>
	public List<int> plskillcooldailytracker;

	public List<int> plspelllevels;
	/// <summary>
	/// Spell counterpart of plskillincrementallearnings, maintained by record_spelluse.
	/// </summary>
	public List<int> plspellincrementallearnings;

    /// <summary>
    /// Upgrades the old plain "magicattack" tactic to "magicattack#&lt;id&gt;", picking whichever
    /// of spells 11, 12 and 15 has the highest proficiency including slot 6 boosts; the current and
    /// saved settings are checked and converted independently with the same rule.
    /// </summary>
    public void sanitise_autotactics () {
        if (plautomatic_main_tactic.Equals ("magicattack")) {
            Debug.LogWarning ("have to sanitise old autotactic: " + plautomatic_main_tactic);
            // what_is_spell_prof pads plspelllevels with zeros when an id is out of range, so this
            // method can lengthen that list.
            int firespellprof = what_is_spell_prof (11, true);
            int coldspellprof = what_is_spell_prof (12, true);
            int lightningspellprof = what_is_spell_prof (15, true);

            // Ties resolve by branch order: fire wins when it shares the top value, and a
            // cold/lightning tie goes to 15. Fire 5, cold 5, lightning 3 gives 11; fire 4, cold 7,
            // lightning 7 gives 15.
            int id = 15;
            if (firespellprof >= coldspellprof) {
                if (firespellprof >= lightningspellprof) {
                    id = 11;
                } else {
                    id = 15;
                }
            } else {
                if (coldspellprof > lightningspellprof) {
                    id = 12;
                } else {
                    id = 15;
                }
            }

            plautomatic_main_tactic = "magicattack#" + id;
            Debug.Log ("changed to " + plautomatic_main_tactic);
        }

        if (plsavedautomatic_main_tactic.Equals ("magicattack")) {
            Debug.LogWarning ("have to sanitise old saved autotactic: " + plsavedautomatic_main_tactic);
            int firespellprof = what_is_spell_prof (11, true);
            int coldspellprof = what_is_spell_prof (12, true);
            int lightningspellprof = what_is_spell_prof (15, true);

            int id = 15;
            if (firespellprof >= coldspellprof) {
                if (firespellprof >= lightningspellprof) {
                    id = 11;
                } else {
                    id = 15;
                }
            } else {
                if (coldspellprof > lightningspellprof) {
                    id = 12;
                } else {
                    id = 15;
                }
            }

            plsavedautomatic_main_tactic = "magicattack#" + id;
            Debug.Log ("changed to " + plsavedautomatic_main_tactic);
        }
    }

    /// <summary>
    /// Out of a fight, an occupied slot 5 plus a positive skill 26 proficiency suffice; in a fight,
    /// tracker entry 26 must also be below 1 unless need_to_check_skilltracker is false.
    /// </summary>
    public bool can_I_shield_bash (bool in_fight, bool need_to_check_skilltracker) {
        // & does not short-circuit, so what_is_skill_prof(26) runs even when slot 5 is free and
        // pads all three skill lists when plskilllevels has fewer than 27 entries.
        if (playerequipmenttracker [5].Equals ("filled") & what_is_skill_prof (26, true) > 0) {
            if (!in_fight) {
                return true;
            } else {
                // | also evaluates both sides, so plskillcooldailytracker[26] is read even when no
                // check is requested; the list needs at least 27 entries here.
                if (!need_to_check_skilltracker | plskillcooldailytracker [26] < 1) {
                    return true;
                } else {
                    return false;
                }
            }
        }
        return false;
    }

	/// <summary>
	/// Running statistics; take_damage adds the full damage even when it exceeds the remaining hp.
	/// </summary>
	public int facts_damage_dealt;
	public int facts_damage_taken;
	public int facts_deaths;
    public int facts_mobkills;

    public void record_a_monsterkill () {
        facts_mobkills++;
    }

	/// <summary>
	/// True only when slot 6 is marked filled and holds item 389; &amp;&amp; stops before reading
	/// the item when the tracker says otherwise.
	/// </summary>
	public bool can_this_player_overcome_manarecoveryblock () {
		bool can_overcome = false;
		if (playerequipmenttracker[6].Equals ("filled") && playerequipment[6].item_ID == 389) {
			can_overcome = true;
		}
		return can_overcome;
	}

	/// <summary>
	/// Only positive losses apply; plexp is not clamped and can go below zero, and already banked
	/// pllevelups are kept, so a loss only pushes the next level-up further away. Zero or negative
	/// values just log a warning.
	/// </summary>
	public void lose_exp (int xploss) {
        if (xploss > 0) {
            this.plexp -= xploss;
            this.plexpfornextlevel += xploss;
        } else {
            Debug.LogWarning ("xploss not communicated as a positive figure: " + xploss);
        }
    }

    /// <summary>
    /// Accepts zero or more exp, adds each resulting level-up to pllevelups and returns how many
    /// this gain produced; negative gains are logged and ignored.
    /// </summary>
    public int gain_exp (int expgain, int difficulty) {
        int levelups = 0;

        if (expgain > -1) {
            this.plexp += expgain;
            this.plexpfornextlevel -= expgain;

            // Each pass banks one level-up and adds the requirement for the following one, passing
            // the count banked before it as already_raised, so a large gain can cross several
            // thresholds. Example: warrior at pllevel 1, plexpfornextlevel 20, gain 50, difficulty
            // 1: remaining becomes -30, one level-up adds 124 to give 94, and the call returns 1.
            while (this.plexpfornextlevel < 1) {
                levelups++;
                this.pllevelups += 1;
                int levelup_needs = what_exp_needed_for_next_level (this.pllevelups - 1, difficulty);
                this.plexpfornextlevel += levelup_needs;
            }
        } else {
            Debug.LogWarning("ignoring negative exp gain of "+expgain);
        }
        
        return levelups;
    }

    /// <summary>
    /// Per-class hp reward indexed by plclass; the table has 22 entries, other classes get 15 with
    /// a warning, and the list is rebuilt on every call.
    /// </summary>
    public int what_hp_gained_on_levelup () {
        List<int> hps = create_intlist (new int[] {
            28, 34, 21, 15, 17, 15, 8, 7, 12, 31, 29, 25, 38, 19, 23, 9, 14, 12, 7, 13, 25, 6
        });
        if (this.plclass < hps.Count) {
            return hps [this.plclass];
        } else {
            Debug.LogWarning ("playerclass " + this.plclass + " has no set hpgain on levelup");
            return 15;
        }
    }

    /// <summary>
    /// Same lookup for sp; several classes get 0, and classes outside the table get 15.
    /// </summary>
    public int what_sp_gained_on_levelup () {
        List<int> sps = create_intlist (new int[] {
            0, 0, 1, 0, 1, 9, 22, 26, 19, 0, 0, 5, 0, 1, 6, 29, 24, 30, 35, 28, 11, 42
        });
        if (this.plclass < sps.Count) {
            return sps [this.plclass];
        } else {
            Debug.LogWarning ("playerclass " + this.plclass + " has no set spgain on levelup");
            return 15;
        }
    }

    /// <summary>
    /// Same lookup for tp: 2 for classes 0 to 17, 3 for 18 to 21 and for any class outside the
    /// table.
    /// </summary>
    public int what_tp_gained_on_levelup () {
        List<int> tps = create_intlist (new int[] {
            2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 3, 3, 3, 3
        });
        if (this.plclass < tps.Count) {
            return tps [this.plclass];
        } else {
            Debug.LogWarning ("playerclass " + this.plclass + " has no set tpgain on levelup");
            return 3;
        }
    }

    /// <summary>
    /// Each class cycles through its own list of extra rewards; plclasslevel picks the entry,
    /// wrapped by that list's length.
    /// </summary>
    public string what_extra_gained_on_levelup () {
        List <List<string>> extras = new List <List<string>>();
        extras.Add (create_list (new string[] { // 0 warrior
            "str", "hp", "acc +3", "dex", "armor +5", "tp +2", "evade +2"
        }));
        extras.Add (create_list (new string[] { // 1 knight
            "str", "hp", "armor +8", "resist elem +3", "str", "hp", "armor +8"
        }));
        extras.Add (create_list (new string[] { // 2 hunter
            "dex", "acc +3", "tp +2", "resist elem +3", "str", "hp"
        }));
        extras.Add (create_list (new string[] { // 3 assassin
            "dex", "acc +4", "str", "dex", "acc +4", "speed +2", "crit +2"
        }));
        extras.Add (create_list (new string[] { // 4 rogue
            "evade +4", "crit +1", "speed +3", "tp +2", "dex", "crit +1"
        }));
        extras.Add (create_list (new string[] { // 5 special forces
            "dex", "evade +3", "vs undead +05", "tp +2", "speed +4"
        }));
        extras.Add (create_list (new string[] { // 6 shadow ninja
            "vs undead +10", "sp", "tp +2"
        }));
        extras.Add (create_list (new string[] { // 7 shaman
            "tp +2", "sp"
        }));
        extras.Add (create_list (new string[] { // 8 cleric
            "tp +2", "sp", "resist elem +4", "tp +2", "sp", "tp +1", "sp"
        }));
        extras.Add (create_list (new string[] { // 9 mercenary
            "str", "hp", "acc +3", "dex", "armor +5", "tp +3", "evade +2"
        }));
        extras.Add (create_list (new string[] { // 10 tank
            "tp +2", "hp", "armor +5", "str"
        }));
        extras.Add (create_list (new string[] { // 11 stealth agent
            "hp", "evade +3", "speed +3", "tp +2", "dex"
        }));
        extras.Add (create_list (new string[] { // 12 spellknight
            "str", "hp", "armor +8", "str", "hp", "tp +2"
        }));
        extras.Add (create_list (new string[] { // 13 marksman
            "dex", "acc +6", "str", "dex", "acc +6", "speed +2"
        }));
        extras.Add (create_list (new string[] { // 14 finisher
            "evade +5", "crit +2", "speed +4", "tp +2", "crit +1", "dex",
            "evade +5", "crit +2", "speed +4", "tp +2", "crit +1", "hp"
        }));
        extras.Add (create_list (new string[] { // 15 anathemec
            "vs undead +10", "sp", "tp +2", "sp"
        }));
        extras.Add (create_list (new string[] { // 16 vampirehunter
            "vs undead +20", "sp", "tp +3", "hp"
        }));
        extras.Add (create_list (new string[] { // 17 alchemist
            "sp", "tp +3"
        }));
        extras.Add (create_list (new string[] { // 18 intelligence officer
            "sp", "tp +4"
        }));
        extras.Add (create_list (new string[] { // 19 battlemage
            "sp", "tp +4"
        }));
        extras.Add (create_list (new string[] { // 20 bloodshadow
            "hp", "tp +5", "sp", "tp +5", "hp", "tp +5"
        }));
        extras.Add (create_list (new string[] { // 21 dark mage
            "sp", "tp +5"
        }));

        // The repeated subtraction acts as a modulo for a non-negative plclasslevel: knight (7
        // entries) at plclasslevel 9 gives index 2, "armor +8", and the starting plclasslevel 1
        // selects the second entry. Classes without a list get "tp".
        if (this.plclass < extras.Count) {
            List<string> extra_gains = extras [this.plclass];
            int index = 0 + this.plclasslevel;
            while (index >= extra_gains.Count) {
                index -= extra_gains.Count;
            }
            return extra_gains [index];
            
        } else {
            Debug.LogWarning ("playerclass " + this.plclass + " has no set extragain on levelup");
            return "tp";
        }
    }

    /// <summary>
    /// Exp needed for one level-up at effective level L = pllevel + already_raised: 100 compounded
    /// L times by a class factor, then scaled for difficulty above 4.
    /// </summary>
    public int what_exp_needed_for_next_level (int already_raised, int difficulty) {
        int calc_value = 100;

        List<int> experience_growth_factors = new List<int> ();
        experience_growth_factors.Add (115); //0 warrior
        experience_growth_factors.Add (114); //1 knight
        experience_growth_factors.Add (116); //2 hunter
        experience_growth_factors.Add (115); //3 assassin
        experience_growth_factors.Add (116); //4 rogue
        experience_growth_factors.Add (116); //5 special ops
        experience_growth_factors.Add (117); //6 shadow ninja
        experience_growth_factors.Add (118); //7 shaman
        experience_growth_factors.Add (117); //8 cleric
        experience_growth_factors.Add (116); //9 mercenary
        experience_growth_factors.Add (119); //10 tank
        experience_growth_factors.Add (119); //11 infiltrator
        experience_growth_factors.Add (117); //12 spellknight
        experience_growth_factors.Add (118); //13 marksman
        experience_growth_factors.Add (119); //14 witch
        experience_growth_factors.Add (120); //15 annatemec
        experience_growth_factors.Add (120); //16 vampirehunter
        experience_growth_factors.Add (121); //17 alchemist
        experience_growth_factors.Add (123); //18 intelligence officer
        experience_growth_factors.Add (123); //19 battlemage
        experience_growth_factors.Add (124); //20 bloodshadow
        experience_growth_factors.Add (126); //21 dark mage

        // The factor is the class's growth value plus a bonus of 10 - L, where the bonus never
        // drops below -17 and the factor never below 105. Warrior (115): L 1 gives 124, L 20 gives
        // 105, and L 27 gives 98, which is raised to 105.
        int classfactor = Mathf.Max (105, (experience_growth_factors [plclass] + Mathf.Max (-17, 10 - (this.pllevel + already_raised))));
        // Runs L times with integer division after each step, so rounding down compounds: a
        // warrior at L 2 has factor 123 and goes 100, 123, 151.
        for (int i = 1; i < (this.pllevel + already_raised + 1); i++) {
            calc_value = (calc_value * classfactor) / 100;
        }

        //we need a boost on the xp to be able to progress both in terms of skills as well as levels further
        //after 4 fiftypercentguardians killed, one needs to boost experience gains per monster
        if (difficulty > 4) {
            // Adds 15% per difficulty step above 4; difficulty 6 multiplies by 130/100, turning
            // 151 into 196.
            calc_value = (calc_value * (100 + (15 * (difficulty - 4)))) / 100;
        }

        return calc_value;
    }

    /// <summary>
    /// Hp is clamped at 0 and the result is true once it reaches 0; the statistic counts the full
    /// damage, not just the part hp absorbed.
    /// </summary>
    public bool take_damage (int damage) {
        bool player_died = false;
        this.facts_damage_taken += damage;
        this.plhp = Mathf.Max (0, this.plhp - damage);
        player_died = this.plhp < 1;
        return player_died;
    }

    public void record_damage_dealt (int damage) {
        this.facts_damage_dealt += damage;
    }

    /// <summary>
    /// Unlike raise_skilllevel_by this does not pad, so skillid must already be within
    /// plskilllevels.
    /// </summary>
    public void increase_skilllevel (int skillid, int byhowmuch) {
        this.plskilllevels [skillid] = this.plskilllevels [skillid] + byhowmuch;
    }

    /// <summary>
    /// Out-of-range ids only log an error; the list is not extended.
    /// </summary>
    public void add_to_tracker (int skillid, int addon) {
        if (this.plskillcooldailytracker.Count > skillid) {
            this.plskillcooldailytracker [skillid] = this.plskillcooldailytracker [skillid] + addon;
        } else {
            Debug.LogError ("unsupported skillid to add to tracker: " + skillid);
        }
    }

    /// <summary>
    /// Unknown ids log an error and read as 0.
    /// </summary>
    public int what_is_tracker (int skillid) {
        if (this.plskillcooldailytracker.Count > skillid) {
            return this.plskillcooldailytracker [skillid];
        } else {
            Debug.LogError ("unsupported skillid to ask for tracker: " + skillid);
            return 0;
        }
    }

    /// <summary>
    /// Returns the stored spell level plus matching "spell" boosts from slot 6. The defaults
    /// include the boosts; include_insignia false with USE_ONLY_INNER_BONUS false, or both true,
    /// leave them out.
    /// </summary>
    public int what_is_spell_prof (int spellid, bool include_insignia = true, bool USE_ONLY_INNER_BONUS = false) {
        bool include = !USE_ONLY_INNER_BONUS;
        int returngood = 0;
        if (this.plspelllevels.Count > spellid) {
            returngood = this.plspelllevels [spellid];
            // The tracker string alone decides whether slot 6 counts. Null boosts are skipped
            // without being replaced.
            if (this.playerequipmenttracker [6].Equals ("filled") & include_insignia == include) {
                List<Itemclass.insignia_boosts> tmpboosts = this.playerequipment [6].boosts;
                for (int i = 0; tmpboosts != null && i < tmpboosts.Count; i++) {
                    // Several boost entries for the same spell all add up.
                    if (tmpboosts [i].boost_type.Equals ("spell") && tmpboosts [i].boost_ID == spellid) {
                        returngood += tmpboosts [i].boost_impact;
                    }
                }
            }
        } else {
            // An unknown id returns 0 and pads plspelllevels with zeros through spellid;
            // plspellincrementallearnings is not padded here.
            returngood = 0;
            while (this.plspelllevels.Count <= spellid) {
                this.plspelllevels.Add (0);
            }
        }

        return returngood;
    }

    /// <summary>
    /// Pads with zeros first, so any non-negative spellid can be raised.
    /// </summary>
    public void raise_spelllevel_safely_by (int spellid, int spellgain) {
        while (this.plspelllevels.Count <= spellid) {
            this.plspelllevels.Add (0);
        }
        this.plspelllevels [spellid] = this.plspelllevels [spellid] + spellgain;
    }

    /// <summary>
    /// Sets rather than adds, after the same padding.
    /// </summary>
    private void raise_spelllevel_safely_to (int spellid, int newlevel) {
        while (this.plspelllevels.Count <= spellid) {
            this.plspelllevels.Add (0);
        }
        this.plspelllevels [spellid] = 0 + newlevel;
    }

    /// <summary>
    /// Pads only plskilllevels, not the progress and tracker lists that what_is_skill_prof pads
    /// together with it.
    /// </summary>
    public void raise_skilllevel_by (int skillid, int skillgain) {
        while (this.plskilllevels.Count <= skillid) {
            this.plskilllevels.Add (0);
        }
        this.plskilllevels [skillid] = this.plskilllevels [skillid] + skillgain;
    }

    private void raise_skilllevel_to (int skillid, int newlevel) {
        while (this.plskilllevels.Count <= skillid) {
            this.plskilllevels.Add (0);
        }
        this.plskilllevels [skillid] = newlevel;
    }

    /// <summary>
    /// Uses needed for the next spell level: starts at spellrepeatstoadvance and grows once per
    /// started block of ten levels, by a percentage that rises with difficulty.
    /// </summary>
    private int tell_me_spelluse_threshold (int spellid, int spellrepeatstoadvance, int difficulty, int classmax) {
        int increment_need = 0 + spellrepeatstoadvance;

        // Read directly, so spellid must already be within plspelllevels.
        int skilllevel = 0 + this.plspelllevels [spellid];

        int incrementplus = 120; //this is the view of this player in the smallest possible difficulty level 
        // Difficulty 4 or below keeps 120; 5 gives 124, 6 gives 130, 7 gives 134, and 8 or more
        // gives 139.
        if (difficulty > 4) {
            incrementplus += 4;
            if (difficulty > 5) {
                incrementplus += 6;
                if (difficulty > 6) {
                    incrementplus += 4;
                    if (difficulty > 7) {
                        incrementplus += 5;
                    }
                }
            }
        }

        // Bumps happen at i = 0, 10, 20, so level 0 keeps the base, levels 1 to 10 get one bump
        // and 11 to 20 two. Each bump adds at least 1: base 3 at level 1 gives max(360, 400)/100 =
        // 4. Base 200 at level 15, difficulty 1 goes 200, 240, 288.
        for (int i = 0; i < skilllevel; i++) {
            if (i % 10 == 0) { //every 10 levels the needed number for a skilllevelup is increased
                increment_need = (Mathf.Max (increment_need * incrementplus, increment_need * 100 + 100)) / 100;
            }
        }

        return increment_need;
    }

    /// <summary>
    /// Progress toward the next spell level as a percentage of the threshold; -1 means the spell
    /// has neither a level nor any progress.
    /// </summary>
    public int how_advanced_is_spell (int spellid, int spellrepeatstoadvance, int difficulty, int classmax) {
        int skilllevel = 0 + this.plspelllevels [spellid];
        int increment = this.plspellincrementallearnings [spellid];

        if (skilllevel > 0 | increment > 0) {
            int increment_need = tell_me_spelluse_threshold (spellid, spellrepeatstoadvance, difficulty, classmax);
            int what_percent_progress = (increment * 100) / (Mathf.Max (1, increment_need));
            // A positive count that rounds to 0% is shown as 1%, e.g. 1 use of 240 needed.
            if (what_percent_progress < 1) {
                if (increment > 0) {
                    what_percent_progress = 1;
                }
            }
            return what_percent_progress;
        } else {
            return -1;
        }
    }

    /// <summary>
    /// Counts one use of spellid and reports whether it reached the threshold; raising the level is
    /// left to the caller. Every call also counts a use of skill 29 with 200 base repeats and class
    /// maximum 50, so skill 29 must exist in the skill lists.
    /// </summary>
    public bool record_spelluse (int spellid, int spellrepeatstoadvance, int difficulty, int classmax) {
        record_skilluse (29, 200, difficulty, 50);

        bool spellup = false;
        int increment = this.plspellincrementallearnings [spellid];
        int skilllevel = 0 + this.plspelllevels [spellid];
        increment++;

        int increment_need = tell_me_spelluse_threshold (spellid, spellrepeatstoadvance, difficulty, classmax);

        // Below classmax every use adds 1, and reaching the threshold resets the count to 0.
        if (skilllevel < classmax) {
            if (increment >= increment_need) {
                spellup = true;
                increment = 0;
            }

            this.plspellincrementallearnings [spellid] = 0 + increment;
        } else {
            // The threshold is checked before any roll, so a use that reaches it always levels up,
            // even above classmax.
            if (increment >= increment_need) {
                spellup = true;
                increment = 0;
            } else {
                // Each level beyond classmax rolls 6% (Random.Range(0, 100) yields 0 to 99); if
                // any roll hits, the use just added is taken back. At exactly classmax no rolls
                // happen. Three levels above, 1 - 0.94³ ≈ 17% of uses add nothing.
                bool incrementdecrease = false;
                for (int i = 0; i < Mathf.Abs (skilllevel - classmax); i++) {
                    if (UnityEngine.Random.Range (0, 100) < 6) {
                        incrementdecrease = true;
                    }
                }
                if (incrementdecrease) {
                    increment--;
                }
            }
            this.plspellincrementallearnings [spellid] = 0 + increment;
        }

        return spellup;
    }

    /// <summary>
    /// Same growth rule as tell_me_spelluse_threshold, applied to plskilllevels.
    /// </summary>
    private int tell_me_skilluse_threshold (int skillid, int skillrepeatstoadvance, int difficulty, int classmax) {
        int increment_need = 0 + skillrepeatstoadvance;

        int skilllevel = 0 + this.plskilllevels [skillid];

        int incrementplus = 120; //this is the view of this player in the smallest possible difficulty level 
        if (difficulty > 4) {
            incrementplus += 4;
            if (difficulty > 5) {
                incrementplus += 6;
                if (difficulty > 6) {
                    incrementplus += 4;
                    if (difficulty > 7) {
                        incrementplus += 5;
                    }
                }
            }
        }

        for (int i = 0; i < skilllevel; i++) {
            if (i % 10 == 0) { //every 10 levels the needed number for a skilllevelup is increased
                increment_need = (Mathf.Max (increment_need * incrementplus, increment_need * 100 + 100)) / 100;
            }
        }

        return increment_need;
    }

    /// <summary>
    /// Skill counterpart of how_advanced_is_spell, with the same -1 and 1% rules.
    /// </summary>
    public int how_advanced_is_skill (int skillid, int skillrepeatstoadvance, int difficulty, int classmax) {
        int skilllevel = 0 + this.plskilllevels [skillid];
        int increment = this.plskillincrementallearnings [skillid];

        if (skilllevel > 0 | increment > 0) {
            int increment_need = tell_me_skilluse_threshold (skillid, skillrepeatstoadvance, difficulty, classmax);
            int what_percent_progress = (increment * 100) / (Mathf.Max (1, increment_need));
            if (what_percent_progress < 1) {
                if (increment > 0) {
                    what_percent_progress = 1;
                }
            }
            return what_percent_progress;
        } else {
            return -1;
        }
    }

    /// <summary>
    /// Same counting and above-classmax rolls as record_spelluse, without the extra skill 29 use;
    /// the caller raises the level when this returns true.
    /// </summary>
    public bool record_skilluse (int skillid, int skillrepeatstoadvance, int difficulty, int classmax) {
        bool skillup = false;
        int increment = this.plskillincrementallearnings [skillid];
        int skilllevel = this.plskilllevels [skillid];
        increment++;

        int increment_need = tell_me_skilluse_threshold (skillid, skillrepeatstoadvance, difficulty, classmax);

        if (skilllevel < classmax) {
            if (increment >= increment_need) {
                skillup = true;
                increment = 0;
            }

            this.plskillincrementallearnings [skillid] = 0 + increment;
        } else {
            if (increment >= increment_need) {
                skillup = true;
                increment = 0;
            } else {
                bool incrementdecrease = false;
                for (int i = 0; i < Mathf.Abs (skilllevel - classmax); i++) {
                    if (UnityEngine.Random.Range (0, 100) < 6) {
                        incrementdecrease = true;
                    }
                }
                if (incrementdecrease) {
                    increment--;
                }
            }
            this.plskillincrementallearnings [skillid] = 0 + increment;
        }

        return skillup;
    }

    /// <summary>
    /// Skill level plus matching "skill" boosts from slot 6, under the same argument rule as
    /// what_is_spell_prof.
    /// </summary>
    public int what_is_skill_prof (int skillid, bool include_insignia = true, bool USE_ONLY_INNER_BONUS = false) {
        bool include = !USE_ONLY_INNER_BONUS;
        int returngood = 0;
        if (this.plskilllevels.Count > skillid) {
            returngood = this.plskilllevels [skillid];
            if (this.playerequipmenttracker [6].Equals ("filled") & include_insignia == include) {
                List<Itemclass.insignia_boosts> tmpboosts = this.playerequipment [6].boosts;
                // A slot marked filled whose item has no boost list gets an empty list assigned to
                // that item and an error is logged, so the loop below always has a list.
                if (this.playerequipment [6].boosts == null) {
                    this.playerequipment [6].boosts = new List<Itemclass.insignia_boosts> ();
                    tmpboosts = this.playerequipment [6].boosts;
                    Debug.LogError ("falsely thinking there is an insigniaitem in slot 6 of player " + this.playername + " because it says: " + this.playerequipmenttracker [6]);
                }
                if (this.playerequipment [6].boosts != null) {
                    for (int i = 0; i < tmpboosts.Count; i++) {
                        if (tmpboosts [i].boost_type.Equals ("skill") && tmpboosts [i].boost_ID == skillid) {
                            returngood += tmpboosts [i].boost_impact;
                        }
                    }
                }
            }
        } else {
            // Unknown ids return 0 and pad all three skill lists together while plskilllevels is
            // too short, which keeps their indices aligned when they start at equal length.
            returngood = 0;
            while (this.plskilllevels.Count <= skillid) {
                this.plskilllevels.Add (0);
                this.plskillincrementallearnings.Add (0);
                this.plskillcooldailytracker.Add (0);
            }
        }
        return returngood;
    }

    /// <summary>
    /// Builds a randomized character named "dummy" with rolled stats, twelve empty equipment slots,
    /// default auto-battle settings and 66 random skill and spell levels. Every list is replaced,
    /// so calling this discards existing equipment and progress.
    /// </summary>
    public void initiate_playerstuff () {
        this.playername = "dummy";
        this.pllevel = 1;
        this.plclasslevel = 1;
        this.pllevelups = 0;
        this.plleveluppoints = 40;
        this.plexp = 0;
        this.plexpfornextlevel = 100;
        // Random.Range with int arguments excludes the upper bound, so this picks classes 0 to 20.
        this.plclass = UnityEngine.Random.Range (0, 21);
        this.playerfeats = new List<string> ();
        this.playerequipment = new List<Itemclass> ();
        this.playerequipmenttracker = new List<string> ();

        // Each slot starts as "free" with a fresh Itemclass, so indexes 5 and 6 used by the checks
        // above exist after this call.
        for (int i = 0; i < 12; i++) {
            this.playerequipmenttracker.Add ("free");
            this.playerequipment.Add (new Itemclass ());
        }

        this.plweaponhands = 1;

        this.plautomatic_main_tactic = "attack";
        this.plsavedautomatic_main_tactic = "attack";
        this.plautomatic_magic_cap = 30;
        this.plsavedautomatic_magic_cap = 30;
        this.plautomatic_use_cooldowns = true;
        this.plsavedautomatic_use_cooldowns = true;
        this.plautomatic_use_sprint = true;
        this.plsavedautomatic_use_sprint = true;
        this.plautomatic_heal = true;
        this.plsavedautomatic_heal = true;

        this.plautomaticinterrupt = "own HP < 50%";
        this.plsavedautomaticinterrupt = "own HP < 50%";

        this.plautoactivated = true;

        this.plhp = 122 + UnityEngine.Random.Range (0, 20);
        // Dividing by 70 to 100 puts the maximum at 100% to about 143% of the rolled value, so the
        // character starts at 70% to 100% hp; hp 130 with divisor 80 gives a maximum of 162. The
        // sp rolls below work the same way.
        this.plbasehpmax = (this.plhp * 100) / UnityEngine.Random.Range (70, 101);
        this.plhpmax = this.plbasehpmax;
        this.plsp = 20 + UnityEngine.Random.Range (0, 10);
        this.plbasespmax = (this.plsp * 100) / UnityEngine.Random.Range (70, 101);
        this.plspmax = this.plbasespmax;
        this.plhpsmallcount = 0;
        this.plspsmallcount = 0;
        this.plhpregen = 2600;
        this.plbasehpregen = 2600;
        this.plspregen = 1000;
        this.plbasespregen = 1000;
        this.plbasespeed = 90 + UnityEngine.Random.Range (0, 20);
        this.plrealspeed = 0 + this.plbasespeed;
        this.plbaseevade = 90 + UnityEngine.Random.Range (0, 20);
        this.plrealevade = 0 + this.plbaseevade;
        this.plattackspeed = 100;
        this.plattackrange = 1;
        this.plbasetohit = 90 + UnityEngine.Random.Range (0, 20);
        this.plrealtohit = 0 + this.plbasetohit;
        this.plhpperkill = 0;
        this.plspperkill = 0;
        this.plspeedperkill = 0;
        
        // Two 0 to 3 rolls give 8 to 14, weighted toward the middle.
        this.plbaseSTR = 8 + UnityEngine.Random.Range (0, 4) + UnityEngine.Random.Range (0, 4);
        this.plrealSTR = 0 + this.plbaseSTR;
        this.plbaseDEX = 8 + UnityEngine.Random.Range (0, 4) + UnityEngine.Random.Range (0, 4);
        this.plrealDEX = 0 + this.plbaseDEX;
        
        // Each resistance rolls 2 to 21.
        this.plbasereselec = 2 + UnityEngine.Random.Range (0, 20);
        this.plbaseresfire = 2 + UnityEngine.Random.Range (0, 20);
        this.plbaserescold = 2 + UnityEngine.Random.Range (0, 20);
        this.plbaseresmagic = 2 + UnityEngine.Random.Range (0, 20);
        this.plbaserespoison = 2 + UnityEngine.Random.Range (0, 20);
        this.plbaseresdrain = 2 + UnityEngine.Random.Range (0, 20);
        this.plbaseresstone = 2 + UnityEngine.Random.Range (0, 20);
        this.plbaserescrit = 2 + UnityEngine.Random.Range (0, 20);
        this.plbaseressleep = 2 + UnityEngine.Random.Range (0, 20);
        this.plbaseresparal = 2 + UnityEngine.Random.Range (0, 20);
        this.plrealreselec = 0 + this.plbasereselec;
        this.plrealresfire = 0 + this.plbaseresfire;
        this.plrealrescold = 0 + this.plbaserescold;
        this.plrealresmagic = 0 + this.plbaseresmagic;
        this.plrealrespoison = 0 + this.plbaserespoison;
        this.plrealresdrain = 0 + this.plbaseresdrain;
        this.plrealresstone = 0 + this.plbaseresstone;
        this.plrealrescrit = 0 + this.plbaserescrit;
        this.plrealressleep = 0 + this.plbaseressleep;
        this.plrealresparal = 0 + this.plbaseresparal;
        
        this.plchancecut = 0;
        this.plchancestun = 5;
        this.plchancecritbase = 1;
        this.plchancecritreal = 1;
        this.plchancestone = 0;
        // Slice damage rolls 5 to 9 minimum and 13 to 25 maximum.
        this.pldam_slice_min = 5 + UnityEngine.Random.Range (0, 5);
        this.pldam_slice_max = 13 + UnityEngine.Random.Range (0, 13);
        this.pldam_pierce_min = 0;
        this.pldam_pierce_max = 0;
        this.pldam_bludg_min = 1 + UnityEngine.Random.Range (0, 2);
        this.pldam_bludg_max = 5 + UnityEngine.Random.Range (0, 7);
        this.pldam_fire_min = 0;
        this.pldam_fire_max = 0;
        this.pldam_cold_min = 0;
        this.pldam_cold_max = 0;
        this.pldam_cold_slow = 0;
        this.pldam_elec_min = 0;
        this.pldam_elec_max = 0;
        this.pldam_magic_min = 0;
        this.pldam_magic_max = 0;
        this.pldam_poison_min = 0;
        this.pldam_poison_max = 0;
        this.pldam_drain_min = 0;
        this.pldam_drain_max = 0;
        
        this.pllifesteal = 0;
        this.plbaseundead_boost = 0;
        this.plrealundead_boost = 0;
        
        this.plbaseAC_slice = 0;
        this.plbaseAC_pierce = 0;
        this.plbaseAC_bludg = 0;
        this.plAC_slice = 0;
        this.plAC_pierce = 0;
        this.plAC_bludg = 0;

        this.platwillaction_name = "punch";
        // -1 means no weapon is attached to the default "punch" action.
        this.platwillaction_weaponid = -1;
        this.platwillaction_actionid = 0;

        this.set_empty_quickactions ();
        
        this.plskilllevels = new List<int> ();
        this.plskillincrementallearnings = new List<int> ();
        this.plskillcooldailytracker = new List<int> ();
        
        this.plspelllevels = new List<int> ();
        this.plspellincrementallearnings = new List<int> ();
        
        // 66 entries per list, levels rolled 1 to 34 and progress at 0, so all five lists start at
        // the same length.
        for (int i = 0; i < 66; i++) {
            this.plskilllevels.Add (UnityEngine.Random.Range (1, 35));
            this.plspelllevels.Add (UnityEngine.Random.Range (1, 35));
            this.plskillincrementallearnings.Add (0);
            this.plspellincrementallearnings.Add (0);
            this.plskillcooldailytracker.Add (0);
        }
        
        this.facts_deaths = 0;
        this.facts_mobkills = 0;
        this.facts_damage_taken = 0;
        this.facts_damage_dealt = 0;
    }

    /// <summary>
    /// Replaces the list with nine placeholder slots; -1 marks that no skill or spell is assigned.
    /// </summary>
    public void set_empty_quickactions () {
        this.plquickactions = new List<quickaction> ();
        for (int i = 0; i < 9; i++) {
            quickaction new_quickaction = new quickaction ();
            new_quickaction.actionname = "--free--";
            new_quickaction.actiontype = "--free--";
            new_quickaction.skillspellnumber = -1;
            new_quickaction.skillspelllevel = -1;
            this.plquickactions.Add (new_quickaction);
        }
    }

    /// <summary>
    /// Copies the params array element by element into a new list, used to build the level-up
    /// tables.
    /// </summary>
    private List<int> create_intlist (params int[] intlist) {
        List<int> returnintlist = new List<int> ();
        foreach (int i in intlist) {
            returnintlist.Add (i);
        }
        return returnintlist;
    }

    private List<string> create_list (params string[] stringlist) {
        List<string> returnstringlist = new List<string> ();
        foreach (string i in stringlist) {
            returnstringlist.Add (i);
        }
        return returnstringlist;
    }
    
}
