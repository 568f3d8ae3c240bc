/*
 * Generates a random dungeon map on a 250 by 250 grid and hands it back as a created_rdm_mapClass,
 * spreading the work over several Update passes. initiate_my_stuff fetches the data components and
 * must run first. create_dungeon then resolves the map and dungeon type and resets every grid in
 * prepare_dgn_variables. After that, each stage names its successor in waiting_for_what and arms a
 * 0.1 second timer that Update checks. The stages size the placement area, stamp weighted random
 * room layouts, route corridors between connectors with an A* search, link rooms still in separate
 * groups, lay corridor floor and walls, add wall and floor features with light sources, crop
 * everything into the result and notify WorldInput. All stages share the structure grid
 * mapstructureinfo, the owner grid room_this_belongs_to, the background and foreground (set, tile)
 * grids, and the registries of connectors, corridor spots, features, spawners and special tiles.
 */
using System.Collections.Generic;
using UnityEngine;
using SpriteTile;

public class RdmDgnCreator : MonoBehaviour
{
	/// <summary>
	/// initiate_my_stuff reads MapData, DgnTypeReferencer and DgnRoomReferencer from this object,
	/// so all three components must be on it before any dungeon is requested.
	/// </summary>
	public GameObject DM;   //the datamanager scrips carrier object
	//the managers that are needed frequently are just privatly referenced below
	[HideInInspector]
	private MapData map_ref;
	[HideInInspector]
	private DgnTypeReferencer dgntype_ref;
	[HideInInspector]
	private DgnRoomReferencer dgnroom_ref;
	/// <summary>
	/// Must carry a WorldInput component; its proceed_with_processing_created_map is called as the
	/// very last stage, after which retrieve_dungeon returns the finished map.
	/// </summary>
	public GameObject WorldMgr;
	
	public bool waiting_on_timer = false;  //this is a script-wide way to defer the execution of the next generation step into a later Update() pass.
	public float waiting_timertrigger = 0;   //they are mainly there to give the frame its moment between the steps.
	/// <summary>
	/// Holds the name of the next stage method; Update compares it against exact strings, so a name
	/// that matches none of its branches stops the generation without any error.
	/// </summary>
	public string waiting_for_what;    
	
	/// <summary>
	/// Built by compile_dgn_variable and returned by retrieve_dungeon; it is null until the first
	/// dungeon has been compiled and is replaced by each new one.
	/// </summary>
	private created_rdm_mapClass dgn;
	
	private MapClass themap;
	//reference to map_ref.map_data[mapid]
	private DgnTypeReferencer.DgnTypeClass dgn_type;
	//reference to dgntype_ref.dgn_types[themap.randommap_dgn_type]
	
	//these are only same for the life of a dungeon. they get reset for another dungeon
	public List<int> map_origin_specifics = new List<int>();
	/// <summary>
	/// Sum of the temp_weighted_probability values of allowed_rooms, used as the exclusive upper
	/// bound of the roll in give_random_room.
	/// </summary>
	private int totalprob_rooms = 0;
	/// <summary>
	/// The seven spawner codes; they are the keys of totalprob_monsterspawners and must be filled
	/// before set_dgntype_probability_totals runs.
	/// </summary>
	private List<string> types = new List<string>(); //set once in initiate_my_stuff
	/// <summary>
	/// Becomes true when the first E tile is stamped. Until then, roll_and_place_rooms accepts only
	/// rooms flagged ok_for_entrypoint, and any later E tile is downgraded to F.
	/// </summary>
	private bool exitdefined = false;
	/// <summary>
	/// Running room number, starting at 1. It is raised for every room attempt, including attempts
	/// whose placement fails, so numbers in placedrooms can have gaps.
	/// </summary>
	private int numberofrooms = 0;
	/// <summary>
	/// Rooms of the dungeon type's categories that passed the boss filter, each carrying its
	/// weighted chance in temp_weighted_probability.
	/// </summary>
	private List<DgnRoomReferencer.Dgn_room_Class> allowed_rooms = new List<DgnRoomReferencer.Dgn_room_Class>();
	/// <summary>
	/// Grid coordinates of the single exit; they stay -1 until an E tile is placed, and
	/// compile_dgn_variable indexes the result with them.
	/// </summary>
	private int exit_x = -1;
	private int exit_y = -1;
	/// <summary>
	/// gotabossroom turns true only when a "!" spawner is actually placed, needabossroom forces a
	/// boss room, and bossroomok permits boss rooms at all.
	/// </summary>
	private bool gotabossroom = false;
	private bool needabossroom = false;
	private bool bossroomok = false;
	/// <summary>
	/// howmanyroomswanted counts down once per room attempt, while howmanyroomsoriginallyintended
	/// keeps the starting count for the boss room rejection ratio.
	/// </summary>
	private int howmanyroomswanted = 0;
	private int howmanyroomsoriginallyintended = 0;
	
	/// <summary>
	/// Rows of the layout currently being placed; rotate_layout, flip_vertical and flip_horizontal
	/// act on it in that order.
	/// </summary>
	private List<string> finalroomlayout = new List<string>();
	
	/// <summary>
	/// Every O, # and ? tile stamped from room layouts, tagged with its room number. Indexes into
	/// this list serve as connector ids, and type becomes "-" once the connector is turned into a
	/// door or secret passage.
	/// </summary>
	private List<ConnectorClass> connectors = new List<ConnectorClass>();
	/// <summary>
	/// Per ten thousand chances that a wall or floor tile allowed to roll gets registered for a
	/// feature, copied from the dungeon type for each dungeon.
	/// </summary>
	private int chance_for_wallfeature = 0;
	private int chance_for_floorfeature = 0;
	/// <summary>
	/// Positions registered for a feature while tiles are laid; set_features later picks the actual
	/// feature for each one.
	/// </summary>
	private List<FeatureClass> wall_feature_registry = new List<FeatureClass>();
	private List<FeatureClass> floor_feature_registry = new List<FeatureClass>();
	
	/// <summary>
	/// One entry per successfully stamped room, holding its corner, midpoint and connected group.
	/// </summary>
	private List<Placed_room_statsClass> placedrooms = new List<Placed_room_statsClass>();
	
	/// <summary>
	/// Structure codes counted as floor when a wall light source is moved onto a neighbouring tile
	/// in set_features.
	/// </summary>
	private List<string> floortypes_suitable_to_put_lightsource_on = new List<string>();
	
	/// <summary>
	/// Tiles that make_corridors turns into corridor floor with surrounding walls; the same tile
	/// can appear more than once.
	/// </summary>
	private List<Int2> corridor_spots = new List<Int2>();
	
	/// <summary>
	/// The steps of the path currently being walked by popStepAndMove, collected before
	/// create_a_corridor_connection_if_movetoward_was_successful commits them.
	/// </summary>
	private List<Int2> possible_corridor_spots = new List<Int2>();
	
	/// <summary>
	/// Current position of the corridor builder, which is also the start tile of the next
	/// moveToward search.
	/// </summary>
	private int corridorbuilderx = 0;
	private int corridorbuildery = 0;
	
	/// <summary>
	/// End of the last corridor path, or -1 when none was found. It is the target when the search
	/// reached it, or an earlier existing C tile when popStepAndMove stopped there.
	/// </summary>
	private int wheredidpathfindend_x = 0;
	private int wheredidpathfindend_y = 0;
	/// <summary>
	/// movementpossible treats this tile as walkable whatever it holds, so a corridor can end on a
	/// # or O connector.
	/// </summary>
	private int originalpathfindtarget_x = 0;
	private int originalpathfindtarget_y = 0;
	
	/// <summary>
	/// Connectors of the room being processed in establish_corridors, in master list order;
	/// corridor targets are searched from them one by one.
	/// </summary>
	private List<room_specific_connector> thisroom_connectors = new List<room_specific_connector>();
	
	/// <summary>
	/// False in establish_corridors, so a corridor ends at the first existing C tile it crosses.
	/// True in connect_lost_roomgroups, so it runs on to the chosen target.
	/// </summary>
	private bool override_C_stop = false;
	/// <summary>
	/// Inputs to update_rommconnections: the room that built the corridor and the owner of the tile
	/// where it ended.
	/// </summary>
	private int oldroom = 0;
	private int newroom = 0;
	private int targetx = 0;
	private int targety = 0;
	private string targettype;
	private int startconnectorid = 0;
	private int startx = 0;
	private int starty = 0;
	
	/// <summary>
	/// Filled by set_allowable_rooms: maxwidth is the largest side of any allowed room, and
	/// avgroomwidth is the chance weighted mean of the room sides.
	/// </summary>
	private int maxwidth = 0;
	private int weightedavgwidth = 0;
	private int avgroomwidth = 0;
	
	/// <summary>
	/// Grid size; the boundary values are only starting values and are recomputed for each dungeon
	/// in setroomcount_and_prep_for_placing.
	/// </summary>
	private int width = 250;
	private int height = 250;
	private int boundarystartx = 30;
	private int boundaryendx = 220;
	private int boundarystarty = 30;
	private int boundaryendy = 220;
	
	/// <summary>
	/// Sums of the chance fields of each dungeon type tile list, used as the roll range in
	/// give_rdm_index_of_tilechances.
	/// </summary>
	private int totalprob_walls = 0;
	private int totalprob_wallfeatures = 0;
	private int totalprob_floors = 0;
	private int totalprob_floorfeatures = 0;
	private int totalprob_doors = 0;
	private int totalprob_suretreasure = 0;
	private int totalprob_supertreasure = 0;
	private int totalprob_gooddeco = 0;
	private int totalprob_junkdeco = 0;
	//monster spawners
	private Dictionary<string, int> totalprob_monsterspawners = new Dictionary<string, int>();
	
	//mapstructureinfo[x][y] with:
	//- 1,2,3,X,Y,Z,! for monsterspawners
	//- " " <---empty space
	//- W wall
	//- N wall
	//- O corridor entrance-connector
	//- # room entrance-connector
	//- L lightsource wall
	//- F floor
	//- C corridor floor
	//- E exit
	//- * good deco tile
	//- @ junk deco tile
	//- . optional space
	//- I invisible floor
	//- S sure finds tile
	//- $ super finds tile
	//- ? secret passage
	//- D door
	private List<List<string>> mapstructureinfo = new List<List<string>>();
	
	/// <summary>
	/// Owner room number of each tile, -1 for none. Room numbers start at 1, and corridor tiles
	/// take the number of the room whose corridor first claimed them.
	/// </summary>
	private List<List<int>> room_this_belongs_to = new List<List<int>>();
	
	/// <summary>
	/// Background and foreground (set, tile) pairs per tile, (-1,-1) when empty; they become layer0
	/// and layer1 of the result.
	/// </summary>
	private List<List<Int2>> baseterrain = new List<List<Int2>>();
	private List<List<Int2>> landmarks = new List<List<Int2>>();
	
	/// <summary>
	/// doorschests, rdmfinds and secretpassages are written into layers 7, 4 and 6 of the result,
	/// at positions shifted by the cropped map's start.
	/// </summary>
	private List<special_tileClass> doorschests = new List<special_tileClass>();
	
	private List<special_tileClass> rdmfinds = new List<special_tileClass>();
	
	private List<special_tileClass> secretpassages = new List<special_tileClass>();
	
	/// <summary>
	/// Spawner positions plus the index of the chosen entry in
	/// dgn_type.monsterspawners_rare_and_sure.
	/// </summary>
	private List<coords_and_index> monsterspawners = new List<coords_and_index>();
	
	//x,y,intensity
	private List<LightsourceClass> lightsources = new List<LightsourceClass>();
	
	//xy and index of spawnerconfiguration
	private class coords_and_index
	{
		public int posx;
		public int posy;
		public int index;
		public coords_and_index (int x, int y, int theindex)
		{ posx = x; posy = y; index = theindex; }
	}
	
	//x,y,set,tile and trigger value
	private class special_tileClass
	{
		public int x;
		public int y;
		/// <summary>
		/// Every entry built in this file uses set 10; tile is the computed tile id and trigger the
		/// value it was derived from.
		/// </summary>
		public int set;
		public int tile;
		public int trigger;
		public special_tileClass (int posx, int posy, int setid, int tileid, int triggerint)
		{ x = posx; y = posy; set = setid; tile = tileid; trigger = triggerint; }
	}
	
	/// <summary>
	/// The constructor puts the room's own number into roomsconnected, so the list length equals
	/// the size of the room's connected group.
	/// </summary>
	private class Placed_room_statsClass
	{
		public int number;
		public int startx;
		/// <summary>
		/// startx and starty are the room's top corner on the grid; midx and midy are that corner
		/// plus half the layout size.
		/// </summary>
		public int starty;
		public int midx;
		public int midy;
		public List<int> roomsconnected = new List<int>();
		public Placed_room_statsClass (int r_number, int r_startx, int r_starty, int r_midx, int r_midy)
		{
			number = r_number; 
			// update_rommconnections later replaces this list with one shared object for the whole
			// group, so a change to one member's list shows in all of them.
			roomsconnected = new List<int>(); roomsconnected.Add(r_number); 
			startx = r_startx; starty = r_starty; 
			midx = r_midx; midy = r_midy;
		}
	}
	
