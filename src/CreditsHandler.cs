/*
 * Shows a paged credits screen. initiate_my_stuff must run first: it fetches the ImageReferencer
 * from DM, gives the listed buttons their sized sprites and fills six page texts. show_credits
 * then displays one page. It sizes the panel on its first call, writes the page text and a
 * page-counter header, and shows Next or Prev only when a further page exists in that direction.
 * next_creditspage and prev_creditspage step from creditspageshowing, which Start sets to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using SpriteTile;
using System.Collections.Generic;

public class CreditsHandler : ManagersThatResizeStuff {
	
	/// <summary>
	/// Object whose ImageReferencer supplies the button sprites; it is read once in
	/// initiate_my_stuff.
	/// </summary>
	public GameObject DM;
	[HideInInspector] private ImageReferencer pic_ref;
	
	public GameObject CreditsPanel;
	public GameObject Headertext;
	public GameObject NextBtn;
	public GameObject PrevBtn;
	public GameObject Creditstext;
	
	/// <summary>
	/// One-based number of the page on screen, so page 1 reads credits_texts[0].
	/// </summary>
	private int creditspageshowing;
	/// <summary>
	/// Turned on by the first show_credits call so the panel is resized only once.
	/// </summary>
	private bool creditspanelsized;
	
	/// <summary>
	/// Each button here gets pic_ref's medium sprite, and each in the next list gets the big one,
	/// in choose_button_sizes.
	/// </summary>
	public List<GameObject> to_be_sized_medium_buttons;
	public List<GameObject> to_be_sized_big_buttons;
	
	/// <summary>
	/// One string per page; it stays empty until initiate_my_stuff fills it, and show_credits needs
	/// it filled.
	/// </summary>
	private List<string> credits_texts = new List<string>();

	

	void Start () {
	creditspageshowing = 1;
	creditspanelsized = false;
	}


	/// <summary>
	/// Reads pic_ref, so it must run after the GetComponent lookup in initiate_my_stuff.
	/// </summary>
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

	// Rebuilt from scratch so a repeated call still leaves six pages rather than appending a
	// second set.
	credits_texts = new List<string>();
	credits_texts.Add("This game was essentially developed by a single hobby developer, ALEX MORGAN. But I can't thank all those people enough that have contributed their graphics and audio art to the community:\n\nMost Music by NightQuill (http://opengameart.org/users/nightquill) [CC BY 3.0 license], tunesmith, rb, Bramble and RoughPeak (also found by user name at http://opengameart.org [CC BY 3.0], with some rb music under CC0). Others by Ivan Petrenko (http://opengameart.org/users/ivan-petrenko) under CC BY 3.0, Thespider.wav by soundfox42 @ http://www.freesound.org/people/soundfox42/ [CC BY 3.0], and Dragon Warrior by echo7 @ http://www.freesound.org/people/echo7/ [CC BY 3.0].\nTHANKS FOR CREATING SUCH AWESOME MUSIC AND AMBIENCE TRACKS!! And in terms of rb also for the map making tutorial!\nFor complete licence terms please check the Creative Commons License: http://creativecommons.org/licenses/by/3.0/\n\n<CONTINUED>"); 
	credits_texts.Add("Some pieces of music are from Sam Carter @ www.carter-audio.example, licenced under CC BY 4.0. (see http://creativecommons.org/licenses/by/4.0/). Magic and Breathing sound by LoudHarborTV under CC BY 3.0 @ http://www.freesound.org/people/LoudHarborTV/. Tadaa1/Fanfare sound by brassnote @ http://www.freesound.org/people/brassnote/ under CC BY 3.0. Player Death sound by Marc Lindqvist under CC-BY-3.0 (http://cubeengine.com/forum.php4?action=display_thread&thread_id=2164). Spell sounds starter pack from zKit (unmodified) used under CC-BY-SA 3.0 @ opengameart.org. Party Death 'Game Over II' theme from Bramble (unmodified) used under CC-BY 3.0 @ opengameart.org. Music and sounds above have NOT been altered other than converting to mp3 format where relevant. \n\n<CONTINUED>");
	credits_texts.Add("A lot of the tileset images were drawn by Paul R. Whitfield as part of the TOME and Dungeon Odissey projects. What a great work of art they are, and so vast amounts of tiles, many thanks Paul!  Paul's work is published under the following Creative Commons License CC BY 3: http://creativecommons.org/licenses/by/3.0/. You can download more of Paul's tilesets here:\nhttp://paul-tiles.example/tome/index.htm and http://paul-tiles.example/tome/tiles/DO/tome-dotiles.htm\n\nPart of the graphic tiles used in this program is from the Public domain roguelike tileset 'RLTiles'. Some of the tiles have been used as a basis for modifications by Alex Morgan. You can find the original tileset at: http://rltiles.sf.net.\nYou can find Dungeon Crawl Stone Soup modified tilesets at: http://code.google.com/p/crawl-tiles/downloads/list.\nOther great artwork (PD CC0 and CC-BY 3) from 9Rune2, you can find most of his work and detailed licence termshere: runeart.example and 9rune2.example.\n\n<CONTINUED>"); 
	credits_texts.Add("'Wilderness Tileset', 'Hard Vaccum', 'Circle Graphic Artfile' art by Tom Becker (CC-BY 3.0, beckerart.example), which were my inspiration for many small elements.\nThanks also to Georg 'Tiles' Hartl for his awesome tilesets (Drachenhort and others), visit his site http://www.hartl-tiles.example/ for all his great works of art.\n\nA small number of tiles also stem from work from kEll, roseVine, DrMarbleo, Pix3D as part of the Warlock’s Gauntlet’s spell icons.  Thanks!\nThanks also to Tomas Varnas for some skill and spell icons (http://opengameart.org/content/skill-item-and-spell-icons).\nAnd to FENN for health/mana bars, and Alric for some GBtiles I re-colored.  You can find their artwork and much more at opengameart.org.\n\n<CONTINUED>"); 
	credits_texts.Add("Big thanks to Zentrix, because I used some tiles from his vast amount of artwork (as published in bulk on OGA by Morvo), and the quality is just astonishing!\nThanks to MrGrizzle for his worldmapoverworld tileset, from which I used the village/castle/lair tiles. And thanks to Quellan who did some of the original artwork for such tiles and from whom I also used a few more inventory items.\nAnd Tom Becker,rb,Quellan,Morvo for opengameart.org/content/2d-lost-garden-zelda-style-tiles-winter-theme-with-additions (CC-BY-SA 3.0). I also used some artwork from Bluehawk (http://opengameart.org/users/bluehawk) and Tempo(.../users/Tempo) and sunflare (http://opengameart.org/users/sunflare) and Kelvorn (http://opengameart.org/content/dungeon-tbs), rb (Aleona's Tales gfx) and plinkett (http://opengameart.org/users/plinkett). Great art and inspiration provided by you all, thank you for sharing!!\n\n<CONTINUED>");
	credits_texts.Add("Thanks to the Tango Desktop Project which I have used some smiley icons from, they are doing a fabulous job at establishinga consistent graphical user interface experience for free and Open Source software.\nYou can find their work at http://tango.freedesktop.org.\n\nIf you intend to use any of the artwork in this game you should obtain it from the licence owners above directly and note the applicable licence terms.  All other content and artwork that is not the artwork referenced above or on the other credits pages is copyrighted and shall not be used or distributed without my prior explicit written consent.\n\nMANY THANKS TO MY PLAY TESTERS, in particular Rob 'sparky' Lane!  Also to my brother Mark who was the first to give me brutal but neccesary feedback on the feel of the game UI back in 2014. And to Dan Roe, Carl 'blitz' Hale and  my other colleagues at work who took it for a spin on occassion.\n\nHope you enjoy the game!   Alex Morgan (alex.morgan@mail.example).");

	}

	/// <summary>
	/// makeRectfit32 comes from the ManagersThatResizeStuff base; the flag limits it to the first
	/// call.
	/// </summary>
	private void check_creditpanel_size ()
	{
		if (!creditspanelsized) {
		creditspanelsized = true;
		makeRectfit32(CreditsPanel,2);}
	}
	
	public void next_creditspage ()
	{
	// Nothing is range-checked here; Next is hidden on the last page, so stepping stays within the
	// page count.
	show_credits(creditspageshowing+1);
	}
	
	public void prev_creditspage ()
	{
	// Prev is hidden on page 1, so stepping back never goes below 1.
	show_credits(creditspageshowing-1);
	}
	
	/// <summary>
	/// newcreditspage must lie between 1 and credits_texts.Count, or the list index throws.
	/// </summary>
	public void show_credits (int newcreditspage)
	{
	check_creditpanel_size ();
	creditspageshowing = newcreditspage;
	
	Creditstext.GetComponent<Text>().text = string.Empty+credits_texts[creditspageshowing-1];
	Headertext.GetComponent<Text>().text = "CREDITS PAGE " + creditspageshowing + " OF " + credits_texts.Count;
	
	// With six pages, on page 6 the test 6 > 6 is false, so Next hides while Prev shows. On page 1
	// only Next shows.
	if (credits_texts.Count > creditspageshowing) {NextBtn.SetActive(true);} else { NextBtn.SetActive(false);}
	if (creditspageshowing > 1) { PrevBtn.SetActive(true);} else { PrevBtn.SetActive(false); }	

	}
	
	void Update () {

	}
		

}
