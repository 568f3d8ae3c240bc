using UnityEngine;
using System.Collections.Generic; //for lists
using System.Linq;        //sort ienumerable
using SpriteTile;

public class line_of_sight_script : MonoBehaviour
{
	public GameObject DM;
	public WorldInput w_scene;
	public int visibilityrange_x;
	public int visibilityrange_y;

	int xtilecoord_start;
	int xtilecoord_end;
	int ytilecoord_start;
	int ytilecoord_end;

	TileParameters tile_parameters;
	
	Dictionary<string, int> visibility_scores = new Dictionary<string, int>();
	Dictionary<string, bool> visibility_flags = new Dictionary<string, bool>();

	public Dictionary<string, List<Int2>> bresenham_list_of_relevant_lineofsight_by_coord = new Dictionary<string, List<Int2>>();

	public bool light_array_initiated;

	public List<LightsourceClass> lightsources;

	List<List<int>> lightfactors_base;
	List<List<int>> lightfactors_current;
	int minx;
	int maxx;
	int miny;
	int maxy;

	public void initiate_lightarray ()
	{
		light_array_initiated = true;
		minx = 0; //base
		maxx = Tile.GetMapSize().x;
		miny = 0; //base
		maxy = Tile.GetMapSize().y;
		
		lightfactors_base = new List<List<int>>();
		lightfactors_current = new List<List<int>>();
		int x;
		int y;
		// Arrays are one larger than the map in each axis, so the map size itself is a valid
		// index.
		for (x=0; x<maxx+1; x++)
		{
			lightfactors_base.Add(new List<int>());
			lightfactors_current.Add(new List<int>());

			for (y=0; y<maxy+1; y++)
			{
				lightfactors_base[x].Add(0); 
				lightfactors_current[x].Add(0); 
			}
		}

		foreach (LightsourceClass thels in lightsources)
		{
			process_lightsource (thels.posx, thels.posy, thels.intensity, true);
		}
		
		
		//merge base into current, - COPY base-array for per player calc usage.
		for (x=0;x<maxx+1;x++)
		{
			for (y=0;y<maxy+1;y++)
			{
				lightfactors_current[x][y] = 0 + lightfactors_base[x][y];
			}
		}
		}
	
	//returns 2darray in form of listoflists referencing x(listofindex0->x) and y(referenced positions in subsequent list) values for lightemission compared to 100%, e.g. darkness values of 20 = 80% light level, empty array if no light coords in range or light off, so not existing vs. existing being is light level "100%" at that entries coordinates.
	public List<List<int>> calculate_lighteffect(int posx, int posy, int partylight, int spreadleft, int spreadright, int spreadup, int spreaddown, bool daylight) //posx and posy in dungeon coordinates, partylight is intensity 0-100, daylight true or false
	{
		if (!light_array_initiated) 
		{
			initiate_lightarray(); //shouldnt happen anymore..
			Debug.Log("had to force lightarray init, was not called prior to calc being called");
		}
		
		List<List<int>> to_return = new List<List<int>>(); 
		if (!daylight)
		{
			
			// The spread window is not clamped to the map, so posx-spreadleft and posy-spreaddown
			// must be at least 0 and the upper edges at most the map size, or the list indexing
			// throws.
			for (int thex = posx - spreadleft; thex<posx+1+spreadright; thex++)
			{
				for (int they = posy - spreaddown; they<posy+1+spreadup; they++)
				{
				 lightfactors_current[thex][they] = 0 + lightfactors_base[thex][they];
				}
			}
			
			process_lightsource (posx, posy, partylight, false);
		}
		else
		{
			// Daylight fills the window with 100 and skips the party light, and the window keeps
			// that value until a later night call resets it to base.
			for (int thex = posx - spreadleft; thex<posx+1+spreadright; thex++)
			{
				for (int they = posy - spreaddown; they<posy+1+spreadup; they++)
				{
				 lightfactors_current[thex][they] = 100;
				}
			}
		}
		
		// Returned rows are indexed from the window corner, not world coordinates: row 0 is
		// posx-spreadleft, entry 0 is posy-spreaddown.
		for (int thex = posx - spreadleft; thex<posx+1+spreadright; thex++)
		{
			to_return.Add(new List<int>());
			for (int they = posy - spreaddown; they<posy+1+spreadup; they++)
			{
				to_return[to_return.Count-1].Add(lightfactors_current[thex][they]);
				}
		}

		return to_return;
	}
	
