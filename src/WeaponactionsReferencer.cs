/*
 * Holds the table of weapon actions and picks which action each player uses as their at-will
 * attack. initiate_my_stuff must run first: it fetches the item, skill and player data from the DM
 * object and builds the action table and its name lookup. After that, the at-will methods read the
 * player's equipment slot 3. If it is "filled" they use the equipped item's own action and
 * requirement lists; if not, they use the unarmed lists with weapon id -1. They then write the
 * chosen weapon id, action name and action index back onto the player.
 */
using System.Collections.Generic;
using UnityEngine;


 
 public class WeaponactionsReferencer : MonoBehaviour
 {
 
     /// <summary>
     /// Replaced by initiate_weaponactions_data, so any values set in the Inspector are
     /// overwritten. Index i here pairs with index i of weaponactions_prof_req_for_unarmed.
     /// </summary>
     public List<string> weaponactions_for_unarmed;
     /// <summary>
     /// Skill proficiency the player needs for the unarmed action at the same index.
     /// </summary>
     public List<int> weaponactions_prof_req_for_unarmed;
     public Gamedata DM;
     private ItemReferencer item_ref;
     private SkillReferencer skill_ref;
     /// <summary>
     /// Kept in the same order as weaponactions_quicknamelookup, so an index from that lookup also
     /// points to the matching entry here.
     /// </summary>
     [HideInInspector] public List<Weaponactionclass> weaponactions_data = new List<Weaponactionclass>();
     [HideInInspector] public List<string> weaponactions_quicknamelookup = new List<string>();
 	private List<Playerclass> players;
     /// <summary>
     /// Finds the table index for a name with a linear search. An unknown name is logged and falls
     /// back to index 0, which is PUNCH because PUNCH is the first entry added.
     /// </summary>
     public int index_of_weaponaction(string waname)
     {
     	if (weaponactions_quicknamelookup.Contains(waname))
     	{
    		return weaponactions_quicknamelookup.IndexOf(waname);
     	}
     	Debug.LogError("invalid weaponactionname: "+waname+". using PUNCH");
     	return 0; //punch
     }
     /// <summary>
     /// id is the position in the current weapon's action list, or in the unarmed list, not an
     /// index into weaponactions_data.
     /// </summary>
     public void set_atwillaction_to_id(int pl, int id)
     {
     	//check equipped weapon and verify id exists, then modify player
     	//just a director for making id compatible with unarmed and make eval simple
     	int itemID;
     	if (players[pl].playerequipmenttracker[3].Equals("filled"))
     	{
     		itemID = players[pl].playerequipment[3].item_ID;
     		// The weapon id is written before the range check, so an out-of-range id still changes
     		// the weapon id but leaves the name and action id as they were.
     		players[pl].platwillaction_weaponid = 0+itemID;
     		if (item_ref.itemtypes[itemID].weaponactions.Count > id)
     		{
     			players[pl].platwillaction_name = item_ref.itemtypes[itemID].weaponactions[id]+string.Empty;
     			players[pl].platwillaction_actionid = 0+id;
     		}
     		else
     		{
     			Debug.LogError("invalid new weaponaction id "+id+" for item "+itemID);
     		}
     	}
     	else
     	{
     		// -1 marks "no weapon"; max_weaponaction_for_pl checks for the same value.
     		itemID = -1;
     		players[pl].platwillaction_weaponid = 0+itemID;
     		if (weaponactions_for_unarmed.Count > id)
     		{
     			players[pl].platwillaction_name = weaponactions_for_unarmed[id]+string.Empty;
     			players[pl].platwillaction_actionid = 0+id;
     		}
     		else
     		{
     			Debug.LogError("invalid new weaponaction id "+id+" for unarmed");
     		}
     	}
     	
     }
     /// <summary>
     /// Same branching as set_atwillaction_to_id, but the action index comes from
     /// max_weaponaction_for_pl instead of the caller.
     /// </summary>
     public void reset_atwillaction_to_best(int pl)
     {
     	int itemID;
     	if (players[pl].playerequipmenttracker[3].Equals("filled"))
     	{
     		itemID = players[pl].playerequipment[3].item_ID;
     		players[pl].platwillaction_weaponid = 0+itemID;
     		int wa_id = max_weaponaction_for_pl(pl, itemID);
     		players[pl].platwillaction_name = item_ref.itemtypes[itemID].weaponactions[wa_id]+string.Empty;
     		players[pl].platwillaction_actionid = wa_id;
    	}
    	else
    	{
    		itemID = -1;
     		players[pl].platwillaction_weaponid = 0+itemID;
     		int wa_id = max_weaponaction_for_pl(pl, itemID);
     		players[pl].platwillaction_name = weaponactions_for_unarmed[wa_id]+string.Empty;
     		players[pl].platwillaction_actionid = wa_id;
    	}
     	
     }
     /// <summary>
     /// The loop does not stop at the first requirement that is too high, so it returns the highest
     /// index whose requirement is met. For example, unarmed requirements are 0,12,25,40,52,64,76.
     /// With proficiency 30, indices 0, 1 and 2 pass and 2 (POWERPUNCH) is returned. If nothing
     /// passes, the result stays 0.
     /// </summary>
     public int max_weaponaction_for_pl(int pl, int itemID)
     {
     	int returner = 0; //0th ID indices must both be 0
     	List<int> wa_prof_req;
     	string skillname;
     	if (itemID == -1)
     	{
     		wa_prof_req = weaponactions_prof_req_for_unarmed;
     		skillname = "unarmed";
     	}
     	else
     	{
     		wa_prof_req = item_ref.itemtypes[itemID].weaponactions_prof_req;
     		// For weapons, the item's itemclass string is used as the skill name to look up.
     		skillname = item_ref.itemtypes[itemID].itemclass;
     	}
     	// The skill is found by its position in the skill name list.
     	int skill = skill_ref.quick_skillnamelookup.IndexOf(skillname);
     	int pl_prof = players[pl].what_is_skill_prof(skill, true);
     	for(int i = 0; i < wa_prof_req.Count; i++)
		{
			if (wa_prof_req[i] > pl_prof)
			{
				continue;
			}
			returner = 0+i;
		}
		return returner;
     	
     }
 	#region action_creation
 	/// <summary>
 	/// Each entry takes name, description, verb, then the seven modifiers in the order of the
 	/// trailing note, then the hit-all-adjacent flag. Across the table, a positive time value goes
 	/// with "SPEED -" in the description and a negative one with "SPEED+", as in KICK (65) and
 	/// SWIFT HIT (-38).
 	/// </summary>
 	private void initiate_weaponactions_data()//damplus, timeplus, accplus, rangeplus, stunplus, bleed, critplus
 	{
 		weaponactions_data = new List<Weaponactionclass>();
 		// Must stay first: index_of_weaponaction falls back to index 0 as PUNCH.
 		weaponactions_data.Add(new Weaponactionclass("PUNCH", "BASIC UNARMED ATTACK", "punches", 0,0,0,0,0,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("KICK", "DAM++  SPEED - -\nACC -", "kicks", 150,65,-20,0,0,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("POWERPUNCH", "DAM++  SPEED -\nACC+", "powerpunches", 140,40,25,0,0,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("FOCUS STRIKE", "DAM++  SPEED -\nACC+++", "strikes", 160,30,100,0,0,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("SWIFT HIT", "DAM+  SPEED++\nACC+", "swiftly hits", 90,-38,25,0,0,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("ROUNDHOUSE", "HITS ALL ADJACENT\nDAM+ SPEED - -  ACC -", "deals roundhouse kicks!", 80,60,-20,0,0,0,0,true));
   		weaponactions_data.Add(new Weaponactionclass("FINAL TOUCH", "DAM++++  SPEED - - -\nACC++++++  CRIT++", "touches", 300,100,500,0,0,0,15,false));
   		weaponactions_data.Add(new Weaponactionclass("ATTACK", "BASIC ATTACK TYPE", "attacks", 0,0,0,0,0,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("JAB", "ACC+  SPEED+\nCUT+", "jabs", 10,-20,15,0,0,10,0,false));
   		weaponactions_data.Add(new Weaponactionclass("SLICE", "DAM+  ACC+\nCUT+", "slices", 55,0,25,0,0,6,0,false));
   		weaponactions_data.Add(new Weaponactionclass("PINPOINT", "DAM+++  ACC++\nCUT++ SPEED - -", "pins", 150,50,60,0,0,13,0,false));
   		weaponactions_data.Add(new Weaponactionclass("STACCATO", "DAM++ CUT+\nSPEED+", "repeatedly hits", 120,-10,0,0,0,5,0,false));
   		weaponactions_data.Add(new Weaponactionclass("SWING", "DAM(+)      ACC(+)", "swings at", 35,5,10,0,0,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("SLASH", "DAM+  ACC(+)\nCUT+", "slashes at", 60,10,15,0,0,5,0,false));
   		weaponactions_data.Add(new Weaponactionclass("THRUST", "DAM++  ACC+\nSPEED -   CUT+", "thrusts at", 120,25,35,0,0,5,0,false));
   		weaponactions_data.Add(new Weaponactionclass("LUNGE", "DAM+++  ACC++\nSPEED -  CUT+  CRIT+", "lunges at", 200,40,60,0,0,5,5,false));
   		weaponactions_data.Add(new Weaponactionclass("STRIKE", "DAM+++  ACC+++\nSPEED -", "strikes", 200,10,75,0,0,0,0,false));
     	weaponactions_data.Add(new Weaponactionclass("MELEE", "DAM+(+)  SPEED(+)\nACC(-)_", "melees", 80,-1,-10,0,0,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("BERZERK", "DAM++  SPEED(+)\nCRIT(+)", "berzerks", 165,-15,0,0,0,0,3,false));
   		weaponactions_data.Add(new Weaponactionclass("GORE STRIKE", "DAM++++ ACC(+)\nSPEED -   CRIT+", "gorily strikes", 280,25,15,0,0,0,4,false));
   		weaponactions_data.Add(new Weaponactionclass("OVERHEAD", "DAM+++++++  CRIT+\nSPEED - -   STUN+", "strikes down on", 600,75,0,0,8,0,3,false));
   		weaponactions_data.Add(new Weaponactionclass("SPIN", "HITS ALL ADJACENT\nDAM+++  ACC -  SPEED - - -", "makes a spin attack!", 220,120,-20,0,0,0,0,true));
   		weaponactions_data.Add(new Weaponactionclass("SMASH", "DAM+  STUN+\nACC(-)", "smashes", 70,10,-20,0,5,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("CRUSH", "DAM+(+)  STUN+(+)\nSPEED -", "crushes", 120,20,0,0,8,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("MAUL", "DAM++  STUN++\nSPEED -", "mauls", 165,20,10,0,12,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("CHOP", "DAM+(+)  CUT++\nSPEED(+)", "chops", 100,-10,0,0,0,10,0,false));
   		weaponactions_data.Add(new Weaponactionclass("CLEAVE", "DAM+++  CUT++\nSPEED -", "cleaves", 225,30,0,0,0,10,0,false));
   		weaponactions_data.Add(new Weaponactionclass("CROSS CHOP", "DAM++(+)  CUT+\nACC+", "cross chops", 190,10,35,0,0,5,0,false));
   		weaponactions_data.Add(new Weaponactionclass("SHOOT", "BASIC RANGED ATTACK", "shoots at", 0,0,0,0,0,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("AIMED SHOT", "DAM+  ACC++\nSPEED - -   RANGE+", "aims and shoots at", 35,60,100,10,0,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("STRONG SHOT", "DAM+(+)  SPEED -\nRANGE++  CUT+", "SHOOTS at", 80,25,0,20,0,5,0,false));
   		weaponactions_data.Add(new Weaponactionclass("QUICK SHOT", "ACC -   SPEED+++\nRANGE -", "quickly shoots at", 0,-50,-20,-15,0,0,0,false));
   		weaponactions_data.Add(new Weaponactionclass("TRI-SHOT", "DAM++  ACC++  CUT+\nSPEED -    RANGE -", "triple shoots at", 115,25,40,-15,0,5,0,false));
   		weaponactions_data.Add(new Weaponactionclass("BULLSEYE", "DAM+++  ACC++++\nCUT+  CRIT++ SPEED - -", "shoots exactly at", 230,60,250,0,0,10,10,false));
   		// The lookup is rebuilt alongside the data, so the two lists stay the same length and in
   		// the same order.
   		weaponactions_quicknamelookup = new List<string>();
   		for (int i = 0; i < weaponactions_data.Count; i++)
		{
			weaponactions_quicknamelookup.Add(weaponactions_data[i].actionname);
		}
   		// These are names, not indices, so their order can differ from the table above (ROUNDHOUSE
   		// comes before SWIFT HIT here). The order here is the order max_weaponaction_for_pl ranks
   		// them in.
   		weaponactions_for_unarmed = create_list("PUNCH", "KICK", "POWERPUNCH", "FOCUS STRIKE", "ROUNDHOUSE", "SWIFT HIT", "FINAL TOUCH");
   		// The requirements rise from index to index, which gives each unarmed action a higher
   		// unlock point than the one before.
   		weaponactions_prof_req_for_unarmed = create_intlist(0, 12, 25, 40, 52, 64, 76);
 	}
 	#endregion

 	/// <summary>
 	/// Must be called before any other public method, since players, item_ref and skill_ref stay
 	/// null until it runs.
 	/// </summary>
 	public void initiate_my_stuff()
 	{
 		item_ref = DM.GetComponent<ItemReferencer>();
 		skill_ref = DM.GetComponent<SkillReferencer>();
 		// Players are later indexed by the pl argument, so pl must be a valid index into this
 		// list.
 		players = DM.GetComponent<Gamedata>().player_data;
 		initiate_weaponactions_data();
 	}

	/// <summary>
	/// Copies the params array into a new List so the call sites above can stay on one line.
	/// </summary>
	private List<string> create_list(params string[] stringlist)
	{
		List<string> returner = new List<string>();
		foreach (string s in stringlist)
		{
			returner.Add(s);
		}
		return returner;
	}
	private List<int> create_intlist(params int[] intlist)
	{
		List<int> returner = new List<int>();
		foreach (int s in intlist)
		{
			returner.Add(s);
		}
		return returner;
	}

	void Start ()
	{
	 		
	}
	void Update () {
		
	}

 
 	#region weaponactionclass
   	/// <summary>
   	/// Plain data record for one action. The int fields are modifiers added to a basic attack. The
   	/// three "BASIC" entries (PUNCH, ATTACK, SHOOT) have every modifier set to 0.
   	/// </summary>
   	public class Weaponactionclass
   	{
		public string actionname;	
		public string actiondescription;	
		/// <summary>
		/// Third-person verb for the attack, such as "punches"; a few entries hold a whole phrase
		/// ending in "!".
		/// </summary>
		public string actionverbs;	
		public int dam_plus;	
		public int time_plus;	
		public int acc_plus;	
		public int range_plus;	
		public int stun_plus;	
		public int bleed_plus;	
		public int crit_plus;	
		/// <summary>
		/// True only for ROUNDHOUSE and SPIN, the two entries whose descriptions say "HITS ALL
		/// ADJACENT".
		/// </summary>
		public bool all_adjacent;	

		public Weaponactionclass(string a_name, string a_desc, string a_verbs, int dam, int time, int acc, int range, int stun, int bleed, int crit, bool hit_adjacent)
		{
			actionname = a_name;
			actiondescription = a_desc;
			actionverbs = a_verbs;
			dam_plus = dam;
			time_plus = time;		
			acc_plus = acc;		
			range_plus = range;
			stun_plus = stun;
			bleed_plus = bleed;
			crit_plus = crit;
			all_adjacent = hit_adjacent;
		}

	}


 	#endregion
}
