/*
 * Holds the party and its player list and works out each player's effective combat and character
 * stats from base values, equipped items, skill proficiencies, feats and the save's difficulty
 * setting. initiate_my_stuff has to run first. It fills three index-aligned class tables, caches
 * the item reference from DM, creates the party, wires it to components on DM and SceneMgr, and
 * gives it the same player list this class uses. calculate_playerstats then reads one player's
 * twelve equipment slots in two passes, with slot 3 handled as the weapon. It scales by strength
 * and dexterity, clamps the results and writes them back onto that player object. The chest/door
 * fields start at sentinel values set during init.
 */
using System.Collections.Generic;
using UnityEngine;

public class Gamedata : MonoBehaviour
{
    //party related
    public Partyclass party_data;



    //player related
    public List<Playerclass> player_data;
    //other references
    ItemReferencer item_ref;
        
    /// <summary>
    /// Must be assigned before initiate_my_stuff, since the save/load difficulty and the skill,
    /// spell, item, map and quest components are all fetched from this object.
    /// </summary>
    public GameObject DM;
    public GameObject SceneMgr;

    //stuff for classchange
    [HideInInspector] public List<string> shortnames_for_playerclasses;
    [HideInInspector] public List<string> names_for_playerclasses;
    [HideInInspector] public List<int> expuplift_for_playerclasses;

    //stuff for other functions
    public string chestordoor_type;
    /// <summary>
    /// Both coordinates start at -1 and the type at "neither" after initiate_my_stuff.
    /// </summary>
    public int chestordoor_posx;
    public int chestordoor_posy;

    /// <summary>
    /// Set to -1 by initiate_my_stuff.
    /// </summary>
    public int lastpltocastunlock;
    