	private class FeatureClass
	{
		public int x;
		public int y;
		public bool mustbelight; //the feature must be a lightsource
		public FeatureClass (int fx, int fy, bool flight)
		{ x = fx; y = fy; mustbelight = flight; }
	}
	
	public class ConnectorClass
	{
		public int x;
		public int y;
		public int roomid;
		public string type; //the connector's tile type, or "-" once it was turned into a door or secret passage
		public ConnectorClass (int cx, int cy, int croom, string ctype)
		{ x = cx; y = cy; roomid = croom; type = ctype; }
	}
	
	/// <summary>
	/// Keeps the connector's index in the master connectors list, so the chosen start connector can
	/// later be changed through connectors[startconnectorid].
	/// </summary>
	public class room_specific_connector 
	{ 
		public int connecterID_in_connectorlist;
		public int x; 
		public int y;
		public string type; 
		public room_specific_connector (int posx, int posy, int connector_index_in_masterlist, string c_type)
		{ x = posx; y = posy; type = c_type;  connecterID_in_connectorlist = connector_index_in_masterlist; }
	}
	
	
	/// <summary>
	/// Walks backwards so RemoveAt does not shift entries that are still to be visited, and it
	/// removes every entry at those coordinates, duplicates included.
	/// </summary>
	private void remove_corridor_spot_if_any (Int2 cspot)
	{
		//comparison is done on coords..cause the reason for this removal is that another attribute became important to the same tile instead
		for (int p = corridor_spots.Count - 1; p > -1; p--) 
		{
			Int2 sp = corridor_spots[p];
			if ( (sp.x == cspot.x) & (corridor_spots[p].y == cspot.y) ) 
			{ corridor_spots.RemoveAt(p); }
		}
	}
	
	/// <summary>
	/// Returns a new list that holds the same ConnectorClass objects, so changing an element's type
	/// also changes the master list.
	/// </summary>
	private List<ConnectorClass> give_connectors_this_room_has (int roomid)
	{
		List<ConnectorClass> theconnectors = new List<ConnectorClass>();
		for (int p = 0; p < connectors.Count; p++) 
		{ if  (connectors[p].roomid == roomid) { theconnectors.Add(connectors[p]); } }
		return theconnectors;
	}
	
	/// <summary>
	/// A tile is valid when it lies inside the boundary, both ends included, and movementpossible
	/// accepts it.
	/// </summary>
	private bool isValidTileCoord (Int2 tileCoord)
	{
		if (tileCoord.x < boundarystartx || tileCoord.y < boundarystarty || tileCoord.x > boundaryendx || tileCoord.y > boundaryendy || ( movementpossible(tileCoord) == false) )
		{
			return false;
		}
		return true;
	}
	
	
	
	/// <summary>
	/// Walkable tiles are blank, corridor, optional space, the current target connector and the
	/// original path target. As a side effect, corridorreached is reset and then set only when this
	/// tile is a C, so it always reflects the latest call.
	/// </summary>
	private bool movementpossible (Int2 placement)
	{
		int psx = placement.x; int psy = placement.y;
		corridorreached = false;
		if (mapstructureinfo[psx][psy].Equals(" ") | mapstructureinfo[psx][psy].Equals("C") | mapstructureinfo[psx][psy].Equals(".") | (psx == targetconnectorx & psy == targetconnectory) | (placement.x == originalpathfindtarget_x & placement.y == originalpathfindtarget_y) ) 
		{ if (mapstructureinfo[psx][psy].Equals("C")) {corridorreached = true;} return true; }
		else { return false; }
		
	}
	
	/// <summary>
	/// Linear scan by coordinates, so every closed list check during the search costs time
	/// proportional to the closed list size.
	/// </summary>
	private bool does_Int2list_contain_Int2 (List<Int2> thelist, Int2 candidate)
	{
		bool atleastoneof = false;
		for (int p = 0; p < thelist.Count; p++) 
		{ 
			Int2 specint = thelist[p];
			if ( (specint.x == candidate.x) & (thelist[p].y == candidate.y) ) { atleastoneof = true; }
		}
		return atleastoneof;
	}
	
	/// <summary>
	/// Collects the valid, unclosed orthogonal neighbours, then draws them out one random index at
	/// a time. With three neighbours, Range(0,3) picks the first, then Range(0,2) and Range(0,1)
	/// order the rest, so equal cost paths vary between runs.
	/// </summary>
	List<Int2> walkableAdjacentTilesCoordForTileCoord (Int2 tileCoord)
	{
		List<Int2> thewalkables = new List<Int2>();
		List<Int2> randomwalkables = new List<Int2>();
		//NORTH
		int howmany = 0;
		Int2 north = new Int2(tileCoord.x, tileCoord.y+1);
		if ( isValidTileCoord(north) && (does_Int2list_contain_Int2(spClosedSteps, north) == false ) )
		{ thewalkables.Add(north); howmany ++; }
		//WEST
		Int2 west = new Int2(tileCoord.x-1, tileCoord.y);
		if ( isValidTileCoord(west) && (does_Int2list_contain_Int2(spClosedSteps, west) == false ) )
		{ thewalkables.Add(west); howmany ++; }
		//SOUTH
		Int2 south = new Int2(tileCoord.x, tileCoord.y-1);
		if ( isValidTileCoord(south) && (does_Int2list_contain_Int2(spClosedSteps, south) == false ) )
		{ thewalkables.Add(south); howmany ++; }
		//EAST
		Int2 east = new Int2(tileCoord.x+1, tileCoord.y);
		if ( isValidTileCoord(east) && (does_Int2list_contain_Int2(spClosedSteps, east) == false ) )
		{ thewalkables.Add(east); howmany ++; }

		while (howmany > 0)
		{
			int randomidtofindin = Random.Range(0, howmany);
			randomwalkables.Add(new Int2(thewalkables[randomidtofindin].x, thewalkables[randomidtofindin].y));
			thewalkables.RemoveAt(randomidtofindin);
			howmany --;
		}
		return randomwalkables;
	}
	
	/// <summary>
	/// Must run before each corridor search so the open, closed and path lists from the previous
	/// corridor do not leak into it.
	/// </summary>
	private void clear_pathfinding_variables ()
	{
		spOpenSteps 		= new List<ShortestCorridorStep>();
		spClosedSteps 		= new List<Int2>();
		shortestPath 		= new List<ShortestCorridorStep>();
		currentStepAction 	= false;
		pendingMove 		= new Int2(-1,-1);
	}
	
	/// <summary>
	/// Consumes shortestPath from the front, moving the builder one tile per recursive call and
	/// recording each tile in possible_corridor_spots, so the recursion depth equals the path
	/// length.
	/// </summary>
	private  void popStepAndMove ()
	{
		bool p_true_b = true;
		currentStepAction = false;
		if (pendingMove.x != -1 & pendingMove.y != -1) 
		{ Int2 newmove = new Int2(pendingMove.x,pendingMove.y); pendingMove = new Int2(-1,-1); shortestPath = null; moveToward(newmove); return; }
		
		// With an empty path, the end coordinates are copied from pendingMove, which here still
		// has at least one -1 component, so the caller sees no usable end.
		if (shortestPath == null | shortestPath.Count == 0) { Int2 newmove = new Int2(pendingMove.x,pendingMove.y); wheredidpathfindend_x = newmove.x; wheredidpathfindend_y = newmove.y; return; } // emergency stop instead of infinite 'popSTepMove's :P 
		
		ShortestCorridorStep thestep = shortestPath[0];
		corridorreached = false;
		if (movementpossible(thestep.position) == true)
		{
			shortestPath.RemoveAt(0);
			corridorbuilderx = 0 + thestep.position.x;
			corridorbuildery = 0 + thestep.position.y;
			possible_corridor_spots.Add(new Int2(corridorbuilderx,corridorbuildery));
			// When a step lands on an existing C and overriding is off, that tile replaces the
			// target as the end, and the rest of the path is dropped.
			if (corridorreached == p_true_b & override_C_stop == false) 
			{ wheredidpathfindend_x = corridorbuilderx; wheredidpathfindend_y = corridorbuildery; } //we hit a C, so the corridor ends there.
		}
		if (shortestPath.Count == 0 | (corridorreached == p_true_b & override_C_stop == false)) { shortestPath = new List<ShortestCorridorStep>(); }
		else { popStepAndMove(); }
	}
	
	/// <summary>
	/// Returns the index of the last entry at the same position, or -1 when there is none.
	/// </summary>
	private int does_ShortestCorridorSteplist_contain_SPS (List<ShortestCorridorStep> thelist, ShortestCorridorStep thestep)
	{
		int intheindex = -1;
		for (int darn = 0; darn < thelist.Count; darn++) { if ( (thelist[darn].position.x == thestep.position.x) & (thelist[darn].position.y == thestep.position.y)  )   { intheindex = 0 + darn; } }
		return intheindex;
	}
	private bool PointEqualToPoint(Int2 a, Int2 b){return (a.x == b.x) && (a.y == b.y);}
	
	/// <summary>
	/// gScore counts steps from the start, hScore estimates the remaining distance, and parent
	/// links back toward the start for path reconstruction.
	/// </summary>
	public class ShortestCorridorStep
	{
		public Int2 position;
		public int gScore;
		public int hScore;
		public ShortestCorridorStep parent;
	};
	private bool currentStepAction = false;
	private Int2 pendingMove = new Int2(-1,-1);
	
	/// <summary>
	/// A* search from the builder position. The open list is kept sorted by f = g + h, the lowest
	/// entry is closed each pass, and neighbours come from walkableAdjacentTilesCoordForTileCoord.
	/// If the open list empties first, the end coordinates stay as the caller set them.
	/// </summary>
	private void moveToward (Int2 target)
	{
		if (currentStepAction)
		{
			pendingMove = new Int2(target.x,target.y);
			return;
		}
		
		spOpenSteps 	= new List<ShortestCorridorStep>();
		spClosedSteps 	= new List<Int2>();
		shortestPath 	= new List<ShortestCorridorStep>();
		
		Int2 fromTileCoord = new Int2(corridorbuilderx, corridorbuildery);
		Int2 toTileCoord = new Int2(target.x, target.y);
		
		// A zero length request builds no path and leaves the end coordinates unset.
		if (PointEqualToPoint(fromTileCoord, toTileCoord) )
		{ return; }
		
		ShortestCorridorStep firstStep = new ShortestCorridorStep();
		firstStep.position = new Int2(fromTileCoord.x, fromTileCoord.y);
		// The start tile is not checked for walkability, which lets a search begin on a # or O
		// connector.
		insertInOpenSteps(firstStep);
		
		do
		{
			ShortestCorridorStep currentStep = spOpenSteps[0];
			spClosedSteps.Add(currentStep.position);
			spOpenSteps.RemoveAt(0);
			if (PointEqualToPoint( currentStep.position, toTileCoord) )
			{
				wheredidpathfindend_x = toTileCoord.x;
				wheredidpathfindend_y = toTileCoord.y;
				constructPathAndStartAnimationFromStep(currentStep);
				spOpenSteps 	= new List<ShortestCorridorStep>();
				spClosedSteps 	= new List<Int2>();
				break;
			}
			
			List<Int2> adjSteps = walkableAdjacentTilesCoordForTileCoord(currentStep.position);
			foreach (Int2 s in adjSteps)
			{
				ShortestCorridorStep step = new ShortestCorridorStep();
				step.position = new Int2(s.x, s.y);
				
				int moveCost = costToMoveFromStep(currentStep, step);
				int existingStep = does_ShortestCorridorSteplist_contain_SPS(spOpenSteps, step);
				if (existingStep == -1)
				{
					step.parent = currentStep;
					step.gScore = currentStep.gScore + moveCost;
					step.hScore = computeHScoreFromCoord(step.position, toTileCoord);
					insertInOpenSteps(step);
				}
				else
				{
					// An open entry reached more cheaply gets a lower gScore and is removed and
					// reinserted, so the open list stays sorted by f.
					step = spOpenSteps[existingStep];
					
					if ((currentStep.gScore + moveCost) < step.gScore)
					{
						step.gScore = currentStep.gScore + moveCost;
						
						spOpenSteps.RemoveAt(existingStep);
						insertInOpenSteps(step);
					};
				};
			}
		} while(spOpenSteps.Count > 0);
	}
	
	/// <summary>
	/// Inserts before the first entry whose f is at least as large, so ties go ahead of older
	/// entries. For open f values [5,7,7,9], a new step with f 7 lands at index 1.
	/// </summary>
	private void insertInOpenSteps (ShortestCorridorStep step)
	{
		int stepFScore = step.gScore + step.hScore;
		int count = spOpenSteps.Count;
		int i = 0; 
		for (; i < count; i++)
		{
			if (stepFScore <= (spOpenSteps[i].gScore + spOpenSteps[i].hScore))
			{
				break;
			};
		}
		spOpenSteps.Insert(i, step);
	}

	/// <summary>
	/// Manhattan distance: from (3,4) to (6,2) gives 3 + 2 = 5.
	/// </summary>
	private int computeHScoreFromCoord (Int2 fromCoord, Int2 toCoord)
	{
		return Mathf.Abs(toCoord.x - fromCoord.x) + Mathf.Abs(toCoord.y - fromCoord.y);
	}
	
