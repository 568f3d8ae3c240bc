/*
 * Switches between help pages held as GameObjects, keeping only the requested one active.
 * initiate_my_stuff sets button sprites from DM's ImageReferencer. The topic methods jump to fixed
 * page numbers, next and prev step from helppageshowing, and show_help sizes the panel once,
 * updates the header and hides Next or Prev at the ends.
 */
using UnityEngine;
using UnityEngine.UI;
using SpriteTile;
using System.Collections.Generic;

public class HelpHandler : ManagersThatResizeStuff {
	
	public GameObject DM;
	
	public GameObject HelpPanel;
	public GameObject Headertext;
	public GameObject NextBtn;
	public GameObject PrevBtn;
	[HideInInspector] private ImageReferencer pic_ref;	
	public List<GameObject> to_be_sized_medium_buttons;
	public List<GameObject> to_be_sized_big_buttons;
	
	private bool helppanelsized;
	private int helppageshowing;
	/// <summary>
	/// Order is set in the inspector; the topic methods' fixed numbers are one-based positions in
	/// this list.
	/// </summary>
	public List<GameObject> HelpPages = new List<GameObject>();



	void Start () {
	helppageshowing = 1;
	helppanelsized = false;
	}

	private void choose_button_sizes ()
	{
	for (int j=0; j<to_be_sized_medium_buttons.Count; j++) {
		to_be_sized_medium_buttons[j].GetComponent<Image> ().sprite = pic_ref.sized_medium_button();
	}
	for (int j=0; j<to_be_sized_big_buttons.Count; j++) {
		to_be_sized_big_buttons[j].GetComponent<Image> ().sprite = pic_ref.sized_big_button();
	}
	}

	public void initiate_my_stuff ()
	{	
	pic_ref = DM.GetComponent<ImageReferencer>();
	choose_button_sizes();
	}
		
	public void show_topiclist ()
	{ 
	show_help(1);
	}
	
	public void show_exploring_helppage ()
	{ 
	show_help(2);
	}
	
	public void show_inventory_helppage ()
	{ 
	show_help(24);	
	}
	
	public void show_NPCs_helppage ()
	{ 
	show_help(38);	
	}
		
	public void show_combat_helppage ()
	{ 
	show_help(43);	
	}
	
	public void show_classes_helppage ()
	{ 
	show_help(70);	
	}
	
	public void show_other_helppage ()
	{ 
	show_help(75);	
	}
	
	public void next_helppage ()
	{
	show_help(helppageshowing+1);
	}
	
	public void prev_helppage ()
	{
	show_help(helppageshowing-1);
	}
	
	public void show_help (int counter)
	{
	
	check_helppanel_size();
	
	// A page number past the end falls back to page 1. With 50 pages, show_help(70) shows the
	// topic list.
	if ( counter < 0 | HelpPages.Count <= counter-1 ) { counter = 1; }
	helppageshowing= 0+ counter;

	// Every other page is deactivated so only the chosen one stays visible.
	for (int i = 0; i < HelpPages.Count; i++) {
	
	if (helppageshowing-1 == i)  { HelpPages[i].SetActive(true); }
	else  { HelpPages[i].SetActive(false); }
		
	}

	Headertext.GetComponent<Text>().text = "HELP PAGE " + helppageshowing + " OF " + HelpPages.Count;
	
	// Next shows only while a later page exists, so next_helppage never steps past the end.
	if (HelpPages.Count > helppageshowing) { NextBtn.SetActive(true); }
	else { NextBtn.SetActive(false); }
		
	if (helppageshowing >1) { PrevBtn.SetActive(true);}
	else { PrevBtn.SetActive(false); }

	}

	private void check_helppanel_size ()
	{
		if (!helppanelsized) {
		helppanelsized = true;
		makeRectfit32(HelpPanel,2);}

	}
	

	
	void Update () {

	}
		

}
