using UnityEngine;
using System.Collections.Generic;

public class NameReferencer : MonoBehaviour {
	
	// Pool of hero names offered at character creation; the caller upper-cases the drawn name.
	[HideInInspector] public List<string> playerrandomnames = new List<string>();
	
	/// <summary>
	/// Display name of a player class: its name in Gamedata.names_for_playerclasses, capitalised.
	/// Callers upper-case it where needed. An unknown id logs an error and gives a neutral name.
	/// </summary>
	public string give_classname(int plclass){
		List<string> names = GetComponent<Gamedata>().names_for_playerclasses;
		if(plclass > -1 && plclass < names.Count){
			return names[plclass].Substring(0,1).ToUpper() + names[plclass].Substring(1);
		}
		Debug.LogError("no classname for playerclass: "+plclass);
		return "Adventurer";
	}
	
	//PRIVATE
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
		initiate_playerrandomnames();
	}
}
