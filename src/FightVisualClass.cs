/*
 * Drives the visual side of a turn-based arena fight and the party's auto-tactics panel, reading
 * and writing state held on the FightSceneManagement in f_scene and on the Playerclass entries in
 * players. Spell impact helpers map tile offsets onto a 1-based arena grid, lay ash or snow on
 * empty overlay tiles, and spawn one-second particle clones placed relative to the arena centre in
 * screen space; a shared flag picks immediate or half-second prefabs. Projectiles come from a pool
 * reused round-robin. Each auto-tactics handler changes one setting of the player in
 * f_scene.autochoice_playershown and then calls display_autotactics, which redraws every control
 * and caches the previewed attack spell that the magic-attack choice commits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SpriteTile; // reference the plugin!

/// <summary>
/// A plain class with no base type and an empty constructor, so its public fields are filled by its
/// owner. Nearly every method reaches through f_scene, and many through DM or players, so those
/// must be set before any call.
/// </summary>
public class FightVisualClass
{
	/// <summary>
	/// Read only for its SaveLoadScript component. That component's fightpatricles_surpressed flag
	/// switches off most particle effects in this class; the death effect is the one particle
	/// method that ignores it.
	/// </summary>
	public GameObject DM; // assign in inspector!
	/// <summary>
	/// Supplies almost every UI object, prefab, camera, data table and counter used below. Methods
	/// here also write back into some of its fields: message_at_top,
	/// next_to_use_fightprojectileobject and autochoice_playershown.
	/// </summary>
	public FightSceneManagement f_scene; // assign in inspector!
	
	[HideInInspector]
	public List<Playerclass> players; // reference !! reference additional list, not separate arrays -> so sorting players results in sorted active_only_player_array as well !
	
	/// <summary>
	/// When true, the *_timing_per_previous_instructions dispatchers pick the half-second prefab
	/// instead of the immediate one. This class only reads it. Whatever value it holds applies to
	/// every impact shown until something outside this class changes it.
	/// </summary>
	public bool next_particle_effect_is_delayed;

	/// <summary>
	/// Id of the attack spell last previewed by display_autotactics. autochoices_choose_magicattack
	/// commits it only if it is 11, 12, 15, 19, 34 or 42. It starts at 0, so a magic-attack click
	/// before any redraw leaves the tactic unchanged and only redraws.
	/// </summary>
	private int spellid_magicattack_chosen;

	public FightVisualClass ()
	{
	}
	
	/// <summary>
	/// Fills the quick-action help panel for player index pl across exactly nine slots. The
	/// player's plquickactions needs at least nine entries. The four per-slot UI arrays in f_scene
	/// need at least nine entries too.
	/// </summary>
	public void show_fighthelp (int pl)
	{
		// The header is built from the upper-cased player name, so it reads "<NAME>'s QUICKACTIONS
		// ARE:" for every player shown.
		f_scene.FightHelpHeaderText.GetComponent<Text>().text = "" + players[pl].playername.ToUpper() + "'s QUICKACTIONS ARE:";
		for (int q =0; q<9; q++) {
			var QA = players[pl].plquickactions[q];
			// A slot whose actiontype is "--free--" gets the empty overlay picture and a hint
			// pointing to party view. Its quick-action button is neither shown nor hidden here, so
			// it keeps whatever active state it already had.
			if (QA.actiontype.Equals("--free--")) {
				f_scene.FightHelpQAImages[q].GetComponent<Image>().sprite = f_scene.pic_ref.give_EMPTY_overlaypic ();
				f_scene.FightHelpQANames[q].GetComponent<Text>().text = "EMPTY SLOT";
				f_scene.FightHelpQAShortDescriptions[q].GetComponent<Text>().text = "YOU CAN CHANGE QUICKACTIONS IN PARTY VIEW\n  --> SPELLS OR SKILLS --> QUICKACTIONS";
			} else {
				if (QA.actiontype.Equals("spell")) {
					int spellnumber_to_use = QA.skillspellnumber;
					f_scene.FightHelpQAImages[q].GetComponent<Image>().sprite = f_scene.pic_ref.spell_pics[spellnumber_to_use];
					// The displayed level is the highest spell level the player's proficiency
					// allows, and that level then sets the mana cost. If the roman conversion
					// returns II and the cost lookup returns 7, the label reads "<name> II" over
					// "(MANA COST: 7)".
					int its_level = f_scene.spell_ref.max_spelllevel_at_prof (spellnumber_to_use, players[pl].what_is_spell_prof (spellnumber_to_use, true));
					int its_manacost = f_scene.spell_ref.manacost_by_level (spellnumber_to_use, its_level);
					string its_level_as_roman = f_scene.skill_ref.what_is_roman_number (its_level);
					f_scene.FightHelpQANames[q].GetComponent<Text>().text = f_scene.spell_ref.spells_data[spellnumber_to_use].displayname_nobreak + " " + its_level_as_roman + "\n(MANA COST: " + its_manacost + ")"; 
					f_scene.FightHelpQAShortDescriptions[q].GetComponent<Text>().text = f_scene.spell_ref.spells_data[spellnumber_to_use].spellshortdescription;
				} else if (QA.actiontype.Equals ("cooldown") || QA.actiontype.Equals ("daily")) {
					int skillnumber_to_use = QA.skillspellnumber;
					f_scene.FightHelpQAImages[q].GetComponent<Image>().sprite = f_scene.pic_ref.skill_pics[skillnumber_to_use];
					// The skill level comes from the same proficiency lookup that the daily-use
					// count reads below. Both numbers therefore follow the player's current skill
					// proficiency.
					int its_level = f_scene.skill_ref.max_skilllevel_at_prof (skillnumber_to_use, players [pl].what_is_skill_prof (skillnumber_to_use, true));
					string its_level_as_roman = f_scene.skill_ref.what_is_roman_number (its_level);
					string its_skillname_for_button = f_scene.skill_ref.skills_data [skillnumber_to_use].displayname_nobreak;
					f_scene.FightHelpQAShortDescriptions [q].GetComponent<Text> ().text = f_scene.skill_ref.skills_data [skillnumber_to_use].skillshortdescription;
					if (QA.actiontype.Equals ("cooldown")) {
						f_scene.FightHelpQANames [q].GetComponent<Text> ().text = f_scene.skill_ref.skills_data [skillnumber_to_use].displayname_nobreak + " " + its_level_as_roman + "\n(COOLDOWN)";
					} else {
						// A daily skill appends how many uses per day its proficiency grants. If
						// cooldailynumber_for_skillprof returns 3, the label ends with "(3x PER
						// DAY)".
						int its_daily_amount = f_scene.skill_ref.cooldailynumber_for_skillprof (skillnumber_to_use, players [pl].what_is_skill_prof (skillnumber_to_use, true));
						f_scene.FightHelpQANames [q].GetComponent<Text> ().text = "" + its_skillname_for_button + " " + its_level_as_roman + "\n(" + its_daily_amount + "x PER DAY)";
					}
				} else {
					// Any other actiontype only logs an error. The slot's picture and texts keep
					// their previous contents, but the button below is still switched on.
					Debug.LogError ("unsupported quickaction type: " + QA.actiontype);
				}
				// Every slot that is not free gets its button activated, including one whose type
				// was unrecognised.
				f_scene.QuickActionButtons[q].SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Plays a directional sprint particle on the destination tile. This happens only for a move of
	/// exactly one tile along one axis, and the direction is read from the coordinate difference.
	/// From (5,3) to (4,3) satisfies fromx == tox + 1 and uses the LEFT prefab.
	/// </summary>
	public void show_sprintgraphics (int fromx, int fromy, int tox, int toy)
	{
		// The whole effect is skipped while fightpatricles_surpressed is true.
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			if (fromx == tox + 1 & fromy == toy) { // left
				// The position is the tile's screen point minus the arena centre's screen point.
				// That gives a pixel offset from the centre, which becomes the local position
				// under ArenaClickCatcher.
				Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tox, toy)));
				Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
				targetpos = targetpos - arenacenterpos;
				GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_sprint_LEFT, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_sprint_LEFT.transform.rotation);
				// Assigning transform.parent keeps the world position. localPosition is therefore
				// set right after, to put the clone at the computed offset inside the click
				// catcher.
				newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
				newParticle.transform.localPosition = targetpos;
				// The clone is destroyed one second after spawning, whatever the prefab's own
				// duration.
				Object.Destroy (newParticle, 1f);
			} else if (fromx == tox - 1 & fromy == toy) { // right
				Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tox, toy)));
				Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
				targetpos = targetpos - arenacenterpos;
				GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_sprint_RIGHT, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_sprint_RIGHT.transform.rotation);
				newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
				newParticle.transform.localPosition = targetpos;
				Object.Destroy (newParticle, 1f);
			} else if (fromx == tox & fromy == toy - 1) { // up 
				Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tox, toy)));
				Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
				targetpos = targetpos - arenacenterpos;
				GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_sprint_UP, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_sprint_UP.transform.rotation);
				newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
				newParticle.transform.localPosition = targetpos;
				Object.Destroy (newParticle, 1f);
			} else if (fromx == tox & fromy == toy + 1) { // down
				Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tox, toy)));
				Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
				targetpos = targetpos - arenacenterpos;
				GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_sprint_DOWN, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_sprint_DOWN.transform.rotation);
				newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
				newParticle.transform.localPosition = targetpos;
				Object.Destroy (newParticle, 1f);
			} else {
				// Diagonal steps, steps longer than one tile and zero-length moves end here. They
				// only log, and no effect is spawned.
				Debug.Log ("unexpected direction or stepwidth for SPRINT: from " + fromx + "," + fromy + " to " + tox + "," + toy);
			}
		}
	}
	
	/// <summary>
	/// For each hit tile, lays ash and then plays a fire particle. Entries in tiles_hit are offsets
	/// added to target, unless absolute_tiles_advised is true, in which case they are used
	/// unchanged as arena coordinates.
	/// </summary>
	public void show_fireball_impacts_except_visual_where_playershit (Int2 target, List<int> playershit, List<Int2> tiles_hit, bool absolute_tiles_advised)
	{	
		foreach (Int2 spot in tiles_hit) {
			Int2 tiletochange = spot;
			if (absolute_tiles_advised == false) {
				// For target (4,4) with offset (-1,2), the tile changed is (3,6).
				tiletochange = new Int2 (target.x + spot.x, target.y + spot.y);
			}
			// Keeps only tiles with 1 <= x <= arenasize_x and 1 <= y <= arenasize_y. With
			// arenasize_x 12, x = 0 and x = 13 are dropped, so a pattern near the edge is clipped
			// with no message.
			if (tiletochange.x > 0 & tiletochange.y > 0 & tiletochange.x < f_scene.calculator.arenasize_x+1 & tiletochange.y < f_scene.calculator.arenasize_y+1) {
				bool playerhit = false;
				// Ash is placed before the particle spawns. Because ash only fills an empty
				// overlay, a tile that already carries snow keeps it.
				turn_arena_tile_to_ashes(tiletochange);
				if (playerhit == false) {
					show_particles_fire_timing_per_previous_instructions (tiletochange.x, tiletochange.y);
				}						       
			}
		}
	}
	
	/// <summary>
	/// Uses the same offset and bounds handling as the fireball version. It spawns smoke particles
	/// only and leaves the tiles untouched.
	/// </summary>
	public void show_smokeball_impacts_nomatter_if_playershit (Int2 target, List<Int2> tiles_hit, bool absolute_tiles_advised)
	{
		foreach (Int2 spot in tiles_hit) {
			Int2 tiletochange = spot;
			if (absolute_tiles_advised == false) {
				tiletochange = new Int2 (target.x + spot.x, target.y + spot.y);
			}
			if (tiletochange.x > 0 & tiletochange.y > 0 & tiletochange.x < f_scene.calculator.arenasize_x+1 & tiletochange.y < f_scene.calculator.arenasize_y+1) {
				// Smoke still follows next_particle_effect_is_delayed through its dispatcher, like
				// the other elements.
				show_particles_smoke_timing_per_previous_instructions (tiletochange.x, tiletochange.y);				       
			}
		}
	}
	
	/// <summary>
	/// Poison impacts only spawn particles on in-bounds tiles. The overlay layer is not changed, so
	/// ash or snow left by earlier spells stays.
	/// </summary>
	public void show_poisonball_impacts_except_visual_where_playershit (Int2 target, List<int> playershit, List<Int2> tiles_hit, bool absolute_tiles_advised)
	{
		foreach (Int2 spot in tiles_hit) {
			Int2 tiletochange = spot;
			if (absolute_tiles_advised == false) {
				tiletochange = new Int2 (target.x + spot.x, target.y + spot.y);
			}
			if (tiletochange.x > 0 & tiletochange.y > 0 & tiletochange.x < f_scene.calculator.arenasize_x+1 & tiletochange.y < f_scene.calculator.arenasize_y+1) {
				bool playerhit = false;
				if (playerhit == false) {
					show_particles_poison_timing_per_previous_instructions (tiletochange.x, tiletochange.y);
				}						       
			}
		}
	}
	
	/// <summary>
	/// Lightning impacts follow the poison pattern: offset, clip to the arena, then spawn a
	/// particle per tile through the timing dispatcher.
	/// </summary>
	public void show_lightningball_impacts_except_visual_where_playershit (Int2 target, List<int> playershit, List<Int2> tiles_hit, bool absolute_tiles_advised)
	{
		foreach (Int2 spot in tiles_hit) {
			Int2 tiletochange = spot;
			if (absolute_tiles_advised == false) {
				tiletochange = new Int2 (target.x + spot.x, target.y + spot.y);
			}
			if (tiletochange.x > 0 & tiletochange.y > 0 & tiletochange.x < f_scene.calculator.arenasize_x+1 & tiletochange.y < f_scene.calculator.arenasize_y+1) {
				bool playerhit = false;
				if (playerhit == false) {
					show_particles_elec_timing_per_previous_instructions (tiletochange.x, tiletochange.y);
				}						       
			}
		}
	}
	
	/// <summary>
	/// Frost impacts lay snow on each in-bounds tile and then play a cold particle there. Offsets
	/// and clipping work as in the fireball version.
	/// </summary>
	public void show_frostball_impacts_except_visual_where_playershit (Int2 target, List<int> playershit, List<Int2> tiles_hit, bool absolute_tiles_advised)
	{
		foreach (Int2 spot in tiles_hit) {
			Int2 tiletochange = spot;
			if (absolute_tiles_advised == false) {
				tiletochange = new Int2 (target.x + spot.x, target.y + spot.y);
			}
			if (tiletochange.x > 0 & tiletochange.y > 0 & tiletochange.x < f_scene.calculator.arenasize_x+1 & tiletochange.y < f_scene.calculator.arenasize_y+1) {
				bool playerhit = false;
				// Snow only fills an empty overlay, so a tile already covered by ash from an
				// earlier fireball stays ash.
				turn_arena_tile_to_snow(tiletochange);
				if (playerhit == false) {
					show_particles_cold_timing_per_previous_instructions (tiletochange.x, tiletochange.y);
				}						       
			}
		}
	}
	
	/// <summary>
	/// Lays the ash overlay on layer 1 of an in-bounds tile, and only when that layer is empty
	/// (tile == -1). An existing overlay is never replaced, and spots outside the arena are
	/// ignored. Because the bounds check is repeated here, direct calls with any coordinates are
	/// filtered too.
	/// </summary>
	public void turn_arena_tile_to_ashes (Int2 spot)
	{
		if (spot.x > 0 && spot.y > 0 && spot.x < f_scene.calculator.arenasize_x + 1 && spot.y < f_scene.calculator.arenasize_y + 1) {
			// now checking for overlay not background tile
			var current_overlaydmgtile = Tile.GetTile (spot, 1);
			if (current_overlaydmgtile.tile == -1) {
				Tile.SetTile(spot, 1, 5, 31); // the overlay-ashes
			}
		}
	}
	
	/// <summary>
	/// Mirrors turn_arena_tile_to_ashes with a different overlay tile. Whichever of the two first
	/// reaches an empty tile decides its overlay for as long as the layer stays filled.
	/// </summary>
	public void turn_arena_tile_to_snow (Int2 spot)
	{
		if (spot.x > 0 && spot.y > 0 && spot.x < f_scene.calculator.arenasize_x + 1 && spot.y < f_scene.calculator.arenasize_y + 1) {
			// now checking for overlay not background tilee
			var current_overlaydmgtile = Tile.GetTile (spot, 1);
			if (current_overlaydmgtile.tile == -1) {
				Tile.SetTile(spot, 1, 0, 129); // the overlay-snow
			}
		}
	}
	
	/// <summary>
	/// Spawns one immediate holy-cross effect at a tile. There is no delayed variant, and
	/// next_particle_effect_is_delayed is not consulted.
	/// </summary>
	public void show_particles_holycross (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tilex, tiley)));
			Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
			targetpos = targetpos - arenacenterpos;
			GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_holycross_immediate, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_holycross_immediate.transform.rotation);
			newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
			newParticle.transform.localPosition = targetpos;
			Object.Destroy (newParticle, 1f);
		}
	}
	
	/// <summary>
	/// Does not check fightpatricles_surpressed, so the death effect shows even when other fight
	/// particles are switched off. It uses the same screen-offset placement and one-second lifetime
	/// as the rest.
	/// </summary>
	public void show_particles_death (int tilex, int tiley)
	{
		Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tilex, tiley)));
		Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
		targetpos = targetpos - arenacenterpos;
		GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_death, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_death.transform.rotation);
		newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
		newParticle.transform.localPosition = targetpos;
		Object.Destroy (newParticle, 1f);
	}
	
	/// <summary>
	/// Chooses the half-second or immediate lightning prefab from next_particle_effect_is_delayed.
	/// Both targets check the suppression flag again, which matters only when they are called
	/// directly.
	/// </summary>
	public void show_particles_elec_timing_per_previous_instructions (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			if (next_particle_effect_is_delayed) {
				show_particles_elec_halfsecond (tilex, tiley);
			} else {
				show_particles_elec_immediate (tilex, tiley);
			}
		}
	}
	
	/// <summary>
	/// Spawns the immediate lightning prefab at the tile, placed as an offset from the arena centre
	/// under ArenaClickCatcher.
	/// </summary>
	public void show_particles_elec_immediate (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tilex, tiley)));
			Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
			targetpos = targetpos - arenacenterpos;
			GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_elec_immediate, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_elec_immediate.transform.rotation);
			newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
			newParticle.transform.localPosition = targetpos;
			Object.Destroy (newParticle, 1f);
		}
	}
	
	/// <summary>
	/// Differs from the immediate variant only in the prefab it clones; this method adds no delay
	/// of its own. The clone is still destroyed after one second, so any delayed part of the prefab
	/// has at most that long to play.
	/// </summary>
	public void show_particles_elec_halfsecond (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tilex, tiley)));
			Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
			targetpos = targetpos - arenacenterpos;
			GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_elec_halfsecond, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_elec_halfsecond.transform.rotation);
			newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
			newParticle.transform.localPosition = targetpos;
			Object.Destroy (newParticle, 1f);
		}
	}
	
	/// <summary>
	/// Chooses the poison prefab variant from next_particle_effect_is_delayed. Nothing is spawned
	/// while particles are suppressed.
	/// </summary>
	public void show_particles_poison_timing_per_previous_instructions (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			if (next_particle_effect_is_delayed) {
				show_particles_poison_halfsecond (tilex, tiley);
			} else {
				show_particles_poison_immediate (tilex, tiley);
			}
		}
	}
	
	/// <summary>
	/// Spawns the immediate poison prefab at the tile, using the same placement steps as every
	/// other effect in this class.
	/// </summary>
	public void show_particles_poison_immediate (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tilex, tiley)));
			Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
			targetpos = targetpos - arenacenterpos;
			GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_poison_immediate, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_poison_immediate.transform.rotation);
			newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
			newParticle.transform.localPosition = targetpos;
			Object.Destroy (newParticle, 1f);
		}
	}
	
	/// <summary>
	/// Spawns the half-second poison prefab. The one-second destroy timer starts at spawn, not
	/// after the prefab's delay.
	/// </summary>
	public void show_particles_poison_halfsecond (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tilex, tiley)));
			Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
			targetpos = targetpos - arenacenterpos;
			GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_poison_halfsecond, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_poison_halfsecond.transform.rotation);
			newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
			newParticle.transform.localPosition = targetpos;
			Object.Destroy (newParticle, 1f);
		}
	}
	
	/// <summary>
	/// Chooses the fire prefab variant from next_particle_effect_is_delayed. The fireball impact
	/// path reaches its particles only through this method.
	/// </summary>
	public void show_particles_fire_timing_per_previous_instructions (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			if (next_particle_effect_is_delayed) {
				show_particles_fire_halfsecond (tilex, tiley);
			} else {
				show_particles_fire_immediate (tilex, tiley);
			}
		}
	}
	
	/// <summary>
	/// Chooses the smoke prefab variant from next_particle_effect_is_delayed. It returns early
	/// while particles are suppressed.
	/// </summary>
	public void show_particles_smoke_timing_per_previous_instructions (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			if (next_particle_effect_is_delayed) {
				show_particles_smoke_halfsecond (tilex, tiley);
			} else {
				show_particles_smoke_immediate (tilex, tiley);
			}
		}
	}
	
	/// <summary>
	/// Spawns the immediate smoke prefab centred on the tile's screen offset.
	/// </summary>
	public void show_particles_smoke_immediate (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tilex, tiley)));
			Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
			targetpos = targetpos - arenacenterpos;
			GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_smoke_immediate, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_smoke_immediate.transform.rotation);
			newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
			newParticle.transform.localPosition = targetpos;
			Object.Destroy (newParticle, 1f);
		}
	}
	
	/// <summary>
	/// Spawns the half-second smoke prefab. Placement and lifetime are identical to the immediate
	/// one.
	/// </summary>
	public void show_particles_smoke_halfsecond (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tilex, tiley)));
			Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
			targetpos = targetpos - arenacenterpos;
			GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_smoke_halfsecond, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_smoke_halfsecond.transform.rotation);
			newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
			newParticle.transform.localPosition = targetpos;
			Object.Destroy (newParticle, 1f);
		}
	}
	
	/// <summary>
	/// Chooses the cold prefab variant from next_particle_effect_is_delayed. The frostball impact
	/// path calls it after laying snow.
	/// </summary>
	public void show_particles_cold_timing_per_previous_instructions (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			if (next_particle_effect_is_delayed) {
				show_particles_cold_halfsecond (tilex, tiley);
			} else {
				show_particles_cold_immediate (tilex, tiley);
			}
		}
	}
	
	/// <summary>
	/// Spawns the immediate cold prefab at the tile's offset from the arena centre.
	/// </summary>
	public void show_particles_cold_immediate (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tilex, tiley)));
			Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
			targetpos = targetpos - arenacenterpos;
			GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_cold_immediate, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_cold_immediate.transform.rotation);
			newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
			newParticle.transform.localPosition = targetpos;
			Object.Destroy (newParticle, 1f);
		}
	}
	
	/// <summary>
	/// Spawns the half-second cold prefab, which is destroyed one second after spawning.
	/// </summary>
	public void show_particles_cold_halfsecond (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tilex, tiley)));
			Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
			targetpos = targetpos - arenacenterpos;
			GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_cold_halfsecond, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_cold_halfsecond.transform.rotation);
			newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
			newParticle.transform.localPosition = targetpos;
			Object.Destroy (newParticle, 1f);
		}
	}
	
	/// <summary>
	/// Spawns the immediate fire prefab at the tile, parented to ArenaClickCatcher.
	/// </summary>
	public void show_particles_fire_immediate (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tilex, tiley)));
			Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
			targetpos = targetpos - arenacenterpos;
			GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_fire_immediate, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_fire_immediate.transform.rotation);
			newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
			newParticle.transform.localPosition = targetpos;
			Object.Destroy (newParticle, 1f);
		}
	}
	
	/// <summary>
	/// Spawns the half-second fire prefab. Only the prefab differs from the immediate fire effect.
	/// </summary>
	public void show_particles_fire_halfsecond (int tilex, int tiley)
	{
		if (!DM.GetComponent<SaveLoadScript>().fightpatricles_surpressed) {
			Vector3 targetpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tilex, tiley)));
			Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
			targetpos = targetpos - arenacenterpos;
			GameObject newParticle = (GameObject)Object.Instantiate (f_scene.ParticlePrefab_fire_halfsecond, new Vector3 (targetpos.x, targetpos.y, 0), f_scene.ParticlePrefab_fire_halfsecond.transform.rotation);
			newParticle.transform.parent = f_scene.ArenaClickCatcher.transform;
			newParticle.transform.localPosition = targetpos;
			Object.Destroy (newParticle, 1f);
		}
	}
	
	/// <summary>
	/// Converts both tiles into screen offsets from the arena centre, then passes them, along with
	/// projtype, speed and rotate, to move_from_to on the next pooled projectile object. Unlike the
	/// particle methods, it ignores fightpatricles_surpressed.
	/// </summary>
	public void send_projectile (int tilex, int tiley, int tarx, int tary, string projtype, float speed, bool rotate)
	{
		Vector3 startpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tilex, tiley)));
		Vector3 endpos = f_scene.TheCamera.GetComponent<Camera>().WorldToScreenPoint (Tile.MapToWorldPosition (new Int2 (tarx, tary)));
		Vector3 arenacenterpos = f_scene.TheCamera.GetComponent<Camera> ().WorldToScreenPoint (f_scene.ArenaCenter.transform.position);
		startpos = startpos - arenacenterpos;
		endpos = endpos - arenacenterpos;
		
		// The object used is the one at next_to_use_fightprojectileobject. The pool therefore
		// needs at least one entry, and that index must be valid when this method is called.
		f_scene.FightProjectileObjects[f_scene.next_to_use_fightprojectileobject].GetComponent<FightProjectileBehaviour>().move_from_to (startpos, endpos, projtype, speed, rotate);
		f_scene.next_to_use_fightprojectileobject = f_scene.next_to_use_fightprojectileobject + 1;
		// The index advances round-robin and wraps at the smaller of the pool size and
		// restriction_FightTexts. With 10 objects and a restriction of 8, indices run 0 to 7, then
		// 8 >= 8 resets to 0, and objects 8 and 9 are never picked.
		if (Mathf.Min(f_scene.FightProjectileObjects.Count, f_scene.restriction_FightTexts) <= f_scene.next_to_use_fightprojectileobject) {
			f_scene.next_to_use_fightprojectileobject = 0;
		}
	}
	
	/// <summary>
	/// Moves the current fight message between the top and bottom text fields so it sits away from
	/// the arena edge where units stand. Rows with posy &lt; 3 count as low, and rows with posy
	/// &gt; arenasize_y - 3 count as high.
	/// </summary>
	public void determine_right_fightmessagefield ()
	{
		// weuse is the constant true, so every comparison with it below is simply a test for true.
		bool weuse = true;
		bool playerlow = false;
		bool playerhigh = false;
		bool monlow = false;
		bool monhigh = false;
		bool switchfrommiddle = false;
		// Scans exactly six entries of fight_playerdata, so that array must hold at least six.
		// With arenasize_y 10, posy 1 or 2 marks low and posy 8 or more marks high.
		for (int fpl = 0; fpl < 6; fpl++) {
			if (f_scene.calculator.fight_playerdata [fpl].posy < 3) {
				playerlow = true;
			}
			if (f_scene.calculator.fight_playerdata [fpl].posy > f_scene.arenasize_y - 3) {
				playerhigh = true;
			}
		}
		// Only monsters listed in active_monsters_and_their_ID are considered. Each list entry is
		// an index into all_monsters.
		for (int fmon = 0; fmon < f_scene.calculator.active_monsters_and_their_ID.Count; fmon++) {
			int theID = f_scene.calculator.active_monsters_and_their_ID [fmon];
			if (f_scene.calculator.all_monsters [theID].posy < 3) {
				monlow = true;
			}
			if (f_scene.calculator.all_monsters [theID].posy > f_scene.arenasize_y - 3) {
				monhigh = true;
			}
		}
		
		// When players stand at both edges, the monsters decide. If monsters are only low, the
		// message ends on top; if only high, it ends at the bottom. If monsters are at both edges
		// or at neither, the message stays where it is.
		if (playerhigh == weuse && playerlow == weuse) {
			if (monhigh == false && monlow == weuse) {
				switchfrommiddle = !f_scene.message_at_top;
			} else if (monhigh == weuse && monlow == false) {
				switchfrommiddle = f_scene.message_at_top == weuse;
			}
		} else if (playerhigh == false && playerlow == false) {
			switchfrommiddle = ((monhigh == weuse && f_scene.message_at_top == weuse) || (monlow == weuse && f_scene.message_at_top == false)) && !(monhigh == weuse && monlow == weuse);
		} else if (playerhigh == false && playerlow == weuse) { 
			switchfrommiddle = !f_scene.message_at_top;
		} else if (playerhigh == weuse && playerlow == false) {
			switchfrommiddle = f_scene.message_at_top == weuse;
		} else if (playerhigh == false && monhigh == false) {
			switchfrommiddle = !f_scene.message_at_top;
		} else if (playerlow == false && monlow == false) {
			switchfrommiddle = f_scene.message_at_top == weuse;
		} else if (playerhigh == false) {
			switchfrommiddle = !f_scene.message_at_top;
		} else if (playerlow == false) {
			switchfrommiddle = f_scene.message_at_top == weuse;
		}
		
		if (switchfrommiddle) { // switchfrommiddle was set to weuse in one of tha cases above
			// Flipping copies messagetext into the opposite field, blanks the old one and inverts
			// message_at_top. This keeps message_at_top matching the field that actually holds the
			// text.
			if (f_scene.message_at_top == false) {
				f_scene.FightmessageChoice_TopText.GetComponent<UnityEngine.UI.Text> ().text = "" + f_scene.messagetext;
				f_scene.FightmessageChoice_BottomText.GetComponent<UnityEngine.UI.Text> ().text = "";
				f_scene.message_at_top = weuse;
			} else {
				f_scene.FightmessageChoice_BottomText.GetComponent<UnityEngine.UI.Text> ().text = "" + f_scene.messagetext;
				f_scene.FightmessageChoice_TopText.GetComponent<UnityEngine.UI.Text> ().text = "";
				f_scene.message_at_top = false;
			}
		}
	}
	
	/// <summary>
	/// Shows the book at spellbookshown_index from spellbooks_rolled. In each entry, x is a spell
	/// id and y is an index into spellbooknames and into the book pictures.
	/// </summary>
	public void show_spellbook_found ()
	{
		if (f_scene.spellbooks_rolled.Count > f_scene.spellbookshown_index) {
			// books_available is the 1-based position shown in the header. At index 1 of 3 rolled
			// books, the header reads "BOOKS FOUND 2/3:"; a single book gets the plain "BOOK
			// FOUND:" header instead.
			int books_available = f_scene.spellbookshown_index + 1;
			int books_rolled = f_scene.spellbooks_rolled.Count;
			if (f_scene.spellbooks_rolled.Count == 1) {
				f_scene.FightResult_bookheader.GetComponent<UnityEngine.UI.Text> ().text = "BOOK FOUND:";
			} else {
				f_scene.FightResult_bookheader.GetComponent<UnityEngine.UI.Text> ().text = "BOOKS FOUND " + books_available + "/" + books_rolled + ":";
			}
			// Plus shows only when a later book exists, and minus only when an earlier one does.
			// With 3 books, index 0 shows only plus, index 1 shows both and index 2 shows only
			// minus.
			f_scene.FightResult_bookPlusBtn.SetActive (f_scene.spellbooks_rolled.Count > f_scene.spellbookshown_index + 1);
			f_scene.FightResult_bookMinusBtn.SetActive (f_scene.spellbookshown_index > 0);
			int spellid = 0 + f_scene.spellbooks_rolled [f_scene.spellbookshown_index].x;
			int typeindex = 0 + f_scene.spellbooks_rolled [f_scene.spellbookshown_index].y;
			string booktype = "";
			// A type index past the end of spellbooknames leaves the prefix empty, so the title is
			// just the spell name.
			if (typeindex < f_scene.spell_ref.spellbooknames.Count) {
				booktype = f_scene.spell_ref.spellbooknames [typeindex];
			}
			string spellname = "" + f_scene.spell_ref.spells_data [spellid].displayname_nobreak;
			f_scene.FightResult_booktitle.GetComponent<UnityEngine.UI.Text> ().text = "" + booktype + spellname;
			f_scene.show_bookpic_in_fightresult (f_scene.pic_ref.give_spellbook_pic (typeindex));
			f_scene.FightResult_bookpic.SetActive (true);
		} else {
			// An index at or beyond the end of the list only logs. Header, buttons, title and
			// picture keep whatever they showed before.
			Debug.LogError ("not a valid book index: " + f_scene.spellbookshown_index);
		}
	}
	
	/// <summary>
	/// Of the six player highlights, activates only the one whose index equals
	/// autochoice_playershown. Any value outside 0 to 5 turns all six off.
	/// </summary>
	public void display_tacticsplayerhighlight ()
	{
		for (int tp = 0; tp<6; tp++)
		{
			if (f_scene.autochoice_playershown == tp) {
				f_scene.AutoTactics_playerhighlights[tp].SetActive(true);
			} else {
				f_scene.AutoTactics_playerhighlights[tp].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// autochoice_playershown must be updated before the two redraws, because both of them read it.
	/// </summary>
	public void autochoices_playerclicked (int pl)
	{
		f_scene.autochoice_playershown = pl;
		display_tacticsplayerhighlight ();
		display_autotactics ();
	}
	
	/// <summary>
	/// Lowers the mana threshold in steps of 10, never below 0. A cap of 10 becomes 0, which
	/// display_autotactics shows as NEVER with the minus button hidden.
	/// </summary>
	public void autochoices_MagicCapMinus_clicked ()
	{
		players [f_scene.autochoice_playershown].plautomatic_magic_cap = Mathf.Max (0, players [f_scene.autochoice_playershown].plautomatic_magic_cap - 10);
		display_autotactics ();
	}
	
	/// <summary>
	/// Raises the threshold by 10, capped at 90. A cap of 85 would become 90, and at 90 the redraw
	/// hides the plus button.
	/// </summary>
	public void autochoices_MagicCapPlus_clicked ()
	{
		players [f_scene.autochoice_playershown].plautomatic_magic_cap = Mathf.Min (90, players [f_scene.autochoice_playershown].plautomatic_magic_cap + 10);
		display_autotactics ();
	}
	
	/// <summary>
	/// Steps the interrupt threshold down within its own or any group, without changing the group:
	/// HP &lt; 50% goes to HP &lt; 25%, that goes to never, and never wraps back to HP &lt; 50%.
	/// Unknown strings only log and keep their value.
	/// </summary>
	public void autochoices_interruptMinus_clicked ()
	{
		if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("any HP < 50%")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "any HP < 25%";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("any HP < 25%")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "any never";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("any never")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "any HP < 50%";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("own HP < 50%")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "own HP < 25%";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("own HP < 25%")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "own never";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("own never")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "own HP < 50%";
		} else {
			Debug.LogWarning ("invalid autointerrut prior to minus: " + players [f_scene.autochoice_playershown].plautomaticinterrupt);
		}
		display_autotactics ();
	}
	
	/// <summary>
	/// Steps within the same group: HP &lt; 50% and HP &lt; 25% swap with each other, and never
	/// moves to HP &lt; 25%. Unknown strings only log and keep their value.
	/// </summary>
	public void autochoices_interruptPlus_clicked ()
	{
		if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("any HP < 50%")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "any HP < 25%";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("any HP < 25%")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "any HP < 50%";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("any never")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "any HP < 25%";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("own HP < 50%")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "own HP < 25%";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("own HP < 25%")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "own HP < 50%";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("own never")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "own HP < 25%";
		} else {
			Debug.LogWarning ("invalid autointerrupt prior to plus: " + players [f_scene.autochoice_playershown].plautomaticinterrupt);
		}
		display_autotactics ();
	}
	
	/// <summary>
	/// display_autotactics compares these strings literally ("attack", "mana funnel", "passive", or
	/// "magicattack#&lt;id&gt;"), so the values written here must match those checks exactly.
	/// </summary>
	public void autochoices_choose_attack ()
	{
		players [f_scene.autochoice_playershown].plautomatic_main_tactic = "attack";
		display_autotactics ();
	}
	
	public void autochoices_choose_manafunnel ()
	{
		players [f_scene.autochoice_playershown].plautomatic_main_tactic = "mana funnel";
		display_autotactics ();
	}
	
	public void autochoices_choose_passive ()
	{
		players [f_scene.autochoice_playershown].plautomatic_main_tactic = "passive";
		display_autotactics ();
	}
	
	/// <summary>
	/// Commits the spell previewed by the last display_autotactics call. The guard admits only the
	/// six attack spell ids, so any other cached value, such as the initial 0, just triggers a
	/// redraw.
	/// </summary>
	public void autochoices_choose_magicattack ()
	{
		if (spellid_magicattack_chosen == 15 | spellid_magicattack_chosen == 12 | spellid_magicattack_chosen == 11 | spellid_magicattack_chosen == 19 | spellid_magicattack_chosen == 34 | spellid_magicattack_chosen == 42) {
			players [f_scene.autochoice_playershown].plautomatic_main_tactic = "magicattack#" + spellid_magicattack_chosen;
		}
		display_autotactics ();
	}
	
	/// <summary>
	/// Each sprint, cooldown and heal handler writes a single flag on the shown player and redraws.
	/// None of them checks whether the player can use the option.
	/// </summary>
	public void autochoices_activate_sprint ()
	{
		players [f_scene.autochoice_playershown].plautomatic_use_sprint = true;
		display_autotactics ();
	}
	
	public void autochoices_deactivate_sprint ()
	{
		players [f_scene.autochoice_playershown].plautomatic_use_sprint = false;
		display_autotactics ();
	}
	
	public void autochoices_activate_cooldown ()
	{
		players [f_scene.autochoice_playershown].plautomatic_use_cooldowns = true;
		display_autotactics ();
	}
	
	public void autochoices_deactivate_cooldown ()
	{
		players [f_scene.autochoice_playershown].plautomatic_use_cooldowns = false;
		display_autotactics ();
	}
	
	/// <summary>
	/// A heal value of true set here is cleared again by the immediate redraw when both heal spells
	/// 14 and 47 have proficiency below 1.
	/// </summary>
	public void autochoices_activate_heal ()
	{
		players [f_scene.autochoice_playershown].plautomatic_heal = true;
		display_autotactics ();
	}
	
	public void autochoices_deactivate_heal ()
	{
		players [f_scene.autochoice_playershown].plautomatic_heal = false;
		display_autotactics ();
	}
	
	/// <summary>
	/// Switches the interrupt group from any to own while keeping the threshold, so "any HP &lt;
	/// 25%" becomes "own HP &lt; 25%". A value already in the own group only logs.
	/// </summary>
	public void autochoices_choose_ownHP ()
	{
		if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("any HP < 50%")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "own HP < 50%";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("any HP < 25%")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "own HP < 25%";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("any never")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "own never";
		} else {
			Debug.LogWarning ("invalid autointerrut prior to changing to own HP: " + players [f_scene.autochoice_playershown].plautomaticinterrupt);
		}
		display_autotactics ();
	}
	
	/// <summary>
	/// Switches the interrupt group from own to any, keeping the threshold. A value already in the
	/// any group only logs and stays unchanged.
	/// </summary>
	public void autochoices_choose_anyHP ()
	{
		if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("own HP < 50%")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "any HP < 50%";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("own HP < 25%")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "any HP < 25%";
		} else if (players [f_scene.autochoice_playershown].plautomaticinterrupt.Equals ("own never")) {
			players [f_scene.autochoice_playershown].plautomaticinterrupt = "any never";
		} else {
			Debug.LogWarning ("invalid autointerrut prior to changing to any HP: " + players [f_scene.autochoice_playershown].plautomaticinterrupt);
		}
		display_autotactics ();
	}
	
	/// <summary>
	/// Steps the magic-attack spell through the fixed cycle 11, 12, 15, 19, 34, 42 and back to 11,
	/// skipping any spell whose proficiency is 0 or less. If the current spell is 11 and the player
	/// knows only 15 and 42, the tactic becomes magicattack#15.
	/// </summary>
	public void rotate_autoattack_spell ()
	{
		int player = f_scene.autochoice_playershown;
		string autoattack = players[player].plautomatic_main_tactic;
		// Expects plautomatic_main_tactic in the form "magicattack#<id>", so that attackparts[1]
		// is the id text after the '#'.
		string[] attackparts = autoattack.Split (new [] { '#' });
		if (attackparts[1].Equals ("11")) { // is now showing magic missile
			if (players[player].what_is_spell_prof(12, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#12";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(15, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#15";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(19, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#19";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(34, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#34";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(42, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#42";
				display_autotactics ();
			} else {
				// Reached when no other attack spell has proficiency above 0. The tactic is kept
				// as it was and nothing is redrawn.
				Debug.LogWarning ("invalivid availability of + button on magicattack spell choice");
			}
		} else if (attackparts[1].Equals ("12")) { // is is now showing lightning strike
			if (players[player].what_is_spell_prof(15, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#15";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(19, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#19";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(34, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#34";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(42, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#42";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(11, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#11";
				display_autotactics ();
			} else {
				Debug.LogWarning ("invalivid availability of + button on magicattack spell choice");
			}
		} else if (attackparts[1].Equals ("15")) { // is now showing hotspot
			if (players[player].what_is_spell_prof(19, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#19";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(34, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#34";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(42, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#42";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(11, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#11";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(12, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#12";
				display_autotactics ();
			} else {
				Debug.LogWarning ("invalivid availability of + button on magicattack spell choice");
			}
		} else if (attackparts[1].Equals ("19")) { // is now showing ignite
			if (players[player].what_is_spell_prof(34, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#34";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(42, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#42";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(11, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#11";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(12, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#12";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(15, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#15";
				display_autotactics ();
			} else {
				Debug.LogWarning ("invalivid availability of + button on magicattack spell choice");
			}
		} else if (attackparts[1].Equals ("34")) { // is now showing magic rupture
			if (players[player].what_is_spell_prof(42, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#42";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(11, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#11";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(12, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#12";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(15, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#15";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(19, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#19";
				display_autotactics ();
			} else {
				Debug.LogWarning ("invalivid availability of + button on magicattack spell choice");
			}
		} else if (attackparts[1].Equals ("42")) { // is now showing meteor
			if (players[player].what_is_spell_prof(11, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#11";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(12, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#12";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(15, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#15";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(19, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#19";
				display_autotactics ();
			} else if (players[player].what_is_spell_prof(34, true) > 0) {
				players [player].plautomatic_main_tactic = "magicattack#34";
				display_autotactics ();
			} else {
				Debug.LogWarning ("invalivid availability of + button on magicattack spell choice");
			}
		} else {
			// An id outside the six attack spells logs an error. The tactic is left unchanged and
			// no redraw is triggered.
			Debug.LogError ("invalid spellid for auto attack: " + attackparts[1]);
		}
	}
	
	/// <summary>
	/// Redraws the whole auto-tactics panel for autochoice_playershown. Each option is a
	/// button/tick pair with exactly one of the two active, plus a red cross where the option is
	/// unavailable. It also caches the previewed attack spell in spellid_magicattack_chosen for the
	/// magic-attack button.
	/// </summary>
	public void display_autotactics ()
	{
		int player = f_scene.autochoice_playershown;
		players[player].sanitise_autotactics(); // forces to default values if autotactics are invalid!
		
		string mainchoice = players[player].plautomatic_main_tactic;
		bool heal = players[player].plautomatic_heal;
		// Heal is forced off, and the change written back into the player, when both heal spells
		// 14 and 47 have proficiency below 1. After any redraw, the stored flag cannot stay on for
		// such a player.
		if (players[player].what_is_spell_prof(14, true) < 1 & players[player].what_is_spell_prof(47, true) < 1 ) {
			players[player].plautomatic_heal = false; // if player can't heal, setheal is disabled
			heal = false;
		}
		bool cooldowns = players[player].plautomatic_use_cooldowns;
		bool sprint = players[player].plautomatic_use_sprint;
		int magiccap = players[player].plautomatic_magic_cap;
		string interrupt = players[player].plautomaticinterrupt;
		
		if (mainchoice.Equals ("attack")) {
			f_scene.auto_attackchoiceBtn.SetActive (false);
			f_scene.auto_attackchoiceTick.SetActive (true);
		} else {
			f_scene.auto_attackchoiceBtn.SetActive (true);
			f_scene.auto_attackchoiceTick.SetActive (false);
		}
		if (mainchoice.Equals ("passive")) {
			f_scene.auto_passivechoiceBtn.SetActive (false);
			f_scene.auto_passivechoiceTick.SetActive (true);
		} else {
			f_scene.auto_passivechoiceBtn.SetActive (true);
			f_scene.auto_passivechoiceTick.SetActive (false);
		}
		
		// Uses Contains rather than Equals because the stored value carries the spell id after the
		// '#'.
		if (mainchoice.Contains ("magicattack")) {
			f_scene.auto_magicattackchoiceBtn.SetActive (false);
			f_scene.auto_magicattackchoiceTick.SetActive (true);
			f_scene.auto_magicattackchoiceRedcross.SetActive (false);
			string[] attackparts = mainchoice.Split (new [] { '#' });
			if (attackparts[1].Equals ("11")) {
				show_attackspell (11, "MAGIC\nMISSILE");
				// The plus button appears when the proficiencies of the other five attack spells
				// sum above zero, which is the case where rotate_autoattack_spell has another
				// spell to move to.
				f_scene.auto_magicattackSpellPlusBtn.SetActive (players [player].what_is_spell_prof (12, true) + players [player].what_is_spell_prof (15, true) + players [player].what_is_spell_prof (19, true) + players [player].what_is_spell_prof (34, true) + players [player].what_is_spell_prof (42, true) > 0);
				spellid_magicattack_chosen = 11;
			} else if (attackparts[1].Equals ("12")) {
				show_attackspell (12, "LIGHTN/\nSTRIKE");
				f_scene.auto_magicattackSpellPlusBtn.SetActive (players [player].what_is_spell_prof (11, true) + players [player].what_is_spell_prof (15, true) + players [player].what_is_spell_prof (19, true) + players [player].what_is_spell_prof (34, true) + players [player].what_is_spell_prof (42, true) > 0);
				spellid_magicattack_chosen = 12;
			} else if (attackparts[1].Equals ("15")) {
				show_attackspell (15, "HOT\nSPOT");
				f_scene.auto_magicattackSpellPlusBtn.SetActive (players [player].what_is_spell_prof (12, true) + players [player].what_is_spell_prof (11, true) + players [player].what_is_spell_prof (19, true) + players [player].what_is_spell_prof (34, true) + players [player].what_is_spell_prof (42, true) > 0);
				spellid_magicattack_chosen = 15;
			} else if (attackparts[1].Equals ("19")) {
				show_attackspell (19, "IGNITE\n");
				f_scene.auto_magicattackSpellPlusBtn.SetActive (players [player].what_is_spell_prof (12, true) + players [player].what_is_spell_prof (15, true) + players [player].what_is_spell_prof (11, true) + players [player].what_is_spell_prof (34, true) + players [player].what_is_spell_prof (42, true) > 0);
				spellid_magicattack_chosen = 19;
			} else if (attackparts[1].Equals ("34")) {
				show_attackspell (34, "MAGIC\nRUPTURE");
				f_scene.auto_magicattackSpellPlusBtn.SetActive (players [player].what_is_spell_prof (11, true) + players [player].what_is_spell_prof (15, true) + players [player].what_is_spell_prof (19, true) + players [player].what_is_spell_prof (12, true) + players [player].what_is_spell_prof (42, true) > 0);
				spellid_magicattack_chosen = 34;
			} else if (attackparts[1].Equals ("42")) {
				show_attackspell (42, "METEOR\n");
				f_scene.auto_magicattackSpellPlusBtn.SetActive (players [player].what_is_spell_prof (12, true) + players [player].what_is_spell_prof (11, true) + players [player].what_is_spell_prof (19, true) + players [player].what_is_spell_prof (34, true) + players [player].what_is_spell_prof (15, true) > 0);
				spellid_magicattack_chosen = 42;
			} else {
				// An unrecognised id logs an error and caches 15 as the preview, without changing
				// the stored tactic.
				Debug.LogError ("invalid spellid for auto attack: " + attackparts[1]);
				spellid_magicattack_chosen = 15;
			}
		} else {
			f_scene.auto_magicattackchoiceTick.SetActive (false);
			// When magic attack is not the current tactic, the button is offered only if at least
			// one of the six spells is known. The preview prefers spell 12, 15 or 11.
			if (players [player].what_is_spell_prof (11, true) + players [player].what_is_spell_prof (12, true) + players [player].what_is_spell_prof (15, true) + players [player].what_is_spell_prof (19, true) + players [player].what_is_spell_prof (34, true) + players [player].what_is_spell_prof (42, true) > 0) {
				f_scene.auto_magicattackchoiceRedcross.SetActive (false);
				f_scene.auto_magicattackchoiceBtn.SetActive (true);
				// Spell 12 or 15 is previewed only if its proficiency is strictly higher than both
				// of the other two. On a tie the preview falls back to spell 11, or, if spell 11 is
				// unknown, to the first other known attack spell.
				if (players [player].what_is_spell_prof (12, true) > players [player].what_is_spell_prof (11, true) && players [player].what_is_spell_prof (12, true) > players [player].what_is_spell_prof (15, true)) {
					show_attackspell (12, "LIGHTN/\nSTRIKE");
					// In this preview path, the plus button considers only spells 11, 12 and 15,
					// not 19, 34 or 42.
					f_scene.auto_magicattackSpellPlusBtn.SetActive (players [player].what_is_spell_prof (11, true) + players [player].what_is_spell_prof (15, true) > 0);
					spellid_magicattack_chosen = 12;
				} else if (players [player].what_is_spell_prof (15, true) > players [player].what_is_spell_prof (11, true) && players [player].what_is_spell_prof (15, true) > players [player].what_is_spell_prof (12, true)) {
					show_attackspell (15, "HOT\nSPOT");
					f_scene.auto_magicattackSpellPlusBtn.SetActive (players [player].what_is_spell_prof (12, true) + players [player].what_is_spell_prof (11, true) > 0);
					spellid_magicattack_chosen = 15;
				} else if (players [player].what_is_spell_prof (11, true) > 0) {
					show_attackspell (11, "MAGIC\nMISSILE");
					f_scene.auto_magicattackSpellPlusBtn.SetActive (players [player].what_is_spell_prof (12, true) + players [player].what_is_spell_prof (15, true) > 0);
					spellid_magicattack_chosen = 11;
				} else if (players [player].what_is_spell_prof (12, true) > 0) {
					show_attackspell (12, "LIGHTN/\nSTRIKE");
					f_scene.auto_magicattackSpellPlusBtn.SetActive (players [player].what_is_spell_prof (11, true) + players [player].what_is_spell_prof (15, true) > 0);
					spellid_magicattack_chosen = 12;
				} else if (players [player].what_is_spell_prof (19, true) > 0) {
					show_attackspell (19, "IGNITE\n");
					// When the preview falls through to 19, 34 or 42, the plus button stays
					// hidden.
					f_scene.auto_magicattackSpellPlusBtn.SetActive (false);
					spellid_magicattack_chosen = 19;
				} else if (players [player].what_is_spell_prof (34, true) > 0) {
					show_attackspell (34, "MAGIC\nRUPTURE");
					f_scene.auto_magicattackSpellPlusBtn.SetActive (false);
					spellid_magicattack_chosen = 34;
				} else if (players [player].what_is_spell_prof (42, true) > 0) {
					show_attackspell (42, "METEOR\n");
					f_scene.auto_magicattackSpellPlusBtn.SetActive (false);
					spellid_magicattack_chosen = 42;
				} else {
					Debug.LogWarning ("no real valid SIMPLE attack spell with spell prof > 0 !");
				}
			} else {
				// When no attack spell is known, a red cross replaces the button, the spell image
				// and name are cleared, and 15 is cached. The hidden button cannot be clicked, so
				// that cached value is not committed.
				f_scene.auto_magicattackchoiceRedcross.SetActive (true);
				f_scene.auto_magicattackchoiceBtn.SetActive (false);
				spellid_magicattack_chosen = 15;
				f_scene.auto_magicattackSpellImage.SetActive (false);
				f_scene.auto_magicattackSpellPlusBtn.SetActive (false);
				f_scene.auto_magicattackSpellNameText.GetComponent<UnityEngine.UI.Text> ().text = "";
			}
		}
		if (mainchoice.Equals ("mana funnel")) {
			f_scene.auto_manafunnelchoiceBtn.SetActive (false);
			f_scene.auto_manafunnelchoiceTick.SetActive (true);
			f_scene.auto_manafunnelchoiceRedcross.SetActive (false);
		} else {
			f_scene.auto_manafunnelchoiceTick.SetActive (false);
			// Mana funnel is offered only when skill 31 has proficiency above 0; otherwise the red
			// cross shows in place of the button.
			if (players [player].what_is_skill_prof (31, true) > 0) {
				f_scene.auto_manafunnelchoiceRedcross.SetActive (false);
				f_scene.auto_manafunnelchoiceBtn.SetActive (true);
			} else {
				f_scene.auto_manafunnelchoiceRedcross.SetActive (true);
				f_scene.auto_manafunnelchoiceBtn.SetActive (false);
			}
		}
		if (heal) {
			f_scene.auto_healchoiceBtn.SetActive (false);
			f_scene.auto_healchoiceTick.SetActive (true);
			f_scene.auto_healchoiceRedcross.SetActive (false);
		} else {
			f_scene.auto_healchoiceTick.SetActive (false);
			// Heal is offered when spell 14 or spell 47 has proficiency above 0. This matches the
			// rule that cleared the flag above.
			if (players [player].what_is_spell_prof (14, true) > 0 | players [player].what_is_spell_prof (47, true) > 0) {
				f_scene.auto_healchoiceRedcross.SetActive (false);
				f_scene.auto_healchoiceBtn.SetActive (true);
			} else {
				f_scene.auto_healchoiceRedcross.SetActive (true);
				f_scene.auto_healchoiceBtn.SetActive (false);
			}
		}
		if (cooldowns) {
			f_scene.auto_cooldownchoiceBtn.SetActive (false);
			f_scene.auto_cooldownchoiceTick.SetActive (true);
		} else {
			f_scene.auto_cooldownchoiceBtn.SetActive (true);
			f_scene.auto_cooldownchoiceTick.SetActive (false);
		}
		f_scene.auto_sprintchoiceBtn.SetActive (!sprint);
		f_scene.auto_sprintchoiceTick.SetActive (sprint);
		// A cap below 10 displays NEVER and hides the minus button. From 10 up, a cap of 30 reads
		// "MANA < 30%", and the plus button hides once the cap reaches 90.
		if (magiccap < 10) {
			f_scene.auto_magicthresholdText.GetComponent<UnityEngine.UI.Text> ().text = "NEVER";
			f_scene.auto_magicthresholdMinusBtn.SetActive (false);
			f_scene.auto_magicthresholdPlusBtn.SetActive (true);
		} else {
			f_scene.auto_magicthresholdText.GetComponent<UnityEngine.UI.Text> ().text = "MANA < " + magiccap + "%";
			f_scene.auto_magicthresholdMinusBtn.SetActive (true);
			f_scene.auto_magicthresholdPlusBtn.SetActive (magiccap < 90);
		}
		// The group is judged from the three own strings. Anything else, including an unknown
		// value, is drawn as the any group, and a threshold other than 25% or 50% reads NEVER.
		if (interrupt.Equals ("own HP < 50%") | interrupt.Equals ("own HP < 25%") | interrupt.Equals ("own never")) {
			f_scene.auto_OwnHPchoiceTick.SetActive (true);
			f_scene.auto_OwnHPchoiceBtn.SetActive (false);
			f_scene.auto_AnyHPchoiceTick.SetActive (false);
			f_scene.auto_AnyHPchoiceBtn.SetActive (true);
			if (interrupt.Equals ("own HP < 25%")) {
				f_scene.auto_HPText.GetComponent<UnityEngine.UI.Text> ().text = "HP < 25%";
			} else if (interrupt.Equals ("own HP < 50%")) {
				f_scene.auto_HPText.GetComponent<UnityEngine.UI.Text> ().text = "HP < 50%";
			} else {
				f_scene.auto_HPText.GetComponent<UnityEngine.UI.Text> ().text = "NEVER";
			}
		} else {
			f_scene.auto_OwnHPchoiceTick.SetActive (false);
			f_scene.auto_OwnHPchoiceBtn.SetActive (true);			
			f_scene.auto_AnyHPchoiceTick.SetActive (true);
			f_scene.auto_AnyHPchoiceBtn.SetActive (false);
			if (interrupt.Equals ("any HP < 25%")) {
				f_scene.auto_HPText.GetComponent<UnityEngine.UI.Text> ().text = "HP < 25%";
			} else if (interrupt.Equals ("any HP < 50%")) {
				f_scene.auto_HPText.GetComponent<UnityEngine.UI.Text> ().text = "HP < 50%";
			} else {
				f_scene.auto_HPText.GetComponent<UnityEngine.UI.Text> ().text = "NEVER";
			}
		}
	}
	
	/// <summary>
	/// Sets the panel's spell picture, label text and level overlay. The level is
	/// max_spelllevel_at_prof applied to the proficiency read through f_scene.players, not through
	/// this class's players list.
	/// </summary>
	void show_attackspell (int spellid, string spellname)
	{
		f_scene.auto_magicattackSpellImage.SetActive (true);
		f_scene.auto_magicattackSpellImage.GetComponent<UnityEngine.UI.Image> ().sprite = f_scene.pic_ref.give_spell_pic (spellid);
		f_scene.auto_magicattackSpellNameText.GetComponent<UnityEngine.UI.Text> ().text = "" + spellname;
		int myprof = f_scene.players [f_scene.autochoice_playershown].what_is_spell_prof (spellid, true);
		int mylevel = f_scene.spell_ref.max_spelllevel_at_prof (spellid, myprof);
		f_scene.auto_magicattackSpellLevelImage.GetComponent<UnityEngine.UI.Image> ().sprite = f_scene.pic_ref.give_romannumber_overlay (mylevel); // 0=I 1=II 2=III etc.
	}

	/// <summary>
	/// Copies the params arguments into a new list in their given order. Calling it with no
	/// arguments returns an empty list.
	/// </summary>
	List<int> create_intlist(params int[] intlist)
	{
		List<int> mynewlist = new List<int> ();
		foreach (int entry in intlist) {
			mynewlist.Add (entry);
		}
		return mynewlist;
	}
	
	/// <summary>
	/// Copies the string params arguments, in order, into a new list. Calling it with no arguments
	/// returns an empty list.
	/// </summary>
	List<string> create_list(params string[] stringlist)
	{
		List<string> mynewlist = new List<string> ();
		foreach (string entry in stringlist) {
			mynewlist.Add (entry);
		}
		return mynewlist;
	}
}