	/// <summary>
	/// Works on index range minx..maxx and miny..maxy inclusive, matching the maxx+1 by maxy+1
	/// arrays built in initiate_lightarray.
	/// </summary>
	void process_lightsource (int x, int y, int intensity, bool establish_base)
	{
		// Radius of the square to scan is the number of decay steps before intensity drops to 5 or
		// less, so tiles beyond it would be zeroed anyway.
		int numberofcircles = max_range_of_lightintensity(intensity);
		
		for (int thex = x - numberofcircles; thex<x+numberofcircles+1; thex++)
		{
			if (thex>minx-1 && thex<maxx+1)
			{
			for (int they = y - numberofcircles; they<y+numberofcircles+1; they++)
			{
				if (they>miny-1 && they<maxy+1)
				{
					// Approximate distance in steps: larger axis plus half the smaller, rounded
					// down, e.g. offset (3,1) gives 3+1+(2/2)=5, (2,2) gives 4+0=4.
					int thenumber = Mathf.Abs(thex - x) + Mathf.Abs(they - y) + (Mathf.Abs(Mathf.Abs(thex - x) - Mathf.Abs(they - y))/2);	
					
					int thislightforthistile = 0+intensity;				
					
					if (thenumber > 0)
					{
						for (int counter = thenumber; counter>0; counter--) //line distance
						{
							// Each step keeps the larger of halving and minus 20, so bright
							// sources fade linearly first and halve later, e.g. 100 -> 80 -> 60 ->
							// 40 -> 20 -> 10 -> 5.
							thislightforthistile = Mathf.Max(thislightforthistile/2, thislightforthistile-20);
						}	
					}
					
					// Anything under 5 counts as no light, so a source never writes a tiny residue
					// far out.
					if (thislightforthistile<5) {thislightforthistile=0;}
					if (thislightforthistile>0)
					{
						// Base mode adds, so overlapping fixed sources stack; the party light
						// instead overwrites current with base plus its own value, so a later
						// party pass never accumulates on an earlier one.
						if (establish_base) {lightfactors_base[thex][they] = lightfactors_base[thex][they] + thislightforthistile;}
						else {lightfactors_current[thex][they] = lightfactors_base[thex][they] + thislightforthistile;}
					}
				}
			}
			}
		}
	}
	
	/// <summary>
	/// Uses the same decay rule as process_lightsource, so the two must change together or the scan
	/// square will cut off or overshoot the lit area.
	/// </summary>
	int max_range_of_lightintensity(int intensity)
	{
		int to_return = 0+intensity;
		int numiterations = 0;
		// Capped at 12 steps; the decay reaches 5 well before that for intensities up to a few
		// hundred, e.g. 100 needs 6 steps.
		while (to_return > 5 && numiterations < 12)
		{
			to_return = Mathf.Max(to_return/2, to_return-20);
			numiterations++;
		}
		return numiterations;
	}
	
