/*
 * Holds the inspector references and shared fight state (UI panels, particle prefabs, pooled
 * floating-text and projectile objects, loot tallies, auto-tactics widgets). Its methods forward
 * button clicks to the visualiser or calculator, page through the fight log, place floating miss
 * and damage text over arena tiles, and hand gold and loot to the party when leaving. Leaving is
 * split in two: a leave click only shows the loading popup and records what to run and when in the
 * waiting_* fields. The private routines execute_leavefightgetloot and end_fight_no_loot then do
 * the actual handover.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SpriteTile;
using UnityEngine.UI;

public partial class FightSceneManagement : ManagersThatResizeStuff {

public bool deebug_movedecisions;
private bool fight_arena_setup;
public GameObject DB_Text;

public Dictionary<string,TileClickReaction> clickable_tiles = new Dictionary<string,TileClickReaction>();
public List<GameObject> to_be_sized_medium_buttons;
public List<GameObject> to_be_sized_big_buttons;
public GameObject ParticlePrefab_death;
public GameObject ParticlePrefab_fire_immediate;
public GameObject ParticlePrefab_fire_halfsecond;
public GameObject ParticlePrefab_cold_immediate;
public GameObject ParticlePrefab_cold_halfsecond;
public GameObject ParticlePrefab_elec_immediate;
public GameObject ParticlePrefab_elec_halfsecond;
public GameObject ParticlePrefab_holycross_immediate;
public GameObject ParticlePrefab_holycross_halfsecond;
public GameObject ParticlePrefab_poison_immediate;
public GameObject ParticlePrefab_poison_halfsecond;
public GameObject ParticlePrefab_smoke_immediate;
public GameObject ParticlePrefab_smoke_halfsecond;
public GameObject ParticlePrefab_sprint_UP;
public GameObject ParticlePrefab_sprint_DOWN;
public GameObject ParticlePrefab_sprint_LEFT;
public GameObject ParticlePrefab_sprint_RIGHT;
public GameObject ArenaCenter;
/// <summary>
/// Caps how much of FightTextObjects is used as a ring buffer; the write index wraps at the smaller
/// of this and the pool size, so with 20 objects and a cap of 8 only indices 0 to 7 are reused.
/// </summary>
public int restriction_FightTexts;
/// <summary>
/// Cap for FightProjectileObjects, paired with next_to_use_fightprojectileobject the same way
/// restriction_FightTexts caps the text pool.
/// </summary>
public int restriction_FightProjectiles;
public float exp_balance_factor;
public bool no_flee;
public float alternative_HPregeneration_factor_players;
public float alternative_HPregeneration_factor_monsters;

/// <summary>
/// Compared against "victory", "defeat" and "fled" so the log button still works after the fight
/// has ended.
/// </summary>
public string fightoutcome;
/// <summary>
/// Deferred-action state: when waiting_on_timer is set, waiting_for_what names the pending step
/// ("execute_end_with_loot" or "end_noloot") and waiting_timertrigger is the Time.time at which it
/// becomes due; clear_popup resets all three.
/// </summary>
public bool waiting_on_timer;
public float waiting_timertrigger;
public string waiting_for_what;
public int waiting_for_actor_ID;
public int auto_actor_inspect;
public string auto_actor_tactic;
/// <summary>
/// Monster ID of the player-marked target; set_new_marked_target treats any value below 0 as
/// "nothing marked before".
/// </summary>
public int marked_target_monid;
private bool last_action_was_already_a_mon_action;

public List<GameObject> FightSpellLabels = new List<GameObject>();
private string fightintroautochoice;
private List<bool> start_autochoices;
public GameObject AllOffEnableBtn;
public GameObject AllOnEnableBtn;
public GameObject SameAsEnableBtn;

public int fightroundcounter;
public int exp_earned;
public int gold_earned;
/// <summary>
/// Drained from the end by execute_leavefightgetloot, so it is empty after the loot handover.
/// </summary>
public List<Itemclass> loot_earned;
public List<MapClass.spellbook_find_specs> spellbooks_earned;
public List<Int2> spellbooks_rolled;
public int bossmonstersspawned;
public int bossmonsterskilled;
public bool accepting_player_input;
/// <summary>
/// Index of the player whose action is being chosen; the help and log buttons treat any value below
/// 0 as "no player acting".
/// </summary>
public int playeracting;
public int attackrange;
public int sprintfactor;
public bool interruptclicked;
public List<int> whichplayerisavalidspelltarget;
public string targettingtype;
public int targettingnumber;
public int targettinglevel;
private bool still_in_fightintromode_when_showing_autotactics;
public GameObject AutoInProgressLabel;

/// <summary>
/// Context of the pending target choice that the abort button cancels; click_on_Mark_Target_Btn
/// fills it with a free "marker" action for player 0.
/// </summary>
private bool abortbutton_showing;
private int playeraborting;
private string aborting_type;
private int aborting_level;
private int aborting_skillspellnumber;
private int aborting_manacost;
private int aborting_timecost;

public GameObject TheCamera;
public GameObject DM;
[HideInInspector] public TileParameters tile_parameters;
[HideInInspector] private Gamedata game_data;
public FightCalculationsClass calculator;
public FightVisualClass visualiser;
private FightPlayerAutoAttackClass plauto_script;
public FightQuickActionClass QA_script;
public GameObject WorldMgr;
[HideInInspector] public MusicMgr Music_mgr;
[HideInInspector]  public ImageReferencer pic_ref;
[HideInInspector]  public SkillReferencer skill_ref;
[HideInInspector]  public SpellReferencer spell_ref;
[HideInInspector]  public MonsterReferencer mon_ref;
[HideInInspector]  public WeaponactionsReferencer waction_ref;
public GameObject SceneMgr;
[HideInInspector] public Partyclass party;
[HideInInspector] public List<Playerclass> players;
public GameObject ArenaClickCatcher;
public float arena_min_width;
public float arena_min_height;
public int arenasize_x;
public int arenasize_y;
private float pixelspertile;
public List<GameObject> FightTextObjects;
/// <summary>
/// Ring-buffer write index into FightTextObjects, advanced by show_miss and show_hpimpact after
/// each use.
/// </summary>
public int next_to_use_fighttextobject;
public List<GameObject> FightProjectileObjects;
public int next_to_use_fightprojectileobject;
public GameObject WAITactionBtn;
public GameObject FLEEactionBtn;
public GameObject FightLogBtn;
public GameObject SetAutoTacticsBtn;
public GameObject FightLogPopPanel;
public GameObject FightLogScrolltext;
/// <summary>
/// Lines shown by the log popup, ten per page starting at fightlog_start.
/// </summary>
private List<string> fightlogtext;
private int fightlog_start;
private float fighttext_delay;
public GameObject FightLogPlusBtn;
public GameObject FightLogMinusBtn;
public GameObject FightLogPagesText;
public GameObject FightmessageChoice_TopText;
public GameObject FightmessageChoice_BottomText;
public string messagetext;
public bool message_at_top;
private string multipletargetmessage;
public bool map_allows_for_sp_regen;
private bool overlaypanelspanelsized;

private List<int> encounter_monstergroupIDs;
private List<int> encounter_spawnerIDs;
public TextAsset plain_fightarena;

public GameObject FightIntroPanel;
public List<GameObject> MontypePanels;
public List<GameObject> MontypePanelPics;
public List<GameObject> MontypePanelCount;
public List<GameObject> MontypePanelNames;
public List<GameObject> MontypePanelKnowledgeText;
public GameObject FightIntroWarningTextGreen;
public GameObject FightIntroWarningTextNeutral;
public GameObject FightIntroWarningTextRed;
public GameObject FightIntroWarningTextGreen_HIGH;
public GameObject FightIntroWarningTextNeutral_HIGH;
public GameObject FightIntroWarningTextRed_HIGH;
public GameObject QuickActionsPanel;
public List<GameObject> QuickActionButtons;
public List<GameObject> QuickActionImages;
public List<GameObject> QuickActionLeveloverlays;
public List<GameObject> QuickActionRechargeoverlays;
public GameObject SelectOrAbortPanel;
public GameObject ChooseTargetTypeText;
public List<GameObject> pl_auto_ON_sign;
public List<GameObject> pl_auto_OFF_sign;

public List<GameObject> hpbar_players;
public List<GameObject> spbar_players;
public List<GameObject> playerpics;
public List<GameObject> overlay_poison;
public List<GameObject> overlay_cold;
public List<GameObject> overlay_bleeding;
public List<GameObject> overlay_sleep;
public List<GameObject> overlay_stun;
public List<GameObject> overlay_paralyse;
public List<GameObject> overlay_death;
public List<GameObject> overlay_deathdouble;
public List<GameObject> overlaytexts;
public List<GameObject> overlay_highlight;
public List<GameObject> overlay_fledtext;

public GameObject FightResultPanel;
public GameObject FightResultsGraphicsPanel;
public GameObject FightResultContentPanel;
public GameObject FightResultTopText;
public GameObject FightResultLootText;
public List<GameObject> FightResult_playerpics;
public List<GameObject> FightResult_exptext;
public List<GameObject> FightResult_leveltext;
public List<GameObject> FightResult_gainedleveltext;
public List<GameObject> FightResult_gainedspellskilltext;
public GameObject FightResult_bookheader;
public GameObject FightResult_bookPlusBtn;
public GameObject FightResult_bookMinusBtn;
public GameObject FightResult_bookpic;
public GameObject FightResult_booktitle;
public GameObject FightResult_LeaveFightNoItemsBtn;
public GameObject FightResult_LeaveFightGetLootBtn;
public GameObject FightResult_JustTakeEnableBtn;
public GameObject FightResult_JustTakeDisableBtn;
public GameObject FightResult_LeaveFight_items_btn_text;

public GameObject FightHelpPanel;
public GameObject FightHelpHeaderText;
public List<GameObject> FightHelpQAImages;
public List<GameObject> FightHelpQANames;
public List<GameObject> FightHelpQAShortDescriptions;
public GameObject FightStatsPanel;
public List<GameObject> PlayerStatsImages;
public List<GameObject> PlayerStatsHitTries;
public List<GameObject> PlayerStatsHitSuccess;
public List<GameObject> PlayerStatsAvgDam;
public List<GameObject> PlayerStatsDirectKills;
public List<GameObject> PlayerStatsSpellsCast;
public List<GameObject> PlayerStatsSkillsUsed;
public List<GameObject> PlayerStatsTotalDam;
public List<GameObject> PlayerStatsDamTaken;
public GameObject SpellSkillGainTextLeft;
public GameObject SpellSkillGainTextRight;
public int spellbookshown_index;

public GameObject AutoTacticsPanel;
public GameObject AutoTacticsGraphicsPanel;
public List<GameObject> AutoTactics_playerhighlights;
public List<GameObject> AutoTactics_playerimages;
public GameObject auto_attackchoiceBtn;
public GameObject auto_attackchoiceTick;
public GameObject auto_passivechoiceBtn;
public GameObject auto_passivechoiceTick;
public GameObject auto_manafunnelchoiceBtn;
public GameObject auto_manafunnelchoiceTick;
public GameObject auto_manafunnelchoiceRedcross;
public GameObject auto_magicattackchoiceBtn;
public GameObject auto_magicattackchoiceTick;
public GameObject auto_magicattackchoiceRedcross;
public GameObject auto_magicattackSpellImage;
public GameObject auto_magicattackSpellLevelImage;
public GameObject auto_magicattackSpellPlusBtn;
public GameObject auto_magicattackSpellNameText;
public GameObject auto_magicthresholdText;
public GameObject auto_magicthresholdPlusBtn;
public GameObject auto_magicthresholdMinusBtn;
public GameObject auto_cooldownchoiceBtn;
public GameObject auto_cooldownchoiceTick;
public GameObject auto_sprintchoiceBtn;
public GameObject auto_sprintchoiceTick;
public GameObject auto_healchoiceBtn;
public GameObject auto_healchoiceTick;
public GameObject auto_healchoiceRedcross;
public GameObject auto_OwnHPchoiceBtn;
public GameObject auto_OwnHPchoiceTick;
public GameObject auto_AnyHPchoiceBtn;
public GameObject auto_AnyHPchoiceTick;
public GameObject auto_HPText;
public int autochoice_playershown;

public int fightspeedstep;
private bool fight_messages_wanted;
private float fight_messages_fadetime;
private int difficulty;

public GameObject LoadingPopupPanel;

public Dictionary<int,List<Int2>> distance_coords = new Dictionary<int,List<Int2>>();

/// <summary>
/// Switches most fight UI on or off together. The loops assume at least 6 player overlay entries, 4
/// text children per overlay, 9 quick-action slots, 4 monster-type panels and 6 tactics highlights,
/// or indexing throws.
/// </summary>
private void flip_all_setactives(bool value){

	for (int i=0; i<6; i++) {
		overlay_poison[i].SetActive(value);
		overlay_cold[i].SetActive(value);
		overlay_bleeding[i].SetActive(value);
		overlay_sleep[i].SetActive(value);
		overlay_stun[i].SetActive(value);
		overlay_paralyse[i].SetActive(value);
		overlay_death[i].SetActive(value);
		overlay_deathdouble[i].SetActive(value);
		
		// Overlay texts are not toggled; each of the 4 child Text components ends up empty
		// whatever value is.
		for (int ii=0; ii<4; ii++) {
			overlaytexts[i].transform.GetChild(ii).gameObject.GetComponent<Text>().text="test";
			overlaytexts[i].transform.GetChild(ii).gameObject.GetComponent<Text>().text=string.Empty;
		}
		overlay_highlight[i].SetActive(value);
		overlay_fledtext[i].SetActive(value);		
		pl_auto_OFF_sign[i].SetActive(value);
		pl_auto_ON_sign[i].SetActive(value);
	}
	WAITactionBtn.SetActive(value);
	FLEEactionBtn.SetActive(value);
	FightLogBtn.SetActive(value);
	QuickActionsPanel.SetActive(value);
	for (int i=0; i<9; i++) {
		QuickActionButtons[i].SetActive(value);
		QuickActionRechargeoverlays[i].SetActive(value);
	}
	SelectOrAbortPanel.SetActive(value);
	// Pooled projectiles are parked at x=10, y=10 with their own z kept, and their first 4
	// children are shown or hidden with value.
	for (int i=0; i<FightProjectileObjects.Count; i++) {
		FightProjectileObjects[i].transform.position = new Vector3(10f,10f,FightProjectileObjects[i].transform.position.z);
		for (int ii=0; ii<4; ii++) {
			FightProjectileObjects[i].transform.GetChild(ii).gameObject.SetActive(value);
		}
	}
	// Pooled fight texts are parked the same way, and their 4 child texts are emptied rather than
	// toggled.
	for (int i=0; i<FightTextObjects.Count; i++) {
		FightTextObjects[i].transform.position = new Vector3(10f,10f,FightTextObjects[i].transform.position.z);
		for (int ii=0; ii<4; ii++) {
			FightTextObjects[i].transform.GetChild(ii).gameObject.GetComponent<Text>().text="test";
			FightTextObjects[i].transform.GetChild(ii).gameObject.GetComponent<Text>().text=string.Empty;
		}
	}
	FightIntroPanel.SetActive(value);
	for (int i=0; i<4; i++) {
		MontypePanels[i].SetActive(value);
	}
	AutoTacticsPanel.SetActive(value);
	for (int i=0; i<6; i++) {
		AutoTactics_playerhighlights[i].SetActive(value);
	}
	auto_healchoiceBtn.SetActive(value);
	auto_healchoiceTick.SetActive(value);
	auto_healchoiceRedcross.SetActive(value);
	auto_attackchoiceBtn.SetActive(value);
	auto_attackchoiceTick.SetActive(value);
	auto_manafunnelchoiceBtn.SetActive(value);
	auto_manafunnelchoiceTick.SetActive(value);
	auto_manafunnelchoiceRedcross.SetActive(value);
	auto_magicattackchoiceBtn.SetActive(value);
	auto_magicattackchoiceTick.SetActive(value);
	auto_magicattackchoiceRedcross.SetActive(value);
	auto_passivechoiceBtn.SetActive(value);
	auto_passivechoiceTick.SetActive(value);
	auto_cooldownchoiceBtn.SetActive(value);
	auto_cooldownchoiceTick.SetActive(value);
	auto_OwnHPchoiceTick.SetActive(value);
	auto_OwnHPchoiceBtn.SetActive(value);
	auto_AnyHPchoiceTick.SetActive(value);
	auto_AnyHPchoiceBtn.SetActive(value);
	FightResultPanel.SetActive(value);
	FightResultContentPanel.SetActive(value);
	FightStatsPanel.SetActive(value);
	FightHelpPanel.SetActive(value);
	FightResult_bookpic.SetActive(value);
	FightResult_bookPlusBtn.SetActive(value);
	FightResult_bookMinusBtn.SetActive(value);
	FightResult_LeaveFightNoItemsBtn.SetActive(value);
	FightResult_LeaveFightGetLootBtn.SetActive(value);
	FightLogPopPanel.SetActive(value);	
	LoadingPopupPanel.SetActive(value);
}

/// <summary>
/// Enters target-choice mode for marking an auto target: everything but the abort button and
/// clickable targets is hidden, and the abort context is a "marker" costing no mana or time.
/// Monsters are then offered as targets through show_playertargets.
/// </summary>
public void click_on_Mark_Target_Btn () {
	abortbutton_showing=true;
	hide_all_but_AbortBtn_and_clickabletargets();
	ChooseTargetTypeText.GetComponent<Text>().text="AUTO TARGET";
	aborting_type="marker";
	aborting_manacost=0;
	aborting_timecost=0;
	playeraborting=0;
	aborting_level=1;
	aborting_skillspellnumber=1;
	show_playertargets(true,0,"marker",99,"monster",true,true);
}

/// <summary>
/// Closes target mode through abort_Btn_clicked first, then swaps the marked ID and calls
/// update_monsterconditions on both the old and the new monster. Example: old 3, new 5 refreshes
/// monsters 3 and 5; old -1 refreshes only 5.
/// </summary>
private void set_new_marked_target (int mid) {
	abort_Btn_clicked();
	int oldmarkedmon=0+marked_target_monid;
	marked_target_monid=0+mid;
	if (oldmarkedmon>-1) {
		// The old ID is refreshed only if it indexes into all_monsters and is still listed as
		// active; otherwise an error is logged and the new mark is still kept.
		if (calculator.all_monsters.Count>oldmarkedmon && calculator.active_monsters_and_their_ID.Contains(oldmarkedmon)) {
			calculator.update_monsterconditions(oldmarkedmon);
		} else {
			Debug.LogError ("cannot process monster un-marking for monster "+oldmarkedmon);
		}
	}

	// The same bounds-and-active check applies to the new ID; marked_target_monid has already been
	// overwritten even if this check fails.
	if (calculator.all_monsters.Count>marked_target_monid && calculator.active_monsters_and_their_ID.Contains(marked_target_monid)) {
		calculator.update_monsterconditions(marked_target_monid);
	} else {
		Debug.LogError ("cannot process monster marking for monster "+marked_target_monid);
	}

}

/// <summary>
/// Opens help only while input is accepted and a player is acting, and passes that player to the
/// visualiser so it can fill the panel; otherwise it just logs.
/// </summary>
public void click_on_FightHelpBtn () {
	bool flag=true;
	if (accepting_player_input==flag && playeracting>-1) {
		FightHelpPanel.SetActive(true);
		visualiser.show_fighthelp(playeracting);
	} else {
		Debug.LogError ("HELP button clicked while actions are not allwowed. action player: "+playeracting);
	}	
}
public void leave_FightHelp(){
	FightHelpPanel.SetActive(false);
}


public void show_bookpic_in_fightresult (Sprite thepic) {
	FightResult_bookpic.GetComponent<Image>().sprite=thepic;
}

/// <summary>
/// Moves one page forward with no upper bound; show_current_fightlog wraps a start past the end
/// back to page 1.
/// </summary>
public void fightlogtext_plus_click () {
	fightlog_start+=10;
	show_current_fightlog();
}
public void fightlogtext_minus_click () {
	// Moves one page back, clamped at 0.
	fightlog_start=Mathf.Max(fightlog_start-10,0);
	show_current_fightlog();
}
private void show_current_fightlog () {
	if (fightlog_start>=fightlogtext.Count) {fightlog_start=0;}
	string full="";
	for (int i=fightlog_start; i<fightlog_start+10; i++) {
		if (i<fightlogtext.Count) {
			full+=fightlogtext[i];
		} else {
			full+=string.Empty;
		}
		if (i<fightlog_start+9) {
			full+="\n";
		}
	}
	FightLogScrolltext.GetComponent<Text>().text=""+full;
	if (fightlog_start>0) {
		FightLogMinusBtn.SetActive(true);
	} else {
		FightLogMinusBtn.SetActive(false);
	}
	if (fightlog_start+10<fightlogtext.Count) {
		FightLogPlusBtn.SetActive(true);
	} else {
		FightLogPlusBtn.SetActive(false);
	}
	// Integer division gives the page count; for an empty log (-1)/10 truncates to 0, so it reads
	// "Page 1 of 1".
	int pagecount=((fightlogtext.Count-1)/10)+1;
	int thispage=((fightlog_start)/10)+1;
	FightLogPagesText.GetComponent<Text>().text="Page "+thispage+" of "+pagecount;
}

public void click_on_FightLogBtn () {
	bool flag=true;
	// && binds tighter than ||, so the log opens either while a player is acting with input
	// accepted or once the outcome is victory, defeat or fled. fightoutcome is only read when the
	// first condition fails.
	if (accepting_player_input==flag && playeracting>-1 || (fightoutcome.Equals("victory") || fightoutcome.Equals("defeat") || fightoutcome.Equals("fled"))) {
		// Opening always starts at the first page.
		fightlog_start=0;
		show_current_fightlog();
		FightLogPopPanel.SetActive(true);
	} else {
		Debug.LogError ("LOG button clicked while actions are not allwowed. action player: "+playeracting);
	}	
}

/// <summary>
/// Copies display settings from the SaveLoadScript on DM. Messages are wanted only when the stored
/// string is exactly "YES", in which case both message texts are cleared.
/// </summary>
private void read_fightoptions () {
	fightspeedstep=DM.GetComponent<SaveLoadScript>().fightspeed;
	fight_messages_wanted=DM.GetComponent<SaveLoadScript>().fightmessages_wanted.Equals("YES");
	if (fight_messages_wanted) {
		FightmessageChoice_TopText.GetComponent<Text>().text=string.Empty;
		FightmessageChoice_BottomText.GetComponent<Text>().text=string.Empty;
	}
	// The stored fade time is halved, so a stored 2 gives 1 second.
	fight_messages_fadetime=0.5f*DM.GetComponent<SaveLoadScript>().fightmessage_fadetime;
	difficulty=DM.GetComponent<SaveLoadScript>().difficulty;
	// The calculator gets its own copy of difficulty, so both must be refreshed together.
	calculator.difficulty=difficulty;
}

public void hide_fightlog () {
	// Options are re-read each time the log popup closes.
	read_fightoptions();
	FightLogPopPanel.SetActive(false);
}

private void clear_popup () {
	waiting_on_timer=false;
	waiting_timertrigger=0f;
	waiting_for_what=string.Empty;
}

//for auto selection in the intro screen and in auto-setup


public void autochoices_playerclicked (int pl) {
	visualiser.autochoices_playerclicked(pl);
}

public void autochoices_interruptMinus_clicked () {
	visualiser.autochoices_interruptMinus_clicked();
}

public void autochoices_interruptPlus_clicked () {
	visualiser.autochoices_interruptPlus_clicked();
}

public void autochoices_MagicCapMinus_clicked () {
	visualiser.autochoices_MagicCapMinus_clicked();
}

public void autochoices_MagicCapPlus_clicked () {
	visualiser.autochoices_MagicCapPlus_clicked();
}

public void autochoices_choose_attack () {
	visualiser.autochoices_choose_attack();
}
public void autochoices_choose_manafunnel () {
	visualiser.autochoices_choose_manafunnel();
}
public void autochoices_rotate_autoattack_spell () {
	visualiser.rotate_autoattack_spell();
}
public void autochoices_choose_passive () {
	visualiser.autochoices_choose_passive();
}
public void autochoices_choose_magicattack () {
	visualiser.autochoices_choose_magicattack();
}
public void autochoices_activate_cooldown () {
	visualiser.autochoices_activate_cooldown();
}
public void autochoices_deactivate_cooldown () {
	visualiser.autochoices_deactivate_cooldown();
}
public void autochoices_activate_sprint () {
	visualiser.autochoices_activate_sprint();
}
public void autochoices_deactivate_sprint () {
	visualiser.autochoices_deactivate_sprint();
}
public void autochoices_activate_heal () {
	visualiser.autochoices_activate_heal();
}
public void autochoices_deactivate_heal () {
	visualiser.autochoices_deactivate_heal();
}
public void autochoices_choose_ownHP () {
	visualiser.autochoices_choose_ownHP();
}
public void autochoices_choose_anyHP () {
	visualiser.autochoices_choose_anyHP();
}



/// <summary>
/// Sets the intro-mode flag before calling show_autotactics so the panel opens even though player
/// input is not yet accepted there.
/// </summary>
public void show_autotactics_from_intromenu () {
	still_in_fightintromode_when_showing_autotactics=true;
	Music_mgr.play_turnpage_sound();
	show_autotactics();
}

/// <summary>
/// Opens tactics only while input is accepted or the intro flag is set, always starting on player 0
/// with all six portraits reloaded. Otherwise it only sets interruptclicked.
/// </summary>
public void show_autotactics () {
	bool flag=true;
	if (accepting_player_input==flag || still_in_fightintromode_when_showing_autotactics==flag) {
		autochoice_playershown=0;
		for (int i=0; i<6; i++) {
			AutoTactics_playerimages[i].GetComponent<Image>().sprite=pic_ref.give_playerclass_pic(players[i].plclass,players[i].plpic_index);
		}
		visualiser.display_tacticsplayerhighlight();
		visualiser.display_autotactics();
		AutoTacticsPanel.SetActive(true);		
	} else {
		interruptclicked=true;		
	}
}

public void leave_autotactics () {
	// Clears the intro flag so later opens again depend on accepting_player_input.
	still_in_fightintromode_when_showing_autotactics=false;
	AutoTacticsPanel.SetActive(false);
}







/// <summary>
/// Shows a number on a player's panel for "damage", "poison" or "heal"; any other type logs an
/// error and is shown as damage.
/// </summary>
public void show_playerpanel_hpimpact (int impact, string ttype, int pl) {
	if (ttype.Equals("damage")) {
		overlaytexts[pl].GetComponent<FightTextBehaviour>().show_playerpaneldamage(impact);
	} else if (ttype.Equals("poison")) {
		overlaytexts[pl].GetComponent<FightTextBehaviour>().show_playerpanelpoison(impact);
	} else if (ttype.Equals("heal")) {
		overlaytexts[pl].GetComponent<FightTextBehaviour>().show_playerpanelheal(impact);
	} else {
		Debug.LogError ("unsupported fight text type: "+ttype);
		overlaytexts[pl].GetComponent<FightTextBehaviour>().show_playerpaneldamage(impact);				
	}
}

public void show_miss (int x, int y) {
	// Tile coordinates go to world space, then to screen space, and are made relative to the arena
	// centre's screen point. The text object receives an offset from the centre, not absolute
	// pixels.
	Vector3 position = TheCamera.GetComponent<Camera>().WorldToScreenPoint(Tile.MapToWorldPosition(new Int2(x, y)));
	Vector3 mapcenter = TheCamera.GetComponent<Camera>().WorldToScreenPoint(ArenaCenter.transform.position);
	position=position-mapcenter;	
	FightTextObjects[next_to_use_fighttextobject].GetComponent<FightTextBehaviour>().show_miss(position.x,position.y);
	// Advances the shared ring index; it wraps to 0 once it reaches the smaller of the pool size
	// and restriction_FightTexts.
	next_to_use_fighttextobject++;
	if (Mathf.Min(FightTextObjects.Count,restriction_FightTexts)<=next_to_use_fighttextobject) { next_to_use_fighttextobject=0;}
}

/// <summary>
/// Same placement and ring-buffer reuse as show_miss, with the same type strings and damage
/// fallback as show_playerpanel_hpimpact.
/// </summary>
public void show_hpimpact (int impact, string ttype, int x, int y) {
	Vector3 position = TheCamera.GetComponent<Camera>().WorldToScreenPoint(Tile.MapToWorldPosition(new Int2(x, y)));
	Vector3 mapcenter = TheCamera.GetComponent<Camera>().WorldToScreenPoint(ArenaCenter.transform.position);
	position=position-mapcenter;
	if (ttype.Equals("damage")) {
		FightTextObjects[next_to_use_fighttextobject].GetComponent<FightTextBehaviour>().show_damage(position.x,position.y,impact);
	} else if (ttype.Equals("poison")) {
		FightTextObjects[next_to_use_fighttextobject].GetComponent<FightTextBehaviour>().show_poison(position.x,position.y,impact);
	} else if (ttype.Equals("heal")) {
		FightTextObjects[next_to_use_fighttextobject].GetComponent<FightTextBehaviour>().show_heal(position.x,position.y,impact);
	} else {
		Debug.LogError ("unsupported fight text type: "+ttype);
		FightTextObjects[next_to_use_fighttextobject].GetComponent<FightTextBehaviour>().show_damage(position.x,position.y,impact);				
	}	
	next_to_use_fighttextobject++;
	if (Mathf.Min(FightTextObjects.Count,restriction_FightTexts)<=next_to_use_fighttextobject) { next_to_use_fighttextobject=0;}
}

/// <summary>
/// Does not leave yet: it shows the loading popup and schedules "execute_end_with_loot" one second
/// from now.
/// </summary>
public void leave_fight_get_loot () {
	LoadingPopupPanel.SetActive(true);
	waiting_for_what="execute_end_with_loot";
	waiting_timertrigger=Time.time+1f;
	waiting_on_timer=true;
}

/// <summary>
/// Gold is passed to the inventory screen for display and added to the party once. The items then
/// go either to the inventory screen for the player to sort or straight into inventory or stash.
/// </summary>
private void execute_leavefightgetloot () {
	//put loot to InventoryScreenHandler
	SceneMgr.GetComponent<InventoryScreenHandler>().lootgoldgain=0+gold_earned;
	party.partygold=party.partygold+gold_earned;
	if (party.just_take_items_after_fight==false) {
		SceneMgr.GetComponent<InventoryScreenHandler>().lootitems=new List<Itemclass>();
		// Walking from the end lets RemoveAt run without shifting unvisited items, so lootitems
		// receives the items in reverse order.
		for (int i=loot_earned.Count-1; i>-1;i--) {
			Itemclass thisitem=loot_earned[i];
			SceneMgr.GetComponent<InventoryScreenHandler>().lootitems.Add(thisitem);
			loot_earned.RemoveAt(i);
		}

		//clean fight scene
		//go to inventory hearing true (exiting from fight)
		SceneMgr.GetComponent<SceneManagement>().go_to_inventory_from_worldview(0,false,true,true);
	} else {
		for (int i=loot_earned.Count-1; i>-1;i--) {
			Itemclass thisitem=loot_earned[i];
			// An item goes to the inventory when the setting is "INVENTORY", or "WHAT IS OPEN"
			// while the inventory view is shown; every other case, including unknown settings,
			// goes to the stash.
			if (DM.GetComponent<SaveLoadScript>().whereto_loottakeall.Equals("INVENTORY") || (DM.GetComponent<SaveLoadScript>().whereto_loottakeall.Equals("WHAT IS OPEN") && party.invorstashshown.Equals("inv"))) {
				party.partyinvitems.Add(thisitem);
			} else {
				party.partystashitems.Add(thisitem);
			}
			loot_earned.RemoveAt(i);
		}

		//clean fight scene
		SceneMgr.GetComponent<SceneManagement>().noloot_exitfromfight();		
	}
}

/// <summary>
/// Credits gold right away, shows the loading popup, stops the game-over sound and schedules
/// "end_noloot" one second later. Items in loot_earned are not given to the party on this path.
/// </summary>
public void leave_fight_no_items () {
	// The timer flag is cleared first and set again only after the step name and trigger time have
	// been written.
	waiting_on_timer=false;
	party.partygold=party.partygold+gold_earned;
	//put cumulative_gold_earned to partyclass
	//easier to do it at end of fight than during it
	LoadingPopupPanel.SetActive(true);
	waiting_for_what="end_noloot";
	waiting_timertrigger=Time.time+1f;
	waiting_on_timer=true;
	Music_mgr.stop_gameover_sound();
}

/// <summary>
/// Runs the scheduled no-loot exit, the same exit used after loot has been auto-taken.
/// </summary>
private void end_fight_no_loot () {
	//clean fight scene
	SceneMgr.GetComponent<SceneManagement>().noloot_exitfromfight();
}

}
