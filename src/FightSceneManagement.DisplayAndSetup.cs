/*
 * Sets up a fight and keeps its on-screen state in step with the combat data. setup_fight resets
 * state, loads the arena, places the party and monsters and opens an intro panel with a danger
 * rating; the commence button then starts the music and calls fightturn. During the fight,
 * progress_timer_and_recharges_of_all_entities advances action, stun and recharge timers, and the
 * display methods redraw bars, overlays and tile layers from that data. All of this reads shared
 * state in calculator: fight_playerdata, indexed by party slot 0 to 5, and all_monsters, indexed
 * by monster ID, with active_monsters_and_their_ID listing the live IDs. Player clicks are
 * honoured only while accepting_player_input is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 676
#pragma warning disable 168

public partial class FightSceneManagement : ManagersThatResizeStuff
{
    /// <summary>
    /// Removes a spell by list position. RemoveAt shifts every later spell down by one, so any
    /// stored index of a later spell is stale after this call. An index at or beyond Count only
    /// logs an error and leaves the list unchanged.
    /// </summary>
    public void remove_fightspell(int fightspell_index)
    {
        if (calculator.active_fightspells.Count > fightspell_index)
        {
            calculator.active_fightspells.RemoveAt(fightspell_index);
        }
        else
        {
            Debug.LogError("trying to remove a non-existant fightspell with index " + fightspell_index);
        }
    }

    /// <summary>
    /// Blanks every label in FightSpellLabels, whatever its length.
    /// </summary>
    private void clear_fightspelllabels()
    {
        for (int i = 0; i < FightSpellLabels.Count; i++)
        {
            FightSpellLabels[i].GetComponent<Text>().text = string.Empty;
        }
    }

    /// <summary>
    /// Builds one label text per active spell (timeleft above zero) from its display name plus a
    /// suffix naming its target, drops duplicate texts, then writes them into the first twelve
    /// labels and blanks the rest.
    /// </summary>
    public void update_fightspelldisplay()
    {
        List<string> labeltexts = new List<string>();
        for (int i = 0; i < calculator.active_fightspells.Count; i++)
        {
            // Spells whose timer has already run out are not shown; the warning records their
            // index and target group.
            if (calculator.active_fightspells[i].timeleft > 0)
            {
                string text = calculator.active_fightspells[i].displayname;
                // The target group string picks the suffix. "player" looks up players[targetID]
                // and "monster" looks up all_monsters[targetID], so targetID must be a valid index
                // in the matching list. An unknown group keeps the bare name and logs a warning.
                if (calculator.active_fightspells[i].targetgroup.Equals("all"))
                {
                    text += " (ALL)";
                }
                else if (calculator.active_fightspells[i].targetgroup.Equals("players"))
                {
                    text += " (ALL PLAYERS)";
                }
                else if (calculator.active_fightspells[i].targetgroup.Equals("player"))
                {
                    text = text + " (" + players[calculator.active_fightspells[i].targetID].playername + ")";
                }
                else if (calculator.active_fightspells[i].targetgroup.Equals("monsters"))
                {
                    text += " (ALL MONSTERS)";
                }
                else if (calculator.active_fightspells[i].targetgroup.Equals("monster"))
                {
                    text = text + " (" + calculator.all_monsters[calculator.active_fightspells[i].targetID].mc.mon_name + ")";
                }
                else
                {
                    Debug.LogWarning("unknown fightspell target group: " + calculator.active_fightspells[i].targetgroup);
                }
                // Identical texts are merged. For example, two copies of spell X both targeting
                // "all" give one "X (ALL)" label, so there can be fewer labels than active spells.
                if (!labeltexts.Contains(text))
                {
                    labeltexts.Add(text);
                }
            }
            else
            {
                Debug.LogWarning("fightspell " + i + " included in update but timer is "
                     + calculator.active_fightspells[i].timeleft + ". targetgroup: "
                     + calculator.active_fightspells[i].targetgroup);
            }
        }
        // Exactly twelve labels are written, so FightSpellLabels needs at least twelve entries.
        // Texts past the twelfth are not shown, and unused labels are cleared so text from an
        // earlier call does not remain.
        for (int j = 0; j < 12; j++)
        {
            if (j < labeltexts.Count)
            {
                FightSpellLabels[j].GetComponent<Text>().text = labeltexts[j];
            }
            else
            {
                FightSpellLabels[j].GetComponent<Text>().text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Runs once per fight tick. For each living player and each active monster, a running stun
    /// counts down instead of the action timer, so stunned entities make no progress towards
    /// acting. Skill cooldowns and monster action recharges still advance during a stun.
    /// </summary>
    void progress_timer_and_recharges_of_all_entities()
    {
        for (int k = 0; k < 6; k++)
        {
            if (calculator.fight_playerdata[k].status.Equals("alive"))
            {
                if (calculator.fight_playerdata[k].stunticker > 0)
                {
                    calculator.fight_playerdata[k].stunticker -= fightspeedstep;
                    // The stun ends once the ticker falls below 1. For example, ticker 3 with
                    // fightspeedstep 5 gives -2, and the removal resets it to exactly 0 and
                    // refreshes the displays.
                    if (calculator.fight_playerdata[k].stunticker < 1)
                    {
                        remove_STUN_effect_from_player(k);
                    }
                }
                else
                {
                    calculator.fight_playerdata[k].playertimer -= fightspeedstep;
                }
                // Called for every living player, stunned or not, with the same step as the
                // timers.
                party.advance_all_skillcooldowntimers(k, fightspeedstep);
            }
        }
        // Walks the active list from the back. Each entry holds an ID into all_monsters rather
        // than a position in that list.
        for (int i = calculator.active_monsters_and_their_ID.Count - 1;
            i > -1; i--)
        {
            int mid = 0 + calculator.active_monsters_and_their_ID[i];
            if (calculator.all_monsters[mid].stunticker > 0)
            {
                calculator.all_monsters[mid].stunticker -= fightspeedstep;
                if (calculator.all_monsters[mid].stunticker < 1)
                {
                    remove_STUN_effect_from_monster(mid);
                }
            }
            else
            {
                calculator.all_monsters[mid].monstertimer -= fightspeedstep;
            }
            // Only actions with a positive recharge_needed are tracked. The timer grows by whole
            // steps until it reaches or passes the need and then stops. For example, need 10 and
            // step 3 gives 0, 3, 6, 9, 12.
            for (int j = 0; j < calculator.all_monsters[mid].mc.actions.Count; j++)
            {
                if (calculator.all_monsters[mid].mc.actions[j].recharge_needed > 0
                     && calculator.all_monsters[mid].action_rechargetimers[j]
                     < calculator.all_monsters[mid].mc.actions[j].recharge_needed)
                {
                    calculator.all_monsters[mid].action_rechargetimers[j] += fightspeedstep;
                }
            }
        }
    }

    /// <summary>
    /// Clears the monster's stun fields and lets calculator refresh its condition display.
    /// </summary>
    private void remove_STUN_effect_from_monster(int mid)
    {
        calculator.all_monsters[mid].stuntype = "none";
        calculator.all_monsters[mid].stunticker = 0;
        calculator.update_monsterconditions(mid);
    }

    /// <summary>
    /// Clears the player's stun fields, then refreshes both the tile-map condition icons and the
    /// side-panel overlays, so the stun icon goes away in both places.
    /// </summary>
    private void remove_STUN_effect_from_player(int pl)
    {
        calculator.fight_playerdata[pl].stuntype = "none";
        calculator.fight_playerdata[pl].stunticker = 0;
        update_playerconditions(pl);
        update_playerdisplay(pl);
    }

    /// <summary>
    /// Places one monster of the given class. Without precisespot it tries up to 250 random spots
    /// near the centre and takes the first one where calculator allows movement; with precisespot
    /// only the exact centre is checked. The boss counter goes up before placement, so it counts a
    /// boss even when no spot is found.
    /// </summary>
    private void add_monster(int monsterclassID, bool is_this_a_boss, int spawncentre_x, int spawncentre_y, int groupsize_to_be_considered_for_spawndeviation, bool precisespot, bool as_minion)
    {
        if (is_this_a_boss)
        {
            bossmonstersspawned++;
        }
        int attempts = 0;
        int spawn_x = spawncentre_x;
        int spawn_y = spawncentre_y;
        bool spot_found = false;
        if (!precisespot)
        {
            while (!spot_found && attempts < 250)
            {
                attempts++;
                // Base random offset from the centre, supplied by calculator for each attempt.
                spawn_x = spawncentre_x + calculator.deviation_centred(3);
                spawn_y = spawncentre_y + calculator.deviation_centred(4);
                // Larger groups widen the scatter. Random.Range with int arguments excludes its
                // upper bound, so (-1, 2) yields -1 to 1 and (-2, 3) yields -2 to 2. The
                // thresholds stack: a group of 11 or more gets all three extra jitters, adding up
                // to ±2 in x and ±4 in y on top of the base offset.
                if (groupsize_to_be_considered_for_spawndeviation > 5)
                {
                    spawn_y += Random.Range(-1, 2);
                }
                if (groupsize_to_be_considered_for_spawndeviation > 7)
                {
                    spawn_x += Random.Range(-1, 2);
                    spawn_y += Random.Range(-1, 2);
                }
                if (groupsize_to_be_considered_for_spawndeviation > 10)
                {
                    spawn_x += Random.Range(-1, 2);
                    spawn_y += Random.Range(-2, 3);
                }
                spot_found = calculator.fight_movement_possible(spawn_x, spawn_y);
            }
        }
        else
        {
            spot_found = calculator.fight_movement_possible(spawn_x, spawn_y);
        }
        // The draw uses the last index in active_monsters_and_their_ID, so it matches the new
        // monster only if register_new_monster appends it to the end of that list.
        if (spot_found)
        {
            register_new_monster(monsterclassID, is_this_a_boss, spawn_x, spawn_y, as_minion);
            calculator.draw_monster_using_ACTIVEID(calculator.active_monsters_and_their_ID.Count - 1);
        }
        else
        {
            // No monster is registered on failure, and attempts reports how many tries were made
            // (0 is never reported, since a precise check does not count an attempt).
            Debug.LogWarning("failed to find suitable spawn point in " + attempts
                 + " attempts around centre " + spawncentre_x + " , " + spawncentre_y
                 + " with precisespot set to " + precisespot);
        }
    }

    /// <summary>
    /// Fills the statistics page. Each of the six rows from give_fightstatsdata must have at least
    /// eight values, read in this fixed order: hit tries, hit success percent, average damage,
    /// direct kills, spells cast, skills used, total damage, damage taken. The result panel is then
    /// swapped for the stats panel; hide_fightstats_click swaps them back.
    /// </summary>
    public void show_fightstats_click()
    {
        Music_mgr.play_turnpage_sound();
        List<List<int>> stats = calculator.give_fightstatsdata();
        for (int i = 0; i < 6; i++)
        {
            PlayerStatsImages[i].GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[i].plclass, players[i].plpic_index);
            PlayerStatsHitTries[i].GetComponent<Text>().text = string.Empty + stats[i][0];
            PlayerStatsHitSuccess[i].GetComponent<Text>().text = string.Empty + stats[i][1] + "%";
            PlayerStatsAvgDam[i].GetComponent<Text>().text = string.Empty + stats[i][2];
            PlayerStatsDirectKills[i].GetComponent<Text>().text = string.Empty + stats[i][3];
            PlayerStatsSpellsCast[i].GetComponent<Text>().text = string.Empty + stats[i][4];
            PlayerStatsSkillsUsed[i].GetComponent<Text>().text = string.Empty + stats[i][5];
            PlayerStatsTotalDam[i].GetComponent<Text>().text = string.Empty + stats[i][6];
            PlayerStatsDamTaken[i].GetComponent<Text>().text = string.Empty + stats[i][7];
        }
        string[] gaintexts = calculator.provide_spellskillgaintexts();
        SpellSkillGainTextLeft.GetComponent<Text>().text = string.Empty + gaintexts[0];
        SpellSkillGainTextRight.GetComponent<Text>().text = string.Empty + gaintexts[1];
        FightResultContentPanel.SetActive(false);
        FightStatsPanel.SetActive(true);
    }

    public void hide_fightstats_click()
    {
        Music_mgr.play_turnpage_sound();
        FightResultContentPanel.SetActive(true);
        FightStatsPanel.SetActive(false);
    }

    /// <summary>
    /// Prepares a new fight. The order of steps matters: state is cleared first, the plain arena is
    /// loaded before the arena and camera are chosen, and the party is placed before
    /// hide_playeractionchoices reads fight_playerdata. Monsters are rolled and
    /// encounter_monstergroupIDs is set before show_fightintro reads both to rate the danger.
    /// </summary>
    public void setup_fight(List<int> input_mtypes, List<int> input_spawnerIDs, bool sp_regenerates)
    {
        clear_fightvariables();
        FightResultPanel.SetActive(false);
        FightHelpPanel.SetActive(false);
        AutoTacticsPanel.SetActive(false);
        FightLogPopPanel.SetActive(false);
        LoadingPopupPanel.SetActive(false);
        fightlogtext = new List<string>();
        // Fight messages are on only when the saved setting is exactly "YES".
        fight_messages_wanted = DM.GetComponent<SaveLoadScript>().fightmessages_wanted.Equals("YES");
        // Refreshes the three auto-mode buttons from fightintroautochoice, which is kept from the
        // previous fight.
        show_fightintroautochoice();
        encounter_monstergroupIDs = input_mtypes;
        encounter_spawnerIDs = input_spawnerIDs;
        map_allows_for_sp_regen = sp_regenerates;
        clear_fightlabels_and_Btns();
        AutoInProgressLabel.GetComponent<Text>().text = string.Empty;
        SpriteTile.Tile.SetCamera();
        string text = string.Empty;
        SpriteTile.Tile.LoadLevel(plain_fightarena);
        // The text returned by the arena choice is shown in the DB_Text label.
        text = determine_right_arena_and_camera();
        DB_Text.GetComponent<Text>().text = string.Empty + text;
        // Turns on tile layers 0 to 9, which include layers 2 to 9 used below for player sprites,
        // condition icons and highlights.
        for (int i = 0; i < 10; i++)
        {
            SpriteTile.Tile.SetLayerActive(i, true);
        }
        // Starts a looping animation on one tile of the arena tile set.
        SpriteTile.Tile.AnimateTile(new SpriteTile.TileInfo(11, 131), 9, 6f, SpriteTile.AnimType.Loop);
        register_spawn_and_show_party();
        consolidate_mgroups_and_roll_monsters();
        create_obstacles();
        hide_playeractionchoices();
        show_fightintro();
    }

    /// <summary>
    /// Caps the heal at the monster's missing HP, so the floating text shows the amount actually
    /// restored. For example, HP 40 of 50 with effect 25 shows 10 and sets HP to 50.
    /// </summary>
    public void heal_monsterhp_and_show_healtext(int monID, int effect)
    {
        effect = Mathf.Min(calculator.all_monsters[monID].hpmax - calculator.all_monsters[monID].hp, effect);
        show_hpimpact(effect, "heal", calculator.all_monsters[monID].posx, calculator.all_monsters[monID].posy);
        calculator.all_monsters[monID].hp = Mathf.Min(calculator.all_monsters[monID].hpmax, effect
             + calculator.all_monsters[monID].hp);
        calculator.update_mon_hpbar(monID);
    }

    /// <summary>
    /// The floating texts show the full effect value, while HP is capped at the maximum. For
    /// example, HP 40 of 50 with effect 25 shows 25 and sets HP to 50.
    /// </summary>
    public void heal_playerhp_and_show_healtext(int pl, int effect)
    {
        show_hpimpact(effect, "heal", calculator.fight_playerdata[pl].posx, calculator.fight_playerdata[pl].posy);
        show_playerpanel_hpimpact(effect, "heal", pl);
        players[pl].plhp = Mathf.Min(players[pl].plhpmax, effect + players[pl].plhp);
        update_playerdisplay(pl);
    }

    /// <summary>
    /// Shows the damage at the player's map position and on the player panel, and records it in the
    /// fight statistics before it is applied. The return value is whatever players[pl].take_damage
    /// returns. ttype is passed through to the text display.
    /// </summary>
    public bool take_damage_and_show_damagetext_and_vibrate(int pl, int damage, string ttype)
    {
        show_hpimpact(damage, ttype, calculator.fight_playerdata[pl].posx, calculator.fight_playerdata[pl].posy);
        show_playerpanel_hpimpact(damage, ttype, pl);
        calculator.record_playerdamagetaken(pl, damage);
        bool result = players[pl].take_damage(damage);
        return result;
    }

    /// <summary>
    /// Sets the width of the HP and SP bars through anchorMax.x as a fraction of the maximum. For
    /// example, HP 30 of 120 gives 0.25. The clamp keeps negative or over-maximum values within 0
    /// to 1, and a maximum of 0 leaves the bar empty.
    /// </summary>
    public void update_playerdisplay(int pl)
    {
        int hp = players[pl].plhp;
        int hpmax = players[pl].plhpmax;
        float fill = 0f;
        if (hpmax > 0)
        {
            fill = Mathf.Clamp((0.0001f + hp) / (0.0001f + hpmax), 0f, 1f);
        }
        RectTransform hpbar_rect = hpbar_players[pl].transform.GetComponent<RectTransform>();
        hpbar_rect.anchorMax = new Vector2(fill, hpbar_rect.anchorMax.y);
        int sp = players[pl].plsp;
        int spmax = players[pl].plspmax;
        fill = 0f;
        if (spmax > 0)
        {
            fill = Mathf.Clamp((0.0001f + sp) / (0.0001f + spmax), 0f, 1f);
        }
        RectTransform spbar_rect = spbar_players[pl].transform.GetComponent<RectTransform>();
        spbar_rect.anchorMax = new Vector2(fill, spbar_rect.anchorMax.y);
        // All overlays are switched off first and then only those matching the current state are
        // switched back on, so conditions that ended do not leave overlays behind. The highlight
        // is always cleared here.
        overlay_bleeding[pl].SetActive(false);
        overlay_cold[pl].SetActive(false);
        overlay_death[pl].SetActive(false);
        overlay_deathdouble[pl].SetActive(false);
        overlay_paralyse[pl].SetActive(false);
        overlay_poison[pl].SetActive(false);
        overlay_sleep[pl].SetActive(false);
        overlay_stun[pl].SetActive(false);
        overlay_highlight[pl].SetActive(false);
        overlay_fledtext[pl].SetActive(false);
        // A dead player shows only the two death overlays. The early return skips the condition
        // overlays.
        if (calculator.fight_playerdata[pl].status.Equals("dead"))
        {
            overlay_death[pl].SetActive(true);
            overlay_deathdouble[pl].SetActive(true);
            return;
        }
        // A fled player shows the fled text, and the condition checks below still run for it.
        if (calculator.fight_playerdata[pl].status.Equals("fled"))
        {
            overlay_fledtext[pl].SetActive(true);
        }
        if (calculator.fight_playerdata[pl].poisonticker > 0)
        {
            overlay_poison[pl].SetActive(true);
        }
        // Exactly one of the three stun overlays is chosen by stuntype. Any other type logs a
        // warning and shows none.
        if (calculator.fight_playerdata[pl].stunticker > 0)
        {
            if (calculator.fight_playerdata[pl].stuntype.Equals("stunned"))
            {
                overlay_stun[pl].SetActive(true);
            }
            else if (calculator.fight_playerdata[pl].stuntype.Equals("asleep"))
            {
                overlay_sleep[pl].SetActive(true);
            }
            else if (calculator.fight_playerdata[pl].stuntype.Equals("paralysed"))
            {
                overlay_paralyse[pl].SetActive(true);
            }
            else
            {
                Debug.LogWarning("unsupported stuntype: " + calculator.fight_playerdata[pl].stuntype);
            }
        }
        if (calculator.fight_playerdata[pl].coldeffect > 0)
        {
            overlay_cold[pl].SetActive(true);
        }
        if (calculator.fight_playerdata[pl].bleedeffect > 0)
        {
            overlay_bleeding[pl].SetActive(true);
        }
    }

    /// <summary>
    /// Mirrors the player's conditions as icons on the tile map at the player's position, one layer
    /// per condition: 3 cold, 4 poison, 5 stun kind, 6 bleeding. Each layer is either set or
    /// deleted, so an ended condition loses its icon. If the stun ticker is running with an unknown
    /// stuntype, layer 5 is left as it was.
    /// </summary>
    public void update_playerconditions(int pl)
    {
        int x = 0 + calculator.fight_playerdata[pl].posx;
        int y = 0 + calculator.fight_playerdata[pl].posy;
        if (calculator.fight_playerdata[pl].coldeffect > 0)
        {
            SpriteTile.Tile.SetTile(new SpriteTile.Int2(x, y), 3, 11, 23);
        }
        else
        {
            SpriteTile.Tile.DeleteTile(new SpriteTile.Int2(x, y), 3);
        }
        if (calculator.fight_playerdata[pl].poisonticker > 0)
        {
            SpriteTile.Tile.SetTile(new SpriteTile.Int2(x, y), 4, 11, 24);
        }
        else
        {
            SpriteTile.Tile.DeleteTile(new SpriteTile.Int2(x, y), 4);
        }
        if (calculator.fight_playerdata[pl].stunticker > 0)
        {
            if (calculator.fight_playerdata[pl].stuntype.Equals("stunned"))
            {
                SpriteTile.Tile.SetTile(new SpriteTile.Int2(x, y), 5, 11, 21);
            }
            else if (calculator.fight_playerdata[pl].stuntype.Equals("asleep"))
            {
                SpriteTile.Tile.SetTile(new SpriteTile.Int2(x, y), 5, 11, 22);
            }
            else if (calculator.fight_playerdata[pl].stuntype.Equals("paralysed"))
            {
                SpriteTile.Tile.SetTile(new SpriteTile.Int2(x, y), 5, 11, 26);
            }
            else
            {
                Debug.LogWarning("unsupported stuntype: " + calculator.fight_playerdata[pl].stuntype);
            }
        }
        else
        {
            SpriteTile.Tile.DeleteTile(new SpriteTile.Int2(x, y), 5);
        }
        if (calculator.fight_playerdata[pl].bleedeffect > 0)
        {
            SpriteTile.Tile.SetTile(new SpriteTile.Int2(x, y), 6, 11, 20);
        }
        else
        {
            SpriteTile.Tile.DeleteTile(new SpriteTile.Int2(x, y), 6);
        }
    }

    private void create_obstacles()
    {
    }

    /// <summary>
    /// Blocks player input and hides every action control. For living players it also removes the
    /// highlight overlay and the tile on layer 8 at their position, then clears the clickable
    /// tiles.
    /// </summary>
    private void hide_playeractionchoices()
    {
        accepting_player_input = false;
        QuickActionsPanel.SetActive(false);
        SelectOrAbortPanel.SetActive(false);
        WAITactionBtn.SetActive(false);
        FLEEactionBtn.SetActive(false);
        FightLogBtn.SetActive(false);
        for (int i = 0; i < 6; i++)
        {
            overlay_highlight[i].SetActive(false);
            if (calculator.fight_playerdata[i].status.Equals("alive"))
            {
                SpriteTile.Tile.DeleteTile(new SpriteTile.Int2(calculator.fight_playerdata[i].posx, calculator.fight_playerdata[i].posy), 8);
            }
        }
        clear_clickable_tiles_and_related_graphics();
    }

    /// <summary>
    /// While input is accepted, the inventory is not opened at once. The request is stored in
    /// waiting_for_what, waiting_for_actor_ID and a trigger time 0.05 seconds ahead, and a loading
    /// popup is shown in the meantime. At other times the click only sets interruptclicked.
    /// </summary>
    public void playerpic_clicked(int pl)
    {
        if (accepting_player_input)
        {
            LoadingPopupPanel.SetActive(true);
            waiting_for_what = "show_inventory_player";
            waiting_for_actor_ID = pl;
            waiting_timertrigger = Time.time + 0.05f;
            waiting_on_timer = true;
        }
        else
        {
            interruptclicked = true;
        }
    }

    /// <summary>
    /// Opens the inventory for waiting_for_actor_ID, so it relies on playerpic_clicked having
    /// stored the slot first.
    /// </summary>
    private void go_to_inventory()
    {
        SceneMgr.GetComponent<SceneManagement>().go_to_inventory_from_fightview(waiting_for_actor_ID, false, false);
    }

    /// <summary>
    /// Rebuilds fight_playerdata with exactly six entries in party-slot order, so index k always
    /// matches players[k], including fallen members. Each living player starts at a shared anchor
    /// plus their own relative start offsets.
    /// </summary>
    private void register_spawn_and_show_party()
    {
        calculator.fight_playerdata = new List<fightplayerclass>();
        // The anchor x is 3 or 4. The anchor y is drawn from 4 to arenasize_y minus 6 and then
        // moved by -1 to 1.
        int start_x = 3 + Random.Range(0, 2);
        int start_y = Random.Range(4, arenasize_y - 5) + Random.Range(-1, 2);
        for (int i = 0; i < 6; i++)
        {
            if (players[i].plhp > 0)
            {
                fightplayerclass pdata = new fightplayerclass();
                pdata.status = "alive";
                pdata.posx = start_x + players[i].fightstartposition_relative_x;
                pdata.posy = start_y + players[i].fightstartposition_relative_y;
                pdata.picid = players[i].plclass;
                // Random starting action timer using integer arithmetic. With DEX 20 the first
                // roll is from 15 to 44 (upper limit max(30, 45), exclusive), the second from 50
                // to 199, and the product is divided by speed (at least 1). For example, 30 × 100
                // / 10 = 300. For DEX 35 and up, the first roll stays within 15 to 29.
                pdata.playertimer = Random.Range(15, Mathf.Max(30, 65 - players[i].plrealDEX)) * Random.Range(50, 200) /
                Mathf.Max(1, players[i].plrealspeed);
                pdata.effectsscheduler = Random.Range(1, 46);
                pdata.stunticker = 0;
                pdata.stuntype = "none";
                pdata.poisonticker = 0;
                pdata.bleedeffect = 0;
                pdata.coldeffect = 0;
                pdata.last_monster_target = -1;
                calculator.fight_playerdata.Add(pdata);
                playerpics[i].GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[i].plclass, players[i].plpic_index);
                update_playerdisplay(i);
                overlaytexts[i].GetComponent<FightTextBehaviour>().clear_texts();
                draw_player(i);
            }
            else
            {
                // A fallen player still gets an entry so that slot indices stay aligned. It is
                // parked off the map at -100 with a very large timer and is never drawn.
                fightplayerclass deadpdata = new fightplayerclass();
                deadpdata.status = "dead";
                deadpdata.posx = -100;
                deadpdata.posy = -100;
                deadpdata.picid = players[i].plclass;
                deadpdata.playertimer = 1000000;
                deadpdata.effectsscheduler = Random.Range(1, 46);
                deadpdata.stunticker = 0;
                deadpdata.stuntype = "none";
                deadpdata.poisonticker = 0;
                deadpdata.bleedeffect = 0;
                deadpdata.coldeffect = 0;
                deadpdata.last_monster_target = -1;
                calculator.fight_playerdata.Add(deadpdata);
                update_playerdisplay(i);
            }
        }
        // Cooldowns are reset once, after all six entries exist.
        party.reset_all_skillcooldowntimers_for_all_players();
    }

    private void update_auto_Btn(int pl)
    {
        pl_auto_ON_sign[pl].SetActive(players[pl].plautoactivated);
        pl_auto_OFF_sign[pl].SetActive(!players[pl].plautoactivated);
    }

    /// <summary>
    /// The tile index starts at the class number. Alternate pictures shift it by 120 plus 40 for
    /// each picture index; for example, class 3 with picture index 2 gives 3 + 200 = 203. The
    /// sprite goes on layer 2 at the player's position.
    /// </summary>
    private void draw_player(int pl)
    {
        if (calculator.fight_playerdata[pl].status.Equals("alive"))
        {
            fightplayerclass pdata = calculator.fight_playerdata[pl];
            int tile_id = pdata.picid;
            if (players[pl].plpic_index > 0)
            {
                tile_id += 120 + 40 * players[pl].plpic_index;
            }
            SpriteTile.Tile.SetTile(new SpriteTile.Int2(pdata.posx, pdata.posy), 2, 9, tile_id);
        }
        else
        {
            Debug.LogError("should not draw player " + pl + " because his hp is " + players[pl].plhp);
        }
    }

    /// <summary>
    /// Deletes layers 2 to 9 at the player's current position, which removes the sprite together
    /// with its condition and highlight tiles.
    /// </summary>
    private void undraw_player(int pl)
    {
        fightplayerclass pdata = calculator.fight_playerdata[pl];
        for (int i = 2; i < 10; i++)
        {
            SpriteTile.Tile.DeleteTile(new SpriteTile.Int2(pdata.posx, pdata.posy), i);
        }
    }

    /// <summary>
    /// Fills the intro panel. It counts monsters by type, shows one info panel per type, adds up an
    /// experience-based enemy value, compares that with a party value to get a danger percentage,
    /// derives exp_balance_factor from it, and picks a warning text.
    /// </summary>
    private void show_fightintro()
    {
        Dictionary<int, int> montype_counts = new Dictionary<int, int>();
        int enemy_value = 0;
        for (int m = 0; m < calculator.all_monsters.Count; m++)
        {
            int monstertype = calculator.all_monsters[m].monstertype;
            if (montype_counts.ContainsKey(monstertype))
            {
                montype_counts[monstertype] = montype_counts[monstertype] + 1;
            }
            else
            {
                montype_counts[monstertype] = 1;
            }
        }
        for (int p = 0; p < 4; p++)
        {
            MontypePanels[p].SetActive(false);
        }
        // With three or more types the panels start at 0; with one or two types they start at 1,
        // which places them lower in the four-panel layout.
        int panel = -1;
        if (montype_counts.Count > 2)
        {
            panel = 0;
        }
        else
        {
            panel = 1;
        }
        foreach (KeyValuePair<int, int> item in montype_counts)
        {
            int montype = 0 + item.Key;
            MontypePanels[panel].SetActive(true);
            MontypePanelPics[panel].GetComponent<Image>().sprite = pic_ref.give_mon_pic(mon_ref.monstertypes[montype].picture_id);
            MontypePanelCount[panel].GetComponent<Text>().text = string.Empty + item.Value;
            if (item.Value > 1)
            {
                MontypePanelNames[panel].GetComponent<Text>().text = mon_ref.monstertypes[montype].mon_pluralname;
            }
            else
            {
                MontypePanelNames[panel].GetComponent<Text>().text = mon_ref.monstertypes[montype].mon_name;
            }
            // Kills of this type decide two things: the experience value (the first-encounter
            // multiplier applies only when there are no kills) and which strengths and weaknesses
            // are revealed.
            int kills = party.how_many_monsterkills(montype);
            if (kills > 0)
            {
                enemy_value += (int)(mon_ref.monstertypes[montype].exp_gain * item.Value * 1f);
            }
            else
            {
                enemy_value += (int)(mon_ref.monstertypes[montype].exp_gain * item.Value * mon_ref.monstertypes[montype].first_encounter_danger_multiplier);
            }
            string strengthtext = "STRENGTH: ";
            string weaknesstext = "WEAKNESS: ";
            int strengthcount = 0;
            int weaknesscount = 0;
            for (int s = 0; s < mon_ref.monstertypes[montype].strengths_and_weaknesses.Count; s++)
            {
                string detail = "?? ";
                // A detail is revealed once kills reach its threshold (kills + 1 > threshold). A
                // threshold of 0 is always shown; a threshold of 3 needs three kills. Hidden
                // entries still appear as "??" so the count stays visible.
                if (kills + 1 > mon_ref.monstertypes[montype].strengths_and_weaknesses[s].threshold)
                {
                    detail = mon_ref.monstertypes[montype].strengths_and_weaknesses[s].detail_text;
                }
                if (mon_ref.monstertypes[montype].strengths_and_weaknesses[s].is_it_a_strength)
                {
                    if (strengthcount > 0)
                    {
                        strengthtext += ", ";
                    }
                    strengthtext += detail;
                    strengthcount++;
                }
                else
                {
                    if (weaknesscount > 0)
                    {
                        weaknesstext += ", ";
                    }
                    weaknesstext += detail;
                    weaknesscount++;
                }
            }
            MontypePanelKnowledgeText[panel].GetComponent<Text>().text = strengthtext + "\n" + weaknesstext;
            panel++;
        }
        // Each player's condition ranges from 20 to 100 based on HP percent, or on SP percent when
        // max SP exceeds 40% of max HP. Fallen players score 0. For example, HP 50 of 100 gives 20
        // + 40 = 60.
        int party_value = 0;
        for (int pl = 0; pl < 6; pl++)
        {
            int condition = 0;
            if (players[pl].plhp > 0)
            {
                condition = 20 + 80 * players[pl].plhp / Mathf.Max(1, players[pl].plhpmax);
                if (players[pl].plspmax > 0.4f * players[pl].plhpmax)
                {
                    condition = 20 + 80 * players[pl].plsp / Mathf.Max(1, players[pl].plspmax);
                }
            }
            int level = players[pl].pllevel + 1 + players[pl].pllevelups;
            // Levels above 10 are compressed towards 20. For example, level 30 gives 600 / 40 =
            // 15. Level 5 with condition 60 then adds 15 × (300 / 100) = 45 to the party value.
            if (level > 10)
            {
                level = level * 20 / (10 + level);
            }
            party_value += 15 * (level * condition / 100);
        }
        // Difficulty scales the enemy value by (5 + difficulty) / 7. Difficulty 2 leaves it
        // unchanged, and difficulty 4 multiplies it by 9/7.
        enemy_value = enemy_value * (5 + difficulty) / 7;
        // Danger is enemy value as a percentage of party value. exp_balance_factor grows with it:
        // danger 100 gives about 100.01 / 250 + 0.6 = 1.0, and danger 150 gives 0.6 + 0.6 + 0.4 =
        // 1.6, because the last term adds only above 110.
        int danger = 100 * enemy_value / Mathf.Max(1, party_value);
        exp_balance_factor = (0.01f + danger) / 250f + 0.6f + Mathf.Max(0, danger - 110) / 100f;
        no_flee = false;
        // If any group in the encounter is marked as a fight of fate, fleeing is blocked for the
        // whole fight.
        for (int g = 0; g < encounter_monstergroupIDs.Count; g++)
        {
            mgroupclass mgroup = mon_ref.monstergroups[encounter_monstergroupIDs[g]];
            if (mgroup.no_flee_fight_of_fate)
            {
                no_flee = true;
            }
        }
        // The fate warning takes priority over the danger rating. Otherwise the danger bands run
        // from below 15 up to 200 and more, each with its own colour and message.
        if (no_flee)
        {
            show_fightwarning("red", "THIS IS A FIGHT OF FATE. NO FLEEING.", montype_counts.Count);
        }
        else if (danger < 15)
        {
            show_fightwarning("green", "THEY SHOULD DROP LIKE FLIES", montype_counts.Count);
        }
        else if (danger < 35)
        {
            show_fightwarning("green", "THIS SHOULD NOT BE A PROBLEM", montype_counts.Count);
        }
        else if (danger < 50)
        {
            show_fightwarning("green", "YOU THINK YOU HAVE THE ADVANTAGE", montype_counts.Count);
        }
        else if (danger < 70)
        {
            show_fightwarning("green", "YOU SHOULD PREVAIL IF YOU ARE CAREFUL", montype_counts.Count);
        }
        else if (danger < 90)
        {
            show_fightwarning("neutral", "YOU CAN SURVIVE IF YOU APPROACH THIS RIGHT", montype_counts.Count);
        }
        else if (danger < 110)
        {
            show_fightwarning("neutral", "THIS IS AN EVEN AND DANGEROUS FIGHT", montype_counts.Count);
        }
        else if (danger < 130)
        {
            show_fightwarning("red", "YOU COULD BE IN TROUBLE HERE", montype_counts.Count);
        }
        else if (danger < 160)
        {
            show_fightwarning("red", "THIS IS A DANGEROUS ENCOUNTER", montype_counts.Count);
        }
        else if (danger < 200)
        {
            show_fightwarning("red", "YOU ARE IN GRAVE DANGER", montype_counts.Count);
        }
        else
        {
            show_fightwarning("red", "THIS LOOKS LIKE SUICIDE", montype_counts.Count);
        }
        FightIntroPanel.SetActive(true);
    }

    /// <summary>
    /// Six text fields exist, one per colour in a normal and a _HIGH position. All six are cleared
    /// and then only one is filled: the _HIGH variant when there are fewer than four monster types.
    /// An unrecognised colour leaves all six empty.
    /// </summary>
    private void show_fightwarning(string color, string message, int mcount)
    {
        bool few_types = mcount < 4;
        FightIntroWarningTextGreen.GetComponent<Text>().text = string.Empty;
        FightIntroWarningTextNeutral.GetComponent<Text>().text = string.Empty;
        FightIntroWarningTextRed.GetComponent<Text>().text = string.Empty;
        FightIntroWarningTextGreen_HIGH.GetComponent<Text>().text = string.Empty;
        FightIntroWarningTextNeutral_HIGH.GetComponent<Text>().text = string.Empty;
        FightIntroWarningTextRed_HIGH.GetComponent<Text>().text = string.Empty;
        if (color.Equals("green") & few_types)
        {
            FightIntroWarningTextGreen_HIGH.GetComponent<Text>().text = string.Empty + message;
        }
        else if (color.Equals("neutral") & few_types)
        {
            FightIntroWarningTextNeutral_HIGH.GetComponent<Text>().text = string.Empty + message;
        }
        else if (color.Equals("red") & few_types)
        {
            FightIntroWarningTextRed_HIGH.GetComponent<Text>().text = string.Empty + message;
        }
        else if (color.Equals("green") & !few_types)
        {
            FightIntroWarningTextGreen.GetComponent<Text>().text = string.Empty + message;
        }
        else if (color.Equals("neutral") & !few_types)
        {
            FightIntroWarningTextNeutral.GetComponent<Text>().text = string.Empty + message;
        }
        else if (color.Equals("red") & !few_types)
        {
            FightIntroWarningTextRed.GetComponent<Text>().text = string.Empty + message;
        }
    }

    public void CommenceFightBtn_clicked()
    {
        start_fight_procedures();
    }

    /// <summary>
    /// Closes the intro, starts the fight music, syncs each player's auto on/off sign, sets
    /// fightoutcome to "fight" and hands control to fightturn.
    /// </summary>
    void start_fight_procedures()
    {
        FightIntroPanel.SetActive(false);
        Music_mgr.play_fight_music();
        for (int i = 0; i < 6; i++)
        {
            update_auto_Btn(i);
        }
        fightoutcome = "fight";
        fightturn();
    }

    /// <summary>
    /// The button for the current choice is hidden and the other two are shown, so only a different
    /// choice can be picked.
    /// </summary>
    private void show_fightintroautochoice()
    {
        AllOffEnableBtn.SetActive(!fightintroautochoice.Equals("all off"));
        AllOnEnableBtn.SetActive(!fightintroautochoice.Equals("all on"));
        SameAsEnableBtn.SetActive(!fightintroautochoice.Equals("same as"));
    }

    public void FightIntro_SetAllAuto()
    {
        for (int i = 0; i < 6; i++)
        {
            players[i].plautoactivated = true;
        }
        fightintroautochoice = "all on";
        Music_mgr.play_UIbeep_sound();
        show_fightintroautochoice();
    }

    public void FightIntro_SetAllAutoOff()
    {
        for (int i = 0; i < 6; i++)
        {
            players[i].plautoactivated = false;
        }
        fightintroautochoice = "all off";
        Music_mgr.play_UIbeep_sound();
        show_fightintroautochoice();
    }

    /// <summary>
    /// Restores each player's auto flag from start_autochoices, index by index for all six slots.
    /// </summary>
    public void FightIntro_SetAllSameAs()
    {
        for (int i = 0; i < 6; i++)
        {
            players[i].plautoactivated = start_autochoices[i];
        }
        fightintroautochoice = "same as";
        Music_mgr.play_UIbeep_sound();
        show_fightintroautochoice();
    }

    /// <summary>
    /// Clickable tiles are keyed by the text "x,y"; for example, (3, 7) looks up "3,7". A tile with
    /// no entry gets a new TileClickReaction(false).
    /// </summary>
    public TileClickReaction is_there_a_tileclickreaction(int x, int y)
    {
        string key = string.Empty + x + "," + y;
        if (clickable_tiles.ContainsKey(key))
        {
            return clickable_tiles[key];
        }
        return new TileClickReaction(false);
    }

    /// <summary>
    /// Fleeing needs input to be accepted and a player to be acting (playeracting 0 or above). A
    /// fight of fate or class 11 only shows a message, and the same player stays on turn.
    /// </summary>
    public void click_on_FLEEactionBtn()
    {
        bool expected = true;
        if (accepting_player_input == expected & playeracting > -1)
        {
            if (!no_flee)
            {
                if (players[playeracting].plclass == 11)
                {
                    string samurai_text = "A samurai prefers DEATH over fleeing from a battle.";
                    show_message_short_retainer(samurai_text);
                }
                else
                {
                    string flee_text = players[playeracting].playername + " flees from the battle.";
                    show_message_short_retainer(flee_text);
                    // The status must be set to "fled" before remove_player. If anyone is still
                    // fighting, the monster bars are refreshed and the next turn starts; otherwise
                    // the fight ends with the outcome "fled".
                    calculator.fight_playerdata[playeracting].status = "fled";
                    remove_player(playeracting);
                    if (calculator.anyone_alive())
                    {
                        calculator.update_all_monsterhpbars();
                        fightturn();
                    }
                    else
                    {
                        fightoutcome = "fled";
                        declare_fled();
                    }
                }
            }
            else
            {
                string fate_text = "FATE is holding " + players[playeracting].playername + " back from fleeing the battle.";
                show_message_short_retainer(fate_text);
            }
        }
        else
        {
            Debug.LogError("WAIT button clicked while actions are not allwowed. action player: " + playeracting);
        }
    }
}
