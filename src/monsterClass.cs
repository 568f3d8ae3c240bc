/*
 * Template data for one monster kind: names, picture, experience and danger values, hp and sp
 * ranges with regen, speed, flee settings, evade and armour per physical damage kind, an action
 * list, loot, spellbook and gold settings, and resistance and focus values. The constructor gives
 * every field a fixed starting value except mon_pluralname, so an instance holds placeholder names
 * and empty lists until a caller overwrites them.
 */
using UnityEngine;
using System.Collections.Generic;

public class monsterclass
{
    public string mon_name;
    /// <summary>
    /// This is the only field the constructor skips, so it stays null while the other name fields
    /// start as the text "undefined".
    /// </summary>
    public string mon_pluralname;
    public string sentencename;
    public string bigsentencename;
    public string thirdpersonname;

    public List<MonsterReferencer.monsterdetail> strengths_and_weaknesses;
    public int picture_id;
    public int exp_gain;
    public float first_encounter_danger_multiplier;
    public bool is_it_an_undead;
    public bool does_it_bleed;
    public int hp_min;
    public int hp_max;
    public int hp_regen;
    public int hp_read_difficulty;
    public int sp_min;
    public int sp_max;
    public int sp_regen;
    public int speed;
    public int str;

    public int initial_fightstartdelay;
    public string flee_verb;
    public int flee_considered_at_hp_percent;
    public int flee_chance;
    public int flee_hpcrit;
    public int evade;
    public int AC_slice;
    public int AC_pierce;
    public int AC_bludg;
    /// <summary>
    /// Initialised here and again in the constructor. The constructor's new empty list replaces
    /// this one, so each instance starts with its own empty list.
    /// </summary>
    public List<monsteraction> actions = new List<monsteraction>();

    public int loot_mincount;
    public int loot_maxcount;
    public int loot_chancebyitem;
    /// <summary>
    /// Initialised twice in the same way as actions: loot, rdm_spellbookspecs and
    /// fixed_spellbookfinds are also replaced by fresh empty lists in the constructor.
    /// </summary>
    public List<Lootclass> loot = new List<Lootclass>();

    public int min_rdm_spellbooks;
    public int max_rdm_spellbooks;
    public int spellbooks_chancebyitem;
    public List<MapClass.spellbook_find_specs> rdm_spellbookspecs = new List<MapClass.spellbook_find_specs>();
    public List<MapClass.spellbook_find_specs> fixed_spellbookfinds = new List<MapClass.spellbook_find_specs>();

    public int chance_anygold_found;
    public int gold_min;
    public int gold_max;
    
    public int mon_reselec;
    public int mon_resfire;
    public int mon_rescold;
    public int mon_resmagic;
    public int mon_respoison;
    public int mon_resdrain;
    public int mon_resstone;
    public int mon_rescrit;
    public int mon_ressleep;
    public int mon_resparal;
    public int mon_focusonsametarget;
    public int mon_refocusonattacker;

    /// <summary>
    /// Every starting value is a fixed literal with no randomness or input, so two fresh instances
    /// hold equal values.
    /// </summary>
    public monsterclass()
    {
        this.mon_name = "undefined";
        this.sentencename = "undefined";
        this.bigsentencename = "undefined";
        this.thirdpersonname = "undefined";
        this.strengths_and_weaknesses = new List<MonsterReferencer.monsterdetail>();
        this.picture_id = 1;
        this.exp_gain = 1;
        this.first_encounter_danger_multiplier = 1.0f;
        this.is_it_an_undead = false;
        this.does_it_bleed = true;
        // The default hp range is 1 to 2; the class does not check that hp_min stays at or below
        // hp_max when later values are set.
        this.hp_min = 1;
        this.hp_max = 2;
        this.hp_regen = 2000;
        this.hp_read_difficulty = 5;
        this.sp_min = 0;
        this.sp_max = 0;
        this.sp_regen = 0;
        this.speed = 100;
        this.str = 10;
        this.initial_fightstartdelay = 50;
        this.flee_verb = "flees";
        this.flee_considered_at_hp_percent = 10;
        this.flee_chance = 80;
        this.flee_hpcrit = 5;
        this.evade = 100;
        this.AC_slice = 5;
        this.AC_pierce = 5;
        this.AC_bludg = 5;
        this.actions = new List<monsteraction>();
        this.loot_mincount = 0;
        this.loot_maxcount = 0;
        this.loot_chancebyitem = 0;
        this.loot = new List<Lootclass>();
        this.min_rdm_spellbooks = 0;
        this.max_rdm_spellbooks = 0;
        this.spellbooks_chancebyitem = 0;
        this.rdm_spellbookspecs = new List<MapClass.spellbook_find_specs>();
        this.fixed_spellbookfinds = new List<MapClass.spellbook_find_specs>();
        // Gold defaults to a chance of 100 with a range of 1 to 5, while the item loot and random
        // spellbook counts and chances all start at 0.
        this.chance_anygold_found = 100;
        this.gold_min = 1;
        this.gold_max = 5;
        this.mon_reselec = 0;
        this.mon_resfire = 0;
        this.mon_rescold = 0;
        this.mon_resmagic = 0;
        this.mon_respoison = 0;
        this.mon_resdrain = 0;
        this.mon_resstone = 0;
        this.mon_rescrit = 0;
        this.mon_ressleep = 0;
        this.mon_resparal = 0;
        this.mon_focusonsametarget = 60;
        this.mon_refocusonattacker = 33;
    }
        
}
