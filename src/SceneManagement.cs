/*
 * Switches the game between its UI screens and runs a staged start-up sequence. Navigation methods
 * turn canvases on and off, usually through clear_all_canvases or the variant that keeps the main
 * menu canvas, and then hand off to the handler component for the new screen. Two string fields
 * record whether options or the inventory were opened from the main menu, the world map or a
 * fight, so the matching return method knows where to go back. Start parks the sequence at step
 * -1; the first Update sizes the load screen and arms step 1, and later Updates run one numbered
 * step each time the timer passes. Those steps initialise the data components on DM and the screen
 * handlers on this object in a fixed order, briefly stage inventory and fight objects under a
 * hidden parent, and then load saved settings. After the last step the main menu is shown, and the
 * init screen is hidden a quarter second later.
 */
using SpriteTile;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

public class SceneManagement : MonoBehaviour {
	/// <summary>
	/// When set, start-up step 16 runs DataValidator once after saved data is loaded, then clears
	/// this flag so it does not run again.
	/// </summary>
	public bool data_validation_needed = false;
	public GameObject TheCamera;
	/// <summary>
	/// Holds the data components (referencers, creators, Gamedata, SaveLoadScript and others) that
	/// this class reaches through GetComponent.
	/// </summary>
	public GameObject DM;
	/// <summary>
	/// Fetched from this object on the first Update, so the music wrappers and every other
	/// Music_mgr call rely on that frame having run.
	/// </summary>
	[HideInInspector] private MusicMgr Music_mgr;
	
	/// <summary>
	/// Taken from Gamedata.party_data in start-up step 2; the navigation methods read currentmap,
	/// posx and posy from it to re-enter the map.
	/// </summary>
	[HideInInspector] public Partyclass party;

	
	/// <summary>
	/// Temporary parent for the inventory panel and the fight overlays while start-up steps 3 to 6
	/// stage them.
	/// </summary>
	public GameObject HiddenFosterParent;
	public GameObject PreLoadFontsTextField;
	
	/// <summary>
	/// Carries the argument of start_worldscene over to
	/// complete_post_save_startworldscene_routines, which passes it on to enter_world.
	/// </summary>
	private bool on_world_entry_force_empty_monstergroup;

	/// <summary>
	/// Parent of the first fight text object, recorded in step 5; step 6 moves every fight text
	/// object and every projectile object back under this one parent.
	/// </summary>
	private GameObject remember_previous_parent_arenaitems;
	/// <summary>
	/// One original parent per overlay text, index-aligned with overlaytexts 0 to 5, so that step 6
	/// can return each overlay to its own parent.
	/// </summary>
	private List<GameObject> remember_previous_parent_playertexts;
	/// <summary>
	/// The inventory panel's parent and the colours of its first 16 children are saved in step 3
	/// and restored in step 4.
	/// </summary>
	private GameObject remember_previous_parent_invitems;
	private List<Color> remember_previous_colors_invitems;
	private GameObject remember_previous_parent_shopitems;
	private GameObject remember_previous_parent_lootitems;

	public GameObject WoodenbackgroundCanvas;
	public GameObject MainmenuCanvas;
	public GameObject PopupCanvas;
	public GameObject MainmenuPanel;
	public GameObject OptionsCanvas;
	public GameObject CreditsCanvas;
	public GameObject HelpCanvas;
	public GameObject InventoryCanvas;
	public GameObject NPCCanvas;
	public GameObject FightCanvas;
	public GameObject MapCanvas;
	public GameObject CharGenCanvas;
	public GameObject CinematicCanvas;

	public GameObject Loadscreenimage;
	public GameObject LoadingText;
	public GameObject InitText;
	public GameObject WorldMgr;
	public GameObject InitLoadScreen;


	/// <summary>
	/// Stays false until the first Update, which does the one-off screen setup and then sets it.
	/// </summary>
	private bool initiated;
	
	/// <summary>
	/// Each *_initiated flag guards one initiate_my_stuff call, so the stepper never runs a
	/// subsystem's setup twice. The inventory and fight screen flags span several steps and stay
	/// false until their staged objects have been put back.
	/// </summary>
	private bool mainmenu_initiated;
	private bool popups_initiated;
	private bool options_initiated;
	private bool credits_initiated;
	private bool help_initiated;
	private bool party_initiated;
	private bool tiledata_initiated;
	private bool worldinput_initiated;
	private bool lineofsight_initiated;
	private bool inv_screenhandler_initiated;
	private bool chargen_screenhandler_initiated;
	private bool cinematic_screenhandler_initiated;
	private bool fight_screenhandler_initiated;
	
	
	private bool name_referencer_initiated;
	private bool item_referencer_initiated;
	private bool images_referencer_initiated;
	private bool NPC_referencer_initiated;
	private bool NPC_screenhandler_initiated;
	private bool item_creator_initiated;
	private bool skill_referencer_initiated;
	private bool spell_referencer_initiated;
	private bool quest_referencer_initiated;
	private bool dgn_room_referencer_initiated;
	private bool mon_referencer_initiated;
	private bool weaponactions_referencer_initiated;
	private bool mapdata_initiated;
	private bool music_mgr_initiated;
	private bool RdmDgn_initiated;
	private bool dgntype_referencer_initiated;
	private bool wiki_initiated;
	
	
	/// <summary>
	/// Time.time after which the next start-up step may run. It is set one second ahead on the
	/// first Update, then Initstepdelay ahead for most steps and 0.02 seconds ahead for steps 7 to
	/// 15.
	/// </summary>
	private float steppingtimecounter;
	/// <summary>
	/// Pause in seconds between the heavier start-up steps, set in the inspector.
	/// </summary>
	public float Initstepdelay;
	/// <summary>
	/// Current start-up step: -1 means idle and 1 to 16 select a case in Update. Any higher value
	/// falls to the default case, which finishes start-up and resets this to -1.
	/// </summary>
	private int nextstep;
	
	/// <summary>
	/// Set by the final start-up step. While it is true, Update only waits for inittexthideswhen,
	/// then hides the init screen and shows the main menu canvas.
	/// </summary>
	private bool inittextneedstobehidden;
	private float inittexthideswhen;

