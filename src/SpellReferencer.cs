/*
 * Builds and serves a fixed spell table: for each spell a mana cost rule, a 17-row level table of
 * proficiency thresholds and casting times, a group, texts and a 22-value per-class list. It also
 * holds spell group names, spellbook title prefixes and a weighted pool of minor spellbook finds.
 * Start and Update do nothing, so initiate_my_stuff must run first; it replaces every list with
 * one built from literals. A spell's position in spells_data is its id in every method, and id 0
 * is a blank entry. max_spelllevel_at_prof turns proficiency into a level, and the cost, time and
 * next-threshold methods build on that level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SpriteTile;
using UnityEngine.UI;

/// <summary>
/// All lookup state lives in fields on one component instance. Only the three initiate_ methods
/// assign those fields; every other method only reads them, so the reads fail until initiation has
/// run.
/// </summary>
public class SpellReferencer : MonoBehaviour 
{
    /// <summary>
    /// Spell names in id order. Only the loop at the end of initiate_spell_data fills it, so index
    /// i holds spells_data[i].spellname, including "&lt;blank&gt;" at 0. HideInInspector keeps this
    /// public list out of the Unity Inspector while other scripts can still reach it.
    /// </summary>
    [HideInInspector]
    public List<string> quick_spellnamelookup;
    /// <summary>
    /// Short group keys. The position of a key is the group id used by
    /// give_spellgroup_internal_name, and the spellgroup string of every spell built here is one of
    /// these eleven keys.
    /// </summary>
    [HideInInspector]
    public List<string> spellgroupinternalnames;
    /// <summary>
    /// Display titles in the same order as spellgroupinternalnames, so one group id picks a
    /// matching pair: id 6 gives "heal" and "HEALING", and id 8 gives "timeandspace" and "TIME AND
    /// SPACE".
    /// </summary>
    [HideInInspector]
    public List<string> spellgroupdisplaynames;
    /// <summary>
    /// The spell table, indexed by spell id. It is public and not marked HideInInspector, but
    /// anything it holds beforehand is discarded when initiate_spell_data assigns a new list.
    /// </summary>
    public List<SpellClass> spells_data;
    /// <summary>
    /// Title prefixes for spellbooks. Entry 0 is the word "dummy", and entries 1 to 9 end in a
    /// space so that text appended to them reads as a separate word.
    /// </summary>
    [HideInInspector]
    public List<string> spellbooknames;
    /// <summary>
    /// The pool that give_random_minor_spellbook draws from. It stays null until
    /// initiate_minor_spellbook_finds runs, and listing an entry more than once raises its odds.
    /// </summary>
    List<MapClass.spellbook_find_specs>minor_spellbook_finds;

    /// <summary>
    /// Picks one pool entry uniformly by position, so an entry listed twice is twice as likely as
    /// one listed once. The pool must be initiated and non-empty: with zero entries Random.Range(0,
    /// 0) yields 0, and the indexer then throws.
    /// </summary>
    public MapClass.spellbook_find_specs give_random_minor_spellbook()
    {
        // The int overload of Random.Range excludes its upper bound, so the index stays within
        // 0..Count-1. With the 28 entries built below, a find listed twice comes up with chance
        // 2/28, and each of the two listed once comes up with chance 1/28.
        return minor_spellbook_finds[UnityEngine.Random.Range(0, minor_spellbook_finds.Count)];
    }
    /// <summary>
    /// Maps a group id to its display title. Ids at or past the end of the list are logged as
    /// errors and answered with a fixed string instead of throwing, so callers always get some text
    /// back.
    /// </summary>
    public string give_spellgroup_display_name(int groupid)
    {
        // The guard compares against the list length, so with eleven groups only ids 0 to 10 take
        // this path.
        if (spellgroupdisplaynames.Count > groupid)
            return spellgroupdisplaynames[groupid];
        // The error is logged before the fallback is returned, so a bad id shows up in the console
        // while play continues.
        Debug.LogError("invalid spellgroup id: "+groupid);
        return "heal";
    }
    /// <summary>
    /// Same lookup as give_spellgroup_display_name, but it reads the key list. Ids past the end log
    /// an error and get a fixed fallback string.
    /// </summary>
    public string give_spellgroup_internal_name(int groupid)
    {
        // Keys and titles share positions, so the same group id passed to both methods returns a
        // key and its matching title.
        if (spellgroupinternalnames.Count > groupid)
            return spellgroupinternalnames[groupid];
        Debug.LogError("invalid spellgroup id: "+groupid);
        return "HEALING";
    }
    /// <summary>
    /// Mana cost of a spell at the level the caster's proficiency reaches: manacostperlevel times
    /// that level, plus manacostflat. For heal (id 14: flat 4, 4 per level) at proficiency 45,
    /// max_spelllevel_at_prof gives 5, so the cost is 4 * 5 + 4 = 24.
    /// </summary>
    public int manacost_by_prof(int spellid, int spellprof)
    {
        if (spells_data.Count > spellid)
        {
            // The level can also come back as 0 for proficiency 0, which gives just the flat cost.
            // It comes back as -1 for a spell with fewer than two level rows, which gives flat
            // minus one step. Id 0 passes this method's own guard, but max_spelllevel_at_prof
            // rejects it and returns 1.
            int spell_level = max_spelllevel_at_prof(spellid, spellprof);
            // A negative manacostperlevel makes the cost fall as the level rises. Healing aura
            // (flat 136, -5 per level) costs 136 - 5 * 10 = 86 at level 10.
            return (spells_data[spellid].manacostperlevel * spell_level) + spells_data[spellid].manacostflat;
        } 
        else
        {
            // An id past the end of the table logs an error and costs 1 mana, so the caller still
            // gets a usable number.
            Debug.LogError("invalid spellid: " + spellid);
            return 1;
        }
    }

    /// <summary>
    /// Same formula as manacost_by_prof, but the caller supplies the level directly and the
    /// proficiency scan is skipped. For fire ball (flat 6, 11 per level), level 3 costs 11 * 3 + 6
    /// = 39. The level is not range-checked, so any int is multiplied as given.
    /// </summary>
    public int manacost_by_level(int spellid, int spelllevel)
    {
        if (spells_data.Count > spellid)
        {
            // Level 0 yields just manacostflat. For the blank spell at id 0, whose cost fields
            // keep their default 0, every level yields 0.
            return (spells_data[spellid].manacostperlevel * spelllevel) + spells_data[spellid].manacostflat;
        } 
        else
        {
            Debug.LogError("invalid spellid: " + spellid);
            return 1;
        }
    }
    /// <summary>
    /// Turns a proficiency into the highest level that the spell's level table grants. A result of
    /// 0 means the spell is not yet castable, and -1 means the table has fewer than two rows. Any
    /// other proficiency starts at level 1, because level 1's own threshold is never compared.
    /// Levels 2 and up are granted when the proficiency meets that row's
    /// prof_needed_to_reach_this_level.
    /// </summary>
    public int max_spelllevel_at_prof(int spellid, int proficiency)
    {
        // Id 0 is rejected along with ids past the end. The blank entry at 0 never gets a level
        // table, so its spelllevel_data stays null and reading its Count would throw.
        if (spells_data.Count > spellid && spellid > 0)
        {
            // Row 0 only keeps indices aligned with levels, so a table needs at least two rows
            // before level 1 exists. Every spell built in initiate_spell_data gets 17 rows from
            // create_spellspecs, so none of them takes this branch.
            if (spells_data[spellid].spelllevel_data.Count < 2)
                return -1; // spell does not have a single learnable level

            // The check is an exact match, so only 0 lands here. A negative proficiency meets no
            // threshold and falls through to the level 1 start below.
            if (proficiency == 0) // still too unproficient for level 1.
                return 0;

            // Starting from level 1 means that proficiency 1 to 9, which meets none of the
            // thresholds of 10 or more, still reports level 1.
            int highest_avail = 1;
            // The scan covers rows 2 through Count - 2. For a 17-row table that is levels 2 to 15,
            // so row 16 is outside the loop and this method never returns 16.
            for (int i = 2; i < spells_data[spellid].spelllevel_data.Count - 1; i++)
            {
                // The loop does not stop at the first row that is too high; it keeps scanning. The
                // result is therefore the largest qualifying row index, even where thresholds are
                // not in ascending order.
                if (spells_data[spellid].spelllevel_data[i].prof_needed_to_reach_this_level > proficiency)
                    continue;
                // Traced with the create_spellspecs thresholds 10, 20, ... 90, 99, 110, ...:
                // proficiency 25 passes rows 2 and 3 (10 and 20) and fails row 4 (30), giving 3.
                // Proficiency 99 passes row 11 (99) and fails row 12 (110), giving 11. Proficiency
                // 98 stops at 10.
                highest_avail = i;
            }
            // When no row from 2 up qualifies, the initial 1 is returned unchanged.
            return highest_avail;
        }
        else
        {
            // Invalid ids, including 0, are logged and reported as level 1 rather than throwing.
            Debug.LogError("not a valid spellid: " + spellid);
            return 1;
        }
    }
    /// <summary>
    /// Returns the proficiency needed for the level after the current one, built on
    /// max_spelllevel_at_prof. For heal at proficiency 45 the current level is 5, so it returns row
    /// 6's threshold, 50. At proficiency 95 the current level is 10 and it returns 99. At
    /// proficiency 1 to 9 it returns row 2's 10.
    /// </summary>
    public int next_spelllevel_at_prof(int spellid, int proficiency)
    {
        int cur_level = max_spelllevel_at_prof(spellid, proficiency);
        // Proficiency 0 maps to level 0. The answer 1 is the same threshold that create_spellspecs
        // writes into row 1.
        if (cur_level == 0)
            return 1; // level 1 is always possible.
        // Every level of 1 or more enters this block and reads the spell's level table. That
        // includes the 1 that max_spelllevel_at_prof returns for an invalid id.
        if (cur_level > -1) // has levels it can be proficient in
        {
            // A next row exists while the table's last index is above the current level. The scan
            // tops out at 15 for 17 rows, so row 16's threshold of 150 is the largest value
            // returned here. 999 comes back only when the current level already reaches the last
            // index.
            if (spells_data[spellid].spelllevel_data.Count-1 > cur_level)
                return spells_data[spellid].spelllevel_data[cur_level+1].prof_needed_to_reach_this_level;
            else // prof_needed returns 999 as a "impossible" number.
                return 999;
        } 
        else // has no levels
            return -1;
    }

    /// <summary>
    /// Casting time of a spell at a given level, read straight from that level's row. Levels below
    /// 1 log a warning and return 100 instead, so row 0's stored time of 0 is never returned
    /// through this method. Neither spellid nor a level above the last row is checked, so both must
    /// be valid on entry.
    /// </summary>
    public int time_cost_for_spelllevel_notprof(int spellid, int level)
    {
        // For heal, built by create_spellspecs(165, 90), level 1 gives 165 and level 5 gives 145.
        // Level 0 or -1 gives the fixed 100.
        if (level < 1)
        {
            Debug.LogWarning("asking for spell timecost at spelllevel "+level+". returning 100.");
            return 100;
        }
        else
            return spells_data[spellid].spelllevel_data[level].timecost_when_used;
    }
    /// <summary>
    /// Chains the two lookups: max_spelllevel_at_prof turns proficiency into a level, then
    /// time_cost_for_spelllevel_notprof turns the level into a time. Heal at proficiency 45 is
    /// level 5 and takes 145. Proficiency 0 is level 0 and gets the fallback 100 with a warning.
    /// </summary>
    public int timecost_for_spellprof_notlevel(int spellid, int proficiency)
    {
        int cur_level = max_spelllevel_at_prof(spellid, proficiency);
        // A -1 level from a spell with too few rows also takes the warning path, so this call
        // never indexes row -1.
        return time_cost_for_spelllevel_notprof(spellid, cur_level);
    }
    /// <summary>
    /// Builds the 17-row level table shared by every spell; the row index equals the level. Row 0
    /// only aligns indices, and row 1 needs proficiency 1 and takes exactly starttime. Rows 2 to 16
    /// need 10 per level above 1, with 99 instead of 100 at row 11. Their times move in a straight
    /// line from just under starttime to endtime at row 16, computed in integer thousandths.
    /// </summary>
    List<SpellLevelspecs> create_spellspecs(int starttime, int endtime)
    {
        List<SpellLevelspecs> returnlist = new List<SpellLevelspecs>();
        // Seventeen passes give rows 0 to 16. max_spelllevel_at_prof grants only up to row 15,
        // while next_spelllevel_at_prof can read row 16's threshold.
        for (int i = 0; i < 17; i++)
        {
            int prof_needed;
            int timecost;
            // Row 0 lets spelllevel_data[level] use the level number directly as an index. Its -1
            // threshold and 0 time are never returned by time_cost_for_spelllevel_notprof or
            // compared by max_spelllevel_at_prof.
            if (i == 0)
            {
                // dummy at levle 0
                prof_needed = -1;
                timecost = 0;
            }
            else if (i == 1)
            {
                // max_spelllevel_at_prof never compares level 1's threshold of 1; it grants level
                // 1 to any nonzero proficiency on its own.
                prof_needed = 1;
                // Set directly rather than by the formula. For start 120 and end 83, the formula
                // at i = 1 would give (83000 + 2466 * 15 + 1) / 1000 = 119 because of the
                // truncated step; this line keeps exactly 120.
                timecost = starttime;
            }
            else
            {
                // Row 11 differs only in its threshold. Its time uses the same formula as the
                // other rows.
                if (i == 11)
                {
                    // 99 keeps this row between row 10 (90) and row 12 (110), so a proficiency of
                    // exactly 99 reaches level 11 without needing 100.
                    prof_needed = 99;
                    // The step is (start - end) in thousandths plus 1, divided by 15 with
                    // truncation toward zero, then multiplied by the number of rows left before
                    // row 16. For create_spellspecs(120, 83) the step is 37001 / 15 = 2466, so row
                    // 11 gets 83000 + 2466 * 5 = 95330.
                    int beforeround = endtime * 1000 + (starttime * 1000 - endtime * 1000 + 1) / 15 * (16-i);
                    // Adding 1 and dividing by 1000 truncates back to whole units: 95331 / 1000 =
                    // 95. Row 16 always lands on endtime itself for a nonnegative endtime, because
                    // its multiplier is 0 and (endtime * 1000 + 1) / 1000 = endtime.
                    timecost = (beforeround + 1) / 1000;
                }
                else
                {
                    // Thresholds rise by 10 per row: row 2 needs 10, row 10 needs 90, row 12 needs
                    // 110 and row 16 needs 150.
                    prof_needed = ((i-1) * 10);
                    // Worked through for (120, 83): row 2 gets 83000 + 2466 * 14 = 117524, and row
                    // 15 gets 85466. When starttime is below endtime, as in create_spellspecs(650,
                    // 1040), the step is negative (-389999 / 15 = -25999). Times then grow with
                    // level: 650 at row 1, 676 at row 2 and 1040 at row 16.
                    int beforeround = endtime * 1000 + (starttime * 1000 - endtime * 1000 + 1) / 15 * (16-i);
                    // Row 2 becomes 117525 / 1000 = 117, and row 15 becomes 85. With start and end
                    // both 0, as for holy smite, the step is 1 / 15 = 0, so every row's time is 0.
                    timecost = (beforeround + 1) / 1000;
                }
            }
            // Rows are appended in index order, so a row's position in the list is its level.
            returnlist.Add(new SpellLevelspecs(prof_needed, timecost));
        }
        return returnlist;
    }
    /// <summary>
    /// Creates the spell table from literals. Each spell is a fresh SpellClass, filled field by
    /// field and appended, so a spell's id is simply the position of its block. Inserting or
    /// removing a block renumbers every later spell, changes which spell each later id picks and
    /// changes the numbers in the later mystery names.
    /// </summary>
    void initiate_spell_data()
    {
        // A new list replaces any earlier one, so calling this again rebuilds the table instead of
        // appending to it.
        spells_data = new List<SpellClass>();
        // Eleven keys, with the group id as the position. The display list on the next line must
        // keep the same order and length.
        spellgroupinternalnames = create_list(new string[] {"force", "fire", "cold", "poison", "elec", "magic", "heal", "divinity", "timeandspace", "death", "control"});
        spellgroupdisplaynames = create_list(new string[] {"PHYSICAL FORCE", "FIRE MAGIC", "COLD MAGIC", "POISON MAGIC", "LIGHTNING MAGIC", "SORCERY", "HEALING", "DIVINITY", "TIME AND SPACE", "DEATH MAGIC", "CONTROL AND CONJURATION"});

        // One variable is reused for every block. Each block assigns a new SpellClass before
        // setting fields, so entries already in the list are not changed.
        SpellClass new_spell;

        // Id 0 gets only a name. Its other fields keep their defaults (null texts and lists, 0
        // costs, false flags), which is why max_spelllevel_at_prof refuses id 0.
        new_spell = new SpellClass();
        new_spell.spellname = "<blank>";
        spells_data.Add(new_spell);

        // new one
        new_spell = new SpellClass();
        // Id 1. The resist spells up to id 6 share 4 flat plus 2 per level (resist poison: 6 plus
        // 4), the 120-to-83 time table and 15 repeats. They differ in group, texts and per-class
        // list.
        new_spell.spellname = "resist evil";
        new_spell.manacostflat = 4;
        new_spell.manacostperlevel = 2;
        // displayname carries a line break for two-line display, and displayname_nobreak holds the
        // same words on one line. Some single-word names keep a trailing break in displayname
        // instead.
        new_spell.displayname = "RESIST\nEVIL";
        new_spell.displayname_nobreak = "RESIST EVIL";
        new_spell.spelldescription = "This spell grants the target temporary resistance to life draining, the main attack employed by undead creatures.";
        new_spell.spellshortdescription = "Target gets resistance to life draining damage.";
        new_spell.spellunknowndescription = string.Empty;
        new_spell.spellgroup = "divinity";
        // Every spell built in this method uses spellbooktype 1.
        new_spell.spellbooktype = 1;
        // The in-fight and map-view flags are set independently. Heal and healing aura are the
        // only spells here with both set to true.
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        // Nothing in this class reads this value. Across the spells built here it ranges from 6
        // (light) to 45 (magic missile).
        new_spell.spellrepeatstoadvance = 15;
        // With (120, 83), level 1 takes 120, level 2 takes 117, level 11 takes 95, level 15 takes
        // 85 and level 16 takes 83.
        new_spell.spelllevel_data = create_spellspecs(120, 83);
        // 22 values, one per position. Every spell here gets a list of that length, with values
        // from 0 to 99, and no method in this class reads it.
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 10, 45, 0, 0, 0, 0, 0, 0, 0, 0, 75, 70, 0, 0, 0, 0, 0});
        // The append fixes the id: this spell becomes id 1. The list's Count at each append is
        // also what the later mystery names are built from.
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "resist fire";
        new_spell.manacostflat = 4;
        new_spell.manacostperlevel = 2;
        new_spell.displayname = "RESIST\nFIRE";
        new_spell.displayname_nobreak = "RESIST FIRE";
        new_spell.spelldescription = "This spell grants the target temporary resistance to fire damage.";
        new_spell.spellshortdescription = "Target gets resistance to fire damage.";
        new_spell.spellunknowndescription = string.Empty;
        new_spell.spellgroup = "fire";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 15;
        new_spell.spelllevel_data = create_spellspecs(120, 83);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 10, 40, 60, 0, 0, 0, 0, 0, 0, 20, 30, 80, 70, 50, 25, 90});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "resist cold";
        new_spell.manacostflat = 4;
        new_spell.manacostperlevel = 2;
        new_spell.displayname = "RESIST\nCOLD";
        new_spell.displayname_nobreak = "RESIST COLD";
        new_spell.spelldescription = "This spell grants the target temporary resistance to cold damage and freeze effects.";
        new_spell.spellshortdescription = "Target gets resistance to cold damage and effects.";
        new_spell.spellunknowndescription = string.Empty;
        new_spell.spellgroup = "cold";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 15;
        new_spell.spelllevel_data = create_spellspecs(120, 83);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 10, 40, 60, 0, 0, 0, 0, 0, 0, 20, 30, 80, 70, 50, 25, 90});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "resist poison";
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "RESIST\nPOISON";
        new_spell.displayname_nobreak = "RESIST POISON";
        new_spell.spelldescription = "This spell grants the target temporary resistance to poison. " +
                                     "This prevents damage of new or existing poison effects and is " +
                                     "advisable to be used before attacking poisonous creatures as " +
                                     "well as after being hit.";
        new_spell.spellshortdescription = "Target gets resistance to poison damage and effects.";
        new_spell.spellunknowndescription = string.Empty;
        new_spell.spellgroup = "poison";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 15;
        new_spell.spelllevel_data = create_spellspecs(120, 83);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 10, 40, 60, 0, 0, 0, 0, 0, 0, 20, 30, 80, 70, 50, 25, 90});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "resist magic";
        new_spell.manacostflat = 4;
        new_spell.manacostperlevel = 2;
        new_spell.displayname = "RESIST\nMAGIC";
        new_spell.displayname_nobreak = "RESIST MAGIC";
        new_spell.spelldescription = "This spell grants the target temporary resistance to magic damage and other targeted magical effects.";
        new_spell.spellshortdescription = "Target gets resistance to magic damage.";
        new_spell.spellunknowndescription = string.Empty;
        new_spell.spellgroup = "magic";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 15;
        new_spell.spelllevel_data = create_spellspecs(120, 83);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 10, 40, 60, 0, 0, 0, 0, 0, 0, 20, 30, 80, 70, 50, 25, 90});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "resist lightning";
        new_spell.manacostflat = 4;
        new_spell.manacostperlevel = 2;
        new_spell.displayname = "RESIST\nLIGHTNING";
        new_spell.displayname_nobreak = "RESIST LIGHTNING";
        new_spell.spelldescription = "This spell grants the target temporary resistance to lightning/electricity damage.";
        new_spell.spellshortdescription = "Target gets resistance to lightning damage.";
        new_spell.spellunknowndescription = string.Empty;
        new_spell.spellgroup = "elec";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 15;
        new_spell.spelllevel_data = create_spellspecs(120, 83);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 10, 40, 60, 0, 0, 0, 0, 0, 0, 20, 30, 80, 70, 50, 25, 90});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "AC boost";
        new_spell.manacostflat = 3;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "ARMOR\nBOOST";
        new_spell.displayname_nobreak = "ARMOR BOOST";
        new_spell.spelldescription = "Grants target temporary boost to armor class against all 3 types of " +
                                     "physical damage. Stacks at 50% efficiency.";
        new_spell.spellshortdescription = "Target gets resistance to physical damage. Stacks but not fully.";
        new_spell.spellunknowndescription = string.Empty;
        new_spell.spellgroup = "force";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        // Armor boost takes 17 repeats, while the resist spells before it take 15. Its costs are 3
        // flat plus 4 per level.
        new_spell.spellrepeatstoadvance = 17;
        new_spell.spelllevel_data = create_spellspecs(120, 83);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0,  5, 0, 10, 40, 35, 0, 0, 0, 0, 0, 0, 20, 35, 65, 70, 50, 30, 85});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "frost ball";
        new_spell.manacostflat = 13;
        new_spell.manacostperlevel = 13;
        new_spell.displayname = "FROST\nBALL";
        new_spell.displayname_nobreak = "FROST BALL";
        new_spell.spelldescription = "This spell lets frost rain down on an area causing massive cold damage and freezing those hit.";
        new_spell.spellshortdescription = "Area cold damage and freeze effect.";
        new_spell.spellunknowndescription = "Rumour speaks of a cold spell that affects a whole group of targets.";
        new_spell.spellgroup = "cold";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = false;
        new_spell.spellrepeatstoadvance = 18;
        // Frost ball (id 8) times run from 170 at level 1 down to 110 at level 16.
        new_spell.spelllevel_data = create_spellspecs(170, 110);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 40, 35, 0, 0, 0, 0, 0, 0, 0, 0, 75, 70, 55, 0, 85});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "poison dart";
        new_spell.manacostflat = 7;
        new_spell.manacostperlevel = 6;
        new_spell.displayname = "POISON\nDART";
        new_spell.displayname_nobreak = "POISON DART";
        new_spell.spelldescription = "Hurls a magically created poison towards an enemy. Poison kills the vulnerable very effectively. " +
                                     "However the range is very low, albeit increasing with level.";
        new_spell.spellshortdescription = "Short ranged poison attack.";
        new_spell.spellunknowndescription = "A special school of spellcasters is said to enjoy casting poisonous projectiles at enemies.";
        new_spell.spellgroup = "poison";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = false;
        new_spell.spellrepeatstoadvance = 19;
        new_spell.spelllevel_data = create_spellspecs(130, 83);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 12, 0, 0, 30, 48, 0, 0, 0, 0, 0, 24, 0, 0, 75, 60, 55, 0, 85});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "unlock";
        new_spell.manacostflat = 2;
        new_spell.manacostperlevel = 5;
        new_spell.displayname = "UNLOCK\n";
        new_spell.displayname_nobreak = "UNLOCK";
        new_spell.spelldescription = "This spell helps OPEN the next locked chest or door. More complex or magical locks require a higher proficiency. " +
                                     "Needs to be used with OPEN action immediately or spell expires.";
        new_spell.spellshortdescription = "Magically improve next attempt to unlock door or chest.";
        new_spell.spellunknowndescription = string.Empty;
        new_spell.spellgroup = "control";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = false;
        new_spell.spell_usable_in_mapview = true;
        new_spell.spell_needs_target_in_mapview = false;
        new_spell.spellrepeatstoadvance = 20;
        new_spell.spelllevel_data = create_spellspecs(120, 83);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 10, 55, 10, 0, 0, 0, 0, 0, 0, 10, 15, 35, 75, 65, 30, 90});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "magic missile";
        new_spell.manacostflat = 3;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "MAGIC MISSILE";
        new_spell.displayname_nobreak = "MAGIC MISSILE";
        new_spell.spelldescription = "Emits a burst of magic energy that shoots towards an enemy. Magic used this raw is cheap but there are also " +
                                     "quite a few enemies with resistances to magic.";
        new_spell.spellshortdescription = "Ranged magic damage.";
        new_spell.spellunknowndescription = "Most spellcasters are said to enjoy casting pure magic energy at enemies.";
        new_spell.spellgroup = "magic";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = false;
        new_spell.spellrepeatstoadvance = 45;
        // Magic missile: the step is 65001 / 15 = 4333, so level 2 takes (50000 + 4333 * 14 + 1) /
        // 1000 = 110 and level 16 takes 50.
        new_spell.spelllevel_data = create_spellspecs(115, 50);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 20, 60, 40, 0, 0, 0, 0, 0, 0, 30, 60, 80, 99, 99, 40, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "lightning strike";
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "LIGHTNING\nSTRIKE";
        new_spell.displayname_nobreak = "LIGHTNING STRIKE";
        new_spell.spelldescription = "A powerful charge is made around a target which lets it be hit by lightning. At high proficiency, can " +
                                     "temporarily paralyse. This does require line of sight but otherwise ALWAYS hits. There is also NO range restriction. " +
                                     " It is common for druids to know this spell, less so other classes.";
        new_spell.spellshortdescription = "Long ranged lightning damage and possible paralyse.";
        new_spell.spellunknowndescription = "Druids and geomancers consider invocations of nature's powers as the essence of magic, for example lightning...";
        new_spell.spellgroup = "elec";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = false;
        new_spell.spellrepeatstoadvance = 40;
        // Lightning strike: the step is 50001 / 15 = 3333, so level 2 takes (95000 + 46662 + 1) /
        // 1000 = 141, and the times end at 95.
        new_spell.spelllevel_data = create_spellspecs(145, 95);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 15, 57, 0, 0, 0, 0, 0, 0, 0, 20, 90, 40, 40, 10, 80});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "light";
        new_spell.manacostflat = 3;
        new_spell.manacostperlevel = 2;
        new_spell.displayname = "LIGHT\n";
        new_spell.displayname_nobreak = "LIGHT";
        new_spell.spelldescription = "A fundamental spell that allows a party to venture through the night or underground with more than just the limited view provided by torchlight.";
        new_spell.spellshortdescription = "Light up the vicinity around the party.";
        new_spell.spellunknowndescription = "The most basic use for magical powers is to release a constant light to let the caster see.";
        new_spell.spellgroup = "control";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = false;
        new_spell.spell_usable_in_mapview = true;
        new_spell.spell_needs_target_in_mapview = false;
        new_spell.spellrepeatstoadvance = 6;
        new_spell.spelllevel_data = create_spellspecs(120, 83);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0,26, 35, 65, 55, 0, 0, 0, 0, 0, 0, 45, 50, 99, 99, 99, 30, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        // Heal is id 14. Its (165, 90) table has a step of exactly 75001 / 15 = 5000, so level n
        // from 2 to 16 takes 90 + 5 * (16 - n), for example 145 at level 5.
        new_spell.spellname = "heal";
        new_spell.manacostflat = 4;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "HEAL\n";
        new_spell.displayname_nobreak = "HEAL";
        new_spell.spelldescription = "Basic spell to heal and stop bleeding.  Only basic line of sight to the target player is needed. " +
            " Very high proficiency in this spell can sometimes cure certain conditions as well.  Crudly reviving the dead with it (out of combat) is possible but risky. " +
                                     "Chance of success is low and the victim loses a lot of XP.";
        new_spell.spellshortdescription = "Heals a target player, at range.";
        // Unlike the other texts, this one holds a preformatted block with its own heading and
        // trailing line breaks.
        new_spell.spellunknowndescription = "UNKNOWN SPELL\nThe most basic clerical spell \nis one that heals wounds.\n\nMana costs: unknown\n\n\n\n\n\n\n\n\n\n\n";
        new_spell.spellgroup = "heal";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = true;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 35;
        new_spell.spelllevel_data = create_spellspecs(165, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 20, 55, 0, 30, 0, 0, 0, 0, 0, 0, 85, 60, 20, 10, 10, 10, 30});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "hotspot";
        new_spell.manacostflat = 5;
        new_spell.manacostperlevel = 3;
        new_spell.displayname = "HOTSPOT\n";
        new_spell.displayname_nobreak = "HOTSPOT";
        new_spell.spelldescription = "This spell ignites the ground and air around a single target. Only limited by line of sight.  " +
                                                                     "At high levels very fast.";
        new_spell.spellshortdescription = "Fire damage, long range.";
        new_spell.spellunknowndescription = "A spell to create fire on someone is almost 'standard'.";
        new_spell.spellgroup = "fire";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 38;
        new_spell.spelllevel_data = create_spellspecs(115, 50);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 50, 65, 0, 0, 0, 0, 0, 0, 0, 30, 90, 80, 85, 35, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "fire ball";
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 11;
        new_spell.displayname = "FIRE\nBALL";
        new_spell.displayname_nobreak = "FIRE BALL";
        new_spell.spelldescription = "This spell fires a ball of fire at a location, exploding and causing fire damage. Radius depends on level, line of sight is required.";
        new_spell.spellshortdescription = "Area fire damage, size+ with level.";
        new_spell.spellunknowndescription = "A whole ball of fire exploding in the midst of your enemies is considered the primary choice for warlocks.";
        new_spell.spellgroup = "fire";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(115, 50);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "haste";
        new_spell.manacostflat = 27;
        new_spell.manacostperlevel = 10;
        new_spell.displayname = "HASTE\n";
        new_spell.displayname_nobreak = "HASTE";
        new_spell.spelldescription = "A complicted and costly spell that boosts the speed of an ally.  Does not fasten spellcasting time. Duration and effect greatly increases with spell level. Stacks.";
        new_spell.spellshortdescription = "Makes the target faster. Stacks.";
        new_spell.spellunknowndescription = "You heard rumours about the ability to control speed...";
        new_spell.spellgroup = "timeandspace";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 22;
        // Haste's (185, 110) table also has a step of 5000, giving 110 + 5 * (16 - n), so 180 at
        // level 2 and 110 at level 16.
        new_spell.spelllevel_data = create_spellspecs(185, 110);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 37, 29, 0, 0, 0, 0, 0, 0, 0, 29, 48, 80, 70, 29, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "wizard's eye";
        new_spell.manacostflat = 11;
        new_spell.manacostperlevel = 3;
        new_spell.displayname = "WIZARD's\nEYE";
        new_spell.displayname_nobreak = "WIZARD's EYE";
        new_spell.spelldescription = "This spell can heighten the effect of the party's perception skill. Higher levels yield " +
                                     "much longer duration and better impact.";
        new_spell.spellshortdescription = "Better chance to find hidden treasure and passages.";
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "timeandspace";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = false;
        new_spell.spell_usable_in_mapview = true;
        new_spell.spell_needs_target_in_mapview = false;
        new_spell.spellrepeatstoadvance = 15;
        // The (155, 90) table, shared by wizard's eye and most mystery spells, has a step of 65001
        // / 15 = 4333. Level 2 takes 150 and level 16 takes 90.
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 10, 20, 0, 41, 51, 0, 0, 30, 0, 0, 30, 0, 40, 80, 80, 80, 40, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "ignite";
        new_spell.manacostflat = 47;
        new_spell.manacostperlevel = 17;
        new_spell.displayname = "IGNITE\n";
        new_spell.displayname_nobreak = "IGNITE";
        new_spell.spelldescription = "Sets all foes on fire. The damage is not huge, but it is great for crowd control and to follow it up with other attack spells. Casting time reduces greatly at high proficiency.";
        new_spell.spellshortdescription = "Ongoing fire damage to all enemies.";
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "fire";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = false;
        new_spell.spellrepeatstoadvance = 12;
        new_spell.spelllevel_data = create_spellspecs(185, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 20, 50, 0, 0, 0, 0, 0, 0, 0, 10, 99, 60, 80, 0, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        // The name uses Count + 1 while the id is Count, so this first mystery spell, id 20, is
        // named "mystery 21". Every later mystery name is likewise one above its id.
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        // Mystery spells share 6 flat plus 4 per level, 18 repeats and one per-class list, and are
        // usable in fights but not in map view. Their groups vary.
        new_spell.spellgroup = "fire";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        // This first mystery spell uses the (185, 110) table; the later mystery spells use (155,
        // 90).
        new_spell.spelllevel_data = create_spellspecs(185, 110);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "holy smite";
        new_spell.manacostflat = 30;
        new_spell.manacostperlevel = 8;
        new_spell.displayname = "HOLY\nSMITE";
        new_spell.displayname_nobreak = "HOLY SMITE";
        new_spell.spelldescription = "You use your spellpower to charge up a mighty holy blow on your next turn. If you do not attack right after, it fades. It creates a huge bonus vs. undead, and some\nbonus to accuracy.";
        new_spell.spellshortdescription = "Holy bonus for your next melee attack.";
        new_spell.spellunknowndescription = "You heard about monks charging up to punch undead so hard, they return to where they came from.";
        new_spell.spellgroup = "divinity";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = false;
        new_spell.spellrepeatstoadvance = 13;
        // Both ends set to 0 give a table whose times are all 0, so
        // time_cost_for_spelllevel_notprof returns 0 for every level from 1 up.
        new_spell.spelllevel_data = create_spellspecs(0, 0);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 40, 5, 0, 0, 0, 0, 0, 0, 0, 0, 10, 99, 0, 0, 0, 35, 0});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "holy plasma";
        new_spell.manacostflat = 13;
        new_spell.manacostperlevel = 6;
        new_spell.displayname = "HOLY\nPLASMA";
        new_spell.displayname_nobreak = "HOLY PLASMA";
        new_spell.spelldescription = "You create some plasma, charge it with divine energy and hit an adjacent undead creature, even incorporeal ones. This deals ongoing damage to it for a long period of time, and lowers its fight abilities slightly as well. And stacks.";
        new_spell.spellshortdescription = "Attach holy plasma to an adjacent undead, for ongoing damage and debuff.";
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "divinity";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 10, 30, 0, 0, 0, 0, 0, 0, 0, 0, 50, 99, 0, 0, 0, 29, 0});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "divinity";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "divinity";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "cold";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "cold";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "cold";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "cold";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "poison";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "poison";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "poison";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "poison";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "magic";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "magic rupture";
        new_spell.manacostflat = 120;
        new_spell.manacostperlevel = 25;
        new_spell.displayname = "MAGIC\nRUPTURE";
        new_spell.displayname_nobreak = "MAGIC RUPTURE";
        new_spell.spelldescription = "The spellcaster releases a huge amount of magic force, hurting all beings for a long period of time. The spellcaster also shields his allies from the effect, but becomes immobile while doing so. There is NO range restriction, and no line of sight needed.";
        new_spell.spellshortdescription = "Prolonged release of magic force, damage to all foes.";
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "magic";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = false;
        new_spell.spellrepeatstoadvance = 14;
        // Start below end gives times that rise with level, 650 at level 1 and 1040 at level 16.
        // Every other spell here has times that fall with level, or for holy smite stay at 0.
        new_spell.spelllevel_data = create_spellspecs(650, 1040);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0, 10, 60, 70, 0, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "magic";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "magic";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "magic";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "ball of lightning";
        new_spell.manacostflat = 16;
        new_spell.manacostperlevel = 12;
        new_spell.displayname = "BALL OF LIGHTNING";
        new_spell.displayname_nobreak = "BALL OF LIGHTNING";
        new_spell.spelldescription = "You create a powerful electric charge at a spot you choose. It strikes all foes in a certain range and can paralyse. Radius increases with proficiency, but impact reduces with distance from centre.";
        new_spell.spellshortdescription = "Area lightning damage and paralyse chance.";
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "elec";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 15;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 30, 30, 0, 0, 0, 0, 0, 0, 0, 0, 99, 70, 80, 10, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "elec";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "elec";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "elec";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "meteor";
        new_spell.manacostflat = 112;
        new_spell.manacostperlevel = 44;
        new_spell.displayname = "METEOR\n";
        new_spell.displayname_nobreak = "METEOR";
        new_spell.spelldescription = "With tremendous effort, you conjure a meteor to hit your target. Massive physical damage, at massive mana cost. The sledge hammer of spells. Also stuns target and nearby squares, more if bigger.";
        new_spell.spellshortdescription = "Massive ranged physical attack, massive cost. ";
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "force";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 12;
        new_spell.spelllevel_data = create_spellspecs(185, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 10, 10, 0, 0, 0, 0, 0, 0, 0, 10, 99, 60, 80, 10, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "force";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "force";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "force";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "force";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "force";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "healing aura";
        new_spell.manacostflat = 136;
        // A negative per-level cost lowers the mana cost as the level rises: 136 at level 0, 131
        // at level 1 and 61 at level 15.
        new_spell.manacostperlevel = -5;
        new_spell.displayname = "HEALING AURA";
        new_spell.displayname_nobreak = "HEALING AURA";
        new_spell.spelldescription = "A very potent and costly spell healing all party members. The aura and its effects are weaker the further a player is away from the caster. The mana costs are significant and the caster is dazed for a while, but both costs and negative effects decrease with spell level. Partially reliefs bleeding, but does not revive the dead.";
        new_spell.spellshortdescription = "Heals all, effect stronger if closer. Caster gets dizzy.";
        new_spell.spellunknowndescription = "You heard once about a potent aura-based mass healing spell.";
        new_spell.spellgroup = "heal";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = true;
        new_spell.spell_needs_target_in_mapview = false;
        new_spell.spellrepeatstoadvance = 12;
        new_spell.spelllevel_data = create_spellspecs(225, 125);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 1, 20, 0, 0, 0, 0, 1, 0, 0, 0, 99, 30, 20, 10, 0, 30, 40});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "resurrect";
        new_spell.manacostflat = 160;
        // Same pattern as healing aura: 160 at level 0 and 160 - 75 = 85 at level 15.
        new_spell.manacostperlevel = -5;
        new_spell.displayname = "RESURRECT\n";
        new_spell.displayname_nobreak = "RESURRECT";
        new_spell.spelldescription = "A spell that can revive a dead player. The concentration required cannot be achieved in combat. The revived player is very weak.  Higher proficiency also heals the player, and lowers casting cost.";
        new_spell.spellshortdescription = "Revives one dead player, he loses some XP. Not during combat.";
        new_spell.spellunknowndescription = "You are aware that somehow priests can revive the fallen...";
        new_spell.spellgroup = "heal";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = false;
        new_spell.spell_usable_in_mapview = true;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 7;
        new_spell.spelllevel_data = create_spellspecs(225, 125);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 99, 10, 0, 0, 0, 0, 30});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "heal";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "heal";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "fire";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "timeandspace";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "timeandspace";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "timeandspace";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "timeandspace";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "disguise";
        new_spell.manacostflat = 11;
        new_spell.manacostperlevel = 7;
        new_spell.displayname = "DISGUISE\n";
        new_spell.displayname_nobreak = "DISGUISE";
        new_spell.spelldescription = "A spell that can make the party much harder to spot and can allow you greater chances to sneak past monstergroups.";
        new_spell.spellshortdescription = "Harder to spot the party. Less effective at close range.";
        new_spell.spellunknowndescription = "Some spellcasters can sneak past you unseen.";
        new_spell.spellgroup = "control";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = false;
        new_spell.spell_usable_in_mapview = true;
        new_spell.spell_needs_target_in_mapview = false;
        new_spell.spellrepeatstoadvance = 8;
        new_spell.spelllevel_data = create_spellspecs(120, 83);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0,20,  0, 65, 55, 0, 0, 1, 0, 0, 30, 0,  40, 99, 99, 99, 40, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "control";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "control";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "control";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "control";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "death";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "death";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "death";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "death";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        new_spell = new SpellClass();
        new_spell.spellname = "mystery " + (spells_data.Count + 1);
        new_spell.manacostflat = 6;
        new_spell.manacostperlevel = 4;
        new_spell.displayname = "mystery " + (spells_data.Count + 1);
        new_spell.displayname_nobreak = "mystery " + (spells_data.Count + 1);
        new_spell.spelldescription = "Not much is known about these higher level spells...";
        new_spell.spellshortdescription = string.Empty;
        new_spell.spellunknowndescription = "You know nothing about these old and powerful spells.";
        new_spell.spellgroup = "death";
        new_spell.spellbooktype = 1;
        new_spell.spell_usable_in_fight = true;
        new_spell.spell_usable_in_mapview = false;
        new_spell.spell_needs_target_in_mapview = true;
        new_spell.spellrepeatstoadvance = 18;
        new_spell.spelllevel_data = create_spellspecs(155, 90);
        new_spell.maxlevel_by_playerclass = create_intlist(new int[] {0, 0, 0, 0, 0, 0, 0, 35, 45, 0, 0, 0, 0, 0, 0, 0, 30, 90, 70, 80, 25, 99});
        spells_data.Add(new_spell);
        // QUICK spell LOOKUP LIST:
        quick_spellnamelookup = new List<string>();
        // Runs after the last Add. A spell appended below this loop would be missing from the
        // lookup, and the two lists would no longer line up by index.
        for (int i=0; i<spells_data.Count; i++)
        {
            // Copies the name string of each spell in id order, so a name's position here is its
            // spell id.
            quick_spellnamelookup.Add(spells_data[i].spellname);
        }

    }
    /// <summary>
    /// Fills the spellbook title prefixes; a new list replaces any earlier one.
    /// </summary>
    void initiate_spellbooknames()
    {
        // Ten entries at positions 0 to 9. Entries 1 to 9 each end in a space before the text that
        // follows.
        spellbooknames = create_list(new string[] {"dummy", "BASICS OF ", "PRINCIPLES OF ", "HISTORY OF ", "COMPENDIUM OF ", "TOME OF ", "THE ART OF ", "ENCYCOPLEDIA OF ", "ALMANACH OF ", "AN ARCHMAGE'S GUIDE TO "});
    }
    /// <summary>
    /// Builds the weighted pool for give_random_minor_spellbook: 28 entries, all created with 1 and
    /// 2 as the last two arguments. First arguments 1 to 7, 11 to 15 and 18 each appear twice, and
    /// 9 and 10 appear once. Each of the former is drawn with chance 2/28 and each of the latter
    /// with 1/28.
    /// </summary>
    void initiate_minor_spellbook_finds()
    {
        // A new list replaces any earlier one, so running this again does not double the weights.
        minor_spellbook_finds = new List<MapClass.spellbook_find_specs>();
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (1,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (2,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (3,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (4,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (5,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (6,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (7,1,2));
        // Second pass over 1 to 7. Repeating an entry is what doubles its weight.
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (1,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (2,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (3,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (4,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (5,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (6,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (7,1,2));
        // First arguments 11 to 15 and 18 start here and are repeated in the next six lines.
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (11,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (12,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (13,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (14,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (15,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (18,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (11,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (12,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (13,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (14,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (15,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (18,1,2));
        // These last two entries appear only once each.
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (9,1,2));
        minor_spellbook_finds.Add (new MapClass.spellbook_find_specs (10,1,2));

    }
    /// <summary>
    /// Public entry point that fills every lookup list. Nothing in this class calls it, so another
    /// script must invoke it before any other method here is used.
    /// </summary>
    public void initiate_my_stuff()
    {
        // None of the three calls reads a list built by another, so their order does not change
        // the result.
        initiate_spell_data();
        initiate_spellbooknames();
        initiate_minor_spellbook_finds();
    }
    /// <summary>
    /// Copies the params array into a new List&lt;string&gt; in the same order; an empty array
    /// gives an empty list. The calls here pass an explicit new string[], which params accepts as
    /// the array itself.
    /// </summary>
    List<string> create_list(params string[] stringlist)
    {
        List<string> returnlist = new List<string>();
        foreach (string itemname in stringlist)
        {
            returnlist.Add(itemname);
        }
        return returnlist;
    }
    /// <summary>
    /// Int counterpart of create_list, used for the 22-value per-class lists.
    /// </summary>
    List<int> create_intlist(params int[] intlist)
    {
        List<int> returnlist = new List<int>();
        foreach (int itemname in intlist)
        {
            returnlist.Add(itemname);
        }
        return returnlist;
    }
	/// <summary>
	/// Empty Unity lifecycle hook: this component loads no spell data at startup by itself.
	/// </summary>
	void Start () 
	{

	}
	

	/// <summary>
	/// Empty per-frame hook; the component has no per-frame logic.
	/// </summary>
	void Update () 
	{
	
	}



    /// <summary>
    /// Plain data record for one spell. All fields are public and are assigned directly by
    /// initiate_spell_data.
    /// </summary>
    public class SpellClass
    {
        /// <summary>
        /// Key name, also copied into quick_spellnamelookup at the same position.
        /// </summary>
        public string spellname;
        public string displayname;
        public string displayname_nobreak;
        /// <summary>
        /// Mana cost at level 0. The cost at level L is this value plus manacostperlevel * L.
        /// </summary>
        public int manacostflat;
        /// <summary>
        /// May be negative, as for healing aura and resurrect, so the cost drops as the level
        /// rises.
        /// </summary>
        public int manacostperlevel;
        public string spelldescription;
        public string spellshortdescription;
        /// <summary>
        /// Text set separately from spelldescription; it is empty for the resist spells.
        /// </summary>
        public string spellunknowndescription;
        /// <summary>
        /// One of the keys in spellgroupinternalnames, stored as text rather than as a group id.
        /// </summary>
        public string spellgroup;
        public int spellbooktype;
        public bool spell_usable_in_fight;
        public bool spell_usable_in_mapview;
        /// <summary>
        /// This is set true for several spells that are not usable in map view, for example the
        /// resist spells, so no rule here ties it to spell_usable_in_mapview.
        /// </summary>
        public bool spell_needs_target_in_mapview;
        public int spellrepeatstoadvance;
        /// <summary>
        /// Indexed by level: row 0 keeps indices aligned, and rows 1 to 16 hold a threshold and a
        /// time. It is null for the blank entry at id 0.
        /// </summary>
        public List<SpellLevelspecs> spelllevel_data;
        /// <summary>
        /// 22 values per spell; no method of this class reads them.
        /// </summary>
        public List<int> maxlevel_by_playerclass;
    }
    /// <summary>
    /// One row of a spell's level table: the proficiency that unlocks the level and the time a cast
    /// at that level takes.
    /// </summary>
    public class SpellLevelspecs
    {
        /// <summary>
        /// max_spelllevel_at_prof compares this against proficiency for rows 2 and up, and
        /// next_spelllevel_at_prof returns it as the next goal.
        /// </summary>
        public int prof_needed_to_reach_this_level;
        /// <summary>
        /// Returned by time_cost_for_spelllevel_notprof for levels 1 and up.
        /// </summary>
        public int timecost_when_used;

        /// <summary>
        /// Stores both values as given, with no range checks; create_spellspecs builds row 0 with
        /// -1 and 0.
        /// </summary>
        public SpellLevelspecs(int profneeded, int timecost)
        {
            prof_needed_to_reach_this_level = profneeded;
            timecost_when_used = timecost;
        }
    }
}