	/// <summary>
	/// Every move costs 1, so gScore equals the number of steps taken from the start.
	/// </summary>
	private int costToMoveFromStep (ShortestCorridorStep fromStep, ShortestCorridorStep toStep)
	{
		return 1;
	}
	
	/// <summary>
	/// Walks parent links back to the start, inserting at the front. The start step has no parent
	/// and is left out, so the path runs from the first move to the target, and popStepAndMove
	/// consumes it at once.
	/// </summary>
	private  void constructPathAndStartAnimationFromStep (ShortestCorridorStep step)
	{
		shortestPath = new List<ShortestCorridorStep>();
		do
		{
			if (step.parent != null)
			{
				shortestPath.Insert(0, step);
			}
			step = step.parent;
			
		} while (step != null);
		popStepAndMove();
	}
	
	//here we set the one wall and one floor tilelist in the dgntype, and later overlay them with the rdm assigned wall- and floor features listed as "landmarked" ie foreground
	//FeatureClass featurestorage will contain x,y, and bool of wether a lightsource should be placed if the feature is a lightsource option.
	private void set_bg_tile_to_rdm_floor_and_maybe_roll_for_feature (int x, int y, bool roll_for_feature, bool must_be_lightsource)
	{
		// Rolls a weighted floor tile, then registers a feature when rolling is allowed and either
		// a light source is required or the chance wins; a chance of 250 means 2.5 percent.
		bool p_true = true;
		int fir = roll_index_of_random_floor();
		baseterrain[x][y] = new Int2(dgn_type.floors[fir].set, dgn_type.floors[fir].tile);
		if ( roll_for_feature && ( (must_be_lightsource == p_true) | chance_for_floorfeature > Random.Range(0,10000) ) ) {floor_feature_registry.Add(new FeatureClass(x,y,must_be_lightsource));}
	}
	/// <summary>
	/// Wall counterpart of the floor method, using the wall tile list and the wall feature chance
	/// and registry.
	/// </summary>
	private void set_bg_tile_to_rdm_wall_and_maybe_roll_for_feature (int x, int y, bool roll_for_feature, bool must_be_lightsource)
	{
		bool p_true = true;
		int fir = roll_index_of_random_wall();
		baseterrain[x][y] = new Int2(dgn_type.walls[fir].set, dgn_type.walls[fir].tile);
		if ( roll_for_feature && ( (must_be_lightsource == p_true) | chance_for_wallfeature > Random.Range(0,10000) ) ) {wall_feature_registry.Add(new FeatureClass(x,y,must_be_lightsource));}
	}
	
	/// <summary>
	/// Adds a spawner only when a valid index comes back. Rare codes can fail their existence roll
	/// and unknown codes give -1; placing a "!" spawner marks the boss as present.
	/// </summary>
	private void set_monsterspawner_but_check_against_CHANCE (int x, int y, string spottype, bool check_for_chance)
	{
		int monarandocunt = roll_index_of_random_monsterspawner(spottype, check_for_chance);
		if (monarandocunt > -1) 
		{ monsterspawners.Add(new coords_and_index(x,y,monarandocunt));
			{if (spottype.Equals("!")) { gotabossroom = true; Debug.Log ("placed a boss"); } }
		}
	}
	
	/// <summary>
	/// Tile id is 139 plus the difficulty level 1 to 4 from which_secretpassage_level, giving 140
	/// to 143. No connector is added because the caller's tile is already one.
	/// </summary>
	private void set_rdm_secretpassage_and_NO_connector (int x, int y)
	{
		int p_sec_type = which_secretpassage_level();
		int p_cat_obs = 10;
		int SENT = 139 + p_sec_type;
		secretpassages.Add(new special_tileClass(x,y,p_cat_obs,SENT,p_sec_type));
	}
	/// <summary>
	/// Also registers the tile as a connector of the room, so corridors can start or end on it.
	/// </summary>
	private void set_rdm_secretpassage_and_ALSO_connector (int x, int y, int roomid, string spottype)
	{
		int p_sec_type = which_secretpassage_level();
		int p_cat_obs = 10;
		int SENT = 139 + p_sec_type;
		secretpassages.Add(new special_tileClass(x,y,p_cat_obs,SENT,p_sec_type));
		connectors.Add(new ConnectorClass (x,y,roomid, spottype)); //the one that will make sure the dgn has an opening at this point
	}
	
	/// <summary>
	/// The door's look goes into the foreground grid, and its factor gives the special tile id 99 +
	/// factor; a factor of 2 gives tile 101.
	/// </summary>
	private void set_rdm_door_as_FOREground_and_doorchestentry (int x, int y)
	{
		int fir2 = roll_index_of_random_door();
		landmarks[x][y] = new Int2(dgn_type.doors[fir2].set, dgn_type.doors[fir2].tile);
		
		int cxUdid = dgn_type.doors[fir2].factor;
		int p_cat_obs = 10;
		int SENT = 99 + cxUdid;
		doorschests.Add(new special_tileClass(x,y,p_cat_obs,SENT,cxUdid));
	}
	
	/// <summary>
	/// For a chest, factor 103 gives tile 119 + 3 = 122; for a simple find, factor 5 gives tile 4.
	/// </summary>
	private void set_foreground_and_rdmfind_or_chest_to_rdm_supertreasure (int x, int y)
	{
		int fir2 = roll_index_of_random_supertreasure();
		landmarks[x][y] = new Int2(dgn_type.super_treasure[fir2].set, dgn_type.super_treasure[fir2].tile);
		
		int cxUdid = dgn_type.super_treasure[fir2].factor;
		
		//cxUdid values over 100 signify chests.
		if (cxUdid > 100)
		{
			int p_cat_obs = 10;
			int SENT = 119 + (cxUdid - 100) ;
			doorschests.Add(new special_tileClass(x,y,p_cat_obs,SENT,cxUdid));
		}
		//simple finds
		else
		{
			int p_cat_obs = 10;
			int SENT = -1 + cxUdid ;
			rdmfinds.Add(new special_tileClass(x,y,p_cat_obs,SENT,cxUdid));
		}
	}
	/// <summary>
	/// Same as the supertreasure method, but drawn from the sure_treasure list and its total.
	/// </summary>
	private void set_foreground_and_rdmfind_or_chest_to_rdm_suretreasure (int x, int y)
	{
		int fir2 = roll_index_of_random_suretreasure();
		landmarks[x][y] = new Int2(dgn_type.sure_treasure[fir2].set, dgn_type.sure_treasure[fir2].tile);
		
		int cxUdid = dgn_type.sure_treasure[fir2].factor;
		
		//cxUdid values over 100 signify chests.
		if (cxUdid > 100)
		{
			int p_cat_obs = 10;
			int SENT = 119 + (cxUdid - 100) ;
			doorschests.Add(new special_tileClass(x,y,p_cat_obs,SENT,cxUdid));
		}
		//simple finds
		else
		{
			int p_cat_obs = 10;
			int SENT = -1 + cxUdid ;
			rdmfinds.Add(new special_tileClass(x,y,p_cat_obs,SENT,cxUdid));
		}
	}
	
	private void prepare_progress_screen()
	{
	}
	
	//this is only done once pr dungeonmap
	private void set_allowable_rooms ()
	{
		bool p_true = true;
		maxwidth = 0;
		weightedavgwidth = 0; //the chance-weighted sum of the room sizes
		allowed_rooms = new List<DgnRoomReferencer.Dgn_room_Class>();
		bool found_boss = false;
		totalprob_rooms = 0;
		for (int p = 0; p < dgn_type.roomcategories.Count; p++)
		{
			List<DgnRoomReferencer.Dgn_room_Class> fetched = dgnroom_ref.advise_possible_rooms(new string[]{dgn_type.roomcategories[p].category});
			for (int r = 0; r < fetched.Count; r++)
			{
				if (bossroomok == p_true || !fetched[r].contains_boss)
				{
					found_boss = found_boss || fetched[r].contains_boss;
					allowed_rooms.Add(fetched[r]);
					
					int chance = allowed_rooms[allowed_rooms.Count - 1].probability_within_category * dgn_type.roomcategories[p].chance_multiplier;
					allowed_rooms[allowed_rooms.Count - 1].temp_weighted_probability = 0 + chance;
					totalprob_rooms += chance;
					
					int wide = fetched[r].matrix[0].Length;
					int high = fetched[r].matrix.Count;
					weightedavgwidth += (chance*wide + chance*high)/2;
					maxwidth = Mathf.Max( maxwidth, Mathf.Max(high,wide));
				}
			}
		}
		avgroomwidth = weightedavgwidth / Mathf.Max(1,totalprob_rooms);
		// Dropping the requirement here keeps roll_and_place_rooms from rejecting non-boss rooms
		// while waiting for a boss room that can never be drawn.
		if (needabossroom && !found_boss) {Debug.LogWarning("dgn_type requests boss room but room categories prescribed don't have one."); needabossroom = false;}
	}
	
	/// <summary>
	/// Weighted pick: a roll in [0, total) is reduced by each weight until one is at least the
	/// remainder. With weights [5,3,2] and a roll of 7, the first step leaves 2 and index 1 is
	/// returned.
	/// </summary>
	private DgnRoomReferencer.Dgn_room_Class give_random_room ()
	{
		int i = 0;
		int r = Random.Range(0, totalprob_rooms);
		i = 0;
		while (allowed_rooms[i].temp_weighted_probability < r) //if not our number is >chance of placing this, so remove it's weighted chance and step up to the next in list and try again.
		{
			r -= allowed_rooms[i].temp_weighted_probability;
			i++;
			if (i > allowed_rooms.Count-1) { Debug.LogError(string.Concat("problem: trying to find allowed_rooms chance match, but it left the chances range. amount over: ", r)); r = Random.Range(0, totalprob_rooms); i = 0; }
		}
		return allowed_rooms[i];
	}
	
	/// <summary>
	/// Cumulative thresholds per ten thousand. With rand3 100, rand2 200 and rand1 300, rolls 0 to
	/// 99 give 3, 100 to 299 give 2, 300 to 599 give 1, and the rest give -1 (no spawner).
	/// </summary>
	int which_rarespawn_for_corridor ()
	{
		int chanse = Random.Range(0,10000);
		if (chanse < dgn_type.chance_of_corr_having_rand3_spawner) 
		{return 3;} 
		if (chanse < (dgn_type.chance_of_corr_having_rand3_spawner + dgn_type.chance_of_corr_having_rand2_spawner) ) 
		{return 2;}
		if (chanse < (dgn_type.chance_of_corr_having_rand3_spawner + dgn_type.chance_of_corr_having_rand2_spawner + dgn_type.chance_of_corr_having_rand1_spawner) ) 
		{return 1;}
		else {return -1;}
	}
	
	/// <summary>
	/// The range includes the sum itself. With weights [4,3,2,1], the roll is 0 to 10: 0 to 3 give
	/// level 1, 4 to 6 level 2, 7 to 8 level 3, and 9 to 10 level 4.
	/// </summary>
	int which_secretpassage_level ()
	{
		int chanse = Random.Range(0,(1 + dgn_type.relative_chances_of_secret_passage_difficulties[0] + dgn_type.relative_chances_of_secret_passage_difficulties[1] + dgn_type.relative_chances_of_secret_passage_difficulties[2] + dgn_type.relative_chances_of_secret_passage_difficulties[3]) );
		if (chanse < dgn_type.relative_chances_of_secret_passage_difficulties[0]) 
		{return 1;} 
		if (chanse < (dgn_type.relative_chances_of_secret_passage_difficulties[0] + dgn_type.relative_chances_of_secret_passage_difficulties[1]) ) 
		{return 2;}
		if (chanse < (dgn_type.relative_chances_of_secret_passage_difficulties[0] + dgn_type.relative_chances_of_secret_passage_difficulties[1] + dgn_type.relative_chances_of_secret_passage_difficulties[2]) ) 
		{return 3;}
		else {return 4;}
	}
	
	//walls, floors, doors, suretreasure, supertreasure, gooddeco, junkdeco
	private void set_dgntype_probability_totals ()
	{
		totalprob_walls = 0;
		for (int p = 0; p < dgn_type.walls.Count; p++)
		{ totalprob_walls += dgn_type.walls[p].chance; }
		totalprob_wallfeatures = 0;
		for (int p = 0; p < dgn_type.wallfeatures.Count; p++)
		{ totalprob_wallfeatures += dgn_type.wallfeatures[p].chance; }
		totalprob_floors = 0;
		for (int p = 0; p < dgn_type.floors.Count; p++)
		{ totalprob_floors += dgn_type.floors[p].chance; }
		totalprob_floorfeatures = 0;
		for (int p = 0; p < dgn_type.floorfeatures.Count; p++)
		{ totalprob_floorfeatures += dgn_type.floorfeatures[p].chance; }
		totalprob_doors = 0;
		for (int p = 0; p < dgn_type.doors.Count; p++)
		{ totalprob_doors += dgn_type.doors[p].chance; }
		totalprob_suretreasure = 0;
		for (int p = 0; p < dgn_type.sure_treasure.Count; p++)
		{ totalprob_suretreasure += dgn_type.sure_treasure[p].chance; }
		totalprob_supertreasure = 0;
		for (int p = 0; p < dgn_type.super_treasure.Count; p++)
		{ totalprob_supertreasure += dgn_type.super_treasure[p].chance; }
		totalprob_gooddeco = 0;
		for (int p = 0; p < dgn_type.good_deco_tiles.Count; p++)
		{ totalprob_gooddeco += dgn_type.good_deco_tiles[p].chance; }
		totalprob_junkdeco = 0;
		for (int p = 0; p < dgn_type.junk_deco_tiles.Count; p++)
		{ totalprob_junkdeco += dgn_type.junk_deco_tiles[p].chance; }
		
		//monsterspawners have one total per spawner type
		for (int p = 0; p < types.Count; p++) { totalprob_monsterspawners[types[p]] = 0; }
		for (int r = 0; r < dgn_type.monsterspawners_rare_and_sure.Count; r++)
		{ for (int x = 0; x < types.Count; x++)
			 { totalprob_monsterspawners[types[x]] = totalprob_monsterspawners[types[x]] + dgn_type.monsterspawners_rare_and_sure[r].chances[types[x]]; }
		}
	}
	
