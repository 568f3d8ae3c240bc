// The host's part of the game: builds the scene that the Unity scene file would hold,
// fills the public fields as the scene would, runs frames and carries out typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using SpriteTile;
using UnityEngine;
using UnityEngine.UI;

public class SceneHost
{
	/// <summary>
	/// Frames turns seconds into whole frames of this length. For example, 1 s gives 30 frames and
	/// 2.5 s gives 75. Anything that rounds to zero, such as 0.01 s, still runs one frame.
	/// </summary>
	public const float frame_time = 1f / 30f;

	// Root objects and their components, in the scene's order. A class that is not in the
	// build yet is left out.
	static readonly string[][] roots =
	{
		new[] { "SceneMgr", "SceneManagement", "MusicMgr", "MainMenuHandler", "PopupManager", "CreditsHandler", "HelpHandler",
			"OptionsHandler", "CharCreationHandler", "InventoryScreenHandler", "NPCScreenHandler", "FightSceneManagement", "CinematicsManager" },
		new[] { "DM", "SaveLoadScript", "Gamedata", "ImageReferencer", "MapData", "SpellReferencer", "ItemCreator", "TileParameters",
			"NPCReferencer", "WeaponactionsReferencer", "MonsterReferencer", "RdmDgnCreator", "DataValidator", "DgnBuilder", "NameReferencer",
			"ItemReferencer", "SkillReferencer", "QuestReferencer", "DgnRoomReferencer", "DgnTypeReferencer", "WikiManager", "InsigniaCreator" },
		new[] { "WorldMgr", "WorldInput", "line_of_sight_script", "LogViewManager" },
		new[] { "TheCamera", "CameraScript" },
	};

	/// <summary>
	/// single_value looks up a public field's name here before anything else. A field named
	/// "Scene_Manager" or "SceneMGr" gets the SceneMgr root, or that root's component of the
	/// field's type. The lookup goes by field name alone, so it applies to any behaviour that
	/// declares such a field.
	/// </summary>
	static readonly Dictionary<string, string> root_aliases = new Dictionary<string, string>
	{
		{ "DM", "DM" }, { "SceneMgr", "SceneMgr" }, { "Scene_Manager", "SceneMgr" }, { "SceneMGr", "SceneMgr" },
		{ "WorldMgr", "WorldMgr" }, { "WorldViewMgr", "WorldMgr" }, { "TheCamera", "TheCamera" },
	};

	// The canvas each screen's objects live under.
	static readonly Dictionary<string, string> canvas_of = new Dictionary<string, string>
	{
		{ "SceneManagement", "MainmenuCanvas" }, { "MainMenuHandler", "MainmenuCanvas" }, { "PopupManager", "PopupCanvas" },
		{ "CreditsHandler", "CreditsCanvas" }, { "HelpHandler", "HelpCanvas" }, { "OptionsHandler", "OptionsCanvas" },
		{ "CharCreationHandler", "CharGenCanvas" }, { "InventoryScreenHandler", "InventoryCanvas" }, { "NPCScreenHandler", "NPCCanvas" },
		{ "FightSceneManagement", "FightCanvas" }, { "CinematicsManager", "CinematicCanvas" }, { "WorldInput", "MapCanvas" },
		{ "line_of_sight_script", "MapCanvas" }, { "LogViewManager", "MapCanvas" },
	};