	public void mask_wholemap_as_minimap_using_knowledge (List<List<bool>> mapknowledge, bool CHEAT_fullmap, int px, int py, List<Int2> tpoints)
	{
		int thisx = 0;
		int thisy;
		bool thisknowledge;

		// Tiles without knowledge get the cover tile on layer 13, known tiles have it removed;
		// rows missing from mapknowledge count as unknown.
		while (thisx<Tile.GetMapSize().x)
		{
			thisy = 0;
			while (thisy<Tile.GetMapSize().y)
			{
				thisknowledge = false;

				if (CHEAT_fullmap) {thisknowledge = true;}
				else
				{
					if (mapknowledge.Count>thisx && mapknowledge[thisx].Count>thisy){thisknowledge = mapknowledge[thisx][thisy];}
				}

				if (!thisknowledge)
				{Tile.SetTile (new Int2(thisx, thisy), 13, 13, 1);}
				else
				{Tile.DeleteTile(new Int2(thisx, thisy), 13);}
				
				thisy++;
			}
			thisx++;
		}
		
		int z;
		int thinkx;
		int thinky;
		bool thechecknowledge;
		for (z=0; z<tpoints.Count; z++)
		{
			thinkx = tpoints[z].x;
			thinky = tpoints[z].y;
			if (thinkx > -1 && thinky > -1 && thinkx<Tile.GetMapSize().x && thinky<Tile.GetMapSize().y)
			{
				thechecknowledge = false;
				
				if (CHEAT_fullmap) {thechecknowledge = true;}
				else
				{
					if (mapknowledge.Count>thinkx && mapknowledge[thinkx].Count>thinky){thechecknowledge = mapknowledge[thinkx][thinky];}
				}

				// Teleport points are drawn only when known, after the cover pass so they are not
				// overwritten.
				if (thechecknowledge)
				{Tile.SetTile (new Int2(thinkx, thinky), 13, 11, 281);}
			}
			else
			{
				Debug.LogWarning("cannot draw teleport point at " + thinkx + "," + thinky);
			}
		}
		
		// The party marker is drawn last, over any cover or teleport mark at that tile.
		Tile.SetTile(new Int2 (px, py), 13, 11, 280);
	}


	public bool is_this_tile_visible(Int2 thepos)
	{
		// Keys are "x,y" strings and must be built the same way everywhere they are read and
		// written.
		string key = "" + thepos.x + "," + thepos.y;
		if (visibility_flags.ContainsKey(key)) 
		{
			if (!w_scene.is_lighting_layer_active) {return visibility_flags[key];}
			TileInfo thelighttile = Tile.GetTile (thepos, 12);
			if (thelighttile.tile != -1)
			{
				// With lighting active, a tile on the lighting layer counts as seen only if its
				// index is above 322.
				if (thelighttile.tile > 322 && visibility_flags[key]) {return true;}
				else {return false;}
			}
			else if (visibility_flags[key]) {return true;}
			else {return false;}
		}
		return false; // if this position has no entry in the visibility flags, return false. should not happen if border is okay for the new visibility range.
	}

	public List<Int2> all_visible_tiles(int thex, int they)
	{
		List<Int2> to_return = new List<Int2>(); 
		xtilecoord_start = Mathf.Max(thex - visibilityrange_x, 0);
		xtilecoord_end = Mathf.Min(thex + visibilityrange_x, Tile.GetMapSize().x); 
		ytilecoord_start = Mathf.Max(they - visibilityrange_y, 0);  
		ytilecoord_end = Mathf.Min(they + visibilityrange_y, Tile.GetMapSize().y); 
		
		// The start edge is skipped by the +1 and the end edge by the strict less-than, so the
		// window border is never returned.
		for (int x = xtilecoord_start+1; x < xtilecoord_end; x++)
		{
			for (int y = ytilecoord_start+1; y < ytilecoord_end; y++)
			{
				Int2 thistile = new Int2(x, y);
				if (is_this_tile_visible(thistile)) 
				{
					to_return.Add(thistile);
				}
				}
		}	
		
		return to_return;
	}