	//walls, floors, doors, suretreasure, supertreasure, gooddeco, junkdeco
	private int roll_index_of_random_wall ()
	{return give_rdm_index_of_tilechances(dgn_type.walls, totalprob_walls);}
	/// <summary>
	/// Each wrapper pairs a tile list with its precomputed total, so set_dgntype_probability_totals
	/// must have run for the current dgn_type first.
	/// </summary>
	private int roll_index_of_random_wallfeature ()
	{return give_rdm_index_of_tilechances(dgn_type.wallfeatures, totalprob_wallfeatures);}
	private int roll_index_of_random_floor ()
	{return give_rdm_index_of_tilechances(dgn_type.floors, totalprob_floors);}
	private int roll_index_of_random_floorfeature ()
	{return give_rdm_index_of_tilechances(dgn_type.floorfeatures, totalprob_floorfeatures);}
	private int roll_index_of_random_door ()
	{return give_rdm_index_of_tilechances(dgn_type.doors, totalprob_doors);}
	private int roll_index_of_random_suretreasure ()
	{return give_rdm_index_of_tilechances(dgn_type.sure_treasure, totalprob_suretreasure);}
	private int roll_index_of_random_supertreasure ()
	{return give_rdm_index_of_tilechances(dgn_type.super_treasure, totalprob_supertreasure);}
	private int roll_index_of_random_gooddeco ()
	{return give_rdm_index_of_tilechances(dgn_type.good_deco_tiles, totalprob_gooddeco);}
	private int roll_index_of_random_junkdeco ()
	{return give_rdm_index_of_tilechances(dgn_type.junk_deco_tiles, totalprob_junkdeco);}
	
	
	/// <summary>
	/// Same weighted walk as give_random_room. A total of 0 makes Unity's integer Random.Range
	/// return 0, so index 0 is chosen.
	/// </summary>
	private int give_rdm_index_of_tilechances (List<DgnTypeReferencer.Tile_info_plus_chance> thelist, int rartotal)
	{
		int fir = 0;
		int r = Random.Range(0, rartotal);
		fir = 0;
		while (thelist[fir].chance < r) //if not our number is >chance of placing this, so remove it's weighted chance and step up to the next in list and try again.
		{
			r -= thelist[fir].chance;
			fir++;
			if (fir > thelist.Count-1) { Debug.LogError(string.Concat("problem: trying to find Tile_info_plus_chance chance match, but it left the chances range. amount over: ", r)); r = Random.Range(0, rartotal); fir = 0; }
		}
		return fir;
	}
	
	/// <summary>
	/// Picks an entry weighted by its chances for the given code. For rare codes 1 to 3 with the
	/// check on, the entry then survives only if a roll of 0 to 9999 does not exceed its
	/// exist_chances; an exist chance of 2500 keeps 2501 of 10000 rolls.
	/// </summary>
	private int roll_index_of_random_monsterspawner (string type, bool check_for_chance)
	{
		bool p_true = true;
		int monarando = -1;
		if ( totalprob_monsterspawners.ContainsKey(type))
		{
			int fir_prob = totalprob_monsterspawners[type];
			int r = Random.Range(0, fir_prob);
			monarando = 0;
			while (dgn_type.monsterspawners_rare_and_sure[monarando].chances[type] < r) //if not our number is >chance of placing this, so remove it's weighted chance and step up to the next in list and try again.
			{
				r -= dgn_type.monsterspawners_rare_and_sure[monarando].chances[type];
				monarando++;
				if (monarando > dgn_type.monsterspawners_rare_and_sure.Count-1) { Debug.LogError(string.Concat("problem: trying to find monsterspawn chance match, but it left the chances range. amount over: ", r)); r = Random.Range(0, fir_prob); monarando = 0; }
			}
			//rare spawners also roll for existing at all
			if ( (type.Equals("1") | type.Equals("2") | type.Equals("3")) & check_for_chance == p_true )
			{
				int r2 = Random.Range(0, 10000);
				if (dgn_type.monsterspawners_rare_and_sure[monarando].exist_chances[type] < r2) { monarando = -1;}//the monsterspawner doesnt exist
			}
		}
		else { Debug.LogError(string.Concat("invalid monsterspawner RARE type for rolling: ", type)); }
		return monarando;
	}
	
	private List<string> create_stringlist (params string[] stringlist)
	{ List<string> slist = new List<string>(); foreach (string s in stringlist) { slist.Add(s); } return slist; }
	
	//packs set and tile into one integer, -1 for nothing
	private int storevalue_for_set_and_tile (int setid, int tileid)
	{
		if (setid < 0 | tileid < 0) { return -1; }
		return (1000000 + (setid*1000) + tileid);
	}
	
	
	/// <summary>
	/// Deco only fills the foreground; the caller still lays floor underneath.
	/// </summary>
	private void set_foregrond_tile_to_rdm_good_deco (int x, int y)
	{
		int fir2 = roll_index_of_random_gooddeco();
		landmarks[x][y] = new Int2(dgn_type.good_deco_tiles[fir2].set, dgn_type.good_deco_tiles[fir2].tile);
	}
	private void set_foregrond_tile_to_rdm_junk_deco (int x, int y)
	{
		int fir2 = roll_index_of_random_junkdeco();
		landmarks[x][y] = new Int2(dgn_type.junk_deco_tiles[fir2].set, dgn_type.junk_deco_tiles[fir2].tile);
	}
	
	/// <summary>
	/// Reverses every row by swapping characters from both ends, reading from the unchanged string;
	/// a middle character keeps its place.
	/// </summary>
	private void flip_horizontal ()
	{
		int length = finalroomlayout.Count;
		for (int p = length - 1; p > -1; p--) 
		{ 
			string w = finalroomlayout[p]; 
			char[] charlist = w.ToCharArray();
			for (int start = 0, end = w.Length-1; start <= end; start++, end--) 
			{
				charlist[start] = w[end];
				charlist[end] = w[start];
			}
			finalroomlayout[p] = new string(charlist);
		}
	}
	
	/// <summary>
	/// Rows A,B,C become A,B,C,C,B,A once the reversed copies are appended; removing the first
	/// three then leaves C,B,A.
	/// </summary>
	private void flip_vertical ()
	{
		int length = finalroomlayout.Count;
		for (int p = length - 1; p > -1; p--) //append the rows in reverse order
		{ string w = finalroomlayout[p]; finalroomlayout.Add(w); }
		for (int p = length - 1; p > -1; p--) //then remove the original rows
		{ finalroomlayout.RemoveAt(0); }
	}
	
	/// <summary>
	/// Each pass builds new row i from column i read top to bottom, which swaps rows and columns.
	/// Two passes restore the layout, so odd counts swap width and height and even counts change
	/// nothing. All rows must be the same length.
	/// </summary>
	private void rotate_layout (int howoften)
	{
		List<string> themap = finalroomlayout;
		while (howoften > 0)
		{
			howoften--;
			int vert = themap.Count;
			string dark = themap[0];
			int hori = dark.Length;
			List<string> newlist = new List<string>();
			for (int i = 0; i < hori; i++)
			{
				string toppy = string.Empty;
				for (int j = 0; j < vert; j++)
				{
					string widder = themap[j];
					toppy += widder[i];
				}
				newlist.Add(toppy);
			}
			themap = newlist;
		}
		finalroomlayout = themap;
	}
	
	
	/// <summary>
	/// Must run after create_dungeon has set themap and dgn_type, because the probability totals
	/// and allowed rooms are read from them.
	/// </summary>
	private void prepare_dgn_variables ()
	{
		gotabossroom = false;
		needabossroom = themap.randommap_must_contain_bossroom;
		bossroomok = themap.randommap_can_contain_bossroom | needabossroom;
		set_dgntype_probability_totals();
		set_allowable_rooms();
		exitdefined = false;
		exit_x = -1;
		exit_y = -1;
		
		// The used extent starts inverted, with max 0 and min 250, so the first
		// set_mapstructureinfo call narrows it to that tile.
		FORSAVING_MAX_X = 0;
		FORSAVING_MAX_Y = 0;
		FORSAVING_MIN_X = 250;
		FORSAVING_MIN_Y = 250;
		
		mapstructureinfo = new List<List<string>>();
		room_this_belongs_to = new List<List<int>>();
		baseterrain = new List<List<Int2>>();
		landmarks = new List<List<Int2>>();
		doorschests = new List<special_tileClass>();
		rdmfinds = new List<special_tileClass>();
		secretpassages = new List<special_tileClass>();
		
		
		monsterspawners = new List<coords_and_index>();
		
		//x,y,intensity
		lightsources = new List<LightsourceClass>();
		
		// Every grid is indexed [x][y], with the outer list running over width, and starts blank,
		// unowned and without tiles.
		for (int p = 0; p < width; p++)
		{
			mapstructureinfo.Add(new List<string>());
			room_this_belongs_to.Add(new List<int>());
			baseterrain.Add(new List<Int2>());
			landmarks.Add(new List<Int2>());
			for (int y = 0; y < height; y++)
			{
				mapstructureinfo[p].Add(" ");
				room_this_belongs_to[p].Add(-1);
				baseterrain[p].Add(new Int2(-1,-1));
				landmarks[p].Add(new Int2(-1,-1));
			}
		}
		waiting_for_what = "setroomcount_and_prep_for_placing";
		waiting_timertrigger = Time.time + 0.1f;
		waiting_on_timer = true;
	}
	
	/// <summary>
	/// Sizes a square placement area from the room count. For min 5 and max 9, Range gives 5 to 9
	/// because its upper end is exclusive. With 9 rooms, vastness 6, avgroomwidth 7 and maxwidth
	/// 12: a = 3, c = 6, the side is 3 + 18 + 6 + 21 = 48 (at least 27), and the boundary runs from
	/// 101 to 149.
	/// </summary>
	private void setroomcount_and_prep_for_placing ()
	{
		numberofrooms = 0;
		howmanyroomswanted = Random.Range(themap.randommap_min_rooms, 1 + themap.randommap_max_rooms);
		howmanyroomsoriginallyintended = howmanyroomswanted;
		int a = Mathf.Max(2, (int)Mathf.Pow(howmanyroomswanted, 0.5f) );
		int c = themap.randommap_vastness * a / 3;
		int plus_xmany_and_vastness = 3 + Mathf.Min(25,howmanyroomswanted*2) + c + avgroomwidth*a;
		plus_xmany_and_vastness = Mathf.Max(maxwidth*2 + 3, Mathf.Min(210, plus_xmany_and_vastness) ); //maxed out at 210, but at least twice the widest room
		
		boundarystartx = ( 250 - plus_xmany_and_vastness )/2;
		boundarystarty = ( 250 - plus_xmany_and_vastness )/2;
		boundaryendx = boundarystartx + plus_xmany_and_vastness;
		boundaryendy = boundarystarty + plus_xmany_and_vastness;
		
		connectors = new List<ConnectorClass>();
		wall_feature_registry = new List<FeatureClass>();
		floor_feature_registry = new List<FeatureClass>();
		corridor_spots = new List<Int2>();
		possible_corridor_spots = new List<Int2>();
		placedrooms = new List<Placed_room_statsClass>();
		
		chance_for_wallfeature = dgn_type.chance_of_wallfeature_tenthousand;
		chance_for_floorfeature = dgn_type.chance_of_floorfeature_tenthousand;
		waiting_for_what = "roll_and_place_rooms";
		waiting_timertrigger = Time.time + 0.1f;
		waiting_on_timer = true;
	}
	
	/// <summary>
	/// All structure writes go through here so the used extent can only grow; compile_dgn_variable
	/// crops the result with it.
	/// </summary>
	private void set_mapstructureinfo (int x, int y, string newvalue)
	{
		mapstructureinfo[x][y] = string.Empty + newvalue;
		//keeps track of the used extent of the map
		FORSAVING_MIN_X = Mathf.Min (x, FORSAVING_MIN_X); FORSAVING_MAX_X = Mathf.Max (x, FORSAVING_MAX_X);
		FORSAVING_MIN_Y = Mathf.Min (y, FORSAVING_MIN_Y); FORSAVING_MAX_Y = Mathf.Max (y, FORSAVING_MAX_Y);
	}
	