	// Panels of a screen and the objects the scene holds inside them, so that hiding a panel hides them: a
	// panel holds what the code fills or shows along with it. Objects not named here stay on their canvas.
	static readonly Dictionary<string, string> panel_of = parse_panels(
		"MainMenuHandler.PickGameslotPanel=GameslotPlusBtn,GameslotMinusBtn,gameslotbuttons,gameslotbuttontexts,gameslotlocationtexts," +
		"gameslot_player0_pics,gameslot_player1_pics,gameslot_player2_pics,gameslot_player3_pics,gameslot_player4_pics,gameslot_player5_pics," +
		"gameslot_player0_texts,gameslot_player1_texts,gameslot_player2_texts,gameslot_player3_texts,gameslot_player4_texts,gameslot_player5_texts " +
		"MainMenuHandler.ConfirmPanel=ConfirmOverwritePanel,ConfirmDefaultPanel,ConfirmCinematicsPanel " +
		"MainMenuHandler.BackupRestorePanel=Backupnamelabels,BackupSlotRestoreBtns,SavegameAlreadyThereText,SavegameFreeText,BackupRestoreConfirmText," +
		"BackupRestoreConfirmPanel " +
		"MainMenuHandler.BackupRestoreConfirmPanel=BackupnameField " +
		"MainMenuHandler.LoadingPopupPanel=LoadingText_LoadingPopupPanel,ProcessingText_LoadingPopupPanel " +
		"CharCreationHandler.CharRollPanel=HPText,SPText,STRText,DEXText,CharGenClassPanel,CharGenFeatPanel,AcceptBtn " +
		"CharCreationHandler.CharGenClassPanel=ClassChoiceBtns,ClassChoiceTicks,ClassChoiceRedcrosses " +
		"CharCreationHandler.CharGenFeatPanel=FeatHeaderTexts,FeatDetailTexts,FeatChoiceBtns,FeatChoiceTicks,FeatChoiceRedcrosses " +
		"CharCreationHandler.CharNamingPanel=CandidateImage,CandidateClassText,CandidateHPText,CandidateSPText,CandidateSTRText,CandidateDEXText," +
		"CandidateFeatHeaderText,CandidateFeatDetailText,CandidateNameTextField,CandidateNameWarning,AddToPartyBtn,ClassPicPlusBtn,ClassPicMinusBtn," +
		"FemaleEnableBtn,FemaleDisableBtn " +
		"CharCreationHandler.PartySortPanel=MemberPics,MemberNameTexts,SlotUPBtns,SlotDownBtns,SlotDeleteBtns,CreateAnotherBtn,JourneyOnwardBtn " +
		"OptionsHandler.Optionspanels_0=MusicSlider,SoundSlider,DifficultySlider,DifficultyText,AutoSaveEnableBtn,AutoSaveDisableBtn " +
		"OptionsHandler.Optionspanels_1=FightSpeedSlider,FightMessageEnableBtn,FightMessageDisableBtn,FightMessageFadeSlider,FightOngoingDamEnableBtn," +
		"FightOngoingDamDisableBtn,FightMusicSlider,FightMusicResultText " +
		"OptionsHandler.Optionspanels_2=DayNightNormalTicked,DayNightLongTicked,DayNightOffTicked,NotifySkillResetEnableBtn,NotifySkillResetDisableBtn," +
		"MapspeedSlider,MovestopSlider,MovestopText,DirBtnSlider,DirBtnResultText " +
		"OptionsHandler.Optionspanels_3=UnequipInvTicked,UnequipStashTicked,UnequipWhicheverTicked,LootInvTicked,LootStashTicked,LootWhicheverTicked," +
		"BuyInvTicked,BuyStashTicked,BuyWhicheverTicked " +
		"OptionsHandler.Optionspanels_4=RestPreviousTicked,RestSunriseTicked,RestSPHPTicked " +
		"OptionsHandler.Optionspanels_5=AdjacentActionTicked,DungeonRunTicked,HiddenDungeonRunTicked " +
		"OptionsHandler.Optionspanels_6=MapZoonRestrictionTicked,FightParticleSurpressedTicked,SlowSaveTicked " +
		"OptionsHandler.Optionspanels_7=NeedAPartyPanel_pics,CandidateNameTextField,CandidatePic,FemaleEnableBtn,FemaleDisableBtn,ClassPicPlusBtn,ClassPicMinusBtn " +
		"OptionsHandler.Optionspanels_8=NeedAPartyPanel_order,HoldingPanel_for_partypos " +
		"OptionsHandler.HoldingPanel_for_partypos=Partypos_tiles " +
		"FightSceneManagement.FightIntroPanel=MontypePanels,MontypePanelPics,MontypePanelCount,MontypePanelNames,MontypePanelKnowledgeText," +
		"FightIntroWarningTextGreen,FightIntroWarningTextNeutral,FightIntroWarningTextRed,FightIntroWarningTextGreen_HIGH," +
		"FightIntroWarningTextNeutral_HIGH,FightIntroWarningTextRed_HIGH,AllOffEnableBtn,AllOnEnableBtn,SameAsEnableBtn " +
		"FightSceneManagement.QuickActionsPanel=QuickActionButtons,QuickActionImages,QuickActionLeveloverlays,QuickActionRechargeoverlays " +
		"FightSceneManagement.SelectOrAbortPanel=ChooseTargetTypeText " +
		"FightSceneManagement.FightLogPopPanel=FightLogScrolltext,FightLogPlusBtn,FightLogMinusBtn,FightLogPagesText " +
		"FightSceneManagement.FightHelpPanel=FightHelpHeaderText,FightHelpQAImages,FightHelpQANames,FightHelpQAShortDescriptions " +
		"FightSceneManagement.FightResultPanel=FightResultsGraphicsPanel,FightResultContentPanel,FightStatsPanel,FightResult_LeaveFightNoItemsBtn," +
		"FightResult_LeaveFightGetLootBtn,FightResult_JustTakeEnableBtn,FightResult_JustTakeDisableBtn,FightResult_LeaveFight_items_btn_text " +
		"FightSceneManagement.FightResultContentPanel=FightResultTopText,FightResultLootText,FightResult_playerpics,FightResult_exptext,FightResult_leveltext," +
		"FightResult_gainedleveltext,FightResult_gainedspellskilltext,FightResult_bookheader,FightResult_bookPlusBtn,FightResult_bookMinusBtn," +
		"FightResult_bookpic,FightResult_booktitle " +
		"FightSceneManagement.FightStatsPanel=PlayerStatsImages,PlayerStatsHitTries,PlayerStatsHitSuccess,PlayerStatsAvgDam,PlayerStatsDirectKills," +
		"PlayerStatsSpellsCast,PlayerStatsSkillsUsed,PlayerStatsTotalDam,PlayerStatsDamTaken,SpellSkillGainTextLeft,SpellSkillGainTextRight " +
		"FightSceneManagement.AutoTacticsPanel=AutoTacticsGraphicsPanel,AutoTactics_playerhighlights,AutoTactics_playerimages,auto_attackchoiceBtn," +
		"auto_attackchoiceTick,auto_passivechoiceBtn,auto_passivechoiceTick,auto_manafunnelchoiceBtn,auto_manafunnelchoiceTick,auto_manafunnelchoiceRedcross," +
		"auto_magicattackchoiceBtn,auto_magicattackchoiceTick,auto_magicattackchoiceRedcross,auto_magicattackSpellImage,auto_magicattackSpellLevelImage," +
		"auto_magicattackSpellPlusBtn,auto_magicattackSpellNameText,auto_magicthresholdText,auto_magicthresholdPlusBtn,auto_magicthresholdMinusBtn," +
		"auto_cooldownchoiceBtn,auto_cooldownchoiceTick,auto_sprintchoiceBtn,auto_sprintchoiceTick,auto_healchoiceBtn,auto_healchoiceTick," +
		"auto_healchoiceRedcross,auto_OwnHPchoiceBtn,auto_OwnHPchoiceTick,auto_AnyHPchoiceBtn,auto_AnyHPchoiceTick,auto_HPText " +
		"NPCScreenHandler.DialogueLeftPanel=NPCNameText,NPCImage,NPCSmileyImage,NPCAnswerText,FollowonTopicsPanel,TrainBtn,ShopBtn,GuildBtn " +
		"NPCScreenHandler.FollowonTopicsPanel=FollowonBtns " +
		"NPCScreenHandler.DialogueRightPanel=CategoryBtns,QuestionBtns,TopicCounterText,TopicsPlusBtn,TopicsMinusBtn " +
		"NPCScreenHandler.TrainLeftPanel=TrainerNameText,TrainerImage,TrainerSmileyImage,TrainedSkillNameText,TrainedSkillImages,TrainedSkillUpBtn," +
		"TrainedSkillDownBtn,TrainedSkillCounterText,TrainedSkillDescriptionText " +
		"NPCScreenHandler.TrainRightPanel=playerpics,playeroverlaypics,TalentpointText,TalentpointGreentick,TalentpointRedcross,CurrentProficiencyText," +
		"ClassmaxText,ClassmaxGreentick,ClassmaxRedcross,TrainermaxText,TrainerGreentick,TrainerRedcross,GoldText,GoldGreentick,GoldRedcross," +
		"TrainImpactText,TrainNowBtn,TrainDenyText " +
		"NPCScreenHandler.GuildLeftPanel=GuildNameText,GuildLeaderPic,GuildLeaderNameText " +
		"NPCScreenHandler.GuildRightPanel=GuildInfoViewBtn,GuildInfoText,GuildClassChangeViewBtn,GuildClassChangePanel,GuildEntryViewBtn,GuildQuestPanel," +
		"GuildCongratulationsPanel " +
		"NPCScreenHandler.GuildClassChangePanel=GuildChangeDetailText,GuildChangerImage,GuildChangerIntroText,GuildChangerPlusBtn,GuildChangerMinusBtn," +
		"GuildChangeExecuteBtn " +
		"NPCScreenHandler.GuildQuestPanel=GuildQuestDescription,GuildQuestImage,GuildQuestOUTSTANDINGLabel,GuildQuestGIVENLabel,GuildQuestDONELabel " +
		"NPCScreenHandler.GuildCongratulationsPanel=GuildNewMemberImage,GuildNewMemberStatsText,GuildNewMemberMessage " +
		"WorldInput.MapOptionsPanel=OptionSafetyPanel,WarpText,WarpPanel " +
		"WorldInput.WarpPanel=WarpChoice_A_Btn,WarpChoice_B_Btn,WarpChoice_C_Btn,PowerSourceText,PowerAPanel,PowerBPanel,PowerCPanel,WarpExitBtn " +
		"WorldInput.PowerAPanel=PowerAMarkLocationText,PowerAMarkLocationText2,PowerAWarpBtn " +
		"WorldInput.PowerCPanel=MonumentLocationText,MonumentCounterText,MonumentPlusBtn,MonumentMinusBtn,MonumentWarpBtn " +
		"WorldInput.RestingPanel=RestingProgressPanel,RestingChoicePanel " +
		"WorldInput.RestingProgressPanel=RestingProgressLabel,RestingGoalLabel " +
		"WorldInput.RestingChoicePanel=RestNowBtn,RestChoiceBtns,RestChoiceTickmarks,RestChoiceRedCrosses,RestChoiceTexts " +
		"WorldInput.MultiChoicePanel=MultiChoiceBtns,MultiChoiceImages,MultiChoiceInterActHeader " +
		"WorldInput.ChooseMapSpellPanel=ChooseMapSpellPlayerpics,ChooseMapSpellPlayerdeathoverlay,ChooseMapSpellPlayerdeathoverlay2,ChooseMapSpellPlusBtns," +
		"ChooseMapSpellMinusBtns,Player0_mapspellBtns,Player0_mapspellPics,Player0_mapspellLevel,Player0_mapspellCharges,Player1_mapspellBtns," +
		"Player1_mapspellPics,Player1_mapspellLevel,Player1_mapspellCharges,Player2_mapspellBtns,Player2_mapspellPics,Player2_mapspellLevel," +
		"Player2_mapspellCharges,Player3_mapspellBtns,Player3_mapspellPics,Player3_mapspellLevel,Player3_mapspellCharges,Player4_mapspellBtns," +
		"Player4_mapspellPics,Player4_mapspellLevel,Player4_mapspellCharges,Player5_mapspellBtns,Player5_mapspellPics,Player5_mapspellLevel," +
		"Player5_mapspellCharges,ChooseMapSpellTargetPanel,SpellChoiceWarningLabel " +
		"WorldInput.ChooseMapSpellTargetPanel=ChoosableMapSpellTargetPlayerPic,ChoosableMapSpellTargetPlayerdeathoverlay," +
		"ChoosableMapSpellTargetPlayerdeathoverlay2,ChoosableMapSpellTargetPlayerText,SpellChoiceTargetWarningLabel " +
		"WorldInput.FightPopupPanel=FightLabels " +
		"LogViewManager.PartyLogPanel=QuestsBtn,NPCsBtn,MobsBtn,MapsBtn,QuestsPanel,NPCsPanel,MobsPanel,MapsPanel " +
		"LogViewManager.QuestsPanel=OpenQuestsText,OpenQuestsPlusBtn,OpenQuestsMinusBtn,OpenQuestsOwnerImage,OpenQuestFromText,OpenQuestTaskText," +
		"CompleteQuestsText,CompleteQuestsPlusBtn,CompleteQuestsMinusBtn,CompleteQuestsOwnerImage,CompleteQuestFromText,CompleteQuestTaskText," +
		"CompleteQuestRewardText " +
		"LogViewManager.NPCsPanel=MapsWithNPCsText,MapsWithNPCsNameText,MapsWithNPCsPlusBtn,MapsWithNPCsMinusBtn,NPCsText,NPCsNameText,NPCsPlusBtn," +
		"NPCsMinusBtn,NPCImage,NPCTradingInfoText,NPCTrainerInfoText,NPCGuildInfoText " +
		"LogViewManager.MobsPanel=MonstersText,MonstersPlusBtn,MonstersMinusBtn,MonstersBigPlusBtn,MonstersBigMinusBtn,MonsterImage,MonsterNameText," +
		"MonsterKillsText,MonsterUndeadText,MonsterBleedText,MonsterHPText,MonsterStrengthText,MonsterWeknessText " +
		"LogViewManager.MapsPanel=MapsText,MapsPlusBtn,MapsMinusBtn,MapOriginImage,MapPurposeText,MapFromNameText,MapImage " +
		"InventoryScreenHandler.InvModeSelectPanel=StatsBtn,AbilitiesBtn,ShopBtn,LootBtn " +
		"InventoryScreenHandler.AbilitiesModeSelectPanel=SkillsBtn,WeaponBtn,SpellsBtn " +
		"InventoryScreenHandler.InvStatsModePanel=StatsModeSelectPanel,CharDetailsPanel,AttackDetailsPanel,ResistDetailsPanel " +
		"InventoryScreenHandler.StatsModeSelectPanel=CharBtn,AttackBtn,ResistancesBtn " +
		"InventoryScreenHandler.InventorySelectPanel=InvViewBtn,StashViewBtn " +
		"InventoryScreenHandler.InventoryChangePanel=PartyItemsPlusBtn,PartyItemsMinusBtn,PartyItemsText " +
		"InventoryScreenHandler.ItemButtonPanel=EquipBtn,RemoveBtn,ToStashBtn,ToInvBtn,SeeClassBtn,CompareBtn,ItemPossibleText " +
		"InventoryScreenHandler.ItemNarrativePanel=ItemNarrativeText " +
		"InventoryScreenHandler.EquipmentPanel=equipmentslot_pics,equipmentslot_blankpics,equipmentslot_frames " +
		"InventoryScreenHandler.CharDetailsPanel=Char_classtext,Char_hptext,Char_sptext,Char_strtext,Char_dextext,Char_speedtext,Char_evadetext," +
		"Char_ACslicetext,Char_ACpiercetext,Char_ACforcetext,Char_goldtext,FeatText,LevelUpBtn " +
		"InventoryScreenHandler.AttackDetailsPanel=AccuracyText,AttacktimeText,CriticalText,SliceText,PierceText,ForceText,FireText,ColdText,ElecText," +
		"PoisonText,MagicText,DrainText,StoneText,ParalyseText,StunText,BleedText,UndeadText,LifeStealText,BonusHPText,BonusSPText,BonusSpeedText " +
		"InventoryScreenHandler.ResistDetailsPanel=ResElecText,ResFireText,ResColdText,ResPoisonText,ResMagicText,ResDrainText,ResStoneText,ResCritText," +
		"ResSleepText,ResParaText " +
		"InventoryScreenHandler.LevelUpPanel=LevelUpHeaderText,LevelUpLevelText,LevelUpClasslevelText,LevelUpHPText,LevelUpSPText,LevelUpTPText," +
		"LevelUpExtraImage,LevelUpExtraText,LevelUpHelpText " +
		"InventoryScreenHandler.TalentpointPanel=TPOwnerImage,TPOwnerText,RaiseSTRBtn,RaiseSTRText,RaiseDEXBtn,RaiseDEXText " +
		"InventoryScreenHandler.SpellGroupSelectPanel=SpellGroupBtns,SpellGroupNameText " +
		"InventoryScreenHandler.SkillGroupSelectPanel=SkillGroupBtns,SkillGroupNameText " +
		"InventoryScreenHandler.SpellsSkillsPanel=SpellSkillslot_image,SpellSkillslot_text " +
		"InventoryScreenHandler.SpellNarrativePanel=SpellNarrativeImage,SpellNarrativeNameText,SpellNarrativeBodyText,SpellNarrativeCostText " +
		"InventoryScreenHandler.RaiseSpellInfoPanel=RaiseSpellImage,RaiseSpellText,RaiseSpellBtn,RaiseSpellCurrentText,RaiseSpellCurrentLabel,SpellBooks " +
		"InventoryScreenHandler.SkillNarrativePanel=SkillNarrativeImage,SkillNarrativeNameText,SkillNarrativeBodyText,SkillNarrativeChargingText " +
		"InventoryScreenHandler.RaiseSkillInfoPanel=RaiseSkillImage,RaiseSkillLabel,RaiseSkillCurrentText,RaiseSkillCurrentLabel,SkillTrainerLabel," +
		"TrainerImage,TrainerText,TrainerPlusBtn,TrainerMinusBtn " +
		"InventoryScreenHandler.WeaponDetailPanel=WeaponImage,WeaponText,WeaponSkillTypeText,WeaponSkillText,WeaponActionOutlookText " +
		"InventoryScreenHandler.WeaponActionChoicePanel=WeaponActionPanels,WeaponActionNames,WeaponActionTexts,WeaponActionTickedImages," +
		"WeaponActionRedcrossImages,WeaponActionChoiceBtns " +
		"InventoryScreenHandler.ComparisonPanel=CompareLeftHeader,CompareLeftitemImage,CompareLeftitemText,CompareRightitemImage,CompareRightitemText," +
		"CompareResultPanels,CompareLeftTexts,CompareRightTexts,CompareLeftPlusses,CompareRightPlusses,CompareEquals " +
		"InventoryScreenHandler.ShopHeaderPanel=ShopOwnerImage,ShopOwnerText,ShopGoldText,ShopItemImage,ShopPriceText,ShopIdentifyPriceText," +
		"ShopIdentifyCannotText,ShopItemPossibleText,ShopSeeClassBtn,BuyBtn,SellBtn,CompareShopBtn " +
		"InventoryScreenHandler.ShopContentPanel=shopslot_pics,shopslot_frames " +
		"InventoryScreenHandler.ShopChangePanel=ShopItemsPlusBtn,ShopItemsMinusBtn,ShopItemspageText " +
		"InventoryScreenHandler.ShopSpecialsPanel=SpecialShopOwnerImage,SpecialPartygoldText,SpecialPleaseselectText,SellStashChoiceBtn," +
		"SellStashSelectedImage,SellInvChoiceBtn,SellInvSelectedImage,IdAllChoiceBtn,IdAllSelectedImage,SellCursedChoiceBtn,SellCursedSelectedImage," +
		"SellBlandChoiceBtn,SellBlandSelectedImage,SpecialDoItBtn,SpecialOutcomeText " +
		"InventoryScreenHandler.LootChangePanel=LootItemsPlusBtn,LootItemsMinusBtn,LootItemspageText,LootSeeClassBtn,LootItemPossibleText " +
		"InventoryScreenHandler.LootContentPanel=lootslot_pics,lootslot_frames " +
		"InventoryScreenHandler.LootActionPanel=LootTakeAllBtn,LootToInvBtn,LootToStashBtn,CompareLootBtn " +
		"InventoryScreenHandler.LootIntroPanel=LootItemsfoundText,LootGoldfoundText,LootNoSpellbooksText,Loot_bookheader,Loot_booktitle,Loot_bookpic," +
		"Loot_bookPlusBtn,Loot_bookMinusBtn " +
		"InventoryScreenHandler.QuickActionsPanel=QADetailsHeader,QABtnImages,QAplayerpics,QAplayeroverlaypics,QAChoiceBtns,QAChoiceImages,QAChoiceTexts," +
		"QAChoicesPlusBtn,QAChoicesMinusBtn " +
		"PopupManager.QuestReceivedPanel=QuestReceived_Nametext PopupManager.DailyResetPanel=DailyResetText " +
		"PopupManager.QuestCompletedPanel=QuestCompleted_Nametext PopupManager.QuestRewardPanel=QuestReward_Nametext,QuestReward_Bountytext " +
		"PopupManager.PlayerStatsRecapPanel=CandidateNameTextField,CandidateHPText,CandidateSPText,CandidateSTRText,CandidateDEXText," +
		"CandidateFeatHeaderText,CandidateFeatDetailText " +
		"PopupManager.MapMoodPanel=MapMoodTextField PopupManager.ClassAllowedPanel=ClassAllowedYesText,ClassAllowedNoText,ClassAllowedItemnameText");

