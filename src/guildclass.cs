/*
 * Holds one guild's texts, class id, quest fields, insignia, item specs and Int2 lists for skill
 * and spell gains. The constructor sets only item_given, so the lists and other references stay
 * null until assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using SpriteTile;

public class guildclass
{
    public List<int> classes_that_can_change;
    public string guildinfotext;
    public string guildheader;
    public int classid;
    public string questname;
    public int guildquest_picid;
    public string questinfotext;
    public int quest_drawnmap_given;
    public Insignialootclass insignia_given;
    public List<Int2> skillgains_on_join;
    public List<Int2> spellgains_on_join;
    public bool item_given;
    public Lootclass itemspecs;

    public guildclass()
    {
        this.item_given = false;
    }
}
