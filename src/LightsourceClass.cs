/*
 * Stores a light source's map position and its intensity.
 */
using UnityEngine;

public class LightsourceClass {
	
	public int posx;
	public int posy;
	public int intensity;
	
	public LightsourceClass(int theposx, int theposy, int theintensity){
		posx = theposx;
		posy = theposy;
		intensity = theintensity;
	}
}
