/*
 * Runs the rules of a turn-based grid fight between a six-member party and a set of monsters. It
 * rolls and applies damage, resistances and status effects (stun, paralysis, bleeding, poison,
 * cold), regenerates hit points and spell points, and hands out loot, experience and skill or
 * spell raises. It also picks tiles for monster movement, retreats, jumps and area attacks.
 * Monsters are addressed by their index in all_monsters, active_monsters_and_their_ID lists the
 * ones still fighting, and players are indices 0 to 5 into both players and fight_playerdata. Most
 * stats are recomputed on demand by scanning active_fightspells, while kills flow through
 * monster_takes_damage_kill_advised, remove_monster, add_loot and give_exp into totals kept on
 * f_scene.
 */
using UnityEngine;
using System.Collections.Generic;

using SpriteTile;

/// <summary>
/// Arena coordinates are 1-based throughout: valid tiles run from 1 to arenasize_x and 1 to
/// arenasize_y, so 0 or -1 in a returned Int2 marks "no tile found".
/// </summary>
public class FightCalculationsClass {
	/// <summary>
	/// Indexed by monster id. Entries stay in the list after a monster dies (remove_monster only
	/// sets still_active to false), so an id keeps pointing at the same monster for the whole
	/// fight.
	/// </summary>
	public List<fightmonsterclass> all_monsters;
	/// <summary>
	/// Ids of monsters still on the field. remove_monster deletes from this list, which is why
	/// loops that can kill a monster walk it from the end backwards.
	/// </summary>
	public List<int> active_monsters_and_their_ID;
	
	/// <summary>
	/// Read by loops that run over exactly six entries (0 to 5), so the list must hold six players;
	/// status "alive" is what every targeting and range check tests.
	/// </summary>
	public List<fightplayerclass> fight_playerdata;
	
	/// <summary>
	/// Every fight spell currently in effect. targetgroup is compared against "players", "player",
	/// "monsters", "monster" and "all"; the singular forms also need targetID to match.
	/// </summary>
	public List<fightspellClass> active_fightspells = new List<fightspellClass>();
	/// <summary>
	/// Stays null until init_spellskillgainsvariables runs; the raise and text methods below append
	/// to it or read it.
	/// </summary>
	private List<ability_raises> skillraises_earned;
	private List<ability_raises> spellraises_earned;
	
	/// <summary>
	/// Nine rings of relative offsets used by the layered area effect. initiate_balllayers builds
	/// them lazily on first use through relative_tiles_hit_in_cumulative_layers.
	/// </summary>
	public List<List<Int2>> ball_layers = new List<List<Int2>>();
	private List<Int2> arena_tiles = new List<Int2>();
	
	/// <summary>
	/// One activity list per player, created by init_statsvariables; give_fightstatsdata tallies
	/// them by type string.
	/// </summary>
	public List<List<playeractivityinstance>> playeractivitylog = new List<List<playeractivityinstance>>();
	public List<int> playerdamagetaken = new List<int>();
	public List<int> playerspellskilldamagedealt = new List<int>();
	
	/// <summary>
	/// Counts minion kills in this fight; give_exp uses it to shrink the experience of each further
	/// minion.
	/// </summary>
	public int minions_killed;
	
	
	public int arenasize_x;
	public int arenasize_y;
	
	/// <summary>
	/// Lazy-initialisation flags for ball_layers and arena_tiles; they are never reset, so the
	/// cached lists are built once.
	/// </summary>
	private bool ball_layers_initiated;
	private bool arenatiles_initiated;
	
	public GameObject DM;
	public GameObject SceneMgr;
	public GameObject WorldMgr;
	
	/// <summary>
	/// Compared against fixed thresholds across the class: values above 4 to 7 raise monster armor,
	/// skew random rolls upward and cut experience, while values below 3 skew rolls downward.
	/// </summary>
	public int difficulty;
	public FightSceneManagement f_scene;
	[HideInInspector]
	public SkillReferencer skill_ref;
	[HideInInspector]
	public SpellReferencer spell_ref;
	[HideInInspector]
	public ItemReferencer item_ref;
	[HideInInspector]
	public WeaponactionsReferencer waction_ref;
	[HideInInspector]
	public Partyclass party;
	[HideInInspector]
	public List<Playerclass> players;
	[HideInInspector]
	public TileParameters tile_parameters;
	
	/// <summary>
	/// Heals player pl by a random amount that grows with heallevel and with the hit points
	/// missing, then lowers bleeding. Example at heallevel 2: missingpart is 3+8+(1..4) = 12..15
	/// percent and minimalheal is 12+12+(1..8) = 25..32. At 40 of 100 HP with rolls 13 and 28, the
	/// heal is 60*13/100 + 28 = 35, and it is capped so HP never goes above max. The local
	/// playercurrhp only drives that cap; the HP change is made by
	/// f_scene.heal_playerhp_and_show_healtext.
	/// </summary>
	public void spellheal_player_and_showtext_and_updatedisplay(int caster, int pl, int heallevel) {
		int playercurrhp = 0 + players[pl].plhp;
		int playermaxhp = 0 + players[pl].plhpmax;
		int missingpart = 3 + heallevel * 4 + Random.Range(1,2*heallevel+1);
		int minimalheal = 12 + 6 * heallevel + Random.Range(1,4*heallevel+1);
		int howmuchhealbyrandom = (playermaxhp - playercurrhp) * missingpart / 100 + minimalheal;
		if (playercurrhp + howmuchhealbyrandom > playermaxhp) {
			howmuchhealbyrandom = playermaxhp - playercurrhp;
		}
		playercurrhp += howmuchhealbyrandom;
		// Each heal level removes one point of bleeding, floored at 0: bleed 3 with heallevel 2
		// leaves 1.
		int playerbleedcond = 0 + fight_playerdata[pl].bleedeffect;
		if (playerbleedcond > 0) {
			fight_playerdata[pl].bleedeffect = Mathf.Max(playerbleedcond - heallevel, 0);
		}
		f_scene.heal_playerhp_and_show_healtext(pl, howmuchhealbyrandom);
		f_scene.show_message_short_retainer(players[caster].playername + " magically heals " + players[pl].playername + " for " + howmuchhealbyrandom + " points.");
		f_scene.update_playerdisplay(pl);
		f_scene.update_playerconditions(pl);
	}
	
	/// <summary>
	/// Returns the Manhattan distance to the monster marked on f_scene, or -1 when that monster is
	/// no longer active or line of sight is blocked. Adjacent targets (distance 0 or 1) skip the
	/// line-of-sight test; farther ones count as visible when calc_lineofsightfactor returns under
	/// 99.
	/// </summary>
	public int distanceto_marked_monster(int pl) {
		int mydist = -1;
		int playerposx = 0 + fight_playerdata[pl].posx;
		int playerposy = 0 + fight_playerdata[pl].posy;
		int result = 0;
		if (active_monsters_and_their_ID.Contains(f_scene.marked_target_monid)) {
			int monid = 0 + f_scene.marked_target_monid;
			int monx = 0 + all_monsters[monid].posx;
			int mony = 0 + all_monsters[monid].posy;
			result = Mathf.Abs(playerposx - monx) + Mathf.Abs(playerposy - mony);
			if (result > 1) {
				// Logs coordinates below 1, which lie outside the 1-based arena, but still runs
				// the line-of-sight check.
				if (monx < 1  |  playerposx < 1  | mony < 1  | playerposy < 1) {
					Debug.LogError("los calc done with player at " + playerposx + "," + playerposy + "  and monster target " + monx + "," + mony);
				}
				int los = calc_lineofsightfactor(playerposx, playerposy, monx, mony, true);
				if (los < 99) {
					mydist = result;
				}
			} else {
				mydist = result;
			}
		}
		return mydist;
	}
	
	/// <summary>
	/// Returns the Manhattan distance to the nearest active monster that can be seen, or 99 when
	/// none can. Line of sight is only computed for a monster closer than the best so far, so a
	/// hidden nearer monster is skipped while a visible farther one can still win.
	/// </summary>
	public int distancetonextmonster(int pl) {
		int mydist = 99;
		int playerposx = 0 + fight_playerdata[pl].posx;
		int playerposy = 0 + fight_playerdata[pl].posy;
		int result = 0;
		for (int i=0; i<active_monsters_and_their_ID.Count; i++) {
			int monid = 0 + active_monsters_and_their_ID[i];
			int monx = 0 + all_monsters[monid].posx;
			int mony = 0 + all_monsters[monid].posy;
			result = Mathf.Abs(playerposx - monx) + Mathf.Abs(playerposy - mony);
			if (result < mydist) {
				if (result > 1) {
					if (monx < 1  |  playerposx < 1  | mony < 1  | playerposy < 1) {
						Debug.LogError("los calc done with player at " + playerposx + "," + playerposy + "  and monster target " + monx + "," + mony);
					}
					int los = calc_lineofsightfactor(playerposx, playerposy, monx, mony, true);
					if (los < 99) {
						mydist = result;
					}
				} else {
					mydist = result;
				}
			}
		}
		return mydist;
	}
	
	/// <summary>
	/// Skill time cost is scaled inversely by current speed: a base cost of 80 at speed 125 becomes
	/// 80*100/125 = 64, and at speed 50 it becomes 160. calc_real_playerspeed_after_fightspells
	/// floors speed at 20, so the division never divides by zero.
	/// </summary>
	public int what_is_skill_timecost(int pl, int skillid) {
		int levelplayer = players[pl].what_is_skill_prof(skillid, true);
		int timecost = skill_ref.timecost_for_skillprof(skillid, levelplayer);
		int playerspeed = calc_real_playerspeed_after_fightspells(pl);
		timecost = timecost * 100 / playerspeed;
		return timecost;
	}
	
	/// <summary>
	/// Spell cost depends only on the spell proficiency, with no speed scaling, unlike
	/// what_is_skill_timecost.
	/// </summary>
	public int what_is_spell_timecost(int pl, int spellid) {
		int levelplayer = players[pl].what_is_spell_prof(spellid, true);
		int timecost = spell_ref.timecost_for_spellprof_notlevel(spellid, levelplayer);
		return timecost;
	}
	
	/// <summary>
	/// Adds the spell's time cost to the player's timer, so each cast pushes the timer forward by
	/// that cost.
	/// </summary>
	public void increase_playertimer_for_spelluse(int pl, int spellid) {
		fight_playerdata[pl].playertimer = fight_playerdata[pl].playertimer + what_is_spell_timecost(pl, spellid);
	}
	
	public void increase_playertimer_for_skilluse(int pl, int skillid) {
		fight_playerdata[pl].playertimer = fight_playerdata[pl].playertimer + what_is_skill_timecost(pl, skillid);
	}
	
	/// <summary>
	/// Picks the target tile for an area attack aimed at the party. If the living players stand
	/// close together (average Manhattan distance to their centroid under 2), it returns the
	/// centroid. Otherwise it groups players into clusters, gathers the 3x3 tiles around each
	/// cluster centre, and for "LAYER" spread makes a weighted random pick favouring tiles that
	/// would hit more players. For any other spread type no ratings are built and the first
	/// candidate tile is returned. from, range and hit_optimal are not read.
	/// </summary>
	public Int2 where_to_send_BALL_effect(Int2 from, int range, int dam_range, string dam_spreadtype, bool lineofsight_needed, bool hit_optimal) {
		Int2 coord_chosen = new Int2(-1 , -1);
		int damaging_range = 0 + dam_range;
		// For LAYER spread the clustering reach is 1 + max(1, dam_range/2): dam_range 4 gives 3,
		// and dam_range 1 gives 2.
		if (dam_spreadtype.Equals("LAYER")) {
			damaging_range = 1 + Mathf.Max(1, damaging_range / 2);
		}
		int xsum = 0;
		int ysum = 0;
		int livingplayers = 0;
		int i;
		for (i=0; i<6; i++) {
			if (fight_playerdata[i].status.Equals("alive")) {
				xsum += fight_playerdata[i].posx;
				ysum += fight_playerdata[i].posy;
				livingplayers++;
			}
		}
		// With nobody alive the centroid stays at (1,1), the arena's corner tile.
		Int2 centre = new Int2(1,1);
		if (livingplayers > 0) {
			// Integer centroid of living players. For example, players at (2,2), (2,3) and (3,2)
			// give (7/3, 7/3) = (2,2); their distances 0, 1 and 1 average to 2/3 = 0, which is
			// under 2, so that tile is returned directly.
			centre = new Int2(xsum / livingplayers, ysum/livingplayers);
		}
		int sum_distances_from_centre = 0;
		int j;
		int sum_guys = 0;
		for (j=0; j<6; j++) {
			if (fight_playerdata[j].status.Equals("alive")) {
				sum_distances_from_centre += Mathf.Abs(fight_playerdata[j].posx - centre.x) + Mathf.Abs(fight_playerdata[j].posy - centre.y);
				sum_guys++;
			}
		}
		int cluster_threshold = 0;
		if (sum_guys > 0) {
			cluster_threshold = sum_distances_from_centre / sum_guys;
		}
		if (cluster_threshold < 2) {
			coord_chosen = new Int2(centre.x, centre.y);
		} else {
			// now, cluster up all players with common centre.
			// centre will itself be calculable from the clusters calculated.
			List<cluster> all_clusters = new List<cluster>();
			int j2;
			bool added_to_existing;
			int c;
			int dist;
			// Greedy clustering in player order. The first living player seeds a cluster; each
			// later player joins every existing cluster whose current centre is within
			// damaging_range, and can therefore join more than one. A player that joins none
			// starts a new cluster. Centres are recomputed after each join, so the result depends
			// on player order.
			for (j2=0; j2<6; j2++) {
				if (fight_playerdata[j2].status.Equals("alive")) {	//no empty first clusters; no just roaming not in a cluster characters
					//if it's the first one, take it as a new cluster.
					if (all_clusters.Count < 1) {
						all_clusters.Add(new cluster(new Int2(fight_playerdata[j2].posx, fight_playerdata[j2].posy)));
					} else {
						added_to_existing = false;
						for (c=0; c<all_clusters.Count; c++) {
							dist = Mathf.Abs(fight_playerdata[j2].posx - all_clusters[c].centre.x) + Mathf.Abs(fight_playerdata[j2].posy - all_clusters[c].centre.y);
							if (dist > damaging_range) {
								continue;	//only if distance is close enough should we add it to the present cluster, check the next!
							}
							all_clusters[c].expand_and_recalc(new Int2(fight_playerdata[j2].posx, fight_playerdata[j2].posy));
							added_to_existing = true;
						}
						if (!added_to_existing) {	//after checking EVERY existing cluster, if none was within range, now let's start a new one.
							all_clusters.Add(new cluster(new Int2(fight_playerdata[j2].posx, fight_playerdata[j2].posy)));
						}
					}
				}
			}
			List<Int2> places_to_check = new List<Int2>();
			int cid;
			int x;
			int y;
			int coordx;
			int coordy;
			// Candidate tiles are the in-arena 3x3 block around each cluster centre. Overlapping
			// blocks add the same tile more than once, which gives that tile more chances in the
			// weighted pick.
			for (cid=0; cid<all_clusters.Count; cid++) {
				for (x=-1; x<2; x++) {
					for (y=-1; y<2; y++) {
						coordx = x + all_clusters[cid].centre.x;
						coordy = y + all_clusters[cid].centre.y;
						if (coordx > 0  & coordy > 0 & coordx < arenasize_x+1 & coordy < arenasize_y+1) {
							places_to_check.Add(new Int2(coordx, coordy));
						}
					}
				}
			}
			List<int> chance_rating = new List<int>();
			int sumrating = 0;
			int i3;
			List<int> targettable_affected;
			int sumrating2;
			if (dam_spreadtype.Equals("LAYER")) {
				for (i3=0; i3<places_to_check.Count; i3++) {
					targettable_affected = players_in_layered_range_around_centre(places_to_check[i3].x, places_to_check[i3].y, dam_range, lineofsight_needed); //adding rows and columns below and up, and left and right
					// The rating is the number of players hit raised to the fifth power,
					// multiplied by 25 when it hits more than one: 1 player rates 1, 2 rate 32*25
					// = 800, and 3 rate 243*25 = 6075, so multi-hit tiles dominate.
					sumrating2 = targettable_affected.Count * targettable_affected.Count * targettable_affected.Count * targettable_affected.Count * targettable_affected.Count;
					if (targettable_affected.Count > 1) {
						sumrating2 = sumrating2 * 25;
					}
					chance_rating.Add(sumrating2);
					sumrating += sumrating2;
				}
			}
			int myplace = 0;
			int index;
			if (chance_rating.Count < 2) {	//no need for a random tilt roll for which spot it'll be, in this case there's only one.
				//do nothing, myplace is 0.
			} else {
				// Roulette pick: index is drawn below the rating sum, and ratings are subtracted
				// until one is at least the remainder. With ratings [1, 800] and index 500: 1 <
				// 500, so index becomes 499 at place 1; 800 is not below 499, so place 1 is
				// chosen. If every rating is 0, Random.Range(0,0) yields 0 and the first tile is
				// chosen.
				index = Random.Range(0, sumrating);
				while (chance_rating[myplace] < index) {
					index -= chance_rating[myplace];
					myplace++;
					// Running past the end restarts the roll from the first tile rather than
					// throwing.
					if (myplace >= chance_rating.Count) {
						Debug.Log("problem: for cluster related places_to_check, trying to find index match in RATING, but it left the range. amount over: " + index + ".  will try again.");
						index = Random.Range(0, sumrating);
						myplace = 0;
					}
				}
			}
			coord_chosen = places_to_check[myplace];
			// Choosing the corner tile (1,1) triggers debug output of every cluster and candidate
			// tile with its rating.
			if (coord_chosen.x == 1 & coord_chosen.y == 1) {
				int cl;
				for (cl=0; cl<all_clusters.Count; cl++) {
					Debug.Log("cluster[" + cl + "] has centre at " + all_clusters[cl].centre.x + "," + all_clusters[cl].centre.y + " and " + all_clusters[cl].spots.Count + " spots.");
				}
				int pc;
				Int2 spot;
				for (pc=0; pc<places_to_check.Count; pc++) {
					spot = places_to_check[pc];
					if (pc == myplace) {
						Debug.Log("PICKED spot " + spot.x + "," + spot.y + " with chance of " + (pc < chance_rating.Count ? chance_rating[pc] : 0));
					} else {
						Debug.Log("discarded spot " + spot.x + "," + spot.y + " with chance of " + (pc < chance_rating.Count ? chance_rating[pc] : 0));
					}
				}
			}
		}
		return coord_chosen;
	}
	
	/// <summary>
	/// Group of player positions with a centre equal to the truncated integer mean of its spots;
	/// each change to spots is followed by recalc_centre.
	/// </summary>
	public class cluster{
		public Int2 centre;
		public List<Int2> spots = new List<Int2>();
		public cluster() {
			spots = new List<Int2>();
			centre = new Int2(0,0);
		}
		public cluster(Int2 firstone) {
			spots = new List<Int2>();
			spots.Add(new Int2(firstone.x, firstone.y));
			centre = new Int2(0,0);
			recalc_centre();
		}
		public void expand_and_recalc(Int2 next) {
			spots.Add(new Int2(next.x, next.y));
			recalc_centre();
		}
		/// <summary>
		/// Spots (1,1) and (2,2) give centre (3/2, 3/2) = (1,1), because integer division
		/// truncates. An empty cluster keeps centre (0,0).
		/// </summary>
		public void recalc_centre() {
			centre = new Int2(0,0);
			int xsum = 0;
			int ysum = 0;
			int counter = 0;
			int i;
			for (i=0; i<spots.Count; i++) {
				xsum += spots[i].x;
				ysum += spots[i].y;
				counter++;
			}
			if (counter > 0) {
				centre = new Int2(xsum/counter, ysum/counter);
			}
		}
	}
	
	/// <summary>
	/// Builds nine rings of offsets from the centre of the layered area effect. Ring 0 is the
	/// centre, ring 1 the four orthogonal neighbours, ring 2 the four diagonals, and ring 3 the
	/// tiles two steps away in a straight line; later rings widen outward. create_Int2list reads
	/// each argument pair as one (x,y) offset.
	/// </summary>
	private void initiate_balllayers() {
		ball_layers = new List<List<Int2>>();
		int i;
		for (i=0; i<9; i++) {
			ball_layers.Add(new List<Int2>());
		}
		ball_layers[0] = create_Int2list(0,0);
		ball_layers[1] = create_Int2list(1,0, -1,0, 0,1, 0,-1);
		ball_layers[2] = create_Int2list(1,1, 1,-1, -1,1, -1,-1);
		ball_layers[3] = create_Int2list(2,0, -2,0, 0,2, 0,-2);
		ball_layers[4] = create_Int2list(2,1, -2,1, 2,-1, -2,-1, 1,2, 1,-2, -1,2, -1,-2);
		ball_layers[5] = create_Int2list(0,-3, 0,3, 3,0, -3,0, 2,2, -2,-2, 2,-2, -2,2);
		ball_layers[6] = create_Int2list(-1,-3, 1,-3, -3,-1, 3,-1, -3,1, 3,1, -1,3, 1,3);
		ball_layers[7] = create_Int2list(0,-4, 2,-3, 3,-2, 4,0, 3,2, 2,3, 0,4, -2,3, -3,2, -4,0, -3,-2, -2,-3);
		ball_layers[8] = create_Int2list(1,-4, 3,-3, 4,-1, 4,1, 3,3, 1,4, -1,4, -3,3, -4,1, -4,-1, -3,-3, -1,-4);
	}
	
	/// <summary>
	/// Lists every tile from (1,1) to (arenasize_x, arenasize_y), x in the outer loop: a 3x2 arena
	/// gives (1,1), (1,2), (2,1), (2,2), (3,1), (3,2).
	/// </summary>
	public void initiate_arenatiles() {
		arena_tiles = new List<Int2>();
		int i;
		int j;
		for (i=1; i<arenasize_x+1; i++) {
			for (j=1; j<arenasize_y+1; j++) {
				arena_tiles.Add(new Int2(i,j));
			}
		}
	}
	
