/*
 * Slides seven notification panels on and off screen by rewriting their RectTransform anchors, one
 * small step at a time. Each panel keeps a current anchor coordinate, a resting coordinate and a
 * timer triple (flag, trigger time, next-action string). The public popup methods fill in the text
 * and arm that timer with "move_in". Update polls every armed timer, and once Time.time passes the
 * trigger it calls that panel's move_in or move_out step, which nudges the coordinate, re-arms the
 * timer and applies the new position through the matching set method. A finished slide-in arms a
 * hold that leads to "move_out", and a finished slide-out disarms the timer.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// This script lives on DM. It controls animation and visibility of the popup panels.
/// </summary>
public class PopupManager : ManagersThatResizeStuff {

    /// <summary>
    /// Each popup below follows one pattern: the panel object, its text objects, a resting
    /// coordinate, a current coordinate, and three public timer fields that Update reads to decide
    /// when and how to move it next.
    /// </summary>
    public GameObject QuestReceivedPanel;
    public GameObject QuestReceived_Nametext;
    /// <summary>
    /// Anchor where the panel's bottom edge rests when fully shown; the set methods make the panel
    /// 1 minus this value tall, so 0.8 gives a strip from 0.8 to 1.0 at the top of the screen.
    /// </summary>
    float y_visible_QuestReceivedPanel;
    /// <summary>
    /// Current bottom-edge anchor; 1.1 puts the panel wholly above the screen, and each move step
    /// shifts it by a fixed amount.
    /// </summary>
    float y_current_QuestReceivedPanel;
    /// <summary>
    /// Timer triple: while the flag is true, the first Update after Time.time passes the trigger
    /// runs the action named by the string ("move_in", "move_out" or "stop").
    /// </summary>
    public bool waiting_on_timer_QReceived;
    public float waiting_timertrigger_QReceived;
    public string waiting_for_what_QReceived;

    public GameObject DailyResetPanel;
    public GameObject DailyResetText;
    float y_visible_DailyResetPanel;
    float y_current_DailyResetPanel;
    public bool waiting_on_timer_DailyReset;
    public float waiting_timertrigger_DailyReset;
    public string waiting_for_what_DailyReset;

    public GameObject QuestCompletedPanel;
    public GameObject QuestCompleted_Nametext;
    float y_visible_QuestCompletedPanel;
    float y_current_QuestCompletedPanel;
    public bool waiting_on_timer_QCompleted;
    public float waiting_timertrigger_QCompleted;
    public string waiting_for_what_QCompleted;

    public GameObject QuestRewardPanel;
    public GameObject QuestReward_Nametext;
    public GameObject QuestReward_Bountytext;
    float y_visible_QuestRewardPanel;
    float y_current_QuestRewardPanel;
    public bool waiting_on_timer_QReward;
    public float waiting_timertrigger_QReward;
    public string waiting_for_what_QReward;

    public GameObject PlayerStatsRecapPanel;
    public GameObject CandidateNameTextField;
    public GameObject CandidateHPText;
    public GameObject CandidateSPText;
    public GameObject CandidateSTRText;
    public GameObject CandidateDEXText;
    public GameObject CandidateFeatHeaderText;
    public GameObject CandidateFeatDetailText;
    float y_visible_StatsPanel;
    float y_current_StatsPanel;
    public bool waiting_on_timer_Stats;
    public float waiting_timertrigger_Stats;
    public string waiting_for_what_Stats;

    public GameObject MapMoodPanel;
    public GameObject MapMoodTextField;
    float y_visible_MapMoodPanel;
    float y_current_MapMoodPanel;
    public bool waiting_on_timer_MapMood;
    public float waiting_timertrigger_MapMood;
    public string waiting_for_what_MapMood;
    /// <summary>
    /// Picks the slide-out speed: true makes move_out_MapMood step .045 instead of .015;
    /// request_mapmood_hide sets it and every move_in step clears it.
    /// </summary>
    bool MapMoodHideRequested;

    public GameObject ClassAllowedPanel;
    public GameObject ClassAllowedYesText;
    public GameObject ClassAllowedNoText;
    public GameObject ClassAllowedItemnameText;
    /// <summary>
    /// This panel slides sideways, so its coordinates are left-edge x anchors; resting at 0.7 it
    /// spans 0.7 to 1.0 on the right side of the screen.
    /// </summary>
    float x_visible_ClassAllowedPanel;
    float x_current_ClassAllowedPanel;
    public bool waiting_on_timer_ClassAllowed;
    public float waiting_timertrigger_ClassAllowed;
    public string waiting_for_what_ClassAllowed;

    /// <summary>
    /// Guards size_the_panels so the panels are sized once; Start clears it.
    /// </summary>
    bool panels_sized;

    public GameObject DM;

    /// <summary>
    /// Fetched from DM's MapData component in initiate_my_stuff and read only by
    /// popup_MapMood_by_mapid.
    /// </summary>
    [HideInInspector]
    MapData map_ref;



    /// <summary>
    /// Steps left by .025 every .04 s, so going from the hidden 1.1 to the resting 0.7 takes about
    /// sixteen steps, roughly 0.65 s. Once it passes the resting point it clamps there and arms a 4
    /// s hold that ends in "move_out".
    /// </summary>
    void move_in_ClassAllowed()
    {
        x_current_ClassAllowedPanel -= .025f;
        if (x_current_ClassAllowedPanel < x_visible_ClassAllowedPanel)
        {
            x_current_ClassAllowedPanel = x_visible_ClassAllowedPanel;
            waiting_timertrigger_ClassAllowed = Time.time + 4.0f;
            waiting_on_timer_ClassAllowed = true;
            waiting_for_what_ClassAllowed = "move_out";
        }
        else
        {
            waiting_timertrigger_ClassAllowed = Time.time + .04f;
        }

        set_ClassAllowed_pos();

    }
    /// <summary>
    /// Slides right by .015 every .02 s until the left edge passes 1.1, fully off screen, then
    /// disarms the timer so Update stops calling it.
    /// </summary>
    void move_out_ClassAllowed()
    {
        x_current_ClassAllowedPanel += .015f;
        if (x_current_ClassAllowedPanel > 1.1f)
        {
            x_current_ClassAllowedPanel = 1.1f;
            waiting_timertrigger_ClassAllowed = 0f;
            waiting_on_timer_ClassAllowed = false;
        }
        else
        {
            waiting_timertrigger_ClassAllowed = Time.time + .02f;
        }

        set_ClassAllowed_pos();
        
    }



    /// <summary>
    /// Rises .035 per step toward 0, the anchor at which this panel rests on the bottom of the
    /// screen; from the hidden -0.35 that takes about ten steps. Clearing the hide flag means a
    /// later slide-out runs at the slow speed unless a hide is requested again.
    /// </summary>
    void move_in_MapMood()
    {
        MapMoodHideRequested = false;
        y_current_MapMoodPanel += .035f;
        //used to say 0.02f early but this seemed too slow.
        if (y_current_MapMoodPanel > 0f)
        {
            y_current_MapMoodPanel = 0f;

            // The mood text stays up for 60 s before sliding out, much longer than the 2 to 4 s
            // holds of the other panels.
            waiting_timertrigger_MapMood = Time.time + 60f;
            waiting_on_timer_MapMood = true;
            waiting_for_what_MapMood = "move_out";

        }
        else
        {
            waiting_timertrigger_MapMood = Time.time + .04f;
        }

        set_MapMood_pos();


    }
    /// <summary>
    /// Drops the panel until its bottom edge reaches minus the resting value minus 0.05, which is
    /// -0.35 with the 0.3 set in Start. That leaves its top edge at -0.05, just below the screen.
    /// </summary>
    void move_out_MapMood()
    {
        if (MapMoodHideRequested)
        {
            y_current_MapMoodPanel -= .045f;
        }
        else
        {
            y_current_MapMoodPanel -= .015f;  //used to be + .01f but I sped it up b/c too slow
        }
        if (y_current_MapMoodPanel < -y_visible_MapMoodPanel -0.05f)
        {
            y_current_MapMoodPanel = -y_visible_MapMoodPanel - 0.05f;

            waiting_timertrigger_MapMood = 0f;
            waiting_on_timer_MapMood = false;
        }
        else
        {
            waiting_timertrigger_MapMood = Time.time + .04f;
        }
        set_MapMood_pos();

    }
    /// <summary>
    /// Cuts the hold short by arming a "move_out" about .02 s away at the fast .045 speed. If the
    /// panel is already hidden, the first step overshoots the floor, clamps and disarms.
    /// </summary>
    public void request_mapmood_hide()
    {
        MapMoodHideRequested = true;
        waiting_timertrigger_MapMood = Time.time + .02f;
        waiting_on_timer_MapMood = true;
        waiting_for_what_MapMood = "move_out";
    }


    /// <summary>
    /// This panel rests at 0.74, so it spans 0.74 to 1.0; at .025 per step it arrives from 1.1 in
    /// about fifteen steps and then holds 4 s.
    /// </summary>
    void move_in_Stats()
    {
        y_current_StatsPanel -= .025f;
        if (y_current_StatsPanel < y_visible_StatsPanel)
        {
            y_current_StatsPanel = y_visible_StatsPanel;
            waiting_timertrigger_Stats = Time.time + 4.0f;
            waiting_on_timer_Stats = true;
            waiting_for_what_Stats = "move_out";
        }
        else
        {
            waiting_timertrigger_Stats = Time.time + .04f;
        }

        set_Stats_pos();


    }
    /// <summary>
    /// Leaves at .015 per step, slower than it arrived, and disarms once it passes 1.1.
    /// </summary>
    void move_out_Stats()
    {
        y_current_StatsPanel += .015f;
        if (y_current_StatsPanel > 1.1f)
        {
            y_current_StatsPanel = 1.1f;
            waiting_timertrigger_Stats = 0f;
            waiting_on_timer_Stats = false;
        }
        else
        {
            waiting_timertrigger_Stats = Time.time + .04f;
        }

        set_Stats_pos();

    }

    /// <summary>
    /// Slow .01 step: going from 1.1 to 0.8 takes about thirty steps, roughly 1.2 s at the .04 s
    /// interval, followed by a 4 s hold.
    /// </summary>
    void move_in_QReceived()
    {
        y_current_QuestReceivedPanel -= .01f;
        if (y_current_QuestReceivedPanel < y_visible_QuestReceivedPanel)
        {
            y_current_QuestReceivedPanel = y_visible_QuestReceivedPanel;
            waiting_timertrigger_QReceived = Time.time + 4.0f;
            waiting_on_timer_QReceived = true;
            waiting_for_what_QReceived = "move_out";
        }
        else
        {
            waiting_timertrigger_QReceived = Time.time + .04f;
        }

        set_QReceived_pos();


    }
    /// <summary>
    /// Climbs .01 per step until it passes 1.1, then disarms. The clamp keeps the hidden value at
    /// exactly 1.1, so the next slide-in starts from a known place.
    /// </summary>
    void move_out_QReceived()
    {
        y_current_QuestReceivedPanel += .01f;
        if (y_current_QuestReceivedPanel > 1.1f)
        {
            y_current_QuestReceivedPanel = 1.1f;
            waiting_timertrigger_QReceived = 0f;
            waiting_on_timer_QReceived = false;
        }
        else
        {
            waiting_timertrigger_QReceived = Time.time + .04f;
        }

        set_QReceived_pos();
        
    }

    /// <summary>
    /// Same slide as the quest-received panel, but with a 2 s hold instead of 4 s.
    /// </summary>
    void move_in_DailyReset()
    {
        y_current_DailyResetPanel -= .01f;
        if (y_current_DailyResetPanel < y_visible_DailyResetPanel)
        {
            y_current_DailyResetPanel = y_visible_DailyResetPanel;
            waiting_timertrigger_DailyReset = Time.time + 2.0f;
            waiting_on_timer_DailyReset = true;
            waiting_for_what_DailyReset = "move_out";
        }
        else
        {
            waiting_timertrigger_DailyReset = Time.time + .04f;
        }

        set_DailyReset_pos();


    }
    void move_out_DailyReset()
    {
        y_current_DailyResetPanel += .01f;
        if (y_current_DailyResetPanel > 1.1f)
        {
           y_current_DailyResetPanel = 1.1f;
            waiting_timertrigger_DailyReset = 0f;
            waiting_on_timer_DailyReset  = false;
        }
        else
        {
            waiting_timertrigger_DailyReset  = Time.time + .04f;
        }

        set_DailyReset_pos();

    }

    /// <summary>
    /// The reward panel rests lower, at 0.7, so it is 0.3 tall and covers the 0.8 to 1.0 strip of
    /// the quest-completed panel; from 1.1 it needs about forty .01 steps.
    /// </summary>
    void move_in_QReward()
    {
        y_current_QuestRewardPanel -= .01f;
        if (y_current_QuestRewardPanel < y_visible_QuestRewardPanel)
        {
            y_current_QuestRewardPanel = y_visible_QuestRewardPanel;
            waiting_timertrigger_QReward = Time.time + 4.0f;
            waiting_on_timer_QReward = true;
            waiting_for_what_QReward = "move_out";
        }
        else
        {
            waiting_timertrigger_QReward = Time.time + .04f;
        }

        set_QReward_pos();


    }
    void move_out_QReward()
    {
        y_current_QuestRewardPanel += .01f;
        if (y_current_QuestRewardPanel > 1.1f)
        {
            y_current_QuestRewardPanel = 1.1f;
            waiting_timertrigger_QReward = 0f;
            waiting_on_timer_QReward = false;
        }
        else
        {
            waiting_timertrigger_QReward = Time.time + .04f;
        }

        set_QReward_pos();

    }

    /// <summary>
    /// Same .01 slide and 4 s hold as the quest-received panel.
    /// </summary>
    void move_in_QCompleted()
    {
        y_current_QuestCompletedPanel -= .01f;
        if (y_current_QuestCompletedPanel < y_visible_QuestCompletedPanel)
        {
            y_current_QuestCompletedPanel = y_visible_QuestCompletedPanel;
            waiting_timertrigger_QCompleted= Time.time + 4.0f;
            waiting_on_timer_QCompleted= true;
            waiting_for_what_QCompleted= "move_out";
        }
        else
        {
            waiting_timertrigger_QCompleted = Time.time + .04f;
        }

        set_QCompleted_pos();


    }
    void move_out_QCompleted()
    {
        y_current_QuestCompletedPanel += .01f;
        if (y_current_QuestCompletedPanel > 1.1f)
        {
            y_current_QuestCompletedPanel = 1.1f;
            waiting_timertrigger_QCompleted = 0f;
            waiting_on_timer_QCompleted = false;
        }
        else
        {
            waiting_timertrigger_QCompleted = Time.time + .04f;
        }

        set_QCompleted_pos();

    }

    //
    //SET POSITIONS OF THEM
    //
    void set_MapMood_pos()
    {
        // Here the resting value is the panel height, not its bottom edge: anchorMin.y is the
        // current value and anchorMax.y adds 0.3. So current 0 spans 0 to 0.3, and the hidden
        // -0.35 spans -0.35 to -0.05.
        float realy = y_current_MapMoodPanel + y_visible_MapMoodPanel;
        RectTransform nr = MapMoodPanel.transform.GetComponent<RectTransform>();

        nr.anchorMax = new Vector2(nr.anchorMax.x, realy);
        nr.anchorMin = new Vector2(nr.anchorMin.x, y_current_MapMoodPanel);
    }


    void set_Stats_pos()
    {
        // Top edge = current + (1 - resting), which keeps the height fixed at 1 - 0.74 = 0.26; at
        // current 1.1 the top edge is 1.36, so the whole panel is off screen.
        float js = y_current_StatsPanel-(y_visible_StatsPanel-1f);

        RectTransform nr = PlayerStatsRecapPanel.transform.GetComponent<RectTransform>();

        nr.anchorMax = new Vector2(nr.anchorMax.x, js); 
        nr.anchorMin = new Vector2(nr.anchorMin.x, y_current_StatsPanel);


    }

    void set_ClassAllowed_pos()
    {
        // Same formula on the x axis: the width is 1 - 0.7 = 0.3, so a left edge of 1.1 gives a
        // right edge of 1.4.
        float js = x_current_ClassAllowedPanel - (x_visible_ClassAllowedPanel-1f);

        RectTransform nr = ClassAllowedPanel.transform.GetComponent<RectTransform>();

        nr.anchorMax = new Vector2(js, nr.anchorMax.y);
        nr.anchorMin = new Vector2(x_current_ClassAllowedPanel, nr.anchorMin.y);


    }


    void set_QReceived_pos()
    {
        // With a resting value of 0.8 the panel is 0.2 tall: current 0.8 spans 0.8 to 1.0, and
        // current 1.1 spans 1.1 to 1.3.
        float js = y_current_QuestReceivedPanel - (y_visible_QuestReceivedPanel-1f) ;

        RectTransform nr = QuestReceivedPanel.transform.GetComponent<RectTransform>();

        nr.anchorMax = new Vector2(nr.anchorMax.x, js);
        nr.anchorMin = new Vector2(nr.anchorMin.x, y_current_QuestReceivedPanel);
    }

    void set_DailyReset_pos()
    {
        float js = y_current_DailyResetPanel - (y_visible_DailyResetPanel-1f);

        RectTransform nr = DailyResetPanel.transform.GetComponent<RectTransform>();

        nr.anchorMax = new Vector2(nr.anchorMax.x, js);
        nr.anchorMin = new Vector2(nr.anchorMin.x, y_current_DailyResetPanel);
    }

    void set_QCompleted_pos()
    {
        float js = y_current_QuestCompletedPanel - (y_visible_QuestCompletedPanel-1f);
        
        RectTransform nr= QuestCompletedPanel.transform.GetComponent<RectTransform>();

        nr.anchorMax = new Vector2( nr.anchorMax.x, js);
        nr.anchorMin = new Vector2(nr.anchorMin.x, y_current_QuestCompletedPanel);
    }

    void set_QReward_pos()
    {
        // Reward panel height is 0.3: at rest it spans 0.7 to 1.0.
        float js = y_current_QuestRewardPanel - (y_visible_QuestRewardPanel-1f);
        RectTransform nr = QuestRewardPanel.transform.GetComponent<RectTransform>();

        nr.anchorMax = new Vector2(nr.anchorMax.x, js);
        nr.anchorMin = new Vector2(nr.anchorMin.x, y_current_QuestRewardPanel);
    }




    /// <summary>
    /// Snaps the reward panel off screen with no slide and disarms its timer, so any slide or hold
    /// in progress ends there.
    /// </summary>
    void hide_reward_panel()
    {
        waiting_on_timer_QReward = false;
        y_current_QuestRewardPanel = 1.1f;
        set_QReward_pos();
    }



    //LET OUR SCRIPTS KNOW WE ALL HIDE THE INFO PANELS AT ONCE
    public void hide_all_panels()
    {

        // Disarming every timer first stops Update from moving any panel after the snaps below.
        waiting_on_timer_QCompleted = false;

        waiting_on_timer_QReceived  = false;

        waiting_on_timer_DailyReset = false;

        waiting_on_timer_QReward = false;

        waiting_on_timer_Stats = false;

        waiting_on_timer_MapMood = false;

        waiting_on_timer_ClassAllowed = false;


        y_current_QuestReceivedPanel = 1.1f;
        set_QReceived_pos();

        y_current_DailyResetPanel = 1.1f;
        set_DailyReset_pos();

        y_current_QuestCompletedPanel = 1.1f;
        set_QCompleted_pos();

        y_current_QuestRewardPanel = 1.1f;
        set_QReward_pos();

        y_current_StatsPanel = 1.1f;
        set_Stats_pos();

        x_current_ClassAllowedPanel = 1.1f;
        set_ClassAllowed_pos();

        // The mood panel hides below the screen, so its hidden value is -0.35, the same floor
        // move_out_MapMood clamps to, rather than 1.1.
        y_current_MapMoodPanel = -.35f;
        set_MapMood_pos();

    }

    /// <summary>
    /// map_ref is assigned only in initiate_my_stuff, so that method has to run before this one is
    /// called.
    /// </summary>
    public void popup_MapMood_by_mapid(int mapid, bool delayed)
    {
        //weird setup caused 405 conversion bug. this helps save it.
        popup_MapMood(map_ref.give_mapwalkmessage(mapid), delayed);
    }

    /// <summary>
    /// The text changes at once, but the slide starts .15 s later, or 2.65 s later when delayed. If
    /// the panel is already up, the first move_in step overshoots 0, clamps and restarts the 60 s
    /// hold with the new text.
    /// </summary>
    public void popup_MapMood(string mapmoodtext, bool delayed)
    {
        MapMoodTextField.GetComponent<Text>().text = "" + mapmoodtext;
        waiting_timertrigger_MapMood = Time.time + .15f;
        if (delayed)
        {
            waiting_timertrigger_MapMood += 2.5f;
        }
        waiting_on_timer_MapMood = true;
        waiting_for_what_MapMood = "move_in";
    }

    /// <summary>
    /// Fills the header with the upper-cased name plus "'S STATS" (a name of "rogue" shows "ROGUE'S
    /// STATS") and the four numbers, then arms a slide-in .15 s later. The position is not reset,
    /// so a call during a slide-out reverses the panel from where it is.
    /// </summary>
    public void popup_Stats(string plname, int hp, int sp, int str, int dex, string featname, string featdetail)
    {
        CandidateNameTextField.GetComponent<Text>().text = "" + plname.ToUpper()+"'S STATS";

        CandidateDEXText.GetComponent<Text>().text = "" + dex;
         CandidateHPText.GetComponent<Text>().text = "" + hp;
        CandidateSPText.GetComponent<Text>().text = "" + sp;
        CandidateSTRText.GetComponent<Text>().text = "" + str;

        CandidateFeatHeaderText.GetComponent<Text>().text = "" + featname;
        CandidateFeatDetailText.GetComponent<Text>().text = "" +featdetail;

        waiting_timertrigger_Stats = Time.time + .15f;
        waiting_on_timer_Stats = true;
        waiting_for_what_Stats = "move_in";
    }

    /// <summary>
    /// Unlike the other popups, this snaps the panel back to 1.1 first, so every call restarts the
    /// slide from off screen rather than reversing a panel already in motion.
    /// </summary>
    public void popup_ClassAllowed(string YESses, string NOs, string itemname)
    {
        x_current_ClassAllowedPanel = 1.1f;
        set_ClassAllowed_pos();

        ClassAllowedYesText.GetComponent<Text>().text = "" + YESses;
        ClassAllowedNoText.GetComponent<Text>().text = "" + NOs;
        ClassAllowedItemnameText.GetComponent<Text>().text = "" + itemname;
        waiting_timertrigger_ClassAllowed = Time.time + .02f;
        waiting_on_timer_ClassAllowed = true;
        waiting_for_what_ClassAllowed = "move_in";
    }

    public void popup_quest_completed(string questname)
    {
        hide_reward_panel(); //so it wont drop down over top.
        QuestCompleted_Nametext.GetComponent<Text>().text = "" + questname;
        waiting_timertrigger_QCompleted = Time.time + 0.15f;
        waiting_on_timer_QCompleted = true;
        waiting_for_what_QCompleted = "move_in";
    }

    /// <summary>
    /// The bounty text spans two lines; for example, 50 gold and 20 xp reads "GOLD + 50" and then
    /// "EXP +20 EACH".
    /// </summary>
    public void popup_quest_reward(string questname, int goldreward, int xpreward_each)
    {
        QuestReward_Nametext.GetComponent<Text>().text = "" + questname;
        QuestReward_Bountytext.GetComponent<Text>().text = "GOLD + " + goldreward + "\nEXP +" + xpreward_each + " EACH";
        waiting_timertrigger_QReward = Time.time + 0.15f;
        waiting_on_timer_QReward = true;
        waiting_for_what_QReward = "move_in";
    }

	public void popup_quest_received(string questname)
    {
        QuestReceived_Nametext.GetComponent<Text>().text = "" + questname;
        waiting_timertrigger_QReceived = Time.time + 0.15f;
        waiting_on_timer_QReceived = true;
        waiting_for_what_QReceived = "move_in";
    }

    /// <summary>
    /// Uses a fixed message and the daily-reset panel's 2 s hold.
    /// </summary>
    public void popup_note_DailyReset()
    {

        DailyResetText.GetComponent<Text>().text = "ALL DAILY SKILLS HAVE RESET";
        waiting_timertrigger_DailyReset= Time.time + 0.15f;
        waiting_on_timer_DailyReset = true;
        waiting_for_what_DailyReset= "move_in";
    }

    /// <summary>
    /// Reuses the daily-reset panel for any message, starting its slide after .65 s instead of .15
    /// s.
    /// </summary>
    public void popup_note_DailyReset_different_text(string thetext)
    {
        DailyResetText.GetComponent<Text>().text = "" + thetext;
        waiting_timertrigger_DailyReset = Time.time + .65f;
        waiting_on_timer_DailyReset = true;
        waiting_for_what_DailyReset = "move_in";
    }

    /// <summary>
    /// Setup entry point: fetches MapData, sizes the panels once, then snaps every panel to its
    /// hidden place with its timer off.
    /// </summary>
    public void initiate_my_stuff()
    {
        map_ref = DM.GetComponent<MapData>();
        size_the_panels();

        hide_all_panels();


    }


    /// <summary>
    /// The flag stops repeat calls of initiate_my_stuff from running makeRectfit32 on the panels
    /// again.
    /// </summary>
    void size_the_panels()
    {
        if (!panels_sized)
        {
            panels_sized = true;

            makeRectfit32(QuestReceivedPanel, 6);
            makeRectfit32(DailyResetPanel, 6);
            makeRectfit32(QuestCompletedPanel, 6);
            makeRectfit32(QuestRewardPanel, 6);
            makeRectfit32(PlayerStatsRecapPanel, 6);

            makeRectfit32(MapMoodPanel, 6);
            makeRectfit32(ClassAllowedPanel, 6);

        }
    }



	// Use this for initialization
	void Start () {

        // Start sets the resting coordinates that every move and set method depends on; until it
        // runs they are zero.
        panels_sized = false;

        y_visible_QuestReceivedPanel = 0.8f;
        // Starting at 1.0 places the panel just above the top edge; a slide-in runs from here
        // unless hide_all_panels has moved it to 1.1.
        y_current_QuestReceivedPanel = 1.0f;

        y_visible_DailyResetPanel = 0.8f;
        y_current_DailyResetPanel = 1.0f;

        y_visible_QuestCompletedPanel = 0.8f;
        y_current_QuestCompletedPanel= 1.0f;

        y_visible_QuestRewardPanel =0.7f;
        y_current_QuestRewardPanel = 1.0f;

        y_visible_StatsPanel = 0.74f;
        y_current_StatsPanel = 1.0f;

        y_visible_MapMoodPanel = 0.3f;
        // Current 0 equals the mood panel's shown value, but the anchors only follow it once one
        // of the set methods runs.
        y_current_MapMoodPanel = 0f;

        x_visible_ClassAllowedPanel = 0.7f;
        x_current_ClassAllowedPanel = 1.1f;

    }
	
	// Update is called once per frame
	void Update () {

        // Each panel is polled on its own, so several can move at once. A step runs only on the
        // first frame after its trigger, so the .04 s intervals are minimums and the slides slow
        // down when frames take longer.
        if (waiting_on_timer_MapMood && Time.time > waiting_timertrigger_MapMood)
        {
            // "stop" only disarms. Any string other than the three known ones snaps every panel
            // away, not just this one, and logs a warning.
            if (waiting_for_what_MapMood.Equals("stop"))
            {
                waiting_on_timer_MapMood = false;
            }
            else if (waiting_for_what_MapMood.Equals("move_in"))
            {
                move_in_MapMood();
            }
            else if (waiting_for_what_MapMood.Equals("move_out"))
            {
                move_out_MapMood();
            }
            else
            {
                hide_all_panels();
                Debug.LogWarning("unexpected MapMood reaction: " + waiting_for_what_MapMood);
            }

        }

        // Same dispatch for the class-allowed panel, whose steps come every .02 s on the way out.
        if (waiting_on_timer_ClassAllowed && Time.time > waiting_timertrigger_ClassAllowed)
        {
            if (waiting_for_what_ClassAllowed.Equals("stop"))
            {
                waiting_on_timer_ClassAllowed = false;
            }
            else if (waiting_for_what_ClassAllowed.Equals("move_in"))
            {
                move_in_ClassAllowed();
            }
            else if (waiting_for_what_ClassAllowed.Equals("move_out"))
            {
                move_out_ClassAllowed();
            }
            else
            {
                hide_all_panels();
                Debug.LogWarning("unexpected ClassAllowedPopup reaction: " + waiting_for_what_ClassAllowed);
            }

        }
        // Same dispatch for the stats panel.
        if (waiting_on_timer_Stats && Time.time > waiting_timertrigger_Stats)
        {
            if (waiting_for_what_Stats.Equals("stop"))
            {
                waiting_on_timer_Stats = false;
            }
            else if (waiting_for_what_Stats.Equals("move_in"))
            {
                move_in_Stats();
            }
            else if (waiting_for_what_Stats.Equals("move_out"))
            {
                move_out_Stats();
            }
            else
            {
                hide_all_panels();
                Debug.LogWarning("unexpected StatsPopup reaction: " + waiting_for_what_Stats);
            }

        }

        // Same dispatch for the quest-received panel.
        if (waiting_on_timer_QReceived && Time.time > waiting_timertrigger_QReceived)
        {
            if (waiting_for_what_QReceived.Equals("stop"))
            {
                waiting_on_timer_QReceived = false;
            }
            else if (waiting_for_what_QReceived.Equals("move_in"))
            {
                move_in_QReceived();
            }
            else if (waiting_for_what_QReceived.Equals("move_out"))
            {
                move_out_QReceived();
            }
            else
            {
                hide_all_panels();
                Debug.LogWarning("unexpected QuestPopup reaction: " + waiting_for_what_QReceived);
            }

        }

        // Same dispatch for the daily-reset panel.
        if (waiting_on_timer_DailyReset && Time.time > waiting_timertrigger_DailyReset)
        {
            if (waiting_for_what_DailyReset.Equals("stop"))
            {
                waiting_on_timer_DailyReset = false;
            }
            else if (waiting_for_what_DailyReset.Equals("move_in"))
            {
                move_in_DailyReset();
            }
            else if (waiting_for_what_DailyReset.Equals("move_out"))
            {
                move_out_DailyReset();
            }
            else
            {
                hide_all_panels();
                Debug.LogWarning("unexpected QuestPopup reaction: " + waiting_for_what_DailyReset);
            }

        }
        // Same dispatch for the quest-completed panel.
        if (waiting_on_timer_QCompleted && Time.time > waiting_timertrigger_QCompleted)
        {
            if (waiting_for_what_QCompleted.Equals("stop"))
            {
                waiting_on_timer_QCompleted = false;
            }
            else if (waiting_for_what_QCompleted.Equals("move_in"))
            {
                move_in_QCompleted();
            }
            else if (waiting_for_what_QCompleted.Equals("move_out"))
            {
                move_out_QCompleted();
            }
            else
            {
                hide_all_panels();
                Debug.LogWarning("unexpected QuestPopup reaction: " + waiting_for_what_QCompleted);
            }

        }

        // Last of the seven dispatch blocks. Their order does not matter, since each touches only
        // its own panel's fields, except through the fallback hide_all_panels.
        if (waiting_on_timer_QReward && Time.time > waiting_timertrigger_QReward)
        {
            if (waiting_for_what_QReward.Equals("stop"))
            {
                waiting_on_timer_QReward = false;
            }
            else if (waiting_for_what_QReward.Equals("move_in"))
            {
                move_in_QReward();
            }
            else if (waiting_for_what_QReward.Equals("move_out"))
            {
                move_out_QReward();
            }
            else
            {
                hide_all_panels();
                Debug.LogWarning("unexpected QuestPopup reaction: " + waiting_for_what_QReward);
            }

        }

    }
}
