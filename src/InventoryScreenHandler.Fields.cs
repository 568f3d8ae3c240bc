using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SpriteTile;		//for the "Int2" data type

// The piece of InventoryScreenHandler that declares its fields (the scene-set UI objects, the references
// initiate_my_stuff fills, the screen state) and the small helpers of the item narrative, the spell/skill
// group choice and the quickaction choice list.
public partial class InventoryScreenHandler : ManagersThatResizeStuff {

	// BUGFIX helpers

	public List<GameObject> to_be_sized_medium_buttons = new List<GameObject>();
	public List<GameObject> to_be_sized_big_buttons = new List<GameObject>();

	//--- general ---

	public GameObject DM;
	public GameObject SceneMgr;
	[HideInInspector] public Gamedata game_data;
	[HideInInspector] public ItemReferencer item_ref;
	[HideInInspector] public PopupManager Popup_Mgr;
	[HideInInspector] public ItemCreator item_creator;			// NPCScreenHandler uses it for guild items
	[HideInInspector] public InsigniaCreator insignia_creator;	// NPCScreenHandler uses it for guild insignias
	[HideInInspector] public ImageReferencer pic_ref;
	[HideInInspector] public NameReferencer name_ref;
	[HideInInspector] public NPCReferencer NPC_ref;
	[HideInInspector] public MapData map_ref;
	[HideInInspector] public SkillReferencer skill_ref;
	[HideInInspector] public SpellReferencer spell_ref;
	[HideInInspector] public WeaponactionsReferencer waction_ref;
	[HideInInspector] public MusicMgr Music_mgr;
	[HideInInspector] public WikiManager Wiki_mgr;
	[HideInInspector] public Partyclass party;
	[HideInInspector] public List<Playerclass> players;

	//--- screen state ---

	[HideInInspector] public int pl;								// hero shown (0..5)
	[HideInInspector] public string displaymode = "stats";			// stats, abilities, shop, loot
	[HideInInspector] public string subdisplaymode_stats = "char";	// char, attack, resist
	[HideInInspector] public string subdisplaymode_abilities = "skills";	// skills, spells, weapon
	[HideInInspector] public string shop_or_loot_mode = "none";	// shop, loot, none
	public bool am_I_in_fight;										// SceneManagement sets it: no equipment changes in a fight
	[HideInInspector] public int activeitemID = -1;				// equipment slot or index into inventory/stash
	[HideInInspector] public int shop_activeitemID = -1;			// index into shopitems
	[HideInInspector] public int loot_activeitemID = -1;			// index into lootitems
	[HideInInspector] public int activespellorskill_ID = -1;
	[HideInInspector] public int seeclass_itemID;					// item type whose ClassAllowed popup is shown
	[HideInInspector] public bool does_id_btn_relate_to_equipment;
	[HideInInspector] public int inv_firstshowing = 1;				// pages of 16, counted from 1
	[HideInInspector] public int stash_firstshowing = 1;
	[HideInInspector] public int shop_firstshowing = 1;			// pages of 8
	[HideInInspector] public int loot_firstshowing = 1;			// pages of 12
	[HideInInspector] public Dictionary<string,int> itemslot_for_itemclass = new Dictionary<string,int>();
	[HideInInspector] public List<string> leveluphelptexts = new List<string>();	// by player class
	private List<highlight_trackerclass> highlights_active = new List<highlight_trackerclass>();
	[HideInInspector] public bool fontsizes_set;
	private int itemnarrative_fontsize;
	private int itemnarrative_fontsize_big;

	// abilities view
	[HideInInspector] public int current_skillgroup;				// index into skill_ref.skillgroupnames
	[HideInInspector] public int current_spellgroup;				// spell group id of spell_ref
	[HideInInspector] public List<int> skillsinthisgroupandtheirID = new List<int>();
	[HideInInspector] public List<int> spellsinthisgroupandtheirID = new List<int>();
	[HideInInspector] public int raisespelleffect;
	[HideInInspector] public int currenttrainer;
	private List<npctrainerdata> trainerdata = new List<npctrainerdata>();

	// shop
	[HideInInspector] public NPCclass.shopstats shop;
	[HideInInspector] public string shopprefix = "";				// key of this shop's stock in party.shopitems
	[HideInInspector] public List<Itemclass> shopitems = new List<Itemclass>();
	[HideInInspector] public string SpecialsChoiceSelected = "none";