	/// <summary>
	/// Holds "mainmenu" or "worldmap"; return_from_options compares against these exact strings and
	/// does nothing for any other value.
	/// </summary>
	private string where_did_optionsmenu_get_called_from;
	/// <summary>
	/// Holds "worldmap" or "fight" and stays unset until an inventory or shop entry method runs;
	/// return_from_inventory reads it to choose the screen to go back to.
	/// </summary>
	private string where_did_inventory_get_called_from;
	
	
// new routine
// start
// ----------------------------------------------------------------
	
	

	void Start()
	{
		// bool flags, needed to be initialized before use
		mainmenu_initiated = false;
		popups_initiated = false;
		options_initiated = false;
		credits_initiated = false;
		help_initiated = false;
		party_initiated = false;
		tiledata_initiated = false;
		inittextneedstobehidden = false;
		
		worldinput_initiated = false;
		lineofsight_initiated = false;
		inv_screenhandler_initiated = false;
		chargen_screenhandler_initiated = false;
		fight_screenhandler_initiated = false;
		
		// bool flags, needed to be initialized before use
		name_referencer_initiated = false;
		item_referencer_initiated = false;
		images_referencer_initiated = false;
		NPC_referencer_initiated = false;
		NPC_screenhandler_initiated = false;
		item_creator_initiated = false;
		skill_referencer_initiated = false;
		spell_referencer_initiated = false;
		quest_referencer_initiated = false;
		dgn_room_referencer_initiated = false;
		mon_referencer_initiated = false;
		weaponactions_referencer_initiated = false;
		mapdata_initiated = false;
		music_mgr_initiated = false;
		RdmDgn_initiated = false;
		dgntype_referencer_initiated = false;
		wiki_initiated = false;
		
		nextstep = -1; // this stops the initiation process from running in the Update phase
		steppingtimecounter = Time.time; // set the stepping counter to avoid calling way too many init routines all at once at first
    }

    /// <summary>
    /// Opens a fixed web page in the system browser through Application.OpenURL; the two methods
    /// below work the same way with other pages.
    /// </summary>
    public void open_blog_in_browser()
    {
		Application.OpenURL("http://game-blog.example");
	}
	
	
    public void open_facebook_in_browser()
    {
		Application.OpenURL("http://www.facebook.com/examplegamepage/");
	}
	
    public void open_kickstarter_in_browser()
    {
		Application.OpenURL("https://www.kickstarter.com/projects/CREATOR_ID/example-game-expansion");
	}
	
    /// <summary>
    /// Only the iOS player opens the review page here; on every other platform the call returns
    /// without opening anything.
    /// </summary>
    public void open_appratings_in_browser()
    {
		if (Application.platform == RuntimePlatform.Android)
		{

		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_APP_ID&pageNumber=0&sortOrdering=2&type=Purple+Software&mt=8");
		}
	}
	
	
    /// <summary>
    /// Forwards to MusicMgr. Going by the calls in this class, index 0 is main menu music, 2 is
    /// used for the inventory and character creation, and 3 for NPC dialogue; adj_factor is passed
    /// through unchanged.
    /// </summary>
    public void play_function_music(int index, float adj_factor)
	{
		Music_mgr.play_function_music(index, adj_factor);
    }
    
    public void play_ambience_music(int index)
	{
		Music_mgr.play_ambience_music(index);
    }
    
    /// <summary>
    /// Plays the prologue; every other canvas is hidden first so that only the cinematic canvas is
    /// showing.
    /// </summary>
    public void YES_cinematics_clicked()
    {
		clear_all_canvases();
		GetComponent<CinematicsManager>().show_prologue();
		CinematicCanvas.SetActive(true);
	}
	
    /// <summary>
    /// Skipping the prologue saves the party first and then enters the world with the monster group
    /// forced empty.
    /// </summary>
    public void NO_cinematics_clicked()
    {
		start_worldscene(true, true);
	}
	
    /// <summary>
    /// Shows the cinematics yes/no prompt on the main menu canvas; the answer comes back through
    /// the two click handlers above.
    /// </summary>
    public void ask_for_cinematic_choice()
    {
		clear_all_canvases();
		GetComponent<MainMenuHandler>().ask_for_cinematics_choice();
		MainmenuCanvas.SetActive(true);
	}
	
	/// <summary>
	/// Entry point into the world map. The flag is stored in a field so the follow-up method can
	/// read it. With save_party, the quick save runs first and is marked as not coming from the
	/// options menu; both branches then finish through the same method.
	/// </summary>
	public void start_worldscene(bool force_empty_monstergroup , bool save_party)
	
	{
		on_world_entry_force_empty_monstergroup = force_empty_monstergroup;
		CinematicCanvas.SetActive(false);
		if (save_party)
		{
			DM.GetComponent<SaveLoadScript>().regular_save_from_options_menu = false;
			DM.GetComponent<SaveLoadScript>().save_all_partydata_quick(false);
			complete_post_save_startworldscene_routines();
		}
		else
		{
			complete_post_save_startworldscene_routines();
		}
	}
	
	/// <summary>
	/// Clears the random-map used list and sets party.delay_next_mapmood before showing only the
	/// map canvas and loading the party's stored map and position.
	/// </summary>
	public void complete_post_save_startworldscene_routines()
	{
		Debug.Log("continuing after auto saving");
		DM.GetComponent<SaveLoadScript>().clear_rdm_map_used_list();
		party.delay_next_mapmood = true;
		clear_all_canvases();
		MapCanvas.SetActive(true);
		enter_world(on_world_entry_force_empty_monstergroup);
	}
	
	/// <summary>
	/// Leaves the world map: every canvas is hidden, MainMenuHandler resets its state, and then
	/// show_mainmenu brings back the menu canvas, the panel and the menu music.
	/// </summary>
	public void return_from_worldview()
	{
		clear_all_canvases();
		GetComponent<MainMenuHandler>().return_to_mainmenu();
		show_mainmenu();
	}
	