    /// <summary>
    /// Recomputes the derived stats of player pl from scratch. Base values are copied into locals,
    /// then item bonuses are added over the 12 equipment slots. Strength and dexterity scaling
    /// follows, and the results are clamped and stored on the Playerclass. Only slots whose tracker
    /// string equals "filled" are read. Needs item_ref and DM from initiate_my_stuff.
    /// </summary>
    public void calculate_playerstats(int pl)
    {
        Playerclass pli= player_data[pl];
        int etempi = 0;


        // char based stats
        int str = pli.plbaseSTR;
        int dex = pli.plbaseDEX;

        int lifesteal = 0;
        int itemcount;
        Itemclass itemcurrent;

        //getting item stats
        for (itemcount = 0; itemcount < 12; itemcount++)
        {
            if (pli.playerequipmenttracker[itemcount].Equals("filled"))
            {
                itemcurrent= pli.playerequipment[itemcount];
                if (itemcurrent.str_plus != 0)
                {
                    str = str + itemcurrent.str_plus;
                }
                if (itemcurrent.dex_plus != 0)
                {
                    dex = dex + itemcurrent.dex_plus;
                }
                if (itemcurrent.lifesteal_perc != 0)
                {
                    lifesteal = lifesteal + itemcurrent.lifesteal_perc;
                }
            }
        }

        // The floor of 2 applies after item penalties, e.g. base DEX 5 with a -4 item gives 1,
        // which is raised to 2.
        if (dex < 2)
        { dex = 2; }


        if (str < 2)
        { str = 2; }


        pli.plrealSTR = 0 + str;
        pli.plrealDEX = 0 + dex;

        pli.pllifesteal = 0 + lifesteal;



        //combat stats
        int chancecut = 0;
        int chancestun = 0;
        int chancestone = 0;

        int dam_slice_min = 0;
        int dam_slice_max = 0;

        int dam_pierce_min = 0;
        int dam_pierce_max = 0;

        // Unarmed default of 1-20 bludgeoning; the weapon branch replaces all six physical damage
        // values with the weapon's own.
        int dam_bludg_min = 1;
        int dam_bludg_max = 20;

        int temfi;
        // An empty slot 3 means bare hands, so all elemental damage is zeroed because only the
        // weapon supplies it.
        if (!pli.playerequipmenttracker[3].Equals("filled"))
        {
            // no weapon
            pli.pldam_fire_min = 0;
            pli.pldam_fire_max = 0;

            pli.pldam_cold_min = 0;
            pli.pldam_cold_max = 0;
            pli.pldam_cold_slow = 0;

            pli.pldam_elec_min = 0;
            pli.pldam_elec_max = 0;

            pli.pldam_magic_min = 0;
            pli.pldam_magic_max = 0;

            pli.pldam_poison_min = 0;
            pli.pldam_poison_max = 0;

            pli.pldam_drain_min = 0;
            pli.pldam_drain_max = 0;

            temfi = pli.what_is_skill_prof(1, true);
            // Each difficulty level takes 0.05 off the per-point proficiency multipliers. Example:
            // difficulty 1 and skill 10 give min 1 + (int)(10*0.60) = 7 and max 20 +
            // (int)(10*1.15) = 31.
            float handwepskill = (float)DM.GetComponent<SaveLoadScript>().difficulty * 0.05f;

            if (temfi > 0)
            {
                //bludgeoning skill
                dam_bludg_min = dam_bludg_min + (int)((float)temfi * (0.65f -  handwepskill));
                dam_bludg_max = dam_bludg_max + (int)((float)temfi * (1.2f - handwepskill));
            }

            //str bonus bludgeoning
            if (str > 12)
            {
                // Integer maths adds 4% to max damage per STR point above 12, so STR 17 turns 31
                // into 31*120/100 = 37.
                dam_bludg_max = dam_bludg_max * (100 + (str - 12) * 4) / 100;
            }

            // The feat check accepts either letter case; the single | evaluates both Contains
            // calls.
            if (pli.playerfeats.Contains("DYNAMO")|pli.playerfeats.Contains("dynamo"))
            {

                pli.pldam_elec_min = 6;
                pli.pldam_elec_max = 28;
            }
        }
        else
        {
            Itemclass templookup = pli.playerequipment[3];

            chancecut = chancecut + templookup.cut_chance;
            int stunit = templookup.stun_chance;
            int itemstrrequ = templookup.str_req;


            // Only weapons that already have a stun chance get +2 per STR point above the
            // requirement.
            if (str > itemstrrequ & stunit > 0)
            {
                //stun chance extra str boost +2%  per point
                stunit += (str - itemstrrequ) * 2;

            }
            chancestun = chancestun + stunit;



            chancestone = chancestone + templookup.stone_chance;

            dam_slice_min = templookup.dam_slice_min;
            dam_slice_max = templookup.dam_slice_max;
            dam_pierce_min = templookup.dam_pierce_min;
            dam_pierce_max = templookup.dam_pierce_max;
            dam_bludg_min = templookup.dam_bludg_min;
            dam_bludg_max = templookup.dam_bludg_max;

            // Only the maximums scale with STR surplus. Each point over the requirement adds 4%,
            // 2% or 6% to slice, pierce or bludgeoning max, less 0.2 points per difficulty level.
            // Example: difficulty 1, STR 14, requirement 10 and slice max 20 give
            // (int)(20*(100+4*3.8)/100) = 23.
            float lowstch = (float)DM.GetComponent<SaveLoadScript>().difficulty * 0.2f;
            if (str > itemstrrequ)
            {
                //str bonuses for slice, pierce and bludg
                float diffmulti = (100f + (str - itemstrrequ)* (4f-lowstch))/100;
                dam_slice_max = (int)((float)dam_slice_max * diffmulti);
                diffmulti = (100f + (str - itemstrrequ) * (2f-lowstch))/100;
                dam_pierce_max = (int)((float)dam_pierce_max * diffmulti);
                diffmulti = (100f + (str - itemstrrequ) * (6f-lowstch))/100;
                dam_bludg_max = (int)((float)dam_bludg_max * diffmulti);
            }

            pli.pldam_fire_min = templookup.dam_fire_min;
            pli.pldam_fire_max = templookup.dam_fire_max;

            pli.pldam_cold_min = templookup.dam_cold_min;
            pli.pldam_cold_max = templookup.dam_cold_max;
            pli.pldam_cold_slow = templookup.dam_cold_slow;

            pli.pldam_elec_min = templookup.dam_elec_min;
            pli.pldam_elec_max = templookup.dam_elec_max;

            pli.pldam_magic_min = templookup.dam_magic_min;
            pli.pldam_magic_max = templookup.dam_magic_max;

            pli.pldam_poison_min = templookup.dam_poison_min;
            pli.pldam_poison_max = templookup.dam_poison_max;

            pli.pldam_drain_min = templookup.dam_drain_min;
            pli.pldam_drain_max = templookup.dam_drain_max;

            // The feat overwrites the weapon's electric damage instead of adding to it, with a
            // smaller range when the item class is "ranged".
            if (pli.playerfeats.Contains("DYNAMO")|pli.playerfeats.Contains("dynamo"))
            {
                if (templookup.item_class.Equals("ranged"))
                {
                    pli.pldam_elec_min = 2;
                    pli.pldam_elec_max = 7;
                }
                else
                {
                    pli.pldam_elec_min = 6;
                    pli.pldam_elec_max = 14;
                }
                Debug.Log("armed dynamo damage added.");
            }
        }
        // Chances are floored at 0 before being stored, because negative item values can pull them
        // below zero.
        if (chancestun<0)
        {
            chancestun = 0;
        }

        if (chancecut < 0)
        {
            chancecut = 0;
        }

        if (chancestone < 0)
        {
            chancestone = 0;
        }

        pli.plchancecut = 0 + chancecut;
        pli.plchancestun = 0 + chancestun;
        pli.plchancestone = 0 + chancestone;

        pli.pldam_slice_min = 0 + dam_slice_min;
        pli.pldam_slice_max = 0 + dam_slice_max;

        pli.pldam_pierce_min = 0 + dam_pierce_min;
        pli.pldam_pierce_max = 0 + dam_pierce_max;

        pli.pldam_bludg_min = 0 + dam_bludg_min;
        pli.pldam_bludg_max = 0 + dam_bludg_max;

        //char stats
        int crit_chance=(int)(pli.plchancecritbase + (float)dex / 2.5f-3);

        int speed = pli.plbasespeed;
        int evade = pli.plbaseevade;

        int hpmax = pli.plbasehpmax;
        int spmax = pli.plbasespmax;
        int hpregen = pli.plbasehpregen;
        int spregen = pli.plbasespregen;

        int reselec = pli.plbasereselec;
        int resfire = pli.plbaseresfire;
        int rescold = pli.plbaserescold;
        int resmag = pli.plbaseresmagic;
        int respois = pli.plbaserespoison;
        int resdrain = pli.plbaseresdrain;
        int resstone = pli.plbaseresstone;
        int resccrit = pli.plbaserescrit;
        int ressleep = pli.plbaseressleep;
        int resparal = pli.plbaseresparal;

        int tohit = pli.plbasetohit;

        int hp_perkill = 0;
        int sp_perkill = 0;
        int speed_perkill = 0;

        int AC_slice = pli.plbaseAC_slice;
        int AC_pierce = pli.plbaseAC_pierce;
        int AC_bludg = pli.plbaseAC_bludg;

        int undead_boost= pli.plbaseundead_boost;

        // inherent spell prof bonus
        int inherentbonus = (int)(0.6f * pli.what_is_skill_prof(15, true));
        

        // Each resistance is base plus (stat - 8) times a factor, so STR or DEX 8 is neutral and
        // lower values reduce it. Example: base fire 0, DEX 14 and no bonus give (int)(6*1.3) = 7.
        reselec = (int)(reselec + (dex -8) * 0.7f + inherentbonus);
        resfire = (int)(resfire + (dex-8) * 1.3f + inherentbonus);
        rescold = (int)(rescold + (str - 8) * 1.3f + inherentbonus);
        resmag = (int)(resmag + (dex - 8) * 1.3f);
        respois = (int)(respois + (str - 8) * 1.5f + inherentbonus);
        resdrain = (int)(resdrain + (str - 8) * 1.0f);
        resstone = (int)(resstone + (dex - 8) * 1.5f);
        resccrit = (int)(resccrit + (dex - 8) * 2.0f);
        ressleep = (int)(ressleep + (str - 8) * 1.0f);
        resparal = (int)(resparal + (dex - 8) * 1.66f);

        Itemclass theitem;
        // Second pass over the slots adds everything else items give and applies STR-based relief
        // from armour penalties; values are summed unless noted.
        for (itemcount = 0; itemcount < 12; itemcount++)
        {
            if (pli.playerequipmenttracker[itemcount].Equals("filled"))
            {
                theitem= pli.playerequipment[itemcount];
                //item stats
                etempi = theitem.speed_plus;
                if (etempi != 0)
                {
                    //0%= 100 speed
                    speed = speed + etempi;
                }
                etempi = theitem.hp_boost;
                if (etempi != 0)
                {
                    // Percentage boosts compound per item: 100 HP with two +10% items becomes 110
                    // and then 121.
                    hpmax = hpmax * (100 + etempi) / 100;
                }

                etempi = theitem.sp_boost;
                if (etempi != 0)
                {
                    spmax = spmax * (100 + etempi) / 100;
                }

                etempi = theitem.hp_regboost;
                if (etempi != 0)
                {
                    // Regen is kept scaled by 100, so an item value of 2 adds 200; the total is
                    // floored at 100 after the loop.
                    hpregen = hpregen + (100 * etempi);
                }

                etempi = theitem.sp_regboost;
                if (etempi != 0)
                {
                    spregen = spregen + (100 * etempi);
                }

                etempi = theitem.res_elec;
                if (etempi != 0)
                {
                    //100-((100-lr)*(100-res)/100)
                    reselec = 100 - ((100 - reselec) * (100 - etempi) / 100);
                }

                etempi = theitem.res_fire;
                if (etempi != 0)
                {
                    resfire = 100 - ((100 - resfire) * (100 - etempi) / 100);
                }

                etempi = theitem.res_cold;
                if (etempi != 0)
                {
                    rescold = 100 - ((100 - rescold) * (100 - etempi) / 100);
                }

                etempi = theitem.res_magic;
                if (etempi != 0)
                {
                    resmag = 100 - ((100 - resmag) * (100 - etempi) / 100);
                }

                etempi = theitem.res_poison;
                if (etempi != 0)
                {
                    respois = 100 - ((100 - respois) * (100 - etempi) / 100);
                }

                etempi = theitem.res_drain;
                if (etempi != 0)
                {
                    resdrain = 100 - ((100 - resdrain) * (100 - etempi) / 100);
                }

                etempi = theitem.res_stone;
                if (etempi != 0)
                {
                    resstone = 100 - ((100 - resstone) * (100 - etempi) / 100);
                }

                etempi = theitem.res_crit;
                if (etempi != 0)
                {
                    resccrit = 100 - ((100 - resccrit) * (100 - etempi) / 100);
                }

                etempi = theitem.res_sleep;
                if (etempi != 0)
                {
                    ressleep = 100 - ((100 - ressleep) * (100 - etempi) / 100);
                }

                etempi = theitem.res_paral;
                if (etempi != 0)
                {
                    resparal = 100 - ((100 - resparal) * (100 - etempi) / 100);
                }

                etempi = theitem.crit_chance;
                if (etempi != 0)
                {
                    crit_chance = crit_chance + etempi;
                }

                etempi = theitem.hit_boost;
                if (etempi != 0)
                {
                    tohit = tohit + etempi;
                }
                undead_boost = undead_boost + theitem.undead_boost;
                
                // For the weapon slot, the item class string is looked up by position in the skill
                // reference's name list, and that skill's proficiency is added to hit.
                if (itemcount==3)
                {
                    //weapon skill specific to weapon type
                    int skillp_iggy = DM.GetComponent<SkillReferencer>().quick_skillnamelookup.IndexOf(theitem.item_class);
                    tohit = tohit + pli.what_is_skill_prof(skillp_iggy,true);

                }
                etempi = theitem.hp_perkill;
                if (etempi != 0)
                {
                    hp_perkill = hp_perkill + etempi;
                }
                etempi = theitem.sp_perkill;
                if (etempi != 0)
                {
                    sp_perkill = sp_perkill + etempi;
                }
                etempi = theitem.speed_perkill;
                if (etempi != 0)
                {
                    speed_perkill = speed_perkill + etempi;
                }

                etempi = theitem.AC_slice;
                if (etempi != 0)
                {
                    AC_slice = AC_slice + etempi;
                }
                etempi = theitem.AC_pierce;
                if (etempi != 0)
                {
                    AC_pierce = AC_pierce + etempi;
                }
                etempi = theitem.AC_bludg;
                if (etempi != 0)
                {
                    AC_bludg = AC_bludg + etempi;
                }

                //str bonuses for negative speed and evade from armor
                int es = 0;
                int itemstrrequ = theitem.str_req;
                if (itemstrrequ > 1)
                {
                    // es is the STR surplus over the item requirement in percent, limited to
                    // 0-100, and cuts negative evade and speed malus proportionally. Example: STR
                    // 15 with requirement 10 gives 15*100/10 - 100 = 50, halving the penalty, and
                    // STR 20 removes it. A requirement of 0 or 1 leaves es at 0 and avoids the
                    // division.
                    es = Mathf.Min(100,Mathf.Max(0,str * 100 / itemstrrequ - 100));
                }

                etempi = theitem.evade_plus;
                if (etempi > 0)
                {
                    //evade boost
                    evade += etempi;
                }
                else if (etempi < 0)
                {
                    //check if itemtype has "vitality" trait, meaning it doesnt suffer str penalties
                    bool noevademinus = false;
                    // A special boost containing "evade@-" on the item's type exempts that item
                    // from the evade penalty entirely.
                    for (int faei = 0; faei < item_ref.itemtypes[theitem.item_ID].special_boosts.Count; faei++)
                    {
                        if (item_ref.itemtypes[theitem.item_ID].special_boosts[faei].Contains("evade@-"))
                        {
                            noevademinus = true;
                        }
                    }

                    if (!noevademinus)
                    {
                        // Example: evade_plus -10 with es 50 subtracts 5.
                        evade += etempi * (100 - es) / 100;
                    }
                }

                etempi = theitem.speed_malus;
                if (etempi > 0)
                {
                    //check if itemtype has "vitality" trait, meaning it doesnt suffer str penalties
                    bool nospeedminus = false;
                    // The same exemption check as for evade, keyed on "speed@-".
                    for (int faei = 0; faei < item_ref.itemtypes[theitem.item_ID].special_boosts.Count; faei++)
                    {
                        if (item_ref.itemtypes[theitem.item_ID].special_boosts[faei].Contains("speed@-"))
                        {
                            nospeedminus = true;
                        }
                    }
                    if (!nospeedminus)
                    {
                        //speed malus from armor
                        speed = speed - etempi * (100 - es) / 100;
                    }
                }
            }
            else
            {
                // An empty slot 3 adds skill 1 at 150% to hit, the same skill that raises unarmed
                // damage above.
                if (itemcount == 3)
                {
                    //bare hands skill
                    tohit = tohit + (int)(1.5f*pli.what_is_skill_prof(1,true));
                }
            }

        }

        if (crit_chance < 0)
        {
            crit_chance = 0;
        }
        pli.plchancecritreal=0+crit_chance;


        //items done, calculate char stats+itemstats
        AC_slice = (int)(AC_slice+(dex-8f)*0.67f);
        AC_pierce = (int)(AC_pierce + (dex - 8f) * 0.34f);
        AC_bludg = (int)(AC_bludg + (dex - 8f) * 1.0f);

        speed = (int)(speed+(dex-10f)*0.4f);
        evade = (int)(evade + (dex - 10f) * 2.0f);
        tohit = (int)(tohit+(dex-9f)*2.2f);

        // Speed is floored at 5, which also keeps the attack-time divisions below from dividing by
        // zero.
        if (speed < 5)
        {
            speed = 5;
        }

        if (evade < 5)
        {
            evade = 5;
        }

        //stat boosts

        if (hpmax < 2)
        {
            hpmax = 2;
        }
        if (spmax < 0)
        {
            spmax = 0;
        }
        if (hpregen < 100)
        {
            hpregen = 100;
        }
        if (spregen < 0)
        {
            spregen = 0;
        }

        if (tohit < 5)
        {
            tohit = 5;
        }

        pli.plrealspeed = 0 + speed;
        pli.plrealevade = 0 + evade;

        pli.plhpmax = 0 + hpmax;
        pli.plspmax = 0 + spmax;
        pli.plhpregen = 0 + hpregen;
        pli.plspregen = 0 + spregen;

        // Resistances are capped at 100 on storage but not floored, so low stats can leave them
        // negative.
        pli.plrealreselec = Mathf.Min(100, 0 + reselec);
        pli.plrealresfire = Mathf.Min(100,0 + resfire);
        pli.plrealrescold = Mathf.Min(100, 0 + rescold);
        pli.plrealresmagic = Mathf.Min(100, 0 + resmag);
        pli.plrealrespoison = Mathf.Min(100, 0 + respois);
        pli.plrealresdrain = Mathf.Min(100, 0 + resdrain);
        pli.plrealresstone = Mathf.Min(100, 0 + resstone);
        pli.plrealrescrit = Mathf.Min(100, 0 + resccrit);
        pli.plrealressleep = Mathf.Min(100, 0 + ressleep);
        pli.plrealresparal = Mathf.Min(100, 0 + resparal);

        pli.plrealtohit = 0 + tohit;

        pli.plhpperkill = 0 + hp_perkill;
        pli.plspperkill = 0 + sp_perkill;
        pli.plspeedperkill = 0 + speed_perkill;

        pli.plAC_slice = 0 + AC_slice;
        pli.plAC_pierce = 0 + AC_pierce;
        pli.plAC_bludg = 0 + AC_bludg;

        pli.plrealundead_boost = 0 + undead_boost;

        //if stats change cap hp to max
        if (pli.plhp>hpmax)
        {
            pli.plhp = 0 + hpmax;
        }
        if (pli.plsp>spmax)
        {
            pli.plsp = 0 + spmax;
        }

        // calculate attacktime 10000 / speed IN SECONDS - 1000/(speed/100)
        int timeforanattack=0;
        if (!pli.playerequipmenttracker[3].Equals("filled"))
        {
            // Unarmed attack time is 10000/speed, e.g. speed 100 gives 100. With a weapon, its
            // basespeed is scaled by 100/speed, e.g. basespeed 120 at speed 80 gives 150. Higher
            // speed gives a smaller value.
            timeforanattack = 10000 / speed;
            pli.plattackspeed = 0 + timeforanattack;
        }
        else
        {
            // using item speed difference
            Itemclass tempitem = pli.playerequipment[3];
            timeforanattack = tempitem.basespeed;
            //calculate with current speed
            timeforanattack = timeforanattack * 100 / speed;

            pli.plattackspeed = 0 + timeforanattack;
        }
        

        //attack range

        int weaponrange = 1;
        if (!pli.playerequipmenttracker[3].Equals("filled"))
        {
            //bare-hands
        }
        else
        {
            //weapon equpiped
            Itemclass tempitem = pli.playerequipment[3];
            // A weapon range below 1 is raised to 1; bare hands keep the default of 1.
            weaponrange = tempitem.range;
            if (weaponrange < 1)
            {
                weaponrange = 1;
            }

        }

        pli.plattackrange = 0 + weaponrange;



}



