/*
 * Holds one player's fight state: status text, picture, position, timers, status-effect values,
 * last monster target and a list of layer numbers; the empty constructor sets nothing.
 */
using System.Collections.Generic;

public class fightplayerclass
{
    public string status;
    public int picid;
    public int posx;
    public int posy;
    public int playertimer;
    public int effectsscheduler;
    public int stunticker;
    public string stuntype;
    public int poisonticker;
    public int bleedeffect;
    public int coldeffect;
    public int last_monster_target;
    public List<int> layers_in_which_I_have_condition_tiles = new List<int>();
    public fightplayerclass()
    {
    }
}
