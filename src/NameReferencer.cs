using UnityEngine;
using System.Collections.Generic;

public class NameReferencer : MonoBehaviour {
	
	// Pool of hero names offered at character creation; the caller upper-cases the drawn name.
	[HideInInspector] public List<string> playerrandomnames = new List<string>();
	
	// Display names of the player classes, indexed by Playerclass.plclass (0..21). The order is
	// the one of Gamedata.names_for_playerclasses: classes 0-8 can be chosen at character
	// creation, 9-18 are the guild classes (NPCReferencer guild_data keys), 19-21 the highest ones.
	List<string> classnames = new List<string>();
	
	/// <summary>
	/// Display name of a player class. Callers upper-case it where needed. An unknown id logs an
	/// error and gives a neutral name instead of throwing.
	/// </summary>
	public string give_classname(int plclass){
		if(plclass > -1 && plclass < classnames.Count){
			return classnames[plclass];
		}
		Debug.LogError("no classname for playerclass: "+plclass);
		return "Adventurer";
	}
	
	//PRIVATE
	void initiate_classnames(){
		classnames = create_list(
			"Fighter",		// 0
			"Barbarian",	// 1
			"Ranger",		// 2
			"Archer",		// 3
			"Rogue",		// 4
			"Monk",			// 5
			"Cleric",		// 6
			"Mage",			// 7
			"Druid",		// 8
			"Warrior",		// 9  guild of warriors
			"Knight",		// 10 guild of knights
			"Samurai",		// 11 guild of samurai
			"Berserker",	// 12 guild of berserkers
			"Marksman",		// 13 guild of marksmen
			"Assassin",		// 14 guild of assassins
			"Priest",		// 15 guild of priests
			"Exorcist",		// 16 guild of exorcists
			"Geomancer",	// 17 guild of geomancers
			"Wizard",		// 18 guild of wizards
			"Warlock",		// 19
			"Avatar",		// 20
			"Archmage"		// 21
		);
	}
	
	/// <summary>
	/// Must never be empty: character creation draws from it with Random.Range(0, Count).
	/// </summary>
	void initiate_playerrandomnames(){
		playerrandomnames = create_list(
			"Aldo", "Arden", "Bram", "Brisa", "Cedric", "Celia", "Corwin", "Dara",
			"Dorran", "Edda", "Elwin", "Elsa", "Faris", "Freya", "Garret", "Greta",
			"Hadrik", "Hilda", "Ivo", "Isolde", "Jorund", "Kael", "Kira", "Lorcan",
			"Liora", "Marek", "Mira", "Niall", "Nessa", "Oswin", "Orla", "Perrin",
			"Rhea", "Roderic", "Selene", "Soren", "Talia", "Tamsin", "Ulric", "Una",
			"Vala", "Wendel", "Wren", "Yara", "Ysolde", "Zora"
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
	public void initiate_my_stuff(){
		initiate_classnames();
		initiate_playerrandomnames();
	}
}