	/// <summary>
	/// Reads words of the form "Component.Panel=child,child,…" into keys "Component.child" mapped
	/// to the panel name. For example,
	/// "WorldInput.PowerAPanel=PowerAMarkLocationText,PowerAWarpBtn" yields
	/// "WorldInput.PowerAWarpBtn" → "PowerAPanel". A child listed twice for the same component
	/// keeps its last panel. The same child name under two components gives two separate keys.
	/// </summary>
	static Dictionary<string, string> parse_panels(string spec)
	{
		Dictionary<string, string> panels = new Dictionary<string, string>();
		// The spec is one long concatenation. A word ends only at a space, so a fragment ending in
		// a comma continues in the next string literal. RemoveEmptyEntries drops the empty word a
		// doubled space would produce.
		foreach (string word in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = word.Split('=');
			// Every word needs a dot before its '=', and an '='. Without them the Substring or
			// kv[1] throws inside the static initializer, and SceneHost cannot be used at all.
			string component = kv[0].Substring(0, kv[0].IndexOf('.'));
			// The panel part keeps everything after the first dot, including an index suffix such
			// as "Optionspanels_0". panel_object later splits that suffix off.
			foreach (string child in kv[1].Split(',')) panels[component + "." + child] = kv[0].Substring(component.Length + 1);
		}
		return panels;
	}