	/// <summary>
	/// Builds the tile list on first call only; later changes to the arena size are not picked up
	/// here unless initiate_arenatiles is called directly.
	/// </summary>
	public List<Int2> all_arena_tiles() {
		if (!arenatiles_initiated) {
			initiate_arenatiles();
			arenatiles_initiated = true;
		}
		return arena_tiles;
	}	
	
	/// <summary>
	/// Returns copies of every offset in rings 0 through radius, so callers may change them freely.
	/// Radius 1 gives 5 tiles (centre plus orthogonals) and radius 2 gives 9 (a full 3x3). Rings
	/// past index 8 do not exist; each missing ring is logged and skipped.
	/// </summary>
	public List<Int2> relative_tiles_hit_in_cumulative_layers(int radius) {
		List<Int2> relative_tiles_hit = new List<Int2>();
		if (!ball_layers_initiated) {
			initiate_balllayers();
			ball_layers_initiated = true;
		}
		int i;
		int j;
		for (i=0; i<radius+1; i++) {
			if (i < ball_layers.Count) {
				for (j=0; j<ball_layers[i].Count; j++) {
					relative_tiles_hit.Add(new Int2(ball_layers[i][j].x, ball_layers[i][j].y));
				}
			} else {
				Debug.LogError("invalid ball layer: " + i);
			}
		}
		return relative_tiles_hit;
	}
	
	/// <summary>
	/// Collects ids of living players standing on any tile covered by the first layers rings around
	/// (x,y). The Contains check keeps each player in the list once, even if offsets were to
	/// repeat.
	/// </summary>
	public List<int> players_in_layered_range_around_centre(int x, int y, int layers, bool lineofsight_needed) {
		List<int> targets = new List<int>();
		List<Int2> all_relevant_tiles = relative_tiles_hit_in_cumulative_layers(layers);
		foreach(Int2 coord in all_relevant_tiles) {
			int tilex = x + coord.x;
			int tiley = y + coord.y;
			int pid;
			for (pid=0; pid<6; pid++) {
				if (fight_playerdata[pid].status.Equals("alive") && fight_playerdata[pid].posx == tilex  &  fight_playerdata[pid].posy == tiley) {
					bool good_to_add = !lineofsight_needed;
					// for los check, it'd need to be checked from CENTRE of EXPLOSION to target origin, not from caller to target origin
					if (lineofsight_needed) {
						good_to_add = true;
					}
					if (good_to_add &  ! targets.Contains(pid)) {
						targets.Add(pid);
					}
				}
			}
		} 
		return targets;
	}
	
	/// <summary>
	/// Collects ids of living players within Manhattan distance range of (x,y). With
	/// lineofsight_needed, it also requires a blockage under 99 measured from (x,y) to the player,
	/// without counting the player's own tile.
	/// </summary>
	public List<int> players_in_range_around_centre(int x, int y, int range, bool lineofsight_needed) {
		List<int> targets = new List<int>();
		int j;
		int distance_centretoplayer;
		for (j=0; j<6; j++) {
			if (fight_playerdata[j].status.Equals("alive")) {
				distance_centretoplayer = Mathf.Abs(fight_playerdata[j].posx - x) + Mathf.Abs(fight_playerdata[j].posy - y);
				if (distance_centretoplayer < range+1) {
					if (!lineofsight_needed) {
						targets.Add(j);
					} else {
						int real_lineofsight = calc_lineofsightfactor(x, y, fight_playerdata[j].posx, fight_playerdata[j].posy, false);
						if (real_lineofsight < 99) {
							targets.Add(j);
						}
					}
				}
			}
		}
		return targets;
	}
	
	/// <summary>
	/// Rolls and records loot, gold and spellbooks from monster mid into f_scene's reward lists.
	/// lootlucksum adds each living player's proficiency in skill 10 and raises both the extra-item
	/// rolls and the gold amount.
	/// </summary>
	public void add_loot(int mid) {
		ItemCreator item_ref = DM.GetComponent<ItemCreator>();
		int lootlucksum = 0;
		int i;
		for (i=0; i<6; i++) {
			if (players[i].plhp > 0) {
				lootlucksum += players[i].what_is_skill_prof(10, true);
			}
		}
		// Starts from a random count between loot_mincount and loot_maxcount, then keeps raising
		// it toward the maximum while a roll succeeds and stops at the first failure. A roll
		// succeeds if lootlucksum beats 0..249, or if Random.Range(1, 3+9*difficulty) comes up 10
		// or more; at difficulty 1 that range is 1..11, so 2 of its 11 values pass.
		int fullcount = 0 + all_monsters[mid].mc.loot_maxcount;
		int count = Random.Range(all_monsters[mid].mc.loot_mincount, 1 + all_monsters[mid].mc.loot_maxcount);
		// Despite its name, a true value here means the extra-item rolls have ended.
		bool stillcounting = false;
		while (count < fullcount & !stillcounting) {
			if (lootlucksum > Random.Range(0,250)  | 40 + Random.Range(1,3+(difficulty * 9)) > 49) {
				count++;
			} else {
				stillcounting = true;
			}
		}
		int real_items_found = 0;
		int j;
		// Each slot becomes a real item only with probability loot_chancebyitem percent.
		for (j=0; j<count; j++) {
			if (Random.Range(0,100) < all_monsters[mid].mc.loot_chancebyitem) {
				real_items_found++;
			}
		}
		int chancesum = 0;
		int k;
		for (k=0; k<all_monsters[mid].mc.loot.Count; k++) {
			chancesum += all_monsters[mid].mc.loot[k].chance;
		}
		int index = 0;
		int l;
		Lootclass lootlook;
		for (l=0; l<real_items_found; l++) {
			int listplace = 0;
			// Defaults to the first loot entry so that a one-entry table needs no roll. The
			// weighted pick below works like the one in where_to_send_BALL_effect, using each
			// entry's chance as its weight.
			lootlook = all_monsters[mid].mc.loot[0];	//cannot be referenced w/o something.
			if (all_monsters[mid].mc.loot.Count < 2) {	//WE DON'T WANT TO NEED TO ROLL INDEX.
				//do not require any tilt roll
			} else {
				index = Random.Range(0, chancesum);
				while (lootlook.chance < index) {
					index -= lootlook.chance;
					listplace++;
					if (listplace >= all_monsters[mid].mc.loot.Count) {
						Debug.Log("problem: for monsterloot, trying to find itemcharacteristics match for loot item, but it left the range. amount over: " + index + ".  will try again.");
						index = Random.Range(0, chancesum);
						listplace = 0;
					}
					lootlook = all_monsters[mid].mc.loot[listplace];
				}
			}
			// Items of class "insignia" are dropped here without being added to the rewards.
			if (lootlook.itemclass.Equals("insignia")) {
				continue;
			}
			// Above difficulty 5 the entry's maxgold is raised by 15 percent per step (difficulty
			// 7 gives *130/100) just for this give_item call, then set back to its base value so
			// the next roll starts from the base again.
			int basemaxgold = lootlook.maxgold;
			if (difficulty > 5) {
				lootlook.maxgold = lootlook.maxgold * (100 + (15 * (difficulty - 5))) / 100;
			}
			Itemclass itemfound = item_ref.give_item(lootlook);
			lootlook.maxgold = basemaxgold;
			if (party.try_to_identify_itemfind(itemfound, difficulty)) {
				itemfound.identified = "YES";
			} else {
				itemfound.identified = "NO";
			}
			f_scene.loot_earned.Add(itemfound);
		}
		int goldmin = 0 + all_monsters[mid].mc.gold_min;
		int goldmax = 0 + all_monsters[mid].mc.gold_max;
		int totalgoldfound = 0;
		// Gold only drops with chance_anygold_found percent. The amount is then scaled by
		// (400+lootlucksum)/400, so with a luck sum of 100 a roll of 40 becomes 50.
		if (Random.Range(0,100) < all_monsters[mid].mc.chance_anygold_found) {
			totalgoldfound = Random.Range(goldmin, 1 + goldmax);
			totalgoldfound = (400 + lootlucksum) * totalgoldfound / 400;
		}
		
		f_scene.gold_earned = f_scene.gold_earned + totalgoldfound;
		int m;
		for (m=0; m<all_monsters[mid].mc.fixed_spellbookfinds.Count; m++) {
			f_scene.spellbooks_earned.Add(all_monsters[mid].mc.fixed_spellbookfinds[m]);
		}
		// Random spellbooks use chances out of 10000. Each success picks one entry uniformly from
		// rdm_spellbookspecs, and the same entry can be picked more than once.
		if (all_monsters[mid].mc.max_rdm_spellbooks > 0  &  all_monsters[mid].mc.spellbooks_chancebyitem > 0) {
			int howmanytorecheck = Random.Range(all_monsters[mid].mc.min_rdm_spellbooks, 1 + all_monsters[mid].mc.max_rdm_spellbooks);
			int n;
			for (n=0; n<howmanytorecheck; n++) {
				if (Random.Range(0,10000) < all_monsters[mid].mc.spellbooks_chancebyitem) {
					int slipby = Random.Range(0, all_monsters[mid].mc.rdm_spellbookspecs.Count);
					f_scene.spellbooks_earned.Add(all_monsters[mid].mc.rdm_spellbookspecs[slipby]);
				}
			}
		}
	}
	
	/// <summary>
	/// Each entry is a chance out of 10000 for one random minor spellbook, and each entry rolls on
	/// its own.
	/// </summary>
	public void add_minor_spellbooks(List<int> minor_chances) {
		int i;
		for (i=0; i<minor_chances.Count; i++) {
			if (minor_chances[i] > Random.Range(0,10000)) {
				f_scene.spellbooks_earned.Add(spell_ref.give_random_minor_spellbook());
			}
		}
	}
	
	/// <summary>
	/// Adds experience for killing monster mid to f_scene.exp_earned. The base value is cut for
	/// minions, repeat kills and party level, then scaled by exp_factor and difficulty, and never
	/// drops below 1.
	/// </summary>
	public void give_exp(int mid, float exp_factor, bool minion_reduction) {
		int repeated_kills = 0 + party.how_many_monsterkills(all_monsters[mid].monstertype);
		int base_xp = 0 + all_monsters[mid].mc.exp_gain;
		// At difficulty 7 the repeat-kill count is doubled, and at 8 or more it is quadrupled, so
		// the repeat penalty arrives faster.
		if (difficulty > 6) {
			repeated_kills *= 2;
		}
		if (difficulty > 7) {
			repeated_kills *= 2;
		}
		if (minion_reduction) { 	//minions give much less base xp.
			minions_killed ++;
			// Each minion counts toward minions_killed before its own value is set: with exp_gain
			// 90 the first minion gives 90*10/30 = 30, and the tenth gives 90*10/39 = 23.
			base_xp = Mathf.Max(1, (0 + all_monsters[mid].mc.exp_gain) * 10 / (29 + minions_killed));
		}
		// The integer division happens before the cast, so the penalty only steps every five
		// kills: 50 repeat kills give 0.99^10 ≈ 0.904.
		float exp_loss_for_repeatkills = Mathf.Pow(0.99f, (float) (repeated_kills / 5));	//every five repeated kills will cost exp.
		int total_playerlevels = players[0].pllevel + players[1].pllevel + players[2].pllevel + players[3].pllevel + players[4].pllevel + players[5].pllevel + players[0].pllevelups + players[1].pllevelups + players[2].pllevelups + players[3].pllevelups + players[4].pllevelups + players[5].pllevelups;
		// Averages level plus pending level-ups over six players. An average of 20 gives 0.1 -
		// 0.005*10 = 0.05, an average of 10 or less gives 0.1, and the cut stops growing at an
		// average of 28.
		float base_xp_mod_for_playerslevels = 0.1f - 0.005f * Mathf.Max(0, Mathf.Min(18, (total_playerlevels / 6) - 10));
		// Keeps the larger of the two reductions. With base 200 and 50 repeat kills, 200*0.904 =
		// 180 beats 200*0.1 = 20, so 180 is kept.
		base_xp = Mathf.Max(1, Mathf.Max((int) (base_xp * base_xp_mod_for_playerslevels), (int) (base_xp * exp_loss_for_repeatkills)));
		base_xp = (int) (base_xp * exp_factor);
		int loss_for_diff = 100;
		switch(difficulty) {
			case 1:
				loss_for_diff = 110;
				break;
			case 2:
				loss_for_diff = 104;
				break;
			case 3:
				loss_for_diff = 100;
				break;
			case 4:
				loss_for_diff = 94;
				break;
			case 5:
				loss_for_diff = 88;
				break;
			case 6:
				loss_for_diff = 85;
				break;
			default:
				// Other difficulties use 100 - 5*(difficulty-3), floored at 50: 7 gives 80, 8
				// gives 75, and 0 gives 115.
				loss_for_diff = Mathf.Max(50, 100 - ((difficulty - 3) * 5));
				break;
		}
		base_xp = Mathf.Max(1, base_xp * loss_for_diff / 100);
		f_scene.exp_earned = f_scene.exp_earned + base_xp;
	}
	
	/// <summary>
	/// Runs the timed effects on each active monster whose effects scheduler has fallen behind the
	/// fight round counter: cold wears off, poison shrinks and deals damage, bleeding deals damage,
	/// and ongoing fight spells deal fire, magic and holy damage. Returns true if any monster died
	/// during this call. Each effect sound is played once per call, no matter how many monsters
	/// were hit.
	/// </summary>
	public bool progress_monstereffects() {
		bool IS_UNDEAD = true;
		bool allmonswipedout = false;
		bool gotsmallfireeffect = false;
		bool gotsmallmagiceffect = false;
		bool gotsmallholyeffect = false;
		int i;
		// Walks backward because a kill runs remove_monster, which deletes the current id from
		// active_monsters_and_their_ID.
		for (i=active_monsters_and_their_ID.Count-1; i>-1; i--) {
			int monid = active_monsters_and_their_ID[i];
			// Pushing the scheduler 45 rounds ahead lets each monster tick at most once per call,
			// even if it lags by more than 45.
			if (all_monsters[monid].effectsscheduler < f_scene.fightroundcounter) {
				all_monsters[monid].effectsscheduler = all_monsters[monid].effectsscheduler + 45;
				bool monwiped = false;
				int bleedeffect = 0 + all_monsters[monid].bleedeffect;
				int poisoneffect = 0 + all_monsters[monid].poisonticker;
				int coldeffect = 0 + all_monsters[monid].coldeffect;
				
				if (coldeffect > 0  &  !monwiped) {
					int base_resistance = rescold_formonster_afterfightspells(monid);
					// Each of fightspeedstep rolls thaws one point of cold with chance 50 +
					// resistance/2 percent: resistance 20 gives 60 percent, so 3 rolls remove
					// about 1.8 points on average.
					int unwary_chance = 50 + (base_resistance / 2);
					int defrostretort = 0;
					int i2;
					for (i2=1; i2<f_scene.fightspeedstep+1; i2++) {
						if (Random.Range(0,100) < unwary_chance) {
							defrostretort++;
						}
					}
					if (defrostretort > 0) {
						coldeffect -= defrostretort;
						all_monsters[monid].coldeffect = 0 + coldeffect;
					}
					if (coldeffect < 1) {
						update_monsterconditions(monid);
					}
				}
				if (poisoneffect > 0  &  !monwiped) {
					int reslevel = respoison_formonster_afterfightspells(monid);
					// The resistance is reshaped as min(r, r*r/100 + r/2), which weakens middling
					// values: 40 becomes 36, while 80 stays 80, because 64+40 = 104 is capped by
					// r.
					reslevel = Mathf.Min(reslevel, ((reslevel * reslevel) / 100) + (reslevel / 2));
					// Poison shrinks to the unresisted share of itself and that new value is dealt
					// as damage: poison 10 at resistance 36 becomes 6, and the monster takes 6.
					int mincur_perlevel = Mathf.Max(0, (poisoneffect * (100 - reslevel)) / 100);
					// If resistance rounds to no reduction, poison still drops by one, so the
					// ticker always reaches 0 eventually.
					if (mincur_perlevel == poisoneffect) { 	//but remember poison may be on mark 1 level, and curing by 1 will drop it to 0.
						mincur_perlevel = poisoneffect-1;
					}
					all_monsters[monid].poisonticker = 0 + mincur_perlevel;
					if (mincur_perlevel < 1) {
						update_monsterconditions(monid);
					} else {
						// Clearing the attacker to -1 makes remove_monster credit this death to no
						// player.
						all_monsters[monid].last_player_to_hurt_him = -1;
						bool killed = monster_takes_damage_kill_advised(monid, mincur_perlevel);
						f_scene.show_hpimpact(mincur_perlevel, "poison", all_monsters[monid].posx, all_monsters[monid].posy);
						if (killed) {
							monwiped = true;
							update_monsterconditions(monid);
							all_monsters[monid].poisonticker = 0;
							update_monsterconditions(monid);
							string returnstring = all_monsters[monid].mc.bigsentencename + " dies from poison.";
							f_scene.show_message_short_retainer(returnstring);
						} else {
							if (DM.GetComponent<SaveLoadScript>().fightongoingdamage_wanted.Equals("YES")) {
								f_scene.add_message_just_to_fightlog(all_monsters[monid].mc.bigsentencename + " suffers " + mincur_perlevel + " poison damage.");
							}
						}
					}
				}
				if (bleedeffect > 0  &  !monwiped) {
					// Bleeding deals its full value on every tick and is not reduced here; it only
					// stops when something else lowers bleedeffect.
					all_monsters[monid].last_player_to_hurt_him = -1;
					bool killed = monster_takes_damage_kill_advised(monid, bleedeffect);
					f_scene.show_hpimpact(bleedeffect, "damage", all_monsters[monid].posx, all_monsters[monid].posy);
					if (killed) {
						monwiped = true;
						update_monsterconditions(monid);
						all_monsters[monid].bleedeffect = 0;
						update_monsterconditions(monid);
						string returnstring = all_monsters[monid].mc.bigsentencename + " bleeds to death.";
						f_scene.show_message_short_retainer(returnstring);
					} else {
						if (DM.GetComponent<SaveLoadScript>().fightongoingdamage_wanted.Equals("YES")) {
							f_scene.add_message_just_to_fightlog(all_monsters[monid].mc.bigsentencename + " suffers " + bleedeffect + " damage from bleeding.");
						}
					}
				}
				if (!monwiped  &  active_fightspells.Count > 0) {
					int finalfiredamage = 0;
					int finalmagicdamage = 0;
					int firedamage = 0;
					int magicdamage = 0;
					int fireundeadbanedamage = 0;
					int magicundeadbanedamage = 0;
					int resf = resfire_formonster_afterfightspells(monid);
					int resm = resmagic_formonster_afterfightspells(monid);
					int i2;
					fightspellClass spell;
					// The singular "monster" group only counts when targetID matches; & binds
					// tighter than |, so the test reads monsters OR all OR (monster AND id
					// matches). Minimum and maximum damages are summed separately across all
					// matching spells and rolled once below.
					for (i2=0; i2<active_fightspells.Count; i2++) {
						spell = active_fightspells[i2];
						if (spell.targetgroup.Equals("monsters") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("monster") & spell.targetID == monid) {
							finalfiredamage += spell.ongoingfiredam_max;
							finalmagicdamage += spell.ongoingmagicdam_max;
							fireundeadbanedamage += spell.ongoingdamversusundead_max;
							firedamage += spell.ongoingfiredam_min;
							magicdamage += spell.ongoingmagicdam_min;
							magicundeadbanedamage += spell.ongoingdamversusundead_min;
						}
					}
					int damage_values = 0;
					int damagevalueprebod = 0;
					int leftmargin = 0;
					if (finalfiredamage > 0) {
						damage_values = Random.Range(firedamage, finalfiredamage + 1);
						// Resistance works as a percentage: a roll of 20 against 25 percent fire
						// resistance deals 15.
						leftmargin = Mathf.Max(0, (damage_values * (100 - resf) / 100));
						damagevalueprebod += leftmargin;
						if (DM.GetComponent<SaveLoadScript>().fightongoingdamage_wanted.Equals("YES")) {
							f_scene.add_message_just_to_fightlog(all_monsters[monid].mc.bigsentencename + " suffers " + leftmargin + " ongoing fire damage.");
						}
						// Fire damage melts cold point for point: 15 fire damage removes 15 cold.
						if (all_monsters[monid].coldeffect > 0) {
							int finalcold = Mathf.Max(0, all_monsters[monid].coldeffect - Mathf.Max(0, leftmargin));
							all_monsters[monid].coldeffect = 0 + finalcold;
							update_monsterconditions(monid);
						}
						f_scene.show_fire_hit_to_monster(monid);
						gotsmallfireeffect = true;
					}
					if (finalmagicdamage > 0) {
						damage_values = Random.Range(magicdamage, finalmagicdamage + 1);
						leftmargin = Mathf.Max(0, (damage_values * (100 - resm) / 100));
						damagevalueprebod += leftmargin;
						if (DM.GetComponent<SaveLoadScript>().fightongoingdamage_wanted.Equals("YES")) {
							f_scene.add_message_just_to_fightlog(all_monsters[monid].mc.bigsentencename + " suffers " + leftmargin + " ongoing magic damage.");
						}
						f_scene.show_magic_hit_to_monster(monid);
						gotsmallmagiceffect = true;
					}
					// Holy damage only hits monsters whose is_it_an_undead is true, and resistance
					// does not reduce it.
					if (fireundeadbanedamage > 0  & all_monsters[monid].mc.is_it_an_undead == IS_UNDEAD) {
						leftmargin = Random.Range(magicundeadbanedamage, fireundeadbanedamage + 1);
						if (DM.GetComponent<SaveLoadScript>().fightongoingdamage_wanted.Equals("YES")) {
							f_scene.add_message_just_to_fightlog(all_monsters[monid].mc.bigsentencename + " suffers " + leftmargin + " ongoing holy damage.");
						}
						damagevalueprebod += leftmargin;
						gotsmallholyeffect = true;
					}
					if (damagevalueprebod > 0) {
						all_monsters[monid].last_player_to_hurt_him = -1;
						bool killed = monster_takes_damage_kill_advised(monid, damagevalueprebod);
						f_scene.show_hpimpact(damagevalueprebod, "damage", all_monsters[monid].posx, all_monsters[monid].posy);
						if (killed) {
							monwiped = true;
							string returnstring = all_monsters[monid].mc.bigsentencename + " dies from ongoing damage.";
							f_scene.show_message_short_retainer(returnstring);
						}
					}
				}
				if (monwiped) {
					allmonswipedout = true;
				}
				update_mon_hpbar(monid);
				update_monsterconditions(monid);
			}
		}
		if (gotsmallfireeffect) {
			f_scene.Music_mgr.play_spell_sound("fire");
		}
		if (gotsmallholyeffect) {
			f_scene.Music_mgr.play_spell_sound("blessing");
		}
		if (gotsmallmagiceffect) {
			f_scene.Music_mgr.play_spell_sound("magicdam");
		}
		return allmonswipedout;
	}
	
