/*
 * Sets up and drives part of the exploration screen. initiate_my_stuff gathers data and helper
 * components from the DM, SceneMgr and WorldMgr objects. It passes the shared references to the
 * log view manager and to a new WorldFunctions helper, sets the pathfinding limits and the
 * movement directions, and groups the per-player map-spell widgets into nested lists indexed by
 * player slot. The cast, map-spell paging and spell-target handlers forward to WorldFunctions with
 * a player slot or raster id. Light, wizard eye and invisibility keep their current and initial
 * durations on the party: reset_mapspell_pics rebuilds the icons from that state, and
 * reduce_mapspellduration counts the active ones down. initiate_my_stuff has to run before the
 * handlers, because they use party and w_functions, which it assigns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using SpriteTile;

public partial class WorldInput : MonoBehaviour
{
    public  GameObject TheCamera;
    public  GameObject DM;
    public  GameObject WorldMgr;
    /// <summary>
    /// WorldFunctions is created with new in initiate_my_stuff rather than found on a GameObject.
    /// It receives DM, the WorldInput on WorldMgr and the players list, and each map-spell handler
    /// below forwards to it.
    /// </summary>
    public  WorldFunctions w_functions;
    line_of_sight_script LOS_script;
    bool messages_initiated;

    LogViewManager LogMgr;
	[HideInInspector]
	public 	ImageReferencer pic_ref;
    [HideInInspector]
    NPCReferencer NPC_ref;
    [HideInInspector]
    MapData map_ref;
    [HideInInspector]
    MonsterReferencer mon_ref;
    ItemCreator item_creator;
    RdmDgnCreator rdm_dgn_creator;
    DgnBuilder dgn_builder;
    [HideInInspector]
    public  MusicMgr Music_mgr;
	[HideInInspector]
	WikiManager Wiki_mgr;
    InsigniaCreator insignia_creator;

    public  bool 	CHEATMODE_fullmap;
    public  int 	CHEAT_see_posx;
    public  int 	CHEAT_see_posy;
    int 	any_WARP;
    bool 	power_A;
    bool 	power_B;
    bool 	power_C;

    public GameObject 	WarpChoice_A_Btn;
    public GameObject 	WarpChoice_B_Btn;
    public GameObject 	WarpChoice_C_Btn;

    public GameObject 	PowerSourceText;
    public GameObject 	PowerAPanel;
    public GameObject 	PowerAMarkLocationText;
    public GameObject 	PowerAMarkLocationText2;
    public GameObject 	PowerAWarpBtn;
    public GameObject 	PowerBPanel;
    public GameObject 	PowerCPanel;

    public GameObject 	MonumentLocationText;
    public GameObject 	MonumentCounterText;
    public GameObject 	MonumentPlusBtn;
    public GameObject 	MonumentMinusBtn;
    public GameObject 	MonumentWarpBtn;
    public  int         monument_known_index_chosen;
    public   List<int>   monuments_known_and_their_game_index;
    /// <summary>
    /// Filled by init_monument_location_texts_and_coords with 13 strings, the first of them
    /// "*empty*".
    /// </summary>
    List<string> monument_location_text;
    /// <summary>
    /// Built next to monument_location_text and also holds 13 entries, so one index can address
    /// both lists. Each entry is a coords_and_index made from three integers.
    /// </summary>
    List<coords_and_index> monument_coords;

    /// <summary>
    /// Gate for the main action buttons: CastBtn_clicked does its work only while this is true and
    /// otherwise just logs a warning.
    /// </summary>
    public  bool     accepting_mainBtn_clicks;

    public  bool    LookModeactive;

    public 	List<GameObject>    to_be_sized_medium_buttons;
    public 	List<GameObject>    to_be_sized_big_buttons;
    int			counter_till_message_cleared;
    bool		just_short_step;
    string      enter_map_instructions;
    int         rdm_map_entered_FROM_mapid;
    int         rdm_map_entered_FROM_posx;
    int         rdm_map_entered_FROM_posy;
    int         safetyticker;
    int         safeteythreshold;
    Int2          steptarget;

    public   bool     daylightnotfullandneedsupdating;
    bool    ready_to_update_lighttiles;
    public  bool    daylightoff_processed;
    public  bool    is_lighting_layer_active;
    bool    zoomed_in;
    int     last_set_tilefocus_x;
    int     last_set_tilefocus_y;

    List<string> fontsizing_list = new List<string>();
    List<int> monstersrecentlyseennexttoparty = new List<int>();
    List<int> index_of_mgroups_to_remove_and_undraw;

    public bool     going_through_timed_sequence;
    float sequencetrigger;
    string sequence_instructions;
    int sequence_detail;

    public bool     waiting_for_crosshair_removal;
    float crosshair_removal_trigger;
    Int2 last_set_LOOKcrosshair;

    List<Int2>      notifications_questionmarks_shown = new List<Int2>();
    List<Int2>      notifications_exclamationmarks_shown = new List<Int2>();
    List<Int2>      notifications_USE_shown = new List<Int2>();
    List<Int2>      notifications_OPEN_shown = new List<Int2>();
    List<Int2>      notifications_TALK_shown = new List<Int2>();

    bool            LOOK_crosshair_active;

    /// <summary>
    /// Derived in initiate_my_stuff as pathfindboundary_x + pathfindboundary_y - 1, which gives 12
    /// + 7 - 1 = 18 with the default values.
    /// </summary>
    int             pathfindboundary_absolut;
    /// <summary>
    /// A 0 here, which is also what an int left unset in the inspector holds, is replaced by 12 in
    /// initiate_my_stuff. pathfindboundary_y is replaced by 7 the same way.
    /// </summary>
    public  int             pathfindboundary_x;
    public  int             pathfindboundary_y;    

    [HideInInspector]
    public  Partyclass party;
    [HideInInspector]
    public  List<Playerclass> players;
    [HideInInspector]
    public  SpellReferencer spell_ref;
    [HideInInspector]    
    public  SkillReferencer skill_ref;

    public  GameObject SceneMgr;

    [HideInInspector]
    public  QuestReferencer quest_ref;
    MapClass themap;

    public  GameObject      LightSpellImage;
    public  GameObject      LightSpellDurationPic;
    /// <summary>
    /// Tells whether the light icon is showing and whether reduce_mapspellduration ticks this
    /// spell. reset_mapspell_pics sets it from the party state, and the countdown clears it when
    /// the duration falls below 1.
    /// </summary>
    public  bool            lightspell_active;
    public  GameObject       WizardEyeSpellImage;
    public  GameObject       WizardEyeDurationPic;
    public  bool            wizardspell_active;
    public  GameObject      InvisibilityImage;
    public  GameObject      InvisibilityDurationPic;
    public  bool            invisibility_active;
    /// <summary>
    /// Bar sprites for the three spell durations. The display methods pick index ratio*13/100 and
    /// clamp it to 0..Count-1, so a full duration asks for index 13, and a shorter list is capped
    /// at its last sprite.
    /// </summary>
    public  List<Sprite>    duration_bars;

    public  GameObject      VersionText;
    public  GameObject      DirectionsPanel;
    public  GameObject      DungeonRunFrame;
    public  GameObject      DungeonRunActiveImage;
    public  GameObject      MapOptionsPanel;
    public  GameObject      OptionSafetyPanel;
    public  GameObject      WarpText;
    public  GameObject      WarpPanel;
    public  GameObject      WarpExitBtn;
    public  GameObject      PartyLogPanel;
    public  GameObject      RestingPanel;
    public  GameObject      RestingProgressPanel;
    public  GameObject      RestingProgressLabel;
    public  GameObject      RestingGoalLabel;
    public  GameObject      RestingChoicePanel;
    public  GameObject      RestNowBtn;
    /// <summary>
    /// flip_all_setactives toggles entries 0 to 5 of RestChoiceBtns, RestChoiceTickmarks and
    /// RestChoiceRedCrosses. Each of these three lists therefore needs at least six elements, or
    /// the loop goes out of range.
    /// </summary>
    public  List<GameObject>    RestChoiceBtns;
    public  List<GameObject>    RestChoiceTickmarks;
    public  List<GameObject>    RestChoiceRedCrosses;
    public  List<GameObject>    RestChoiceTexts;
    int     rest_option_selected;
    int     restcounter;
    float   restdelay;
    public  GameObject      SavingPopupPanel;
    public  GameObject      LoadingPopupPanel;
    public  GameObject      RecallingMapPopupPanel;
    public  GameObject      SavingPopupHintLabel;
    public  GameObject      LoadingPopupHintLabel;
    public  GameObject      RecallingMapPopupHintLabel;




    public  GameObject      MultiChoicePanel;
    public  List<GameObject>    MultiChoiceBtns;
    public  List<GameObject>    MultiChoiceImages;    
    public  GameObject          MultiChoiceInterActHeader;
    Dictionary<int, multichoice_reactionClass> multichoice_reaction = new Dictionary<int, multichoice_reactionClass>();

    public  GameObject      ChooseMapSpellPanel;
    public  List<GameObject>    ChooseMapSpellPlayerpics;
    public  List<GameObject>    ChooseMapSpellPlayerdeathoverlay;
    public  List<GameObject>    ChooseMapSpellPlayerdeathoverlay2;
    public  List<GameObject>    ChooseMapSpellPlusBtns;
    public  List<GameObject>    ChooseMapSpellMinusBtns;
    /// <summary>
    /// Six parallel groups of widgets, one per player. initiate_my_stuff collects them into
    /// ChooseMapSpellBtns, Pics, Level and Charges, where the outer index is the player slot 0 to
    /// 5.
    /// </summary>
    public  List<GameObject>    Player0_mapspellBtns;
    public  List<GameObject>    Player0_mapspellPics;
    public  List<GameObject>    Player0_mapspellLevel;
    public  List<GameObject>    Player0_mapspellCharges;
    public  List<GameObject>    Player1_mapspellBtns;
    public  List<GameObject>    Player1_mapspellPics;
    public  List<GameObject>    Player1_mapspellLevel;
    public  List<GameObject>    Player1_mapspellCharges;
    public  List<GameObject>    Player2_mapspellBtns;
    public  List<GameObject>    Player2_mapspellPics;
    public  List<GameObject>    Player2_mapspellLevel;
    public  List<GameObject>    Player2_mapspellCharges;
    public  List<GameObject>    Player3_mapspellBtns;
    public  List<GameObject>    Player3_mapspellPics;
    public  List<GameObject>    Player3_mapspellLevel;
    public  List<GameObject>    Player3_mapspellCharges;
    public  List<GameObject>    Player4_mapspellBtns;
    public  List<GameObject>    Player4_mapspellPics;
    public  List<GameObject>    Player4_mapspellLevel;
    public  List<GameObject>    Player4_mapspellCharges;
    public  List<GameObject>    Player5_mapspellBtns;
    public  List<GameObject>    Player5_mapspellPics;
    public  List<GameObject>    Player5_mapspellLevel;
    public  List<GameObject>    Player5_mapspellCharges;
    /// <summary>
    /// Outer index is the player slot. The inner entries are the PlayerN_mapspell* List objects
    /// themselves, so changes made through either name are seen through both.
    /// </summary>
    public  List<List<GameObject>>    ChooseMapSpellBtns;
    public  List<List<GameObject>>    ChooseMapSpellPics;
    public  List<List<GameObject>>    ChooseMapSpellLevel;
    public  List<List<GameObject>>    ChooseMapSpellCharges;
    public  List<List<string>>       ChoosableSpellSkillType;
    public  List<List<int>>       ChoosableSpellSkillId;
    public  List<List<int>>       ChoosableSpellSkillLevels;
    public  List<List<bool>>       ChoosableSpellSkillExecutable;
    /// <summary>
    /// For each player slot, the index of the first choosable spell or skill on display. The plus
    /// and minus handlers move it by 6 and then redraw through w_functions.display_mapspells.
    /// </summary>
    public  List<int>               ChoosableSpellSkill_firstshown;
    public  GameObject  SpellChoiceWarningLabel;
    public  GameObject  SpellChoiceTargetWarningLabel;

    public  GameObject      ChooseMapSpellTargetPanel;
    public  List<GameObject>    ChoosableMapSpellTargetPlayerPic;
    public  List<GameObject>    ChoosableMapSpellTargetPlayerdeathoverlay;
    public  List<GameObject>    ChoosableMapSpellTargetPlayerdeathoverlay2;
    public  List<GameObject>    ChoosableMapSpellTargetPlayerText;


    public  GameObject      FightPopupPanel;
    public  List<GameObject>    FightLabels;
    int     fightpopupcounter;
    bool    waiting_for_fightcommencement;
    float   fightwait_next_step;
    public  GameObject      CreateRdmDgnPanel;

    [HideInInspector]
    public  List<int>   fightparticipants_mgrouptypeindex = new List<int>();   // after user selects a blinking monstergroup, assign tiletype index to later get "monster_actual_index"
    [HideInInspector]
    public  List<int>   fightparticipants_spawnerorigin = new List<int>();   // after user selects a blinking monstergroup, assign spawn origin to later get "monster_actual_index"
    [HideInInspector]
    public  List<TileInfo>   fightlocation_tiles = new List<TileInfo>();

    public  GameObject  ZoomBtn;
    public  GameObject  UseBtn;
    public	GameObject	TalkBtn;
    public	GameObject	OpenBtn;
    public  GameObject  CastBtn;
    public  GameObject  LookBtn;
    public  GameObject  SearchBtn;
    public  GameObject  StopLookBtn;
    public  GameObject  RestBtn;
    public  GameObject  HelpBtn;
    public  GameObject  OptionsBtn;
    public  GameObject  MessageText;
    public  GameObject  MapNameText;
    public  GameObject  TeleportBtn;
    public  GameObject  TeleportBtnText;
    public  GameObject  MapBtn;
    public  GameObject  ExitMapBtn;

    List<coords_and_index>  talkable_NPCs;
    int                     affected_teleportpoint_index;

    bool     in_rest_mode;
    bool     in_map_mode;
    string   mapmode_stage;
    float    mapmode_targetcamsize;
    float    mapmode_quickflipstartcamsize;
    bool    mapmode_flipped_before;
    int     mapmode_currentx;
    int     mapmode_currenty;

    bool    screen_coords_determined;
    float    finalposxvariant;
    float    finalposyvariant;

    int     given_stepdelay;
    int     given_movestopvicinity;

    [HideInInspector]
    public  int     fights;

    public  int   unlockspellbenefit;

    WorldInput.mapstart_capture delayed_mapstart_detail;

    bool     dungeon_run_in_process;
    Int2     dungeon_run_direction = new Int2(-1,-1);
    bool     dungeon_run_restricted_to_ONE_so_far;
    List<Int2> dungeon_run_tiles_visited = new List<Int2>();

    List<Int2> usable_tiles_pos = new List<Int2>();
    List<Usable_Tile_Specs> usable_tiles_info = new List<Usable_Tile_Specs>();

    Dictionary<string, string>  each_tile_combination_and_their_usability_type = new Dictionary<string, string>();
    Dictionary<string, Usable_Tile_Specs>  Types_of_usabilities = new Dictionary<string, Usable_Tile_Specs>();

    /// <summary>
    /// The chest and door lists are created at declaration, so number_of_openable_things returns 0
    /// rather than failing before anything fills them.
    /// </summary>
    List<coords_and_index>  openable_doors = new List<coords_and_index>();
    List<coords_and_index>  openable_chests = new List<coords_and_index>();

    /// <summary>
    /// Set in initiate_my_stuff to the four orthogonal unit steps +y, -y, +x and -x, with no
    /// diagonals.
    /// </summary>
    List<Int2> all_possible_directions;

    List<ShortestPathStep>  spOpenSteps;
    List<Int2>  spClosedSteps;
    List<ShortestPathStep> shortestPath;
    bool currentStepAction;
    Int2 pendingMove = new Int2(-1, -1);

    Int2 position;
    int gScore;
    int hScore;
    ShortestPathStep parent;



    public   Sprite      DEATH_sprite;
    public   Sprite      LEVELUP_sprite;
    public   Sprite      EMPTY_sprite;

    public   List<TextAsset>  the_levels;
    public   TextAsset        rdm_dgn_level;


    bool    playerpics_need_to_be_set;
    public  List<GameObject>    playerpicsBtn;
    public  List<GameObject>    playeroverlaypics;
    public  List<GameObject>    playeroverlaypics2;
    public  List<GameObject>    playerhpbar;
    public  List<GameObject>    playerspbar;

    /// <summary>
    /// Resolves the component references first and the dependent setup after them. LogMgr has to be
    /// fetched before its pic_ref, NPC_ref and other fields are assigned. players has to be read
    /// from Gamedata before it is handed to w_functions.
    /// </summary>
    public void initiate_my_stuff()
    {
        daylightoff_processed = false;
        any_WARP = 0;
        init_monument_location_texts_and_coords();
        VersionText.GetComponent<Text>().text = "version "+DM.GetComponent<SaveLoadScript>().DoC_version;


        LOS_script = this.GetComponent<line_of_sight_script>();

        // LogMgr and LOS_script come from this GameObject, the data referencers from DM, and the
        // music manager from SceneMgr.
        LogMgr = this.GetComponent<LogViewManager>();
        item_creator = DM.GetComponent<ItemCreator>();
        insignia_creator = DM.GetComponent<InsigniaCreator>();
        rdm_dgn_creator = DM.GetComponent<RdmDgnCreator>();
        dgn_builder = DM.GetComponent<DgnBuilder>();
        pic_ref = DM.GetComponent<ImageReferencer>();
        LogMgr.pic_ref = pic_ref;
        NPC_ref = DM.GetComponent<NPCReferencer>();
        LogMgr.NPC_ref = NPC_ref;
        map_ref = DM.GetComponent<MapData>();
        LogMgr.map_ref = map_ref;
        mon_ref = DM.GetComponent<MonsterReferencer>();
        LogMgr.mon_ref = mon_ref;
        Music_mgr = SceneMgr.GetComponent<MusicMgr>();
        LogMgr.Music_mgr = Music_mgr;
        Wiki_mgr = DM.GetComponent<WikiManager>();
        

        party = DM.GetComponent<Gamedata>().party_data;
        LogMgr.party = party;
        players = DM.GetComponent<Gamedata>().player_data;
        spell_ref = DM.GetComponent<SpellReferencer>();
        skill_ref = DM.GetComponent<SkillReferencer>();
        quest_ref = DM.GetComponent<QuestReferencer>();
        LogMgr.skill_ref = skill_ref;
        LogMgr.quest_ref = DM.GetComponent<QuestReferencer>();

        

        w_functions = new WorldFunctions();
        w_functions.DM = DM;
        // w_scene is the WorldInput found on WorldMgr, not necessarily this component. The same
        // lookup feeds LOS_script below.
        w_functions.w_scene = WorldMgr.GetComponent<WorldInput>();
        w_functions.players = players;

        LOS_script.w_scene = WorldMgr.GetComponent<WorldInput>();

        // Only an exact 0 counts as unset. Any other value, negative ones included, is kept as
        // given.
        if(pathfindboundary_x==0){ pathfindboundary_x=12; }
        if(pathfindboundary_y==0){ pathfindboundary_y=7; }    
        pathfindboundary_absolut = pathfindboundary_x+pathfindboundary_y-1;


        

        all_possible_directions = new List<Int2>();
        all_possible_directions.Add(new Int2(0,1));
        all_possible_directions.Add(new Int2(0,-1));
        all_possible_directions.Add(new Int2(1,0));
        all_possible_directions.Add(new Int2(-1,0));

        
        define_usable_tiles();

        // Turning everything on and then off leaves all listed objects hidden. The on pass also
        // activates any object that started inactive, which in Unity runs its Awake and OnEnable
        // for the first time.
        flip_all_setactives(true);
        flip_all_setactives(false);

        mapmode_flipped_before = false;
        zoomed_in = false;


        // Fixes the player slot order: index 0 is the Player0 group, up to index 5 for Player5.
        // This is the pl that the plus and minus handlers and display_mapspells receive.
        ChooseMapSpellBtns = new List<List<GameObject>>();
        ChooseMapSpellBtns.Add(Player0_mapspellBtns);
        ChooseMapSpellBtns.Add(Player1_mapspellBtns);
        ChooseMapSpellBtns.Add(Player2_mapspellBtns);
        ChooseMapSpellBtns.Add(Player3_mapspellBtns);
        ChooseMapSpellBtns.Add(Player4_mapspellBtns);
        ChooseMapSpellBtns.Add(Player5_mapspellBtns);
        ChooseMapSpellPics = new List<List<GameObject>>();
        ChooseMapSpellPics.Add(Player0_mapspellPics);
        ChooseMapSpellPics.Add(Player1_mapspellPics);
        ChooseMapSpellPics.Add(Player2_mapspellPics);
        ChooseMapSpellPics.Add(Player3_mapspellPics);
        ChooseMapSpellPics.Add(Player4_mapspellPics);
        ChooseMapSpellPics.Add(Player5_mapspellPics);
        ChooseMapSpellLevel = new List<List<GameObject>>();
        ChooseMapSpellLevel.Add(Player0_mapspellLevel);
        ChooseMapSpellLevel.Add(Player1_mapspellLevel);
        ChooseMapSpellLevel.Add(Player2_mapspellLevel);
        ChooseMapSpellLevel.Add(Player3_mapspellLevel);
        ChooseMapSpellLevel.Add(Player4_mapspellLevel);
        ChooseMapSpellLevel.Add(Player5_mapspellLevel);
        ChooseMapSpellCharges = new List<List<GameObject>>();
        ChooseMapSpellCharges.Add(Player0_mapspellCharges);
        ChooseMapSpellCharges.Add(Player1_mapspellCharges);
        ChooseMapSpellCharges.Add(Player2_mapspellCharges);
        ChooseMapSpellCharges.Add(Player3_mapspellCharges);
        ChooseMapSpellCharges.Add(Player4_mapspellCharges);
        ChooseMapSpellCharges.Add(Player5_mapspellCharges);
    
        choose_button_sizes();
    }




    /// <summary>
    /// Sets one active state on the action buttons and popup panels together. RestChoiceTexts, the
    /// labels and the other text objects are not touched.
    /// </summary>
    void flip_all_setactives(bool value)
    {
        OptionsBtn.SetActive(value);
        UseBtn.SetActive(value);
        TalkBtn.SetActive(value);
        OpenBtn.SetActive(value);
        CastBtn.SetActive(value);
        LookBtn.SetActive(value);
        SearchBtn.SetActive(value);
        StopLookBtn.SetActive(value);
        RestBtn.SetActive(value);
        HelpBtn.SetActive(value);
        TeleportBtn.SetActive(value);
        
        RestingPanel.SetActive(value);
        RestingProgressPanel.SetActive(value);
        RestingChoicePanel.SetActive(value);
        for(int i=0; i<6; i++)
        {
            RestChoiceBtns[i].SetActive(value);
            RestChoiceTickmarks[i].SetActive(value);
            RestChoiceRedCrosses[i].SetActive(value);
        }

        FightPopupPanel.SetActive(value);

        MultiChoicePanel.SetActive(value);
        
        ChooseMapSpellPanel.SetActive(value);
        ChooseMapSpellTargetPanel.SetActive(value);

        MapOptionsPanel.SetActive(value);

        PowerAPanel.SetActive(value);
        PowerBPanel.SetActive(value);
        PowerCPanel.SetActive(value);

        PartyLogPanel.SetActive(value);
        SavingPopupPanel.SetActive(value);
        LoadingPopupPanel.SetActive(value);
        RecallingMapPopupPanel.SetActive(value);

        CreateRdmDgnPanel.SetActive(value);
    }


    void init_monument_location_texts_and_coords()
    {
        // Index 0 holds "*empty*", followed by twelve names, 13 strings in all.
        monument_location_text = create_list("*empty*", "DRUID'S COVE", "ICY VALLEY - FOREST", "MOUNTAIN PATH (SOUTH)", "VALLEY NORTH (EAST)", "VALLEY NORTH (NORTHWEST)", "BRACYA (SNOWY MOUNTAINS)", "BRACYA (BROWN MOUNTAINS)", "OUTLAW CAMP", "ABYSS", "PATH TO DRAGONS", "ICY VALLEY (ISOLATED)", "RIVER CITY");
        // Gives 13 coordinate entries to match the 13 names above, each built from three integers.
        monument_coords = new List<coords_and_index>();
        monument_coords.Add(new coords_and_index(108,186, 32));
        monument_coords.Add(new coords_and_index(111,184,32));
        monument_coords.Add(new coords_and_index(126,177,21));
        monument_coords.Add(new coords_and_index(127,147,36));
        monument_coords.Add(new coords_and_index(226,112,38));
        monument_coords.Add(new coords_and_index(71,208,38));
        monument_coords.Add(new coords_and_index(48,41,0));
        monument_coords.Add(new coords_and_index(162,214,0));
        monument_coords.Add(new coords_and_index(139,196,30));
        monument_coords.Add(new coords_and_index(144,122,41));
        monument_coords.Add(new coords_and_index(80,221,36));
        monument_coords.Add(new coords_and_index(38,102,21));
        monument_coords.Add(new coords_and_index(100,114,43));
    }



    /// <summary>
    /// The flag is set first so that it is already true when update_hpspdisplay runs.
    /// </summary>
    public void refresh_playerpics()
    {
        playerpics_need_to_be_set = true;
        update_hpspdisplay();
    }

    /// <summary>
    /// Toggles the party's dungeon-run flag, so a second click turns it off again, then resizes the
    /// directional buttons.
    /// </summary>
    public void DgnRunBtn_clicked()
    {
        party.dungeon_run_active = !(party.dungeon_run_active);
        resize_directional_buttons();
    }

    /// <summary>
    /// Rebuilds the three spell icons from the party state alone. A spell counts as active only
    /// when its duration is above 1 and its strength is above 0, so a remaining duration of exactly
    /// 1 shows as off.
    /// </summary>
    public void reset_mapspell_pics()
    {

        // & evaluates both comparisons. Neither has side effects, so this gives the same result as
        // &&.
        if(party.lightspellduration>1 & party.lightspellstrength>0)
        {
            lightspell_active=true;
            LightSpellImage.SetActive(true);
            display_spellduration_light();

            // The light spell is the only one of the three that touches lighting. The update flag
            // is raised before update_lighting is called.
            daylightnotfullandneedsupdating = true;
            update_lighting();
        }
        else
        {
            lightspell_active=false;
            LightSpellImage.SetActive(false);
        }

        if(party.wizardeyespellduration>1 & party.wizardeyespellstrength>0)
        {
            wizardspell_active=true;
            WizardEyeSpellImage.SetActive(true);
            display_spellduration_wizardeye();
        }
        else
        {
            wizardspell_active=false;
            WizardEyeSpellImage.SetActive(false);
        }

        if(party.invisibilityspellduration>1 & party.invisibilityspellstrength>0)
        {
            invisibility_active=true;
            InvisibilityImage.SetActive(true);
            display_spellduration_invisibility();
        }
        else
        {
            invisibility_active=false;
            InvisibilityImage.SetActive(false);
        }
    }

    /// <summary>
    /// Truncated integer percentage of current against max, with max raised to at least 1 so that a
    /// zero max cannot divide by zero. Example: 30 of 120 gives 3000/120 = 25, and with max 0 the
    /// result is current*100.
    /// </summary>
    int ratio_calc(int current, int max)
    {
        int r = current*100/(Mathf.Max(1,max));
        return r;
    }

    /// <summary>
    /// Maps the light spell's remaining percentage to a bar sprite: 25 percent gives 25*13/100 = 3,
    /// and 100 percent gives 13. The clamp keeps the index inside duration_bars even when the
    /// current duration is above the initial one or below zero.
    /// </summary>
    void display_spellduration_light()
    {
        int ratio = ratio_calc(party.lightspellduration, party.lightspellduration_initial);
        int duration_pic = 0+ratio*13/100;
        duration_pic = Mathf.Min(duration_bars.Count-1,Mathf.Max(0,duration_pic));
        LightSpellDurationPic.GetComponent<Image>().sprite = duration_bars[duration_pic];
    }

    /// <summary>
    /// Same mapping as the light bar, driven by the wizard eye's current and initial durations.
    /// </summary>
    void display_spellduration_wizardeye()
    {
        int ratio = ratio_calc(party.wizardeyespellduration, party.wizardeyespellduration_initial);
        int duration_pic = 0+ratio*13/100;
        duration_pic = Mathf.Min(duration_bars.Count-1,Mathf.Max(0,duration_pic));
        WizardEyeDurationPic.GetComponent<Image>().sprite = duration_bars[duration_pic];
    }
    
    /// <summary>
    /// Same mapping again, driven by the invisibility durations.
    /// </summary>
    void display_spellduration_invisibility()
    {
        int ratio = ratio_calc(party.invisibilityspellduration, party.invisibilityspellduration_initial);
        int duration_pic = 0+ratio*13/100;
        duration_pic = Mathf.Min(duration_bars.Count-1,Mathf.Max(0,duration_pic));
        InvisibilityDurationPic.GetComponent<Image>().sprite = duration_bars[duration_pic];
    }

    /// <summary>
    /// Counts each active spell down by one per call. When a duration falls below 1, the spell's
    /// flag is cleared, its strength set to 0 and its icon hidden; otherwise its bar is redrawn.
    /// Spells whose flag is false are not counted down at all.
    /// </summary>
    void reduce_mapspellduration()
    {
        if(lightspell_active)
        {
            party.lightspellduration--;
            if(party.lightspellduration<1)
            {
                lightspell_active=false;
                // Zeroing the strength as well makes reset_mapspell_pics treat the spell as off
                // too.
                party.lightspellstrength=0;
                LightSpellImage.SetActive(false);
            }
            else
            {
                display_spellduration_light();
            }
        }
        
        if(wizardspell_active)
        {
            party.wizardeyespellduration--;
            if(party.wizardeyespellduration<1)
            {
                wizardspell_active=false;
                party.wizardeyespellstrength=0;
                WizardEyeSpellImage.SetActive(false);
            }
            else
            {
                display_spellduration_wizardeye();
            }
        }
        
        if(invisibility_active)
        {
            party.invisibilityspellduration--;
            if(party.invisibilityspellduration<1)
            {
                invisibility_active=false;
                party.invisibilityspellstrength=0;
                InvisibilityImage.SetActive(false);
            }         
            else
            {
                display_spellduration_invisibility();
            }   
        }

        
    }

    /// <summary>
    /// Combined count of listed chests and doors, which is 0 when both lists are empty.
    /// </summary>
    public int number_of_openable_things()
    {
        return (openable_chests.Count+openable_doors.Count);
    }

//////////////////// MAP & SPELL

    public void PlayerSpellTarget_clicked(int pl)
    {
        w_functions.PlayerSpellTarget_clicked(pl);
    }

    public void MapSpellClicked(int raster_id)
    {
        // The difficulty is read from SaveLoadScript on DM at click time and passed along with the
        // clicked raster id.
        w_functions.react_to_MapSpellClicked(raster_id,DM.GetComponent<SaveLoadScript>().difficulty);
    }

    public void Playerspells_MinusBtn_clicked(int pl)
    {
        // Pages back six entries with a floor of 0: 6 becomes 0, and 3 also becomes 0.
        ChoosableSpellSkill_firstshown[pl] = Mathf.Max(0, ChoosableSpellSkill_firstshown[pl]-6);
        w_functions.display_mapspells(pl);
    }

    public void Playerspells_PlusBtn_clicked(int pl)
    {
        // Pages forward six entries but never past the last index: with 10 choices, 0 becomes 6
        // and 6 becomes 9 instead of 12.
        ChoosableSpellSkill_firstshown[pl] = Mathf.Min(ChoosableSpellSkill_firstshown[pl]+6, ChoosableSpellSkillType[pl].Count-1);
        w_functions.display_mapspells(pl);
    }



    public void CastBtn_clicked()
    {
        // clear_pathfinding_variables runs before WorldFunctions builds the cast choices.
        if(accepting_mainBtn_clicks)
        {
            clear_pathfinding_variables();
            w_functions.determine_and_show_mapspell_multichoices();
        }
        else
        {
            Debug.LogWarning("click on CAST detected while mainclicks forbidden.");
        }


    }





    void set_tile_animations()
    {
        // Registers SpriteTile animations. Each call names a starting tile as a set and tile
        // number, followed by a range length, a rate and AnimType.normal.
        Tile.AnimateTile(new TileInfo(10,200), 33, 10f, AnimType.normal  );
        Tile.AnimateTile(new TileInfo(10,240), 40, 10f, AnimType.normal  );
        Tile.AnimateTile(new TileInfo(10,280), 40, 10f, AnimType.normal  );

        Tile.AnimateTile(new TileInfo(4,340), 8, 4f, AnimType.normal  );
        Tile.AnimateTile(new TileInfo(4,348), 8, 0.4f, AnimType.normal  );
        Tile.AnimateTile(new TileInfo(4,364), 4, 3f, AnimType.normal  );
        Tile.AnimateTile(new TileInfo(4,360), 4, 3f, AnimType.normal  );


    }




}