	/// <summary>
	/// Reloads the tile map at party.currentmap, posx and posy, passing false as the last argument
	/// of enter_tilemap_as_load.
	/// </summary>
	private void enter_world(bool force_empty_monstergroup)
	{
		WorldMgr.GetComponent<WorldInput> ().enter_tilemap_as_load (party.currentmap, party.posx, party.posy, force_empty_monstergroup, false);
	}
	
	/// <summary>
	/// Turns off every screen canvas, the main menu canvas included. PopupCanvas,
	/// WoodenbackgroundCanvas and MainmenuPanel are left as they are.
	/// </summary>
	public void clear_all_canvases()
	{
		OptionsCanvas.SetActive (false);
		CreditsCanvas.SetActive (false);
		HelpCanvas.SetActive (false);
		InventoryCanvas.SetActive (false);
		NPCCanvas.SetActive (false);
		MainmenuCanvas.SetActive (false);
		FightCanvas.SetActive (false);
		MapCanvas.SetActive (false);
		CharGenCanvas.SetActive (false);
		CinematicCanvas.SetActive (false);
	}
	
	/// <summary>
	/// Saves the overarching settings and lets WorldInput re-read the options before returning.
	/// From the main menu the whole menu is rebuilt. From the world map only the options canvas is
	/// hidden, because the map canvas stayed on beneath it, and the player pictures are refreshed.
	/// </summary>
	public void return_from_options()
	{
		DM.GetComponent<SaveLoadScript>().save_overarching_data();
		WorldMgr.GetComponent<WorldInput>().read_options();
		
		if (where_did_optionsmenu_get_called_from.Equals("mainmenu"))
		{
			show_mainmenu();
		}
		else if (where_did_optionsmenu_get_called_from.Equals("worldmap"))
		{
			OptionsCanvas.SetActive (false);
			WorldMgr.GetComponent<WorldInput>().refresh_playerpics();
		}
	}
	
	/// <summary>
	/// Opens a shop from an NPC conversation. The inventory canvas is shown with the return target
	/// set to the world map and fight mode off. prepare_for_shopentry runs before initiate_shopview
	/// so that the view is built for this NPC.
	/// </summary>
	public void go_to_SHOP_from_Dialogue(int NPCid)
	{
		// hide all canvases
		clear_all_canvases();
		
		// show inventory canvas, open at middle - down
			// show relevant shop items
		InventoryCanvas.SetActive(true);
		where_did_inventory_get_called_from = "worldmap";
		GetComponent<InventoryScreenHandler>().am_I_in_fight = false;
		GetComponent<InventoryScreenHandler>().prepare_for_shopentry(NPCid);
		GetComponent<InventoryScreenHandler>().initiate_shopview();
		
		
	}
	
	/// <summary>
	/// Starts track 3 and opens the NPC canvas showing that NPC's welcome.
	/// </summary>
	public void go_to_NPCdialogue(int NPCid)
	{
		// hide all canvases
		clear_all_canvases();
		
		play_function_music(3, 1.0f);
		
		NPCCanvas.SetActive(true);
		GetComponent<NPCScreenHandler>().initiate_dialoguescreen_and_show_welcome(NPCid);
    }
	
    /// <summary>
    /// Re-enters the tile map at the party's position with false and true as the last two
    /// arguments, the same as the other non-teleport returns to the map.
    /// </summary>
    public void return_from_NPCdialogue()
    {
		clear_all_canvases();
		MapCanvas.SetActive(true);
		WorldMgr.GetComponent<WorldInput>().enter_tilemap_as_load(party.currentmap, party.posx, party.posy, false, true);
	}
	
	
    /// <summary>
    /// Same pattern as the prologue: every canvas is hidden, the epilogue starts, and the cinematic
    /// canvas is shown.
    /// </summary>
    public void go_to_epilogue()
    {
		// hide all canvases
		clear_all_canvases();
		

		GetComponent<CinematicsManager>().show_epilogue();
		CinematicCanvas.SetActive(true);
	}
	
	
	
    /// <summary>
    /// Shared by the two public inventory entry methods. Track 2 only starts when without_lootintro
    /// is true, so entries that show a loot intro keep the current music. The return target is
    /// derived from am_I_in_fight, and the handler then opens the given player's stats view.
    /// </summary>
    private void go_to_inventory(int pl, bool shophere, bool loothere, bool without_lootintro, bool am_I_in_fight)
    {
		// hide all canvases
		clear_all_canvases();
		

		// show inventory canvas, open at middle - center
		if (without_lootintro)
		{
			play_function_music(2, 1.1f);
		}
		InventoryCanvas.SetActive(true);
		if (am_I_in_fight)
		{
			where_did_inventory_get_called_from = "fight";
		}
		else
		{
			where_did_inventory_get_called_from = "worldmap";
		}
		GetComponent<InventoryScreenHandler>().change_player_and_initiate_stats_view(pl, shophere, loothere, without_lootintro, am_I_in_fight);
    }
	
	
    /// <summary>
    /// Swaps only the map and fight canvases and leaves the others as they are, then hands the
    /// monster types, spawner IDs and regeneration flag to FightSceneManagement.
    /// </summary>
    public void go_to_fightscene(List<int> mtypes, List<int> spawnerIDs, bool sp_regenerates)
    {
		MapCanvas.SetActive(false);
		FightCanvas.SetActive(true);
		
		
		GetComponent<FightSceneManagement>().setup_fight(mtypes, spawnerIDs, sp_regenerates);
    }

    /// <summary>
    /// Returns to the map after a fight that gives no loot.
    /// </summary>
    public void noloot_exitfromfight()
    {
		// back to the worldview
		FightCanvas.SetActive(false);
		MapCanvas.SetActive(true);
		
		// If any of quests 10, 11 or 12 is fulfilled while the party is on map 2, the teleport
		// sound plays, the monster groups are cleared and the map is re-entered with the group
		// forced empty. Otherwise the usual re-entry runs.
		if ((party.what_is_queststatus(10).Equals("fulfilled") || party.what_is_queststatus(11).Equals("fulfilled") || party.what_is_queststatus(12).Equals("fulfilled")) && party.currentmap == 2)
		{
			Music_mgr.play_spell_sound ("teleport");
			WorldMgr.GetComponent<WorldInput>().clearmonstergroups();
			WorldMgr.GetComponent<WorldInput>().enter_tilemap_as_load(party.currentmap, party.posx, party.posy, true, false);
		}
		else
		{
			WorldMgr.GetComponent<WorldInput>().enter_tilemap_as_load(party.currentmap, party.posx, party.posy, false, true);
		}
    }