    /// <summary>
    /// Builds 22 class names and their two-letter codes in matching order, in blocks of 9, 11 and
    /// 2. initiate_classexprates uses the same order and block sizes.
    /// </summary>
    void initiate_classnames()
    {
        shortnames_for_playerclasses = new List<string>();
        names_for_playerclasses = new List<string>();

        names_for_playerclasses.Add("fighter");
        names_for_playerclasses.Add("barbarian");
        names_for_playerclasses.Add("ranger");
        names_for_playerclasses.Add("archer");
        names_for_playerclasses.Add("rogue");
        names_for_playerclasses.Add("monk");
        names_for_playerclasses.Add("cleric");
        names_for_playerclasses.Add("mage");
        names_for_playerclasses.Add("druid");

        names_for_playerclasses.Add("warrior");
        names_for_playerclasses.Add("knight");
        names_for_playerclasses.Add("samurai");
        names_for_playerclasses.Add("berserker");
        names_for_playerclasses.Add("marksman");
        names_for_playerclasses.Add("assassin");
        names_for_playerclasses.Add("priest");
        names_for_playerclasses.Add("exorcist");
        names_for_playerclasses.Add("geomancer");
        names_for_playerclasses.Add("wizard");
        names_for_playerclasses.Add("warlock");

        names_for_playerclasses.Add("avatar");
        names_for_playerclasses.Add("archmage");

        shortnames_for_playerclasses.Add("fi");
        shortnames_for_playerclasses.Add("ba");
        shortnames_for_playerclasses.Add("ra");
        shortnames_for_playerclasses.Add("ar");
        shortnames_for_playerclasses.Add("ro");
        shortnames_for_playerclasses.Add("mo");
        shortnames_for_playerclasses.Add("cl");
        shortnames_for_playerclasses.Add("ma");
        shortnames_for_playerclasses.Add("dr");

        shortnames_for_playerclasses.Add("wa");
        shortnames_for_playerclasses.Add("kn");
        shortnames_for_playerclasses.Add("sa");
        shortnames_for_playerclasses.Add("be");
        shortnames_for_playerclasses.Add("mm");
        shortnames_for_playerclasses.Add("as");
        shortnames_for_playerclasses.Add("pr");
        shortnames_for_playerclasses.Add("ex");
        shortnames_for_playerclasses.Add("ge");
        shortnames_for_playerclasses.Add("wi");
        shortnames_for_playerclasses.Add("wl");

        shortnames_for_playerclasses.Add("av");
        shortnames_for_playerclasses.Add("am");

    }