	/// <summary>
	/// Stamps rooms one attempt per wanted room. Later rooms are placed near a random plot centre,
	/// which is kept 8 tiles inside the start of the boundary.
	/// </summary>
	private void roll_and_place_rooms()
	{
		bool p_true = true;
		int plotcenterx = ( (boundaryendx - boundarystartx) *  Random.Range(0, 100) )/100 + boundarystartx - 8;
		int plotcentery = ( (boundaryendy - boundarystarty) *  Random.Range(0, 100) )/100 + boundarystarty - 8;
		
		DgnRoomReferencer.Dgn_room_Class roomdummy = give_random_room();
		while (howmanyroomswanted > 0)
		{
			numberofrooms ++;
			bool roomok = false;
			while (roomok == false)
			{
				roomdummy = give_random_room();
				// A room is acceptable if it may hold the entry or an exit already exists, and if
				// it holds no boss or a boss is still allowed and missing.
				if ( ( (roomdummy.ok_for_entrypoint == p_true) || (exitdefined == p_true) ) && ( (roomdummy.contains_boss== false ) || (gotabossroom == false &&  bossroomok == p_true) ) ) 
				{
					roomok = true; 
					
					//while a boss room is still needed, non-boss rooms get rejected more often the fewer rooms are left
					if ( (gotabossroom == false) && (needabossroom == p_true) && (roomdummy.contains_boss == false ) ) 
					{
						// With 10 rooms intended and 8 left, max(1, 10 - 8 - 3) = 1 gives 10,
						// which is under 20 and so becomes 0. With 5 left it is 20. Under 5 left
						// it is 97, and with 1 left every non-boss room is rejected.
						int dc = 100 *  Mathf.Max( 1, (howmanyroomsoriginallyintended -  (howmanyroomswanted) - 3) ) / howmanyroomsoriginallyintended;
						if (dc < 20) { dc = 0; }
						if (howmanyroomswanted == 1) {dc = 100;}
						else if (howmanyroomswanted < 5) {dc = 97;}
						if (Random.Range(0,100) < dc) { roomok = false; }
					}
				}
			}
			
			finalroomlayout = roomdummy.matrix;
			
			// Zero to three passes of rotate_layout, and then each flip with 50 of 101 rolls.
			int rando3 = Random.Range(0,4);
			rotate_layout(rando3);
			
			if ( Random.Range(0,101) < 50) { flip_vertical(); }
			if ( Random.Range(0,101) < 50) { flip_horizontal(); }
			
			// id is the number of layout rows and iw the row length. Layout rows run along the
			// grid's x axis and columns along its y axis.
			int id = finalroomlayout.Count;
			int iw = finalroomlayout[0].Length;
			
			bool proceed = false;
			int howmanytryin = 0;
			int usex = 0; int usey = 0;
			// Up to 60 tries. For the first 40, the allowed distance from the plot centre grows by
			// 4 per try, and after that it is 150. For an 8 tile room, room number 3, vastness 10
			// and try 0: 8 + 15 + 10 - 16 = 17.
			while (proceed == false && howmanytryin < 60 )
			{
				
				int checking_room_plot_widening = 150;
				
				if (howmanytryin < 40)
				{checking_room_plot_widening = Mathf.Max(iw,id) + numberofrooms * 5 + themap.randommap_vastness + 4*(howmanytryin-4);}
				bool lelbool = false;
				int usex2 = 0; int usey2 = 0;
				int forfailurstart = 0;
				while (lelbool == false && forfailurstart < 5000)
				{
					forfailurstart ++;
					// The corner is kept so the whole layout stays inside the boundary; up to 5000
					// corners are drawn until one lies close enough to the plot centre.
					usex2 = boundarystartx + Random.Range(0, boundaryendx - id - boundarystartx );
					usey2 = boundarystarty  + Random.Range(0, boundaryendy - iw - boundarystarty) ;
					
					//the first room may go anywhere, the others stay near the plot center
					lelbool = ( (numberofrooms == 1) || ( (Mathf.Abs(plotcenterx - usex2) < checking_room_plot_widening) && (Mathf.Abs(plotcentery - usey2) < checking_room_plot_widening) ) );
				}
				if (forfailurstart > 4999 ) {Debug.LogError("had to abort searching for room place after 5000 attempts. chosenx,y tried last: " + usex2 + "," + usey2 );}
				
				bool yesth = p_true;
				// A cell conflicts only when both the layout and the grid hold something other
				// than a blank. Rooms may overlap through blank cells, but a "." in either one
				// blocks. Setting both counters to 300 ends both loops at the first conflict.
				for (int x = 0; x < iw; x ++)
				{
					int yizz = x + usey2;
					string yy = string.Empty;
					for (int y = 0; y < id; y ++)
					{
						int xizz =  y + usex2;
						string xx = string.Concat( string.Empty, finalroomlayout[y][x]);
						
						yy = string.Empty + mapstructureinfo[xizz][yizz];
						if ( !(xx.Equals(" ") | yy.Equals(" ") )  ) {yesth = false; y = 300; x = 300;}
					}
				}
				if (yesth == true )
				{ proceed = true; usex = usex2; usey = usey2; }
				else {howmanytryin ++;}
			}
			
			if (proceed == true)
			{
				bool loops_height_once_done = false;
				bool loops_width_once_done = false;
				
				// The corner and midpoint are taken once, from the first cell visited, giving
				// corner (usex, usey) and midpoint (usex + id/2, usey + iw/2).
				int seculdstartx = -1;
				int seculdstarty = -1;
				int seculdstopx = -1; //mid
				int seculdstopy = -1;
				
				for (int x = 0; x < iw; x++)
				{
					int yizz = x + usey; 
					if (loops_width_once_done == false) 
					{ seculdstarty = 0 + usey; seculdstopy = usey + iw/2;  loops_width_once_done = true;}
					for (int y = 0; y < id; y++)
					{
						int xizz =  y + usex; 
						if (loops_height_once_done == false) 
						{ seculdstartx = 0 + usex; seculdstopx = usex + id/2; loops_height_once_done = true;}
						string tiletype = string.Concat( string.Empty, finalroomlayout[y][x]);
						// Blank layout cells leave whatever is already on the grid untouched.
						if (tiletype.Equals(" ") ) {continue;}
						//set as being in mapstructureinfo
						set_mapstructureinfo(xizz, yizz, tiletype);
						if (tiletype.Equals(".") == false) {room_this_belongs_to[xizz][yizz] = numberofrooms; } //room starts at one !!!
						
						bool mustbewall = false;
						bool mustbefloor = false;
						bool wallpossibilitys_only_when_roomCINGEdge = true; //whether this spot may roll for a feature
						bool yession_lightsource = false; //aka must be lightsource
						if (tiletype.Equals("O") || tiletype.Equals("#") )
						{ connectors.Add(new ConnectorClass (xizz, yizz, numberofrooms, tiletype)); mustbewall = true; }
						else if (tiletype.Equals("F") )
						{ mustbefloor = true; }
						else if (tiletype.Equals("E") )
						{ 
							if (exitdefined == false) //only one exit. further exits become floor.
							{ exitdefined = true; exit_x = xizz; exit_y = yizz; } else { set_mapstructureinfo(xizz, yizz, "F"); } 
							mustbefloor = true; wallpossibilitys_only_when_roomCINGEdge = false; }
						else if (tiletype.Equals("W") )
						{ mustbewall = true; }
						else if (tiletype.Equals("N") )
						{ mustbewall = true; }
						else if (tiletype.Equals("L") ) //wall with lightsource
						{ mustbewall = true; yession_lightsource = true; }
						else if (tiletype.Equals(".") ) //nothing is done for these
						{ }
						else if (tiletype.Equals("*") ) //floor+deco
						{ set_foregrond_tile_to_rdm_good_deco(xizz, yizz); mustbefloor = true; wallpossibilitys_only_when_roomCINGEdge = false; } 
						else if (tiletype.Equals("@") ) //floor+deco
						{ set_foregrond_tile_to_rdm_junk_deco(xizz, yizz); mustbefloor = true; wallpossibilitys_only_when_roomCINGEdge = false; }
						else if (tiletype.Equals("I") ) //invisible floor with lightsource
						{ mustbefloor = true; yession_lightsource = true; }
						else if (tiletype.Equals("S") ) //suretreasure
						{ set_foreground_and_rdmfind_or_chest_to_rdm_suretreasure (xizz, yizz); wallpossibilitys_only_when_roomCINGEdge = false; mustbefloor = true; }
						else if (tiletype.Equals("$") ) //supertreasure
						{ set_foreground_and_rdmfind_or_chest_to_rdm_supertreasure (xizz, yizz); wallpossibilitys_only_when_roomCINGEdge = false; mustbefloor = true; }
						else if (tiletype.Equals("?") ) //secret passage
						{ set_rdm_secretpassage_and_ALSO_connector(xizz, yizz, numberofrooms, tiletype); mustbewall = true; }
						else if (tiletype.Equals("D") ) //door
						{ set_rdm_door_as_FOREground_and_doorchestentry(xizz, yizz);  mustbewall=true;}
						else if (tiletype.Equals("1") | tiletype.Equals("2") | tiletype.Equals("3") | tiletype.Equals("X") | tiletype.Equals("Y") | tiletype.Equals("Z") | tiletype.Equals("!") )
						{ set_monsterspawner_but_check_against_CHANCE(xizz, yizz, tiletype, true);mustbefloor = true; }
						else { Debug.LogWarning("error, undefined roomlayout spot: " + tiletype); }
						
						// Walls roll for a feature unless the tile is N or the flag was cleared;
						// floor tiles use the flag directly.
						bool lfcha = false;
						if ( ( wallpossibilitys_only_when_roomCINGEdge == true) && !tiletype.Equals("N") ) //N walls never roll for a feature
						{ lfcha = true; }
						
						
						// Optional "." tiles get neither wall nor floor, so they keep no
						// background unless a later corridor step walls them.
						if (mustbewall == true) { set_bg_tile_to_rdm_wall_and_maybe_roll_for_feature(xizz, yizz, lfcha, yession_lightsource); }
						else if (mustbefloor == true) { set_bg_tile_to_rdm_floor_and_maybe_roll_for_feature(xizz, yizz, wallpossibilitys_only_when_roomCINGEdge, yession_lightsource); }
					}
				}
				// Only rooms that found a place are recorded, each with its corner and midpoint.
				placedrooms.Add(new Placed_room_statsClass (numberofrooms,seculdstartx,seculdstarty,seculdstopx,seculdstopy)); //corner of room and center of room
			}
			else { Debug.LogWarning("could not find a suitable position after " + howmanytryin + " attempts"); Debug.LogWarning("boundary: " + boundarystartx + "," + boundarystarty + " to " + boundaryendx + "," + boundaryendy); }
			
			// The count drops even when placement failed, so a dungeon can end up with fewer rooms
			// than rolled.
			howmanyroomswanted --;
		}
		
		waiting_for_what = "establish_corridors";
		waiting_timertrigger = Time.time + 0.1f;
		waiting_on_timer = true;
	}
	
	/// <summary>
	/// Returns the last matching index. A missing room only logs an error and yields 0, the first
	/// placed room.
	/// </summary>
	private int roomid_in_placedroomslist (int roomid)
	{
		bool p_true = true;
		int atwhatpos = 0;
		bool foundit = false;
		for (int p = 0; p < placedrooms.Count; p++)
		{ 
			if (placedrooms[p].number == roomid) {atwhatpos = 0 + p; foundit = p_true;}
		}
		if (foundit == false ) { Debug.LogError("roomid " + roomid + " was NOT included in placedrooms list !");}
		return atwhatpos;
	}
	
	/// <summary>
	/// Merges the two groups without duplicates and assigns the same list to every member. If room
	/// 2 holds {2,5} and room 3 holds {3}, then rooms 2, 5 and 3 all share {2,5,3}.
	/// </summary>
	private void update_rommconnections ()
	{
		List<int> sum = new List<int>();
		int a_a = roomid_in_placedroomslist(oldroom);
		int b_a = roomid_in_placedroomslist(newroom);
		List<int> aoldroomconnects = placedrooms[a_a].roomsconnected;
		List<int> boldroomconnects = placedrooms[b_a].roomsconnected;
		for (int glug = aoldroomconnects.Count,i = 0; i < glug; i++) { if (sum.Contains(aoldroomconnects[i])) { continue; } sum.Add(aoldroomconnects[i]); }
		for (int glug = boldroomconnects.Count,i = 0; i < glug; i++) { if (sum.Contains(boldroomconnects[i])) { continue; } sum.Add(boldroomconnects[i]); }
		for (int p = sum.Count, i = 0; i < p; i++)
		{
			int roomincludedid = sum[i];
			int nc_a = roomid_in_placedroomslist(roomincludedid);
			placedrooms[nc_a].roomsconnected = sum;
		
		}
		
	}
	