	// SceneManagement's load-screen objects that must stay visible while the main menu canvas is off.
	static readonly Dictionary<string, string> load_screen_parents = new Dictionary<string, string>
	{
		{ "InitLoadScreen", null }, { "InitText", "InitLoadScreen" }, { "HiddenFosterParent", null }, { "PreLoadFontsTextField", "HiddenFosterParent" },
	};

	// Element counts of the scene's lists; "*" stands for any component.
	static readonly Dictionary<string, int> list_counts = parse_counts(
		"MainMenuHandler.gameslotbuttons=3 gameslotbuttontexts=3 gameslotlocationtexts=3 Backupnamelabels=4 BackupSlotRestoreBtns=4 " +
		"gameslot_player0_pics=3 gameslot_player1_pics=3 gameslot_player2_pics=3 gameslot_player3_pics=3 gameslot_player4_pics=3 gameslot_player5_pics=3 " +
		"gameslot_player0_texts=3 gameslot_player1_texts=3 gameslot_player2_texts=3 gameslot_player3_texts=3 gameslot_player4_texts=3 gameslot_player5_texts=3 " +
		"CharCreationHandler.ClassChoiceBtns=9 ClassChoiceTicks=9 ClassChoiceRedcrosses=9 FeatChoiceBtns=4 FeatChoiceTicks=4 FeatChoiceRedcrosses=4 " +
		"FeatHeaderTexts=4 FeatDetailTexts=4 MemberPics=6 MemberNameTexts=6 SlotUPBtns=6 SlotDownBtns=6 SlotDeleteBtns=6 " +
		"OptionsHandler.Optionspanels=9 CandidateNameTextField=6 CandidatePic=6 FemaleEnableBtn=6 FemaleDisableBtn=6 ClassPicPlusBtn=6 ClassPicMinusBtn=6 Partypos_tiles=25 " +
		"HelpHandler.HelpPages=76 " +
		"NPCScreenHandler.FollowonBtns=4 FollowonBtnTexts=4 CategoryBtns=4 QuestionBtns=9 QuestionBtnTexts=9 TrainedSkillImages=3 playerpics=6 playeroverlaypics=6 " +
		"WorldInput.RestChoiceBtns=6 RestChoiceTickmarks=6 RestChoiceRedCrosses=6 RestChoiceTexts=4 MultiChoiceBtns=9 MultiChoiceImages=9 FightLabels=4 " +
		"playerpicsBtn=6 playeroverlaypics=6 playeroverlaypics2=6 playerhpbar=6 playerspbar=6 ChooseMapSpellPlayerpics=6 ChooseMapSpellPlayerdeathoverlay=6 " +
		"ChooseMapSpellPlayerdeathoverlay2=6 ChooseMapSpellPlusBtns=6 ChooseMapSpellMinusBtns=6 Player0_mapspellBtns=6 Player1_mapspellBtns=6 Player2_mapspellBtns=6 " +
		"Player3_mapspellBtns=6 Player4_mapspellBtns=6 Player5_mapspellBtns=6 Player0_mapspellPics=6 Player1_mapspellPics=6 Player2_mapspellPics=6 Player3_mapspellPics=6 " +
		"Player4_mapspellPics=6 Player5_mapspellPics=6 Player0_mapspellLevel=6 Player1_mapspellLevel=6 Player2_mapspellLevel=6 Player3_mapspellLevel=6 Player4_mapspellLevel=6 " +
		"Player5_mapspellLevel=6 Player0_mapspellCharges=6 Player1_mapspellCharges=6 Player2_mapspellCharges=6 Player3_mapspellCharges=6 Player4_mapspellCharges=6 " +
		"Player5_mapspellCharges=6 ChoosableMapSpellTargetPlayerPic=6 ChoosableMapSpellTargetPlayerdeathoverlay=6 ChoosableMapSpellTargetPlayerdeathoverlay2=6 " +
		"ChoosableMapSpellTargetPlayerText=6 duration_bars=14 " +
		"FightSceneManagement.FightSpellLabels=12 MontypePanels=4 MontypePanelPics=4 MontypePanelCount=4 MontypePanelNames=4 MontypePanelKnowledgeText=4 " +
		"QuickActionButtons=9 QuickActionImages=9 QuickActionLeveloverlays=9 QuickActionRechargeoverlays=9 pl_auto_ON_sign=6 pl_auto_OFF_sign=6 hpbar_players=6 " +
		"spbar_players=6 playerpics=6 overlay_poison=6 overlay_cold=6 overlay_bleeding=6 overlay_sleep=6 overlay_stun=6 overlay_paralyse=6 overlay_death=6 " +
		"overlay_deathdouble=6 overlay_highlight=6 overlay_fledtext=6 overlaytexts=6 FightResult_playerpics=6 FightResult_exptext=6 FightResult_leveltext=6 " +
		"FightResult_gainedleveltext=6 FightResult_gainedspellskilltext=6 FightHelpQAImages=9 FightHelpQANames=9 FightHelpQAShortDescriptions=9 " +
		"PlayerStatsImages=6 PlayerStatsHitTries=6 PlayerStatsHitSuccess=6 PlayerStatsAvgDam=6 PlayerStatsDirectKills=6 PlayerStatsSpellsCast=6 " +
		"PlayerStatsSkillsUsed=6 PlayerStatsTotalDam=6 PlayerStatsDamTaken=6 AutoTactics_playerhighlights=6 AutoTactics_playerimages=6 " +
		"FightTextObjects=20 FightProjectileObjects=20 " +
		"InventoryScreenHandler.playerpics=6 playeroverlaypics=6 QAplayerpics=6 QAplayeroverlaypics=6 QABtnImages=9 SpellBooks=9 SpellSkillslot_image=8 " +
		"SpellSkillslot_text=8 WeaponActionChoiceBtns=8 WeaponActionNames=8 WeaponActionPanels=8 WeaponActionRedcrossImages=8 WeaponActionTexts=8 " +
		"WeaponActionTickedImages=8 CompareEquals=10 CompareLeftPlusses=10 CompareLeftTexts=10 CompareResultPanels=10 CompareRightPlusses=10 CompareRightTexts=10 " +
		"equipmentslot_pics=12 equipmentslot_blankpics=12 equipmentslot_frames=12 invstash_slot_pics=16 invstash_frame_pics=16 lootslot_pics=12 lootslot_frames=12 " +
		"shopslot_pics=8 shopslot_frames=8 SpellGroupBtns=11 SkillGroupBtns=5 QAChoiceBtns=8 QAChoiceImages=8 QAChoiceTexts=8 " +
		"MusicMgr.Sounds=40 MusicPieces_functions_and_menues=4 MusicPieces_ambience=12 MissSounds=2 PhysHitSounds=2 Soundplayers=8");

	// Components the scene puts on the elements of a list.
	static readonly Dictionary<string, string> element_components = new Dictionary<string, string>
	{
		{ "FightTextObjects", "FightTextBehaviour" }, { "overlaytexts", "FightTextBehaviour" }, { "FightProjectileObjects", "FightProjectileBehaviour" },
	};

	// Lists whose element i sits inside element i of another list, as a button's label inside the button
	// (hidden with it).
	static readonly Dictionary<string, string> element_parents = new Dictionary<string, string>
	{
		{ "QuestionBtnTexts", "QuestionBtns" }, { "FollowonBtnTexts", "FollowonBtns" },
	};

	// Labels that the scene holds inside their panel or button, so that they hide with it.
	static readonly Dictionary<string, string> object_parents = new Dictionary<string, string>
	{
		{ "SavingPopupHintLabel", "SavingPopupPanel" }, { "LoadingPopupHintLabel", "LoadingPopupPanel" },
		{ "RecallingMapPopupHintLabel", "RecallingMapPopupPanel" }, { "TeleportBtnText", "TeleportBtn" },
		{ "LoadingText_LoadingPopupPanel", "LoadingPopupPanel" }, { "ProcessingText_LoadingPopupPanel", "LoadingPopupPanel" },
	};

