using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Shows the story pages of the prologue and the epilogue on the CinematicCanvas, one page after
/// the other, each for a set time. SceneManagement switches the canvas on after calling show_*.
/// When the prologue ends the world is started as NO_cinematics_clicked does; when the epilogue
/// ends the game returns to the main menu.
/// </summary>
public class CinematicsManager : MonoBehaviour {
	
	// The Text under CinematicCanvas that shows the current page.
	public GameObject CinematicText;
	
	SceneManagement scene_mgr;
	MusicMgr Music_mgr;
	
	List<string> prologue_pages = new List<string>();
	List<string> epilogue_pages = new List<string>();
	
	// Seconds each page stays on screen.
	float pageduration = 6.0f;
	
	bool going_through_pages;
	List<string> pages_showing;
	int page_index;
	float nextpage_trigger;
	// "startworld" after the prologue, "mainmenu" after the epilogue.
	string what_comes_after;
	
	public void show_prologue(){
		start_pages(prologue_pages, "startworld");
	}
	
	public void show_epilogue(){
		start_pages(epilogue_pages, "mainmenu");
	}
	
	//PRIVATE
	void start_pages(List<string> pages, string afterwards){
		pages_showing = pages;
		what_comes_after = afterwards;
		page_index = 0;
		going_through_pages = true;
		nextpage_trigger = Time.time + pageduration;
		show_page();
	}
	
	void show_page(){
		CinematicText.GetComponent<Text>().text = pages_showing[page_index];
	}
	
	/// <summary>
	/// The text is blanked before the hand-over, so the canvas is empty the next time it opens.
	/// </summary>
	void finish_pages(){
		going_through_pages = false;
		CinematicText.GetComponent<Text>().text = string.Empty;
		if(what_comes_after.Equals("startworld")){
			// the same as SceneManagement.NO_cinematics_clicked: save the new party, enter the world
			scene_mgr.start_worldscene(true, true);
		}
		else if(what_comes_after.Equals("mainmenu")){
			scene_mgr.return_from_worldview();
		}
		else{
			Debug.LogError("unknown step after cinematic: "+what_comes_after);
		}
	}
	
	void initiate_pages(){
		prologue_pages = create_list(
			"BRACYA\n\nEvil forces are stirring. Monsters roam the valleys, the forests and the mountains, and the roads are no longer safe.",
			"Six adventurers have come together in Bracya to face the evil forces and find where they come from.",
			"Parnosz watches over you. Should your whole party ever fall, you will awaken to his voice.",
			"Your journey begins."
		);
		epilogue_pages = create_list(
			"The fight of fate is won.",
			"The evil forces are broken, and the lands can breathe again.",
			"The names of your heroes will be remembered.\n\nTHE END"
		);
	}
	
	List<string> create_list(params string[] stringlist){
		List<string> new_list = new List<string>();
		foreach(string nextstring in stringlist){
			new_list.Add(nextstring);
		}
		return new_list;
	}
	
	/// <summary>
	/// Turns the page when its time is up. A page turn plays the page sound; after the last page
	/// the sequence hands over.
	/// </summary>
	void Update(){
		if(going_through_pages && Time.time > nextpage_trigger){
			page_index = page_index + 1;
			if(page_index < pages_showing.Count){
				Music_mgr.play_turnpage_sound();
				show_page();
				nextpage_trigger = Time.time + pageduration;
			}
			else{
				finish_pages();
			}
		}
	}
	
	//PUBLIC
	/// <summary>
	/// Boot step 3, with CinematicCanvas switched on. SceneManagement and MusicMgr sit on the same
	/// object as this component.
	/// </summary>
	public void initiate_my_stuff(){
		scene_mgr = GetComponent<SceneManagement>();
		Music_mgr = GetComponent<MusicMgr>();
		going_through_pages = false;
		initiate_pages();
		CinematicText.GetComponent<Text>().text = string.Empty;
	}
}