    public void go_to_inventory_from_worldview(int pl, bool shophere, bool loothere, bool without_lootintro)
    {
		where_did_inventory_get_called_from = "worldmap";
		go_to_inventory(pl, shophere, loothere, without_lootintro, false);
    }
    
    /// <summary>
    /// From a fight the loot intro is always skipped and fight mode is passed on; both this wrapper
    /// and go_to_inventory store the return target.
    /// </summary>
    public void go_to_inventory_from_fightview(int pl, bool shophere, bool loothere)
    {
		where_did_inventory_get_called_from = "fight";
		go_to_inventory(pl, shophere, loothere, true, true);
    }
	
    /// <summary>
    /// Relies on where_did_inventory_get_called_from having been set by an inventory or shop entry.
    /// "worldmap" re-enters the map at the party position; "fight" shows the fight canvas again,
    /// lets FightSceneManagement resume and restarts the fight music. Any other value changes
    /// nothing.
    /// </summary>
    public void return_from_inventory()
    {
		if (where_did_inventory_get_called_from.Equals("worldmap"))
		{
			clear_all_canvases();
			MapCanvas.SetActive(true);
			WorldMgr.GetComponent<WorldInput>().enter_tilemap_as_load(
				party.currentmap,
				party.posx,
				party.posy,
				false,
				true
			);
		}
		else if (where_did_inventory_get_called_from.Equals("fight"))
		{
			clear_all_canvases();
			FightCanvas.SetActive(true);
			GetComponent<FightSceneManagement>().return_from_inventory();
			Music_mgr.play_fight_music();
		}
		
	}

    /// <summary>
    /// Cancelling character creation goes straight back to the main menu, whose hide call turns
    /// CharGenCanvas off.
    /// </summary>
    public void CharGenCancelBtn_clicked()
    {
		show_mainmenu();
    }
	
    /// <summary>
    /// Differs from clear_all_canvases by hiding MainmenuPanel instead of MainmenuCanvas, so the
    /// menu canvas stays up as a backdrop for credits, help, options and character creation.
    /// </summary>
    private void hide_all_canvases_and_mainmenupanel_but_keep_mainmenu()
    {
		OptionsCanvas.SetActive(false);
		CreditsCanvas.SetActive(false);
		HelpCanvas.SetActive(false);
		InventoryCanvas.SetActive(false);
		NPCCanvas.SetActive(false);
		FightCanvas.SetActive(false);
		MapCanvas.SetActive(false);
		MainmenuPanel.SetActive(false);
		CharGenCanvas.SetActive(false);
		CinematicCanvas.SetActive(false);

    }
	
