/*
 * Plain data record for a teleport point: its map position, button label, whether it leads out,
 * and target coordinates and map index.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeleportpointClass {
	public bool outgoing;
	public string buttontext;
	public int posx;
	public int posy;
	public int targetx;
	public int targety;
	public int targetmap;
	
	public TeleportpointClass(int pos_x, int pos_y, bool teleport_out, string button_text, int target_x, int target_y, int target_map) {
		posx = pos_x;
		posy = pos_y;
		outgoing = teleport_out;
		buttontext = button_text;
		targetx = target_x;
		targety = target_y;
		targetmap = target_map;
	}
}