	// loot, handed over by FightSceneManagement and WorldInput
	public List<Itemclass> lootitems = new List<Itemclass>();
	public int lootgoldgain;
	public List<Int2> loot_spellbooks = new List<Int2>();			// x = spell id, y = spellbook type
	[HideInInspector] public int spellbookshown_index;

	// quickaction choice (pre-fight)
	[HideInInspector] public int QApl;								// hero whose quickactions are edited
	[HideInInspector] public List<string> QAChoice_type = new List<string>();	// spell, cooldown, daily
	[HideInInspector] public List<int> QAChoice_id = new List<int>();			// spell or skill id
	[HideInInspector] public List<int> QAChoice_prof = new List<int>();		// greatest first
	[HideInInspector] public int QAChoice_displaystart;			// first choice shown
	[HideInInspector] public int QAChoice_selected = -1;			// index into the QAChoice lists, -1 = none

	// timed action for Update
	[HideInInspector] public bool waiting_on_timer;
	[HideInInspector] public float waiting_timertrigger;
	[HideInInspector] public string waiting_for_what = "";

	//--- UI ---

	// heroes
	public List<GameObject> playerpics = new List<GameObject>();			// 6
	public List<GameObject> playeroverlaypics = new List<GameObject>();	// 6

	// mode selection
	public GameObject InvModeSelectPanel;
	public GameObject StatsBtn;
	public GameObject AbilitiesBtn;
	public GameObject ShopBtn;
	public GameObject LootBtn;
	public GameObject AbilitiesModeSelectPanel;
	public GameObject SkillsBtn;
	public GameObject WeaponBtn;
	public GameObject SpellsBtn;
	public GameObject InvStatsModePanel;
	public GameObject StatsModeSelectPanel;
	public GameObject CharBtn;
	public GameObject AttackBtn;
	public GameObject ResistancesBtn;

	// inventory / stash
	public GameObject InventorySelectPanel;
	public GameObject InvViewBtn;
	public GameObject StashViewBtn;
	public GameObject InventorySortPanel;
	public GameObject InventoryChangePanel;
	public GameObject PartyItemsPlusBtn;
	public GameObject PartyItemsMinusBtn;
	public GameObject PartyItemsText;
	public GameObject InventoryBigContentPanel;							// SceneManagement stages it at boot: 16 children with Image
	public List<GameObject> invstash_slot_pics = new List<GameObject>();	// 16
	public List<GameObject> invstash_frame_pics = new List<GameObject>();	// 16

	// item buttons and narrative
	public GameObject ItemButtonPanel;
	public GameObject EquipBtn;
	public GameObject RemoveBtn;
	public GameObject ToStashBtn;
	public GameObject ToInvBtn;
	public GameObject SeeClassBtn;
	public GameObject CompareBtn;
	public GameObject IdentifyBtn;
	public GameObject ItemPossibleText;
	public GameObject ItemNarrativePanel;
	public GameObject ItemNarrativeText;		// Text in ItemNarrativePanel

	// equipment
	public GameObject EquipmentPanel;
	public List<GameObject> equipmentslot_pics = new List<GameObject>();		// 12
	public List<GameObject> equipmentslot_blankpics = new List<GameObject>();	// 12
	public List<GameObject> equipmentslot_frames = new List<GameObject>();		// 12

	// character stats
	public GameObject CharDetailsPanel;
	public GameObject Char_classtext;
	public GameObject Char_hptext;
	public GameObject Char_sptext;
	public GameObject Char_strtext;
	public GameObject Char_dextext;
	public GameObject Char_speedtext;
	public GameObject Char_evadetext;
	public GameObject Char_ACslicetext;
	public GameObject Char_ACpiercetext;
	public GameObject Char_ACforcetext;
	public GameObject Char_goldtext;
	public GameObject FeatText;
	public GameObject LevelUpBtn;

	// attack stats
	public GameObject AttackDetailsPanel;
	public GameObject AccuracyText;
	public GameObject AttacktimeText;
	public GameObject CriticalText;
	public GameObject SliceText;
	public GameObject PierceText;
	public GameObject ForceText;
	public GameObject FireText;
	public GameObject ColdText;
	public GameObject ElecText;
	public GameObject PoisonText;
	public GameObject MagicText;
	public GameObject DrainText;
	public GameObject StoneText;
	public GameObject ParalyseText;
	public GameObject StunText;
	public GameObject BleedText;
	public GameObject UndeadText;
	public GameObject LifeStealText;
	public GameObject BonusHPText;
	public GameObject BonusSPText;
	public GameObject BonusSpeedText;

