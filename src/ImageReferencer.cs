/*
 * Hands out sprites from lists filled in the inspector. Many getters log an error on a bad index
 * or empty entry and fall back to a question-mark sprite or to the first or last list entry.
 * initiate_my_stuff gathers the six player-class picture sets into one nested list indexed by set
 * and builds a matching nested table of boolean flags. give_playerclass_pic and
 * confirm_playerclass_male read those tables, so it must run before them. Button sprites come from
 * a screen-size tier worked out on first use and then cached. The overlay helpers map counts,
 * levels and recharge progress to positions in ordered overlay lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class ImageReferencer : MonoBehaviour
{

    /// <summary>
    /// The six picture sets, which initiate_my_stuff places in this order at picindex 0-5 of
    /// playerclass_pics_array.
    /// </summary>
    public List<Sprite> playerclass_pics_0;
    public List<Sprite> playerclass_pics_1;
    public List<Sprite> playerclass_pics_2;
    public List<Sprite> playerclass_pics_3;
    public List<Sprite> playerclass_pics_4;
    public List<Sprite> playerclass_pics_5;
    List<List<Sprite>> playerclass_pics_array;
    /// <summary>
    /// Flags read back by confirm_playerclass_male, indexed the same way as playerclass_pics_array:
    /// first by set, then by picid.
    /// </summary>
    List<List<bool>> playerclass_pics_genders;

    public Sprite heropic;

    public List<Sprite> items_pics;
    public List<Sprite> npcs_pics;
    public List<Sprite> guildquests_pics;
    public List<Sprite> mood_pics;
    public List<Sprite> skill_pics;
    public List<Sprite> spell_pics;
    public List<Sprite> set2_pics;
    public List<Sprite> set4_pics;
    public List<Sprite> spellbooks_pics;
    public List<Sprite> spellgroup_pics;
    public List<Sprite> skillgroup_pics;
    public List<Sprite> mon_pics;
    public List<Sprite> healthbars_fight;
    public List<Sprite> medium_buttons;
    public List<Sprite> big_buttons;

    public List<Sprite> player_overlaypics;

    public Sprite empty_32x32;
    public Sprite questionmark;
    public Sprite forbidden;
    public Sprite cursed;

    public List<Sprite> roman_numbers;
    public List<Sprite> charges_overlays; //0=empty, 1-9, X=all
    public List<Sprite> rechargestate_overlays;//0=empty, 1-9

    /// <summary>
    /// Tier 1-4 chosen from the screen size; computed once and reused until Start clears the flag.
    /// </summary>
    int button_size;
    bool is_button_size_calculated;

    #region HELP



    /// <summary>
    /// Either dimension over a threshold moves up a tier. Over 1000 wide or 900 high gives 2, over
    /// 1500 or 1300 gives 3, and over 2000 or 1700 gives 4. Example: 1920x1080 passes the first two
    /// checks but not the third, so tier 3. The result is cached, so later resolution changes are
    /// not picked up.
    /// </summary>
    void set_button_size()
    {
        if (!is_button_size_calculated)
        {
            float widthof = 0f+Screen.width;
            float heightof = 0f + Screen.height;

            Debug.Log("widht and height: " + widthof + " , " + heightof);

            button_size = 1;

            if (widthof>1000 | heightof > 900)
            {
                if (widthof > 1500 | heightof > 1300)
                {
                    if (widthof > 2000 | heightof > 1700)
                    {
                        button_size = 4;
                    }
                    else
                    {
                        button_size = 3;
                    }

                }
                else
                {
                    button_size = 2;
                }
            }
            is_button_size_calculated = true;
        }
    }

    public Sprite sized_medium_button()
    {
        set_button_size();
        // Tier 1-4 maps to index 0-3, and lists holding fewer sprites fall back to their last one.
        int choice = button_size-1;
        if (choice<0)
        {
            return medium_buttons[0];
        }
        else if (choice>= medium_buttons.Count)
        {
            return medium_buttons[medium_buttons.Count-1];
        }
        return medium_buttons[choice];
    }

    public Sprite sized_big_button()
    {
        set_button_size();
        int choice = button_size - 1;
        if (choice < 0)
        {
            return big_buttons[0];
        }
        else if (choice >= big_buttons.Count)
        {
            return big_buttons[big_buttons.Count - 1];
        }
        return big_buttons[choice];
    }

    #endregion

    public Sprite give_guildquest_pic(int picid)
    {
        // Out-of-range ids log an error and return the first sprite.
        if (picid > -1 & picid < guildquests_pics.Count)
        {
            return guildquests_pics[picid];
        }
        Debug.LogError("out of guildquestpic range: " + picid);
        return guildquests_pics[0];
    }

    /// <summary>
    /// player_overlaypics has a fixed order: 0 death, 1 level-up, 2 green highlight, 3 red
    /// highlight.
    /// </summary>
    public Sprite give_DEATH_overlaypic()
    {
        return player_overlaypics[0];
    }

    public Sprite give_LEVELUP_overlaypic()
    {
        return player_overlaypics[1];
    }

    public Sprite give_GREENHIGHLIGHT_overlaypic()
    {
        return player_overlaypics[2];
    }
    public Sprite give_REDHIGHLIGHT_overlaypic()
    {
        return player_overlaypics[3];
    }

    public Sprite give_EMPTY_overlaypic()
    {
        return empty_32x32;
    }

    /// <summary>
    /// A recharge of 0 or below returns the last sprite. Otherwise the remaining fraction picks an
    /// index counted from the end. With 11 sprites and fullrecharge 10, current 3 gives (int)((1 -
    /// 0.3001)*10) = 6, current 1 gives 8, and a full recharge gives 0.
    /// </summary>
    public Sprite give_rechargestate_overlay(int currentrecharge, int fullrecharge)
    {
        if (currentrecharge<1)
        {
            return rechargestate_overlays[rechargestate_overlays.Count-1];
        }
        // The small offsets keep a fullrecharge of 0 from dividing by zero.
        float ratio =0.0001f+(float)(currentrecharge+0.0001f) / ((float)fullrecharge+0.0001f);
        ratio = 1-ratio;
        int wantedindex = (int)(ratio* (rechargestate_overlays.Count-1));
        // A current value above fullrecharge pushes the index negative, e.g. 20 of 10 gives -10,
        // which is clamped to 0.
        if (wantedindex<0)
        {
            Debug.LogWarning("rechargestate index <0: " + wantedindex);
            wantedindex = 0;
        }
        else if (wantedindex > (rechargestate_overlays.Count-2)) //last is not a rechangestate (but being-used) so -2
        {
            Debug.LogWarning("rechargestate index should not be this close to max pic: " + wantedindex);
            wantedindex = rechargestate_overlays.Count - 2;
        }
        return rechargestate_overlays[wantedindex];
    }

    /// <summary>
    /// Counts from 0 to Count-2 map straight to their index, larger counts get the last sprite, and
    /// negatives get the first. With 11 sprites, 9 is the highest direct count and 10 shows the
    /// last sprite.
    /// </summary>
    public Sprite give_charges_overlay(int number) //0=empty, 9 is max, X for bigger than 9; that is last
    {
        if (number<0)
        {
            return charges_overlays[0];
        }
        else if (number > (charges_overlays.Count - 2))
        {
            return charges_overlays[charges_overlays.Count - 1];
        }
        return charges_overlays[number];

    }

    /// <summary>
    /// Levels 1 and below share index 0, other levels use index level-1, and levels past Count get
    /// the last sprite. Example: with 12 sprites, level 11 uses index 10.
    /// </summary>
    public Sprite give_romannumber_overlay(int level) //roman numbers 1-xii = 0-10. and then X tells max.
    {
        if (level-1 < 1)
        {
            return roman_numbers[0];
        }
        else if (level-1 > (roman_numbers.Count - 2))
        {
            return roman_numbers[roman_numbers.Count - 1];
        }

        return roman_numbers[level-1];
    }

    /// <summary>
    /// picid must be a valid index; a null entry at it logs an error and yields the question-mark
    /// sprite, as in the similar getters below.
    /// </summary>
    public Sprite give_skill_pic(int picid)
    {
        if (skill_pics[picid]==null)
        {
            Debug.LogError("trying to access invalid skill pic #" + picid);
            return questionmark;
        }
        return skill_pics[picid];
    }

    public Sprite give_spell_pic(int picid)
    {
        if (spell_pics[picid] == null)
        {
            Debug.LogError("trying to access invalid spell pic #" + picid);
            return questionmark;
        }
        return spell_pics[picid];
    }
    public Sprite give_spellgroup_pic(int picid)
    {
        if (spellgroup_pics[picid] == null)
        {
            Debug.LogError("trying to access invalid spellgroup pic #" + picid);
            return questionmark;
        }
        return spellgroup_pics[picid];
    }

    /// <summary>
    /// Spellbook ids are one-based, so id 1 reads index 0; ids past the end of the list log an
    /// error and return the question mark.
    /// </summary>
    public Sprite give_spellbook_pic(int picid)
    {
        picid = picid -1;
        if (spellbooks_pics.Count <= picid)
        {
            Debug.LogError("trying to access invalid spellbook pic #" + picid);
            return questionmark;
        }
        return spellbooks_pics[picid];
    }

    public Sprite give_skillgroup_pic(int picid)
    {
        if (skillgroup_pics[picid] == null)
        {
            Debug.LogError("trying to access invalid skillgroup pic #" + picid);
            return questionmark;
        }
        return skillgroup_pics[picid];
    }

    /// <summary>
    /// picindex picks one of the six sets and picid a sprite within it. A missing set, a missing
    /// sprite or a null entry each log an error and return the question mark.
    /// </summary>
    public Sprite give_playerclass_pic(int picid, int picindex)
    {
        if (playerclass_pics_array.Count<= picindex)
        {
            Debug.LogError("trying to access invalid playerclass pic #" + picid + " with choice #" + picindex);
            return questionmark;
        }
        else if (playerclass_pics_array[picindex].Count <= picid)
        {
            Debug.LogError("trying to access invalid playerclass pic #" + picid + " with choice #" + picindex);
            return questionmark;
        }
        else if (playerclass_pics_array[picindex][picid] == null)
        {
            Debug.LogError("trying to access invalid playerclass pic #" + picid + " with choice #" + picindex);
            return questionmark;
        }

        return playerclass_pics_array[picindex][picid];
    }

    /// <summary>
    /// Out-of-range indices log an error and default to true.
    /// </summary>
    public bool confirm_playerclass_male(int picid, int picindex)
    {
        if (playerclass_pics_genders.Count <= picindex)
        {
            Debug.LogError("trying to access invalid playerclass gender #" + picid + " with choice #" + picindex);
            return true;
        }
        else if (playerclass_pics_genders[picindex].Count <= picid)
        {
            Debug.LogError("trying to access invalid playerclass gender #" + picid + " with choice #" + picindex);
            return true;
        }
        
        return playerclass_pics_genders[picindex][picid];
    }

    /// <summary>
    /// An id of -1 returns the question mark without logging.
    /// </summary>
    public Sprite give_npc_pic(int picid)
    {
        //if complex pic, returns questionmark pic
        if (picid==-1)
        {
            return questionmark;
        }
        if (npcs_pics[picid] == null)
        {
            Debug.LogError("trying to access invalid npc pic #" + picid);
            return questionmark;
        }
        return npcs_pics[picid];
    }


    public Sprite give_mon_pic(int monid)
    {
        if (mon_pics[monid] == null)
        {
            Debug.LogError("trying to access invalid mon pic #" + monid);
            return questionmark;
        }
        return mon_pics[monid];
    }

    public Sprite give_item_pic(int picid)
    {
        if (items_pics[picid] == null)
        {
            Debug.LogError("trying to access invalid item pic #" + picid);
            return questionmark;
        }
        return items_pics[picid];
    }

    /// <summary>
    /// The nested lists hold references to the inspector lists rather than copies, so later changes
    /// to those lists show through here.
    /// </summary>
    public void initiate_my_stuff()
    {
        //arrays
        playerclass_pics_array = new List<List<Sprite>>();
        playerclass_pics_array.Add(playerclass_pics_0);
        playerclass_pics_array.Add(playerclass_pics_1);
        playerclass_pics_array.Add(playerclass_pics_2);
        playerclass_pics_array.Add(playerclass_pics_3);
        playerclass_pics_array.Add(playerclass_pics_4);
        playerclass_pics_array.Add(playerclass_pics_5);

        playerclass_pics_genders = new List<List<bool>>();

        // Rows follow picindex 0-5, and each argument is one picid's flag, in order.
        playerclass_pics_genders.Add(create_boollist(true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true));
        playerclass_pics_genders.Add(create_boollist(true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true));
        playerclass_pics_genders.Add(create_boollist(true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true));
        playerclass_pics_genders.Add(create_boollist(true, true, true, true, true, true, false, true, true, true, true, true, true, false, true, true, true, true, true, true, true, true));
        playerclass_pics_genders.Add(create_boollist(false, true, false, false, false, true, false, false, false, true, true, true, true, true, true, false, false, true, false, true, true, true));
        playerclass_pics_genders.Add(create_boollist(true, true, true, true, true, true, false, false, true, true, true, true, true, true, true, false, true, false, true, true, true, true));
    }

    // Start is called before the first frame update
    void Start()
    {
        // Clears the cache so the first button request after start measures the screen.
        is_button_size_calculated = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    List<bool> create_boollist(params bool[] boollist)
    {
        List<bool> tempbool = new List<bool>();
        foreach (bool ete in boollist)
        {
            tempbool.Add(ete);
        }
        return tempbool;
    }

}