	public void initiate_my_stuff ()
	{
		if (visibilityrange_x == 0) {visibilityrange_x = 13;}
		if (visibilityrange_y == 0) {visibilityrange_y = 10;}

		tile_parameters = DM.GetComponent<TileParameters>();
		bresenham_list_of_relevant_lineofsight_by_coord = new Dictionary<string, List<Int2>>();
		// Lines are precomputed for at least 24 by 20, so lookups stay valid whenever the
		// visibility range is no larger than this table.
		int rangex = Mathf.Max(visibilityrange_x, 24); 
		int rangey = Mathf.Max(visibilityrange_y, 20); 
		for (int x = -rangex; x<rangex+1; x++)
		{
			for (int y = -rangey; y<rangey+1; y++)
			{
				if (!(x==0 && y==0)) 
				{
					Int2 thetargetpoint = new Int2(x, y);
					// Computed from target toward the origin with both ends dropped, leaving only
					// the tiles between; offsets are relative to the player.
					List<Int2> thechecklist = give_besenham_coords_between_points(true, thetargetpoint, new Int2(0,0));
					bresenham_list_of_relevant_lineofsight_by_coord["" + thetargetpoint.x + "," + thetargetpoint.y] = thechecklist;
				}
			}
		}
	}
	
	public void initiate_visibility_from_position (int posx, int posy) //posx, posy = player position/perspective
	{
		visibility_scores = new Dictionary<string, int>();
		visibility_flags = new Dictionary<string, bool>();
		// Bounds are clamped to 0 and the map size and used inclusively, so the scan covers at
		// most 2*range+1 tiles per axis.
		xtilecoord_start = Mathf.Max(posx - visibilityrange_x, 0);
		xtilecoord_end = Mathf.Min(posx + visibilityrange_x, Tile.GetMapSize().x); 
		ytilecoord_start = Mathf.Max(posy - visibilityrange_y, 0);  
		ytilecoord_end = Mathf.Min(posy + visibilityrange_y, Tile.GetMapSize().y); 

		for (int x=xtilecoord_start; x<xtilecoord_end+1; x++)
		{
			for (int y=ytilecoord_start; y<ytilecoord_end+1; y++)
			{
				visibility_scores["" + x + "," + y] = 0;
				visibility_flags["" + x + "," + y] = true;
			}
		}
		
		calc_visibility_at_range_from_position(1, posx, posy);
		determine_visibility_override(posx, posy);
	}

	List<Int2> give_besenham_coords_between_points  (bool exclude_start_andtargetpoint, Int2 startpoint, Int2 targetpoint)
	{
		List<Int2> to_return = new List<Int2>();
		int ystart = 0+startpoint.x;
		int ydest = 0+startpoint.y;
		int stopx = 0+targetpoint.x;
		int sdesty = 0+targetpoint.y;
		
		int x, y;
		
		int dx = stopx - ystart;
		int dy = sdesty - ydest;
		
		int dxa = Mathf.Abs( dx );
		int dya = Mathf.Abs( dy );
		
		// D drives the x-major case and Dy the y-major case; each loop walks from the lower
		// coordinate upward, swapping ends when the delta is negative.
		int  D = 2*dya - dxa;
		int  Dy = 2 * dxa - dya;
		
		if ( dya <= dxa ) {
			if (dx >= 0) {
				x = ystart;
				y = ydest;
				stopx = stopx;
			} else {
				x = stopx;
				y = sdesty;
				stopx = ystart;
			}
			to_return.Add(new Int2(x,y));
			int countit = 0;
			while (x < stopx)  {
				x++;
				if (D < 0) {
					D += 2 * dya;
				} else {
					if ((dx < 0 && dy < 0) || (dx > 0 && dy > 0)) {
						y++;
					} else {
						y--;
					}
					D += 2 * (dya - dxa);
				}
				to_return.Add(new Int2(x,y));
				countit++;
			}
		} 
		else {
			if (dy >= 0) {
				x = ystart;
				y = ydest;
				sdesty = sdesty;
			} else {
				x = stopx;
				y = sdesty;
				sdesty = ydest;
			}
			to_return.Add(new Int2(x,y));
			int countit = 0;
			while (y < sdesty)  {
				y++;
				if (Dy <= 0) {
					Dy += 2 * dxa;
				} else {
					if ((dx < 0 && dy < 0) || (dx > 0 && dy > 0)) {
						x++;
					} else {
						x--;
					}
					Dy += 2 * (dxa - dya);
				}
				to_return.Add(new Int2(x,y));
				countit++;
			}
		}
		
		if (exclude_start_andtargetpoint)
		{
			// For adjacent points only the two ends exist and both are removed, leaving an empty
			// list, which is fine for the line-of-sight sum.
			if (to_return.Count>0) {to_return.RemoveAt(to_return.Count-1);} //last entry is targetpoint
			if (to_return.Count>0) {to_return.RemoveAt(0);} //first entry is startpoint, remove startpoint and remove targetpoint, so points inbetween start and target.
			else
			{Debug.LogWarning("being asked to run a bresenham but result had less than 2 entries, so too close: " + startpoint.x + " , " + startpoint.y + "  to  " + targetpoint.x + " , " + targetpoint.y);}
			
		}
		return to_return;
	}
	
