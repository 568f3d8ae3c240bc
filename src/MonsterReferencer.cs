/*
 * Builds the table of monster group definitions held by this component and turns group names into
 * positions in that table. initiate_mgroup_data replaces monstergroups with a fresh list of
 * entries, then copies each entry's groupname into quick_monstergroupnamelookup in the same order,
 * so a name's position in the lookup list equals its entry's position in monstergroups.
 * give_monstergrouptype_index searches that name list, first mapping one spelling variant onto a
 * stored name; on a miss it logs an error and returns 0. Names can only be found after
 * initiate_mgroup_data has run, because before that both lists are empty and every lookup falls
 * back to 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class MonsterReferencer : MonoBehaviour {

    /// <summary>
    /// Replaced by initiate_mgroup_data. The indexes returned by give_monstergrouptype_index point
    /// into this list, so its order is part of what callers rely on.
    /// </summary>
    public List<mgroupclass> monstergroups=new List<mgroupclass>();
    public List<monsterclass> monstertypes=new List<monsterclass>();

    /// <summary>
    /// Parallel to monstergroups: entry i here is monstergroups[i].groupname. Because it is a plain
    /// list, each lookup scans it linearly, and for a repeated name only the first position is ever
    /// returned.
    /// </summary>
    public List<string> quick_monstergroupnamelookup=new List<string>();


    /// <summary>
    /// Must run before any name lookup. Calling it again discards both previous lists and rebuilds
    /// them, so anything added to monstergroups between calls is lost.
    /// </summary>
    private void initiate_mgroup_data() {
// Assigns a new list rather than clearing the old one, so code still holding a reference to the
// old list keeps its contents unchanged.
monstergroups = new List<mgroupclass>();
// The order of these Add calls fixes each group's index. Inserting a line in the middle shifts
// every later index, while appending at the end leaves existing indexes intact. The first entry
// added becomes index 0, which is also the fallback returned for unknown names.
monstergroups.Add(new mgroupclass("wolves", 19, 1000, 3, 45, 500, 0, 2, 3, 0, 0, 0, 0, false, 90, "a pack of wolves", 0));
monstergroups.Add(new mgroupclass("rats", 15, 980, 4, 36, 700, 1, 4, 7, 500, 1, 1, 2, false, 92, "a pack of rats", 0));
            monstergroups.Add(new mgroupclass("orcs", 7, 980, 7, 36, 600, 2, 2, 4, 100, 20, 1, 1, false, 5, "a band of orcs", 10));
            monstergroups.Add(new mgroupclass("orc mage party", 13, 950, 7, 40, 500, 3, 1, 2, 1000, 2, 1, 2, false, 8, "an orc mage party", 100));
monstergroups.Add(new mgroupclass("skeletons", 74, 850, 4, 18, 400, 4, 2, 4, 400, 5, 1, 1, false, 35, "a bunch of skeletons", 3));
monstergroups.Add(new mgroupclass("skeleton warriors", 77, 940, 6, 23, 500, 5, 2, 3, 1000, 4, 1, 2, false, 28, "some armed skeletons", 5));
monstergroups.Add(new mgroupclass("spiders", 50, 940, 5, 43, 600, 6, 3, 4, 500, 6, 1, 2, false, 85, "some spiders", 0));
monstergroups.Add(new mgroupclass("archers", 83, 990, 4, 33, 500, 7, 3, 3, 80, 7, 1, 1, false, 45, "a group of archers", 12));
            monstergroups.Add(new mgroupclass("huge spider", 99, 970, 4, 33, 700, 8, 1, 1, 250, 6, 1, 2, true, 65, "a massive spider", 0));
            monstergroups.Add(new mgroupclass("Tzoahl", 51, 970, 2, 53, 0, 9, 1, 1, 1000, 6, 3, 4, true, 25, "an ancient spider queen", 500));
            monstergroups.Add(new mgroupclass("single ghost", 76, 870, 4, 23, 150, 10, 1, 1, 0, 10, 3, 4, true, 90, "a ghost", 0));
monstergroups.Add(new mgroupclass("zombies", 75, 950, 3, 18, 300, 11, 2, 3, 400, 11, 1, 1, false, 22, "a bunch of zombies", 10));
monstergroups.Add(new mgroupclass("undead wizard", 78, 1000, 12, 53, 0, 12, 1, 1, 1000, 5, 3, 3, true, 30, "an undead wizard", 1200));
monstergroups.Add(new mgroupclass("scorpions", 100, 960, 5, 23, 440, 13, 3, 3, 200, 13, 1, 1, false, 45, "some giant scorpions", 0));
monstergroups.Add(new mgroupclass("boss rat", 16, 770, 3, 43, 200, 14, 1, 1, 1000, 1, 5, 6, true, 85, "a strange rat", 0));
            monstergroups.Add(new mgroupclass("angry tree", 95, 0, 1, 23, 0, 15, 1, 1, 1000, 0, 3, 4, true, 10, "an angry evil tree", 3200));
            monstergroups.Add(new mgroupclass("vampire bats", 49, 900, 4, 33, 990, 17, 2, 4, 1000, 16, 3, 7, true, 90, "a group of scary large bats", 0));
            monstergroups.Add(new mgroupclass("ants", 26, 920, 3, 26, 990, 19, 6, 9, 500, 19, 1, 2, false, 72, "a pack of giant ants", 0));

            monstergroups.Add(new mgroupclass("orc warriors", 9, 970, 7, 40, 660, 20, 2, 3, 800, 2, 1, 2, true, 8, "a group of orc warriors", 130));
            monstergroups.Add(new mgroupclass("orc warlord", 14, 990, 7, 53, 500, 21, 1, 1, 1000, 20, 2, 2, true, 11, "an orc warlord", 10000));

            monstergroups.Add(new mgroupclass("spectres", 23, 970, 5, 53, 450, 22, 2, 2, 500, 22, 1, 1, true, 90, "some eery spectres", 0));
            monstergroups.Add(new mgroupclass("Xerxe", 32, 1000, 8, 53, 100, 23, 1, 1, 1000, 22, 2, 3, true, 30, "a powerful lich", 10000));
            monstergroups.Add(new mgroupclass("young dragon", 1, 950, 6, 53, 300, 24, 1, 1, 0, 24, 0, 0, false, 11, "a young dragon", 0));

monstergroups.Add(new mgroupclass("single chaos worm", 62, 810, 3, 23, 450, 25, 1, 1, 100, 26, 1, 1, false, 20, "a giant worm", 0));
monstergroups.Add(new mgroupclass("single chaos kempa", 55, 810, 3, 23, 450, 27, 1, 1, 0, 28, 1, 1, false, 2, "a chaotic monstrosity", 1000));
monstergroups.Add(new mgroupclass("single apparition", 56, 910, 4, 43, 750, 29, 1, 1, 0, 29, 1, 1, false, 90, "a chaotic apparition", 1000));
monstergroups.Add(new mgroupclass("pair of trolls", 148, 950, 5, 20, 760, 33, 2, 2, 100, 33, 1, 1, false, 5, "a pair of trolls", 30));
monstergroups.Add(new mgroupclass("group of trolls", 148, 950, 5, 20, 760, 33, 3, 4, 100, 50, 1, 1, false, 5, "a group of trolls", 30));
monstergroups.Add(new mgroupclass("ice beast", 92, 970, 3, 33, 200, 34, 1, 1, 0, 34, 1, 1, true, 25, "a huge icy beast", 0));
monstergroups.Add(new mgroupclass("ice demon", 119, 970, 4, 43, 500, 35, 1, 1, 0, 34, 1, 1, true, 45, "an ice demon", 1000));
monstergroups.Add(new mgroupclass("hunter spiders", 149, 970, 5, 53, 880, 36, 3, 5, 250, 36, 1, 2, false, 55, "hunter spiders", 0));
monstergroups.Add(new mgroupclass("stone golem", 69, 770, 3, 13, 100, 37, 1, 1, 0, 37, 1, 1, false, 5, "a stone golem", 0));
monstergroups.Add(new mgroupclass("pest slimes", 152, 440, 3, 23, 100, 38, 2, 2, 300, 38, 1, 1, false, 45, "some pestilent slimes", 50));
monstergroups.Add(new mgroupclass("vampire", 79, 990, 7, 53, 400, 40, 1, 1, 0, 5, 3, 3, true, 80, "a vampire", 6200));
monstergroups.Add(new mgroupclass("fire drake", 166, 970, 8, 43, 600, 41, 1, 1, 0, 41, 1, 1, false, 25, "a fire drake", 0));
monstergroups.Add(new mgroupclass("fire acolyte", 171, 970, 8, 53, 300, 42, 1, 1, 1000, 41, 1, 1, false, 35, "a fire acolyte", 0));
monstergroups.Add(new mgroupclass("minotaurs", 150, 920, 4, 23, 800, 43, 2, 2, 300, 43, 1, 1, false, 5, "some minotaurs", 250));
monstergroups.Add(new mgroupclass("cute bunny", 154, 400, 2, 23, 100, 44, 1, 1, 0, 44, 0, 0, false, 85, "a cute bunny", 0));
monstergroups.Add(new mgroupclass("overlord", 142, 900, 4, 33, 400, 45, 1, 1, 1000, 43, 2, 2, true, 5, "a minotaur overlord", 2000));
monstergroups.Add(new mgroupclass("mature dragon", 2, 850, 2, 53, 220, 46, 1, 1, 0, 24, 0, 0, false, 8, "a mature dragon", 0));
monstergroups.Add(new mgroupclass("elder dragon", 3, 850, 3, 53, 100, 47, 1, 1, 0, 24, 0, 0, false, 5, "an elder dragon", 0));
monstergroups.Add(new mgroupclass("headless knight", 109, 1000, 5, 53, 0, 48, 1, 1, 1000, 49, 2, 3, true, 25, "a headless knight", 10000));
monstergroups.Add(new mgroupclass("skeletal beasts", 207, 920, 4, 23, 800, 49, 2, 3, 300, 49, 1, 1, false, 5, "some skeletal beasts", 0));
monstergroups.Add(new mgroupclass("baby floaters", 27, 720, 3, 23, 400, 50, 3, 4, 300, 50, 1, 1, false, 65, "some baby floaters", 0));
monstergroups.Add(new mgroupclass("floater", 28, 780, 3, 28, 220, 51, 1, 1, 0, 50, 1, 1, false, 55, "a floater", 600));
monstergroups.Add(new mgroupclass("master floater", 29, 850, 3, 33, 200, 52, 1, 1, 80, 51, 1, 1, false, 45, "a master floater", 1200));
monstergroups.Add(new mgroupclass("ancient floater", 33, 880, 3, 33, 160, 53, 1, 1, 220, 51, 1, 2, true, 35, "an ancient floater", 4200));
monstergroups.Add(new mgroupclass("ember orcs", 192, 980, 7, 36, 700, 58, 3, 4, 100, 59, 1, 1, false, 5, "a band of ember orcs", 100));
monstergroups.Add(new mgroupclass("ember orc giants", 102, 960, 6, 26, 500, 59, 2, 3, 400, 58, 1, 2, false, 2, "a band of ember orc giants", 130));
monstergroups.Add(new mgroupclass("ember orc king", 103, 990, 6, 53, 200, 60, 1, 1, 1000, 59, 2, 2, true, 25, "the ember orc king", 10000));
monstergroups.Add(new mgroupclass("mud corpses", 139, 650, 3, 8, 200, 61, 2, 3, 300, 61, 1, 1, false, 22, "a bunch of mud corpses", 10));
monstergroups.Add(new mgroupclass("ghouls", 21, 650, 3, 8, 200, 63, 2, 2, 300, 63, 1, 1, false, 22, "a bunch of ghouls", 10));
monstergroups.Add(new mgroupclass("wight", 131, 870, 5, 33, 150, 62, 1, 1, 0, 62, 1, 1, true, 90, "a wight", 0));
monstergroups.Add(new mgroupclass("banshee", 137, 870, 5, 33, 150, 64, 1, 1, 0, 64, 1, 1, true, 90, "a banshee", 0));
monstergroups.Add(new mgroupclass("dark wizard", 47, 870, 5, 33, 350, 65, 1, 1, 10000, 49, 1, 1, true, 90, "a dark wizard", 0));
monstergroups.Add(new mgroupclass("pair of ogres", 11, 950, 5, 50, 760, 66, 2, 2, 0, 66, 1, 1, false, 5, "a pair of ogres", 50));
// This call passes one more argument than the others, so it binds to a constructor overload or
// optional parameter that the other entries leave at its default.
monstergroups.Add(new mgroupclass("pair of winged evil", 58, 950, 7, 50, 760, 67, 2, 2, 0, 66, 1, 1, false, 35, "a pair of winged evil creatures", 450, true));
monstergroups.Add(new mgroupclass("crushers", 61, 500, 4, 25, 400, 18, 2, 3, 100, 18, 1, 1, false, 30, "a bunch of crushers", 0));

monstergroups.Add(new mgroupclass("gnomes", 155, 940, 5, 46, 800, 68, 4, 6, 400, 69, 1, 2, false, 25, "a band of gnomes", 40));
monstergroups.Add(new mgroupclass("gnome mages", 156, 910, 6, 50, 700, 69, 2, 3, 1000, 68, 3, 5, false, 28, "a gnome mage party", 160));
monstergroups.Add(new mgroupclass("gnome shaman", 157, 990, 7, 53, 500, 70, 1, 1, 1000, 69, 2, 3, true, 31, "a gnome shaman", 10000));
monstergroups.Add(new mgroupclass("Kratos", 38, 1000, 5, 99, 0, 71, 1, 1, 0, 18, 1, 1, true, 1, "a mystical mountain spirit", 0));
monstergroups.Add(new mgroupclass("Deluon", 194, 0, 1, 43, 0, 57, 1, 1, 1000, 0, 8, 10, true, 10, "an angry evil tree", 10000));
monstergroups.Add(new mgroupclass("Ryld", 167, 940, 3, 53, 20, 54, 1, 1, 1000, 55, 2, 2, true, 5, "an evil knight", 0));
monstergroups.Add(new mgroupclass("mercenaries", 97, 910, 6, 50, 700, 55, 2, 3, 700, 55, 1, 1, false, 28, "a group of mercenaries", 0));
monstergroups.Add(new mgroupclass("mercs and archers", 97, 970, 6, 50, 700, 55, 2, 3, 1000, 7, 2, 5, false, 28, "a group of mercenaries", 0));
monstergroups.Add(new mgroupclass("mercs and conjurers", 97, 980, 6, 50, 700, 55, 2, 3, 1000, 56, 1, 1, false, 28, "a group of mercenaries", 1000));
monstergroups.Add(new mgroupclass("ancient dragon", 5, 850, 5, 53, 300, 72, 1, 1, 0, 24, 0, 0, false, 5, "an ancient dragon", 0));
monstergroups.Add(new mgroupclass("undead dragon", 6, 850, 5, 53, 300, 73, 1, 1, 0, 24, 0, 0, false, 5, "an undead dragon", 0));

// Rebuilt only after every Add above, so each position matches its entry. A group added to
// monstergroups after this loop would have no name here and could never be found by name.
quick_monstergroupnamelookup=new List<string>();
// Copies names in list order; for example, the entry added third lands at index 2 in both lists.
for(int mgI=0;mgI<monstergroups.Count;mgI++) {
    quick_monstergroupnamelookup.Add(monstergroups[mgI].groupname);
}

        }//---------------------------------------


    /// <summary>
    /// Lookup is exact-match and case-sensitive. A null name throws at the Equals call before any
    /// search is made.
    /// </summary>
    public int give_monstergrouptype_index(string monstergroupname) {
        // Redirects "Tzoathl" to "Tzoahl" only when the table holds the latter and lacks the
        // former. If a group literally named "Tzoathl" is ever added, it is matched directly
        // instead.
        if(monstergroupname.Equals("Tzoathl") && quick_monstergroupnamelookup.Contains("Tzoahl") & !quick_monstergroupnamelookup.Contains("Tzoathl")) {
            monstergroupname="Tzoahl";
        }
        // Contains followed by IndexOf scans the list twice. On a hit, IndexOf gives the first
        // matching position; for example, "rats" returns 1 because it was the second group added.
        if(quick_monstergroupnamelookup.Contains(monstergroupname)) {
            return quick_monstergroupnamelookup.IndexOf(monstergroupname);
        }

        // Reached for any name not in the table, including the empty string and names that differ
        // only in letter case.
        Debug.LogError("monster groupname "+monstergroupname+" not in mon_ref data. using mgroup 0");

        // 0 is the first group added, so after the error is logged an unknown name behaves as that
        // group. Callers cannot tell a miss from a real hit on index 0 by the return value alone.
        return 0;
    }//---------------------------------------
}
