/*
 * Resolves the quick combat actions of the fight scene: area spells cast at a tile, instant and
 * lasting skills, and the records that describe lasting effects and damage. The execute_ and
 * create_ methods read positions and stats through f_scene.calculator and build fightspellClass or
 * damageparametersClass objects with the specify_ methods. Fightspells go into
 * calculator.active_fightspells and are followed by update_fightspelldisplay; damage records are
 * handed to nonweapon_damagetomonster_kill_advised. Most actions then play a sound, show a short
 * message and record the time spent. Both f_scene and players must be set before any call, and
 * players shares its player numbers with calculator.fight_playerdata.
 */
using SpriteTile;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class FightQuickActionClass {


	public GameObject DM;
	
	/// <summary>
	/// Every method reaches arena data, monsters, visuals, sound and messages through this scene
	/// object, so it must be assigned before any method here runs.
	/// </summary>
	public FightSceneManagement f_scene;


	/// <summary>
	/// Indexed by the same player number as fight_playerdata; read for names, gender, HP, SP and
	/// strength. It is hidden in the inspector, so it has to be filled from code.
	/// </summary>
	[HideInInspector]
	public List<Playerclass> players;



	/// <summary>
	/// Grid (Manhattan) distance with no diagonal shortcut: from (1,1) to (3,4) it gives 2 + 3 = 5.
	/// </summary>
	int dist_Int2(Int2 one, Int2 two){


		return Mathf.Abs (one.x - two.x) + Mathf.Abs (one.y-two.y);
	}

	/// <summary>
	/// A spot qualifies only if it lies in the arena, whose tiles run from 1 to arenasize on each
	/// axis, is within range steps of start, and the calculator allows movement onto it. With start
	/// (2,2) and range 3, spot (4,3) is at distance 3 and passes, while (5,3) is at distance 4 and
	/// fails.
	/// </summary>
	bool jump_possible(Int2 start, Int2 spot, int range){
		bool ret = false;
		// The & operators bind tighter than &&, so all four bound checks are combined first and
		// then joined with the distance test. fight_movement_possible is only asked about tiles
		// that are on the map and within range.
		if ((spot.x > 0) & (spot.y > 0) & (spot.x < f_scene.calculator.arenasize_x + 1) & (spot.y < f_scene.calculator.arenasize_y + 1) && dist_Int2 (start, spot) < range + 1) {
			ret = f_scene.calculator.fight_movement_possible (spot.x, spot.y); 
		}//end if within range and on map		
			return ret;
	}//end function 

	/// <summary>
	/// Collects the landing tiles that lie orthogonally next to living players and active monsters
	/// near player pl, each filtered through jump_possible. A unit is looked at when its distance
	/// is below range + 2, one step more than the jump range, because a unit one step beyond the
	/// range can still have a neighbour within it. A tile next to two units is added once for each,
	/// and player neighbours come before monster neighbours.
	/// </summary>
	public List<Int2> shadows_in_range(int pl, int range){
		List<Int2> ret = new List<Int2> ();
		// Every jump distance is measured from the caster's own tile, not from the unit whose
		// neighbours are tested.
		Int2 start = new Int2 (f_scene.calculator.fight_playerdata [pl].posx, f_scene.calculator.fight_playerdata [pl].posy);
		int i;
		// Player slots run from 0 to 5, and only those with status "alive" contribute neighbours.
		for (i = 0; i<6; i++){
			if (f_scene.calculator.fight_playerdata[i].status.Equals("alive") 
				&& f_scene.calculator.distance_pl_to_pl(pl, i) < range + 2){
					// The four candidates are left, right, below and above the player. Off-map
					// ones, such as x = 0 for a player in column 1, are dropped by jump_possible.
					Int2 l1spot1 = new Int2(f_scene.calculator.fight_playerdata[i].posx -1  , f_scene.calculator.fight_playerdata[i].posy );
					Int2 l1spot2 = new Int2(f_scene.calculator.fight_playerdata[i].posx +1  , f_scene.calculator.fight_playerdata[i].posy );
					Int2 l1spot3 = new Int2(f_scene.calculator.fight_playerdata[i].posx , f_scene.calculator.fight_playerdata[i].posy +1);
					Int2 l1spot4 = new Int2(f_scene.calculator.fight_playerdata[i].posx , f_scene.calculator.fight_playerdata[i].posy - 1);
				if (jump_possible(start, l1spot1, range)){ ret.Add(l1spot1); }//end add if possible
				if (jump_possible(start, l1spot2, range)){ ret.Add(l1spot2); }//end add if possible
				if (jump_possible(start, l1spot3, range)){ ret.Add(l1spot3); }//end add if possible
				if (jump_possible(start, l1spot4, range)){ ret.Add(l1spot4); }//end add if possible
				
				}//end if within range - then add all player adjacent spots to list - if possible
			}//end for through all players
			// mid is a monster ID used to index all_monsters; i is only the position in the active
			// list.
			for (i = f_scene.calculator.active_monsters_and_their_ID.Count-1 ; i>-1;i--){
				int mid = f_scene.calculator.active_monsters_and_their_ID[i];
				if (f_scene.calculator.distance_pl_to_mon(pl, mid) < range + 2){
					Int2 l1spot1 = new Int2(f_scene.calculator.all_monsters[mid].posx -1  , f_scene.calculator.all_monsters[mid].posy );
					Int2 l1spot2 = new Int2(f_scene.calculator.all_monsters[mid].posx +1  , f_scene.calculator.all_monsters[mid].posy );
					Int2 l1spot3 = new Int2(f_scene.calculator.all_monsters[mid].posx , f_scene.calculator.all_monsters[mid].posy +1);
					Int2 l1spot4 = new Int2(f_scene.calculator.all_monsters[mid].posx , f_scene.calculator.all_monsters[mid].posy - 1);
					if (jump_possible(start, l1spot1, range)){ ret.Add(l1spot1); }//end add if possible
					if (jump_possible(start, l1spot2, range)){ ret.Add(l1spot2); }//end add if possible
					if (jump_possible(start, l1spot3, range)){ ret.Add(l1spot3); }//end add if possible
					if (jump_possible(start, l1spot4, range)){ ret.Add(l1spot4); }//end add if possible
					
				}//end if within range - then add all monster adjacent spots to list - if possible
			}//end for through all monsters
		
		
		
		return ret;
	}//end function

	/// <summary>
	/// Hits every arena tile within the blast layers around targettile. Each tile on the map gets
	/// electric particles, and each active monster standing on it gets lightning-strike damage.
	/// Returns true if any hit was reported as a kill, so the caller can tell that at least one
	/// monster died.
	/// </summary>
	public bool create_lightningball_fom_player(int pl, Int2 targettile, int spelllevel){
		bool ret = false;
		// Blast layers grow by one every two spell levels and are capped at 8: level 1 gives 3,
		// level 5 gives 3 + 2 = 5, and level 13 would give 9, which is capped to 8.
		int l = Mathf.Min(8, 3 + (spelllevel - 1 ) / 2);
		List<Int2> tiles_list = f_scene.calculator.relative_tiles_hit_in_cumulative_layers(l);

		// The list holds offsets relative to the centre, so each one is added to targettile to get
		// the absolute tile.
		foreach(Int2 tile in tiles_list){
			int x = targettile.x + tile.x;
			int y = targettile.y + tile.y;
			// Offsets that fall outside 1..arenasize are skipped with no effect, so a blast next
			// to an edge covers fewer tiles.
			if ((x > 0) & (y > 0) & (x < f_scene.calculator.arenasize_x + 1) & (y < f_scene.calculator.arenasize_y + 1)){
				f_scene.visualiser.show_particles_elec_immediate(x,y);
			
				int mid;
				// The loop runs from the end of the list. If an entry is removed during the loop,
				// such as a monster killed by this hit, the entries not yet visited keep their
				// positions.
				for (int i = f_scene.calculator.active_monsters_and_their_ID.Count-1 ; i>-1;i--){
					mid = f_scene.calculator.active_monsters_and_their_ID[i];
					if (f_scene.calculator.all_monsters[mid].posx == x & f_scene.calculator.all_monsters[mid].posy == y){
						//do the damage to this tile now:
						damageparametersClass myparams = specify_damageparameters_for_lightningstrike(spelllevel, pl, mid);
						bool mon_killed = f_scene.calculator.nonweapon_damagetomonster_kill_advised(myparams);
						// ret is never reset once set, and later tiles are still processed, so the
						// whole area is resolved even after a kill.
						if (mon_killed){ret=true;}
					}//end if found monster there
				}//end for monsters
			}//end if tile within arena
		}//end through tiles
		return ret;
	}

	/// <summary>
	/// Works like the lightning ball, but with cold particles and frostball damage, and each tile
	/// it touches turns to snow. Returns true if any monster hit was reported as killed.
	/// </summary>
	public bool create_frostball_fom_player(int pl, Int2 targettile, int spelllevel){
		bool ret = false;
		// Layers grow by one every three levels, starting at 2 and capped at 8: level 1 gives 2,
		// level 6 gives 4, and level 18 reaches 8.
		int l = Mathf.Min(8, 2 + (spelllevel) / 3);
		List<Int2> tiles_list = f_scene.calculator.relative_tiles_hit_in_cumulative_layers(l);
		
		foreach(Int2 tile in tiles_list){
			int x = targettile.x + tile.x;
			int y = targettile.y + tile.y;
			if ((x > 0) & (y > 0) & (x < f_scene.calculator.arenasize_x + 1) & (y < f_scene.calculator.arenasize_y + 1)){
				f_scene.visualiser.show_particles_cold_immediate(x,y);
				// The tile turns to snow whether or not a monster stands on it.
				f_scene.visualiser.turn_arena_tile_to_snow(new Int2(x,y));
				
				int mid;
				for (int i = f_scene.calculator.active_monsters_and_their_ID.Count-1 ; i>-1;i--){
					mid = f_scene.calculator.active_monsters_and_their_ID[i];
					if (f_scene.calculator.all_monsters[mid].posx == x & f_scene.calculator.all_monsters[mid].posy == y){
						//do the damage to this tile now:
						damageparametersClass myparams = specify_damageparameters_for_frostball(spelllevel, pl, mid);
						bool mon_killed = f_scene.calculator.nonweapon_damagetomonster_kill_advised(myparams);
						if (mon_killed){ret=true;}
					}//end if found monster there
				}//end for monsters
			}//end if tile within arena
		}//end through tiles
		return ret;	
	}

	/// <summary>
	/// Works like the other balls with fire particles and fireball damage, and each tile it touches
	/// turns to ashes. Returns true if any monster hit was reported as killed.
	/// </summary>
	public bool create_fireball_fom_player(int pl, Int2 targettile, int spelllevel){
		bool ret = false;
		// The starting 1 is always overwritten by one of the two branches below.
		int l = 1;
		// Below level 4 the radius is level + 1, with a floor of 2: level 1 gives 2 and level 3
		// gives 4. From level 4 it grows by one every two levels: level 4 gives 4 and level 7
		// gives 4 + 2 = 6, capped at 8.
		if (spelllevel < 4){
		l = Mathf.Max(2, Mathf.Min(8, spelllevel + 1));
		} else {
			l = Mathf.Max(2, Mathf.Min(8, 4 + (spelllevel - 3)/2));
		}
		List<Int2> tiles_list = f_scene.calculator.relative_tiles_hit_in_cumulative_layers(l);
		foreach(Int2 tile in tiles_list){
			int x = targettile.x + tile.x;
			int y = targettile.y + tile.y;
			if ((x > 0) & (y > 0) & (x < f_scene.calculator.arenasize_x + 1) & (y < f_scene.calculator.arenasize_y + 1)){
				f_scene.visualiser.show_particles_fire_immediate(x,y);
				f_scene.visualiser.turn_arena_tile_to_ashes(new Int2(x,y));

				int mid;
				for (int i = f_scene.calculator.active_monsters_and_their_ID.Count-1 ; i>-1;i--){
					mid = f_scene.calculator.active_monsters_and_their_ID[i];
					if (f_scene.calculator.all_monsters[mid].posx == x & f_scene.calculator.all_monsters[mid].posy == y){
						//do the damage to this tile now:
						damageparametersClass myparams = specify_damageparameters_for_fireball(spelllevel, pl, mid);
						bool mon_killed = f_scene.calculator.nonweapon_damagetomonster_kill_advised(myparams);
						if (mon_killed){ret=true;}
					}//end if found monster there
				}//end for monsters
			}//end if tile within arena
		}//end through tiles
		return ret;
	}//end fcn

	//SKILLS VIA ANIMATIONS:
	public void execute_healingaura_spell(int pl, int qlevel){
		// Heals every living player by an amount scaled by distance from caster pl and eases their
		// bleeding, poison and stun. The caster is left Dizzy. The time cost of 47 equals the
		// origin_ID of the Dizzy fightspell added on the next line.
		int spelltimecost = 47;
		// The Dizzy effect goes on the caster before the healing loop, so it is already listed
		// when the displays refresh.
		f_scene.calculator.active_fightspells.Add (specify_fightspell_from_healaura_dizziness(pl, pl, qlevel));
		f_scene.update_fightspelldisplay();
		int i;
		for(i = 0; i< 6; i++){
			// The non-short-circuit & evaluates both conditions; a player needs status "alive" and
			// HP above zero to be affected.
			if (f_scene.calculator.fight_playerdata[i].status.Equals("alive") & f_scene.players[i].plhp > 0) {
				// The square root of the calculator's distance is used, so the falloff below works
				// on a compressed scale.
				float distv = Mathf.Sqrt(f_scene.calculator.distance_pl_to_pl(pl, i));
				// For qlevel 3 and difficulty 2 the first factor is 16. At distance 0, distv is 0
				// and the sum is 10 + 40 + 30 + 20 = 100, giving 160. At distance 4, distv is 2
				// and the sum is 10 + 20 + 10 + 0 = 40, giving 64. At distance 16 or more only the
				// base 10 is left, giving 16.
				int distpercentage = (int) (((17 - qlevel + f_scene.calculator.difficulty) * (10f + 10f * (Mathf.Max(0f, 4f - distv)) + 10f * (Mathf.Max(0f, 3f - distv)) + 10f* Mathf.Max(0f, 2f - distv)))/10 );
				//10 gives a 10 point distribution for 4,3,2, and 1 steps away
				//reduce the above by the quest level + difficulty, as that's the floor of healing
				int showhealinglevel = Mathf.Max (100 + (qlevel*15), 200 + qlevel*(40 - 2* f_scene.calculator.difficulty) - f_scene.calculator.difficulty*10);
				// Above quest level 4, each further level adds 30; qlevel 6 adds 60.
				if (qlevel > 4){showhealinglevel += 30 * (qlevel - 4);}
				// Continuing the example, a player at distance 4 (distpercentage 64) receives 288
				// × 64 / 100 = 184 HP.
				int showhealinglevelperc = showhealinglevel * distpercentage/100;
				//round 2: the effects:
				f_scene.heal_playerhp_and_show_healtext(i, showhealinglevelperc);
				int bl = f_scene.calculator.fight_playerdata[i].bleedeffect;
				if (bl > 0){
					// Bleed drops by 4 per quest level, scaled by the distance share and never
					// below zero: bleed 20 with qlevel 3 at 64% becomes 20 − 12 × 64 / 100 = 13.
					f_scene.calculator.fight_playerdata[i].bleedeffect = Mathf.Max(bl- (qlevel * 4)*distpercentage/100, 0);
				}
				int pt = f_scene.calculator.fight_playerdata[i].poisonticker;
				if (pt > 0){
					// Poison and stun are first reduced by a flat amount and then scaled by the
					// distance share, capped at 100 so that what is left is never raised.
					pt = Mathf.Max(pt - (6 + (5 * qlevel)),0);
					pt = pt * Mathf.Min(distpercentage, 100)/100;
					f_scene.calculator.fight_playerdata[i].poisonticker = 0 + pt;
				}
				int st = f_scene.calculator.fight_playerdata[i].stunticker;
				if (st > 0){
					// Stun 40 with qlevel 3 at 64% becomes (40 − 37) × 64 / 100 = 1 after integer
					// division.
					st = Mathf.Max(st - (16 + (7 * qlevel)),0);
					st = st * Mathf.Min(distpercentage, 100)/100;
					f_scene.calculator.fight_playerdata[i].stunticker = 0 + st;
				}
				// Each player's HP display and condition icons are refreshed inside the loop,
				// right after that player's values change.
				f_scene.update_playerdisplay(i);
				f_scene.update_playerconditions(i);
			}
		}//end for
		// Time and possible skill gain are recorded once for the caster, after all players are
		// handled.
		f_scene.calculator.record_spelluse_and_record_potential_gain (pl, spelltimecost);
		f_scene.Music_mgr.play_fight_sound("blessing");
		string gender = "him";
		// The pronoun in the message comes from this.players, while the loop above read HP from
		// f_scene.players.
		if (!players[pl].is_male) {gender = "her";}
		string skill_message = this.players [pl].playername + " emits a healing aura (leaving " + gender +" dizzy).";
		f_scene.show_message_short_retainer (skill_message);
	}//end fcn

	/// <summary>
	/// Only registers the lasting Magic Rupture effect on all monsters; no damage is dealt here.
	/// The time cost of 34 equals the effect's origin_ID.
	/// </summary>
	public void execute_magicrupture_spell(int pl, int level){
		int spelltimecost = 34;
		// Unlike most skills here, the use is recorded before the fightspell is added.
		f_scene.calculator.record_spelluse_and_record_potential_gain (pl, spelltimecost);
		f_scene.calculator.active_fightspells.Add (specify_fightspell_from_magicrupture_spell(pl,level));
		f_scene.update_fightspelldisplay();
		f_scene.Music_mgr.play_fight_sound("earthquake");
		string ruptmessage = this.players [pl].playername + " is starting a magic rupture, hurting all foes!";
		f_scene.show_message_short_retainer (ruptmessage);
	}//end fcn
	
	/// <summary>
	/// Registers the lasting Ignited effect on all monsters without dealing damage now. The time
	/// cost of 19 equals the effect's origin_ID.
	/// </summary>
	public void execute_ignite_spell(int pl, int level){
		int spelltimecost = 19;
		f_scene.calculator.record_spelluse_and_record_potential_gain (pl, spelltimecost);
		f_scene.calculator.active_fightspells.Add (specify_fightspell_from_ignite_spell(pl,level));
		f_scene.update_fightspelldisplay();
		f_scene.Music_mgr.play_fight_sound("fire");
		string igmessage = this.players [pl].playername + " is igniting all foes!";
		f_scene.show_message_short_retainer (igmessage);
	}//end fcn
	
	
	/// <summary>
	/// Places a blessing on all players and a curse on all monsters. When
	/// increase_timer_and_reduce_tracker is false, the caster's timer and tracker are left for the
	/// caller to handle, but the skill use is still recorded at the end.
	/// </summary>
	public void execute_holychant_skill(int pl, int qlevel, bool increase_timer_and_reduce_tracker){
		int spelltimecost = 25;
		string skill_message = this.players [pl].playername + "  starts a Holy Chant.";
		
		f_scene.show_message_short_retainer (skill_message);
		if (increase_timer_and_reduce_tracker){
			f_scene.calculator.increase_playertimer_for_skilluse (pl, spelltimecost);
			// The cost is passed to the caster's tracker with −1 as its second argument.
			players [pl].add_to_tracker (spelltimecost, -1);
		}
		f_scene.Music_mgr.play_spell_sound ("blessing");
		// The blessing is added before the curse, so it is already in active_fightspells when the
		// curse is specified.
		f_scene.calculator.active_fightspells.Add (specify_players_fightspell_from_holychant (pl, qlevel, pl));
		f_scene.calculator.active_fightspells.Add (specify_monsters_fightspell_from_holychant (pl, qlevel, pl));
		f_scene.update_fightspelldisplay ();
		
		f_scene.calculator.record_skilluse_and_record_potential_gain (pl, spelltimecost);
	}//end fcn
	
	/// <summary>
	/// Heals targetpl by a flat 10 + 5 per level plus a share of max HP, where the share is limited
	/// to the HP actually missing. Level 2 with 40/100 HP gives percent 40 and 10 + 10 + min(40,
	/// 60) = 60. No time cost, sound or use is recorded here.
	/// </summary>
	public void execute_healinghand_skill(int pl, int targetpl, int skilllevel){
		int targetplHP = players [targetpl].plhp;
		int targetplHPmax = players [targetpl].plhpmax;
		int percent = 32 + (skilllevel * 4);
		int showhealing = 10 + skilllevel *5 + Mathf.Min ((percent * targetplHPmax) / 100, targetplHPmax-targetplHP);
		f_scene.heal_playerhp_and_show_healtext (targetpl, showhealing);
		f_scene.update_playerdisplay (targetpl);
	}
	/// <summary>
	/// Trades the caster's HP for SP, then leaves the caster Dizzy. When
	/// increase_timer_and_reduce_tracker is false, the timer and tracker are left to the caller,
	/// but the use is still recorded.
	/// </summary>
	public void execute_dark_channeling_skill(int  pl, int qlevel, bool increase_timer_and_reduce_tracker){
		int spelltimecost = 21;
		int plHP = players [pl].plhp;
		int plHPmax = players [pl].plhpmax;
		int plSP = players [pl].plsp;
		int plSPmax = players [pl].plspmax;
		int percentsp = 38 + qlevel * 7;
		int percenthp = 32 + qlevel * 6;
		// The SP gain is limited to the SP missing. With qlevel 2, percentsp is 52; with SP 20/100
		// the gain is min(52, 80) = 52.
		int showmanarecovered = Mathf.Min ((percentsp * plSPmax) / 100, plSPmax-plSP);
		// The HP cost is limited to HP − 1, so this step alone cannot take the caster below 1 HP.
		// With qlevel 2 (44%) and HP 150/200 the cost is min(88, 149) = 88, and the next line cuts
		// it to the 52 SP gained.
		int showlosthp = Mathf.Min ((percenthp * plHPmax) / 100, plHP-1);
		showlosthp = Mathf.Min (showlosthp, showmanarecovered);
		// If the HP cost would be under 10, it is dropped entirely and SP is filled to the
		// maximum. For example, SP 95/100 gives a gain of 5 and a cost of 5, which becomes a cost
		// of 0 and a gain of 5.
		if (showlosthp<10){
			showlosthp = 0;
			showmanarecovered = plSPmax - plSP;
		}
		if (showlosthp == 0){
			string skill_message = this.players [pl].playername + " caresses the handle of death's door, gaining full mana while losing no health!";
			
			f_scene.show_message_short_retainer (skill_message);
		} else {
			string skill_message = this.players [pl].playername + " is channeling his life force to regain mana!";
			
			f_scene.show_message_short_retainer (skill_message);
		}
		// HP and SP are changed directly on the player record, not through the heal helper, so no
		// heal text is shown.
		players [pl].plhp = players [pl].plhp - showlosthp;
		players [pl].plsp = players [pl].plsp + showmanarecovered;
		f_scene.update_playerdisplay (pl);
		if (increase_timer_and_reduce_tracker){
			f_scene.calculator.increase_playertimer_for_skilluse (pl, spelltimecost);
			players [pl].add_to_tracker (spelltimecost, -1);
		}
		f_scene.Music_mgr.play_spell_sound ("undead spell");
		// The Dizzy effect uses qlevel as its level and applies even when no HP was lost.
		f_scene.calculator.active_fightspells.Add (specify_fightspell_from_healaura_dizziness(pl, pl, qlevel));
		f_scene.update_fightspelldisplay ();
		
		f_scene.calculator.record_skilluse_and_record_potential_gain (pl, spelltimecost);
	}
	/// <summary>
	/// Heals every living player by 900 + 100 per quest level, reduces bleeding and clears poison
	/// and stun. When increase_timer_and_reduce_tracker is false, the caller handles the timer and
	/// tracker; the use is still recorded.
	/// </summary>
	public void execute_divine_favour_skill(int pl, int qlevel, bool increase_timer_and_reduce_tracker){
		int spelltimecost = 17;
		Dictionary<int,List<int>> p_healingvalues = new Dictionary<int,List<int>>();
		p_healingvalues [1] = create_intlist (1000,300,0,0,0,0);
		p_healingvalues [2] = create_intlist (700,700,100,0,0,0);
		p_healingvalues [3] = create_intlist (400,1000,400,100,0,0);
		p_healingvalues [4] = create_intlist (0,700,1000,400,100,10);
		p_healingvalues [5] = create_intlist (0,300,1000,1000,400,100);
		p_healingvalues [6] = create_intlist (0,100,700,1000,1000,400);
		p_healingvalues [7] = create_intlist (0,0,400,1000,1000,1000);
		p_healingvalues [8] = create_intlist (0,0,100,400,700,1000);
		p_healingvalues [9] = create_intlist (0,0,0,100,500,1000);
		p_healingvalues [10] = create_intlist (0,0,0,0,100,1000);
		p_healingvalues [11] = create_intlist (0,0,0,0,100,1000);
		p_healingvalues [12] = create_intlist (0,0,0,0,100,1000);
		p_healingvalues [13] = create_intlist (0,0,0,0,100,1000);
		p_healingvalues [14] = create_intlist (0,0,0,0,100,1000);
		p_healingvalues [15] = create_intlist (0,0,0,0,100,1000);
		p_healingvalues [16] = create_intlist (0,0,0,0,0,1000);
		int plid;
		for(plid = 0; plid< 6; plid++){
			if (f_scene.calculator.fight_playerdata[plid].status.Equals("alive") & f_scene.players[plid].plhp > 0) {
				// The heal does not depend on distance; qlevel 3 heals 1200 HP for each living
				// player.
				f_scene.heal_playerhp_and_show_healtext(plid, 900 + 100* qlevel);
				int bl = f_scene.calculator.fight_playerdata[plid].bleedeffect;
				if (bl > 0){
					// Bleeding drops by 30 + 5 per quest level, never below zero; qlevel 2 removes
					// 40 points.
					f_scene.calculator.fight_playerdata[plid].bleedeffect = Mathf.Max(bl- (30 + (qlevel * 5)), 0);
				}
				int pt = f_scene.calculator.fight_playerdata[plid].poisonticker;
				if (pt > 0){
					// Poison and stun are set to zero outright rather than reduced.
					f_scene.calculator.fight_playerdata[plid].poisonticker = 0;
				}
				int st = f_scene.calculator.fight_playerdata[plid].stunticker;
				if (st > 0){
					f_scene.calculator.fight_playerdata[plid].stunticker = 0;
				}
				f_scene.update_playerdisplay(plid);
				f_scene.update_playerconditions(plid);
			}
		}
		string skill_message = this.players [pl].playername + " is asking for a divine favour ... and everyone is being healed!" ;
		f_scene.show_message_short_retainer (skill_message);
		if (increase_timer_and_reduce_tracker){
			f_scene.calculator.increase_playertimer_for_skilluse (pl, spelltimecost);
			players [pl].add_to_tracker (spelltimecost, -1);
		}
		f_scene.Music_mgr.play_spell_sound ("blessing");
		
		f_scene.calculator.record_skilluse_and_record_potential_gain (pl, spelltimecost);
	}
	/// <summary>
	/// Adds the one-shot Determination effect to the caster and shows the message. The timer and
	/// tracker change only if increase_timer_and_reduce_tracker is true.
	/// </summary>
	public void execute_determination_skill(int pl, int level, bool increase_timer_and_reduce_tracker){
		int spelltimecost = 13;
		f_scene.calculator.active_fightspells.Add (specify_fightspell_from_determination_skill(pl,level));
		f_scene.update_fightspelldisplay ();
		string skill_message = this.players [pl].playername + " is focussing...";
		f_scene.show_message_short_retainer (skill_message);
		f_scene.Music_mgr.play_spell_sound ("undead spell");
		if (increase_timer_and_reduce_tracker){
			f_scene.calculator.increase_playertimer_for_skilluse (pl, spelltimecost);
			players [pl].add_to_tracker (spelltimecost, -1);
		}
		f_scene.calculator.record_skilluse_and_record_potential_gain (pl, spelltimecost);
	}
	/// <summary>
	/// Adds the Holy Smite effect to the caster for the next attack. This is a spell, so the use
	/// goes through record_spelluse rather than record_skilluse, and there is no flag to skip the
	/// timer.
	/// </summary>
	public void execute_holysmite_spell(int pl, int level){
		int spelltimecost = 21;
		f_scene.calculator.active_fightspells.Add (specify_fightspell_from_holysmite_spell(pl,level));
		f_scene.update_fightspelldisplay ();
		string skill_message = this.players [pl].playername + " is channeling divine energy for his next attack...";
		f_scene.show_message_short_retainer (skill_message);
		f_scene.Music_mgr.play_spell_sound ("blessing");
		f_scene.calculator.record_spelluse_and_record_potential_gain (pl, spelltimecost);
	}
	/// <summary>
	/// Deals repulsion damage to monster mid and, if it survives, may push it one tile directly
	/// away from player pl. Returns true only when the damage killed the monster; a push never sets
	/// it.
	/// </summary>
	bool repulse_and_forcedamage_to_mon(int pl, int mid, int level){
		bool ret = false;
		damageparametersClass nonskillparams = specify_damageparameters_for_repulsion(level, pl, mid);
		bool mon_killed = f_scene.calculator.nonweapon_damagetomonster_kill_advised(nonskillparams);
		if (mon_killed){ret=true;}//yes, we have just killed the monster
		else {
			// now check for the repulsion impact
			int plx = f_scene.calculator.fight_playerdata [pl].posx;
			int ply = f_scene.calculator.fight_playerdata [pl].posy;
			int monx = f_scene.calculator.all_monsters [mid].posx;
			int mony = f_scene.calculator.all_monsters [mid].posy;
			// Mirrors the player's position through the monster. Player (3,3) and monster (4,3)
			// give (5,3), one more step in the same direction.
			int deltax = plx + 2*(monx - plx);
			int deltay = ply + 2*(mony - ply);
			// The push is only tried when the landing tile allows movement; otherwise the monster
			// stays where it is.
			if (f_scene.calculator.fight_movement_possible(deltax, deltay)){//monster won't be harmed if not movable
				int plstrength = players[pl].plrealSTR;
				// Unity's integer Random.Range excludes its upper bound, so the factor is 7 to 12,
				// meaning 70% to 120% of the monster's strength. Strength 20 gives 14 to 24.
				int monstrength = Random.Range (7, 13) * f_scene.calculator.all_monsters[mid].mc.str/10;
				// The player's strength must be strictly higher; a tie leaves the monster in
				// place.
				if (plstrength > monstrength){//monster won't be harmed if cannot lose the struggle
					f_scene.move_monster_to(mid, deltax, deltay);
				}
			}//end if we can move monster away at all
		}//end else if monster was killed
		return ret;
	}//end fcn
	/// <summary>
	/// Strikes and possibly pushes every active monster at distance exactly 1 from player pl.
	/// Returns true only if some strike killed a monster and no active monsters remain afterwards,
	/// which the caller reads as the end of combat.
	/// </summary>
	public bool execute_repulsion_skill (int pl, int level, bool increase_timer_and_reduce_tracker){
		int spelltimecost = 19;
		bool end_combat = false;
		//do the hits first:
		int i;
		int mid;
		// The loop runs from the end of the list, so the entries not yet visited keep their
		// positions if a kill removes an entry.
		for (i = f_scene.calculator.active_monsters_and_their_ID.Count-1; i>-1;i--){
			mid = f_scene.calculator.active_monsters_and_their_ID[i];
			if (f_scene.calculator.distance_pl_to_mon(pl,mid) == 1){
				if (repulse_and_forcedamage_to_mon(pl, mid, level)){end_combat = true;}
			}
		}//end for i
		string skill_message = this.players [pl].playername + " channels his might and pushes against all adjacent enemies!";
		
		f_scene.show_message_short_retainer (skill_message);
		f_scene.Music_mgr.play_spell_sound ("undead spell");
		if (increase_timer_and_reduce_tracker){
			f_scene.calculator.increase_playertimer_for_skilluse (pl, spelltimecost);
			players [pl].add_to_tracker (spelltimecost, -1);
		}
		f_scene.calculator.record_skilluse_and_record_potential_gain (pl, spelltimecost);
		// A kill alone is not enough to end combat; the active list must also be empty.
		return (end_combat && f_scene.calculator.active_monsters_and_their_ID.Count < 1); //yes, end combat if there are no monsters to fight anymore
	}
	/// <summary>
	/// Adds the Rage effect to the caster. The time cost of 12 equals the effect's origin_ID, and
	/// the timer changes only if increase_timer_and_reduce_tracker is true.
	/// </summary>
	public void execute_rage_skill(int pl, int level, bool increase_timer_and_reduce_tracker){
		int spelltimecost = 12;
		f_scene.calculator.active_fightspells.Add (specify_fightspell_from_rage_skill(pl,level));
		f_scene.update_fightspelldisplay ();
		string skill_message = this.players [pl].playername + " enters a rage!";
		f_scene.show_message_short_retainer (skill_message);
		f_scene.Music_mgr.play_spell_sound ("undead spell");
		if (increase_timer_and_reduce_tracker){
			f_scene.calculator.increase_playertimer_for_skilluse (pl, spelltimecost);
			players [pl].add_to_tracker (spelltimecost, -1);
		}
		f_scene.calculator.record_skilluse_and_record_potential_gain (pl, spelltimecost);
	}
	/// <summary>
	/// Adds Poison Boost to the caster's weapon. This skill records a rechargeable use instead of
	/// changing the tracker.
	/// </summary>
	public void execute_poisonboost_skill(int pl, int level, bool increase_timer_and_reduce_tracker){
		int spelltimecost = 38;
		f_scene.calculator.active_fightspells.Add (specify_fightspell_from_poisonboost_skill(pl,level));
		f_scene.update_fightspelldisplay ();
		string skill_message = this.players [pl].playername + " applies poison to his weapon.";
		f_scene.show_message_short_retainer (skill_message);
		f_scene.Music_mgr.play_spell_sound ("splash");
		if (increase_timer_and_reduce_tracker){
			f_scene.calculator.increase_playertimer_for_skilluse (pl, spelltimecost);
			// Called only when the timer is also increased, so a call with the flag false records
			// no recharge.
			f_scene.calculator.record_a_rechargeable_skilluse(pl, spelltimecost);
		}
		f_scene.calculator.record_skilluse_and_record_potential_gain (pl, spelltimecost);
	}
	/// <summary>
	/// Adds the Tank stance effect to the caster and, with the flag set, increases the timer and
	/// records a rechargeable use.
	/// </summary>
	public void execute_tank_stance_skill(int pl, int level, bool increase_timer_and_reduce_tracker){
		int spelltimecost = 33;
		f_scene.calculator.active_fightspells.Add (specify_fightspell_from_tankstance_skill(pl,level));
		f_scene.update_fightspelldisplay ();
		string skill_message = this.players [pl].playername + " takes a Tank stance.";
		f_scene.show_message_short_retainer (skill_message);
		f_scene.Music_mgr.play_spell_sound ("undead spell");
		if (increase_timer_and_reduce_tracker){
			f_scene.calculator.increase_playertimer_for_skilluse (pl, spelltimecost);
			f_scene.calculator.record_a_rechargeable_skilluse(pl, spelltimecost);
		}
		f_scene.calculator.record_skilluse_and_record_potential_gain (pl, spelltimecost);
	}
	/// <summary>
	/// Adds the Hardness effect to the caster and, with the flag set, increases the timer and
	/// records a rechargeable use.
	/// </summary>
	public void execute_harden_up_skill(int pl, int level, bool increase_timer_and_reduce_tracker){
		int spelltimecost = 20;
		f_scene.calculator.active_fightspells.Add (specify_fightspell_from_hardenup_skill(pl,level));
		f_scene.update_fightspelldisplay ();
		string skill_message = this.players [pl].playername + " hardens up.";
		f_scene.show_message_short_retainer (skill_message);
		f_scene.Music_mgr.play_spell_sound ("undead spell");
		if (increase_timer_and_reduce_tracker){
			f_scene.calculator.increase_playertimer_for_skilluse (pl, spelltimecost);
			f_scene.calculator.record_a_rechargeable_skilluse(pl, spelltimecost);
		}
		f_scene.calculator.record_skilluse_and_record_potential_gain (pl, spelltimecost);
	}
	/// <summary>
	/// Puts Taunted/Distracted on every monster. Only the skill level is passed on, so the effect
	/// records no caster.
	/// </summary>
	public void execute_taunt_skill(int pl, int level, bool increase_timer_and_reduce_tracker){
		int spelltimecost = 16;
		f_scene.calculator.active_fightspells.Add (specify_fightspell_from_taunt_skill(level));
		f_scene.update_fightspelldisplay ();
		string skill_message = this.players [pl].playername + " taunts your enemies.";
		f_scene.show_message_short_retainer (skill_message);
		f_scene.Music_mgr.play_spell_sound ("undead spell");
		if (increase_timer_and_reduce_tracker){
			f_scene.calculator.increase_playertimer_for_skilluse (pl, spelltimecost);
			f_scene.calculator.record_a_rechargeable_skilluse(pl, spelltimecost);
		}
		f_scene.calculator.record_skilluse_and_record_potential_gain (pl, spelltimecost);

	}

	//FIGHTSPELLS white book:
	public fightspellClass specify_fightspell_from_holyplasma_spell(int targetmonster, int spelllevel){
		// Builds a debuff on one monster: lasting damage against undead plus lower accuracy,
		// evasion and speed, all stronger at higher spell levels.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("monster");
		newfightspell.targetID = targetmonster;
		newfightspell.displayname = "Holy Plasma";
		//caster_id remains unused
		newfightspell.origin_spellskill = "spell";
		newfightspell.origin_ID = 22;
		// Duration shrinks as difficulty grows: level 2 at difficulty 2 gives 1200 × 10 / 10 =
		// 1200, and at difficulty 0 gives 1500.
		newfightspell.timeleft = (1000 + 100* spelllevel) * 10 / (f_scene.calculator.difficulty + 8);
		// The Max keeps at least 15 + level once difficulty reaches 10. Level 2 at difficulty 2
		// gives max(17, 31) = 31, with a maximum of 62.
		newfightspell.ongoingdamversusundead_min = Mathf.Max(15+ spelllevel, 15 + spelllevel* (10 - f_scene.calculator.difficulty));
		newfightspell.ongoingdamversusundead_max = newfightspell.ongoingdamversusundead_min * 2;
		newfightspell.accuracyimpact_absolute = -10 - spelllevel*3;
		newfightspell.evadeimpact_absolute = -10 - spelllevel*3;
		newfightspell.speedimpact_absolute = -5 - spelllevel*2;
		return newfightspell;
	}
	
	//FIGHTSPELLS skills:
	public fightspellClass specify_players_fightspell_from_holychant(int targetplayerid, int skilllevel, int casterID){
		// Builds the players' half of Holy Chant, a buff on all players cast by casterID. If that
		// caster already has a Holy Chant effect, duration growth and undead impact are halved.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, casterID);
		newfightspell.origin_ID = 25;
		int pieces = 1;
		// origin_ID is set to 25 before this check, so the lookup searches for existing Holy Chant
		// effects from this caster.
		if (!f_scene.calculator.no_fightspell_with_this_skillid_already(casterID, newfightspell.origin_ID, true)){pieces = 2;}
		newfightspell.targetgroup = ("players");
		newfightspell.targetID = -1;
		newfightspell.caster_id = 0 + casterID;
		newfightspell.displayname = "Holy Chant Blessing";
		newfightspell.origin_spellskill = "skill";
		newfightspell.origin_ID = 25;
		// Integer division by pieces applies only to the level part; skill 4 gives 550 with one
		// piece and 500 with two.
		newfightspell.timeleft = 450 + (skilllevel*25)/pieces;
		// Then scaled by difficulty: 550 at difficulty 3 stays 550 × 100 / 100 = 550, and at
		// difficulty 0 becomes 785.
		newfightspell.timeleft = newfightspell.timeleft * 100 / (70+ 10 * f_scene.calculator.difficulty);
		// Skill 4 at difficulty 3 gives (100 + 4 × 19) × 100 / 100 = 176, or 88 when halved.
		newfightspell.undeadimpact_percentage = (((100 + skilllevel * (25 - 2 * f_scene.calculator.difficulty)) * (130 - 10 * f_scene.calculator.difficulty))/100)/pieces;
		// The Max keeps at least 1 per level: difficulty 6 gives 4 − 3 = 1, and difficulty 8 would
		// give 0, which is raised to 1.
		newfightspell.accuracyimpact_absolute = 12 + skilllevel * Mathf.Max(1, 4 - f_scene.calculator.difficulty/2);
		newfightspell.crithitimpact_absolute = 2 + (skilllevel/2)*1;
		newfightspell.evadeimpact_absolute = 12 + skilllevel * Mathf.Max(1, 4 - f_scene.calculator.difficulty/2);
		newfightspell.resdrainimpact_percentage = 15 + skilllevel * (9 - f_scene.calculator.difficulty);
		return newfightspell;
	}//end function specify_players_fightspell_from_holychant
	
	/// <summary>
	/// Builds the monsters' half of Holy Chant, a curse on all monsters that lowers damage,
	/// accuracy, critical hits, evasion and speed and adds lasting damage against undead.
	/// </summary>
	public fightspellClass specify_monsters_fightspell_from_holychant(int targetplayerid, int skilllevel, int casterID){
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		int pieces = 1;
		if (!f_scene.calculator.no_fightspell_with_this_skillid_already(casterID, newfightspell.origin_ID, true)){pieces = 2;}
		newfightspell.targetgroup = ("monsters");
		newfightspell.targetID = -1;
		newfightspell.displayname = "Holy Chant Curse";
		newfightspell.origin_spellskill = "skill";
		newfightspell.origin_ID = 25;
		newfightspell.caster_id = 0 + targetplayerid;
		newfightspell.timeleft = 450 + (skilllevel*25)/pieces;
		// Same duration formula as the players' half, so blessing and curse run out together when
		// both use the same pieces.
		newfightspell.timeleft = newfightspell.timeleft * 100 / (70+ 10 * f_scene.calculator.difficulty);
		newfightspell.physdamageimpact_percent = -10 - skilllevel*2;
		newfightspell.accuracyimpact_absolute = -12 - skilllevel * Mathf.Max(1, 4 - f_scene.calculator.difficulty/2);
		newfightspell.crithitimpact_absolute = -2 - (skilllevel/2)*1;
		// The per-level factor has no floor here; at difficulty 2 it is 4 − 1 = 3, so skill 4
		// gives −24.
		newfightspell.evadeimpact_absolute = -12 - skilllevel * (4 - f_scene.calculator.difficulty/2);
		newfightspell.speedimpact_absolute = -5 - skilllevel * (4 - f_scene.calculator.difficulty/2);
		newfightspell.ongoingdamversusundead_min = 2+skilllevel;
		// Skill 4 at difficulty 3 gives a minimum of 6 and a maximum of 2 × 6 × 10 / 10 = 12.
		newfightspell.ongoingdamversusundead_max = 2 * newfightspell.ongoingdamversusundead_min * (13 - f_scene.calculator.difficulty) /10;
		return newfightspell;
	}//end function specify_monsters_fightspell_from_holychant

	public fightspellClass specify_fightspell_from_holysmite_spell(int targetplayerid, int spelllevel){
		// Builds Holy Smite for one player: strong accuracy and critical bonuses and a percentage
		// boost against undead. timeleft 1 makes it last a single use.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Holy Smite";
		newfightspell.origin_spellskill = "spell";
		newfightspell.origin_ID = 21;
		newfightspell.caster_id = 0 + targetplayerid;
		newfightspell.timeleft = 1; //this is used here just as a counter
		// Level 2 at difficulty 3 gives (100 + 50) × 100 / 100 = 150.
		newfightspell.undeadimpact_percentage = ((100 + spelllevel * 25) * (130 - 10 * f_scene.calculator.difficulty))/100;
		// Level 2 at difficulty 3 adds 32 + 2 × 6 = 44 accuracy.
		newfightspell.accuracyimpact_absolute = 32 + spelllevel * (9 - f_scene.calculator.difficulty);
		newfightspell.crithitimpact_absolute = 2 + spelllevel*1;
		return newfightspell;
	}
	
	public fightspellClass specify_fightspell_from_determination_skill(int targetplayerid, int skilllevel){
		// Builds Determination, a single-use bonus of 150 + 45 per level to accuracy and 12 + 3
		// per level to critical hits; level 2 gives 240 and 18.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Determination";
		newfightspell.origin_spellskill = "skill";
		newfightspell.origin_ID = 13;
		newfightspell.caster_id = 0 + targetplayerid;
		newfightspell.timeleft = 1; //this is used here just as a counter
		newfightspell.accuracyimpact_absolute = 150 + skilllevel * 45;
		newfightspell.crithitimpact_absolute = 12 + skilllevel*3;
		return newfightspell;
	}
	
	//FIGHTSPELLS monster buffs:
	public fightspellClass specify_fightspell_from_buff_to_self(monsteraction action, int monID){
		// Builds a buff that a monster casts on itself from a monsteraction. Duration is rolled
		// between output_min and output_max, and each text entry in damages is parsed into an
		// effect.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("monster");
		newfightspell.targetID = monID;
		newfightspell.caster_id = 0+monID;
		newfightspell.displayname = action.target_condition_displaytext;
		// One is added to the upper bound because Unity's integer Random.Range excludes it, so
		// both ends can be rolled.
		newfightspell.timeleft = Random.Range(action.output_min, action.output_max+1);
		//now iterate through the damages and parse the values;
		int i;
		for (i=0; i<action.damages.Count;i++){
			// Entries that cannot be parsed are logged and skipped; the rest of the effects are
			// still applied.
			bool found = newfightspell.add_impact (action.damages[i]);
			if (!found){
				Debug.LogError("unparseable fightspell effect in monster buff self action " + action.actiontext + ": " + action.damages[i]);
			}//end if !found
		}//end for i
		return newfightspell;
	}//end function specify_fightspell_from_buff_to_self
	
	//FIGHTSPELLS monster debuffs:
	public fightspellClass specify_fightspell_from_debuff_to_players(monsteraction action, bool all_players, int pl){
		// Builds a monster's debuff on either every player or only player pl, with the same rolled
		// duration and parsing rules as the self-buff.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		// "players" with targetID −1 addresses the whole party; "player" targets the one index
		// given.
		if (all_players){ 
			newfightspell.targetgroup = ("players");
			newfightspell.targetID = -1;
		} else {
			newfightspell.targetgroup = ("player");
			newfightspell.targetID = pl;}
		newfightspell.displayname = action.target_condition_displaytext;
		newfightspell.timeleft = Random.Range(action.output_min, action.output_max+1);
		//now iterate through the damages and parse the values;
		int i;
		for (i=0; i<action.damages.Count;i++){
			bool found = newfightspell.add_impact (action.damages[i]);
			if (!found){
				Debug.LogError("unparseable fightspell effect in monster debuff spell action " + action.actiontext + ": " + action.damages[i]);
			}//end if !found
		}//end for i
		return newfightspell;
	}//end function specify_fightspell_from_debuff_to_players
	
	//FIGHSTSPELLS skills
	public fightspellClass specify_fightspell_from_taunt_skill(int skilllevel){
		// Taunted lasts 230 + 30 per level and lowers monster accuracy by 10 + 3 per level and
		// armour by 10 + 2 per level.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("monsters");
		newfightspell.targetID = -1;
		newfightspell.displayname = "Taunted/Distracted";
		newfightspell.origin_spellskill = "skill";
		newfightspell.origin_ID = 16;
		newfightspell.timeleft = 230+30*skilllevel;
		newfightspell.accuracyimpact_absolute = -10 -  skilllevel*3;
		newfightspell.physarmorboost_absolute = -10 -  skilllevel*2;
		return newfightspell;
	}
	
	public fightspellClass specify_fightspell_from_rage_skill(int targetplayerid, int skilllevel){
		// Builds Rage for one player: more damage, accuracy and speed, much less evasion, and
		// higher sleep resistance.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Rage";
		newfightspell.origin_spellskill = "skill";
		newfightspell.origin_ID = 12;
		newfightspell.caster_id = 0 + targetplayerid;
		newfightspell.timeleft = 400+30*skilllevel;
		// Level 3 at difficulty 2 gives 70 + 3 × 18 − 8 = 116 percent.
		newfightspell.physdamageimpact_percent = 70 + skilllevel * (20 - f_scene.calculator.difficulty) - (4 * f_scene.calculator.difficulty);
		newfightspell.accuracyimpact_absolute = 10 + skilllevel * 5;
		// Evasion starts at −40 and recovers 2 per level, so it stays negative up to level 19.
		newfightspell.evadeimpact_absolute = -40 + skilllevel * 2;
		newfightspell.speedimpact_absolute = 12 + skilllevel * 5;
		newfightspell.ressleepimpact_percentage = Mathf.Max(0,30 + skilllevel*5);
		return newfightspell;
	}
	
	//FIGHTSPELLS spells
	public fightspellClass specify_fightspell_from_magicrupture_spell(int castingplayer, int spelllevel){
		// Builds the lasting magic damage of Magic Rupture on all monsters.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("monsters");
		newfightspell.targetID = -1;
		newfightspell.displayname = "Magic Rupture";
		newfightspell.origin_spellskill = "spell";
		newfightspell.origin_ID = 34;
		newfightspell.caster_id = 0 + castingplayer;
		// The duration equals what the calculator gives as this spell's time cost for the caster.
		newfightspell.timeleft = f_scene.calculator.what_is_spell_timecost(castingplayer, newfightspell.origin_ID);
		// Level 3 at difficulty 2 gives (int)(12 × 10 / 10) = 12, with a maximum of 2.5 × 12 = 30.
		newfightspell.ongoingmagicdam_min = (int) ((6 + spelllevel * 2) * 10f / (8 + f_scene.calculator.difficulty));
		newfightspell.ongoingmagicdam_max = (int) (2.5f * newfightspell.ongoingmagicdam_min);
		return newfightspell;
	}
	
	public fightspellClass specify_fightspell_from_ignite_spell(int castingplayer, int spelllevel){
		// Builds the lasting fire damage of Ignite on all monsters, with a duration of 440 + 40
		// per level.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("monsters");
		newfightspell.targetID = -1;
		newfightspell.displayname = "Ignited";
		newfightspell.origin_spellskill = "spell";
		newfightspell.origin_ID = 19;
		newfightspell.caster_id = 0 + castingplayer;
		newfightspell.timeleft = 440 + spelllevel * 40;
		// Level 3 at difficulty 2 gives (int)(15 × 10 / 10) = 15, with a maximum of 30.
		newfightspell.ongoingfiredam_min = (int) ((6 + spelllevel * 3) * 10f / (8 + f_scene.calculator.difficulty));
		newfightspell.ongoingfiredam_max = 2 * newfightspell.ongoingfiredam_min;
		return newfightspell;
	}
	
	public fightspellClass specify_fightspell_from_haste_spell(int castingplayer, int targetplayerid, int spelllevel){
		// Builds Haste on one player, cast by castingplayer, with both speed and duration falling
		// as difficulty rises.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Haste";
		newfightspell.origin_spellskill = "spell";
		newfightspell.origin_ID = 17;
		newfightspell.caster_id = 0 + castingplayer;
		// Level 3 at difficulty 2 gives (int)(25 − 3 + 30) = 52 speed.
		int speedboost = (int) (25f - f_scene.calculator.difficulty * 1.5f + spelllevel * (12 - f_scene.calculator.difficulty));
		// Level 3 at difficulty 2 gives 220 − 20 + 3 × 42 = 326.
		int duration = 220 - f_scene.calculator.difficulty * 10 + spelllevel * (50 - f_scene.calculator.difficulty * 4);
		newfightspell.timeleft = 0 + duration;
		newfightspell.speedimpact_absolute = 0 + speedboost;
		return newfightspell;
	}
	
	//FIGHTSPELLS rechargeable skills
	public fightspellClass specify_fightspell_from_poisonboost_skill(int targetplayerid, int skilllevel){
		// Builds Poison Boost on one player, lasting 500 + 40 per level.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Poison Boost";
		newfightspell.origin_spellskill = "skill";
		newfightspell.origin_ID = 38;
		newfightspell.caster_id = 0 + targetplayerid;
		newfightspell.timeleft = 500 + skilllevel* 40;
		// Integer division means the minimum only rises every second level: levels 2 and 3 both
		// give 8, while the maximum gives 14 and 16.
		newfightspell.poisonboost_min = 7 + skilllevel/2 ;
		newfightspell.poisonboost_max = 10 + skilllevel*2;
		return newfightspell;
	}
	
	public fightspellClass specify_fightspell_from_tankstance_skill(int targetplayerid, int skilllevel){
		// Builds Tank stance: lower accuracy and speed in exchange for evasion, armour and
		// resistances.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Tank stance";
		newfightspell.origin_spellskill = "skill";
		newfightspell.origin_ID = 33;
		newfightspell.caster_id = 0 + targetplayerid;
		newfightspell.timeleft = 300 + 5*skilllevel;
		newfightspell.accuracyimpact_absolute = -40 + skilllevel * 1;
		newfightspell.evadeimpact_absolute = 50 + (int) (skilllevel * 2.5f );
		newfightspell.speedimpact_absolute = -50 + skilllevel * 1;
		// Each resistance starts from its own negative base and is clamped at 0, so low levels
		// give none. Fire is 0 at level 2 and 10 at level 6.
		newfightspell.resfireimpact_percentage = Mathf.Max(0,-20 + skilllevel*5);
		newfightspell.rescoldimpact_percentage = Mathf.Max(0,-15 + skilllevel*5);
		newfightspell.reselecimpact_percentage = Mathf.Max(0,-25 + skilllevel*5);
		newfightspell.respoisonimpact_percentage = Mathf.Max(0,-30 + skilllevel*5);
		newfightspell.resmagicimpact_percentage = Mathf.Max(0,-20 + skilllevel*5);
		newfightspell.resdrainimpact_percentage = Mathf.Max(0,0 + skilllevel*5);
		newfightspell.resstoneimpact_percentage = Mathf.Max(0,-30 + skilllevel*10);
		newfightspell.rescritimpact_percentage = Mathf.Max(0,50 + skilllevel*5);
		newfightspell.ressleepimpact_percentage = Mathf.Max(0,30 + skilllevel*5);
		newfightspell.physarmorboost_absolute = Mathf.Max(0,50 + skilllevel*4);
		return newfightspell;
	}
	
	//FIGHTSPELLS gold book
	public fightspellClass specify_fightspell_from_ACboost_spell(int castingplayer, int targetplayerid, int spelllevel){
		// Builds Armor Boost on one player, cast by castingplayer.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Armor Boost";
		newfightspell.caster_id = 0 + castingplayer;
		newfightspell.origin_ID = 7;
		int multi = 1;
		// If the target already has this spell, another one is still allowed, but its duration is
		// halved.
		if (!f_scene.calculator.no_fightspell_with_this_spellid_already(targetplayerid, newfightspell.origin_ID)){
			multi = 2;
			Debug.Log ("allowing multi AC boost, but at half strength");
		}
		// Level 4 gives 350 ticks alone, or 175 when stacked.
		newfightspell.timeleft = (250 + 25* spelllevel) / multi;
		newfightspell.origin_spellskill = "spell";
		// The armour bonus does not depend on multi: level 4 at difficulty 2 gives 35 + 4 × 10 =
		// 75.
		int SF = 35 + spelllevel*(12 - f_scene.calculator.difficulty);
		newfightspell.physarmorboost_absolute = SF;
		return newfightspell;
	}
	
	public fightspellClass specify_fightspell_from_resevil_spell(int castingplayer, int targetplayerid, int spelllevel){
		// Builds Resist Evil, which raises drain resistance.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Resist Evil";
		newfightspell.origin_ID = 1;
		newfightspell.caster_id = 0 + castingplayer;
		newfightspell.timeleft = 310 + 15*spelllevel;
		newfightspell.origin_spellskill = "spell";
		// Level 3 at difficulty 2 gives 40 − 6 + 12 = 46 percent for 355 ticks; the other resist
		// spells below use the same numbers.
		int SF = 40 - f_scene.calculator.difficulty*3 + spelllevel*4;
		newfightspell.resdrainimpact_percentage = SF;
		return newfightspell;
	}
	
	public fightspellClass specify_fightspell_from_resfire_spell(int castingplayer, int targetplayerid, int spelllevel){
		// Builds Resist Fire with the shared resist formula, applied to fire resistance.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Resist Fire";
		newfightspell.caster_id = 0 + castingplayer;
		newfightspell.origin_ID = 2;
		newfightspell.timeleft = 310 + 15*spelllevel;
		newfightspell.origin_spellskill = "spell";
		int SF = 40 - f_scene.calculator.difficulty*3 + spelllevel*4;
		newfightspell.resfireimpact_percentage = SF;
		return newfightspell;
	}
	
	public fightspellClass specify_fightspell_from_rescold_spell(int castingplayer, int targetplayerid, int spelllevel){
		// Builds Resist Cold with the shared resist formula, applied to cold resistance.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Resist Cold";
		newfightspell.caster_id = 0 + castingplayer;
		newfightspell.origin_ID = 3;
		newfightspell.timeleft = 310 + 15*spelllevel;
		newfightspell.origin_spellskill = "spell";
		int SF = 40 - f_scene.calculator.difficulty*3 + spelllevel*4;
		newfightspell.rescoldimpact_percentage = SF;
		return newfightspell;
	}
	
	
	public fightspellClass specify_fightspell_from_respoison_spell(int castingplayer, int targetplayerid, int spelllevel){
		// Builds Resist Poison with the shared resist formula, applied to poison resistance.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Resist Poison";
		newfightspell.caster_id = 0 + castingplayer;
		newfightspell.origin_ID = 4;
		newfightspell.timeleft = 310 + 15*spelllevel;
		newfightspell.origin_spellskill = "spell";
		int SF = 40 - f_scene.calculator.difficulty*3 + spelllevel*4;
		newfightspell.respoisonimpact_percentage = SF;
		return newfightspell;
	}
	
	public fightspellClass specify_fightspell_from_resmagic_spell(int castingplayer, int targetplayerid, int spelllevel){
		// Builds Resist Magic with the shared resist formula, applied to magic resistance.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Resist Magic";
		newfightspell.caster_id = 0 + castingplayer;
		newfightspell.origin_ID = 5;
		newfightspell.timeleft = 310 + 15*spelllevel;
		newfightspell.origin_spellskill = "spell";
		int SF = 40 - f_scene.calculator.difficulty*3 + spelllevel*4;
		newfightspell.resmagicimpact_percentage = SF;
		return newfightspell;
	}
	
	public fightspellClass specify_fightspell_from_reselec_spell(int castingplayer, int targetplayerid, int spelllevel){
		// Builds Resist Lightning with the shared resist formula, applied to electric resistance.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Resist Lightning";
		newfightspell.caster_id = 0 + castingplayer;
		newfightspell.origin_ID = 6;
		newfightspell.timeleft = 310 + 15*spelllevel;
		newfightspell.origin_spellskill = "spell";
		int SF = 40 - f_scene.calculator.difficulty*3 + spelllevel*4;
		newfightspell.reselecimpact_percentage = SF;
		return newfightspell;
	}
	
	public fightspellClass specify_fightspell_from_hardenup_skill(int targetplayerid, int skilllevel){
		// Builds Hardness: the same clamped resistances as Tank stance, except for critical-hit
		// resistance and a smaller armour gain, with no accuracy, evasion or speed cost.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Hardness";
		// difficulty / 3 is integer division, so difficulty 5 gives 7 − 1 = 6 per level, and level
		// 4 lasts 224 ticks.
		newfightspell.timeleft = (200 + (7 - f_scene.calculator.difficulty/3) * skilllevel);
		newfightspell.origin_spellskill = "skill";
		newfightspell.origin_ID = 20;
		newfightspell.caster_id = 0 + targetplayerid;
		newfightspell.resfireimpact_percentage = Mathf.Max(0,-20 + skilllevel*5);
		newfightspell.rescoldimpact_percentage = Mathf.Max(0,-15 + skilllevel*5);
		newfightspell.reselecimpact_percentage = Mathf.Max(0,-25 + skilllevel*5);
		newfightspell.respoisonimpact_percentage = Mathf.Max(0,-30 + skilllevel*5);
		newfightspell.resmagicimpact_percentage = Mathf.Max(0,-20 + skilllevel*5);
		newfightspell.resdrainimpact_percentage = Mathf.Max(0,0 + skilllevel*5);
		newfightspell.resstoneimpact_percentage = Mathf.Max(0,-30 + skilllevel*10);
		newfightspell.rescritimpact_percentage = Mathf.Max(0,0 + skilllevel*7);
		newfightspell.ressleepimpact_percentage = Mathf.Max(0,30 + skilllevel*5);
		newfightspell.physarmorboost_absolute = Mathf.Max(0,10 + skilllevel*5);
		
		return newfightspell;
	}
	
	public fightspellClass specify_fightspell_from_healaura_dizziness(int castingplayer, int targetplayerid, int spelllevel){
		// Builds Dizzy, which lowers accuracy, evasion, speed and sleep resistance. Its penalties
		// and its duration both shrink by a little per level.
		fightspellClass newfightspell = new fightspellClass (
			"dummy", -1,
			"blank", -1, -1);
		newfightspell.targetgroup = ("player");
		newfightspell.targetID = targetplayerid;
		newfightspell.displayname = "Dizzy";
		newfightspell.origin_spellskill = "spell";
		newfightspell.origin_ID = 47;
		newfightspell.caster_id = 0 + castingplayer;
		// Level 3 gives 380 ticks and −37 to accuracy and evasion.
		newfightspell.timeleft = 410-10*spelllevel;
		newfightspell.accuracyimpact_absolute = -40 + 1*spelllevel;
		newfightspell.evadeimpact_absolute = -40 + 1*spelllevel;
		newfightspell.speedimpact_absolute = -30 + 1*spelllevel;
		newfightspell.ressleepimpact_percentage= -30 + 2*spelllevel;
		return newfightspell;
	}
	
	
	//SPECIFY DAMAGE VALUES:
	public damageparametersClass specify_damageparameters_for_frostball(int spelllevel, int pl, int mid){
		// Computes cold damage and freeze for one monster hit by a frostball. Level 5 at
		// difficulty 4 gives a minimum of 18 + 3 × 5 = 33 and a maximum of 20 + 6 × 5 = 50, before
		// the bonuses below.
		int dam_cold_min = 18 + (4 - f_scene.calculator.difficulty/4) * spelllevel;
		int dam_cold_max = 20 + (7 - f_scene.calculator.difficulty/4) * spelllevel;
		// The integer Random.Range excludes its upper bound, so level 5 rolls 10–14 plus 10–19.
		int cold_freeze = Random.Range (10, 15) + Random.Range(spelllevel * 2, spelllevel * 4);
		// Above level 3 both damage bounds gain (level − 3) × (level − 2); level 5 adds 6, giving
		// 39–56, and freeze gains 6.
		if (spelllevel > 3){dam_cold_min += (spelllevel-3)*(spelllevel -2);
			dam_cold_max += (spelllevel-3)*(spelllevel -2); 
			cold_freeze += 3*(spelllevel - 3);
		}
		// Above level 6 the same damage bonus is added a second time, so level 7 adds 20 twice,
		// and freeze gains another 4 per level over 6.
		if (spelllevel > 6){dam_cold_min += (spelllevel-3)*(spelllevel -2);
			dam_cold_max += (spelllevel-3)*(spelllevel -2); 
			cold_freeze += 4*(spelllevel - 6);
		}
		damageparametersClass nonskillparams = new damageparametersClass();
		// The create_ methods that use these records already show particles for each tile; these
		// flags turn off sound, particles and messages for each single hit.
		nonskillparams.sound_wanted_for_elemental_hit = false;
		nonskillparams.particles_wanted_for_elemental_hit = false;
		nonskillparams.target_id = mid;
		nonskillparams.actor_id = pl;
		nonskillparams.verb_for_fightmessage = string.Empty;
		nonskillparams.dam_cold_min = dam_cold_min;
		nonskillparams.dam_cold_max = dam_cold_max;
		nonskillparams.cold_freeze = cold_freeze;
		nonskillparams.suppress_all_messages = true;
		nonskillparams.no_gradual_linefosight = true;
		return nonskillparams;
	}//end function specify_damageparameters_for_frostball
	
	public damageparametersClass specify_damageparameters_for_fireball(int spelllevel, int pl, int mid){
		// Level 5 at difficulty 4 gives a minimum of 18 + 4 × 5 = 38 and a maximum of 20 + 9 × 5 =
		// 65, before the bonuses.
		int dam_fire_min = 18 + (5 - f_scene.calculator.difficulty/4) * spelllevel;
		int dam_fire_max = 20 + (11 - f_scene.calculator.difficulty/2) * spelllevel;
		// Above level 3 both bounds gain (level − 2)², so level 5 adds 9, giving 47–74; above
		// level 6 the bonus is added again.
		if (spelllevel > 3){dam_fire_min += (spelllevel-2)*(spelllevel -2); dam_fire_max += (spelllevel-2)*(spelllevel -2); }
		if (spelllevel > 6){dam_fire_min += (spelllevel-2)*(spelllevel -2); dam_fire_max += (spelllevel-2)*(spelllevel -2); }
		
		damageparametersClass nonskillparams = new damageparametersClass();
		// As with the frostball, per-hit sound, particles and messages are off because the calling
		// fireball shows its own particles.
		nonskillparams.sound_wanted_for_elemental_hit = false;
		nonskillparams.particles_wanted_for_elemental_hit = false;
		nonskillparams.target_id = mid;
		nonskillparams.actor_id = pl;
		nonskillparams.verb_for_fightmessage = string.Empty;
		nonskillparams.dam_fire_min = dam_fire_min;
		nonskillparams.dam_fire_max = dam_fire_max;
		nonskillparams.suppress_all_messages = true;
		nonskillparams.no_gradual_linefosight = true;
		return nonskillparams;
		
		
	}//end function specify_damageparameters_for_fireball
	public damageparametersClass specify_damageparameters_for_exorcise(int spelllevel, int pl, int mid){
		// The same base is used for bludgeoning, slicing and piercing, each ranging up to twice
		// the base. Level 3 at difficulty 2 gives 50 + 18 × 3 = 104 to 208 per type.
		int dam_phys_min = 50 + (20 - f_scene.calculator.difficulty/1) * spelllevel;
		
		damageparametersClass nonskillparams = new damageparametersClass();
		nonskillparams.target_id = mid;
		nonskillparams.actor_id = pl;
		nonskillparams.verb_for_fightmessage = "conducts an exorcism on";
		nonskillparams.dam_bludg_min = dam_phys_min;
		nonskillparams.dam_bludg_max = 2 * dam_phys_min;
		nonskillparams.dam_slice_min = dam_phys_min;
		nonskillparams.dam_slice_max = 2 * dam_phys_min;
		nonskillparams.dam_pierce_min = dam_phys_min;
		nonskillparams.dam_pierce_max = 2 * dam_phys_min;
		// Level 3 at difficulty 2 gives an undead boost of 100 + 3 × 10 = 130.
		nonskillparams.undead_boost = 100 + spelllevel* (12 - f_scene.calculator.difficulty/1);
		nonskillparams.particles_wanted_for_elemental_hit = false;
		nonskillparams.just_short_dam_message = false;
		nonskillparams.no_gradual_linefosight = true;
		return nonskillparams;
		
		
	}//end function specify_damageparameters_for_exorcise
	public damageparametersClass specify_damageparameters_for_poisondart(int spelllevel, int pl, int mid){
		// difficulty / 4 is integer division, so difficulties 0 to 3 all give the full 3 per
		// level; level 4 gives 20 to 29.
		int dam_poison_min = 8 + (3 - f_scene.calculator.difficulty/4) * spelllevel;
		int dam_poison_max = 13 + (4 - f_scene.calculator.difficulty/4) * spelllevel;
		
		damageparametersClass nonskillparams = new damageparametersClass();
		nonskillparams.target_id = mid;
		nonskillparams.actor_id = pl;
		nonskillparams.verb_for_fightmessage = "conjures a poison dart and hurls it at";
		nonskillparams.dam_poison_min = dam_poison_min;
		nonskillparams.dam_poison_max = dam_poison_max;
		nonskillparams.particles_wanted_for_elemental_hit = true;
		nonskillparams.just_short_dam_message = false;
		nonskillparams.no_gradual_linefosight = true;
		return nonskillparams;
		
		
	}//end function specify_damageparameters_for_poisondart
	public damageparametersClass specify_damageparameters_for_hotspot(int spelllevel, int pl, int mid){
		// Level 4 at difficulty 3 gives a minimum of 18 + 6 × 4 = 42 and a maximum of 28 + 10 × 4
		// = 68, before the bonuses.
		int dam_fire_min = 18 + (7 - f_scene.calculator.difficulty/3) * spelllevel;
		int dam_fire_max = 28 + (11 - f_scene.calculator.difficulty/3) * spelllevel;
		// Above level 3 both bounds gain (level − 2) × (level − difficulty / 3); level 4 at
		// difficulty 3 adds 2 × 3 = 6, and above level 6 the bonus is added again.
		if (spelllevel > 3){dam_fire_min += (spelllevel-2)*(spelllevel - f_scene.calculator.difficulty/3); 
			dam_fire_max += (spelllevel-2)*(spelllevel - f_scene.calculator.difficulty/3); }
		if (spelllevel > 6){dam_fire_min += (spelllevel-2)*(spelllevel - f_scene.calculator.difficulty/3); 
			dam_fire_max += (spelllevel-2)*(spelllevel - f_scene.calculator.difficulty/3); }
		
		damageparametersClass nonskillparams = new damageparametersClass();
		nonskillparams.target_id = mid;
		nonskillparams.actor_id = pl;
		nonskillparams.verb_for_fightmessage = "lets fire erupt around";
		nonskillparams.dam_fire_min = dam_fire_min;
		nonskillparams.dam_fire_max = dam_fire_max;
		nonskillparams.particles_wanted_for_elemental_hit = true;
		nonskillparams.just_short_dam_message = false;
		nonskillparams.no_gradual_linefosight = true;
		return nonskillparams;
		
		
	}//end function specify_damageparameters_for_hotspot
	public damageparametersClass specify_damageparameters_for_repulsion(int skilllevel, int pl, int mid){
		
		// Level 3 gives a minimum of 60.
		int dam_phys_min = 30 + 10*skilllevel;
		// The multiplication happens before the division: level 3 at difficulty 2 gives 60 + 360 /
		// 10 = 96.
		int dam_phys_max = 60 + 12*skilllevel* 10 /(f_scene.calculator.difficulty + 8);
		// Above level 4 both bounds gain 15 per extra level.
		if (skilllevel > 4){
			dam_phys_max += (skilllevel - 4) * 15;
			dam_phys_min += (skilllevel - 4) * 15;
		}
		int chance = 45 + skilllevel * 5;
		// The stun strength is the player's real strength, the same stat used later for the push
		// contest.
		int strength = players [pl].plrealSTR; 

		damageparametersClass nonskillparams = new damageparametersClass();
		nonskillparams.target_id = mid;
		nonskillparams.actor_id = pl;
		nonskillparams.verb_for_fightmessage = string.Empty;
		nonskillparams.dam_bludg_min = 0 + dam_phys_min;
		nonskillparams.dam_bludg_max = 0 + dam_phys_max;
		nonskillparams.stun_chance = 0 + chance;
		nonskillparams.stun_strength = 0 + strength;
		nonskillparams.particles_wanted_for_elemental_hit = false;
		// Messages are suppressed; the repulsion skill shows one message for all hits.
		nonskillparams.suppress_all_messages = true;
		nonskillparams.just_short_dam_message = false;
		nonskillparams.no_gradual_linefosight = true;
		return nonskillparams;
		
		
	}//end function specify_damageparameters_for_repulsion
	public damageparametersClass specify_damageparameters_for_meteor(int spelllevel, int pl, int mid){
		
		int dam_phys_min = 300 + 10*spelllevel;
		// Level 2 at difficulty 2 gives 600 + 2500 / 10 = 850 maximum against a minimum of 320.
		int dam_phys_max = 600 + 125*spelllevel * 10 /(f_scene.calculator.difficulty + 8);
		if (spelllevel > 4){
			dam_phys_max += (spelllevel - 4) * 25;
			dam_phys_min += (spelllevel - 4) * 25;
		}
		int chance = 45 + spelllevel * 5;
		// The integer Random.Range excludes its upper bound, so level 2 adds 0 to 3 on top of 28.
		int strength = 24 + spelllevel * 2 + Random.Range(0, spelllevel * 2); 
		
		damageparametersClass nonskillparams = new damageparametersClass();
		nonskillparams.target_id = mid;
		nonskillparams.actor_id = pl;
		nonskillparams.verb_for_fightmessage = "guides a meteor to hit";
		nonskillparams.dam_bludg_min = 0 + dam_phys_min;
		nonskillparams.dam_bludg_max = 0 + dam_phys_max;
		nonskillparams.stun_chance = 0 + chance;
		nonskillparams.stun_strength = 0 + strength;
		nonskillparams.particles_wanted_for_elemental_hit = false;
		nonskillparams.just_short_dam_message = false;
		nonskillparams.no_gradual_linefosight = true;
		return nonskillparams;
		
		
	}//end function specify_damageparameters_for_meteor
	public damageparametersClass specify_damageparameters_for_magicmissile(int spelllevel, int pl, int mid){
		// Level 3 at difficulty 3 gives a minimum of 5 + 5 × 3 = 20 and a maximum of 13 + 7 × 3 =
		// 34.
		int dam_magic_min = 5 + (6 - f_scene.calculator.difficulty/3) * spelllevel;
		int dam_magic_max = 13 + (8 - f_scene.calculator.difficulty/3) * spelllevel;
		// Above level 3 the maximum grows faster than the minimum; level 5 at difficulty 3 adds 18
		// and 12.
		if (spelllevel > 3){dam_magic_max += (spelllevel - 3) * (10 - f_scene.calculator.difficulty/3);
			dam_magic_min += (spelllevel - 3) * (7 - f_scene.calculator.difficulty/3);
		}
		
		
		damageparametersClass nonskillparams = new damageparametersClass();
		nonskillparams.target_id = mid;
		nonskillparams.actor_id = pl;
		nonskillparams.verb_for_fightmessage = "shoots a magic missile at";
		nonskillparams.dam_magic_min = dam_magic_min;
		nonskillparams.dam_magic_max = dam_magic_max;
		nonskillparams.particles_wanted_for_elemental_hit = true;
		nonskillparams.just_short_dam_message = false;
		// This is the only damage record here with gradual line of sight left on.
		nonskillparams.no_gradual_linefosight = false;
		return nonskillparams;
	}//end function specify_damageparameters_for_magicmissile
	public damageparametersClass specify_damageparameters_for_lightningstrike(int spelllevel, int pl, int mid){
		// Level 3 at difficulty 2 gives a minimum of 21 + 7 × 3 = 42 and a maximum of 25 + 19 × 3
		// = 82.
		int dam_elec_min = 21 + (8 - f_scene.calculator.difficulty/2) * spelllevel;
		int dam_elec_max = 25 + (21 - f_scene.calculator.difficulty) * spelllevel;
		// Above level 4 the maximum gains (12 − difficulty) per extra level, while the minimum
		// only gains the level itself.
		if (spelllevel > 4){
			dam_elec_max += (spelllevel - 4) * (12 - f_scene.calculator.difficulty);
			dam_elec_min += spelllevel;
		}
		
		// The multiplication happens before the division: level 3 at difficulty 2 gives 29 + 240 /
		// 10 = 53 percent.
		int	chance = 29 + spelllevel*8 * 10 /(f_scene.calculator.difficulty + 8);
		// Level 3 gives 58 plus a roll of 1 to 17, since the upper bound is excluded.
		int strength = 40 + spelllevel * 6 + Random.Range(1, spelllevel * 6); 
		
		damageparametersClass nonskillparams = new damageparametersClass();
		nonskillparams.target_id = mid;
		nonskillparams.actor_id = pl;
		nonskillparams.verb_for_fightmessage = "casts a lightning strike to hit";
		nonskillparams.dam_elec_min = dam_elec_min;
		nonskillparams.dam_elec_max = dam_elec_max;
		nonskillparams.paralyse_chance = chance;
		nonskillparams.paralyse_strength = strength;
		nonskillparams.particles_wanted_for_elemental_hit = true;
		nonskillparams.just_short_dam_message = false;
		nonskillparams.no_gradual_linefosight = true;
		return nonskillparams;
		
		
	}//end function specify_damageparameters_for_lightningstrike
	
	public damageparametersClass specify_damageparameters_for_mana_funnel(int level, int pl, int mid){
		// Together with the loop below, the minimum ends at 1 + 2 × level and the maximum at 3 + 3
		// × level + level × (level − 1).
		int dam_magic_min = 2 + (1) * level;
		int dam_magic_max = 3 + (3) * level ;
		int extralength;
		// The loop runs level − 1 times. Level 3 adds 2 to the minimum and 3 + 3 to the maximum,
		// giving 7 to 18; levels 0 and 1 skip it.
		for (extralength = 1; extralength < level; extralength++){
			dam_magic_min += 1;
			dam_magic_max += (1) * level ;
		}
		
		
		damageparametersClass nonskillparams = new damageparametersClass();
		nonskillparams.target_id = mid;
		nonskillparams.actor_id = pl;
		nonskillparams.verb_for_fightmessage = "funnels mana at";
		nonskillparams.dam_magic_min = dam_magic_min;
		nonskillparams.dam_magic_max = dam_magic_max;
		nonskillparams.particles_wanted_for_elemental_hit = false;
		nonskillparams.just_short_dam_message = false;
		nonskillparams.no_gradual_linefosight = true;
		return nonskillparams;
	}//end function specify_damageparameters_for_mana_funnel
	
	
	
	/// <summary>
	/// Copies the given integers into a new list in the same order.
	/// </summary>
	List<int> create_intlist(params int[] intlist){
		List<int> ret = new List<int> ();
		foreach (int v in intlist){ret.Add (v);}
		return ret;
	}//end function
	
	/// <summary>
	/// Reads the integers as x, y pairs: (1,2,3,4) gives (1,2) and (3,4). With an odd count the
	/// last value has no partner and is dropped.
	/// </summary>
	List<Int2> create_Int2list(params int[] intlist){
		List<Int2> ret = new List<Int2> ();
		int counter = 0;
		bool first = true;
		foreach (int v in intlist){
			// The flag alternates, so each odd-position value is held as x until the next value
			// completes the pair.
			if (first){ counter = 0 + v; } else {
				ret.Add(new Int2(counter,v));
				
			}//end if first
			first = !first;
		}//end foreach v in intlist
		return ret;
	}//end fcn
}//end class