	void determine_visibility_override (int posx, int posy)
	{
		bool invisible = true;
		bool visible = false;
		for (int x=xtilecoord_start; x<xtilecoord_end+1; x++)
		{
			for (int y=ytilecoord_start; y<ytilecoord_end+1; y++)
			{
				Int2 thistile = new Int2(x,y);
				// Reveals a hidden tile with lookthrough above 50 on either layer if the neighbour
				// one step toward the player on an axis is visible and has lookthrough under 20 or
				// no tile on both layers.
				if (!visibility_flags["" + x + "," + y]) //false = blocked from sight, e.g. a wall in front. candidate for override.
				{
					bool is_candidate = false; //if this is true, there has to be a neighbour to reveal this position.
					TileInfo thisfronttile = Tile.GetTile(thistile, 0);
					TileInfo thisbacktile = Tile.GetTile(thistile, 1);
					if (thisfronttile.tile > -1 && tile_parameters.give_tile_lookthrough(thisfronttile.set, thisfronttile.tile) > 50) {is_candidate = true;}
					if (thisbacktile.tile > -1 && tile_parameters.give_tile_lookthrough(thisbacktile.set, thisbacktile.tile) > 50) {is_candidate = true;}
					
					if (is_candidate) //the maskscore is based on sight-csheck vs. e.g. ascii-control and anything being in the tile-path with certain blockscore
					{
						visible = false;
						int tempx = x;
						int tempy = y;
						if (x > posx)
						{
							bool checknorthB = false;
							bool checknorthF = false;
							tempx--; //try north, so towards player (eg. closer to him in x)
							if (visibility_flags["" + tempx + "," + tempy]) //if it is visible by being seen from the player, it should be okay to flag visible, once considered adjacent sightblockers are okay too. only border-visibility will be overriden for uncovered tiles..
							{
								TileInfo thechecktileF;
								TileInfo thechecktileB = Tile.GetTile(new Int2(tempx, tempy), 0);
								thechecktileF = Tile.GetTile(new Int2(tempx, tempy), 1);
								
								if (thechecktileF.tile > -1) 
								{if (tile_parameters.give_tile_lookthrough(thechecktileF.set, thechecktileF.tile) < 20) {checknorthB = true;}}
								else {checknorthB = true;}
								
								if (thechecktileB.tile > -1) 
								{if (tile_parameters.give_tile_lookthrough(thechecktileB.set, thechecktileB.tile) < 20) {checknorthF = true;}}
								else {checknorthF = true;}
								
								// invisible is true here, so this reads as both neighbour layers
								// being clear.
								if (checknorthB == invisible && checknorthF == invisible) 
								{
									visible = true;
									//tile is not visib  le by being direcetly in front of player, so tile is indeed visible, due to its SIGHT-factor allows the existing maskscore to have considered its blockrange wrongly, where it thought it should mask behind.
								}
							}
						}
						else if (x < posx)
						{
							bool checknorthB = false;
							bool checknorthF = false;
							tempx++; //try south, so away from player (e.g. further away from him in x)
							if (visibility_flags["" + tempx + "," + tempy]) //if it is visible by being seen from the player, it should be okay to flag visible, once considered adjacent sightblockers are okay too. only border-visibility will be overriden for uncovered tiles..
							{
								TileInfo thechecktileF;
								TileInfo thechecktileB = Tile.GetTile(new Int2(tempx, tempy), 0);
								thechecktileF = Tile.GetTile(new Int2(tempx, tempy), 1);
								
								if (thechecktileF.tile > -1) 
								{if (tile_parameters.give_tile_lookthrough(thechecktileF.set, thechecktileF.tile) < 20) {checknorthB = true;}}
								else {checknorthB = true;}
								
								if (thechecktileB.tile > -1) 
								{if (tile_parameters.give_tile_lookthrough(thechecktileB.set, thechecktileB.tile) < 20) {checknorthF = true;}}
								else {checknorthF = true;}
								
								if (checknorthB == invisible && checknorthF == invisible) 
								{
									visible = true;
									//tile is not visib  le by being direcetly in front of player, so tile is indeed visible, due to its SIGHT-factor allows the existing maskscore to have considered its blockrange wrongly, where it thought it should mask behind.
								}
							}
						}
							
						// The x check is reset before the y check so each tests a single axis
						// neighbour; either one succeeding reveals the tile.
						tempx = x;
						if (y > posy)
						{
							bool checknorthB = false;
							bool checknorthF = false;
							tempy--; //try west, so towards player (eg. closer to him in y)
							if (visibility_flags["" + tempx + "," + tempy]) //if it is visible by being seen from the player, it should be okay to flag visible, once considered adjacent sightblockers are okay too. only border-visibility will be overriden for uncovered tiles..
							{
								TileInfo thechecktileF;
								TileInfo thechecktileB = Tile.GetTile(new Int2(tempx, tempy), 0);
								thechecktileF = Tile.GetTile(new Int2(tempx, tempy), 1);
								
								if (thechecktileF.tile > -1) 
								{if (tile_parameters.give_tile_lookthrough(thechecktileF.set, thechecktileF.tile) < 20) {checknorthB = true;}}
								else {checknorthB = true;}
								
								if (thechecktileB.tile > -1) 
								{if (tile_parameters.give_tile_lookthrough(thechecktileB.set, thechecktileB.tile) < 20) {checknorthF = true;}}
								else {checknorthF = true;}
								
								if (checknorthB == invisible && checknorthF == invisible) 
								{
									visible = true;
									//tile is not visib  le by being direcetly in front of player, so tile is indeed visible, due to its SIGHT-factor allows the existing maskscore to have considered its blockrange wrongly, where it thought it should mask behind.
								}
							}
						}
						else if (y < posy)
						{
							bool checknorthB = false;
							bool checknorthF = false;
							tempy++; //try east, so away from player (e.g. further away from him in y)
							if (visibility_flags["" + tempx + "," + tempy]) //if it is visible by being seen from the player, it should be okay to flag visible, once considered adjacent sightblockers are okay too. only border-visibility will be overriden for uncovered tiles..
							{
								TileInfo thechecktileF;
								TileInfo thechecktileB = Tile.GetTile(new Int2(tempx, tempy), 0);
								thechecktileF = Tile.GetTile(new Int2(tempx, tempy), 1);
								
								if (thechecktileF.tile > -1) 
								{if (tile_parameters.give_tile_lookthrough(thechecktileF.set, thechecktileF.tile) < 20) {checknorthB = true;}}
								else {checknorthB = true;}
								
								if (thechecktileB.tile > -1) 
								{if (tile_parameters.give_tile_lookthrough(thechecktileB.set, thechecktileB.tile) < 20) {checknorthF = true;}}
								else {checknorthF = true;}
								
								if (checknorthB == invisible && checknorthF == invisible) 
								{
									visible = true;
									//tile is not visib  le by being direcetly in front of player, so tile is indeed visible, due to its SIGHT-factor allows the existing maskscore to have considered its blockrange wrongly, where it thought it should mask behind.
								}
							}
						}
						if (visible)
						{
							Tile.DeleteTile(new Int2(x,y), 13);
							visibility_flags["" + x + "," + y] = true;
						}
			
					}
				}
			}
		}
	}

