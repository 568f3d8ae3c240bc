/*
 * Holds one monster's live fight state: position, current hp and sp with their max, regen and
 * count fields, timers, status-effect values, a monsterclass reference, and lists of recharge
 * timers and layer numbers.
 */
using System.Collections.Generic;

public class fightmonsterclass
{
    public bool still_active;
    public bool is_a_boss;
    public bool minion_for_XP;
    public int posx;
    public int posy;
    public int picid;
    public int monstertype;
    public int hp;
    public int hpmax;
    public int hpregen;
    public int hpsmallcount;
    public int sp;
    public int spmax;
    public int spregen;
    public int spsmallcount;
    public int last_player_to_hurt_him;
    public monsterclass mc;
    public int monstertimer;
    public int effectsscheduler;
    public int stunticker;
    public string stuntype;
    public int poisonticker;
    public int bleedeffect;
    public int coldeffect;
    public List<int> action_rechargetimers = new List<int>();
    /// <summary>
    /// Starts at -1, unlike the other ints, which begin at 0.
    /// </summary>
    public int preferredtarget = -1;
    public List<int> layers_in_which_I_have_condition_tiles = new List<int>();
    public fightmonsterclass()
    {

    }
}