	/// <summary>
	/// For each placed room, tries its connectors in order until one finds the nearest #, O or C of
	/// another room in a search window, plus a second target from a later connector when wanted. It
	/// then routes a corridor to each target.
	/// </summary>
	private void establish_corridors ()
	{
		bool p_true = true;
		int chancematilock = dgn_type.chance_of_second_corridor_hundredlimit;
		
		bool p_corseclock = false;
		if (p_corseclock == false)
		{
			
			//each placed room gets a corridor from one of its connectors, sometimes a second one
			for (int ccsl = 0; ccsl < placedrooms.Count; ccsl++)
			{
				Placed_room_statsClass currentroomstat = placedrooms[ccsl];
				int thisroom_numbrerss = currentroomstat.number;
				thisroom_connectors = new List<room_specific_connector>();
				int conn = 0;
				for (conn = 0; conn < connectors.Count; conn++)
				{
					if (thisroom_numbrerss == connectors[conn].roomid ) { thisroom_connectors.Add(new room_specific_connector(connectors[conn].x, connectors[conn].y, conn, connectors[conn].type));}
				}
				
				int cssmidx = currentroomstat.midx;
				int cssmidy = currentroomstat.midy;
				bool roomdonctel = false; //no usable connector left for this room
				bool cortonewroomhasbeenset = false; //the first corridor target was found
				bool secondcorridorset = true; //the second corridor target was found, or none is wanted
				bool secondcorridorwanted = false;
				int countynofscornectz = thisroom_connectors.Count;
				if (countynofscornectz < 1) { roomdonctel = true; Debug.LogWarning("stopped for placed room " + thisroom_numbrerss + " because numofconnectors is " + countynofscornectz); }
				// Range(0,101) yields 0 to 100, so a setting of 30 wants a second corridor on 30
				// of 101 rolls.
				if (chancematilock > Random.Range(0, 101)) { secondcorridorset = false; secondcorridorwanted = true; }
				int counter = 1;
				int needcorconid = 0;
				int needcorconid2 = 0;
				int cutcorx = 0;
				int cutcory = 0;
				int cutcorx2 = 0;
				int cutcory2 = 0;
				string cutcorprev = string.Empty;
				string cutcorprev2 = string.Empty;
				int cornectdist = 100; //linear distance to the nearest target found
				while ( (roomdonctel == false) && ( (cortonewroomhasbeenset == false) || ( (secondcorridorset == false) && (secondcorridorwanted == p_true) ) ) )
				{
					cornectdist = 100;
					int arx1 = thisroom_connectors[counter-1].x;
					int ary1 = thisroom_connectors[counter-1].y;
					int faji2 = 0; //direction from room center to connector
					int faji3 = 0;
					// faji2 and faji3 are -1, 0 or 1 and push the search window away from the
					// room's midpoint.
					if (arx1 != cssmidx) {faji2 = (arx1-cssmidx)/Mathf.Abs(arx1-cssmidx);}
					if (ary1 != cssmidy) {faji3 = (ary1-cssmidy)/Mathf.Abs(ary1-cssmidy);}
					int wepsilonrange = 24;
					
					//searching around connector point, shifted away from the room center
					for (int y = ary1 + wepsilonrange + (faji3*wepsilonrange); y > Mathf.Max(-1, ary1 - 1 - wepsilonrange + (faji3 * wepsilonrange)); y--)
					{
						// Clamping the loop variable keeps indexes within the grid, between 0 and
						// the boundary end.
						y = Mathf.Max (0, Mathf.Min(boundaryendy, y) );
						for (int x = arx1 + wepsilonrange + (faji2 * wepsilonrange); x > Mathf.Max(-1, arx1 - 1 - wepsilonrange + (faji2 * wepsilonrange)); x--)
						{
							x = Mathf.Max (0, Mathf.Min(boundaryendx, x) );
							if ( (x == arx1) && (y == ary1) ) { continue; }
							
							string cupp = mapstructureinfo[x][y];
							// Tiles owned by this room, including corridor tiles it built, are not
							// valid targets.
							if 
							(
								(cupp.Equals("#") || cupp.Equals("O") || cupp.Equals("C") ) 
								&&
								( room_this_belongs_to[x][y] != thisroom_numbrerss )
							) 
							{
								// Manhattan distance; the window reaches at most 72 tiles away, so
								// any match beats the starting value of 100.
								int coneddi = Mathf.Abs(arx1 - x) + Mathf.Abs(ary1 - y);
								if ( coneddi < cornectdist)
								{
									if ( (secondcorridorwanted == false) || ( (secondcorridorwanted == p_true) && (cortonewroomhasbeenset == false) ) ) 
									//target for the first corridor
									{ cutcorx = 0 + x; cutcory = 0 + y; cornectdist = 0 + coneddi; cutcorprev = string.Empty + cupp; }
									//target for the second corridor
									else { cutcorx2 = 0 + x; cutcory2 = 0 + y; cornectdist = 0 + coneddi; cutcorprev2 = string.Empty + cupp; }
								}
							}
						}
					}
					if (cornectdist < 100) 
					{ if ( (secondcorridorwanted == false) || ( (secondcorridorwanted == p_true) && (cortonewroomhasbeenset == false) ) )
						{ cortonewroomhasbeenset = true; needcorconid = thisroom_connectors[counter-1].connecterID_in_connectorlist; }  else { secondcorridorset = true; needcorconid2 = thisroom_connectors[counter-1].connecterID_in_connectorlist; } }
					
					//all wanted targets found
					if ( ( (secondcorridorwanted == p_true) && (secondcorridorset == p_true) ) || ( (secondcorridorwanted == false) && (cortonewroomhasbeenset == p_true) ) ) { break; }
					
					counter ++;
					if (counter > countynofscornectz) {roomdonctel = true;}
				}
				
				if (roomdonctel == p_true)
				{ Debug.LogWarning("not found any suitable corridords to go from placed room " + thisroom_numbrerss + " at " + currentroomstat.startx + "," + currentroomstat.starty +". number of connectors: " + countynofscornectz + ". will try connect lost groups later.");}
				else
				{
					startconnectorid = 0;
					startx = 0;
					starty = 0;
					targetx = 0;
					targety = 0;
					targettype = string.Empty;
					int occasionalseconder = 1;
					if (secondcorridorwanted == p_true && secondcorridorset == p_true) { occasionalseconder = 2;}
					
					
					// When both corridors are wanted, the loop counts down, so the second corridor
					// is built before the first.
					for (int x = occasionalseconder; x > 0 ; x--)
					{
					
						//second corridor
						if (x == 2) 
						{startconnectorid =0 + needcorconid2; targetx = 0 + cutcorx2; targety = 0 + cutcory2; targettype = string.Empty + cutcorprev2; }
						//first corridor
						else {startconnectorid =0 + needcorconid; targetx = 0 + cutcorx; targety = 0 + cutcory; targettype = string.Empty + cutcorprev; }
					
						startx = connectors[startconnectorid].x;
						starty = connectors[startconnectorid].y;
						corridorbuilderx = 0 + startx;
						corridorbuildery = 0 + starty;
						
						clear_pathfinding_variables();
						
						// The sentinel -1 stays in place unless moveToward or popStepAndMove
						// records an end.
						wheredidpathfindend_x = -1;
						wheredidpathfindend_y = -1;
						originalpathfindtarget_x = targetx;
						originalpathfindtarget_y = targety;
						
						// This corridor stops at the first existing corridor tile it crosses,
						// joining the network there.
						override_C_stop = false;

						possible_corridor_spots = new List<Int2>();
						moveToward(new Int2(targetx,targety));
						create_a_corridor_connection_if_movetoward_was_successful(thisroom_numbrerss);
					}
				}
				
			}
		}
		waiting_for_what = "connect_lost_roomgroups";
		waiting_timertrigger = Time.time + 0.1f;
		waiting_on_timer = true;
	}
	
	/// <summary>
	/// Commits a found path: the end, start and walked tiles become C unless they are ?, D or
	/// already C, unowned ones take room prc, and all are queued for make_corridors. It then merges
	/// the groups and may turn each end connector into a secret passage or a door. It returns
	/// whether a path existed.
	/// </summary>
	private bool create_a_corridor_connection_if_movetoward_was_successful (int prc)
	{
		bool p_true = true;
		bool thisdongoonconnectedused = false;
		if (wheredidpathfindend_x > -1 & wheredidpathfindend_y > -1)
		{
			targetx = wheredidpathfindend_x;
			targety = wheredidpathfindend_y;
			corridor_spots.Add(new Int2(targetx, targety));
			if 
			(
				mapstructureinfo[targetx][targety].Equals("?") == false && 
				mapstructureinfo[targetx][targety].Equals("D") == false &&
				mapstructureinfo[targetx][targety].Equals("C") == false 
			) 
			{ 
				set_mapstructureinfo(targetx, targety, "C"); 
				// Ownership is claimed only for unowned tiles, so tiles of rooms keep their room
				// number.
				if (room_this_belongs_to[targetx][targety] == -1) { room_this_belongs_to[targetx][targety] = 0 + prc;}
			}
			
			corridor_spots.Add(new Int2(startx, starty));
			if 
			(
				mapstructureinfo[startx][starty].Equals("?") == false && 
				mapstructureinfo[startx][starty].Equals("D") == false &&
				mapstructureinfo[startx][starty].Equals("C") == false
			)
			{ 
				set_mapstructureinfo(startx, starty, "C");
				if (room_this_belongs_to[startx][starty] == -1) { room_this_belongs_to[startx][starty] = 0 + prc;}
			}
			
			while (possible_corridor_spots.Count > 0)
			{
				int corr_x = possible_corridor_spots[0].x;
				int corr_y = possible_corridor_spots[0].y;
				possible_corridor_spots.RemoveAt(0);
				corridor_spots.Add(new Int2(corr_x, corr_y));
				if 
				(
					mapstructureinfo[corr_x][corr_y].Equals("?") == false && 
					mapstructureinfo[corr_x][corr_y].Equals("D") == false &&
					mapstructureinfo[corr_x][corr_y].Equals("C") == false 
				) 
				{ 
					set_mapstructureinfo(corr_x, corr_y, "C");
					if (room_this_belongs_to[corr_x][corr_y] == -1) { room_this_belongs_to[corr_x][corr_y] = 0 + prc;}
				}
			
			}
		}
	
		//here we update the structural info regarding this connection between rooms
		if (wheredidpathfindend_x > -1 & wheredidpathfindend_y > -1)
		{
			thisdongoonconnectedused = p_true;
			oldroom = 0 + prc;
			// The owner of the end tile decides which group gets merged; for an existing C tile,
			// this is the room that built that corridor.
			newroom = room_this_belongs_to[wheredidpathfindend_x][wheredidpathfindend_y];
			if (newroom == -1) {Debug.LogError("problem II.  newroom is -1.");}
			update_rommconnections();
		}
		
		int cchance_for_wallconnect_being_door = dgn_type.chance_of_wallconnect_being_door_perc;
		int cchance_for_wallconnect_being_secretpassage = dgn_type.chance_of_wallconnect_being_secretpassage_perc;
		bool quick = false;bool qu2ic = false;
		if (wheredidpathfindend_x > -1 & wheredidpathfindend_y > -1)
		{
			// The secret passage is rolled first and the door only if it fails. With 10 and 30
			// percent, that is 10 percent secret, 27 percent door and 63 percent plain opening.
			string shiming = connectors[startconnectorid].type;
			if (shiming.Equals("-")) {}
			else if (Random.Range(0,100) < cchance_for_wallconnect_being_secretpassage)
			{
				set_rdm_secretpassage_and_NO_connector(startx, starty);
				connectors[startconnectorid].type = "-";
				quick = p_true;
				set_mapstructureinfo(startx, starty, "?");
				// A secret passage tile still rolls for a wall feature, while a door tile does
				// not.
				set_bg_tile_to_rdm_wall_and_maybe_roll_for_feature(startx, starty, p_true, false);
			}
			else if (Random.Range(0,100) < cchance_for_wallconnect_being_door)
			{
				set_rdm_door_as_FOREground_and_doorchestentry(startx, starty);
				connectors[startconnectorid].type = "-";
				quick = p_true;
				set_mapstructureinfo(startx, starty, "D");
				set_bg_tile_to_rdm_wall_and_maybe_roll_for_feature(startx, starty, false, false);
			}
			else if (mapstructureinfo[startx][starty].Equals("O")) { set_bg_tile_to_rdm_floor_and_maybe_roll_for_feature(startx, starty, p_true, false);  }
			else if (mapstructureinfo[startx][starty].Equals("C")) { set_bg_tile_to_rdm_floor_and_maybe_roll_for_feature(startx, starty, p_true, false); }
			
			int indexedid = -1;
			// A C target has no connector to convert. corridorreached may also still be true from
			// the final step of popStepAndMove when the walk ended on an existing corridor.
			if (targettype.Equals("C")) { corridorreached = p_true; }
			else
			{ for (int p = connectors.Count, i = 0; i < p; i++) { if (connectors[i].x == targetx && connectors[i].y == targety ) {  indexedid = 0 + i; targetconnectorx = 0 + targetx; targetconnectory = 0 + targety; } } }
			
			if (corridorreached == p_true) { ; }
			else
			{
				if (connectors[indexedid].type.Equals("-")) {; } //already a door or secret passage
				else if (Random.Range(0,100) < cchance_for_wallconnect_being_secretpassage)
				{
					set_rdm_secretpassage_and_NO_connector(targetconnectorx, targetconnectory);
					connectors[indexedid].type = "-";
					qu2ic = p_true;
					set_mapstructureinfo(targetconnectorx, targetconnectory, "?");
					set_bg_tile_to_rdm_wall_and_maybe_roll_for_feature(targetconnectorx, targetconnectory, p_true, false);
				}
				else if (Random.Range(0,100) < cchance_for_wallconnect_being_door)
				{
					set_rdm_door_as_FOREground_and_doorchestentry(targetconnectorx, targetconnectory);
					connectors[indexedid].type = "-";
					qu2ic = p_true;
					set_mapstructureinfo(targetconnectorx, targetconnectory, "D");
					set_bg_tile_to_rdm_wall_and_maybe_roll_for_feature(targetconnectorx, targetconnectory, false, false);
				}
				else if (mapstructureinfo[targetconnectorx][targetconnectory].Equals("O")) { set_bg_tile_to_rdm_floor_and_maybe_roll_for_feature(targetconnectorx, targetconnectory, p_true, false);  }
				else if (mapstructureinfo[targetconnectorx][targetconnectory].Equals("C")) { set_bg_tile_to_rdm_floor_and_maybe_roll_for_feature(targetconnectorx, targetconnectory, p_true, false);  }
			}
			
			// Drops features registered on a connector that just became a door or secret passage,
			// so no feature is drawn over it.
			for (int gvid = wall_feature_registry.Count-1, i = gvid; i > -1; i--)
			{
				int x = wall_feature_registry[i].x;
				int y = wall_feature_registry[i].y;
				if ( ( (x == startx) & (quick == p_true) & (y == starty) )  |  ( (x == targetconnectorx) & (qu2ic == p_true) & (corridorreached == false) & (y == targetconnectory) ) )
				{ wall_feature_registry.RemoveAt(i);}
			}
			
			
			// Removing the spot keeps make_corridors from laying floor there or walling blanks
			// around it.
			if (quick == p_true) { remove_corridor_spot_if_any(new Int2 (startx,starty)); }
			if (qu2ic == p_true) { remove_corridor_spot_if_any(new Int2 (targetconnectorx,targetconnectory)); }
		}
		return thisdongoonconnectedused;
	}
	
