/*
 * Drives the abilities part of the inventory screen for the selected party member players[pl]. It
 * lists the spells of a spell group, shows a spell's or skill's detail panel, spends talent points
 * on spell proficiency, pages through known trainers for a skill, and chooses the at-will weapon
 * action. Slot clicks go through spellskillslot_clicked, which reads the displaymode and
 * subdisplaymode_abilities strings set by the change_display_to_* methods to pick the spell or
 * skill detail view. display_spelldetail leaves activespellorskill_ID and raisespelleffect behind
 * for RaiseSpellBtn_clicked, and display_skilldetail fills trainerdata and currenttrainer for the
 * trainer paging methods. Detail views are cleared before they are refilled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;




public partial class InventoryScreenHandler : ManagersThatResizeStuff
{


    /// <summary>
    /// Fills the spell narrative and raise panels for one spell ID, or clears them when the party
    /// does not know the spell. It also computes raisespelleffect, the proficiency gain one talent
    /// point would buy, which RaiseSpellBtn_clicked applies later, so the raise uses the value last
    /// shown here.
    /// </summary>
    void display_spelldetail(int spellID)
    {

        // Stored so RaiseSpellBtn_clicked knows which spell to raise; clear_spelldetail resets it
        // to -1.
        activespellorskill_ID = spellID;

        Music_mgr.play_UIbeep_sound();

        SpellBookNameLabel.GetComponent<TextFade>().clear_texts();
        if (party.is_spell_known(spellID) ==true)
        {
            SpellNarrativeImage.SetActive(true);
            SpellNarrativeImage.GetComponent<Image>().sprite = pic_ref.spell_pics[spellID];
            SpellNarrativeNameText.GetComponent<Text>().text = spell_ref.spells_data[spellID].displayname;
            SpellNarrativeBodyText.GetComponent<Text>().text = spell_ref.spells_data[spellID].spellshortdescription;

            // When the true and false results differ they are shown as false-value plus
            // difference, and the training limits further down compare only the false (base)
            // value.
            int currprof = players[pl].what_is_spell_prof(spellID, true);
            int baseprof = players[pl].what_is_spell_prof(spellID, false);

            // The class cap comes from the spell's per-class table, indexed by the player's class.
            int classmaxprof = spell_ref.spells_data[spellID].maxlevel_by_playerclass[players[pl].plclass];
            // Spell level and the proficiency of the next spell level both use current
            // proficiency; -1 and 999 are the sentinel values handled below.
            int spelllevel = spell_ref.max_spelllevel_at_prof(spellID, currprof);
            int nextspellat = spell_ref.next_spelllevel_at_prof(spellID, currprof);

            // Example: with manacostperlevel 3 and manacostflat 5 the text reads "Mana Cost:
            // 3*spell level + 5".
            SpellNarrativeCostText.GetComponent<Text>().text = "Mana Cost:\n" + spell_ref.spells_data[spellID].manacostperlevel + "*spell level + " + spell_ref.spells_data[spellID].manacostflat;
            string speltlevelstring = string.Empty;
            // A level of -1 shows N/A; otherwise a next-level proficiency of 999 marks the spell
            // as maxed.
            if (spelllevel == -1)
            {
                speltlevelstring = "N/A";
            }
            else
            {
                if(nextspellat == 999)
                {
                    speltlevelstring = string.Empty + spelllevel + " (maxed)";
                }
                else
                {
                    speltlevelstring = string.Empty + spelllevel + " (next at pr. " + nextspellat + ")";
                }
            }

            // Proficiency in skill 29, shown on the Magic Lore line and used as an upper limit for
            // training.
            int pllore = players[pl].what_is_skill_prof(29, true);
            // Percentage of progress toward the next proficiency, depending on use count, the
            // save's difficulty and the class cap; -1 means the spell has never been used.
            int addupperc = players[pl].how_advanced_is_spell(spellID, spell_ref.spells_data[spellID].spellrepeatstoadvance, DM.GetComponent<SaveLoadScript>().difficulty, spell_ref.spells_data[spellID].maxlevel_by_playerclass[players[pl].plclass]);

            string advancementtext = "spell never used";
            if(addupperc > -1)
            {
                // Capped at 99 so the panel never shows 100% before the proficiency actually
                // rises.
                addupperc = Mathf.Min(addupperc, 99);
                advancementtext = string.Empty + addupperc + "% to next prof.";
            }
            // The rows of this text match the label lines set below, one value per line, including
            // the blank line before Magic Lore.
            if (currprof == baseprof) 
                RaiseSpellCurrentText.GetComponent<Text>().text =
                string.Empty + currprof + " (class cap:" + classmaxprof + ")\n" + advancementtext + "\n" + speltlevelstring + "\n\n"+ pllore +"\n" + party.how_many_spellbooksfound(spellID);
            else
            {
                int plus = currprof - baseprof;
                RaiseSpellCurrentText.GetComponent<Text>().text = string.Empty + baseprof +"+" + plus +" (cl/cap:" + classmaxprof + ")\n" + advancementtext + "\n" + speltlevelstring + "\n\n" + pllore + "\n" + party.how_many_spellbooksfound(spellID);
            }
            RaiseSpellCurrentLabel.GetComponent<Text>().text = "Proficiency:\nAdvancement:\nSpell level:\n\nMagic Lore skill:\nSpell books:";

            RaiseSpellImage.SetActive(true);
            RaiseSpellImage.GetComponent<Image>().sprite = pic_ref.spell_pics[spellID];

            // Training needs at least one talent point, base proficiency below the class cap, and
            // base proficiency below Magic Lore; being in a fight overrides all three further
            // down.
            bool hastalent = (players[pl].plleveluppoints > 0);
            bool underclasscap = (baseprof < classmaxprof);
            bool underloreskill = (baseprof < pllore);
            bool candotraining = hastalent && underclasscap&&  underloreskill;

            // Book icons use indices 0-8, while ownership is queried with the 1-based book number,
            // so owning book 1 lights SpellBooks[0].
            int highestbook = 0;
            int bookssum = 0;
            for (int i = 0; i < 9; i++)
            {
                if (party.is_spellbook_owned(spellID,i+1)==true)
                {
                    SpellBooks[i].SetActive(true);
                    // highestbook only rises, and it stays 0 both when no book is owned and when
                    // only book 1 is owned.
                    if (highestbook < i)
                        highestbook = i;
                    else
                    {
                        bookssum = bookssum + i;
                    }
                }
            }

            if (am_I_in_fight == true)
            {
                candotraining = false;
            }

            if (candotraining == true)
            {
                int level = 1;
                // Worked example: highestbook 2, bookssum 0, Magic Lore 40, current proficiency
                // 20, difficulty 2. firstpart = 3.334*3/2 ≈ 5.0, secondpart = 4.01*5.0*(90/150) ≈
                // 12.03, thirdpart = 110.01/130.01 ≈ 0.846, so effect = 1 + sqrt(10.18) ≈ 4.19.
                float firstpart = (highestbook+1.334f)*3 / 2f + (bookssum +0.0001f)/ 5.001f;
                float secondpart = 4.01f * firstpart * ((pllore+50f) / 150.001f) ;
                // Falls linearly as current proficiency rises, for example about 0.85 at 20 and
                // about 0.23 at 100, so each talent point buys less at high proficiency.
                float thirdpart = (130.01f - currprof)/130.01f;
                float effect = 1 + Mathf.Pow(secondpart * thirdpart, 1f/2f);

                // Each difficulty step lowers the multiplier by 7 percentage points; at difficulty
                // 2 it is 109, which turns 4.19 into about 4.57.
                float difficultyfactor = 123f - 7*DM.GetComponent<SaveLoadScript>().difficulty;
                effect = (effect*difficultyfactor)/100f;

                // Truncated to an int and capped at 5, so the example above raises proficiency by
                // 4.
                raisespelleffect = 0+ Mathf.Min(5,(int)effect);

                RaiseSpellText.GetComponent<Text>().text = ""+level+" TALENT POINT RAISES\nSPELL PROFICIENCY BY "+ raisespelleffect;
                RaiseSpellBtn.SetActive(true);
            }
            else
            {
                // The reason is picked in priority order: fight first, then missing talent points,
                // then class cap, and otherwise the Magic Lore limit, the only condition left that
                // can have failed.
                RaiseSpellBtn.SetActive(false);
                if (am_I_in_fight == true)
                {
                    RaiseSpellText.GetComponent<Text>().text = "YOU CANNOT RAISE THIS\nDURING A FIGHT.";
                }
                else if (hastalent==false)
                {
                    RaiseSpellText.GetComponent<Text>().text = "YOU LACK THE TALENTPOINTS\nTO RAISE SPELLS";
                }
                else if (underclasscap == false)
                {
                    RaiseSpellText.GetComponent<Text>().text = "YOU REACHED CLASS MAX,\nONLY RAISE IS VIA USE";
                }
                else
                {

                    RaiseSpellText.GetComponent<Text>().text = "MAGIC LORE IS TOO LOW\nTO IMPROVE SPELL";
                }
               
            }

        }
        else
        {
            // Unknown spells get no detail, only the placeholder text from clear_spelldetail.
            clear_spelldetail();
        }

    }

    /// <summary>
    /// Relies on activespellorskill_ID and raisespelleffect from the last display_spelldetail call;
    /// that method shows RaiseSpellBtn only when training is allowed and not in a fight.
    /// </summary>
    public void RaiseSpellBtn_clicked()
    {
        players[pl].plleveluppoints = players[pl].plleveluppoints - 1;
        Debug.Log("training spell " + activespellorskill_ID);
        players[pl].raise_spelllevel_safely_by(activespellorskill_ID, raisespelleffect);

        Music_mgr.play_levelup_sound();
        // Training also counts as repeated Magic Lore use: 35 minus twice the difficulty records,
        // for example 31 at difficulty 2, each with that skill's own repeat count and class cap.
        for(int i=0; i < (35- DM.GetComponent<SaveLoadScript>().difficulty*2) ;i++)
        {
            players[pl].record_skilluse(29, skill_ref.skills_data[29].skillrepeatstoadvance, DM.GetComponent<SaveLoadScript>().difficulty, skill_ref.skills_data[29].maxlevel_by_playerclass[players[pl].plclass]);
        }

        string hasleveledup = party.check_whether_spellquickaction_needs_new_level(pl, activespellorskill_ID);


        // Called last, after the talent point, the spell proficiency and the lore records have all
        // been applied.
        update_playerdisplay(false);


    }



    /// <summary>
    /// Fills the skill narrative, proficiency panel and trainer list for one skill ID. Known skills
    /// get one of three layouts by skilltype: "cooldown", "daily", or anything else treated as
    /// passive. Unknown skills show a question mark and the skill's unknown description instead.
    /// </summary>
    void display_skilldetail(int skillID)
    {


        activespellorskill_ID = skillID;
        Music_mgr.play_UIbeep_sound();
        if (party.is_skill_known(skillID) == true)
        {
            SkillNarrativeImage.SetActive(true);
            SkillNarrativeImage.GetComponent<Image>().sprite = pic_ref.skill_pics[skillID];
            SkillNarrativeNameText.GetComponent<Text>().text = skill_ref.skills_data[skillID].displayname;
            SkillNarrativeBodyText.GetComponent<Text>().text = skill_ref.skills_data[skillID].skillshortdescription;

            int currprof = players[pl].what_is_skill_prof(skillID, true);
            int baseprof = players[pl].what_is_skill_prof(skillID, false);

            int classmaxprof = skill_ref.skills_data[skillID].maxlevel_by_playerclass[players[pl].plclass];
            int skilllevel = skill_ref.max_skilllevel_at_prof(skillID, currprof);
            int nextskillat = skill_ref.next_skilllevel_at_prof(skillID, currprof);
            // Daily uses at current proficiency, and uses left from the player's per-skill
            // tracker; only the "daily" branch displays them.
            int dailyabilities = skill_ref.cooldailynumber_for_skillprof(skillID, currprof);
            int dailyusesleft = players[pl].plskillcooldailytracker[skillID];

            
            // The cooldown layout has three label lines, so its value text ends with the skill
            // level line.
            if (skill_ref.skills_data[skillID].skilltype.Equals("cooldown") == true)
            {
                SkillNarrativeChargingText.GetComponent<Text>().text = "Recharges\nduring fight.";

                RaiseSkillCurrentLabel.GetComponent<Text>().text = "Proficiency:\nAdvancement:\nSkill level:\n ";

                
                string skilllevelstring = string.Empty;
                if (skilllevel == -1)
                {
                    skilllevelstring = "N/A";
                }
                else
                {
                    if (nextskillat == 999)
                    {
                        skilllevelstring = string.Empty + skilllevel + " (maxed)";
                    }
                    else
                    {
                        skilllevelstring = string.Empty + skilllevel + " (next at pr. " + nextskillat + ")";
                    }
                }

                // Uses the same -1 "never used" sentinel and 99 cap as the spell view.
                int addupperc = players[pl].how_advanced_is_skill(skillID, skill_ref.skills_data[skillID].skillrepeatstoadvance, DM.GetComponent<SaveLoadScript>().difficulty, skill_ref.skills_data[skillID].maxlevel_by_playerclass[players[pl].plclass]);

                string advancementtext = "skill never used";
                if (addupperc > -1)
                {
                    addupperc = Mathf.Min(addupperc, 99);
                    advancementtext = string.Empty + addupperc + "% to next prof.";
                }
                if (currprof == baseprof)
                    RaiseSkillCurrentText.GetComponent<Text>().text =
                    string.Empty + currprof + " (class cap:" + classmaxprof + ")\n" + advancementtext + "\n" +skilllevelstring+"\n";
                else
                {
                    int plus = currprof - baseprof;
                    RaiseSkillCurrentText.GetComponent<Text>().text = string.Empty + baseprof + "+" + plus + " (cl/cap:" + classmaxprof + ")\n" + advancementtext + "\n" + skilllevelstring + "\n";
                }



                RaiseSkillLabel.GetComponent<Text>().text = "TO RAISE THIS SKILL, VISIT A TRAINER OR USE IT A LOT";
                

            }
            else if (skill_ref.skills_data[skillID].skilltype.Equals("daily") == true)
            {
                SkillNarrativeChargingText.GetComponent<Text>().text = "Can be used a few times per day.";

                // Adds a fourth label line, matched by the "N (M left)" daily-uses value below.
                RaiseSkillCurrentLabel.GetComponent<Text>().text = "Proficiency:\nAdvancement:\nSkill level:\nDaily uses:";


                string skilllevelstring = string.Empty;
                if (skilllevel == -1)
                {
                    skilllevelstring = "N/A";
                }
                else
                {
                    if (nextskillat == 999)
                    {
                        skilllevelstring = string.Empty + skilllevel + " (maxed)";
                    }
                    else
                    {
                        skilllevelstring = string.Empty + skilllevel + " (next at pr. " + nextskillat + ")";
                    }
                }

                int addupperc = players[pl].how_advanced_is_skill(skillID, skill_ref.skills_data[skillID].skillrepeatstoadvance, DM.GetComponent<SaveLoadScript>().difficulty, skill_ref.skills_data[skillID].maxlevel_by_playerclass[players[pl].plclass]);


                string advancementtext = "skill never used";
                if (addupperc > -1)
                {
                    addupperc = Mathf.Min(addupperc, 99);
                    advancementtext = string.Empty + addupperc + "% to next prof.";
                }
                if (currprof == baseprof)
                    RaiseSkillCurrentText.GetComponent<Text>().text =
                    string.Empty + currprof + " (class cap:" + classmaxprof + ")\n" + advancementtext + "\n" + skilllevelstring + "\n"+dailyabilities+ " ("+ dailyusesleft + " left)";
                else
                {
                    int plus = currprof - baseprof;
                    RaiseSkillCurrentText.GetComponent<Text>().text = string.Empty + baseprof + "+" + plus + " (cl/cap:" + classmaxprof + ")\n" + advancementtext + "\n" + skilllevelstring + "\n" + dailyabilities + " (" + dailyusesleft + " left)";
                }



                RaiseSkillLabel.GetComponent<Text>().text = "TO RAISE THIS SKILL, VISIT A TRAINER OR USE IT A LOT";

            }
            else
            {
                // Every skilltype other than cooldown and daily is shown as passive.
                SkillNarrativeChargingText.GetComponent<Text>().text = "Passive, applied automatically.";



                RaiseSkillCurrentLabel.GetComponent<Text>().text = "Proficiency:\nAdvancement:\nSkill level:\n";

                string skilllevelstring = string.Empty;
                if (skilllevel == -1)
                {
                    skilllevelstring = "N/A";
                }
                else
                {
                    if (nextskillat == 999)
                    {
                        skilllevelstring = string.Empty + skilllevel + " (maxed)";
                    }
                    else
                    {
                        skilllevelstring = string.Empty + skilllevel + " (next at pr. " + nextskillat + ")";
                    }
                }

                int addupperc = players[pl].how_advanced_is_skill(skillID, skill_ref.skills_data[skillID].skillrepeatstoadvance, DM.GetComponent<SaveLoadScript>().difficulty, skill_ref.skills_data[skillID].maxlevel_by_playerclass[players[pl].plclass]);
                string advancementtext = "skill never used";
                if (addupperc > -1)
                {
                    addupperc = Mathf.Min(addupperc, 99);
                    advancementtext = string.Empty + addupperc + "% to next prof.";
                }
                if (currprof == baseprof)
                    RaiseSkillCurrentText.GetComponent<Text>().text =
                    string.Empty + currprof + " (class cap:" + classmaxprof + ")\n" + advancementtext + "\n" + skilllevelstring + "\n";
                else
                {
                    int plus = currprof - baseprof;
                    RaiseSkillCurrentText.GetComponent<Text>().text = string.Empty + baseprof + "+" + plus + " (cl/cap:" + classmaxprof + ")\n" + advancementtext + "\n" + skilllevelstring + "\n";
                }



                RaiseSkillLabel.GetComponent<Text>().text = "TO RAISE THIS SKILL, VISIT A TRAINER OR USE IT A LOT";

            }
            RaiseSkillImage.SetActive(true);
            RaiseSkillImage.GetComponent<Image>().sprite = pic_ref.skill_pics[skillID];

            // currenttrainer is reset and trainerdata is rebuilt on every skill selection, so
            // paging starts at the first trainer of this skill.
            currenttrainer = 0;
            trainerdata = new List<npctrainerdata>();

            // knownnpcs_mapid and knownnpcs_NPCid are read as parallel lists; an index that has a
            // map ID but no NPC ID is logged and skipped.
            for (int j = 0; j < party.knownnpcs_mapid.Count; j++)
            {
                if(j< party.knownnpcs_NPCid.Count)
                {
                    NPCclass npc = NPC_ref.give_NPC(party.knownnpcs_mapid[j], party.knownnpcs_NPCid[j]);

                    // Each trainer capability for this skill adds its own entry, so one NPC can
                    // appear more than once.
                    for (int i = 0; i < npc.any_trainer_capabilities.Count; i++)
                    {
                        if (npc.any_trainer_capabilities[i].skillid == skillID)
                        {

                            // A locked capability counts only once the party has unlocked training
                            // for this map, NPC and skill.
                            bool accepttrainer = (npc.any_trainer_capabilities[i].locked_until_eligible == false);
                            if(accepttrainer==false)
                            {
                                if(party.have_I_unlocked_a_skilltraining_here(party.knownnpcs_mapid[j], party.knownnpcs_NPCid[j], skillID) ==true)
                                {
                                    accepttrainer = true;
                                }
                            }

                            if (accepttrainer==true)
                            {
                                npctrainerdata q = new npctrainerdata();
                                q.npcname = npc.displayname;
                                q.locationname = map_ref.map_data[party.knownnpcs_mapid[j]].mapdisplayname;
                                q.skillmax = npc.any_trainer_capabilities[i].max_proficiencylevel;
                                q.pic = pic_ref.give_npc_pic(npc.NPCpicid);
                                trainerdata.Add(q);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError("npc known has MAP but not NPCid");
                }
               

            }

            // show_trainerinfo indexes trainerdata directly, so it is called only when at least
            // one trainer exists; otherwise the trainer panel gets a question mark and no paging
            // buttons.
            if(trainerdata.Count > 0)
            {
                show_trainerinfo();
            }
            else
            {
                SkillTrainerLabel.GetComponent<Text>().text = "NO TRAINERS KNOWN YET";
                TrainerMinusBtn.SetActive(false);
                TrainerPlusBtn.SetActive(false);
                TrainerText.GetComponent<Text>().text = string.Empty;
                TrainerImage.SetActive(true);
                TrainerImage.GetComponent<Image>().sprite = pic_ref.questionmark;
            }


        }
        else
        {
            // unknown skill.
            SkillNarrativeImage.SetActive(true);
            SkillNarrativeImage.GetComponent<Image>().sprite = pic_ref.questionmark;
            SkillNarrativeNameText.GetComponent<Text>().text = "UNKNOWN\nSKILL";
            // The unknown case still indexes skills_data, so skillID must be in range either way.
            SkillNarrativeBodyText.GetComponent<Text>().text = skill_ref.skills_data[skillID].skillunknowndescription;
            SkillNarrativeChargingText.GetComponent<Text>().text = string.Empty;

        }
    }


    /// <summary>
    /// There is no bounds check here; show_trainerinfo enables the plus and minus buttons only when
    /// a next or previous entry exists.
    /// </summary>
    public void Next_trainer_click()
    {
        currenttrainer++;
        show_trainerinfo();
    }
    public void Prev_trainer_click()
    {
        currenttrainer--;
        show_trainerinfo();
    }


    void show_trainerinfo()
    {
        // The index is shown 1-based, so the first of three trainers reads "1 / 3".
        SkillTrainerLabel.GetComponent<Text>().text = "TRAINERS KNOWN:   "+ (currenttrainer+1) +" / " + trainerdata.Count;
        TrainerMinusBtn.SetActive(currenttrainer > 0);
        // Plus is visible only when another entry follows: with 3 trainers it shows at indices 0
        // and 1 and is hidden at 2.
        TrainerPlusBtn.SetActive(trainerdata.Count - 1 > currenttrainer);

        npctrainerdata q = trainerdata[currenttrainer];
        TrainerText.GetComponent<Text>().text = q.npcname + "\n("+q.locationname+")\nMax prof.: "+q.skillmax;
        TrainerImage.GetComponent<Image>().sprite = q.pic;
        TrainerImage.SetActive(true);
    }

    /// <summary>
    /// UI slots are numbered 1-8 and map to index slot-1 in spellsinthisgroupandtheirID or
    /// skillsinthisgroupandtheirID; the mode strings decide which list and which detail view apply.
    /// </summary>
    public void spellskillslot_clicked(int slot)
    {
        int internalslot = slot - 1;

        if(displaymode.Equals("abilities") & subdisplaymode_abilities.Equals("spells"))
        {
            // Clearing first hides the book icons and texts of the previous selection before the
            // new one is drawn.
            clear_spelldetail();
            display_spelldetail(spellsinthisgroupandtheirID[internalslot]);
        }
        else if (displaymode.Equals("abilities") & subdisplaymode_abilities.Equals("skills"))
        {
            clear_skilldetail();
            display_skilldetail(skillsinthisgroupandtheirID[internalslot]);
        }
        else
        {
            Debug.LogWarning("click on spell/skill slot but neither is active... slot[0..7]: " + internalslot + " and display: " + displaymode + " and submode: " + subdisplaymode_abilities);
        }

    }


    /// <summary>
    /// Header for raising stats. It shows the talent points and whether base STR and DEX can each
    /// be raised by one, at a cost that TP_needed_to_raise_stat derives from the current base
    /// value.
    /// </summary>
    void show_playerdetails_in_talentpointheader()
    {
        TPOwnerImage.GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(players[pl].plclass, players[pl].plpic_index);

        int currstr = players[pl].plbaseSTR;
        int currdex = players[pl].plbaseDEX;

        int reqstr = TP_needed_to_raise_stat(currstr);
        int reqdex = TP_needed_to_raise_stat(currdex);

        int mytp = players[pl].plleveluppoints;
        TPOwnerText.GetComponent<Text>().text = "TALENT POINTS: " + mytp;



        // Lack of points is checked before the fight state, so in a fight with too few points the
        // cost message is shown.
        if (reqstr > mytp)
        {
            RaiseSTRText.GetComponent<Text>().text = "YOU LACK THE " + reqstr + " TP\nTO RAISE STR TO " + (currstr + 1);
            RaiseSTRBtn.SetActive(false);
        }
        else if (am_I_in_fight == true)
        {
            RaiseSTRText.GetComponent<Text>().text = "YOU CANNOT RAISE YOUR\nSTR DURING A FIGHT.";
            RaiseSTRBtn.SetActive(false);
        }
        else
        {
            RaiseSTRText.GetComponent<Text>().text = "RAISE STR FROM " + currstr + " TO " + (currstr + 1) + "\nFOR " + reqstr + " TALENT POINTS";
            RaiseSTRBtn.SetActive(true);
        }

        if (reqdex > mytp)
        {
            RaiseDEXText.GetComponent<Text>().text = "YOU LACK THE " + reqdex + " TP\nTO RAISE DEX TO " + (currdex + 1);
            RaiseDEXBtn.SetActive(false);
        }
        else if (am_I_in_fight == true)
        {
            RaiseDEXText.GetComponent<Text>().text = "YOU CANNOT RAISE YOUR\nDEX DURING A FIGHT.";
            RaiseDEXBtn.SetActive(false);
        }
        else
        {
            RaiseDEXText.GetComponent<Text>().text = "RAISE DEX FROM " + currdex + " TO " + (currdex + 1) + "\nFOR " + reqdex + " TALENT POINTS";
            RaiseDEXBtn.SetActive(true);
        }
    }


    /// <summary>
    /// choice is an action index on the current weapon; after it is set, the panel is redrawn so
    /// the tick moves to the new choice.
    /// </summary>
    public void weaponactionchoice_clicked(int choice)
    {

        waction_ref.set_atwillaction_to_id(pl, choice);
        Music_mgr.play_UIbeep_sound();
        display_weapondetails();
    }


    /// <summary>
    /// Shows the at-will weapon, or unarmed attacks when the weapon ID is -1, along with its
    /// governing skill's current proficiency and class cap and up to eight action panels.
    /// </summary>
    void display_weapondetails()
    {
        int weaponid = players[pl].platwillaction_weaponid;
        List<string> actions;
        List<int> reqprofs;
        int weaponskillid;

        if (weaponid == -1)
        {
            actions = waction_ref.weaponactions_for_unarmed;
            reqprofs = waction_ref.weaponactions_prof_req_for_unarmed;
            // Unarmed uses the fixed skill ID 1 and the unarmed action and requirement lists.
            weaponskillid = 1;
            WeaponText.GetComponent<Text>().text = "UNARMED ATTACKS";
            WeaponImage.GetComponent<Image>().sprite = pic_ref.give_skill_pic(weaponskillid);
            WeaponSkillTypeText.GetComponent<Text>().text = "For unarmed attacks the UNARMED skill applies.";

            int currprof = players[pl].what_is_skill_prof(weaponskillid, true);
            int classmax = skill_ref.skills_data[weaponskillid].maxlevel_by_playerclass[players[pl].plclass];

            WeaponSkillText.GetComponent<Text>().text = string.Empty+currprof + "\n"+classmax ;
        }
        else
        {
            actions = item_ref.itemtypes[weaponid].weaponactions;
            reqprofs = item_ref.itemtypes[weaponid].weaponactions_prof_req;
            WeaponText.GetComponent<Text>().text = item_ref.itemtypes[weaponid].itemname;
            WeaponImage.GetComponent<Image>().sprite = pic_ref.items_pics[weaponid];

            string weaponskillname = item_ref.itemtypes[weaponid].itemclass;
            // The weapon's skill is found by looking up its item class name in
            // quick_skillnamelookup; the list position is used as the skill ID.
            weaponskillid = skill_ref.quick_skillnamelookup.IndexOf(weaponskillname);
            int currprof = players[pl].what_is_skill_prof(weaponskillid, true);


            WeaponSkillTypeText.GetComponent<Text>().text = "For this weapon the\n"+weaponskillname + " skill applies.";

            int classmax = skill_ref.skills_data[weaponskillid].maxlevel_by_playerclass[players[pl].plclass];

            WeaponSkillText.GetComponent<Text>().text = string.Empty+currprof + "\n" + classmax;
        }

        // maxavail is the highest unlocked action index; the outlook names the next action and its
        // required proficiency from the parallel reqprofs list, or says all actions are unlocked.
        int maxavail = waction_ref.max_weaponaction_for_pl(pl, weaponid);
        if (maxavail < actions.Count-1)
        {
            WeaponActionOutlookText.GetComponent<Text>().text = "A new attack technique (" + actions[maxavail + 1] + ") would be available at proficiency "+reqprofs[maxavail + 1]+".";
        }
        else
        {
            WeaponActionOutlookText.GetComponent<Text>().text = "You have unlocked all possible attack techniques for this weapon!";
        }

        // Example with five actions and maxavail 2: slots 0-2 are selectable with the current one
        // ticked, slot 3 shows its name as locked, slot 4 shows UNKNOWN TECHNIQUE, and slots 5-7
        // are hidden. Actions past the eighth are never shown.
        for (int i = 0; i < 8; i++)
        {
            if(actions.Count > i)
            {
                // Index of the action in weaponactions_data, used only for the description of
                // unlocked actions.
                int Q = waction_ref.weaponactions_quicknamelookup.IndexOf(actions[i]);

                WeaponActionPanels[i].SetActive(true);

                if(maxavail+1 == i)
                {
                    WeaponActionTickedImages[i].SetActive(false);
                    WeaponActionChoiceBtns[i].SetActive(false);
                    WeaponActionRedcrossImages[i].SetActive(true);
                    WeaponActionNames[i].GetComponent<Text>().text = actions[i];
                    WeaponActionTexts[i].GetComponent<Text>().text = "AVAILABLE AT HIGHER PROFICIENCY";
                }
                else if(maxavail<i)
                {
                    WeaponActionTickedImages[i].SetActive(false);
                    WeaponActionChoiceBtns[i].SetActive(false);
                    WeaponActionRedcrossImages[i].SetActive(true);
                    WeaponActionNames[i].GetComponent<Text>().text = "UNKNOWN TECHNIQUE";
                    WeaponActionTexts[i].GetComponent<Text>().text = "AVAILABLE AT HIGHER PROFICIENCY";
                }
                else
                {
                    WeaponActionRedcrossImages[i].SetActive(false);
                    WeaponActionNames[i].GetComponent<Text>().text = actions[i];
                    WeaponActionTexts[i].GetComponent<Text>().text = waction_ref.weaponactions_data[Q].actiondescription;

                    // The current choice gets a tick instead of a choose button, so it cannot be
                    // picked again.
                    if (players[pl].platwillaction_actionid == i)
                    {
                        WeaponActionTickedImages[i].SetActive(true);
                        WeaponActionChoiceBtns[i].SetActive(false);
                    }
                    else
                    {
                        WeaponActionTickedImages[i].SetActive(false);
                        WeaponActionChoiceBtns[i].SetActive(true);
                    }
                }

               

            }
            else
            {
                WeaponActionPanels[i].SetActive(false);
            }

        }

    }


    /// <summary>
    /// The mode strings set here are the ones spellskillslot_clicked compares; the cyan tint marks
    /// the Abilities and Weapon tabs as active.
    /// </summary>
    public void change_display_to_weapon_abilities()
    {
        displaymode = "abilities";
        subdisplaymode_abilities = "weapon";

        hide_everything();

        InvModeSelectPanel.SetActive(true);
        StatsBtn.GetComponent<Image>().color = Color.white;
        AbilitiesBtn.GetComponent<Image>().color = Color.cyan;
        ShopBtn.GetComponent<Image>().color = Color.white;
        LootBtn.GetComponent<Image>().color = Color.white;

        AbilitiesModeSelectPanel.SetActive(true);
        SkillsBtn.GetComponent<Image>().color = Color.white ;
        WeaponBtn.GetComponent<Image>().color = Color.cyan;
        SpellsBtn.GetComponent<Image>().color = Color.white;

        WeaponDetailPanel.SetActive(true);

        WeaponActionChoicePanel.SetActive(true);

        display_weapondetails();


    }

    /// <summary>
    /// Switches to the spell view: the talent point header, the spell group panel with group 0
    /// selected, and the spell raise panel. The skill and weapon panels are switched off
    /// explicitly.
    /// </summary>
    public void change_display_to_spell_abilities()
    {

        displaymode = "abilities";
        subdisplaymode_abilities = "spells";

        hide_everything();


        InvModeSelectPanel.SetActive(true);
        StatsBtn.GetComponent<Image>().color = Color.white;
        AbilitiesBtn.GetComponent<Image>().color = Color.cyan;
        ShopBtn.GetComponent<Image>().color = Color.white;
        LootBtn.GetComponent<Image>().color = Color.white;

        AbilitiesModeSelectPanel.SetActive(true);
        SkillsBtn.GetComponent<Image>().color = Color.white ;
        WeaponBtn.GetComponent<Image>().color = Color.white;
        SpellsBtn.GetComponent<Image>().color = Color.cyan;

        TalentpointPanel.SetActive(true);

        show_playerdetails_in_talentpointheader();

        SpellNarrativePanel.SetActive(true);
        SpellGroupSelectPanel.SetActive(true);

        spellgroup_selected(0);

        SkillNarrativePanel.SetActive(false);
        SkillGroupSelectPanel.SetActive(false);
        WeaponDetailPanel.SetActive(false);
        WeaponActionChoicePanel.SetActive(false);

        SpellsSkillsPanel.SetActive(true);
        RaiseSpellInfoPanel.SetActive(true);
        RaiseSkillInfoPanel.SetActive(false);

    }

    /// <summary>
    /// Resets the skill detail to its empty state; an activespellorskill_ID of -1 marks that
    /// nothing is selected.
    /// </summary>
    void clear_skilldetail()
    {
        activespellorskill_ID = -1;
        SkillNarrativeImage.SetActive(false);
        SkillNarrativeBodyText.GetComponent<Text>().text = "SELECT A SKILL FROM THE RIGHT";
        SkillNarrativeNameText.GetComponent<Text>().text = string.Empty;
        SkillNarrativeChargingText.GetComponent<Text>().text = string.Empty;

        SpellBookNameLabel.GetComponent<TextFade>().clear_texts();

        RaiseSkillImage.SetActive(false);
        RaiseSkillCurrentText.GetComponent<Text>().text = string.Empty;
        RaiseSkillLabel.GetComponent<Text>().text = string.Empty;
        RaiseSkillCurrentLabel.GetComponent<Text>().text = string.Empty;


        TrainerImage.SetActive(false);
        TrainerPlusBtn.SetActive(false);
        TrainerMinusBtn.SetActive(false);
        SkillTrainerLabel.GetComponent<Text>().text = string.Empty;
        TrainerText.GetComponent<Text>().text = string.Empty;
    }

    /// <summary>
    /// Also hides all nine spell book icons, because display_spelldetail only turns on the owned
    /// ones and never turns any off.
    /// </summary>
    void clear_spelldetail()
    {
        activespellorskill_ID = -1;
        SpellNarrativeImage.SetActive(false);
        SpellNarrativeBodyText.GetComponent<Text>().text = "SELECT A SPELL FROM THE RIGHT";
        SpellNarrativeNameText.GetComponent<Text>().text = string.Empty;
        SpellNarrativeCostText.GetComponent<Text>().text = string.Empty;

        SpellBookNameLabel.GetComponent<TextFade>().clear_texts();

        RaiseSpellImage.SetActive(false);
        RaiseSpellText.GetComponent<Text>().text = string.Empty;
        RaiseSpellBtn.SetActive(false);
        RaiseSpellCurrentText.GetComponent<Text>().text = string.Empty;
        RaiseSpellCurrentLabel.GetComponent<Text>().text = string.Empty;

        for (int i = 0; i < 9; i++)
        {
            SpellBooks[i].SetActive(false);
        }

    }




    /// <summary>
    /// Rebuilds the ID list for current_spellgroup by scanning spells_data from index 1, so entry 0
    /// is never listed, and then fills the eight slots. A group with more than eight spells shows
    /// only its first eight.
    /// </summary>
    void display_spells()
    {

        // Clearing the detail first keeps a detail panel from a spell of another group from
        // staying on screen.
        clear_spelldetail();

        string desiredspellgroup = spell_ref.give_spellgroup_internal_name(current_spellgroup);
        spellsinthisgroupandtheirID = new List<int>();

        for (int i = 1; i < spell_ref.spells_data.Count; i++)
        {
            if (spell_ref.spells_data[i].spellgroup.Equals(desiredspellgroup) == true)
            {
                spellsinthisgroupandtheirID.Add(i);
            }
        }

        for(int i=0; i < 8; i++)
        {
            if (spellsinthisgroupandtheirID.Count > i)
            {
                SpellSkillslot_image[i].SetActive(true);

                int id = spellsinthisgroupandtheirID[i];

                // Unknown spells still take a slot but show a question mark and no name.
                if (party.is_spell_known(id) == true)
                {
                    SpellSkillslot_image[i].SetActive(true);
                    SpellSkillslot_image[i].GetComponent<Image>().sprite = pic_ref.spell_pics[id];
                    SpellSkillslot_text[i].GetComponent<Text>().text = spell_ref.spells_data[id].displayname;
                }
                else
                {
                    SpellSkillslot_image[i].SetActive(true);
                    SpellSkillslot_image[i].GetComponent<Image>().sprite = pic_ref.questionmark;
                    SpellSkillslot_text[i].GetComponent<Text>().text = "UNKNOWN\nSPELL";
                }
            }
            else
            {
                SpellSkillslot_image[i].SetActive(false);
                SpellSkillslot_text[i].GetComponent<Text>().text = string.Empty;
            }

        }
    }




}
