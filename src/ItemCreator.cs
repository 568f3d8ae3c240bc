/*
 * Generates random loot as Itemclass objects from a Lootclass request. give_item and
 * give_identified_item reset a retry counter and call conduct_one_roll_for_item. That method picks
 * a base item type, then a condition, a prefix and a suffix by weighted rolls, filtered by price
 * caps, a mana budget, alignment and forbidden lists. A phase that fails reruns the whole roll, or
 * falls back to a default footprint. The accepted indices go into an ItemFootprint that name_item,
 * name_uniditem and value_item label and price, and create_item turns it into stats and display
 * text. initiate_my_stuff must run first to build the modifier tables, weight lists and group
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemCreator : MonoBehaviour {

    /// <summary>
    /// Public, so it can be set in the Inspector. initiate_my_stuff reads its ItemReferencer
    /// component into item_ref, which supplies every base item type and the base-item rarity
    /// weights. Nothing else in this class touches the object, so it only matters at setup time.
    /// </summary>
    public GameObject DM;

    /// <summary>
    /// Holds itemtypes, indexed by a footprint's itemID, and the low, mid and high rarity lists
    /// with their cumulative totals that the first roll phase uses. It stays null until
    /// initiate_my_stuff runs, so any roll, name or price call made before that fails at the first
    /// itemtypes lookup.
    /// </summary>
    private ItemReferencer item_ref;

    /// <summary>
    /// Starts at 1 for each request. A phase that runs out of attempts adds 5 and reruns, and an
    /// item priced below mingold adds 1 and reruns. Reruns stop once the value is no longer below
    /// 30. Worked: with only phase failures the values go 1, 6, 11, 16, 21, 26, 31, so the seventh
    /// failing call is the one that produces the default item.
    /// </summary>
    private int roll_item_counter; // when counter reaches max, rolling stops and a default item is produced
    /// <summary>
    /// Written by conduct_one_roll_for_item just before create_item. It holds either the accepted
    /// indices with names, price, identified "NO" and curse -1, or a bare default footprint when
    /// retries are exhausted. It keeps its value after the roll, but nothing else in this class
    /// reads it.
    /// </summary>
    private ItemFootprint the_rolled_itemfootprint;
    /// <summary>
    /// The roll methods return nothing and leave their result here, and give_item and
    /// give_identified_item read it right after roll_an_item returns. Each roll assigns a fresh
    /// Itemclass, so an object already handed out is not replaced by a later roll, but the field
    /// only ever holds the latest one.
    /// </summary>
    private Itemclass the_created_item;

    /// <summary>
    /// Filled in initiate_itemclasslists. The "random" key lists every concrete item class. A
    /// request naming one of those classes must match it exactly, while a request naming another
    /// key, such as "melee weapons", accepts any class in that group. Unknown keys fall back to
    /// "random" with a warning on every attempt.
    /// </summary>
    public Dictionary<string, List<string>> itemclass_lists; // contains all groups of item classes for easier requests

    /// <summary>
    /// The "random" entry is rebuilt from cond_data on every setup, so it always matches the table.
    /// The other groups are fixed name lists that only work while their spellings match cond_data
    /// entries. A request whose condition is neither a cond_data name nor a key here falls back to
    /// "random" with a warning.
    /// </summary>
    private Dictionary<string, List<string>> itemcond_lists; // contains all groups of item conditions for easier requests
    /// <summary>
    /// Holds "random" (every prefix), "nonblank" (all but index 0) and "elemental damage". The
    /// first two are rebuilt from prefix_data, and the third is a fixed name list.
    /// </summary>
    private Dictionary<string, List<string>> itempre_lists; // groups of item prefixes, used when no exact prefix is requested
    /// <summary>
    /// Holds only "random" and "nonblank", both rebuilt from suffix_data on setup. Any other group
    /// name in a request falls back to "random" with a warning.
    /// </summary>
    private Dictionary<string, List<string>> itemsuf_lists; // groups of item suffixes, used when no exact suffix is requested

    /// <summary>
    /// Sums of rar_low, rar_mid and rar_high over suffix_data, computed in initiate_pre_suf_cond.
    /// Each one is the exclusive upper bound for Random.Range in the suffix roll of its price tier.
    /// It must equal the sum of the matching weight list, or the weighted walk can step past the
    /// last entry.
    /// </summary>
    private int statictotalitemsuffixraritylow;
    private int statictotalitemsuffixraritymid;
    private int statictotalitemsuffixrarityhigh;
    /// <summary>
    /// The suffix table. A footprint's suf value is an index into it, and create_item's suffix
    /// switch uses the same numbers. Inserting or reordering entries shifts every suffix effect and
    /// every stored footprint, so a new suffix needs both a row at the end and a matching new case.
    /// initiate_pre_suf_cond replaces the whole list.
    /// </summary>
    public List<Itemcharacter> suffix_data;
    /// <summary>
    /// Per-tier weights copied from suffix_data in the same order, so position n is the weight of
    /// suffix n. The weighted walk in phase four indexes these lists with the candidate suffix ID.
    /// The mid and high lists below follow the same layout.
    /// </summary>
    [HideInInspector] public List<int> suf_rarities_low;
    [HideInInspector] public List<int> suf_rarities_mid;
    [HideInInspector] public List<int> suf_rarities_high;
    /// <summary>
    /// Static, so one list serves every ItemCreator, and ItemFootprint's string constructor
    /// resolves suffix names against it. Each initiate_pre_suf_cond call replaces it with the
    /// current suffix_data names in index order. It is null until the first setup.
    /// </summary>
    [HideInInspector] public static List<string> suffix_easy_access_namelist; // for fast generation of item name and fast storage of item data

    /// <summary>
    /// Prefix counterparts of the suffix totals: the summed rar_low, rar_mid and rar_high of
    /// prefix_data. Each is the Random.Range bound for the prefix roll in its price tier.
    /// </summary>
    private int statictotalitemprefixraritylow;
    private int statictotalitemprefixraritymid;
    private int statictotalitemprefixrarityhigh;
    /// <summary>
    /// The prefix table. Its indices are the footprint pre values and the case numbers of
    /// create_item's prefix switch. Index 0 is "&lt;blank&gt;", which name_item and name_uniditem
    /// skip. initiate_pre_suf_cond rebuilds it, so the order of its rows defines every prefix ID.
    /// </summary>
    public List<Itemcharacter> prefix_data;
    /// <summary>
    /// Prefix weights per tier in prefix_data order, indexed by the candidate prefix ID during
    /// phase three. They are recreated together with the totals, so the two never drift apart after
    /// a setup.
    /// </summary>
    [HideInInspector] public List<int> pre_rarities_low;
    [HideInInspector] public List<int> pre_rarities_mid;
    [HideInInspector] public List<int> pre_rarities_high;
    /// <summary>
    /// Static list of prefix names in index order, shared by all instances and by ItemFootprint's
    /// string constructor. Phase three reads the rolled prefix's name from this list rather than
    /// from prefix_data, which works because both are filled in the same order.
    /// </summary>
    [HideInInspector] public static List<string> prefix_easy_access_namelist; // for fast generation of item name and fast storage of item data

    /// <summary>
    /// Summed condition weights per tier. With the table as written, the low tier totals 5775, the
    /// mid tier 3835 and the high tier 2365. These are the Random.Range bounds for the condition
    /// roll in each tier.
    /// </summary>
    private int statictotalitemcondraritylow;
    private int statictotalitemcondraritymid;
    private int statictotalitemcondrarityhigh;
    /// <summary>
    /// The condition table. Footprint cond values and the case numbers of create_item's condition
    /// switch index it. Index 0, "&lt;blank&gt;", means no condition and is skipped by both name
    /// builders, and the default footprint uses index 2. Conditions also shift the mana budget
    /// through manaplus and manaboost, which the prefix and suffix phases read.
    /// </summary>
    public List<Itemcharacter> cond_data;
    /// <summary>
    /// Condition weights per tier in cond_data order. damaged, bent and inferior carry weight only
    /// in the low list, so the mid and high tiers give them no share of the roll range.
    /// </summary>
    [HideInInspector] public List<int> cond_rarities_low;
    [HideInInspector] public List<int> cond_rarities_mid;
    [HideInInspector] public List<int> cond_rarities_high;
    /// <summary>
    /// Static condition names in cond_data order. They are used for exact-match requests, by
    /// ItemFootprint's string constructor and by indexofcond. initiate_pre_suf_cond rebuilds the
    /// list alongside cond_data, which keeps the two aligned.
    /// </summary>
    [HideInInspector] public static List<string> cond_easy_access_namelist; // for fast generation of item name and fast storage of item data

    // returns -1 if the condition specified is not in the cond_data list
    public int indexofcond (string cond) {
        // The lookup is an exact, case-sensitive string match, so "Iron" misses "iron". The list
        // is static and filled by initiate_pre_suf_cond, so calling this before setup throws on
        // the null list.
        if (cond_easy_access_namelist.Contains(cond)) {
            return cond_easy_access_namelist.IndexOf(cond);
        } else {
            return -1;
        }
    }

    // returns -1 if the prefix specified is not in the prefix_data list
    public int indexofpre(string pre) {
        // Prefix names are single lowercase words such as "flaming", and the same exact match
        // applies. The returned index is the value a footprint's pre field and create_item's
        // prefix switch expect.
        if (prefix_easy_access_namelist.Contains(pre)) {
            return prefix_easy_access_namelist.IndexOf(pre);
        } else {
            return -1;
        }
    }

    // returns -1 if the suffix specified is not in the suffix_data list
    public int indexofsuf(string suf) {
        // Suffix names include their leading "of ", so "of blood" is found while "blood" returns
        // -1. The index matches a footprint's suf field and create_item's suffix switch.
        if (suffix_easy_access_namelist.Contains(suf)) {
            return suffix_easy_access_namelist.IndexOf(suf);
        } else {
            return -1;
        }
    }

    /// <summary>
    /// Runs the same roll as give_item, then sets the string flag to "YES" on the object just
    /// stored in the_created_item, which is the object returned. An accepted roll had set "NO", so
    /// within this class this method is the only path that hands out identified items.
    /// </summary>
    public Itemclass give_identified_item(Lootclass the_specs) {
        roll_an_item(the_specs);
        the_created_item.identified = "YES";
        return the_created_item;
    }

    /// <summary>
    /// Returns the object roll_an_item left in the_created_item. An accepted roll comes back with
    /// identified "NO", curse -1 and both fulltexts set. The roll can change the specs object:
    /// maxgold may be raised, and an itemclass of "any" is rewritten to "random".
    /// </summary>
    public Itemclass give_item(Lootclass the_specs) {
        roll_an_item(the_specs);
        return the_created_item;
    }

    // returns the fully instantiated/created itemclass object for the queried itemfootprint addresses
    // note that the footprint addresses might: a) have been modified already b) dont yet contain the price/fullname/unidfullname
    private Itemclass create_item(ItemFootprint footprint) {
        // Turns a footprint's four indices into a full Itemclass. It seeds locals from the base
        // item type, applies that type's '@'-encoded special boosts, then runs the condition,
        // prefix and suffix switches in that order, each case reading values earlier steps left.
        // Finally it builds the identified and unidentified text blocks and copies everything into
        // a new object. Names, price, curse and identified are taken from the footprint as given,
        // so the caller fills those in first.
        int the_itemid = footprint.itemID;
        int the_condid = footprint.cond;
        int the_preid = footprint.pre;
        int the_sufid = footprint.suf;
        // itemID must be a valid index into item_ref.itemtypes. The default footprint uses 0, so
        // the first item type in the referencer is what an exhausted roll produces.
        Itemtypeclass the_base_item = item_ref.itemtypes[the_itemid];

        // item fulltext creation
        int strreq = 0;
        // Every stat starts at zero and is filled in a fixed order: base item, special boosts,
        // condition, prefix, suffix. Later steps test values that earlier ones produced. For
        // example, the prefix and suffix weapon tests sum the physical maximum damage after the
        // condition has already scaled it.
        int dexreq = 0;
        int the_str_plus = 0;
        int the_dex_plus = 0;
        int the_speed_plus = 0;
        int the_AC_slice = 0;
        int the_AC_pierce = 0;
        int the_AC_bludg = 0;
        int the_speed_malus = 0;
        int the_evade_plus = 0;
        int the_hp_boost = 0;
        int the_hp_regboost = 0;
        int the_sp_boost = 0;
        int the_sp_regboost = 0;
        int the_res_elec = 0;
        int the_res_fire = 0;
        int the_res_cold = 0;
        int the_res_magic = 0;
        int the_res_poison = 0;
        int the_res_drain = 0;
        int the_res_stone = 0;
        int the_res_crit = 0;
        int the_res_sleep = 0;
        int the_res_paral = 0;
        // These two resistances are not raised anywhere below, so they reach the item as zero.
        int the_res_dontuse1 = 0;
        int the_res_dontuse2 = 0;
        int the_dam_slice_min = 0;
        int the_dam_slice_max = 0;
        int the_dam_pierce_min = 0;
        int the_dam_pierce_max = 0;
        int the_dam_bludg_min = 0;
        int the_dam_bludg_max = 0;
        int the_dam_fire_min = 0;
        int the_dam_fire_max = 0;
        int the_dam_cold_min = 0;
        int the_dam_cold_max = 0;
        // The slow amount added by cold prefixes. It is displayed only as part of the cold damage
        // line, and only when the cold maximum is above zero.
        int the_dam_cold_slow = 0;
        int the_dam_elec_min = 0;
        int the_dam_elec_max = 0;
        int the_dam_magic_min = 0;
        int the_dam_magic_max = 0;
        int the_dam_poison_min = 0;
        int the_dam_poison_max = 0;
        int the_dam_drain_min = 0;
        int the_dam_drain_max = 0;
        int the_cut_chance = 0;
        int the_stun_chance = 0;
        int the_petrify_chance = 0;
        int the_crit_chance = 0;
        int the_lifesteal_perc = 0;
        int the_undead_boost = 0;
        // Copied from the base item's attackspeed. The condition cases use it as a switch: a value
        // above 0 enables accuracy changes, and a value below 1 enables flat AC bonuses. It also
        // decides whether the "Base attack time" line appears in the identified text.
        int the_basespeed = 0;
        int the_range = 0;
        // Compared against "ranged" throughout. Only ranged items change range, the blood family
        // of suffixes skips them, and every other class has its range cut back to 1 at the end.
        string the_item_class = the_base_item.itemclass;
        int the_hit_boost = 0;
        int the_hp_perkill = 0;
        int the_sp_perkill = 0;
        int the_speed_perkill = 0;
        string fullitemmodtext = "blabla"; // fulltext
        string fullunidmodtext = "blabla"; // fulltext of the unidentified item
        // A percentage multiplier shared by the damage prefixes and by the AC prefixes and
        // suffixes. A value of 112 scales to 112% with truncation, so 9 becomes 10 (1008 / 100).
        int tempadd = 0;
        // Each case assigns this value instead of adding to it, and spends it at once in its own
        // proportional block. A later prefix or suffix therefore works with its own value, not
        // with what the condition set.
        int the_dam_bonus = 0; // extra max damage, spread over the physical damage types
        // Element slots for the odd, conflicted, bizarre and chaotic prefixes. Going by the
        // branches that test them, 1 is lightning, 2 fire, 3 cold, 4 magic and 5 poison.
        int first_element = 0;
        int second_element = 0;

        // now fully instantiate the itemtype var from the stats in the base item
        strreq = the_base_item.strreq;
        // Only these base fields seed the locals. Elemental damage, resistances, crit chance and
        // the other extras start at zero and come from special boosts and modifiers alone.
        dexreq = the_base_item.dexreq;
        the_range = the_base_item.attackrange;
        the_basespeed = the_base_item.attackspeed;
        the_cut_chance = the_base_item.cutchance;
        the_stun_chance = the_base_item.stunchance;
        the_dam_slice_min = the_base_item.mindamslice;
        the_dam_slice_max = the_base_item.maxdamslice;
        the_dam_pierce_min = the_base_item.mindampierce;
        the_dam_pierce_max = the_base_item.maxdampierce;
        the_dam_bludg_min = the_base_item.mindambludg;
        the_dam_bludg_max = the_base_item.maxdambludg;
        the_AC_slice = the_base_item.ACslice;
        the_AC_pierce = the_base_item.ACpierce;
        the_AC_bludg = the_base_item.ACbludg;
        // Negative special speed boosts add to this malus later on, instead of lowering
        // speed_plus.
        the_speed_malus = the_base_item.speedmalus;
        the_evade_plus = the_base_item.evadeplus;
        // the code to add in specific things written on that itemtype
        // IMPORTANT: the various special modifiers are NOT supposed to have the same weakening or other differences as itemcond, itempre, itemsuf would have. unless intended by designer on critical occasions.
        for (int i = 0; i < the_base_item.special_boosts.Count; i++) {
            // Appending string.Empty turns a null entry into an empty string. That string matches
            // no key and ends at the unknown-boost warning.
            string currstring = the_base_item.special_boosts[i] + string.Empty;
            // Entries have the form key@low@high, for example "str@2@4". Keys are matched
            // case-sensitively in this chain, and an unmatched key only logs a warning.
            string[] readout_item_data = currstring.Split('@');
            if (readout_item_data[0].Equals("str")) { // for a stat that simply ups the strength of the character
                int curr_low;
                int curr_high;
                // The single & runs both TryParse calls. If either fails, the entry is logged as
                // an error and skipped, and the stat stays unchanged.
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable STR special boost in itemtype: " + currstring);
                }
                else {
                    // The int overload of Random.Range excludes its upper bound, hence the +1:
                    // "str@2@4" yields 2, 3 or 4. Repeated entries with the same key add up.
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_str_plus = the_str_plus + actual;
                }
            }
            else if (readout_item_data[0].Equals("dex")) { // for a stat that simply ups the dex of the character
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable DEX special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_dex_plus = the_dex_plus + actual;
                }
            }
            else if (readout_item_data[0].Equals("critchance")) { // for a stat that simply ups the critical hit chance
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable critchance special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_crit_chance = the_crit_chance + actual;
                }
            }
            else if (readout_item_data[0].Equals("speed")) { // for a stat that raises or lower speed
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable SPEED special boost in itemtype: " + currstring);
                }
                else {
                    // The warning only logs; the negative roll is still applied just below.
                    if (curr_high < 0) {
                        Debug.LogWarning("special boost for speed is negative, but this will get cancelled out by STR > str_req...");
                    }
                    int actual = Random.Range(curr_low, curr_high + 1);
                    // A negative roll goes into the malus as a positive number. A roll of -3 adds
                    // 3 to the_speed_malus and leaves speed_plus untouched, so the item shows
                    // "Malus to speed" rather than "Reduces Speed".
                    if (actual < 0) {
                        the_speed_malus = the_speed_malus - actual;
                    }
                    else {
                        the_speed_plus = the_speed_plus + actual;
                    }
                }
            }
            else if (readout_item_data[0].Equals("hp")) { // for a stat that raises or lower the maximum hp
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable HP special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_hp_boost = the_hp_boost + actual;
                }
            }
            else if (readout_item_data[0].Equals("sp")) { // for a stat that raises or lower the maximum sp
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable SP special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_sp_boost = the_sp_boost + actual;
                }
            }
            else if (readout_item_data[0].Equals("lifesteal")) { // for a stat that raises the lifesteal
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable lifesteal special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_lifesteal_perc = the_lifesteal_perc + actual;
                }
            }
            else if (readout_item_data[0].Equals("undead")) { // for a stat that raises the damage vs. undead
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable undead special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_undead_boost = the_undead_boost + actual;
                }
            }
            else if (readout_item_data[0].Equals("evade")) { // for a stat that raises or lowers your chance to evade
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable evade special boost in itemtype: " + currstring);
                }
                else {
                    if (curr_high < 0) {
                        Debug.LogWarning("special boost for evade is negative, but this will get cancelled out by STR > str_req...");
                    }
                    int actual = Random.Range(curr_low, curr_high + 1);
                    // Negative rolls are kept as they are. The text builder then prints them as
                    // "Malus to evade" with the sign flipped.
                    the_evade_plus = the_evade_plus + actual;
                }
            }
            else if (readout_item_data[0].Equals("damfire")) { // for pure elemental damage weapons/shields
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable fire dam special boost in itemtype: " + currstring);
                }
                else {
                    // Unlike the other keys, no value is rolled here. Low and high go straight
                    // onto the fire damage range, so "damfire@5@12" adds 5 to the minimum and 12
                    // to the maximum.
                    the_dam_fire_min = the_dam_fire_min + curr_low;
                    the_dam_fire_max = the_dam_fire_max + curr_high;
                }
            }
            else if (readout_item_data[0].Equals("damelec")) { // for pure elemental damage weapons/shields
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable elec dam special boost in itemtype: " + currstring);
                }
                else {
                    // Same direct addition to minimum and maximum as the fire key, applied to
                    // lightning damage.
                    the_dam_elec_min = the_dam_elec_min + curr_low;
                    the_dam_elec_max = the_dam_elec_max + curr_high;
                }
            }
            else if (readout_item_data[0].Equals("respoison")) { // for a stat that raises the poison resistance
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable res poison special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_res_poison = the_res_poison + actual;
                }
            }
            else if (readout_item_data[0].Equals("rescold")) { // for a stat that raises the cold resistance
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable res cold special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_res_cold = the_res_cold + actual;
                }
            }
            else if (readout_item_data[0].Equals("respara")) { // for a stat that raises the paralysis resistance
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable res para special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_res_paral = the_res_paral + actual;
                }
            }
            else if (readout_item_data[0].Equals("reselec")) { // for a stat that raises the lightning resistance
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable res elec special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_res_elec = the_res_elec + actual;
                }
            }
            else if (readout_item_data[0].Equals("resfire")) { // for a stat that raises the fire resistance
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable res fire special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_res_fire = the_res_fire + actual;
                }
            }
            else if (readout_item_data[0].Equals("rescrit")) { // for a stat that raises the critical hit resistance
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable res crit special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_res_crit = the_res_crit + actual;
                }
            }
            else if (readout_item_data[0].Equals("resmagic")) { // for a stat that raises the magic resistance
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable res magic special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    the_res_magic = the_res_magic + actual;
                }
            }
            else if (readout_item_data[0].Equals("resevil")) { // for a stat that raises the lifedrain resistance
                int curr_low;
                int curr_high;
                if (!(int.TryParse(readout_item_data[1], out curr_low) & int.TryParse(readout_item_data[2], out curr_high))) {
                    Debug.LogError("unparseable res evil special boost in itemtype: " + currstring);
                }
                else {
                    int actual = Random.Range(curr_low, curr_high + 1);
                    // The "resevil" key feeds the_res_drain, which the text builder labels as
                    // lifedrain resistance.
                    the_res_drain = the_res_drain + actual;
                }
            }
            else {
                // Any key not handled above, including a misspelling or a capitalization
                // difference, is skipped after this warning.
                Debug.LogWarning("unknown itemtype specialboost: " + currstring);
            }
        }

        // all the condition alterations
        switch (the_condid) {
            // Case numbers are cond_data indices. An ID without a case changes nothing here, but
            // the name lookup at the end still needs it in range. Every percentage step uses int
            // arithmetic, so results truncate toward zero.
            case 0: // <blank>
                break;
            case 1: // damaged
                // Applies only when basespeed is above 0: accuracy changes by -35 plus 0 to 9, so
                // it ends between -35 and -26.
                if (the_basespeed > 0) the_hit_boost = the_hit_boost - 35 + Random.Range(0, 10);
                // (100 - 80) keeps 20% of each minimum, and (100 - 50) keeps half of each maximum.
                // Slice 7-12 becomes 1-6, since 7 * 20 / 100 truncates to 1.
                the_dam_slice_min = the_dam_slice_min * (100 - 80) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 - 80) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 - 80) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 - 50) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 - 50) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 - 50) / 100;
                if (the_item_class.Equals("ranged")) {
                    // Ranged items lose 5 range but keep at least 1, so a base range of 4 ends at
                    // 1.
                    the_range = the_range - 5;
                    if (the_range < 1) the_range = 1;
                }
                // Keeps 34% of slice and force AC and half of pierce AC. A slice AC of 10 becomes
                // 3 (340 / 100).
                the_AC_slice = the_AC_slice * (100 - 66) / 100;
                the_AC_pierce = the_AC_pierce * (100 - 50) / 100;
                the_AC_bludg = the_AC_bludg * (100 - 66) / 100;
                break;
            case 2: // bent
                // Bent follows the damaged pattern at milder values: weapons get -26 to -19
                // accuracy, 40% of each minimum and 65% of each maximum are kept, and ranged items
                // lose 4 range.
                if (the_basespeed > 0) the_hit_boost = the_hit_boost - 26 + Random.Range(0, 8);
                the_dam_slice_min = the_dam_slice_min * (100 - 60) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 - 60) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 - 60) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 - 35) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 - 35) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 - 35) / 100;
                if (the_item_class.Equals("ranged")) {
                    the_range = the_range - 4;
                    if (the_range < 1) the_range = 1;
                }
                the_AC_slice = the_AC_slice * (100 - 33) / 100;
                the_AC_pierce = the_AC_pierce * (100 - 33) / 100;
                the_AC_bludg = the_AC_bludg * (100 - 33) / 100;
                break;
            case 3: // inferior
                // Inferior keeps half of each minimum and 80% of each maximum. Weapons get -13 to
                // -7 accuracy, and ranged items lose 2 range.
                if (the_basespeed > 0) the_hit_boost = the_hit_boost - 13 + Random.Range(0, 7);
                the_dam_slice_min = the_dam_slice_min * (100 - 50) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 - 50) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 - 50) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 - 20) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 - 20) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 - 20) / 100;
                if (the_item_class.Equals("ranged")) {
                    the_range = the_range - 2;
                    if (the_range < 1) the_range = 1;
                }
                the_AC_slice = the_AC_slice * (100 - 33) / 100;
                the_AC_pierce = the_AC_pierce * (100 - 20) / 100;
                the_AC_bludg = the_AC_bludg * (100 - 20) / 100;
                break;
            case 4: // iron
                // The bonus is set first, but it is only spent in the proportional block below,
                // after the percentage scaling.
                the_dam_bonus = 3;
                // Iron raises minimums by 10% and maximums by 15%, so slice 10-20 becomes 11-23
                // before the bonus is added.
                the_dam_slice_min = the_dam_slice_min * (100 + 10) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 + 10) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 + 10) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 + 15) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 15) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 + 15) / 100;
                // The guard avoids dividing by zero on items without physical damage. Each type
                // gets the bonus times its own maximum over the summed maximums as they stand at
                // that line, truncated. A slice-only maximum of 23 with bonus 3 becomes 23 + 3 *
                // 23 / 23 = 26, and the other two types gain 0.
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                }
                the_AC_slice = the_AC_slice * (100 + 10) / 100;
                the_AC_pierce = the_AC_pierce * (100 + 10) / 100;
                the_AC_bludg = the_AC_bludg * (100 + 5) / 100;
                // Items with basespeed below 1 get a flat +1 on each AC type that is already
                // positive. A type at zero stays zero, so the flat part never creates an AC type
                // the item lacks.
                if (the_basespeed < 1) { // x>>+1 for armorvalue
                    if (the_AC_slice > 0) the_AC_slice++;
                    if (the_AC_pierce > 0) the_AC_pierce++;
                    if (the_AC_bludg > 0) the_AC_bludg++;
                }
                break;
            case 5: // steel
                // Steel adds 20% to all physical damage, then spreads a bonus of 6 by share.
                // Slice-only 10-20 ends at 12-30: the maximum goes to 24, then 30.
                the_dam_bonus = 6;
                the_dam_slice_min = the_dam_slice_min * (100 + 20) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 + 20) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 + 20) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 + 20) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 20) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 + 20) / 100;
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                }
                the_AC_slice = the_AC_slice * (100 + 15) / 100;
                the_AC_pierce = the_AC_pierce * (100 + 15) / 100;
                the_AC_bludg = the_AC_bludg * (100 + 10) / 100;
                if (the_basespeed < 1) { // x>>+2 for armorvalue
                    if (the_AC_slice > 0) the_AC_slice = the_AC_slice + 2;
                    if (the_AC_pierce > 0) the_AC_pierce = the_AC_pierce + 2;
                    if (the_AC_bludg > 0) the_AC_bludg = the_AC_bludg + 2;
                }
                break;
            case 6: // mithril
                // Unlike iron and steel, mithril also raises weapon accuracy, by 13 to 21.
                if (the_basespeed > 0) the_hit_boost = the_hit_boost + 13 + Random.Range(0, 9);
                the_dam_bonus = 10;
                the_dam_slice_min = the_dam_slice_min * (100 + 30) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 + 30) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 + 30) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 + 25) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 25) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 + 25) / 100;
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                }
                the_AC_slice = the_AC_slice * (100 + 20) / 100;
                the_AC_pierce = the_AC_pierce * (100 + 20) / 100;
                the_AC_bludg = the_AC_bludg * (100 + 15) / 100;

                // Non-attacking items then gain flat AC of 7 slice, 8 pierce and 4 force on each
                // positive type. A slice AC of 10 becomes 12 after the 20%, then 19.
                if (the_basespeed < 1) {
                    if (the_AC_slice > 0) the_AC_slice = the_AC_slice + 7;
                    if (the_AC_pierce > 0) the_AC_pierce = the_AC_pierce + 8;
                    if (the_AC_bludg > 0) the_AC_bludg = the_AC_bludg + 4;
                }
                break;
            case 7: // adamantine
                if (the_basespeed > 0) the_hit_boost = the_hit_boost + 22 + Random.Range(0, 9);
                // Adamantine rolls a bonus of 12 or 13, and weapons gain 22 to 30 accuracy.
                the_dam_bonus = 12 + Random.Range(0, 2);
                the_dam_slice_min = the_dam_slice_min * (100 + 35) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 + 35) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 + 35) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 + 35) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 35) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 + 35) / 100;
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                }
                the_AC_slice = the_AC_slice * (100 + 30) / 100;
                the_AC_pierce = the_AC_pierce * (100 + 30) / 100;
                the_AC_bludg = the_AC_bludg * (100 + 20) / 100;
                if (the_basespeed < 1) {
                    if (the_AC_slice > 0) the_AC_slice = the_AC_slice + 4;
                    if (the_AC_pierce > 0) the_AC_pierce = the_AC_pierce + 4;
                    if (the_AC_bludg > 0) the_AC_bludg = the_AC_bludg + 3;
                }
                break;
            case 8: // diamond
                // Diamond doubles minimums, adds half to maximums and spreads a bonus of 25 to 28.
                // Weapons gain 30 to 45 accuracy.
                if (the_basespeed > 0) the_hit_boost = the_hit_boost + 30 + Random.Range(0, 16);
                the_dam_bonus = 25 + Random.Range(0, 4);
                the_dam_slice_min = the_dam_slice_min * (100 + 100) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 + 100) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 + 100) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 + 50) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 50) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 + 50) / 100;
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                }
                if (the_item_class.Equals("ranged")) {
                    // Ranged diamond items gain 0 or 1 range.
                    the_range = the_range + Random.Range(0, 2);
                }
                the_AC_slice = the_AC_slice * (100 + 50) / 100;
                the_AC_pierce = the_AC_pierce * (100 + 50) / 100;
                the_AC_bludg = the_AC_bludg * (100 + 30) / 100;
                if (the_basespeed < 1) { // x>>+8 for armorvalue
                    if (the_AC_slice > 0) the_AC_slice = the_AC_slice + 8;
                    if (the_AC_pierce > 0) the_AC_pierce = the_AC_pierce + 8;
                    if (the_AC_bludg > 0) the_AC_bludg = the_AC_bludg + 8;
                }
                break;
            case 9: // masterwork
                // Masterwork raises minimums more than maximums (+40% against +25%) and carries
                // only 3 bonus damage. Ranged items gain 1 or 2 range.
                if (the_basespeed > 0) the_hit_boost = the_hit_boost + 17 + Random.Range(0, 6);
                the_dam_bonus = 3;
                the_dam_slice_min = the_dam_slice_min * (100 + 40) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 + 40) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 + 40) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 + 25) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 25) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 + 25) / 100;
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                }
                if (the_item_class.Equals("ranged")) {
                    the_range = the_range + 1 + Random.Range(0, 2);
                }
                the_AC_slice = the_AC_slice * (100 + 20) / 100;
                the_AC_pierce = the_AC_pierce * (100 + 20) / 100;
                the_AC_bludg = the_AC_bludg * (100 + 15) / 100;
                if (the_basespeed < 1) { // x>>+2 for armorvalue
                    if (the_AC_slice > 0) the_AC_slice = the_AC_slice + 2;
                    if (the_AC_pierce > 0) the_AC_pierce = the_AC_pierce + 2;
                    if (the_AC_bludg > 0) the_AC_bludg = the_AC_bludg + 2;
                }
                break;
            case 10: // expert
                // Expert spreads a bonus of 8 to 10, raises weapon accuracy by 20 to 29 and gives
                // ranged items 2 or 3 range.
                if (the_basespeed > 0) the_hit_boost = the_hit_boost + 20 + Random.Range(0, 10);
                the_dam_bonus = 8 + Random.Range(0, 3);
                the_dam_slice_min = the_dam_slice_min * (100 + 45) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 + 45) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 + 45) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 + 40) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 40) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 + 40) / 100;
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                }
                if (the_item_class.Equals("ranged")) {
                    the_range = the_range + 2 + Random.Range(0, 2);
                }
                the_AC_slice = the_AC_slice * (100 + 30) / 100;
                the_AC_pierce = the_AC_pierce * (100 + 30) / 100;
                the_AC_bludg = the_AC_bludg * (100 + 25) / 100;
                if (the_basespeed < 1) { // x>>+3 for armorvalue
                    if (the_AC_slice > 0) the_AC_slice = the_AC_slice + 3;
                    if (the_AC_pierce > 0) the_AC_pierce = the_AC_pierce + 3;
                    if (the_AC_bludg > 0) the_AC_bludg = the_AC_bludg + 3;
                }
                break;
            case 11: // perfect
                // Perfect scales every physical damage value by 150% and spreads 13 to 16 bonus.
                // Ranged items gain exactly 3 range.
                if (the_basespeed > 0) the_hit_boost = the_hit_boost + 29 + Random.Range(0, 10);
                the_dam_bonus = 13 + Random.Range(0, 4);
                the_dam_slice_min = the_dam_slice_min * (100 + 50) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 + 50) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 + 50) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 + 50) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 50) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 + 50) / 100;
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                }
                if (the_item_class.Equals("ranged")) {
                    the_range = the_range + 3;
                }
                the_AC_slice = the_AC_slice * (100 + 40) / 100;
                the_AC_pierce = the_AC_pierce * (100 + 40) / 100;
                the_AC_bludg = the_AC_bludg * (100 + 30) / 100;
                if (the_basespeed < 1) { // x>>+5 for armorvalue
                    if (the_AC_slice > 0) the_AC_slice = the_AC_slice + 5;
                    if (the_AC_pierce > 0) the_AC_pierce = the_AC_pierce + 5;
                    if (the_AC_bludg > 0) the_AC_bludg = the_AC_bludg + 5;
                }
                break;
            case 12: // supreme
                // Supreme raises minimums by 75% and maximums by 55%, with a bonus of 27 to 29.
                // Weapon accuracy rises by 35 to 54.
                if (the_basespeed > 0) the_hit_boost = the_hit_boost + 35 + Random.Range(0, 20);
                the_dam_bonus = 27 + Random.Range(0, 3);
                the_dam_slice_min = the_dam_slice_min * (100 + 75) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 + 75) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 + 75) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 + 55) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 55) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 + 55) / 100;
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                }
                if (the_item_class.Equals("ranged")) {
                    the_range = the_range + 3 + Random.Range(0, 2);
                }
                the_AC_slice = the_AC_slice * (100 + 50) / 100;
                the_AC_pierce = the_AC_pierce * (100 + 50) / 100;
                the_AC_bludg = the_AC_bludg * (100 + 40) / 100;
                if (the_basespeed < 1) { // x>>+8 for armorvalue
                    if (the_AC_slice > 0) the_AC_slice = the_AC_slice + 8;
                    if (the_AC_pierce > 0) the_AC_pierce = the_AC_pierce + 8;
                    if (the_AC_bludg > 0) the_AC_bludg = the_AC_bludg + 8;
                }
                break;
            case 13: // ancient
                // Ancient has a wide accuracy spread, +10 to +28, and a bonus of 32 to 35.
                if (the_basespeed > 0) the_hit_boost = the_hit_boost + 10 + Random.Range(0, 19);
                the_dam_bonus = 32 + Random.Range(0, 4);
                the_dam_slice_min = the_dam_slice_min * (100 + 80) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 + 80) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 + 80) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 + 60) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 60) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 + 60) / 100;
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                }
                if (the_item_class.Equals("ranged")) {
                    the_range = the_range + 2 + Random.Range(0, 2);
                }
                the_AC_slice = the_AC_slice * (100 + 60) / 100;
                the_AC_pierce = the_AC_pierce * (100 + 60) / 100;
                the_AC_bludg = the_AC_bludg * (100 + 45) / 100;
                if (the_basespeed < 1) { // x>>+12 for armorvalue
                    if (the_AC_slice > 0) the_AC_slice = the_AC_slice + 12;
                    if (the_AC_pierce > 0) the_AC_pierce = the_AC_pierce + 12;
                    if (the_AC_bludg > 0) the_AC_bludg = the_AC_bludg + 12;
                }
                break;
            case 14: // hellforged
                // Hellforged carries the largest bonus among the conditions, 66 to 70, adds 120%
                // to minimums, and also raises requirements.
                if (the_basespeed > 0) the_hit_boost = the_hit_boost + 45 + Random.Range(0, 19);
                the_dam_bonus = 66 + Random.Range(0, 5);
                the_dam_slice_min = the_dam_slice_min * (100 + 120) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 + 120) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 + 120) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 + 66) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 66) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 + 66) / 100;
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                }
                // Requirements grow only when they are already above 9. strreq 20 becomes 25 and
                // strreq 8 stays 8; dexreq 10 becomes 11.
                if (strreq > 9) strreq = strreq * (100 + 25) / 100;
                if (dexreq > 9) dexreq = dexreq * (100 + 15) / 100;
                if (the_item_class.Equals("ranged")) {
                    // Ranged items gain 1 plus two separate 0-or-1 rolls, so 1 to 3 range.
                    the_range = the_range + 1 + Random.Range(0, 2) + Random.Range(0, 2);
                }
                the_AC_slice = the_AC_slice * (100 + 70) / 100;
                the_AC_pierce = the_AC_pierce * (100 + 70) / 100;
                the_AC_bludg = the_AC_bludg * (100 + 65) / 100;
                if (the_basespeed < 1) { // x>>+12 for armorvalue
                    if (the_AC_slice > 0) the_AC_slice = the_AC_slice + 12;
                    if (the_AC_pierce > 0) the_AC_pierce = the_AC_pierce + 12;
                    if (the_AC_bludg > 0) the_AC_bludg = the_AC_bludg + 12;
                }
                break;
            case 15: // divine
                // Divine raises damage against undead on every item, by more on weapons: 75 to 124
                // there and 20 to 29 elsewhere. Weapons also gain 70 to 90 accuracy.
                if (the_basespeed > 0) {
                    the_undead_boost = the_undead_boost + 75 + Random.Range(0, 50);
                    the_hit_boost = the_hit_boost + 70 + Random.Range(0, 21);
                }
                else the_undead_boost = the_undead_boost + 20 + Random.Range(0, 10);
                the_dam_bonus = 48 + Random.Range(0, 15);
                the_dam_slice_min = the_dam_slice_min * (100 + 100) / 100;
                the_dam_pierce_min = the_dam_pierce_min * (100 + 100) / 100;
                the_dam_bludg_min = the_dam_bludg_min * (100 + 100) / 100;
                the_dam_slice_max = the_dam_slice_max * (100 + 55) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 55) / 100;
                the_dam_bludg_max = the_dam_bludg_max * (100 + 55) / 100;
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                }
                // The requirement rises are smaller than hellforged's, 15% for strength and 8% for
                // dexterity, again only above 9. strreq 20 becomes 23.
                if (strreq > 9) strreq = strreq * (100 + 15) / 100;
                if (dexreq > 9) dexreq = dexreq * (100 + 8) / 100;
                if (the_item_class.Equals("ranged")) {
                    the_range = the_range + 3 + Random.Range(0, 2) + Random.Range(0, 2);
                }
                the_AC_slice = the_AC_slice * (100 + 75) / 100;
                the_AC_pierce = the_AC_pierce * (100 + 75) / 100;
                the_AC_bludg = the_AC_bludg * (100 + 50) / 100;
                if (the_basespeed < 1) { // x>>+12 for armorvalue
                    if (the_AC_slice > 0) the_AC_slice = the_AC_slice + 12;
                    if (the_AC_pierce > 0) the_AC_pierce = the_AC_pierce + 12;
                    if (the_AC_bludg > 0) the_AC_bludg = the_AC_bludg + 12;
                }
                break;
            case 16: // ashwood
                // Unlike the metal conditions, this accuracy gain is not gated on basespeed, so
                // any item with this condition gets 16 to 23. Only pierce damage is scaled here.
                the_hit_boost = the_hit_boost + 16 + Random.Range(0, 8);
                the_dam_pierce_min = the_dam_pierce_min * (100 + 50) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 15) / 100;
                if (the_item_class.Equals("ranged")) {
                    // Ranged items gain 2 range, at the cost of one more point of strength
                    // requirement.
                    the_range = the_range + 2;
                    strreq = strreq + 1;
                }
                break;
            case 17: // oakwood
                // Oakwood follows the ashwood pattern at higher values: 30 to 48 accuracy for any
                // item and +75% pierce minimum. Ranged items gain 3 range and 2 more strength
                // requirement.
                the_hit_boost = the_hit_boost + 30 + Random.Range(0, 19);
                the_dam_pierce_min = the_dam_pierce_min * (100 + 75) / 100;
                the_dam_pierce_max = the_dam_pierce_max * (100 + 25) / 100;
                if (the_item_class.Equals("ranged")) {
                    the_range = the_range + 3;
                    strreq = strreq + 2;
                }
                break;
            // Ornate, jeweled and precious change no stats here. They still affect the name, the
            // price and the rarity through their cond_data rows.
            case 18: // ornate
                break;
            case 19: // jeweled
                break;
            case 20: // precious
                break;
            case 21: // obsidian
                // Obsidian splits on basespeed. Attacking items get heavy slicing damage, cutting
                // chance and undead damage. Other items get AC and the same undead range of 40 to
                // 69.
                if (the_basespeed > 0) {
                    the_undead_boost = the_undead_boost + 40 + Random.Range(0, 30);
                    the_hit_boost = the_hit_boost + 8 + Random.Range(0, 19);
                    the_dam_bonus = 33;
                    // The slice minimum gets a flat 20 on top of 210% of itself, so even a base
                    // without slicing damage ends at 20. A minimum of 5 becomes 20 + 10 = 30.
                    the_dam_slice_min = 20 + the_dam_slice_min * (100 + 110) / 100;
                    the_dam_pierce_min = the_dam_pierce_min * (100 + 20) / 100;
                    the_dam_bludg_min = the_dam_bludg_min * (100 + 20) / 100;
                    // The slice maximum likewise gets a flat 40, so a pure force weapon starts
                    // showing slicing damage.
                    the_dam_slice_max = 40 + the_dam_slice_max * (100 + 110) / 100;
                    the_dam_pierce_max = the_dam_pierce_max * (100 + 60) / 100;
                    // Multiplying by (100 + 0) / 100 leaves the force maximum as it was, while the
                    // force minimum above still rises by 20%.
                    the_dam_bludg_max = the_dam_bludg_max * (100 + 0) / 100;
                    // The bonus of 33 goes entirely to the slice maximum instead of being shared.
                    // For any non-negative base, the flat 40 makes this test pass, so a zero slice
                    // maximum ends at 73.
                    if (the_dam_slice_max > 0) the_dam_slice_max = the_dam_slice_max + the_dam_bonus;
                    // Cutting chance rises by 25 to 40 points.
                    the_cut_chance = the_cut_chance + 25 + Random.Range(0, 16);
                }
                else {
                    // Non-attacking obsidian items get AC raised by 40%, 30% and 10%, then +6, +5
                    // and +2 on each positive type. A slice AC of 10 becomes 14, then 20.
                    the_undead_boost = the_undead_boost + 40 + Random.Range(0, 30);
                    the_AC_slice = the_AC_slice * (100 + 40) / 100;
                    the_AC_pierce = the_AC_pierce * (100 + 30) / 100;
                    the_AC_bludg = the_AC_bludg * (100 + 10) / 100;
                    if (the_AC_slice > 0) the_AC_slice = the_AC_slice + 6;
                    if (the_AC_pierce > 0) the_AC_pierce = the_AC_pierce + 5;
                    if (the_AC_bludg > 0) the_AC_bludg = the_AC_bludg + 2;
                }
                break;
        }
        // all the prefix modifications
        switch (the_preid) {
            // Case numbers are prefix_data indices. Most cases test the summed physical maximums,
            // which already include the condition's scaling. A weapon with force maximum 1 that
            // rolled "damaged" drops to 0 and takes the resistance branch instead of the damage
            // one.
            case 0: // <blank>
                break;
            case 1: // buzzing
                // Elemental prefixes add damage to items with physical damage and the matching
                // resistance to every other item. Buzzing adds 1 to the lightning minimum and 8 to
                // 11 to the lightning maximum, or 8 to 12 lightning resistance.
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_elec_min = the_dam_elec_min + 1;
                    the_dam_elec_max = the_dam_elec_max + 8 + Random.Range(0, 4);
                }
                else the_res_elec = the_res_elec + 8 + Random.Range(0, 5);
                break;
            case 2: // arching
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_elec_min = the_dam_elec_min + 2;
                    the_dam_elec_max = the_dam_elec_max + 17 + Random.Range(0, 6);
                }
                else the_res_elec = the_res_elec + 13 + Random.Range(0, 8);
                break;
            case 3: // zapping
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_elec_min = the_dam_elec_min + 3;
                    the_dam_elec_max = the_dam_elec_max + 31 + Random.Range(0, 8);
                }
                else the_res_elec = the_res_elec + 21 + Random.Range(0, 10);
                break;
            case 4: // sparking
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_elec_min = the_dam_elec_min + 5;
                    the_dam_elec_max = the_dam_elec_max + 45 + Random.Range(0, 10);
                }
                else the_res_elec = the_res_elec + 31 + Random.Range(0, 10);
                break;
            case 5: // flashing
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_elec_min = the_dam_elec_min + 7;
                    the_dam_elec_max = the_dam_elec_max + 67 + Random.Range(0, 16);
                }
                else the_res_elec = the_res_elec + 41 + Random.Range(0, 10);
                break;
            case 6: // shocking
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_elec_min = the_dam_elec_min + 10;
                    the_dam_elec_max = the_dam_elec_max + 91 + Random.Range(0, 18);
                }
                else the_res_elec = the_res_elec + 51 + Random.Range(0, 10);
                break;
            case 7: // charged
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_elec_min = the_dam_elec_min + 20;
                    the_dam_elec_max = the_dam_elec_max + 135 + Random.Range(0, 30);
                }
                else the_res_elec = the_res_elec + 61 + Random.Range(0, 10);
                break;
            case 8: // tesla
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    // The top lightning tiers jump sharply: tesla adds 25 to the minimum and 220
                    // to 269 to the maximum, or 71 to 85 resistance.
                    the_dam_elec_min = the_dam_elec_min + 25;
                    the_dam_elec_max = the_dam_elec_max + 220 + Random.Range(0, 50);
                }
                else the_res_elec = the_res_elec + 71 + Random.Range(0, 15);
                break;
            case 9: // smoldering
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    // Fire prefixes follow the lightning pattern with higher minimums. Smoldering
                    // adds 2 to the fire minimum and 8 to 11 to the fire maximum.
                    the_dam_fire_min = the_dam_fire_min + 2;
                    the_dam_fire_max = the_dam_fire_max + 8 + Random.Range(0, 4);
                }
                else the_res_fire = the_res_fire + 8 + Random.Range(0, 5);
                break;
            case 10: // smoking
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_fire_min = the_dam_fire_min + 5;
                    the_dam_fire_max = the_dam_fire_max + 18 + Random.Range(0, 4);
                }
                else the_res_fire = the_res_fire + 13 + Random.Range(0, 13);
                break;
            case 11: // burning
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_fire_min = the_dam_fire_min + 10;
                    the_dam_fire_max = the_dam_fire_max + 31 + Random.Range(0, 7);
                }
                else the_res_fire = the_res_fire + 26 + Random.Range(0, 10);
                break;
            case 12: // flaming
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_fire_min = the_dam_fire_min + 20;
                    the_dam_fire_max = the_dam_fire_max + 42 + Random.Range(0, 15);
                }
                else the_res_fire = the_res_fire + 36 + Random.Range(0, 10);
                break;
            case 13: // fiery
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_fire_min = the_dam_fire_min + 30;
                    the_dam_fire_max = the_dam_fire_max + 65 + Random.Range(0, 18);
                }
                else the_res_fire = the_res_fire + 46 + Random.Range(0, 10);
                break;
            case 14: // blazing
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_fire_min = the_dam_fire_min + 40;
                    the_dam_fire_max = the_dam_fire_max + 82 + Random.Range(0, 35);
                }
                else the_res_fire = the_res_fire + 56 + Random.Range(0, 10);
                break;
            case 15: // scorching
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_fire_min = the_dam_fire_min + 55;
                    the_dam_fire_max = the_dam_fire_max + 132 + Random.Range(0, 51);
                }
                else the_res_fire = the_res_fire + 66 + Random.Range(0, 10);
                break;
            case 16: // incinerating
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_fire_min = the_dam_fire_min + 75;
                    the_dam_fire_max = the_dam_fire_max + 205 + Random.Range(0, 81);
                }
                else the_res_fire = the_res_fire + 76 + Random.Range(0, 8);
                break;
            case 17: // inferno
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_fire_min = the_dam_fire_min + 100;
                    the_dam_fire_max = the_dam_fire_max + 310 + Random.Range(0, 89);
                }
                else the_res_fire = the_res_fire + 84 + Random.Range(0, 7);
                break;
            case 18: // shivering
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    // Cold prefixes also add to the slow value shown with cold damage. Shivering
                    // adds 6, and each tier adds 2 more, up to 22 to 25 for cryo.
                    the_dam_cold_min = the_dam_cold_min + 1;
                    the_dam_cold_max = the_dam_cold_max + 5 + Random.Range(0, 3);
                    the_dam_cold_slow = the_dam_cold_slow + 6;
                }
                else the_res_cold = the_res_cold + 8 + Random.Range(0, 5);
                break;
            case 19: // chilling
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_cold_min = the_dam_cold_min + 2;
                    the_dam_cold_max = the_dam_cold_max + 10 + Random.Range(0, 8);
                    the_dam_cold_slow = the_dam_cold_slow + 8;
                }
                else the_res_cold = the_res_cold + 13 + Random.Range(0, 9);
                break;
            case 20: // freezing
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_cold_min = the_dam_cold_min + 3;
                    the_dam_cold_max = the_dam_cold_max + 18 + Random.Range(0, 6);
                    the_dam_cold_slow = the_dam_cold_slow + 10;
                }
                else the_res_cold = the_res_cold + 22 + Random.Range(0, 9);
                break;
            case 21: // snowy
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_cold_min = the_dam_cold_min + 5;
                    the_dam_cold_max = the_dam_cold_max + 29 + Random.Range(0, 12);
                    the_dam_cold_slow = the_dam_cold_slow + 12;
                }
                else the_res_cold = the_res_cold + 31 + Random.Range(0, 10);
                break;
            case 22: // gelid
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_cold_min = the_dam_cold_min + 8;
                    the_dam_cold_max = the_dam_cold_max + 41 + Random.Range(0, 19);
                    the_dam_cold_slow = the_dam_cold_slow + 14;
                }
                else the_res_cold = the_res_cold + 41 + Random.Range(0, 10);
                break;
            case 23: // icy
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_cold_min = the_dam_cold_min + 15;
                    the_dam_cold_max = the_dam_cold_max + 61 + Random.Range(0, 19);
                    // From icy on, the slow value gets a random extra; here it ends at 16 or 17.
                    the_dam_cold_slow = the_dam_cold_slow + 16 + Random.Range(0, 2);
                }
                else the_res_cold = the_res_cold + 51 + Random.Range(0, 10);
                break;
            case 24: // frosty
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_cold_min = the_dam_cold_min + 20;
                    the_dam_cold_max = the_dam_cold_max + 81 + Random.Range(0, 19);
                    the_dam_cold_slow = the_dam_cold_slow + 18 + Random.Range(0, 2);
                }
                else the_res_cold = the_res_cold + 61 + Random.Range(0, 10);
                break;
            case 25: // glacial
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_cold_min = the_dam_cold_min + 25;
                    the_dam_cold_max = the_dam_cold_max + 105 + Random.Range(0, 28);
                    the_dam_cold_slow = the_dam_cold_slow + 20 + Random.Range(0, 2);
                }
                else the_res_cold = the_res_cold + 71 + Random.Range(0, 10);
                break;
            case 26: // cryo
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_cold_min = the_dam_cold_min + 35;
                    the_dam_cold_max = the_dam_cold_max + 140 + Random.Range(0, 35);
                    the_dam_cold_slow = the_dam_cold_slow + 22 + Random.Range(0, 4);
                }
                else the_res_cold = the_res_cold + 81 + Random.Range(0, 10);
                break;
            case 27: // glowing
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    // Glowing adds 1 to the magic minimum and 10 to 16 to the magic maximum, or 7
                    // to 11 magic resistance.
                    the_dam_magic_min = the_dam_magic_min + 1;
                    the_dam_magic_max = the_dam_magic_max + 10 + Random.Range(0, 7);
                }
                else the_res_magic = the_res_magic + 7 + Random.Range(0, 5);
                break;
            case 28: // shining
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_magic_min = the_dam_magic_min + 2;
                    the_dam_magic_max = the_dam_magic_max + 18 + Random.Range(0, 9);
                }
                else the_res_magic = the_res_magic + 12 + Random.Range(0, 8);
                break;
            case 29: // luminescent
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_magic_min = the_dam_magic_min + 3;
                    the_dam_magic_max = the_dam_magic_max + 32 + Random.Range(0, 17);
                }
                else the_res_magic = the_res_magic + 20 + Random.Range(0, 10);
                break;
            case 30: // glaring
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_magic_min = the_dam_magic_min + 5;
                    the_dam_magic_max = the_dam_magic_max + 50 + Random.Range(0, 10);
                }
                else the_res_magic = the_res_magic + 30 + Random.Range(0, 9);
                break;
            case 31: // incandescent
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_magic_min = the_dam_magic_min + 8;
                    the_dam_magic_max = the_dam_magic_max + 61 + Random.Range(0, 19);
                }
                else the_res_magic = the_res_magic + 39 + Random.Range(0, 11);
                break;
            case 32: // beaming
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_magic_min = the_dam_magic_min + 12;
                    // Beaming's maximum roll is unusually wide, 88 to 212. It overlaps the next
                    // tier's 130 to 185 range, so a beaming item can outroll a radiating one.
                    the_dam_magic_max = the_dam_magic_max + 88 + Random.Range(0, 125);
                }
                else the_res_magic = the_res_magic + 50 + Random.Range(0, 10);
                break;
            case 33: // radiating
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_magic_min = the_dam_magic_min + 15;
                    the_dam_magic_max = the_dam_magic_max + 130 + Random.Range(0, 56);
                }
                else the_res_magic = the_res_magic + 60 + Random.Range(0, 10);
                break;
            case 34: // spectral
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_magic_min = the_dam_magic_min + 25;
                    the_dam_magic_max = the_dam_magic_max + 200 + Random.Range(0, 75);
                }
                else the_res_magic = the_res_magic + 70 + Random.Range(0, 10);
                break;
            case 35: // astral
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_magic_min = the_dam_magic_min + 40;
                    the_dam_magic_max = the_dam_magic_max + 300 + Random.Range(0, 96);
                }
                else the_res_magic = the_res_magic + 80 + Random.Range(0, 7);
                break;
            case 36: // starborn
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_magic_min = the_dam_magic_min + 55;
                    the_dam_magic_max = the_dam_magic_max + 415 + Random.Range(0, 161);
                }
                else the_res_magic = the_res_magic + 87 + Random.Range(0, 7);
                break;
            case 37: // waspy
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    // Poison prefixes add ranges whose minimum and maximum sit close together.
                    // Waspy adds 2 to the minimum and 3 to 5 to the maximum.
                    the_dam_poison_min = the_dam_poison_min + 2;
                    the_dam_poison_max = the_dam_poison_max + 3 + Random.Range(0, 3);
                }
                else the_res_poison = the_res_poison + 7 + Random.Range(0, 3);
                break;
            case 38: // venomous
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_poison_min = the_dam_poison_min + 4;
                    the_dam_poison_max = the_dam_poison_max + 5 + Random.Range(0, 3);
                }
                else the_res_poison = the_res_poison + 10 + Random.Range(0, 5);
                break;
            case 39: // poisonous
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_poison_min = the_dam_poison_min + 5;
                    the_dam_poison_max = the_dam_poison_max + 8 + Random.Range(0, 5);
                }
                else the_res_poison = the_res_poison + 15 + Random.Range(0, 4);
                break;
            case 40: // corrosive
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_poison_min = the_dam_poison_min + 11;
                    the_dam_poison_max = the_dam_poison_max + 13 + Random.Range(0, 6);
                }
                else the_res_poison = the_res_poison + 20 + Random.Range(0, 6);
                break;
            case 41: // toxic
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_poison_min = the_dam_poison_min + 17;
                    the_dam_poison_max = the_dam_poison_max + 20 + Random.Range(0, 10);
                }
                else the_res_poison = the_res_poison + 27 + Random.Range(0, 6);
                break;
            case 42: // noxious
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_poison_min = the_dam_poison_min + 26;
                    the_dam_poison_max = the_dam_poison_max + 32 + Random.Range(0, 17);
                }
                else the_res_poison = the_res_poison + 33 + Random.Range(0, 7);
                break;
            case 43: // hazardous
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_poison_min = the_dam_poison_min + 41;
                    the_dam_poison_max = the_dam_poison_max + 50 + Random.Range(0, 20);
                }
                else the_res_poison = the_res_poison + 40 + Random.Range(0, 7);
                break;
            case 44: // pestilent
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_dam_poison_min = the_dam_poison_min + 61;
                    the_dam_poison_max = the_dam_poison_max + 70 + Random.Range(0, 20);
                }
                else the_res_poison = the_res_poison + 50 + Random.Range(0, 6);
                break;
            case 45: // balanced
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    // Accuracy prefixes apply only to items with physical damage; every other item
                    // gets nothing from them.
                    the_hit_boost = the_hit_boost + 12 + Random.Range(0, 15);
                }
                break;
            case 46: // guided
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_hit_boost = the_hit_boost + 30 + Random.Range(0, 20);
                }
                break;
            case 47: // blessed
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_hit_boost = the_hit_boost + 40 + Random.Range(0, 15);
                    // Blessed also adds 10 to 17 percent damage against undead.
                    the_undead_boost = the_undead_boost + 10 + Random.Range(0, 8);
                }
                break;
            case 48: // keen
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_hit_boost = the_hit_boost + 70 + Random.Range(0, 20);
                }
                break;
            case 49: // unerring
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_hit_boost = the_hit_boost + 90 + Random.Range(0, 20);
                }
                break;
            case 50: // invidious
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    // Damage prefixes scale all six physical values by one rolled percentage, 104
                    // to 109 here, then spread a flat bonus. With 105, slice 10-20 becomes 10-21,
                    // then 10-25 with the bonus of 4.
                    tempadd = 104 + Random.Range(0, 6);
                    the_dam_bonus = 4;
                    the_dam_slice_min = the_dam_slice_min * tempadd / 100;
                    the_dam_pierce_min = the_dam_pierce_min * tempadd / 100;
                    the_dam_bludg_min = the_dam_bludg_min * tempadd / 100;
                    the_dam_slice_max = the_dam_slice_max * tempadd / 100;
                    the_dam_pierce_max = the_dam_pierce_max * tempadd / 100;
                    the_dam_bludg_max = the_dam_bludg_max * tempadd / 100;
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    // Strength and dexterity requirements grow by 8%, and only when they are above
                    // 9. strreq 25 becomes 27.
                    if (strreq > 9) strreq = strreq * (100 + 8) / 100;
                    if (dexreq > 9) dexreq = dexreq * (100 + 8) / 100;
                }
                break;
            case 51: // ferocious
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    tempadd = 110 + Random.Range(0, 7);
                    the_dam_bonus = 8;
                    the_dam_slice_min = the_dam_slice_min * tempadd / 100;
                    the_dam_pierce_min = the_dam_pierce_min * tempadd / 100;
                    the_dam_bludg_min = the_dam_bludg_min * tempadd / 100;
                    the_dam_slice_max = the_dam_slice_max * tempadd / 100;
                    the_dam_pierce_max = the_dam_pierce_max * tempadd / 100;
                    the_dam_bludg_max = the_dam_bludg_max * tempadd / 100;
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    if (strreq > 9) strreq = strreq * (100 + 8) / 100;
                    if (dexreq > 9) dexreq = dexreq * (100 + 8) / 100;
                }
                break;
            case 52: // cruel
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    // From cruel on, the bonus is rolled instead of fixed; here it is 11 to 13.
                    tempadd = 117 + Random.Range(0, 8);
                    the_dam_bonus = 11 + Random.Range(0, 3);
                    the_dam_slice_min = the_dam_slice_min * tempadd / 100;
                    the_dam_pierce_min = the_dam_pierce_min * tempadd / 100;
                    the_dam_bludg_min = the_dam_bludg_min * tempadd / 100;
                    the_dam_slice_max = the_dam_slice_max * tempadd / 100;
                    the_dam_pierce_max = the_dam_pierce_max * tempadd / 100;
                    the_dam_bludg_max = the_dam_bludg_max * tempadd / 100;
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    if (strreq > 9) strreq = strreq * (100 + 10) / 100;
                    if (dexreq > 9) dexreq = dexreq * (100 + 8) / 100;
                }
                break;
            case 53: // vicious
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    tempadd = 125 + Random.Range(0, 12);
                    the_dam_bonus = 19 + Random.Range(0, 4);
                    the_dam_slice_min = the_dam_slice_min * tempadd / 100;
                    the_dam_pierce_min = the_dam_pierce_min * tempadd / 100;
                    the_dam_bludg_min = the_dam_bludg_min * tempadd / 100;
                    the_dam_slice_max = the_dam_slice_max * tempadd / 100;
                    the_dam_pierce_max = the_dam_pierce_max * tempadd / 100;
                    the_dam_bludg_max = the_dam_bludg_max * tempadd / 100;
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    if (strreq > 9) strreq = strreq * (100 + 12) / 100;
                    if (dexreq > 9) dexreq = dexreq * (100 + 8) / 100;
                }
                break;
            case 54: // merciless
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    tempadd = 138 + Random.Range(0, 14);
                    the_dam_bonus = 27 + Random.Range(0, 6);
                    the_dam_slice_min = the_dam_slice_min * tempadd / 100;
                    the_dam_pierce_min = the_dam_pierce_min * tempadd / 100;
                    the_dam_bludg_min = the_dam_bludg_min * tempadd / 100;
                    the_dam_slice_max = the_dam_slice_max * tempadd / 100;
                    the_dam_pierce_max = the_dam_pierce_max * tempadd / 100;
                    the_dam_bludg_max = the_dam_bludg_max * tempadd / 100;
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    if (strreq > 9) strreq = strreq * (100 + 15) / 100;
                    if (dexreq > 9) dexreq = dexreq * (100 + 8) / 100;
                }
                break;
            case 55: // brutal
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    tempadd = 155 + Random.Range(0, 17);
                    the_dam_bonus = 45 + Random.Range(0, 6);
                    the_dam_slice_min = the_dam_slice_min * tempadd / 100;
                    the_dam_pierce_min = the_dam_pierce_min * tempadd / 100;
                    the_dam_bludg_min = the_dam_bludg_min * tempadd / 100;
                    the_dam_slice_max = the_dam_slice_max * tempadd / 100;
                    the_dam_pierce_max = the_dam_pierce_max * tempadd / 100;
                    the_dam_bludg_max = the_dam_bludg_max * tempadd / 100;
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    if (strreq > 9) strreq = strreq * (100 + 17) / 100;
                    if (dexreq > 9) dexreq = dexreq * (100 + 10) / 100;
                }
                break;
            case 56: // fiendish
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    tempadd = 182 + Random.Range(0, 21);
                    the_dam_bonus = 60 + Random.Range(0, 7);
                    the_dam_slice_min = the_dam_slice_min * tempadd / 100;
                    the_dam_pierce_min = the_dam_pierce_min * tempadd / 100;
                    the_dam_bludg_min = the_dam_bludg_min * tempadd / 100;
                    the_dam_slice_max = the_dam_slice_max * tempadd / 100;
                    the_dam_pierce_max = the_dam_pierce_max * tempadd / 100;
                    the_dam_bludg_max = the_dam_bludg_max * tempadd / 100;
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    if (strreq > 9) strreq = strreq * (100 + 20) / 100;
                    if (dexreq > 9) dexreq = dexreq * (100 + 12) / 100;
                }
                break;
            case 57: // horrid
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    tempadd = 210 + Random.Range(0, 21);
                    the_dam_bonus = 85 + Random.Range(0, 7);
                    the_dam_slice_min = the_dam_slice_min * tempadd / 100;
                    the_dam_pierce_min = the_dam_pierce_min * tempadd / 100;
                    the_dam_bludg_min = the_dam_bludg_min * tempadd / 100;
                    the_dam_slice_max = the_dam_slice_max * tempadd / 100;
                    the_dam_pierce_max = the_dam_pierce_max * tempadd / 100;
                    the_dam_bludg_max = the_dam_bludg_max * tempadd / 100;
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    if (strreq > 9) strreq = strreq * (100 + 22) / 100;
                    if (dexreq > 9) dexreq = dexreq * (100 + 12) / 100;
                }
                break;
            case 58: // diabolic
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    tempadd = 240 + Random.Range(0, 46);
                    the_dam_bonus = 111 + Random.Range(0, 7);
                    the_dam_slice_min = the_dam_slice_min * tempadd / 100;
                    the_dam_pierce_min = the_dam_pierce_min * tempadd / 100;
                    the_dam_bludg_min = the_dam_bludg_min * tempadd / 100;
                    the_dam_slice_max = the_dam_slice_max * tempadd / 100;
                    the_dam_pierce_max = the_dam_pierce_max * tempadd / 100;
                    the_dam_bludg_max = the_dam_bludg_max * tempadd / 100;
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    if (strreq > 9) strreq = strreq * (100 + 25) / 100;
                    if (dexreq > 9) dexreq = dexreq * (100 + 15) / 100;
                }
                break;
            case 59: // lethal
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    tempadd = 300 + Random.Range(0, 41);
                    the_dam_bonus = 145 + Random.Range(0, 10);
                    the_dam_slice_min = the_dam_slice_min * tempadd / 100;
                    the_dam_pierce_min = the_dam_pierce_min * tempadd / 100;
                    the_dam_bludg_min = the_dam_bludg_min * tempadd / 100;
                    the_dam_slice_max = the_dam_slice_max * tempadd / 100;
                    the_dam_pierce_max = the_dam_pierce_max * tempadd / 100;
                    the_dam_bludg_max = the_dam_bludg_max * tempadd / 100;
                    // Lethal is the only damage prefix that also adds crit chance, 2 or 3 points.
                    the_crit_chance = the_crit_chance + 2 + Random.Range(0, 2);
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    if (strreq > 9) strreq = strreq * (100 + 30) / 100;
                    if (dexreq > 9) dexreq = dexreq * (100 + 15) / 100;
                }
                break;
            case 60: // enforced
                // AC prefixes apply to every item regardless of damage, and the flat part lands
                // even on AC types at zero. A weapon with no AC gains 3/3/3 from enforced.
                tempadd = 105 + Random.Range(0, 10);
                the_AC_slice = the_AC_slice * (tempadd) / 100 + 3;
                the_AC_pierce = the_AC_pierce * (tempadd) / 100 + 3;
                the_AC_bludg = the_AC_bludg * (tempadd) / 100 + 3;
                // Crit resistance rises by 7 to 12 here and grows through the family.
                the_res_crit = the_res_crit + 7 + Random.Range(0, 6);
                break;
            case 61: // fortified
                tempadd = 115 + Random.Range(0, 10);
                the_AC_slice = the_AC_slice * (tempadd) / 100 + 5;
                the_AC_pierce = the_AC_pierce * (tempadd) / 100 + 5;
                the_AC_bludg = the_AC_bludg * (tempadd) / 100 + 5;
                the_res_crit = the_res_crit + 13 + Random.Range(0, 6);
                break;
            case 62: // bastioned
                tempadd = 125 + Random.Range(0, 10);
                the_AC_slice = the_AC_slice * (tempadd) / 100 + 8;
                the_AC_pierce = the_AC_pierce * (tempadd) / 100 + 8;
                the_AC_bludg = the_AC_bludg * (tempadd) / 100 + 8;
                the_res_crit = the_res_crit + 20 + Random.Range(0, 6);
                break;
            case 63: // protected
                tempadd = 135 + Random.Range(0, 10);
                // Each AC type rolls its own 0 to 3 extra, so the three values can drift apart by
                // up to 3 beyond their base differences.
                the_AC_slice = the_AC_slice * (tempadd) / 100 + 10 + Random.Range(0, 4);
                the_AC_pierce = the_AC_pierce * (tempadd) / 100 + 10 + Random.Range(0, 4);
                the_AC_bludg = the_AC_bludg * (tempadd) / 100 + 10 + Random.Range(0, 4);
                the_res_crit = the_res_crit + 27 + Random.Range(0, 6);
                break;
            case 64: // secure
                tempadd = 145 + Random.Range(0, 20);
                the_AC_slice = the_AC_slice * (tempadd) / 100 + 16 + Random.Range(0, 4);
                the_AC_pierce = the_AC_pierce * (tempadd) / 100 + 16 + Random.Range(0, 4);
                the_AC_bludg = the_AC_bludg * (tempadd) / 100 + 16 + Random.Range(0, 4);
                the_res_crit = the_res_crit + 34 + Random.Range(0, 6);
                break;
            case 65: // invulnerable
                tempadd = 165 + Random.Range(0, 36);
                the_AC_slice = the_AC_slice * (tempadd) / 100 + 21 + Random.Range(0, 7);
                the_AC_pierce = the_AC_pierce * (tempadd) / 100 + 21 + Random.Range(0, 7);
                the_AC_bludg = the_AC_bludg * (tempadd) / 100 + 21 + Random.Range(0, 7);
                // Invulnerable has the widest crit resistance spread, 41 to 56.
                the_res_crit = the_res_crit + 41 + Random.Range(0, 16);
                break;
            case 66: // odd
                // Each element is rolled from 1..5 and then clamped to 1..5.
                // A tie is resolved by the rule below.
                first_element = Random.Range(1, 6);
                second_element = Random.Range(1, 6);
                first_element = Mathf.Max(1, first_element);
                second_element = Mathf.Max(1, second_element);
                first_element = Mathf.Min(5, first_element);
                second_element = Mathf.Min(5, second_element);
                // A tie is always broken so that the two slots differ. 3 and 3 become cold and
                // magic (3 and 4), while 4 and 4 become magic and fire (4 and 2). Two distinct
                // elements are therefore always granted.
                if (first_element == second_element) {
                    if (first_element == 4) {
                        second_element = 2;
                    }
                    else {
                        second_element = 4;
                    }
                }
                // Items with physical damage get two elemental damage ranges and 2 more dexterity
                // requirement. Every other item gets the two matching resistances instead.
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) { // bonus instead of elemental damage
                    dexreq = dexreq + 2;
                    // The single | evaluates both comparisons, so either slot naming lightning
                    // grants it.
                    if ((first_element == 1) | (second_element == 1)) {
                        the_dam_elec_min = the_dam_elec_min + 2;
                        the_dam_elec_max = the_dam_elec_max + 14 + Random.Range(0, 7);
                    }
                    if ((first_element == 2) | (second_element == 2)) {
                        the_dam_fire_min = the_dam_fire_min + 4;
                        the_dam_fire_max = the_dam_fire_max + 14 + Random.Range(0, 7);
                    }
                    if ((first_element == 3) | (second_element == 3)) {
                        the_dam_cold_min = the_dam_cold_min + 2;
                        the_dam_cold_max = the_dam_cold_max + 7 + Random.Range(0, 5);
                        the_dam_cold_slow = the_dam_cold_slow + 1;
                    }
                    if ((first_element == 4) | (second_element == 4)) {
                        the_dam_magic_min = the_dam_magic_min + 2;
                        the_dam_magic_max = the_dam_magic_max + 18 + Random.Range(0, 10);
                    }
                    if ((first_element == 5) | (second_element == 5)) {
                        the_dam_poison_min = the_dam_poison_min + 2;
                        the_dam_poison_max = the_dam_poison_max + 4 + Random.Range(0, 4);
                    }
                }
                else { // bonus instead of res elem
                    if ((first_element == 1) | (second_element == 1)) {
                        the_res_elec = the_res_elec + 7 + Random.Range(0, 6);
                    }
                    if ((first_element == 2) | (second_element == 2)) {
                        the_res_fire = the_res_fire + 7 + Random.Range(0, 6);
                    }
                    if ((first_element == 3) | (second_element == 3)) {
                        the_res_cold = the_res_cold + 7 + Random.Range(0, 6);
                    }
                    if ((first_element == 4) | (second_element == 4)) {
                        the_res_magic = the_res_magic + 7 + Random.Range(0, 6);
                    }
                    if ((first_element == 5) | (second_element == 5)) {
                        the_res_poison = the_res_poison + 7 + Random.Range(0, 6);
                    }
                }
                break;
            case 67: // conflicted
                first_element = Random.Range(1, 6);
                second_element = Random.Range(1, 6);
                first_element = Mathf.Max(1, first_element);
                second_element = Mathf.Max(1, second_element);
                first_element = Mathf.Min(5, first_element);
                second_element = Mathf.Min(5, second_element);
                if (first_element == second_element) {
                    if (first_element == 4) {
                        second_element = 2;
                    }
                    else {
                        second_element = 4;
                    }
                }
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) { // bonus instead of elemental damage
                    // Conflicted, bizarre and chaotic repeat the odd pattern with larger ranges
                    // and dexterity costs of 3, 5 and 7.
                    dexreq = dexreq + 3;
                    if ((first_element == 1) | (second_element == 1)) {
                        the_dam_elec_min = the_dam_elec_min + 4;
                        the_dam_elec_max = the_dam_elec_max + 25 + Random.Range(0, 13);
                    }
                    if ((first_element == 2) | (second_element == 2)) {
                        the_dam_fire_min = the_dam_fire_min + 7;
                        the_dam_fire_max = the_dam_fire_max + 25 + Random.Range(0, 13);
                    }
                    if ((first_element == 3) | (second_element == 3)) {
                        the_dam_cold_min = the_dam_cold_min + 4;
                        the_dam_cold_max = the_dam_cold_max + 13 + Random.Range(0, 8);
                        the_dam_cold_slow = the_dam_cold_slow + 2;
                    }
                    if ((first_element == 4) | (second_element == 4)) {
                        the_dam_magic_min = the_dam_magic_min + 4;
                        the_dam_magic_max = the_dam_magic_max + 32 + Random.Range(0, 16);
                    }
                    if ((first_element == 5) | (second_element == 5)) {
                        the_dam_poison_min = the_dam_poison_min + 4;
                        the_dam_poison_max = the_dam_poison_max + 7 + Random.Range(0, 6);
                    }
                }
                else { // bonus instead of res elem
                    if ((first_element == 1) | (second_element == 1)) {
                        the_res_elec = the_res_elec + 13 + Random.Range(0, 9);
                    }
                    if ((first_element == 2) | (second_element == 2)) {
                        the_res_fire = the_res_fire + 13 + Random.Range(0, 9);
                    }
                    if ((first_element == 3) | (second_element == 3)) {
                        the_res_cold = the_res_cold + 13 + Random.Range(0, 9);
                    }
                    if ((first_element == 4) | (second_element == 4)) {
                        the_res_magic = the_res_magic + 13 + Random.Range(0, 9);
                    }
                    if ((first_element == 5) | (second_element == 5)) {
                        the_res_poison = the_res_poison + 13 + Random.Range(0, 9);
                    }
                }
                break;
            case 68: // bizarre
                first_element = Random.Range(1, 6);
                second_element = Random.Range(1, 6);
                first_element = Mathf.Max(1, first_element);
                second_element = Mathf.Max(1, second_element);
                first_element = Mathf.Min(5, first_element);
                second_element = Mathf.Min(5, second_element);
                if (first_element == second_element) {
                    if (first_element == 4) {
                        second_element = 2;
                    }
                    else {
                        second_element = 4;
                    }
                }
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) { // bonus instead of elemental damage
                    dexreq = dexreq + 5;
                    if ((first_element == 1) | (second_element == 1)) {
                        the_dam_elec_min = the_dam_elec_min + 7;
                        the_dam_elec_max = the_dam_elec_max + 42 + Random.Range(0, 18);
                    }
                    if ((first_element == 2) | (second_element == 2)) {
                        the_dam_fire_min = the_dam_fire_min + 12;
                        the_dam_fire_max = the_dam_fire_max + 39 + Random.Range(0, 19);
                    }
                    if ((first_element == 3) | (second_element == 3)) {
                        the_dam_cold_min = the_dam_cold_min + 7;
                        the_dam_cold_max = the_dam_cold_max + 20 + Random.Range(0, 12);
                        the_dam_cold_slow = the_dam_cold_slow + 4;
                    }
                    if ((first_element == 4) | (second_element == 4)) {
                        the_dam_magic_min = the_dam_magic_min + 7;
                        the_dam_magic_max = the_dam_magic_max + 52 + Random.Range(0, 25);
                    }
                    if ((first_element == 5) | (second_element == 5)) {
                        the_dam_poison_min = the_dam_poison_min + 7;
                        the_dam_poison_max = the_dam_poison_max + 11 + Random.Range(0, 9);
                    }
                }
                else { // bonus instead of res elem
                    if ((first_element == 1) | (second_element == 1)) {
                        the_res_elec = the_res_elec + 22 + Random.Range(0, 11);
                    }
                    if ((first_element == 2) | (second_element == 2)) {
                        the_res_fire = the_res_fire + 22 + Random.Range(0, 11);
                    }
                    if ((first_element == 3) | (second_element == 3)) {
                        the_res_cold = the_res_cold + 22 + Random.Range(0, 11);
                    }
                    if ((first_element == 4) | (second_element == 4)) {
                        the_res_magic = the_res_magic + 22 + Random.Range(0, 11);
                    }
                    if ((first_element == 5) | (second_element == 5)) {
                        the_res_poison = the_res_poison + 22 + Random.Range(0, 11);
                    }
                }
                break;
            case 69: // chaotic
                first_element = Random.Range(1, 6);
                second_element = Random.Range(1, 6);
                first_element = Mathf.Max(1, first_element);
                second_element = Mathf.Max(1, second_element);
                first_element = Mathf.Min(5, first_element);
                second_element = Mathf.Min(5, second_element);
                if (first_element == second_element) {
                    if (first_element == 4) {
                        second_element = 2;
                    }
                    else {
                        second_element = 4;
                    }
                }
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) { // bonus instead of elemental damage
                    dexreq = dexreq + 7;
                    if ((first_element == 1) | (second_element == 1)) {
                        the_dam_elec_min = the_dam_elec_min + 15;
                        the_dam_elec_max = the_dam_elec_max + 65 + Random.Range(0, 25);
                    }
                    if ((first_element == 2) | (second_element == 2)) {
                        the_dam_fire_min = the_dam_fire_min + 20;
                        the_dam_fire_max = the_dam_fire_max + 65 + Random.Range(0, 31);
                    }
                    if ((first_element == 3) | (second_element == 3)) {
                        the_dam_cold_min = the_dam_cold_min + 13;
                        the_dam_cold_max = the_dam_cold_max + 39 + Random.Range(0, 25);
                        the_dam_cold_slow = the_dam_cold_slow + 7;
                    }
                    if ((first_element == 4) | (second_element == 4)) {
                        the_dam_magic_min = the_dam_magic_min + 12;
                        the_dam_magic_max = the_dam_magic_max + 85 + Random.Range(0, 46);
                    }
                    if ((first_element == 5) | (second_element == 5)) {
                        the_dam_poison_min = the_dam_poison_min + 11;
                        the_dam_poison_max = the_dam_poison_max + 18 + Random.Range(0, 11);
                    }
                }
                else { // bonus instead of res elem
                    if ((first_element == 1) | (second_element == 1)) {
                        the_res_elec = the_res_elec + 33 + Random.Range(0, 17);
                    }
                    if ((first_element == 2) | (second_element == 2)) {
                        the_res_fire = the_res_fire + 33 + Random.Range(0, 17);
                    }
                    if ((first_element == 3) | (second_element == 3)) {
                        the_res_cold = the_res_cold + 33 + Random.Range(0, 17);
                    }
                    if ((first_element == 4) | (second_element == 4)) {
                        the_res_magic = the_res_magic + 33 + Random.Range(0, 17);
                    }
                    if ((first_element == 5) | (second_element == 5)) {
                        the_res_poison = the_res_poison + 33 + Random.Range(0, 17);
                    }
                }
                break;
        }
        // all the suffix modifications
        int tempmodif = 0; // temporary value for resistance boosts
        // Case numbers are suffix_data indices. Most suffixes apply to any item; only some test
        // physical damage or the ranged class. The resistance steps store a rolled percent of (100
        // minus the current value). While the value is still 0, a roll of 30 to 50 stores 30 to
        // 50.
        switch (the_sufid) {
            case 0: // <blank>
                break;
            case 1: // of quickness
                // Speed suffixes add to speed_plus only. Of quickness gives 2 or 3.
                the_speed_plus = the_speed_plus + 2 + Random.Range(0, 2);
                break;
            case 2: // of haste
                the_speed_plus = the_speed_plus + 4 + Random.Range(0, 2);
                break;
            case 3: // of velocity
                the_speed_plus = the_speed_plus + 6 + Random.Range(0, 3);
                break;
            case 4: // of acceleration
                the_speed_plus = the_speed_plus + 9 + Random.Range(0, 3);
                break;
            case 5: // of speed
                the_speed_plus = the_speed_plus + 12 + Random.Range(0, 4);
                break;
            case 6: // of TIME
                // TIME adds 16 plus two separate 0-to-3 rolls, so 16 to 22 speed.
                the_speed_plus = the_speed_plus + 16 + Random.Range(0, 4) + Random.Range(0, 4);
                // With paralysis resistance still at 0, this stores 30 to 50. Sleep follows the
                // same form, and crit gets 15 to 25.
                tempmodif = (100 - the_res_paral) * (30 + Random.Range(0, 21)) / 100;
                the_res_paral = tempmodif;
                tempmodif = (100 - the_res_sleep) * (30 + Random.Range(0, 21)) / 100;
                the_res_sleep = tempmodif;
                tempmodif = (100 - the_res_crit) * (15 + Random.Range(0, 11)) / 100;
                the_res_crit = tempmodif;
                break;
            case 7: // of cutting
                // Cutting suffixes raise cut chance on any item, including items without physical
                // damage. Of cutting adds 6 to 10 points.
                the_cut_chance = the_cut_chance + 6 + Random.Range(0, 5);
                break;
            case 8: // of slicing
                the_cut_chance = the_cut_chance + 11 + Random.Range(0, 6);
                break;
            case 9: // of slitting
                the_cut_chance = the_cut_chance + 16 + Random.Range(0, 7);
                break;
            case 10: // of sharpness
                the_cut_chance = the_cut_chance + 25 + Random.Range(0, 16);
                break;
            case 11: // of pummeling
                // Stun suffixes add to stun chance on any item. Of pummeling adds 2 to 5 points.
                the_stun_chance = the_stun_chance + 2 + Random.Range(0, 4);
                break;
            case 12: // of stunning
                the_stun_chance = the_stun_chance + 6 + Random.Range(0, 5);
                break;
            case 13: // of shock
                the_stun_chance = the_stun_chance + 11 + Random.Range(0, 5);
                break;
            case 14: // of THOR
                the_stun_chance = the_stun_chance + 18 + Random.Range(0, 8);
                // Of THOR adds lightning damage without testing physical damage, so even an item
                // with no physical damage gets a lightning damage line.
                the_dam_elec_min = the_dam_elec_min + 10;
                the_dam_elec_max = the_dam_elec_max + 45 + Random.Range(0, 21);
                break;
            case 15: // of stoning
                // Attacking items gain petrify chance. Other items get stoning resistance of 37 to
                // 45 while it is still at 0.
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_petrify_chance = the_petrify_chance + 3 + Random.Range(0, 3);
                }
                else {
                    tempmodif = (100 - the_res_stone) * (37 + Random.Range(0, 9)) / 100;
                    the_res_stone = tempmodif;
                }
                break;
            case 16: // of MEDUSA
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_petrify_chance = the_petrify_chance + 12 + Random.Range(0, 4);
                    // On items with physical damage, MEDUSA also adds 15 to the poison minimum and
                    // 25 to 34 to the poison maximum.
                    the_dam_poison_min = the_dam_poison_min + 15;
                    the_dam_poison_max = the_dam_poison_max + 25 + Random.Range(0, 10);
                }
                else {
                    tempmodif = (100 - the_res_stone) * (72 + Random.Range(0, 19)) / 100;
                    the_res_stone = tempmodif;
                }
                break;
            case 17: // of blood
                // The blood family changes nothing on ranged items. On the rest it gives lifesteal
                // to weapons, or drain resistance plus maximum health to everything else.
                if (!the_item_class.Equals("ranged")) {
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_lifesteal_perc = the_lifesteal_perc + 4 + Random.Range(0, 3);
                    }
                    else {
                        tempmodif = (100 - the_res_drain) * (18 + Random.Range(0, 8)) / 100;
                        the_res_drain = tempmodif;
                        the_hp_boost = the_hp_boost + 4 + Random.Range(0, 4);
                    }
                }
                break;
            case 18: // of leeches
                if (!the_item_class.Equals("ranged")) {
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_lifesteal_perc = the_lifesteal_perc + 7 + Random.Range(0, 4);
                    }
                    else {
                        tempmodif = (100 - the_res_drain) * (26 + Random.Range(0, 16)) / 100;
                        the_res_drain = tempmodif;
                        the_hp_boost = the_hp_boost + 8 + Random.Range(0, 6);
                    }
                }
                break;
            case 19: // of vampires
                if (!the_item_class.Equals("ranged")) {
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_lifesteal_perc = the_lifesteal_perc + 11 + Random.Range(0, 4);
                    }
                    else {
                        tempmodif = (100 - the_res_drain) * (41 + Random.Range(0, 20)) / 100;
                        the_res_drain = tempmodif;
                        the_hp_boost = the_hp_boost + 14 + Random.Range(0, 6);
                    }
                }
                break;
            case 20: // of the PIT
                if (!the_item_class.Equals("ranged")) {
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_lifesteal_perc = the_lifesteal_perc + 15 + Random.Range(0, 8);
                    }
                    else {
                        tempmodif = (100 - the_res_drain) * (61 + Random.Range(0, 20)) / 100;
                        the_res_drain = tempmodif;
                        the_hp_boost = the_hp_boost + 20 + Random.Range(0, 6);
                        // The PIT's branch for items without physical damage also grants 1 percent
                        // health recovery per kill.
                        the_hp_perkill++;
                    }
                }
                break;
            case 21: // of demons
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    // Demons give health and mana recovery per kill on weapons. Otherwise they
                    // give drain and fire resistance, 25 to 35 each, starting from zero.
                    the_hp_perkill++;
                    the_sp_perkill++;
                }
                else {
                    tempmodif = (100 - the_res_drain) * (25 + Random.Range(0, 11)) / 100;
                    the_res_drain = tempmodif;
                    tempmodif = (100 - the_res_fire) * (25 + Random.Range(0, 11)) / 100;
                    the_res_fire = tempmodif;
                }
                break;
            case 22: // of archdemons
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_hp_perkill = the_hp_perkill + 2;
                    the_sp_perkill = the_sp_perkill + 2;
                }
                else {
                    tempmodif = (100 - the_res_drain) * (36 + Random.Range(0, 16)) / 100;
                    the_res_drain = tempmodif;
                    tempmodif = (100 - the_res_fire) * (36 + Random.Range(0, 16)) / 100;
                    the_res_fire = tempmodif;
                    the_sp_perkill++;
                }
                break;
            case 23: // of the SOULSUCKER
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                    the_hp_perkill = the_hp_perkill + 4;
                    the_sp_perkill = the_sp_perkill + 4;
                    // SOULSUCKER is the only suffix that sets speed per kill.
                    the_speed_perkill++;
                }
                else {
                    the_hp_perkill = the_hp_perkill + 2;
                    the_sp_perkill = the_sp_perkill + 2;
                    tempmodif = (100 - the_res_drain) * (55 + Random.Range(0, 21)) / 100;
                    the_res_drain = tempmodif;
                    tempmodif = (100 - the_res_crit) * (25 + Random.Range(0, 11)) / 100;
                    the_res_crit = tempmodif;
                    tempmodif = (100 - the_res_fire) * (55 + Random.Range(0, 11)) / 100;
                    the_res_fire = tempmodif;
                }
                break;
            case 24: // of fortitude
                the_str_plus++;
                break;
            case 25: // of strength
                the_str_plus = the_str_plus + 2;
                break;
            case 26: // of power
                the_str_plus = the_str_plus + 3;
                break;
            case 27: // of vigor
                // Strength suffixes add fixed amounts in the low tiers and small random extras
                // above them. Of vigor gives 4 or 5.
                the_str_plus = the_str_plus + 4 + Random.Range(0, 2);
                break;
            case 28: // of GIANTS
                the_str_plus = the_str_plus + 6 + Random.Range(0, 3);
                // GIANTS also raises health by 14 to 22 percent.
                the_hp_boost = the_hp_boost + 14 + Random.Range(0, 9);
                break;
            case 29: // of adroitness
                the_dex_plus++;
                break;
            case 30: // of agility
                the_dex_plus = the_dex_plus + 2;
                break;
            case 31: // of accuracy
                the_dex_plus = the_dex_plus + 3;
                break;
            case 32: // of dexterity
                // Random.Range(0, 13) / 10 is integer division. Rolls 0 to 9 give 0 and 10 to 12
                // give 1, so the total is 5 in 3 of 13 cases and 4 otherwise.
                the_dex_plus = the_dex_plus + 4 + Random.Range(0, 13) / 10;
                break;
            case 33: // of legerdemain
                // Rolls 10 to 13 of 0 to 13 give the extra point, so legerdemain yields 6 in 4 of
                // 14 cases and 5 otherwise.
                the_dex_plus = the_dex_plus + 5 + Random.Range(0, 14) / 10;
                break;
            case 34: // of perfection
                the_dex_plus = the_dex_plus + 6 + Random.Range(0, 14) / 10;
                break;
            case 35: // of SKILL
                // SKILL also raises speed by 3 or 4 and sets crit resistance.
                the_dex_plus = the_dex_plus + 8 + Random.Range(0, 2);
                the_speed_plus = the_speed_plus + 3 + Random.Range(0, 2);
                tempmodif = (100 - the_res_crit) * (15 + Random.Range(0, 11)) / 100;
                the_res_crit = tempmodif;
                break;
            case 36: // of lustration
                // Undead suffixes add a percent shown as "Damage vs. undead". Lustration adds 15
                // to 25.
                the_undead_boost = the_undead_boost + 15 + Random.Range(0, 11);
                break;
            case 37: // of consecration
                the_undead_boost = the_undead_boost + 30 + Random.Range(0, 21);
                break;
            case 38: // of sanctuary
                the_undead_boost = the_undead_boost + 55 + Random.Range(0, 21);
                break;
            case 39: // of faith
                the_undead_boost = the_undead_boost + 80 + Random.Range(0, 41);
                break;
            case 40: // of holiness
                the_undead_boost = the_undead_boost + 125 + Random.Range(0, 51);
                break;
            case 41: // of purity
                the_undead_boost = the_undead_boost + 180 + Random.Range(0, 71);
                break;
            case 42: // of angels
                the_undead_boost = the_undead_boost + 260 + Random.Range(0, 91);
                break;
            case 43: // of archangels
                the_undead_boost = the_undead_boost + 370 + Random.Range(0, 81);
                break;
            case 44: // of the HEAVENS
                // HEAVENS also sets four resistances, with crit the highest at 35 to 45 starting
                // from zero.
                the_undead_boost = the_undead_boost + 500 + Random.Range(0, 251);
                tempmodif = (100 - the_res_drain) * (15 + Random.Range(0, 11)) / 100;
                the_res_drain = tempmodif;
                tempmodif = (100 - the_res_poison) * (15 + Random.Range(0, 11)) / 100;
                the_res_poison = tempmodif;
                tempmodif = (100 - the_res_magic) * (15 + Random.Range(0, 11)) / 100;
                the_res_magic = tempmodif;
                tempmodif = (100 - the_res_crit) * (35 + Random.Range(0, 11)) / 100;
                the_res_crit = tempmodif;
                break;
            case 45: // of shadow
                // Crit suffixes add points to crit chance. Of shadow gives 2 or 3.
                the_crit_chance = the_crit_chance + 2 + Random.Range(0, 2);
                break;
            case 46: // of the dark
                the_crit_chance = the_crit_chance + 4 + Random.Range(0, 2);
                break;
            case 47: // of fatality
                the_crit_chance = the_crit_chance + 6 + Random.Range(0, 2);
                break;
            case 48: // of killing
                the_crit_chance = the_crit_chance + 8 + Random.Range(0, 3);
                break;
            case 49: // of DEATH
                // DEATH adds 11 to 16 crit chance and 3 to 6 lifesteal, and also sets crit
                // resistance.
                the_crit_chance = the_crit_chance + 11 + Random.Range(0, 6);
                the_lifesteal_perc = the_lifesteal_perc + 3 + Random.Range(0, 4);
                tempmodif = (100 - the_res_crit) * (35 + Random.Range(0, 21)) / 100;
                the_res_crit = tempmodif;
                break;
            case 50: // of scholarship
                // Mana suffixes raise maximum mana by a percent and regeneration by a count. The
                // text only says that regeneration is boosted, not by how much.
                the_sp_boost = the_sp_boost + 4 + Random.Range(0, 3);
                the_sp_regboost++;
                break;
            case 51: // of energy
                the_sp_boost = the_sp_boost + 8 + Random.Range(0, 7);
                the_sp_regboost = the_sp_regboost + 2;
                break;
            case 52: // of magic
                the_sp_boost = the_sp_boost + 15 + Random.Range(0, 10);
                the_sp_regboost = the_sp_regboost + 3;
                break;
            case 53: // of sorcery
                the_sp_boost = the_sp_boost + 25 + Random.Range(0, 10);
                the_sp_regboost = the_sp_regboost + 4 + Random.Range(0, 2);
                break;
            case 54: // of wizardry
                the_sp_boost = the_sp_boost + 35 + Random.Range(0, 10);
                the_sp_regboost = the_sp_regboost + 6 + Random.Range(0, 3);
                break;
            case 55: // of lore
                the_sp_boost = the_sp_boost + 45 + Random.Range(0, 16);
                the_sp_regboost = the_sp_regboost + 9 + Random.Range(0, 4);
                break;
            case 56: // of the WYRM
                // WYRM is the top mana suffix: 65 to 95 percent mana, 14 to 20 regeneration and
                // magic resistance.
                the_sp_boost = the_sp_boost + 65 + Random.Range(0, 31);
                the_sp_regboost = the_sp_regboost + 14 + Random.Range(0, 7);
                tempmodif = (100 - the_res_magic) * (20 + Random.Range(0, 16)) / 100;
                the_res_magic = tempmodif;
                break;
            case 57: // of vitality
                // Health suffixes mirror the mana ones. Of vitality adds 8 to 12 percent health
                // and 2 or 3 regeneration.
                the_hp_boost = the_hp_boost + 8 + Random.Range(0, 5);
                the_hp_regboost = the_hp_regboost + 2 + Random.Range(0, 2);
                break;
            case 58: // of health
                the_hp_boost = the_hp_boost + 14 + Random.Range(0, 7);
                the_hp_regboost = the_hp_regboost + 4 + Random.Range(0, 3);
                break;
            case 59: // of regeneration
                the_hp_boost = the_hp_boost + 22 + Random.Range(0, 11);
                the_hp_regboost = the_hp_regboost + 8 + Random.Range(0, 4);
                break;
            case 60: // of LIFE
                // LIFE also adds 3 to 5 strength, plus stoning and crit resistance.
                the_hp_boost = the_hp_boost + 40 + Random.Range(0, 31);
                the_hp_regboost = the_hp_regboost + 14 + Random.Range(0, 7);
                the_str_plus = the_str_plus + 3 + Random.Range(0, 3);
                tempmodif = (100 - the_res_stone) * (52 + Random.Range(0, 19)) / 100;
                the_res_stone = tempmodif;
                tempmodif = (100 - the_res_crit) * (35 + Random.Range(0, 21)) / 100;
                the_res_crit = tempmodif;
                break;
            case 61: // of cover
                tempadd = 106 + Random.Range(0, 6);
                // Like the AC prefixes, this family adds its flat amount to every AC type
                // including zeros, so any item gains at least 3/3/3 here.
                the_AC_slice = the_AC_slice * (tempadd) / 100 + 3;
                the_AC_pierce = the_AC_pierce * (tempadd) / 100 + 3;
                the_AC_bludg = the_AC_bludg * (tempadd) / 100 + 3;
                tempmodif = (100 - the_res_crit) * (10 + Random.Range(0, 10)) / 100;
                the_res_crit = tempmodif;
                break;
            case 62: // of shelter
                tempadd = 113 + Random.Range(0, 6);
                the_AC_slice = the_AC_slice * (tempadd) / 100 + 6;
                the_AC_pierce = the_AC_pierce * (tempadd) / 100 + 6;
                the_AC_bludg = the_AC_bludg * (tempadd) / 100 + 6;
                tempmodif = (100 - the_res_crit) * (20 + Random.Range(0, 10)) / 100;
                the_res_crit = tempmodif;
                break;
            case 63: // of guarding
                tempadd = 120 + Random.Range(0, 6);
                the_AC_slice = the_AC_slice * (tempadd) / 100 + 9;
                the_AC_pierce = the_AC_pierce * (tempadd) / 100 + 9;
                the_AC_bludg = the_AC_bludg * (tempadd) / 100 + 9;
                tempmodif = (100 - the_res_crit) * (30 + Random.Range(0, 15)) / 100;
                the_res_crit = tempmodif;
                break;
            case 64: // of absorption
                tempadd = 126 + Random.Range(0, 9);
                the_AC_slice = the_AC_slice * (tempadd) / 100 + 13;
                the_AC_pierce = the_AC_pierce * (tempadd) / 100 + 13;
                the_AC_bludg = the_AC_bludg * (tempadd) / 100 + 13;
                tempmodif = (100 - the_res_crit) * (45 + Random.Range(0, 15)) / 100;
                the_res_crit = tempmodif;
                break;
            case 65: // of protection
                tempadd = 136 + Random.Range(0, 11);
                // Each AC type rolls its own 0 to 3 extra on top of the flat 16.
                the_AC_slice = the_AC_slice * (tempadd) / 100 + 16 + Random.Range(0, 4);
                the_AC_pierce = the_AC_pierce * (tempadd) / 100 + 16 + Random.Range(0, 4);
                the_AC_bludg = the_AC_bludg * (tempadd) / 100 + 16 + Random.Range(0, 4);
                tempmodif = (100 - the_res_crit) * (60 + Random.Range(0, 10)) / 100;
                the_res_crit = tempmodif;
                break;
            case 66: // of SAFETY
                tempadd = 150 + Random.Range(0, 16);
                the_AC_slice = the_AC_slice * (tempadd) / 100 + 21 + Random.Range(0, 9);
                the_AC_pierce = the_AC_pierce * (tempadd) / 100 + 21 + Random.Range(0, 9);
                the_AC_bludg = the_AC_bludg * (tempadd) / 100 + 21 + Random.Range(0, 9);
                // SAFETY also sets paralysis and drain resistance.
                tempmodif = (100 - the_res_crit) * (70 + Random.Range(0, 15)) / 100;
                the_res_crit = tempmodif;
                tempmodif = (100 - the_res_paral) * (25 + Random.Range(0, 16)) / 100;
                the_res_paral = tempmodif;
                tempmodif = (100 - the_res_drain) * (15 + Random.Range(0, 16)) / 100;
                the_res_drain = tempmodif;
                break;
            case 67: // of repelling
                // Resistance suffixes touch five elements at once, each with its own roll.
                // Lightning always gets the smallest range.
                tempmodif = (100 - the_res_cold) * (10 + Random.Range(0, 8)) / 100;
                the_res_cold = tempmodif;
                tempmodif = (100 - the_res_elec) * (7 + Random.Range(0, 7)) / 100;
                the_res_elec = tempmodif;
                tempmodif = (100 - the_res_fire) * (10 + Random.Range(0, 8)) / 100;
                the_res_fire = tempmodif;
                tempmodif = (100 - the_res_magic) * (15 + Random.Range(0, 11)) / 100;
                the_res_magic = tempmodif;
                tempmodif = (100 - the_res_poison) * (15 + Random.Range(0, 11)) / 100;
                the_res_poison = tempmodif;
                break;
            case 68: // of resistance
                // Of resistance doubles most of the repelling ranges. Magic and poison get the
                // most, 30 to 40 each starting from zero.
                tempmodif = (100 - the_res_cold) * (20 + Random.Range(0, 8)) / 100;
                the_res_cold = tempmodif;
                tempmodif = (100 - the_res_elec) * (15 + Random.Range(0, 7)) / 100;
                the_res_elec = tempmodif;
                tempmodif = (100 - the_res_fire) * (20 + Random.Range(0, 8)) / 100;
                the_res_fire = tempmodif;
                tempmodif = (100 - the_res_magic) * (30 + Random.Range(0, 11)) / 100;
                the_res_magic = tempmodif;
                tempmodif = (100 - the_res_poison) * (30 + Random.Range(0, 11)) / 100;
                the_res_poison = tempmodif;
                break;
            case 69: // of immunity
                // Immunity gives 30 to 37 cold and fire, 23 to 29 lightning, and 42 to 52 magic
                // and poison, starting from zero.
                tempmodif = (100 - the_res_cold) * (30 + Random.Range(0, 8)) / 100;
                the_res_cold = tempmodif;
                tempmodif = (100 - the_res_elec) * (23 + Random.Range(0, 7)) / 100;
                the_res_elec = tempmodif;
                tempmodif = (100 - the_res_fire) * (30 + Random.Range(0, 8)) / 100;
                the_res_fire = tempmodif;
                tempmodif = (100 - the_res_magic) * (42 + Random.Range(0, 11)) / 100;
                the_res_magic = tempmodif;
                tempmodif = (100 - the_res_poison) * (42 + Random.Range(0, 11)) / 100;
                the_res_poison = tempmodif;
                break;
            case 70: // of alertness
                // Alertness and control cover sleep, paralysis and stoning, each with its own roll
                // from one shared range.
                tempmodif = (100 - the_res_sleep) * (20 + Random.Range(0, 10)) / 100;
                the_res_sleep = tempmodif;
                tempmodif = (100 - the_res_paral) * (20 + Random.Range(0, 10)) / 100;
                the_res_paral = tempmodif;
                tempmodif = (100 - the_res_stone) * (20 + Random.Range(0, 10)) / 100;
                the_res_stone = tempmodif;
                break;
            case 71: // of control
                tempmodif = (100 - the_res_sleep) * (33 + Random.Range(0, 18)) / 100;
                the_res_sleep = tempmodif;
                tempmodif = (100 - the_res_paral) * (33 + Random.Range(0, 18)) / 100;
                the_res_paral = tempmodif;
                tempmodif = (100 - the_res_stone) * (33 + Random.Range(0, 18)) / 100;
                the_res_stone = tempmodif;
                break;
            case 72: // of VAR
                // The named suffixes from here on split on physical damage. Weapons get damage,
                // accuracy and extras; every other item gets AC and resistances.
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) { // damage boost for weapons
                    the_hit_boost = the_hit_boost + 35 + Random.Range(0, 36);
                    the_dam_bonus = 28 + Random.Range(0, 5);
                    // VAR scales all physical values by 150%, then spreads a bonus of 28 to 32 by
                    // share.
                    the_dam_slice_min = the_dam_slice_min * 150 / 100;
                    the_dam_pierce_min = the_dam_pierce_min * 150 / 100;
                    the_dam_bludg_min = the_dam_bludg_min * 150 / 100;
                    the_dam_slice_max = the_dam_slice_max * 150 / 100;
                    the_dam_pierce_max = the_dam_pierce_max * 150 / 100;
                    the_dam_bludg_max = the_dam_bludg_max * 150 / 100;
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    if (the_item_class.Equals("ranged")) {
                        // Ranged weapons gain 20% range, truncated: 5 becomes 6, while 4 stays 4.
                        the_range = the_range * (100 + 20) / 100;
                    }
                    the_str_plus = the_str_plus + 2 + Random.Range(0, 3);
                    the_undead_boost = the_undead_boost + 65 + Random.Range(0, 31);
                }
                else { // AC boost otherwise
                    // Items without physical damage get AC raised by 50% with no flat part, so AC
                    // types at zero stay at zero.
                    the_AC_slice = the_AC_slice * 150 / 100;
                    the_AC_pierce = the_AC_pierce * 150 / 100;
                    the_AC_bludg = the_AC_bludg * 150 / 100;
                    tempmodif = (100 - the_res_drain) * (35 + Random.Range(0, 16)) / 100;
                    the_res_drain = tempmodif;
                    tempmodif = (100 - the_res_paral) * (20 + Random.Range(0, 11)) / 100;
                    the_res_paral = tempmodif;
                    tempmodif = (100 - the_res_crit) * (30 + Random.Range(0, 15)) / 100;
                    the_res_crit = tempmodif;
                    the_undead_boost = the_undead_boost + 20 + Random.Range(0, 11);
                }
                break;
            case 73: // of the ONE
                // ONE gives weapons 140% physical damage, a bonus of 38 to 41, and crit and
                // lifesteal.
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) { // damage boost for weapons
                    the_hit_boost = the_hit_boost + 25 + Random.Range(0, 21);
                    the_dam_bonus = 38 + Random.Range(0, 4);
                    the_dam_slice_min = the_dam_slice_min * 140 / 100;
                    the_dam_pierce_min = the_dam_pierce_min * 140 / 100;
                    the_dam_bludg_min = the_dam_bludg_min * 140 / 100;
                    the_dam_slice_max = the_dam_slice_max * 140 / 100;
                    the_dam_pierce_max = the_dam_pierce_max * 140 / 100;
                    the_dam_bludg_max = the_dam_bludg_max * 140 / 100;
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    if (the_item_class.Equals("ranged")) {
                        the_range = the_range * (100 + 20) / 100;
                    }
                    // Adds 4 to 7 crit chance and 3 to 5 lifesteal.
                    the_crit_chance = the_crit_chance + 4 + Random.Range(0, 4);
                    the_lifesteal_perc = the_lifesteal_perc + 3 + Random.Range(0, 3);
                }
                else { // AC boost otherwise
                    the_AC_slice = the_AC_slice * 130 / 100;
                    the_AC_pierce = the_AC_pierce * 130 / 100;
                    the_AC_bludg = the_AC_bludg * 130 / 100;
                    // Without physical damage, ONE gives 30% more AC, 18 to 25 health and fire
                    // resistance.
                    the_hp_boost = the_hp_boost + 18 + Random.Range(0, 8);
                    tempmodif = (100 - the_res_fire) * (40 + Random.Range(0, 21)) / 100;
                    the_res_fire = tempmodif;
                }
                break;
            case 74: // of the EARTH
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) { // damage boost for weapons
                    // Requirements take whichever is larger, a flat raise or a percentage. strreq
                    // 20 becomes max(27, 25) = 27, and strreq 40 becomes max(47, 50) = 50; dexreq
                    // 10 becomes max(12, 11) = 12. There is no "above 9" threshold here.
                    strreq = Mathf.Max(strreq + 7, (int)(strreq * 1.25f));
                    dexreq = Mathf.Max(dexreq + 2, (int)(dexreq * 1.15f));
                    the_hit_boost = the_hit_boost + 15 + Random.Range(0, 21);
                    if (the_item_class.Equals("ranged")) {
                        the_range = the_range * (100 + 30) / 100;
                    }
                    the_dam_elec_min = the_dam_elec_min + 15;
                    the_dam_elec_max = the_dam_elec_max + 45 + Random.Range(0, 15);
                    the_dam_fire_min = the_dam_fire_min + 20;
                    the_dam_fire_max = the_dam_fire_max + 25 + Random.Range(0, 31);
                    the_dam_cold_min = the_dam_cold_min + 13;
                    the_dam_cold_max = the_dam_cold_max + 29 + Random.Range(0, 16);
                    the_dam_cold_slow = the_dam_cold_slow + 5;
                    // The force maximum gets a flat 20 plus 125%: 8 becomes 30. A weapon without
                    // force damage gets a force maximum of 20.
                    the_dam_bludg_max = 20 + the_dam_bludg_max * (100 + 25) / 100;
                }
                else { // AC boost otherwise
                    the_AC_slice = the_AC_slice * (100 + 20) / 100;
                    the_AC_pierce = the_AC_pierce * (100 + 20) / 100;
                    the_AC_bludg = the_AC_bludg * (100 + 20) / 100;
                    tempmodif = (100 - the_res_cold) * (35 + Random.Range(0, 21)) / 100;
                    the_res_cold = tempmodif;
                    tempmodif = (100 - the_res_elec) * (25 + Random.Range(0, 16)) / 100;
                    the_res_elec = tempmodif;
                    tempmodif = (100 - the_res_fire) * (35 + Random.Range(0, 21)) / 100;
                    the_res_fire = tempmodif;
                    // Without physical damage, EARTH also gives 4 to 6 dexterity and 3 to 5 speed.
                    the_dex_plus = the_dex_plus + 4 + Random.Range(0, 3);
                    the_speed_plus = the_speed_plus + 3 + Random.Range(0, 3);
                }
                break;
            case 75: // of XARAM
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) { // damage boost for weapons
                    // XARAM leaves physical damage alone. Weapons get 55 to the magic minimum, 105
                    // to 179 to the magic maximum, and 2 or 3 mana per kill.
                    the_hit_boost = the_hit_boost + 25 + Random.Range(0, 21);
                    if (the_item_class.Equals("ranged")) {
                        the_range = the_range * (100 + 15) / 100;
                    }
                    the_dam_magic_min = the_dam_magic_min + 55;
                    the_dam_magic_max = the_dam_magic_max + 105 + Random.Range(0, 75);
                    the_sp_perkill = the_sp_perkill + 2 + Random.Range(0, 2);
                }
                else { // AC boost otherwise
                    // Items without physical damage get 40% more AC, magic resistance, mana per
                    // kill and large mana boosts.
                    the_AC_slice = the_AC_slice * 140 / 100;
                    the_AC_pierce = the_AC_pierce * 140 / 100;
                    the_AC_bludg = the_AC_bludg * 140 / 100;
                    tempmodif = (100 - the_res_magic) * (50 + Random.Range(0, 21)) / 100;
                    the_res_magic = tempmodif;
                    // Unlike the weapon branch, mana per kill here is a fixed 1.
                    the_sp_perkill++;
                    the_sp_boost = the_sp_boost + 40 + Random.Range(0, 21);
                    the_sp_regboost = the_sp_regboost + 12 + Random.Range(0, 11);
                }
                break;
            case 76: // of the LIGHT
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) { // damage boost for weapons
                    // LIGHT adds lightning damage and scales each physical type separately: slice
                    // and pierce maximums by 130%, the slice minimum by 125%, and force by 110%.
                    the_hit_boost = the_hit_boost + 15 + Random.Range(0, 26);
                    the_dam_bonus = 15 + Random.Range(0, 3);
                    the_dam_elec_min = the_dam_elec_min + 15;
                    the_dam_elec_max = the_dam_elec_max + 25 + Random.Range(0, 15);
                    the_dam_slice_min = the_dam_slice_min * 125 / 100;
                    the_dam_pierce_min = the_dam_pierce_min * 130 / 100;
                    the_dam_bludg_min = the_dam_bludg_min * 110 / 100;
                    the_dam_slice_max = the_dam_slice_max * 130 / 100;
                    the_dam_pierce_max = the_dam_pierce_max * 130 / 100;
                    the_dam_bludg_max = the_dam_bludg_max * 110 / 100;
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    if (the_item_class.Equals("ranged")) {
                        the_range = the_range * (100 + 20) / 100;
                    }
                    the_str_plus = the_str_plus + 1 + Random.Range(0, 2);
                    // Damage against undead on LIGHT weapons rises by 155 to 205.
                    the_undead_boost = the_undead_boost + 155 + Random.Range(0, 51);
                }
                else { // AC boost otherwise
                    the_AC_slice = the_AC_slice * 150 / 100;
                    the_AC_pierce = the_AC_pierce * 150 / 100;
                    the_AC_bludg = the_AC_bludg * 150 / 100;
                    tempmodif = (100 - the_res_drain) * (55 + Random.Range(0, 16)) / 100;
                    the_res_drain = tempmodif;
                    tempmodif = (100 - the_res_paral) * (50 + Random.Range(0, 11)) / 100;
                    the_res_paral = tempmodif;
                    tempmodif = (100 - the_res_crit) * (10 + Random.Range(0, 10)) / 100;
                    the_res_crit = tempmodif;
                    the_undead_boost = the_undead_boost + 50 + Random.Range(0, 21);
                }
                break;
            case 77: // of ZOMOK
                if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) { // damage boost for weapons
                    // ZOMOK adds fire and poison damage on top of scaled physical damage, plus
                    // crit chance and strength.
                    the_hit_boost = the_hit_boost + 15 + Random.Range(0, 11);
                    the_dam_bonus = 20 + Random.Range(0, 5);
                    the_dam_slice_min = the_dam_slice_min * 120 / 100;
                    the_dam_pierce_min = the_dam_pierce_min * 120 / 100;
                    the_dam_bludg_min = the_dam_bludg_min * 110 / 100;
                    the_dam_slice_max = the_dam_slice_max * 120 / 100;
                    the_dam_pierce_max = the_dam_pierce_max * 120 / 100;
                    the_dam_bludg_max = the_dam_bludg_max * 110 / 100;
                    if (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max > 0) {
                        the_dam_slice_max = the_dam_slice_max + the_dam_bonus * the_dam_slice_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_pierce_max = the_dam_pierce_max + the_dam_bonus * the_dam_pierce_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                        the_dam_bludg_max = the_dam_bludg_max + the_dam_bonus * the_dam_bludg_max / (the_dam_slice_max + the_dam_pierce_max + the_dam_bludg_max);
                    }
                    the_dam_fire_min = the_dam_fire_min + 50;
                    the_dam_fire_max = the_dam_fire_max + 105 + Random.Range(0, 31);
                    the_dam_poison_min = the_dam_poison_min + 5;
                    the_dam_poison_max = the_dam_poison_max + 12 + Random.Range(0, 6);
                    // Adds 2 to 5 crit chance and 1 or 2 strength.
                    the_crit_chance = the_crit_chance + 2 + Random.Range(0, 4);
                    the_str_plus = the_str_plus + 1 + Random.Range(0, 2);
                }
                else { // AC boost otherwise
                    // Items without physical damage get a flat 10 on each AC type after the 30%,
                    // so a type at zero becomes 10.
                    the_AC_slice = 10 + the_AC_slice * 130 / 100;
                    the_AC_pierce = 10 + the_AC_pierce * 130 / 100;
                    the_AC_bludg = 10 + the_AC_bludg * 130 / 100;
                    the_hp_boost = the_hp_boost + 18 + Random.Range(0, 8);
                    tempmodif = (100 - the_res_fire) * (50 + Random.Range(0, 21)) / 100;
                    the_res_fire = tempmodif;
                    tempmodif = (100 - the_res_paral) * (30 + Random.Range(0, 11)) / 100;
                    the_res_paral = tempmodif;
                    the_str_plus = the_str_plus + 3 + Random.Range(0, 2);
                }
                break;
        }
        // only ranged weapons keep a range above 1
        if (!the_item_class.Equals("ranged") && the_range > 1) {
            // A non-ranged base with attackrange 0 keeps 0, since only values above 1 are reset.
            the_range = 1;
        }
        // modtext holds one line at a time. Each line starts with a newline and goes onto the
        // identified text; only the requirement line also goes onto the unidentified one.
        string modtext = string.Empty;
        // Both blocks begin with the footprint's names. A default footprint has none, and
        // concatenating a null string yields just the appended text, so its block starts with the
        // first stat line.
        fullitemmodtext = footprint.fullname;
        fullunidmodtext = footprint.fullunidname;
        // Set only by the requirement line. It later decides whether the unidentified text gets an
        // extra leading newline to make up for the missing line.
        bool modif_flag = false;
        // Counts the lines of the identified text, starting at 1 for the name. Every appended line
        // increments it, and the padding below uses it to reach a count of seven.
        int modifslot = 1;
        // The single | evaluates both sides. A requirement of 1 or less on both stats omits the
        // line, so items that need nothing show no requirement text.
        if ((strreq > 1) | (dexreq > 1)) {
            modtext = "\nStr/Dex requ'd: " + strreq + " / " + dexreq;
            fullitemmodtext = fullitemmodtext + modtext;
            fullunidmodtext = fullunidmodtext + modtext;
            modif_flag = true;
            modifslot++;
        }
        // Only items with a positive basespeed get the attack time line, and only in the
        // identified text.
        if (the_basespeed > 0) {
            modtext = "\nBase attack time: " + the_basespeed;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        // Range is shown only above 1, which after the reset above means ranged items.
        if (the_range > 1) {
            modtext = "\nAttack range: " + the_range;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        // Accuracy is shown only when positive, so the penalties from damaged, bent and inferior
        // never appear in the text.
        if (the_hit_boost > 0) {
            modtext = "\nBoosts accuracy by " + the_hit_boost;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        // Each damage line needs a positive maximum. The order is slice, force, then pierce,
        // labelled "Slicing", "Force" and "Piercing".
        if (the_dam_slice_max > 0) {
            modtext = "\nSlicing damage " + the_dam_slice_min + "-" + the_dam_slice_max;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_dam_bludg_max > 0) {
            modtext = "\nForce damage " + the_dam_bludg_min + "-" + the_dam_bludg_max;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_dam_pierce_max > 0) {
            modtext = "\nPiercing damage " + the_dam_pierce_min + "-" + the_dam_pierce_max;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_undead_boost > 0) {
            modtext = "\nDamage vs. undead: +" + the_undead_boost + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_dam_cold_max > 0) {
            // The slow amount is printed inside the cold line, even when it is 0.
            modtext = "\nCold damage " + the_dam_cold_min + "-" + the_dam_cold_max + ", slows by " + the_dam_cold_slow;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_dam_elec_max > 0) {
            modtext = "\nLightning damage " + the_dam_elec_min + "-" + the_dam_elec_max;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_dam_fire_max > 0) {
            modtext = "\nFire damage " + the_dam_fire_min + "-" + the_dam_fire_max;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_dam_magic_max > 0) {
            modtext = "\nMagic damage " + the_dam_magic_min + "-" + the_dam_magic_max;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        // Poison is the only damage line with a trailing effect word.
        if (the_dam_poison_max > 0) {
            modtext = "\nPoison damage " + the_dam_poison_min + "-" + the_dam_poison_max + ", poisons";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_dam_drain_max > 0) {
            modtext = "\nDrain damage " + the_dam_drain_min + "-" + the_dam_drain_max;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        // Chance lines print the stored integer as a percent, with no cap at 100.
        if (the_cut_chance > 0) {
            modtext = "\nChance to c/bleed: " + the_cut_chance + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_stun_chance > 0) {
            modtext = "\nChance to stun: " + the_stun_chance + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_petrify_chance > 0) {
            modtext = "\nChance to petrify: " + the_petrify_chance + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_crit_chance > 0) {
            modtext = "\nChance to crit/hit: +" + the_crit_chance + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_lifesteal_perc > 0) {
            modtext = "\nSteals life: " + the_lifesteal_perc + "% of damage";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        // Per-kill values print as percentages of health or mana, except speed, which prints as a
        // flat amount.
        if (the_hp_perkill > 0) {
            modtext = "\nRecover " + the_hp_perkill + "% of health per kill";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_sp_perkill > 0) {
            modtext = "\nRecover " + the_sp_perkill + "% of mana per kill";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_speed_perkill > 0) {
            modtext = "\nSpeed +" + the_speed_perkill + " per kill";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_speed_malus > 0) {
            modtext = "\nMalus to speed: " + the_speed_malus;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        // Like the stat boosts below, a negative evade value prints as a separate line with the
        // sign flipped.
        if (the_evade_plus > 0) {
            modtext = "\nBonus to evade: " + the_evade_plus;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        else if (the_evade_plus < 0) {
            modtext = "\nMalus to evade: " + (0 - the_evade_plus);
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        // AC shows as one line whenever the three values sum above zero, and it lists all three
        // even if some are zero.
        if ((the_AC_slice + the_AC_pierce + the_AC_bludg) > 0) {
            modtext = "\nDEF vs Sl/Pi/Fo: " + the_AC_slice + "/" + the_AC_pierce + "/" + the_AC_bludg;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_str_plus > 0) {
            modtext = "\nBoosts Str by: " + the_str_plus;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        else if (the_str_plus < 0) {
            modtext = "\nReduces Str by: " + (-the_str_plus);
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_dex_plus > 0) {
            modtext = "\nBoosts Dex by: " + the_dex_plus;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        else if (the_dex_plus < 0) {
            modtext = "\nReduces Dex by: " + (-the_dex_plus);
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_speed_plus > 0) {
            modtext = "\nBoosts Speed by: " + the_speed_plus;
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        else if (the_speed_plus < 0) {
            modtext = "\nReduces Speed by: " + (-the_speed_plus);
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        // Health and mana boosts print with a percent sign, and negatives become a "Reduces" line.
        if (the_hp_boost > 0) {
            modtext = "\nBoosts health by: " + the_hp_boost + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        else if (the_hp_boost < 0) {
            modtext = "\nReduces health by: " + (-the_hp_boost) + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        // Regeneration lines show no amount, only that a boost exists.
        if (the_hp_regboost > 0) {
            modtext = "\nBoosts health regeneration.";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_sp_boost > 0) {
            modtext = "\nBoosts mana by: " + the_sp_boost + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        else if (the_sp_boost < 0) {
            modtext = "\nReduces mana by: " + (-the_sp_boost) + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_sp_regboost > 0) {
            modtext = "\nBoosts mana regeneration.";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        // Each resistance line appears only when the value is positive, printed as a percent.
        if (the_res_cold > 0) {
            modtext = "\nResist cold: " + the_res_cold + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_res_crit > 0) {
            modtext = "\nResist critical hits: " + the_res_crit + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_res_drain > 0) {
            modtext = "\nResist lifedrain: " + the_res_drain + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_res_elec > 0) {
            modtext = "\nResist lightning: " + the_res_elec + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_res_fire > 0) {
            modtext = "\nResist fire: " + the_res_fire + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_res_magic > 0) {
            modtext = "\nResist magic: " + the_res_magic + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_res_paral > 0) {
            modtext = "\nResist paralysis: " + the_res_paral + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_res_poison > 0) {
            modtext = "\nResist poison: " + the_res_poison + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_res_sleep > 0) {
            modtext = "\nResist sleep: " + the_res_sleep + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        if (the_res_stone > 0) {
            modtext = "\nResist stoning: " + the_res_stone + "%";
            modifslot++;
            fullitemmodtext = fullitemmodtext + modtext;
        }
        // The padding centers short texts. With the name plus two stat lines, modifslot is 3. The
        // first wrap adds a blank line above and below (5), the second adds another pair (7), and
        // the loop adds nothing. A text already at 6 skips both wraps and gets one trailing
        // newline.
        if (modifslot < 6) {
            modifslot++;
            modifslot++;
            fullitemmodtext = "\n" + fullitemmodtext + "\n";
        }
        if (modifslot < 6) {
            modifslot++;
            modifslot++;
            fullitemmodtext = "\n" + fullitemmodtext + "\n";
        }
        while (modifslot < 7) {
            modifslot++;
            fullitemmodtext = fullitemmodtext + "\n";
        }
        // The unidentified block shows only names and requirements, so it gets fixed padding: two
        // newlines before it and three after.
        fullunidmodtext = "\n\n" + fullunidmodtext + "\n\n\n";
        // Without the requirement line the block is one line shorter, so one more leading newline
        // keeps it the same height.
        if (!modif_flag) {
            fullunidmodtext = "\n" + fullunidmodtext;
        }
        // Every stat is copied into a fresh object. Name, price, curse and identified come
        // straight from the footprint.
        Itemclass objCreatedItem = new Itemclass();
        objCreatedItem.item_ID = footprint.itemID;
        // Appending string.Empty turns a null itemclass, as on a default footprint, into an empty
        // string.
        objCreatedItem.item_class = footprint.itemclass + string.Empty;
        // The three modifier names are looked up by index, so an out-of-range index throws here
        // even if the switches above ignored it.
        objCreatedItem.condition = cond_data[footprint.cond].char_name;
        objCreatedItem.prefix = prefix_data[footprint.pre].char_name;
        objCreatedItem.suffix = suffix_data[footprint.suf].char_name;
        objCreatedItem.fullname = footprint.fullname + string.Empty;
        objCreatedItem.price = footprint.price;
        objCreatedItem.curse = footprint.curse;
        objCreatedItem.identified = footprint.identified;
        objCreatedItem.fulltext = fullitemmodtext;
        objCreatedItem.unid_fulltext = fullunidmodtext;
        objCreatedItem.str_req = strreq;
        objCreatedItem.dex_req = dexreq;
        objCreatedItem.str_plus = the_str_plus;
        objCreatedItem.dex_plus = the_dex_plus;
        objCreatedItem.speed_plus = the_speed_plus;
        objCreatedItem.speed_malus = the_speed_malus;
        objCreatedItem.hp_boost = the_hp_boost;
        objCreatedItem.hp_regboost = the_hp_regboost;
        objCreatedItem.sp_boost = the_sp_boost;
        objCreatedItem.sp_regboost = the_sp_regboost;
        objCreatedItem.res_elec = the_res_elec;
        objCreatedItem.res_fire = the_res_fire;
        objCreatedItem.res_cold = the_res_cold;
        objCreatedItem.res_magic = the_res_magic;
        objCreatedItem.res_poison = the_res_poison;
        objCreatedItem.res_drain = the_res_drain;
        objCreatedItem.res_stone = the_res_stone;
        objCreatedItem.res_crit = the_res_crit;
        objCreatedItem.res_sleep = the_res_sleep;
        objCreatedItem.res_paral = the_res_paral;
        objCreatedItem.res_dontuse1 = the_res_dontuse1;
        objCreatedItem.res_dontuse2 = the_res_dontuse2;
        objCreatedItem.dam_slice_min = the_dam_slice_min;
        objCreatedItem.dam_slice_max = the_dam_slice_max;
        objCreatedItem.dam_pierce_min = the_dam_pierce_min;
        objCreatedItem.dam_pierce_max = the_dam_pierce_max;
        objCreatedItem.dam_bludg_min = the_dam_bludg_min;
        objCreatedItem.dam_bludg_max = the_dam_bludg_max;
        objCreatedItem.dam_fire_min = the_dam_fire_min;
        objCreatedItem.dam_fire_max = the_dam_fire_max;
        objCreatedItem.dam_cold_min = the_dam_cold_min;
        objCreatedItem.dam_cold_max = the_dam_cold_max;
        objCreatedItem.dam_cold_slow = the_dam_cold_slow;
        objCreatedItem.dam_elec_min = the_dam_elec_min;
        objCreatedItem.dam_elec_max = the_dam_elec_max;
        objCreatedItem.dam_magic_min = the_dam_magic_min;
        objCreatedItem.dam_magic_max = the_dam_magic_max;
        objCreatedItem.dam_poison_min = the_dam_poison_min;
        objCreatedItem.dam_poison_max = the_dam_poison_max;
        objCreatedItem.cut_chance = the_cut_chance;
        objCreatedItem.stun_chance = the_stun_chance;
        // The petrify chance is stored under stone_chance.
        objCreatedItem.stone_chance = the_petrify_chance;
        objCreatedItem.crit_chance = the_crit_chance;
        objCreatedItem.lifesteal_perc = the_lifesteal_perc;
        objCreatedItem.undead_boost = the_undead_boost;
        objCreatedItem.basespeed = the_basespeed;
        objCreatedItem.range = the_range;
        objCreatedItem.hit_boost = the_hit_boost;
        objCreatedItem.hp_perkill = the_hp_perkill;
        objCreatedItem.sp_perkill = the_sp_perkill;
        objCreatedItem.speed_perkill = the_speed_perkill;
        objCreatedItem.AC_slice = the_AC_slice;
        objCreatedItem.AC_pierce = the_AC_pierce;
        objCreatedItem.AC_bludg = the_AC_bludg;
        objCreatedItem.evade_plus = the_evade_plus;
        objCreatedItem.dam_drain_min = the_dam_drain_min;
        objCreatedItem.dam_drain_max = the_dam_drain_max;
        objCreatedItem.boosts = new System.Collections.Generic.List<Itemclass.insignia_boosts>(); // insignias dont exist for loot items, since they are neither inscribable nor displayed in inventory
        return objCreatedItem;
    }
    /// <summary>
    /// The entry point for one request. It resets the retry counter to 1, so retries from earlier
    /// requests do not carry over, then runs the first roll.
    /// </summary>
    private void roll_an_item(Lootclass specs) {
        roll_item_counter = 1;
        conduct_one_roll_for_item(specs);
    }
    /// <summary>
    /// Four rejection-sampling phases pick the base item, the condition, the prefix and the suffix,
    /// each with up to 300 attempts; later phases price candidates together with everything chosen
    /// before. A phase that runs out of attempts adds 5 to roll_item_counter and restarts the whole
    /// roll, or builds the default item once the counter reaches 30. After the suffix phase, an
    /// item priced below specs.mingold is rerolled with the counter raised by 1. Results go to
    /// the_rolled_itemfootprint and the_created_item.
    /// </summary>
    private void conduct_one_roll_for_item(Lootclass specs) {
        // Restarts stop once roll_item_counter is 30 or more.
        int roll_item_counter_max = 30;
        int item_roll_max = 300;
        bool itemaccepted = false;
        int itero = 0;
        int too_high;
        List<int> temp_list;
        int temp_cum_rarity;
        int the_occurance;
        string the_itemtype_itemclass = string.Empty;
        List<string> temp_itemclass_allowedlist;
        int the_itemid = 0;
        int the_rolled_condid = 0;
        string the_rolled_itemcond;
        // These starting values are overwritten in phase two before any use.
        int the_condpriceplus = 1;
        int the_condpriceboost = 1;
        List<string> temp_icond_forbidcond;
        string temp_string_forbidcond;
        int the_rolled_preid = 0;
        string the_rolled_itempre;
        List<string> temp_ipre_forbidpre;
        string temp_string_forbidpre;
        int the_rolled_sufid = 0;
        string the_rolled_itemsuf;
        List<string> temp_isuffix_forbidsuf;
        string temp_string_forbidsuf;

        // first phase: find an item listed in the itemdata list that fulfills built-in and assigned criteria
        // this finds the base item type, e.g. a plate mail, a bow of a club
        if (specs.itemID > -1) {
            // A fixed item ID skips every phase-one check: alignment, user class, item class and
            // forbidden modifiers are not tested. itero stays 0, so the failure check below cannot
            // fire.
            the_itemid = specs.itemID;
            Itemtypeclass curr_item = item_ref.itemtypes[the_itemid];
            // A base price above maxgold would make every later price check fail, so maxgold is
            // raised to twice the base price: baseprice 300 with maxgold 200 becomes 600. Later
            // phases and reruns within this request use the raised cap.
            if (specs.maxgold < curr_item.baseprice) {
                Debug.LogError("tried to create an item with id " + the_itemid + " but its baseprice of " + curr_item.baseprice + " is already > maxgold of " + specs.maxgold + ". resetting maxgold to 2xbase");
                specs.maxgold = 2 * curr_item.baseprice;
            }
        }
        else {
            // Each pass draws one base item and runs it through the gates. itero counts attempts,
            // whether they are accepted or not.
            while ((itero < item_roll_max) & (!itemaccepted)) {
                // maxgold picks the weight tier: up to 2000 uses the low weights, 2001 to 50000
                // the mid ones, and above 50000 the high ones. The same thresholds pick the tier
                // in every later phase.
                if (specs.maxgold < 50001) {
                    if (specs.maxgold < 2001) {
                        temp_list = item_ref.rarities_low;
                        temp_cum_rarity = item_ref.cum_rarity_low;
                    }
                    else {
                        temp_list = item_ref.rarities_mid;
                        temp_cum_rarity = item_ref.cum_rarity_med;
                    }
                }
                else {
                    temp_list = item_ref.rarities_high;
                    temp_cum_rarity = item_ref.cum_rarity_high;
                }
                // The roll lies between 0 and the total minus 1.
                the_occurance = Random.Range(0, temp_cum_rarity);  // that about chooses the slot/rarity bracket, into which the winning number falls
                the_itemid = 0;

                // The walk subtracts each weight until the remainder no longer exceeds the current
                // one, so a bigger weight covers more rolls. With weights 3400, 200, 300 and a
                // roll of 3500, the first step leaves 100, and 200 is not below 100, so index 1
                // wins.
                while (temp_list[the_itemid] < the_occurance) {
                    the_occurance = the_occurance - temp_list[the_itemid];
                    the_itemid++;
                    // Walking past the last item type logs an error and starts over from index 0
                    // with a fresh roll.
                    if (the_itemid > item_ref.itemtypes.Count - 1) {
                        Debug.LogError("problem: trying to find rarity match, but it left the item range. amount over: " + the_occurance);
                        the_occurance = Random.Range(0, temp_cum_rarity);
                        the_itemid = 0;
                    }
                }
                itemaccepted = true;
                Itemtypeclass curr_item = item_ref.itemtypes[the_itemid];
                // A type whose base price alone exceeds maxgold can never fit, so it is dropped at
                // once.
                if (specs.maxgold < curr_item.baseprice) {
                    itemaccepted = false;
                } // blocks if maxgold is lower than its baseprice
                else {
                    // Only a clash between good and evil blocks the item; an item or request with
                    // any other alignment passes. After that, the request's userclass must be
                    // "any" or appear in the item's itemclassesallowed.
                    if ((curr_item.alignment.Equals("good") & specs.alignment.Equals("evil")) || (curr_item.alignment.Equals("evil") & specs.alignment.Equals("good"))) {
                        itemaccepted = false;
                    } // blocks if item is pure good or pure evil, and no matching alignment was requested
                    else if (!(specs.userclass.Equals("any") | curr_item.itemclassesallowed.Contains(specs.userclass))) {
                        itemaccepted = false;
                    } // blocks if item does NOT cover the userclass restriction, unless the user class allows any
                    else {
                        the_itemtype_itemclass = curr_item.itemclass;
                        // first fix if the itemlootspecs items itemclass is not perfectly my way
                        if (specs.itemclass.Equals("any")) {
                            // Rewrites the caller's spec, so "any" works as "random" here and in
                            // every later attempt of this request.
                            specs.itemclass = "random";
                            Debug.LogWarning("using 'any' instead of 'random' in itemlootspecs");
                        }

                        // A concrete class must match exactly. A group name such as "jewelry"
                        // accepts any class in its list.
                        if (itemclass_lists["random"].Contains(specs.itemclass)) { // specs.itemclass contained in "random" are subtypes of item, e.g. "plate mail"
                            if (the_itemtype_itemclass.Equals(specs.itemclass)) {
                                // item matches, continue
                            }
                            else {
                                itemaccepted = false;
                            }
                        }
                        else {
                            // An unknown group name falls back to every class, with a warning on
                            // each attempt.
                            if (itemclass_lists.ContainsKey(specs.itemclass)) {
                                temp_itemclass_allowedlist = itemclass_lists[specs.itemclass];
                            }
                            else {
                                temp_itemclass_allowedlist = itemclass_lists["random"];
                                Debug.LogWarning("itemclass type not valid: " + specs.itemclass);
                            }
                            if (temp_itemclass_allowedlist.Contains(the_itemtype_itemclass)) {
                                // good chosen item, continue
                            }
                            else {
                                itemaccepted = false;
                            }
                        }
                    }
                }
                // Counted before the forbid checks, so an item rejected only for a forbidden
                // requested modifier still uses up an attempt.
                itero++;
                if (itemaccepted) {
                    // Only exact modifier names are checked against the item's forbid lists here.
                    // Group requests are filtered candidate by candidate in the later phases.
                    if ((cond_easy_access_namelist.Contains(specs.condition)) && (curr_item.forbidcond.Contains(specs.condition))) itemaccepted = false;

                    if ((prefix_easy_access_namelist.Contains(specs.pre)) && (curr_item.forbidpre.Contains(specs.pre))) itemaccepted = false;

                    if ((suffix_easy_access_namelist.Contains(specs.suf)) && (curr_item.forbidsuf.Contains(specs.suf))) itemaccepted = false;
                }
            }
        }
        // After 300 attempts the phase counts as failed. The rerun starts again from phase one
        // with the counter 5 higher and leaves its result in the_created_item, so this call just
        // returns.
        if (itero > item_roll_max - 1) {
            Debug.LogWarning("roll round " + itero + ". could not find a suitable item in 300 attempts, trtype: " + specs.itemclass + ", alignment: " + specs.alignment + ", maxprice: " + specs.maxgold + " minprice " + specs.mingold);
            if (roll_item_counter < roll_item_counter_max) {
                roll_item_counter = roll_item_counter + 5;
                conduct_one_roll_for_item(specs);
                return;
            }
            else { // produce a default item
                // The default footprint is item 0 with condition index 2 ("bent") and no prefix or
                // suffix. Its names and price stay unset.
                the_rolled_itemfootprint = new ItemFootprint();
                the_created_item = create_item(the_rolled_itemfootprint);
                return;
            }
        }
        // now the_item_id has a value of an itemtype ID, that was accepted by all the previous criteria

        /////////////////// second phase: take care of conditions ///////////////////////
        Itemtypeclass base_item = item_ref.itemtypes[the_itemid];
        // Phase two starts with a fresh attempt count; base_item stays fixed from here on.
        itero = 0;
        itemaccepted = false;
        while ((itero < item_roll_max) & (!itemaccepted)) {
            // A requested exact condition is taken without rolling, but it still faces the price
            // and forbid checks. If those fail, every attempt repeats the same choice, and the
            // phase fails after 300 tries.
            if (cond_easy_access_namelist.Contains(specs.condition)) { // in the case the new loot creates a fixed condition instead of rolling one
                the_rolled_condid = cond_easy_access_namelist.IndexOf(specs.condition);
                itemaccepted = true;
            }
            else {
                if (specs.maxgold < 50001) {
                    if (specs.maxgold < 2001) {
                        temp_list = cond_rarities_low;
                        temp_cum_rarity = statictotalitemcondraritylow;
                    }
                    else {
                        temp_list = cond_rarities_mid;
                        temp_cum_rarity = statictotalitemcondraritymid;
                    }
                }
                else {
                    temp_list = cond_rarities_high;
                    temp_cum_rarity = statictotalitemcondrarityhigh;
                }
                the_occurance = Random.Range(0, temp_cum_rarity); // that about chooses the slot/rarity bracket, into which the winning number falls
                the_rolled_condid = 0;

                // The same weighted walk as in phase one, over the condition weights of the chosen
                // tier.
                while (temp_list[the_rolled_condid] < the_occurance) {
                    the_occurance = the_occurance - temp_list[the_rolled_condid];
                    the_rolled_condid++;
                    if (the_rolled_condid > cond_data.Count - 1) {
                        Debug.LogError("problem: trying to find condition rarity match, but it left the item range. amount over: " + the_occurance);
                    }
                }

                itemaccepted = true;
                // The rolled name is then checked against the request: an exact name must match,
                // and a group name must contain it.
                the_rolled_itemcond = cond_data[the_rolled_condid].char_name;
                if (cond_easy_access_namelist.Contains(specs.condition)) {
                    if (the_rolled_itemcond.Equals(specs.condition)) {
                        // occured item matches exact the condition requested, continue
                    }
                    else {
                        itemaccepted = false;
                    }
                }
                else {
                    // Group names come from itemcond_lists, such as "good" or "very good". Unknown
                    // names fall back to all conditions.
                    if (itemcond_lists.ContainsKey(specs.condition)) {
                        temp_itemclass_allowedlist = itemcond_lists[specs.condition];
                    }
                    else {
                        temp_itemclass_allowedlist = itemcond_lists["random"];
                        Debug.LogWarning("cond type not valid: " + specs.condition);
                    }
                    if (temp_itemclass_allowedlist.Contains(the_rolled_itemcond)) {
                        // occured item matches the general type, continue
                    }
                    else {
                        itemaccepted = false;
                    }
                }
            }

            // Read on every attempt, so the values left after the loop are those of the accepted
            // condition, and they feed phases three and four.
            the_condpriceplus = cond_data[the_rolled_condid].priceplus;
            the_condpriceboost = cond_data[the_rolled_condid].priceboost;
            // Amulets and rings get a sixth of the condition's percent boost and a quarter of its
            // flat price: steel's 150 and 45 become 37 and 7.
            if (base_item.itemclass.Equals("amulet") || base_item.itemclass.Equals("ring")) {
                the_condpriceboost = the_condpriceboost / 6;
                the_condpriceplus = the_condpriceplus / 4;
            }
            // The price with this condition. A base price of 100 with steel gives (100 + 150) *
            // 145 / 100 = 362.
            too_high = (base_item.baseprice + the_condpriceplus) * (100 + the_condpriceboost) / 100;
            // Above 100000 the sum is divided by 100 first to keep the product within int range.
            // 121400 with a boost of 350 gives 1214 * 450 = 546300.
            if (base_item.baseprice + the_condpriceplus > 100000) {
                too_high = (base_item.baseprice + the_condpriceplus) / 100 * (100 + the_condpriceboost);
            }
            // The single | evaluates both sides, and an item already rejected stays rejected.
            if (!itemaccepted | (specs.maxgold < too_high)) {
                itemaccepted = false;
            }
            else {
                // maxprice is the base type's own ceiling, applied on top of the request's
                // maxgold.
                if (base_item.maxprice < too_high) {
                    itemaccepted = false;
                }
                else { // condition boosts/lowers price
                    // The item type's forbidcond list can veto conditions by name.
                    temp_icond_forbidcond = base_item.forbidcond;
                    temp_string_forbidcond = cond_data[the_rolled_condid].char_name;
                    if (temp_icond_forbidcond.Contains(temp_string_forbidcond)) itemaccepted = false;
                }
            }
            itero++;
        }
        if (itero > item_roll_max - 1) {
            Debug.LogWarning("roll round " + itero + ". could not find a suitable condition in 300 attempts, trtype: " + specs.itemclass + ", alignment: " + specs.alignment + ", maxprice: " + specs.maxgold + " minprice " + specs.mingold);
            if (roll_item_counter < roll_item_counter_max) {
                roll_item_counter = roll_item_counter + 5;
                conduct_one_roll_for_item(specs);
                return;
            }
            else { // produce a default item
                the_rolled_itemfootprint = new ItemFootprint();
                the_created_item = create_item(the_rolled_itemfootprint);
                return;
            }
        }


        //////////////phase three: take care of prefixes ///////////////////////////
        itero = 0;
        // Phase three starts with a fresh attempt count; the condition is now fixed.
        itemaccepted = false;
        while ((itero < item_roll_max) & (!itemaccepted)) {
            // A requested exact prefix skips the roll, but it still faces every gate below.
            if (prefix_easy_access_namelist.Contains(specs.pre)) { // in the case the new loot creates a fixed prefix instead of rolling one
                the_rolled_preid = prefix_easy_access_namelist.IndexOf(specs.pre);
                itemaccepted = true;
            }
            else {
                if (specs.maxgold < 50001) {
                    if (specs.maxgold < 2001) {
                        temp_list = pre_rarities_low;
                        temp_cum_rarity = statictotalitemprefixraritylow;
                    }
                    else {
                        temp_list = pre_rarities_mid;
                        temp_cum_rarity = statictotalitemprefixraritymid;
                    }
                }
                else {
                    temp_list = pre_rarities_high;
                    temp_cum_rarity = statictotalitemprefixrarityhigh;
                }
                the_occurance = Random.Range(0, temp_cum_rarity);  // that about chooses the slot/rarity bracket, into which the winning number falls
                the_rolled_preid = 0;

                while (temp_list[the_rolled_preid] < the_occurance) {
                    the_occurance = the_occurance - temp_list[the_rolled_preid];
                    the_rolled_preid++;
                    if (the_rolled_preid > prefix_data.Count - 1) {
                        Debug.LogError("problem: trying to find prefix rarity match, but it left the item range. amount over: " + the_occurance);
                    }
                }

                itemaccepted = true;
                // The name comes from the name list rather than from prefix_data; both are filled
                // in the same order, so they agree.
                the_rolled_itempre = prefix_easy_access_namelist[the_rolled_preid];
                if (prefix_easy_access_namelist.Contains(specs.pre)) {
                    if (the_rolled_itempre.Equals(specs.pre)) {
                        // occured item matches exact the prefix requested, continue
                    }
                    else {
                        itemaccepted = false;
                    }
                }
                else {
                    // Prefix groups are "random", "nonblank" and "elemental damage".
                    if (itempre_lists.ContainsKey(specs.pre)) {
                        temp_itemclass_allowedlist = itempre_lists[specs.pre];
                    }
                    else {
                        temp_itemclass_allowedlist = itempre_lists["random"];
                        Debug.LogWarning("pre type not valid: " + specs.pre);
                    }
                    if (temp_itemclass_allowedlist.Contains(the_rolled_itempre)) {
                        // occured item matches the general type, continue
                    }
                    else {
                        itemaccepted = false;
                    }
                }
            }

            // Flat prices are summed, then each percent boost is applied in turn. Base 100 with
            // steel (150, 45) and flaming (1850, 135) gives 2100 * 145 / 100 = 3045, then 3045 *
            // 235 / 100 = 7155.
            too_high = (base_item.baseprice + the_condpriceplus + prefix_data[the_rolled_preid].priceplus) * (100 + the_condpriceboost) / 100 * (100 + prefix_data[the_rolled_preid].priceboost) / 100;
            // If the product ends below 1, for example after wrapping past int range, it is
            // recomputed with the sum divided by 100 first, which drops the sum's last two digits.
            if (too_high < 1) {//if too long, break it up
                too_high = (base_item.baseprice + the_condpriceplus + prefix_data[the_rolled_preid].priceplus) / 100 * (100 + the_condpriceboost) / 100 * (100 + prefix_data[the_rolled_preid].priceboost);
            }
            // After the price caps comes the mana budget: base maxmana plus the condition's
            // manaplus, scaled by its manaboost and floored at 0, must cover the prefix manacost.
            // Maxmana 40 with mithril (6, 50) gives 46 * 150 / 100 = 69, so zapping (7) passes and
            // tesla (80) is rejected. With damaged (-50, -80), the budget is 0.
            if (!itemaccepted | (specs.maxgold < too_high)) {
                itemaccepted = false;
            }
            else if (base_item.maxprice < too_high) {
                itemaccepted = false;
            }
            else if (Mathf.Max(0, (base_item.maxmana + cond_data[the_rolled_condid].manaplus) * (100 + cond_data[the_rolled_condid].manaboost) / 100) < prefix_data[the_rolled_preid].manacost) {
                itemaccepted = false;
            }
            else {
                // Forbidden prefixes on the item type reject the candidate, and so does an
                // alignment clash with either the request or the base item.
                temp_ipre_forbidpre = base_item.forbidpre;
                temp_string_forbidpre = prefix_data[the_rolled_preid].char_name;
                if (temp_ipre_forbidpre.Contains(temp_string_forbidpre)) {
                    itemaccepted = false;
                }
                else if ((prefix_data[the_rolled_preid].alignment.Equals("good") & specs.alignment.Equals("evil")) || (prefix_data[the_rolled_preid].alignment.Equals("evil") & specs.alignment.Equals("good")) || (prefix_data[the_rolled_preid].alignment.Equals("good") & base_item.alignment.Equals("evil")) || (prefix_data[the_rolled_preid].alignment.Equals("evil") & base_item.alignment.Equals("good"))) {
                    itemaccepted = false;
                }
            }
            itero++;
        }
        if (itero > item_roll_max - 1) {
            Debug.LogWarning("roll round " + itero + ". could not find a suitable prefix in 300 attempts, trtype: " + specs.itemclass + ", alignment: " + specs.alignment + ", maxprice: " + specs.maxgold + " minprice " + specs.mingold);
            if (roll_item_counter < roll_item_counter_max) {
                roll_item_counter = roll_item_counter + 5;
                conduct_one_roll_for_item(specs);
                return;
            }
            else { // produce a default item
                the_rolled_itemfootprint = new ItemFootprint();
                the_created_item = create_item(the_rolled_itemfootprint);
                return;
            }
        }

        ////////////////// phase four: take care of suffixes /////////////////////////
        itero = 0;
        itemaccepted = false;
        // Attempts per suffix phase.
        int item_roll_max_max = 300; // amount of attempts before it just forces a token item
        // A lower bound on mana spent, as a percent of the base type's minmana. It stays at 100
        // for the first 60 attempts, then falls by one per attempt and reaches 0 at attempt 160.
        int mana_drop = 100;
        while ((itero < item_roll_max_max) & (!itemaccepted)) {
            // A requested exact suffix skips the roll, but it still faces every gate below.
            if (suffix_easy_access_namelist.Contains(specs.suf)) { // in the case the new loot creates a fixed suffix instead of rolling one
                the_rolled_sufid = suffix_easy_access_namelist.IndexOf(specs.suf);
                itemaccepted = true;
            }
            else {
                if (specs.maxgold < 50001) {
                    if (specs.maxgold < 2001) {
                        temp_list = suf_rarities_low;
                        temp_cum_rarity = statictotalitemsuffixraritylow;
                    }
                    else {
                        temp_list = suf_rarities_mid;
                        temp_cum_rarity = statictotalitemsuffixraritymid;
                    }
                }
                else {
                    temp_list = suf_rarities_high;
                    temp_cum_rarity = statictotalitemsuffixrarityhigh;
                }
                // The same tiered weighted walk as before, over the suffix weights.
                the_occurance = Random.Range(0, temp_cum_rarity);  // that about chooses the slot/rarity bracket, into which the winning number falls
                the_rolled_sufid = 0;

                while (temp_list[the_rolled_sufid] < the_occurance) {
                    the_occurance = the_occurance - temp_list[the_rolled_sufid];
                    the_rolled_sufid++;
                    if (the_rolled_sufid > suffix_data.Count - 1) {
                        Debug.Log("problem: trying to find suffix rarity match, but it left the item range. amount over: " + the_occurance);
                    }
                }

                itemaccepted = true;
                the_rolled_itemsuf = suffix_data[the_rolled_sufid].char_name;
                if (suffix_easy_access_namelist.Contains(specs.suf)) {
                    if (the_rolled_itemsuf.Equals(specs.suf)) {
                        // occured item matches exact the suffix requested, continue
                    }
                    else {
                        itemaccepted = false;
                    }
                }
                else {
                    if (itemsuf_lists.ContainsKey(specs.suf)) {
                        temp_itemclass_allowedlist = itemsuf_lists[specs.suf];
                    }
                    else {
                        temp_itemclass_allowedlist = itemsuf_lists["random"];
                        Debug.LogWarning("suf type not valid: " + specs.suf);
                    }
                    if (temp_itemclass_allowedlist.Contains(the_rolled_itemsuf)) {
                        // occured item matches the general type, continue
                    }
                    else {
                        itemaccepted = false;
                    }
                }
            }

            // The full price with all three modifiers, in the same form as in the prefix phase.
            // With a blank suffix, the 7155 example stays 7155.
            too_high = (base_item.baseprice + the_condpriceplus + prefix_data[the_rolled_preid].priceplus + suffix_data[the_rolled_sufid].priceplus) * (100 + the_condpriceboost) / 100 * (100 + prefix_data[the_rolled_preid].priceboost) / 100 * (100 + suffix_data[the_rolled_sufid].priceboost) / 100;
            if (too_high < 1) {//if too long, break it up
                too_high = (base_item.baseprice + the_condpriceplus + prefix_data[the_rolled_preid].priceplus + suffix_data[the_rolled_sufid].priceplus) / 100 * (100 + the_condpriceboost) / 100 * (100 + prefix_data[the_rolled_preid].priceboost) / 100 * (100 + suffix_data[the_rolled_sufid].priceboost);
            }
            // The mana budget must now cover the prefix and suffix costs together. With 69
            // available, zapping (7) plus of haste (5) uses 12 and passes.
            if (!itemaccepted | (specs.maxgold < too_high)) {
                itemaccepted = false;
            }
            else if (base_item.maxprice < too_high) {
                itemaccepted = false;
            }
            else if (Mathf.Max(0, (base_item.maxmana + cond_data[the_rolled_condid].manaplus) * (100 + cond_data[the_rolled_condid].manaboost) / 100) < prefix_data[the_rolled_preid].manacost + suffix_data[the_rolled_sufid].manacost) {
                itemaccepted = false;
            }
            else {
                // Worked: minmana 20 at attempt 100 gives mana_drop 60, so the check below rejects
                // combined costs under 12. At attempt 0 it rejects costs under 20, and from
                // attempt 160 on it rejects none.
                mana_drop = Mathf.Max(0, 100 - Mathf.Max(0, (itero - (item_roll_max_max / 5))));
                // Rejects combinations too cheap in mana for the base item. The left side is
                // minmana times mana_drop. The right side is 100 times the sum of the prefix and
                // suffix costs.
                if ((base_item.minmana * mana_drop) > (100 * (prefix_data[the_rolled_preid].manacost + suffix_data[the_rolled_sufid].manacost))) {
                    itemaccepted = false;
                }
                else {
                    // The suffix must then not be forbidden by the item type, and must not clash
                    // in alignment with the request or the base item.
                    temp_isuffix_forbidsuf = base_item.forbidsuf;
                    temp_string_forbidsuf = suffix_data[the_rolled_sufid].char_name;
                    if (temp_isuffix_forbidsuf.Contains(temp_string_forbidsuf)) {
                        itemaccepted = false;
                    }
                    else if ((suffix_data[the_rolled_sufid].alignment.Equals("good") & specs.alignment.Equals("evil")) || (suffix_data[the_rolled_sufid].alignment.Equals("evil") & specs.alignment.Equals("good")) || (suffix_data[the_rolled_sufid].alignment.Equals("good") & base_item.alignment.Equals("evil")) || (suffix_data[the_rolled_sufid].alignment.Equals("evil") & base_item.alignment.Equals("good"))) {
                        itemaccepted = false;
                    }
                }
            }
            itero++;
        }
        // Uses == where earlier phases use > max - 1; given the loop bound, both mean that all 300
        // attempts were spent.
        if (itero == item_roll_max_max) {
            Debug.LogWarning("roll round " + itero + ". could not find a suitable suffix in 300 attempts, trtype: " + specs.itemclass + ", alignment: " + specs.alignment + ", maxprice: " + specs.maxgold + " minprice " + specs.mingold);
            if (roll_item_counter < roll_item_counter_max) {
                roll_item_counter = roll_item_counter + 5;
                conduct_one_roll_for_item(specs);
                return;
            }
            else { // produce a default item
                the_rolled_itemfootprint = new ItemFootprint();
                the_created_item = create_item(the_rolled_itemfootprint);
                return;
            }
        }

        // accept the rolled item, or reroll if it is worth less than mingold (as long as the counter allows)
        bool temp_flag = true;
        // The same price formula as in the suffix phase, recomputed for the accepted combination.
        int temp_max_price = (base_item.baseprice + the_condpriceplus + prefix_data[the_rolled_preid].priceplus + suffix_data[the_rolled_sufid].priceplus) * (100 + the_condpriceboost) / 100 * (100 + prefix_data[the_rolled_preid].priceboost) / 100 * (100 + suffix_data[the_rolled_sufid].priceboost) / 100;
        if (temp_max_price < 1) {//if too long, break it up
            temp_max_price = (base_item.baseprice + the_condpriceplus + prefix_data[the_rolled_preid].priceplus + suffix_data[the_rolled_sufid].priceplus) / 100 * (100 + the_condpriceboost) / 100 * (100 + prefix_data[the_rolled_preid].priceboost) / 100 * (100 + suffix_data[the_rolled_sufid].priceboost);
        }
        // When the item is too cheap for mingold, it is rerolled while the counter is under 30.
        // Once the counter reaches 30, the cheap item is accepted.
        if (specs.mingold > temp_max_price) {
            if (roll_item_counter < roll_item_counter_max) {
                temp_flag = false;
            }
        }
        if (temp_flag) {
            // The names are built before the price, and all three before create_item, which copies
            // them.
            the_rolled_itemfootprint = new ItemFootprint(the_itemid, the_rolled_condid, the_rolled_preid, the_rolled_sufid);
            the_rolled_itemfootprint.itemclass = base_item.itemclass + string.Empty;
            the_rolled_itemfootprint.fullname = name_item(the_rolled_itemfootprint);
            the_rolled_itemfootprint.fullunidname = name_uniditem(the_rolled_itemfootprint);
            the_rolled_itemfootprint.price = value_item(the_rolled_itemfootprint);
            // Rolled items start unidentified, with curse -1.
            the_rolled_itemfootprint.identified = "NO";
            the_rolled_itemfootprint.curse = -1;
            the_created_item = create_item(the_rolled_itemfootprint);
        }
        else {
            // Rerolls raise the counter by 1, not 5, so a fresh request can be rerolled up to 29
            // times for mingold alone.
            roll_item_counter++;
            conduct_one_roll_for_item(specs);
            return;
        }
    }
    /// <summary>
    /// Capitalizes the first letter of each space-separated word except "of" and "the": "flaming"
    /// becomes "Flaming", and "of blood" becomes "of Blood". The rest of each word keeps its case.
    /// </summary>
    public string capfront(string before) {
        string after = string.Empty;
        string[] before_array = before.Split(' ');
        bool firsroll = true;
        foreach (string strbef in before_array) {
            string substrbef = string.Empty + strbef;
            // A word stays lowercase only when it is exactly "of" or "the".
            if (!(strbef.Equals("of") | strbef.Equals("the"))) {
                // Each word needs at least one character, so names must not contain doubled or
                // leading spaces.
                string stringfront = string.Empty + substrbef[0];
                stringfront = stringfront.ToUpper();
                substrbef = stringfront + substrbef.Substring(1, substrbef.Length - 1);
            }
            if (!firsroll) after += " ";
            after += substrbef;
            firsroll = false;
        }
        return after;
    }

    // itemname
    public string name_item(ItemFootprint theitem) {
        // Builds the identified display name as prefix, condition, base name, suffix, then a hand
        // tag. Prefix "flaming", condition "steel", a base named "club" in class "1h blunt" and
        // suffix "of blood" give "Flaming Steel club of Blood (1h)". The base name itself is not
        // recapitalized.
        int the_itemid = theitem.itemID;
        int the_condid = theitem.cond;
        int the_preid = theitem.pre;
        int the_sufid = theitem.suf;
        Itemtypeclass base_item = item_ref.itemtypes[the_itemid];
        string temp_pre = string.Empty;
        string temp_suf = string.Empty;
        string temp_cond = string.Empty;
        string item_only_name = base_item.itemname;

        // Index 0 is the blank entry in each table and adds nothing to the name.
        if (the_preid > 0) {
            temp_pre = capfront(prefix_data[the_preid].char_name) + " ";
        }
        if (the_sufid > 0) {
            temp_suf = " " + capfront(suffix_data[the_sufid].char_name);
        }
        if (the_condid > 0) {
            temp_cond = capfront(cond_data[the_condid].char_name) + " ";
        }
        string itemname_hand = string.Empty;
        string temp_string = base_item.itemclass;
        // The hand tag comes from the item class: 1h blade and 1h blunt get "(1h)"; the 2h
        // classes, staff and ranged get "(2h)"; every other class gets none.
        if (temp_string.Equals("1h blade") || temp_string.Equals("1h blunt")) {
            itemname_hand = " (1h)";
        }
        else if (temp_string.Equals("2h blade") || temp_string.Equals("2h axe") || temp_string.Equals("2h blunt") || temp_string.Equals("staff") || temp_string.Equals("ranged")) {
            itemname_hand = " (2h)";
        }

        string item_name = string.Empty + temp_pre + temp_cond + item_only_name + temp_suf + itemname_hand;

        return item_name;
    }

    // unid item name
    public string name_uniditem(ItemFootprint theitem) {
        // Same layout as name_item, but each present modifier shows as "??", so the same example
        // becomes "?? ?? club ?? (1h)". The base name and hand tag stay visible.
        int the_itemid = theitem.itemID;
        int the_condid = theitem.cond;
        int the_preid = theitem.pre;
        int the_sufid = theitem.suf;
        Itemtypeclass base_item = item_ref.itemtypes[the_itemid];
        string temp_pre = string.Empty;
        string temp_suf = string.Empty;
        string temp_cond = string.Empty;
        string item_only_name = base_item.itemname;

        if (the_preid > 0) {
            temp_pre = "?? ";
        }
        if (the_sufid > 0) {
            temp_suf = " ??";
        }
        if (the_condid > 0) {
            temp_cond = "?? ";
        }
        string itemname_hand = string.Empty;
        string temp_string = base_item.itemclass;
        if (temp_string.Equals("1h blade") || temp_string.Equals("1h blunt")) {
            itemname_hand = " (1h)";
        }
        else if (temp_string.Equals("2h blade") || temp_string.Equals("2h axe") || temp_string.Equals("2h blunt") || temp_string.Equals("staff") || temp_string.Equals("ranged")) {
            itemname_hand = " (2h)";
        }

        string item_name = string.Empty + temp_pre + temp_cond + item_only_name + temp_suf + itemname_hand;

        return item_name;
    }

    /// <summary>
    /// The price of a footprint, using the flat-sum-then-boosts formula of the roll phases. Base
    /// 100 with steel, flaming and no suffix gives 7155. It is called once, for the accepted roll.
    /// </summary>
    private int value_item(ItemFootprint theitem) {
        Itemtypeclass base_item = item_ref.itemtypes[theitem.itemID];
        int priceplus_back = base_item.baseprice;
        int condplus = cond_data[theitem.cond].priceplus;
        int preplus = prefix_data[theitem.pre].priceplus;
        int sufplus = suffix_data[theitem.suf].priceplus;
        int condboost = cond_data[theitem.cond].priceboost;
        int preboost = prefix_data[theitem.pre].priceboost;
        int sufboost = suffix_data[theitem.suf].priceboost;
        // For bases named exactly "amulet" or "ring", the condition's percent boost is cut to a
        // sixth and its flat price halved: steel's 150 and 45 become 75 and 7.
        if (base_item.itemname.Equals("amulet") || base_item.itemname.Equals("ring")) {
            condboost = condboost / 6;
            condplus = condplus / 2;
        }
        int toret = (priceplus_back + condplus + preplus + sufplus) * (100 + condboost) / 100 * (100 + preboost) / 100 * (100 + sufboost) / 100;
        // Sums over 10000, or a product below 1, switch to dividing by 100 first. A sum of 25550
        // is cut to 255 before multiplying, which drops the 50.
        if (priceplus_back + condplus + preplus + sufplus > 10000 || toret < 1) {//if too long, break it up
            toret = (priceplus_back + condplus + preplus + sufplus) / 100 * (100 + condboost) / 100 * (100 + preboost) / 100 * (100 + sufboost);
        }
        return toret;
    }

    /// <summary>
    /// Builds the group lookup tables used by the roll phases. The "random" lists for conditions,
    /// prefixes and suffixes are read from cond_data, prefix_data and suffix_data, so
    /// initiate_pre_suf_cond must run first.
    /// </summary>
    private void initiate_itemclasslists() {
        itemclass_lists = new Dictionary<string, List<string>>();
        // "random" must list every item class exactly as the item types spell it, since phase one
        // treats any name found here as a concrete class that needs an exact match.
        itemclass_lists["random"] = create_list(new string[] { "1h blade", "2h blade", "1h blunt", "2h blunt", "staff", "2h axe", "ranged", "shield", "armor", "cape", "helm", "gloves", "belt", "boots", "amulet", "ring" });
        itemclass_lists["melee weapons"] = create_list(new string[] { "1h blade", "2h blade", "1h blunt", "2h blunt", "2h axe" });
        itemclass_lists["all armor"] = create_list(new string[] { "shield", "armor", "cape", "helm", "gloves", "belt", "boots" });
        itemclass_lists["jewelry"] = create_list(new string[] { "amulet", "ring" });
        // "spellcaster" excludes shields and every weapon class except staff.
        itemclass_lists["spellcaster"] = create_list(new string[] { "staff", "armor", "cape", "helm", "gloves", "belt", "boots", "amulet", "ring" });

        itemcond_lists = new Dictionary<string, List<string>>();
        itemcond_lists["random"] = new List<string>();
        // One entry per condition in table order, including "<blank>".
        for (int i = 0; i < cond_data.Count; i++) {
            itemcond_lists["random"].Add(cond_data[i].char_name);
        }
        // Hand-written groups. A misspelled name here never matches a rolled condition, so it
        // narrows the group without any warning. The variants differ by leaving out "<blank>" and
        // the three conditions ornate, jeweled and precious.
        itemcond_lists["good"] = create_list(new string[] { "<blank>", "iron", "steel", "mithril", "adamantine", "diamond", "masterwork", "expert", "perfect", "supreme", "ancient", "hellforged", "divine", "ashwood", "oakwood", "ornate", "jeweled", "precious", "obsidian" });
        itemcond_lists["good nonblank"] = create_list(new string[] { "iron", "steel", "mithril", "adamantine", "diamond", "masterwork", "expert", "perfect", "supreme", "ancient", "hellforged", "divine", "ashwood", "oakwood", "ornate", "jeweled", "precious", "obsidian" });
        itemcond_lists["good nonornate"] = create_list(new string[] { "<blank>", "iron", "steel", "mithril", "adamantine", "diamond", "masterwork", "expert", "perfect", "supreme", "ancient", "hellforged", "divine", "ashwood", "oakwood", "obsidian" });
        itemcond_lists["good nonblank nonornate"] = create_list(new string[] { "iron", "steel", "mithril", "adamantine", "diamond", "masterwork", "expert", "perfect", "supreme", "ancient", "hellforged", "divine", "ashwood", "oakwood", "obsidian" });
        // "very good" leaves out <blank>, iron, steel, masterwork, expert, both woods, and ornate,
        // jeweled and precious.
        itemcond_lists["very good"] = create_list(new string[] { "mithril", "adamantine", "diamond", "perfect", "supreme", "ancient", "hellforged", "divine", "obsidian" });

        itempre_lists = new Dictionary<string, List<string>>();
        itempre_lists["random"] = new List<string>();
        itempre_lists["nonblank"] = new List<string>();
        // Index 0 is "<blank>". It is left out of "nonblank", so a "nonblank" request always
        // yields a real prefix.
        for (int i = 0; i < prefix_data.Count; i++) {
            itempre_lists["random"].Add(prefix_data[i].char_name);
            if (i > 0) {
                itempre_lists["nonblank"].Add(prefix_data[i].char_name);
            }
        }
        // Covers the four element families and the odd family; the damage, accuracy and AC
        // prefixes are excluded.
        itempre_lists["elemental damage"] = create_list(new string[] { "buzzing", "arching", "zapping", "sparking", "flashing", "shocking", "charged", "tesla", "smoldering", "smoking", "burning", "flaming", "fiery", "blazing", "scorching", "incinerating", "inferno", "shivering", "chilling", "freezing", "snowy", "gelid", "icy", "frosty", "glacial", "cryo", "glowing", "shining", "luminescent", "glaring", "incandescent", "beaming", "radiating", "spectral", "astral", "starborn", "waspy", "venomous", "poisonous", "corrosive", "toxic", "noxious", "hazardous", "pestilent", "odd", "conflicted", "bizarre", "chaotic" });

        itemsuf_lists = new Dictionary<string, List<string>>();
        itemsuf_lists["random"] = new List<string>();
        itemsuf_lists["nonblank"] = new List<string>();
        // The same random/nonblank split for suffixes; no other suffix groups exist.
        for (int i = 0; i < suffix_data.Count; i++) {
            itemsuf_lists["random"].Add(suffix_data[i].char_name);
            if (i > 0) {
                itemsuf_lists["nonblank"].Add(suffix_data[i].char_name);
            }
        }
    }

    /// <summary>
    /// Fills the three modifier tables and derives from each a static name list, three per-tier
    /// weight lists and three weight totals. Calling it again replaces everything. Table order
    /// defines the IDs that footprints and create_item's switches use.
    /// </summary>
    private void initiate_pre_suf_cond() {
        // Per the Itemcharacter constructor, each row reads: name, manacost, manaplus, manaboost,
        // priceplus, priceboost, then the low, mid and high rarity weights, then alignment.
        // Conditions carry no mana cost but shift the item's mana budget. The rolls never read a
        // condition's alignment. In the low tier, "<blank>" holds 3400 of the 5775 total weight.
        cond_data = new List<Itemcharacter>() { 
					new Itemcharacter("<blank>",0,0,0,0,0,3400,1300,700,string.Empty),
					new Itemcharacter("damaged",0,-50,-80,0,-85,200,0,0,string.Empty),
					new Itemcharacter("bent",0,-35,-65,0,-50,300,0,0,string.Empty),
					new Itemcharacter("inferior",0,-25,-50,0,-35,400,0,0,string.Empty),
					new Itemcharacter("iron",0,0,-40,50,20,400,400,50,string.Empty),
					new Itemcharacter("steel",0,0,-20,150,45,300,300,100,string.Empty),
					new Itemcharacter("mithril",0,6,50,300,90,25,80,150,string.Empty),
					new Itemcharacter("adamantine",0,11,70,500,200,0,30,60,string.Empty),
					new Itemcharacter("diamond",0,15,100,1400,350,0,5,30,string.Empty),
					new Itemcharacter("masterwork",0,0,25,150,140,200,500,200,string.Empty),
					new Itemcharacter("expert",0,0,50,600,240,0,300,150,string.Empty),
					new Itemcharacter("perfect",0,0,80,1000,360,0,200,150,string.Empty),
                    new Itemcharacter("supreme",0,5,125,1500,480,0,120,150,string.Empty),
                    new Itemcharacter("ancient",0,13,175,2000,650,0,0,80,string.Empty),
                    new Itemcharacter("hellforged",0,18,220,3000,1000,0,0,50,string.Empty),
                    new Itemcharacter("divine",0,20,250,3500,1200,0,0,30,string.Empty),
                    new Itemcharacter("ashwood",0,10,30,150,110,400,400,150,string.Empty),
                    new Itemcharacter("oakwood",0,25,60,240,250,150,150,250,string.Empty),
                    new Itemcharacter("ornate",0,8,25,500,300,0,50,10,string.Empty),
                    new Itemcharacter("jeweled",0,12,40,1500,400,0,0,30,string.Empty),
                    new Itemcharacter("precious",0,16,60,2500,500,0,0,15,string.Empty),
                    new Itemcharacter("obsidian",0,30,100,25000,400,0,0,10,string.Empty)
        };
        // Prefix rows use the same columns. Every prefix except "<blank>" has a mana cost, and
        // none adjusts the budget. The damage prefixes from brutal on are evil, so they never pass
        // for good requests or good base items. In the low tier, "<blank>" holds 75000 of 93495
        // weight, about 80%.
        prefix_data = new List<Itemcharacter>() { 
				new Itemcharacter("<blank>",0,0,0,0,0,75000,5600,2400,"all"),
				new Itemcharacter("buzzing",2,0,0,350,50,400,100,50,"all"),
				new Itemcharacter("arching",4,0,0,690,75,200,100,50,"all"),
				new Itemcharacter("zapping",7,0,0,1350,130,100,100,100,"all"),
				new Itemcharacter("sparking",12,0,0,2550,220,0,50,75,"all"),
				new Itemcharacter("flashing",20,0,0,4100,340,0,25,50,"all"),
				new Itemcharacter("shocking",35,0,0,6800,450,0,12,25,"all"),
				new Itemcharacter("charged",60,0,0,9900,600,0,0,12,"all"),
				new Itemcharacter("tesla",80,0,0,15000,1000,0,0,5,"all"),

				new Itemcharacter("smoldering",2,0,0,250,40,400,100,20,"all"),
				new Itemcharacter("smoking",4,0,0,510,60,200,100,50,"all"),
				new Itemcharacter("burning",6,0,0,1070,90,100,100,75,"all"),
				new Itemcharacter("flaming",10,0,0,1850,135,0,70,100,"all"),
                new Itemcharacter("fiery",16,0,0,2700,200,0,40,75,"all"),
				new Itemcharacter("blazing",26,0,0,4000,300,0,25,50,"all"),
                new Itemcharacter("scorching",41,0,0,6250,450,0,12,25,"all"),
                new Itemcharacter("incinerating",65,0,0,9300,675,0,0,12,"all"),
                new Itemcharacter("inferno",85,0,0,13000,1050,0,0,5,"all"),
                
				new Itemcharacter("shivering",3,0,0,300,55,400,100,20,"all"),
				new Itemcharacter("chilling",5,0,0,810,120,0,50,50,"all"),
                new Itemcharacter("freezing",8,0,0,2850,210,0,40,75,"all"),
                new Itemcharacter("snowy",12,0,0,5900,360,0,10,80,"all"),
                new Itemcharacter("gelid",19,0,0,9400,580,0,0,55,"all"),
                new Itemcharacter("icy",30,0,0,12400,880,0,0,30,"all"),
				new Itemcharacter("frosty",45,0,0,18000,1200,0,0,12,"all"),
                new Itemcharacter("glacial",70,0,0,29000,1750,0,0,5,"all"),
                new Itemcharacter("cryo",120,0,0,50000,2300,0,0,2,"all"),

				new Itemcharacter("glowing",2,0,0,230,35,500,100,20,"all"),
				new Itemcharacter("shining",4,0,0,630,50,250,100,50,"all"),
				new Itemcharacter("luminescent",6,0,0,1170,75,125,100,75,"all"),
                new Itemcharacter("glaring",12,0,0,1950,110,70,100,100,"all"),
                new Itemcharacter("incandescent",16,0,0,3400,170,0,80,75,"all"),
				new Itemcharacter("beaming",22,0,0,4400,250,0,40,50,"all"),
				new Itemcharacter("radiating",34,0,0,6250,380,0,5,25,"all"),
				new Itemcharacter("spectral",53,0,0,8800,560,0,0,12,"all"),
                new Itemcharacter("astral",82,0,0,13000,780,0,0,5,"all"),
                new Itemcharacter("starborn",105,0,0,16000,1000,0,0,3,"all"),

                new Itemcharacter("waspy",2,0,0,170,20,400,100,50,"all"),
                new Itemcharacter("venomous",3,0,0,250,40,200,100,50,"all"),
                new Itemcharacter("poisonous",5,0,0,450,80,100,100,100,"all"),
                new Itemcharacter("corrosive",9,0,0,1080,120,0,50,75,"all"),
                new Itemcharacter("toxic",14,0,0,1800,210,0,25,50,"all"),
                new Itemcharacter("noxious",20,0,0,3800,370,0,12,25,"all"),
				new Itemcharacter("hazardous",33,0,0,5300,500,0,0,12,"all"),
                new Itemcharacter("pestilent",57,0,0,8200,700,0,0,5,"all"),
                
				new Itemcharacter("balanced",1,0,0,20,100,2500,500,200,"all"),
				new Itemcharacter("guided",3,0,0,200,250,300,250,100,"all"),
				new Itemcharacter("blessed",6,0,0,500,400,0,100,100,"all"),
				new Itemcharacter("keen",11,0,0,700,500,0,50,50,"all"),
				new Itemcharacter("unerring",19,0,0,1000,600,0,25,25,"all"),

				new Itemcharacter("invidious",1,0,0,60,70,5000,500,200,"all"),
				new Itemcharacter("ferocious",3,0,0,120,100,2000,450,400,"all"),
				new Itemcharacter("cruel",5,0,0,240,130,1000,200,400,"all"),
				new Itemcharacter("vicious",8,0,0,480,175,500,100,200,"all"),
				new Itemcharacter("merciless",13,0,0,960,230,250,60,100,"all"),
                new Itemcharacter("brutal",21,0,0,1650,310,0,25,75,"evil"),
				new Itemcharacter("fiendish",27,0,0,2580,415,0,15,50,"evil"),
                new Itemcharacter("horrid",37,0,0,4950,550,0,7,25,"evil"),
                new Itemcharacter("diabolic",52,0,0,6500,750,0,3,10,"evil"),
                new Itemcharacter("lethal",66,0,0,8500,1000,0,0,5,"evil"),

                new Itemcharacter("enforced",4,0,0,150,25,2000,500,100,"all"),
                new Itemcharacter("fortified",9,0,0,350,75,1000,300,200,"all"),
                new Itemcharacter("bastioned",14,0,0,600,150,500,200,300,"all"),
				new Itemcharacter("protected",23,0,0,1250,300,0,100,200,"all"),
				new Itemcharacter("secure",35,0,0,1900,600,0,50,100,"all"),
				new Itemcharacter("invulnerable",49,0,0,3700,1200,0,0,50,"all"),

                new Itemcharacter("odd",5,0,0,900,100,0,40,70,"all"),
				new Itemcharacter("conflicted",12,0,0,2600,200,0,10,25,"all"),
				new Itemcharacter("bizarre",27,0,0,8900,300,0,0,10,"all"),
				new Itemcharacter("chaotic",50,0,0,30000,400,0,0,3,"all")
        };
        // Suffix rows use the same columns, and names carry their "of " so that capfront leaves it
        // lowercase. Of immunity has priceplus 99999 and weight only in the high tier, so it fits
        // only requests with very large maxgold.
        suffix_data = new List<Itemcharacter>() {
			new Itemcharacter("<blank>",0,0,0,0,0,14000,4300,1800,"all"),
				new Itemcharacter("of quickness",2,0,0,900,200,80,50,25,"all"),
				new Itemcharacter("of haste",5,0,0,2000,300,30,50,50,"all"),
				new Itemcharacter("of velocity",10,0,0,3500,450,0,50,50,"all"),
                new Itemcharacter("of acceleration",21,0,0,5500,600,0,30,25,"all"),
				new Itemcharacter("of speed",32,0,0,14000,800,0,20,12,"all"),
				new Itemcharacter("of TIME",64,0,0,25000,1200,0,0,5,"all"),

				new Itemcharacter("of cutting",1,0,0,50,70,200,100,50,"all"),
				new Itemcharacter("of slicing",3,0,0,150,135,80,80,80,"all"),
                new Itemcharacter("of slitting",9,0,0,400,320,0,25,25,"all"),
                new Itemcharacter("of sharpness",24,0,0,1150,600,0,6,6,"all"),

				new Itemcharacter("of pummeling",2,0,0,100,100,200,140,65,"all"),
				new Itemcharacter("of stunning",5,0,0,340,250,80,80,80,"all"),
				new Itemcharacter("of shock",18,0,0,1300,450,0,40,40,"all"),
				new Itemcharacter("of THOR",50,0,0,4200,1100,0,0,15,"all"),
                new Itemcharacter("of stoning",24,0,0,5800,500,0,20,50,"evil"),
                new Itemcharacter("of MEDUSA",99,0,0,26000,1500,0,0,5,"evil"),

				new Itemcharacter("of blood",14,0,0,1300,250,0,60,100,"evil"),
				new Itemcharacter("of leeches",25,0,0,4100,650,0,25,40,"evil"),
				new Itemcharacter("of vampires",52,0,0,7700,1100,0,0,12,"evil"),
                new Itemcharacter("of the PIT",105,0,0,18000,1600,0,0,2,"evil"),
                
				new Itemcharacter("of demons",17,0,0,2900,400,0,25,80,"evil"),
                new Itemcharacter("of archdemons",41,0,0,6000,1200,0,0,100,"evil"),
                new Itemcharacter("of the SOULSUCKER",106,0,0,18000,1600,0,0,5,"evil"),

				new Itemcharacter("of fortitude",4,0,0,500,30,500,300,200,"all"),
				new Itemcharacter("of strength",10,0,0,1640,75,0,200,100,"all"),
				new Itemcharacter("of power",17,0,0,5200,180,0,30,50,"all"),
                new Itemcharacter("of vigor",27,0,0,11000,360,0,20,25,"all"),
                new Itemcharacter("of GIANTS",45,0,0,23000,680,0,0,12,"all"),

				new Itemcharacter("of adroitness",3,0,0,380,25,500,300,200,"all"),
				new Itemcharacter("of agility",5,0,0,750,50,0,200,110,"all"),
				new Itemcharacter("of accuracy",8,0,0,1550,120,0,120,60,"all"),
				new Itemcharacter("of dexterity",14,0,0,3300,250,0,80,35,"all"),
				new Itemcharacter("of legerdemain",24,0,0,7200,500,0,50,20,"all"),
                new Itemcharacter("of perfection",38,0,0,13400,800,0,20,12,"all"),
				new Itemcharacter("of SKILL",60,0,0,26300,1500,0,0,6,"all"),

                new Itemcharacter("of lustration",2,0,0,100,20,600,300,150,"good"),
                new Itemcharacter("of consecration",4,0,0,240,45,200,200,120,"good"),
                new Itemcharacter("of sanctuary",7,0,0,380,70,60,100,100,"good"),
				new Itemcharacter("of faith",13,0,0,650,100,0,75,80,"good"),
				new Itemcharacter("of holiness",19,0,0,1500,150,0,50,60,"good"),
				new Itemcharacter("of purity",27,0,0,2400,240,0,30,40,"good"),
				new Itemcharacter("of angels",37,0,0,4800,400,0,15,20,"good"),
                new Itemcharacter("of archangels",48,0,0,7200,650,0,0,10,"good"),
				new Itemcharacter("of the HEAVENS",80,0,0,13000,1000,0,0,5,"good"),

                new Itemcharacter("of shadow",10,0,0,500,450,0,150,100,"evil"),
                new Itemcharacter("of the dark",20,0,0,1200,750,0,50,50,"evil"),
                new Itemcharacter("of fatality",33,0,0,2800,1200,0,15,25,"evil"),
                new Itemcharacter("of killing",60,0,0,4500,1750,0,0,10,"evil"),
                new Itemcharacter("of DEATH",100,0,0,6000,2500,0,0,3,"evil"),

                new Itemcharacter("of scholarship",1,0,0,100,100,250,250,200,"all"),
				new Itemcharacter("of energy",3,0,0,340,200,60,140,120,"all"),
				new Itemcharacter("of magic",9,0,0,900,350,0,80,60,"all"),
				new Itemcharacter("of sorcery",18,0,0,1500,550,0,35,30,"all"),
				new Itemcharacter("of wizardry",35,0,0,3800,750,0,10,15,"all"),
				new Itemcharacter("of lore",65,0,0,7000,1100,0,0,10,"all"),
                new Itemcharacter("of the WYRM",120,0,0,14000,2000,0,0,3,"all"),

				new Itemcharacter("of vitality",4,0,0,250,300,150,150,150,"all"),
				new Itemcharacter("of health",9,0,0,1500,500,0,50,70,"all"),
				new Itemcharacter("of regeneration",20,0,0,4000,750,0,10,15,"all"),
				new Itemcharacter("of LIFE",44,0,0,12000,1300,0,0,2,"all"),

				new Itemcharacter("of cover",2,0,0,50,30,400,200,150,"all"),
				new Itemcharacter("of shelter",4,0,0,120,60,100,100,100,"all"),
				new Itemcharacter("of guarding",8,0,0,280,120,0,60,50,"all"),
				new Itemcharacter("of absorption",14,0,0,700,240,0,35,25,"all"),
				new Itemcharacter("of protection",23,0,0,1600,480,0,15,15,"all"),
				new Itemcharacter("of SAFETY",47,0,0,4000,780,0,0,5,"all"),
                
				new Itemcharacter("of repelling",12,0,0,2200,200,0,75,120,"all"),
				new Itemcharacter("of resistance",46,0,0,14000,200,0,35,60,"all"),
				new Itemcharacter("of immunity",150,0,0,99999,200,0,0,5,"all"),

                new Itemcharacter("of alertness",2,0,0,100,80,250,100,100,"all"),
				new Itemcharacter("of control",7,0,0,900,220,0,75,75,"all"),
				new Itemcharacter("of VAR",35,0,0,5600,1000,0,0,25,"good"),
				new Itemcharacter("of the ONE",35,0,0,8000,1000,0,0,25,"evil"),
				new Itemcharacter("of the EARTH",35,0,0,3900,1000,0,0,25,"all"),
				new Itemcharacter("of XARAM",35,0,0,7500,1000,0,0,35,"all"),
				new Itemcharacter("of the LIGHT",35,0,0,5600,1000,0,0,25,"good"),
				new Itemcharacter("of ZOMOK",35,0,0,5600,1000,0,0,20,"evil")
        };
        // Totals are zeroed and lists recreated, so a second setup does not double-count.
        statictotalitemsuffixraritylow = 0;
        statictotalitemsuffixraritymid = 0;
        statictotalitemsuffixrarityhigh = 0;
        suffix_easy_access_namelist = new List<string>();
        suf_rarities_low = new List<int>();
        suf_rarities_mid = new List<int>();
        suf_rarities_high = new List<int>();
        // One pass copies each row's three weights and its name in index order, keeping position n
        // of every derived list aligned with row n.
        for (int i = 0; i < suffix_data.Count; i++) {
            statictotalitemsuffixraritylow = statictotalitemsuffixraritylow + suffix_data[i].rar_low;
            statictotalitemsuffixraritymid = statictotalitemsuffixraritymid + suffix_data[i].rar_mid;
            statictotalitemsuffixrarityhigh = statictotalitemsuffixrarityhigh + suffix_data[i].rar_high;
            suf_rarities_low.Add(suffix_data[i].rar_low);
            suf_rarities_mid.Add(suffix_data[i].rar_mid);
            suf_rarities_high.Add(suffix_data[i].rar_high);
            suffix_easy_access_namelist.Add(suffix_data[i].char_name);
        }
        statictotalitemprefixraritylow = 0;
        statictotalitemprefixraritymid = 0;
        statictotalitemprefixrarityhigh = 0;
        prefix_easy_access_namelist = new List<string>();
        pre_rarities_low = new List<int>();
        pre_rarities_mid = new List<int>();
        pre_rarities_high = new List<int>();
        for (int i = 0; i < prefix_data.Count; i++) {
            statictotalitemprefixraritylow = statictotalitemprefixraritylow + prefix_data[i].rar_low;
            statictotalitemprefixraritymid = statictotalitemprefixraritymid + prefix_data[i].rar_mid;
            statictotalitemprefixrarityhigh = statictotalitemprefixrarityhigh + prefix_data[i].rar_high;
            pre_rarities_low.Add(prefix_data[i].rar_low);
            pre_rarities_mid.Add(prefix_data[i].rar_mid);
            pre_rarities_high.Add(prefix_data[i].rar_high);
            prefix_easy_access_namelist.Add(prefix_data[i].char_name);
        }
        // Conditions are handled last. All three name lists must be filled before any roll or
        // string-based footprint is made.
        statictotalitemcondraritylow = 0;
        statictotalitemcondraritymid = 0;
        statictotalitemcondrarityhigh = 0;
        cond_easy_access_namelist = new List<string>();
        cond_rarities_low = new List<int>();
        cond_rarities_mid = new List<int>();
        cond_rarities_high = new List<int>();
        for (int i = 0; i < cond_data.Count; i++) {
            statictotalitemcondraritylow = statictotalitemcondraritylow + cond_data[i].rar_low;
            statictotalitemcondraritymid = statictotalitemcondraritymid + cond_data[i].rar_mid;
            statictotalitemcondrarityhigh = statictotalitemcondrarityhigh + cond_data[i].rar_high;
            cond_rarities_low.Add(cond_data[i].rar_low);
            cond_rarities_mid.Add(cond_data[i].rar_mid);
            cond_rarities_high.Add(cond_data[i].rar_high);
            cond_easy_access_namelist.Add(cond_data[i].char_name);
        }
    }

    /// <summary>
    /// The setup entry point. Start is empty, so whatever uses this component must call this before
    /// the first roll. The order matters: item_ref first, then the tables, then the groups built
    /// from them.
    /// </summary>
    public void initiate_my_stuff() {
        // GetComponent returns null when the object has no ItemReferencer, which leaves item_ref
        // unusable.
        item_ref = DM.GetComponent<ItemReferencer>();
        initiate_pre_suf_cond();
        initiate_itemclasslists();
    }

    /// <summary>
    /// params lets callers pass either a string array or loose strings. The result is a new list,
    /// so later edits to it do not touch the array.
    /// </summary>
    private List<string> create_list(params string[] stringlist) {
        List<string> toret = new List<string>();
        foreach (string lis in stringlist) {
            toret.Add(lis);
        }
        return toret;
    }

    /// <summary>
    /// Unity calls Start and Update, but both are empty, so the component does nothing on its own
    /// until initiate_my_stuff is called.
    /// </summary>
    void Start() {
    }

    void Update() {

    }

    /// <summary>
    /// A compact description of a rolled item: four indices, into the item types and the three
    /// modifier tables. It also carries the names, class, price, identified flag and curse that
    /// conduct_one_roll_for_item fills in before create_item reads them.
    /// </summary>
    public class ItemFootprint {
        public int itemID;
        public int cond;
        public int pre;
        public int suf;
        public string fullname;
        public string fullunidname;
        public string itemclass;
        public int price;
        public string identified;
        public int curse;
        /// <summary>
        /// The default footprint, used when rolls are exhausted: item 0 with condition index 2
        /// ("bent") and no prefix or suffix. The string and price fields keep their default values.
        /// </summary>
        public ItemFootprint() {
            itemID = 0;
            cond = 2;
            pre = 0;
            suf = 0;
        }
        /// <summary>
        /// Resolves modifier names through the static name lists, falling back to index 0 with a
        /// warning for unknown names, so initiate_pre_suf_cond must have run first. Names must
        /// match exactly, including the "of " of suffixes.
        /// </summary>
        public ItemFootprint(int theid, string thecond, string thepre, string thesuf) {
            itemID = theid;
            if (ItemCreator.cond_easy_access_namelist.Contains(thecond)) {
                cond = ItemCreator.cond_easy_access_namelist.IndexOf(thecond);
            }
            else {
                Debug.LogWarning("trying to request invalid COND for itemfootprint (using blank instead): " + cond);
                cond = 0;
            }
            if (ItemCreator.prefix_easy_access_namelist.Contains(thepre)) {
                pre = ItemCreator.prefix_easy_access_namelist.IndexOf(thepre);
            }
            else {
                Debug.LogWarning("trying to request invalid PREFIX for itemfootprint (using blank instead): " + pre);
                pre = 0;
            }
            if (ItemCreator.suffix_easy_access_namelist.Contains(thesuf)) {
                suf = ItemCreator.suffix_easy_access_namelist.IndexOf(thesuf);
            }
            else {
                Debug.LogWarning("trying to request invalid SUFFIX for itemfootprint (using blank instead): " + suf);
                suf = 0;
            }
        }
        /// <summary>
        /// Takes the indices as given, without checks. The roll phases only pass indices they drew
        /// from the tables.
        /// </summary>
        public ItemFootprint(int theid, int thecond, int thepre, int thesuf) {
            itemID = theid;
            cond = thecond;
            pre = thepre;
            suf = thesuf;
        }
    }

    /// <summary>
    /// One row of a modifier table. The roll phases read price, mana, rarity and alignment from it,
    /// while create_item keys its effects off the row's index rather than these fields.
    /// </summary>
    public class Itemcharacter {
        public string char_name;
        public int manacost;
        public int manaplus;
        public int manaboost;
        public int priceplus;
        public int priceboost;
        public string alignment;
        public int rar_low;
        public int rar_mid;
        public int rar_high;
        /// <summary>
        /// The parameter order differs from the field order: alignment comes last here but is
        /// declared before the rarities above, which is why the table rows end with it.
        /// </summary>
        public Itemcharacter(string chname, int mcost, int mplus, int mboost, int prplus, int prboost, int rlow, int rmid, int rhigh, string align) {
            char_name = chname;
            manacost = mcost;
            manaplus = mplus;
            manaboost = mboost;
            priceplus = prplus;
            priceboost = prboost;
            alignment = align;
            rar_low = rlow;
            rar_mid = rmid;
            rar_high = rhigh;
        }
        public Itemcharacter() {
        }
    }
}
