/*
 * Runs the six-slot party creation screen and then builds the game's heroes from it.
 * rollBtn_clicked rolls three hidden factors into STR, DEX, HP and SP, shows which of nine classes
 * those figures allow and draws four different feats weighted by chance; a class click, a feat
 * click and AcceptBtn_clicked lead to naming, and AddToPartyBtn_clicked stores the candidate held
 * in the "new" fields as a player_outline in the first free slot. theplayers and player_initiated,
 * both indexed by slot 0 to 5, are the shared state that the sort panel reorders and deletes in.
 * Once no slot is free, JourneyOnwardBtn_clicked (or create_default_party_and_continue) schedules
 * execute_journey_onward through Update, which writes all six outlines into Gamedata's players and
 * party. initiate_my_stuff has to run before any handler, since it links the other components and
 * builds the feat table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class CharCreationHandler : MonoBehaviour{
	/// <summary>
	/// Holds the components fetched in initiate_my_stuff and execute_journey_onward: Gamedata,
	/// NameReferencer, ImageReferencer, ItemCreator, WeaponactionsReferencer, SaveLoadScript and
	/// SkillReferencer.
	/// </summary>
	public GameObject DM;
	/// <summary>
	/// Party data taken from Gamedata.party_data; execute_journey_onward resets it with
	/// set_party_defaults, then adds gold, items and discovered skills and spells.
	/// </summary>
	[HideInInspector]
	Partyclass party;
	/// <summary>
	/// The six Playerclass objects from Gamedata.player_data; index pc there is the same slot
	/// number as in theplayers.
	/// </summary>
	[HideInInspector]
	List<Playerclass> players;
	[HideInInspector]
	Gamedata game_data;
	[HideInInspector]
	NameReferencer name_ref;
	[HideInInspector]
	ImageReferencer pic_ref;
	[HideInInspector]
	WeaponactionsReferencer waction_ref;
	[HideInInspector]
	ItemCreator item_creator;
	[HideInInspector]
	MusicMgr Music_mgr;
	
	/// <summary>
	/// Holds MusicMgr and PopupManager, fetched in initiate_my_stuff, and SceneManagement, which
	/// gets control at the end of execute_journey_onward.
	/// </summary>
	public GameObject SceneMgr;
	[HideInInspector]
	PopupManager Popup_Mgr;
	
	/// <summary>
	/// One flag per slot; true means theplayers at that index is a stored hero. Start replaces
	/// whatever list is set here with six false entries, and an outline in a slot flagged false is
	/// ignored by every method here.
	/// </summary>
	public List<bool> player_initiated = new List<bool>();
	/// <summary>
	/// Relative fight start positions keyed by slot 0 to 5, filled by
	/// initiate_default_fightpositions and copied into each player by execute_journey_onward.
	/// </summary>
	Dictionary<int,int> default_fightpos_x = new Dictionary<int, int>();
	Dictionary<int,int> default_fightpos_y = new Dictionary<int, int>();
	
	/// <summary>
	/// Their Image sprites are swapped in choose_button_sizes for the sprites ImageReferencer
	/// returns.
	/// </summary>
	public List<GameObject> to_be_sized_medium_buttons;
	public List<GameObject> to_be_sized_big_buttons;
	
	/// <summary>
	/// Number of name draws for the current candidate; AcceptBtn_clicked sets it to 1 and
	/// roll_a_name_and_displaynamingpanel stops redrawing once it reaches 100.
	/// </summary>
	int safetycounter;
	
	public GameObject LoadingPopupPanel;
	
	/// <summary>
	/// Set by JourneyOnwardBtn_clicked and read by Update: when Time.time passes sequencetrigger,
	/// the flag is cleared and the action named in sequence_instructions runs once.
	/// </summary>
	public bool going_through_timed_sequence;
	float sequencetrigger;
	string sequence_instructions;
	
	public GameObject CharRollPanel;
	public GameObject HeaderText;
	public GameObject HPText;
	public GameObject SPText;
	public GameObject STRText;
	public GameObject DEXText;
	
	public GameObject CharGenClassPanel;
	/// <summary>
	/// Indexed by class id 0 to 8; a tick marks the chosen class and a red cross a class the rolled
	/// figures do not allow.
	/// </summary>
	public List<GameObject> ClassChoiceBtns;
	public List<GameObject> ClassChoiceTicks;
	public List<GameObject> ClassChoiceRedcrosses;
	
	public GameObject CharGenFeatPanel;
	/// <summary>
	/// Four feat slots, index for index with the_feats_selectable.
	/// </summary>
	public List<GameObject> FeatHeaderTexts;
	public List<GameObject> FeatDetailTexts;
	public List<GameObject> FeatChoiceBtns;
	public List<GameObject> FeatChoiceTicks;
	public List<GameObject> FeatChoiceRedcrosses;
	/// <summary>
	/// Index into feat_data of the chosen feat; 0 is the dummy entry and means no feat.
	/// </summary>
	int feat_selected;
	/// <summary>
	/// How many of the four rolled feats the selected class may take; set by display_featbuttons.
	/// </summary>
	int feats_possible;
	
	public GameObject AcceptBtn;

	/// <summary>
	/// Four different feat_data indices drawn in rollBtn_clicked.
	/// </summary>
	List<int> the_feats_selectable;
	/// <summary>
	/// Parallel to the_feats_selectable: true where the selected class is not in that feat's forbid
	/// list.
	/// </summary>
	List<bool> feats_classfit;
	
	public GameObject CharNamingPanel;
	public GameObject CandidateImage;
	public GameObject CandidateClassText;
	public GameObject CandidateHPText;
	public GameObject CandidateSPText;
	public GameObject CandidateSTRText;
	public GameObject CandidateDEXText;
	public GameObject CandidateFeatHeaderText;
	public GameObject CandidateFeatDetailText;
	public GameObject CandidateNameTextField;
	public GameObject CandidateNameWarning;
	public GameObject AddToPartyBtn;
	/// <summary>
	/// Class id 0 to 8 of the candidate, or -1 after a roll until a class button is clicked.
	/// </summary>
	int class_Selected;
	/// <summary>
	/// Portrait index, kept in 0 to 5 by the plus and minus buttons and the random picks.
	/// </summary>
	int classpic_index_selected;
	bool is_male;
	
	public GameObject ClassPicPlusBtn;
	public GameObject ClassPicMinusBtn;
	public GameObject FemaleEnableBtn;
	public GameObject FemaleDisableBtn;

	public GameObject CancelWarningPanel;
	
	public GameObject PartySortPanel;
	public List<GameObject> MemberPics;
	public List<GameObject> MemberNameTexts;
	public List<GameObject> SlotUPBtns;
	public List<GameObject> SlotDownBtns;
	public List<GameObject> SlotDeleteBtns;
	public GameObject CreateAnotherBtn;
	public GameObject JourneyOnwardBtn;
	
	/// <summary>
	/// Everything kept about a stored hero between creation and execute_journey_onward; only
	/// accept_person_and_supplement_stats fills one, and the sort buttons move whole outlines
	/// between slots.
	/// </summary>
	private class player_outline{
		public string plname;
		public int plclass;
		public int picindex;
		public bool is_male;
		/// <summary>
		/// feat_data index, or -1 when the hero has no feat.
		/// </summary>
		public int plchosenfeat;
		
		public int plhp;
		public int plsp;
		public int plspeed;
		public int plevade;
		public int plstr;
		public int pldex;
		/// <summary>
		/// Starting gold of this hero; execute_journey_onward adds all six into the party's gold.
		/// </summary>
		public int plgold;
		public int plreselec;
		public int plresfire;
		public int plrescold;
		public int plresmagic;
		public int plrespoison;
		public int plresdrain;
		public int plresstone;
		public int plrescrit;
		public int plressleep;
		public int plresparal;
		public int plchancecrit;
		public int plundeadboost;
		public int plAC_slice;
		public int plAC_pierce;
		public int plAC_bludg;
	}
	/// <summary>
	/// One outline per slot 0 to 5, created in Start; the list keeps its six entries and slots are
	/// only replaced.
	/// </summary>
	List<player_outline> theplayers = new List<player_outline>();
	
	/// <summary>
	/// The candidate in progress, written by rollBtn_clicked or directly by
	/// create_default_party_and_continue, and read by the naming panel and
	/// accept_person_and_supplement_stats.
	/// </summary>
	int newstr;
	int newdex;
	int newhp;
	int newsp;
	string newname;
	/// <summary>
	/// Hidden factors rolled in rollBtn_clicked; besides giving STR, DEX, HP and SP they set speed,
	/// evade, critical chance and resistances when the hero is stored.
	/// </summary>
	int physicalfactor;
	int psychfactor;
	int nimblefactor;

	//feat stuff
	public class feat_specs{
		public int chance;
		public string title;
		public string specs;
		public List<string> forbid_playerclasses;
		
		public feat_specs(int thechance, string thetitle, string thespecs, List<string> forbids){
			chance = thechance;
			title = thetitle;
			specs = thespecs;
			forbid_playerclasses = forbids;
		}
	}
	/// <summary>
	/// Built by initiate_feats; the list index is the feat id that the switches in
	/// execute_journey_onward and the checks in accept_person_and_supplement_stats test, so entries
	/// must keep their order.
	/// </summary>
	List<feat_specs> feat_data;
	/// <summary>
	/// Sum of all chance values, the range of the feat draw.
	/// </summary>
	int totalfeatchances;
	
	/// <summary>
	/// Switches every panel and button on or off; the loops need at least nine class entries, four
	/// feat entries and six slot entries in the lists. initiate_my_stuff calls it with true and
	/// then false, so every object is active once, which in Unity is when its Awake runs, before
	/// all start hidden.
	/// </summary>
	void flip_all_setactives(bool value){
		CharRollPanel.SetActive(value);
		CharGenClassPanel.SetActive(value);
		for(int a=0; a<9; a++){
			ClassChoiceBtns[a].SetActive(value);
			ClassChoiceTicks[a].SetActive(value);
			ClassChoiceRedcrosses[a].SetActive(value);
		}
		CharGenFeatPanel.SetActive(value);
		for(int b=0; b<4; b++){
			FeatChoiceBtns[b].SetActive(value);
			FeatChoiceTicks[b].SetActive(value);
			FeatChoiceRedcrosses[b].SetActive(value);
		}
		AcceptBtn.SetActive(value);
		CharNamingPanel.SetActive(value);
		
		PartySortPanel.SetActive(value);
		CreateAnotherBtn.SetActive(value);
		JourneyOnwardBtn.SetActive(value);
		for(int g=0; g<6; g++){
			SlotUPBtns[g].SetActive(value);
			SlotDownBtns[g].SetActive(value);
			MemberPics[g].SetActive(value);
			SlotDeleteBtns[g].SetActive(value);
		}
		CancelWarningPanel.SetActive(value);
		LoadingPopupPanel.SetActive(value);
	}
	
	/// <summary>
	/// Shows a stored hero's stats in a popup; a click on a free slot does nothing. With
	/// plchosenfeat -1 the header reads "NO FEAT" and the detail stays empty.
	/// </summary>
	public void display_stats_in_SortView(int slot){
		if(player_initiated[slot] == true){
			string featheader = "NO FEAT";
			string featdetail = string.Empty;
			if(theplayers[slot].plchosenfeat > -1){
				featheader = feat_data[theplayers[slot].plchosenfeat].title;
				featdetail = feat_data[theplayers[slot].plchosenfeat].specs;
			}
			Popup_Mgr.popup_Stats(theplayers[slot].plname, theplayers[slot].plhp, theplayers[slot].plsp, theplayers[slot].plstr, theplayers[slot].pldex, featheader, featdetail);
		}
	}

	/// <summary>
	/// Only shows the warning panel and hides popups; cancel_revoke_clicked hides the panel again.
	/// </summary>
	public void cancel_Btn_clicked(){
		CancelWarningPanel.SetActive(true);
		Popup_Mgr.hide_all_panels();
	}
	public void cancel_revoke_clicked(){
		CancelWarningPanel.SetActive(false);
	}
	/// <summary>
	/// Checks the typed name and enables AddToPartyBtn only for a usable one. The field is set back
	/// in upper case while newname keeps the text as read; Equals is case-sensitive, so the
	/// duplicate test compares exactly against the stored names. A name of 0 or 1 character gets
	/// "TOO SHORT".
	/// </summary>
	public void name_changed(){
		newname = CandidateNameTextField.GetComponent<UnityEngine.UI.InputField>().text;
		CandidateNameTextField.GetComponent<UnityEngine.UI.InputField>().text = newname.ToUpper();
		if(newname.Length > 1){
			bool isfree = true;
			for(int a=0; a<6; a++){
				if( player_initiated[a] && theplayers[a].plname.Equals(newname) ){
					isfree = false;
				}
			}
			if(!isfree){
				AddToPartyBtn.SetActive(false);
				CandidateNameWarning.GetComponent<UnityEngine.UI.Text>().text = "DUPLICATE";
			}
			else{
				AddToPartyBtn.SetActive(true);
				CandidateNameWarning.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
			}
		}
		else{
			AddToPartyBtn.SetActive(false);
			CandidateNameWarning.GetComponent<UnityEngine.UI.Text>().text = "TOO SHORT";
		}
		
	}
	
	/// <summary>
	/// Builds six fixed heroes without the screens and then journeys on. clear_players empties all
	/// slots first, so accept_person_and_supplement_stats fills slot 0, then 1 and so on, in the
	/// order written here. Each hero gets a random portrait, its sex from that portrait and feat 5
	/// (armor) or 6 (ring or amulet), both with empty forbid lists.
	/// </summary>
	public void create_default_party_and_continue(){
		clear_players();
		
		//char 1
		if(UnityEngine.Random.Range(0,100) > 15){
			// Range(0,100) gives 0 to 99, so "> 15" holds for 84 of 100 values: feat 5 with 84%
			// chance, else feat 6. The later heroes test 22, 35, 65, 85 and 80, giving 77%, 64%,
			// 34%, 14% and 19%.
			feat_selected = 5;
		}
		else{
			feat_selected = 6;
		}
		class_Selected = 0;
		classpic_index_selected = UnityEngine.Random.Range(0,6);
		is_male = pic_ref.confirm_playerclass_male(class_Selected, classpic_index_selected);
		newstr = 15;
		newdex = 13;
		newhp = 101;
		newsp = 4;
		newname = "Dakkone";
		// The factors are set directly instead of rolled; accept_person_and_supplement_stats turns
		// them into the other figures, e.g. nimble 65 gives speed and evade 96 and critical chance
		// 3, and psych 15 gives resist magic 3.
		physicalfactor = 90;
		psychfactor = 15;
		nimblefactor = 65;
		accept_person_and_supplement_stats();
		
		//char 2
		if(UnityEngine.Random.Range(0,100) > 22){
			feat_selected = 5;
		}
		else{
			feat_selected = 6;
		}
		class_Selected = 2;
		classpic_index_selected = UnityEngine.Random.Range(0,6);
		is_male = pic_ref.confirm_playerclass_male(class_Selected, classpic_index_selected);
		newstr = 13;
		newdex = 15;
		newhp = 92;
		newsp = 7;
		newname = "Talberon";
		physicalfactor = 70;
		psychfactor = 18;
		nimblefactor = 80;
		accept_person_and_supplement_stats();
		
		//char 3
		if(UnityEngine.Random.Range(0,100) > 35){
			feat_selected = 5;
		}
		else{
			feat_selected = 6;
		}
		class_Selected = 4;
		classpic_index_selected = UnityEngine.Random.Range(0,6);
		is_male = pic_ref.confirm_playerclass_male(class_Selected, classpic_index_selected);
		newstr = 12;
		newdex = 15;
		newhp = 84;
		newsp = 6;
		newname = "Jamik";
		physicalfactor = 58;
		psychfactor = 16;
		nimblefactor = 90;
		accept_person_and_supplement_stats();
		
		//char 4
		if(UnityEngine.Random.Range(0,100) > 65){
			feat_selected = 5;
		}
		else{
			feat_selected = 6;
		}
		class_Selected = 8;
		classpic_index_selected = UnityEngine.Random.Range(0,6);
		is_male = pic_ref.confirm_playerclass_male(class_Selected, classpic_index_selected);
		newstr = 12;
		newdex = 12;
		newhp = 82;
		newsp = 36;
		newname = "Berorm";
		physicalfactor = 54;
		psychfactor = 72;
		nimblefactor = 40;
		accept_person_and_supplement_stats();
		
		//char 5
		if(UnityEngine.Random.Range(0,100) > 85){
			feat_selected = 5;
		}
		else{
			feat_selected = 6;
		}
		class_Selected = 7;
		classpic_index_selected = UnityEngine.Random.Range(0,6);
		is_male = pic_ref.confirm_playerclass_male(class_Selected, classpic_index_selected);
		newstr = 9;
		newdex = 10;
		newhp = 67;
		newsp = 51;
		newname = "Bienor";
		physicalfactor = 35;
		psychfactor = 105;
		nimblefactor = 30;
		accept_person_and_supplement_stats();
		
		//char 6
		if(UnityEngine.Random.Range(0,100) > 80f){
			feat_selected = 5;
		}
		else{
			feat_selected = 6;
		}
		class_Selected = 6;
		classpic_index_selected = UnityEngine.Random.Range(0,6);
		is_male = pic_ref.confirm_playerclass_male(class_Selected, classpic_index_selected);
		newstr = 9;
		newdex = 9;
		newhp = 68;
		newsp = 54;
		newname = "Arlais";
		physicalfactor = 33;
		psychfactor = 107;
		nimblefactor = 27;
		accept_person_and_supplement_stats();
		
		JourneyOnwardBtn_clicked();
	}

	/// <summary>
	/// Defers the work so the loading panel can be drawn: Time.time does not change within a frame,
	/// so Update fires at the earliest one frame later, after 0.1 seconds, and
	/// execute_journey_onward runs there.
	/// </summary>
	public void JourneyOnwardBtn_clicked(){
		
		LoadingPopupPanel.SetActive(true);
		Popup_Mgr.hide_all_panels();

		going_through_timed_sequence = true;
		sequencetrigger = Time.time + 0.1f; /*DURATION*/
		sequence_instructions = "journeyonward";
	}

	//PRIVATE
	/// <summary>
	/// Puts the hero of the "new" fields into the first free slot. The hidden factors give the
	/// figures the roll panel does not show; a feat the class may not take becomes -1 ("NO FEAT").
	/// Class and feat changes to the figures follow in execute_journey_onward.
	/// </summary>
	void accept_person_and_supplement_stats(){
		// Takes the lowest free slot; the loop goes on, but the slot < 0 test keeps the first hit.
		// On the screen path this runs from the naming panel, which CreateAnotherBtn opens only
		// while display_partysortpanel finds a free slot.
		int slot = -1;
		for(int a=0; a<6; a++){
			if(slot < 0 && !player_initiated[a]){
				slot = a;
			}
		}
		player_outline person = new player_outline();
		person.plname = newname;
		person.plclass = class_Selected;
		person.picindex = classpic_index_selected;
		person.is_male = is_male;
		person.plchosenfeat = -1;
		// Feat 0, the dummy, fails the > 0 test, and an index past the table is ignored, so both
		// leave -1. The forbid test repeats the rule of display_featbuttons, so a feat the class
		// may not take is dropped here too.
		if(feat_selected > 0 && feat_selected < feat_data.Count){
			if(!feat_data[feat_selected].forbid_playerclasses.Contains(game_data.shortnames_for_playerclasses[class_Selected])){
				person.plchosenfeat = feat_selected;
			}
		}
		
		person.plhp = newhp;
		person.plsp = newsp;
		person.plstr = newstr;
		person.pldex = newdex;
		
		// The factors run from 10 to 114. Example: nimble 60 gives speed and evade 96 and
		// critical chance 3; physical 90 gives resist fire, cold and poison 11.
		person.plspeed = 90 + nimblefactor/10;
		person.plevade = 90 + nimblefactor/10;
		person.plchancecrit = 1 + nimblefactor/30;
		person.plresfire = 2 + physicalfactor/10;
		person.plrescold = 2 + physicalfactor/10;
		person.plrespoison = 2 + physicalfactor/10;
		person.plreselec = 2 + psychfactor/10;
		person.plresmagic = 2 + psychfactor/10;
		person.plresdrain = 2 + psychfactor/10;
		person.plressleep = 2 + psychfactor/10;
		person.plresstone = 2 + nimblefactor/10;
		person.plrescrit = 2 + nimblefactor/10;
		person.plresparal = 2 + nimblefactor/10;
		// Armor class and the bonus against undead come from gear, class and feat only.
		person.plundeadboost = 0;
		person.plAC_slice = 0;
		person.plAC_pierce = 0;
		person.plAC_bludg = 0;
		person.plgold = 0;
		
		// Each hero is a new outline object, so moving or overwriting slots later never changes
		// another slot's data. add_gold below reads theplayers[slot], so it must come after this
		// line.
		theplayers[slot] = person;
		player_initiated[slot] = true;
		
		// Every hero starts with 100 gold; DWARVISH ANCESTRY makes it 200 and NOBLE ORIGIN 400.
		add_gold(slot, 100);
		if(person.plchosenfeat == 2){
			//DWARVISH ANCESTRY: GOLD+
			add_gold(slot, 100);
		}
		else if(person.plchosenfeat == 4){
			//NOBLE ORIGIN: GOLD+++
			add_gold(slot, 300);
		}
		
		// The feat is used up with this hero. The next one gets a feat only by choosing one (or by
		// the default party setting it), never a leftover.
		feat_selected = 0;
	}
	
	/// <summary>
	/// Turns the six outlines into the game's party and players (class figures, gear, skills and
	/// spells, feat) and hands on to the prologue question. One + or - of a feat text is 1 STR/DEX,
	/// 10% HP/SP, 5 speed/evade/resistance, 2 critical chance, 3 proficiency or 1 piece of gear.
	/// </summary>
	void execute_journey_onward(){
		// Steps run in a fixed order per hero: class figures, default gear, weapon skill, class
		// skills, feat, STR floor, then best actions and the stats calculation. Gear must come
		// before the weapon skill lookup, class skills before PROTEGE, which raises only skills
		// already above 0, and the feat before set_min_str so a STR- feat can be undone.
		party.set_party_defaults();
		// Difficulty from SaveLoadScript, used here only for the experience needed for the next
		// level.
		int difficulty = DM.GetComponent<SaveLoadScript>().difficulty;
		SkillReferencer skill_ref = DM.GetComponent<SkillReferencer>();
		// STR needed for classes 0-4, the same limits display_classes uses to offer them.
		List<int> class_min_str = new List<int>(new int[]{13, 15, 10, 12, 9, 0, 0, 0, 0});
		// Gold from all six outlines, added to the party once after the loop.
		int totalgold = 0;
		
		for(int pc=0; pc<6; pc++){
			player_outline person = theplayers[pc];
			Playerclass pl = players[pc];
			
			// Fresh lists, twelve empty equipment slots, quick actions and auto tactics; the
			// randomised test figures it also sets are all overwritten below.
			pl.initiate_playerstuff();
			pl.playername = person.plname;
			pl.plclass = person.plclass;
			pl.plpic_index = person.picindex;
			pl.is_male = person.is_male;
			pl.pllevel = 1;
			pl.plclasslevel = 1;
			pl.pllevelups = 0;
			pl.plexp = 0;
			pl.plexpfornextlevel = pl.what_exp_needed_for_next_level(pl.pllevelups-1, difficulty);
			pl.plleveluppoints = pl.what_tp_gained_on_levelup();
			pl.playerfeats = new List<string>();
			// > 0 skips both -1 and the dummy entry 0, so only real feats are stored, by title.
			if(person.plchosenfeat > 0){
				pl.playerfeats.Add(feat_data[person.plchosenfeat].title);
			}
			// Keys exist for slots 0 to 5 only, set in initiate_default_fightpositions.
			pl.fightstartposition_relative_x = default_fightpos_x[pc];
			pl.fightstartposition_relative_y = default_fightpos_y[pc];
			
			pl.plhp = person.plhp;
			pl.plhpmax = person.plhp;
			pl.plbasehpmax = person.plhp;
			pl.plsp = person.plsp;
			pl.plspmax = person.plsp;
			pl.plbasespmax = person.plsp;
			pl.plbasespeed = person.plspeed;
			pl.plrealspeed = person.plspeed;
			pl.plbaseevade = person.plevade;
			pl.plrealevade = person.plevade;
			// To-hit starts at 100 for every hero; no class or feat step here changes it.
			pl.plbasetohit = 100;
			pl.plrealtohit = 100;
			pl.plbaseSTR = person.plstr;
			pl.plrealSTR = person.plstr;
			pl.plbaseDEX = person.pldex;
			pl.plrealDEX = person.pldex;
			pl.plbasereselec = person.plreselec;
			pl.plrealreselec = person.plreselec;
			pl.plbaseresfire = person.plresfire;
			pl.plrealresfire = person.plresfire;
			pl.plbaserescold = person.plrescold;
			pl.plrealrescold = person.plrescold;
			pl.plbaseresmagic = person.plresmagic;
			pl.plrealresmagic = person.plresmagic;
			pl.plbaserespoison = person.plrespoison;
			pl.plrealrespoison = person.plrespoison;
			pl.plbaseresdrain = person.plresdrain;
			pl.plrealresdrain = person.plresdrain;
			pl.plbaseresstone = person.plresstone;
			pl.plrealresstone = person.plresstone;
			pl.plbaserescrit = person.plrescrit;
			pl.plrealrescrit = person.plrescrit;
			pl.plbaseressleep = person.plressleep;
			pl.plrealressleep = person.plressleep;
			pl.plbaseresparal = person.plresparal;
			pl.plrealresparal = person.plresparal;
			pl.plchancecritbase = person.plchancecrit;
			pl.plchancecritreal = person.plchancecrit;
			pl.plbaseundead_boost = person.plundeadboost;
			pl.plrealundead_boost = person.plundeadboost;
			pl.plbaseAC_slice = person.plAC_slice;
			pl.plbaseAC_pierce = person.plAC_pierce;
			pl.plbaseAC_bludg = person.plAC_bludg;
			pl.plAC_slice = person.plAC_slice;
			pl.plAC_pierce = person.plAC_pierce;
			pl.plAC_bludg = person.plAC_bludg;
			// A new hero knows nothing yet; the lists keep their length.
			for(int i=0; i<pl.plskilllevels.Count; i++){
				pl.plskilllevels[i] = 0;
			}
			for(int i=0; i<pl.plspelllevels.Count; i++){
				pl.plspelllevels[i] = 0;
			}
			
			//class figures
			switch(pl.plclass){
			// Class 0: HP times 1.0 plus 10, e.g. 101 becomes 111. Class 1 below: HP times 1.1
			// with truncation, e.g. 92 gives 101.2 and so 101; SP times 0.5, e.g. 7 gives 3.
			case 0:
				change_hp(pc, 1.0f, 10);
				break;
			case 1:
				change_hp(pc, 1.1f, 0);
				change_hpregen(pc, 1.2f, 0);
				change_sp(pc, 0.5f, 0);
				break;
			case 2:
				change_respoison(pc, 5);
				change_speed(pc, 3);
				break;
			case 3:
				change_critchance(pc, 2);
				break;
			case 4:
				change_evade(pc, 5);
				change_critchance(pc, 2);
				break;
			case 5:
				change_evade(pc, 5);
				change_speed(pc, 3);
				change_ressleep(pc, 5);
				change_resparal(pc, 5);
				break;
			case 6:
				change_undead(pc, 10);
				change_spregen(pc, 1.1f, 0);
				break;
			case 7:
				change_resmagic(pc, 5);
				change_spregen(pc, 1.2f, 0);
				break;
			case 8:
				change_respoison(pc, 5);
				change_resstone(pc, 5);
				change_spregen(pc, 1.1f, 0);
				break;
			default:
				Debug.LogWarning("no class figures for playerclass: "+pl.plclass);
				break;
			}
			
			// Fills equipment slots by class; slot 3 is the weapon read just below.
			add_default_playerstuff(pc);
			
			// The weapon skill is the skill named like the class of the weapon in slot 3,
			// unarmed (1) without a weapon.
			int weaponskill = 1;
			// A slot counts as occupied only if its tracker string is "filled". IndexOf returns -1
			// for an item class with no skill of that name, and the < 1 test also turns index 0
			// into unarmed.
			if(pl.playerequipmenttracker[3].Equals("filled")){
				weaponskill = skill_ref.quick_skillnamelookup.IndexOf(pl.playerequipment[3].item_class);
				if(weaponskill < 1){
					Debug.LogError("no weapon skill for item class "+pl.playerequipment[3].item_class+", using unarmed");
					weaponskill = 1;
				}
			}
			
			//class skills and spells, as the class level-up hints advise
			switch(pl.plclass){
			case 0:
				increase_skill(pc, weaponskill, 8);
				increase_skill(pc, 13, 3); //determination
				increase_skill(pc, 27, 3); //shoulder bash
				increase_skill(pc, 20, 3); //harden up
				break;
			case 1:
				increase_skill(pc, weaponskill, 8);
				increase_skill(pc, 12, 5); //rage
				increase_skill(pc, 27, 3); //shoulder bash
				increase_skill(pc, 19, 2); //repulsion
				break;
			case 2:
				increase_skill(pc, weaponskill, 5);
				// the bow of the ranger goes to the party inventory
				int rangedskill = skill_ref.quick_skillnamelookup.IndexOf("ranged");
				// IndexOf gives -1 when no skill is named "ranged", so the raise is skipped then.
				if(rangedskill > 0){
					increase_skill(pc, rangedskill, 6);
				}
				increase_skill(pc, 13, 3); //determination
				increase_skill(pc, 20, 2); //harden up
				break;
			case 3:
				increase_skill(pc, weaponskill, 10);
				increase_skill(pc, 13, 3); //determination
				break;
			case 4:
				increase_skill(pc, weaponskill, 6);
				increase_skill(pc, 30, 6); //lock picking
				increase_skill(pc, 10, 4); //perception
				increase_skill(pc, 14, 3); //shadow shift
				increase_skill(pc, 24, 3); //evasion
				break;
			case 5:
				increase_skill(pc, weaponskill, 3);
				increase_skill(pc, 1, 6); //unarmed
				increase_skill(pc, 28, 3); //healing hands
				increase_skill(pc, 13, 3); //determination
				increase_spell(pc, 14, 4); //heal
				break;
			case 6:
				increase_skill(pc, weaponskill, 3);
				increase_skill(pc, 29, 3); //magic lore
				increase_spell(pc, 14, 6); //heal
				increase_spell(pc, 1, 4); //resist evil
				break;
			case 7:
				increase_skill(pc, weaponskill, 2);
				increase_skill(pc, 29, 8); //magic lore
				increase_skill(pc, 9, 3); //identify
				increase_spell(pc, 11, 6); //magic missile
				increase_spell(pc, 13, 3); //light
				increase_spell(pc, 7, 3); //armor boost
				break;
			case 8:
				increase_skill(pc, weaponskill, 3);
				increase_skill(pc, 29, 5); //magic lore
				increase_spell(pc, 12, 5); //lightning strike
				increase_spell(pc, 15, 3); //hotspot
				increase_spell(pc, 9, 3); //poison dart
				increase_spell(pc, 2, 2); //resist fire
				increase_spell(pc, 3, 2); //resist cold
				break;
			default:
				Debug.LogWarning("no starting skills for playerclass: "+pl.plclass);
				break;
			}
			
			//feat
			string shortname = game_data.shortnames_for_playerclasses[pl.plclass];
			switch(person.plchosenfeat){
			case 1: //ELVEN ANCESTRY
				change_dex(pc, 1);
				change_speed(pc, 5);
				change_evade(pc, 5);
				change_sp(pc, 1.1f, 1);
				change_hp(pc, 0.9f, 0);
				break;
			case 2: //DWARVISH ANCESTRY
				change_str(pc, 1);
				change_hp(pc, 1.2f, 0);
				change_reselec(pc, 5);
				change_resfire(pc, 5);
				change_rescold(pc, 5);
				change_respoison(pc, 5);
				change_resmagic(pc, 5);
				change_resstone(pc, 5);
				change_ressleep(pc, 5);
				change_resparal(pc, 5);
				change_speed(pc, -5);
				change_sp(pc, 0.9f, 0);
				// Items from feats go to the party inventory, not to the hero's equipment. The
				// DWARVISH gold was already added in accept_person_and_supplement_stats.
				party.partyinvitems.Add(item_creator.give_identified_item(new Lootclass(-1, "random", shortname, "good", "random", "random", "all", 25, 600)));
				int axeskill = skill_ref.quick_skillnamelookup.IndexOf("2h axe");
				if(axeskill > 0){
					increase_skill(pc, axeskill, 3);
				}
				break;
			case 3: //ORCISH ANCESTRY
				change_str(pc, 1);
				change_hp(pc, 1.1f, 0);
				change_reselec(pc, 10);
				change_resfire(pc, 10);
				change_rescold(pc, 10);
				change_respoison(pc, 10);
				change_resmagic(pc, 10);
				change_resstone(pc, 10);
				change_ressleep(pc, 10);
				change_resparal(pc, 10);
				change_sp(pc, 0.8f, 0);
				increase_skill(pc, 12, 3); //rage
				increase_skill(pc, 1, 3); //unarmed
				break;
			case 4: //NOBLE ORIGIN, gold given on acceptance
				party.partyinvitems.Add(item_creator.give_identified_item(new Lootclass(-1, "random", shortname, "good", "random", "random", "all", 25, 600)));
				party.partyinvitems.Add(item_creator.give_identified_item(new Lootclass(-1, "random", shortname, "good", "random", "random", "all", 25, 600)));
				break;
			case 5: //INHERITANCE: one special piece of armor
				party.partyinvitems.Add(item_creator.give_identified_item(new Lootclass(-1, "all armor", shortname, "good", "random", "nonblank", "all", 100, 1500)));
				break;
			case 6: //INHERITANCE: special ring or amulet
				party.partyinvitems.Add(item_creator.give_identified_item(new Lootclass(-1, "jewelry", "any", "good", "random", "nonblank", "all", 100, 1500)));
				break;
			case 7: //RIGHTEOUSNESS
				change_undead(pc, 10);
				if(pl.plclass == 5 || pl.plclass == 6){
					increase_skill(pc, 18, 3); //exorcise
				}
				break;
			case 8: //PHYSIQUE
				change_str(pc, 1);
				change_dex(pc, 1);
				change_hp(pc, 1.1f, 0);
				break;
			case 9: //INTELLECT
				change_sp(pc, 1.2f, 2);
				increase_skill(pc, 10, 3); //perception
				increase_skill(pc, 9, 3); //identify
				break;
			case 10: //TOUGHNESS
				change_resfire(pc, 10);
				change_rescold(pc, 10);
				change_reselec(pc, 10);
				break;
			case 11: //ANTINODE
				change_sp(pc, 0.7f, 0);
				change_resmagic(pc, 15);
				break;
			case 12: //SWIFTNESS
				change_speed(pc, 10);
				change_evade(pc, 5);
				break;
			case 13: //PROTEGE: every skill and spell the hero already has
				// Runs after the class skills and the weapon skill, so each of those known skills
				// gets +3, e.g. a class 0 hero's weapon skill goes from 8 to 11 and determination
				// from 3 to 6. Spells follow the same rule, so a class that learned none here gets
				// none.
				for(int i=0; i<pl.plskilllevels.Count; i++){
					if(pl.plskilllevels[i] > 0){
						increase_skill(pc, i, 3);
					}
				}
				for(int i=0; i<pl.plspelllevels.Count; i++){
					if(pl.plspelllevels[i] > 0){
						increase_spell(pc, i, 3);
					}
				}
				break;
			case 14: //BATTLEHARDY
				// Adds to the same weapon skill found from slot 3, so class 3 goes from 10 to 16.
				increase_skill(pc, weaponskill, 6);
				break;
			case 15: //SUREHANDED
				change_critchance(pc, 4);
				break;
			case 16: //MENACE
				increase_skill(pc, 12, 6); //rage
				break;
			case 17: //BLACK SHEEP
				increase_skill(pc, 14, 6); //shadow shift
				break;
			case 18: //IMMUNITY
				change_respoison(pc, 20);
				break;
			case 19: //BODYCONTROL
				change_ressleep(pc, 15);
				change_resparal(pc, 15);
				break;
			case 20: //DYNAMO: Gamedata.calculate_playerstats reads the feat name
				break;
			case 21: //NODEMASTER
				change_spregen(pc, 1.2f, 0);
				change_speed(pc, -5);
				change_evade(pc, -5);
				break;
			case 22: //TROLL ANCESTRY
				change_str(pc, 2);
				change_hp(pc, 1.2f, 0);
				change_hpregen(pc, 1.2f, 0);
				change_sp(pc, 0.8f, 0);
				change_speed(pc, -10);
				change_evade(pc, -10);
				break;
			case 23: //CARRIE
				increase_spell(pc, 19, 9); //ignite
				change_sp(pc, 1.2f, 2);
				change_speed(pc, -20);
				break;
			case 24: //NERD
				increase_skill(pc, 9, 12); //identify
				change_str(pc, -1);
				change_evade(pc, -5);
				break;
			default:
				// -1: no feat
				break;
			}
			// A feat must not take a hero below the STR the class was chosen with.
			if(pl.plclass < class_min_str.Count && class_min_str[pl.plclass] > 0){
				set_min_str(pc, class_min_str[pl.plclass]);
			}
			
			// Both calls read the finished gear, skills and figures, so they must come after the
			// class and feat steps.
			waction_ref.reset_atwillaction_to_best(pc);
			party.set_best_quickactions(pc);
			game_data.calculate_playerstats(pc);
			// Current HP and SP are set to the maxima left after calculate_playerstats,
			// overwriting the plhp and plsp values the change_ steps scaled.
			pl.plhp = pl.plhpmax;
			pl.plsp = pl.plspmax;
			
			totalgold = totalgold + person.plgold;
		}
		
		// Added after set_party_defaults; six heroes with 100 each, one of them NOBLE ORIGIN, give
		// 900.
		party.partygold = party.partygold + totalgold;
		party.resetalldailyskills();
		
		LoadingPopupPanel.SetActive(false);
		// The loading panel is hidden only once all six heroes are done.
		SceneMgr.GetComponent<SceneManagement>().ask_for_cinematic_choice();
	}

	/// <summary>
	/// Adds to the level and tells the party the skill was found, on every call; skillid must lie
	/// within plskilllevels.
	/// </summary>
	void increase_skill(int pc, int skillid, int howmuch){
		players[pc].plskilllevels[skillid] = players[pc].plskilllevels[skillid] + howmuch;
		party.record_new_skill_discovered(skillid);
	}
	void increase_spell(int pc, int spellid, int howmuch){
		players[pc].plspelllevels[spellid] = players[pc].plspelllevels[spellid] + howmuch;
		party.record_new_spell_discovered(spellid);
	}	
	/// <summary>
	/// Works on the outline in theplayers, not on the Playerclass; the total reaches the party in
	/// execute_journey_onward.
	/// </summary>
	void add_gold(int pc, int howmuch){
		theplayers[pc].plgold = theplayers[pc].plgold + howmuch;
	}
	void change_dex(int pc, int howmuch){
		players[pc].plbaseDEX = players[pc].plbaseDEX + howmuch;
		players[pc].plrealDEX = players[pc].plrealDEX + howmuch;
	}
	/// <summary>
	/// Only raises STR to the minimum; a value at or above it is left alone. Base and real values
	/// move together, as in every change_ helper.
	/// </summary>
	void set_min_str(int pc, int minimum){
		if(players[pc].plbaseSTR < minimum){
			players[pc].plbaseSTR = minimum;
			players[pc].plrealSTR = minimum;
		}
	}
	void change_str(int pc, int howmuch){
		players[pc].plbaseSTR = players[pc].plbaseSTR + howmuch;
		players[pc].plrealSTR = players[pc].plrealSTR + howmuch;
	}
	void change_critchance(int pc, int howmuch){
		players[pc].plchancecritbase = players[pc].plchancecritbase + howmuch;
		players[pc].plchancecritreal = players[pc].plchancecritreal + howmuch;
	}
	void change_speed(int pc, int howmuch){
		players[pc].plbasespeed = players[pc].plbasespeed + howmuch;
		players[pc].plrealspeed = players[pc].plrealspeed + howmuch;
	}
	void change_evade(int pc, int howmuch){
		players[pc].plbaseevade = players[pc].plbaseevade + howmuch;
		players[pc].plrealevade = players[pc].plrealevade + howmuch;		
	}
	/// <summary>
	/// Scales, then adds, casts to int (dropping the fraction) and floors at 0, e.g. 84 times 0.9
	/// is 75.6, giving 75. Current, maximum and base maximum change the same way, so they stay
	/// equal at creation.
	/// </summary>
	void change_hp(int pc, float multi, int howmuch){
		players[pc].plhp = Mathf.Max(0, (int)(players[pc].plhp*multi + howmuch) );
		players[pc].plhpmax = Mathf.Max(0, (int)(players[pc].plhpmax*multi + howmuch) );
		players[pc].plbasehpmax = Mathf.Max(0, (int)(players[pc].plbasehpmax*multi + howmuch) );
	}
	/// <summary>
	/// Same scale, truncate and floor rule as change_hp, on current and base regeneration.
	/// </summary>
	void change_hpregen(int pc, float multi, int howmuch){
		players[pc].plhpregen = Mathf.Max(0, (int)(players[pc].plhpregen*multi + howmuch) );	
		players[pc].plbasehpregen = Mathf.Max(0, (int)(players[pc].plbasehpregen*multi + howmuch) );					
	}
	void change_spregen(int pc, float multi, int howmuch){
		players[pc].plspregen = Mathf.Max(0, (int)(players[pc].plspregen*multi + howmuch) );	
		players[pc].plbasespregen = Mathf.Max(0, (int)(players[pc].plbasespregen*multi + howmuch) );					
	}
	/// <summary>
	/// Same rule as change_hp: INTELLECT (1.2, +2) turns 36 into 45.2 and so 45, and SP 0 with
	/// ELVEN ANCESTRY's +1 becomes 1.
	/// </summary>
	void change_sp(int pc, float multi, int howmuch){
		players[pc].plsp = Mathf.Max(0, (int)(players[pc].plsp*multi + howmuch) );
		players[pc].plspmax = Mathf.Max(0, (int)(players[pc].plspmax*multi + howmuch) );
		players[pc].plbasespmax = Mathf.Max(0, (int)(players[pc].plbasespmax*multi + howmuch) );					
	}
	void change_rescold(int pc, int howmuch){
		players[pc].plbaserescold = players[pc].plbaserescold + howmuch;
		players[pc].plrealrescold = players[pc].plrealrescold + howmuch;					
	}
	void change_resfire(int pc, int howmuch){
		players[pc].plbaseresfire = players[pc].plbaseresfire + howmuch;
		players[pc].plrealresfire = players[pc].plrealresfire + howmuch;					
	}
	void change_respoison(int pc, int howmuch){
		players[pc].plbaserespoison = players[pc].plbaserespoison + howmuch;
		players[pc].plrealrespoison = players[pc].plrealrespoison + howmuch;					
	}
	void change_reselec(int pc, int howmuch){
		players[pc].plbasereselec = players[pc].plbasereselec + howmuch;
		players[pc].plrealreselec = players[pc].plrealreselec + howmuch;					
	}
	void change_resstone(int pc, int howmuch){
		players[pc].plbaseresstone = players[pc].plbaseresstone + howmuch;
		players[pc].plrealresstone = players[pc].plrealresstone + howmuch;					
	}
	void change_ressleep(int pc, int howmuch){
		players[pc].plbaseressleep = players[pc].plbaseressleep + howmuch;
		players[pc].plrealressleep = players[pc].plrealressleep + howmuch;					
	}
	void change_resparal(int pc, int howmuch){
		players[pc].plbaseresparal = players[pc].plbaseresparal + howmuch;
		players[pc].plrealresparal = players[pc].plrealresparal + howmuch;					
	}
	void change_resmagic(int pc, int howmuch){
		players[pc].plbaseresmagic = players[pc].plbaseresmagic + howmuch;
		players[pc].plrealresmagic = players[pc].plrealresmagic + howmuch;					
	}
	void change_undead(int pc, int howmuch){
		players[pc].plbaseundead_boost = players[pc].plbaseundead_boost + howmuch;
		players[pc].plrealundead_boost = players[pc].plrealundead_boost + howmuch;					
	}
	
	/// <summary>
	/// Gear comes only from the class; each item is made through item_creator and its slot marked
	/// "filled" in the tracker so later code sees it taken. plweaponhands is set to 2 for classes
	/// 1, 3, 5, 6, 7 and 8 and left as it is for 0, 2 and 4.
	/// </summary>
	void add_default_playerstuff(int pc){
		switch(players[pc].plclass){
		
		case 0:
			players[pc].playerequipment[4] = item_creator.give_identified_item(new Lootclass(181, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[4] = "filled";
			players[pc].playerequipment[10] = item_creator.give_identified_item(new Lootclass(283, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[10] = "filled";
			players[pc].playerequipment[3] = item_creator.give_identified_item(new Lootclass(3, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[3] = "filled";
			break;
			
		case 1:
			players[pc].playerequipment[4] = item_creator.give_identified_item(new Lootclass(181, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[4] = "filled";
			players[pc].playerequipment[10] = item_creator.give_identified_item(new Lootclass(283, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[10] = "filled";
			players[pc].playerequipment[3] = item_creator.give_identified_item(new Lootclass(107, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[3] = "filled";
			players[pc].plweaponhands = 2;
			break;

		case 2:
			// Class 2 gets one of two weapons depending on STR above 12, read before any feat
			// changes STR.
			if(players[pc].plbaseSTR > 12){
				players[pc].playerequipment[3] = item_creator.give_identified_item(new Lootclass(3, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
				players[pc].playerequipmenttracker[3] = "filled";
			}
			else{
				players[pc].playerequipment[3] = item_creator.give_identified_item(new Lootclass(1, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
				players[pc].playerequipmenttracker[3] = "filled";
			}
			party.partyinvitems.Add(item_creator.give_identified_item(new Lootclass(123, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000)));
			players[pc].playerequipment[4] = item_creator.give_identified_item(new Lootclass(181, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[4] = "filled";
			players[pc].playerequipment[10] = item_creator.give_identified_item(new Lootclass(283, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[10] = "filled";
			break;
			
		case 3:
			players[pc].playerequipment[3] = item_creator.give_identified_item(new Lootclass(123, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[3] = "filled";
			players[pc].plweaponhands = 2;
			players[pc].playerequipment[4] = item_creator.give_identified_item(new Lootclass(181, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[4] = "filled";
			players[pc].playerequipment[10] = item_creator.give_identified_item(new Lootclass(286, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[10] = "filled";
			break;
			
		case 4:
			players[pc].playerequipment[3] = item_creator.give_identified_item(new Lootclass(1, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[3] = "filled";
			players[pc].playerequipment[10] = item_creator.give_identified_item(new Lootclass(283, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[10] = "filled";
			players[pc].playerequipment[4] = item_creator.give_identified_item(new Lootclass(181, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[4] = "filled";
			break;
			
		case 5:
			players[pc].playerequipment[4] = item_creator.give_identified_item(new Lootclass(180, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[4] = "filled";
			players[pc].playerequipment[3] = item_creator.give_identified_item(new Lootclass(60, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[3] = "filled";
			players[pc].plweaponhands = 2;
			break;
			
		case 6:
			players[pc].playerequipment[4] = item_creator.give_identified_item(new Lootclass(180, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[4] = "filled";
			players[pc].playerequipment[3] = item_creator.give_identified_item(new Lootclass(60, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[3] = "filled";
			players[pc].plweaponhands = 2;
			players[pc].playerequipment[10] = item_creator.give_identified_item(new Lootclass(291, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[10] = "filled";
			break;
			
		case 7:
			players[pc].playerequipment[4] = item_creator.give_identified_item(new Lootclass(180, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[4] = "filled";
			players[pc].playerequipment[3] = item_creator.give_identified_item(new Lootclass(60, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[3] = "filled";
			players[pc].plweaponhands = 2;
			players[pc].playerequipment[10] = item_creator.give_identified_item(new Lootclass(291, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[10] = "filled";
			break;
			
		case 8:
			players[pc].playerequipment[4] = item_creator.give_identified_item(new Lootclass(180, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[4] = "filled";
			players[pc].playerequipment[3] = item_creator.give_identified_item(new Lootclass(60, "random", "any", "<blank>", "<blank>", "<blank>", "all", 1, 20000));
			players[pc].playerequipmenttracker[3] = "filled";
			players[pc].plweaponhands = 2;
			break;
		default:
			Debug.LogWarning("can't assign equipment to unknown playerclass: "+players[pc].plclass);
			break;
		}
	}

	/// <summary>
	/// Clears popups and returns to the roll panel; stored heroes stay.
	/// </summary>
	public void create_another_character(){
		show_charcreation_start();
		Popup_Mgr.hide_all_panels();
	}

	/// <summary>
	/// Moves the slot's hero one place up. Only this slot filled moves it up; only the slot above
	/// filled moves that one down; both empty just redraws; both filled swap. Slot 0 has no up
	/// button, as display_partysortpanel hides it, so slot-1 stays in range. A moved outline is
	/// also left in its old index, but that index is flagged free and so ignored.
	/// </summary>
	public void partySortUpBtn_clicked(int slot){
		//displace players!
		bool TRUE = true;
		Music_mgr.play_UIbeep_sound();
		
		if(player_initiated[slot] == TRUE && !player_initiated[slot-1]){
			player_outline temphold = theplayers[slot];
			theplayers[slot-1] = temphold;
			player_initiated[slot] = false;
			player_initiated[slot-1] = true;
			display_partysortpanel();
		}
		else if(!player_initiated[slot] && player_initiated[slot-1] == TRUE){
			player_outline temphold = theplayers[slot-1];
			theplayers[slot] = temphold;
			player_initiated[slot-1] = false;
			player_initiated[slot] = true;
			display_partysortpanel();
		}
		else if(!player_initiated[slot] && !player_initiated[slot-1]){
			display_partysortpanel();
		}
		else{
			player_outline holdingspot = theplayers[slot];
			theplayers[slot] = theplayers[slot-1];
			theplayers[slot-1] = holdingspot;
			display_partysortpanel();
		}
	}
	/// <summary>
	/// Mirror of partySortUpBtn_clicked towards the next slot; slot 5 has no down button, so slot+1
	/// stays in range.
	/// </summary>
	public void partySortDownBtn_clicked(int slot){
		//displace players!
		bool TRUE = true;
		Music_mgr.play_UIbeep_sound();
		
		if(player_initiated[slot] == TRUE && !player_initiated[slot+1]){
			player_outline temphold = theplayers[slot];
			theplayers[slot+1] = temphold;
			player_initiated[slot] = false;
			player_initiated[slot+1] = true;
			display_partysortpanel();
		}
		else if(!player_initiated[slot] && player_initiated[slot+1] == TRUE){
			player_outline temphold = theplayers[slot+1];
			theplayers[slot] = temphold;
			player_initiated[slot+1] = false;
			player_initiated[slot] = true;
			display_partysortpanel();
		}
		else if(!player_initiated[slot] && !player_initiated[slot+1]){
			display_partysortpanel();
		}
		else{
			player_outline holdingspot = theplayers[slot];
			theplayers[slot] = theplayers[slot+1];
			theplayers[slot+1] = holdingspot;
			display_partysortpanel();
		}
	}
	/// <summary>
	/// Only clears the flag; the outline stays in the list until a new hero or clear_players
	/// replaces it, and the freed slot is the next one a new hero can take. A click on a free slot
	/// only logs an error.
	/// </summary>
	public void partySlotDeleteBtn_clicked(int slot){
		Music_mgr.play_UIbeep_sound();
		if(player_initiated[slot]){
			player_initiated[slot] = false;
			display_partysortpanel();
		}
		else{
			Debug.LogError("delete button "+slot+" clicked but no player_initiated logged there");
		}
	}

	//PICS
	public void ClassPic_Plus_clicked(){
		// The index stays in 0 to 5, the range of the random picks; each change resets the sex to
		// the one ImageReferencer gives for the new picture, dropping a manual choice.
		if(classpic_index_selected < 5){
			classpic_index_selected = classpic_index_selected +1;
			is_male = pic_ref.confirm_playerclass_male(class_Selected, classpic_index_selected);
			display_namingpanel();
		}
	}
	public void ClassPic_Minus_clicked(){
		if(classpic_index_selected > 0){
			classpic_index_selected = classpic_index_selected -1;
			is_male = pic_ref.confirm_playerclass_male(class_Selected, classpic_index_selected);
			display_namingpanel();
		}
	}
	
	/// <summary>
	/// Sets the sex alone; the picture index is not changed.
	/// </summary>
	public void Female_enable_click(){
		//enables females!
		is_male = false;
		display_namingpanel();
	}
	public void Female_disable_click(){
		//disables females!
		is_male = true;
		display_namingpanel();
	}
	
	/// <summary>
	/// Redraws the naming panel from the candidate fields. The female button shows while male and
	/// the other while female, and the plus and minus buttons hide at the ends of 0 to 5.
	/// feat_selected 0 shows the dummy entry's text.
	/// </summary>
	void display_namingpanel(){
		HeaderText.GetComponent<UnityEngine.UI.Text>().text = "Choose name and appearance.";
		CandidateNameTextField.GetComponent<UnityEngine.UI.InputField>().text = newname;
		CandidateClassText.GetComponent<UnityEngine.UI.Text>().text = name_ref.give_classname(class_Selected);
		CandidateImage.GetComponent<UnityEngine.UI.Image>().sprite = pic_ref.give_playerclass_pic(class_Selected, classpic_index_selected);
		
		FemaleEnableBtn.SetActive(is_male);
		FemaleDisableBtn.SetActive(!is_male);
		ClassPicMinusBtn.SetActive((classpic_index_selected > 0));
		ClassPicPlusBtn.SetActive((classpic_index_selected < 5));
		
		CandidateHPText.GetComponent<UnityEngine.UI.Text>().text = string.Empty+newhp;
		CandidateSPText.GetComponent<UnityEngine.UI.Text>().text = string.Empty+newsp;
		CandidateSTRText.GetComponent<UnityEngine.UI.Text>().text = string.Empty+newstr;
		CandidateDEXText.GetComponent<UnityEngine.UI.Text>().text = string.Empty+newdex;
		
		CandidateFeatDetailText.GetComponent<UnityEngine.UI.Text>().text = feat_data[feat_selected].specs;
		CandidateFeatHeaderText.GetComponent<UnityEngine.UI.Text>().text = feat_data[feat_selected].title;		
	}
	
	/// <summary>
	/// Free slots show "--FREE--" and no delete button; any free slot hides JourneyOnwardBtn and
	/// shows CreateAnotherBtn, so the journey is offered only with all six filled.
	/// </summary>
	void display_partysortpanel(){
		bool SPACEISOPEN = false;
		HeaderText.GetComponent<UnityEngine.UI.Text>().text = "CLICK ON A PIC TO SEE STATS";
		for(int a=0; a<6; a++){
			SlotUPBtns[a].SetActive(a > 0);
			SlotDownBtns[a].SetActive(a < 5);
			if(player_initiated[a]){
				MemberPics[a].SetActive(true);
				MemberPics[a].GetComponent<UnityEngine.UI.Image>().sprite = pic_ref.give_playerclass_pic(theplayers[a].plclass, theplayers[a].picindex);
				MemberNameTexts[a].GetComponent<UnityEngine.UI.Text>().text = string.Empty+theplayers[a].plname;
				SlotDeleteBtns[a].SetActive(true);
			}
			else{
				MemberPics[a].SetActive(false);
				MemberNameTexts[a].GetComponent<UnityEngine.UI.Text>().text = "--FREE--";
				SlotDeleteBtns[a].SetActive(false);
				SPACEISOPEN = true;
			}
		}
		
		JourneyOnwardBtn.SetActive(!SPACEISOPEN);
		CreateAnotherBtn.SetActive(SPACEISOPEN);
	}
	
	/// <summary>
	/// Back to the roll panel without storing anything; the candidate fields keep their values
	/// until the next roll.
	/// </summary>
	public void DismissAndRerollCharBtn_clicked(){
		Music_mgr.play_turnpage_sound();
		CharRollPanel.SetActive(true);
		CharNamingPanel.SetActive(false);
	}
	/// <summary>
	/// Does not reset safetycounter, so repeated rerolls share the count started in
	/// AcceptBtn_clicked.
	/// </summary>
	public void RerollNameBtn_clicked(){
		Music_mgr.play_turnpage_sound();
		roll_a_name_and_displaynamingpanel();
	}
	/// <summary>
	/// Draws a random name in upper case and redraws, recursing, while it matches a stored hero.
	/// With the counter starting at 1, the 99th duplicate in a row ends it with "dummy". A free
	/// name goes through name_changed, which sets the add button and the warning.
	/// </summary>
	void roll_a_name_and_displaynamingpanel(){
		//set name
		newname = name_ref.playerrandomnames[UnityEngine.Random.Range(0,name_ref.playerrandomnames.Count)].ToUpper();
		
		bool isfree = true;
		for(int a=0; a<6; a++){
			if( player_initiated[a] && theplayers[a].plname.Equals(newname) ){
				isfree = false;
			}
		}
		if(!isfree){
			safetycounter = safetycounter +1;
			if(safetycounter < 100){
				roll_a_name_and_displaynamingpanel();
			}
			else{
				// This path does not call name_changed, so AddToPartyBtn and the warning keep the
				// state of the last check.
				newname = "dummy";
				Debug.LogWarning("could not find a free name in 100 attempts.");
				display_namingpanel();
			}
		}
		else{
			display_namingpanel();
			name_changed();
		}
	}
	
	/// <summary>
	/// Forgets all six stored heroes, then opens the roll panel as for the first.
	/// </summary>
	public void reset_and_show_charcreation_start(){
		clear_players();
		AcceptBtn.SetActive(false);
		show_charcreation_start();
	}
	
	public void show_charcreation_start(){
		LoadingPopupPanel.SetActive(false);
		AcceptBtn.SetActive(false);
		// howmany counts stored heroes, so with two stored the header asks for the "third"; this
		// needs a free slot, as six would index past the six ordinals.
		List<string> ordinals = create_list("first","second","third","fourth","fifth","sixth");
		//count up activated players
		int howmany = 0;
		
		for(int a=0; a<6; a++){ if(player_initiated[a]){ howmany = howmany +1;} }
		HeaderText.GetComponent<UnityEngine.UI.Text>().text = "ROLL your "+ordinals[howmany]+" character";
		
		HPText.GetComponent<UnityEngine.UI.Text>().text = "---";
		SPText.GetComponent<UnityEngine.UI.Text>().text = "---";
		STRText.GetComponent<UnityEngine.UI.Text>().text = "---";
		DEXText.GetComponent<UnityEngine.UI.Text>().text = "---";
		
		CharGenClassPanel.SetActive(false);
		CharGenFeatPanel.SetActive(false);
		CharNamingPanel.SetActive(false);
		PartySortPanel.SetActive(false);
		
		CharRollPanel.SetActive(true);
		
		CancelWarningPanel.SetActive(false);
	}
	//feats
	void display_featbuttons(){
		// Marks each of the four rolled feats as open (button) or forbidden (red cross) for
		// class_Selected and clears all ticks; feats_classfit and feats_possible are rebuilt from
		// scratch each call.
		feats_possible = 0;
		feats_classfit = new List<bool>();
		
		string shortname = game_data.shortnames_for_playerclasses[class_Selected];
		for(int a=0; a<4; a++){
			if(feat_data[the_feats_selectable[a]].forbid_playerclasses.Contains(shortname)){
				FeatChoiceBtns[a].SetActive(false);
				FeatChoiceRedcrosses[a].SetActive(true);
				FeatChoiceTicks[a].SetActive(false);
				feats_classfit.Add(false);
			}
			else{
				feats_possible = feats_possible +1;
				feats_classfit.Add(true);
				FeatChoiceBtns[a].SetActive(true);
				FeatChoiceRedcrosses[a].SetActive(false);
				FeatChoiceTicks[a].SetActive(false);
			}
		}
	}

	/// <summary>
	/// feat_selected is set before the fit check. The four buttons are redrawn first, clearing a
	/// tick from an earlier choice, and then this slot gets the tick.
	/// </summary>
	public void feat_clicked(int slotindex){
		Music_mgr.play_UIbeep_sound();
		
		feat_selected = the_feats_selectable[slotindex];
		if(feats_classfit[slotindex]){
			display_featbuttons();
			AcceptBtn.SetActive(true);
			HeaderText.GetComponent<UnityEngine.UI.Text>().text = "Join the party if you wish now";
			FeatChoiceTicks[slotindex].SetActive(true);
			FeatChoiceBtns[slotindex].SetActive(false);
		}
		else{
			Debug.LogError("feat "+slotindex+" should not have been clickable, nota class fit!");
		}
	}
	
	/// <summary>
	/// A class click draws a new portrait and sex, and reruns display_featbuttons for this class.
	/// If none of the four feats fits, feat_selected becomes 0 and the hero can be accepted at
	/// once; otherwise AcceptBtn stays hidden until a fitting feat is clicked, so a feat picked for
	/// an earlier class is not carried over unchosen.
	/// </summary>
	public void ClassChoiceClicked(int classid){
		Music_mgr.play_UIbeep_sound();
		
		class_Selected = 0+classid;
		//must assign a pic here
		classpic_index_selected = UnityEngine.Random.Range(0, 6);
		is_male = pic_ref.confirm_playerclass_male(class_Selected, classpic_index_selected);
		
		display_classes();
		display_featbuttons();
		//are there any features you can select?
		if(feats_possible > 0){
			AcceptBtn.SetActive(false);
			HeaderText.GetComponent<UnityEngine.UI.Text>().text = "Now choose a character feature";
		}
		else{
			//no? just accept it all
			feat_selected = 0;
			HeaderText.GetComponent<UnityEngine.UI.Text>().text = "Join the party if you wish now";
			AcceptBtn.SetActive(true);
		}
	}
	
	/// <summary>
	/// Starts the name draw count at 1 for this candidate.
	/// </summary>
	public void AcceptBtn_clicked(){
		CharRollPanel.SetActive(false);
		CharNamingPanel.SetActive(true);
		safetycounter = 1;
		Music_mgr.play_turnpage_sound();
		roll_a_name_and_displaynamingpanel();
	}
	/// <summary>
	/// Storing the candidate also resets feat_selected to 0 for the next one.
	/// </summary>
	public void AddToPartyBtn_clicked(){
		Music_mgr.play_UIbeep_sound();
		//linked to naming panel, take this person and add them to the party
		accept_person_and_supplement_stats();
		
		PartySortPanel.SetActive(true);
		CharNamingPanel.SetActive(false);
		display_partysortpanel();
	}
	
	/// <summary>
	/// Rolls a new candidate. class_Selected goes back to -1 so no class is ticked, and the feats
	/// are redrawn, so a class and feat must be chosen again.
	/// </summary>
	public void rollBtn_clicked(){
		Music_mgr.play_turnpage_sound();
		AcceptBtn.SetActive(false);
		
		//class_selected represents button pressed; -1 means you didn't hit anything, don't count it
		class_Selected = -1;
		// ClassChoiceClicked draws the portrait again once a class is chosen.
		classpic_index_selected = UnityEngine.Random.Range(0, 6);
		
		HeaderText.GetComponent<UnityEngine.UI.Text>().text = "Now choose your class";
		// The first draw uses Range(10,115), 10 to 114; the redraws in the loop use Range(10,100),
		// 10 to 99. The loop repeats until the three add up to 140 to 180, e.g. 60, 55 and 45 give
		// 160 and are kept.
		physicalfactor = UnityEngine.Random.Range(10,115);
		psychfactor = UnityEngine.Random.Range(10,115);
		nimblefactor = UnityEngine.Random.Range(10,115);
		
		//keep rerolling until you "win"
		while(physicalfactor+psychfactor+nimblefactor < 140 || physicalfactor+psychfactor+nimblefactor > 180){
			physicalfactor = UnityEngine.Random.Range(10,100);
			psychfactor = UnityEngine.Random.Range(10,100);
			nimblefactor = UnityEngine.Random.Range(10,100);
		}
		
		// Integer division: physical 60 gives (70+60)/10 = 13 STR, nimble 45 gives 11 DEX; a
		// factor of 10 to 114 gives 8 to 18.
		newstr = (70+physicalfactor)/10;
		newdex = (70+nimblefactor)/10;
		
		// physicalfactor*6/10 is integer division, the nimble part is float: 60 and 45 give 55 +
		// 36 + 6.75 = 97.75, cut to 97 HP.
		newhp = (int)( 55 + (physicalfactor*6/10) + (nimblefactor*1.5f/10f));
		// Psych 20 or less gives 2 to 5 SP; above 20 SP is 15 plus 0 to 9 plus 0.4 per point over
		// 20, e.g. psych 55 gives 15 + 14 + 0 to 9, so 29 to 38.
		newsp = 2+UnityEngine.Random.Range(0,4);
		if(psychfactor > 20){
			newsp = (int)( 15 + UnityEngine.Random.Range(0,10) + (psychfactor-20)*0.4f);
		}
		
		HPText.GetComponent<UnityEngine.UI.Text>().text = string.Empty+newhp;
		SPText.GetComponent<UnityEngine.UI.Text>().text = string.Empty+newsp;
		STRText.GetComponent<UnityEngine.UI.Text>().text = string.Empty+newstr;
		DEXText.GetComponent<UnityEngine.UI.Text>().text = string.Empty+newdex;

		//display your class options:
		CharGenClassPanel.SetActive(true);
		display_classes();
		
		//roll for some feats
		the_feats_selectable = new List<int>();
		while(the_feats_selectable.Count<4){
			// Weighted draw: the roll is 1 to totalfeatchances-1, and chances are subtracted entry
			// by entry until one has a chance not below what is left. With the table of
			// initiate_feats, roll 150 passes the dummy (0) and ELVEN (80, leaving 70) and stops
			// at DWARVISH (125). The dummy, chance 0, is passed by any roll of 1 or more.
			int randomroll = UnityEngine.Random.Range(1,totalfeatchances);
			int index = 0;
			while(feat_data[index].chance < randomroll){
				randomroll = randomroll - feat_data[index].chance;
				index = index +1;
				if(index > (feat_data.Count-1)){
					randomroll = UnityEngine.Random.Range(0,totalfeatchances);
					index = 0;
				}
			}
			// A feat already drawn is not added, so the loop runs until four different indices are
			// in the list.
			bool isfree = true;
			
			if(the_feats_selectable.Count > 0){
				for(int a=0; a<the_feats_selectable.Count; a++){
					if(the_feats_selectable[a] == index){
						isfree = false;
					}
				}
			}
			
			if(isfree){
				the_feats_selectable.Add(index);
			}
		}

		CharGenFeatPanel.SetActive(true);

		// All four start behind red crosses until a class click lets display_featbuttons decide.
		for(int a=0; a<the_feats_selectable.Count; a++){
			FeatChoiceBtns[a].SetActive(false);
			FeatChoiceRedcrosses[a].SetActive(true);
			FeatChoiceTicks[a].SetActive(false);
			FeatHeaderTexts[a].GetComponent<UnityEngine.UI.Text>().text = feat_data[the_feats_selectable[a]].title;
			FeatDetailTexts[a].GetComponent<UnityEngine.UI.Text>().text = feat_data[the_feats_selectable[a]].specs;
		}
	}
	
	/// <summary>
	/// Offers classes by the rolled figures: classes 0 to 4 need STR and DEX above fixed values,
	/// classes 5 to 8 SP above 20, 24, 30 and 28. Example: STR 13 and DEX 11 allow class 0 only
	/// among the first five, as class 2 needs DEX above 11; SP 29 allows 5, 6 and 8 but not 7.
	/// </summary>
	void display_classes(){
		for(int a=0; a<9; a++){
			ClassChoiceTicks[a].SetActive(false);
		}
		if(newstr>12 && newdex>9){
			ClassChoiceBtns[0].SetActive(true);
			ClassChoiceRedcrosses[0].SetActive(false);
		}
		else{
			ClassChoiceBtns[0].SetActive(false);
			ClassChoiceRedcrosses[0].SetActive(true);
		}
		if(newstr>14 && newdex>7){
			ClassChoiceBtns[1].SetActive(true);
			ClassChoiceRedcrosses[1].SetActive(false);
		}
		else{
			ClassChoiceBtns[1].SetActive(false);
			ClassChoiceRedcrosses[1].SetActive(true);
		}
		if(newstr>9 && newdex>11){
			ClassChoiceBtns[2].SetActive(true);
			ClassChoiceRedcrosses[2].SetActive(false);
		}
		else{
			ClassChoiceBtns[2].SetActive(false);
			ClassChoiceRedcrosses[2].SetActive(true);
		}
		if(newstr>11 && newdex>12){
			ClassChoiceBtns[3].SetActive(true);
			ClassChoiceRedcrosses[3].SetActive(false);
		}
		else{
			ClassChoiceBtns[3].SetActive(false);
			ClassChoiceRedcrosses[3].SetActive(true);
		}
		if(newstr>8 && newdex>13){
			ClassChoiceBtns[4].SetActive(true);
			ClassChoiceRedcrosses[4].SetActive(false);
		}
		else{
			ClassChoiceBtns[4].SetActive(false);
			ClassChoiceRedcrosses[4].SetActive(true);
		}
		if(newsp>20){		
			ClassChoiceBtns[5].SetActive(true);
			ClassChoiceRedcrosses[5].SetActive(false);
		}
		else{
			ClassChoiceBtns[5].SetActive(false);
			ClassChoiceRedcrosses[5].SetActive(true);
		}
		if(newsp>24){
			ClassChoiceBtns[6].SetActive(true);
			ClassChoiceRedcrosses[6].SetActive(false);
		}
		else{
			ClassChoiceBtns[6].SetActive(false);
			ClassChoiceRedcrosses[6].SetActive(true);
		}
		if(newsp>30){		
			ClassChoiceBtns[7].SetActive(true);
			ClassChoiceRedcrosses[7].SetActive(false);
		}
		else{
			ClassChoiceBtns[7].SetActive(false);
			ClassChoiceRedcrosses[7].SetActive(true);
		}		
		if(newsp>28){
			ClassChoiceBtns[8].SetActive(true);
			ClassChoiceRedcrosses[8].SetActive(false);
		}
		else{
			ClassChoiceBtns[8].SetActive(false);
			ClassChoiceRedcrosses[8].SetActive(true);
		}
		// The chosen class gets a tick instead of its button; after a roll class_Selected is -1
		// and nothing is ticked.
		if(class_Selected > -1){
			ClassChoiceTicks[class_Selected].SetActive(true);
			ClassChoiceBtns[class_Selected].SetActive(false);
		}
	}
	void initiate_feats(){
		// The list index is the feat id, so the order here must match the cases in
		// execute_journey_onward, accept_person_and_supplement_stats and
		// create_default_party_and_continue. The chances here add up to 1250.
		feat_data = new List<feat_specs>();
		// Entry 0 has chance 0 and stands for no feat; its forbid list holds nine short names.
		feat_data.Add(new feat_specs(0, "dummy", "no effect\nwhatsoever", create_list("fi","ba","ra","ar","ro","mo","cl","ma","dr")));
		feat_data.Add(new feat_specs(80, "ELVEN ANCESTRY", "DEX+, SPEED+\nEVA+, SP+, HP-", create_list("ba")));
		feat_data.Add(new feat_specs(125, "DWARVISH ANCESTRY", "STR+, HP++, RES+, SPEED-\nSP-, GOLD+, GEAR+, SKILL", create_list("ar","ro","ma")));
		feat_data.Add(new feat_specs(55, "ORCISH ANCESTRY", "STR+, HP+, RES++\nSP--, SKILLS", create_list("ar","ro","ma","cl")));
		feat_data.Add(new feat_specs(120, "NOBLE ORIGIN", "GOLD+++\nGEAR++", create_list("ba","ro","mo","dr")));
		feat_data.Add(new feat_specs(30, "INHERITANCE", "ONE SPECIAL\nPIECE OF ARMOR", create_list()));
		feat_data.Add(new feat_specs(30, "INHERITANCE", "SPECIAL RING\nOR AMULET", create_list()));
		feat_data.Add(new feat_specs(20, "RIGHTEOUSNESS", "BONUS VS. UNDEAD\n+EXORCISE SKILL FOR CLERIC/MONK", create_list("ba", "ro")));
		feat_data.Add(new feat_specs(140, "PHYSIQUE", "STR+, DEX+\nHP+", create_list("cl","ma")));
		feat_data.Add(new feat_specs(60, "INTELLECT", "SP++, PERCEPTION+\nIDENTIFY+", create_list("ba","fi")));
		feat_data.Add(new feat_specs(115, "TOUGHNESS", "RESIST\nFIRE, COLD, ELEC ++", create_list("cl","ma")));
		feat_data.Add(new feat_specs(40, "ANTINODE", "SP ---\nRESIST MAGIC +++", create_list("cl","ma","dr")));
		feat_data.Add(new feat_specs(30, "SWIFTNESS", "SPEED++\nEVADE+", create_list()));
		feat_data.Add(new feat_specs(45, "PROTEGE", "SKILLS+\nSPELLS+", create_list()));
		feat_data.Add(new feat_specs(65, "BATTLEHARDY", "WEAPON\nPROFICIENCY ++", create_list()));
		feat_data.Add(new feat_specs(45, "SUREHANDED", "CRITICAL HIT\nCHANCE ++", create_list("ba","cl","ma","dr")));
		feat_data.Add(new feat_specs(75, "MENACE", "RAGE\nSKILL ++", create_list("ra","ar","ro","mo","cl","ma","dr")));
		feat_data.Add(new feat_specs(30, "BLACK SHEEP", "SHADOW SHIFT\nSKILL ++", create_list("fi","ba","ra","ar","mo","cl","ma","dr")));
		feat_data.Add(new feat_specs(45, "IMMUNITY", "RESIST\nPOISON ++++", create_list()));
		feat_data.Add(new feat_specs(35, "BODYCONTROL", "RESIST SLEEP +++\nRESIST PARALYSIS +++", create_list()));
		feat_data.Add(new feat_specs(10, "DYNAMO", "DEALS\nLIGHTNING DAMAGE", create_list()));
		feat_data.Add(new feat_specs(10, "NODEMASTER", "SP REGENERATION++\nSPEED-, EVADE-", create_list("fi","ba","ra","ar","ro")));
		feat_data.Add(new feat_specs(10, "TROLL ANCESTRY", "STR++, HP/REGEN++\nSP--, SPEED--, EVADE--", create_list("ra","ar","ro","mo","cl","ma")));
		feat_data.Add(new feat_specs(5, "CARRIE", "IGNITE SPELL+++\nSP++, SPEED----", create_list("fi","ba","ra","ar","ro","mo","cl")));
		feat_data.Add(new feat_specs(30, "NERD", "IDENTIFY SKILL++++\nSTR-, EVADE-", create_list("fi","ba")));
		
		// Recounted from the table, since the feat draw uses it as its range.
		totalfeatchances = 0;
		for(int a=0; a<feat_data.Count; a++){
			totalfeatchances = totalfeatchances + feat_data[a].chance;
		}
	}

	/// <summary>
	/// Relative start coordinates per slot: slot 0 at (1,0), slots 1 and 2 at x 0, slots 3 to 5 at
	/// x -1, spread on y.
	/// </summary>
	void initiate_default_fightpositions(){
		default_fightpos_x[0] = 1;
		default_fightpos_y[0] = 0;
		default_fightpos_x[1] = 0;
		default_fightpos_y[1] = 1;
		default_fightpos_x[2] = 0;
		default_fightpos_y[2] = -1;
		default_fightpos_x[3] = -1;
		default_fightpos_y[3] = 2;
		default_fightpos_x[4] = -1;
		default_fightpos_y[4] = 0;
		default_fightpos_x[5] = -1;
		default_fightpos_y[5] = -2;
	}

	void choose_button_sizes(){
		
		// Sprites come from ImageReferencer, so pic_ref must be linked first, as initiate_my_stuff
		// does.
		for(int a=0; a<to_be_sized_medium_buttons.Count; a++){
			to_be_sized_medium_buttons[a].GetComponent<Image>().sprite = pic_ref.sized_medium_button();
		}
		for(int b=0; b<to_be_sized_big_buttons.Count; b++){
			to_be_sized_big_buttons[b].GetComponent<Image>().sprite = pic_ref.sized_big_button();
		}
	}
	//public
	public void initiate_my_stuff(){
		//link to other scripts
		game_data = DM.GetComponent<Gamedata>();
		// Links come first because the later steps use them; choose_button_sizes reads pic_ref.
		name_ref = DM.GetComponent<NameReferencer>();
		pic_ref = DM.GetComponent<ImageReferencer>();
		item_creator = DM.GetComponent<ItemCreator>();
		party = DM.GetComponent<Gamedata>().party_data;
		players = DM.GetComponent<Gamedata>().player_data;
		waction_ref = DM.GetComponent<WeaponactionsReferencer>();
		Music_mgr = SceneMgr.GetComponent<MusicMgr>();
		Popup_Mgr = SceneMgr.GetComponent<PopupManager>();
		
		flip_all_setactives(true);
		flip_all_setactives(false);
		choose_button_sizes();
		initiate_feats();
		initiate_default_fightpositions();
	}
	
	//PRIVATE
	List<string> create_list(params string[] stringlist){
		// Copies the arguments into a new list; no arguments give an empty list, which forbids no
		// class.
		List<string> new_list = new List<string>();
		foreach(string nextstring in stringlist){
			new_list.Add(nextstring);
		}
		return new_list;
	}
	/// <summary>
	/// Needs the six entries Start made; each slot gets a fresh blank outline and is flagged free.
	/// </summary>
	void clear_players(){
		for(int a=0; a<6; a++){
			player_initiated[a] = false;
			theplayers[a] = new player_outline();
		}
	}
	void Start(){
		// Rebuilds both lists with six entries each, replacing any values set in the inspector, so
		// slot indices 0 to 5 are valid after Start.
		player_initiated = new List<bool>();
		theplayers = new List<player_outline>();
		for(int a=0; a<6; a++){
			player_initiated.Add(false);
			theplayers.Add(new player_outline());
		}
	}
	void Update(){
		// The flag is cleared before the action runs, so the action runs once even if it throws.
		if(going_through_timed_sequence && Time.time > sequencetrigger){
			going_through_timed_sequence = false;
			if(sequence_instructions.Equals("journeyonward")){
				execute_journey_onward();
			}
		}
	}
}