	// resistances
	public GameObject ResistDetailsPanel;
	public GameObject ResElecText;
	public GameObject ResFireText;
	public GameObject ResColdText;
	public GameObject ResPoisonText;
	public GameObject ResMagicText;
	public GameObject ResDrainText;
	public GameObject ResStoneText;
	public GameObject ResCritText;
	public GameObject ResSleepText;
	public GameObject ResParaText;

	// level up
	public GameObject LevelUpPanel;
	public GameObject LevelUpHeaderText;
	public GameObject LevelUpLevelText;
	public GameObject LevelUpClasslevelText;
	public GameObject LevelUpHPText;
	public GameObject LevelUpSPText;
	public GameObject LevelUpTPText;
	public GameObject LevelUpExtraImage;
	public GameObject LevelUpExtraText;
	public GameObject LevelUpHelpText;

	// talent points
	public GameObject TalentpointPanel;
	public GameObject TPOwnerImage;
	public GameObject TPOwnerText;
	public GameObject RaiseSTRBtn;
	public GameObject RaiseSTRText;
	public GameObject RaiseDEXBtn;
	public GameObject RaiseDEXText;

	// spells and skills
	public GameObject SpellGroupSelectPanel;
	public List<GameObject> SpellGroupBtns = new List<GameObject>();	// Image; one per spell group (11)
	public GameObject SpellGroupNameText;
	public GameObject SkillGroupSelectPanel;
	public List<GameObject> SkillGroupBtns = new List<GameObject>();	// Image; one per skill group
	public GameObject SkillGroupNameText;
	public GameObject SpellsSkillsPanel;
	public List<GameObject> SpellSkillslot_image = new List<GameObject>();	// 8
	public List<GameObject> SpellSkillslot_text = new List<GameObject>();	// 8

	public GameObject SpellNarrativePanel;
	public GameObject SpellNarrativeImage;
	public GameObject SpellNarrativeNameText;
	public GameObject SpellNarrativeBodyText;
	public GameObject SpellNarrativeCostText;
	public GameObject SpellBookNameLabel;		// carries TextFade
	public GameObject RaiseSpellInfoPanel;
	public GameObject RaiseSpellImage;
	public GameObject RaiseSpellText;
	public GameObject RaiseSpellBtn;
	public GameObject RaiseSpellCurrentText;
	public GameObject RaiseSpellCurrentLabel;
	public List<GameObject> SpellBooks = new List<GameObject>();		// 9

	public GameObject SkillNarrativePanel;
	public GameObject SkillNarrativeImage;
	public GameObject SkillNarrativeNameText;
	public GameObject SkillNarrativeBodyText;
	public GameObject SkillNarrativeChargingText;
	public GameObject RaiseSkillInfoPanel;
	public GameObject RaiseSkillImage;
	public GameObject RaiseSkillLabel;
	public GameObject RaiseSkillCurrentText;
	public GameObject RaiseSkillCurrentLabel;
	public GameObject SkillTrainerLabel;
	public GameObject TrainerImage;
	public GameObject TrainerText;
	public GameObject TrainerPlusBtn;
	public GameObject TrainerMinusBtn;

	// weapon
	public GameObject WeaponDetailPanel;
	public GameObject WeaponImage;
	public GameObject WeaponText;
	public GameObject WeaponSkillTypeText;
	public GameObject WeaponSkillText;
	public GameObject WeaponActionOutlookText;
	public GameObject WeaponActionChoicePanel;
	public List<GameObject> WeaponActionPanels = new List<GameObject>();			// 8
	public List<GameObject> WeaponActionNames = new List<GameObject>();			// 8
	public List<GameObject> WeaponActionTexts = new List<GameObject>();			// 8
	public List<GameObject> WeaponActionTickedImages = new List<GameObject>();		// 8
	public List<GameObject> WeaponActionRedcrossImages = new List<GameObject>();	// 8
	public List<GameObject> WeaponActionChoiceBtns = new List<GameObject>();		// 8

	// comparison
	public GameObject ComparisonPanel;
	public GameObject CompareLeftHeader;
	public GameObject CompareLeftitemImage;
	public GameObject CompareLeftitemText;
	public GameObject CompareRightitemImage;
	public GameObject CompareRightitemText;
	public List<GameObject> CompareResultPanels = new List<GameObject>();	// 10
	public List<GameObject> CompareLeftTexts = new List<GameObject>();		// 10
	public List<GameObject> CompareRightTexts = new List<GameObject>();		// 10
	public List<GameObject> CompareLeftPlusses = new List<GameObject>();	// 10
	public List<GameObject> CompareRightPlusses = new List<GameObject>();	// 10
	public List<GameObject> CompareEquals = new List<GameObject>();			// 10