    void initiate_classexprates()
    {
        // One value per class, aligned by index with names_for_playerclasses; e.g. index 7, mage,
        // holds 118.
        expuplift_for_playerclasses = new List<int>();

        expuplift_for_playerclasses.Add(115);
        expuplift_for_playerclasses.Add(114);
        expuplift_for_playerclasses.Add(116);
        expuplift_for_playerclasses.Add(115);
        expuplift_for_playerclasses.Add(116);
        expuplift_for_playerclasses.Add(116);
        expuplift_for_playerclasses.Add(117);
        expuplift_for_playerclasses.Add(118);
        expuplift_for_playerclasses.Add(117);

        expuplift_for_playerclasses.Add(116);
        expuplift_for_playerclasses.Add(118);
        expuplift_for_playerclasses.Add(118);
        expuplift_for_playerclasses.Add(116);
        expuplift_for_playerclasses.Add(117);
        expuplift_for_playerclasses.Add(118);
        expuplift_for_playerclasses.Add(119);
        expuplift_for_playerclasses.Add(119);
        expuplift_for_playerclasses.Add(118);
        expuplift_for_playerclasses.Add(120);
        expuplift_for_playerclasses.Add(120);

        expuplift_for_playerclasses.Add(120);
        expuplift_for_playerclasses.Add(122);

    }

