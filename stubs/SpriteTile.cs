// Stand-in for the SpriteTile tile-map plug-in: a real in-memory map of width x height cells on
// numbered layers, loaded from the plain level format of this project (see README). Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SpriteTile
{
	public struct Int2
	{
		public int x, y;
		public Int2(int x, int y) { this.x = x; this.y = y; }
		public static bool operator ==(Int2 a, Int2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Int2 a, Int2 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Int2 i && i == this; }
		public override int GetHashCode() { return x * 7919 + y; }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct TileInfo
	{
		public int set, tile;
		public TileInfo(int set, int tile) { this.set = set; this.tile = tile; }
		public static readonly TileInfo empty = new TileInfo(-1, -1);
	}

	public enum AnimType { normal, Loop, PingPong, Reverse }

	public static class Tile
	{
		class Layer
		{
			public TileInfo[,] tiles;
			public int[,] triggers;
		}

		static Int2 size = new Int2(0, 0);
		static readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
		static Camera cam;

		public static void NewLevel(int width, int height)
		{
			size = new Int2(width, height);
			layers.Clear();
		}

		// Level format, one instruction a line, '#' starts a comment:
		// size W H | fill LAYER SET TILE | rect LAYER X0 Y0 X1 Y1 SET TILE | tile LAYER X Y SET TILE [TRIGGER]
		public static void LoadLevel(TextAsset level)
		{
			int lineno = 0;
			foreach (string raw in level.text.Split('\n'))
			{
				lineno++;
				string line = raw;
				int hash = line.IndexOf('#');
				if (hash >= 0) line = line.Substring(0, hash);
				string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0) continue;
				int[] n = new int[w.Length - 1];
				for (int i = 1; i < w.Length; i++) n[i - 1] = int.Parse(w[i]);
				switch (w[0])
				{
				case "size": NewLevel(n[0], n[1]); break;
				case "fill": fill(n[0], 0, 0, size.x - 1, size.y - 1, n[1], n[2]); break;
				case "rect": fill(n[0], n[1], n[2], n[3], n[4], n[5], n[6]); break;
				case "tile":
					SetTile(new Int2(n[1], n[2]), n[0], n[3], n[4]);
					if (n.Length > 5) SetTrigger(new Int2(n[1], n[2]), n[0], n[5]);
					break;
				default: throw new FormatException(level.name + ":" + lineno + ": unknown instruction " + w[0]);
				}
			}
		}

		static void fill(int layer, int x0, int y0, int x1, int y1, int set, int tile)
		{
			for (int x = Math.Max(0, x0); x <= Math.Min(size.x - 1, x1); x++)
				for (int y = Math.Max(0, y0); y <= Math.Min(size.y - 1, y1); y++)
					SetTile(new Int2(x, y), layer, set, tile);
		}

		static Layer get_layer(int layer)
		{
			if (!layers.TryGetValue(layer, out Layer l))
			{
				l = new Layer { tiles = new TileInfo[size.x, size.y], triggers = new int[size.x, size.y] };
				for (int x = 0; x < size.x; x++)
					for (int y = 0; y < size.y; y++) l.tiles[x, y] = TileInfo.empty;
				layers[layer] = l;
			}
			return l;
		}

		static bool inside(Int2 p) { return p.x >= 0 && p.y >= 0 && p.x < size.x && p.y < size.y; }

		public static Int2 GetMapSize() { return size; }

		public static TileInfo GetTile(Int2 p, int layer)
		{
			if (!inside(p) || !layers.ContainsKey(layer)) return TileInfo.empty;
			return layers[layer].tiles[p.x, p.y];
		}

		public static void SetTile(Int2 p, int layer, int set, int tile) { SetTile(p, layer, new TileInfo(set, tile)); }

		public static void SetTile(Int2 p, int layer, TileInfo t)
		{
			if (!inside(p)) return;  // a cell outside the map holds nothing
			get_layer(layer).tiles[p.x, p.y] = t;
		}

		public static void DeleteTile(Int2 p, int layer)
		{
			if (inside(p) && layers.ContainsKey(layer)) layers[layer].tiles[p.x, p.y] = TileInfo.empty;
		}

		public static void SetTrigger(Int2 p, int layer, int trigger)
		{
			if (!inside(p)) return;
			get_layer(layer).triggers[p.x, p.y] = trigger;
		}

		public static int GetTrigger(Int2 p, int layer)
		{
			if (!inside(p) || !layers.ContainsKey(layer)) return 0;
			return layers[layer].triggers[p.x, p.y];
		}

		// Nothing is drawn, so layer visibility and tile animations change nothing.
		public static void SetLayerActive(int layer, bool on) { }
		public static void AnimateTile(TileInfo t, int frames, float fps, AnimType type) { }

		public static void SetCamera() { cam = Camera.main; }

		// Tiles are 0.972 world units apart (the game's camera code assumes it); a tile's world
		// position is its centre.
		public const float tile_distance = 0.972f;

		public static Vector3 MapToWorldPosition(Int2 p) { return new Vector3(p.x * tile_distance, p.y * tile_distance, 0f); }

		public static bool ScreenToMapPosition(Vector2 screen, out Int2 p)
		{
			Camera c = cam ?? Camera.main;
			Vector3 w = c.ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f));
			p = new Int2((int)Math.Round(w.x / tile_distance), (int)Math.Round(w.y / tile_distance));
			return inside(p);
		}
	}
}
