/*
 * Handles the world-map LOOK mode and the actions reached from it: placing a look crosshair,
 * searching the tile under it, and opening chests and doors. SearchBtn_clicked reads the crosshair
 * tile's marker layers in a fixed order and routes to readable texts, monument blessings,
 * secret-passage perception rolls or hidden-loot perception rolls. Successful loot finds and
 * picked chests both flow into give_loot, which rolls gold, items, insignias and spellbooks and
 * hands them to the inventory screen. Lock and perception checks all compare a map difficulty,
 * scaled by the save's difficulty value, against a party roll floored at 2. Notification markers
 * drawn on tile layer 3 are recorded in lists that the look and search code consult to place the
 * crosshair and skip rolls.
 */
using UnityEngine;
using System.Collections.Generic;
using SpriteTile;
using System;
using UnityEngine.UI;

// this script is for general reactions to player input

public partial class WorldInput : MonoBehaviour
{
    public void SearchBtn_clicked() // search with LOOK
    {
        // Read once from the save component; every difficulty scaling in this method uses this
        // value, in the 79 + 7 * difficulty percentage.
        int the_difficulty = 0 + DM.GetComponent<SaveLoadScript>().difficulty;

        // Must be captured before StopLookBtn_clicked, because that call runs
        // clear_LOOK_crosshair, which sets LOOK_crosshair_active to false; testing the field
        // afterwards would always take the warning branch.
        bool there_are_actual_LOOK_crosshairs = LOOK_crosshair_active;
        
        // Leaves look mode first: removes the crosshair tile, clears the message text and turns
        // LookModeactive off, so every branch below writes its own message after this reset.
        // last_set_LOOKcrosshair keeps its position and is still read below.
        StopLookBtn_clicked();

        if (there_are_actual_LOOK_crosshairs)
        {
            // The three marker layers are read at the crosshair position; the if-chain below
            // checks layer 10 first, then 6, then 4, so a tile carrying several markers is handled
            // only as the first one found.
            TileInfo the_tile_LOOK_text_present = Tile.GetTile(last_set_LOOKcrosshair, 10);
            TileInfo the_tile_LOOK_perceptionlock_present = Tile.GetTile(last_set_LOOKcrosshair, 6);
            TileInfo the_tile_LOOK_loot_present = Tile.GetTile(last_set_LOOKcrosshair, 4);

            // A tile value of -1 is treated as an empty cell on that layer.
            if (the_tile_LOOK_text_present.tile != -1)
            {
                Music_mgr.play_hmm_sound();

                // The layer-10 trigger number is the key into the current map's look_texts;
                // indices 10 to 12 without a text entry are handled as monuments further down.
                int text_updater_index = SpriteTile.Tile.GetTrigger(last_set_LOOKcrosshair, 10);

                if (map_ref.map_data[party.currentmap].look_texts.ContainsKey(text_updater_index))
                {
                    // Plain readable text goes to the message line, and the clear countdown
                    // restarts at 9 as with every other message here.
                    MessageText.GetComponent<Text>().text = map_ref.map_data[party.currentmap].look_texts[text_updater_index];
                    counter_till_message_cleared = 9;
                }
                else if(text_updater_index>9 & text_updater_index < 13)
                {
                    // Monument branch, reached only for trigger indices 10, 11 or 12 that have no
                    // look text. While quest 39 is still "unknown" the monument cannot be used and
                    // only a popup is shown; its wording depends on whether any party member has
                    // plclass 8.
                    if (party.what_is_queststatus(39).Equals("unknown"))
                    {
                        bool at_least__one_little_druid = false;
                        // Scans all six party slots; one match is enough, later slots cannot
                        // change the result back.
                        for (int i = 0; i < 6; i++)
                        {
                            if (players[i].plclass == 8)
                            {
                                at_least__one_little_druid = true;
                            }
                        }
                        if (at_least__one_little_druid == false)
                        {
                            SceneMgr.GetComponent<PopupManager>().popup_MapMood("You sense this monument has an intrinsic power, but you cannot tell what it is or how to activate it. Old tales speak of druids using these monuments for their rituals.", false);
                            Music_mgr.play_hmm_sound();
                        }
                        else
                        {
                            SceneMgr.GetComponent<PopupManager>().popup_MapMood("Your druid knows that these monuments are part of powerful rituals and possess intrinsic abilities. But you have not been revealed yet what these are and how to activate it.", false);
                            Music_mgr.play_hmm_sound();
                        }
                    }
                    else
                    {
                        // Maps the current map and trigger index to a blessing number 1 to 12,
                        // with -1 meaning no pairing. For example map 38 with index 11 gives 5,
                        // which then becomes quest 44. Index 10 is not paired on any map here, so
                        // it always ends in the warning below.
                        int questnumber_to_check = -1;
                        if (party.currentmap == 32 & text_updater_index == 12)
                        {
                            questnumber_to_check = 1;
                        }
                        else if (party.currentmap == 21 & text_updater_index == 12)
                        {
                            questnumber_to_check = 2;
                        }
                        else if (party.currentmap == 36 & text_updater_index == 12)
                        {
                            questnumber_to_check = 3;
                        }
                        else if (party.currentmap == 38 & text_updater_index == 12)
                        {
                            questnumber_to_check = 4;
                        }
                        else if (party.currentmap == 38 & text_updater_index == 11)
                        {
                            questnumber_to_check = 5;
                        }
                        else if (party.currentmap == 0 & text_updater_index == 12)
                        {
                            questnumber_to_check = 6;
                        }
                        else if (party.currentmap == 0 & text_updater_index == 11)
                        {
                            questnumber_to_check = 7;
                        }
                        else if (party.currentmap == 30 & text_updater_index == 12)
                        {
                            questnumber_to_check = 8;
                        }
                        else if (party.currentmap == 41 & text_updater_index == 12)
                        {
                            questnumber_to_check = 9;
                        }
                        else if (party.currentmap == 36 & text_updater_index == 11)
                        {
                            questnumber_to_check = 10;
                        }
                        else if (party.currentmap == 21 & text_updater_index == 11)
                        {
                            questnumber_to_check = 11;
                        }
                        else if (party.currentmap == 43 & text_updater_index == 12)
                        {
                            questnumber_to_check = 12;
                        }
                        if (questnumber_to_check > -1)
                        {
                            // Each blessing has its own quest slot at 39 + n, so quest 39 itself
                            // only gates access while quests 40 to 51 each record one monument as
                            // used.
                            int questnumber = 39 + questnumber_to_check;
                            // A fulfilled quest blocks reuse, so a monument's bonus is granted
                            // only once while its quest stays fulfilled.
                            if (party.what_is_queststatus(questnumber).Equals("fulfilled"))
                            {
                                SceneMgr.GetComponent<PopupManager>().popup_MapMood("\nYou have already invoked this monument and received a blessing.\n\n", false);
                            }
                            else
                            {
                                string message_to_show = "You read the carvings and they start to glow! You receive a blessing:\n";
                                // Each case appends its line to the popup text and raises one base
                                // stat on all six party slots, without checking whether a member
                                // is alive: resistances, evasion and speed get +5, strength and
                                // dexterity get +1.
                                switch (questnumber_to_check)
                                {
                                    case 1:
                                        message_to_show = message_to_show + "All players +5 resist lightning !\n";
                                        for (int i = 0; i < 6; i++)
                                        {
                                            players[i].plbasereselec = players[i].plbasereselec + 5;
                                        }
                                        break;
                                    case 2:
                                        message_to_show = message_to_show + "All players +5 resist cold !\n";
                                        for (int i = 0; i < 6; i++)
                                        {
                                            players[i].plbaserescold = players[i].plbaserescold + 5;
                                        }
                                        break;
                                    case 3:
                                        message_to_show = message_to_show + "All players +1 strength !\n";
                                        for (int i = 0; i < 6; i++)
                                        {
                                            players[i].plbaseSTR = players[i].plbaseSTR + 1;
                                        }
                                        break;
                                    case 4:
                                        message_to_show = message_to_show + "All players +5 evasion !\n";
                                        for (int i = 0; i < 6; i++)
                                        {
                                            players[i].plbaseevade = players[i].plbaseevade + 5;
                                        }
                                        break;
                                    case 5:
                                        message_to_show = message_to_show + "All players +1 dexterity !\n";
                                        for (int i = 0; i < 6; i++)
                                        {
                                            players[i].plbaseDEX = players[i].plbaseDEX + 1;
                                        }
                                        break;
                                    case 6:
                                        message_to_show = message_to_show + "All players +5 speed !\n";
                                        for (int i = 0; i < 6; i++)
                                        {
                                            players[i].plbasespeed = players[i].plbasespeed + 5;
                                        }
                                        break;
                                    case 7:
                                        message_to_show = message_to_show + "All players +5 resist paralysis !\n";
                                        for (int i = 0; i < 6; i++)
                                        {
                                            players[i].plbaseresparal = players[i].plbaseresparal + 5;
                                        }
                                        break;
                                    case 8:
                                        message_to_show = message_to_show + "All players +5 resist poison !\n";
                                        for (int i = 0; i < 6; i++)
                                        {
                                            players[i].plbaserespoison = players[i].plbaserespoison + 5;
                                        }
                                        break;
                                    case 9:
                                        message_to_show = message_to_show + "All players +5 resist magic !\n";
                                        for (int i = 0; i < 6; i++)
                                        {
                                            players[i].plbaseresmagic = players[i].plbaseresmagic + 5;
                                        }
                                        break;
                                    case 10:
                                        message_to_show = message_to_show + "All players +5 resist fire !\n";
                                        for (int i = 0; i < 6; i++)
                                        {
                                            players[i].plbaseresfire = players[i].plbaseresfire + 5;
                                        }
                                        break;
                                    case 11:
                                        message_to_show = message_to_show + "All players +5 resist critical hits !\n";
                                        for (int i = 0; i < 6; i++)
                                        {
                                            players[i].plbaserescrit = players[i].plbaserescrit + 5;
                                        }
                                        break;
                                    case 12:
                                        message_to_show = message_to_show + "All players +5 resist life draining !\n";
                                        for (int i = 0; i < 6; i++)
                                        {
                                            players[i].plbaseresdrain = players[i].plbaseresdrain + 5;
                                        }
                                        break;
                                    // Not reached with the pairing table above, since
                                    // questnumber_to_check is 1 to 12 here; it only logs, and the
                                    // insignia and quest update after the switch still run.
                                    default:
                                        Debug.LogWarning("untracked monument in map " + party.currentmap + ", lookid " + text_updater_index);
                                        break;
                                }
                                // Every blessing also adds one generated insignia to the party
                                // inventory, built from the fixed loot description passed to
                                // insignia_creator.
                                message_to_show = message_to_show + "\nYou also find a set of stones in your inventory that wasn't there before.";
                                party.partyinvitems.Add(insignia_creator.create_insignia(new Insignialootclass("geomancer", 100, new Insignialootclass.boost_wish[] { new Insignialootclass.boost_wish(100, "random", -1, 4, 8), new Insignialootclass.boost_wish(50, "random", -1, 6, 10), new Insignialootclass.boost_wish(20, "random", -1, 9, 13), new Insignialootclass.boost_wish(100, "any_small"), new Insignialootclass.boost_wish(40, "any_small"), new Insignialootclass.boost_wish(15, "any_med") }), false));
                                SceneMgr.GetComponent<PopupManager>().popup_MapMood(message_to_show, false);
                                Music_mgr.play_levelup_sound();
                                // Marked fulfilled last, after stats, item and popup, so the
                                // fulfilled check above blocks the next invocation.
                                party.update_quest_as_fulfilled(questnumber, false);
                            }
                        }
                        else
                        {
                            Debug.LogWarning("untracked monument in map " + party.currentmap +", lookid " + text_updater_index);
                        }
                    }
                }
                else
                {
                    // Reached for a text marker whose index is neither in look_texts nor 10 to 12;
                    // the player gets a generic line and the missing map text is logged.
                    MessageText.GetComponent<Text>().text = "YOU CANNOT MAKE OUT ANY READABLE TEXT.";
                    Debug.LogWarning("map " + party.currentmap +" should have looktext for index " + text_updater_index +" but hasn't.");
                    counter_till_message_cleared = 9;
                }
            }
            else if (the_tile_LOOK_perceptionlock_present.tile != -1)
            {
                // The layer-6 trigger number selects the entry in
                // themap.secretpassage_difficulties used for the perception roll.
                int the_index_for_the_secretpassage = SpriteTile.Tile.GetTrigger(last_set_LOOKcrosshair, 6);
                // Revealed passages are remembered by map and coordinates, so a second search
                // skips the roll and gives no further skill gain.
                if (party.have_I_revealed_a_secret_here(party.currentmap, last_set_LOOKcrosshair.x, last_set_LOOKcrosshair.y) == true)
                {
                    MessageText.GetComponent<Text>().text = "You see a previously discovered secret passage.";
                    counter_till_message_cleared = 9;
                }
                else
                {
                    bool make_it = false;
                    // If a question-mark notification is shown on this exact tile, the passage is
                    // found without a roll and without a skill gain check. The loop keeps scanning
                    // after a match but only ever sets the flag to true.
                    for (int i = 0; i < notifications_questionmarks_shown.Count; i++)
                    {
                        if (last_set_LOOKcrosshair.x == notifications_questionmarks_shown[i].x & last_set_LOOKcrosshair.y == notifications_questionmarks_shown[i].y)
                        {
                            make_it = true;
                        }
                    }
                    if (make_it == false)
                    {
                        // The y component of the rating is used as the party's perception value;
                        // multiplying by 1 as float and casting back leaves it unchanged.
                        Int2 save_highestperception = party.partyskill_highestpl_and_aggregate_rating(10);
                        int player_percept_result = (int)((float)1 * save_highestperception.y);
                        int the_diff_perceiving_this_secretpassage = themap.secretpassage_difficulties[the_index_for_the_secretpassage];

                        // Difficulty is scaled to 79 + 7 * difficulty percent with integer
                        // division, so at setting 3 it stays at 100 percent and lower settings
                        // reduce it. Example: setting 1 gives 86 percent, turning a passage
                        // difficulty of 50 into 43.
                        int percentage_to_be_underestimated = 79 + (7 * the_difficulty);
                        the_diff_perceiving_this_secretpassage = (the_diff_perceiving_this_secretpassage * percentage_to_be_underestimated) / 100;
                        int secretpassage_perception_result = calculate_perception_fluctuationoutcome(player_percept_result, true);
                        // The roll is floored at 2 and must be strictly greater than the scaled
                        // difficulty, so a scaled difficulty of 0 or 1 always succeeds while equal
                        // values fail.
                        secretpassage_perception_result = Mathf.Max(secretpassage_perception_result, 2);

                        if (secretpassage_perception_result > the_diff_perceiving_this_secretpassage)
                        {
                            party.check_for_skillgain_in_combined_skilluse(10, the_difficulty);
                            make_it = true;
                        }
                        else
                        {
                            MessageText.GetComponent<Text>().text = "You notice nothing of interest.";
                            counter_till_message_cleared = 9;
                        }
                    }

                    // Reached either through the notification shortcut or a won roll; recording
                    // the reveal makes later searches on this tile take the previously-discovered
                    // branch above.
                    if (make_it == true)
                    {
                        
                        Music_mgr.play_discovery_sound();
                        MessageText.GetComponent<Text>().text = "You discover a secret passage !";
                        counter_till_message_cleared = 9;
                        party.record_a_secret_being_revealed(party.currentmap, last_set_LOOKcrosshair.x, last_set_LOOKcrosshair.y);
                    }
                }
            }
            else if (the_tile_LOOK_loot_present.tile != -1)
            {
                // The layer-4 trigger number is the key into themap.rdmfind_specifics; zero or
                // unknown keys end in the error log below, with the message line left empty.
                int the_index_in_loot_specifics_for_the_loot = SpriteTile.Tile.GetTrigger(last_set_LOOKcrosshair, 4);
                if (the_index_in_loot_specifics_for_the_loot > 0 & themap.rdmfind_specifics.ContainsKey(the_index_in_loot_specifics_for_the_loot))
                {
                    // A looted find is remembered by map and coordinates, so afterwards the tile
                    // only shows a message; one map and index pair has its own wording.
                    if (party.have_I_looted_a_rdmfind_here(party.currentmap, last_set_LOOKcrosshair.x, last_set_LOOKcrosshair.y) == true)
                    {
                        if (the_index_in_loot_specifics_for_the_loot == 12 & party.currentmap == 59)
                        {
                            MessageText.GetComponent<Text>().text = "You look down upon Kratos' open chest, heart gone.";
                            counter_till_message_cleared = 9;
                        }//this could be considered magic numbers!!! awful!!! but it really does override normal function..
                        else
                        {
                            MessageText.GetComponent<Text>().text = "You previously found something here.  Now it is gone.";
                            counter_till_message_cleared = 9;
                        }
                    }
                    else
                    {
                        // Same shortcut as for secret passages: a question mark on this tile skips
                        // the roll. Unlike that path, the skill gain check further down still runs
                        // for shortcut finds, except for the special map and index pair.
                        bool make_it = false;
                        for (int i = 0; i < notifications_questionmarks_shown.Count; i++)
                        {
                            if (last_set_LOOKcrosshair.x == notifications_questionmarks_shown[i].x)
                            {
                                if(last_set_LOOKcrosshair.y == notifications_questionmarks_shown[i].y)
                                {
                                    make_it = true;
                                }
                            }
                        }
                        if (make_it == false)
                        {
                            Int2 save_highestperception = party.partyskill_highestpl_and_aggregate_rating(10);
                            int player_percept_result = (int)((float)1 * save_highestperception.y);
                            // The find's own difficulty_to_get goes through the same 79 + 7 *
                            // difficulty percent scaling, floor of 2 and strict comparison as
                            // secret passages.
                            int the_diff_perceiving_this_rdmfind = themap.rdmfind_specifics[the_index_in_loot_specifics_for_the_loot].difficulty_to_get;

                            int percentage_to_be_underestimated = 79 + (7 * the_difficulty);
                            the_diff_perceiving_this_rdmfind = (the_diff_perceiving_this_rdmfind * percentage_to_be_underestimated) / 100;
                            int loot_perception_result = calculate_perception_fluctuationoutcome(player_percept_result, true);
                            loot_perception_result = Mathf.Max(loot_perception_result, 2);

                            if (loot_perception_result > the_diff_perceiving_this_rdmfind)
                            {
                                make_it = true;
                            }
                            else
                            {
                                MessageText.GetComponent<Text>().text = "You notice nothing of interest.";
                                counter_till_message_cleared = 9;
                            }
                        }

                        if (make_it == true)
                        {
                            // Recorded as looted before any reward is handed out, so this tile
                            // cannot be searched for loot again even though give_loot then
                            // switches to the inventory.
                            party.record_a_rdmfind_being_looted(party.currentmap, last_set_LOOKcrosshair.x, last_set_LOOKcrosshair.y);
                            // One map and index pair replaces the normal reward: instead of
                            // give_loot it shows a story popup and registers quests 32, 34, 35 and
                            // 36, with no gold, items or skill gain check.
                            if (the_index_in_loot_specifics_for_the_loot == 12 & party.currentmap == 59)
                            {
                                SceneMgr.GetComponent<PopupManager>().popup_MapMood("You find Kratos' chest cracked open, and an odd-shaped blue object inside it. It feels powerful and magical, and you pick it up.\n<this is not an ordinary object, you need to discover more about it in order to use it>",false);
                                party.register_new_quest_and_timestamp(32);
                                party.register_new_quest_and_timestamp(34);
                                party.register_new_quest_and_timestamp(35);
                                party.register_new_quest_and_timestamp(36);

                                Music_mgr.play_levelup_sound();
                            } //this could be considered magic numbers!!! awful!!! but it really does override normal function..
                            else
                            {
                                // Normal finds get the skill gain check, the music stopped before
                                // the discovery sound, then give_loot rolls the contents and opens
                                // the inventory screen.
                                party.check_for_skillgain_in_combined_skilluse(10, the_difficulty);
                                Music_mgr.stop_music();
                                Music_mgr.play_discovery_sound();

                                give_loot(themap.rdmfind_specifics[the_index_in_loot_specifics_for_the_loot]);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError("invalid rdmfind id: " + the_index_in_loot_specifics_for_the_loot + " in map: " + party.currentmap);
                }
            }
            else
            {
                // No marker on any of the three layers; this message replaces the one cleared by
                // StopLookBtn_clicked.
                MessageText.GetComponent<Text>().text = "You notice nothing of interest.";
                counter_till_message_cleared = 9;
            }
        }
        else {
            // Searching without an active crosshair only logs; look mode has still been stopped
            // above.
            Debug.LogWarning("Search button click noted with LOOK_crosshair_active inactive");
        }

        // Runs on every path, after the crosshair is gone, so interaction markers around the party
        // are refreshed; StopLookBtn_clicked has already called it once before the search result
        // was applied.
        check_for_actionable_tiles(); // this is fine because we're already clearing the LOOK crosshairs
    }

    public void LookBtn_clicked() // place cursor
    {
        // Enters look mode: clears any movement crosshair, pathfinding state and walk buttons, and
        // shows the stop and search buttons.
        clear_crosshair();
        clear_pathfinding_variables();
        clear_all_walkbuttons();
        StopLookBtn.SetActive(true);
        SearchBtn.SetActive(true);
        LookModeactive = true;

        // The party's own tile is the default crosshair position, kept when neither branch below
        // moves it.
        last_set_LOOKcrosshair.x = 0 + party.posx;
        last_set_LOOKcrosshair.y = 0 + party.posy;


        bool show_some_crosshair = false;
        // A shown question-mark notification takes priority: the crosshair jumps to the first one
        // in the list, and show_some_crosshair stays false, so no selection is processed for it.
        if (notifications_questionmarks_shown.Count > 0)
        {
            last_set_LOOKcrosshair.x = notifications_questionmarks_shown[0].x;
            last_set_LOOKcrosshair.y = notifications_questionmarks_shown[0].y;
        }
        else
        {
            // Otherwise the 3 by 3 block around the party is scanned for layer-10 text markers, x
            // outer and y inner, each from -1 to 1; the last marker found wins. Example: markers
            // at offsets (-1,0) and (1,1) put the crosshair on (1,1).
            for (int i = -1; i < 2; i++)
            {
                for (int j = -1; j < 2; j++)
                {
                    TileInfo the_tile_LOOK_text_present = Tile.GetTile(new Int2(i + party.posx, j + party.posy), 10);
                    if (the_tile_LOOK_text_present.tile != -1)
                    {
                        last_set_LOOKcrosshair.x = i + party.posx;
                        last_set_LOOKcrosshair.y = j + party.posy;
                        show_some_crosshair = true;
                    }
                }
            }
        }

        // The crosshair is drawn in every case; process_LOOK_selection runs only when the scan
        // above found a text marker.
        show_green_LOOK_crosshair();
        if (show_some_crosshair == true) { process_LOOK_selection(new Int2(last_set_LOOKcrosshair.x, last_set_LOOKcrosshair.y), false); }
    }

    /// <summary>
    /// Deletes the crosshair tile at last_set_LOOKcrosshair, so it must run before that field is
    /// moved; otherwise the old tile stays on layer 14.
    /// </summary>
    void clear_LOOK_crosshair()
    {
        Tile.DeleteTile(last_set_LOOKcrosshair, 14);
        LOOK_crosshair_active = false;
    }

    /// <summary>
    /// Draws the crosshair at last_set_LOOKcrosshair on layer 14 and sets the active flag that
    /// SearchBtn_clicked copies before stopping look mode.
    /// </summary>
    void show_green_LOOK_crosshair()
    {
        LOOK_crosshair_active = true;
        Tile.SetTile(last_set_LOOKcrosshair, 14, 11, 189);
    }

    /// <summary>
    /// Draws a marker on tile layer 3 and remembers its position. Question-mark positions are later
    /// read by LookBtn_clicked to place the crosshair and by SearchBtn_clicked to skip perception
    /// rolls. Positions are appended without a duplicate check.
    /// </summary>
    void set_new_notification(Int2 pos, bool questionmark_not_exclamationmark)
    {
        if (questionmark_not_exclamationmark)
        {
            Tile.SetTile(pos, 3, 11, 183); // question mark
            notifications_questionmarks_shown.Add(pos);
        }
        else
        {
            Tile.SetTile(pos, 3, 11, 191); // exclamation mark
            notifications_exclamationmarks_shown.Add(pos);
        }
    }

    /// <summary>
    /// Same pattern for open markers: one layer-3 tile plus an entry in notifications_OPEN_shown;
    /// the TALK and USE variants below differ only in tile and list.
    /// </summary>
    void set_OPEN_notification(Int2 pos)
    {
        Tile.SetTile(pos, 3, 10, 280); // O..
        notifications_OPEN_shown.Add(pos);
    }

    void set_TALK_notification(Int2 pos)
    {
        Tile.SetTile(pos, 3, 10, 240); // word balloon
        notifications_TALK_shown.Add(pos);
    }

    void set_USE_notification(Int2 pos)
    {
        Tile.SetTile(pos, 3, 10, 200); // hand grabbing
        notifications_USE_shown.Add(pos);
    }

    /// <summary>
    /// Leaves look mode: removes the crosshair, refreshes interaction markers and empties the
    /// message line. SearchBtn_clicked calls it first, so these resets happen before any search
    /// result is written.
    /// </summary>
    public void StopLookBtn_clicked()
    {
        clear_LOOK_crosshair();
        check_for_actionable_tiles(); // so potential interactions ought to be shown...
        MessageText.GetComponent<Text>().text = string.Empty;
        counter_till_message_cleared = 9;
        LookModeactive = false;
    }

    /// <summary>
    /// Rolls the contents of a loot description and hands them to the inventory screen. Gold is
    /// added to the party at once; items and spellbooks are gathered in local lists, spellbooks are
    /// recorded on the party here, and both lists are copied into InventoryScreenHandler before the
    /// scene switches. Both callers in this file record the chest or find as looted before calling.
    /// </summary>
    void give_loot(MapClass.loot_specs thischest)
    {
        bool make_true = true;
        List<Itemclass> found_items = new List<Itemclass>();
        List<MapClass.spellbook_find_specs> found_spellbooks = new List<MapClass.spellbook_find_specs>();
        List<Int2> did_they_learn = new List<Int2>();

        // Unity's integer Random.Range excludes its upper bound, so the +1 makes max_gold
        // reachable; for min 10 and max 20 the gain is 10 to 20 inclusive.
        int gp_gain = UnityEngine.Random.Range(thischest.min_gold, thischest.max_gold + 1);
        SceneMgr.GetComponent<InventoryScreenHandler>().lootgoldgain = gp_gain;
        party.partygold = party.partygold + gp_gain;

        found_items = new List<Itemclass>();

        // Sums skill 10 proficiency over living members only (plhp above 0); the higher the sum,
        // the more likely the loop below adds extra items.
        int summed_highest_loot_plclass_skill = 0;
        for (int j = 0; j < 6; j++)
        {
            if (players[j].plhp > 0)
            {
               summed_highest_loot_plclass_skill += players[j].what_is_skill_prof(10, true);
            }
        }

        int max_items_not_accounting_for_loot_knowledge = thischest.max_rdm_items;
        // Starting item count is min_rdm_items to max_rdm_items inclusive.
        int amount_rdm_items_to_add_to_loot = UnityEngine.Random.Range(thischest.min_rdm_items, 1 + thischest.max_rdm_items);
        bool reduce_amount_of_random_items = false;
        // Each pass adds one item until max_rdm_items is reached or a pass fails, which ends the
        // loop. A pass succeeds if the skill sum beats a roll of 0 to 249, or if 40 plus a roll
        // from 1 to below difficulty * 10 exceeds 49. At difficulty 1 the second test reaches at
        // most 49 and never passes; at 2 it passes on rolls 10 to 19, 10 of 19 values.
        while (amount_rdm_items_to_add_to_loot < max_items_not_accounting_for_loot_knowledge & !reduce_amount_of_random_items)
        {//(up to) x  times, it check whether the biggest loot_knowledge in encountered chest will reduce the amount of rdm items. if it fails, it restores the original amount.
            if (summed_highest_loot_plclass_skill > UnityEngine.Random.Range(0, 250) | 40 + (UnityEngine.Random.Range(1, DM.GetComponent<SaveLoadScript>().difficulty * 10)) > 49)
            {//the bigger this test(and thus the % fo foiling), the easier than regular difficulty...
                amount_rdm_items_to_add_to_loot++;
            }
            else { reduce_amount_of_random_items = true; }
        }

        int general_lootchance_modifier = 0;//do NOT remove this one.. it is necessary for the little rise in chance before getting items in the ItemCharacteristics loop
        // The sum of all item spec chances is the range of the weighted pick below; with chances
        // 50, 30 and 20 it is 100.
        for (int i = 0; i < thischest.rdm_itemspecs.Count; i++)
        {
            general_lootchance_modifier += thischest.rdm_itemspecs[i].chance;
        }

        int chance_to_dodge_rdm_loot = 0;
        
        // One weighted pick per item. With a single spec the roll is skipped and spec 0 is always
        // used.
        for (int i = 0; i < amount_rdm_items_to_add_to_loot; i++)
        {
            int rdm_reference_loot_for_item_i = 0;
            Lootclass lootref_for_item_i = thischest.rdm_itemspecs[rdm_reference_loot_for_item_i];

            if (thischest.rdm_itemspecs.Count < 2)
            {
                // cannot dodge!!
            }
            else
            {
                // The roll is 0 to sum minus 1. The walk subtracts each spec's chance while that
                // chance is below the remaining roll. Example with 50, 30, 20 and a roll of 65: 50
                // is below 65, leaving 15; 30 is not below 15, so spec 1 is chosen. If the walk
                // runs past the last spec it rolls again from spec 0.
                chance_to_dodge_rdm_loot = UnityEngine.Random.Range(0, general_lootchance_modifier); //this rolls x between zero and the sum of all itemchance-s
                while (lootref_for_item_i.chance < chance_to_dodge_rdm_loot)
                {
                    chance_to_dodge_rdm_loot -= lootref_for_item_i.chance;
                    rdm_reference_loot_for_item_i++;
                    if (rdm_reference_loot_for_item_i >= thischest.rdm_itemspecs.Count)
                    {
                        Debug.LogWarning("problem: for chest, trying to find itemcharacteristics match for shop item, but it left the range. amount over: " + chance_to_dodge_rdm_loot + ".  will try again.");
                        chance_to_dodge_rdm_loot = UnityEngine.Random.Range(0, general_lootchance_modifier);
                        rdm_reference_loot_for_item_i = 0;
                    }
                    lootref_for_item_i = thischest.rdm_itemspecs[rdm_reference_loot_for_item_i];
                } // if repeats, this is how it increases chances for rare items.
            }//end of dealing with rdm items
            // add_item_to_loot turns the chosen spec into an item and tries to identify it.
            found_items.Add(add_item_to_loot(lootref_for_item_i));
        }

        // Chances are in hundredths of a percent against a roll of 0 to 9999: a value of 250 gives
        // 2.5 percent, 10000 or more always succeeds and 0 never does.
        if(thischest.minorinsignia_chance > UnityEngine.Random.Range(0,10000))
        {
            found_items.Add(insignia_creator.give_minor_insignia());
        }

        // Fixed items and then fixed insignias are always added, after the random ones.
        for (int i = 0; i < thischest.fixed_itemfinds.Count; i++)
        {
            found_items.Add(add_item_to_loot(thischest.fixed_itemfinds[i]));
        }//fixed items

        for (int i = 0; i < thischest.fixed_insigniafinds.Count; i++)
        {
            found_items.Add(insignia_creator.create_insignia(thischest.fixed_insigniafinds[i],false));
        }//fixed insignias

        // Same hundredths-of-a-percent scale as the minor insignia roll.
        if (thischest.minorspellbooks_chance > UnityEngine.Random.Range(0, 10000))
        {
            found_spellbooks.Add(spell_ref.give_random_minor_spellbook());
        }
        
        // Rolls a count from min_rdm_spellbooks to max_rdm_spellbooks inclusive; each slot then
        // succeeds independently with spellbooks_chancebyitem out of 10000 and takes a uniform
        // entry from rdm_spellbookspecs. Both the max and the per-item chance must be above zero
        // for any roll.
        if (thischest.max_rdm_spellbooks > 0 & thischest.spellbooks_chancebyitem > 0)
        {
            for (int i = UnityEngine.Random.Range(thischest.min_rdm_spellbooks, 1 + thischest.max_rdm_spellbooks), j = 0; j < i; j++)
            {
                if (UnityEngine.Random.Range(0, 10000) < thischest.spellbooks_chancebyitem)
                {
                    int reference_rdm_spellbook = UnityEngine.Random.Range(0, thischest.rdm_spellbookspecs.Count);
                    found_spellbooks.Add(thischest.rdm_spellbookspecs[reference_rdm_spellbook]);
                }
            }
        }
        // Fixed spellbooks are always added, after the random ones.
        for (int i = 0; i < thischest.fixed_spellbookfinds.Count; i++)
        {
            found_spellbooks.Add(thischest.fixed_spellbookfinds[i]);
        }//end of spellbook 

        did_they_learn = new List<Int2>();
        int spell_level_attained;
        int spell_level_intended;
        int spell_id;
        Int2 spell_and_level;

        for (int i = 0; i < found_spellbooks.Count; i++)
        {
            // Each book gets a level rolled inclusively between its own min and max.
            spell_level_attained = UnityEngine.Random.Range(found_spellbooks[i].min_spellbook_level, found_spellbooks[i].max_spellbook_level + 1);
            spell_level_intended = 0 + spell_level_attained;

            spell_id = found_spellbooks[i].spellid;
            spell_and_level = new Int2(spell_id, spell_level_attained);

            // Steps down past levels the party already owns for this spell. Example: rolled 3
            // while owning 3 and 2, so the book becomes level 1. If every level down to 1 is
            // owned, the count reaches 0 and the book keeps the rolled level.
            while (party.is_spellbook_owned(spell_id, spell_level_intended) == make_true & spell_level_intended > 0)
            {
                spell_level_intended--;
            }
            if (spell_level_intended >= 1)
            {
                spell_and_level.y = spell_level_intended;
            }

            // The spell and the book are recorded on the party directly here; loot_spellbooks
            // below only receives a copy of each pair.
            party.record_new_spell_discovered(spell_id);
            party.record_new_spellbook(spell_and_level.x, spell_and_level.y);

            did_they_learn.Add(spell_and_level);
        }

        // Main button clicks are turned off before the switch to the inventory.
        accepting_mainBtn_clicks = false;
        SceneMgr.GetComponent<InventoryScreenHandler>().loot_spellbooks = new List<Int2>();
        // Both hand-over loops walk backwards and remove as they go, so the inventory lists
        // receive entries in reverse found order: the last spellbook or item found comes first.
        // The handler lists are replaced with fresh ones on each call.
        for (int i = did_they_learn.Count - 1; i > -1; i--)
        {
            SceneMgr.GetComponent<InventoryScreenHandler>().loot_spellbooks.Add(new Int2(did_they_learn[i].x, did_they_learn[i].y));
            did_they_learn.RemoveAt(i);
        }
        SceneMgr.GetComponent<InventoryScreenHandler>().lootitems = new List<Itemclass>();
        Itemclass bufferitem;
        for (int i = found_items.Count - 1; i > -1; i--)
        {
            bufferitem = (found_items[i]);
            SceneMgr.GetComponent<InventoryScreenHandler>().lootitems.Add(bufferitem);
            found_items.RemoveAt(i);
        }

        // A pending crosshair removal is done now, before the world view is left.
        if (waiting_for_crosshair_removal)
        {
            waiting_for_crosshair_removal = false;
            clear_crosshair();
        }

        SceneMgr.GetComponent<SceneManagement>().go_to_inventory_from_worldview(0, false, true, false);
    }

    /// <summary>
    /// Builds a regular item from a rolled spec and sets identified to "YES" or "NO" from the
    /// party's identify attempt at the current difficulty. Insignia specs only log an error and
    /// return an empty new Itemclass, which the caller still adds to the loot.
    /// </summary>
    Itemclass add_item_to_loot(Lootclass rolled_lootclass)
    {
        Itemclass rolled_Item = new Itemclass();
        if (rolled_lootclass.itemclass.Equals("insignia"))
        {
            Debug.LogError("not supposed to call normal loot_add with insignia result");
        }
        else
        {
            rolled_Item = item_creator.give_item(rolled_lootclass);
            if (party.try_to_identify_itemfind(rolled_Item, DM.GetComponent<SaveLoadScript>().difficulty) == true)
            {
                rolled_Item.identified = "YES";
            }
            else
            {
                rolled_Item.identified = "NO";
            }
        }
        return rolled_Item;
    }

    /// <summary>
    /// Attempts to pick the chest at openable_chests[index]. Its difficulty_to_get is scaled by 79
    /// + 7 * difficulty percent and compared with the party's best skill-30 rating times a random
    /// 70 to 129 percent. Success records the chest as looted and calls give_loot; failure only
    /// shows a message hinting how far off the party is.
    /// </summary>
    void execute_open_chest(int index)
    {
        clear_pathfinding_variables();
        // Main button clicks are switched off at the start of every attempt, whatever the result.
        accepting_mainBtn_clicks = false;
        int its_x = openable_chests[index].x;
        int its_y = openable_chests[index].y;
        int its_ID = openable_chests[index].id;

        int the_difficulty = 0 + DM.GetComponent<SaveLoadScript>().difficulty;

        // ID 0 or an ID missing from chest_specifics only logs an error, without message or sound.
        if (its_ID > 0 & themap.chest_specifics.ContainsKey(its_ID))
        {
            MapClass.loot_specs thischest = themap.chest_specifics[its_ID];
            bool success = false;
            Int2 save_lockpickskill = party.partyskill_highestpl_and_aggregate_rating(30);
            int player_skill_result = (int)((float)1 * save_lockpickskill.y);
            int the_diff_torlab = thischest.difficulty_to_get;

            int percentage_to_be_underestimated = 79 + (7 * the_difficulty);
            the_diff_torlab = (the_diff_torlab * percentage_to_be_underestimated) / 100;

            string some_message_for_misunderstaiming = "Might want to retry.";
            // The hint compares the scaled difficulty with the party skill, adding 0.0001 to both
            // so zero skill does not divide by zero. Ratios above 1.05, 1.09, 1.18, 1.24 and 1.35
            // pick ever stronger wording; example: difficulty 60 against skill 50 is 1.2, giving
            // "May be beyond your skills.".
            float percentage_difference = ((float)(the_diff_torlab + 0.0001f) / (float)(player_skill_result + 0.0001f));
            if (percentage_difference > 1.05f) { some_message_for_misunderstaiming = "This looks tough."; if (percentage_difference > 1.09f) { some_message_for_misunderstaiming = "This looks very tough."; 
                        if (percentage_difference > 1.18f) { some_message_for_misunderstaiming = "May be beyond your skills."; if (percentage_difference > 1.24f) { some_message_for_misunderstaiming = "Too tough for you."; if (percentage_difference > 1.35f) { some_message_for_misunderstaiming = "Way beyond your skills."; } } } } } 


            // Five rolls of 0 to 9 on top of 70, plus a bonus of up to 14 that appears only when a
            // 1 to 99 roll exceeds 85: 70 to 129, used as a percentage. Example: skill 40 with a
            // fluctuation of 95 gives 38.
            int fluctuation_result = 70 + UnityEngine.Random.Range(0, 10) + UnityEngine.Random.Range(0, 10) + UnityEngine.Random.Range(0, 10) + UnityEngine.Random.Range(0, 10) + UnityEngine.Random.Range(0, 10) + Mathf.Max(0, UnityEngine.Random.Range(1, 100) - 85);

            int torlab_success_outcome = (player_skill_result * fluctuation_result) / 100;
            // A result below 1, as with skill 0, is replaced by three rolls of 0 to 2, a total of
            // 0 to 6.
            if (torlab_success_outcome < 1)
            {
                torlab_success_outcome = UnityEngine.Random.Range(0, 3) + UnityEngine.Random.Range(0, 3) + UnityEngine.Random.Range(0, 3);
            }
            bool used_spell_boost = false;
            // A pending unlock spell bonus is added once and reset to zero, whether the attempt
            // then succeeds or fails.
            if (unlockspellbenefit > 0)
            {
                torlab_success_outcome += unlockspellbenefit;
                used_spell_boost = true;
                unlockspellbenefit = 0;
            }
            // Floored at 2 and tested with a strict greater-than, so scaled difficulties of 0 or 1
            // always open.
            torlab_success_outcome = Mathf.Max(torlab_success_outcome, 2);
            if (torlab_success_outcome > the_diff_torlab)
            {
                success = true;
            }

            if (success == true)
            {
                // Recorded before the loot is rolled, so the chest counts as looted before
                // give_loot switches to the inventory.
                party.record_a_chest_being_looted(party.currentmap, its_x, its_y);

              Music_mgr.stop_music();
              Music_mgr.play_world_sound("unlock");

                party.check_for_skillgain_in_combined_skilluse(30, the_difficulty);
                give_loot(thischest);
            }
            else
            {
                if (used_spell_boost == false)
                {
                    MessageText.GetComponent<Text>().text = "You failed to pick the lock. " + some_message_for_misunderstaiming;
                    counter_till_message_cleared = 9;
                }
                else
                {
                    MessageText.GetComponent<Text>().text = "You failed to pick the lock, despite magic boost. " + some_message_for_misunderstaiming;
                    counter_till_message_cleared = 9;
                }
                Music_mgr.play_fail_sound();
            }
            // Runs after both outcomes, after the chest record has been updated on success.
            check_for_actionable_tiles();
        }
        else
        {
            Debug.LogError("undefined chestid in map " + party.currentmap +": " + its_ID);
        }
    }

    /// <summary>
    /// Attempts to open the door at openable_doors[index]. ID 8 doors need a key chosen by
    /// position, ID 1 always opens without a roll, and other IDs found in door_difficulties use the
    /// same scaled lockpicking roll as chests. Success records the door as unlocked for this map
    /// and position.
    /// </summary>
    void execute_open_door(int index)
    {
        clear_pathfinding_variables();
        accepting_mainBtn_clicks = false;
        int its_x = openable_doors[index].x;
        int its_y = openable_doors[index].y;
        int its_ID = openable_doors[index].id;
        int the_difficulty = 0 + DM.GetComponent<SaveLoadScript>().difficulty;

        // Key doors: themap picks the needed key from the door's coordinates, and the party either
        // holds it for this map or gets a failure message. No skill roll, spell bonus or skill
        // gain check is involved.
        if (its_ID == 8)
        {
            int needed_key_id = themap.what_key_needed_for_door8(its_x, its_y);
            if (party.do_I_have_the_key(party.currentmap, needed_key_id) == true)
            {
                party.record_a_door_being_unlocked(party.currentmap, its_x, its_y);
              Music_mgr.play_world_sound("unlock");

                MessageText.GetComponent<Text>().text = "You open the door with your key!";
                counter_till_message_cleared = 9;
            }
            else
            {
                MessageText.GetComponent<Text>().text = "This door requires a key.  Which you don't have yet.";
                counter_till_message_cleared = 9;
              Music_mgr.play_fail_sound();
            }
        }
        else if (its_ID > 0 & themap.door_difficulties.ContainsKey(its_ID))
        {

            int the_diff_torlab = themap.door_difficulties[its_ID];
            bool success = false;
            bool used_spell_boost = false;
            string some_message_for_misunderstaiming = "Might want to retry.";
            float percentage_difference = 1f;

            // ID 1 succeeds outright: no difficulty scaling, no roll, and a pending unlock spell
            // bonus is not consumed. It still reaches the skill gain check below.
            if (its_ID == 1)
            {
                success = true;
            }
            else
            {
                Int2 save_lockpickskill = party.partyskill_highestpl_and_aggregate_rating(30);
                int player_skill_result = (int)((float)1 * save_lockpickskill.y);
                int percentage_to_be_underestimated = 79 + (7 * the_difficulty);
                the_diff_torlab = (the_diff_torlab * percentage_to_be_underestimated) / 100;

                some_message_for_misunderstaiming = "Might want to retry.";
                percentage_difference = ((float)(the_diff_torlab + 0.0001f) / (float)(player_skill_result + 0.0001f));
                if (percentage_difference > 1.05f) { some_message_for_misunderstaiming = "This looks tough."; if (percentage_difference > 1.09f) { some_message_for_misunderstaiming = "This looks very tough."; 
                            if (percentage_difference > 1.18f) { some_message_for_misunderstaiming = "May be beyond your skills."; if (percentage_difference > 1.24f) { some_message_for_misunderstaiming = "Too tough for you."; if (percentage_difference > 1.35f) { some_message_for_misunderstaiming = "Way beyond your skills."; } } } } } 

                int fluctuation_result = 70 + UnityEngine.Random.Range(0, 10) + UnityEngine.Random.Range(0, 10) + UnityEngine.Random.Range(0, 10) + UnityEngine.Random.Range(0, 10) + UnityEngine.Random.Range(0, 10) + Mathf.Max(0, UnityEngine.Random.Range(1, 100) - 85);


                // Unlike chests, a result below 1 is not rerolled here; the floor of 2 below still
                // applies.
                int torlab_success_outcome = (player_skill_result * fluctuation_result) / 100;
                if (unlockspellbenefit > 0)
                {
                    torlab_success_outcome += unlockspellbenefit;
                    used_spell_boost = true;
                    unlockspellbenefit = 0;
                }
                torlab_success_outcome = Mathf.Max(torlab_success_outcome, 2);
                if (torlab_success_outcome > the_diff_torlab)
                {
                    success = true;
                }
            }

            // On success the message says whether the spell bonus was used, then the lockpicking
            // skill gain is checked.
            if (success == true)
            {
                party.record_a_door_being_unlocked(party.currentmap, its_x, its_y);
              Music_mgr.play_world_sound("unlock");
              if (used_spell_boost== false){
                    MessageText.GetComponent<Text>().text = "\nDoor unlocked!\n";
                    counter_till_message_cleared = 9;
                }
                else{
                    MessageText.GetComponent<Text>().text = "Door unlocked with some magic boost.";
                    counter_till_message_cleared = 9;
                }

                party.check_for_skillgain_in_combined_skilluse(30, the_difficulty);
            }
            else
            {
                if (used_spell_boost == false)
                {
                    MessageText.GetComponent<Text>().text = "You failed to pick the lock. " + some_message_for_misunderstaiming;
                    counter_till_message_cleared = 9;
                }
                else
                {
                    MessageText.GetComponent<Text>().text = "You failed to pick the lock, despite magic boost. " + some_message_for_misunderstaiming;
                    counter_till_message_cleared = 9;
                }
                Music_mgr.play_fail_sound();
            }
            check_for_actionable_tiles();
        }
        else
        {
            // ID 0 or an ID missing from door_difficulties only logs, as with chests.
            Debug.LogError("undefined doorid in map " + party.currentmap +": " + its_ID);
        }
    }

    /// <summary>
    /// The abort buttons only hide their panels; the choice state built for them, such as
    /// multichoice_reaction, stays as it is.
    /// </summary>
    public void abort_multichoice_Btn_click()
    {
        MultiChoicePanel.SetActive(false);
    }
    public void abort_choosespell_Btn_click()
    {
        ChooseMapSpellPanel.SetActive(false);
    }

    public void abort_choosespellTarget_Btn_click() {
        ChooseMapSpellTargetPanel.SetActive(false);
    }

    /// <summary>
    /// Builds the talk choices and then shows the panel with its header;
    /// passively_determine_talk_multichoices alone builds the same choices without showing it.
    /// </summary>
    void determine_and_show_talk_multichoices() // calls  passively_determine_talk_multichoices and is required because of popup_conversation
    {

        passively_determine_talk_multichoices();

        MultiChoiceInterActHeader.GetComponent<Text>().text = "TALK TO WHOM:";
        MultiChoicePanel.SetActive(true);
    }

    void passively_determine_talk_multichoices() // used by button, without opening it too... but this is required because the finding multichoice spot needs to be saved, so 'use' can be correct afterwards
    {
        // Replaces the reaction table, so only choices found in this call can be acted on. Button
        // indices 0 to 7 are the eight neighbours clockwise from up, where up is y + 1, and 8 is
        // the party's own tile.
        multichoice_reaction = new Dictionary<int, multichoice_reactionClass>();

        decide_talk_multichoice_for_direction(party.posx, party.posy + 1, 0); // up
        decide_talk_multichoice_for_direction(party.posx + 1, party.posy + 1, 1); // upright
        decide_talk_multichoice_for_direction(party.posx + 1, party.posy, 2); // right
        decide_talk_multichoice_for_direction(party.posx + 1, party.posy - 1, 3); // downright
        decide_talk_multichoice_for_direction(party.posx, party.posy - 1, 4); // down
        decide_talk_multichoice_for_direction(party.posx - 1, party.posy - 1, 5); // downleft
        decide_talk_multichoice_for_direction(party.posx - 1, party.posy, 6); // left
        decide_talk_multichoice_for_direction(party.posx - 1, party.posy + 1, 7); // upleft
        decide_talk_multichoice_for_direction(party.posx, party.posy, 8); // own position
    }

    /// <summary>
    /// Checks every talkable NPC against one cell. A match stores an NPC talk reaction with the
    /// NPC's list index, sets the button image from that NPC's picture id and shows the button. If
    /// several NPCs share the cell, the last one in talkable_NPCs overwrites the earlier ones.
    /// Buttons are only switched on here, never off.
    /// </summary>
    void decide_talk_multichoice_for_direction(int x, int y, int buttonindex)
    {
        for (int i = 0; i < talkable_NPCs.Count; i++)
        {
            int look_x = talkable_NPCs[i].x;
            int look_y = talkable_NPCs[i].y;
            if (x == look_x & y == look_y)
            {
                multichoice_reaction[buttonindex] = new multichoice_reactionClass("NPC", "talk", i);

                NPCclass this_NPC = NPC_ref.give_NPC(party.currentmap, talkable_NPCs[i].id);
                MultiChoiceImages[buttonindex].GetComponent<Image>().sprite = pic_ref.give_npc_pic(this_NPC.NPCpicid);
                MultiChoiceBtns[buttonindex].SetActive(true);
            }
        }
    }


}
