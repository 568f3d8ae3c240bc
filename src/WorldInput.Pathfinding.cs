/*
 * Moves the party across a tile map one step at a time. moveToward checks the target with
 * movementpossible, then runs an A* search over the shared lists spOpenSteps, spClosedSteps and
 * shortestPath. constructPathAndStartAnimationFromStep turns the found chain into an ordered path
 * and calls popStepAndMove. popStepAndMove takes one step, advances the world and then schedules
 * the next step, or a dungeon-run move, by setting going_through_timed_sequence, sequencetrigger
 * and sequence_instructions. Update dispatches those timed instructions once Time.time passes the
 * trigger. safetyticker and safeteythreshold, set in Start, bound the search loops and the chained
 * re-routing once the ticker is above zero.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using UnityEngine;
using SpriteTile;
using UnityEngine.UI;

public partial class WorldInput : MonoBehaviour
{
    /// <summary>
    /// Holds a map id, an x/y coordinate and two flags, all copied from the constructor arguments
    /// with no checks.
    /// </summary>
    private class mapstart_capture
    {
        public int mapid;
        public int xcoord;
        public int ycoord;
        public bool need_to_delete_monstergroupdata;
        public bool from_load;

        public mapstart_capture(int mid, int x, int y, bool del_mgroupdata, bool from_loading)
        {
            mapid = mid;
            xcoord = x;
            ycoord = y;
            need_to_delete_monstergroupdata = del_mgroupdata;
            from_load = from_loading;
        }
    }

    /// <summary>
    /// Pairs an x/y coordinate with an integer id; the constructor copies the three values as
    /// given.
    /// </summary>
    private class coords_and_index
    {
        public int x;
        public int y;
        public int id;
        public coords_and_index(int thex, int they, int theid)
        {
            x = thex;
            y = they;
            id = theid;
        }
    }

    /// <summary>
    /// Groups a type string, an action string and an integer index; the constructor stores them
    /// unchanged.
    /// </summary>
    private class multichoice_reactionClass
    {
        public string type;
        public string action;
        public int index;
        public multichoice_reactionClass(string m_type, string m_action, int actionindex)
        {
            type = m_type;
            action = m_action;
            index = actionindex;
        }
    }

    /// <summary>
    /// Entry point for a click-to-move request, with an A* search from the party's tile to target.
    /// If the target fails movementpossible, nothing is searched; the red crosshair shows for 1.5
    /// seconds only when the caller asks for it. If a step is still in progress
    /// (currentStepAction), the target is parked in pendingMove, and popStepAndMove picks it up in
    /// place of the rest of the old path.
    /// </summary>
    public void moveToward(Int2 target, bool show_red_crosshair_if_not_acceptable)
    {
        if (movementpossible(target) == false)
        {
            if (show_red_crosshair_if_not_acceptable == true)
            {
                show_red_crosshair_with_timer(1.5f);
            }

            return;
        }

        if (currentStepAction == true)
        {
            pendingMove = new Int2(target.x, target.y);
            return;
        }

        //use Astar path finding
        spOpenSteps = new List<ShortestPathStep>();
        spClosedSteps = new List<Int2>();
        shortestPath = new List<ShortestPathStep>();

        Int2 fromCoord = new Int2(party.posx, party.posy);
        Int2 toCoord = new Int2(target.x, target.y);

        // Each of these increments happens only when safetyticker is already above zero and below
        // safeteythreshold; a ticker of 0 never advances here.
        if (safetyticker > 0 & safetyticker < safeteythreshold) { safetyticker++; }

        // A target equal to the party's own tile needs no path; the crosshair is cleared and no
        // step is scheduled.
        if (fromCoord.x == toCoord.x & fromCoord.y == toCoord.y)
        {

            if (safetyticker > 0 & safetyticker < safeteythreshold) { safetyticker++; }

            clear_crosshair();
            return;
        }
        
        if (safetyticker > 0 & safetyticker < safeteythreshold) { safetyticker++; }

        //prepare starting point for path finding
        ShortestPathStep initialStep = new ShortestPathStep();
        initialStep.position = new Int2(fromCoord.x, fromCoord.y);
        insertInOpenSteps(initialStep);

        //main algorithm loop to find path
        bool is_first_time = true;
        // is_first_time lets the first pass run even though the open list is already known to be
        // non-empty. The loop ends when the open list runs dry, when the target is reached, or
        // when safetyticker reaches safeteythreshold.
        while ((is_first_time == true || spOpenSteps.Count > 0) & safetyticker < safeteythreshold)
        {
            is_first_time = false;

            if (safetyticker > 0 & safetyticker < safeteythreshold) { safetyticker++; }
            // get tile coord from openSteps with lowest F score
            ShortestPathStep currentStep = spOpenSteps[0];

            // add currentStep to closedSteps
            spClosedSteps.Add(new Int2(currentStep.position.x, currentStep.position.y));

            if (safetyticker > 0 & safetyticker < safeteythreshold) { safetyticker++; }
            // remove currentStep from openSteps
            spOpenSteps.RemoveAt(0);

            // if currentStep is target then stop algorithm
            if (currentStep.position.x == toCoord.x & currentStep.position.y == toCoord.y)
            {
                if (safetyticker > 0 & safetyticker < safeteythreshold) { safetyticker++; }
                //make path and start animation
                constructPathAndStartAnimationFromStep(currentStep);

                spOpenSteps = new List<ShortestPathStep>();
                spClosedSteps = new List<Int2>();
                break;
            }

            // get adjacent walkable tiles coord of currentStep
            List<Int2> walkableCoords = walkableAdjacentTilesCoordForTileCoord(currentStep.position);
            foreach (Int2 walkableCoord in walkableCoords)
            {

                if (safetyticker > 0 & safetyticker < safeteythreshold) { safetyticker++; }
                int indexOfWalkableCoord;

                ShortestPathStep step = new ShortestPathStep();
                step.position = new Int2(walkableCoord.x, walkableCoord.y);

                int moveCost = costToMoveFromStep(currentStep, step);

                // does_ShortestPathSteplist_contain_SPS returns the index of a matching step in
                // the open list, or -1 when there is none. That index is used right away, before
                // the list changes.
                if ((indexOfWalkableCoord = does_ShortestPathSteplist_contain_SPS(spOpenSteps, step)) == -1)
                {
                    // if walkableAdjacentTile is not in open list
                    // set currentStep as parent for this walkableAdjacentTile
                    step.parent = currentStep;

                    // compute its score, set the parent
                    step.gScore = currentStep.gScore + moveCost;
                    step.hScore = computeHScoreFromCoord(step.position, toCoord);

                    // and add it to openSteps
                    insertInOpenSteps(step);
                }
                else
                {
                    // if walkableAdjacentTile is already in openlist
                    ShortestPathStep oldStep = spOpenSteps[indexOfWalkableCoord];
                    // check if the G score is lower when we use current
                    if ((currentStep.gScore + moveCost) < oldStep.gScore)
                    {
                        // if true, update the score and set the parent
                        oldStep.gScore = currentStep.gScore + moveCost;
                        spOpenSteps.RemoveAt(indexOfWalkableCoord);
                        insertInOpenSteps(oldStep);
                    }
                }
            }
        }

        // if no path found
        if (shortestPath.Count == 0)
        {
            if(just_short_step == false){show_red_crosshair_with_timer(1.5f);}
            if (safetyticker > 0 & safetyticker < safeteythreshold) { safetyticker++; }
        }
    }

    /// <summary>
    /// Linear insertion into the sorted open list. The new step goes before the first entry whose F
    /// is greater than or equal to its own, so among equal scores the newest step comes first.
    /// Example: open F scores [3, 4, 4, 6] and a new F of 4 give insertion index 1. An empty list
    /// gives index 0.
    /// </summary>
    private void insertInOpenSteps(ShortestPathStep step)
    {
        int stepFScore = step.gScore + step.hScore;
        int count = spOpenSteps.Count;
        int iinsertion = 0;
        for (; iinsertion < count; iinsertion++)
        {
            if (stepFScore <= spOpenSteps[iinsertion].gScore + spOpenSteps[iinsertion].hScore)
            {
                break;
            }
        }
        spOpenSteps.Insert(iinsertion, step);
    }

    /// <summary>
    /// Example: from (2,3) to (5,1) the estimate is |5-2| + |1-3| = 5. With unit step costs, this
    /// never overestimates moves limited to horizontal and vertical steps.
    /// </summary>
    private int computeHScoreFromCoord(Int2 fromCoord, Int2 toCoord)
    {
        //Here we use the Manhattan method, which calculates the total number of step moved horizontally and vertically to reach the
        //final desired step from the current step, ignoring any obstacles that may be in the way.
        return Mathf.Abs(toCoord.x - fromCoord.x) + Mathf.Abs(toCoord.y - fromCoord.y);
    }

    /// <summary>
    /// Every step costs 1, whatever the tile. Changing this changes gScore and therefore the order
    /// of the open list.
    /// </summary>
    private int costToMoveFromStep(ShortestPathStep fromStep, ShortestPathStep toStep)
    {
        //standard
        return 1;
    }

    /// <summary>
    /// Walks the parent chain back from the target step and inserts each step at the front, so the
    /// list runs from the first move to the target. The root step (null parent) is the party's
    /// current tile and is skipped. Example: start S → A → B → target T gives [A, B, T]. The walk
    /// also stops if safetyticker reaches safeteythreshold, which can leave a partial path.
    /// </summary>
    private void constructPathAndStartAnimationFromStep(ShortestPathStep step)
    {
        if (safetyticker > 0 & safetyticker < safeteythreshold) { safetyticker++; }
        shortestPath = new List<ShortestPathStep>();
        if (step.parent != null)//does not add current position
        {
            shortestPath.Insert(0, step);
        }
        step = step.parent; // go backward
        while (step != null & safetyticker < safeteythreshold)
        {
            if (step.parent != null) // not the first step
            {
                shortestPath.Insert(0, step);
            }
            step = step.parent;  // go backward
        }

        popStepAndMove();
    }

    /// <summary>
    /// Performs one step of the current path, then either ends the move, hands off to a fight, or
    /// schedules itself (or a dungeon-run move) through Update after a delay. takeit is always
    /// true, so each "== takeit" below is a test for true.
    /// </summary>
    private void popStepAndMove()
    {
        bool takeit = true;
        currentStepAction = false;
        // pendingMove of (-1,-1) means no pending target. Any other value drops the rest of the
        // current path and routes anew to the pending target. The recursive moveToward call only
        // happens while safetyticker is below safeteythreshold; otherwise a warning is logged and
        // the party stops.
        if (!(pendingMove.x == -1 & pendingMove.y == -1))//there is pending move - overrule existing instructions!
        {
            Int2 thismove = new Int2(pendingMove.x, pendingMove.y);
            pendingMove = new Int2(-1, -1);
            shortestPath = new List<ShortestPathStep>();
            
            if (safetyticker < safeteythreshold)// move only if the safetyticker has not overrun
            {
                moveToward(thismove, true);
            }
            else
            {
                UnityEngine.Debug.LogWarning("killed the process due to safetyticker overrun");
            }
            return;
        }
  
        else
        {
            if (shortestPath.Count == 0) { clear_crosshair(); return; }
        }
        ShortestPathStep s = shortestPath[0];

        // timepasses() runs before the step is checked, so game time advances even when the step
        // turns out to be blocked.
        timepasses();

        // The tile is checked again because the map or door state may have changed since the path
        // was planned. A blocked step shows the red crosshair and calls
        // clear_pathfinding_variables.
        if (movementpossible(s.position))
        {
            shortestPath.RemoveAt(0);
            remove_party();
            // The party's position is updated between remove_party and draw_party, so the drawing
            // moves from the old tile to the new one.
            party.posx = 0 + s.position.x; party.posy = 0 + s.position.y;

            TileInfo ttr = Tile.GetTile(new Int2(s.position.x, s.position.y), 7);
            // A layer-7 object whose trigger is below 100 plays the door sound. A layer-7 object
            // with trigger 100 or above plays no sound. A tile with no layer-7 object plays the
            // step sound.
            if (ttr.tile != -1)
            {
                int trigger = Tile.GetTrigger(new Int2(s.position.x, s.position.y), 7);
                if (trigger < 100) { Music_mgr.play_door_sound(); }
            }
            else
            { Music_mgr.play_world_sound("step"); }
            draw_party();

            checkmonstersinvicinity();
        }
        else
        {
            show_red_crosshair_with_timer(1.5f);
            clear_pathfinding_variables();
            update_lighting();
        }

        check_for_actionable_tiles();

        // The world reacts to every step in a fixed order: actionable tiles, monster despawn and
        // spawn, fight check, monster moves, then party time effects.
        despawnmonsters();
        spawnmonsters();
        plfightcheck();
        monstermoves();

        party_timepasses();
        
        // Delay in seconds before the next timed instruction. Example: given_stepdelay 10 gives
        // (10 - 0.999) / 100 * 2 = 0.18002. given_stepdelay 1 gives 0.00002, which the next line
        // raises to 0.0001.
        float thisdelay = (-0.999f + given_stepdelay) / 100 * 2f;
        if (thisdelay < 0.0001f) { thisdelay = 0.0001f; } //can't allow it to be too fast. Otherwise, Initiate mode messes up.
        // A pending fight takes priority. prepare_for_fight is called and no further step is
        // scheduled.
        if (fights > 0)
        {
            prepare_for_fight();
        }
        else
        {
            if (shortestPath.Count == 0)//end of move
            {
                clear_crosshair();

                // A dungeon-run step is only considered when a run is in process, this tile has
                // not already been visited by the run, and the run is active for the party or the
                // hidden dungeon-run walk mode is on. Otherwise the move simply ends.
                if (dungeon_run_in_process == takeit & has_dungeon_run_taken_me_here_before() == false & (party.dungeon_run_active == takeit | DM.GetComponent<SaveLoadScript>().hiddendungeon_run_walkmode == takeit))
                {
                    dungeon_run_tiles_visited.Add(new Int2(party.posx, party.posy));
                    // Going straight on: if side openings exist after the run has already been
                    // limited to a single way, the run stops. A stretch with no side openings sets
                    // that limit. Otherwise the next run move is scheduled after thisdelay.
                    if (can_I_continue_dungeon_run_direction() == true)
                    {
                        bool detected_illegal_run = false;
                        if (tell_me_direction_options_without_turnback_or_go(dungeon_run_direction).Count > 0 & dungeon_run_restricted_to_ONE_so_far == takeit) { detected_illegal_run = true; }
                        if (detected_illegal_run == true) { stop_dungeon_run(); return; }

                        if (tell_me_direction_options_without_turnback_or_go(dungeon_run_direction).Count == 0) { dungeon_run_restricted_to_ONE_so_far = true; }


                        going_through_timed_sequence = true;
                        sequencetrigger = Time.time + thisdelay;
                        sequence_instructions = "execute_dungeon_run_move";
                    }
                    else
                    {//search sidesteps if any
                        // The straight path is blocked. No side option or two side options stop
                        // the run. Exactly one option becomes the new direction, sets the
                        // single-way limit and schedules the next run move. Any other count is
                        // logged as an error and stops the run.
                        List<Int2> availablesidewaysoptions = tell_me_direction_options_without_turnback_or_go(dungeon_run_direction);
                        if (availablesidewaysoptions.Count == 0) { stop_dungeon_run(); return; }
                        if (availablesidewaysoptions.Count == 2) { stop_dungeon_run(); return; }
                        if (availablesidewaysoptions.Count == 1)
                        {
                            dungeon_run_restricted_to_ONE_so_far = true;

                            dungeon_run_direction = new Int2(availablesidewaysoptions[0].x, availablesidewaysoptions[0].y);

                            going_through_timed_sequence = true;
                            sequencetrigger = Time.time + thisdelay;
                            sequence_instructions = "execute_dungeon_run_move";
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("unreasonable sideway options: " + availablesidewaysoptions.Count); stop_dungeon_run(); return;
                        }
                    }
                }
                else { return; }
            }

            else
            {
                // More steps remain, so the next popStepAndMove is queued for Update to fire after
                // thisdelay instead of looping here.
                going_through_timed_sequence = true;
                sequencetrigger = Time.time + thisdelay;
                sequence_instructions = "popStepAndMove";
            }
        }
    }

    /// <summary>
    /// Decides whether the party may stand on a tile by reading several tile layers. Later checks
    /// can override earlier ones, so their order matters. The party's own tile always returns
    /// false.
    /// </summary>
    bool movementpossible(Int2 placement)
    {
        bool move = true;

        // Allowed range is 1 to size-1 on each axis. Example: a map 64 wide accepts x from 1 to
        // 63, and rejects 0 and 64.
        if (placement.x < 1 | placement.y < 1 | placement.x > Tile.GetMapSize().x-1 | placement.y > Tile.GetMapSize().y-1)//MAPBORDERS OFF LIMITS
        {
            move = false;
        }
        else
        {

            TileInfo tilesurf = Tile.GetTile(new Int2(placement.x, placement.y), 0);
            TileInfo tilesurfbr = Tile.GetTile(new Int2(placement.x, placement.y), 1);
            TileInfo tilesurfbf = Tile.GetTile(new Int2(placement.x, placement.y), 2);
            TileInfo tileonsurf = Tile.GetTile(new Int2(placement.x, placement.y), 7);
            TileInfo tilehiddentile = Tile.GetTile(new Int2(placement.x, placement.y), 6);

            TileParameters tp = DM.GetComponent<TileParameters>();
            if (party.posx == placement.x & party.posy == placement.y) //currently already there
            {
                move = false;
            }
            else
            {
                // Any tile on layer 2 blocks the cell outright.
                if (tilesurfbf.tile != -1)
                {
                    move = false;
                }
                else
                {
                    // An empty layer-0 cell skips all the following checks, so it counts as
                    // walkable unless layer 2 blocked it.
                    if (tilesurf.tile != -1)
                    {
                        // An unwalkable surface can still be crossed when layer 1 holds a tile
                        // with the bridge property.
                        if (tp.give_tile_walkproperty(tilesurf.set, tilesurf.tile) == false)
                        {
                            bool exceptionfound = false;
                            if (tilesurfbr.tile != -1 && tp.give_tile_bridgeproperty(tilesurfbr.set, tilesurfbr.tile) == true)
                            {
                                exceptionfound = true;
                            }
                            if (!exceptionfound)
                            {
                                move = false;
                            }
                        }
                        // Checked after the bridge exception, so a layer-1 tile marked unwalkable
                        // blocks the cell even over walkable ground.
                        if (tilesurfbr.tile != -1) //some bridges may need to enforced as impassable
                        {
                            if (tp.give_tile_walkproperty(tilesurfbr.set, tilesurfbr.tile) == false)
                            {
                                move = false;
                            }
                        }

                        // Layer-7 trigger rules: trigger 1 forces the cell passable, even over an
                        // unwalkable surface. Any trigger below 9 other than 1, including 0 and
                        // negatives, is treated as a door and is passable only if the party
                        // unlocked a door at this map and position. Triggers of 9 and above leave
                        // the earlier result unchanged.
                        if (tileonsurf.tile != -1) // if there's something on the tile, check if it's an open door or an object that can be passed.
                        {
                            int trigger = Tile.GetTrigger(new Int2(placement.x, placement.y), 7);
                            if (trigger == 1)// always passable, this is for tiles that are only on the map as decorations or visual cues.
                            {
                                move = true;
                            }
                            // is it a door on layer 7? Has it been unlocked here?
                            else if (trigger < 9)
                            {
                                move = false;
                                if (party.have_I_unlocked_a_door_here(party.currentmap, placement.x, placement.y)) { move = true; }
                            } 
                        }

                        // Runs last, so a hidden tile on layer 6 blocks the cell even over a
                        // trigger-1 object, until the party has revealed the secret at this spot.
                        if (tilehiddentile.tile != -1) // a match implies that there is a hidden door/trap here
                        {
                            move = false;
                            if (party.have_I_revealed_a_secret_here(party.currentmap, placement.x, placement.y)) { move = true; }
                        }
                    }
                }
            }
        }
        return move;
    }


    /// <summary>
    /// Builds two lookup tables, a tile key mapped to a usability name and that name mapped to its
    /// specs. The values in the second table are keyed by the same names used in the first. Both
    /// tables are replaced whole on each call.
    /// </summary>
    private void define_usable_tiles()
    {
        each_tile_combination_and_their_usability_type = new Dictionary<string, string>();
        each_tile_combination_and_their_usability_type.Add("4@124", "daily mana fountain");
        each_tile_combination_and_their_usability_type.Add("4@125", "daily health fountain");

        //usability key is what TileParameters uses in its table to find which usability type this belongs to.
        //"works_text" is the system message, "not_work_text" is the message the player sees if they click it before it's ready.
        //the bool "once" is whether it can be used once or multiple times; if true, it means it can only be used once total.
        //the bool "daily" is whether a day needs to pass before it can be used again.  These rules are handled in each map's processing (clauses in checkactionabletiles and initiate_search)
        Types_of_usabilities = new Dictionary<string, Usable_Tile_Specs>();
        // The constructor takes (works text, not-work text, daily, once, effect). Both fountains
        // are therefore daily-reset and reusable, with effects "mana refill" and "health refill".
        Types_of_usabilities.Add("daily mana fountain", new Usable_Tile_Specs("YOU DRINK AND REGAIN FULL MANA!", "IT SEEMS TEMPORARILY DEPLETED." + '\n', true, false, "mana refill"));
        Types_of_usabilities.Add("daily health fountain", new Usable_Tile_Specs("YOU DRINK AND REGAIN FULL HEALTH!", "IT SEEMS TEMPORARILY DEPLETED." + '\n', true, false, "health refill"));
    }
    /// <summary>
    /// Holds the messages and reuse rules for a usable tile. The constructor copies the arguments
    /// as given, with daily stored in needs_daily_reset and once in once_only.
    /// </summary>
    public class Usable_Tile_Specs
    {
        public string successtext;
        public string nosuccesstext;
        public bool needs_daily_reset;
        public bool once_only;
        public string effect;
        public Usable_Tile_Specs(string works_text, string not_work_text, bool daily, bool once, string outcome)
        {
            successtext = works_text;
            nosuccesstext = not_work_text;
            needs_daily_reset = daily;
            once_only = once;
            effect = outcome;
        }
    }

    /// <summary>
    /// A search node for A*. It is a reference type: an open-list entry, the parent link of its
    /// children and the final path share the same objects.
    /// </summary>
    public class ShortestPathStep
    {
        public Int2 position;    // walkable tile coordinate
        public int gScore;      // gScore is the exact cost to move from the starting point to a given square on the grid, following the path generated to get there.
        public int hScore;      // hScore is the estimated movement cost to move from that given square on the grid to the final destination, also known as a heuristic.
        public ShortestPathStep parent; // parent of this step for final path construction
    }

    #region Messages for Fontsizing
    /// <summary>
    /// Copies a params array into a new List in the same order. The region marks it as the builder
    /// for the font-sizing message list.
    /// </summary>
    List<string> create_list(params string[] stringlist)
    {
        List<string> thislist = new List<string>();
        foreach (string ss in stringlist) { thislist.Add(ss); }
        return thislist;
    }
    #endregion

    /// <summary>
    /// Sets up the initial state for this component. The font-sizing strings go into
    /// fontsizing_list in order, ending in two empty entries. safetyticker starts at 0 with a
    /// threshold of 3000, which the ticker checks in the movement code compare against.
    /// </summary>
    void Start()
    {
        fontsizing_list = create_list("ABCDE FGHIJ KLMNO", "ABCDE FGHIJ KLMNO .,!", "ABCDE FGHIJ KLMNO .,! .,!ABCDE FGHIJ KLMNO .,! ... .,!", "ABCDE FGHIJ KLMNO .,! .,! ... ...", "ABCDE FGHIJ KLMNO ... ... .,! ... ...", "ABCDE FGHIJ KLMNO ... .,! ... ... ... ...", "ABCDE FGHIJ KLMNO .,! ... ... ... ... ... ...", "ABCDE FGHIJ KLMNO ... ... ... .,! ... ... ...", "ABCDE FGHIJ KLMNO ... .,! ... ... ... ... ... ...", "\nABCDE FGHIJ KLMNO ... ... .,! ... ... ... ... ...", "PQRS  TUVW  XYZ  ", "PQRS  TUVW  XYZ   .,!", "PQRS  TUVW  XYZ   .,! ...", "PQRS  TUVW  XYZ   .,! ... ...", "PQRS  TUVW  XYZ   ... ... ... ...", "PQRS  TUVW  XYZ   ... ... ... ... ...", "PQRS  TUVW  XYZ   ... ... ... ... ... ...", "PQRS  TUVW  XYZ   ... ... ... ... ... ... ...", "PQRS  TUVW  XYZ   ... ... ... ... ... ... ...", "PQRS  TUVW  XYZ   ... ... ... ... ... ... ... ...", "\nPQRS  TUVW  XYZ   ... ... ... ... ... ... ... ...", "abcde fghij klmno", "abcde fghij klmno .;?", "abcde fghij klmno .;? .;?abcde fghij klmno .;? .:. .;?", "abcde fghij klmno .;? .;? .:. .:.", "abcde fghij klmno .:. .:. .;? .:. .:.", "abcde fghij klmno .:. .;? .:. .:. .:. .:.", "abcde fghij klmno .;? .:. .:. .:. .:. .:. .:.", "abcde fghij klmno .:. .:. .:. .;? .:. .:. .:.", "abcde fghij klmno .:. .;? .:. .:. .:. .:. .:. .:.", "\nabcde fghij klmno .:. .:. .;? .:. .:. .:. .:. .:.", "pqrs  tuvw  xyz  ", "pqrs  tuvw  xyz   .;?", "pqrs  tuvw  xyz   .;? .:.", "pqrs  tuvw  xyz   .;? .:. .:.", "pqrs  tuvw  xyz   .:. .:. .:. .:.", "pqrs  tuvw  xyz   .:. .:. .:. .:. .:.", "pqrs  tuvw  xyz   .:. .:. .:. .:. .:. .:.", "pqrs  tuvw  xyz   .:. .:. .:. .:. .:. .:. .:.", "pqrs  tuvw  xyz   .:. .:. .:. .:. .:. .:. .:.", "pqrs  tuvw  xyz   .:. .:. .:. .:. .:. .:. .:. .:.", "\npqrs  tuvw  xyz   .:. .:. .:. .:. .:. .:. .:. .:.", "You see a abcd", "You see a efgh", "You see a ijkl", "You see a mnopqr", "You see a rstu", "You see a vwxyz", "You see a abcd .,?!", "You see a efgh .,?!", "You see a ijkl .,?!", "You see a mnopqr .,?!", "You see a rstu .,?!", "You see a vwxyz .,?!", "YOU SEE A ABCD", "YOU SEE A EFGH", "YOU SEE A IJKL", "YOU SEE A MNOPQR", "YOU SEE A rSTU", "YOU SEE A VWXYZ", "YOU SEE A ABCD .,?!", "YOU SEE A EFGH .,?!", "YOU SEE A IJKL .,?!", "YOU SEE A MNOPQR .,?!", "YOU SEE A rSTU .,?!", "YOU SEE A VWXYZ .,?!", "You notice nothing of interest.", "You discover a secret passage !", "You previously found something here.  Now it is gone.", "You open the door with your key!", "This door requires a key.  Which you don't have yet.", "\nDoor unlocked!\n", "You failed to pick the lock. Might want to retry.", "You failed to pick the lock. This looks tough.", "You failed to pick the lock. This looks very tough.", "You failed to pick the lock. May be beyond your skills.", "You failed to pick the lock. Too tough for you.", "You failed to pick the lock. Way beyond your skills.", "IF YOU WERE CLOSER, YOU COULD SEARCH AT THAT SPOT.", "YOU CAN'T SEE THERE.", "You notice something and stop. Click to SEARCH", "You hear enemies nearby!", "You failed to pick the lock, despite magic boost. Might want to retry.", "You failed to pick the lock, despite magic boost. This looks tough.", "You failed to pick the lock, despite magic boost. This looks very tough.", "You failed to pick the lock, despite magic boost. May be beyond your skills.", "You failed to pick the lock, despite magic boost. Too tough for you.", "You failed to pick the lock, despite magic boost. Way beyond your skills.", string.Empty, string.Empty);
        screen_coords_determined = false;
        enter_map_instructions = "normal";
        safetyticker = 0;
        safeteythreshold = 3000;
        waiting_for_crosshair_removal = false;
        playerpics_need_to_be_set = true;
        messages_initiated = false;
    }
    /// <summary>
    /// Runs the timed-sequence scheduler each frame. A pending fight start takes priority over
    /// everything else. Otherwise, once Time.time passes sequencetrigger, the single queued
    /// instruction is dispatched by name. Crosshair removal is checked every frame regardless of
    /// the other branches.
    /// </summary>
    private void Update()
    {
        #region TIMED SEQUENCES START HERE
        if (waiting_for_fightcommencement == true)
        {
            if (Time.time > fightwait_next_step) { grow_fightlabel_then_call_fight(); }
        }

        #region OTHER UPDATE IDLE METHODS
        else
        {
            if (going_through_timed_sequence == true)
            {
                if (Time.time > sequencetrigger)
                {
                    // The flag is cleared before dispatch so the handler can queue the next
                    // instruction, as popStepAndMove does. An unknown instruction name is simply
                    // dropped.
                    going_through_timed_sequence = false;
                    if (sequence_instructions.Equals("popStepAndMove"))
                    {

                        popStepAndMove();
                    }
                    else if (sequence_instructions.Equals("execute_dungeon_run_move"))
                    {
                        execute_dungeon_run_move();
                    }
                    else if (sequence_instructions.Equals("loading"))
                    {
                        execute_loaddata_command();
                    }
                    else if (sequence_instructions.Equals("saving"))
                    {
                        execute_savedata_command();
                    }
                    else if (sequence_instructions.Equals("talking"))
                    {
                        // sequence_detail is used as an index into talkable_NPCs, and the NPC's id
                        // is passed to execute_talk_command.
                        Debug.Log("npc id " + talkable_NPCs[sequence_detail].id + " in map " + party.currentmap);
                        execute_talk_command(talkable_NPCs[sequence_detail].id);
                    }
                    else if (sequence_instructions.Equals("saving_then_mapchange"))
                    {
                        execute_saving_then_mapchange();
                    }
                    else if (sequence_instructions.Equals("saving_then_rdm_dgn_enter_map"))
                    {
                        save_dgn_on_mapchange_after_rdm_dgn_created();
                    }
                    else if (sequence_instructions.Equals("teleporting"))
                    {
                        execute_teleporting_command();
                    }
                    else if (sequence_instructions.Equals("inventory_noloot"))
                    {
                        execute_playerinventory_noloot_command();
                    }
                    else if (sequence_instructions.Equals("proceed_messagefont_sizing"))
                    {
                        proceed_messagefont_sizing();
                    }
                    else if (sequence_instructions.Equals("commence_messagefont_sizing"))
                    {
                        commence_messagefont_sizing();
                    }
                    else if (sequence_instructions.Equals("resting"))
                    {
                        // Resting and map mode run only if their mode is still on when the timer
                        // fires.
                        if (in_rest_mode == true) { resting(); }
                    }
                    else if (sequence_instructions.Equals("mapmode"))
                    {
                        if (in_map_mode == true) { mapmode_update(); }
                    }
                    else if (sequence_instructions.Equals("announce_fight"))
                    {
                        highlight_attackers_and_commence_fight();
                    }
                }
            }
        }
        // Set by the timed red-crosshair display. The crosshair is cleared once, on the first
        // frame after crosshair_removal_trigger passes.
        if (waiting_for_crosshair_removal == true)
        {
            if (Time.time > crosshair_removal_trigger)
            {
                waiting_for_crosshair_removal = false;
                clear_crosshair();
            }
        }


        #endregion
        #endregion
    }
}