	/// <summary>
	/// Runs at most placedrooms.Count + 1 passes. Each pass takes a random room from the smallest
	/// group and searches a 60 tile window around one of its connectors for a #, O or C outside
	/// that group. It then forces a corridor there with override_C_stop on.
	/// </summary>
	private void connect_lost_roomgroups ()
	{
		if (dgn_type.all_rooms_must_be_connected == true) //otherwise pass
		{
			int chan = 1;
			bool table = false;
			for (; (  (table == false) && (chan < placedrooms.Count + 2)  ) ; chan++)
			{
				//find the rooms with the fewest and the most connected rooms
				int leaststillconnectedvalue = 100;
				int leaststillconnectedvalue_maxadd = 0;
				List<int> thosewithleasts = new List<int>();
				List<int> thosethatnowhaveconnections = new List<int>();
				
				for (int z = placedrooms.Count, cou = 0; cou < z; cou ++) 
				{
					List<int> wehaveit = placedrooms[cou].roomsconnected;
					int concount = wehaveit.Count;	
					if (concount < leaststillconnectedvalue) {leaststillconnectedvalue = 0 + wehaveit.Count; thosewithleasts = new List<int> (); thosewithleasts.Add(cou); }
					else if (concount == leaststillconnectedvalue) { thosewithleasts.Add(cou); }
					if (concount > leaststillconnectedvalue_maxadd) 
					{leaststillconnectedvalue_maxadd = 0 + concount; thosethatnowhaveconnections = new List<int> (); thosethatnowhaveconnections.Add(cou); }
					else if (concount == leaststillconnectedvalue_maxadd) { thosethatnowhaveconnections.Add(cou); }
				}
				// A smallest group as large as the number of placed rooms means every room is in
				// one group; with 4 rooms, a minimum of 4 ends the loop.
				if (leaststillconnectedvalue == placedrooms.Count) { table = true; }
				else
				{
					int thoseleftround = 1;
					bool posworked = false;
					while ( (posworked == false) && (thoseleftround < 10) )
					{
				
						// Up to 9 attempts per pass, each drawing the room again from the smallest
						// groups.
						int choice = Random.Range(0,thosewithleasts.Count);
						int pointchoice = thosewithleasts[choice];
						int choice_int_b = placedrooms[pointchoice].number;
						List<ConnectorClass> stencronclonspo = give_connectors_this_room_has(choice_int_b);
						
						int leaststringpick = -1;
						int corridors_connectors_count = stencronclonspo.Count;
						if (corridors_connectors_count == 0) { thoseleftround ++; continue; } //a room without connectors can't start a corridor
						//each round picks the connector by another rule
						if (thoseleftround > 5) { leaststringpick = Random.Range(0, stencronclonspo.Count);}
						else if (thoseleftround == 5) { int leastest = -1; for (int i = 0; i < corridors_connectors_count; i ++) { if (stencronclonspo[i].y > leastest) {leaststringpick = 0 + i; leastest = stencronclonspo[i].y;}} }
						else if (thoseleftround == 4) { int leastestmin = 300; for (int i = 0; i < corridors_connectors_count; i ++) { if (stencronclonspo[i].y < leastestmin) {leaststringpick = 0 + i; leastestmin = stencronclonspo[i].y;}}}
						else if (thoseleftround == 3) { int leastest = -1; for (int i = 0; i < corridors_connectors_count; i ++) { if (stencronclonspo[i].x > leastest) {leaststringpick = 0 + i; leastest = stencronclonspo[i].x;}}}
						else if (thoseleftround == 2) { int leastestmin = 300; for (int i = 0; i < corridors_connectors_count; i ++) { if (stencronclonspo[i].x < leastestmin) {leaststringpick = 0 + i; leastestmin = stencronclonspo[i].x;}}}
						else
						{ int stretchestmin = 300; for (int i = 0; i < corridors_connectors_count; i ++) { if (Mathf.Abs(width/2 - stencronclonspo[i].x) + Mathf.Abs(height/2 - stencronclonspo[i].y) < stretchestmin) {leaststringpick = 0 + i; stretchestmin = Mathf.Abs(width/2 - stencronclonspo[i].x) + Mathf.Abs(height/2 - stencronclonspo[i].y);}} }
						thoseleftround ++;
						targetx = 0; targety = 0; targettype = string.Empty;
						int mindist = 300;
						int xstretch = stencronclonspo[leaststringpick].x;
						int ystretch = stencronclonspo[leaststringpick].y;
						// The window runs from 30 tiles before to 29 tiles after the connector on
						// each axis, clamped to the grid.
						int radius = 30*2;
						for (int flapy = Mathf.Max(0, ystretch - radius/2); flapy < Mathf.Min(height, ystretch + radius/2); flapy ++)
						{
							for (int flapx = Mathf.Max(0, xstretch - radius/2); flapx < Mathf.Min(width, xstretch + radius/2); flapx ++)
							{
								if ( (flapx == xstretch) && (flapy == ystretch) ) { continue; }
								if 
								(
									mapstructureinfo[flapx][flapy].Equals("#") || 
									mapstructureinfo[flapx][flapy].Equals("O") || 
									mapstructureinfo[flapx][flapy].Equals("C") 
								) 
								{
									int theneighroomid = 0 + room_this_belongs_to[flapx][flapy];
									int thisroomid = roomid_in_placedroomslist(choice_int_b);
									List<int> thislringyroomsconnected = placedrooms[thisroomid].roomsconnected;
									//only targets outside of this room's group
									if ( !thislringyroomsconnected.Contains(theneighroomid) && !(choice_int_b == theneighroomid)  ) 
									{
										int dist = Mathf.Abs(xstretch - flapx) + Mathf.Abs(ystretch - flapy);
										if ( dist < mindist)
										{
											targetx = 0 + flapx;
											targety = 0 + flapy;
											mindist = 0 + dist;
											targettype = string.Empty + mapstructureinfo[flapx][flapy];
										}
									}
								}
							}
						}
						// 300 is larger than any distance in the window, so a smaller value means
						// a target was found.
						if (mindist < 300)
						{
							ConnectorClass yayisame = stencronclonspo[leaststringpick];
							startx = yayisame.x; starty = yayisame.y; corridorbuilderx = 0 + startx; corridorbuildery = 0 + starty; 
							clear_pathfinding_variables();
							wheredidpathfindend_x = -1;
							wheredidpathfindend_y = -1;
							originalpathfindtarget_x = targetx;
							originalpathfindtarget_y = targety;
							
							// With overriding on, the path runs through corridors of other groups
							// to the chosen target instead of stopping at them.
							override_C_stop = true;
							
							possible_corridor_spots = new List<Int2>();
							moveToward(new Int2(targetx,targety));
							// Success needs only that the path reached an end; the next pass then
							// recounts the group sizes.
							posworked = create_a_corridor_connection_if_movetoward_was_successful(choice_int_b);
						}
						else {Debug.LogWarning("In range of searchfactor(" + radius + ") of point " + xstretch + "," + ystretch + " NO suitable C,O,# found that do not already belong to group ...");}
						
					}
					if (posworked == false) { Debug.LogWarning("not able to connect the group with minimal connections.");}
				}
			}
			if (table == false)
			{Debug.LogWarning("after " + chan + " attempts I gave up (may have succeeded on last attempt)");}
		}
		else {Debug.LogWarning("not proceeded with allroomsconnecting as DTYPE told me so...");}
		waiting_for_what = "make_corridors";
		waiting_timertrigger = Time.time + 0.1f;
		waiting_on_timer = true;
	}
	
	/// <summary>
	/// Consumes corridor_spots from the front. Each tile gets floor and a possible rare spawner
	/// unless it is a door or secret passage, and blank or "." neighbours become walls.
	/// </summary>
	private void make_corridors ()
	{
		while(corridor_spots.Count > 0)
		{
			int corr_x = corridor_spots[0].x;
			int corr_y = corridor_spots[0].y;
			if ( (mapstructureinfo[corr_x][corr_y].Equals("?") == false) && (mapstructureinfo[corr_x][corr_y].Equals("D") == false) )
			{
				set_bg_tile_to_rdm_floor_and_maybe_roll_for_feature(corr_x, corr_y, true, false);
				
				int whichrsp = which_rarespawn_for_corridor();
				// The existence roll is skipped here because which_rarespawn_for_corridor has
				// already decided that a spawner exists.
				if (whichrsp > 0) {int thatrand_opendoororchest_region = roll_index_of_random_monsterspawner(string.Empty + whichrsp, false);
					monsterspawners.Add( new coords_and_index(corr_x,corr_y,thatrand_opendoororchest_region) );}
			}
			
			//put walls on all blank spots around the corridor spot
			for (int mi = corr_y - 1; mi < corr_y + 2; mi ++)
			{for (int dm = corr_x - 1; dm < corr_x + 2; dm ++)
			{
				if 
				(
					( !( (dm == corr_x) && (mi == corr_y) ) )
					&&
					 ( (mapstructureinfo[dm][mi].Equals(" ") || mapstructureinfo[dm][mi].Equals(".") ) )
				) 
				{ 
					string pat = "N";
					// Neighbours sharing a row or column with the corridor tile become W, and
					// diagonal ones become N, which never roll for features in room layouts.
					if ( (dm == corr_x) || (mi == corr_y) ) {pat = "W";}
					set_mapstructureinfo(dm, mi, pat);
					set_bg_tile_to_rdm_wall_and_maybe_roll_for_feature(dm, mi, true, false);
				}
			}}
			
			corridor_spots.RemoveAt(0);
		}
		waiting_for_what = "set_features";
		waiting_timertrigger = Time.time + 0.1f;
		waiting_on_timer = true;
	}
	