	// Components the scene puts on single objects.
	static readonly Dictionary<string, string> object_components = new Dictionary<string, string>
	{
		{ "SpellChoiceWarningLabel", "TextFade" }, { "SpellChoiceTargetWarningLabel", "TextFade" }, { "SpellBookNameLabel", "TextFade" },
		{ "FightmessageChoice_TopText", "TextFlashing" }, { "FightmessageChoice_BottomText", "TextFlashing" },
		{ "Particles_gold_fromparty_to_shop", "ParticleSystem" }, { "Particles_gold_fromshop_to_party", "ParticleSystem" }, { "Particles_gold_shopspecial", "ParticleSystem" },
	};

	// The music players loop, as the scene sets them.
	static readonly string[] looping_players = { "AudioPlayer_mapambience", "AudioPlayer_functions_and_menus" };

	// The scene's value settings, for a headless host.
	static readonly Dictionary<string, object> value_settings = new Dictionary<string, object>
	{
		{ "SceneManagement.Initstepdelay", 0f }, { "FightSceneManagement.arena_min_width", 18 }, { "FightSceneManagement.arena_min_height", 12 },
		{ "FightSceneManagement.restriction_FightTexts", 20 }, { "FightSceneManagement.alternative_HPregeneration_factor_players", 1f },
		{ "FightSceneManagement.alternative_HPregeneration_factor_monsters", 1f }, { "MusicMgr.restriction_soundplayers", 8 },
		{ "DgnBuilder.min_setid", 0 }, { "DgnBuilder.max_setid", 13 }, { "DgnBuilder.min_tileid", 0 }, { "DgnBuilder.max_tileid", 399 },
		{ "SaveLoadScript.DoC_version", "1.0" },
	};

	/// <summary>
	/// fill_list uses this count for Sprite and AudioClip lists that have no entry in list_counts.
	/// Such a list gets 400 placeholder elements named "&lt;field&gt;_0" to "&lt;field&gt;_399".
	/// </summary>
	const int default_sprite_count = 400;

	/// <summary>
	/// The component prefix carries forward. A word with a dot sets the component for itself and
	/// for every following word without one. So "MainMenuHandler.gameslotbuttons=3
	/// gameslotbuttontexts=3" stores "MainMenuHandler.gameslotbuttons" and
	/// "MainMenuHandler.gameslotbuttontexts", both 3. Only words before the first dotted word would
	/// get the "*" prefix. A later word with the same key overwrites the earlier count.
	/// </summary>
	static Dictionary<string, int> parse_counts(string spec)
	{
		Dictionary<string, int> counts = new Dictionary<string, int>();
		string component = "*";
		foreach (string word in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = word.Split('=');
			string key = kv[0];
			int dot = key.IndexOf('.');
			if (dot >= 0) { component = key.Substring(0, dot); key = key.Substring(dot + 1); }
			counts[component + "." + key] = int.Parse(kv[1]);
		}
		return counts;
	}

	/// <summary>
	/// Keyed by the first name of each roots row. Holds one GameObject per row, including rows
	/// whose component classes are all absent.
	/// </summary>
	public readonly Dictionary<string, GameObject> root_objects = new Dictionary<string, GameObject>();
	/// <summary>
	/// One empty GameObject per distinct canvas name in canvas_of, plus WoodenbackgroundCanvas.
	/// These are created before any field is filled, so scene_object can parent objects under them.
	/// </summary>
	readonly Dictionary<string, GameObject> canvases = new Dictionary<string, GameObject>();
	/// <summary>
	/// Cache that makes each named object exist once. Ordinary objects are keyed "parentname/name",
	/// so two behaviours on the same canvas asking for "NPCImage" share one object, while
	/// behaviours on different canvases get separate ones. SceneManagement's load-screen objects
	/// are keyed by bare name.
	/// </summary>
	readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
	/// <summary>
	/// Objects whose children are list elements. screen leaves them out of the "shown" names, so a
	/// holder such as "RestChoiceBtns" is not listed beside its elements "RestChoiceBtns_0" and so
	/// on.
	/// </summary>
	readonly HashSet<GameObject> list_holders = new HashSet<GameObject>();
	/// <summary>
	/// Behaviour types are looked up in this assembly, and fill_fields only touches fields declared
	/// in it.
	/// </summary>
	readonly Assembly game = Assembly.Load("Game");
	readonly TextWriter output;
	/// <summary>
	/// Fed by Debug.error_logged from the constructor on. It is emptied by take_errors, which
	/// report calls after every diff.
	/// </summary>
	readonly List<string> errors = new List<string>();
	readonly string levels_dir = Path.Combine(AppContext.BaseDirectory, "levels");
	/// <summary>
	/// The texts seen at the last report or screen. report prints only entries that are new or
	/// differ from this snapshot.
	/// </summary>
	Dictionary<string, string> last_texts = new Dictionary<string, string>();

	/// <summary>
	/// The order matters. The engine loop is reset before any object is made. The data directory is
	/// set and created before PlayerPrefs.Reload, so preferences are read from it. The seed is
	/// applied before the scene is built or any frame runs, so random draws from then on follow it.
	/// </summary>
	public SceneHost(string data_dir, int? seed, TextWriter output)
	{
		// A null writer becomes TextWriter.Null, so every later WriteLine works without a check
		// and simply prints nothing.
		this.output = output ?? TextWriter.Null;
		EngineLoop.Reset();
		Application.persistentDataPath = data_dir;
		Directory.CreateDirectory(data_dir);
		PreviewLabs.PlayerPrefs.Reload();
		if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
		Debug.error_logged += errors.Add;
		build_scene();
	}

	/// <summary>
	/// Returns null for a name the game assembly does not define. build_scene relies on this to
	/// skip absent classes in roots.
	/// </summary>
	public Type game_type(string name) { return game.GetType(name); }

	/// <summary>
	/// Tries the game assembly first, then the UnityEngine namespace in Camera's assembly, so
	/// "Camera" or "Slider" also resolve. It returns the first matching component in depth-first
	/// scene order, counting inactive objects too. It returns null if the name resolves to no type
	/// or nothing in the scene carries it.
	/// </summary>
	public Component component(string type_name)
	{
		Type t = game_type(type_name) ?? typeof(Camera).Assembly.GetType("UnityEngine." + type_name);
		if (t == null) return null;
		foreach (GameObject go in all_objects(false))
			foreach (Component c in go.GetComponents())
				if (t.IsInstanceOfType(c)) return c;
		return null;
	}

	/// <summary>
	/// Looks up by T's short Name, so T must be findable under that name by component. When nothing
	/// matches, the null result casts to a null T.
	/// </summary>
	public T get<T>() where T : Component { return (T)component(typeof(T).Name); }

	// ---------------------------------------------------------------- the scene

	void build_scene()
	{
		// Each roots row becomes one GameObject with its components added in the listed order. All
		// roots are made before any field is filled, so root_aliases lookups find every root.
		foreach (string[] r in roots)
		{
			GameObject go = new GameObject(r[0]);
			root_objects[r[0]] = go;
			// The camera root gets a Camera, which becomes Camera.main. tap and print_map depend
			// on it.
			if (r[0] == "TheCamera") { go.AddComponent<Camera>(); Camera.main = go.GetComponent<Camera>(); }
			for (int i = 1; i < r.Length; i++)
			{
				Type t = game_type(r[i]);
				if (t != null) go.AddComponent(t);
			}
		}
		// The canvases are made after the roots and before fill_fields, because scene_object
		// returns or parents under them.
		foreach (string name in canvas_of.Values.Distinct().Concat(new[] { "WoodenbackgroundCanvas" }))
			canvases[name] = new GameObject(name);
		// Only behaviours whose type comes from the game assembly get their fields filled. The
		// Camera on TheCamera is left as it is.
		foreach (GameObject root in root_objects.Values.ToList())
			foreach (Component c in root.GetComponents())
				if (c is MonoBehaviour mb && mb.GetType().Assembly == game) fill_fields(mb);
	}

	/// <summary>
	/// Walks up the base types, so a subclass of a listed behaviour shares its base's canvas. A
	/// behaviour with no canvas entry, such as anything on DM, gets its objects under its own root
	/// GameObject.
	/// </summary>
	GameObject canvas_for(MonoBehaviour mb)
	{
		for (Type t = mb.GetType(); t != null; t = t.BaseType)
			if (canvas_of.TryGetValue(t.Name, out string c)) return canvases[c];
		return mb.gameObject;
	}