    public void go_to_optionsmenu_from_mainmenu()
    {
		where_did_optionsmenu_get_called_from = "mainmenu";
		hide_all_canvases_and_mainmenupanel_but_keep_mainmenu();
		OptionsCanvas.SetActive(true);
		GetComponent<OptionsHandler>().show_options(0, where_did_optionsmenu_get_called_from);
    }
    /// <summary>
    /// Unlike the main-menu route, nothing is hidden here, so the options canvas opens on top of
    /// the map canvas.
    /// </summary>
    public void go_to_optionsmenu_from_worldmap()
    {
		where_did_optionsmenu_get_called_from = "worldmap";
		OptionsCanvas.SetActive(true);
		GetComponent<OptionsHandler>().show_options(0, where_did_optionsmenu_get_called_from);
    }
	

	
    /// <summary>
    /// The hide call also turns MainmenuPanel off, so the panel has to be re-enabled after it.
    /// </summary>
    public void show_mainmenu()
    {
		MainmenuCanvas.SetActive(true);
		hide_all_canvases_and_mainmenupanel_but_keep_mainmenu();
	
	play_function_music(0, 1.0f);// play mainmenu music
		MainmenuPanel.SetActive(true);
    }
	
	

	
    /// <summary>
    /// Credits and help both play the page-turn sound and open page 1 of their handler on top of
    /// the main menu canvas.
    /// </summary>
    public void show_credits()
    {
		Music_mgr.play_turnpage_sound();
		hide_all_canvases_and_mainmenupanel_but_keep_mainmenu();
		CreditsCanvas.SetActive (true);
		GetComponent<CreditsHandler>().show_credits(1);
    }
    
    
    /// <summary>
    /// Skips character creation; CharCreationHandler builds a default party and continues from
    /// there.
    /// </summary>
    public void start_with_default_party()
    {
   		GetComponent<CharCreationHandler>().create_default_party_and_continue();
    }
	
	
    /// <summary>
    /// Plays the page-turn sound and track 2, then resets the character creator to its first
    /// screen.
    /// </summary>
    public void show_character_creation()
    {
		Music_mgr.play_turnpage_sound();
	
		hide_all_canvases_and_mainmenupanel_but_keep_mainmenu();
		
	play_function_music(2, 1.1f);
		
		CharGenCanvas.SetActive(true);
		GetComponent<CharCreationHandler>().reset_and_show_charcreation_start();
    }
	
	
    public void show_help()
    {
		Music_mgr.play_turnpage_sound();
		hide_all_canvases_and_mainmenupanel_but_keep_mainmenu();
		HelpCanvas.SetActive(true);
		GetComponent<HelpHandler>().show_help(1);
    }
	
	
    /// <summary>
    /// Called when start-up ends: the main menu is shown and the load screen image stays up while
    /// the loading text is hidden.
    /// </summary>
    private void start_mainmenu()
    {
		show_mainmenu();
		Loadscreenimage.SetActive(true);
		LoadingText.SetActive(false);
    }
	
	

	

	

// new routine
// Update
// ----------------------------------------------------------------  
    void Update()
	{
		// First frame: Music_mgr is fetched, and the main menu canvas is turned on with everything
		// else hidden, underneath the load screen image and loading text.
		if (! initiated)
		{
			initiated = true;
			
			Music_mgr = GetComponent<MusicMgr>();
	
			WoodenbackgroundCanvas.SetActive(false);
			MainmenuCanvas.SetActive(true);
			hide_all_canvases_and_mainmenupanel_but_keep_mainmenu();
			Loadscreenimage.SetActive(true);
			LoadingText.SetActive(true);
			
			float screenscale = 1;
			float screenscale_req_width = (float)Screen.width / 2048.0f;
			float screenscale_req_height = (float)Screen.height / 1536.0f;
			// The load screen scale is the larger of width/2048 and height/1536, so the image
			// covers the screen. At 1920 by 1080 the ratios are 0.9375 and 0.703125, which gives a
			// scale of 0.9375.
			float screenscale_factor = Mathf.Max((screenscale_req_width * 1000.0f), (screenscale_req_height * 1000.0f)) / 1000.0f;
			screenscale = screenscale_factor;
			RectTransform Loadscreenimage_recttrans = Loadscreenimage.GetComponent<RectTransform>();		
			Loadscreenimage_recttrans.localScale = new Vector2(screenscale,screenscale);
			
			// set fonsize according to screen size so inits text and other texts are shown common size (relative to screen dimensions)
			InitText.GetComponent<Text>().fontSize = Screen.height / 36; // = resolution_height / 36
			
			// The integer division above gives 30 for a screen 1080 pixels high. The init text
			// starts empty, and each step appends one line to it.
			InitText.GetComponent<Text>().text = string.Empty;
			nextstep = 1; // this begins the initiation process in the Update phase
			// Step 1 becomes due one second after this frame; the -1 set in Start kept the stepper
			// idle until now.
			steppingtimecounter = Time.time + 1.0f;

		}
		else if (inittextneedstobehidden)
		{
			// Fires 0.25 seconds after the final step has shown its READY line.
			if (Time.time > inittexthideswhen)
			{
				inittextneedstobehidden = false;
				InitLoadScreen.SetActive(false);
				MainmenuCanvas.SetActive(true);
			}
		}
		else if (nextstep > -1 && Time.time > steppingtimecounter)
		{
			// The current init text is read here, the step appends its line, and the result is
			// written back after the switch, so the lines build up one under another.
			string tmp = InitText.GetComponent<Text>().text;
			switch (nextstep)
			{
				// fill tooltip dictionary before instanciating any objects since each tooltip chacks the dictionary when in popup menu
				case 1:
					if (!wiki_initiated)
					{
						DM.GetComponent<WikiManager>().initiate_my_stuff();
					}
	
					// From step 1 onward InitLoadScreen replaces the main menu canvas until
					// start-up finishes.
					InitLoadScreen.SetActive(true);
					MainmenuCanvas.SetActive(false);
					tmp = tmp + "\nCREATING POWERFUL ITEMS...";
					
					// Each screen handler below is initiated with its own canvas active, and that
					// canvas is switched off again afterwards. PopupCanvas is the exception and is
					// left on.
					if (!mainmenu_initiated)
					{
						mainmenu_initiated = true;
						MainmenuCanvas.SetActive(true);
							GetComponent<MainMenuHandler>().initiate_my_stuff();
						MainmenuCanvas.SetActive(false);
					}
					
					if (!popups_initiated)
					{
						popups_initiated = true;
						PopupCanvas.SetActive(true);
							GetComponent<PopupManager>().initiate_my_stuff();
					}
					
					if (!credits_initiated)
					{
						credits_initiated = true;
						CreditsCanvas.SetActive(true);
							GetComponent<CreditsHandler>().initiate_my_stuff();
						CreditsCanvas.SetActive(false);
					}
					
					if (!help_initiated)
					{
						help_initiated = true;
							HelpCanvas.SetActive(true);
							GetComponent<HelpHandler>().initiate_my_stuff();
							HelpCanvas.SetActive(false);
					}
					
					nextstep = nextstep + 1;
					
					// The preload field gets a different sentence in each step, so new strings
					// pass through the font before play starts; the next step then waits
					// Initstepdelay.
					PreLoadFontsTextField.GetComponent<Text>().text = "You notice nothing of interest.";
					steppingtimecounter = Time.time + Initstepdelay;
					break;
						// find skills, name referencer, item referencer, item creator, images referencer, gamedata, options 




				// so the fonts that are not already used are loaded and things don't lag so bad later on
				case 2:
					tmp = tmp + "\nSUMMONING MIGHTY MONSTERS...";
					
					// Step 2 builds the data components on DM. party only becomes available after
					// the Gamedata call in this step, so any navigation that reads it needs step 2
					// to have run.
					if (!name_referencer_initiated)
					{
						name_referencer_initiated = true;
						DM.GetComponent<NameReferencer>().initiate_my_stuff();
					}
					
					if (!item_referencer_initiated)
					{
						item_referencer_initiated = true;
						DM.GetComponent<ItemReferencer>().initiate_my_stuff();
					}
					
					if (!images_referencer_initiated)
					{
						images_referencer_initiated = true;
						DM.GetComponent<ImageReferencer>().initiate_my_stuff();
					}
					
					if (!item_creator_initiated)
					{
						item_creator_initiated = true;
						DM.GetComponent<ItemCreator>().initiate_my_stuff();
						// InsigniaCreator shares item_creator_initiated and runs directly after
						// ItemCreator.
						DM.GetComponent<InsigniaCreator>().initiate_my_stuff();
					}
	
					if (!skill_referencer_initiated)
					{
						skill_referencer_initiated = true;
							DM.GetComponent<SkillReferencer>().initiate_my_stuff();
					}
					
					
					if (!spell_referencer_initiated)
					{
						spell_referencer_initiated = true;
							DM.GetComponent<SpellReferencer>().initiate_my_stuff();
					}
					
					if (!party_initiated)
					{
						party_initiated = true;
							DM.GetComponent<Gamedata>().initiate_my_stuff();
							party = DM.GetComponent<Gamedata>().party_data;
					}
	
					if (!options_initiated)
					{
						options_initiated = true;
						OptionsCanvas.SetActive(true);
							GetComponent<OptionsHandler>().initiate_my_stuff();
						OptionsCanvas.SetActive(false);
					}
	
					if(!weaponactions_referencer_initiated)
					{
						weaponactions_referencer_initiated = true;
							DM.GetComponent<WeaponactionsReferencer>().initiate_my_stuff();
					}
					
					nextstep = nextstep + 1;
					
					PreLoadFontsTextField.GetComponent<Text>().text = "You discover a secret passage !";
					steppingtimecounter = Time.time + Initstepdelay;
					break;
						// find NPC referencer, NPC screenhandler, tiledata




				// so the fonts that are not already used are loaded and things don't lag so bad later on
				case 3:
					tmp = tmp + "\nINVITING HELPFUL NPCS...";
					
					if (!NPC_referencer_initiated)
					{
						NPC_referencer_initiated = true;
						DM.GetComponent<NPCReferencer>().initiate_my_stuff();
					}
					
					if (!NPC_screenhandler_initiated)
					{
						NPC_screenhandler_initiated = true;
						NPCCanvas.SetActive(true);
							GetComponent<NPCScreenHandler>().initiate_my_stuff();
						NPCCanvas.SetActive(false);
					}
					
					if (!tiledata_initiated)
					{
						tiledata_initiated = true;
							DM.GetComponent<TileParameters>().initiate_my_stuff();
					}
					
					
					// setup preload opbjects for inventory_canvas to make sure the right fonts gets loaded asap
					if (!inv_screenhandler_initiated)
					{
						// inv_screenhandler_initiated stays false in this step and is only set in
						// step 4, which puts the panel back. The panel moves under
						// HiddenFosterParent at one tenth scale, centred in x and y with its z
						// kept, and its first 16 children have their Image colours saved and set
						// to red. The panel must have at least 16 children.
						InventoryScreenHandler tmp2 = GetComponent<InventoryScreenHandler>();
						
						remember_previous_parent_invitems = tmp2.InventoryBigContentPanel.transform.parent.gameObject;
	
						tmp2.InventoryBigContentPanel.transform.SetParent(HiddenFosterParent.transform);
						tmp2.InventoryBigContentPanel.transform.localScale  = new Vector3 (0.1f, 0.1f, 0.1f);
						tmp2.InventoryBigContentPanel.transform.localPosition = new Vector3(0, 0, tmp2.InventoryBigContentPanel.transform.localPosition.z);
	
						remember_previous_colors_invitems = new List<Color>();
						for (int cx = 0; cx < 16; cx = cx + 1)
						{
							remember_previous_colors_invitems.Add(tmp2.InventoryBigContentPanel.transform.GetChild(cx).gameObject.GetComponent<Image>().color);
							tmp2.InventoryBigContentPanel.transform.GetChild(cx).gameObject.GetComponent<Image>().color = Color.red;
						}
					}
					
					if (!chargen_screenhandler_initiated)
					{
						chargen_screenhandler_initiated = true;
						CharGenCanvas.SetActive(true);
						GetComponent<CharCreationHandler>().initiate_my_stuff();
						CharGenCanvas.SetActive(false);
					}
					if (!cinematic_screenhandler_initiated)
					{
						cinematic_screenhandler_initiated = true;
						CinematicCanvas.SetActive(true);
						GetComponent<CinematicsManager>().initiate_my_stuff();
						CinematicCanvas.SetActive(false);
					}
					
					if (!mapdata_initiated)
					{
						mapdata_initiated = true;
							DM.GetComponent<MapData>().initiate_my_stuff();
					}
					
					if (!music_mgr_initiated)
					{
						music_mgr_initiated = true;
							Music_mgr.initiate_my_stuff();
					}
					
					
					
					nextstep = nextstep + 1;
					
					PreLoadFontsTextField.GetComponent<Text>().text = "You previously found something here.  Now it is gone.";
					steppingtimecounter = Time.time + Initstepdelay;
					break;
						// find inventory screen handler, quest referencer, dgnroom referencer, monster referencer, RdmDgnCreator, spellreferencer, worldmap input handler, line of sight, catalogue starting state point, fight screen handler


				// so the fonts that are not already used are loaded and things don't lag so bad later on
				case 4:
					tmp = tmp + "\nSETTING DARING QUESTS...";
					
					// Step 4 reverses step 3: the colours come back from the saved list, then the
					// original parent, full scale and centred position. Only after that does the
					// handler run initiate_my_stuff with the inventory canvas on.
					if (!inv_screenhandler_initiated)
					{
						inv_screenhandler_initiated = true;
						InventoryScreenHandler tmp2 = GetComponent<InventoryScreenHandler>();
						for (int cx = 0; cx < 16; cx = cx + 1)
						{
							tmp2.InventoryBigContentPanel.transform.GetChild(cx).gameObject.GetComponent<Image>().color = remember_previous_colors_invitems[cx];
						}
		
						tmp2.InventoryBigContentPanel.transform.SetParent(remember_previous_parent_invitems.transform);
						tmp2.InventoryBigContentPanel.transform.localScale  = new Vector3 (1.0f, 1.0f, 1.0f);
						tmp2.InventoryBigContentPanel.transform.localPosition = new Vector3(0, 0, tmp2.InventoryBigContentPanel.transform.localPosition.z);
	
						InventoryCanvas.SetActive(true);
							tmp2.initiate_my_stuff();
						InventoryCanvas.SetActive(false);
					}
					
					if (!quest_referencer_initiated)
					{
						quest_referencer_initiated = true;
						DM.GetComponent<QuestReferencer>().initiate_my_stuff();
					}
					
					if (!dgn_room_referencer_initiated)
					{
						dgn_room_referencer_initiated = true;
						DM.GetComponent<DgnRoomReferencer>().initiate_my_stuff();
					}
					
					if (!mon_referencer_initiated)
					{
						mon_referencer_initiated = true;
						DM.GetComponent<MonsterReferencer>().initiate_my_stuff();
					}
					
					// FightSceneManagement is initiated here with its canvas on, but
					// fight_screenhandler_initiated is left false, so the staging in step 5 and
					// its undoing in step 6 still run.
					if (!fight_screenhandler_initiated)
					{
						FightSceneManagement tmp2 = GetComponent<FightSceneManagement>();
						FightCanvas.SetActive(true);
							tmp2.initiate_my_stuff();
						FightCanvas.SetActive(false);
					}
					
					nextstep = nextstep + 1;
					
					PreLoadFontsTextField.GetComponent<Text>().text = "You open the door with your key!";
					steppingtimecounter = Time.time + Initstepdelay;
					break;
					
				
				
					// find fight and prepare overlays for instanciation.
				case 5:
					tmp = tmp + "\nCALLING HEROIC ADVENTURERS...";
					
					if (!fight_screenhandler_initiated)
					{
						// Every fight text and projectile object, plus overlay texts 0 to 5, is
						// moved under HiddenFosterParent at scale 1 and given a random local
						// position whose coordinates are integers from 0 to 19.
						FightSceneManagement tmp2 = GetComponent<FightSceneManagement>();
						
						remember_previous_parent_arenaitems = tmp2.FightTextObjects[0].transform.parent.gameObject;
						
						// because this takes so damn much time, we prepare all three arena objects for instanciation
						for (int cx = 0; cx < tmp2.FightTextObjects.Count; cx = cx + 1)
						{
							tmp2.FightTextObjects[cx].transform.SetParent(HiddenFosterParent.transform);
							tmp2.FightTextObjects[cx].transform.localScale  = new Vector3 (1.0f, 1.0f, 1.0f);
							tmp2.FightTextObjects[cx].GetComponent<FightTextBehaviour>().force_specific_Unitylocalpos(UnityEngine.Random.Range(0,20),UnityEngine.Random.Range(0,20));
							tmp2.FightTextObjects[cx].transform.GetChild(3).gameObject.GetComponent<Text>().text = "miss";
	
							// Child 3 shows "miss", and children 0 to 2 are given the digits 0 to
							// 8 in turn, so only 8 remains displayed; step 6 blanks children 0 to
							// 3 again.
							for (int cy = 0; cy < 3 ; cy = cy + 1)
							{
								for (int tdig = 0; tdig < 9; tdig = tdig + 1)
								{
									tmp2.FightTextObjects[cx].transform.GetChild(cy).gameObject.GetComponent<Text>().text = string.Empty + tdig;
								}
							}
						}

						for (int cx = 0; cx < tmp2.FightProjectileObjects.Count; cx = cx + 1)
						{
							tmp2.FightProjectileObjects[cx].transform.SetParent(HiddenFosterParent.transform);
							tmp2.FightProjectileObjects[cx].transform.localScale  = new Vector3 (1.0f, 1.0f, 1.0f);
							tmp2.FightProjectileObjects[cx].GetComponent<FightProjectileBehaviour>().force_specific_Unitylocalpos(UnityEngine.Random.Range(0,20),UnityEngine.Random.Range(0,20));
							for (int cy = 0; cy < tmp2.FightProjectileObjects[cx].transform.childCount; cy = cy + 1)
							{
								// Every projectile child is switched on while staged; step 6
								// switches them all off again.
								tmp2.FightProjectileObjects[cx].transform.GetChild(cy).gameObject.SetActive(true);
							}
						}
						
						
						remember_previous_parent_playertexts = new List<GameObject>();
						
						// because this takes so damn much time, we prepare all three inventory items for instanciation
						for (int cx = 0; cx < 6; cx = cx + 1)
						{
							// overlaytexts is indexed from 0 to 5 here, so it must hold at least
							// six entries.
							remember_previous_parent_playertexts.Add(tmp2.overlaytexts[cx].transform.parent.gameObject);
							tmp2.overlaytexts[cx].transform.SetParent(HiddenFosterParent.transform);
							tmp2.overlaytexts[cx].transform.localScale  = new Vector3 (1.0f, 1.0f, 1.0f);
							tmp2.overlaytexts[cx].GetComponent<FightTextBehaviour>().force_specific_Unitylocalpos(UnityEngine.Random.Range(0,20),UnityEngine.Random.Range(0,20));
							tmp2.overlaytexts[cx].transform.GetChild(3).gameObject.GetComponent<Text>().text = "miss";
	
							for (int cy = 0; cy < 3 ; cy = cy + 1)
							{
								for (int tdig = 0; tdig < 9; tdig = tdig + 1)
								{
									tmp2.overlaytexts[cx].transform.GetChild(cy).gameObject.GetComponent<Text>().text = string.Empty + tdig;
								}
							}
						}
					}
	
					PreLoadFontsTextField.GetComponent<Text>().text = "This door requires a key.  Which you don't have yet.";
					
					nextstep = nextstep + 1;
					steppingtimecounter = Time.time + Initstepdelay;
					break;
					
					
	
	
	

					
					
	
					
					
					
				// unarrange fight and inventory initiation texts
				case 6:
					tmp = tmp + "\nLEARNING SKILLS AND SPELLS...";
					
					// Step 6 sets fight_screenhandler_initiated and puts the staged objects back.
					// Fight text and projectile objects return to the parent saved from the first
					// fight text object, overlay texts return to their own saved parents at local
					// position 0,0, and text children 0 to 3 are cleared.
					if (!fight_screenhandler_initiated)
					{
						fight_screenhandler_initiated = true;
						FightSceneManagement tmp2 = GetComponent<FightSceneManagement>();
						for (int cx = 0; cx < tmp2.FightTextObjects.Count; cx = cx + 1)
						{
							tmp2.FightTextObjects[cx].transform.SetParent(remember_previous_parent_arenaitems.transform);
							tmp2.FightTextObjects[cx].transform.localScale  = new Vector3 (1.0f, 1.0f, 1.0f);
	
							for (int cy = 0; cy < 4 ; cy = cy + 1)
							{
								tmp2.FightTextObjects[cx].transform.GetChild(cy).gameObject.GetComponent<Text>().text = string.Empty;
							}
						} // for for each overlay
						
						for (int cx = 0; cx < tmp2.FightProjectileObjects.Count; cx = cx + 1)
						{
							tmp2.FightProjectileObjects[cx].transform.SetParent(remember_previous_parent_arenaitems.transform);
							tmp2.FightProjectileObjects[cx].transform.localScale  = new Vector3 (1.0f, 1.0f, 1.0f);
							for (int cy = 0; cy < tmp2.FightProjectileObjects[cx].transform.childCount; cy = cy + 1)
							{
								tmp2.FightProjectileObjects[cx].transform.GetChild(cy).gameObject.SetActive(false);
							}
						}
						
						for (int cx = 0; cx < 6; cx = cx + 1)
						{
							tmp2.overlaytexts[cx].transform.SetParent(remember_previous_parent_playertexts[cx].transform);
							tmp2.overlaytexts[cx].transform.localScale  = new Vector3 (1.0f, 1.0f, 1.0f);
							tmp2.overlaytexts[cx].GetComponent<FightTextBehaviour>().force_specific_Unitylocalpos(0.0f,0.0f);
							
							for (int cy = 0; cy < 4 ; cy = cy + 1)
							{
								tmp2.overlaytexts[cx].transform.GetChild(cy).gameObject.GetComponent<Text>().text = string.Empty;
							}
						} // for for each overlaytexts/player
					}
					
					// WorldInput is initiated with the map canvas active, which must come after
					// the fight objects have been restored above.
					if (!worldinput_initiated)
					{
						worldinput_initiated = true;
						MapCanvas.SetActive(true);
							WorldMgr.GetComponent<WorldInput>().initiate_my_stuff();
						MapCanvas.SetActive(false);
					}
					
					if (!lineofsight_initiated)
					{
						lineofsight_initiated = true;
							WorldMgr.GetComponent<line_of_sight_script>().initiate_my_stuff();
					}
	
	
					if (!RdmDgn_initiated)
					{
						RdmDgn_initiated = true;
							DM.GetComponent<RdmDgnCreator>().initiate_my_stuff(); // this is here due to creation of default level maps and you can't do that without initiating the arena objects before
					}
					
					if (!dgntype_referencer_initiated)
					{
						dgntype_referencer_initiated = true;
							DM.GetComponent<DgnTypeReferencer>().initiate_my_stuff();
					}
					
					
					
					PreLoadFontsTextField.GetComponent<Text>().text = "\nDoor unlocked!\n";
					
					nextstep = nextstep + 1;
					steppingtimecounter = Time.time + Initstepdelay;
					break;
	
				
				
					
				case 7:
					// Steps 7 to 15 only swap the preload text, each one 0.02 seconds after the
					// last, and they add no line to the init text.
					PreLoadFontsTextField.GetComponent<Text>().text = "You failed to pick the lock. Might want to retry.";
					
					nextstep = nextstep + 1;
					steppingtimecounter = Time.time + 0.02f;
					break;
					
				case 8:
					PreLoadFontsTextField.GetComponent<Text>().text = "You failed to pick the lock. This looks tough.";
					
					nextstep = nextstep + 1;
					steppingtimecounter = Time.time + 0.02f;
					break;
					
				case 9:
					PreLoadFontsTextField.GetComponent<Text>().text = "You failed to pick the lock. This looks very tough.";
					
					nextstep = nextstep + 1;
					steppingtimecounter = Time.time + 0.02f;
					break;
					
				case 10:
					PreLoadFontsTextField.GetComponent<Text>().text = "You failed to pick the lock. May be beyond your skills.";
					
					nextstep = nextstep + 1;
					steppingtimecounter = Time.time + 0.02f;
					break;
					
				case 11:
					PreLoadFontsTextField.GetComponent<Text>().text = "You failed to pick the lock. Too tough for you.";
					
					nextstep = nextstep + 1;
					steppingtimecounter = Time.time + 0.02f;
					break;
					
				case 12:
					PreLoadFontsTextField.GetComponent<Text>().text = "You failed to pick the lock. Way beyond your skills.";
					
					nextstep = nextstep + 1;
					steppingtimecounter = Time.time + 0.02f;
					break;
					
					
				case 13:
					PreLoadFontsTextField.GetComponent<Text>().text = "IF YOU WERE CLOSER, YOU COULD SEARCH AT THAT SPOT.";
					
					nextstep = nextstep + 1;
					steppingtimecounter = Time.time + 0.02f;
					break;
					
				case 14:
					PreLoadFontsTextField.GetComponent<Text>().text = "YOU CAN'T SEE THERE.";
					
					nextstep = nextstep + 1;
					steppingtimecounter = Time.time + 0.02f;
					break;
	
				case 15:
					PreLoadFontsTextField.GetComponent<Text>().text = "You notice something and stop. Click to SEARCH";
					
					nextstep = nextstep + 1;
					steppingtimecounter = Time.time + 0.02f;
					break;
					
					
	
					
	
					
					
					
				// load savegame
				case 16:
					tmp = tmp + "\nACCESSING FOREIGN LOCATIONS...";
					
					// Loads the saved settings; the music volume, sound volume and fight-music
					// factor applied below are read from SaveLoadScript after this load.
					DM.GetComponent<SaveLoadScript>().load_overarching_data();
					
					if (data_validation_needed)
					{
						data_validation_needed = false;
						DM.GetComponent<DataValidator>().validate_all_datareferences();
					}
					
					Music_mgr.change_musicvolume_to(DM.GetComponent<SaveLoadScript>().musicvolume, false);
					Music_mgr.change_soundvolume_to(DM.GetComponent<SaveLoadScript>().soundvolume);
					Music_mgr.change_fightmusicfactor_to(DM.GetComponent<SaveLoadScript>().fightmusicfactor);
					
					
					nextstep = nextstep + 1;
					steppingtimecounter = Time.time + Initstepdelay;
					break;
	
	
	
					
					
					
					
				default:
					// Step 17 lands here. Setting nextstep to -1 stops the stepper, and
					// inittextneedstobehidden sends later Updates to the hide branch.
					tmp = tmp + "\n\nREADY !";
					
					nextstep = -1;
					start_mainmenu(); // here we have the same stuff that was at start
					
					inittextneedstobehidden = true;
					inittexthideswhen = Time.time + 0.25f; // don't need to force seeing the ready notice
					break;
	
			}
			
			
			// Runs after every step, so the newly appended line is visible until the next step
			// appends its own.
			InitText.GetComponent<Text>().text = tmp;
		}
	
	}
}