    /// <summary>
    /// Must run before calculate_playerstats, which uses item_ref and DM. The party is wired to its
    /// components and given its defaults first. Six fresh players then go into the shared list, and
    /// daily skills are reset only once those players are present.
    /// </summary>
    public void initiate_my_stuff()
    {
        initiate_classnames();
        initiate_classexprates();

        item_ref = DM.GetComponent<ItemReferencer>();

        party_data = new Partyclass();
        player_data = new List<Playerclass>();

        party_data.DM = DM;
        // This is the same list object, not a copy, so the players added below are visible through
        // party_data.players.
        party_data.players = player_data;
        party_data.skill_ref = DM.GetComponent<SkillReferencer>();
        party_data.spell_ref = DM.GetComponent<SpellReferencer>();
        party_data.map_ref= DM.GetComponent<MapData>();
        party_data.Popup_Mgr = SceneMgr.GetComponent<PopupManager>();
        party_data.quest_ref= DM.GetComponent<QuestReferencer>();

        party_data.set_party_defaults();

        for (int i = 0; i < 6; i++)
        {
            Playerclass temp = new Playerclass();
            temp.initiate_playerstuff();
            player_data.Add(temp);
        }

        party_data.resetalldailyskills();

        //unlock buttons after chest destruction
        lastpltocastunlock = -1;
        chestordoor_type = "neither";
        chestordoor_posx = -1;
        chestordoor_posy = -1;
    }

    /// <summary>
    /// No setup happens here; initiate_my_stuff has to be called explicitly.
    /// </summary>
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
