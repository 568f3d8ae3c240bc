/*
 * Runs the player's turn interface in a grid fight: it shows a player's quick-action buttons and
 * valid targets, turns a quick-action click into either an immediate effect or a target-selection
 * state, and undoes that state on abort. show_playertargets paints a marker on tile layer 8 for
 * each valid target and stores a TileClickReaction for it in clickable_tiles under the key "x,y".
 * act_on_quickactionclick takes the mana, cooldown or daily use and the timer cost first. When a
 * target is still needed, it fills the aborting_* fields so abort_Btn_clicked can refund that cost
 * and call fightturn again. Rejected skill clicks go through that same abort path, and small
 * helpers move units and measure visible distance to players.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SpriteTile;

public partial class FightSceneManagement : ManagersThatResizeStuff
{
	/// <summary>
	/// Marks the tiles a player may click for one action type and records what each click does;
	/// a_type picks the rule set and a_target narrows it. Because entries are keyed by "x,y", a
	/// later entry on the same tile replaces an earlier one. If a_type matches no branch below,
	/// nothing is added.
	/// </summary>
	public void show_playertargets(bool start_with_empty_tiletargetlist, int pl, string a_type, int a_range, string a_target, bool lineofsight_exempt, bool abortable_attack)
	{
		// Passing false keeps earlier markers and reactions, so several calls can build up one
		// combined target set.
		if(start_with_empty_tiletargetlist){
			clear_clickable_tiles_and_related_graphics();
		}
		
		// Marker mode ignores range and line of sight: every active monster becomes a target with
		// factor 1.
		if(a_type.Equals("marker"))
		{
			for(int x=calculator.active_monsters_and_their_ID.Count-1 ; x> -1 ; x--)
			{
				int m = 0+calculator.active_monsters_and_their_ID[x];
				
				TileClickReaction new_tilereaction = new TileClickReaction(true);
				new_tilereaction.factor=1;
				new_tilereaction.targetid=m;
				new_tilereaction.targettype="monster";
				new_tilereaction.tilelayer_I_am_visible_in=8;
				new_tilereaction.reaction="marker";
				
				//VIEW MARKER RED
				Tile.SetTile(new Int2(  calculator.all_monsters[m].posx  , calculator.all_monsters[m].posy  ),8,11,180);
				
				//SAVE REACTION
				string newdictkey = ""+calculator.all_monsters[m].posx+","+calculator.all_monsters[m].posy;
				clickable_tiles[newdictkey] = new_tilereaction;
				
			}
			
		}else if(a_type.Equals("normal"))
		{
			// Copies the acting player's position once, so every monster in the loop is measured
			// from the same point.
			int player_x = 0+calculator.fight_playerdata[pl].posx;
			int player_y = 0+calculator.fight_playerdata[pl].posy;
			
			int currentrange = 0;
			int range = 0+a_range;
			
			for(int x=calculator.active_monsters_and_their_ID.Count-1 ; x> -1 ; x--)
			{
				int m = 0+calculator.active_monsters_and_their_ID[x];
				// Manhattan distance, for example player (3,4) and monster (5,7) give 2+3 = 5.
				currentrange = Mathf.Abs(player_x-calculator.all_monsters[m].posx)+Mathf.Abs(player_y-calculator.all_monsters[m].posy);
				// Same as currentrange <= range, so a monster exactly at the edge of the range
				// still counts.
				if(currentrange<range+1)
				{
					bool targetallowed = false;
					// Undead and exorcise targeting keep only monsters flagged as undead, while
					// any other a_target accepts every monster in range.
					if(a_target.Equals("undead") || a_target.Equals("exorcise"))
					{
						if(calculator.all_monsters[m].mc.is_it_an_undead){
							targetallowed = true;
						}
					}else{
						targetallowed=true;
					}
					
					if(targetallowed)
					{
						int mx = 0+calculator.all_monsters[m].posx;
						int my = 0+calculator.all_monsters[m].posy;
						
						// Only targets more than one step away are scored for line of sight and
						// range; adjacent targets take the plain branch below.
						if(currentrange>1)
						{
							// Arena coordinates start at 1 (the area loop below clamps to 1), so a
							// position under 1 is logged before the line-of-sight call.
							if(mx<1 || player_x<1 || my<1 || player_y<1){
								Debug.LogError("los calc done with player at "+player_x+","+player_y+"  and monster target "+mx+","+my);
							}
							
							int los_calc_result = calculator.calc_lineofsightfactor(player_x,player_y, mx,my, true);
							TileClickReaction new_tilereaction2 = new TileClickReaction(true);
							//factors to success
							int range_calc_result = calculator.set_rangefactor(range,currentrange);
							// The line-of-sight and range factors are added, then clamped to
							// 0..100, so an out-of-range sum cannot pick a marker outside the ten
							// tiles below.
							int factorsum = los_calc_result+range_calc_result;
							// An exempt action ignores blocking, and only the range factor counts.
							if(lineofsight_exempt){factorsum=range_calc_result;}
							factorsum = Mathf.Max(0,Mathf.Min(100,factorsum));
							// Maps the clamped factor to a bucket from 0 to 10, for example 47
							// gives 4, so the marker tile is 124.
							int color_factor = Mathf.Max(0,Mathf.Min(10,factorsum/10));
							int m_to_show = 120+color_factor;
							// A factor that reaches 100 gives bucket 10, and that monster gets
							// neither a marker nor a reaction from this call.
							if(color_factor<10) //means 100% will be shown in default color, even if addition was bigger
							{
								new_tilereaction2.factor=factorsum;
								new_tilereaction2.targetid=m;
								new_tilereaction2.targettype="monster";
								new_tilereaction2.tilelayer_I_am_visible_in=8;
								// Exorcise wins over abortable_attack, so it keeps its own
								// reaction even though it is always started as abortable.
								if(a_target.Equals("exorcise")){
									new_tilereaction2.reaction="exorcise";
								}else if(abortable_attack)
								{
									new_tilereaction2.reaction="abortable_los";
								}else{
									new_tilereaction2.reaction="attack_los";
								}
								
								//VIEW MARKER RED
								Tile.SetTile(new Int2(  mx  , my  ),8,11,m_to_show);
								
								//SAVE REACTION
								string newdictkey = ""+mx+","+my;
								clickable_tiles[newdictkey] = new_tilereaction2;
							}
							
						}else{ 
							//PLAYER NEXT TO TARGET
							TileClickReaction new_tilereaction3 = new TileClickReaction(true);
							// Adjacent attacks store factor 0, and their reaction name comes only
							// from a_target and abortable_attack.
							new_tilereaction3.factor=0;
							if(a_target.Equals("exorcise")){
								new_tilereaction3.reaction="exorcise";
							}else if(a_target.Equals("shoulder bash")){
								new_tilereaction3.reaction="shoulder bash";
							}else if(a_target.Equals("shield bash")){
								new_tilereaction3.reaction="shield bash";
							}else if(abortable_attack)
							{
								new_tilereaction3.reaction="abortable";
							}else{
								new_tilereaction3.reaction="attack";
							}
							new_tilereaction3.targetid=m;
							new_tilereaction3.targettype="monster";
							new_tilereaction3.tilelayer_I_am_visible_in=8;
							
							//VIEW MARKER RED
							Tile.SetTile(new Int2(  mx  , my  ),8,11,180);
							
							//SAVE REACTION
							string newdictkey = ""+mx+","+my;
							clickable_tiles[newdictkey] = new_tilereaction3;
						}
					}
				}
			}
		}else if(a_type.Equals("help"))
		{
			// "friend" leaves out the acting player pl, while "any player" lets a player target
			// themself.
			if(a_target.Equals("friend") || a_target.Equals("any player"))
			{
				for(int x=0 ; x<6 ; x++)
				{
					// Only living players in the six slots are checked, and the range test below
					// uses distance_pl_to_pl rather than line of sight.
					if(calculator.fight_playerdata[x].status.Equals("alive")&&(a_target.Equals("any player")||x!=pl)){
						int dist = calculator.distance_pl_to_pl(pl,x);
						if(dist<=a_range){
							// The player index is added to whichplayerisavalidspelltarget as well
							// as to the tile dictionary.
							whichplayerisavalidspelltarget.Add(x);
							TileClickReaction new_tilereaction4 = new TileClickReaction(true);
							new_tilereaction4.factor=0;
							new_tilereaction4.reaction="abortable";
							new_tilereaction4.targetid=x;
							new_tilereaction4.targettype="player";
							new_tilereaction4.tilelayer_I_am_visible_in=8;
							//VIEW MARKER RED
							Tile.SetTile(new Int2(  calculator.fight_playerdata[x].posx  , calculator.fight_playerdata[x].posy  ),8,11,180);
							
							//SAVE REACTION
							string newdictkey = ""+calculator.fight_playerdata[x].posx+","+calculator.fight_playerdata[x].posy;
							clickable_tiles[newdictkey] = new_tilereaction4;
						}
					}
				}
			}else{
				Debug.LogError("unnown HELP a_target: "+a_target);
			}
		}else if(a_type.Equals("areaimpact"))
		{
			int px = 0+calculator.fight_playerdata[pl].posx;
			int py = 0+calculator.fight_playerdata[pl].posy;
			if(a_target.Equals("tiles_in_range"))
			{
				int range = 0+a_range;
				// Walks a diamond of Manhattan radius range around the player, clipped to the
				// arena's 1..size bounds on both axes.
				for(int x=Mathf.Max(1,px-range) ; x<1+Mathf.Min(calculator.arenasize_x,px+range) ; x++)
				{
					// The vertical reach shrinks as x moves away from px; for example range 2 and
					// px 5 give reach 0 at x 3 and reach 2 at x 5.
					int rangeaddition = range-Mathf.Abs(px-x);
					for(int y=Mathf.Max(1,py-rangeaddition) ; y<1+Mathf.Min(calculator.arenasize_y,py+rangeaddition) ; y++)
					{
						int al_calc_result = 0;
						// al_calc_result is set to 0 just above, so this branch runs for every
						// tile in the diamond.
						if(al_calc_result<100){ //means 0% color will be shown
							TileClickReaction new_tilereaction = new TileClickReaction(true);
							new_tilereaction.factor=0;
							new_tilereaction.reaction="areaattack";
							new_tilereaction.targetid=-1;
							new_tilereaction.targettype="tile";
							new_tilereaction.tilelayer_I_am_visible_in=8;
							//VIEW MARKER RED
							Tile.SetTile(new Int2(  x  , y  ),8,11,180);
							
							//SAVE REACTION
							string newdictkey = ""+x+","+y;
							clickable_tiles[newdictkey] = new_tilereaction;
						}
					}
				}
			}else{
				Debug.LogError("unnown AREAIMPACT a_target: "+a_target);
			}
		}else if(a_type.Equals("teleport")&&a_target.Equals("shadow")){
			// Teleport targets are the tiles returned by QA_script.shadows_in_range; each becomes
			// a tile target with no id.
			List<Int2> shadowlocations = QA_script.shadows_in_range(pl,a_range);
			foreach(Int2 shadowlocation in shadowlocations)
			{
				TileClickReaction new_tilereaction = new TileClickReaction(true);
				new_tilereaction.factor=0;
				new_tilereaction.reaction="teleport";
				new_tilereaction.targetid=-1;
				new_tilereaction.targettype="tile";
				new_tilereaction.tilelayer_I_am_visible_in=8;
				//VIEW MARKER RED
				Tile.SetTile(shadowlocation,8,11,180);
				
				//SAVE REACTION
				string newdictkey = ""+shadowlocation.x+","+shadowlocation.y;
				clickable_tiles[newdictkey] = new_tilereaction;
			}
		}
	}//emd of show playertargets
	
	
	
	
	/// <summary>
	/// Refreshes the nine quick-action slots of player pl from that player's plquickactions, hiding
	/// slots marked "--free--".
	/// </summary>
	private void update_quickactiondisplay(int pl)
	{
		for(int x=0;x<9;x++)
		{
			quickaction thisqa = players[pl].plquickactions[x];
			if(thisqa.actiontype.Equals("--free--"))
			{
				QuickActionButtons[x].SetActive(false);
			}else{
				if(thisqa.actiontype.Equals("spell")){
					// Spell slots show the spell picture, a level overlay and a charge count
					// worked out from current mana.
					QuickActionImages[x].GetComponent<Image>().sprite = pic_ref.spell_pics[thisqa.skillspellnumber];
					QuickActionLeveloverlays[x].GetComponent<Image>().sprite =  pic_ref.give_romannumber_overlay(thisqa.skillspelllevel);
					int thespellsmana = spell_ref.manacost_by_level(thisqa.skillspellnumber,thisqa.skillspelllevel);
					// Charges are whole casts affordable now, for example 25 mana at cost 10 gives
					// 2; Max(1, ...) keeps a zero cost from dividing by zero.
					int charges = players[pl].plsp/Mathf.Max(1,thespellsmana);
					QuickActionRechargeoverlays[x].GetComponent<Image>().sprite = pic_ref.give_charges_overlay(charges);
					QuickActionRechargeoverlays[x].SetActive(true);
				}else if(thisqa.actiontype.Equals("cooldown")){
					QuickActionImages[x].GetComponent<Image>().sprite = pic_ref.skill_pics[thisqa.skillspellnumber];
					QuickActionLeveloverlays[x].GetComponent<Image>().sprite =  pic_ref.give_romannumber_overlay(thisqa.skillspelllevel);
					int maxcooldown = skill_ref.cooldailynumber_for_skilllevel(thisqa.skillspellnumber,thisqa.skillspelllevel);
					// The cooldown overlay compares the tracker value for this skill with the
					// maximum from skill_ref for the slot's level.
					QuickActionRechargeoverlays[x].GetComponent<Image>().sprite = pic_ref.give_rechargestate_overlay(players[pl].plskillcooldailytracker[thisqa.skillspellnumber],maxcooldown);
					QuickActionRechargeoverlays[x].SetActive(true);
				}else if(thisqa.actiontype.Equals("daily")){
					QuickActionImages[x].GetComponent<Image>().sprite = pic_ref.skill_pics[thisqa.skillspellnumber];
					QuickActionLeveloverlays[x].GetComponent<Image>().sprite =  pic_ref.give_romannumber_overlay(thisqa.skillspelllevel);
					// Daily slots show the tracker value itself as the remaining charge count.
					QuickActionRechargeoverlays[x].GetComponent<Image>().sprite = pic_ref.give_charges_overlay(players[pl].plskillcooldailytracker[thisqa.skillspellnumber]);
					QuickActionRechargeoverlays[x].SetActive(true);
				}else{
					Debug.LogError("unsupported quickaction type: "+thisqa.actiontype);
				}
				// The button is shown for any type other than "--free--", including one that only
				// logged an error above.
				QuickActionButtons[x].SetActive(true);
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Opens the default turn state for player pl: highlight, wait and log buttons, quick actions,
	/// and normal attack targets in attackrange.
	/// </summary>
	private void show_playeractionchoices_and_targets(int pl)
	{
		overlay_highlight[pl].SetActive(true);
		WAITactionBtn.SetActive(true);
		FightLogBtn.SetActive(true);
		
		// Flee is offered only while the player stands on an edge row or column of the arena.
		if(calculator.fight_playerdata[pl].posx == 1 || calculator.fight_playerdata[pl].posy == 1 || calculator.fight_playerdata[pl].posx == arenasize_x || calculator.fight_playerdata[pl].posy == arenasize_y){
			FLEEactionBtn.SetActive(true);
		}else{
			FLEEactionBtn.SetActive(false);
		}
		QuickActionsPanel.SetActive(true);
		SelectOrAbortPanel.SetActive(false);
		update_quickactiondisplay(pl);
		// Starts from an empty target set and marks ordinary, non-abortable foe attacks that
		// respect line of sight.
		show_playertargets(true, pl , "normal" , attackrange, "foe",false,false);
	}
	
	
	
	
	/// <summary>
	/// Cancels the pending action that was set up by act_on_quickactionclick and gives back what it
	/// cost, using the aborting_* fields. It then resumes the fight loop.
	/// </summary>
	public void abort_Btn_clicked()
	{
		// Player input is blocked while the refund and display update run, and allowed again just
		// before fightturn.
		accepting_player_input = false;
		bool repeat_turn = true;
		if(aborting_type.Equals("spell")){
			// Gives back the mana that was taken when the spell was clicked.
			players[playeraborting].plsp = players[playeraborting].plsp + aborting_manacost;
		}else if(aborting_type.Equals("daily")){
			// Returns the daily use that the click removed with add_to_tracker(-1).
			players[playeraborting].add_to_tracker(aborting_skillspellnumber,1);
		}else if(aborting_type.Equals("cooldown")){
			// Resets the cooldown tracker, which the cooldown branch requires to be below 1 before
			// a skill can start.
			players[playeraborting].plskillcooldailytracker[aborting_skillspellnumber]=0;
		}else if(aborting_type.Equals("marker")){
			// A marker abort only closes the choice display and does not roll back the timer.
			hide_playeractionchoices();
			repeat_turn = false;
		}else{
			Debug.LogWarning("error. invalid aborting_type: "+aborting_type);
		}
		if(repeat_turn){
			// Takes back the time cost stored with the aborted action, so the same player's turn
			// is offered again.
			calculator.fight_playerdata[playeraborting].playertimer = calculator.fight_playerdata[playeraborting].playertimer-aborting_timecost;
		}
		update_playerdisplay(playeraborting);
		abortbutton_showing=false;
		accepting_player_input=true;
		fightturn();
	}

	
	
	
	/// <summary>
	/// Switches the interface to target selection, leaving the select/abort panel as the only
	/// control panel.
	/// </summary>
	private void hide_all_but_AbortBtn_and_clickabletargets()
	{
		QuickActionsPanel.SetActive(false);
		SelectOrAbortPanel.SetActive(true);
		WAITactionBtn.SetActive(false);
		FLEEactionBtn.SetActive(false);
		FightLogBtn.SetActive(false);
	}
	
	
	
	/// <summary>
	/// Handles a click on quick-action slot qac for the acting player. It pays the cost, then
	/// either runs the effect and calls fightturn, or shows targets and arms the abort state. A
	/// skill click that is refused after its cost was taken is undone through abort_Btn_clicked.
	/// </summary>
	public void act_on_quickactionclick(int qac)
	{
		int pl = 0+playeracting;
		quickaction thisqa = players[pl].plquickactions[qac];
		if(thisqa.actiontype.Equals("spell"))
		{
			int thespellnumber = 0+thisqa.skillspellnumber;
			int thespelllevel = 0+thisqa.skillspelllevel;
			
			//pay manacost
			int thespellsmana = spell_ref.manacost_by_level(thespellnumber,thespelllevel);
			// A spell with too little mana is refused before any mana or timer change, so no
			// refund is needed.
			if(players[pl].plsp<thespellsmana)
			{
				//REJECT CLICK because lack of manapoints
				show_message_short_retainer("Not enough mana to cast this spell.");
			}else{ 
			//REALIZE CLICK
				players[pl].plsp=players[pl].plsp-thespellsmana;
				
				//set up for execution of spells
				calculator.increase_playertimer_for_spelluse(pl,thespellnumber);
				
				// Each spell either shows targets and sets abortbutton_showing to true, or runs at
				// once and sets it to false; the block after the switch reads that flag.
				switch (thespellnumber)
				{
				case 1: //heal
					abortbutton_showing=true; //spells that take a help  target of a player
					show_playertargets(true,pl,"help",99,"any player",false,true);
					break;
					
				case 2: //purge
					abortbutton_showing=true; //spells that take a help target of a player, ignoring range
					show_playertargets(true,pl,"help",99,"any player",false,true);
					break;
					
				case 3: //guard
					abortbutton_showing=true;
					show_playertargets(true,pl,"help",99,"any player",false,true);
					break;
					
				case 4: //super guard
					abortbutton_showing=true;
					show_playertargets(true,pl,"help",99,"any player",false,true);
					break;
					
				case 5: //holy shield
					abortbutton_showing=true;
					show_playertargets(true,pl,"help",99,"any player",false,true);
					break;
					
				case 6: //holy shell
					abortbutton_showing=true;
					show_playertargets(true,pl,"help",99,"any player",false,true);
					break;
					
					case 7: //swiftness
					abortbutton_showing=true;
					show_playertargets(true,pl,"help",99,"any player",false,true);
					break;
				
				
				case 8: //impact
					abortbutton_showing=true; //spells with area of impact
					// Impact radius grows by one for every two levels, for example level 3 gives 9
					// + 1 = 10.
					int rangeofimpactspell = 9+(thespelllevel/2);
					show_playertargets(true,pl,"areaimpact",rangeofimpactspell,"tiles_in_range",false,true);
					break;
				
				case 9: //weakening strike
					// Weakening strike range is 2 plus (level+1)/3, for example level 5 gives 2 +
					// 2 = 4.
					int addon = (thespelllevel+1)/3 ;  int invrange = 2+addon;
					// Targets are only shown when some monster is within invrange, checked through
					// shortest_distance_to_any_monstersnexttoplayer.
					if(calculator.shortest_distance_to_any_monstersnexttoplayer(pl)<invrange+1){
						abortbutton_showing=true;
						show_playertargets(true,pl,"normal",invrange,"foe",false,true);
					}else{
						show_message_short_retainer("There is no target in range (which is "+invrange+").");
					}
					break;
					
				case 11: //slow shadow
					abortbutton_showing=true;
					show_playertargets(true,pl,"normal",99,"foe",false,true);
					break;
								
				case 12: //mute shadow
					abortbutton_showing=true;
					show_playertargets(true,pl,"normal",99,"foe",false,true);
					break;
					
				case 14: //mend
					abortbutton_showing=true;
					show_playertargets(true,pl,"help",99,"any player",false,true);
					break;
				
				case 15: //acidic touch
					abortbutton_showing=true;
					show_playertargets(true,pl,"normal",99,"foe",false,true);
					break;
					
				case 16: //acid explosion
					abortbutton_showing=true;
					show_playertargets(true,pl,"areaimpact",9+(thespelllevel/2),"tiles_in_range",false,true);
					break;
					
				case 17: //dissolve armor
					abortbutton_showing=true;
					show_playertargets(true,pl,"help",99,"any player",false,true);
					break;
				
				case 19: //ignite
					abortbutton_showing=false; //spells that execute immediately
					QA_script.execute_ignite_spell(pl,thespelllevel);
					fightturn();
					break;
					
					case 21: //holy smite
					abortbutton_showing=false;
					// Only one Holy Smite effect per player is allowed at a time.
					if(calculator.no_fightspell_with_this_spellid_already(pl,thespellnumber)){
						QA_script.execute_holysmite_spell(pl,thespelllevel);
						update_fightspelldisplay();
						fightturn();
					}else{
						// This refusal has no abort state to fall back on, so mana and spell time
						// are given back here directly.
						players[pl].plsp=players[pl].plsp+thespellsmana;
						calculator.fight_playerdata[pl].playertimer = calculator.fight_playerdata[pl].playertimer-calculator.what_is_spell_timecost(pl,thespellnumber);
						show_message_short_retainer("There is already a Holy Smite effect active for "+players[pl].playername+".");
					}
					break;
					
					case 22://quiver
					int invrangequiv = 1;
					if(calculator.shortest_distance_to_any_monstersnexttoplayer(pl)<invrangequiv+1){
						abortbutton_showing=true;
						show_playertargets(true,pl,"normal",invrangequiv,"foe",false,true);
					}else{
						show_message_short_retainer("There is no target in range (which is "+invrangequiv+").");
					}
					break;					
					
				case 34: //magic rupture
					abortbutton_showing=false;
					QA_script.execute_magicrupture_spell(pl,thespelllevel);
					fightturn();
					break;
					
				case 38: //shadow summon
					abortbutton_showing=true;
					show_playertargets(true,pl,"areaimpact",99,"tiles_in_range",false,true);
					break;
					
				case 42: //shadow call
					abortbutton_showing=true;
					show_playertargets(true,pl,"normal",99,"foe",false,true);
					break;
					
				case 47: //healing aura
					abortbutton_showing=false;
					QA_script.execute_healingaura_spell(pl,thespelllevel);
					fightturn();
					break;
				
				default:
					Debug.LogError("spell "+thisqa.skillspellnumber+" not expected in quickaction click");
					break;
				}//end of switch:spellnumber
				
				//update mana
				update_playerdisplay(pl);
				// Stores the spell's mana and time cost so abort_Btn_clicked can refund exactly
				// this cast.
				if(abortbutton_showing)
				{
					hide_all_but_AbortBtn_and_clickabletargets();
					ChooseTargetTypeText.GetComponent<Text>().text = "" + thisqa.actionname;

					//setup abortable
					aborting_manacost = 0+thespellsmana;
					aborting_timecost = calculator.what_is_spell_timecost(pl,thespellnumber);
					playeraborting = 0+pl;
					aborting_type = "spell";
					aborting_level = thespelllevel;
					aborting_skillspellnumber = thespellnumber;
				}
			}
			
			
		}else if(thisqa.actiontype.Equals("cooldown"))
		{
			// Set when a skill is refused after its cost was paid; it triggers the abort refund
			// once the abort fields are filled in.
			bool rejectclick = false;
			int theskillnumber = 0+thisqa.skillspellnumber;
			int thecurrentuses = players[pl].what_is_tracker(theskillnumber);
			// A cooldown skill can start only while its tracker is below 1; otherwise the click
			// does nothing.
			if(thecurrentuses<1)
			{
				//set up for execution of cooldown skills
				calculator.increase_playertimer_for_skilluse(pl,theskillnumber);
				// The use is recorded before the switch, so a refused skill depends on the abort
				// path to reset the tracker.
				calculator.record_a_rechargeable_skilluse(pl,theskillnumber);
				abortbutton_showing=false;
				// The skill level used is the highest that the player's proficiency allows in this
				// skill.
				int  theskilllevel = skill_ref.max_skilllevel_at_prof(theskillnumber,players[pl].what_is_skill_prof(theskillnumber,true));
				
				switch (theskillnumber)
				{
				case 16: //taunting
					// Taunt is refused while any monster already carries a Taunt effect.
					if(calculator.no_allmon_fightspell_with_this_skillid_already(theskillnumber)){
						QA_script.execute_taunt_skill(pl,theskilllevel,false);
						update_fightspelldisplay();
						fightturn();
					}else{
						abortbutton_showing=true;
						show_message_short_retainer("There is already an active Taunt effect.");
						rejectclick = true;
					}
					break;
					
				case 20: //hardening
					QA_script.execute_harden_up_skill(pl,theskilllevel,false);
					update_fightspelldisplay();
					fightturn();
					break;
					
				case 22: //sprint
					abortbutton_showing=true;
					ChooseTargetTypeText.GetComponent<Text>().text = "SPRINT DIRECTION";
					show_playertargets(true,pl,"teleport",1,"shadow",true,true);
					break;
				
				case 26: //shield bash
					abortbutton_showing=true;
					ChooseTargetTypeText.GetComponent<Text>().text = "SHIELD BASH";
					// Shield bash needs both the right equipment and a monster exactly one step
					// away.
					if(players[pl].can_I_shield_bash(true,false))
					{
						if(calculator.shortest_distance_to_any_monstersnexttoplayer(pl)==1)
						{
							show_playertargets(true,pl,"normal",1,"shield bash",false,true);
						}else{
							show_message_short_retainer("There is no target in close range.");
							rejectclick = true;
						}
					}else{
						show_message_short_retainer("You are not equipped to do a shield bash.");
						rejectclick = true;
					}
					break;
				
				case 27: //shoulder bash
					abortbutton_showing=true;
					ChooseTargetTypeText.GetComponent<Text>().text = "SHOULDER BASH";
					if(calculator.shortest_distance_to_any_monstersnexttoplayer(pl)==1)
					{
						show_playertargets(true,pl,"normal",1,"shoulder bash",false,true);
					}else{
						show_message_short_retainer("There is no target in close range.");
						rejectclick = true;
					}
					break;
				
				case 31: //assault
					abortbutton_showing=true;
					show_playertargets(true,pl,"normal",99,"foe",false,true);
					break;
					
				case 33: //tank stance
					QA_script.execute_tank_stance_skill(pl,theskilllevel,false);
					update_fightspelldisplay();
					fightturn();
					break;
				
				default:
					Debug.LogError("skill "+thisqa.skillspellnumber+" not expected in quickaction click");
					break;
				}//end of switch:skillnumbers
				
				
				// Each refusal branch above sets abortbutton_showing, so these fields are filled
				// in before abort_Btn_clicked reads them below.
				if(abortbutton_showing)
				{
					hide_all_but_AbortBtn_and_clickabletargets();
					ChooseTargetTypeText.GetComponent<Text>().text = "" + thisqa.actionname;
					
					//setup abortable
					aborting_manacost = 0;
					aborting_timecost = calculator.what_is_skill_timecost(pl,theskillnumber);
					playeraborting = 0+pl;
					aborting_type = "cooldown";
					aborting_level = theskilllevel;
					aborting_skillspellnumber = 0+theskillnumber;
				}
				if(rejectclick){
					abort_Btn_clicked();
				}
			}
			
		}else if(thisqa.actiontype.Equals("daily"))
		{
			int theskillnumber = 0+thisqa.skillspellnumber;
			bool rejectedclick =false;
			// A daily skill needs at least one use left; the use is taken before the switch and
			// returned by the abort path if the skill is refused.
			if(players[pl].what_is_tracker(theskillnumber)>0)
			{
				//set up for execution daily skill
				calculator.increase_playertimer_for_skilluse(pl,theskillnumber);
				players[pl].add_to_tracker(theskillnumber,-1);
				int  theskilllevel = skill_ref.max_skilllevel_at_prof(theskillnumber,players[pl].what_is_skill_prof(theskillnumber,true));
				switch (theskillnumber)
				{
				case 12: //rage
					if(calculator.no_fightspell_with_this_skillid_already(pl,theskillnumber,false)){
						
						QA_script.execute_rage_skill(pl,theskilllevel,false);
						update_fightspelldisplay();
						fightturn();
					}else{
						abortbutton_showing=true;
						show_message_short_retainer("There is already a Rage effect active.");
						rejectedclick = true;
					}
					break;
					
				case 13: //determined attack
					abortbutton_showing=true;
					ChooseTargetTypeText.GetComponent<Text>().text = "DETERMINED ATTACK";
				
					if(calculator.no_fightspell_with_this_skillid_already(pl,theskillnumber,false)){
						if(anyone_attackable()){
							QA_script.execute_determination_skill(pl,theskilllevel,false);
							update_fightspelldisplay();
							fightturn();
						}else{
							show_message_short_retainer("There is no target to use a Determination boost on.");
							rejectedclick = true;
						}
					}else{
						show_message_short_retainer("There is already a Determination boost active.");
						rejectedclick = true;
					}
					break;
					
				case 14: //shadow step
					abortbutton_showing=true;
					show_playertargets(true,pl,"teleport",theskilllevel+4,"shadow",true,true);
					break;
				
				case 17: //divine favour
					QA_script.execute_divine_favour_skill(pl,theskilllevel,false);
					update_fightspelldisplay();
					fightturn();
					break;
				
				case 18: //exorcise
					abortbutton_showing=true;
					// Exorcise range is 2 plus level/3, for example level 6 gives 4, and it
					// ignores line of sight.
					int maxrange = 2+(theskilllevel/3);
					show_playertargets(true,pl,"normal",maxrange,"exorcise",true,true);
					break;
				
				case 19: //repulsion (the only aoe that doesnt damage player)
					// Repulsion needs a monster at distance 0 or 1, that is, adjacent.
					if(calculator.shortest_distance_to_any_monstersnexttoplayer(pl)<2)
					{
						// If this skill ends the fight, victory is declared and the method returns
						// before the abort block, so fightturn is not called.
						bool isfightover = QA_script.execute_repulsion_skill(pl,theskilllevel,false);
						update_fightspelldisplay();
						if(!isfightover)
						{
							fightturn();
						}else{
							fightoutcome = "victory";
							declare_victory();
							return;
						}
					}else{
						abortbutton_showing=true;
						show_message_short_retainer("There is no enemy adjacent to you.");
						rejectedclick = true;
					}
					break;
				
				case 21: //unearthly surge
					// Refused when mana is already at its maximum.
					if(players[pl].plsp<players[pl].plspmax){
						//experimental state
						QA_script.execute_dark_channeling_skill(pl,theskilllevel,false);
						update_fightspelldisplay();
						fightturn();
					}else{
						abortbutton_showing=true;
						show_message_short_retainer("You already have full mana.");
						rejectedclick = true;
					}
					break;
					
				case 25: //holychant
					if(calculator.no_fightspell_with_this_skillid_already(pl,theskillnumber,true))
					{
						QA_script.execute_holychant_skill(pl,theskilllevel,false);
						Debug.Log("allowed, no holy chant from player "+pl+" before");
						update_fightspelldisplay();
						fightturn();
					}else{
						abortbutton_showing=true;
						show_message_short_retainer("This player still has a holy chant active.");
						rejectedclick = true;
					}
					break;
				
				case 28: //guardup
					abortbutton_showing=true;
					bool friendnear = false;
					// Looks for a living player other than pl who is exactly one step away; only
					// then are help targets with range 1 shown.
					for(int x=0; x<6 ; x++)
					{
						if(x!=pl&&calculator.distance_pl_to_pl(pl,x)==1&&calculator.fight_playerdata[x].status.Equals("alive")){
							friendnear = true;
						}
					}
					if(friendnear){
						abortbutton_showing=true;
						show_playertargets(true,pl,"help",1,"friend",false,true);
					}else{
						show_message_short_retainer("No player close.");
						rejectedclick = true;
					}
					break;
					
				case 38: //venom mastery
					if(calculator.no_fightspell_with_this_skillid_already(pl,theskillnumber,false)){
						int eqwa = 0+players[pl].platwillaction_weaponid;
						// A weapon id of -1 here means the player is unarmed, and the poison boost
						// is refused.
						if(eqwa==-1){
							abortbutton_showing=true;
							show_message_short_retainer("You cannot use poison in unarmed combat.");
							rejectedclick = true;
						}else{
							QA_script.execute_poisonboost_skill(pl,theskilllevel,false);
							update_fightspelldisplay();
							fightturn();
						}
					}else{
						abortbutton_showing=true;
						show_message_short_retainer("You have already poisoned your weapon.");
						rejectedclick = true;
					}
					break;
					
				default:
					Debug.LogError("skill "+thisqa.skillspellnumber+" not expected in quickaction click");
					break;
				}//end of switch: skillnumbers dailiy
				
				
				if(abortbutton_showing)
				{
					hide_all_but_AbortBtn_and_clickabletargets();
					ChooseTargetTypeText.GetComponent<Text>().text = "" + thisqa.actionname;

					//setup abortable
					aborting_manacost = 0;
					aborting_timecost = calculator.what_is_skill_timecost(pl,theskillnumber);
					playeraborting = 0+pl;
					aborting_type = "daily";
					aborting_level = theskilllevel;
					aborting_skillspellnumber = 0+theskillnumber;
				}
				// The abort fields set just above supply the refund, so this call must come after
				// them.
				if(rejectedclick){
					//cancel everything immediatly
					abort_Btn_clicked();
				}
			}else{
				Debug.LogError("no daily use left but click was processed... skill: "+theskillnumber);
			}
		}else{
			Debug.LogError("invalvid quickaction type clicked: "+thisqa.actiontype);
		}
	}
	
	
	
	/// <summary>
	/// Marks the acting player's tile on the same tile layer used for target markers and shows that
	/// player's overlay highlight.
	/// </summary>
	private void setactinghighlight(int pl)
	{
		Tile.SetTile(new Int2(  calculator.fight_playerdata[pl].posx  , calculator.fight_playerdata[pl].posy  ),8,11,189);//189 ist gruen
		overlay_highlight[pl].SetActive(true);
	}
	
	
	
	
	
	/// <summary>
	/// Works out this turn's attackrange from the player's base range and the percent range_plus of
	/// the weapon action they will use. It also resets sprintfactor.
	/// </summary>
	private void set_playeraction_start_details(int pl)
	{
		attackrange = players[pl].plattackrange;
		
		//get weaponaction index
		string nameforsearch = players[pl].platwillaction_name;
		int actionnum = waction_ref.index_of_weaponaction(nameforsearch);
		int range_buff = 0+waction_ref.weaponactions_data[actionnum].range_plus;//his is always in % e.g. -50 +25
		
		// Integer math truncates, for example range 4 with -50 gives 2, and range 3 with +25 gives
		// 375/100 = 3.
		attackrange = attackrange*(100+range_buff)/100;
		sprintfactor = 0;
	}
	
	
	

	/// <summary>
	/// Visuals are cleared before the position changes so the old tile is cleaned up, then redrawn
	/// at the new one before conditions are updated.
	/// </summary>
	public void move_monster_to(int mid,int newx , int newy)
	{
		calculator.clear_monstervisuals(mid);
		calculator.all_monsters[mid].posx = newx;
		calculator.all_monsters[mid].posy = newy;
		calculator.draw_monster_using_ALLMONID(mid);
		calculator.update_monsterconditions(mid);
	}

	
	
	/// <summary>
	/// Same clear, move and redraw order as for monsters, and all monster hp bars are refreshed
	/// afterwards.
	/// </summary>
	private void move_player_to(int pl,int newx , int newy)
	{
		clear_playervisuals(pl);
		calculator.fight_playerdata[pl].posx = newx;
		calculator.fight_playerdata[pl].posy = newy;
		draw_player(pl);
		update_playerconditions(pl);
		calculator.update_all_monsterhpbars();
	}

	
	
	/// <summary>
	/// Returns the Manhattan distance from monster mid to the nearest living player it can reach or
	/// see, or 99 if there is none.
	/// </summary>
	public int distancetonextplayer(int mid)
	{
		int shortestrange = 99;
		int xtocheck = 0+calculator.all_monsters[mid].posx;
		int ytocheck = 0+calculator.all_monsters[mid].posy;
		int currentrangelength = 0;
		for(int x=0 ; x<6 ; x++)
		{
			if(calculator.fight_playerdata[x].status.Equals("alive"))
			{
				int xteammem = 0+calculator.fight_playerdata[x].posx;
				int yteammem = 0+calculator.fight_playerdata[x].posy;
				currentrangelength = Mathf.Abs(xtocheck-xteammem)+Mathf.Abs(ytocheck-yteammem);
				// Only a distance shorter than the best so far is checked, so the line-of-sight
				// call is skipped for players who could not improve the result.
				if(currentrangelength<shortestrange)
				{
					// Adjacent players count without a line-of-sight check; farther players count
					// only if the blocking factor is below 99.
					if(currentrangelength>1)
					{  
						if(xteammem<1 || xtocheck<1 || yteammem<1 || ytocheck<1){
							Debug.LogError("los calc done with monster at "+xtocheck+","+ytocheck+"  and player target "+xteammem+","+yteammem);
						}
					
						int blockingfactor = calculator.calc_lineofsightfactor(xtocheck,ytocheck,xteammem,yteammem,true);
						if(blockingfactor<99){ //99 values not good enough
							shortestrange = currentrangelength;
						}
					}else{
						shortestrange = currentrangelength;
					}
				}
			}
		}
		return shortestrange;
	}
}
