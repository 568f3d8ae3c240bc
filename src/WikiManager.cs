using UnityEngine;
using System.Collections.Generic;

public class WikiManager : MonoBehaviour {
	
	// Gameplay hints shown on the loading, saving and map recall popups. Each one restates what
	// the game itself does or says somewhere.
	List<string> hints = new List<string>();
	
	/// <summary>
	/// One hint drawn at random. Returns an empty text, with an error logged, if the hints were
	/// never filled.
	/// </summary>
	public string give_random_hint(){
		if(hints.Count > 0){
			return hints[UnityEngine.Random.Range(0, hints.Count)];
		}
		Debug.LogError("no hints to give, WikiManager not initiated");
		return string.Empty;
	}
	
	//PRIVATE
	void initiate_hints(){
		hints = create_list(
			"Skills improve when you use them a lot, or when a trainer teaches you for talent points and gold.",
			"Talent points (TP) come with every level up. Spend them on strength, dexterity, spells or skills.",
			"A spell can only be raised while the caster's magic lore skill is high enough.",
			"Daily skills can only be used a few times per day. They all reset at the start of a new day.",
			"When you notice something, walk close to the spot and click SEARCH.",
			"Some walls hide secret passages. Once discovered, you can walk through them.",
			"A locked door needs its key, a good lock picker or the UNLOCK spell.",
			"Stone monuments stand across the lands. Read their carvings to receive a blessing for the whole party.",
			"Talk to the people you meet. New topics lead to rumours, quests and trainers.",
			"Guilds let a character of the right class take up an advanced class. This cannot be undone.",
			"Higher weapon skill unlocks more attack techniques for the weapon you wield.",
			"Without a weapon, the unarmed skill decides how well a character fights.",
			"Not every shopowner buys items, and not every one can identify them.",
			"Items you do not want to carry around can be kept in the stash.",
			"Resting is stopped when enemies are nearby.",
			"Some fountains restore full health or full mana. Once used, they need a day to fill again.",
			"A fight of fate cannot be fled. Prepare well before you go in.",
			"Should your whole party fall, you will awaken to Parnosz' voice.",
			"Save your game often, and especially before you enter a dangerous place."
		);
	}
	
	List<string> create_list(params string[] stringlist){
		List<string> new_list = new List<string>();
		foreach(string nextstring in stringlist){
			new_list.Add(nextstring);
		}
		return new_list;
	}
	
	//PUBLIC
	/// <summary>
	/// Boot step 1. Fills the hint list.
	/// </summary>
	public void initiate_my_stuff(){
		initiate_hints();
	}
}