	void calc_visibility_at_range_from_position (int vr, int posx, int posy) //helper function, use the one above where posx = player posx, posy the player posy
	{
		int tilescore = 0;
		int tileblocktotal = 0;
		bool blocked = false;
		int mdx = 0;
		int mdy = 0;
		for (int x=xtilecoord_start; x<xtilecoord_end+1; x++)
		{
			for (int y=ytilecoord_start; y<ytilecoord_end+1; y++)
			{
				Int2 posthistile = new Int2 (x, y);
				mdx = x - posx;
				mdy = y - posy;
				// Only the ring at Chebyshev distance vr is processed per call; rings go outward,
				// so every tile on a line of sight to this ring already has its score set by an
				// earlier ring.
				if (Mathf.Max(Mathf.Abs(mdx), Mathf.Abs(mdy)) == vr)
				{
					tilescore = 0;
					// Ring 1 touches the player, so there are no tiles between and it is always
					// visible.
					if (vr > 1)
					{
					List<Int2> allpoints = bresenham_list_of_relevant_lineofsight_by_coord[""+mdx + "," + mdy];
					for (int thevismapindex = allpoints.Count-1; thevismapindex>-1; thevismapindex--)	
					{
						Int2 thepoint = allpoints[thevismapindex];
						Int2 checkpoint = new Int2(thepoint.x + posx, allpoints[thevismapindex].y + posy); //calculates from angle vector through o coords to player, not from player, so player position influences points, not sight angle vector.
						
						string key = "" + checkpoint.x + "," + checkpoint.y;

						// Scores along the line are summed; a total of 100 or more hides the tile,
						// so several half-transparent tiles can block sight together.
						if (visibility_scores.ContainsKey(key)) {tilescore = tilescore + visibility_scores[key];}
						else {tilescore = 100; Debug.LogError("lineofsight cannot look up vis_score for coords: " + key);}
					}
					}
					
					if (tilescore > 99) {blocked = true; Tile.SetTile(new Int2(x,y), 13, 13, 1);} 
					else {blocked = false; Tile.DeleteTile(new Int2 (x,y), 13);}
					visibility_flags["" + x + "," + y] = !blocked;
					
					TileInfo howmuchisthere = Tile.GetTile(new Int2(x,y), 0);
					TileInfo howmuchisthereback = Tile.GetTile(new Int2(x,y), 1);
					TileInfo validlightsource = Tile.GetTile(new Int2(x,y), 7);
					tileblocktotal = 0;
					if (howmuchisthere.tile > -1) 
					{
						bool dontuse = false;
						if (validlightsource.tile != -1) 
						{
							int it = Tile.GetTrigger(new Int2(x,y), 7);
							// A light on layer 7 with trigger below 100 drops the front tile's
							// blocking from the score.
							if (it < 100) // if too large, cancel upgrade factor if light here is large.
							{dontuse = true;}
						}
						if (!dontuse) {tileblocktotal = tileblocktotal + tile_parameters.give_tile_lookthrough(howmuchisthere.set, howmuchisthere.tile);}
					} //layer with tiles?
					if (howmuchisthereback.tile > -1) {tileblocktotal = tileblocktotal + tile_parameters.give_tile_lookthrough(howmuchisthereback.set, howmuchisthereback.tile);} 
					// The score is stored after the tile's own visibility is decided, so a tile
					// blocks only tiles behind it, never itself.
					visibility_scores["" + x + "," + y] = 0 + tileblocktotal;
				}
			}
		}
		vr++;
		// Recursion depth equals the larger visibility range; rings beyond the smaller axis still
		// run but only where the window reaches.
		if (vr<Mathf.Max(visibilityrange_x,visibilityrange_y)) {calc_visibility_at_range_from_position(vr, posx, posy);}
	}

	void Start () 
	{
		light_array_initiated = false;
	}
	
	void Update () 
	{
	}
}