	// shop
	public GameObject ShopHeaderPanel;
	public GameObject ShopOwnerImage;
	public GameObject ShopOwnerText;
	public GameObject ShopGoldText;
	public GameObject ShopItemImage;
	public GameObject ShopPriceText;
	public GameObject ShopIdentifyPriceText;
	public GameObject ShopIdentifyCannotText;
	public GameObject ShopItemPossibleText;
	public GameObject ShopSeeClassBtn;
	public GameObject BuyBtn;
	public GameObject SellBtn;
	public GameObject CompareShopBtn;
	public GameObject ShopContentPanel;
	public List<GameObject> shopslot_pics = new List<GameObject>();		// 8
	public List<GameObject> shopslot_frames = new List<GameObject>();		// 8
	public GameObject ShopSortPanel;
	public GameObject ShopChangePanel;
	public GameObject ShopItemsPlusBtn;
	public GameObject ShopItemsMinusBtn;
	public GameObject ShopItemspageText;
	public GameObject Particles_gold_fromparty_to_shop;	// ParticleSystem
	public GameObject Particles_gold_fromshop_to_party;	// ParticleSystem
	public GameObject Particles_gold_shopspecial;			// ParticleSystem

	// shop specials
	public GameObject ShopSpecialsPanel;
	public GameObject SpecialShopOwnerImage;
	public GameObject SpecialPartygoldText;
	public GameObject SpecialPleaseselectText;
	public GameObject SellStashChoiceBtn;
	public GameObject SellStashSelectedImage;
	public GameObject SellInvChoiceBtn;
	public GameObject SellInvSelectedImage;
	public GameObject IdAllChoiceBtn;
	public GameObject IdAllSelectedImage;
	public GameObject SellCursedChoiceBtn;
	public GameObject SellCursedSelectedImage;
	public GameObject SellBlandChoiceBtn;
	public GameObject SellBlandSelectedImage;
	public GameObject SpecialDoItBtn;
	public GameObject SpecialOutcomeText;

	// loot
	public GameObject LootChangePanel;
	public GameObject LootItemsPlusBtn;
	public GameObject LootItemsMinusBtn;
	public GameObject LootItemspageText;
	public GameObject LootSeeClassBtn;
	public GameObject LootItemPossibleText;
	public GameObject LootContentPanel;
	public List<GameObject> lootslot_pics = new List<GameObject>();		// 12
	public List<GameObject> lootslot_frames = new List<GameObject>();		// 12
	public GameObject LootActionPanel;
	public GameObject LootTakeAllBtn;
	public GameObject LootToInvBtn;
	public GameObject LootToStashBtn;
	public GameObject CompareLootBtn;

	// loot found (intro)
	public GameObject LootIntroPanel;
	public GameObject LootItemsfoundText;
	public GameObject LootGoldfoundText;
	public GameObject LootNoSpellbooksText;
	public GameObject Loot_bookheader;
	public GameObject Loot_booktitle;
	public GameObject Loot_bookpic;
	public GameObject Loot_bookPlusBtn;
	public GameObject Loot_bookMinusBtn;

	// popups
	public GameObject LootWarningPanel;
	public GameObject LoadingPopupPanel;
	public GameObject LoadingPopupHintLabel;

	// quickactions (pre-fight)
	public GameObject QuickActionsPanel;
	public GameObject QADetailsHeader;
	public List<GameObject> QABtnImages = new List<GameObject>();			// 9
	public List<GameObject> QAplayerpics = new List<GameObject>();			// 6
	public List<GameObject> QAplayeroverlaypics = new List<GameObject>();	// 6
	public List<GameObject> QAChoiceBtns = new List<GameObject>();			// Image; one per choice line shown (8)
	public List<GameObject> QAChoiceImages = new List<GameObject>();		// Image; as many as QAChoiceBtns
	public List<GameObject> QAChoiceTexts = new List<GameObject>();		// Text; as many as QAChoiceBtns
	public GameObject QAChoicesPlusBtn;
	public GameObject QAChoicesMinusBtn;


	////////////////////////////ITEM NARRATIVE////////////////////////////

