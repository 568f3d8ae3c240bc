/*
 * Drives a paged party-log screen with four tabs: quests, known NPCs grouped by location, defeated
 * monster types, and drawn maps obtained. Each tab handler first calls prepare_new_view to reset
 * every tab and hide every panel. It then builds a list of ids from the party's records, sets a
 * cursor index into that list and calls the matching display method, which fills text and image
 * widgets from the quest, NPC, map, skill, monster and picture references. Plus and minus handlers
 * move a cursor by one (or by ten for monsters); if the move leaves the list they undo it and log
 * an error, then redraw. The NPC tab pages on two levels, because choosing a location rebuilds the
 * list of NPCs known there and resets the inner cursor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SpriteTile;

/// <summary>
/// Keeps one id list and one cursor per paged view. A cursor is only valid from 0 to its list count
/// minus one. The map, monster and NPC display methods index their list with the cursor without a
/// range check; the quest display methods check only the upper bound.
/// </summary>
public class LogViewManager : MonoBehaviour
{
    /// <summary>
    /// Service references hidden from the Inspector. Every handler dereferences several of them, so
    /// all must be assigned before the first tab or page button is pressed.
    /// </summary>
    [HideInInspector] public MusicMgr Music_mgr;
    /// <summary>
    /// Source of every progress value read here: drawn maps known, kills per monster type, visited
    /// maps, known NPCs as parallel map-id and NPC-id lists, quest statuses and timestamps, and
    /// total game time.
    /// </summary>
    [HideInInspector] public Partyclass party;
    [HideInInspector] public QuestReferencer quest_ref;
    [HideInInspector] public ImageReferencer pic_ref;
    [HideInInspector] public NPCReferencer NPC_ref;
    [HideInInspector] public MapData map_ref;
    [HideInInspector] public SkillReferencer skill_ref;
    [HideInInspector] public MonsterReferencer mon_ref;

    /// <summary>
    /// Tab buttons. prepare_new_view paints all four white, and the clicked tab handler then paints
    /// its own button cyan.
    /// </summary>
    public GameObject QuestsBtn;
    public GameObject NPCsBtn;
    public GameObject MobsBtn;
    public GameObject MapsBtn;

    public GameObject QuestsPanel;

    public GameObject OpenQuestsText;
    public GameObject OpenQuestsPlusBtn;
    public GameObject OpenQuestsMinusBtn;
    public GameObject OpenQuestsOwnerImage;
    public GameObject OpenQuestFromText;
    public GameObject OpenQuestTaskText;
    /// <summary>
    /// Ids of quests with status "open" and displayed_in_partylog set, in ascending id order. The
    /// cursor below indexes into this list and starts at its last entry.
    /// </summary>
    private List<int> open_quests = new List<int>();
    private int displayed_ID_open_quest;

    public GameObject CompleteQuestsText;
    public GameObject CompleteQuestsPlusBtn;
    public GameObject CompleteQuestsMinusBtn;
    public GameObject CompleteQuestsOwnerImage;
    public GameObject CompleteQuestFromText;
    public GameObject CompleteQuestTaskText;
    public GameObject CompleteQuestRewardText;
    /// <summary>
    /// Ids of quests with status "rewarded", followed by those with status "fulfilled", each group
    /// in ascending id order.
    /// </summary>
    private List<int> closed_quests = new List<int>();
    private int displayed_ID_closed_quest;

    public GameObject NPCsPanel;

    public GameObject MapsWithNPCsText;
    public GameObject MapsWithNPCsNameText;
    public GameObject MapsWithNPCsPlusBtn;
    public GameObject MapsWithNPCsMinusBtn;
    /// <summary>
    /// Map ids the party has visited, that is each index i where party.maps_visited[i] is true.
    /// </summary>
    private List<int> maps_with_npcs = new List<int>();
    private int displayed_ID_maps_with_npcs;
    /// <summary>
    /// Positions in the party's parallel knownnpcs_mapid and knownnpcs_NPCid lists, not NPC ids,
    /// for entries on the location currently shown. determine_known_npcs rebuilds it whenever the
    /// location changes.
    /// </summary>
    private List<int> npcs_in_this_map = new List<int>();
    public GameObject NPCsText;
    public GameObject NPCsNameText;
    public GameObject NPCsPlusBtn;
    public GameObject NPCsMinusBtn;
    private int displayed_ID_npcs_in_this_map;
    public GameObject NPCImage;
    public GameObject NPCTradingInfoText;
    public GameObject NPCTrainerInfoText;
    public GameObject NPCGuildInfoText;

    public GameObject MobsPanel;

    public GameObject MonstersText;
    public GameObject MonstersPlusBtn;
    public GameObject MonstersMinusBtn;
    public GameObject MonstersBigPlusBtn;
    public GameObject MonstersBigMinusBtn;
    /// <summary>
    /// Monster type ids with at least one kill. The same id indexes both party.monskilled and
    /// mon_ref.monstertypes.
    /// </summary>
    private List<int> mobs_with_kills = new List<int>();
    private int displayed_ID_mobs_with_kills;
    public GameObject MonsterImage;
    public GameObject MonsterNameText;
    public GameObject MonsterKillsText;
    public GameObject MonsterUndeadText;
    public GameObject MonsterBleedText;
    public GameObject MonsterHPText;
    public GameObject MonsterStrengthText;
    public GameObject MonsterWeknessText;

    public GameObject MapsPanel;

    public GameObject MapsText;
    public GameObject MapsPlusBtn;
    public GameObject MapsMinusBtn;
    /// <summary>
    /// Drawn map ids taken from the party. The cursor below is -1 while the list is empty.
    /// </summary>
    private List<int> drawnmaps_found = new List<int>();
    private int displayed_ID_drawnmaps_found;
    public GameObject MapOriginImage;
    public GameObject MapPurposeText;
    public GameObject MapFromNameText;
    public GameObject MapImage;

    /// <summary>
    /// Opens the maps tab. With an empty list it sets the cursor to -1, hides both page buttons and
    /// blanks the widgets instead of calling display_map, which would index the empty list.
    /// </summary>
    public void MapsBtn_clicked()
    {
        this.prepare_new_view();

        this.MapsBtn.GetComponent<Image>().color = Color.cyan;

        this.drawnmaps_found = this.party.drawnmapsknown;

        if (this.drawnmaps_found.Count > 0)
        {
            this.displayed_ID_drawnmaps_found = 0;
            this.display_map();
        }
        else
        {
            this.displayed_ID_drawnmaps_found = -1;

            this.MapsText.GetComponent<Text>().text = "NO MAPS OBTAINED YET";
            this.MapsMinusBtn.SetActive(false);
            this.MapsPlusBtn.SetActive(false);
            this.MapFromNameText.GetComponent<Text>().text = string.Empty;
            this.MapOriginImage.GetComponent<Image>().sprite = this.pic_ref.give_EMPTY_overlaypic();
            this.MapPurposeText.GetComponent<Text>().text = string.Empty;
            this.MapImage.GetComponent<Image>().sprite = this.pic_ref.give_EMPTY_overlaypic();
        }
        this.MapsPanel.SetActive(true);
    }
    /// <summary>
    /// Shows the map under the cursor. The header counts from 1, and the minus and plus buttons
    /// appear only when a previous or next entry exists, so the pagers' range guards are not
    /// reached through the UI. Example: cursor 0 in a list of 3 prints "1 of 3:", hides minus and
    /// shows plus.
    /// </summary>
    public void display_map()
    {
        this.MapsText.GetComponent<Text>().text = "MAPS OBTAINED   "
            + (this.displayed_ID_drawnmaps_found + 1)
            + " of "
            + this.drawnmaps_found.Count + ":";

        this.MapsMinusBtn.SetActive(this.displayed_ID_drawnmaps_found > 0);
        this.MapsPlusBtn.SetActive(this.displayed_ID_drawnmaps_found < (this.drawnmaps_found.Count - 1));

        int this_map = this.drawnmaps_found[this.displayed_ID_drawnmaps_found];

        // The owner comes back as an Int2 whose x is the map id and whose y is the NPC id, the
        // same pair give_NPC takes.
        Int2 NPC_loc = this.map_ref.give_drawnmap_owner_mapid_npcid(this_map);
        NPCclass owner_NPC = this.NPC_ref.give_NPC(NPC_loc.x, NPC_loc.y);

        // Concatenating string.Empty turns a null display name into an empty string before it
        // reaches the Text.
        this.MapFromNameText.GetComponent<Text>().text = owner_NPC.displayname + string.Empty;

        this.MapOriginImage.GetComponent<Image>().sprite
            = this.pic_ref.give_npc_pic(owner_NPC.NPCpicid);

        this.MapPurposeText.GetComponent<Text>().text
            = this.map_ref.give_drawnmap_purposetext(this_map) + string.Empty;

        this.MapImage.GetComponent<Image>().sprite = this.map_ref.give_drawnmap_sprite(this_map);
    }
    /// <summary>
    /// Steps forward one map. If that would pass the last entry, the step is undone and an error
    /// logged, so display_map still gets a valid index.
    /// </summary>
    public void Maps_Plus_clicked()
    {
        this.Music_mgr.play_turnpage_sound();

        this.displayed_ID_drawnmaps_found++;
        if (this.displayed_ID_drawnmaps_found >= this.drawnmaps_found.Count)
        {
            this.displayed_ID_drawnmaps_found--;
            Debug.LogError("could not allow an increase in MAP display index, array exceeded");
        }
        this.display_map();
    }
    /// <summary>
    /// Steps back one map, with the same undo-and-log guard at index 0.
    /// </summary>
    public void Maps_Minus_clicked()
    {
        this.Music_mgr.play_turnpage_sound();

        this.displayed_ID_drawnmaps_found--;
        if (this.displayed_ID_drawnmaps_found <= -1)
        {
            this.displayed_ID_drawnmaps_found++;
            Debug.LogError("could not allow a decrease in MAP display index, array exceeded");
        }
        this.display_map();
    }

    /// <summary>
    /// Rebuilds the defeated-monster list on every open: each index of party.monskilled with a
    /// positive count is a monster type id. Example: monskilled = [0, 4, 0, 1] gives [1, 3], shown
    /// as entries 1 and 2 of 2.
    /// </summary>
    public void MobsBtn_clicked()
    {
        this.prepare_new_view();

        this.MobsBtn.GetComponent<Image>().color = Color.cyan;

        this.mobs_with_kills = new List<int>();
        for (int i = 0; i < this.party.monskilled.Count; i++)
        {
            if (this.party.monskilled[i] > 0)
            {
                this.mobs_with_kills.Add(i);
            }
        }

        // With no kills, every monster widget is blanked and all four paging buttons are hidden.
        // The cursor keeps its previous value.
        if (this.mobs_with_kills.Count < 1)
        {
            this.MonstersText.GetComponent<Text>().text = "NO FOES DEFEATED SO FAR.";
            this.MonstersMinusBtn.SetActive(false);
            this.MonstersPlusBtn.SetActive(false);
            this.MonstersBigMinusBtn.SetActive(false);
            this.MonstersBigPlusBtn.SetActive(false);

            this.MonsterImage.GetComponent<Image>().sprite
                = this.pic_ref.give_EMPTY_overlaypic();
            this.MonsterNameText.GetComponent<Text>().text
                    = string.Empty;
            this.MonsterKillsText.GetComponent<Text>().text
                = string.Empty;
            this.MonsterUndeadText.GetComponent<Text>().text
                = string.Empty;
            this.MonsterBleedText.GetComponent<Text>().text
                = string.Empty;
            this.MonsterHPText.GetComponent<Text>().text
                = string.Empty;
            this.MonsterStrengthText.GetComponent<Text>().text
                = string.Empty;
            this.MonsterWeknessText.GetComponent<Text>().text
                = string.Empty;
        }
        else
        {
            this.displayed_ID_mobs_with_kills = 0;
            this.display_mob();
        }

        this.MobsPanel.SetActive(true);
    }
    /// <summary>
    /// Fills the page for the monster type under the cursor: picture, name, kill count, undead and
    /// bleeding flags, average HP, and two comma-separated lists of strengths and weaknesses. Each
    /// list entry stays hidden until enough of that type has been killed.
    /// </summary>
    private void display_mob()
    {
        this.MonstersText.GetComponent<Text>().text = 
            "DEFEATED FOES   "
            + (this.displayed_ID_mobs_with_kills + 1)
            + " of "
            + this.mobs_with_kills.Count + ":";

        this.MonstersMinusBtn.SetActive(this.displayed_ID_mobs_with_kills > 0);
        this.MonstersPlusBtn.SetActive(this.displayed_ID_mobs_with_kills < (this.mobs_with_kills.Count - 1));

        // The ten-step buttons use the same visibility rules as the one-step buttons, since their
        // handlers clamp the jump to the list ends.
        this.MonstersBigMinusBtn.SetActive(this.displayed_ID_mobs_with_kills > 0);
        this.MonstersBigPlusBtn.SetActive(this.displayed_ID_mobs_with_kills < (this.mobs_with_kills.Count - 1));

        int this_mondef_id = this.mobs_with_kills[this.displayed_ID_mobs_with_kills];

        // This kill count, read through the party method, drives the reveal thresholds below.
        int this_mon_kills = this.party.how_many_monsterkills(this_mondef_id);

        this.MonsterImage.GetComponent<Image>().sprite
            = this.pic_ref.give_mon_pic(this.mon_ref.monstertypes[this_mondef_id].picture_id);

        this.MonsterNameText.GetComponent<Text>().text
            = this.mon_ref.monstertypes[this_mondef_id].mon_name;

        this.MonsterKillsText.GetComponent<Text>().text
            = string.Empty + this_mon_kills;

        if (this.mon_ref.monstertypes[this_mondef_id].is_it_an_undead)
        {
            this.MonsterUndeadText.GetComponent<Text>().text = "YES";
        }
        else
        {
            this.MonsterUndeadText.GetComponent<Text>().text = "NO";
        }
        if (this.mon_ref.monstertypes[this_mondef_id].does_it_bleed)
        {
            this.MonsterBleedText.GetComponent<Text>().text = "YES";
        }
        else
        {
            this.MonsterBleedText.GetComponent<Text>().text = "NO";
        }

        // Integer midpoint of the HP range, rounded down: hp_min 5 and hp_max 8 give 13 / 2 = 6.
        int hp_avg = (this.mon_ref.monstertypes[this_mondef_id].hp_min + this.mon_ref.monstertypes[this_mondef_id].hp_max) / 2;

        this.MonsterHPText.GetComponent<Text>().text
            = string.Empty + hp_avg;

        string s = string.Empty;
        string w = string.Empty;

        // These counters do not count characters. Every entry adds 1 and every revealed entry adds
        // 2 more, and a nonzero value means the list already holds an entry and needs a ", "
        // separator before the next.
        int s_char_count = 0;
        int w_char_count = 0;

        for (int i = 0; i < this.mon_ref.monstertypes[this_mondef_id].strengths_and_weaknesses.Count; i++)
        {
            // An entry prints "?? " unless kills + 1 exceeds its threshold. With threshold 3, two
            // kills give 3 > 3, which is false, so it stays "?? "; three kills give 4 > 3 and show
            // detail_text.
            string addendum = "?? ";

            if (this.mon_ref.monstertypes[this_mondef_id].strengths_and_weaknesses[i].is_it_a_strength)
            {
                if (s_char_count > 0)
                {
                    s += ", ";
                }
                if (this_mon_kills + 1
                    > this.mon_ref.monstertypes[this_mondef_id].strengths_and_weaknesses[i].threshold)
                {
                    addendum = this.mon_ref.monstertypes[this_mondef_id].strengths_and_weaknesses[i].detail_text;
                    s_char_count++;
                    s_char_count++;
                }
                s += addendum;
                s_char_count++;
            }
            else
            {
                if (w_char_count > 0)
                {
                    w += ", ";
                }
                if (this_mon_kills + 1
                    > this.mon_ref.monstertypes[this_mondef_id].strengths_and_weaknesses[i].threshold)
                {
                    addendum = this.mon_ref.monstertypes[this_mondef_id].strengths_and_weaknesses[i].detail_text;
                    w_char_count++;
                    w_char_count++;
                }
                w += addendum;
                w_char_count++;
            }
        }

        // Estimates how many characters fit on a line from the screen aspect ratio. The 0.01 terms
        // keep the divisor above zero. Example: at 2560x1080, noneg_aspect is about 4.111, so
        // line_width_bare = 14 + (int)61.67 = 75, line_width_cutoff = (int)67.5 = 67 and
        // line_width_plusnewline = 76. A square screen gives 0 and width 14; a taller-than-wide
        // screen gives a negative value and a smaller width.
        float noneg_aspect = 3f * ((0.01f + Screen.width) / (0.01f + Screen.height) - 1f);

        int line_width_bare = 14 + (int)(noneg_aspect * (22 - 7));

        int line_width_cutoff = (int)(line_width_bare * 0.9f);

        int line_width_plusnewline = line_width_bare + 1;

        // Appends a line break when the list is short, meaning its counter is under 7 or its
        // length is under the cutoff, but never when it is longer than line_width_plusnewline.
        // Example at the widths above: "?? , ?? " (counter 2) gets "\n", while an 80-character
        // list does not.
        if (((s_char_count < 7) | (s.Length < line_width_cutoff)) & s.Length <= line_width_plusnewline)
        {
            s += "\n";
        }

        if (((w_char_count < 7) | (w.Length < line_width_cutoff)) & w.Length <= line_width_plusnewline)
        {
            w += "\n";
        }

        this.MonsterStrengthText.GetComponent<Text>().text = string.Empty + s;
        this.MonsterWeknessText.GetComponent<Text>().text = string.Empty + w;
    }
    /// <summary>
    /// Steps forward one monster type, with the same undo-and-log guard as the other pagers.
    /// </summary>
    public void Mobs_Plus_clicked()
    {
        this.Music_mgr.play_turnpage_sound();

        this.displayed_ID_mobs_with_kills++;
        if (this.displayed_ID_mobs_with_kills >= this.mobs_with_kills.Count)
        {
            this.displayed_ID_mobs_with_kills--;
            Debug.LogError("could not allow an increase in MOB display index, array exceeded");
        }
        this.display_mob();
    }
    /// <summary>
    /// Steps back one monster type, with the undo-and-log guard at index 0.
    /// </summary>
    public void Mobs_Minus_clicked()
    {
        this.Music_mgr.play_turnpage_sound();

        this.displayed_ID_mobs_with_kills--;
        if (this.displayed_ID_mobs_with_kills <= -1)
        {
            this.displayed_ID_mobs_with_kills++;
            Debug.LogError("could not allow a decrease in MOB display index, array exceeded");
        }
        this.display_mob();
    }
    /// <summary>
    /// Jumps ten entries forward, clamped by Mathf.Min to the last entry: cursor 3 in a list of 8
    /// goes to 7, not 13.
    /// </summary>
    public void Mobs_BigPlus_clicked()
    {
        this.Music_mgr.play_turnpage_sound();

        this.displayed_ID_mobs_with_kills = Mathf.Min(this.displayed_ID_mobs_with_kills + 10,this.mobs_with_kills.Count - 1);
        if (this.displayed_ID_mobs_with_kills >= this.mobs_with_kills.Count)
        {
            this.displayed_ID_mobs_with_kills = this.mobs_with_kills.Count - 1;
            Debug.LogError("could not allow an increase in MOB display index, array exceeded");
        }
        this.display_mob();
    }
    /// <summary>
    /// Jumps ten entries back, clamped to 0 by Mathf.Max: cursor 12 goes to 2, and cursor 4 goes to
    /// 0.
    /// </summary>
    public void Mobs_BigMinus_clicked()
    {
        this.Music_mgr.play_turnpage_sound();

        this.displayed_ID_mobs_with_kills = Mathf.Max(0, this.displayed_ID_mobs_with_kills - 10);
        if (this.displayed_ID_mobs_with_kills <= -1)
        {
            this.displayed_ID_mobs_with_kills = 0;
            Debug.LogError("could not allow a decrease in MOB display index, array exceeded");
        }
        this.display_mob();
    }

    /// <summary>
    /// Lists visited maps as locations. With no visited map it logs an error and shows the panel
    /// with its widgets left unchanged.
    /// </summary>
    public void NPCsBtn_clicked()
    {
        this.prepare_new_view();

        this.NPCsBtn.GetComponent<Image>().color = Color.cyan;

        this.maps_with_npcs = new List<int>();
        for (int i = 0; i < this.party.maps_visited.Count; i++)
        {
            if (this.party.maps_visited[i])
            {
                this.maps_with_npcs.Add(i);
            }
        }

        if (this.maps_with_npcs.Count < 1)
        {
            Debug.LogError("NO maps known?  how does that work?");
        }
        else
        {
            this.displayed_ID_maps_with_npcs = 0;
            this.display_mapnpcs();
        }

        this.NPCsPanel.SetActive(true);

    }
    /// <summary>
    /// Shows the location under the outer cursor, then always rebuilds the inner NPC list. Paging
    /// locations therefore resets the NPC cursor to the first NPC known there.
    /// </summary>
    private void display_mapnpcs()
    {
        this.MapsWithNPCsText.GetComponent<Text>().text =
            "LOCATION   "
            + (this.displayed_ID_maps_with_npcs + 1)
            + " of "
            + this.maps_with_npcs.Count + ":";

        this.MapsWithNPCsMinusBtn.SetActive(this.displayed_ID_maps_with_npcs > 0);
        this.MapsWithNPCsPlusBtn.SetActive(this.displayed_ID_maps_with_npcs < (this.maps_with_npcs.Count - 1));

        int this_map = this.maps_with_npcs[this.displayed_ID_maps_with_npcs];

        this.MapsWithNPCsNameText.GetComponent<Text>().text 
            = this.map_ref.map_data[this_map].mapdisplayname + string.Empty;

        this.determine_known_npcs();
    }

    /// <summary>
    /// Collects every position i whose knownnpcs_mapid entry matches the current location.
    /// display_NPC later reads knownnpcs_NPCid at that same position. Example: knownnpcs_mapid =
    /// [2, 5, 2] at location 2 gives [0, 2].
    /// </summary>
    private void determine_known_npcs()
    {
        this.npcs_in_this_map = new List<int>();

        int this_map = this.maps_with_npcs[this.displayed_ID_maps_with_npcs];

        for (int i = 0; i < this.party.knownnpcs_mapid.Count; i++)
        {
            if (this.party.knownnpcs_mapid[i] == this_map)
            {
                this.npcs_in_this_map.Add(i);
            }
        }

        if (this.npcs_in_this_map.Count < 1)
        {
            // -1 marks that no NPC is shown. The NPC page buttons are hidden, so the NPC pagers
            // are not reachable with this value.
            this.displayed_ID_npcs_in_this_map = -1;

            this.NPCsText.GetComponent<Text>().text = "NO NPCS FOUND";
            this.NPCsNameText.GetComponent<Text>().text = "YET";
            this.NPCsMinusBtn.SetActive(false);
            this.NPCsPlusBtn.SetActive(false);
            this.NPCImage.GetComponent<Image>().sprite = this.pic_ref.give_EMPTY_overlaypic();
            this.NPCTradingInfoText.GetComponent<Text>().text = "N/A\n";
            this.NPCTrainerInfoText.GetComponent<Text>().text = "N/A\n";
            this.NPCGuildInfoText.GetComponent<Text>().text = "N/A";
        }
        else
        {
            this.displayed_ID_npcs_in_this_map = 0;
            this.display_NPC();
        }

    }

    /// <summary>
    /// Resolves the NPC under the inner cursor through the parallel party lists, then fills name,
    /// portrait and three info texts: shop description or "NO", guild header or "NO", and a
    /// comma-separated list of trainer skills.
    /// </summary>
    private void display_NPC()
    {
        // Constant within this method; each capability's locked_until_eligible is compared against
        // it below.
        bool ability_is_locked_by_default = true;

        this.NPCsText.GetComponent<Text>().text =
            "NPC   "
            + (this.displayed_ID_npcs_in_this_map + 1)
            + " of "
            + this.npcs_in_this_map.Count + ":";

        this.NPCsMinusBtn.SetActive(this.displayed_ID_npcs_in_this_map > 0);
        this.NPCsPlusBtn.SetActive(this.displayed_ID_npcs_in_this_map < (this.npcs_in_this_map.Count - 1));

        int this_map = this.maps_with_npcs[this.displayed_ID_maps_with_npcs];

        int this_NPCid = this.party.knownnpcs_NPCid[this.npcs_in_this_map[this.displayed_ID_npcs_in_this_map]];

        NPCclass known_NPC = this.NPC_ref.give_NPC(this_map, this_NPCid);

        this.NPCsNameText.GetComponent<Text>().text = known_NPC.displayname + string.Empty;

        this.NPCImage.GetComponent<Image>().sprite
                = this.pic_ref.give_npc_pic(known_NPC.NPCpicid);

        if (!known_NPC.shop_specs.shop_active)
        {
            this.NPCTradingInfoText.GetComponent<Text>().text = "NO\n";
        }
        else
        {
            this.NPCTradingInfoText.GetComponent<Text>().text = known_NPC.shop_specs.description + string.Empty;
        }

        if (known_NPC.leader_for_a_guild > -1) //negative number = not active
        {
            int this_guild = known_NPC.leader_for_a_guild;

            // A guild id missing from guild_data logs an error and prints "error" instead of
            // throwing on the dictionary lookup.
            if (this.NPC_ref.guild_data.ContainsKey(this_guild))
            {
                guildclass current_guild = this.NPC_ref.guild_data[this_guild];

                this.NPCGuildInfoText.GetComponent<Text>().text = string.Empty + current_guild.guildheader;
            }
            else
            {
                Debug.LogError("invalid guild id: " + this_guild);
                this.NPCGuildInfoText.GetComponent<Text>().text = "error\n";
            }

        }
        else
        {
            this.NPCGuildInfoText.GetComponent<Text>().text = "NO";
        }

        if (known_NPC.any_trainer_capabilities.Count > 0)
        {
            string capabilities = string.Empty;

            int stringcounter = 0;

            for (int i = 0; i < known_NPC.any_trainer_capabilities.Count; i++)
            {
                // Trace of the flag: when locked_until_eligible is true it starts false, and it
                // becomes true only if the party has unlocked this skill's training with this NPC
                // on this map. When locked_until_eligible is false, it starts true. The branch
                // below prints the skill name and max level when the flag is true, and
                // "??(locked)" when it is false.
                bool ability_is_locked = !(known_NPC.any_trainer_capabilities[i].locked_until_eligible == ability_is_locked_by_default);

                int skillid = known_NPC.any_trainer_capabilities[i].skillid;

                if (!ability_is_locked
                    && this.party.have_I_unlocked_a_skilltraining_here(this_map, this_NPCid, skillid))
                {
                    ability_is_locked = true;
                }

                string addendum = string.Empty;

                if (!ability_is_locked)
                {
                    addendum = "??(locked)";
                }
                else
                {
                    int max_level = known_NPC.any_trainer_capabilities[i].max_proficiencylevel;

                    // Example: a capability with max_proficiencylevel 3 prints the skill's
                    // displayname_nobreak followed by "(3)".
                    addendum =
                        this.skill_ref.skills_data[skillid].displayname_nobreak
                        + "(" + max_level + ")";
                }

                // stringcounter only decides whether a ", " separator goes before the entry.
                if (stringcounter == 0)
                {
                    capabilities =
                        string.Empty
                        + addendum;
                }
                else
                {
                    capabilities =
                        capabilities
                        + ", " + addendum;
                }

                stringcounter++;
            }

            // Appends a line break when the list is under 15 characters or holds a single
            // capability, so a one-skill NPC always ends in "\n", as the "NO\n" text does.
            if ( (capabilities.Length < 15) || (known_NPC.any_trainer_capabilities.Count == 1))
            {
                capabilities += "\n";
            }

            this.NPCTrainerInfoText.GetComponent<Text>().text = string.Empty + capabilities;
        }
        else
        {
            this.NPCTrainerInfoText.GetComponent<Text>().text = "NO\n";
        }
    }
    /// <summary>
    /// Steps forward one NPC within the current location, with the undo-and-log guard.
    /// </summary>
    public void NPC_Plus_clicked()
    {
        this.Music_mgr.play_turnpage_sound();

        this.displayed_ID_npcs_in_this_map++;
        if (this.displayed_ID_npcs_in_this_map >= this.npcs_in_this_map.Count)
        {
            this.displayed_ID_npcs_in_this_map--;
            Debug.LogError("could not allow an increase in NPC display index, array exceeded");
        }
        this.display_NPC();
    }
    /// <summary>
    /// Steps back one NPC, with the undo-and-log guard at index 0.
    /// </summary>
    public void NPC_Minus_clicked()
    {
        this.Music_mgr.play_turnpage_sound();

        this.displayed_ID_npcs_in_this_map--;
        if (this.displayed_ID_npcs_in_this_map <= -1)
        {
            this.displayed_ID_npcs_in_this_map++;
            Debug.LogError("could not allow a decrease in NPC display index, array exceeded");
        }
        this.display_NPC();
    }

    /// <summary>
    /// Pages forward through locations. Each step goes through display_mapnpcs, which rebuilds the
    /// NPC list and resets the NPC cursor.
    /// </summary>
    public void map_Plus_clicked()
    {
        this.Music_mgr.play_turnpage_sound();

        this.displayed_ID_maps_with_npcs++;

        if (this.displayed_ID_maps_with_npcs >= this.maps_with_npcs.Count)
        {
            this.displayed_ID_maps_with_npcs--;
            Debug.LogError("could not allow an increase in map_with_npcs display index, array exceeded");
        }

        this.display_mapnpcs();
    }
    /// <summary>
    /// Pages back through locations, with the same guard and the same NPC reset.
    /// </summary>
    public void map_Minus_clicked()
    {
        this.Music_mgr.play_turnpage_sound();

        this.displayed_ID_maps_with_npcs--;

        if (this.displayed_ID_maps_with_npcs <= -1)
        {
            this.displayed_ID_maps_with_npcs++;
            Debug.LogError("could not allow a decrease in map_with_npcs display index, array exceeded");
        }
        this.display_mapnpcs();
    }

    /// <summary>
    /// Sorts quests into open and closed lists by the status string the party reports. Quests
    /// without displayed_in_partylog are left out, as is any status other than "open", "rewarded"
    /// or "fulfilled". The loop bound comes from the party's status count while quest_data is
    /// indexed with the same i, so the two must line up.
    /// </summary>
    public void QuestBtn_clicked()
    {
        this.prepare_new_view();

        this.QuestsBtn.GetComponent<Image>().color = Color.cyan;

        this.open_quests = new List<int>();
        this.closed_quests = new List<int>();

        List<int> partly_closed_quests = new List<int>();
        List<int> fully_closed_quests = new List<int>();

        for (int i = 0; i < this.party.tell_me_queststatus_Count(); i++)
        {
            if (this.quest_ref.quest_data[i].displayed_in_partylog)
            {
                if (this.party.what_is_queststatus(i).Equals("open"))
                {
                    this.open_quests.Add(i);
                } else if (this.party.what_is_queststatus(i).Equals("rewarded"))
                {
                    fully_closed_quests.Add(i);
                } else if (this.party.what_is_queststatus(i).Equals("fulfilled"))
                {
                    partly_closed_quests.Add(i);
                }
            }
        }

        // Closed-list order is every rewarded quest first, then every fulfilled one. Example:
        // rewarded [3, 9] and fulfilled [5] give [3, 9, 5].
        for (int i = 0; i < fully_closed_quests.Count; i++)
        {
            this.closed_quests.Add(fully_closed_quests[i]);
        }

        for (int i = 0; i < partly_closed_quests.Count; i++)
        {
            this.closed_quests.Add(partly_closed_quests[i]);
        }

        // Both cursors start at their list's last entry. For the open list that is the highest
        // open id; for the closed list it is the last fulfilled quest, or the last rewarded one
        // when none is fulfilled. An empty list gives -1, which selects the empty-state branch
        // below.
        this.displayed_ID_open_quest = this.open_quests.Count - 1;
        this.displayed_ID_closed_quest = this.closed_quests.Count - 1;

        if (this.displayed_ID_open_quest > -1)
        {
            this.display_open_quest();
        }
        else
        {
            this.OpenQuestsText.GetComponent<Text>().text = "OPEN QUESTS:  NONE";
            this.OpenQuestsMinusBtn.SetActive(false);
            this.OpenQuestsPlusBtn.SetActive(false);
            this.OpenQuestFromText.GetComponent<Text>().text = string.Empty;
            this.OpenQuestTaskText.GetComponent<Text>().text = string.Empty;
            this.OpenQuestsOwnerImage.GetComponent<Image>().sprite = this.pic_ref.give_EMPTY_overlaypic();
        }

        if (this.displayed_ID_closed_quest > -1)
        {
            this.display_closed_quest();
        }
        else
        {
            this.CompleteQuestsText.GetComponent<Text>().text = "COMPLETED QUESTS:  NONE";
            this.CompleteQuestsMinusBtn.SetActive(false);
            this.CompleteQuestsPlusBtn.SetActive(false);
            this.CompleteQuestFromText.GetComponent<Text>().text = string.Empty;
            this.CompleteQuestTaskText.GetComponent<Text>().text = string.Empty;
            this.CompleteQuestRewardText.GetComponent<Text>().text = string.Empty;
            this.CompleteQuestsOwnerImage.GetComponent<Image>().sprite = this.pic_ref.give_EMPTY_overlaypic();
        }

        this.QuestsPanel.SetActive(true);
    }
    /// <summary>
    /// Fills the open-quest page with the giver's name, the giver's location, a relative age, the
    /// narrative and the giver's portrait. The giver comes from the quest's origin_npc pair, whose
    /// x is the map id and y the NPC id.
    /// </summary>
    private void display_open_quest()
    {
        this.OpenQuestsText.GetComponent<Text>().text = "OPEN QUESTS:  "
            + (this.displayed_ID_open_quest + 1)
            + " of "
            + (this.open_quests.Count);

        this.OpenQuestsMinusBtn.SetActive(this.displayed_ID_open_quest > 0);
        this.OpenQuestsPlusBtn.SetActive(this.displayed_ID_open_quest < (this.open_quests.Count - 1));

        int this_questid = 0;
        // A cursor at or past the list count logs an error and falls back to quest id 0 rather
        // than throwing.
        if (this.displayed_ID_open_quest < this.open_quests.Count)
        {
            this_questid = this.open_quests[this.displayed_ID_open_quest];
        }
        else
        {
            Debug.LogError("invalid open quest count in display: id " + this.displayed_ID_open_quest + " vs array count of " + this.open_quests.Count);
        }

        QuestReferencer.questclass this_quest = this.quest_ref.quest_data[this_questid];

        NPCclass quest_giver = this.NPC_ref.give_NPC(this_quest.origin_npc.x, this_quest.origin_npc.y);

        string quest_giver_name = quest_giver.displayname + string.Empty;

        string quest_giver_location = this.map_ref.map_data[this_quest.origin_npc.x].mapdisplayname + string.Empty;

        string ago_text = string.Empty;

        string this_quest_text = this_quest.questnarrative + string.Empty;

        // Quest 28 gets a live count appended: the number of monster types with at least one kill,
        // not the total kills. Example: monskilled = [0, 4, 1] appends " -- so far: 2".
        if (this_questid == 28)
        {
            int killcount = 0;
            for (int i = 0; i < this.party.monskilled.Count; i++)
            {
                if (this.party.monskilled[i] > 0)
                {
                    killcount++;
                }
            }
            this_quest_text += " -- so far: " + killcount;
        }

        // Quest 39 gets appended the number of quests 40 through 51 whose status is "fulfilled";
        // rewarded quests in that range are not counted.
        if (this_questid == 39)
        {
            int invocations = 0;
            for (int i = 40; i < 52; i++)
            {
                if (this.party.what_is_queststatus(i).Equals("fulfilled"))
                {
                    invocations++;
                }
            }
            this_quest_text += " -- Invoked so far: " + invocations;
        }

        // Age is total game time minus the time stamped for this quest id. The code counts 280 of
        // these units as a day and 24 as an hour within the remainder.
        int time_since_start = this.party.totalgametime - this.party.questtimestamp[this_questid];

        int days = time_since_start / 280;
        int hours = (time_since_start % 280) / 24;

        // Worked cases: 600 gives days 2, "2 days ago"; 300 gives days 1, "1 day ago"; 250 gives
        // hours 10, "10 hours ago"; 30 gives hours 1, "1 hour ago"; 20 gives hours 0 but exceeds
        // 8, "1 hour ago"; 5 gives "A moment ago".
        if (days > 1)
        {
            ago_text = string.Empty + days + " days ago";
        }
        else if ((hours > 18) | (days == 1))
        {
            ago_text = "1 day ago";
        }
        else if (hours > 1)
        {
            ago_text = string.Empty + hours + " hours ago";
        }
        else if ((time_since_start > 8) | (hours == 1))
        {
            ago_text = "1 hour ago";
        }
        else
        {
            ago_text = "A moment ago";
        }

        this.OpenQuestFromText.GetComponent<Text>().text = "FROM: " + quest_giver_name + " (" + quest_giver_location + ") - " + ago_text;
        this.OpenQuestTaskText.GetComponent<Text>().text = string.Empty + this_quest_text;

        this.OpenQuestsOwnerImage.GetComponent<Image>().sprite
                = this.pic_ref.give_npc_pic(quest_giver.NPCpicid);

    }
    /// <summary>
    /// Uses the same widget layout and age calculation as display_open_quest, without the per-quest
    /// counters, and adds a reward line chosen from the quest's status.
    /// </summary>
    private void display_closed_quest()
    {
        this.CompleteQuestsText.GetComponent<Text>().text = "COMPLETED QUESTS:  "
            + (this.displayed_ID_closed_quest + 1)
            + " of "
            + (this.closed_quests.Count);

        this.CompleteQuestsMinusBtn.SetActive(this.displayed_ID_closed_quest > 0);
        this.CompleteQuestsPlusBtn.SetActive(this.displayed_ID_closed_quest < (this.closed_quests.Count - 1));

        int this_questid = 0;
        if (this.displayed_ID_closed_quest < this.closed_quests.Count)
        {
            this_questid = this.closed_quests[this.displayed_ID_closed_quest];
        }
        else
        {
            Debug.LogError("invalid closed quest count in display: id " + this.displayed_ID_closed_quest + " vs array count of " + this.closed_quests.Count);
        }

        QuestReferencer.questclass this_quest = this.quest_ref.quest_data[this_questid];

        NPCclass quest_giver = this.NPC_ref.give_NPC(this_quest.origin_npc.x, this_quest.origin_npc.y);

        string quest_giver_name = quest_giver.displayname + string.Empty;

        string quest_giver_location = this.map_ref.map_data[this_quest.origin_npc.x].mapdisplayname + string.Empty;

        string ago_text = string.Empty;

        string this_quest_text = this_quest.questnarrative + string.Empty;

        int time_since_start = this.party.totalgametime - this.party.questtimestamp[this_questid];

        int days = time_since_start / 280;
        int hours = (time_since_start % 280) / 24;

        if (days > 1)
        {
            ago_text = string.Empty + days + " days ago";
        }
        else if ((hours > 18) | (days == 1))
        {
            ago_text = "1 day ago";
        }
        else if (hours > 1)
        {
            ago_text = string.Empty + hours + " hours ago";
        }
        else if ((time_since_start > 8) | (hours == 1))
        {
            ago_text = "1 hour ago";
        }
        else
        {
            ago_text = "A moment ago";
        }

        this.CompleteQuestFromText.GetComponent<Text>().text = "FROM: " + quest_giver_name + " (" + quest_giver_location + ") - " + ago_text;
        this.CompleteQuestTaskText.GetComponent<Text>().text = string.Empty + this_quest_text;

        // Status is read again from the party at display time. Any status other than fulfilled or
        // rewarded logs a warning and prints a placeholder.
        if (this.party.what_is_queststatus(this_questid).Equals("fulfilled"))
        {
            this.CompleteQuestRewardText.GetComponent<Text>().text = "REWARD OUTSTANDING";
        }
        else if (this.party.what_is_queststatus(this_questid).Equals("rewarded"))
        {
            this.CompleteQuestRewardText.GetComponent<Text>().text = "REWARD RECEIVED";
        }
        else
        {
            Debug.LogWarning("unexpected quest status for closed quest: " + this.party.what_is_queststatus(this_questid));
            this.CompleteQuestRewardText.GetComponent<Text>().text = "unknown reward status";
        }

        this.CompleteQuestsOwnerImage.GetComponent<Image>().sprite
                = this.pic_ref.give_npc_pic(quest_giver.NPCpicid);
    }
    /// <summary>
    /// The quest pagers use the same undo-and-log guard as the other pagers but play no page-turn
    /// sound.
    /// </summary>
    public void openquest_Plus_clicked()
    {
        this.displayed_ID_open_quest++;
        if (this.displayed_ID_open_quest >= this.open_quests.Count)
        {
            this.displayed_ID_open_quest--;
            Debug.LogError("could not allow an increase in open quest display index, array exceeded");
        }
        this.display_open_quest();
    }
    public void openquest_Minus_clicked()
    {
        this.displayed_ID_open_quest--;
        if (this.displayed_ID_open_quest <= -1)
        {
            this.displayed_ID_open_quest++;
            Debug.LogError("could not allow a decrease in open quest display index, array exceeded");
        }
        this.display_open_quest();
    }
    /// <summary>
    /// Steps forward one closed quest, with the guard at the last entry.
    /// </summary>
    public void closedquest_Plus_clicked()
    {
        this.displayed_ID_closed_quest++;
        if (this.displayed_ID_closed_quest >= this.closed_quests.Count)
        {
            this.displayed_ID_closed_quest--;
            Debug.LogError("could not allow an increase in closed quest display index, array exceeded");
        }
        this.display_closed_quest();
    }
    public void closedquest_Minus_clicked()
    {
        this.displayed_ID_closed_quest--;
        if (this.displayed_ID_closed_quest <= -1)
        {
            this.displayed_ID_closed_quest++;
            Debug.LogError("could not allow a decrease in closed quest display index, array exceeded");
        }
        this.display_closed_quest();
    }

    /// <summary>
    /// Common reset before any tab opens: plays the page-turn sound, turns all four tab buttons
    /// white and hides all four panels. The caller then highlights its own tab and shows its own
    /// panel last.
    /// </summary>
    private void prepare_new_view()
    {
        this.Music_mgr.play_turnpage_sound();

        this.QuestsBtn.GetComponent<Image>().color = Color.white;
        this.NPCsBtn.GetComponent<Image>().color = Color.white;
        this.MobsBtn.GetComponent<Image>().color = Color.white;
        this.MapsBtn.GetComponent<Image>().color = Color.white;

        this.QuestsPanel.SetActive(false);
        this.NPCsPanel.SetActive(false);
        this.MobsPanel.SetActive(false);
        this.MapsPanel.SetActive(false);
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
