/*
 * Runs the NPC conversation screen and two side screens, skill training and guild membership, as
 * one Unity component. Its inspector-wired GameObjects are switched on and off so that one pair of
 * left and right panels shows at a time. initiate_my_stuff must run first, to fetch the
 * referencers, party and player list from the DM object; initiate_dialoguescreen_and_show_welcome
 * then loads an NPC and greets the party. Asking a topic goes through show_npc_response, which
 * prints the answer, applies quest impacts whose trigger matches, and feeds follow-on topics back
 * into the party's topic lists and the paged topic buttons. The train and guild buttons hand off
 * to display_current_trainerskill and prepare_guild_view, which compute eligibility, costs and
 * gains from party and player state and write the results back into that shared state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SpriteTile;


public class NPCScreenHandler : MonoBehaviour
{
    /// <summary>
    /// Set on each call to initiate_dialoguescreen_and_show_welcome. It is reused as the NPC key
    /// when recording topics, unlocks and the shop entry, and in the prefix that category 0 topics
    /// carry.
    /// </summary>
    private int NPCid; // id into NPCref
    /// <summary>
    /// Looked up from NPC_ref with the current map and NPCid. Every dialogue, train and guild
    /// method reads it, so none of them work before initiate_dialoguescreen_and_show_welcome has
    /// run.
    /// </summary>
    private NPCclass theNPC;
    /// <summary>
    /// Only ever set to "dialogue" here; backBtn_clicked leaves the screen only while it holds that
    /// value.
    /// </summary>
    private string NPC_display;  // dialogue , training
    /// <summary>
    /// Parallel to followontopics_categories: entry i of one belongs to entry i of the other. Both
    /// lists are rebuilt on every show_npc_response call and read by the follow-on buttons, which
    /// show at most the first four entries.
    /// </summary>
    private List<string> followontopics_displayed;
    private List<int> followontopics_categories;
    /// <summary>
    /// Index of the selected topic category, 0 to 3, as coloured by update_category_buttons.
    /// Category 0 is the NPC's own category, whose stored entries carry a map and NPC prefix.
    /// </summary>
    private int topic_category_displayed;
    /// <summary>
    /// Index into topics_displayable of the topic on the first of the nine question buttons. It
    /// moves in steps of nine and is reset to 0 whenever the list is rebuilt.
    /// </summary>
    private int first_topic_shown;
    /// <summary>
    /// update_topicsdisplay calls Equals on this value, so it must be set before that call; the
    /// "last used" value yields an empty topic list.
    /// </summary>
    private string topic_sorting; // when heard, last used

    /// <summary>
    /// Texts currently offered on the question buttons, rebuilt by update_topicsdisplay.
    /// topic_clicked indexes it with first_topic_shown plus the button number.
    /// </summary>
    private List<string> topics_displayable;

    // BUGFIX helpers

    public List<GameObject> to_be_sized_medium_buttons;
    /// <summary>
    /// Every button in this list and the medium list above has its sprite replaced from the image
    /// referencer by choose_button_sizes, during initiate_my_stuff.
    /// </summary>
    public List<GameObject> to_be_sized_big_buttons;

    // dialogue panel
    public GameObject DialogueLeftPanel;
    public GameObject NPCNameText;
    public GameObject NPCImage;
    public GameObject NPCSmileyImage;
    public GameObject NPCAnswerText;

    public GameObject FollowonTopicsPanel;
    public List<GameObject> FollowonBtns;
    public List<GameObject> FollowonBtnTexts;
    public GameObject TrainBtn;
    public GameObject ShopBtn;
    public GameObject GuildBtn;

    public GameObject DialogueRightPanel;
    public List<GameObject> CategoryBtns;
    public List<GameObject> QuestionBtns;
    public List<GameObject> QuestionBtnTexts;
    public GameObject TopicCounterText;
    public GameObject TopicsPlusBtn;
    public GameObject TopicsMinusBtn;

    // train panel
    public GameObject TrainLeftPanel;
    public GameObject TrainerNameText;
    public GameObject TrainerImage;
    public GameObject TrainerSmileyImage;
    public GameObject TrainedSkillNameText;
    /// <summary>
    /// All entries receive the same skill sprite, or the question mark for a locked skill. The
    /// loops go by Count, not by a fixed three.
    /// </summary>
    public List<GameObject> TrainedSkillImages; // 3 of them
    public GameObject TrainedSkillUpBtn;
    public GameObject TrainedSkillDownBtn;
    public GameObject TrainedSkillCounterText;
    public GameObject TrainedSkillDescriptionText;

    public GameObject TrainRightPanel;
    /// <summary>
    /// Indexed 0 to 5 by party slot. Only the overlay picture of the slot in player_getting_trained
    /// is left active.
    /// </summary>
    public List<GameObject> playerpics;
    public List<GameObject> playeroverlaypics;

    public GameObject TalentpointText;
    public GameObject TalentpointGreentick;
    public GameObject TalentpointRedcross;
    public GameObject CurrentProficiencyText;
    public GameObject ClassmaxText;
    public GameObject ClassmaxGreentick;
    public GameObject ClassmaxRedcross;
    public GameObject TrainermaxText;
    public GameObject TrainerGreentick;
    public GameObject TrainerRedcross;
    public GameObject GoldText;
    public GameObject GoldGreentick;
    public GameObject GoldRedcross;
    public GameObject TrainImpactText;
    public GameObject TrainNowBtn;
    public GameObject TrainDenyText;


    /// <summary>
    /// Party slot, 0 to 5, whose skills, talent points and class limits the train panel evaluates.
    /// It is reset to 0 each time the train panel opens.
    /// </summary>
    public int player_getting_trained;
    /// <summary>
    /// Changed by the up and down buttons with no bounds check of its own. It stays in range
    /// because display_current_trainerskill hides the up button on the last skill and the down
    /// button on the first.
    /// </summary>
    public int trainer_skill_chosen; // index as in trainer's list
    // these 3 values need to be returned for SaveGame application
    public int goldcost;
    /// <summary>
    /// With goldcost above, these are written by display_current_trainerskill and read back by
    /// TrainNowBtn_clicked. The display must therefore have run for the current player and skill
    /// before training is applied.
    /// </summary>
    public int skillgain;
    public int skillid;

    // guild panel

    public GameObject GuildLeftPanel;
    public GameObject GuildRightPanel;
    public GameObject GuildNameText;
    public GameObject GuildLeaderPic;
    public GameObject GuildLeaderNameText;
    public GameObject GuildInfoViewBtn;
    public GameObject GuildInfoText;
    public GameObject GuildClassChangeViewBtn;
    public GameObject GuildClassChangePanel;
    public GameObject GuildChangeDetailText;
    public GameObject GuildChangerImage;
    public GameObject GuildChangerIntroText;
    public GameObject GuildChangerPlusBtn;
    public GameObject GuildChangerMinusBtn;
    public GameObject GuildChangeExecuteBtn;
    public GameObject GuildEntryViewBtn;
    public GameObject GuildQuestPanel;
    public GameObject GuildQuestDescription;
    public GameObject GuildQuestImage;
    public GameObject GuildQuestOUTSTANDINGLabel;
    public GameObject GuildQuestGIVENLabel;
    public GameObject GuildQuestDONELabel;
    public GameObject GuildCongratulationsPanel;
    public GameObject GuildNewMemberImage;
    public GameObject GuildNewMemberStatsText;
    public GameObject GuildNewMemberMessage;

    //--- general ---

    public GameObject DM;
    /// <summary>
    /// SceneMgr carries MusicMgr, SceneManagement and InventoryScreenHandler, which supply sounds,
    /// leaving the screen, the shop and guild item creation. DM, above, carries the referencers,
    /// Gamedata and SaveLoadScript; difficulty is read from it each time a quest reward or exp
    /// value is computed.
    /// </summary>
    public GameObject SceneMgr;
    public GameObject WorldViewMgr;
    [HideInInspector]
    private ImageReferencer pic_ref;
    [HideInInspector]
    private NPCReferencer NPC_ref;
    [HideInInspector]
    private NameReferencer name_ref;
    [HideInInspector]
    private SkillReferencer skill_ref;
    [HideInInspector]
    private SpellReferencer spell_ref;
    [HideInInspector]
    private QuestReferencer quest_ref;
    /// <summary>
    /// Shared party state. Every panel reads and writes quest statuses, gold, inventory, topics and
    /// unlocks through it.
    /// </summary>
    [HideInInspector]
    public Partyclass party;
    /// <summary>
    /// Expected to hold at least six entries, since every party loop here runs i from 0 to 5
    /// without checking Count.
    /// </summary>
    [HideInInspector]
    private List<Playerclass> players;
    [HideInInspector]
    private MusicMgr Music_mgr;
    private guildclass guild; // the guild concerning this dialogue/NPC (winter braeg guild of the hero, for example)
    private List<int> guild_eligible_players; // those player indices if the party that can join that guild currently
    private int displayed_eligible_guildplayer; // which of those (guildeligibles) is currently displayed?

    /// <summary>
    /// Resolves the guild led by theNPC and settles its quest before the guild view is drawn. A
    /// quest already "fulfilled" is rewarded on the spot, so the next status check reads "rewarded"
    /// and the class change tab becomes visible in the same call. The eligible list is then
    /// recomputed and the info tab is shown last. An unknown guild id hides the three sub-panels
    /// and writes an error into the info text instead.
    /// </summary>
    private void prepare_guild_view()
    {

        int gid = theNPC.leader_for_a_guild;
        if (NPC_ref.guild_data.ContainsKey(gid))
        {
            guild = NPC_ref.guild_data[gid];
            // Holds the quest's index, or -1 when the guild's quest name is not registered.
            int queststatus = quest_ref.what_is_index_of_questname(guild.questname);
            if (queststatus == -1)
            {
                Debug.LogError("unknown guild quest name: " + guild.questname);
            }
            else // found a corresponding quest
            {
                if (party.what_is_queststatus(queststatus).Equals("fulfilled"))
                {
                    // reward this quest directly
                    List<int> gainxpgold = quest_ref.what_is_gold_and_exp_gain_from_quest_reward(queststatus);
                    // The two values from the reward lookup are passed in list order together with
                    // the current difficulty. The status is read again just below, so the result
                    // of this call decides whether the class change tab is visible.
                    party.update_quest_as_rewarded(queststatus, gainxpgold[0], gainxpgold[1], DM.GetComponent<SaveLoadScript>().difficulty);
                    Debug.Log("b. rewarded quest " + queststatus);
                }

                if (party.what_is_queststatus(queststatus).Equals("rewarded"))
                {
                    GuildClassChangeViewBtn.SetActive(true);
                }
                else
                {
                    GuildClassChangeViewBtn.SetActive(false);
                }

                // Concatenating string.Empty turns a null header into an empty string.
                GuildNameText.GetComponent<Text>().text = guild.guildheader + string.Empty;
                GuildLeaderNameText.GetComponent<Text>().text = theNPC.displayname + string.Empty;
                GuildLeaderPic.GetComponent<Image>().sprite = pic_ref.give_npc_pic(theNPC.NPCpicid);

                // Must run before the class change tab is used, because show_guild_classchange
                // reads the list built here without rebuilding it.
                calculate_eligible_guild_players();
                show_guild_info();
            }
        }
        else
        {
            Debug.LogError("invalid guild id: " + gid);
            GuildCongratulationsPanel.SetActive(false);
            GuildQuestPanel.SetActive(false);
            GuildClassChangePanel.SetActive(false);
            GuildInfoText.GetComponent<Text>().text = "Error. invalid guild: #" + gid + ".\n\nPlease report this to the developer.\nYour savegame is not impacted as yet, but please leave the guild view now.";
        }

    }

    /// <summary>
    /// Builds the list of party slots whose current class is among the guild's accepted classes, in
    /// slot order, and selects the first. Example: with accepted classes {2, 5} and slot classes
    /// 2,1,5,5,0,3, the list is [0, 2, 3]. An empty list is allowed, and show_guild_classchange
    /// checks for it.
    /// </summary>
    private void calculate_eligible_guild_players()
    {
        guild_eligible_players = new List<int>();
        for (int i = 0; i < 6; i++)
        {
            if (guild.classes_that_can_change.Contains(players[i].plclass))
            {
                // eligible_classchanger
                guild_eligible_players.Add(0 + i);
            }
        }

        // Always restarts at the first eligible player. This includes the call after a class
        // change, when the changed player may have dropped out of the list.
        displayed_eligible_guildplayer = 0;
    }

    /// <summary>
    /// Info tab: highlights its own button in cyan, hides the other sub-panels and shows the guild
    /// text. It is also wired as a button handler, so it plays the page sound even when called from
    /// prepare_guild_view.
    /// </summary>
    public void show_guild_info()
    {
        Music_mgr.play_turnpage_sound();
        GuildInfoViewBtn.GetComponent<Image>().color = Color.cyan;
        GuildEntryViewBtn.GetComponent<Image>().color = Color.white;
        GuildClassChangeViewBtn.GetComponent<Image>().color = Color.white;
        GuildCongratulationsPanel.SetActive(false);
        GuildQuestPanel.SetActive(false);
        GuildClassChangePanel.SetActive(false);
        GuildInfoText.GetComponent<Text>().text = guild.guildinfotext + string.Empty;
        GuildInfoText.SetActive(true);
    }

    /// <summary>
    /// Quest tab. Visiting it hands out the guild quest: an "unknown" quest is registered, trackers
    /// are rechecked, and the guild's drawn map, if any, is given. The label then distinguishes a
    /// quest given just now (GIVEN), one already open (OUTSTANDING), and any other status (DONE);
    /// the DONE case also reveals the class change tab.
    /// </summary>
    public void show_guild_quest()
    {
        Music_mgr.play_turnpage_sound();
        GuildInfoViewBtn.GetComponent<Image>().color = Color.white;
        GuildEntryViewBtn.GetComponent<Image>().color = Color.cyan;
        GuildClassChangeViewBtn.GetComponent<Image>().color = Color.white;
        GuildCongratulationsPanel.SetActive(false);
        GuildClassChangePanel.SetActive(false);
        GuildInfoText.SetActive(false);

        int queststatus = quest_ref.what_is_index_of_questname(guild.questname);

        // Runs before the status is read, so that met trackers can move the quest on before the
        // label is chosen.
        party.check_common_questtrackers(DM.GetComponent<SaveLoadScript>().difficulty);

        if (queststatus == -1)
        {
            Debug.LogError("unknown guild quest name: " + guild.questname);
        }
        else // found a corresponding quest
        {
            bool issuing_new_quest = false;
            if (party.what_is_queststatus(queststatus).Equals("unknown"))
            {
                party.register_new_quest_and_timestamp(queststatus);
                // Rechecked right after registration, so the status read below already reflects
                // any tracker that is met.
                party.check_common_questtrackers(DM.GetComponent<SaveLoadScript>().difficulty);
                issuing_new_quest = true;
                // A value of -1 or lower means no map comes with this guild quest.
                if (guild.quest_drawnmap_given > -1)
                {
                    party.give_drawn_map(guild.quest_drawnmap_given);
                }
            }

            if (party.what_is_queststatus(queststatus).Equals("open"))
            {
                if (issuing_new_quest)
                {
                    GuildQuestOUTSTANDINGLabel.SetActive(false);
                    GuildQuestGIVENLabel.SetActive(true);
                    GuildQuestDONELabel.SetActive(false);
                }
                else
                {
                    GuildQuestOUTSTANDINGLabel.SetActive(true);
                    GuildQuestGIVENLabel.SetActive(false);
                    GuildQuestDONELabel.SetActive(false);
                }
            }
            else
            {
                // Covers "fulfilled" and "rewarded". This tab does not reward a fulfilled quest;
                // that happens in prepare_guild_view the next time the guild view opens.
                GuildQuestOUTSTANDINGLabel.SetActive(false);
                GuildQuestGIVENLabel.SetActive(false);
                GuildQuestDONELabel.SetActive(true);
                GuildClassChangeViewBtn.SetActive(true);
            }


            GuildQuestDescription.GetComponent<Text>().text = guild.questinfotext + string.Empty;
        }
        // The image is set even when the quest name is unknown; only the description and the
        // labels depend on finding the quest.
        GuildQuestImage.GetComponent<Image>().sprite = pic_ref.give_guildquest_pic(guild.guildquest_picid);

        GuildQuestPanel.SetActive(true);
    }

    /// <summary>
    /// Class change tab. With eligible players it shows the selected one through show_guildchanger.
    /// Otherwise it blanks the picture, hides the navigation and execute buttons, and lists the
    /// accepted classes.
    /// </summary>
    public void show_guild_classchange()
    {
        Music_mgr.play_turnpage_sound();

        GuildCongratulationsPanel.SetActive(false);
        GuildInfoText.SetActive(false);
        GuildQuestPanel.SetActive(false);
        GuildInfoViewBtn.GetComponent<Image>().color = Color.white;
        GuildEntryViewBtn.GetComponent<Image>().color = Color.white;
        GuildClassChangeViewBtn.GetComponent<Image>().color = Color.cyan;

        if (guild_eligible_players.Count > 0)
        {
            // The class named in the text is the guild's classid, shown in upper case.
            GuildChangerIntroText.GetComponent<Text>().text = "THE FOLLOWING CHARACTER CAN BECOME A " + name_ref.give_classname(guild.classid).ToUpper() + ":";
            show_guildchanger();
        }
        else
        {
            GuildChangerIntroText.GetComponent<Text>().text = "NONE OF YOUR CHARACTERS CAN BECOME A " + name_ref.give_classname(guild.classid).ToUpper() + ".";
            GuildChangerImage.GetComponent<Image>().sprite = pic_ref.give_EMPTY_overlaypic();
            GuildChangerMinusBtn.SetActive(false);
            GuildChangerPlusBtn.SetActive(false);
            GuildChangeExecuteBtn.SetActive(false);

            string qualifyingclassstring = "ELIGIBLE CLASSES ARE:\n";
            // Pads the list to at least two lines. Example: one accepted class gives the header,
            // that class name and one blank line; three classes give three names.
            for (int i = 0; i < Mathf.Max(2, guild.classes_that_can_change.Count); i++)
            {
                if (guild.classes_that_can_change.Count > i)
                {
                    qualifyingclassstring = qualifyingclassstring + "\n" + name_ref.give_classname(guild.classes_that_can_change[i]).ToUpper();
                }
                else
                {
                    qualifyingclassstring += "\n";
                }
            }
            GuildChangeDetailText.GetComponent<Text>().text = qualifyingclassstring + string.Empty;

        }
        
        GuildClassChangePanel.SetActive(true);
    }

    /// <summary>
    /// Shows the eligible player at displayed_eligible_guildplayer and sets the minus and plus
    /// buttons so that neither can step out of the list. The execute button is offered only when
    /// that player has hp above 0. Example: with three eligible players and index 2, minus is shown
    /// and plus is hidden. An index outside the list only logs an error and changes nothing.
    /// </summary>
    private void show_guildchanger()
    {
        if (displayed_eligible_guildplayer > -1 & displayed_eligible_guildplayer < guild_eligible_players.Count)
        {
            int index = guild_eligible_players[displayed_eligible_guildplayer];
            GuildChangerImage.GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[index].plclass, players[index].plpic_index);

            GuildChangerMinusBtn.SetActive(displayed_eligible_guildplayer > 0);
            GuildChangerPlusBtn.SetActive(displayed_eligible_guildplayer < guild_eligible_players.Count - 1);

            if (players[index].plhp > 0)
            {
                GuildChangeDetailText.GetComponent<Text>().text = "THIS IS NOT REVERSABLE.  DO YOU WANT " + players[index].playername.ToUpper() + " TO CHANGE HIS CLASS FROM " + name_ref.give_classname(players[index].plclass).ToUpper() + " TO " + name_ref.give_classname(guild.classid).ToUpper() + " NOW?";
                GuildChangeExecuteBtn.SetActive(true);
            }
            else
            {
                GuildChangeDetailText.GetComponent<Text>().text = players[index].playername.ToUpper() + " IS CURRENTLY NOT IN A CONDITION TO CHANGE CLASSES (BEING DEAD THAT IS).";
                GuildChangeExecuteBtn.SetActive(false);
            }

        }
        else
        {
            Debug.LogError("invalid index for eligible players in guild: " + displayed_eligible_guildplayer);
        }
    }

    /// <summary>
    /// Steps forward one eligible player. The plus button is hidden on the last one, so the else
    /// branch only logs.
    /// </summary>
    public void next_eligible_guildplayer()
    {
        if (displayed_eligible_guildplayer < guild_eligible_players.Count - 1)
        {
            displayed_eligible_guildplayer++;
            show_guildchanger();
        }
        else
        {
            Debug.LogError("invalid click on PLUS for eligible players in guild with previous index: " + displayed_eligible_guildplayer + " and array.Count of " + guild_eligible_players.Count);
        }
    }

    /// <summary>
    /// Steps back one eligible player. The minus button is hidden on the first one, so the else
    /// branch only logs.
    /// </summary>
    public void prev_eligible_guildplayer()
    {
        if (displayed_eligible_guildplayer > 0)
        {
            displayed_eligible_guildplayer--;
            show_guildchanger();
        }
        else
        {
            Debug.LogError("invalid click on MINUS for eligible players in guild with previous index: " + displayed_eligible_guildplayer + " and array.Count of " + guild_eligible_players.Count);
        }
    }

    /// <summary>
    /// The class change is applied first, so the congratulations panel shows the new class and
    /// class level.
    /// </summary>
    public void execute_classchange_Btn_clicked()
    {
        execute_guildchange();
        show_guild_congratulations();
    }

    /// <summary>
    /// Applies the guild's class to the selected eligible player. Class level restarts at 1 and the
    /// class becomes the guild class. Then each skill and spell pair from the guild is applied,
    /// with x as the id and y as the amount, and each id is recorded as discovered by the party.
    /// Example: a pair (x 12, y 3) raises skill 12 by 3 for that player.
    /// </summary>
    private void execute_guildchange()
    {
        if (displayed_eligible_guildplayer > -1 & displayed_eligible_guildplayer < guild_eligible_players.Count)
        {
            int index = guild_eligible_players[displayed_eligible_guildplayer];
            // Set just before plclass; both values are read by the congratulations text that
            // follows.
            players[index].plclasslevel = 1;
            players[index].plclass = 0 + guild.classid;

            for (int i = 0; i < guild.skillgains_on_join.Count; i++)
            {
                Int2 sgo = guild.skillgains_on_join[i];
                players[index].raise_skilllevel_by(sgo.x, sgo.y);
                party.record_new_skill_discovered(sgo.x);
            } // skills

            for (int i = 0; i < guild.spellgains_on_join.Count; i++)
            {
                Int2 sgo = guild.spellgains_on_join[i];
                players[index].raise_spelllevel_safely_by(sgo.x, sgo.y);
                party.record_new_spell_discovered(sgo.x);
            } // spells
        }
        else
        {
            Debug.LogError("invalid index for eligible players in guild: " + displayed_eligible_guildplayer);
        }
    }

    /// <summary>
    /// Shows the result of the class change and hands out the guild items. An insignia built from
    /// the guild's insignia value is added, marked identified, to the party inventory whenever the
    /// index is valid. A second item from itemspecs is added too when item_given is set. A pending
    /// levelup adds "+ !!" after the level. The eligible list is rebuilt at the end, so the changed
    /// player may no longer be listed and the index restarts at 0.
    /// </summary>
    private void show_guild_congratulations()
    {
        if (displayed_eligible_guildplayer > -1 & displayed_eligible_guildplayer < guild_eligible_players.Count)
        {
            int index = guild_eligible_players[displayed_eligible_guildplayer];

            Music_mgr.play_levelup_sound();
            GuildClassChangePanel.SetActive(false);
            GuildInfoText.SetActive(false);
            GuildQuestPanel.SetActive(false);

            string plus = string.Empty;
            if (players[index].pllevelups > 0)
            {
                plus = "+ !!";
            }
            // Talent points per level for the new class, quoted in the message.
            int m = players[index].what_tp_gained_on_levelup();

            GuildNewMemberImage.GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[index].plclass, players[index].plpic_index);
            GuildNewMemberStatsText.GetComponent<Text>().text = players[index].playername + " ( level " + players[index].pllevel + plus + " )\n" + name_ref.give_classname(players[index].plclass) + " ( class level " + players[index].plclasslevel + " )";
            Itemclass item;
            if (guild.item_given)
            {
                GuildNewMemberMessage.GetComponent<Text>().text = "CONGRATULATIONS, " + players[index].playername.ToUpper() + " IS NOW A " + name_ref.give_classname(guild.classid).ToUpper() + "!\nHERE ARE SEVERAL ITEMS TO START YOUR NEW PATH (ADDED TO INVENTORY), AND YOU NOW HAVE NEW SKILL AND/OR SPELL ABILITIES.\nYOU WILL EARN " + m + " TALENT POINTS (TP) PER LEVEL. " + SceneMgr.GetComponent<InventoryScreenHandler>().give_levelup_class_hints(players[index].plclass);
                item = SceneMgr.GetComponent<InventoryScreenHandler>().item_creator.give_item(guild.itemspecs);
                // Set to "YES" before the item enters the inventory, the same as for the insignia
                // below.
                item.identified = "YES";
                party.partyinvitems.Add(item);
            }
            else
            {
                GuildNewMemberMessage.GetComponent<Text>().text = "CONGRATULATIONS, " + players[index].playername.ToUpper() + " IS NOW A " + name_ref.give_classname(guild.classid).ToUpper() + "!\nHERE IS AN INSIGNIA ITEM TO START YOUR NEW PATH (ADDED TO INVENTORY), AND YOU NOW HAVE NEW SKILL AND/OR SPELL ABILITIES.\nYOU WILL EARN " + m + " TALENT POINTS (TP) PER LEVEL. " + SceneMgr.GetComponent<InventoryScreenHandler>().give_levelup_class_hints(players[index].plclass);
            }
            Itemclass insignia_item = SceneMgr.GetComponent<InventoryScreenHandler>().insignia_creator.create_insignia(guild.insignia_given, false);
            insignia_item.identified = "YES";
            party.partyinvitems.Add(insignia_item);

        }
        else
        {
            Debug.LogError("invalid index for eligible players in guild: " + displayed_eligible_guildplayer);
        }

        // Shown outside the index check, so the panel becomes visible in both branches.
        GuildCongratulationsPanel.SetActive(true);
        calculate_eligible_guild_players();
    }

    /// <summary>
    /// Sets every dialogue, train and guild object listed here to the same active state.
    /// initiate_my_stuff calls it with true and then false, so all of them end up inactive until a
    /// screen is opened. Four follow-on buttons, nine question buttons and six overlay pictures are
    /// indexed without checking Count.
    /// </summary>
    private void flip_all_setactives(bool value)
    {
        DialogueLeftPanel.SetActive(value);

        FollowonTopicsPanel.SetActive(value);
        for (int i = 0; i < 4; i++)
        {
            FollowonBtns[i].SetActive(value);
        }
        TrainBtn.SetActive(value);
        GuildBtn.SetActive(value);
        ShopBtn.SetActive(value);

        DialogueRightPanel.SetActive(value);
        for (int i = 0; i < 9; i++)
        {
            QuestionBtns[i].SetActive(value);
        }
        TopicsMinusBtn.SetActive(value);
        TopicsPlusBtn.SetActive(value);

        // train

        TrainRightPanel.SetActive(value);
        TrainLeftPanel.SetActive(value);

        TalentpointRedcross.SetActive(value);
        TalentpointGreentick.SetActive(value);
        ClassmaxRedcross.SetActive(value);
        ClassmaxGreentick.SetActive(value);
        TrainerRedcross.SetActive(value);
        TrainerGreentick.SetActive(value);
        GoldRedcross.SetActive(value);
        GoldGreentick.SetActive(value);
        ClassmaxRedcross.SetActive(value);
        ClassmaxGreentick.SetActive(value);
        TrainNowBtn.SetActive(value);
        TrainDenyText.SetActive(value);

        TrainImpactText.SetActive(value);

        // Guild
        GuildLeftPanel.SetActive(value);
        GuildRightPanel.SetActive(value);

        for (int i = 0; i < 6; i++)
        {
            playeroverlaypics[i].SetActive(value);
        }

    }

    //------// train methods

    public void TrainNowBtn_clicked()
    {
        // Applies the training last computed by display_current_trainerskill, using its skillid,
        // skillgain and goldcost. It raises the skill, spends one talent point and the gold, and
        // redraws the panel so the new proficiency and costs show. The button is visible only when
        // every condition was met on the last draw.
        bool increate_maxlevel = false;
        // daily flag & 0 already ?
        SkillReferencer.SkillClass desired_skill = skill_ref.skills_data[skillid];
        // Checked before the raise: a "daily" skill the player held at proficiency 0 is flagged,
        // so its daily use is reset after training. Example: a daily skill at 0 trained by 2 gets
        // the reset; one already at 3 does not.
        if (desired_skill.skilltype.Equals("daily") && players[player_getting_trained].what_is_skill_prof(skillid,false) == 0) {
            increate_maxlevel = true;
        }

        players[player_getting_trained].raise_skilllevel_by(skillid, skillgain);
        // Called after the raise, so the quick action check sees the new level.
        string notification = party.check_whether_skillquickaction_needs_new_level(player_getting_trained, skillid);
        players[player_getting_trained].plleveluppoints = players[player_getting_trained].plleveluppoints - 1;
        party.partygold = party.partygold - goldcost;
        Music_mgr.play_gold_sound();
        Music_mgr.play_levelup_sound();

        if (increate_maxlevel)
        {
            party.reset_one_daily_skill(player_getting_trained, skillid);
        }

        // Redrawing recomputes goldcost and skillgain for a further training of the same skill.
        display_current_trainerskill();
    }

    /// <summary>
    /// No bounds check here; this relies on the up button being hidden on the trainer's last skill.
    /// </summary>
    public void TrainSkillUpBtn_clicked()
    {
        Music_mgr.play_turnpage_sound();
        trainer_skill_chosen++;
        display_current_trainerskill();
    }

    /// <summary>
    /// No bounds check here; this relies on the down button being hidden on the trainer's first
    /// skill.
    /// </summary>
    public void TrainSkillDownBtn_clicked()
    {
        Music_mgr.play_turnpage_sound();
        trainer_skill_chosen--;
        display_current_trainerskill();
    }

    //-------- guild

    public void GuildBtn_clicked()
    {
        // Swaps the dialogue panels for the guild panels before prepare_guild_view fills them.
        DialogueLeftPanel.SetActive(false);
        DialogueRightPanel.SetActive(false);
        GuildLeftPanel.SetActive(true);
        GuildRightPanel.SetActive(true);

        Music_mgr.play_turnpage_sound();

        prepare_guild_view();
    }

    //---- DIALOGUE METHODS

    public void TrainBtn_clicked()
    {
        // Opens the train panel on party slot 0 and the trainer's first skill. The train button is
        // only shown when the NPC has at least one trainer capability, which
        // display_current_trainerskill needs for index 0.
        DialogueLeftPanel.SetActive(false);
        DialogueRightPanel.SetActive(false);
        Music_mgr.play_turnpage_sound();

        TrainerImage.GetComponent<Image>().sprite = pic_ref.give_npc_pic(theNPC.NPCpicid);
        TrainerNameText.GetComponent<Text>().text = theNPC.displayname;
        TrainerSmileyImage.GetComponent<Image>().sprite = pic_ref.mood_pics[theNPC.happinessdisplayed];

        player_getting_trained= 0;
        trainer_skill_chosen = 0;
        change_trainedplayerdisplay();
        display_current_trainerskill();

        TrainRightPanel.SetActive(true);
        TrainLeftPanel.SetActive(true);
    }

    /// <summary>
    /// Evaluates whether player_getting_trained can learn trainer skill trainer_skill_chosen now,
    /// and draws the result. Each failed check turns its tick into a cross, clears
    /// conditions_met_so_far and adds a reason. All checks still run, so every tick and cross stays
    /// current. It also stores skillid, goldcost and skillgain for TrainNowBtn_clicked.
    /// </summary>
    private void display_current_trainerskill()
    {

        // Collects refusal reasons. The message shown follows a fixed priority rather than the
        // order added: unlock, class max, trainer max, talent points, then gold.
        List<string> deal_breaker = new List<string>();
        bool conditions_met_so_far = true;


        skillid = theNPC.any_trainer_capabilities[trainer_skill_chosen].skillid;
        // One-based for display. Example: index 0 of 3 shows "SKILL 1/3", with up shown and down
        // hidden.
        int chosen_id = trainer_skill_chosen + 1; // gui
        int all = theNPC.any_trainer_capabilities.Count;
        TrainedSkillCounterText.GetComponent<Text>().text = "SKILL " + chosen_id + "/" + all;
        TrainedSkillUpBtn.SetActive(chosen_id < all);
        TrainedSkillDownBtn.SetActive(chosen_id > 1);


        // A locked skill becomes available when the party holds an unlock for this map, NPC and
        // skill. On that path the skill is also recorded as discovered, each time the panel is
        // drawn.
        bool skill_is_available = !theNPC.any_trainer_capabilities[trainer_skill_chosen].locked_until_eligible;

        if (!skill_is_available)
        {
            if (party.have_I_unlocked_a_skilltraining_here(party.currentmap,NPCid,skillid)){
                skill_is_available = true;
                party.record_new_skill_discovered(skillid);
            }
        }

        conditions_met_so_far = skill_is_available;

        // talentpts
        int current_prof = players[player_getting_trained].what_is_skill_prof(skillid, false);
        // The read with false is the trained level, used for all limits and costs. The read with
        // true includes effects, and the difference is shown as the insignia bonus. Example: 4 and
        // 6 show "CURRENT PROF'Y: 4 +2 (insignia)".
        int current_profwitheffects = players[player_getting_trained].what_is_skill_prof(skillid, true);
        int trainermax = theNPC.any_trainer_capabilities[trainer_skill_chosen].max_proficiencylevel;

        if (skill_is_available)
        {            
            for (int i = 0; i < TrainedSkillImages.Count; i++)
            {
                TrainedSkillImages[i].GetComponent<Image>().sprite = pic_ref.give_skill_pic(skillid);
            }
            TrainedSkillNameText.GetComponent<Text>().text = skill_ref.quick_skillnamelookup[skillid] + string.Empty;
            TrainedSkillDescriptionText.GetComponent<Text>().text = skill_ref.skills_data[skillid].skilldescription + string.Empty;

            TalentpointText.GetComponent<Text>().text = "TALENT POINTS: " + players[player_getting_trained].plleveluppoints + "  (NEEDED: 1)";
            if (players[player_getting_trained].plleveluppoints < 1)
            {
                TalentpointRedcross.SetActive(true);
                TalentpointGreentick.SetActive(false);

                conditions_met_so_far = false;
                deal_breaker.Add("talentpoints needed");
            }
            else
            {
                TalentpointRedcross.SetActive(false);
                TalentpointGreentick.SetActive(true);
            }
        
            //proficiencylevels
            if (current_prof == current_profwitheffects)
            {
                CurrentProficiencyText.GetComponent<Text>().text = "CURRENT PROFICIENCY: " + current_prof;
            }
            else
            {
                int broadened = current_profwitheffects - current_prof;
                CurrentProficiencyText.GetComponent<Text>().text = "CURRENT PROF'Y: " + current_prof + " +" + broadened + " (insignia)";
            }

            // Limit for the player's class, indexed by class id. The cross shows only when the
            // limit is below the current level or below 1, so training exactly at the limit is
            // still allowed. Example: classmax 5 at proficiency 5 passes, and the training can end
            // above 5; classmax 4 at proficiency 5 fails.
            int classmax = skill_ref.skills_data[skillid].maxlevel_by_playerclass[players[player_getting_trained].plclass];
            ClassmaxText.GetComponent<Text>().text = "CLASS PRE-TRAIN MAX: " + classmax;
            if (classmax < current_prof | classmax<1)
            {
                ClassmaxRedcross.SetActive(true);
                ClassmaxGreentick.SetActive(false);

                conditions_met_so_far = false;
                deal_breaker.Add("classmax");
            }
            else
            {
                ClassmaxRedcross.SetActive(false);
                ClassmaxGreentick.SetActive(true);
            }

            TrainermaxText.GetComponent<Text>().text = "TRAINER PRE-TRAIN MAX: " + trainermax;
            // Same rule against the trainer's limit. Whenever conditions stay met, trainermax is
            // at least 1, which keeps the later division by trainermax off zero.
            if (trainermax < current_prof |trainermax<1)
            {
                TrainerRedcross.SetActive(true);
                TrainerGreentick.SetActive(false);

                conditions_met_so_far = false;
                deal_breaker.Add("trainermax");
            }
            else
            {
                TrainerRedcross.SetActive(false);
                TrainerGreentick.SetActive(true);
            }

            //goldcost: def(vs sk lvl)
            int gc = theNPC.any_trainer_capabilities[trainer_skill_chosen].goldcost;
            // Cost grows with the square root of the next level. Example: base 100 at proficiency
            // 0 costs 100, at 3 costs sqrt(4)*100 = 200, and at 8 costs 300. The cast truncates
            // any fraction.
            goldcost = (int)(Mathf.Pow(current_prof+1, 0.5f) * gc);
            GoldText.GetComponent<Text>().text = "GOLD: " + party.partygold + "  (cost: " + goldcost + ")";
            if (party.partygold < goldcost)
            {
                GoldRedcross.SetActive(true);
                GoldGreentick.SetActive(false);

                conditions_met_so_far = false;
                deal_breaker.Add("gold");
            }
            else
            {
                GoldRedcross.SetActive(false);
                GoldGreentick.SetActive(true);
            }

        }
        else // not yet detected
        {
            // Locked path: every line shows placeholders and crosses. conditions_met_so_far is
            // already false here, because it was copied from skill_is_available.
            deal_breaker.Add("unlock it");
            for (int i = 0; i < TrainedSkillImages.Count; i++)
            {
                TrainedSkillImages[i].GetComponent<Image>().sprite = pic_ref.questionmark;
            }
            TrainedSkillNameText.GetComponent<Text>().text = "UNKNOWN SKILL";
            TrainedSkillDescriptionText.GetComponent<Text>().text = "\n\nYOU THINK THERE ARE MORE SKILLS YOU CAN GET TRAINED IN, ONCE THE TRAINER IS WILLING TO DO SO.\n\n\n";

            TalentpointText.GetComponent<Text>().text = "TALENT POINTS: " + players[player_getting_trained].plleveluppoints + "  (NEEDED: ?)";
            TalentpointRedcross.SetActive(true);
            TalentpointGreentick.SetActive(false);
            CurrentProficiencyText.GetComponent<Text>().text = "CURRENT PROFICIENCY: ??";
            ClassmaxText.GetComponent<Text>().text = "CLASS PRE-TRAIN MAX: ??";
            ClassmaxRedcross.SetActive(true);
            ClassmaxGreentick.SetActive(false);
            TrainermaxText.GetComponent<Text>().text = "TRAINER PRE-TRAIN MAX: ??";
            TrainerRedcross.SetActive(true);
            TrainerGreentick.SetActive(false);
            GoldText.GetComponent<Text>().text = "GOLD: " + party.partygold + "  (cost: ??)";
            GoldRedcross.SetActive(true);
            GoldGreentick.SetActive(false);
        }

        //pics:
        for (int i = 0; i < 6; i++)
        {
            // All six party portraits are redrawn on every call.
            playerpics[i].GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[i].plclass, players[i].plpic_index);
        }

        if (conditions_met_so_far)
        {
            // Share of the trainer's limit still above the current level, in percent, which sets
            // the gain. Example: trainermax 10 at proficiency 1 gives 90 and +4; at 4 gives 60 and
            // +3; at 6 gives 40 and +2; at 10 gives 0 and still +2. Integer division truncates.
            int perc_prof_grown_since_max = (trainermax - current_prof) * 100 / trainermax;
            if (perc_prof_grown_since_max > 75)
            {
                skillgain = 4;
            }
            else if (perc_prof_grown_since_max > 50)
            {
                skillgain = 3;
            }
            else
            {
                skillgain = 2;
            }
            TrainNowBtn.SetActive(true);
            TrainDenyText.SetActive(false);
            TrainImpactText.SetActive(true);
            TrainImpactText.GetComponent<Text>().text = "SKILL IMPACT:  +" + skillgain + "\nTRAIN ?";
        }
        else
        {
            TrainNowBtn.SetActive(false);
            TrainImpactText.SetActive(false);
            TrainDenyText.SetActive(true);
            // The first matching reason wins, so a player short of both talent points and gold is
            // told about talent points.
            if (deal_breaker.Contains("unlock it"))
            {
                TrainDenyText.GetComponent<Text>().text = "YOU CAN'T TRAIN\nUNTIL TRAINER IS WILLING.";
            }
            else if (deal_breaker.Contains("classmax"))
            {
                TrainDenyText.GetComponent<Text>().text = "YOU CAN'T TRAIN,\nCLASS MAX REACHED.";
            }
            else if (deal_breaker.Contains("trainermax"))
            {
                TrainDenyText.GetComponent<Text>().text = "YOU CAN'T TRAIN,\nTRAINER MAX REACHED.";
            }
            else if (deal_breaker.Contains("talentpoints needed"))
            {
                TrainDenyText.GetComponent<Text>().text = "YOU CAN'T TRAIN,\nYOU LACK TALENTPOINTS.";
            }
            else if (deal_breaker.Contains("gold"))
            {
                TrainDenyText.GetComponent<Text>().text = "YOU CAN'T TRAIN,\nYOU LACK THE GOLD.";
            }
            else
            {
                Debug.LogWarning("unknown train deny reason. reason count: "+ deal_breaker.Count);
                foreach (string s in deal_breaker)
                {
                    Debug.LogWarning("reason: " + s);
                }
            }

        }


    }

    /// <summary>
    /// Wired with slot 0 to 5 from the party portraits. It redraws the overlay and the skill
    /// evaluation for that player.
    /// </summary>
    public void player_clicked_for_training(int pl)
    {
        Music_mgr.play_turnpage_sound();
        player_getting_trained = pl;
        change_trainedplayerdisplay();
        display_current_trainerskill();
    }

    /// <summary>
    /// Activates only the overlay of the selected slot.
    /// </summary>
    private void change_trainedplayerdisplay()
    {
        for (int i = 0; i < 6; i++)
        {
            playeroverlaypics[i].SetActive(player_getting_trained == i);
        }
    }

    public void shopBtn_clicked()
    {
        // Hands over NPCid so the scene manager can open this NPC's shop.
        SceneMgr.GetComponent<SceneManagement>().go_to_SHOP_from_Dialogue(NPCid);
    }

    /// <summary>
    /// tc is the button index, 0 to 8, on the current page; adding first_topic_shown maps it into
    /// topics_displayable. Example: button 2 on the second page (first 9) picks entry 11. The
    /// follow-on panel is hidden before the answer is built.
    /// </summary>
    public void topic_clicked(int tc)
    {
        int n = first_topic_shown + tc;

        if (topics_displayable.Count > n)
        {
            FollowonTopicsPanel.SetActive(false);
            show_npc_response(topics_displayable[n], topic_category_displayed);
        }
        else
        {
            Debug.LogError("question clicked which's slot is not supported. btn " + tc + " on FIRST of " + first_topic_shown + "");
        }
    }

    /// <summary>
    /// Steps back one page of nine, clamped at 0. Example: first 18 goes to 9, and first 5 goes to
    /// 0.
    /// </summary>
    public void TopicMinusBtn_clicked()
    {
        if (first_topic_shown > 0)
        {
            Music_mgr.play_turnpage_sound();
            first_topic_shown = Mathf.Max(0, first_topic_shown - 9);
            display_cat_topics();
        }
        else
        {
            Debug.LogWarning("topic MINUS button clicked when FIRST is not > 0 prior");
        }
    }

    /// <summary>
    /// Steps forward only when a topic exists beyond the current page. Example: with 20 topics and
    /// first 9, it steps to 18, a page showing topics 19 and 20.
    /// </summary>
    public void TopicPlusBtn_clicked()
    {
        if (topics_displayable.Count > first_topic_shown + 9)
        {
            Music_mgr.play_turnpage_sound();
            first_topic_shown = first_topic_shown + 9;
            display_cat_topics();
        }
        else
        {
            Debug.LogWarning("topic PLUS button clicked when COUNT is not > 9 more from first...");
        }
    }

    /// <summary>
    /// Fills the nine question buttons starting at first_topic_shown, hides empty slots, and writes
    /// the counter. Example: 20 topics and first 9 give firstone 10 and last min(20, 18) = 18, so
    /// "TOPICS 10-18 of 20" shows; minus is shown, and plus is shown since 20 &gt; 18. With no
    /// topics, last is 0 and "NO KNOWN TOPICS" is shown.
    /// </summary>
    private void display_cat_topics()
    {
        for (int i = 0; i < 9; i++)
        {
            int n = first_topic_shown + i;
            if (topics_displayable.Count > n)
            {
                QuestionBtnTexts[i].GetComponent<Text>().text = topics_displayable[n] + string.Empty;
                QuestionBtns[i].SetActive(true);
            }
            else
            {
                QuestionBtns[i].SetActive(false);
            }
        }
        int firstone = first_topic_shown + 1;
        int last = Mathf.Min(topics_displayable.Count, firstone + 8);
        int count = topics_displayable.Count;
        if (last > 0)
        {
            TopicCounterText.GetComponent<Text>().text = "TOPICS " + firstone + "-" + last + " of " + count + "";
        }
        else
        {
            TopicCounterText.GetComponent<Text>().text = "NO KNOWN TOPICS";
        }

        if (firstone > 1)
        {
            TopicsMinusBtn.SetActive(true);
        }
        else
        {
            TopicsMinusBtn.SetActive(false);
        }

        if (count > last)
        {
            TopicsPlusBtn.SetActive(true);
        }
        else
        {
            TopicsPlusBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Draws the name, picture and mood, clears the answer and hides follow-ons. The train, guild
    /// and shop buttons appear only when the NPC has trainer capabilities, a guild id of 0 or more,
    /// or an active shop, in that order.
    /// </summary>
    private void set_NPCpics_name_and_buttons()
    {

        NPCNameText.GetComponent<Text>().text = theNPC.displayname + string.Empty;
        NPCImage.GetComponent<Image>().sprite = pic_ref.give_npc_pic(theNPC.NPCpicid);
        // happinessdisplayed is used directly as an index into mood_pics.
        NPCSmileyImage.GetComponent<Image>().sprite = pic_ref.mood_pics[theNPC.happinessdisplayed];
        NPCAnswerText.GetComponent<Text>().text = string.Empty;

        FollowonTopicsPanel.SetActive(false);

        if (theNPC.any_trainer_capabilities.Count > 0)
        {
            TrainBtn.SetActive(true);
        }
        else
        {
            TrainBtn.SetActive(false);
        }

        //guilds
        if (theNPC.leader_for_a_guild > -1)
        {
            GuildBtn.SetActive(true);
        }
        else
        {
            GuildBtn.SetActive(false);
        }

        ShopBtn.SetActive(theNPC.shop_specs.shop_active);
    }

    /// <summary>
    /// Switching category resets the sort to "when heard" and rebuilds the list, which also returns
    /// to the first page.
    /// </summary>
    public void topiccategory_clicked(int category)
    {
        Music_mgr.play_turnpage_sound();

        NPCAnswerText.GetComponent<Text>().text = string.Empty;
        FollowonTopicsPanel.SetActive(false);
        topic_category_displayed = 0 + category;
        update_category_buttons();
        topic_sorting = "when heard";
        update_topicsdisplay();
    }

    /// <summary>
    /// followon_id is the follow-on button index. The category comes from the parallel list, so the
    /// question is handled under the category it was proposed with.
    /// </summary>
    public void followon_question_clicked(int followon_id)
    {
        show_npc_response(followontopics_displayed[followon_id], followontopics_categories[followon_id]);
    }

    /// <summary>
    /// Shows up to four follow-on buttons; further entries are still offered as topics but get no
    /// button.
    /// </summary>
    private void display_followon_buttons()
    {
        if (followontopics_displayed.Count < 1)
        {
            FollowonTopicsPanel.SetActive(false);
        }
        else
        {
            FollowonTopicsPanel.SetActive(true);
            for (int i = 0; i < 4; i++)
            {
                if (followontopics_displayed.Count > i)
                {
                    FollowonBtnTexts[i].GetComponent<Text>().text = followontopics_displayed[i] + string.Empty;
                    FollowonBtns[i].SetActive(true);
                }
                else
                {
                    FollowonBtns[i].SetActive(false);
                }
            }
        }

    }

    // text impacts

    private void show_npc_response(string question, int category)
    {
        // Answers one question from the NPC. Unknown topics get the NPC's don't-know text. Known
        // topics are registered as used, shown, and their follow-ons collected. Then each quest
        // impact whose trigger is this exact question is checked against its quest-status and item
        // requirements and, if all pass, applied. Collected follow-ons are offered as new topics,
        // and the list is refreshed when any were new. nq is only compared with the heal and
        // resurrect flags below, so that test means either flag is set.
        bool nq = true; // quick access boolean

        Music_mgr.play_hmm_sound();

        // Reset per call, so follow-ons from an earlier answer never carry over.
        followontopics_displayed = new List<string>();
        followontopics_categories = new List<int>();

        NPCAnswerText.GetComponent<Text>().text = string.Empty;

        NPCclass.topic tts;

        int t_ID = theNPC.index_of_topic(question);
        if (t_ID == -1)
        {
            string licence_start = string.Empty;
            // Category 3 uses the person form of the don't-know text; all other categories use the
            // topic form.
            if (category == 3)
            {
                licence_start = theNPC.dontknow_person_text + question + string.Empty;
            }
            else
            {
                licence_start = theNPC.dontknow_topic_text + question + string.Empty;
            }

            // Ends the text with ">" when any of its first three characters is "<", otherwise with
            // a full stop, then pads it with three line breaks.
            if (licence_start[0].Equals('<') | licence_start[1].Equals('<') | licence_start[2].Equals('<'))
            {
                licence_start = licence_start + ">";
            }
            else
            {
                licence_start = licence_start + ".";
            }
            licence_start = licence_start + "\n\n\n";

            NPCAnswerText.GetComponent<Text>().text = licence_start + string.Empty;
        }
        else
        {
            tts = theNPC.topics[t_ID];

            // add used topic to party known
            party.register_use_of_topic(question, category, party.currentmap, NPCid);

            // The plain answer comes first. Impacts below may replace it, and the last write wins.
            NPCAnswerText.GetComponent<Text>().text = tts.displaytext + string.Empty;
            for (int i = 0; i < tts.flowon_topic_tags.Count; i++)
            {
                // Tags without a matching category are skipped, which keeps the two follow-on
                // lists parallel.
                if (i < tts.flowon_topic_category.Count)
                {
                    followontopics_displayed.Add(string.Empty + tts.flowon_topic_tags[i]);
                    followontopics_categories.Add(0 + tts.flowon_topic_category[i]);
                }
            }

            if (theNPC.quest_impacts_and_triggers.Count > 0)
            {
                for (int i = 0; i < theNPC.quest_impacts_and_triggers.Count; i++)
                {
                    NPCclass.quest_impact qit = theNPC.quest_impacts_and_triggers[i];

                    bool conditions_met_so_far = true;

                    // Only impacts triggered by this exact question are considered. Several can
                    // fire on one question, in list order, each with its own fresh conditions
                    // flag.
                    if (qit.triggerquestion.Equals(question))
                    {
                        // Six requirement lists follow. Every quest in a list must have the named
                        // status, and a single miss clears conditions_met_so_far while the
                        // remaining checks still run. ungiven means "unknown", open means "open",
                        // completed_but_unrewarded means "fulfilled", rewarded means "rewarded",
                        // UNrewarded accepts "open" or "fulfilled", and completed_or_rewarded
                        // accepts "fulfilled" or "rewarded".
                        List<int> requirement_quests = qit.quests_that_are_requirements_to_be_ungiven;
                        for (int rq = 0; rq < requirement_quests.Count; rq++)
                        {
                            if (!party.what_is_queststatus(requirement_quests[rq]).Equals("unknown"))
                            {
                                conditions_met_so_far = false;
                            }
                        }
                        requirement_quests = qit.quests_that_are_requirements_to_be_open;
                        for (int rq = 0; rq < requirement_quests.Count; rq++)
                        {
                            if (!party.what_is_queststatus(requirement_quests[rq]).Equals("open"))
                            {
                                conditions_met_so_far = false;
                            }
                        }
                        requirement_quests = qit.quests_that_are_requirements_to_be_completed_but_unrewarded;
                        for (int rq = 0; rq < requirement_quests.Count; rq++)
                        {
                            if (!party.what_is_queststatus(requirement_quests[rq]).Equals("fulfilled"))
                            {
                                conditions_met_so_far = false;
                            }
                        }
                        requirement_quests = qit.quests_that_are_requirements_to_be_rewarded;
                        for (int rq = 0; rq < requirement_quests.Count; rq++)
                        {
                            if (!party.what_is_queststatus(requirement_quests[rq]).Equals("rewarded"))
                            {
                                conditions_met_so_far = false;
                            }
                        }
                        requirement_quests = qit.quests_that_are_requirements_to_be_UNrewarded;
                        for (int rq = 0; rq < requirement_quests.Count; rq++)
                        {
                            if (!(party.what_is_queststatus(requirement_quests[rq]).Equals("open") || party.what_is_queststatus(requirement_quests[rq]).Equals("fulfilled")))
                            {
                                conditions_met_so_far = false;
                            }
                        }
                        requirement_quests = qit.quests_that_are_requirements_to_be_completed_or_rewarded;
                        for (int rq = 0; rq < requirement_quests.Count; rq++)
                        {
                            if (!(party.what_is_queststatus(requirement_quests[rq]).Equals("rewarded") || party.what_is_queststatus(requirement_quests[rq]).Equals("fulfilled")))
                            {
                                conditions_met_so_far = false;
                            }
                        }
                        // single item_requirement
                        if (conditions_met_so_far && qit.item_required)
                        {
                            // Counts copies of the required item in the party inventory and
                            // remembers the index of the last one, which is the copy removed on
                            // success.
                            int appearance_count = 0;
                            int appearance_index = -1;
                            for (int k = 0; k < party.partyinvitems.Count; k++)
                            {
                                if (party.partyinvitems[k].item_ID == qit.item_ID)
                                {
                                    appearance_count += 1;
                                    appearance_index = 0 + k;
                                }
                            }
                            // Exactly one copy, with quest 54 at "fulfilled" or "rewarded", lets
                            // the impact apply and consumes that copy. No copy, several copies, or
                            // the quest not yet at that status block it with an explanatory
                            // answer. Any other item id only logs a warning and leaves
                            // conditions_met_so_far as it was, so the impact then applies without
                            // an item check.
                            if (qit.item_ID == 376) // geomancer crystals
                            {
                                if (appearance_count == 0)
                                {
                                    NPCAnswerText.GetComponent<Text>().text = "\nYou don't have any geomancer crystals in your inventory, so I assume the deal is still off.\n\n";
                                    // With no copy, the answer also offers one follow-on topic in
                                    // category 3.
                                    followontopics_displayed.Add("Daklos");
                                    followontopics_categories.Add(3);
                                    conditions_met_so_far = false;
                                }
                                else if (appearance_count > 1)
                                {
                                    NPCAnswerText.GetComponent<Text>().text = "You have several geomancer crystals in your inventory, so put some in your stash and leave only the one in inventory that you want to give to me.";
                                    conditions_met_so_far = false;
                                }
                                else if (party.what_is_queststatus(54).Equals("fulfilled") || party.what_is_queststatus(54).Equals("rewarded")) // knowledge_kos
                                {
                                    NPCAnswerText.GetComponent<Text>().text = "Well, well. You really mean business, do you.So be it.  Thanks for the crystal.  Daklos is free to go, how about you break the news to him, if he won't have run already.";
                                    party.partyinvitems.RemoveAt(appearance_index);

                                    conditions_met_so_far = true;

                                }
                                else
                                {
                                    NPCAnswerText.GetComponent<Text>().text = "You have geomancer crystals in your inventory, however Daklos has not agreed to go peacefully. You need to work something out there, have a talk to him.";
                                    conditions_met_so_far = false;
                                }
                            }
                            else
                            {
                                Debug.LogWarning("unknown item_requirement for dialogue: item " + qit.item_ID + "");
                            }
                        }

                        // Effects run in this order: key, door changes, spellbooks, quest rewards,
                        // completions, starts, spell and skill levels, skill discovery, training
                        // unlocks, NPCs to forget, resurrection, healing, map, specials, map tile
                        // changes, override text, and extra topics. A quest named in more than one
                        // of the reward, complete and start lists goes through them in that order.
                        if (conditions_met_so_far)
                        {
                            if (qit.gives_a_key)
                            {
                                // keydata has the form "AxB", and both parts must parse as
                                // integers, otherwise only an error is logged. Example: "12x34"
                                // passes 12 and 34.
                                string[] keycomp = qit.keydata.Split('x');
                                int ix = 0;
                                int iy = 0;
                                if (int.TryParse(keycomp[0], out ix) && int.TryParse(keycomp[1], out iy))
                                {
                                    party.record_a_key_being_given(ix, iy);
                                    Music_mgr.play_inv_sound_for_itemslot(11);
                                }
                                else
                                {
                                    Debug.LogError("un-parseable keydata in questimpact: " + qit.keydata + "");
                                }
                            }

                            if (qit.changes_door_locks_without_keys)
                            {
                                for (int dc = 0; dc < qit.doorchanges.Count; dc++)
                                {
                                    // Each door change reads "ACTION@x@y@z". ACTION is compared in
                                    // upper case with OPEN and CLOSE, and any other word or an
                                    // unparseable coordinate only logs. Example: "open@4@5@1"
                                    // unlocks the door at 4, 5, 1.
                                    string[] dcdata = qit.doorchanges[dc].Split('@');
                                    int dcx = 0;
                                    int dcy = 0;
                                    int dcz = 0;
                                    if (int.TryParse(dcdata[1], out dcx) && int.TryParse(dcdata[2], out dcy) && int.TryParse(dcdata[3], out dcz))
                                    {
                                        if (dcdata[0].ToUpper().Equals("OPEN"))
                                        {
                                            party.record_a_door_being_unlocked(dcx, dcy, dcz);
                                        }
                                        else if (dcdata[0].ToUpper().Equals("CLOSE"))
                                        {
                                            party.record_a_door_being_RE_locked(dcx, dcy, dcz);
                                        }
                                        else
                                        {
                                            Debug.LogError("un-clear intention for doorchange in questimpact: " + qit.doorchanges[dc] + "");
                                        }

                                    }
                                    else
                                    {
                                        Debug.LogError("un-parseable doorchange in questimpact: " + qit.doorchanges[dc] + "");
                                    }
                                }
                            }


                            if (qit.gives_spellbooks)
                            {

                                foreach (string spi in qit.spellbooks_to_give)
                                {
                                    // Entries read "spellxslot". A slot outside 0 to 8 is refused
                                    // with an error, and an entry that fails to parse is skipped
                                    // without a message.
                                    string[] spii = spi.Split('x');
                                    int si = 0;
                                    int j = 0;
                                    if (int.TryParse(spii[0], out si) && int.TryParse(spii[1], out j))
                                    {
                                        if (j > -1 && j < 9)
                                        {
                                            party.record_new_spell_discovered(si);
                                            party.record_new_spellbook(si, j);
                                        }
                                        else
                                        {
                                            Debug.LogError("invalid spellbook gift: " + spi);
                                        }
                                    }
                                }
                            }

                            for (int qtr = 0; qtr < qit.quests_this_rewards.Count; qtr++)
                            {

                                // The two values from the reward lookup are passed in list order,
                                // together with difficulty.
                                List<int> gainxpgold = quest_ref.what_is_gold_and_exp_gain_from_quest_reward(qit.quests_this_rewards[qtr]);
                                party.update_quest_as_rewarded(qit.quests_this_rewards[qtr], gainxpgold[0], gainxpgold[1], DM.GetComponent<SaveLoadScript>().difficulty);
                                Debug.Log("a. rewarded quest " + qit.quests_this_rewards[qtr]);
                            }
                            for (int qtc = 0; qtc < qit.quests_this_completes.Count; qtc++)
                            {
                                party.update_quest_as_fulfilled(qit.quests_this_completes[qtc], false);
                            }
                            for (int qts = 0; qts < qit.quests_this_starts.Count; qts++)
                            {
                                party.register_new_quest_and_timestamp(qit.quests_this_starts[qts]);
                                // Trackers are rechecked after each started quest, as in
                                // show_guild_quest.
                                party.check_common_questtrackers(DM.GetComponent<SaveLoadScript>().difficulty);
                            }
                            if (qit.grants_spelllevel)
                            {

                                foreach (string spi in qit.spelllevel_granted)
                                {
                                    // Entries read "spellxlevels" and apply to every party member
                                    // whose hp is above 0.
                                    string[] spii = spi.Split('x');
                                    int si = 0;
                                    int j = 0;
                                    if (int.TryParse(spii[0], out si) && int.TryParse(spii[1], out j))
                                    {
                                        party.record_new_spell_discovered(si);
                                        for (int p = 0; p < 6; p++)
                                        {
                                            // Members with hp of 0 or less get nothing.
                                            if (players[p].plhp > 0)
                                            {
                                                int current = players[p].what_is_spell_prof(si, false);
                                                int maxall = spell_ref.spells_data[si].maxlevel_by_playerclass[players[p].plclass];
                                                // The raise is clamped to the class limit and never
                                                // goes negative. Example: current 5, j 3 and class
                                                // max 6 give max(5, min(8, 6)) - 5 = 1; a current of
                                                // 7 above a max of 6 gives 0.
                                                int quantum = Mathf.Max(current, Mathf.Min(current + j, maxall)) - current;

                                                Debug.Log("raising spell tue to NPC, id: " + si);

                                                players[p].raise_spelllevel_safely_by(si, quantum);
                                                // Quick actions are rechecked for each member after
                                                // the raise.
                                                party.check_all_quickactions_for_updates(p);
                                            }
                                        }
                                    }
                                }
                            } // spell levels
                            if (qit.grants_skilllevel)
                            {

                                foreach (string spi in qit.skilllevel_granted)
                                {
                                    string[] spii = spi.Split('x');
                                    int si = 0;
                                    int j = 0;
                                    if (int.TryParse(spii[0], out si) && int.TryParse(spii[1], out j))
                                    {
                                        party.record_new_skill_discovered(si);
                                        for (int p = 0; p < 6; p++)
                                        {
                                            if (players[p].plhp > 0)
                                            {
                                                int current = players[p].what_is_skill_prof(si, false);
                                                int maxall = skill_ref.skills_data[si].maxlevel_by_playerclass[players[p].plclass];
                                                // Same clamp as for spells. Example: current 2, j 4
                                                // and max 10 give 4.
                                                int quantum = Mathf.Max(current, Mathf.Min(current + j, maxall)) - current;

                                                players[p].raise_skilllevel_by(si, quantum);
                                                party.check_all_quickactions_for_updates(p);
                                            }
                                        }
                                    }
                                }
                            } // skill levels

                            if (qit.learns_existence_of_skills)
                            {

                                // Only records discovery; no level changes.
                                foreach (int anid in qit.learns_existence_of_skills_ids)
                                {
                                    party.record_new_skill_discovered(anid);
                                }
                            } // only discovery
                              // trainskills
                            if (qit.trainskills_unlocked)
                            {
                                for (int tu = 0; tu < qit.trainskills_to_unlock.Count; tu++)
                                {
                                    // Each entry holds three integers joined by "x"; unparseable
                                    // entries only log.
                                    string[] tudata = qit.trainskills_to_unlock[tu].Split('x');
                                    int tux = 0;
                                    int tuy = 0;
                                    int tuz = 0;

                                    if (int.TryParse(tudata[0], out tux) && int.TryParse(tudata[1], out tuy) && int.TryParse(tudata[2], out tuz))
                                    {
                                        party.record_a_training_being_unlocked(tux, tuy, tuz);
                                    }
                                    else
                                    {
                                        Debug.LogError("un-parseable trainunlockdata in questimpact: " + qit.trainskills_to_unlock[tu] + "");
                                    }
                                }
                            }

                            // NPC forgetting customvalue
                            if (qit.forget_NPCknown)
                            {
                                for (int nf = 0; nf < qit.NPCs_to_forget.Count; nf++)
                                {
                                    // Each entry holds two integers joined by "x", passed to
                                    // forget_NPC in that order.
                                    string[] nfnd = qit.NPCs_to_forget[nf].Split('x');
                                    int nfi = 0;
                                    int nfn = 0;

                                    if (int.TryParse(nfnd[0], out nfi) && int.TryParse(nfnd[1], out nfn))
                                    {
                                        party.forget_NPC(nfi, nfn);
                                    }
                                    else
                                    {
                                        Debug.LogError("un-parseable NPC to forget: " + qit.NPCs_to_forget[nf] + "");
                                    }
                                }
                            }

                            if (qit.resurrects_dead)
                            {
                                // Only members with hp below 1 are brought back. hp becomes a
                                // quarter of max, so 40 gives 10, and sp max is divided by a
                                // random 8 to 19, since the int overload of Random.Range excludes
                                // 20. Example: sp max 60 gives between 7 and 3.
                                for (int j = 0; j < 6; j++)
                                {
                                    if (players[j].plhp < 1)
                                    {
                                        players[j].plhp = 0 + (players[j].plhpmax / 4);
                                        players[j].plsp = 0 + (players[j].plspmax / UnityEngine.Random.Range(8, 20));
                                        if (qit.resurrect_penalty_xp_perc > 0)
                                        {
                                            // The penalty is a percentage of the exp needed for
                                            // the next level. Example: 1000 needed and a 10
                                            // percent penalty lose 100.
                                            int nxt = players[j].what_exp_needed_for_next_level(0, DM.GetComponent<SaveLoadScript>().difficulty);

                                            int mxlose = (nxt * qit.resurrect_penalty_xp_perc) / 100;
                                            players[j].lose_exp(mxlose);
                                        }
                                    }
                                }
                            }
                            // Runs after resurrection, so a member brought back above also ends at
                            // full hp.
                            if (qit.heals_hp)
                            {
                                for (int j = 0; j < 6; j++)
                                {
                                    players[j].plhp = 0 + players[j].plhpmax;
                                }
                            }
                            // Plays once when either flag is set.
                            if (qit.resurrects_dead == nq || qit.heals_hp == nq)
                            {
                                Music_mgr.play_fight_sound("blessing");
                            } // heals

                            if (qit.drawn_map_given)
                            {
                                party.give_drawn_map(qit.drawn_map_id_given);
                            } // map cloud

                            // SPECIAL
                            if (qit.special_impact.Count > 0)
                            {
                                // Special impacts are matched by exact, case-sensitive name;
                                // unknown names only log a warning.
                                for (int sp = 0; sp < qit.special_impact.Count; sp++)
                                {
                                    string specia = qit.special_impact[sp] + string.Empty;
                                    if (specia.Equals("light"))
                                    {
                                        WorldViewMgr.GetComponent<WorldInput>().w_functions.execute_mapspell_light(8); // MUST NOT TOUCH 8, used as onetime variable
                                        WorldViewMgr.GetComponent<WorldInput>().reset_mapspell_pics();
                                        Music_mgr.play_fight_sound("blessing");
                                    }
                                    else if (specia.Equals("VASTNESS"))
                                    {
                                        // Paid tunnel offers: each compares party gold with its
                                        // fee, 5000 here and 8000 and 15000 below, and charges
                                        // only when enough gold is present. On payment all three
                                        // quests 56 to 58 go back to open, the chosen one is set
                                        // fulfilled, and map knowledge for that offer's map number
                                        // is cleared. Without enough gold only the answer text
                                        // changes, while the effects of this impact that ran
                                        // earlier stay applied.
                                        if (party.partygold < 5000)
                                        {
                                            NPCAnswerText.GetComponent<Text>().text = "\nI need to cover my expenses and risk here. Come back when you have the 5000 gold.\n\n";
                                        }
                                        else
                                        {
                                            party.partygold = party.partygold - 5000;
                                            Music_mgr.play_gold_sound();
                                            NPCAnswerText.GetComponent<Text>().text = "Good choice.  I will leave the respective gates open to lead you to a nice vast tunnel system I found.  Please note I can always find you new ones of the same type later, for a new fee of course. Entrance is next to Hybwar as you would expect.";
                                            // quest 56 ff (open all new map keywords)
                                            party.reset_quest_status_to_open(56);
                                            party.reset_quest_status_to_open(57);
                                            party.reset_quest_status_to_open(58);
                                            party.update_quest_as_fulfilled(56, true);
                                            party.clear_any_map_knowledge_or_traces(33, true);
                                        }
                                    }
                                    else if (specia.Equals("LAIR"))
                                    {
                                        if (party.partygold < 8000)
                                        {
                                            NPCAnswerText.GetComponent<Text>().text = "\nI need to cover my expenses and risk here. Come back when you have the 8000 gold.\n\n";
                                        }
                                        else
                                        {
                                            party.partygold = party.partygold - 8000;
                                            Music_mgr.play_gold_sound();
                                            NPCAnswerText.GetComponent<Text>().text = "Good choice.  I will leave the respective gates open to lead you to a nice vast tunnel system I found.  Please note I can always find you new ones of the same type later, for a new fee of course. Entrance is next to Hybwar as you would expect.";
                                            // quest 56 ff (open all new map keywords)
                                            party.reset_quest_status_to_open(56);
                                            party.reset_quest_status_to_open(57);
                                            party.reset_quest_status_to_open(58);
                                            party.update_quest_as_fulfilled(57, true);
                                            party.clear_any_map_knowledge_or_traces(34, true);
                                        }
                                    }
                                    else if (specia.Equals("DEPTH"))
                                    {
                                        if (party.partygold < 15000)
                                        {
                                            NPCAnswerText.GetComponent<Text>().text = "\nI need to cover my expenses and risk here. Come back when you have the 15000 gold.\n\n";
                                        }
                                        else
                                        {
                                            party.partygold = party.partygold - 15000;
                                            Music_mgr.play_gold_sound();
                                            NPCAnswerText.GetComponent<Text>().text = "Good choice.  I will leave the respective gates open to lead you to a nice vast tunnel system I found.  Please note I can always find you new ones of the same type later, for a new fee of course. Entrance is next to Hybwar as you would expect.";
                                            // quest 56 ff (open all new map keywords)
                                            party.reset_quest_status_to_open(56);
                                            party.reset_quest_status_to_open(57);
                                            party.reset_quest_status_to_open(58);
                                            party.update_quest_as_fulfilled(58, true);
                                            party.clear_any_map_knowledge_or_traces(37, true);
                                        }
                                    }
                                    else
                                    {
                                        Debug.LogWarning("unsupported dialogue SPECIAL: " + specia + "");
                                    }
                                }
                            }

                            // mapentry tile changes
                            if (qit.must_retrigger_mapentry_tilechanges)
                            {
                                // Placed after every quest status change of this impact.
                                WorldViewMgr.GetComponent<WorldInput>().execute_questtriggered_mapchanges();
                            }
                            // A non-empty override replaces any answer written so far, including
                            // the texts of the special impacts; an empty string keeps the current
                            // answer.
                            if (!qit.overriding_text_to_show.Equals(string.Empty))
                            {
                                NPCAnswerText.GetComponent<Text>().text = qit.overriding_text_to_show + string.Empty;
                            }
                            if (qit.extra_topics_proposed.Count>0)
                            {
                                for (int q = 0; q < qit.extra_topics_proposed.Count; q++)
                                {
                                    // Extra topics without a category are logged and skipped,
                                    // which keeps the follow-on lists parallel.
                                    if (q < qit.extra_topics_categories.Count)
                                    {
                                        followontopics_displayed.Add(string.Empty + qit.extra_topics_proposed[q]);
                                        followontopics_categories.Add(0 + qit.extra_topics_categories[q]);
                                    }
                                    else { Debug.LogError("quest triggered EXTRA topic " + qit.extra_topics_proposed[q] + " has no category"); }
                                }
                            }
                        }

                    }
                }
            }

            // The whole follow-on set is offered for registration. The topic buttons are rebuilt
            // only when at least one topic was new, and that rebuild also returns them to the
            // first page.
            bool new_topics_found = party.register_new_topics(followontopics_displayed, followontopics_categories, party.currentmap, NPCid);
            if (new_topics_found) { update_topicsdisplay(); }
            display_followon_buttons();

        }
    }

    /// <summary>
    /// Rebuilds topics_displayable from the party's topics of the current category, walking the
    /// stored list backwards so the last stored entry comes first. Category 0 starts with "hello"
    /// and keeps only entries containing this map and NPC prefix, with the prefix stripped; other
    /// categories take every entry. The "last used" sort leaves the list empty.
    /// </summary>
    private void update_topicsdisplay()
    {
        topics_displayable = new List<string>();
        if (topic_sorting.Equals("last used"))
        {

        }
        else {
            if (topic_category_displayed == 0) { topics_displayable.Add("hello"); }
            for (int i = party.conversationtopics[topic_category_displayed].Count - 1; i > -1; i--)
            {
                bool include = false;
                if (topic_category_displayed > 0)
                {
                    include = true;
                }
                else // NPC category
                {
                    // Example: map 3 and NPC 7 give the prefix "1003_7_", so "1003_7_ale" is
                    // listed as "ale". The Substring drops as many leading characters as the
                    // prefix is long.
                    string npcprefix = string.Empty + (1000 + party.currentmap) + "_" + NPCid + "_";
                    if (party.conversationtopics[topic_category_displayed][i].Contains(npcprefix))
                    {
                        string extraces = party.conversationtopics[topic_category_displayed][i] + string.Empty;
                        string justname = extraces.Substring(npcprefix.Length, extraces.Length - npcprefix.Length);

                        topics_displayable.Add(justname + string.Empty);
                    }
                }
                if (include) { topics_displayable.Add(party.conversationtopics[topic_category_displayed][i] + string.Empty); }
            }
        }
        first_topic_shown = 0;
        display_cat_topics();
    }

    /// <summary>
    /// The known check comes before the last-talked record is updated, so the greeting is chosen
    /// from the state before this visit.
    /// </summary>
    private void show_applicable_hello()
    {
        if (party.is_NPC_known(party.currentmap, NPCid))
        {
            show_npc_response("hello", 0);
        }
        else
        {
            show_npc_response("hellonew", 0);
        }
        // update seen before record
        party.update_npc_time_last_talked_to(party.currentmap, NPCid, DM.GetComponent<SaveLoadScript>().difficulty);
    }

    /// <summary>
    /// Entry point from the scene. The NPC must be loaded before the buttons are drawn, and the
    /// category and sort must be set before update_topicsdisplay reads them. The greeting runs
    /// last, so any topics it registers refresh the list already built.
    /// </summary>
    public void initiate_dialoguescreen_and_show_welcome(int theNPCid)
    {
        NPC_display = "dialogue";
        NPCid = theNPCid;
        theNPC = NPC_ref.give_NPC(party.currentmap, NPCid);
        show_dialoguescreen();

        set_NPCpics_name_and_buttons();

        topic_category_displayed = 0; // NPC
        update_category_buttons();

        topic_sorting = "when heard";
        update_topicsdisplay();

        show_applicable_hello();
    }

    private void update_category_buttons()
    {
        // Four category buttons, 0 to 3: the displayed one is cyan and the rest are white.
        for (int i = 0; i < 4; i++)
        {
            if (i == topic_category_displayed)
            {
                CategoryBtns[i].GetComponent<Image>().color = Color.cyan;
            }
            else
            {
                CategoryBtns[i].GetComponent<Image>().color = Color.white;
            }
        }
    }

    /// <summary>
    /// Only the "dialogue" state leads back out, and NPC_display is given no other value in this
    /// class.
    /// </summary>
    public void backBtn_clicked()
    {
        if (NPC_display.Equals("dialogue"))
        {
            exit_NPCscreen_altogether();
        }
    }

    private void exit_NPCscreen_altogether()
    {
        SceneMgr.GetComponent<SceneManagement>().return_from_NPCdialogue();
    }




    /// <summary>
    /// Shows the dialogue pair and hides the train and guild pairs.
    /// </summary>
    private void show_dialoguescreen()
    {
        DialogueLeftPanel.SetActive(true);
        DialogueRightPanel.SetActive(true);
        TrainLeftPanel.SetActive(false);
        TrainRightPanel.SetActive(false);
        GuildLeftPanel.SetActive(false);
        GuildRightPanel.SetActive(false);
    }

    /// <summary>
    /// Counterpart of show_dialoguescreen for the train pair.
    /// </summary>
    private void show_trainingscreen()
    {
        DialogueLeftPanel.SetActive(false);
        DialogueRightPanel.SetActive(false);
        TrainLeftPanel.SetActive(true);
        TrainRightPanel.SetActive(true);
        GuildLeftPanel.SetActive(false);
        GuildRightPanel.SetActive(false);
    }

    /// <summary>
    /// Gives each listed button the medium or big sprite supplied by the image referencer.
    /// </summary>
    private void choose_button_sizes()
    {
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
    /// Must be called before any other method here. Every referencer, the party and the player list
    /// are fetched from DM, and the music manager from SceneMgr, all by GetComponent.
    /// </summary>
    public void initiate_my_stuff()
    {

        pic_ref = DM.GetComponent<ImageReferencer>();
        name_ref = DM.GetComponent<NameReferencer>();
        NPC_ref = DM.GetComponent<NPCReferencer>();
        skill_ref = DM.GetComponent<SkillReferencer>();
        spell_ref = DM.GetComponent<SpellReferencer>();
        quest_ref = DM.GetComponent<QuestReferencer>();
        party = DM.GetComponent<Gamedata>().party_data;
        players = DM.GetComponent<Gamedata>().player_data;

        Music_mgr = SceneMgr.GetComponent<MusicMgr>();

        flip_all_setactives(true); // first set all to true
        flip_all_setactives(false); // because the the NPC buttons auto activate when the first hello_btn

        // Runs after the references are set, because it needs pic_ref.
        choose_button_sizes();

    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
