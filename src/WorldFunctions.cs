/*
 * Builds, for each of six party members, the spells and daily skills they can use on the map,
 * shows them as rows of six buttons that can be paged, and carries out a use when a button or a
 * target portrait is clicked. passively_determine_mapspell_multichoices fills parallel per-player
 * lists on w_scene, and display_mapspells and react_to_MapSpellClicked both read them, so it must
 * run first. A click either applies its effect at once or stores the pending action in the
 * mapspell_ fields and opens the target screen. PlayerSpellTarget_clicked later reads those
 * fields. A successful use costs mana or a daily charge and records progress toward the next
 * level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class WorldFunctions {
	/// <summary>
	/// Read only in execute_ressurect, to get the SaveLoadScript difficulty for the experience
	/// penalty.
	/// </summary>
	public GameObject DM;
	public WorldInput w_scene;

	[HideInInspector]
	public List<Playerclass> players;

	/// <summary>
	/// Set by react_to_MapSpellClicked and read by PlayerSpellTarget_clicked, so they carry the
	/// chosen action between the button click and the target click. The healing aura also reads
	/// mapspell_difficulty.
	/// </summary>
	private string mapspell_target_type;
	private int mapspell_caster;
	private int mapspell_id;
	private int mapspell_level;
	private int mapspell_difficulty;

	/// <summary>
	/// Rebuilds every list, so every row starts again on its first page. Then it clears both
	/// warnings, hides the target panel and shows the chooser.
	/// </summary>
	public void determine_and_show_mapspell_multichoices() {
		passively_determine_mapspell_multichoices();
		for (int pl = 0; pl < 6; pl++) {display_mapspells(pl);}
		w_scene.SpellChoiceWarningLabel.GetComponent<Text>().text=string.Empty;
		w_scene.SpellChoiceTargetWarningLabel.GetComponent<Text>().text=string.Empty;
		w_scene.ChooseMapSpellTargetPanel.SetActive(false);
		w_scene.ChooseMapSpellPanel.SetActive(true);
	}

	/// <summary>
	/// For each player, it fills four lists of equal length: type, id, level and executable. It
	/// also resets the page offset to 0, and the four lists share one index per entry. Ids start at
	/// 1, so entry 0 of the spell and skill tables is never offered. A dead player gets empty
	/// lists, so that row shows no buttons.
	/// </summary>
	public void passively_determine_mapspell_multichoices() {
		bool dummybool=true;
		w_scene.ChoosableSpellSkillType=new List<List<string>>();
		w_scene.ChoosableSpellSkillId=new List<List<int>>();
		w_scene.ChoosableSpellSkillLevels=new List<List<int>>();
		w_scene.ChoosableSpellSkillExecutable=new List<List<bool>>();
		w_scene.ChoosableSpellSkill_firstshown=new List<int>();
		for (int pl = 0; pl < 6; pl++) {//show unique chracter info
			w_scene.ChooseMapSpellPlayerpics[pl].GetComponent<Image>().sprite=w_scene.pic_ref.give_playerclass_pic(players[pl].plclass,players[pl].plpic_index);

			//now prepare all uses:
			List<string> scan_types=new List<string>();
			List<int> scan_ids=new List<int>();
			List<int> scan_levels=new List<int>();
			List<bool> scan_allowed=new List<bool>();
			if (players[pl].plhp>0) {
				w_scene.ChooseMapSpellPlayerdeathoverlay[pl].SetActive(false);
				w_scene.ChooseMapSpellPlayerdeathoverlay2[pl].SetActive(false);

				//spells first
				for (int i = 1; i<players[pl].plspelllevels.Count; i++) {
					int prof=players[pl].what_is_spell_prof(i,true);
					// The offered level is the highest one the player's proficiency allows, so map
					// casts always use that level.
					int maxlevel=w_scene.spell_ref.max_spelllevel_at_prof(i,prof);
					if (prof>0 && w_scene.spell_ref.spells_data[i].spell_usable_in_mapview) {
						scan_types.Add("spell");
						scan_ids.Add(i);
						scan_levels.Add(maxlevel);

						int manacost=w_scene.spell_ref.manacost_by_level(i,maxlevel);
						// Usable only when current mana covers that level's cost. With plsp 10 and
						// cost 12 the spell is still listed, but clicking it shows the mana
						// warning.
						if (manacost<=players[pl].plsp) {scan_allowed.Add(true);}
						else {scan_allowed.Add(false);}
					}
				}
				//and now skills:
				for (int i = 1; i<players[pl].plskilllevels.Count; i++) {
					int prof=players[pl].what_is_skill_prof(i,true);
					int maxlevel=w_scene.skill_ref.max_skilllevel_at_prof(i,prof);
					// Only skills of type "daily" that are usable in map view are offered. They
					// are usable while the tracker still holds charges.
					if (prof>0 && w_scene.skill_ref.skills_data[i].skilltype.Equals("daily") & w_scene.skill_ref.skills_data[i].skill_usable_in_mapview==dummybool) {
						scan_types.Add("skill");
						scan_ids.Add(i);
						scan_levels.Add(maxlevel);
						scan_allowed.Add(players[pl].what_is_tracker(i)>0);
					}
				}
			} else {
				w_scene.ChooseMapSpellPlayerdeathoverlay[pl].SetActive(true);
				w_scene.ChooseMapSpellPlayerdeathoverlay2[pl].SetActive(true);
			}
			// Empty lists are added too, so the position in each outer list always matches the
			// player index.
			w_scene.ChoosableSpellSkillType.Add(scan_types);
			w_scene.ChoosableSpellSkillId.Add(scan_ids);
			w_scene.ChoosableSpellSkillLevels.Add(scan_levels);
			w_scene.ChoosableSpellSkillExecutable.Add(scan_allowed);
			w_scene.ChoosableSpellSkill_firstshown.Add(0);
		}
	}

	/// <summary>
	/// Fills six slots from the page offset onward. With firstshown 6 and 8 entries, slots 0 and 1
	/// show entries 6 and 7 and slots 2 to 5 are hidden.
	/// </summary>
	public void display_mapspells(int pl) {
		for (int i=0; i<6; i++) {
			int scan_which = w_scene.ChoosableSpellSkill_firstshown[pl]+i;
			if (scan_which<w_scene.ChoosableSpellSkillType[pl].Count & scan_which<w_scene.ChoosableSpellSkillId[pl].Count) {
				string kind = w_scene.ChoosableSpellSkillType[pl][scan_which];
				int level=w_scene.ChoosableSpellSkillLevels[pl][scan_which];
				w_scene.ChooseMapSpellLevel[pl][i].GetComponent<Image>().sprite=w_scene.pic_ref.give_romannumber_overlay(level);
				if (kind.Equals("spell")) {
					int spellid=w_scene.ChoosableSpellSkillId[pl][scan_which];
					int manacost=w_scene.spell_ref.manacost_by_level(spellid,level);
					// Shows how many casts current mana pays for. With plsp 25 and cost 8 that is
					// 3.
					int num_charges=players[pl].plsp/Mathf.Max(1,manacost); //beware! division by zero -> crash!
					w_scene.ChooseMapSpellPics[pl][i].GetComponent<Image>().sprite=w_scene.pic_ref.give_spell_pic(spellid);
					w_scene.ChooseMapSpellCharges[pl][i].GetComponent<Image>().sprite=w_scene.pic_ref.give_charges_overlay(num_charges);
				}
				else if (kind.Equals("skill")) {
					int skillid=w_scene.ChoosableSpellSkillId[pl][scan_which];
					// For a skill, the charges are the tracker count itself.
					int num_charges=players[pl].what_is_tracker(skillid);
					w_scene.ChooseMapSpellPics[pl][i].GetComponent<Image>().sprite=w_scene.pic_ref.give_skill_pic(skillid);
					w_scene.ChooseMapSpellCharges[pl][i].GetComponent<Image>().sprite=w_scene.pic_ref.give_charges_overlay(num_charges);
				}
				else {Debug.LogError("unknown spellskill type for a map action: "+kind);}
				w_scene.ChooseMapSpellBtns[pl][i].SetActive(true);
			}
			else {
				w_scene.ChooseMapSpellBtns[pl][i].SetActive(false);
			}
		}
		// The minus button appears once past the first page. The plus button appears while entries
		// exist beyond the six shown: in the 8-entry, offset-6 case, 8 > 12 is false, so it is
		// hidden.
		w_scene.ChooseMapSpellMinusBtns[pl].SetActive(w_scene.ChoosableSpellSkill_firstshown[pl]>0);
		w_scene.ChooseMapSpellPlusBtns[pl].SetActive(w_scene.ChoosableSpellSkillType[pl].Count > w_scene.ChoosableSpellSkill_firstshown[pl]+6);
	}

	/// <summary>
	/// Second step of a targeted use. pltarget is a player index, and the action comes from the
	/// stored mapspell_ fields. When a target is invalid, it shows a warning and charges nothing,
	/// so another target can be picked.
	/// </summary>
	public void PlayerSpellTarget_clicked(int pltarget) {
		int difficulty=0+mapspell_difficulty;
		int caster=0+mapspell_caster;
		int level=0+mapspell_level;
		int spell;
		//determine target:
		if (mapspell_target_type.Equals("spell")) {
			spell=0+mapspell_id;
			//now determine purpose:
			bool successful_use=false;
			switch (spell) {
			// Heals a living target. On a dead one it rolls to revive.
			case 14: //revive (& heal)
				successful_use=true;
				if (players[pltarget].plhp>0) {
					w_scene.Music_mgr.play_spell_sound("blessing");
					execute_heal(caster,pltarget,level);
					w_scene.MessageText.GetComponent<Text>().text=players[pltarget].playername.ToUpper()+" RECEIVED HEALING.";
				}
				else {//is dead
					// Random.Range on ints gives 0 to 99. At difficulty 0, rolls 0 to 20 succeed
					// (21 in 100). A failed roll still counts as a use, so mana is spent.
					int revivescore=Random.Range(0,100);
					if (revivescore>20-difficulty) {
						w_scene.MessageText.GetComponent<Text>().text="YOU FAILED TO REVIVE "+players[pltarget].playername.ToUpper();
						w_scene.Music_mgr.play_spell_sound("playerdeath");
						//nothing happens
					}
					else {
						// Level 5 and roll 10 give 5-10-0 = -5, and the Min keeps this at -1 or
						// lower. execute_ressurect then restores 35+Max(-35,-20) = 15% HP and
						// takes 35+10 = 45% of the next-level experience.
						int negative_level=Mathf.Min(-1,level-10-revivescore/20);
						execute_ressurect(caster,pltarget,negative_level);
						//do ressurect, but with a penalty
						w_scene.Music_mgr.play_spell_sound("blessing");
						w_scene.MessageText.GetComponent<Text>().text="YOU MANAGED TO CRUDELY REVIVE "+players[pltarget].playername.ToUpper()+". HE LOST SOME EXP.";
					}
				}
				break;
			case 48: //ressurect
				// A living target is refused here with no cost.
				if (players[pltarget].plhp>0) { //invalid targeting
					w_scene.SpellChoiceTargetWarningLabel.GetComponent<TextFade>().show_text(players[pltarget].playername.ToUpper()+" is not dead.");
				}
				else { //though it may look like it, there is only one way to get here!
					successful_use=true;
					execute_ressurect(caster,pltarget,level);
					w_scene.Music_mgr.play_spell_sound("blessing");
					w_scene.MessageText.GetComponent<Text>().text=players[pltarget].playername.ToUpper()+" WAS REVIVED!";
				}
				break;
			default:
				Debug.LogError("spell "+spell+" not expected in mapspell target click");
				break;
			}
			if (successful_use) {
				record_spelluse(caster,spell,level,difficulty);
				w_scene.abort_choosespell_Btn_click();
				w_scene.update_hpspdisplay();
			}
		}
		else if (mapspell_target_type.Equals("skill")) {
			int skill=0+mapspell_id;
			bool successful_use=false;
			switch (skill) {
			// The skill heals at level+1, and a dead target is refused.
			case 28: //heal
				if (players[pltarget].plhp>0) {
					successful_use=true;
					w_scene.Music_mgr.play_spell_sound("blessing");
					execute_heal(caster,pltarget,level+1);
					w_scene.MessageText.GetComponent<Text>().text=players[pltarget].playername.ToUpper()+" RECEIVED HEALING.";
				}
				else { //invalid targeting
					successful_use=false;
					w_scene.SpellChoiceTargetWarningLabel.GetComponent<TextFade>().show_text(players[pltarget].playername.ToUpper()+" is beyond your healing hand's power.");
				}
				break;
			default:
				Debug.LogError("skill "+skill+" not expected in mapspell target click");
				break;
			}
			if (successful_use) {
				record_daily_skilluse(caster,skill,level,difficulty);
				w_scene.abort_choosespell_Btn_click();
				w_scene.update_hpspdisplay();
			}
		}
		else {Debug.LogError("invalivid type to be clicking target for: "+mapspell_target_type);}
	}

	/// <summary>
	/// Shows each player's portrait with an HP percentage or a dead marker, then opens the target
	/// panel. The chooser panel stays active.
	/// </summary>
	private void show_targetchoice_screen() {
		for (int i =0;i<6;i++) {
			w_scene.ChoosableMapSpellTargetPlayerPic[i].GetComponent<Image>().sprite=w_scene.pic_ref.give_playerclass_pic(players[i].plclass,players[i].plpic_index);
			if (players[i].plhp>0) {
				w_scene.ChoosableMapSpellTargetPlayerdeathoverlay[i].SetActive(false);
				w_scene.ChoosableMapSpellTargetPlayerdeathoverlay2[i].SetActive(false);
				// This uses integer percent: 45 of 60 gives 75. Only 100 or more counts as full,
				// so 59 of 60 shows "ON 98% HEALTH".
				int hpperc=100*players[i].plhp/Mathf.Max(1,players[i].plhpmax);
				string new_text="ON "+hpperc+"% HEALTH";
				if (hpperc>99) {new_text="FULLY HEALED";}
				w_scene.ChoosableMapSpellTargetPlayerText[i].GetComponent<Text>().text=players[i].playername.ToUpper()+"\n" +new_text;
			} else {
				w_scene.ChoosableMapSpellTargetPlayerdeathoverlay[i].SetActive(true);
				w_scene.ChoosableMapSpellTargetPlayerdeathoverlay2[i].SetActive(true);
				w_scene.ChoosableMapSpellTargetPlayerText[i].GetComponent<Text>().text=players[i].playername.ToUpper()+"\n@@DEAD@@";
			}
		}
		w_scene.ChooseMapSpellTargetPanel.SetActive(true);
	}


	/// <summary>
	/// Heals a random percentage of missing HP plus a flat amount, capped at max HP, and only for a
	/// living target. At level 2 with 40/100 HP, the percentage is 12 to 15 and the flat amount 25
	/// to 32. With 12 and 25: 60*12/100+25 = 32, giving 72 HP.
	/// </summary>
	private void execute_heal(int pl,int pltarget,int level) {
		if (players[pltarget].plhp>0) {
			int currenthp=players[pltarget].plhp;
			int maxhp=players[pltarget].plhpmax;
			int percentofremaining=3+level*4+Random.Range(1,2*level+1);
			int flatamount=12+6*level+Random.Range(1,4*level+1);
			int healing=(maxhp-currenthp)*percentofremaining/100+flatamount;
			players[pltarget].plhp=Mathf.Min(players[pltarget].plhpmax,healing+players[pltarget].plhp);
		}
	}

	/// <summary>
	/// Only acts on a dead target. HP becomes 35+4*level percent of max, clamped to 0..100; level
	/// 16 gives 99%. SP becomes max SP divided by 8 to 19. The experience loss is Max(2,35-2*level)
	/// percent of the next-level requirement; level 16 gives 3%.
	/// </summary>
	private void execute_ressurect(int pl,int pltarget,int level) {
		if (players[pltarget].plhp<1) {
			players[pltarget].plhp=0+players[pltarget].plhpmax*Mathf.Min(100,35+Mathf.Max(-35,level*4))/100;
			players[pltarget].plsp=0+players[pltarget].plspmax/Random.Range(8,20);
			int negative_exp=players[pltarget].what_exp_needed_for_next_level(0,DM.GetComponent<SaveLoadScript>().difficulty)
							*Mathf.Max(2,35-level*2)/100;
			players[pltarget].lose_exp(negative_exp);
		}
		else {
			Debug.LogError("player "+pltarget+" targetted for ressurect but he is not dead.");
		}
	}

	/// <summary>
	/// Trades HP for SP. The SP gain is capped by missing mana, and the HP loss is capped to leave
	/// 1 HP and to be no more than the SP gained. Example: qlevel 2 with HP 80/100 and SP 10/50
	/// gives a restore of 26 and a loss of min(44,26) = 26, so HP 54 and SP 36.
	/// </summary>
	private string execute_mapspell_dark_channeling(int pl,int qlevel) {
		string channel_message=string.Empty;
		int plhp=players[pl].plhp;
		int plhpmax=players[pl].plhpmax;
		int plsp=players[pl].plsp;
		int plspmax=players[pl].plspmax;
		int tryping=38+qlevel*7;
		int trytloss=32+qlevel*6;
		int sp_restore=Mathf.Min(tryping*plspmax/100,plspmax-plsp);
		int hp_loss=Mathf.Min(trytloss*plhpmax/100,plhp-1);
		hp_loss=Mathf.Min(hp_loss,sp_restore);
		// With SP 15/20 the restore is 5, so the loss is below 10. It becomes 0 and mana is filled
		// completely.
		if (hp_loss<10) {hp_loss=0;sp_restore=plspmax-plsp;} //if gain is full, give it fully
		if (hp_loss==0) {channel_message=players[pl].playername+" caresses the handle of death's door, gaining full mana while losing no health!";}
		else {channel_message=players[pl].playername+" channels his life force to regain mana!";}
		players[pl].plhp=players[pl].plhp-hp_loss;
		players[pl].plsp=players[pl].plsp+sp_restore;
		return channel_message;
	}
	/// <summary>
	/// Duration and strength keep the larger of the new and current values, so a weaker recast
	/// never shortens the effect. The initial value is reset to the resulting duration. qlevel 2
	/// gives 140 and 14.
	/// </summary>
	private void execute_mapspell_wizardeye(int pl,int qlevel) {
		w_scene.party.wizardeyespellduration=Mathf.Max(80+30*qlevel,w_scene.party.wizardeyespellduration);
		w_scene.party.wizardeyespellduration_initial=0+w_scene.party.wizardeyespellduration;
		w_scene.party.wizardeyespellstrength=Mathf.Max(8+3*qlevel,w_scene.party.wizardeyespellstrength);
		w_scene.reset_mapspell_pics();
	}
	/// <summary>
	/// Uses the same keep-the-larger rule as the wizard eye, here with duration 40+10*qlevel and
	/// strength 20+4*qlevel.
	/// </summary>
	private void execute_mapspell_invisibility(int pl,int qlevel) {
		w_scene.party.invisibilityspellduration=Mathf.Max(40+10*qlevel,w_scene.party.invisibilityspellduration);
		w_scene.party.invisibilityspellduration_initial=0+w_scene.party.invisibilityspellduration;
		w_scene.party.invisibilityspellstrength=Mathf.Max(20+4*qlevel,w_scene.party.invisibilityspellstrength);
		w_scene.reset_mapspell_pics();
	}
	/// <summary>
	/// Public and without a caster. It uses the same keep-the-larger rule, with duration
	/// 280+50*qlevel.
	/// </summary>
	public void execute_mapspell_light(int qlevel) {
		w_scene.party.lightspellduration=Mathf.Max(280+50*qlevel,w_scene.party.lightspellduration);
		w_scene.party.lightspellduration_initial=0+w_scene.party.lightspellduration;
		w_scene.party.lightspellstrength=Mathf.Max(105+20*qlevel,w_scene.party.lightspellstrength);
		w_scene.reset_mapspell_pics();
	}
	/// <summary>
	/// Heals every living player by the same amount, capped at max HP. It uses the stored
	/// mapspell_difficulty, so it depends on the last click's difficulty.
	/// </summary>
	private void execute_mapspell_healingaura(int pl,int qlevel) {
		for (int i=0;i<6;i++) {
			if (players[i].plhp>0) {
				int MaximumSpeedBonus=(10+10*Mathf.Max(0,3)+10*Mathf.Max(0,2)+10*Mathf.Max(0,1));
				int normalizedspeed=(17-qlevel+mapspell_difficulty)*MaximumSpeedBonus/10; //for illustration of formula
				int healingbase=200+qlevel*(40-2*mapspell_difficulty)-mapspell_difficulty*10; //for illustration of formula 'healing_base'
				if (qlevel>4) {healingbase+=30*(qlevel-4);} //for illustration of formula 'healing_base'
				// MaximumSpeedBonus is 70, so the speed is 7*(17-qlevel+difficulty). At qlevel 3
				// and difficulty 0: speed 98, base 320, healing 313. At qlevel 16 it is speed 7
				// and base 1200, for 84.
				int healing=healingbase*normalizedspeed/100;
				players[i].plhp=Mathf.Min(players[i].plhpmax,healing+players[i].plhp);
			}
		}
	}

	/// <summary>
	/// Subtracts that level's mana cost, then passes progress data to the player. When the player
	/// reports an advance, the spell rises one level and the quick action is checked for the new
	/// level.
	/// </summary>
	private void record_spelluse(int pl,int spellid,int level,int difficulty) {
		//substract mana
		int manacost=w_scene.spell_ref.manacost_by_level(spellid,level);
		players[pl].plsp=players[pl].plsp-manacost;
		//keep track of spell progress
		bool advanced=players[pl].record_spelluse(spellid,
                                                  w_scene.spell_ref.spells_data[spellid].spellrepeatstoadvance,
                                                  difficulty,
                                                  w_scene.spell_ref.spells_data[spellid].maxlevel_by_playerclass[players[pl].plclass]);
		if (advanced) {
			players[pl].raise_spelllevel_safely_by(spellid,1);
			w_scene.party.check_whether_spellquickaction_needs_new_level(pl,spellid);
			Debug.Log("spell increase in map view!");
		}
	}
	/// <summary>
	/// Takes one charge from the tracker, then records progress toward the next skill level.
	/// </summary>
	private void record_daily_skilluse(int pl,int skillid,int level,int difficulty) {
		//use up a charge
		players[pl].add_to_tracker(skillid,-1);
		//keep track of skill progress
		players[pl].record_skilluse(skillid,
		                            w_scene.skill_ref.skills_data[skillid].skillrepeatstoadvance,
		                            difficulty,
		                            w_scene.skill_ref.skills_data[skillid].maxlevel_by_playerclass[players[pl].plclass]);
	}

	/// <summary>
	/// raster_id is player*100 plus the slot on screen; the page offset turns the slot into a list
	/// index. Example: 203 with firstshown[2] = 6 gives player 2, entry 9. All four lists are
	/// bounds-checked before use.
	/// </summary>
	public void react_to_MapSpellClicked(int raster_id,int difficulty) {
		int pl=raster_id/100;
		int pos=raster_id-100*pl+w_scene.ChoosableSpellSkill_firstshown[pl];
		if (w_scene.ChoosableSpellSkillExecutable.Count>pl & w_scene.ChoosableSpellSkillType.Count>pl & w_scene.ChoosableSpellSkillLevels.Count>pl & w_scene.ChoosableSpellSkillId.Count>pl) {
			if (w_scene.ChoosableSpellSkillExecutable[pl].Count>pos & w_scene.ChoosableSpellSkillType[pl].Count>pos & w_scene.ChoosableSpellSkillLevels[pl].Count>pos & w_scene.ChoosableSpellSkillId[pl].Count>pos) {
				if (w_scene.ChoosableSpellSkillExecutable[pl][pos]) {
					if (w_scene.ChoosableSpellSkillType[pl][pos].Equals("spell")) { //is a spell
						int spell=w_scene.ChoosableSpellSkillId[pl][pos];
						bool could_be_successful=false; //e.g. dont go to target selection if there is nothing to unlock...
						mapspell_id=0+spell;
						mapspell_level=0+w_scene.ChoosableSpellSkillLevels[pl][pos];
						mapspell_caster=0+pl;
						mapspell_target_type="spell";
						mapspell_difficulty=0+difficulty;
						//figure out clicked spell and act out: 14)heal 48)ressurect 10)unlock
						int syowaspell=spell;
						switch (syowaspell) {
						case 10:
							// Spell 10 marks itself so the general charge below is skipped. It
							// pays through its own record_spelluse only when something can be
							// opened; otherwise it shows a warning and costs nothing.
							could_be_successful=true;
							if (w_scene.number_of_openable_things()>0) {
								// Level 5 gives 5+15+(5-3)*2 = 24.
								w_scene.unlockspellbenefit=5+mapspell_level*3;
								if (mapspell_level>3) {w_scene.unlockspellbenefit+=(mapspell_level-3)*2;}
								record_spelluse(pl,spell,mapspell_level,difficulty); //no player log here yet: this is a map click!
								w_scene.update_hpspdisplay();
								w_scene.abort_choosespell_Btn_click();
								w_scene.OpenBtn_clicked();
							}
							else {w_scene.SpellChoiceWarningLabel.GetComponent<TextFade>().show_text("There is no locked door or chest near you.");}
							break;
						// The untargeted spells here apply at once and are charged by the check
						// after the switch.
						case 13: //light
							w_scene.Music_mgr.play_spell_sound("blessing");
							execute_mapspell_light(mapspell_level);
							w_scene.MessageText.GetComponent<Text>().text="\nYOU CAST LIGHT.";
							break;
						// The targeted spells open the target screen. The pending action is
						// already stored, and the charge waits for PlayerSpellTarget_clicked.
						case 14: //heal
							show_targetchoice_screen();
							break;
						case 47: //aura of healing
							w_scene.Music_mgr.play_spell_sound("blessing");
							execute_mapspell_healingaura(pl,mapspell_level);
							w_scene.MessageText.GetComponent<Text>().text="EVERYONE RECEIVED HEALING.";
							break;
						case 48: //ressurect
							show_targetchoice_screen();
							break;
						default:
							switch (syowaspell) {
							case 18: //wizard eye
								w_scene.Music_mgr.play_spell_sound("blessing");
								execute_mapspell_wizardeye(pl,mapspell_level);
								w_scene.MessageText.GetComponent<Text>().text="\nYOU CAST WIZARD'S EYE.";
								break;
							case 56: //invisibility
								w_scene.Music_mgr.play_spell_sound("blessing");
								execute_mapspell_invisibility(pl,mapspell_level);
								w_scene.MessageText.GetComponent<Text>().text="\nYOU CAST DISGUISE.";
								break;
							default:
								Debug.LogError("spell "+spell+" not expected in mapspell click");
								break;
							}
							break;
						}
						// Charges only spells that need no map target and did not handle their own
						// cost.
						if (!w_scene.spell_ref.spells_data[spell].spell_needs_target_in_mapview & !could_be_successful) {
							record_spelluse(pl,spell,mapspell_level,difficulty);
							w_scene.abort_choosespell_Btn_click();
							w_scene.update_hpspdisplay();
						}
					}
					else if (w_scene.ChoosableSpellSkillType[pl][pos].Equals("skill")) { //is a skill
						int skill=w_scene.ChoosableSpellSkillId[pl][pos];
						mapspell_id=0+skill;
						mapspell_level=0+w_scene.ChoosableSpellSkillLevels[pl][pos];
						mapspell_caster=0+pl;
						mapspell_target_type="skill";
						mapspell_difficulty=0+difficulty;
						int syowaskill=skill;
						switch (syowaskill) {
						// First revives every dead player at level 16, then the aura heals all
						// living players, including those just revived.
						case 17: //divine healing
							//heal
							for (int i=0;i<6;i++) {
								if (players[i].plhp<1) { //revive
									execute_ressurect(pl,i,16);
								}
							}
							execute_mapspell_healingaura(pl,16); //since it is not a spell you can't unlock it at trainers or by reading spellbooks
							w_scene.Music_mgr.play_spell_sound("blessing");
							w_scene.MessageText.GetComponent<Text>().text="EVERYONE RECEIVED DIVINE HEALING.";
							break;
						case 21: //channel dark sia
							w_scene.Music_mgr.play_spell_sound("undead spell");
							string channelmsg=execute_mapspell_dark_channeling(pl,mapspell_level);
							w_scene.MessageText.GetComponent<Text>().text=string.Empty+channelmsg;
							break;
						case 28: //heal
							show_targetchoice_screen();
							break;
						default:
							Debug.LogError("skill "+skill+" not expected in mapspell click");
							break;
						}
						// Skills that need no target are charged here. Skill 28 is charged after
						// its target is picked.
						if (!w_scene.skill_ref.skills_data[skill].skill_needs_target_in_mapview) {
							record_daily_skilluse(pl,skill,mapspell_level,difficulty);
							w_scene.abort_choosespell_Btn_click();
							w_scene.update_hpspdisplay();
						}
					}
					else { Debug.LogWarning("unsupported mapspell type: "+w_scene.ChoosableSpellSkillType[pl][pos]);}
				} else { //not executable
					if (w_scene.ChoosableSpellSkillType[pl][pos].Equals("spell")) {
						w_scene.SpellChoiceWarningLabel.GetComponent<TextFade>().show_text("Not enough mana to cast this spell");
					}
					else { //is skill
						w_scene.SpellChoiceWarningLabel.GetComponent<TextFade>().show_text("No charges left for this skill today");
					}
				}
			}
			else {Debug.LogError("mapspell click for player "+pl+" and pos "+pos+" but pos arrays not defined!");}
		}
		else {Debug.LogError("mapspell click for player "+pl+" but arrays not defined!");}
	}
}
