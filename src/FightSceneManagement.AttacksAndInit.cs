/*
 * Runs a player's weapon attack on a monster and prepares each fight: it sizes the arena and
 * camera, spawns monster groups, resets per-fight state and wires up helper objects. pl_attacks
 * charges the attacker's timer, rolls a hit against a difficulty-scaled evade and applies damage
 * through calculator. It then either calls fightturn directly or sets the shared waiting_on_timer,
 * waiting_timertrigger and waiting_for_what fields, which Update checks every frame to start the
 * next step. initiate_my_stuff must run first, because it fills the referencers and creates
 * calculator, visualiser and the other helpers. determine_right_arena_and_camera sets arenasize_x,
 * arenasize_y and pixelspertile, which monster placement and text sizing then read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SpriteTile;

public partial class FightSceneManagement : ManagersThatResizeStuff
{
    // this class does the arena-display, and the 'turn' thingy

    public void pl_attacks(int pl, int mid, int lineofsightfactor, bool multiattack, bool add_timer_primary_execution)
    {
        bool adder = true;       // just so 'add_sound' looks nicer

        // Finds the player's selected weapon action by name and fetches its data record. Its
        // time_plus, acc_plus and actionverbs values drive the cost, accuracy and message below.
        string waction_name = players[pl].platwillaction_name;
        int chosenaction = waction_ref.index_of_weaponaction(waction_name);
        WeaponactionsReferencer.Weaponactionclass chosenwaction = waction_ref.weaponactions_data[chosenaction];

        // if pl gets a speed boost via a fightspell, then the waction's importance is less compared to pl gaining more if it.
        int moresped = players[pl].plrealspeed + calculator.calc_speedimpact_from_fightspells_only(pl);
        // Scales the base attack speed by the action's percentage modifier. Example: plattackspeed
        // 50 and time_plus 20 give 50 * 120 / 100 = 60.
        int timeittakes = players[pl].plattackspeed * (chosenwaction.time_plus + 100) / 100;
        // A fightspell speed bonus shrinks the cost in proportion. Example: plrealspeed 10 and a
        // bonus of 2 give moresped 12, so 60 * 10 / 12 = 50.
        timeittakes = timeittakes * players[pl].plrealspeed / moresped;

        // Only this clamped copy is added to the timer. A cost below 15 is logged and raised to
        // 15, so a charged attack always costs at least 15 timer units.
        int timeittakes_waction_primary_only = 0 + timeittakes;
        if (timeittakes_waction_primary_only < 15)
        {
            Debug.LogWarning("warning, had to reset timeittakes to 15 as it was " + timeittakes_waction_primary_only + " on waction impact of " + chosenwaction.time_plus);
            timeittakes_waction_primary_only = 15;
        }


        string upd_text;
        // When this is false the attack costs no time and skips the sounds and the weapon-use and
        // skill-use records further down.
        if (add_timer_primary_execution)
        {
            calculator.fight_playerdata[pl].playertimer = calculator.fight_playerdata[pl].playertimer + timeittakes_waction_primary_only;

            //DO NOT ADD A SOUND HERE - WILL GET OVERRULED IN FIRST MULTIATTACK STEP!!

            if (multiattack)
            {
                // so only for follow-up executions
                upd_text = players[pl].playername + " " + chosenwaction.actionverbs;
                // Under multiattack the per-hit result lines below are not shown, so the actor and
                // verb are announced once here.
                show_message_short_retainer(upd_text);
            }
        }

        // Stored before the hit roll, so the target is remembered even when the attack misses.
        calculator.fight_playerdata[pl].last_monster_target = 0 + mid;

        // calc accuracy
        int acc = Mathf.Max(20, players[pl].plrealtohit + chosenwaction.acc_plus + calculator.calc_accuracyboost_for_player(pl) - lineofsightfactor);

        int evade = calculator.calc_real_monsterevade_after_fightspells(mid);

        // Difficulty scales evade in tenths, with an extra step above 5. Difficulty 3 gives factor
        // 9 (evade x0.9). Difficulty 7 gives 13 + 3 = 16 (evade x1.6).
        int factor = 6 + difficulty;
        if (difficulty > 5) { factor += difficulty - 4; }

        evade = evade * factor / 10;

        // flanking  getting extra evade for the acc calc.

        int adjacent_to_mon = calculator.playersnexttomonster(mid);
        // Flanking lowers evade. Skill 23 adds its proficiency once for each adjacent player
        // beyond the first. Example: proficiency 3 with 3 adjacent players adds 6.
        int evadereductionfordo = calculator.calc_flankimpact(adjacent_to_mon);

        if (adjacent_to_mon > 0)
        {
            int playerskill = players[pl].what_is_skill_prof(23, true);
            int plus_accuracy = playerskill * (adjacent_to_mon - 1);
            evadereductionfordo += plus_accuracy;
            if (playerskill > 0)
            {
                calculator.record_skilluse_and_record_potential_gain(pl, 23);
            }
        }
        // The floor of 1 applies only when there is a reduction. Otherwise evade can still be 0
        // here, and the guard before the chance formula handles that case.
        if (evadereductionfordo > 0)
        {
            evade = Mathf.Max(1, evade - evadereductionfordo);
        }

        // Working copy of the verb, so the skill cases below can extend or replace it without
        // changing the weapon action's own text.
        string actverbadder = chosenwaction.actionverbs + string.Empty;

        // special case for 'Kick' skill 26: bash, 27: knockback , and 18 is Turn Undead
        if (targettingtype.Equals("skill") & add_timer_primary_execution == adder)
        {
            calculator.record_skilluse_and_record_potential_gain(pl, targettingnumber);
            if (targettingnumber == 26 | targettingnumber == 27)
            {
                actverbadder += " and bashes";
            }
            else if (targettingnumber == 18)
            {
                actverbadder = "exorcises";
            }
        }

        // Manhattan distance in tiles between attacker and target, for example (2,3) to (6,4)
        // gives 4 + 1 = 5.
        int dist = Mathf.Abs(calculator.all_monsters[mid].posx - calculator.fight_playerdata[pl].posx) + Mathf.Abs(calculator.all_monsters[mid].posy - calculator.fight_playerdata[pl].posy);
        int deducting;
        // Long shots lose accuracy by their share of attackrange above 20%. Example: dist 5 and
        // attackrange 10 give 50%, so the penalty is -30. At difficulty 3 it is scaled by 100/100
        // and stays -30. Accuracy still never drops below 20.
        if (dist > 3 && (dist * 100 / attackrange) > 20)
        {
            deducting = -((dist * 100 / attackrange) - 20);
            deducting = deducting * (85 + difficulty * 5) / 100;

            acc = Mathf.Max(20, acc + deducting);
        }

        // stunnedfactor is for attacking
        int stunnedfactor = 1;
        // A stunned monster doubles the accuracy term in the hit formula.
        if (calculator.all_monsters[mid].stunticker > 0) { stunnedfactor = 2; }

        if (evade == 0) { evade++; }  // just to avoid div by/0 problems

        // generic formula: acc 100, evade 1  >>  gives 99% success.  acc 1, evade 100 gives 1% success!
        int success_chance = Mathf.Max(1, Mathf.Min((int)((acc * stunnedfactor * 1000 / evade) * 0.52f - (evade * 0.2f)), 999));

        string upd_text_adder = string.Empty;
        // Random.Range with ints excludes the upper bound, so the roll is 0..999 and hits when it
        // is below success_chance.
        int willithit = Random.Range(0, 1000);
        bool was_projtile_send = false;
        // Any target that is not adjacent gets an arrow projectile. The flag makes the hit
        // branches wait before advancing the turn, so the arrow is seen landing.
        if (dist > 1)
        {
            visualiser.send_projectile(calculator.fight_playerdata[pl].posx, calculator.fight_playerdata[pl].posy, calculator.all_monsters[mid].posx, calculator.all_monsters[mid].posy, "arrow", 0.15f, true);
            was_projtile_send = true;
        }


        if (willithit < success_chance)
        {
            // Weapon use and possible skill gain are counted only once per charged attack.
            if (add_timer_primary_execution) { calculator.record_weaponuse_and_potential_skillgain(pl); }
            outcome_playerattack_on_monster impact_outcomes = calculator.calc_weapondamagetomon(pl, mid, targettingtype, targettingnumber, targettinglevel);

            players[pl].record_damage_dealt(impact_outcomes.damage);

            // Attribution changes only when real damage lands, so a zero-damage hit keeps the
            // previous player as the last one to hurt the monster.
            if (impact_outcomes.damage > 0) { calculator.all_monsters[mid].last_player_to_hurt_him = pl; }

            // The calculator applies the damage and decides whether the monster dies. This
            // decision picks between the survive branch and the kill branch below.
            bool kill_mon = calculator.monster_takes_damage_kill_advised(mid, impact_outcomes.damage);

            upd_text_adder = players[pl].playername + " " + actverbadder + " " + calculator.all_monsters[mid].mc.sentencename;
            upd_text_adder += " for " + impact_outcomes.damage + " points of damage";

            if (impact_outcomes.lifestealresult > 0)
            {
                heal_playerhp_and_show_healtext(pl, impact_outcomes.lifestealresult);
                upd_text_adder += ", stealing " + impact_outcomes.lifestealresult + " health";
            }
            //adding to upd_text
            show_hpimpact(impact_outcomes.damage, "damage", calculator.all_monsters[mid].posx, calculator.all_monsters[mid].posy);

            calculator.record_plactivity_physicalattack_hit(pl, impact_outcomes.damage);

            if (!kill_mon)
            {
                // mon_refocusonattacker works as a percentage: a value of 30 makes the monster
                // switch its preferred target to this player about 30% of the time.
                if (calculator.all_monsters[mid].mc.mon_refocusonattacker > UnityEngine.Random.Range(0, 100)) { calculator.all_monsters[mid].preferredtarget = 0 + pl; }

                if (impact_outcomes.coldhit) { upd_text_adder = upd_text_adder + ", freezing " + calculator.all_monsters[mid].mc.thirdpersonname; }
                if (impact_outcomes.poisonhit) { upd_text_adder = upd_text_adder + ", poisoning " + calculator.all_monsters[mid].mc.thirdpersonname; }
                // stunhit uses the text "none" to mean no stun. Any other value is inserted into
                // the message as the verb.
                if (!impact_outcomes.stunhit.Equals("none")) { upd_text_adder = upd_text_adder + ", " + impact_outcomes.stunhit + " " + calculator.all_monsters[mid].mc.thirdpersonname; }
                if (impact_outcomes.crithit) { upd_text_adder = upd_text_adder + ", critically hitting " + calculator.all_monsters[mid].mc.thirdpersonname; }

                upd_text_adder = upd_text_adder + ".";
                if (!multiattack) { show_message_short_retainer(upd_text_adder); }

                if (add_timer_primary_execution)
                {
                    // Hit sounds play only on the primary execution. The sound is chosen by
                    // attackrange, not by distance, so a ranged weapon uses the bow sound even at
                    // point blank.
                    if (attackrange > 1) { Music_mgr.play_fight_sound("bowhit"); } else { Music_mgr.play_physical_hit_sound(); }
                }
                // Only a single attack advances the fight here. Under multiattack the method
                // returns without calling fightturn.
                if (!multiattack)
                {
                    if (!was_projtile_send)
                    {
                        fightturn();
                    }
                    else
                    {
                        // Delay before fightturn shrinks as fightspeedstep grows, for example step
                        // 5 gives 0.16 - 0.05 = 0.11 seconds. Update then dispatches on
                        // "fightturn" after that time.
                        float waittime = 0.16f - (0.01f * fightspeedstep);
                        waiting_on_timer = true;
                        waiting_timertrigger = Time.time + waittime;
                        waiting_for_what = "fightturn";
                        waiting_for_actor_ID = -1;
                    }
                }
            }
            else
            {
                string crit_add = "";
                if (impact_outcomes.crithit) { crit_add = "critically hitting and "; }

                // The kill text adds no trailing full stop, unlike the survive branch.
                upd_text_adder = upd_text_adder + ", " + crit_add + "killing " + calculator.all_monsters[mid].mc.thirdpersonname + "!";
                if (!multiattack)
                {
                    show_message_short_retainer(upd_text_adder);
                }

                // killbonus
                calculator.process_killbonus_if_any(pl);

                if (add_timer_primary_execution)
                {
                    if (attackrange > 1) { Music_mgr.play_fight_sound("bowhit"); } else { Music_mgr.play_physical_hit_sound(); }
                }
                if (!multiattack)
                {
                    // The fight goes on only if any active monsters remain. Otherwise victory is
                    // declared and the method returns at once.
                    if (calculator.active_monsters_and_their_ID.Count > 0)
                    {
                        if (!was_projtile_send)
                        {
                            fightturn();
                        }
                        else
                        {
                            float waittime = 0.17f - (0.01f * fightspeedstep);
                            waiting_on_timer = true;
                            waiting_timertrigger = Time.time + waittime;
                            waiting_for_what = "fightturn";
                            waiting_for_actor_ID = -1;
                        }
                    }
                    else
                    {
                        // victory
                        fightoutcome = "victory";
                        declare_victory();
                        return;
                    }
                }
            }
        }
        else
        {
            // got here, so no hit made
            show_miss(calculator.all_monsters[mid].posx, calculator.all_monsters[mid].posy);
            // A miss calls fightturn right away even when an arrow was sent. Only the hit branches
            // wait for the projectile.
            calculator.record_plactivity_physicalattack_miss(pl);
            if (add_timer_primary_execution)
            {
                if (attackrange > 1) { Music_mgr.play_fight_sound("bow"); } else { Music_mgr.play_miss_sound(); }
            }
            if (!multiattack)
            {
                fightturn();
            }
        }
    }

    /// <summary>
    /// Result record filled by calc_weapondamagetomon. The constructor sets a neutral no-effect
    /// outcome.
    /// </summary>
    public class outcome_playerattack_on_monster
    {
        public int damage;
        public bool crithit;
        public string stunhit;
        public bool coldhit;
        public bool poisonhit;
        public bool bleedhit;
        public int lifestealresult;

        public outcome_playerattack_on_monster()
        {
            damage = 0;
            crithit = false;
            // "none" is the value the attack message checks for, so any other string counts as a
            // stun effect.
            stunhit = "none";
            coldhit = false;
            poisonhit = false;
            bleedhit = false;
            lifestealresult = 0;
        }
    }

    /// <summary>
    /// Holds what a click on an arena tile should do. The constructor sets only active, and the
    /// other fields keep their defaults until assigned.
    /// </summary>
    public class TileClickReaction
    {
        // only use is within clicking the battlearena.
        public bool active;
        public string targettype;
        public int targetid;
        public string reaction;  // this is always based on the active actor's position
        public int factor;
        public int tilelayer_I_am_visible_in;

        public TileClickReaction(bool isactive)
        {
            active = isactive;
        }
    }

    /// <summary>
    /// Resizes the three overlay panels only once. initiate_my_stuff clears
    /// overlaypanelspanelsized, so the resize can happen again after that.
    /// </summary>
    void check_overlaypanels_size()
    {
        if (!overlaypanelspanelsized)
        {
            overlaypanelspanelsized = true;
            makeRectfit32(FightIntroPanel, 6);
            makeRectfit32(FightResultsGraphicsPanel, 6);
            makeRectfit32(AutoTacticsGraphicsPanel, 6);
        }
    }

    /// <summary>
    /// Rebuilds the monster lists from scratch, so it must run after arenasize_x and arenasize_y
    /// are set, because start positions depend on them.
    /// </summary>
    void consolidate_mgroups_and_roll_monsters()
    {
        // this is an adder script to adddd multiple groups to a battle.
        // inputlists: encounter_monstergroupIDs
        //output: given all_monsters arrayand available spots.
        calculator.all_monsters = new List<fightmonsterclass>();
        calculator.active_monsters_and_their_ID = new List<int>();

        bossmonstersspawned = 0;

        for (int i = 0; i < encounter_monstergroupIDs.Count; i++)
        {
            mgroupclass mgc = mon_ref.monstergroups[encounter_monstergroupIDs[i]];
            // Main and support counts are rolled separately within each group's min..max, weighted
            // by difficulty.
            int motty_main = calculator.roll_result_tilted_by_difficulty(mgc.main_mon_count_min, mgc.main_mon_count_max);
            int motty_addon = calculator.roll_result_tilted_by_difficulty(mgc.support_mon_count_min, mgc.support_mon_count_max);

            // Int Random.Range excludes the upper bound, so x is arenasize_x-3..arenasize_x.
            // Example: arena 20 gives 17..20. The value y ranges up to ±5 around the middle row.
            int startx = arenasize_x - 1 + Random.Range(-1, 2) + Random.Range(-1, 1);
            int starty = (arenasize_y / 2 + Random.Range(-2, 3) + Random.Range(-2, 3) + Random.Range(-1, 2));

            // Large groups (more than 6 monsters) are pulled one column in and kept at least 3
            // rows and at least 2 from the bottom edge.
            if (motty_main + motty_addon > 6)
            {
                startx = Mathf.Min(startx, arenasize_x - 2);
                starty = Mathf.Max(starty, 3);
                starty = Mathf.Min(starty, arenasize_y - 2);
            }

            // The start column is always at least 1.
            startx = Mathf.Max(1, startx);

            for (int b = 0; b < motty_main; b++)
            {
                // Each monster in a group gets the same start point and group size, so add_monster
                // decides the exact tile.
                add_monster(mgc.main_mon_id, mgc.is_main_mon_a_BOSS, startx, starty, motty_main, false, false);
            }

            // Support monsters appear with a chance in thousandths, for example 250 means 25%, and
            // either all or none of them are added.
            if (mgc.chance_for_supportmonsters > UnityEngine.Random.Range(0, 1000))
            {
                for (int b = 0; b < motty_addon; b++)
                {
                    add_monster(mgc.support_mon_id, false, startx, starty, motty_addon, false, false);
                }
            }
        }
    }
    void clear_fightlabels_and_Btns()
    {
        clear_fightspelllabels();
    }


    void clear_fightvariables()
    {
        // Resets all per-fight state before a new fight. read_fightoptions runs after the input
        // flags are cleared.
        calculator.init_statsvariables();
        calculator.init_spellskillgainsvariables();

        still_in_fightintromode_when_showing_autotactics = false;
        fightintroautochoice = "same as";

        start_autochoices = new List<bool> { };
        // Records the auto-play setting of six players at fight start, so players must hold at
        // least six entries.
        for (int i = 0; i < 6; i++) { start_autochoices.Add(players[i].plautoactivated); }

        fightoutcome = "greetings";
        next_to_use_fighttextobject = 0;
        next_to_use_fightprojectileobject = 0;
        message_at_top = true;
        messagetext = string.Empty;
        multipletargetmessage = string.Empty;

        FightmessageChoice_TopText.GetComponent<Text>().text = string.Empty;
        FightmessageChoice_BottomText.GetComponent<Text>().text = string.Empty;

        accepting_player_input = false;
        playeracting = -1;
        read_fightoptions();

        fightroundcounter = 0;

        marked_target_monid = -99;

        exp_earned = 0;
        gold_earned = 0;
        loot_earned = new List<Itemclass>();
        spellbooks_earned = new List<MapClass.spellbook_find_specs>();
        calculator.active_fightspells = new List<fightspellClass>();

        bossmonsterskilled = 0;
        waiting_on_timer = false;
    }

    /// <summary>
    /// Fits the arena in tiles to the click-catcher rect and then places the camera. It returns
    /// "had to swap" when width and height had to be exchanged.
    /// </summary>
    string determine_right_arena_and_camera()
    {
        string outcome = "sizing ok";
        RectTransform rtfr = ArenaClickCatcher.GetComponent<RectTransform>();
        // Upper limits: 73% of screen width and 87.9% of screen height.
        float maxwidthittable = 0.73f * Screen.width;         // sizing and locating of the area is ok given: combattilerects are 28 units large, and buttons and lp and lists are left or right snapped.
        float maxheightittable = (1f - 0.121f) * Screen.height;

        if (!fight_arena_setup & (maxheightittable > maxwidthittable))
        {
            Debug.LogWarning("noticed that height is > width: " + maxheightittable + " vs. " + maxwidthittable);
        }

        fight_arena_setup = true;

        // determine battlerect's allotted width and height, as produced by screen's maxwidth and maxheight, combined with battle-arena-to-screen ratio. 
        float width = rtfr.rect.width;
        float height = rtfr.rect.height;
        // A zero rect size, for example before layout has run, falls back to the screen-based
        // limits.
        if (height == 0) { height = 0 + maxheightittable; }
        if (width == 0) { width = 0 + maxwidthittable; }
        // A portrait rect is replaced with the limits swapped, so the arena is always laid out
        // wider than tall.
        if (width < height)
        {
            outcome = "had to swap";
            width = 0 + maxheightittable;
            height = 0 + maxwidthittable;
        }

        // decide horizontal or vertical rect-filling.
        float arenaratio = arena_min_width / Mathf.Max(1, arena_min_height);
        float battleratio = width / Mathf.Max(1, height);

        // the higher, the more width.
        if (battleratio < arenaratio)
        {
            // will maximise width, so there will be more height..
            float px = arena_min_width;
            // Width-limited case: the arena is exactly arena_min_width tiles wide, and the height
            // gets as many whole tiles as fit.
            pixelspertile = width / Mathf.Max(1, px);
            float py = height / Mathf.Max(1, pixelspertile);
            if (py < arena_min_height) { Debug.LogError("rect ratio calc did not work. display height of " + py + " is < arena_min of " + arena_min_height); }

            // px was already cast to int, so adding 0.2 and casting again gives the same whole
            // tile count.
            px = (int)px + 0.2f;    // this ensurews correct rounding
            py = (int)py + 0.2f;
            arenasize_x = (int)px;           // set in tiles
            arenasize_y = (int)py;
        }
        else
        {
            // will maximise height, so will be more width but the allowable cap to that will be the ultimate size owkring area..
            float py = arena_min_height;
            // Height-limited case. Example: a 1400x800 rect with a minimum of 12 rows gives about
            // 66.7 pixels per tile, so 1400 / 66.7 = 21 columns and 12 rows.
            pixelspertile = height / Mathf.Max(1, py);
            float px = width / Mathf.Max(1, pixelspertile);
            if (px < arena_min_width) { Debug.LogError("rect ratio calc did not work. display width of " + px + " is < arena_min of " + arena_min_width); }
            px = (int)px + 0.2f;                  // set in tiles
            py = (int)py + 0.2f;  // the .x is a bit of a trick for the rounding being less aggressive when converting to int.
            // Only this branch caps the arena at 48 by 38 tiles.
            arenasize_x = Mathf.Min(48, (int)px);           // set in tiles
            arenasize_y = Mathf.Min(38, (int)py);
        }

        // The calculator keeps its own copy of the arena size, so both values must be updated
        // together.
        calculator.arenasize_x = arenasize_x;           // this is a bit of a hack/shortcut..
        calculator.arenasize_y = arenasize_y;           // this is a bit of a hack/shortcut..

        // Must come after pixelspertile is set, because the text and projectile sizes are derived
        // from it.
        size_the_fighttexts_and_projectiles();

        // normalise battlemap if odd/even count in stuff. only different because of what max fit means in terms of og 48x38 arena size.
        for (int i = 0; i < arenasize_x + 2; i++)
        {
            for (int v = 0; v < arenasize_y + 2; v++)
            {
                // Fills the grid one tile larger on every side: one tile for the outer ring and
                // another for the inner playfield, both on layer 0.
                if (i == 0 || v == 0 || i == arenasize_x + 1 || v == arenasize_y + 1)
                {
                    Tile.SetTile(new Int2(i, v), 0, 11, 80);
                }
                else
                {
                    Tile.SetTile(new Int2(i, v), 0, 12, 28);
                }
            }
        }
        // but still size is adjusted here to always have a fit on it.
        float defaultx = 8.15f + (arenasize_x - 16) * 0.5f;
        float defaulty = 6.85f + ((arenasize_y - 12) * 0.55f);

        // Zoom follows the limiting axis. Example: 21 columns gives 8.15 + 5 * 0.5 = 10.65.
        float whichdefault;
        if (battleratio < arenaratio)
        {
            whichdefault = defaultx;
        }
        else
        {
            whichdefault = defaulty;
        }
        TheCamera.GetComponent<Camera>().orthographicSize = whichdefault;


        // Centres the camera on the arena. Example: 21 columns give x = 12.02 + 3 * 0.635 =
        // 13.925, and 12 rows give y = 6.75.
        float posx = 12.02f + (arenasize_x - 18) * 0.635f;
        float posy = 6.75f + ((arenasize_y - 12) * 0.52f);
        TheCamera.transform.position = new Vector3(posx, posy, TheCamera.transform.position.z);

        return outcome;
    }

    void initiate_distances_array()
    {
        // Groups every offset in a 9x9 square by Manhattan distance. Keys 0..4 hold full diamonds,
        // for example key 1 holds 4 offsets. Keys 5..8 hold only the square's corner regions.
        distance_coords = new Dictionary<int, List<Int2>>();
        int radiusmax = 4;

        for (int a = -1 * radiusmax; a < radiusmax + 1; a++)
        {
            for (int b = -1 * radiusmax; b < radiusmax + 1; b++)
            {
                int dist = Mathf.Abs(a) + Mathf.Abs(b);
                if (!distance_coords.ContainsKey(dist))
                {
                    distance_coords[dist] = new List<Int2>();
                }
                distance_coords[dist].Add(new Int2(a, b));
            }
        }
    }

    void size_the_fighttexts_and_projectiles()
    {
        // Labels are 0.9 by 0.65 tiles, and the font is 80% of the label height. Example: 60
        // pixels per tile gives a 54x39 label and font size 31.
        float width = 0.9f * pixelspertile;
        float height = 0.65f * pixelspertile;

        int txsize = (int)(height * 0.80f);

        FightLogScrolltext.gameObject.GetComponent<Text>().fontSize = txsize;


        for (int i = 0; i < FightTextObjects.Count; i++)
        {
            RectTransform thisrect = FightTextObjects[i].GetComponent<RectTransform>();
            thisrect.sizeDelta = new Vector2(width, height);
            // clear_texts also binds each label's child texts. It must run before
            // set_all_fontsizes_for_children, which does not bind them itself.
            FightTextObjects[i].GetComponent<FightTextBehaviour>().clear_texts();

            // because scale gets set to 0, I have to work via the fontsize which does seem to factor in an inverse way..
            FightTextObjects[i].GetComponent<FightTextBehaviour>().set_all_fontsizes_for_children(txsize);
        }

        // There are six overlay texts, one for each player, and they get the same
        // clear-then-resize order.
        for (int i = 0; i < 6; i++)
        {
            overlaytexts[i].GetComponent<FightTextBehaviour>().clear_texts();
            overlaytexts[i].GetComponent<FightTextBehaviour>().set_all_fontsizes_for_children(txsize);
        }


        for (int i = 0; i < FightProjectileObjects.Count; i++)
        {
            RectTransform thisrect = FightProjectileObjects[i].GetComponent<RectTransform>();
            thisrect.sizeDelta = new Vector2(width, height);
        }


    }


    void choose_button_sizes()
    {
        // Gives each listed button the medium or big sprite from the image referencer, so pic_ref
        // must already be set.
        for (int i = 0; i < to_be_sized_medium_buttons.Count; i++)
        {
            to_be_sized_medium_buttons[i].GetComponent<Image>().sprite = pic_ref.sized_medium_button();
        }
        for (int i = 0; i < to_be_sized_big_buttons.Count; i++)
        {
            to_be_sized_big_buttons[i].GetComponent<Image>().sprite = pic_ref.sized_big_button();
        }
    }

    /// <summary>
    /// One-time wiring of the scene. Every fight method relies on the references and helper objects
    /// created here.
    /// </summary>
    public void initiate_my_stuff()
    {
        // these are used by scripts outside of this one, 
        accepting_player_input = false;
        overlaypanelspanelsized = false;

        // All data referencers come from components on the DM object.
        pic_ref = DM.GetComponent<ImageReferencer>();
        skill_ref = DM.GetComponent<SkillReferencer>();
        spell_ref = DM.GetComponent<SpellReferencer>();
        mon_ref = DM.GetComponent<MonsterReferencer>();
        party = DM.GetComponent<Gamedata>().party_data;
        players = DM.GetComponent<Gamedata>().player_data;
        waction_ref = DM.GetComponent<WeaponactionsReferencer>();
        tile_parameters = DM.GetComponent<TileParameters>();
        game_data = DM.GetComponent<Gamedata>();
        Music_mgr = SceneMgr.GetComponent<MusicMgr>();
        choose_button_sizes();

        // for fight calculations:
        calculator = new FightCalculationsClass();
        // The calculator gets the same party and players objects, so fight calculations and this
        // scene share player state.
        calculator.DM = DM;
        calculator.WorldMgr = WorldMgr;
        calculator.SceneMgr = SceneMgr;
        calculator.f_scene = SceneMgr.GetComponent<FightSceneManagement>();
        calculator.skill_ref = skill_ref;
        calculator.spell_ref = spell_ref;
        calculator.item_ref = DM.GetComponent<ItemReferencer>();
        calculator.waction_ref = waction_ref;
        calculator.tile_parameters = tile_parameters;
        calculator.party = party;
        calculator.players = players;

        // The visual, auto-attack and quick-action helpers each get DM, this scene and the shared
        // players.
        visualiser = new FightVisualClass();

        visualiser.DM = DM;
        visualiser.f_scene = SceneMgr.GetComponent<FightSceneManagement>();
        visualiser.players = players;

        plauto_script = new FightPlayerAutoAttackClass();
        plauto_script.DM = DM;
        plauto_script.f_scene = SceneMgr.GetComponent<FightSceneManagement>();
        plauto_script.players = players;

        QA_script = new FightQuickActionClass();
        QA_script.DM = DM;
        QA_script.f_scene = SceneMgr.GetComponent<FightSceneManagement>();
        QA_script.players = players;



        // A factor near zero is treated as unset and defaults to 1.
        if (alternative_HPregeneration_factor_players < 0.01f) { alternative_HPregeneration_factor_players = 1.0f; }
        if (alternative_HPregeneration_factor_monsters < 0.01f) { alternative_HPregeneration_factor_monsters = 1.0f; }

        initiate_distances_array();
        // Toggles every panel on and then off, so all panels start hidden.
        flip_all_setactives(true);
        flip_all_setactives(false);

    }

    void Start()
    {
        // Resets the first-run flag, so the height-over-width warning can be logged once after
        // this.
        fight_arena_setup = false;
    }

    void Update()
    {
        // Runs the pending delayed step once its time has passed. The flag is cleared first, so
        // the called step can set a new wait. Unknown waiting_for_what values are dropped.
        if (waiting_on_timer && Time.time > waiting_timertrigger)
        {
            waiting_on_timer = false;
            if (waiting_for_what.Equals("mon_acts"))
            {
                // waiting_for_actor_ID is read only by mon_acts and pl_acts.
                mon_acts(waiting_for_actor_ID);
            }
            else if (waiting_for_what.Equals("pl_acts"))
            {
                pl_acts(waiting_for_actor_ID);
            }
            else if (waiting_for_what.Equals("fightturn"))
            {
                fightturn();
            }
            else if (waiting_for_what.Equals("end_noloot"))
            {
                end_fight_no_loot();
            }
            else if (waiting_for_what.Equals("end_victoryscreen"))
            {
                execute_victory();
            }
            else if (waiting_for_what.Equals("epilogue"))
            {
                execute_epilogue();

            }
            else if (waiting_for_what.Equals("epilogue_prep"))
            {
                execute_epilogue_prep();
            }
            else if (waiting_for_what.Equals("end_fled"))
            {
                execute_fled();
            }
            else if (waiting_for_what.Equals("end_defeat"))
            {
                execute_defeat();
            }
            else if (waiting_for_what.Equals("execute_end_with_loot"))
            {
                execute_leavefightgetloot();
            }
            else if (waiting_for_what.Equals("show_inventory_player"))
            {
                go_to_inventory();
            }
        }
    }

    public void return_from_inventory()
    {
        LoadingPopupPanel.SetActive(false);
        // playeracting is -1 when no player is acting, and in that case the quick-action display
        // is left alone.
        if (playeracting > -1)
        {
            update_quickactiondisplay(playeracting);
        }
    }
}