	public created_rdm_mapClass retrieve_dungeon ()
	{
		return dgn;
	}
	
	
	/// <summary>
	/// Crops the grids to the used extent plus a one tile margin and writes the packed tiles, exit,
	/// lights, spawners and special tiles into a new map. It relies on an exit having been placed.
	/// </summary>
	private void compile_dgn_variable ()
	{
		// The order of map_origin_specifics is fixed by create_dungeon: origin x, origin y, origin
		// map, then this map's id.
		int d_x = map_origin_specifics[0];
		int d_y = map_origin_specifics[1];
		int d_ormap = map_origin_specifics[2];
		int d_newmap = map_origin_specifics[3];
		
		for (int x = 0; x < width; x ++)
		{
			for (int y = 0; y < height; y ++)
			{
				// Widens the extent for any tile with background or foreground whose y lies
				// outside the current range.
				if (y < FORSAVING_MIN_Y | y > FORSAVING_MAX_Y)
				{
					Int2 suspector = baseterrain[x][y];
					if (suspector.x > -1 | suspector.y > -1 | landmarks[x][y].x > -1 | landmarks[x][y].y > -1) //we check for any existence at the checked spot
					{FORSAVING_MIN_X = Mathf.Min (x, FORSAVING_MIN_X); FORSAVING_MAX_X = Mathf.Max (x, FORSAVING_MAX_X); FORSAVING_MIN_Y = Mathf.Min (y, FORSAVING_MIN_Y); FORSAVING_MAX_Y = Mathf.Max (y, FORSAVING_MAX_Y);}
				}
			}
		}
		
		// The margin makes used x from 101 to 149 become 100 to 150, so mapwidth is 51.
		FORSAVING_MIN_X --; FORSAVING_MIN_Y --; FORSAVING_MAX_X ++; FORSAVING_MAX_Y ++;
		dgn = new created_rdm_mapClass(1 + FORSAVING_MAX_X - FORSAVING_MIN_X,1 + FORSAVING_MAX_Y - FORSAVING_MIN_Y);
		dgn.mapwidth = 1 + FORSAVING_MAX_X - FORSAVING_MIN_X;
		dgn.mapheight = 1 + FORSAVING_MAX_Y - FORSAVING_MIN_Y;
		dgn.start_x = 0 + FORSAVING_MIN_X;
		dgn.start_y = 0 + FORSAVING_MIN_Y;
		
		
		// tiledata is indexed [x offset][y offset] relative to start_x and start_y.
		for (int rows = 0; rows < dgn.mapwidth; rows ++)
		{
			int x = rows + dgn.start_x;
			for (int cols = 0; cols < dgn.mapheight; cols ++)
			{
				int y = cols + dgn.start_y;
				
				dgn.tiledata["layer0_tiledata"][rows][cols] = storevalue_for_set_and_tile(baseterrain[x][y].x,baseterrain[x][y].y);
				dgn.tiledata["layer1_tiledata"][rows][cols] = storevalue_for_set_and_tile(landmarks[x][y].x,landmarks[x][y].y);
			}
		}
		// The exit teleport uses grid coordinates and carries the origin position and map, so the
		// player can be sent back there.
		dgn.teleportpoints.Add(new TeleportpointClass(exit_x,exit_y,true,map_ref.map_data[d_newmap].randommap_exitbuttontext, d_x, d_y, d_ormap));
		for (int supossa = 0; supossa < lightsources.Count; supossa ++)
		{dgn.lightsources.Add( new LightsourceClass(lightsources[supossa].posx, lightsources[supossa].posy, lightsources[supossa].intensity) );}
		for (int rhhd = 0; rhhd < monsterspawners.Count; rhhd ++)
		{
			coords_and_index simple = monsterspawners[rhhd];
			MonsterSpawnerClass monsterat = dgn_type.monsterspawners_rare_and_sure[simple.index].spawner;
			MonsterSpawnerClass write =  new MonsterSpawnerClass(monsterat.tag, simple.posx, simple.posy, monsterat.monstergroupname, 
				monsterat.despawn_DAY_chance, monsterat.despawn_NIGHT_chance, monsterat.despawn_min_distance_party_to_spawn, monsterat.despawn_min_distance_party_to_mgroup,
				monsterat.max_around_at_one_time_DAY, monsterat.max_around_at_one_time_NIGHT, monsterat.maxever_spawnedgroups, 
				monsterat.spawn_too_close_to_spawn_DAY, monsterat.spawn_too_close_to_spawn_NIGHT, monsterat.spawn_too_far_to_spawn_DAY, monsterat.spawn_too_far_to_spawn_NIGHT, 
				monsterat.spawn_change_DAY, monsterat.spawn_radius_DAY, monsterat.spawn_change_NIGHT, monsterat.spawn_radius_NIGHT);
			dgn.monsterspawners.Add(write);
		}
		
		
		// The exit tile's foreground is overwritten with the dungeon type's entrance look.
		dgn.tiledata["layer1_tiledata"][exit_x - dgn.start_x][exit_y - dgn.start_y] = storevalue_for_set_and_tile(dgn_type.entrance_look.set, dgn_type.entrance_look.tile);
		for (int supergal = 0; supergal < doorschests.Count; supergal ++)
		{ special_tileClass p_regex = doorschests[supergal];
			dgn.tiledata["layer7_tiledata"][p_regex.x - dgn.start_x][p_regex.y - dgn.start_y] = storevalue_for_set_and_tile(p_regex.set,p_regex.tile); }
		for (int rdmfind = 0; rdmfind < rdmfinds.Count; rdmfind ++)
		{ special_tileClass WoW = rdmfinds[rdmfind];
			dgn.tiledata["layer4_tiledata"][WoW.x - dgn.start_x][WoW.y - dgn.start_y] = storevalue_for_set_and_tile(WoW.set,WoW.tile); }
		for (int secretp = 0; secretp < secretpassages.Count; secretp ++)
		{ special_tileClass op_az = secretpassages[secretp];
			dgn.tiledata["layer6_tiledata"][op_az.x - dgn.start_x][op_az.y - dgn.start_y] = storevalue_for_set_and_tile(op_az.set,op_az.tile); }
		
		waiting_for_what = "report_dgn_as_complete";
		waiting_timertrigger = Time.time + 0.1f;
		waiting_on_timer = true;
	}
	
	//the used extent of the map
	private int FORSAVING_MIN_X;
	private int FORSAVING_MAX_X;
	private int FORSAVING_MIN_Y;
	private int FORSAVING_MAX_Y;
	
	/// <summary>
	/// Resolves the registered features. Wall entries apply only where the tile is still a wall
	/// kind, so connectors turned into corridor floor are skipped. Wall lights are moved onto a
	/// neighbouring floor if there is one, and floor features can also add a light or a find.
	/// </summary>
	private void set_features ()
	{
		for (int p = 0; p < wall_feature_registry.Count; p++)
		{
			int x = wall_feature_registry[p].x;
			int y = wall_feature_registry[p].y;
			bool mb = wall_feature_registry[p].mustbelight;
			if 
			(
				mapstructureinfo[x][y].Equals("W") | 
				mapstructureinfo[x][y].Equals("O") | 
				mapstructureinfo[x][y].Equals("N") | 
				mapstructureinfo[x][y].Equals("L") | 
				mapstructureinfo[x][y].Equals("?") 
			)
			{
				int r = roll_index_of_random_wallfeature();
				bool normarand = false;
				// The first roll is discarded. When a light source is required, rolling repeats
				// until the feature's factor is above 0, so the type must have such a feature.
				while (normarand == false) //loop until the feature is a lightsource if it must be one
				{ r = roll_index_of_random_wallfeature(); if (mb == false | dgn_type.wallfeatures[r].factor > 0) {normarand = true;} }
				int ftile = dgn_type.wallfeatures[r].tile;
				int fset = dgn_type.wallfeatures[r].set;
				int factor = dgn_type.wallfeatures[r].factor; //lightsource intensity
				landmarks[x][y] = new Int2(fset, ftile);
				if (factor > 0) 
				{
					//the lightsource is moved onto an adjacent floor spot if there is one
					int adjx = x;
					int adjy = y;
					int  numberofadjwallcheck = 0;
					string tile1 = mapstructureinfo[adjx-1][adjy];
					string tile2 = mapstructureinfo[adjx+1][adjy];
					string tile3 = mapstructureinfo[adjx][adjy+1];
					string tile4 = mapstructureinfo[adjx][adjy-1];
					// Neighbours are checked left, right, above, then below; the first floor found
					// takes the light.
					if (floortypes_suitable_to_put_lightsource_on.Contains(tile1) ) { adjx--; numberofadjwallcheck ++; }
					else if (floortypes_suitable_to_put_lightsource_on.Contains(tile2) ) { adjx++; numberofadjwallcheck ++; }
					else if (floortypes_suitable_to_put_lightsource_on.Contains(tile3) ) { adjy++; numberofadjwallcheck ++; }
					else if (floortypes_suitable_to_put_lightsource_on.Contains(tile4) ) { adjy--; numberofadjwallcheck ++; }
					if (numberofadjwallcheck > 1) {adjx = x; adjy = y;}
					
					LightsourceClass store = new LightsourceClass (adjx, adjy, factor); lightsources.Add(store);  }
			}
		}
		
		for (int p = 0; p < floor_feature_registry.Count; p++)
		{
			int x = floor_feature_registry[p].x;
			int y = floor_feature_registry[p].y;
			bool mb = floor_feature_registry[p].mustbelight;
			int r = roll_index_of_random_floorfeature();
			bool normarand = false;
			while (normarand == false) //loop until the feature is a lightsource if it must be one
			{ r = roll_index_of_random_floorfeature(); if ( mb == false |  dgn_type.floorfeatures[r].factor > 0) {normarand = true;} }
			int ftile = dgn_type.floorfeatures[r].tile;
			int fset = dgn_type.floorfeatures[r].set;
			int factor = dgn_type.floorfeatures[r].factor;
			int second_factor = dgn_type.floorfeatures[r].second_factor;
			landmarks[x][y] = new Int2(fset, ftile);
			if (factor > 0) { LightsourceClass store = new LightsourceClass (x, y, factor); lightsources.Add(store); }
			// A second_factor above 0 also registers a find, with tile second_factor - 1.
			if (second_factor > 0)
			{
				int p_cat_obs = 10;
				int SENT = -1 + second_factor;
				rdmfinds.Add(new special_tileClass(x,y,p_cat_obs,SENT,second_factor));
			}
			
		}
		//go compile
		waiting_for_what = "compile_dgn_variable";
		waiting_timertrigger = Time.time + 0.1f;
		waiting_on_timer = true;
	}
	
	private Int2 position;
	private int gScore = 0;
	private int hScore = 0;
	private ShortestCorridorStep parent;
	
	/// <summary>
	/// Connector coordinates of the last converted target. movementpossible also treats this tile
	/// as walkable.
	/// </summary>
	private int targetconnectorx = 0;
	private int targetconnectory = 0;
	
	/// <summary>
	/// Open steps sorted by f, closed positions and the path being walked;
	/// clear_pathfinding_variables resets them before each search.
	/// </summary>
	private List<ShortestCorridorStep> spOpenSteps = new List<ShortestCorridorStep>();
	private List<Int2> spClosedSteps = new List<Int2>();
	private List<ShortestCorridorStep> shortestPath = new List<ShortestCorridorStep>();
	
	/// <summary>
	/// Set by movementpossible; popStepAndMove and
	/// create_a_corridor_connection_if_movetoward_was_successful read it afterwards.
	/// </summary>
	private bool corridorreached = false;
	
	void Start ()
	{
	}
	
	//runs the next generation step once its timer has passed
	void Update () 
	{
		// The flag is cleared before the stage runs so the stage can arm the timer for its
		// successor; at most one stage runs per frame.
		if ( (waiting_on_timer == true) && (Time.time > waiting_timertrigger) )
		{
			waiting_on_timer = false;
			if (waiting_for_what.Equals("setroomcount_and_prep_for_placing")) { setroomcount_and_prep_for_placing(); }
			else if (waiting_for_what.Equals("roll_and_place_rooms")) { roll_and_place_rooms(); }
			else if (waiting_for_what.Equals("establish_corridors")) { establish_corridors(); }
			else if (waiting_for_what.Equals("connect_lost_roomgroups")) { connect_lost_roomgroups(); }
			else if (waiting_for_what.Equals("make_corridors")) { make_corridors(); }
			else if (waiting_for_what.Equals("set_features")) { set_features(); }
			else if (waiting_for_what.Equals("compile_dgn_variable")) { compile_dgn_variable(); }
			else if (waiting_for_what.Equals("report_dgn_as_complete")) { report_dgn_as_complete();}
		}
	}
	
	/// <summary>
	/// Final stage; the caller is expected to fetch the map through retrieve_dungeon from here on.
	/// </summary>
	private void report_dgn_as_complete ()	{	WorldMgr.GetComponent<WorldInput>().proceed_with_processing_created_map();	}

	
	/// <summary>
	/// Must be called once before create_dungeon: it fills the spawner codes used by the
	/// probability totals and fetches the three data components.
	/// </summary>
	public void initiate_my_stuff()
	{
		types = create_stringlist("1","2","3","X","Y","Z","!");
		// These codes all receive a floor background in rooms, which is why a wall light may be
		// moved onto them.
		floortypes_suitable_to_put_lightsource_on = create_stringlist("F","*","@","S","$","1","2","3","X","Y","Z","!");
		map_ref = DM.GetComponent<MapData>();
		dgntype_ref = DM.GetComponent<DgnTypeReferencer>();
		dgnroom_ref = DM.GetComponent<DgnRoomReferencer>();
	}
	
	/// <summary>
	/// Starts a new dungeon. Only the reset runs right away, the remaining stages run in later
	/// Update passes, and WorldInput is notified when the result is ready.
	/// </summary>
	public void create_dungeon (int mapid, int originmap, int origin_x, int origin_y)
	{
		themap = map_ref.map_data[mapid];
		dgn_type = dgntype_ref.dgn_types[themap.randommap_dgn_type];
		
		map_origin_specifics = create_intlist(origin_x, origin_y, originmap, mapid);
		prepare_dgn_variables();
	}
	
	private static List<int> create_intlist (params int[] intlist)
	{ List<int> ilist = new List<int>(); foreach (int i in intlist) { ilist.Add(i); } return ilist; }
	
	
}