	// Font sizes follow the screen height; they are worked out once, on the first text shown.
	void set_itemnarrative_fontsizes() {
		if (!fontsizes_set) {
			itemnarrative_fontsize = Mathf.Max(8, Screen.height / 48);
			itemnarrative_fontsize_big = Mathf.Max(12, Screen.height / 32);
			fontsizes_set = true;
		}
	}

	void clear_item_narrative() {
		ItemNarrativeText.GetComponent<Text>().text = string.Empty;
	}

	// The full text of an identified item: many lines, normal type.
	void set_itemnarrative(string thetext) {
		set_itemnarrative_fontsizes();
		ItemNarrativeText.GetComponent<Text>().fontSize = itemnarrative_fontsize;
		ItemNarrativeText.GetComponent<Text>().text = thetext;
	}

	// Messages and the short text of unidentified items, in large type.
	void set_itemnarrative_big(string thetext) {
		set_itemnarrative_fontsizes();
		ItemNarrativeText.GetComponent<Text>().fontSize = itemnarrative_fontsize_big;
		ItemNarrativeText.GetComponent<Text>().text = thetext;
	}


	////////////////////////////SPELL AND SKILL GROUPS////////////////////////////

	// Called with 0 when the spells view opens, and by the group buttons of SpellGroupSelectPanel.
	public void spellgroup_selected(int group) {
		int groupcount = spell_ref.spellgroupinternalnames.Count;
		if (group < 0 | group >= groupcount) {
			Debug.LogError("invalid spellgroup selected: " + group);
			return;
		}
		Music_mgr.play_turnpage_sound();
		current_spellgroup = 0 + group;
		// Buttons beyond the number of groups are hidden; the chosen one is highlighted.
		for (int i = 0; i < SpellGroupBtns.Count; i++) {
			if (i < groupcount) {
				SpellGroupBtns[i].SetActive(true);
				SpellGroupBtns[i].GetComponent<Image>().sprite = pic_ref.give_spellgroup_pic(i);
				SpellGroupBtns[i].GetComponent<Image>().color = (i == group) ? Color.cyan : Color.white;
			} else {
				SpellGroupBtns[i].SetActive(false);
			}
		}
		SpellGroupNameText.GetComponent<Text>().text = spell_ref.give_spellgroup_display_name(group);
		display_spells();
	}

	// Called with 0 when the skills view opens, and by the group buttons of SkillGroupSelectPanel.
	public void skillgroup_selected(int group) {
		int groupcount = skill_ref.skillgroupnames.Count;
		if (group < 0 | group >= groupcount) {
			Debug.LogError("invalid skillgroup selected: " + group);
			return;
		}
		Music_mgr.play_turnpage_sound();
		current_skillgroup = 0 + group;
		for (int i = 0; i < SkillGroupBtns.Count; i++) {
			if (i < groupcount) {
				SkillGroupBtns[i].SetActive(true);
				SkillGroupBtns[i].GetComponent<Image>().sprite = pic_ref.give_skillgroup_pic(i);
				SkillGroupBtns[i].GetComponent<Image>().color = (i == group) ? Color.cyan : Color.white;
			} else {
				SkillGroupBtns[i].SetActive(false);
			}
		}
		SkillGroupNameText.GetComponent<Text>().text = skill_ref.skillgroupnames[group].ToUpper();
		display_skills();
	}


	////////////////////////////QUICKACTION CHOICES (PRE-FIGHT)////////////////////////////

	// Forget the chosen line of the choice list, and take its highlight away.
	void reset_QAchoice_selected() {
		QAChoice_selected = -1;
		for (int i = 0; i < QAChoiceBtns.Count; i++) {
			QAChoiceBtns[i].GetComponent<Image>().color = Color.white;
		}
	}

	// Shows one page of the choices of hero QApl, from QAChoice_displaystart on, one line per
	// QAChoiceBtns entry: picture, name and the level its proficiency gives.
	void display_QAchoices() {
		int pagesize = QAChoiceBtns.Count;
		if (QAChoice_displaystart >= QAChoice_type.Count | QAChoice_displaystart < 0) {
			QAChoice_displaystart = 0;
		}
		for (int i = 0; i < pagesize; i++) {
			int c = QAChoice_displaystart + i;
			if (c < QAChoice_type.Count) {
				int id = QAChoice_id[c];
				QAChoiceBtns[i].SetActive(true);
				QAChoiceBtns[i].GetComponent<Image>().color = (c == QAChoice_selected) ? Color.cyan : Color.white;
				QAChoiceImages[i].SetActive(true);
				if (QAChoice_type[c].Equals("spell")) {
					QAChoiceImages[i].GetComponent<Image>().sprite = pic_ref.spell_pics[id];
				} else {
					QAChoiceImages[i].GetComponent<Image>().sprite = pic_ref.skill_pics[id];
				}
				QAChoiceTexts[i].GetComponent<Text>().text = QAchoice_actionname(c) + "\n" + QAChoice_type[c].ToUpper();
			} else {
				QAChoiceBtns[i].SetActive(false);
				QAChoiceImages[i].SetActive(false);
				QAChoiceTexts[i].GetComponent<Text>().text = string.Empty;
			}
		}
		QAChoicesPlusBtn.SetActive(QAChoice_type.Count > QAChoice_displaystart + pagesize);
		QAChoicesMinusBtn.SetActive(QAChoice_displaystart > 0);
	}