	/// <summary>
	/// Resolves a field name to a GameObject in a fixed order. A canvas name returns the canvas
	/// itself. SceneManagement's load-screen names are made once and parented as
	/// load_screen_parents says. Anything else is made once per parent and placed under its panel
	/// when panel_of lists it for this behaviour. For example, WorldInput's "WarpExitBtn" goes
	/// under WarpPanel, which goes under MapOptionsPanel on MapCanvas.
	/// </summary>
	GameObject scene_object(MonoBehaviour mb, string name)
	{
		if (canvases.TryGetValue(name, out GameObject canvas)) return canvas;
		// Only SceneManagement's fields get this treatment. A null parent leaves InitLoadScreen
		// and HiddenFosterParent at the top level, outside MainmenuCanvas, so switching that
		// canvas off does not hide them.
		if (mb.GetType().Name == "SceneManagement" && load_screen_parents.TryGetValue(name, out string parent_name))
		{
			if (!made.TryGetValue(name, out GameObject ls))
			{
				ls = new GameObject(name);
				if (parent_name != null) ls.transform.SetParent(scene_object(mb, parent_name).transform);
				made[name] = ls;
			}
			return ls;
		}
		// Holders resolve recursively through scene_object. "LoadingText_LoadingPopupPanel" first
		// makes or finds LoadingPopupPanel on the behaviour's canvas, then sits under it.
		GameObject parent = object_parents.TryGetValue(name, out string holder) ? scene_object(mb, holder) : canvas_for(mb);
		// The cache key uses the parent found here, not the panel, so a panel-placed object is
		// still cached as "MapCanvas/WarpExitBtn".
		string key = parent.name + "/" + name;
		if (!made.TryGetValue(key, out GameObject go))
		{
			go = new GameObject(name);
			// The panel is looked up by the behaviour's own type name, not a base type. A subclass
			// therefore gets no panel placement from its base's entries.
			go.transform.SetParent(panel_of.TryGetValue(mb.GetType().Name + "." + name, out string panel) ? panel_object(mb, panel).transform : parent.transform);
			// Components from object_components are added once, when the object is first made. An
			// object fetched later from the cache keeps what it already has.
			if (object_components.TryGetValue(name, out string comp)) attach(go, comp);
			made[key] = go;
		}
		return go;
	}

	// A panel is a named object or an element of a list ("Optionspanels_0").
	GameObject panel_object(MonoBehaviour mb, string panel)
	{
		// The part after the last underscore is read as a list index when it parses as a whole
		// number. "Optionspanels_0" gives child 0 of the Optionspanels object.
		// "HoldingPanel_for_partypos" fails the parse on "partypos" and is treated as a plain
		// named object.
		int us = panel.LastIndexOf('_');
		if (us > 0 && int.TryParse(panel.Substring(us + 1), out int index))
			return scene_object(mb, panel.Substring(0, us)).transform.GetChild(index).gameObject;
		return scene_object(mb, panel);
	}

	void attach(GameObject go, string type_name)
	{
		// Same lookup order as component. An unknown name is ignored, and a component is added
		// only if none of that type, or a subtype of it, is already on the object.
		Type t = game_type(type_name) ?? typeof(Camera).Assembly.GetType("UnityEngine." + type_name);
		if (t != null && go.GetComponents().All(c => !t.IsInstanceOfType(c))) go.AddComponent(t);
	}

	static bool is_unity_object(Type t) { return typeof(UnityEngine.Object).IsAssignableFrom(t); }

