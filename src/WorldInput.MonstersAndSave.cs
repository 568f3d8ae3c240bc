using SpriteTile;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;
using UnityEngine.UI;

public partial class WorldInput : MonoBehaviour
{

	private void check_for_actionable_tiles()
	{
        unlockspellbenefit = 0;
        CHEAT_see_posx = party.posx;
        CHEAT_see_posy = party.posy;
        clear_all_walkbuttons();
        clear_all_notifications();
        accepting_mainBtn_clicks = true;
        int awesomeness = 0;
        awesomeness = awesomeness + DM.GetComponent<SaveLoadScript>().difficulty;
        
        for (int i=-3;i<4;i++)
        {
            for (int j=-3;j<4;j++)
            {
                TileInfo ltile = Tile.GetTile(new Int2(i + party.posx, j + party.posy), 6);//SECRET passage
                if (ltile.tile != -1)
                {
                    if (party.have_I_revealed_a_secret_here(party.currentmap, i + party.posx, j + party.posy))
                    {
                        set_new_notification(new Int2(i + party.posx, j + party.posy), false);
                    }
                }
            }
        }
        bool have_to_stop = false;
        for (int i = -1; i < 2; i++)
        {
            for (int j = -1; j < 2; j++)
            {
                TileInfo ltile = Tile.GetTile(new Int2(i + party.posx, j + party.posy), 6);//SECRET passage
                if (ltile.tile != -1)
                {
                    int ID = Tile.GetTrigger(new Int2(i + party.posx, j + party.posy), 6);
                    if (ID > 0 & ID < 5)//dif 1,2,3,4
                    {
                        if (party.have_I_revealed_a_secret_here(party.currentmap, i + party.posx, j + party.posy) == false)
                        {
                            Int2 highestpl_index_playerskillperception_and_aggregate_playerskillperception_rating = party.partyskill_highestpl_and_aggregate_rating(10);//in WorldInput Class
                            float random_modifier = .001f + (Random.Range(0, 4) + Random.Range(0, 4) + Random.Range(0, 4) + Random.Range(0, 4) + Random.Range(0, 4) + Random.Range(0, 4)
                                + Random.Range(0, 4) + Random.Range(0, 4) + Random.Range(0, 4) + Random.Range(0, 4) + Random.Range(0, 4)) / 100f;
                            int my_outcome = (int)((random_modifier + .334f)* highestpl_index_playerskillperception_and_aggregate_playerskillperception_rating.y);
                            int threshold = themap.secretpassage_difficulties[ID];
                            int scale_fac = 79 + 7 * awesomeness;
                            threshold = threshold * scale_fac / 100;
                            int perception_outcome = calculate_perception_fluctuationoutcome(my_outcome,true);
                            perception_outcome = Mathf.Max(perception_outcome, 2);
                            if (perception_outcome >= threshold)
                            {
                                party.check_for_skillgain_in_combined_skilluse(10, awesomeness);
                                set_new_notification(new Int2(i + party.posx, j + party.posy), true);
                                if (have_to_stop == false)
                                {
                                    have_to_stop = true;
                                    clear_pathfinding_variables();
                                    stop_dungeon_run();
                                    MessageText.GetComponent<Text>().text = "You notice something and stop. Click to SEARCH";
                                    counter_till_message_cleared = 9;
                                    Music_mgr.play_hmm_sound();
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("invalid secret id: " + ID);
                    }
                }
                TileInfo ltile2 = Tile.GetTile(new Int2(i + party.posx, j + party.posy), 4);//random findable
                if (ltile2.tile != -1)
                {
                    int ID = Tile.GetTrigger(new Int2(i + party.posx, j + party.posy), 4);
                    
                    if (ID > 0 & themap.rdmfind_specifics.ContainsKey(ID))
                    {
                        if (party.have_I_looted_a_rdmfind_here(party.currentmap, i + party.posx, j + party.posy) == false)
                        {
                            Int2 highestpl_index_playerskillperception_and_aggregate_playerskillperception_rating = party.partyskill_highestpl_and_aggregate_rating(10);//in WorldInput Class
                            int my_outcome = (int)(.334f * highestpl_index_playerskillperception_and_aggregate_playerskillperception_rating.y);
                            int threshold = themap.rdmfind_specifics[ID].difficulty_to_get;
                            int scale_fac = 79 + 7 * awesomeness;
                            threshold = threshold * scale_fac / 100;
                            int perception_outcome = calculate_perception_fluctuationoutcome(my_outcome, true);
                            perception_outcome = Mathf.Max(perception_outcome, 2);
                            if (perception_outcome > threshold)
                            {
                                party.check_for_skillgain_in_combined_skilluse(10, awesomeness);
                                set_new_notification(new Int2(i + party.posx, j + party.posy), true);
                                if (have_to_stop == false)
                                {
                                    have_to_stop = true;
                                    clear_pathfinding_variables();
                                    stop_dungeon_run();
                                    MessageText.GetComponent<Text>().text = "You notice something and stop. Click to SEARCH";
                                    counter_till_message_cleared = 9;
                                    Music_mgr.play_hmm_sound();
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("invalid rdmfind id: " + ID +" in map: "+ party.currentmap);
                    }
                }
            }
        }




        CastBtn.SetActive(true);
        LookBtn.SetActive(true);
        StopLookBtn.SetActive(false);
        SearchBtn.SetActive(false);
        RestBtn.SetActive(true);
        HelpBtn.SetActive(true);
        OptionsBtn.SetActive(true);
        MapBtn.SetActive(true);
        talkable_NPCs = new List<WorldInput.coords_and_index>();
        for (int i = -1; i < 2; i++)//TALK STUFF
        {
            for (int j = -1; j < 2; j++)
            {
                TileInfo ltile = Tile.GetTile(new Int2(i + party.posx, j + party.posy), 9);//NPCs
                if (ltile.tile != -1)
                {
                    int ID = Tile.GetTrigger(new Int2(i + party.posx, j + party.posy), 9);
                    if (ID > -1 & ID < 1+NPC_ref.max_NPCid_in_map(party.currentmap))
                    {
                        talkable_NPCs.Add(new WorldInput.coords_and_index(i + party.posx, j + party.posy,ID));
                        TalkBtn.SetActive(true);
                        set_TALK_notification(new Int2(i + party.posx, j + party.posy));
                        stop_dungeon_run();
                    }
                    else
                    {
                        Debug.LogError("undefined NPCid in map " + party.currentmap + ": " + ID);
                    }
                }
            }
        }
        openable_doors = new List<WorldInput.coords_and_index>();
        openable_chests = new List<WorldInput.coords_and_index>();
        
        for (int i = -1; i < 2; i++)//OBJECT tiles OPEN stuff
        {
            for (int j = -1; j < 2; j++)
            {
                int coord_x = i + party.posx;
                int coord_y = j + party.posy;
                TileInfo ltile = Tile.GetTile(new Int2(coord_x, coord_y), 7);
				if (ltile.tile != -1)
                {
                    int ltriggervalue = Tile.GetTrigger(new Int2(coord_x, coord_y), 7);
                    if (ltriggervalue > 100)
                    { //this object is a chest
                        int chest_ID = ltriggervalue - 100;
                        if (chest_ID > 0 & themap.chest_specifics.ContainsKey(chest_ID))
                        {
                            if (party.have_I_looted_a_chest_here(party.currentmap, coord_x, coord_y))
                            {
                                //do not inform of this chest as it has been looted before
                            }
                            else
                            {//inform
                                openable_chests.Add(new WorldInput.coords_and_index(coord_x, coord_y, chest_ID));
                                OpenBtn.SetActive(true);
                                set_OPEN_notification(new Int2(i + party.posx, j + party.posy));
                                stop_dungeon_run();
                            }
                        }
                        else
                        {
                            Debug.LogError("undefined chestid in map " + party.currentmap + ": " + chest_ID);
                        }
                    }
                    else
                    {//it is a door
                        int door_ID = 0 + ltriggervalue;
                        if (door_ID > 1 & themap.door_difficulties.ContainsKey(door_ID))
                        {
                            if (party.have_I_unlocked_a_door_here(party.currentmap, coord_x, coord_y))
                            {
                                //do not inform of this door as it has been unlocked before
                            }
                            else
                            {
                                openable_doors.Add(new WorldInput.coords_and_index(coord_x, coord_y, door_ID));
                                OpenBtn.SetActive(true);
                                set_OPEN_notification(new Int2(i + party.posx, j + party.posy));
                                stop_dungeon_run();
                            }
                        }
                        else if (door_ID == 1)
                        {
                        }
                        else
                        {
                            Debug.LogError("undefined doorid in map " + party.currentmap + ": " + door_ID);
                        }
                    }
                }
            }
        }
        usable_tiles_pos = new List<Int2>();
        usable_tiles_info = new List<Usable_Tile_Specs>();
        for (int i = -1; i < 2; i++)
        {
            for (int j = -1; j < 2; j++)
            {
                TileInfo ltile = Tile.GetTile(new Int2(i + party.posx, j + party.posy), 1);
                if (ltile.tile != -1)
                {
                    string thekey = "" + ltile.set + "@" + ltile.tile;
                    if (each_tile_combination_and_their_usability_type.ContainsKey(thekey))
                    {
                        string keyvalue = each_tile_combination_and_their_usability_type[thekey];
                        if (Types_of_usabilities.ContainsKey(keyvalue))
                        {
                            usable_tiles_pos.Add(new Int2(i + party.posx, j + party.posy));
                            usable_tiles_info.Add(Types_of_usabilities[keyvalue]);
                            UseBtn.SetActive(true);
                            set_USE_notification(new Int2(i + party.posx, j + party.posy));
                            stop_dungeon_run();
                        }
                        else
                        {
                            Debug.LogError("usable tile of type " + keyvalue + " noted, but not in types_of_u array");
                        }
                    }
                }
            }
        }
        for (int i = 0; i < themap.teleportpoints.Count; i++)
        {
            if (themap.teleportpoints[i].posx == party.posx & themap.teleportpoints[i].posy == party.posy)
            {
                TeleportBtnText.GetComponent<Text>().text = themap.teleportpoints[i].buttontext;
                affected_teleportpoint_index = 0 + i;
                TeleportBtn.SetActive(true);
                stop_dungeon_run();
            }
        }
    }

    private int what_is_spawncount(int mapnr, int spID)
    {
        while (mapnr >= party.monsterspawnerdata.Count)
        {
            party.monsterspawnerdata.Add(new List<int>());
        }
        List<int> listtowork = party.monsterspawnerdata[mapnr];
        while (spID >= listtowork.Count)
        {
            listtowork.Add(0);
        }
        return listtowork[spID];
    }

    private void undraw_monstergroup(int mgr_ID)
    {
        if (party.mgrposx.Count > mgr_ID & party.mgrposy.Count > mgr_ID & party.mgrspawneroriginID.Count > mgr_ID & party.mgrTypename.Count > mgr_ID)
        {
            Tile.DeleteTile(new Int2(party.mgrposx[mgr_ID], party.mgrposy[mgr_ID]), 2);
        }
        else
        {
            Debug.LogError("cannot process monstergroup[" + mgr_ID + "], not all arrays have enough data");
        }
    }

    private void draw_monstergroup(int mgr_ID)
    {
        if (party.mgrposx.Count > mgr_ID & party.mgrposy.Count > mgr_ID & party.mgrspottedparty.Count > mgr_ID & party.mgrspotted_by_party.Count > mgr_ID
            & party.mgrspawneroriginID.Count > mgr_ID & party.mgrTypename.Count > mgr_ID)
        {
            int mgr_type_ID = mon_ref.give_monstergrouptype_index(party.mgrTypename[mgr_ID]);
            int picindex = mon_ref.monstergroups[mgr_type_ID].picid;
            Tile.SetTile(new Int2(party.mgrposx[mgr_ID], party.mgrposy[mgr_ID]), 2, 6, picindex);
        }
        else
        {
            Debug.LogError("cannot process monstergroup[" + mgr_ID + "], not all arrays have enough data");
        }
    }

    private void spawnmonsters()
    {
        int mod = party.totalgametime % 280;
        bool night = false;
        if (mod > 150 & mod < 250)
        {
            night = true;
        }
        for (int s = 0; s < themap.monsterspawners.Count; s++)
        {
            MonsterSpawnerClass tempspawner = themap.monsterspawners[s];
            int posx = tempspawner.posx;
            int posy = tempspawner.posy;
            int spID = s;
            int spmgroupmax = tempspawner.maxever_spawnedgroups;
            string mgrname1 = tempspawner.monstergroupname;
            int sptoofar = tempspawner.spawn_too_far_to_spawn_DAY;
            int sptooclose = tempspawner.spawn_too_close_to_spawn_DAY;
            int spchance = tempspawner.spawn_change_DAY;
            int spradius = tempspawner.spawn_radius_DAY;
            int spmaxconc = tempspawner.max_around_at_one_time_DAY;

            if (night)
            {
                sptoofar = tempspawner.spawn_too_far_to_spawn_NIGHT;
                sptooclose = tempspawner.spawn_too_close_to_spawn_NIGHT;
                spchance = tempspawner.spawn_change_NIGHT;
                spradius = tempspawner.spawn_radius_NIGHT;
                spmaxconc = tempspawner.max_around_at_one_time_NIGHT;
            }

            int playerdist = Mathf.Abs(party.posx - posx);
            int dis = Mathf.Abs(party.posy - posy);
            if ((playerdist > sptooclose | dis > sptooclose) & (playerdist + dis < sptoofar))
            {
                int currentnrofgroups = 0; //no of mgropups from this spawner currentlly present

                for (int i = party.mgrspawneroriginID.Count - 1; i > -1; i--)
                {
                    if (spID == party.mgrspawneroriginID[i])
                    {
                        currentnrofgroups++;
                    }
                }
                int spawncount = what_is_spawncount(party.currentmap, spID);
                int luck = Random.Range(0, 1000);
                if (currentnrofgroups < spmaxconc & currentnrofgroups + spawncount < spmgroupmax & luck < spchance)
                {
                    bool success = false;
                    int x = 0;
                    int y = 0;
                    for (int i = 0; i < 15; i++)
                    {
                        x = posx + Random.Range(-spradius, spradius + 1);
                        y = posy + Random.Range(-spradius, spradius + 1);
                        bool possi = movementpossible(new Int2(x, y));
                        if (possi)
                        {
                            i = 16;
                            success = true;
                        }
                    }
                    if (success)
                    {
                        party.mgrposx.Add(x);
                        party.mgrposy.Add(y);
                        party.mgrspottedparty.Add(false);
                        party.mgrspotted_by_party.Add(false);
                        party.mgrTypename.Add(mgrname1);
                        party.mgrspawneroriginID.Add(spID);
                        draw_monstergroup(party.mgrTypename.Count - 1);
                        if (dis + playerdist < given_movestopvicinity + 1)
                        {
                            checkmonstersinvicinity();
                        }
                    }
                }
            }
        }
    }

    private void plfightcheck()
    {
        for (int i = party.mgrposx.Count - 1; i > -1; i--)
        {
            int distx = Mathf.Abs(party.posx - party.mgrposx[i]);
            int disty = Mathf.Abs(party.posy - party.mgrposy[i]);
            if (distx + disty == 1)
            {
                accepting_mainBtn_clicks = false;
                fights++;
                fightparticipants_mgrouptypeindex.Add(mon_ref.give_monstergrouptype_index(party.mgrTypename[i]));
                fightparticipants_spawnerorigin.Add(party.mgrspawneroriginID[i]);
                index_of_mgroups_to_remove_and_undraw.Add(i);
            }
        }
    }

    private void monstermoves()
    {
        bool fightactifranomaly = true;
        bool failed = false;
        int newx = 0;
        int newy = 0;
        int fi = 0;
        fi = party.mgrposx.Count - 1;
        for (; fi > -1; fi--)
        {
            int i = fi;
            int thisprocessed_mgroup_posx = party.mgrposx[i];
            int thisprocessed_mgroup_posy = party.mgrposy[i];

            if (Mathf.Abs(party.posx - thisprocessed_mgroup_posx) + Mathf.Abs(party.posy - thisprocessed_mgroup_posy) == 1)
            {//already fighting
                continue;
            }
            failed = false;
            int luck = Random.Range(0, 1000);
            int xdisttoplayer = party.posx - thisprocessed_mgroup_posx;
            int ydisttoplayer = party.posy - thisprocessed_mgroup_posy;
            int mgt_name_ID = mon_ref.give_monstergrouptype_index(party.mgrTypename[i]);
            int chance_to_pursue = mon_ref.monstergroups[mgt_name_ID].pursuechance_if_noticed;
            int range_from_which_it_can_notice = mon_ref.monstergroups[mgt_name_ID].pursuerange;
            int chance_to_move_randomly = mon_ref.monstergroups[mgt_name_ID].randommove_chance;
            bool monnotices = (Mathf.Abs(xdisttoplayer) < (1 + range_from_which_it_can_notice) & Mathf.Abs(ydisttoplayer) < (1 + range_from_which_it_can_notice));

            bool pursuit_possible = false;
            if (!monnotices)
            {
                party.mgrspottedparty[i] = false;
                party.mgrspotted_by_party[i] = false;
            }
            else if (party.mgrspottedparty[i])
            {
                pursuit_possible = true;
                if (party.mgrspotted_by_party[i] == false)
                {
                    party.mgrspotted_by_party[i] = true;
                    MessageText.GetComponent<Text>().text = "You think monsters have noticed you!";
                    counter_till_message_cleared = 0;
                }
            }
            else//not spotted monster
            {
                Int2 highestpl_index_playerskillperception_and_aggregate_playerskillperception_rating = party.partyskill_highestpl_and_aggregate_rating(11);//in WorldInput Class
                int my_outcome = (int)(1f * highestpl_index_playerskillperception_and_aggregate_playerskillperception_rating.y);
                int awesomeness = DM.GetComponent<SaveLoadScript>().difficulty;
                int threshold = 0 + mon_ref.monstergroups[mgt_name_ID].perception;
                int invisiblepenalty = (party.invisibilityspellstrength * 3 + Mathf.Abs(xdisttoplayer) + Mathf.Abs(ydisttoplayer)) / 6;
                int my_perception = my_outcome * Random.Range((75 - awesomeness), 130 - awesomeness) / 100 + Random.Range(-10, 11) + Mathf.Max(0, invisiblepenalty);
                int my_truesight_perception = my_perception - Mathf.Max(0, invisiblepenalty);
                int monster_perception = threshold * Random.Range(40 + 4 * awesomeness, 120) / 100;
                if (my_perception < monster_perception)//fail
                {//mon notices you
                    party.mgrspottedparty[i] = true;
                    pursuit_possible = true;
                    if (LOS_script.is_this_tile_visible(new Int2(thisprocessed_mgroup_posx, thisprocessed_mgroup_posy)) && party.mgrspotted_by_party[i] == false)
                    {
                        party.mgrspotted_by_party[i] = true;
                        MessageText.GetComponent<Text>().text = "You think monsters have noticed you!";
                        counter_till_message_cleared = 0;
                    }
                }
                else if (monster_perception < my_truesight_perception)
                {//monster surely noticed you, check for skill gain
                    party.check_for_skillgain_in_combined_skilluse(11, awesomeness);
                }
            }

            if (luck < chance_to_pursue & pursuit_possible == fightactifranomaly)
            {
                int poss_npos_x = 0;
                int poss_npos_y = 0;
                int poss_priority = -1;
                Int2 L_Int2 = new Int2(poss_npos_x, poss_npos_y);
                bool L_mp = false;
                List<int> candsx = new List<int>();
                List<int> candsy = new List<int>();
                List<int> candsp = new List<int>();

                poss_npos_x = thisprocessed_mgroup_posx - 1;
                poss_npos_y = thisprocessed_mgroup_posy;
                L_Int2 = new Int2(poss_npos_x, poss_npos_y);
                L_mp = movementpossible(L_Int2);
                if (L_mp)
                {
                    if (Mathf.Abs(xdisttoplayer) > Mathf.Abs(party.posx - poss_npos_x))
                    {
                        poss_priority = 2;
                    }
                    else if (Mathf.Abs(xdisttoplayer) < Mathf.Abs(party.posx - poss_npos_x) & Mathf.Abs(ydisttoplayer) == 0)
                    {
                        poss_priority = 0;
                    }
                    else
                    {
                        poss_priority = 1;
                    }
                    candsx.Add(poss_npos_x);
                    candsy.Add(poss_npos_y);
                    candsp.Add(poss_priority);
                }
                poss_npos_x = thisprocessed_mgroup_posx + 1;
                poss_npos_y = thisprocessed_mgroup_posy;
                L_Int2 = new Int2(poss_npos_x, poss_npos_y);
                L_mp = movementpossible(L_Int2);
                if (L_mp)
                {
                    if (Mathf.Abs(xdisttoplayer) > Mathf.Abs(party.posx - poss_npos_x))
                    {
                        poss_priority = 2;
                    }
                    else if (Mathf.Abs(xdisttoplayer) < Mathf.Abs(party.posx - poss_npos_x) & Mathf.Abs(ydisttoplayer) == 0)
                    {
                        poss_priority = 0;
                    }
                    else
                    {
                        poss_priority = 1;
                    }
                    candsx.Add(poss_npos_x);
                    candsy.Add(poss_npos_y);
                    candsp.Add(poss_priority);
                }
                poss_npos_x = thisprocessed_mgroup_posx;
                poss_npos_y = thisprocessed_mgroup_posy - 1;
                L_Int2 = new Int2(poss_npos_x, poss_npos_y);
                L_mp = movementpossible(L_Int2);
                if (L_mp)
                {
                    if (Mathf.Abs(ydisttoplayer) > Mathf.Abs(party.posy - poss_npos_y))
                    {
                        poss_priority = 2;
                    }
                    else if (Mathf.Abs(ydisttoplayer) < Mathf.Abs(party.posy - poss_npos_y) & Mathf.Abs(xdisttoplayer) == 0)
                    {
                        poss_priority = 0;
                    }
                    else
                    {
                        poss_priority = 1;
                    }
                    candsx.Add(poss_npos_x);
                    candsy.Add(poss_npos_y);
                    candsp.Add(poss_priority);
                }
                poss_npos_x = thisprocessed_mgroup_posx;
                poss_npos_y = thisprocessed_mgroup_posy + 1;
                L_Int2 = new Int2(poss_npos_x, poss_npos_y);
                L_mp = movementpossible(L_Int2);
                if (L_mp)
                {
                    if (Mathf.Abs(ydisttoplayer) > Mathf.Abs(party.posy - poss_npos_y))
                    {
                        poss_priority = 2;
                    }
                    else if (Mathf.Abs(ydisttoplayer) < Mathf.Abs(party.posy - poss_npos_y) & Mathf.Abs(xdisttoplayer) == 0)
                    {
                        poss_priority = 0;
                    }
                    else
                    {
                        poss_priority = 1;
                    }
                    candsx.Add(poss_npos_x);
                    candsy.Add(poss_npos_y);
                    candsp.Add(poss_priority);
                }

                if (candsx.Count > 0)
                {
                    failed = true;
                    int bestP = 0;
                    if (candsp.Contains(2))
                    {
                        bestP = 2;
                    }
                    else if (candsp.Contains(1))
                    {
                        bestP = 1;
                    }
                    int moveind = -1;
                    while (moveind < 0)
                    {
                        int candi = Mathf.Max(0, Mathf.Min(candsx.Count - 1, Random.Range(0, 10000 * candsx.Count) / 10000));
                        if (candsp[candi] == bestP)
                        {
                            moveind = candi;
                        }
                    }
                    newx = candsx[moveind];
                    newy = candsy[moveind];
                }
                else
                {
                    failed = false;
                }
            }
            else
            {
                int luck2 = Random.Range(0, 1000);

                if (luck2 < chance_to_move_randomly & !(Mathf.Abs(xdisttoplayer) > 30 | Mathf.Abs(ydisttoplayer) > 30 | Mathf.Abs(ydisttoplayer) + Mathf.Abs(xdisttoplayer) > 45))
                {
                    failed = true;
                    if (Random.Range(0, 2) == 1)
                    {
                        if (Random.Range(0, 2) == 1)
                        {
                            newx = 1 + thisprocessed_mgroup_posx;
                            newy = 0 + thisprocessed_mgroup_posy;
                        }
                        else
                        {
                            newx = -1 + thisprocessed_mgroup_posx;
                            newy = 0 + thisprocessed_mgroup_posy;
                        }
                    }
                    else
                    {
                        if (Random.Range(0, 2) == 1)
                        {
                            newx = 0 + thisprocessed_mgroup_posx;
                            newy = 1 + thisprocessed_mgroup_posy;
                        }
                        else
                        {
                            newx = 0 + thisprocessed_mgroup_posx;
                            newy = -1 + thisprocessed_mgroup_posy;
                        }
                    }
                }
                else
                {
                    failed = false;
                }
            }
            if (failed)
            {
                Int2 L_Int2 = new Int2(newx, newy);
                bool L_mp = movementpossible(L_Int2);
                if (L_mp)
                {
                    undraw_monstergroup(i);
                    party.mgrposx[i] = newx;
                    party.mgrposy[i] = newy;
                    draw_monstergroup(i);
                    xdisttoplayer = party.posx - newx;
                    ydisttoplayer = party.posy - newy;
                    if ((xdisttoplayer == 0 & Mathf.Abs(ydisttoplayer) == 1) | (ydisttoplayer == 0 & Mathf.Abs(xdisttoplayer) == 1))
                    {
                        int distx = Mathf.Abs(party.posx - party.mgrposx[i]);
                        int disty = Mathf.Abs(party.posy - party.mgrposy[i]);
                        if (distx + disty == 1)
                        {
                            accepting_mainBtn_clicks = false;
                            fights++;
                            fightparticipants_mgrouptypeindex.Add(mon_ref.give_monstergrouptype_index(party.mgrTypename[i]));
                            fightparticipants_spawnerorigin.Add(party.mgrspawneroriginID[i]);
                            index_of_mgroups_to_remove_and_undraw.Add(i);
                            return;
                        }
                    }
                }
            }
        }
        checkmonstersinvicinity();
    }

    private void remove_mgroup(int mgr_ID)
    {
        if (party.mgrposx.Count > mgr_ID & party.mgrposy.Count > mgr_ID & party.mgrspawneroriginID.Count > mgr_ID & party.mgrTypename.Count > mgr_ID)
        {
            party.mgrposx.RemoveAt(mgr_ID);
            party.mgrposy.RemoveAt(mgr_ID);
            party.mgrspottedparty.RemoveAt(mgr_ID);
            party.mgrspotted_by_party.RemoveAt(mgr_ID);
            party.mgrspawneroriginID.RemoveAt(mgr_ID);
            party.mgrTypename.RemoveAt(mgr_ID);
            if (monstersrecentlyseennexttoparty.Contains(mgr_ID))
            {
                monstersrecentlyseennexttoparty.RemoveAt(monstersrecentlyseennexttoparty.IndexOf(mgr_ID));
            }
        }
        else
        {
            Debug.LogError("cannot process monstergroup[" + mgr_ID + "] removal, not all arrays have enough data");
        }
    }

    private void despawnmonsters()
    {
        int mod = party.totalgametime % 280;
        bool night = false;
        if (mod > 135 & mod < 265)
        {
            night = true;
        }
        for (int i = party.mgrposx.Count - 1; i > -1; i--)
        {
            int spawneroriginID = party.mgrspawneroriginID[i];
            if (themap.monsterspawners.Count > spawneroriginID)
            {
                MonsterSpawnerClass tempspawner = themap.monsterspawners[spawneroriginID];
                int despawndist = tempspawner.despawn_min_distance_party_to_spawn;
                int despawndist2 = tempspawner.despawn_min_distance_party_to_mgroup;
                int despawnchance = tempspawner.despawn_DAY_chance;
                if (night)
                {
                    despawnchance = tempspawner.despawn_NIGHT_chance;
                }
                int x = party.mgrposx[i];
                int y = party.mgrposy[i];
                int luck = Random.Range(0, 1000);
                int playertomondist = Mathf.Abs(party.posx - x);
                int playertomondisty = Mathf.Abs(party.posy - y);
                int playertospawndist = Mathf.Abs(party.posx - tempspawner.posx);
                int playertospawndisty = Mathf.Abs(party.posy - tempspawner.posy);
                if (luck < despawnchance & playertomondist + playertomondisty > despawndist2 & playertospawndist + playertospawndisty > despawndist)
                {
                    undraw_monstergroup(i);
                    remove_mgroup(i);
                }
            }
            else
            {
                Debug.LogError("could not try and despawn active monstergroup associated with spawnerId "+ spawneroriginID + "as that spawner ID is >= spawner.Count of " + themap.monsterspawners.Count);
            }
        }
    }

    private void party_timepasses()
    {
        bool playercanregenspifmaphasitforthis = true;
        int numb1 = (10 + themap.maptimescale) / 2;
        int numb2 = 1550 + Mathf.Min(5, DM.GetComponent<SaveLoadScript>().difficulty) * 150;
        for (int i = 0; i < 6; i++)
        {
            if (players[i].plhp > 0)
            {
                if (players[i].plhp < players[i].plhpmax)
                {
                    int small1 = 4 * (players[i].plhpregen * players[i].plhpmax / numb2) * numb1;
                    if (players[i].plhpmax > 2000)
                    {
                        small1 = 400 * (players[i].plhpregen / 100 * players[i].plhpmax / numb2) * numb1;
                    }
                    if (in_rest_mode)
                    {
                        small1 = small1 * 12;
                    }
                    players[i].plhpsmallcount = players[i].plhpsmallcount + small1;
                    if (players[i].plhpsmallcount > 50000)
                    {
                        int heal = players[i].plhpsmallcount / 50000;
                        players[i].plhpsmallcount = players[i].plhpsmallcount - heal * 50000;
                        players[i].plhp = Mathf.Min(players[i].plhpmax, players[i].plhp + heal);
                    }
                }
                if (players[i].plsp < players[i].plspmax & themap.map_allows_for_sp_regen == playercanregenspifmaphasitforthis)
                {
                    int small2 = Mathf.Max(1000, players[i].plspregen) * Mathf.Max(players[i].plspmax, 60) / numb2 * numb1;
                    if (players[i].plspmax > 3000)
                    {
                        small2 = Mathf.Max(1000, players[i].plspregen) * Mathf.Max(players[i].plspmax / 50, 60) / numb2 * numb1 * 50;
                    }
                    if (in_rest_mode)
                    {
                        small2 = small2 * 12;
                    }
                    players[i].plspsmallcount = players[i].plspsmallcount + small2;
                    if (players[i].plspsmallcount > 25000)
                    {
                        int spbons = players[i].plspsmallcount / 25000;
                        players[i].plspsmallcount = players[i].plspsmallcount - spbons * 25000;
                        players[i].plsp = Mathf.Min(players[i].plspmax, players[i].plsp + spbons);
                    }
                }
            }
        }
        update_hpspdisplay();
    }

    public void update_hpspdisplay()
    {
        int hp = 0;
        int sp = 0;
        int hpmax = 0;
        int spmax = 0;
        float barlength = 0;
        for (int i = 0; i < 6; i++)
        {
            if (playerpics_need_to_be_set)
            {
                playerpicsBtn[i].GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[i].plclass, players[i].plpic_index);
            }
            hp = players[i].plhp;
            hpmax = players[i].plhpmax;
            if (hpmax < 1)
            {
                barlength = 0;
            }
            else
            {
                barlength = Mathf.Clamp((.0001f + hp) / (.0001f + hpmax), 0f, 1f);
            }
            RectTransform thebar = playerhpbar[i].transform.GetComponent<RectTransform>();
            thebar.anchorMax = new Vector2(barlength, thebar.anchorMax.y);

            sp = players[i].plsp;
            spmax = players[i].plspmax;
            if (spmax < 1)
            {
                barlength = 0;
            }
            else
            {
                barlength = Mathf.Clamp((.0001f + sp) / (.0001f + spmax), 0f, 1f);
            }
            RectTransform thebar2 = playerspbar[i].transform.GetComponent<RectTransform>();
            thebar2.anchorMax = new Vector2(barlength, thebar2.anchorMax.y);

            if (hp < 1)
            {
                playeroverlaypics[i].GetComponent<Image>().sprite = DEATH_sprite;
                playeroverlaypics2[i].GetComponent<Image>().sprite = DEATH_sprite;
            }
            else if (players[i].pllevelups > 0)
            {
                playeroverlaypics[i].GetComponent<Image>().sprite = LEVELUP_sprite;
                playeroverlaypics2[i].GetComponent<Image>().sprite = EMPTY_sprite;
            }
            else
            {
                playeroverlaypics[i].GetComponent<Image>().sprite = EMPTY_sprite;
                playeroverlaypics2[i].GetComponent<Image>().sprite = EMPTY_sprite;
            }
        }
        playerpics_need_to_be_set = false;
    }

    private bool does_Int2list_contain_Int2(List<Int2> thelist, Int2 candidate)
    {
        bool currentresult = false;
        for (int i = 0; i < thelist.Count; i++)
        {
            Int2 curr = new Int2(thelist[i].x, thelist[i].y);
            if (curr.x == candidate.x & thelist[i].y == candidate.y)
            {
                currentresult = true;
            }
        }
        return currentresult;
    }

    /// <summary>
    /// returns -1 if not in there, the index positio else
    /// </summary>
    private int does_ShortestPathSteplist_contain_SPS(List<WorldInput.ShortestPathStep> thelist, WorldInput.ShortestPathStep thestep)
    {
        int result = -1;
        for (int i = 0; i < thelist.Count; i++)
        {
            if (thelist[i].position.x == thestep.position.x & thelist[i].position.y == thestep.position.y)
            {
                result = 0 + i;
            }
        }
        return result;
    }

    private void draw_party()
    {
        set_tileposition(party.posx, party.posy, true);

        clear_visibility_overrides();
        update_visibility(1);
        update_lighting();
        Tile.SetTile(new Int2(party.posx, party.posy), 2, 13, 0);//draw player
        cartographmap();
    }

    private void remove_party()
    {
        Tile.DeleteTile(new Int2(party.posx, party.posy), 2);
    }

	public void save_Btn_clicked()
	{
        SavingPopupPanel.SetActive(true);
        SavingPopupHintLabel.GetComponent<Text>().text = "" + Wiki_mgr.give_random_hint();
        going_through_timed_sequence = true;
        sequencetrigger = Time.time + .1f;
        sequence_instructions = "saving";
    }
}