	// Level as the fight uses it: proficiency with insignia boosts.
	int QAchoice_level(int c) {
		int id = QAChoice_id[c];
		if (QAChoice_type[c].Equals("spell")) {
			return spell_ref.max_spelllevel_at_prof(id, players[QApl].what_is_spell_prof(id, true));
		}
		return skill_ref.max_skilllevel_at_prof(id, players[QApl].what_is_skill_prof(id, true));
	}

	// Quickaction name, written as Partyclass writes it: display name and roman level.
	string QAchoice_actionname(int c) {
		int id = QAChoice_id[c];
		string name = "";
		if (QAChoice_type[c].Equals("spell")) {
			name = spell_ref.spells_data[id].displayname_nobreak;
		} else {
			name = skill_ref.skills_data[id].displayname_nobreak;
		}
		return name + " " + skill_ref.what_is_roman_number(QAchoice_level(c));
	}

	// A line of the choice list was clicked (0 = top line of the page).
	public void QAchoice_clicked(int line) {
		int c = QAChoice_displaystart + line;
		if (line < 0 | c >= QAChoice_type.Count) {
			Debug.LogError("QA choice clicked that is not shown: " + line);
			return;
		}
		Music_mgr.play_UIbeep_sound();
		reset_QAchoice_selected();
		QAChoice_selected = c;
		QAChoiceBtns[line].GetComponent<Image>().color = Color.cyan;
	}

	// One of the 9 quickaction buttons above was clicked: the chosen line goes there. If it sat in
	// another button already, that button becomes free.
	public void QAslot_clicked(int q) {
		if (q < 0 | q > 8) {
			Debug.LogError("invalid quickaction button: " + q);
			return;
		}
		if (QAChoice_selected < 0 | QAChoice_selected >= QAChoice_type.Count) {
			Music_mgr.play_fail_sound();
			return;
		}
		int c = QAChoice_selected;
		string type = QAChoice_type[c];
		int id = QAChoice_id[c];
		bool thisisspell = type.Equals("spell");
		for (int k = 0; k < 9; k++) {
			quickaction QA = players[QApl].plquickactions[k];
			bool QAisspell = QA.actiontype.Equals("spell");
			bool QAisskill = QA.actiontype.Equals("cooldown") | QA.actiontype.Equals("daily");
			if (k != q & QA.skillspellnumber == id & ((thisisspell & QAisspell) | (!thisisspell & QAisskill))) {
				QA.actionname = "--free--";
				QA.actiontype = "--free--";
				QA.skillspellnumber = -1;
				QA.skillspelllevel = -1;
			}
		}
		quickaction newQA = players[QApl].plquickactions[q];
		newQA.actionname = QAchoice_actionname(c);
		newQA.actiontype = type + string.Empty;
		newQA.skillspellnumber = id;
		newQA.skillspelllevel = QAchoice_level(c);
		Music_mgr.play_UIbeep_sound();
		show_current_QAs();
		reset_QAchoice_selected();
	}

	public void QAchoices_plus_clicked() {
		if (QAChoice_type.Count > QAChoice_displaystart + QAChoiceBtns.Count) {
			QAChoice_displaystart += QAChoiceBtns.Count;
			Music_mgr.play_turnpage_sound();
			display_QAchoices();
		} else {
			Debug.LogError("QA choice + should not have been visible, yet click occured");
		}
	}

	public void QAchoices_minus_clicked() {
		if (QAChoice_displaystart > 0) {
			QAChoice_displaystart = Mathf.Max(0, QAChoice_displaystart - QAChoiceBtns.Count);
			Music_mgr.play_turnpage_sound();
			display_QAchoices();
		} else {
			Debug.LogError("QA choice - should not have been visible, yet click occured");
		}
	}
}