	/// <summary>
	/// Fills each public instance field by a fixed priority. A value_settings entry wins. Unity
	/// object fields not marked HideInInspector get a scene value. Empty lists of Unity objects get
	/// a scene list. Null strings become "". Every other field keeps whatever the behaviour's own
	/// code set.
	/// </summary>
	void fill_fields(MonoBehaviour mb)
	{
		Type type = mb.GetType();
		foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields inherited from engine base classes are skipped, so only game-declared fields
			// change.
			if (f.DeclaringType.Assembly != game) continue;
			Type ft = f.FieldType;
			bool hidden = f.GetCustomAttribute<HideInInspector>() != null;
			// The setting key uses the declaring class, so an inherited field is set under its
			// base class's name.
			string setting = f.DeclaringType.Name + "." + f.Name;
			// Convert.ChangeType with the invariant culture turns the stored value into the
			// field's type. 0f stays a float for Initstepdelay, and 18 becomes an int for
			// arena_min_width. A field whose type cannot take the value throws here while the
			// scene is being built.
			if (value_settings.TryGetValue(setting, out object v)) { f.SetValue(mb, Convert.ChangeType(v, ft, CultureInfo.InvariantCulture)); continue; }
			if (is_unity_object(ft))
			{
				if (hidden) continue;
				object value = single_value(mb, f.Name, ft);
				// A null result, such as a missing level file or a field typed as a game
				// behaviour, leaves the field at its default.
				if (value != null) f.SetValue(mb, value);
			}
			else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = ft.GetGenericArguments()[0];
				IList list = (IList)f.GetValue(mb);
				// The scene's list replaces an empty one that the code starts with.
				if (list != null && (list.Count > 0 || !is_unity_object(et) || hidden)) continue;
				// Reaching this line with a non-null list means it was empty and replaceable. A
				// null list of plain values, or a hidden null list, also ends up here and gets a
				// new empty list.
				list = (IList)Activator.CreateInstance(ft);
				if (is_unity_object(et) && !hidden) fill_list(mb, f.Name, et, list);
				// When the element type is itself a List, the new list is not assigned, so such a
				// field that started null stays null.
				if (!(et.IsGenericType && et.GetGenericTypeDefinition() == typeof(List<>))) f.SetValue(mb, list);
			}
			else if (ft == typeof(string) && f.GetValue(mb) == null) f.SetValue(mb, "");
		}
	}

	/// <summary>
	/// Sprites and clips are new placeholders named after the field. A TextAsset comes from the
	/// levels folder. Other engine types get a scene object and a component of the field's type,
	/// added if missing. For example, PopupManager's Text field "DailyResetText" becomes an object
	/// under PopupCanvas, moved into DailyResetPanel, carrying a Text.
	/// </summary>
	object single_value(MonoBehaviour mb, string name, Type ft)
	{
		if (ft == typeof(Sprite)) return new Sprite(name);
		if (ft == typeof(AudioClip)) return new AudioClip(name);
		if (ft == typeof(TextAsset)) return level(name);
		if (root_aliases.TryGetValue(name, out string root))
		{
			GameObject r = root_objects[root];
			if (ft == typeof(GameObject)) return r;
			// A component-typed alias field gets the first component on that root of the field's
			// type. If none matches, it gets null and fill_fields leaves the field unset.
			return r.GetComponents().FirstOrDefault(c => ft.IsInstanceOfType(c));
		}
		if (ft.Assembly == game) return null;  // a behaviour that the code itself hands on
		GameObject go = scene_object(mb, name);
		if (ft == typeof(GameObject)) return go;
		if (ft == typeof(Transform) || ft == typeof(RectTransform)) return go.transform;
		Component component = go.GetComponents().FirstOrDefault(c => ft.IsInstanceOfType(c)) ?? go.AddComponent(ft);
		// Only the two named music players loop. Every other AudioSource keeps its default.
		if (component is AudioSource player && looping_players.Contains(name)) player.loop = true;
		return component;
	}

	/// <summary>
	/// A field's element count is looked up first under "RuntimeType.field", then under "*.field".
	/// If neither exists, Sprite and AudioClip lists get 400 elements and others get 0. Other
	/// elements are children of a holder object named after the field, renamed "field_i". For
	/// example, HelpHandler.HelpPages gets 76 entries.
	/// </summary>
	void fill_list(MonoBehaviour mb, string name, Type et, IList list)
	{
		// The runtime type of the behaviour is used, not the field's declaring type, so an
		// inherited list is counted under the subclass's name.
		string type_name = mb.GetType().Name;
		// Any TextAsset list, whatever its name, becomes the whole map list from levels().
		if (et == typeof(TextAsset)) { foreach (TextAsset t in levels()) list.Add(t); return; }
		int count;
		if (!list_counts.TryGetValue(type_name + "." + name, out count) && !list_counts.TryGetValue("*." + name, out count))
			count = (et == typeof(Sprite) || et == typeof(AudioClip)) ? default_sprite_count : 0;
		if (et == typeof(Sprite)) { for (int i = 0; i < count; i++) list.Add(new Sprite(name + "_" + i)); return; }
		if (et == typeof(AudioClip)) { for (int i = 0; i < count; i++) list.Add(new AudioClip(name + "_" + i)); return; }
		// With a count of 0, the holder is still made and registered, but the list stays empty.
		GameObject holder = scene_object(mb, name);
		list_holders.Add(holder);
		for (int i = 0; i < count; i++)
		{
			// For lists in element_parents, element i is the first child of element i of the other
			// list. QuestionBtnTexts_3, for instance, sits inside QuestionBtns_3, so hiding the
			// button hides its label.
			GameObject go = element_parents.TryGetValue(name, out string parent_list)
				? scene_object(mb, parent_list).transform.GetChild(i).GetChild(0).gameObject : holder.transform.GetChild(i).gameObject;
			go.name = name + "_" + i;
			if (element_components.TryGetValue(name, out string comp)) attach(go, comp);
			// GameObject and Transform lists take the element itself. Other element types take the
			// first matching component, adding one if missing.
			if (et == typeof(GameObject)) list.Add(go);
			else if (et == typeof(Transform) || et == typeof(RectTransform)) list.Add(go.transform);
			else list.Add(go.GetComponents().FirstOrDefault(c => et.IsInstanceOfType(c)) ?? go.AddComponent(et));
		}
	}

	// ---------------------------------------------------------------- level files

	TextAsset level(string name)
	{
		// Looks for "<fieldname>.txt" in the levels folder beside the program. A missing file
		// gives null, and the field stays unset.
		string path = Path.Combine(levels_dir, name + ".txt");
		return File.Exists(path) ? TextAsset.FromFile(path) : null;
	}

	// WorldInput.the_levels is indexed by map id: map_<id>.txt; an id without a file holds null.
	List<TextAsset> levels()
	{
		List<TextAsset> list = new List<TextAsset>();
		if (!Directory.Exists(levels_dir)) return list;
		foreach (string path in Directory.GetFiles(levels_dir, "map_*.txt"))
		{
			int id = int.Parse(Path.GetFileNameWithoutExtension(path).Substring(4));
			while (list.Count <= id) list.Add(null);
			list[id] = TextAsset.FromFile(path);
		}
		return list;
	}

	// ---------------------------------------------------------------- running

	public void Frames(float seconds)
	{
		// Rounds to the nearest number of frames, but never fewer than one. Every frame advances
		// the engine by exactly frame_time.
		int n = Math.Max(1, (int)Math.Round(seconds / frame_time));
		for (int i = 0; i < n; i++) EngineLoop.Frame(frame_time);
	}

	// Runs frames until the boot has reached the main menu (or gives up after 30 s of game time),
	// printing what changes on the way.
	public void Boot()
	{
		// The snapshot is taken before the first frame, so every text that appears during boot
		// gets printed once.
		last_texts = texts();
		Component sm = component("SceneManagement");
		BindingFlags any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		// 900 frames at 1/30 s each is the 30 seconds of game time the limit allows.
		for (int i = 0; i < 900; i++)
		{
			EngineLoop.Frame(frame_time);
			report();
			// Without a SceneManagement there is nothing to wait for, so boot stops after 32
			// frames.
			if (sm == null) { if (i > 30) break; continue; }
			// Boot is done when SceneManagement's initiated is true, nextstep is -1 and
			// inittextneedstobehidden is false. These fields are read by reflection whether public
			// or not, and a missing one makes GetField return null and the read throw.
			if ((bool)sm.GetType().GetField("initiated", any).GetValue(sm) && (int)sm.GetType().GetField("nextstep", any).GetValue(sm) == -1
				&& !(bool)sm.GetType().GetField("inittextneedstobehidden", any).GetValue(sm)) break;
		}
		report();
	}

	public void Quit()
	{
		// The engine is ended before preferences are written, so values saved during quitting
		// reach the file.
		EngineLoop.Quit();
		PreviewLabs.PlayerPrefs.Flush();
	}

	/// <summary>
	/// The first word picks the action. Anything thrown, including a missing argument's
	/// IndexOutOfRange or a bad number, is caught and printed rather than ending the loop. After a
	/// successful or failed action, one more second of frames runs and changes are reported. screen
	/// and unknown words return before that.
	/// </summary>
	public void Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
			case "click": click(w[1], w.Skip(2).ToArray()); break;
			// The text is everything after the first two words, with inner spacing kept. "type
			// NameField a b  c" sets "a b  c".
			case "type": find_object(w[1], typeof(InputField)).GetComponent<InputField>().text = rest(line, 2); break;
			case "slide": find_object(w[1], typeof(Slider)).GetComponent<Slider>().value = float.Parse(w[2], CultureInfo.InvariantCulture); break;
			case "tap": tap(int.Parse(w[1]), int.Parse(w[2])); break;
			case "wait":
				// A long wait shows what changes second by second (story pages, a fight's turns).
				for (float left = float.Parse(w[1], CultureInfo.InvariantCulture); left > 0f; left -= 1f) { Frames(Math.Min(1f, left)); report(); }
				break;
			case "screen": screen(); return;
			default: output.WriteLine("unknown command: " + w[0]); return;
			}
		}
		catch (Exception e)
		{
			// Exceptions from a clicked method arrive wrapped by reflection. The inner one is
			// printed, so the message names the game's own error.
			if (e is TargetInvocationException tie && tie.InnerException != null) e = tie.InnerException;
			output.WriteLine("EXCEPTION: " + e.GetType().Name + ": " + e.Message);
			output.WriteLine(e.StackTrace);
		}
		Frames(1f);
		report();
	}

	/// <summary>
	/// Drops the first `words` words and the spaces after each. Runs of spaces count as one gap,
	/// and too few words give "".
	/// </summary>
	static string rest(string line, int words)
	{
		string s = line.TrimStart();
		for (int i = 0; i < words; i++)
		{
			int sp = s.IndexOf(' ');
			s = sp < 0 ? "" : s.Substring(sp + 1).TrimStart();
		}
		return s;
	}

	void click(string target, string[] args)
	{
		// The target must contain a dot. Without one, Substring gets -1 and throws, and Command
		// prints that.
		int dot = target.IndexOf('.');
		Component c = component(target.Substring(0, dot));
		if (c == null) throw new ArgumentException("no component " + target.Substring(0, dot) + " in the scene");
		string method = target.Substring(dot + 1);
		// Takes the first public instance method, inherited ones included, with the given name and
		// exactly as many parameters as arguments. Among overloads of equal length, the first one
		// reflection returns is used.
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length == args.Length);
		if (m == null) throw new ArgumentException("no public method " + target + " with " + args.Length + " arguments");
		ParameterInfo[] ps = m.GetParameters();
		object[] values = new object[args.Length];
		// Enum parameters are parsed by member name, case-sensitive. Everything else converts with
		// the invariant culture, so "1.5" is a float and "3" an int regardless of locale.
		for (int i = 0; i < args.Length; i++)
			values[i] = ps[i].ParameterType.IsEnum ? Enum.Parse(ps[i].ParameterType, args[i])
				: Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
		m.Invoke(c, values);
	}

	/// <summary>
	/// Maps a tile to world space and then to screen pixels through the main camera, and stores
	/// that as the mouse position. Game code reading Input.mousePosition on the following frames
	/// sees the pointer over tile (x, y).
	/// </summary>
	public void tap(int x, int y)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(Tile.MapToWorldPosition(new Int2(x, y)));
		Input.mousePosition = s;
	}

	// Of objects with the same name (e.g. a Text and an InputField on two canvases), the one that carries
	// the wanted component is meant.
	public GameObject find_object(string name, Type carrying = null)
	{
		List<GameObject> found = all_objects(false).Where(g => g.name == name).ToList();
		if (found.Count == 0) throw new ArgumentException("no object " + name + " in the scene");
		if (carrying != null && found.Any(g => g.GetComponents().Any(carrying.IsInstanceOfType)))
			found = found.Where(g => g.GetComponents().Any(carrying.IsInstanceOfType)).ToList();
		return found.FirstOrDefault(g => g.activeInHierarchy) ?? found[0];
	}

	// ---------------------------------------------------------------- output

	public IEnumerable<GameObject> all_objects(bool active_only, GameObject except = null)
	{
		Stack<GameObject> todo = new Stack<GameObject>(GameObject.roots.AsEnumerable().Reverse());
		while (todo.Count > 0)
		{
			GameObject go = todo.Pop();
			// An inactive object is skipped together with its whole subtree when active_only is
			// set. The except object and its subtree are always skipped. && binds tighter than ||,
			// so except applies even when active_only is false.
			if (active_only && !go.activeSelf || go == except) continue;
			yield return go;
			for (int i = go.transform.childCount - 1; i >= 0; i--) todo.Push(go.transform.GetChild(i).gameObject);
		}
	}

	// The objects on screen: active, not staged under the scene's invisible HiddenFosterParent, not on a
	// covered canvas, and not slid out of view.
	IEnumerable<GameObject> seen_objects()
	{
		// HiddenFosterParent is cached under its bare name by scene_object. If SceneManagement
		// never asked for it, hidden is null and nothing is excluded by that rule.
		made.TryGetValue("HiddenFosterParent", out GameObject hidden);
		List<GameObject> covered = covered_canvases();
		return all_objects(true, hidden).Where(go => !covered.Any(c => is_under(go, c)) && in_view(go));
	}

	// The code slides a popup out of view by its anchors (PopupManager): an object whose box, its
	// anchors taken through those of its parents as fractions of the screen, lies wholly off the
	// screen is not seen.
	static bool in_view(GameObject go)
	{
		// The box starts as the whole parent, 0 to 1. Each level maps it through that transform's
		// anchors into its parent's fractions. A child filling a popup whose x anchors are 1.2 and
		// 2.0 ends at x0 = 1.2 and x1 = 2.0, so it fails x0 < 1 and is not seen.
		float x0 = 0f, y0 = 0f, x1 = 1f, y1 = 1f;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			RectTransform r = (RectTransform)t;
			float w = r.anchorMax.x - r.anchorMin.x, h = r.anchorMax.y - r.anchorMin.y;
			x0 = r.anchorMin.x + x0 * w; x1 = r.anchorMin.x + x1 * w;
			y0 = r.anchorMin.y + y0 * h; y1 = r.anchorMin.y + y1 * h;
		}
		// The comparisons are strict, so a box that only touches the screen edge, such as x from
		// 1.0 to 2.0, counts as out of view.
		return x1 > 0f && x0 < 1f && y1 > 0f && y0 < 1f;
	}

	// Every non-empty Text on screen, by object name.
	public Dictionary<string, string> texts()
	{
		Dictionary<string, string> result = new Dictionary<string, string>();
		foreach (GameObject go in seen_objects())
			foreach (Component c in go.GetComponents())
			{
				// An input field shows what is typed in it.
				string shown = c is Text t && t.enabled ? t.text : c is InputField f && f.enabled ? f.text : null;
				if (string.IsNullOrEmpty(shown)) continue;
				string key = go.name;
				// Repeated object names get "#2", "#3" and so on in scene order. An object with
				// both a Text and an InputField yields two entries.
				for (int n = 2; result.ContainsKey(key); n++) key = go.name + "#" + n;
				result[key] = shown;
			}
		return result;
	}

	// The full-screen menu canvases are drawn over the main menu and the world map (the options open over the map).
	List<GameObject> covered_canvases()
	{
		// All seven canvases named here are values in canvas_of, so the indexers always find them.
		// If any of these five is active, both the main menu and the map canvas count as covered.
		string[] covering = { "OptionsCanvas", "CreditsCanvas", "HelpCanvas", "CharGenCanvas", "CinematicCanvas" };
		if (!covering.Any(c => canvases[c].activeSelf)) return new List<GameObject>();
		return new List<GameObject> { canvases["MainmenuCanvas"], canvases["MapCanvas"] };
	}

	public string text_of(string name)
	{
		// Takes the first Text on the object find_object chooses without a component preference,
		// so a same-named object without a Text can be picked and give null.
		Text t = find_object(name).GetComponents().OfType<Text>().FirstOrDefault();
		return t == null ? null : t.text;
	}

	public List<string> take_errors()
	{
		// Returns each logged error once: the copy is handed out and the list emptied.
		List<string> e = new List<string>(errors);
		errors.Clear();
		return e;
	}

	void report()
	{
		// Texts that vanished print nothing. Only new or changed entries print, with continuation
		// lines indented by four spaces.
		Dictionary<string, string> now = texts();
		foreach (KeyValuePair<string, string> kv in now)
			if (!last_texts.TryGetValue(kv.Key, out string before) || before != kv.Value)
			{
				// A text that only grew by lines (a log) shows what was added.
				string shown = before != null && before.Length > 0 && kv.Value.Length > before.Length && kv.Value.StartsWith(before)
					&& kv.Value[before.Length] == '\n' ? kv.Value.Substring(before.Length).TrimStart('\n') : kv.Value;
				output.WriteLine(kv.Key + ": " + shown.Replace("\n", "\n    "));
			}
		// The snapshot is replaced after printing, so an unchanged text prints once only.
		last_texts = now;
		foreach (string e in take_errors()) output.WriteLine("ERROR: " + e);
	}

	void screen()
	{
		// Prints every visible text in full, unlike report's diff, and the snapshot is reset
		// afterwards so the next report does not repeat it.
		foreach (KeyValuePair<string, string> kv in texts()) output.WriteLine(kv.Key + ": " + kv.Value.Replace("\n", "\n    "));
		foreach (GameObject go in all_objects(true))
			foreach (AudioSource a in go.GetComponents().OfType<AudioSource>())
				if (a.isPlaying) output.WriteLine("playing: " + go.name + " " + (a.clip == null ? "-" : a.clip.name) + " volume " + a.volume);
		// Panels, ticks and buttons carry the scene's own labels and no text: their names are shown.
		string shown = string.Join(", ", seen_objects().Where(g => !list_holders.Contains(g)
			&& System.Text.RegularExpressions.Regex.IsMatch(g.name, "(Panel|Ticked|Btns?|Btns?_[0-9]+|Buttons_[0-9]+)$")).Select(g => g.name));
		if (shown.Length > 0) output.WriteLine("shown: " + shown);
		last_texts = texts();
		print_map();
	}

	static bool is_under(GameObject g, GameObject ancestor)
	{
		for (Transform t = g.transform.parent; t != null; t = t.parent) if (t.gameObject == ancestor) return true;
		return false;
	}

	void print_map()
	{
		// An empty map has width 0 and prints nothing. The map also stays hidden while a covering
		// canvas is up, or when neither the map nor the fight canvas is active.
		Int2 size = Tile.GetMapSize();
		// The menu screens cover the map; it shows with the world or a fight.
		if (size.x == 0 || Camera.main == null || covered_canvases().Count > 0 || !canvases["MapCanvas"].activeSelf && !canvases["FightCanvas"].activeSelf) return;
		Vector3 c = Camera.main.transform.position;
		// The tile under the camera is its world position divided by tile_distance and rounded,
		// and it becomes the centre of the printout.
		int cx = (int)Math.Round(c.x / Tile.tile_distance), cy = (int)Math.Round(c.y / Tile.tile_distance);
		Component tp = component("TileParameters");
		// Without a TileParameters component, or its give_tile_walkproperty method, every ground
		// tile prints as '.'.
		MethodInfo walk = tp == null ? null : tp.GetType().GetMethod("give_tile_walkproperty");
		output.WriteLine("map " + size.x + "x" + size.y + " around " + cx + "," + cy + ":");
		// Rows run from cy+10 down to cy-10, the highest y printed first, each 41 cells wide from
		// cx-20 to cx+20. Each row is prefixed by its y padded to four characters.
		for (int y = cy + 10; y >= cy - 10; y--)
		{
			char[] row = new char[41];
			for (int x = cx - 20; x <= cx + 20; x++) row[x - cx + 20] = cell(new Int2(x, y), walk, tp);
			output.WriteLine(y.ToString().PadLeft(4) + " " + new string(row));
		}
		output.WriteLine("legend: @ party, H hero in a fight, M monsters, N person, D door, C chest, o object, T text, F fountain, ^ landmark, . ground, # blocked, (blank) nothing");
	}

	static char cell(Int2 p, MethodInfo walk, Component tp)
	{
		// Layers are checked in a fixed priority, and the first hit decides. The order is layer 2
		// actors, layer 9 people, layer 7 objects, layer 10 texts, layer 1 landmarks, then layer 0
		// ground. A negative set means the layer is empty at that tile.
		TileInfo actor = Tile.GetTile(p, 2);
		if (actor.set == 13) return '@';
		if (actor.set == 9) return 'H';
		if (actor.set >= 0) return 'M';
		if (Tile.GetTile(p, 9).set >= 0) return 'N';
		if (Tile.GetTile(p, 7).set >= 0)
		{
			int trig = Tile.GetTrigger(p, 7);
			// On layer 7 the trigger picks the letter. Above 100 gives 'C', so 101 is 'C' but 100
			// is 'o'. 2 to 8 gives 'D', so 5 is 'D'. Anything else, such as 1 or 9, gives 'o'.
			return trig > 100 ? 'C' : (trig >= 2 && trig <= 8 ? 'D' : 'o');
		}
		if (Tile.GetTile(p, 10).set >= 0) return 'T';
		TileInfo landmark = Tile.GetTile(p, 1);
		// Only set 4 with tile 124 or 125 prints as 'F'. Any other landmark tile prints '^'.
		if (landmark.set == 4 && (landmark.tile == 124 || landmark.tile == 125)) return 'F';
		if (landmark.set >= 0) return '^';
		TileInfo ground = Tile.GetTile(p, 0);
		if (ground.set < 0) return ' ';
		if (walk == null) return '.';
		// The walk method is called with the ground's set and tile, and must return a bool. True
		// prints '.', false prints '#'.
		return (bool)walk.Invoke(tp, new object[] { ground.set, ground.tile }) ? '.' : '#';
	}
}
