/*
 * Empty map container sized width by height: nine tile layers stored as grids filled with -1, plus
 * empty lists for light sources, teleport points, monster spawners and tile dangers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class created_rdm_mapClass {
	public int mapwidth;
	public int mapheight;
	/// <summary>
	/// Not set by the constructor, so the start position stays 0,0 until assigned.
	/// </summary>
	public int start_x;
	public int start_y;
	public Dictionary<string, List<List<int>>> tiledata;
	public List<LightsourceClass> lightsources;
	public List<TeleportpointClass> teleportpoints;
	public List<MonsterSpawnerClass> monsterspawners;
	public List<TiledangerClass> tiledangers;

	public created_rdm_mapClass(int width, int height) {
		mapwidth = width;
		mapheight = height;
		tiledata = new Dictionary<string, List<List<int>>>();
		// Only these nine keys exist; the layer numbers skip 2 and 3.
		tiledata["layer0_tiledata"] = new List<List<int>>();
		tiledata["layer1_tiledata"] = new List<List<int>>();
		tiledata["layer4_tiledata"] = new List<List<int>>();
		tiledata["layer5_tiledata"] = new List<List<int>>();
		tiledata["layer6_tiledata"] = new List<List<int>>();
		tiledata["layer7_tiledata"] = new List<List<int>>();
		tiledata["layer8_tiledata"] = new List<List<int>>();
		tiledata["layer9_tiledata"] = new List<List<int>>();
		tiledata["layer10_tiledata"] = new List<List<int>>();
		foreach(var layerpair in tiledata) {
        	// Outer index is x across width columns, inner index is y across height; every cell of
        	// every layer starts at -1.
        	for(int i=0; i<width; i++) {
				List<int> thisline = new List<int>();
				for(int j=0; j<height; j++) {
					thisline.Add(-1);
				}
				layerpair.Value.Add(thisline);
			}
		}

		lightsources = new List<LightsourceClass>();
		teleportpoints = new List<TeleportpointClass>();
		monsterspawners = new List<MonsterSpawnerClass>();
		tiledangers = new List<TiledangerClass>();
	}
}