	/// <summary>
	/// Subtracts damage from the monster's HP. At 0 or below it plays the death particles and
	/// removes the monster as a counted kill, which gives out loot and experience; otherwise it
	/// refreshes the HP bar and condition icons. Returns whether the monster died.
	/// </summary>
	public bool monster_takes_damage_kill_advised(int mid, int damage) {
		bool killit = false;
		all_monsters[mid].hp = all_monsters[mid].hp - damage;
		if (all_monsters[mid].hp < 1) {
			killit = true;
		}
		if (killit) {
			f_scene.visualiser.show_particles_death(all_monsters[mid].posx, all_monsters[mid].posy);
			remove_monster(mid, true);
		} else {
			update_mon_hpbar(mid);
			update_monsterconditions(mid);
		}
		return killit;
	}
	
	/// <summary>
	/// Deletes tile layers 2 through 9 on the monster's tile. The code here draws the creature on
	/// layer 2 and draws cold, poison, stun, bleed, HP bar and target marker on layers 3 to 7 and
	/// 9.
	/// </summary>
	public void clear_monstervisuals(int mid) {
		if (all_monsters.Count > mid) {
			int mypx = 0 + all_monsters[mid].posx;
			int mypy = 0 + all_monsters[mid].posy;
			int spot;
			for (spot=2; spot<10; spot++) {
				Tile.DeleteTile(new Int2(mypx, mypy), spot);
			}
		} else {
			Debug.LogError("monster id " + mid + " not valid during clearing of monster visuals");
		}
	}
	
	/// <summary>
	/// Takes a monster out of the fight: clears its tiles while its position is still known, drops
	/// a stale target mark, removes it from the active list and marks it inactive. Bosses are
	/// counted even when count_as_kill is false, and add_loot and give_exp run in both cases;
	/// count_as_kill only controls the kill records and the skill-32 raise chance for the last
	/// player who hurt it.
	/// </summary>
	public void remove_monster(int mid, bool count_as_kill) {
		if (all_monsters.Count > mid) {
			clear_monstervisuals(mid);
			if (mid == f_scene.marked_target_monid) {
				f_scene.marked_target_monid = -99;	//invalid id
			}
			int alliesplace;
			if (active_monsters_and_their_ID.Contains(mid)) {
				alliesplace = active_monsters_and_their_ID.IndexOf(mid);
				active_monsters_and_their_ID.RemoveAt(alliesplace);
			} else {
				Debug.LogError("no mon to remove in ACTIVE list, mon " + mid + ", not listed there.");
			}
			all_monsters[mid].still_active = false;
			if (all_monsters[mid].is_a_boss) {
				f_scene.bossmonsterskilled++;
			}
			if (count_as_kill) {
				party.record_a_monsterkill(all_monsters[mid].monstertype, difficulty);
				// Only ids 0 to 5 are credited; -1 (set by poison, bleeding and ongoing spell
				// damage) credits no one.
				if (all_monsters[mid].last_player_to_hurt_him > -1  &  all_monsters[mid].last_player_to_hurt_him < 6) {
					int pl = all_monsters[mid].last_player_to_hurt_him;
					players[pl].record_a_monsterkill();
					record_playeractivity_kill(pl);
					record_monsterlore_gain(pl);
				}
			}
			add_loot(mid);
			give_exp(mid, f_scene.exp_balance_factor, all_monsters[mid].minion_for_XP);
			bool fightspellremoved = false;
			int i;
			// Spells aimed at this single monster are removed back to front, because
			// f_scene.remove_fightspell deletes by index and would shift the later entries.
			for (i=active_fightspells.Count-1; i>-1; i--) {
				fightspellClass spell = active_fightspells[i];
				if (spell.targetgroup.Equals("monster") & spell.targetID == mid) {
					active_fightspells[i].timeleft = -1; //remove.
					f_scene.remove_fightspell(i);
					fightspellremoved = true;
				}
			}
			if (fightspellremoved) {
				f_scene.update_fightspelldisplay();
			}
		} else {
			Debug.LogError("can't remove mon " + mid + ", array not that long.");
		}
	}
	
	/// <summary>
	/// Draws monster mid's sprite on layer 2 at its tile, then its condition icons and HP bar
	/// through update_monsterconditions.
	/// </summary>
	public void draw_monster_using_ALLMONID(int mid) {
		if (all_monsters.Count > mid) {
			fightmonsterclass mon = all_monsters[mid];
			Tile.SetTile(new Int2(mon.posx, mon.posy), 2, 6, mon.picid);
			update_monsterconditions(mid);
		} else {
			Debug.LogError("cannot process all_monster ID " + mid + "], array Count total is only " + all_monsters.Count);
		}
	}
	
	/// <summary>
	/// Player-side twin of progress_monstereffects: thaws cold, shrinks poison into damage, applies
	/// bleeding and applies ongoing fight-spell damage for each player whose scheduler has fallen
	/// behind. Each step checks status "alive" again, so a player who dies from poison skips the
	/// remaining steps. Returns whether any player has HP above 0 after the pass, counting players
	/// not processed this call.
	/// </summary>
	public bool progress_playereffects() {
		bool someplayeralive = false;
		bool gotsmallfireeffect = false;
		bool gotsmallmagiceffect = false;
		int d;
		for (d=0; d<6; d++) {
			if (fight_playerdata[d].effectsscheduler < f_scene.fightroundcounter) {
				fight_playerdata[d].effectsscheduler = fight_playerdata[d].effectsscheduler + 45;
				int bleedeff = 0 + fight_playerdata[d].bleedeffect;
				int poisoneff = 0 + fight_playerdata[d].poisonticker;
				int coldeff = 0 + fight_playerdata[d].coldeffect;
				if (coldeff > 0  & fight_playerdata[d].status.Equals("alive")) {
					int base_resistance = rescold_forplayer_afterfightspells(d);
					int unwary_chance = 50 + (base_resistance / 2);
					int defrostretort = 0;
					int i;
					for (i=1; i<f_scene.fightspeedstep+1; i++) {
						if (Random.Range(0,100) < unwary_chance) {
							defrostretort++;
						}
					}
					
					if (defrostretort > 0) {
						coldeff -= defrostretort;
						fight_playerdata[d].coldeffect = 0 + coldeff;
					}
					if (coldeff < 1) {
						f_scene.update_playerconditions(d);
						f_scene.update_playerdisplay(d);
					}
				}
				if (poisoneff > 0  &  fight_playerdata[d].status.Equals("alive")) {
					int reslevel = respoison_forplayer_afterfightspells(d);
					reslevel = Mathf.Min(reslevel, ((reslevel * reslevel) / 100) + (reslevel / 2));
					int mincur_perlevel = Mathf.Max(0, (poisoneff * (100 - reslevel)) / 100);
					// Same reshaping of resistance and forced one-point decrease as on the monster
					// side: poison 10 at resistance 36 deals 6 and leaves 6.
					if (mincur_perlevel == poisoneff) { 	//but remember poison may be on mark 1 level, and curing by 1 will drop it to 0.
						mincur_perlevel = poisoneff-1;
					}
					fight_playerdata[d].poisonticker = 0 + mincur_perlevel;
					if (mincur_perlevel < 1) {
						f_scene.update_playerconditions(d);
						f_scene.update_playerdisplay(d);
					} else {
						bool wipedout = f_scene.take_damage_and_show_damagetext_and_vibrate(d, mincur_perlevel, "poison");
						if (wipedout) {
							string returnstring = players[d].playername + " dies from poison!";
							f_scene.show_message_short_retainer(returnstring);
							f_scene.process_playerdeath(d);
						}
					}
				}
				if (bleedeff > 0  &  fight_playerdata[d].status.Equals("alive")) {
					bool wipedout = f_scene.take_damage_and_show_damagetext_and_vibrate(d, bleedeff, "damage");
					if (wipedout) {
						string returnstring = players[d].playername + " bleeds to death!";
						f_scene.show_message_short_retainer(returnstring);
						f_scene.process_playerdeath(d);
					}
				}
				if (fight_playerdata[d].status.Equals("alive")  &  active_fightspells.Count > 0) {
					int finalfiredamage = 0;
					int finalmagicdamage = 0;
					int firedamage = 0;
					int magicdamage = 0;
					int resf = resfire_forplayer_afterfightspells(d);
					int resm = resmagic_forplayer_afterfightspells(d);
					int i;
					fightspellClass spell;
					for (i=0; i<active_fightspells.Count; i++) {
						spell = active_fightspells[i];
						// Here the singular "player" group needs targetID to equal d; "players"
						// and "all" hit every player.
						if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == d) {
							finalfiredamage += spell.ongoingfiredam_max;
							finalmagicdamage += spell.ongoingmagicdam_max;
							firedamage += spell.ongoingfiredam_min;
							magicdamage += spell.ongoingmagicdam_min;
						}
					}
					int damage_values = 0;
					int damagevalueprebod = 0;
					int leftmargin = 0;
					if (finalfiredamage > 0) {
						damage_values = Random.Range(firedamage, finalfiredamage + 1);
						leftmargin = Mathf.Max(0, (damage_values * (100 - resf) / 100));
						damagevalueprebod += leftmargin;
						if (fight_playerdata[d].coldeffect > 0) {
							int finalcold = Mathf.Max(0, fight_playerdata[d].coldeffect - Mathf.Max(0, leftmargin));
							fight_playerdata[d].coldeffect = 0 + finalcold;
							f_scene.update_playerdisplay(d);
							f_scene.update_playerconditions(d);
						}
						f_scene.show_fire_hit_to_player(d);
						gotsmallfireeffect = true;
					}
					if (finalmagicdamage > 0) {
						damage_values = Random.Range(magicdamage, finalmagicdamage + 1);
						leftmargin = Mathf.Max(0, (damage_values * (100 - resm) / 100));
						damagevalueprebod += leftmargin;
						f_scene.show_magic_hit_to_player(d);
						gotsmallmagiceffect = true;
					}
					if (damagevalueprebod > 0) {
						bool wipedout = f_scene.take_damage_and_show_damagetext_and_vibrate(d, damagevalueprebod, "damage");
						if (wipedout) {
							string returnstring = players[d].playername + " dies from ongoing damage!";
							f_scene.show_message_short_retainer(returnstring);
							f_scene.process_playerdeath(d);
						}
					}
				}
			}
			if (players[d].plhp > 0) {
				someplayeralive = true;
			}
		}
		if (gotsmallfireeffect) {
			f_scene.Music_mgr.play_spell_sound("fire");
		}
		return someplayeralive;
	}
	
	/// <summary>
	/// Turns each earned spellbook into a concrete (spell id, book level) pair. The rolled level is
	/// clamped to 1..9 and then moved down to the highest level below or at it that the party does
	/// not own; e.g. a roll of 5 with levels 5 and 4 owned gives 3. If every level from the roll
	/// down to 1 is owned, the original roll is kept. Each result is recorded with the party and
	/// added to f_scene.spellbooks_rolled.
	/// </summary>
	public void roll_and_give_all_spellbooks_found() {
		bool IF_AT_ALL_POSSIBLE = true;
		f_scene.spellbooks_rolled = new List<Int2>();
		int i;
		for (i=0; i<f_scene.spellbooks_earned.Count; i++) {
			int randombookle = Random.Range(f_scene.spellbooks_earned[i].min_spellbook_level, f_scene.spellbooks_earned[i].max_spellbook_level + 1);
			randombookle = Mathf.Min(randombookle, 9);
			randombookle = Mathf.Max(randombookle, 1);
			int levelbook = 0 + randombookle;
			int spellid = 0 + f_scene.spellbooks_earned[i].spellid;
			Int2 fightspell_i2 = new Int2(spellid, randombookle);
			while (party.is_spellbook_owned(spellid, levelbook) == IF_AT_ALL_POSSIBLE  &  levelbook > 0) {	//step down to a book level not owned yet.
				levelbook--;
			}
			if (levelbook > 0) {
				fightspell_i2.y = 0 + levelbook; // use new, better value!
			}
			party.record_new_spell_discovered(spellid);
			party.record_new_spellbook(fightspell_i2.x, fightspell_i2.y);
			Debug.Log("spellbook rolled for spell " + fightspell_i2.x + ", book #" + fightspell_i2.y);
			f_scene.spellbooks_rolled.Add(fightspell_i2);
		}
	}
	
	/// <summary>
	/// Counts living players on manual control. &amp;&amp; binds looser than |, so the test is
	/// alive AND (tactic "manual" OR auto not activated).
	/// </summary>
	public int count_playersnot_onauto() {
		int count = 0;
		int pl;
		for (pl=0; pl<6; pl++) {
			if (fight_playerdata[pl].status.Equals("alive")  &&  players[pl].plautomatic_main_tactic.Equals("manual") | ! players[pl].plautoactivated) {
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Applies a non-weapon hit from player actor_id to monster target_id and returns whether it
	/// killed the monster. The order matters: status effects are rolled first; slice and pierce
	/// damage are then reduced by armor, bleeding is based on those two, bludgeon is added, the
	/// undead bonus is applied, and then elemental, drain, magic and poison damage are added after
	/// resistance. The total is recorded for the player, dealt, and reported unless messages are
	/// suppressed.
	/// </summary>
	public bool nonweapon_damagetomonster_kill_advised(damageparametersClass dampar) {
		bool IS_UNDEAD = true;
		int playerID = 0 + dampar.actor_id;
		int monsterID = 0 + dampar.target_id;
		bool pos_poisoned = false;
		bool pos_frozen = false;
		string status_msg = string.Empty;
		string special_msg = string.Empty;
		int totaldamage = 0;
		int rawdamage = 0;
		float finalarmor = 0;
		int damagemodifier = 0;
		int reslevel = 0;
		int stunchance = 0 + dampar.stun_chance;
		int current_total_monspeed = calc_real_monsterspeed_after_fightspells(monsterID);
		monsteraction firstaction = all_monsters[monsterID].mc.actions[0];
		// The stun length is based on the time cost of the monster's first action at its current
		// speed: a cost of 100 at speed 125 gives 80.
		int timecost = firstaction.timecost_relevant_to_basespeed * 100 / Mathf.Max(1, current_total_monspeed);
		if (Random.Range(0, 100) < stunchance) {
			status_msg = "stunning";
			// A stun lasts timecost * player STR / monster STR and never shortens an existing
			// stun: 80 * 30 / 20 = 120 ticks.
			all_monsters[monsterID].stunticker = Mathf.Max(((timecost * players[playerID].plrealSTR) / all_monsters[monsterID].mc.str), all_monsters[monsterID].stunticker);
			all_monsters[monsterID].stuntype = "stunned";
		}
		int paralysechance = 0 + dampar.paralyse_chance;
		int paralysestrength = 0 + dampar.paralyse_strength;
		int resistance;
		int finalchance;
		int finalstrength;
		if (paralysestrength > 0) {
			resistance = respara_formonster_afterfightspells(monsterID);
			// Resistance cuts both chance and strength by percent, and strength loses the
			// resistance again as a flat amount: chance 50 and strength 60 at resistance 20 give
			// 40 percent and 48-20 = 28 ticks, added onto any current stun.
			finalchance = (paralysechance * (100 - resistance) / 100);
			finalstrength = (paralysestrength * (100 - resistance) / 100) - resistance;
			if (finalchance > 0  &  finalstrength > 0) {
				if (Random.Range(0, 100) < finalchance) {
					status_msg = "paralysing";
					all_monsters[monsterID].stunticker = Mathf.Max(all_monsters[monsterID].stunticker + finalstrength, all_monsters[monsterID].stunticker);
					all_monsters[monsterID].stuntype = "paralysed";
				}
			}
		}
		int finalphysmodifier = 0;
		int i;
		fightspellClass spell;
		// Damage percent bonuses come from spells on the attacking player's side, and only apply
		// to slice, pierce and bludgeon.
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == playerID) {
				finalphysmodifier += spell.physdamageimpact_percent;
			}
		}
		int absoluteboost = calc_ACboost_for_monster_from_fightspells(monsterID);
		int undead_boost = 0 + dampar.undead_boost + calc_undeadboost_for_player_from_fightspells(playerID);
		int damrange_max;
		int damrange_min;
		damrange_max = 0 + dampar.dam_slice_max;
		damrange_min = 0 + dampar.dam_slice_min;
		if (damrange_max > 0) {
			// Armor grows 15 percent per difficulty step above 4, compounding: difficulty 6 gives
			// 1.15*1.15 ≈ 1.32 times base.
			finalarmor = all_monsters[monsterID].mc.AC_slice + absoluteboost;
			if (difficulty > 4) {
				finalarmor = (finalarmor * 115 / 100);
				if (difficulty > 5) {
					finalarmor = (finalarmor * 115 / 100);
					if (difficulty > 6) {
						finalarmor = (finalarmor * 115 / 100);
						if (difficulty > 7) {
							finalarmor = (finalarmor * 115 / 100);
						}
					}
				}
			}
			rawdamage = Random.Range(damrange_min, damrange_max + 1);
			rawdamage = rawdamage * (100 + finalphysmodifier) / 100;
			damagemodifier += rawdamage;
			// Armor above 10000 on an undead is replaced by 200 - undead_boost when that boost
			// exceeds 100: a boost of 150 leaves armor 50, and 200 or more leaves 0.
			if (finalarmor > 10000  &  all_monsters[monsterID].mc.is_it_an_undead == IS_UNDEAD  & undead_boost > 100) {
				finalarmor = Mathf.Max(0, 200 - undead_boost);
			}
			
			// Armor subtracts a tenth of itself and then scales the rest by 0.95^(armor/10): raw
			// 30 against armor 40 gives (30-4)*0.95^4 ≈ 21.2, rounded down to 21.
			totaldamage += Mathf.Max(0, (int) ((rawdamage - (0.1f * finalarmor)) * (Mathf.Pow(0.95f, finalarmor / 10))));
		}
		damrange_max = 0 + dampar.dam_pierce_max;
		damrange_min = 0 + dampar.dam_pierce_min;
		if (damrange_max > 0) {
			finalarmor = all_monsters[monsterID].mc.AC_pierce + absoluteboost;
			if (difficulty > 4) {
				finalarmor = (finalarmor * 115 / 100);
				if (difficulty > 5) {
					finalarmor = (finalarmor * 115 / 100);
					if (difficulty > 6) {
						finalarmor = (finalarmor * 115 / 100);
						if (difficulty > 7) {
							finalarmor = (finalarmor * 115 / 100);
						}
					}
				}
			}
			rawdamage = Random.Range(damrange_min, damrange_max + 1);
			rawdamage = rawdamage * (100 + finalphysmodifier) / 100;
			damagemodifier += rawdamage;
			if (finalarmor > 10000  &  all_monsters[monsterID].mc.is_it_an_undead == IS_UNDEAD  & undead_boost > 100) {
				finalarmor = Mathf.Max(0, 200 - undead_boost);
			}
			totaldamage += Mathf.Max(0, (int) ((rawdamage - (0.1f * finalarmor)) * (Mathf.Pow(0.95f, finalarmor / 10))));
		}
		int cuteffectchance = 25;
		int givencutchance = 0 + dampar.cut_chance;
		// The bleed added is the physical damage so far (slice and pierce only, since bludgeon is
		// added later) divided by 25, at least 1: 60 damage adds 2 points. Only monsters whose
		// does_it_bleed is true can bleed.
		if (givencutchance > 0  &  all_monsters[monsterID].mc.does_it_bleed == IS_UNDEAD) {
			if (Random.Range(0,100) < givencutchance) {
				all_monsters[monsterID].bleedeffect = Mathf.Max(1, totaldamage / cuteffectchance) + all_monsters[monsterID].bleedeffect;
			}
		}
		damrange_max = 0 + dampar.dam_bludg_max;
		damrange_min = 0 + dampar.dam_bludg_min;
		if (damrange_max > 0) {
			finalarmor = all_monsters[monsterID].mc.AC_bludg + absoluteboost;
			if (difficulty > 4) {
				finalarmor = (finalarmor * 115 / 100);
				if (difficulty > 5) {
					finalarmor = (finalarmor * 115 / 100);
					if (difficulty > 6) {
						finalarmor = (finalarmor * 115 / 100);
						if (difficulty > 7) {
							finalarmor = (finalarmor * 115 / 100);
						}
					}
				}
			}
			rawdamage = Random.Range(damrange_min, damrange_max + 1);
			rawdamage = rawdamage * (100 + finalphysmodifier) / 100;
			damagemodifier += rawdamage;
			if (finalarmor > 10000  &  all_monsters[monsterID].mc.is_it_an_undead == IS_UNDEAD  & undead_boost > 100) {
				finalarmor = Mathf.Max(0, 200 - undead_boost);
			}
			totaldamage += Mathf.Max(0, (int) ((rawdamage - (0.1f * finalarmor)) * (Mathf.Pow(0.95f, finalarmor / 10))));
		}
		// For undead targets half of the undead boost multiplies the physical total, with a floor:
		// boost 60 becomes 30, so 40 damage becomes 52. If the raw physical sum was 200, the floor
		// is 30*200/100 = 60, which lifts the result to 60.
		undead_boost = undead_boost / 2;
		if (all_monsters[monsterID].mc.is_it_an_undead == IS_UNDEAD  &  undead_boost > 0) {
			totaldamage = (totaldamage * (100 + undead_boost) / 100);
			int absolutevalue = undead_boost * damagemodifier / 100;
			if (totaldamage < absolutevalue) {
				totaldamage = absolutevalue;
			}
		}
		damrange_max = 0 + dampar.dam_elec_max;
		damrange_min = 0 + dampar.dam_elec_min;
		if (damrange_max > 0) {
			rawdamage = Random.Range(damrange_min, damrange_max + 1);
			reslevel = reselec_formonster_afterfightspells(monsterID);
			totaldamage += Mathf.Max(0, (rawdamage * (100 - reslevel) / 100));
			if (dampar.particles_wanted_for_elemental_hit) {
				f_scene.visualiser.show_particles_elec_immediate(all_monsters[monsterID].posx, all_monsters[monsterID].posy);
			}
		}
		damrange_max = 0 + dampar.dam_fire_max;
		damrange_min = 0 + dampar.dam_fire_min;
		if (damrange_max > 0) {
			rawdamage = Random.Range(damrange_min, damrange_max + 1);
			reslevel = resfire_formonster_afterfightspells(monsterID);
			int firedealt = Mathf.Max(0, (rawdamage * (100 - reslevel) / 100));
			totaldamage += firedealt;
			if (all_monsters[monsterID].coldeffect > 0) {
				// Fire that gets through melts cold point for point, as in the ongoing damage.
				all_monsters[monsterID].coldeffect = Mathf.Max(0, all_monsters[monsterID].coldeffect - Mathf.Max(0, firedealt));
			}
			if (dampar.particles_wanted_for_elemental_hit) {
				f_scene.visualiser.show_particles_fire_immediate(all_monsters[monsterID].posx, all_monsters[monsterID].posy);
			}
		}
		damrange_max = 0 + dampar.dam_drain_max;
		damrange_min = 0 + dampar.dam_drain_min;
		if (damrange_max > 0) {
			rawdamage = Random.Range(damrange_min, damrange_max + 1);
			reslevel = resdrain_formonster_afterfightspells(monsterID);
			totaldamage += Mathf.Max(0, (rawdamage * (100 - reslevel) / 100));
		}
		damrange_max = 0 + dampar.dam_cold_max;
		damrange_min = 0 + dampar.dam_cold_min;
		int freezechance = 0 + dampar.cold_freeze;
		// A freeze chance alone triggers this block. With zero cold damage the roll is
		// Random.Range(0,1), which is 0, so only cold is added: a freeze of 20 at 25 percent
		// resistance adds 15 cold.
		if (damrange_max > 0  |  freezechance > 0) {
			rawdamage = Random.Range(damrange_min, damrange_max + 1);
			reslevel = rescold_formonster_afterfightspells(monsterID);
			totaldamage += Mathf.Max(0, (rawdamage * (100 - reslevel) / 100));
			freezechance = Mathf.Max(0, (freezechance * (100 - reslevel) / 100));
			if (freezechance > 0) {
				pos_frozen = true;
				all_monsters[monsterID].coldeffect = all_monsters[monsterID].coldeffect + freezechance;
			}
			if (dampar.particles_wanted_for_elemental_hit) {
				f_scene.visualiser.show_particles_cold_immediate(all_monsters[monsterID].posx, all_monsters[monsterID].posy);
			}
		}
		damrange_max = 0 + dampar.dam_magic_max;
		damrange_min = 0 + dampar.dam_magic_min;
		if (damrange_max > 0) {
			rawdamage = Random.Range(damrange_min, damrange_max + 1);
			reslevel = resmagic_formonster_afterfightspells(monsterID);
			totaldamage += Mathf.Max(0, (rawdamage * (100 - reslevel) / 100));
		}
		damrange_max = 0 + dampar.dam_poison_max;
		damrange_min = 0 + dampar.dam_poison_min;
		int given_net_poison_boost = calc_poisonboost_for_player(playerID);
		if (damrange_max + given_net_poison_boost > 0) {
			// The full rolled poison plus spell poison boosts goes onto the poison ticker, while
			// only the resisted share is dealt as damage now.
			rawdamage = Random.Range(damrange_min, damrange_max + 1) + given_net_poison_boost;
			pos_poisoned = true;
			all_monsters[monsterID].poisonticker = all_monsters[monsterID].poisonticker + rawdamage;
			reslevel = respoison_formonster_afterfightspells(monsterID);
			totaldamage += Mathf.Max(0, (rawdamage * (100 - reslevel) / 100));
			if (dampar.particles_wanted_for_elemental_hit) {
				f_scene.visualiser.show_particles_poison_immediate(all_monsters[monsterID].posx, all_monsters[monsterID].posy);
			}
		}
		int lifestealerrequire = 0 + totaldamage;
		players[playerID].record_damage_dealt(lifestealerrequire);
		record_spellskill_damagedealt(playerID, lifestealerrequire);
		
		// Naming the attacker before applying damage lets remove_monster credit this player with
		// the kill.
		all_monsters[monsterID].last_player_to_hurt_him = playerID;
		bool killit = monster_takes_damage_kill_advised(monsterID, lifestealerrequire);
		special_msg = players[playerID].playername + " " + dampar.verb_for_fightmessage + " " + all_monsters[monsterID].mc.sentencename + " for " + lifestealerrequire + " points of damage";
		f_scene.show_hpimpact(lifestealerrequire, "damage", all_monsters[monsterID].posx, all_monsters[monsterID].posy);
		if (!killit) {
			// A surviving monster may switch its preferred target to the attacker, with
			// mon_refocusonattacker percent chance.
			if (all_monsters[monsterID].mc.mon_refocusonattacker > Random.Range(0,100)) {
				all_monsters[monsterID].preferredtarget = 0 + playerID;
			}
			if (pos_frozen) {
				special_msg = special_msg + ", freezing " + all_monsters[monsterID].mc.thirdpersonname;
			}
			if (pos_poisoned) {
				special_msg = special_msg + ", poisoning " + all_monsters[monsterID].mc.thirdpersonname;
			}
			if (!status_msg.Equals(string.Empty)) {
				special_msg = special_msg + ", " + status_msg + " " + all_monsters[monsterID].mc.thirdpersonname;
			}
			special_msg += ".";
			if (!dampar.suppress_all_messages) {
				f_scene.show_message_short_retainer(special_msg);
			}
			return false;
		}
		special_msg = special_msg + ", killing " + all_monsters[monsterID].mc.thirdpersonname + "!";
		if (!dampar.suppress_all_messages) {
			f_scene.show_message_short_retainer(special_msg);
		}
		process_killbonus_if_any(playerID);
		return true;
	}
	
	/// <summary>
	/// Applies per-kill rewards for player pl. HP and SP go up by a percent of what is missing, at
	/// least 1 but never past max: 10 percent at 40 of 100 HP restores 6. A per-kill speed bonus
	/// stacks onto this player's existing "Speedboost" fight spell and resets its time left, or
	/// creates that spell when none exists.
	/// </summary>
	public void process_killbonus_if_any(int pl) {
		bool anything_effected = false;
		if (players[pl].plhpperkill > 0) {
			int mycurrhp = 0 + players[pl].plhp;
			int mymaxhp = 0 + players[pl].plhpmax;
			int howfarup = Mathf.Max(1, (mymaxhp - mycurrhp) * players[pl].plhpperkill / 100);
			if (mycurrhp + howfarup > mymaxhp) {
				howfarup = mymaxhp - mycurrhp;
			}
			mycurrhp += howfarup;
			// Only the amount is passed; f_scene applies the HP change, while SP below is written
			// straight into players[pl].plsp.
			f_scene.heal_playerhp_and_show_healtext(pl, howfarup);
			anything_effected = true;
		}
		if (players[pl].plspperkill > 0) {
			int mycurrsp = 0 + players[pl].plsp;
			int mymaxsp = 0 + players[pl].plspmax;
			int howfarup = Mathf.Max(1, (mymaxsp - mycurrsp) * players[pl].plspperkill / 100);
			if (mycurrsp + howfarup > mymaxsp) {
				howfarup = mymaxsp - mycurrsp;
			}
			players[pl].plsp += howfarup;
			anything_effected = true;
		}
		if (players[pl].plspeedperkill > 0) {
			int already_spotcount = -1;
			int i;
			for (i=0; i<active_fightspells.Count; i++) {
				if (active_fightspells[i].targetgroup == "player"  & active_fightspells[i].targetID == pl  && active_fightspells[i].displayname.Equals("Speedboost")) {
					already_spotcount = i;
					active_fightspells[i].speedimpact_absolute = active_fightspells[i].speedimpact_absolute + players[pl].plspeedperkill;
					active_fightspells[i].timeleft = 999999;
				}
			}
			if (already_spotcount == -1) {
				fightspellClass spell = new fightspellClass("player", pl, "Speedboost", 999999, pl);
				spell.speedimpact_absolute = 0 + players[pl].plspeedperkill;
				active_fightspells.Add(spell);
			}
		}
		if (anything_effected) {
			f_scene.update_playerdisplay(pl);
			f_scene.update_playerconditions(pl);
		}
	}
	
	/// <summary>
	/// Regenerates living players' HP and SP through fixed-point accumulators and returns the ids
	/// of all living players, whether or not they regained anything. The divisor grows with
	/// difficulty: difficulty 3 gives (1550+450)/2 = 1000, and difficulty 7 gives (1550+1050+300)/2
	/// = 1450.
	/// </summary>
	public List<int> regenerate_hpsp_for_players(int fightspeedstep, bool map_allows_for_sp_regen) {
		bool YESITALLOWS = true;
		List<int> alivetargets = new List<int>();
		int diffcorrect = difficulty * 150;
		if (difficulty > 5) {
			diffcorrect += (difficulty - 5) * 150;
		}
		int newdiv = (1550 + diffcorrect) / 2;
		int j;
		for (j=0; j<6; j++) {
			if (fight_playerdata[j].status.Equals("alive")) {
				if (players[j].plhp < players[j].plhpmax) {
					// The HP expression is float because of the regeneration factor. Every 50000
					// accumulated adds 1 HP and the remainder is kept, so fractions carry across
					// calls: step 2, regen 500, hpmax 200 and divisor 1000 add 200 per call, or 1
					// HP every 250 calls.
					players[j].plhpsmallcount = players[j].plhpsmallcount + (int) (f_scene.alternative_HPregeneration_factor_players * fightspeedstep * players[j].plhpregen / newdiv * players[j].plhpmax);
					if (players[j].plhpsmallcount > 50000) {
						int downhill = players[j].plhpsmallcount / 50000;
						players[j].plhpsmallcount = players[j].plhpsmallcount - (downhill * 50000);
						players[j].plhp = Mathf.Min(players[j].plhpmax, players[j].plhp + downhill);
					}
				}
				if (players[j].plsp  <  players[j].plspmax  &  map_allows_for_sp_regen == YESITALLOWS) {
					// All-integer and evaluated left to right, so step*regen is divided by the
					// divisor before multiplying by spmax: step 5, regen 400 and divisor 1000 give
					// 2*spmax. Every 25000 accumulated adds 1 SP.
					players[j].plspsmallcount = players[j].plspsmallcount + (fightspeedstep * players[j].plspregen / newdiv * players[j].plspmax);
					if (players[j].plspsmallcount > 25000) {
						int downhill = players[j].plspsmallcount / 25000;
						players[j].plspsmallcount = players[j].plspsmallcount - (downhill * 25000);
						players[j].plsp = Mathf.Min(players[j].plspmax, players[j].plsp + downhill);
					}
				}
				alivetargets.Add(j);
			}
		}
		return alivetargets;
	}
	
	/// <summary>
	/// Regenerates active monsters with accumulators like the players', using 20000 per HP and
	/// 10000 per SP. The returned ids are only monsters whose HP actually went up this call.
	/// </summary>
	public List<int> regenerate_hpsp_for_monsters(int fightspeedstep) {
		List<int> targets = new List<int>();
		int i;
		int monid;
		for (i=active_monsters_and_their_ID.Count-1; i>-1; i--) {
			monid = 0 + active_monsters_and_their_ID[i];
			if (all_monsters[monid].hp < all_monsters[monid].hpmax) {
				// The integer part step*hpregen*hpmax/4000 is truncated before the float factor is
				// applied.
				int hpbonus = (int) (f_scene.alternative_HPregeneration_factor_monsters * (fightspeedstep * all_monsters[monid].hpregen * all_monsters[monid].hpmax / 4000));
				all_monsters[monid].hpsmallcount = all_monsters[monid].hpsmallcount + hpbonus;
				if (all_monsters[monid].hpsmallcount > 20000) {
					int downhill = all_monsters[monid].hpsmallcount / 20000;
					all_monsters[monid].hpsmallcount = all_monsters[monid].hpsmallcount - (downhill * 20000);
					all_monsters[monid].hp = Mathf.Min(all_monsters[monid].hpmax, all_monsters[monid].hp + downhill);
					targets.Add(monid);
				}
			}
			if (all_monsters[monid].sp < all_monsters[monid].spmax) {
				all_monsters[monid].spsmallcount = all_monsters[monid].spsmallcount + (fightspeedstep * all_monsters[monid].spregen * all_monsters[monid].spmax / 2000);
				if (all_monsters[monid].spsmallcount > 10000) {
					int downhill = all_monsters[monid].spsmallcount / 10000;
					all_monsters[monid].spsmallcount = all_monsters[monid].spsmallcount - (downhill * 10000);
					all_monsters[monid].sp = Mathf.Min(all_monsters[monid].spmax, all_monsters[monid].sp + downhill);
				}
			}
		}
		return targets;
	}
	
	/// <summary>
	/// Returns six strings, one per player, set to "+" for each player with at least one skill or
	/// spell raise in this fight.
	/// </summary>
	public List<string> provide_spellskillgainPlusTexts() {
		List<string> send_back = create_list("", "", "", "", "", "");
		
		int i;
		for (i=0; i<skillraises_earned.Count; i++) {
			 send_back[skillraises_earned[i].pl] = "+";
		}
		int n;
		for (n=0; n<spellraises_earned.Count; n++) {
			 send_back[spellraises_earned[n].pl] = "+";
		}
		return send_back;
	}
	
	public string[] provide_spellskillgaintexts() {
		string leftcolumn = string.Empty;
		string rightcolumn = string.Empty;
		int linecount = 0;
		bool to_left = true;
		int i;
		for (i=0; i<skillraises_earned.Count; i++) {
			linecount++;
			string line = skill_ref.skills_data[skillraises_earned[i].ability_id].displayname_nobreak + "+1 (" + players[skillraises_earned[i].pl].playername + ")";
			if (to_left) {
				if (linecount > 2) {
					leftcolumn += "\n";
				}
				leftcolumn += line;
			} else {
				if (linecount > 2) {
					rightcolumn += "\n";
				}
				rightcolumn += line;
			}
			to_left = !to_left;
		}
		int n;
		for (n=0; n<spellraises_earned.Count; n++) {
			linecount++;
			string line = spell_ref.spells_data[spellraises_earned[n].ability_id].displayname_nobreak + "+1 (" + players[spellraises_earned[n].pl].playername + ")";
			if (to_left) {
				if (linecount > 2) {
					leftcolumn += "\n";
				}
				leftcolumn += line;
			} else {
				if (linecount > 2) {
					rightcolumn += "\n";
				}
				rightcolumn += line;
			}
			to_left = !to_left;
		}
		while (linecount < 8) {	//pad both columns to the same number of lines
			linecount++;
			if (to_left) {
				if (linecount > 2) {
					leftcolumn += "\n";
				}
			} else if (linecount > 2) {
				rightcolumn += "\n";
			}
			to_left = !to_left;
		}
		string[] columns = new string[2];
		columns[0] = leftcolumn;
		columns[1] = rightcolumn;
		return columns;
	}
	
	/// <summary>
	/// Counts a use of skill 32 for player pl. A possible raise is blocked with a chance that grows
	/// with raises already won for that skill in this fight: at difficulty 3 one earlier raise
	/// gives 1*(15+15) = 30, so Random.Range(0,100) &gt; 29 passes 70 percent of the time; two give
	/// 60 and pass 40 percent.
	/// </summary>
	public void record_monsterlore_gain(int pl) {
		// This call reads difficulty from SaveLoadScript on DM, while the raise-block chance below
		// uses this class's difficulty field.
		bool raise_possible = players[pl].record_skilluse(32, skill_ref.skills_data[32].skillrepeatstoadvance, DM.GetComponent<SaveLoadScript>().difficulty, skill_ref.skills_data[32].maxlevel_by_playerclass[players[pl].plclass]);
		if (raise_possible) {
			int earlier_raises = is_there_already_a_skillraise(pl, 32);
			int blockchance = earlier_raises * (15 + difficulty * 5);
			if (Random.Range(0,100) > blockchance - 1) {
				skillraises_earned.Add(new ability_raises(pl, 32));
				players[pl].increase_skilllevel(32, 1);
			}
		}
	}
	
	/// <summary>
	/// Counts a use of the weapon skill for pl's current weapon. No weapon (id -1) uses skill 1;
	/// otherwise the skill is found by matching the weapon's item class against
	/// skill_ref.quick_skillnamelookup.
	/// </summary>
	public void record_weaponuse_and_potential_skillgain(int pl) {
		int weaponid = 0 + players[pl].platwillaction_weaponid;
		if (weaponid == -1) {
			record_skilluse_and_record_potential_gain(pl, 1);
		} else {
			string weaponclass = item_ref.itemtypes[weaponid].itemclass;
			int skillid = skill_ref.quick_skillnamelookup.IndexOf(weaponclass);
			record_skilluse_and_record_potential_gain(pl, skillid);
		}
	}
	
	public int is_there_already_a_skillraise(int pl, int skillid) {
		int count = 0;
		foreach(ability_raises raise in skillraises_earned) {
			if (raise.pl == pl  &  raise.ability_id == skillid) {
				count++;
			}
		}
		return count;
	}
	
	private int is_there_already_a_spellraise(int pl, int spellid) {
		int count = 0;
		foreach(ability_raises raise in spellraises_earned) {
			if (raise.pl == pl  &  raise.ability_id == spellid) {
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Counts a skill use and maybe raises it by one, using the same block chance as
	/// record_monsterlore_gain. It also tells the party about the new level and always logs the use
	/// in the activity log.
	/// </summary>
	public void record_skilluse_and_record_potential_gain(int pl, int skillid) {
		bool raise_possible = players[pl].record_skilluse(skillid, skill_ref.skills_data[skillid].skillrepeatstoadvance, difficulty, skill_ref.skills_data[skillid].maxlevel_by_playerclass[players[pl].plclass]);
		if (raise_possible) {
			int earlier_raises = is_there_already_a_skillraise(pl, skillid);
			int blockchance = earlier_raises * (15 + difficulty * 5);
			if (Random.Range(0,100) > blockchance - 1) {
				skillraises_earned.Add(new ability_raises(pl, skillid));
				players[pl].increase_skilllevel(skillid, 1);
				party.check_whether_skillquickaction_needs_new_level(pl, skillid);
			}
		}
		record_plactivity_skillused(pl);
	}
	
	/// <summary>
	/// Spell counterpart of record_skilluse_and_record_potential_gain, using per-spell repeat
	/// counts, caps by player class and raise_spelllevel_safely_by.
	/// </summary>
	public void record_spelluse_and_record_potential_gain(int pl, int spellid) {
		bool raise_possible = players[pl].record_spelluse(spellid, spell_ref.spells_data[spellid].spellrepeatstoadvance, difficulty, spell_ref.spells_data[spellid].maxlevel_by_playerclass[players[pl].plclass]);
		if (raise_possible) {
			int earlier_raises = is_there_already_a_spellraise(pl, spellid);
			int blockchance = earlier_raises * (15 + difficulty * 5);
			if (Random.Range(0,100) > blockchance - 1) {
				spellraises_earned.Add(new ability_raises(pl, spellid));
				players[pl].raise_spelllevel_safely_by(spellid, 1);
				party.check_whether_spellquickaction_needs_new_level(pl, spellid);
			}
		}
		record_plactivity_spellcast(pl);
	}
	
	/// <summary>
	/// Makes up to 100 random tries within a square of half-width rangemax around the start, and
	/// accepts the first walkable tile whose Manhattan distance is between rangemin and rangemax
	/// and whose nearest living player is at least mindist_achieved away. Returns (0,0), which lies
	/// outside the 1-based arena, when no try succeeds.
	/// </summary>
	public SpriteTile.Int2 where_to_retreat(int startx, int starty, int rangemin, int rangemax, int mindist_achieved) {
		bool YESITALLOWS = true;
		Int2 targ = new Int2(0,0);
		bool success = false;
		int i = 0;
		while (!success  & i < 100) {
			i++;
			int x = Random.Range(-rangemax, rangemax+1) + startx;
			int y = Random.Range(-rangemax, rangemax+1) + starty;
			if (fight_movement_possible(x, y) == YESITALLOWS  &  Mathf.Abs(x - startx) + Mathf.Abs(y - starty) > rangemin - 1) {
				if (Mathf.Abs(x - startx) + Mathf.Abs(y - starty) < rangemax + 1) {
					if (shortest_distance_to_any_player(x, y) > mindist_achieved - 1) {
						targ = new Int2(x, y);
						success = true;
					}
				}
			}
		}
		return targ;
	}
	
	/// <summary>
	/// Samples jump targets and keeps the one nearest to any player, with ties going to the shorter
	/// jump. Sampling runs up to 150 tries while nothing is found, but once something is found it
	/// stops as soon as 20 tries have been used. About 20 percent of tries replace the random tile
	/// with a random spot next to the players, if that spot is within the jump range. Returns (0,0)
	/// when nothing fits.
	/// </summary>
	public SpriteTile.Int2 where_to_jump(int startx, int starty, int rangemin, int rangemax) {
		bool YESITALLOWS = true;
		Int2 targ = new Int2(0, 0);
		bool success = false;
		int i = 0;
		int leastjumpdist = 100;
		int leastengdist = 100;
		while ((!success  & i < 150) | (success  & i < 20)) {
			i++;
			int x = Random.Range(-rangemax, rangemax+1) + startx;
			int y = Random.Range(-rangemax, rangemax+1) + starty;
			int sorodist = Mathf.Abs(x - startx) + Mathf.Abs(y - starty);
			if (Random.Range(0,100) < 20) {
				Int2 twick = any_spot_close_to_players(f_scene.distance_coords);
				int twickdist = Mathf.Abs(twick.x - startx) + Mathf.Abs(twick.y - starty);
				if (twickdist > rangemin - 1  &  twickdist < rangemax + 1) {
					x = twick.x;
					y = twick.y;
					sorodist = Mathf.Abs(x - startx) + Mathf.Abs(y - starty);
				}
			}
			if (fight_movement_possible(x, y) == YESITALLOWS) {
				if (sorodist > rangemin - 1) {
					if (sorodist < rangemax + 1) {
						int myengagedistance = shortest_distance_to_any_player(x, y);
						if(myengagedistance < leastengdist  | (myengagedistance == leastengdist  & leastjumpdist > sorodist)) {
							targ = new Int2(x, y);
							success = true;
							leastjumpdist = 0 + sorodist;
							leastengdist = 0 + myengagedistance;
						}
					}
				}
			}
		}
		return targ;
	}
	
	/// <summary>
	/// Scores each walkable neighbour of the start and returns a random one among the best scored,
	/// or (0,0) if none is walkable. Score 4 closes the gap on the axis where the gap is largest, 3
	/// closes the other axis, and 1 or 0 moves away (0 when already lined up on the other axis).
	/// For start (5,5) and target (8,6): right scores 4, up 3, left 1 and down 1, so the result is
	/// (6,5).
	/// </summary>
	public Int2 how_to_approach(int startx, int starty, int targetx, int targety, bool am_I_player) {
		bool PLAYER = true;
		if (f_scene.deebug_movedecisions) {
			Debug.Log("pointing from " + startx + "," + starty + " to " + targetx + "," + targety);
		}
		Int2 best_choice = new Int2(0,0);
		int diffx = targetx - startx;
		int diffy = targety - starty;
		int probex = 0;
		int probey = 0;
		int myowncalc = -1;
		List<Int2> options = new List<Int2>();
		List<int> optionscore = new List<int>();
		
		probex = startx - 1;
		probey = starty;
		if (fight_movement_possible(probex, probey)) {
			if (Mathf.Abs(diffx) > Mathf.Abs(targetx - probex)) {
				myowncalc = 3;
				if (Mathf.Abs(diffx) > Mathf.Abs(diffy)) {
					myowncalc = 4;
				}
			} else if (Mathf.Abs(diffx) < Mathf.Abs(targetx - probex)) {
				if (Mathf.Abs(diffy) == 0) {
					myowncalc = 0;
				} else {
					myowncalc = 1;
				}
			} else {
				myowncalc = 2;
				if (Mathf.Abs(diffy) == 2  &  Mathf.Abs(diffx) == 0) {
					myowncalc = 1;
				}
			}
			options.Add(new Int2(probex, probey));
			optionscore.Add(myowncalc);
			if (f_scene.deebug_movedecisions) {
				Debug.Log("LEFT is considered a " + myowncalc);
			}
		}
		probex = startx + 1;
		probey = starty;
		if (fight_movement_possible(probex, probey)) {
			if (Mathf.Abs(diffx) > Mathf.Abs(targetx - probex)) {
				myowncalc = 3;
				if (Mathf.Abs(diffx) > Mathf.Abs(diffy)) {
					myowncalc = 4;
				}
			} else if (Mathf.Abs(diffx) < Mathf.Abs(targetx - probex)) {
				if (Mathf.Abs(diffy) == 0) {
					myowncalc = 0;
				} else {
					myowncalc = 1;
				}
			} else {
				myowncalc = 2;
				if (Mathf.Abs(diffy) == 2  &  Mathf.Abs(diffx) == 0) {
					myowncalc = 1;
				}
			}
			options.Add(new Int2(probex, probey));
			optionscore.Add(myowncalc);
			if (f_scene.deebug_movedecisions) {
				Debug.Log("RIGHT is considered a " + myowncalc);
			}
		}
		probex = startx;
		probey = starty + 1;
		if (fight_movement_possible(probex, probey)) {
			if (Mathf.Abs(diffy) > Mathf.Abs(targety - probey)) {
				myowncalc = 3;
				if (Mathf.Abs(diffx) < Mathf.Abs(diffy)) {
					myowncalc = 4;
				}
			} else if (Mathf.Abs(diffy) < Mathf.Abs(targety - probey)) {
				if (Mathf.Abs(diffx) == 0) {
					myowncalc = 0;
				} else {
					myowncalc = 1;
				}
			} else {
				myowncalc = 2;
				if (Mathf.Abs(diffx) == 2  &  Mathf.Abs(diffy) == 0) {
					myowncalc = 1;
				}
			}
			options.Add(new Int2(probex, probey));
			optionscore.Add(myowncalc);
			if (f_scene.deebug_movedecisions) {
				Debug.Log("UP is considered a " + myowncalc);
			}
		}
		probex = startx;
		probey = starty - 1;
		if (fight_movement_possible(probex, probey)) {
			if (Mathf.Abs(diffy) > Mathf.Abs(targety - probey)) {
				myowncalc = 3;
				if (Mathf.Abs(diffx) < Mathf.Abs(diffy)) {
					myowncalc = 4;
				}
			} else if (Mathf.Abs(diffy) < Mathf.Abs(targety - probey)) {
				if (Mathf.Abs(diffx) == 0) {
					myowncalc = 0;
				} else {
					myowncalc = 1;
				}
			} else {
				myowncalc = 2;
				if (Mathf.Abs(diffx) == 2  &  Mathf.Abs(diffy) == 0) {
					myowncalc = 1;
				}
			}
			options.Add(new Int2(probex, probey));
			optionscore.Add(myowncalc);
			if (f_scene.deebug_movedecisions) {
				Debug.Log("DOWN is considered a " + myowncalc);
			}
		}
		
		// Players only: extra moves scored 5, which beat every plain step, are added for fixed
		// patterns where allies stand on the tiles between mover and target, so a player can step
		// aside to open an attack angle.
		if (Mathf.Abs(diffx) == 1  &  Mathf.Abs(diffy) == 1  &  am_I_player == PLAYER) {
			int opx = 0 + diffx;
			int opy = 0 + diffy;
			if (is_player_here(targetx - opx, targety)  &  is_player_here(targetx, targety - opy)) {
				if (is_monster_here(targetx - 2 * opx, targety) & fight_movement_possible(targetx - 2 * opx, targety - opy)) {
					options.Add(new Int2(startx - opx, starty));
					optionscore.Add(5);
				} else if (is_monster_here(targetx, targety - 2 * opy) & fight_movement_possible(targetx - opx, targety - 2 * opy)) {
					options.Add(new Int2(startx, starty - opy));
					optionscore.Add(5);
				} else if (is_player_here(targetx - 2 * opx, targety) & fight_movement_possible(targetx - opx, targety - 2 * opy)) {
					options.Add(new Int2(startx, starty - opy));
					optionscore.Add(5);
				} else if (is_player_here(targetx, targety - 2 * opy) & fight_movement_possible(targetx - 2 * opx, targety - opy)) {
					options.Add(new Int2(startx - opx, starty));
					optionscore.Add(5);
				}
			}
		}
		if (am_I_player == PLAYER) {
			// Covers targets a knight's move away (2 and 1), then targets two tiles away in a
			// straight line with an ally on the tile between.
			if (Mathf.Abs(diffx) == 2  &  Mathf.Abs(diffy) == 1  | Mathf.Abs(diffx) == 1  &  Mathf.Abs(diffy) == 2) {
				if (Mathf.Abs(diffx) > Mathf.Abs(diffy)) {
					if (fight_movement_possible(startx+(diffx / 2), starty) & is_player_here(startx+diffx, starty) & is_player_here(startx+(diffx / 2), starty+diffy)) {
						if ( ! is_player_here(startx, starty+diffy)) {
							options.Add(new Int2(startx, starty+diffy));
							optionscore.Add(5);
						} else if (is_player_here(startx+(diffx / 2), starty-diffy)) {
							options.Add(new Int2(startx, starty-diffy));
							optionscore.Add(5);
						}
					}
				} else if (fight_movement_possible(startx, starty+(diffy / 2)) & is_player_here(startx, starty+diffy) & is_player_here(startx+diffx, starty+(diffy / 2))) {
					if ( ! is_player_here(startx+diffx, starty)) {
						options.Add(new Int2(startx+diffx, starty));
						optionscore.Add(5);
					} else if (is_player_here(startx-diffx, starty+(diffy / 2))) {
						options.Add(new Int2(startx-diffx, starty));
						optionscore.Add(5);
					}
				}
			} else if (Mathf.Abs(diffx) == 2  &  Mathf.Abs(diffy) == 0  | Mathf.Abs(diffx) == 0  &  Mathf.Abs(diffy) == 2) {
				if (Mathf.Abs(diffx) > Mathf.Abs(diffy)) {
					if (is_player_here(startx+(diffx / 2), starty)) {
						if ( ! is_player_here(startx, starty-1)  &  fight_movement_possible(startx+(diffx / 2), starty-1) & is_player_here(startx+diffx, starty-1) &  fight_movement_possible(startx, starty+1)  & ! is_monster_here(startx, starty-2)) {
							options.Add(new Int2(startx, starty+1));
							optionscore.Add(5);
						}
						if ( ! is_player_here(startx, starty+1)  &  fight_movement_possible(startx+(diffx / 2), starty+1) & is_player_here(startx+diffx, starty+1) &  fight_movement_possible(startx, starty-1)  & ! is_monster_here(startx, starty+2)) {
							options.Add(new Int2(startx, starty-1));
							optionscore.Add(5);
						}
					}
				} else if (is_player_here(startx, starty+(diffy / 2))) {
					if ( ! is_player_here(startx-1, starty)  &  fight_movement_possible(startx-1, starty+(diffy / 2)) & is_player_here(startx-1, starty+diffy) &  fight_movement_possible(startx+1, starty)  & ! is_monster_here(startx-2, starty)) {
						options.Add(new Int2(startx+1, starty));
						optionscore.Add(5);
					}
					if ( ! is_player_here(startx+1, starty)  &  fight_movement_possible(startx+1, starty+(diffy / 2)) & is_player_here(startx+1, starty+diffy) &  fight_movement_possible(startx-1, starty)  & ! is_monster_here(startx+2, starty)) {
						options.Add(new Int2(startx-1, starty));
						optionscore.Add(5);
					}
				}
			}
		}
		
		
		if (options.Count > 0) {
			int max_rating = -1;
			if (optionscore.Contains(5)) {
				max_rating = 5;
			} else if (optionscore.Contains(4)) {
				max_rating = 4;
			} else if (optionscore.Contains(3)) {
				max_rating = 3;
			} else if (optionscore.Contains(2)) {
				max_rating = 2;
			} else if (optionscore.Contains(1)) {
				max_rating = 1;
			} else if (optionscore.Contains(0)) {
				max_rating = 0;
			}
			if (f_scene.deebug_movedecisions) {
				Debug.Log("max rating is " + max_rating);
			}
			int listplace = -1;
			// Draws random indices until one holds the top score; the top score comes from the
			// list, so the loop ends.
			while (listplace < 0) {
				int r = Random.Range(0, optionscore.Count);
				if (optionscore[r] == max_rating) {
					listplace = r;
				}
			}
			if (f_scene.deebug_movedecisions) {
				Debug.Log("rating I chose is  " + optionscore[listplace]  + " with movement " + (startx - options[listplace].x) + "," + (starty - options[listplace].y));
			}
			best_choice = options[listplace];
		}
		return best_choice;
	}
	
	/// <summary>
	/// Rolls one weapon attack by player pl on monster monID. Stun, bleeding, cold and poison are
	/// applied to the monster right away, while the damage total and the lifesteal amount are
	/// returned for the caller to apply. It follows the same order as
	/// nonweapon_damagetomonster_kill_advised, but adds crits and weapon-action bonuses, uses the
	/// whole undead boost, and plays elemental sounds. Skills 26 and 27 add a STR-based stun roll
	/// and bludgeon damage.
	/// </summary>
	public FightSceneManagement.outcome_playerattack_on_monster calc_weapondamagetomon(int pl, int monID, string targettingtype, int targettingnumber, int targettinglevel) {
		bool UNDEAD = true;
		FightSceneManagement.outcome_playerattack_on_monster result = new FightSceneManagement.outcome_playerattack_on_monster();
		bool commonmeleeshot = false;
		bool blockoutshot = false;
		if (targettingtype.Equals("skill")) {
			if (targettingnumber == 26) {
				commonmeleeshot = true;
			}
			if (targettingnumber == 27) {
				blockoutshot = true;
			}
		}
		int totaldamage = 0;
		int rawdamage = 0;
		int stdamage = 0;
		int finalarmor = 0;
		int damagemodifier = 0;
		int reslevel = 0;
		string weaponclass = players[pl].platwillaction_name;
		int weaponid = waction_ref.index_of_weaponaction(weaponclass);
		int impactdam = 0 + waction_ref.weaponactions_data[weaponid].dam_plus;
		int impactcrit = 0 + waction_ref.weaponactions_data[weaponid].crit_plus;
		int impactstun = 0 + waction_ref.weaponactions_data[weaponid].stun_plus;
		int impactbleed = 0 + waction_ref.weaponactions_data[weaponid].bleed_plus;
		int finalstun = players[pl].plchancestun + impactstun;
		// and do things based on the weapon used and monster/player defense etc.
		int current_total_monspeed = calc_real_monsterspeed_after_fightspells(monID);
		monsteraction firstaction = all_monsters[monID].mc.actions[0];
		int timecost = firstaction.timecost_relevant_to_basespeed * 100 / Mathf.Max(1, current_total_monspeed);
		if (Random.Range(0, 100) < finalstun) {
			result.stunhit = "stunning";
			all_monsters[monID].stunticker = Mathf.Max(((timecost * players[pl].plrealSTR) / all_monsters[monID].mc.str), all_monsters[monID].stunticker);
			all_monsters[monID].stuntype = "stunned";
		}
		if (commonmeleeshot  |  blockoutshot) {
			// Extra stun chance for skills 26 and 27: 8 + 3*level, plus 5 + 2*level more for skill
			// 26, times player STR over monster STR. Skill 26 at level 2 gives 23, and with STR 30
			// against 20 that becomes 34 percent.
			int newmod = 8 + (targettinglevel * 3);
			if (commonmeleeshot) {
				newmod = newmod + 5 + (targettinglevel * 2);
			}
			finalstun = newmod * players[pl].plrealSTR / Mathf.Max(1, all_monsters[monID].mc.str);
			if (Random.Range(0, 100) < finalstun) {
				result.stunhit = "stunning";
				all_monsters[monID].stunticker = Mathf.Max(((timecost * players[pl].plrealSTR) / all_monsters[monID].mc.str), all_monsters[monID].stunticker);
				all_monsters[monID].stuntype = "stunned";
			}
		}
		int critbonus = calc_critboost_for_player_from_fightspells(pl) + impactcrit;
		int critreduc = rescrit_formonster_afterfightspells(monID);
		// A crit needs the crit chance to beat one roll and a second roll to beat the monster's
		// crit resistance.
		if (Random.Range(0, 100) < critbonus  &&  Random.Range(0, 100) > critreduc) {
			result.crithit = true;
		}
		int finalphysmodifier = 0;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl) {
				finalphysmodifier += spell.physdamageimpact_percent;
			}
		}
		int absoluteboost = calc_ACboost_for_monster_from_fightspells(monID);
		int undead_boost = calc_undeadboost_for_player_from_fightspells(pl);
		
		int damrange_max;
		int damrange_min;
		damrange_max = 0 + players[pl].pldam_slice_max;
		damrange_min = 0 + players[pl].pldam_slice_min;
		if (damrange_max > 0) {
			finalarmor = all_monsters[monID].mc.AC_slice + absoluteboost;
			if (difficulty > 4) {
				finalarmor = (finalarmor * 115 / 100);
				if (difficulty > 5) {
					finalarmor = (finalarmor * 115 / 100);
					if (difficulty > 6) {
						finalarmor = (finalarmor * 115 / 100);
						if (difficulty > 7) {
							finalarmor = (finalarmor * 115 / 100);
						}
					}
				}
			}
			if (result.crithit) {
				// A crit ignores the rolled range and deals the maximum times 1.0 to 2.9
				// (Random.Range(0,20)+10, over 10), and halves armor. Armor is an int here, so
				// armor/10 in the formula below is truncated: armor 45 uses 0.95^4.
				rawdamage = damrange_max * (Random.Range(0,20) + 10) / 10;
				finalarmor = finalarmor / 2;
			} else {
				rawdamage = Random.Range(damrange_min, damrange_max + 1);
			}
			rawdamage = rawdamage * (100 + finalphysmodifier) / 100;
			// The weapon action's dam_plus percent stacks after the fight-spell percent: 20 raw
			// with +10 and +20 becomes 22 and then 26.
			rawdamage = rawdamage * (100 + impactdam) / 100;
			damagemodifier += rawdamage;
			if (finalarmor > 10000  &  all_monsters[monID].mc.is_it_an_undead == UNDEAD) {
				int undeadtotal = players[pl].plrealundead_boost + undead_boost;
				if (undeadtotal > 100) {
					finalarmor = Mathf.Max(0, 200 - undeadtotal);
				}
			}
			stdamage = Mathf.Max(0, (int) ((rawdamage - (0.1f * finalarmor)) * (Mathf.Pow(0.95f, finalarmor / 10))));
			totaldamage += stdamage;
		}
		damrange_max = 0 + players[pl].pldam_pierce_max;
		damrange_min = 0 + players[pl].pldam_pierce_min;
		if (damrange_max > 0) {
			finalarmor = all_monsters[monID].mc.AC_pierce + absoluteboost;
			if (difficulty > 4) {
				finalarmor = (finalarmor * 115 / 100);
				if (difficulty > 5) {
					finalarmor = (finalarmor * 115 / 100);
					if (difficulty > 6) {
						finalarmor = (finalarmor * 115 / 100);
						if (difficulty > 7) {
							finalarmor = (finalarmor * 115 / 100);
						}
					}
				}
			}
			if (result.crithit) {
				rawdamage = damrange_max * (Random.Range(0,20) + 10) / 10;
				finalarmor = finalarmor / 2;
			} else {
				rawdamage = Random.Range(damrange_min, damrange_max + 1);
			}
			rawdamage = rawdamage * (100 + finalphysmodifier) / 100;
			rawdamage = rawdamage * (100 + impactdam) / 100;
			damagemodifier += rawdamage;
			if (finalarmor > 10000  &  all_monsters[monID].mc.is_it_an_undead == UNDEAD) {
				int undeadtotal = players[pl].plrealundead_boost + undead_boost;
				if (undeadtotal > 100) {
					finalarmor = Mathf.Max(0, 200 - undeadtotal);
				}
			}
			stdamage = Mathf.Max(0, (int) ((rawdamage - (0.1f * finalarmor)) * (Mathf.Pow(0.95f, finalarmor / 10))));
			totaldamage += stdamage;
		}
		int cuteffectchance = 25;
		int givencutchance = players[pl].plchancecut + impactbleed;
		if (givencutchance > 0  &  all_monsters[monID].mc.does_it_bleed == UNDEAD) {
			if (Random.Range(0,100) < givencutchance) {
				result.bleedhit = true;
				all_monsters[monID].bleedeffect = Mathf.Max(1, totaldamage / cuteffectchance) + all_monsters[monID].bleedeffect;
			}
		}
		damrange_max = 0 + players[pl].pldam_bludg_max;
		damrange_min = 0 + players[pl].pldam_bludg_min;
		// Skills 26 and 27 force this block even without bludgeon damage, adding STR-based damage:
		// skill 26 at level 2 adds 2*STR, and skill 27 at level 2 adds 1*STR.
		if (damrange_max > 0  |  (blockoutshot  |  commonmeleeshot)) {
			finalarmor = all_monsters[monID].mc.AC_bludg + absoluteboost;
			if (difficulty > 4) {
				finalarmor = (finalarmor * 115 / 100);
				if (difficulty > 5) {
					finalarmor = (finalarmor * 115 / 100);
					if (difficulty > 6) {
						finalarmor = (finalarmor * 115 / 100);
						if (difficulty > 7) {
							finalarmor = (finalarmor * 115 / 100);
						}
					}
				}
			}
			if (result.crithit) {
				rawdamage = damrange_max * (Random.Range(0,20) + 10) / 10;
				finalarmor = finalarmor / 2;
			} else {
				rawdamage = Random.Range(damrange_min, damrange_max + 1);
			}
			if (commonmeleeshot) {
				rawdamage += (int) ((((targettinglevel * 0.5f) + 1) * players[pl].plrealSTR));
			} else if (blockoutshot) {
				rawdamage += (int) ((((targettinglevel * 0.25f) + 0.5f) * players[pl].plrealSTR));
			}
			rawdamage = rawdamage * (100 + finalphysmodifier) / 100;
			rawdamage = rawdamage * (100 + impactdam) / 100;
			damagemodifier += rawdamage;
			if (finalarmor > 10000  &  all_monsters[monID].mc.is_it_an_undead == UNDEAD) {
				int undeadtotal = players[pl].plrealundead_boost + undead_boost;
				if (undeadtotal > 100) {
					finalarmor = Mathf.Max(0, 200 - undeadtotal);
				}
			}
			stdamage = Mathf.Max(0, (int) ((rawdamage - (0.1f * finalarmor)) * (Mathf.Pow(0.95f, finalarmor / 10))));
			totaldamage += stdamage;
		}
		// The undead bonus here uses the full player-plus-spell boost, where the non-weapon path
		// uses half: boost 40 turns 50 damage into 70, with a floor of 40 percent of the raw
		// physical sum.
		if (all_monsters[monID].mc.is_it_an_undead == UNDEAD  & players[pl].plrealundead_boost + undead_boost > 0) {
			int totalundeadbanextra = players[pl].plrealundead_boost + undead_boost; // absolute amount of harm BONUS...
			totaldamage = (totaldamage * (100 + totalundeadbanextra) / 100);
			int absolutevalue = totalundeadbanextra * damagemodifier / 100;
			if (totaldamage < absolutevalue) {
				totaldamage = absolutevalue;
			}
		}
		damrange_max = 0 + players[pl].pldam_elec_max;
		damrange_min = 0 + players[pl].pldam_elec_min;
		if (damrange_max > 0) {
			rawdamage = Random.Range(damrange_min, damrange_max + 1);
			reslevel = reselec_formonster_afterfightspells(monID);
			stdamage = Mathf.Max(0, (rawdamage * (100 - reslevel) / 100));
			totaldamage += stdamage;
			f_scene.visualiser.show_particles_elec_immediate(all_monsters[monID].posx, all_monsters[monID].posy);
			f_scene.Music_mgr.play_lightning_sound();
		}
		damrange_max = 0 + players[pl].pldam_fire_max;
		damrange_min = 0 + players[pl].pldam_fire_min;
		if (damrange_max > 0) {
			rawdamage = Random.Range(damrange_min, damrange_max + 1);
			reslevel = resfire_formonster_afterfightspells(monID);
			stdamage = Mathf.Max(0, (rawdamage * (100 - reslevel) / 100));
			totaldamage += stdamage;
			if (all_monsters[monID].coldeffect > 0) {
				all_monsters[monID].coldeffect = Mathf.Max(0, all_monsters[monID].coldeffect - Mathf.Max(0, stdamage));
			}
			f_scene.visualiser.show_particles_fire_immediate(all_monsters[monID].posx, all_monsters[monID].posy);
			f_scene.Music_mgr.play_spell_sound("fire");
		}
		damrange_max = 0 + players[pl].pldam_drain_max;
		damrange_min = 0 + players[pl].pldam_drain_min;
		if (damrange_max > 0) {
			rawdamage = Random.Range(damrange_min, damrange_max + 1);
			reslevel = resdrain_formonster_afterfightspells(monID);
			stdamage = Mathf.Max(0, (rawdamage * (100 - reslevel) / 100));
			totaldamage += stdamage;
		}
		damrange_max = 0 + players[pl].pldam_cold_max;
		damrange_min = 0 + players[pl].pldam_cold_min;
		int freezechance = 0 + players[pl].pldam_cold_slow;
		if (damrange_max > 0  |  freezechance > 0) {
			rawdamage = Random.Range(damrange_min, damrange_max + 1);
			reslevel = rescold_formonster_afterfightspells(monID);
			stdamage = Mathf.Max(0, (rawdamage * (100 - reslevel) / 100));
			totaldamage += stdamage;
			freezechance = Mathf.Max(0, (freezechance * (100 - reslevel) / 100));
			if (freezechance > 0) {
				result.coldhit = true;
				all_monsters[monID].coldeffect = all_monsters[monID].coldeffect + freezechance;
			}
			f_scene.visualiser.show_particles_cold_immediate(all_monsters[monID].posx, all_monsters[monID].posy);
			f_scene.Music_mgr.play_fight_sound("freeze");
		}
		damrange_max = 0 + players[pl].pldam_magic_max;
		damrange_min = 0 + players[pl].pldam_magic_min;
		if (damrange_max > 0) {
			rawdamage = Random.Range(damrange_min, damrange_max + 1);
			reslevel = resmagic_formonster_afterfightspells(monID);
			stdamage = Mathf.Max(0, (rawdamage * (100 - reslevel) / 100));
			totaldamage += stdamage;
		}
		damrange_max = 0 + players[pl].pldam_poison_max;
		damrange_min = 0 + players[pl].pldam_poison_min;
		int given_net_poison_boost = calc_poisonboost_for_player(pl);
		if (damrange_max + given_net_poison_boost > 0) {
			rawdamage = Random.Range(damrange_min, damrange_max + 1) + given_net_poison_boost;
			result.poisonhit = true; 	//assigned here no matter what because if the other damages would return 0.
			all_monsters[monID].poisonticker = all_monsters[monID].poisonticker + rawdamage;
			reslevel = respoison_formonster_afterfightspells(monID);
			stdamage = Mathf.Max(0, (rawdamage * (100 - reslevel) / 100));
			totaldamage += stdamage;
		}
		// Lifesteal is a percent of the damage, capped by the monster's remaining HP, rounded half
		// up, at least 1, and limited to the HP the player is missing. 37 damage against a monster
		// with 50 HP at 15 percent gives 555/100 = 5, and the remainder 55 rounds it up to 6.
		if (players[pl].pllifesteal > 0) {
			int because_we_need_a_hpcheck = Mathf.Min(totaldamage, all_monsters[monID].hp);
			int lifestealresult = Mathf.Max(1, Mathf.Min(because_we_need_a_hpcheck, (players[pl].pllifesteal * because_we_need_a_hpcheck) / 100));
			if ((players[pl].pllifesteal * because_we_need_a_hpcheck) % 100 > 49  &  lifestealresult < because_we_need_a_hpcheck) {
				lifestealresult++;
			}
			int possible_heal_after_maxhp = Mathf.Min(lifestealresult, players[pl].plhpmax - players[pl].plhp);
			result.lifestealresult = 0 + possible_heal_after_maxhp;
		} else {
			result.lifestealresult = 0;
		}
		
		result.damage = 0 + totaldamage;
		return result;
	}
	
	/// <summary>
	/// True when any of the six players has status "alive".
	/// </summary>
	public bool anyone_alive() {
		bool alive = false;
		int aq;
		for (aq=0; aq<6; aq++) {
			if (fight_playerdata[aq].status.Equals("alive")) {
				alive = true;
			}
		}
		return alive;
	}
	
	/// <summary>
	/// Searches ring by ring for a walkable tile near the start, using offsets from distance_coords
	/// keys 1 to 4; those keys must exist. It returns a random tile from the nearest ring that has
	/// any, or (-1,-1) with a warning when none within four rings is free.
	/// </summary>
	public Int2 closest_free_spot_to_me(int startx, int starty, Dictionary<int, List<Int2>> distance_coords) {
		Int2 closeby = new Int2(-1, -1);
		List<Int2> closeoptions = new List<Int2>();
		int probex = 0 + startx;
		int probey = 0 + starty;
		foreach(Int2 step in distance_coords[1]) {
			probex = startx + step.x;
			probey = starty + step.y;
			if (fight_movement_possible(probex, probey)) {
				closeoptions.Add(step);
			}
		}
		if (closeoptions.Count < 1) {
			foreach(Int2 step in distance_coords[2]) {
				probex = startx + step.x;
				probey = starty + step.y;
				if (fight_movement_possible(probex, probey)) {
					closeoptions.Add(step);
				}
			}
			if (closeoptions.Count < 1) {
				foreach(Int2 step in distance_coords[3]) {
					probex = startx + step.x;
					probey = starty + step.y;
					if (fight_movement_possible(probex, probey)) {
						closeoptions.Add(step);
					}
				}
				if (closeoptions.Count < 1) {
					foreach(Int2 step in distance_coords[4]) {
						probex = startx + step.x;
						probey = starty + step.y;
						if (fight_movement_possible(probex, probey)) {
							closeoptions.Add(step);
						}
					}
				}
			}
		}
		if (closeoptions.Count > 0) {
			closeby = closeoptions[Random.Range(0, closeoptions.Count)];
			closeby.x = closeby.x + startx;
			closeby.y = closeby.y + starty;
		} else {
			Debug.LogWarning("not a single result for close by");
		}
		return closeby;
	}
	
	/// <summary>
	/// Gathers walkable tiles on the right half of the top and bottom rows and on the whole right
	/// column, then picks one at random, or returns (-1,-1). Right-hand corners are added twice,
	/// doubling their chance.
	/// </summary>
	public Int2 closest_edge_spot_for_mon() {
		Int2 edge = new Int2(-1, -1);
		List<Int2> edgeoptions = new List<Int2>();
		int i;
		int j;
		for (i=((arenasize_x / 2) + 1); i<arenasize_x+1; i++) {
			j = 1;
			if (fight_movement_possible(i, j)) {
				edgeoptions.Add(new Int2(i, j));
			}
			j = arenasize_y;
			if (fight_movement_possible(i, j)) {
				edgeoptions.Add(new Int2(i, j));
			}
		}
		j = 1;
		for (j=1; j<arenasize_y+1; j++) {
			i = arenasize_x;
			if (fight_movement_possible(i, j)) {
				edgeoptions.Add(new Int2(i, j));
			}
		}
		if (edgeoptions.Count > 0) {
			edge = edgeoptions[Random.Range(0, edgeoptions.Count)];
		}
		return edge;
	}
	
	/// <summary>
	/// Picks a random walkable tile on any arena edge, or (-1,-1). Corners are added twice, so each
	/// corner is twice as likely as another edge tile.
	/// </summary>
	public Int2 any_edge_spot_for_mon() {
		Int2 edge = new Int2(-1, -1);
		List<Int2> edgeoptions = new List<Int2>();
		int i;
		int j;
		for (i=1; i<arenasize_x+1; i++) {
			j = 1;
			if (fight_movement_possible(i, j)) {
				edgeoptions.Add(new Int2(i, j));
			}
			j = arenasize_y;
			if (fight_movement_possible(i, j)) {
				edgeoptions.Add(new Int2(i, j));
			}
		}
		j = 1;
		for (j=1; j<arenasize_y+1; j++) {
			i = 1;
			if (fight_movement_possible(i, j)) {
				edgeoptions.Add(new Int2(i, j));
			}
			i = arenasize_x;
			if (fight_movement_possible(i, j)) {
				edgeoptions.Add(new Int2(i, j));
			}
		}
		if (edgeoptions.Count > 0) {
			edge = edgeoptions[Random.Range(0, edgeoptions.Count)];
		}
		return edge;
	}
	
	/// <summary>
	/// Gathers walkable tiles around every living player, using the nearest ring from
	/// distance_coords that yields any, and returns one at random or (-1,-1). A tile near two
	/// players is added twice and so is twice as likely.
	/// </summary>
	public Int2 any_spot_close_to_players(Dictionary<int, List<Int2>> distance_coords) {
		Int2 closeby = new Int2(-1, -1);
		List<Int2> closeoptions = new List<Int2>();
		int probex = 0;
		int probey = 0;
		foreach(Int2 step in distance_coords[1]) {
			int j;
			for (j=0; j<6; j++) {
				if (fight_playerdata[j].status.Equals("alive")) {
					probex = fight_playerdata[j].posx + step.x;
					probey = fight_playerdata[j].posy + step.y;
					if (fight_movement_possible(probex, probey)) {
						closeoptions.Add(new Int2(probex, probey));
					}
				}
			}
		}
		if (closeoptions.Count < 1) {
			foreach(Int2 step in distance_coords[2]) {
				int j;
				for (j=0; j<6; j++) {
					if (fight_playerdata[j].status.Equals("alive")) {
						probex = fight_playerdata[j].posx + step.x;
						probey = fight_playerdata[j].posy + step.y;
						if (fight_movement_possible(probex, probey)) {
							closeoptions.Add(new Int2(probex, probey));
						}
					}
				}
			}
			if (closeoptions.Count < 1) {
				foreach(Int2 step in distance_coords[3]) {
					int j;
					for (j=0; j<6; j++) {
						if (fight_playerdata[j].status.Equals("alive")) {
							probex = fight_playerdata[j].posx + step.x;
							probey = fight_playerdata[j].posy + step.y;
							if (fight_movement_possible(probex, probey)) {
								closeoptions.Add(new Int2(probex, probey));
							}
						}
					}
				}
				if (closeoptions.Count < 1) {
					foreach(Int2 step in distance_coords[4]) {
						int j;
						for (j=0; j<6; j++) {
							if (fight_playerdata[j].status.Equals("alive")) {
								probex = fight_playerdata[j].posx + step.x;
								probey = fight_playerdata[j].posy + step.y;
								if (fight_movement_possible(probex, probey)) {
									closeoptions.Add(new Int2(probex, probey));
								}
							}
						}
					}
				}
			}
		}
		if (closeoptions.Count > 0) {
			closeby = closeoptions[Random.Range(0, closeoptions.Count)];
		}
		return closeby;
	}
	
	/// <summary>
	/// Checks only monsters in the active list, so tiles where removed monsters stood count as
	/// empty.
	/// </summary>
	private bool is_monster_here(int spot_x, int spot_y) {
		bool foundsomething = false;
		int i;
		int mid;
		for (i=0; i<active_monsters_and_their_ID.Count; i++) {
			mid = active_monsters_and_their_ID[i];
			if (all_monsters[mid].posx == spot_x  &  all_monsters[mid].posy == spot_y) {
				foundsomething = true;
			}
		}
		return foundsomething;
	}
	
	/// <summary>
	/// Dead players do not block a tile.
	/// </summary>
	private bool is_player_here(int spot_x, int spot_y) {
		bool foundsomething = false;
		int i;
		for (i=0; i<6; i++) {
			if (fight_playerdata[i].status.Equals("alive")  &  fight_playerdata[i].posx == spot_x  &  fight_playerdata[i].posy == spot_y) {
				foundsomething = true;
			}
		}
		return foundsomething;
	}
	
	public void update_all_monsterhpbars() {
		int i;
		for (i=0; i<active_monsters_and_their_ID.Count; i++) {
			update_mon_hpbar(active_monsters_and_their_ID[i]);
		}
	}
	
	/// <summary>
	/// Same as draw_monster_using_ALLMONID, but takes a position in the active list instead of a
	/// monster id.
	/// </summary>
	public void draw_monster_using_ACTIVEID(int ID_in_activedirectory) {
		if (active_monsters_and_their_ID.Count > ID_in_activedirectory) {
			int mid = active_monsters_and_their_ID[ID_in_activedirectory];
			fightmonsterclass mon = all_monsters[mid];
			Tile.SetTile(new Int2(mon.posx, mon.posy), 2, 6, mon.picid);
			update_monsterconditions(mid);
		} else {
			Debug.LogError("cannot process monster with activedirectory array id " + ID_in_activedirectory + "], array Count total is only " + active_monsters_and_their_ID.Count);
		}
	}
	
	/// <summary>
	/// Redraws monster mid's condition icons: layer 3 for cold, 4 for poison, 5 for stun, sleep or
	/// paralysis by stuntype, 6 for bleeding and 9 for the target marker, each deleted when the
	/// condition is gone. It returns early for a monster at 0 HP or below, whose tiles
	/// remove_monster has already cleared.
	/// </summary>
	public void update_monsterconditions(int mid) {
		if (all_monsters.Count <= mid) {
			Debug.LogError("trying to update monsterconditions for invalid mid: " + mid);
		} else {
			if (all_monsters[mid].hp < 1) {
				return;
			}
			int posx = 0 + all_monsters[mid].posx;
			int posy = 0 + all_monsters[mid].posy;
			if (all_monsters[mid].coldeffect > 0) {
				Tile.SetTile(new Int2(posx, posy), 3, 11, 23);
			} else {
				Tile.DeleteTile(new Int2(posx, posy), 3);
			}
			if (all_monsters[mid].poisonticker > 0) {
				Tile.SetTile(new Int2(posx, posy), 4, 11, 24);
			} else {
				Tile.DeleteTile(new Int2(posx, posy), 4);
			}
			if (all_monsters[mid].stunticker > 0) {
				if (all_monsters[mid].stuntype.Equals("stunned")) {
					Tile.SetTile(new Int2(posx, posy), 5, 11, 21);
				} else if (all_monsters[mid].stuntype.Equals("asleep")) {
					Tile.SetTile(new Int2(posx, posy), 5, 11, 22);
				} else if (all_monsters[mid].stuntype.Equals("paralysed")) {
					Tile.SetTile(new Int2(posx, posy), 5, 11, 26);
				} else {
					Debug.LogWarning("unsupported stuntype: " + all_monsters[mid].stuntype);
				}
			} else {
				Tile.DeleteTile(new Int2(posx, posy), 5);
			}
			if (all_monsters[mid].bleedeffect > 0) {
				Tile.SetTile(new Int2(posx, posy), 6, 11, 20);
			} else {
				Tile.DeleteTile(new Int2(posx, posy), 6);
			}
			if (f_scene.marked_target_monid == mid) {
				Tile.SetTile(new Int2(posx, posy), 9, 11, 131);
			} else {
				Tile.DeleteTile(new Int2(posx, posy), 9);
			}
			update_mon_hpbar(mid);
		}
	}
	
	/// <summary>
	/// Sets how clearly the party sees monster mid's HP. Living players are checked in order until
	/// one reads it exactly. A reading is 21 + max(8, skill-32 proficiency) - 11*(Chebyshev
	/// distance - 1): proficiency 8 at distance 1 gives 29, and at distance 3 gives 7. It must beat
	/// the monster's hp_read_difficulty, which drops by 0.98^(kills of this type/5): 25 after 50
	/// kills becomes 20. A reading above 0 that does not beat it gives a vague bar, and otherwise
	/// the bar is hidden.
	/// </summary>
	public void update_mon_hpbar(int mid) {
		bool IS_VISIBLE = true;
		if (all_monsters.Count <= mid) {
			Debug.LogError("trying to update hpbar for invalid mid: " + mid);
		} else {
			int monx = 0 + all_monsters[mid].posx;
			int mony = 0 + all_monsters[mid].posy;
			bool hidden_bar = true;
			bool vague_bar = false;
			int done_hp_percent = 1001;
			int p;
			for (p=0; p<6; p++) {
				if (fight_playerdata[p].status.Equals("alive")  & done_hp_percent > 1000) {
					int dist = Mathf.Max(Mathf.Abs(monx - fight_playerdata[p].posx), Mathf.Abs(mony - fight_playerdata[p].posy));
					int monhpreaded_prof = Mathf.Max(8, players[p].what_is_skill_prof(32, true));
					int realhpprof = 21 + monhpreaded_prof - 11 * (dist - 1);
					int monstertype = 0 + all_monsters[mid].monstertype;
					int rawnumber = 0 + all_monsters[mid].mc.hp_read_difficulty;
					int timescience = party.how_many_monsterkills(monstertype);
					float factor = Mathf.Pow(0.98f, timescience / 5.0f);
					int realreadnumber = Mathf.Max(1, (int) (rawnumber * factor));
					if (realhpprof > realreadnumber) {
						hidden_bar = false;
						vague_bar = false;
						done_hp_percent = all_monsters[mid].hp * 100 / Mathf.Max(1, all_monsters[mid].hpmax);
					} else if (realhpprof > 0) {
						vague_bar = true;
					}
				}
			}
			// hidden_bar is true when the bar should be hidden; the constant's name does not
			// change that meaning.
			if (hidden_bar == IS_VISIBLE | all_monsters[mid].hp < 1) {
				Tile.DeleteTile(new Int2(monx, mony), 7);
			} else if (vague_bar) {
				Tile.SetTile(new Int2(monx, mony), 7, 11, 200);
			} else {
				// Maps 0 to 100 percent onto tiles 201 to 214: 100 percent gives 214, 50 percent
				// gives 207, and the clamp keeps overhealed or negative values in range.
				int hpshown = 201 + (done_hp_percent * 13 / 100);
				hpshown = Mathf.Min(214, Mathf.Max(201, hpshown));
				Tile.SetTile(new Int2(monx, mony), 7, 11, hpshown);
			}
		}
	}
	
	/// <summary>
	/// A tile can be entered when it is inside the arena, holds no active monster or living player,
	/// and its layer 0 and layer 1 tiles, where present (not -1), are walkable by tile_parameters.
	/// </summary>
	public bool fight_movement_possible(int spot_x, int spot_y) {
		if (spot_x > 0  &  spot_y > 0  &  spot_x < arenasize_x + 1  &  spot_y < arenasize_y + 1) {
			bool yes = true;
			if (is_monster_here(spot_x, spot_y)) {
				yes = false;
			}
			if (is_player_here(spot_x, spot_y)) {
				yes = false;
			}
			TileInfo tileinfo = Tile.GetTile(new Int2(spot_x, spot_y), 0);
			TileInfo tileinfostack = Tile.GetTile(new Int2(spot_x, spot_y), 1);
			if (tileinfo.tile != -1) {
				if ( ! tile_parameters.give_tile_walkproperty(tileinfo.set, tileinfo.tile)) {
					yes = false;
				}
			}
			if (tileinfostack.tile != -1) {
				if ( ! tile_parameters.give_tile_walkproperty(tileinfostack.set, tileinfostack.tile)) {
					yes = false;
				}
			}
			return yes;
		}
		return false;
	}
	
	/// <summary>
	/// Reads arguments as (x,y) pairs: (1,0, -1,0) becomes [(1,0), (-1,0)], and an unpaired final
	/// value is dropped.
	/// </summary>
	private List<Int2> create_Int2list(params int[] intlist) {
		List<Int2> result = new List<Int2>();
		int lastvalue = 0;
		bool first = true;
		foreach(int val in intlist) {
			if (first) {
				lastvalue = 0 + val;
			} else {
				result.Add(new Int2(lastvalue, val));
			}
			first = !first;
		}
		return result;
	}
	
	private List<int> create_intlist(params int[] intlist) {
		List<int> result = new List<int>();
		foreach(int val in intlist) {
			result.Add(val);
		}
		return result;
	}
	
	private List<string> create_list(params string[] stringlist) {
		List<string> result = new List<string>();
		foreach(string val in stringlist) {
			result.Add(val);
		}
		return result;
	}
	
	/// <summary>
	/// One entry in a player's fight log. type is "physical", "spell", "skill" or "kill"; success
	/// and dam only carry meaning for physical attacks.
	/// </summary>
	public class playeractivityinstance {
		public string type;
		public bool success;
		public int dam;
		public playeractivityinstance(string atype, bool asuccess, int adam) {
			type = string.Empty + atype;
			success = asuccess;
			dam = adam;
		}
		public playeractivityinstance(string atype) {
			type = string.Empty + atype;
			success = false;
			dam = 0;
		}
	}
	
	public void record_plactivity_physicalattack_hit(int pl, int dam) {
		playeractivitylog[pl].Add(new playeractivityinstance("physical", true, dam));
	}
	
	public void record_plactivity_physicalattack_miss(int pl) {
		playeractivitylog[pl].Add(new playeractivityinstance("physical", false, 0));
	}
	
	public void record_plactivity_spellcast(int pl) {
		playeractivitylog[pl].Add(new playeractivityinstance("spell"));
	}
	
	public void record_plactivity_skillused(int pl) {
		playeractivitylog[pl].Add(new playeractivityinstance("skill"));
	}
	
	public void record_playeractivity_kill(int pl) {
		playeractivitylog[pl].Add(new playeractivityinstance("kill"));
	}
	
	/// <summary>
	/// Builds eight numbers per player, in order: attacks, hit percent, average hit damage, kills,
	/// spells cast, skills used, total damage dealt and damage taken. Four attacks with hits of 10,
	/// 20 and 30 give 4, 75 and 20. Total damage adds spell and skill damage only after the average
	/// is taken, so the average covers weapon hits alone.
	/// </summary>
	public List<List<int>> give_fightstatsdata() {
		List<List<int>> statslist = new List<List<int>>();
		int i;
		for (i=0; i<6; i++) {
			List<int> playerdata = new List<int>();
			int attackstotal = 0;
			int attackshit = 0;
			int damagesum = 0;
			int kills = 0;
			int spellsused = 0;
			int skillsused = 0;
			int j;
			for (j=0; j<playeractivitylog[i].Count; j++) {
				if (playeractivitylog[i][j].type.Equals("spell")) {
					spellsused++;
				} else if (playeractivitylog[i][j].type.Equals("skill")) {
					skillsused++;
				} else if (playeractivitylog[i][j].type.Equals("kill")) {
					kills++;
				} else {
					attackstotal++;
					if (playeractivitylog[i][j].success) {
						attackshit++;
						damagesum += playeractivitylog[i][j].dam;
					}
				}
			}
			int hitpercentage = 0;
			if (attackstotal > 0) {
				hitpercentage = 100 * attackshit / attackstotal;
			}
			int averagedamage = 0;
			if (attackshit > 0) {
				averagedamage = damagesum / attackshit;
			}
			damagesum += playerspellskilldamagedealt[i];
			playerdata = create_intlist(attackstotal, hitpercentage, averagedamage, kills, spellsused, skillsused, damagesum, playerdamagetaken[i]);
			statslist.Add(playerdata);
		}
		return statslist;
	}
	
	public void record_playerdamagetaken(int pl, int dam) {
		playerdamagetaken[pl] = playerdamagetaken[pl] + dam;
	}
	
	public void record_spellskill_damagedealt(int pl, int dam) {
		playerspellskilldamagedealt[pl] = playerspellskilldamagedealt[pl] + dam;
	}
	
	/// <summary>
	/// Must run before any record_* method or give_fightstatsdata, since they index these lists by
	/// player 0 to 5.
	/// </summary>
	public void init_statsvariables() {
		minions_killed = 0;
		playeractivitylog = new List<List<playeractivityinstance>>();
		playerdamagetaken = new List<int>();
		playerspellskilldamagedealt = new List<int>();
		int i;
		for (i=0; i<6; i++) {
			List<playeractivityinstance> actions = new List<playeractivityinstance>();
			playeractivitylog.Add(actions);
			playerdamagetaken.Add(0);
			playerspellskilldamagedealt.Add(0);
		}
	}
	
	public void init_spellskillgainsvariables() {
		skillraises_earned = new List<ability_raises>();
		spellraises_earned = new List<ability_raises>();
	}
	
	/// <summary>
	/// One raise won in this fight: player index and skill or spell id. The same pair can appear
	/// more than once, and the raise-block chance counts those repeats.
	/// </summary>
	private class ability_raises {
		public int pl;
		public int ability_id;
		public ability_raises(int player, int ID) {
			pl = player;
			ability_id = ID;
		}
	}
	
	/// <summary>
	/// Sums the accuracy changes of spells on monster mid. &amp; binds tighter than | and
	/// &amp;&amp; looser than both, so the test is (monsters OR all OR (monster AND id matches))
	/// AND the value is not zero; every filter below has this shape.
	/// </summary>
	public int calc_accuracyboost_for_monster(int mid) {
		int finalaccboost = 0;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("monsters") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("monster") & spell.targetID == mid  &&  spell.accuracyimpact_absolute != 0) {
				finalaccboost += spell.accuracyimpact_absolute;
			}
		}
		return finalaccboost;
	}
	
	/// <summary>
	/// Rolls each matching spell's poison boost between its min and max, so the total changes from
	/// call to call.
	/// </summary>
	public int calc_poisonboost_for_player(int pl) {
		int finalpoisboost = 0;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  && spell.poisonboost_max != 0) {
				finalpoisboost += Random.Range(spell.poisonboost_min, 1 + spell.poisonboost_max);
			}
		}
		return finalpoisboost;
	}
	
	public int calc_accuracyboost_for_player(int pl) {
		int finalaccboost = 0;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.accuracyimpact_absolute != 0) {
				finalaccboost += spell.accuracyimpact_absolute;
			}
		}
		return finalaccboost;
	}
	
	/// <summary>
	/// Evade is base evade minus cold, at least 1. Each matching spell then adds its change and
	/// floors the result at 20: evade 30 with cold 5 gives 25, and a -10 spell brings it to 15,
	/// which is raised to 20.
	/// </summary>
	public int calc_real_monsterevade_after_fightspells(int mid) {
		int finalev = Mathf.Max(1, all_monsters[mid].mc.evade - all_monsters[mid].coldeffect);
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("monsters") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("monster") & spell.targetID == mid  &&  spell.evadeimpact_absolute != 0) {
				finalev = Mathf.Max(20, finalev = finalev + spell.evadeimpact_absolute);
			}
		}
		return finalev;
	}
	
	public int calc_real_playerevade_after_fightspells(int pl) {
		int finalev = Mathf.Max(1, players[pl].plrealevade - fight_playerdata[pl].coldeffect);
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.evadeimpact_absolute != 0) {
				finalev = Mathf.Max(20, finalev = finalev + spell.evadeimpact_absolute);
			}
		}
		return finalev;
	}
	
	/// <summary>
	/// Cold slows the player point for point; spell speed changes are added and the result is
	/// floored at 20, so time-cost divisions by speed stay safe.
	/// </summary>
	public int calc_real_playerspeed_after_fightspells(int pl) {
		int finalspd = players[pl].plrealspeed - fight_playerdata[pl].coldeffect;
		finalspd = Mathf.Max(20, finalspd + calc_speedimpact_from_fightspells_only(pl));
		return finalspd;
	}
	
	public int calc_speedimpact_from_fightspells_only(int pl) {
		int speedimpact = 0;
		int i;
		fightspellClass spell;
		
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.speedimpact_absolute != 0) {
				speedimpact += spell.speedimpact_absolute;
			}
		}
		
		return speedimpact;
	}
	
	public int calc_critboost_for_player_from_fightspells(int pl) {
		int finalcrit = 0;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.crithitimpact_absolute != 0) {
				finalcrit += spell.crithitimpact_absolute;
			}
		}
		return finalcrit;
	}
	
	public int calc_ACboost_for_monster_from_fightspells(int mid) {
		int finalACboost = 0;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("monsters") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("monster") & spell.targetID == mid  &&  spell.physarmorboost_absolute != 0) {
				finalACboost += spell.physarmorboost_absolute;
			}
		}
		return finalACboost;
	}
	
	public int calc_ACboost_for_player_from_fightspells(int pl) {
		int finalACboost = 0;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.physarmorboost_absolute != 0) {
				finalACboost += spell.physarmorboost_absolute;
			}
		}
		return finalACboost;
	}
	
	public int calc_undeadboost_for_player_from_fightspells(int pl) {
		int undeadboost = 0;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.undeadimpact_percentage != 0) {
				undeadboost += spell.undeadimpact_percentage;
			}
		}
		return undeadboost;
	}
	
	/// <summary>
	/// Resistances combine as a share of what is still let through: 100 - (100-r)*(100-s)/100. Base
	/// 30 with a 50 percent spell gives 100 - 70*50/100 = 65, and a -20 spell gives 100 -
	/// 70*120/100 = 16. The result is clamped to 0..100 after each spell, and every resistance
	/// method below uses this scheme.
	/// </summary>
	public int rescold_formonster_afterfightspells(int mid) {
		int totalcoldresistance = 0 + all_monsters[mid].mc.mon_rescold;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("monsters") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("monster") & spell.targetID == mid  &&  spell.rescoldimpact_percentage != 0) {
				totalcoldresistance = 100 - ((100 - totalcoldresistance) * (100 - spell.rescoldimpact_percentage) / 100);
				totalcoldresistance = Mathf.Max(0, Mathf.Min(100, totalcoldresistance));
			}
		}
		return totalcoldresistance;
	}
	
	/// <summary>
	/// Player electricity resistance, starting from plrealreselec; two matching spells of 50 on a
	/// base of 0 give 50 and then 75.
	/// </summary>
	public int reselec_forplayer_afterfightspells(int pl) {
		int totalelecresistance = 0 + players[pl].plrealreselec;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.reselecimpact_percentage != 0) {
				totalelecresistance = 100 - ((100 - totalelecresistance) * (100 - spell.reselecimpact_percentage) / 100);
				totalelecresistance = Mathf.Max(0, Mathf.Min(100, totalelecresistance));
			}
		}
		return totalelecresistance;
	}
	
	public int rescold_forplayer_afterfightspells(int pl) {
		int totalcoldresistance = 0 + players[pl].plrealrescold;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.rescoldimpact_percentage != 0) {
				totalcoldresistance = 100 - ((100 - totalcoldresistance) * (100 - spell.rescoldimpact_percentage) / 100);
				totalcoldresistance = Mathf.Max(0, Mathf.Min(100, totalcoldresistance));
			}
		}
		return totalcoldresistance;
	}
	
	/// <summary>
	/// Player drain resistance, starting from plrealresdrain.
	/// </summary>
	public int resdrain_forplayer_afterfightspells(int pl) {
		int totalDrainresistance = 0 + players[pl].plrealresdrain;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.resdrainimpact_percentage != 0) {
				totalDrainresistance = 100 - ((100 - totalDrainresistance) * (100 - spell.resdrainimpact_percentage) / 100);
				totalDrainresistance = Mathf.Max(0, Mathf.Min(100, totalDrainresistance));
			}
		}
		return totalDrainresistance;
	}
	
	/// <summary>
	/// Monster poison resistance; progress_monstereffects reshapes this value again before use.
	/// </summary>
	public int respoison_formonster_afterfightspells(int mid) {
		int totalPoiresistance = 0 + all_monsters[mid].mc.mon_respoison;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("monsters") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("monster") & spell.targetID == mid  &&  spell.respoisonimpact_percentage != 0) {
				totalPoiresistance = 100 - ((100 - totalPoiresistance) * (100 - spell.respoisonimpact_percentage) / 100);
				totalPoiresistance = Mathf.Max(0, Mathf.Min(100, totalPoiresistance));
			}
		}
		return totalPoiresistance;
	}
	
	public int respoison_forplayer_afterfightspells(int pl) {
		int totalpoisonresistance = 0 + players[pl].plrealrespoison;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.respoisonimpact_percentage != 0) {
				totalpoisonresistance = 100 - ((100 - totalpoisonresistance) * (100 - spell.respoisonimpact_percentage) / 100);
				totalpoisonresistance = Mathf.Max(0, Mathf.Min(100, totalpoisonresistance));
			}
		}
		return totalpoisonresistance;
	}
	
	public int resfire_forplayer_afterfightspells(int pl) {
		int totalfireresistance = 0 + players[pl].plrealresfire;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.resfireimpact_percentage != 0) {
				totalfireresistance = 100 - ((100 - totalfireresistance) * (100 - spell.resfireimpact_percentage) / 100);
				totalfireresistance = Mathf.Max(0, Mathf.Min(100, totalfireresistance));
			}
		}
		return totalfireresistance;
	}
	
	public int resfire_formonster_afterfightspells(int mid) {
		int totalfireresistance = 0 + all_monsters[mid].mc.mon_resfire;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("monsters") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("monster") & spell.targetID == mid  &&  spell.resfireimpact_percentage != 0) {
				totalfireresistance = 100 - ((100 - totalfireresistance) * (100 - spell.resfireimpact_percentage) / 100);
				totalfireresistance = Mathf.Max(0, Mathf.Min(100, totalfireresistance));
			}
		}
		return totalfireresistance;
	}
	
	/// <summary>
	/// Player crit resistance, starting from plrealrescrit.
	/// </summary>
	public int rescrit_forplayer_afterfightspells(int pl) {
		int totalcritresistance = 0 + players[pl].plrealrescrit;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.rescritimpact_percentage != 0) {
				totalcritresistance = 100 - ((100 - totalcritresistance) * (100 - spell.rescritimpact_percentage) / 100);
				totalcritresistance = Mathf.Max(0, Mathf.Min(100, totalcritresistance));
			}
		}
		return totalcritresistance;
	}
	
	public int resmagic_forplayer_afterfightspells(int pl) {
		int totalmagicresistance = 0 + players[pl].plrealresmagic;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.resmagicimpact_percentage != 0) {
				totalmagicresistance = 100 - ((100 - totalmagicresistance) * (100 - spell.resmagicimpact_percentage) / 100);
				totalmagicresistance = Mathf.Max(0, Mathf.Min(100, totalmagicresistance));
			}
		}
		return totalmagicresistance;
	}
	
	/// <summary>
	/// Monster paralysis resistance, used in nonweapon_damagetomonster_kill_advised to cut both
	/// paralysis chance and length.
	/// </summary>
	public int respara_formonster_afterfightspells(int mid) {
		int totalparalresistance = 0 + all_monsters[mid].mc.mon_resparal;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("monsters") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("monster") & spell.targetID == mid  &&  spell.resparalimpact_percentage != 0) {
				totalparalresistance = 100 - ((100 - totalparalresistance) * (100 - spell.resparalimpact_percentage) / 100);
				totalparalresistance = Mathf.Max(0, Mathf.Min(100, totalparalresistance));
			}
		}
		return totalparalresistance;
	}
	
	public int respara_forplayer_afterfightspells(int pl) {
		int totalparalresistance = 0 + players[pl].plrealresparal;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("players") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("player") & spell.targetID == pl  &&  spell.resparalimpact_percentage != 0) {
				totalparalresistance = 100 - ((100 - totalparalresistance) * (100 - spell.resparalimpact_percentage) / 100);
				totalparalresistance = Mathf.Max(0, Mathf.Min(100, totalparalresistance));
			}
		}
		return totalparalresistance;
	}
	
	/// <summary>
	/// Monster crit resistance: a crit also needs Random.Range(0,100) to beat this value, so 100
	/// blocks crits entirely.
	/// </summary>
	public int rescrit_formonster_afterfightspells(int mid) {
		int totalcritresistance = 0 + all_monsters[mid].mc.mon_rescrit;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("monsters") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("monster") & spell.targetID == mid  &&  spell.rescritimpact_percentage != 0) {
				totalcritresistance = 100 - ((100 - totalcritresistance) * (100 - spell.rescritimpact_percentage) / 100);
				totalcritresistance = Mathf.Max(0, Mathf.Min(100, totalcritresistance));
			}
		}
		return totalcritresistance;
	}
	
	public int resdrain_formonster_afterfightspells(int mid) {
		int totalresistance = 0 + all_monsters[mid].mc.mon_resdrain;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("monsters") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("monster") & spell.targetID == mid  &&  spell.resdrainimpact_percentage != 0) {
				totalresistance = 100 - ((100 - totalresistance) * (100 - spell.resdrainimpact_percentage) / 100);
				totalresistance = Mathf.Max(0, Mathf.Min(100, totalresistance));
			}
		}
		return totalresistance;
	}
	
	public int reselec_formonster_afterfightspells(int mid) {
		int totalresistance = 0 + all_monsters[mid].mc.mon_reselec;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("monsters") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("monster") & spell.targetID == mid  &&  spell.reselecimpact_percentage != 0) {
				totalresistance = 100 - ((100 - totalresistance) * (100 - spell.reselecimpact_percentage) / 100);
				totalresistance = Mathf.Max(0, Mathf.Min(100, totalresistance));
			}
		}
		return totalresistance;
	}
	
	public int resmagic_formonster_afterfightspells(int mid) {
		int totalresistance = 0 + all_monsters[mid].mc.mon_resmagic;
		int i;
		fightspellClass spell;
		for (i=0; i<active_fightspells.Count; i++) {
			spell = active_fightspells[i];
			if (spell.targetgroup.Equals("monsters") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("monster") & spell.targetID == mid  &&  spell.resmagicimpact_percentage != 0) {
				totalresistance = 100 - ((100 - totalresistance) * (100 - spell.resmagicimpact_percentage) / 100);
				totalresistance = Mathf.Max(0, Mathf.Min(100, totalresistance));
			}
		}
		return totalresistance;
	}
	
	/// <summary>
	/// False when a fight spell on the whole monster group already comes from skill skillid, which
	/// keeps such an effect from being added twice.
	/// </summary>
	public bool no_allmon_fightspell_with_this_skillid_already(int skillid) {
		bool noauramon = true;
		int i;
		for (i=0; i<active_fightspells.Count; i++) {
			if (active_fightspells[i].targetgroup.Equals("monsters")  &  active_fightspells[i].origin_spellskill.Equals("skill")  &  active_fightspells[i].origin_ID == skillid) {
				noauramon = false;
			}
		}
		return noauramon;
	}
	
	/// <summary>
	/// False when skill skillid already has a fight spell on player pl, or on the whole party with
	/// pl as caster.
	/// </summary>
	public bool no_fightspell_with_this_skillid_already(int pl, int skillid, bool all_pl_effect) {
		bool noaura = true;
		int i;
		for (i=0; i<active_fightspells.Count; i++) {
			if (active_fightspells[i].targetgroup.Equals("player")  &  active_fightspells[i].targetID == pl  &  active_fightspells[i].origin_spellskill.Equals("skill")  &  active_fightspells[i].origin_ID == skillid) {
				noaura = false;
			} else if (active_fightspells[i].targetgroup.Equals("players")  &  active_fightspells[i].caster_id == pl  &  active_fightspells[i].origin_spellskill.Equals("skill")  &  active_fightspells[i].origin_ID == skillid) {
				noaura = false;
			}
		}
		return noaura;
	}
	
	/// <summary>
	/// Only spells aimed at pl alone are checked; party-wide spells do not count here.
	/// </summary>
	public bool no_fightspell_with_this_spellid_already(int pl, int spellid) {
		bool noaura = true;
		int i;
		for (i=0; i<active_fightspells.Count; i++) {
			if (active_fightspells[i].targetgroup.Equals("player")  &  active_fightspells[i].targetID == pl  &  active_fightspells[i].origin_spellskill.Equals("spell")  &  active_fightspells[i].origin_ID == spellid) {
				noaura = false;
			}
		}
		return noaura;
	}
	
	/// <summary>
	/// Returns 100 when an index is out of range, so an invalid pair reads as far apart.
	/// </summary>
	public int distance_pl_to_pl(int pl1, int pl2) {
		int dist = 100;
		if (fight_playerdata.Count > pl1  &  fight_playerdata.Count > pl2) {
			dist = Mathf.Abs(fight_playerdata[pl1].posx - fight_playerdata[pl2].posx) + Mathf.Abs(fight_playerdata[pl1].posy - fight_playerdata[pl2].posy);
		} else {
			Debug.LogError("invalid players: " + pl1 + " and " + pl2);
		}
		return dist;
	}
	
	/// <summary>
	/// Adds to player pl's tracker for skillid an amount set by the skill and the player's
	/// proficiency in it.
	/// </summary>
	public void record_a_rechargeable_skilluse(int pl, int skillid) {
		int amountsend = skill_ref.cooldailynumber_for_skillprof(skillid, players[pl].what_is_skill_prof(skillid, true));
		players[pl].add_to_tracker(skillid, amountsend);
	}
	
	/// <summary>
	/// Parses a monster action's damage strings into a damageparametersClass. Each entry is
	/// "type@value@value", e.g. "slice@4@9" sets slice 4 to 9, while "cold" takes three values
	/// (min, max, freeze) and stun, paralyse and crit-style entries take one or two. Here target_id
	/// is the player and actor_id the monster. Both TryParse calls always run, since &amp; does not
	/// short-circuit, and failures are logged.
	/// </summary>
	public damageparametersClass specify_damageparameters_based_on_mon_action(monsteraction action, int targetplayerid, int actormonsterid) {
		damageparametersClass dampar = new damageparametersClass();
		dampar.target_id = targetplayerid;
		dampar.actor_id = actormonsterid;
		dampar.verb_for_fightmessage = action.actiontext;
		if (action.damages.Count > 0) {
			int i;
			for (i=0; i<action.damages.Count; i++) {
				string[] breakdown = action.damages[i].Split('@');
				if (breakdown[0].Equals("stun")) {
					if ( ! (int.TryParse(breakdown[1], out dampar.stun_chance)  &  int.TryParse(breakdown[2], out dampar.stun_strength))) {
						Debug.LogError("unparseable STUN effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("paralyse")) {
					if ( ! (int.TryParse(breakdown[1], out dampar.paralyse_chance)  &  int.TryParse(breakdown[2], out dampar.paralyse_strength))) {
						Debug.LogError("unparseable PARALYSE effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("cut")) {
					if ( ! int.TryParse(breakdown[1], out dampar.cut_chance)) {
						Debug.LogError("unparseable CUT effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("stone")) {
					if ( ! int.TryParse(breakdown[1], out dampar.stone_chance)) {
						Debug.LogError("unparseable STONE effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("lifesteal")) {
					if ( ! int.TryParse(breakdown[1], out dampar.lifesteal_percentage)) {
						Debug.LogError("unparseable LIFESTEAL effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("slice")) {
					if ( ! (int.TryParse(breakdown[1], out dampar.dam_slice_min)  &  int.TryParse(breakdown[2], out dampar.dam_slice_max))) {
						Debug.LogError("unparseable SLICE effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("pierce")) {
					if ( ! (int.TryParse(breakdown[1], out dampar.dam_pierce_min)  &  int.TryParse(breakdown[2], out dampar.dam_pierce_max))) {
						Debug.LogError("unparseable PIERCE effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("bludgeon")) {
					if ( ! (int.TryParse(breakdown[1], out dampar.dam_bludg_min)  &  int.TryParse(breakdown[2], out dampar.dam_bludg_max))) {
						Debug.LogError("unparseable BLUDGEON effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("fire")) {
					if ( ! (int.TryParse(breakdown[1], out dampar.dam_fire_min)  &  int.TryParse(breakdown[2], out dampar.dam_fire_max))) {
						Debug.LogError("unparseable FIRE effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("drain")) {
					if ( ! (int.TryParse(breakdown[1], out dampar.dam_drain_min)  &  int.TryParse(breakdown[2], out dampar.dam_drain_max))) {
						Debug.LogError("unparseable DRAIN effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("elec")) {
					if ( ! (int.TryParse(breakdown[1], out dampar.dam_elec_min)  &  int.TryParse(breakdown[2], out dampar.dam_elec_max))) {
						Debug.LogError("unparseable ELEC effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("magic")) {
					if ( ! (int.TryParse(breakdown[1], out dampar.dam_magic_min)  &  int.TryParse(breakdown[2], out dampar.dam_magic_max))) {
						Debug.LogError("unparseable MAGIC effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("poison")) {
					if ( ! (int.TryParse(breakdown[1], out dampar.dam_poison_min)  &  int.TryParse(breakdown[2], out dampar.dam_poison_max))) {
						Debug.LogError("unparseable POISON effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("crit")) {
					if ( ! int.TryParse(breakdown[1], out dampar.crit_chance)) {
						Debug.LogError("unparseable CRIT effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else if (breakdown[0].Equals("cold")) {
					if ( ! (int.TryParse(breakdown[1], out dampar.dam_cold_min)  &  int.TryParse(breakdown[2], out dampar.dam_cold_max)  &  int.TryParse(breakdown[3], out dampar.cold_freeze))) {
						Debug.LogError("unparseable COLD effect in action of monster " + actormonsterid + ": " + action.damages[i]);
					}
				} else {
					Debug.LogError("unknown damage type altogether: " + action.damages[i]);
				}
			}
		}
		return dampar;
	}
	
	/// <summary>
	/// Monster speed is base minus cold, then each matching spell's change, floored at 20 after
	/// every step. An invalid id logs an error and returns 20.
	/// </summary>
	public int calc_real_monsterspeed_after_fightspells(int mid) {
		int finalspd = 20;
		if (all_monsters.Count > mid) {
			finalspd = Mathf.Max(20, all_monsters[mid].mc.speed - all_monsters[mid].coldeffect);
			int i;
			fightspellClass spell;
			for (i=0; i<active_fightspells.Count; i++) {
				spell = active_fightspells[i];
				if (spell.targetgroup.Equals("monsters") |  spell.targetgroup.Equals("all") |  spell.targetgroup.Equals("monster") & spell.targetID == mid) {
					finalspd += spell.speedimpact_absolute;
					finalspd = Mathf.Max(20, finalspd);
				}
			}
		} else {
			Debug.LogError("invalvid monid in speed calc: " + mid);
		}
		return finalspd;
	}
	
	/// <summary>
	/// Counts living players orthogonally next to monster mid; diagonal players do not count.
	/// </summary>
	public int playersnexttomonster(int mid) {
		int count = 0;
		int monx = 0 + all_monsters[mid].posx;
		int mony = 0 + all_monsters[mid].posy;
		int i;
		for (i=0; i<6; i++) {
			if (fight_playerdata[i].status.Equals("alive")) {
				int playerposx = 0 + fight_playerdata[i].posx;
				int playerposy = 0 + fight_playerdata[i].posy;
				if (Mathf.Abs(monx - playerposx) + Mathf.Abs(mony - playerposy) == 1) {
					count++;
				}
			}
		}
		return count;
	}
	
	/// <summary>
	/// Counts active monsters orthogonally next to player pl.
	/// </summary>
	public int monstersnexttoplayer(int pl) {
		int count = 0;
		int playerposx = 0 + fight_playerdata[pl].posx;
		int playerposy = 0 + fight_playerdata[pl].posy;
		int i;
		for (i=0; i<active_monsters_and_their_ID.Count; i++) {
			int monid = 0 + active_monsters_and_their_ID[i];
			int monx = 0 + all_monsters[monid].posx;
			int mony = 0 + all_monsters[monid].posy;
			if (Mathf.Abs(playerposx - monx) + Mathf.Abs(playerposy - mony) == 1) {
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Measures how blocked the line from (xa,ya) to (xb,yb) is, from 0 (clear) to 100. The tiles
	/// come from a precomputed route on WorldMgr's line_of_sight_script, keyed by offset such as
	/// "3,-2"; a missing key logs a warning and leaves only the target tile, if included. Each
	/// tile's see-through values combine like resistances: two tiles of 50 give 50 and then 75.
	/// Callers treat 99 or more as blocked.
	/// </summary>
	public int calc_lineofsightfactor(int xa, int ya, int xb, int yb, bool include_target_itself) {
		List<int> steps_x = new List<int>();
		List<int> steps_y = new List<int>();
		int diffx = xb - xa;
		int diffy = yb - ya;
		string routekey = diffx + "," + diffy;
		List<Int2> route = new List<Int2>();
		if (WorldMgr.GetComponent<line_of_sight_script>().bresenham_list_of_relevant_lineofsight_by_coord.ContainsKey(routekey)) {
			route = WorldMgr.GetComponent<line_of_sight_script>().bresenham_list_of_relevant_lineofsight_by_coord[routekey];
		} else {
			Debug.LogWarning("found no besenham route for distance: " + routekey);
		}
		int i;
		for (i=0; i<route.Count; i++) {
			steps_x.Add(route[i].x);
			steps_y.Add(route[i].y);
		}
		if (include_target_itself) {
			steps_x.Add(diffx);
			steps_y.Add(diffy);
		}
		int blockage = 0;
		int tilex = -1;
		int tiley = -1;
		int j;
		TileInfo basetile;
		TileInfo stacktile;
		TileInfo creaturetile;
		int baselook;
		int stacklook;
		for (j=0; j<steps_x.Count; j++) {
			tilex = steps_x[j] + xa;
			tiley = steps_y[j] + ya;
			basetile = Tile.GetTile(new Int2(tilex, tiley), 0);
			stacktile = Tile.GetTile(new Int2(tilex, tiley), 1);
			creaturetile = Tile.GetTile(new Int2(tilex, tiley), 2);
			baselook = 0;
			stacklook = 0;
			if (stacktile.tile > -1) {
				stacklook = tile_parameters.give_tile_lookthrough(stacktile.set, stacktile.tile);
				blockage = 100 - ((100 - blockage) * (100 - stacklook) / 100);
				blockage = Mathf.Max(0, Mathf.Min(100, blockage));
			}
			if (basetile.tile > -1) {
				baselook = tile_parameters.give_tile_lookthrough(basetile.set, basetile.tile);
				blockage = 100 - ((100 - blockage) * (100 - baselook) / 100);
				blockage = Mathf.Max(0, Mathf.Min(100, blockage));
			}
			// A creature tile on layer 2 adds a flat 10 when it stands in the target's row but not
			// the target's column.
			if (creaturetile.tile > -1  &  (tilex != xb  &  tiley == yb)) {
				blockage += 10;
				blockage = Mathf.Max(0, Mathf.Min(100, blockage));
			}
		}
		return blockage;
	}
	
	/// <summary>
	/// Returns the id of the nearest active monster, or -1 when there is none. On equal distance, a
	/// later monster replaces the current pick when the current pick lies in a straight line (same
	/// row or column); &amp; binds tighter than |.
	/// </summary>
	public int closestmonster_ID(int pl) {
		int closest_id = -1;
		int closest_dist = 99;
		bool closest_is_diagonal = false;
		int playerposx = 0 + fight_playerdata[pl].posx;
		int playerposy = 0 + fight_playerdata[pl].posy;
		int i;
		for (i=0; i<active_monsters_and_their_ID.Count; i++) {
			int monid = 0 + active_monsters_and_their_ID[i];
			int monx = 0 + all_monsters[monid].posx;
			int mony = 0 + all_monsters[monid].posy;
			int totaldist = Mathf.Abs(playerposx - monx) + Mathf.Abs(playerposy - mony);
			if (totaldist < closest_dist  |  totaldist == closest_dist  &  !closest_is_diagonal) {
				closest_dist = totaldist;
				closest_id = monid;
				closest_is_diagonal = !(Mathf.Abs(playerposx - monx) == 0  |  Mathf.Abs(playerposy - mony) == 0);
			}
		}
		return closest_id;
	}
	
	/// <summary>
	/// Maps the number of flankers to a bonus: 2 gives 20, 3 gives 50, 4 gives 90, and 1 or any
	/// other count gives 0.
	/// </summary>
	public int calc_flankimpact(int flankers) {
		int impact = 0;
		if (flankers > 0) {
			int flankingvol = flankers;
			switch(flankingvol) {
				case 1:
					impact = 0;
					break;
				case 2:
					impact = 20;
					break;
				case 3:
					impact = 50;
					break;
				case 4:
					impact = 90;
					break;
			}
		}
		return impact;
	}
	
	
	/// <summary>
	/// Sums (maxdeviate+1)*5 - 1 rolls of -2..2, then divides by 10, truncating toward zero.
	/// maxdeviate 1 means 9 rolls with a sum from -18 to 18, giving -1 to 1 and mostly 0.
	/// </summary>
	public int deviation_centred(int maxdeviate) {
		int deviation = 0;
		int i;
		for (i=1; i<(maxdeviate+1)*5; i++) {
			deviation += Random.Range(-2,3);
		}
		deviation /= 10;
		return deviation;
	}
	
	/// <summary>
	/// Rolls within min..max, tilted by difficulty. Above 4 it keeps the better of two rolls; above
	/// 5 it may take a third with 49 in 99 chance (Random.Range(1,100) &gt; 50), and so on for
	/// higher levels. Below 3 it may keep the worse of two: 32 in 49 at difficulty 1 and 32 in 99
	/// at difficulty 2.
	/// </summary>
	public int roll_result_tilted_by_difficulty(int the_min, int the_max) {
		int howmuchdamagedonebyrandom = Random.Range(the_min, the_max + 1);
		if (difficulty > 4) {
			howmuchdamagedonebyrandom = Mathf.Max(howmuchdamagedonebyrandom, Random.Range(the_min, the_max + 1));
			if (difficulty > 5  &  Random.Range(1,100) > 50) {
				howmuchdamagedonebyrandom = Mathf.Max(howmuchdamagedonebyrandom, Random.Range(the_min, the_max + 1));
				if (difficulty > 6  &  Random.Range(1,100) > 75) {
					howmuchdamagedonebyrandom = Mathf.Max(howmuchdamagedonebyrandom, Random.Range(the_min, the_max + 1));
					if (difficulty > 7  &  Random.Range(1,100) > 85) {
						howmuchdamagedonebyrandom = Mathf.Max(howmuchdamagedonebyrandom, Random.Range(the_min, the_max + 1));
					}
				}
			}
		} else if (difficulty < 3  &&  Random.Range(1,50 * difficulty) < 33) {
			howmuchdamagedonebyrandom = Mathf.Min(howmuchdamagedonebyrandom, Random.Range(the_min, the_max + 1));
		}
		return howmuchdamagedonebyrandom;
	}
	
	/// <summary>
	/// Index of the living player nearest (x,y) by Manhattan distance; ties keep the lower index,
	/// and -1 means nobody is alive.
	/// </summary>
	private int closest_player_from_coords(int x, int y) {
		int closest_player_number = -1;
		int closest_dist = 99;
		int i;
		for (i=0; i<6; i++) {
			if (fight_playerdata[i].status.Equals("alive")) {
				int playerposx = 0 + fight_playerdata[i].posx;
				int playerposy = 0 + fight_playerdata[i].posy;
				int totaldist = (Mathf.Abs(x - playerposx) + Mathf.Abs(y - playerposy));
				if (totaldist < closest_dist) {
					closest_dist = totaldist;
					closest_player_number = i;
				}
			}
		}
		return closest_player_number;
	}
	
	public int closestplayernumber(int mid) {
		int closest_player_number = -1;
		int monx = 0 + all_monsters[mid].posx;
		int mony = 0 + all_monsters[mid].posy;
		closest_player_number = closest_player_from_coords(monx, mony);
		return closest_player_number;
	}
	
	/// <summary>
	/// Returns 99 when the player is dead or the monster id is out of range.
	/// </summary>
	public int distance_pl_to_mon(int pl, int monID) {
		int shortest = 99;
		if (fight_playerdata[pl].status.Equals("alive")  &  all_monsters.Count > monID) {
			shortest = Mathf.Abs(fight_playerdata[pl].posx - all_monsters[monID].posx) + Mathf.Abs(fight_playerdata[pl].posy - all_monsters[monID].posy);
		}
		return shortest;
	}
	
	/// <summary>
	/// Shortest distance from player pl to any active monster, or 99 when there are none or pl is
	/// dead.
	/// </summary>
	public int shortest_distance_to_any_monstersnexttoplayer(int pl) {
		int shortest = 99;
		int i;
		for (i=0; i<active_monsters_and_their_ID.Count; i++) {
			int monID = active_monsters_and_their_ID[i];
			int totaldist = distance_pl_to_mon(pl, monID);
			shortest = Mathf.Min(shortest, totaldist);
		}
		return shortest;
	}
	
	/// <summary>
	/// Returns 99 when no player is alive.
	/// </summary>
	public int shortest_distance_to_any_player(int x, int y) {
		int shortest = 99;
		int j;
		for (j=0; j<6; j++) {
			if (fight_playerdata[j].status.Equals("alive")) {
				int dist = Mathf.Abs(fight_playerdata[j].posx - x) + Mathf.Abs(fight_playerdata[j].posy - y);
				if (dist < shortest) {
					shortest = 0 + dist;
				}
			}
		}
		return shortest;
	}
	
	public int precicedistance_monster_to_player(int mid, int pl) {
		if (all_monsters.Count > mid) {
			return Mathf.Abs(fight_playerdata[pl].posx - all_monsters[mid].posx) + Mathf.Abs(fight_playerdata[pl].posy - all_monsters[mid].posy);
		} else {
			Debug.LogError("monster id " + mid + " not valid to calculate precice distance to a player");
		}
		return 99;
	}
	
	/// <summary>
	/// Dead players report 100 percent, so lowest_plhpratio picks the most hurt living player.
	/// </summary>
	public int playerhpratio(int pl) {
		int ratio100 = 100;
		if (players[pl].plhp > 0  &  fight_playerdata[pl].status.Equals("alive")) {
			ratio100 = players[pl].plhp * 100 / players[pl].plhpmax;
		}
		return ratio100;
	}
	
	public int lowest_plhpratio() {
		int lowest = Mathf.Min(playerhpratio(0), playerhpratio(1), playerhpratio(2), playerhpratio(3), playerhpratio(4), playerhpratio(5));
		return lowest;
	}
	
	/// <summary>
	/// Tries up to 200 random player indices and returns the first living one within range_max of
	/// the monster, or -1.
	/// </summary>
	public int random_playertarget(int monID, int range_max) {
		bool YESITALLOWS = true;
		int thetarget = -1;
		if (anyone_alive() == YESITALLOWS  &  all_monsters.Count > monID) {
			int i = 0;
			while (thetarget < 0  &  i < (200)) {
				int r = Random.Range(0, 6);
				i++;
				if (fight_playerdata[r].status.Equals("alive")) {
					int dist = Mathf.Abs(fight_playerdata[r].posx - all_monsters[monID].posx) + Mathf.Abs(fight_playerdata[r].posy - all_monsters[monID].posy);
					if (dist <= range_max) {
						thetarget = 0 + r;
					}
				}
			}
		} else {
			Debug.LogError("should not seek for alive playertarget from monster " + monID + ". players alive: " + anyone_alive() + " and all_monster Count is " + all_monsters.Count);
		}
		return thetarget;
	}
	
	/// <summary>
	/// Makes at least 12 random tries, and keeps going up to 200 while nothing is found, keeping
	/// the in-range living player with the most HP. The loop reads ((none found AND under 200) OR
	/// under 12), since &amp; binds tighter than |.
	/// </summary>
	public int healthiest_playertarget(int monID, int range_max) {
		bool YESITALLOWS = true;
		int thetarget = -1;
		int hightphigh = 0;
		if (anyone_alive() == YESITALLOWS  &  all_monsters.Count > monID) {
			int i = 0;
			while (thetarget < 0  &  i < (200)  |  i < 12) {
				int r = Random.Range(0, 6);
				i++;
				if (fight_playerdata[r].status.Equals("alive")) {
					int dist = Mathf.Abs(fight_playerdata[r].posx - all_monsters[monID].posx) + Mathf.Abs(fight_playerdata[r].posy - all_monsters[monID].posy);
					if (dist <= range_max  & players[r].plhp > hightphigh) {
						thetarget = 0 + r;
						hightphigh = 0 + players[r].plhp;
					}
				}
			}
		} else {
			Debug.LogError("should not seek for alive playertarget from monster " + monID + ". players alive: " + anyone_alive() + " and all_monster Count is " + all_monsters.Count);
		}
		return thetarget;
	}
	
	/// <summary>
	/// Prefers players with a high SP-to-HP ratio: SPmax*100/HPmax, scaled by a random 80 to 120
	/// percent so that close ratios can swap. It samples like healthiest_playertarget.
	/// </summary>
	public int spellcaster_playertarget(int monID, int range_max) {
		bool YESITALLOWS = true;
		int thetarget = -1;
		int spspratio = 0;
		if (anyone_alive() == YESITALLOWS  &  all_monsters.Count > monID) {
			int i = 0;
			while (thetarget < 0  &  i < (200)  |  i < 12) {
				int r = Random.Range(0, 6);
				i++;
				if (fight_playerdata[r].status.Equals("alive")) {
					int dist = Mathf.Abs(fight_playerdata[r].posx - all_monsters[monID].posx) + Mathf.Abs(fight_playerdata[r].posy - all_monsters[monID].posy);
					if (dist <= range_max) {
						int playerspsphpratio = 100 * players[r].plspmax / players[r].plhpmax;
						playerspsphpratio = Random.Range(80,121) * playerspsphpratio / 100;
						if (playerspsphpratio > spspratio ) {
							thetarget = 0 + r;
							spspratio = 0 + playerspsphpratio;
						}
					}
				}
			}
		} else {
			Debug.LogError("should not seek for spellcastertarget from monster " + monID + ". players alive: " + anyone_alive() + " and all_monster Count is " + all_monsters.Count);
		}
		return thetarget;
	}
	
	/// <summary>
	/// Adds 10 for each threshold that dist as a percent of range passes. Ranges over 12 use 40,
	/// 55, 70, 80, 90 and 95 (up to 60), ranges 7 to 12 use the last five (up to 50), ranges 4 to 6
	/// use 60, 80 and 95 (up to 30), and ranges of 3 or less give 0. Range 20 at distance 15 is 75
	/// percent and gives 30.
	/// </summary>
	public int set_rangefactor(int range, int dist) {
		int rangefactor = 0;
		if (range > 12) {
			if (100 * dist / range > 40) {
				rangefactor += 10;
			}
			if (100 * dist / range > 55) {
				rangefactor += 10;
			}
			if (100 * dist / range > 70) {
				rangefactor += 10;
			}
			if (100 * dist / range > 80) {
				rangefactor += 10;
			}
			if (100 * dist / range > 90) {
				rangefactor += 10;
			}
			if (100 * dist / range > 95) {
				rangefactor += 10;
			}
		} else if (range > 6) {
			if (100 * dist / range > 55) {
				rangefactor += 10;
			}
			if (100 * dist / range > 70) {
				rangefactor += 10;
			}
			if (100 * dist / range > 80) {
				rangefactor += 10;
			}
			if (100 * dist / range > 90) {
				rangefactor += 10; 
			}
			if (100 * dist / range > 95) {
				rangefactor += 10; 
			}
		} else if (range > 3) {
			if (100 * dist / range > 60) {
				rangefactor += 10;
			}
			if (100 * dist / range > 80) {
				rangefactor += 10;
			}
			if (100 * dist / range > 95) {
				rangefactor += 10;
			}
		}
		return rangefactor;
	}
}
