/*
 * Converts game data (item lists, shop stock, quick actions, flag lists and generated level maps)
 * to and from delimited text. Writers append to XMLData using separators such as '|', '#', '@' and
 * '`' and end most fields with '~'; item and map records nest deeper levels with '#', '*', '-',
 * '$' and '!'. Readers work on static_stringparts, which must already hold alternating tag and
 * content entries: each check_tag_and_read method compares the entry at file_tag_counter with the
 * expected tag, parses the following entry, and by default advances the counter by two, so reads
 * must follow the order the fields were written. Problems are logged and raise any_error or
 * specific_error for the caller. The static_* arrays and helperresult are scratch state shared by
 * many methods, so each call overwrites what an earlier call split into the same array.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;


public class XML_Parser : MonoBehaviour {
	
	/// <summary>
	/// Every append_xmldata_* writer appends here. Nothing in this class assigns it, so it must be
	/// set before any writer runs or the first Append fails with a null reference.
	/// </summary>
	[HideInInspector]
	public StringBuilder XMLData;
	
	[HideInInspector]
	public StringBuilder SecondaryXMLData;
		
	/// <summary>
	/// make_string_out_of_2dim_intlist puts its output here and replaces the builder on every call,
	/// so its text has to be read before the next conversion starts.
	/// </summary>
	[HideInInspector]
	public StringBuilder static_stringbuilder;
	
	/// <summary>
	/// Readers set this to true on malformed, misplaced or missing data, and nothing here ever sets
	/// it back to false. For it to describe a single load, it has to be reset from outside before
	/// that load.
	/// </summary>
	[HideInInspector]
	public bool any_error;
	/// <summary>
	/// read_rdm_level_from_string raises this. check_tag_and_read_randommaps clears it before each
	/// map and then merges the earlier value back in.
	/// </summary>
	[HideInInspector]
	public bool specific_error;
	
	/// <summary>
	/// read_rdm_level_from_string sets this to true on entry. Each later parsing step runs only
	/// while it is still true, so the first failure stops the remaining steps.
	/// </summary>
	[HideInInspector]
	public bool procedure_worked_fine;
	
	/// <summary>
	/// Shared out target for int.TryParse in several readers. After check_tag_and_read_randommaps
	/// it holds the last map number that parsed.
	/// </summary>
	[HideInInspector]
	public int helperresult;
	
	/// <summary>
	/// Second output of check_tag_and_read_shopdata: shop key to last-visit number. Each call
	/// replaces it with a new dictionary, so read it before the next shop-data call.
	/// </summary>
	[HideInInspector]
	public Dictionary<string, int> helper_shoplastvisit;
	
	/// <summary>
	/// Index in static_stringparts of the tag expected next. Example: with ["A","5","B","TRUE"],
	/// check_tag_and_read_int("A") reads at 0, moves to 2, and check_tag_and_read_bool("B") then
	/// reads at 2.
	/// </summary>
	[HideInInspector]
	public int file_tag_counter;
	
	[HideInInspector]
	public Playerclass thepl = new Playerclass();
	
	[HideInInspector]
	public string static_longstring;
	
	[HideInInspector]
	public string[] static_thearray_for_rdmmap = new string[15];

	[HideInInspector]
	public string[] static_thearray_items = new string[1];
	
	[HideInInspector]
	public string[] static_thearray_otherstrings = new string[1];
	
	/// <summary>
	/// Alternating tag and content entries consumed by the check_tag_and_read methods. No method
	/// here assigns it, and the readers only index into it.
	/// </summary>
	[HideInInspector]
	public string[] static_stringparts = new string[1];
	/// <summary>
	/// Scratch split results for turn_string_to_itemdata and for the map sub-parsers, which all
	/// reassign it.
	/// </summary>
	[HideInInspector]
	public string[] static_item_stringparts = new string[1];
	/// <summary>
	/// Scratch for the first split inside a tag's content. Readers keep using it through their
	/// loops, so the helpers they call must not reassign it.
	/// </summary>
	[HideInInspector]
	public string[] static_2nd_stringparts = new string[1];
	/// <summary>
	/// Second-level split scratch. turn_string_to_itemdata also reassigns it while reading boosts.
	/// </summary>
	[HideInInspector]
	public string[] static_3rd_stringparts = new string[1];
	/// <summary>
	/// Third-level scratch. It is shared by read_rdm_level_from_string (the '!' parts), the 3-dim
	/// bool reader and the boost parser in turn_string_to_itemdata.
	/// </summary>
	[HideInInspector]
	public string[] static_4th_stringparts = new string[1];
	[HideInInspector]
	public string[] static_5th_stringparts = new string[1];
	
	//apparently this does not work on array size. instead it seems to make the array 1 dimensional. use the 2dim functions instead for 2dim
	public void append_xmldata_by_stringlist(List<string> thelist)
	{
		// Each entry is followed by '|' and the field is closed with '~'. So ["a","b"] becomes
		// "a|b|~" and an empty list becomes "~". check_tag_and_read_stringlist drops the piece
		// after the last '|'. Entries containing '|' do not split back the same way.
		for (int i = 0; i < thelist.Count; i++)
		{
			XMLData.Append(thelist[i]);
			XMLData.Append("|");
		}
		XMLData.Append("~");
	}
	/// <summary>
	/// Same layout as the string list: [3,-1] becomes "3|-1|~". check_tag_and_read_intlist reads it
	/// back.
	/// </summary>
	public void append_xmldata_by_intlist(List<int> thelist)
	{
		for (int i = 0; i < thelist.Count; i++)
		{
			XMLData.Append(thelist[i]);
			XMLData.Append("|");
		}
		XMLData.Append("~");
	}
	/// <summary>
	/// Writes upper-case TRUE or FALSE. check_tag_and_read_boollist compares case-sensitively and
	/// turns unknown text into true.
	/// </summary>
	public void append_xmldata_by_boollist(List<bool> thelist)
	{
		for (int i = 0; i < thelist.Count; i++)
		{
			if (thelist[i])
			{
				XMLData.Append("TRUE");
			}else
			{
				XMLData.Append("FALSE");
			}
			XMLData.Append("|");
		}
		XMLData.Append("~");
	}

	/// <summary>
	/// Each action is written as "name#type#number#level|". The reader needs exactly four '#'
	/// parts, so a name or type containing '#' or '|' does not load back.
	/// </summary>
	public void append_xmldata_with_quickactionlist(List<quickaction> thelist)
	{
		for (int i = 0; i < thelist.Count; i++)
		{
			XMLData.Append(thelist[i].actionname + "#" + thelist[i].actiontype + "#" + thelist[i].skillspellnumber + "#" + thelist[i].skillspelllevel);
			XMLData.Append("|");
		}
		XMLData.Append("~");
	}

	/// <summary>
	/// Each shop is written as key`items`visit`, and the whole field ends with '~'. The items come
	/// from append_xmldata_by_itemclasslist and carry their own trailing '~'. Example: shop "s1"
	/// with one item and visit 5 gives "s1`&lt;item&gt;|~`5`~". check_tag_and_read_shopdata reads
	/// it in steps of three.
	/// </summary>
	public void append_xmldata_by_shopkeydata_dictionary_and_visits(Dictionary<string, List<Itemclass>> the_dict, Dictionary<string, int> the_visists)
	{

		foreach(KeyValuePair<string, List<Itemclass>> pair in the_dict)
		{
			XMLData.Append(pair.Key);
			XMLData.Append("`");
			// Logging is off here. The item list inside the backticks ends with its own '~', which
			// the shop reader skips when it splits on '|'.
			append_xmldata_by_itemclasslist(pair.Value, false);
			XMLData.Append("`");
			if (the_visists.ContainsKey(pair.Key))
			{
				XMLData.Append(the_visists[pair.Key]);
			}else
			{
				// Keys with no visit entry still get a parseable int here. This keeps the reader's
				// three-piece stride per shop intact.
				XMLData.Append(-100000);
			}
			XMLData.Append("`");
		}
		XMLData.Append("~");
	}

	/// <summary>
	/// Each item is written by turn_itemdata_to_string_to_append and followed by '|'. The list ends
	/// with '~'. log_it is passed through to the item writer's debug output.
	/// </summary>
	public void append_xmldata_by_itemclasslist(List<Itemclass> thelist, bool log_it)
	{
		for (int i = 0; i < thelist.Count; i++)
		{
			turn_itemdata_to_string_to_append(thelist[i], XMLData, log_it);
			XMLData.Append("|");
		}
		XMLData.Append("~");
	}
	
	/// <summary>
	/// Writes a bare TRUE or FALSE with no terminator. check_tag_and_read_bool accepts either, in
	/// any case.
	/// </summary>
	public void append_xmldata_by_bool(bool input)
	{
		if (input)
		{
			XMLData.Append("TRUE");
		}else
		{
			XMLData.Append("FALSE");
		}
	}
	
	/// <summary>
	/// Values end with '|', inner lists with '#', outer lists with '@', and the whole field with
	/// '~'. Example: [[[true],[false,true]]] becomes "TRUE|#FALSE|TRUE|#@~".
	/// check_tag_and_read_3dim_boollist undoes each level.
	/// </summary>
	public void append_xmldata_by_3dim_boollist(List<List<List<bool>>> thelist)
	{
		for (int lista = 0; lista < thelist.Count; lista++)
		{
			for (int listb = 0; listb < thelist[lista].Count; listb++)
			{
				for (int listc = 0; listc < thelist[lista][listb].Count; listc++)
				{
					if (thelist[lista][listb][listc])
					{
						XMLData.Append("TRUE");
					}else
					{
						XMLData.Append("FALSE");
					}
					XMLData.Append("|");
				}
				XMLData.Append("#");
			}
			XMLData.Append("@");
		}
		XMLData.Append("~");
	}

	/// <summary>
	/// Writes ten '!'-separated parts: dimensions, layers 0, 1, 4, 6, 7, lights, teleports,
	/// spawners and tile dangers. There is no trailing '!' and no '~', which matches the exact
	/// count of ten that read_rdm_level_from_string checks. Each tiledata key must exist or the
	/// dictionary indexer throws. Text fields must not contain '!', '#' or '$'.
	/// </summary>
	public void append_xmldata_with_rdm_mapdata(created_rdm_mapClass dgn)
	{
		//dimensions
		XMLData.Append("" + dgn.mapwidth + "#" + dgn.mapheight + "#" + dgn.start_x + "#" + dgn.start_y );
		XMLData.Append("!");
		//layer 0
		make_string_out_of_2dim_intlist(dgn.tiledata["layer0_tiledata"], '#','$');
		// make_string_out_of_2dim_intlist replaces static_stringbuilder on every call, so each
		// layer's text is taken right after its own conversion.
		XMLData.Append(static_stringbuilder.ToString() + "!");
		//layer 1
		make_string_out_of_2dim_intlist(dgn.tiledata["layer1_tiledata"], '#','$');
		XMLData.Append(static_stringbuilder.ToString() + "!");
		//layer 4
		make_string_out_of_2dim_intlist(dgn.tiledata["layer4_tiledata"], '#','$');
		XMLData.Append(static_stringbuilder.ToString() + "!");
		//layer 6
		make_string_out_of_2dim_intlist(dgn.tiledata["layer6_tiledata"], '#','$');
		XMLData.Append(static_stringbuilder.ToString() + "!");
		//layer 7
		make_string_out_of_2dim_intlist(dgn.tiledata["layer7_tiledata"], '#','$');
		XMLData.Append(static_stringbuilder.ToString() + "!");
		//light
		XMLData.Append("" + make_a_string_out_of_lightsource_list(dgn.lightsources, '#','$') + "!");
		//teleportpoints
		XMLData.Append("" + make_a_string_out_of_teleportpoint_list(dgn.teleportpoints, '#','$') + "!");
		//monsterspawners
		XMLData.Append("" + make_a_string_out_of_monsterspawner_list(dgn.monsterspawners, '#','$') + "!");
		//tiledangers
		XMLData.Append("" + make_a_string_out_of_tiledanger_list(dgn.tiledangers, '#','$'));
	}
	
	public void append_xmldata_with__2dim_intlist(List<List<int>> thelist)
	{
		for (int parta = 0; parta < thelist.Count; parta++)
		{
			for (int partb = 0; partb < thelist[parta].Count; partb++)
			{
				XMLData.Append("" + thelist[parta][partb]);
				XMLData.Append("#");
			}
			XMLData.Append("@");
		}
		XMLData.Append("~");
	}
	
	/// <summary>
	/// Same layout as the 2-dim int list. Strings that contain '#' or '@' split into extra pieces
	/// when read by check_tag_and_read_2dim_stringlist.
	/// </summary>
	public void  append_xmldata_with_2dim_stringlist(List<List<string>> thelist)
	{
		for (int parta = 0; parta < thelist.Count; parta++)
		{
			for (int partb = 0; partb < thelist[parta].Count; partb++)
			{
				XMLData.Append ("" + thelist[parta][partb]);
				XMLData.Append("#");
			}
			XMLData.Append("@");
		}
		XMLData.Append("~");
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////////////////////////
	////////////end of charclass saving/////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////////////////////////



	public created_rdm_mapClass read_rdm_level_from_string(string thetext)
	{
		// The map is built with 250, 250 before any text is read and is returned even when parsing
		// fails. A caller has to check specific_error or procedure_worked_fine to tell a good map
		// from a partial one.
		created_rdm_mapClass resultmap = new created_rdm_mapClass(250, 250);

		procedure_worked_fine  = true;
		// Expects the layout written by append_xmldata_with_rdm_mapdata, for example
		// "40#30#2#3!<l0>!<l1>!<l4>!<l6>!<l7>!<lights>!<tp>!<ms>!<td>". Any other part count stops
		// all parsing.
		static_4th_stringparts = thetext.Split('!');

		if (static_4th_stringparts.Length != 10)
		{
			Debug.LogWarning("unexplained randommap structure, has "+ static_4th_stringparts.Length + " entries which should be 10: dimensions,layer 0,1,4,6,7,light,teleports,monsterspawner,tiledanger");
			procedure_worked_fine = false;
		}else
		{
			//dimensions
			static_5th_stringparts = static_4th_stringparts[0].Split('#');
			if (static_5th_stringparts.Length == 4)
			{
				// '&' is used instead of '&&', so every TryParse runs and all four fields are
				// assigned even when one fails. "40#x#2#3" sets width 40, height 0, start 2 and 3,
				// then takes the error branch.
				if (int.TryParse(static_5th_stringparts[0], out resultmap.mapwidth) &
					int.TryParse(static_5th_stringparts[1], out resultmap.mapheight) &
					int.TryParse(static_5th_stringparts[2], out resultmap.start_x) &
					int.TryParse(static_5th_stringparts[3], out resultmap.start_y)
					)
				{
				}else
				{
					Debug.LogError("loading rdm dgn data but dimensions not INT parse-able: " + static_4th_stringparts[0]);
					procedure_worked_fine = false;
				}
			}else
			{
				// With the wrong number of dimension values the fields are reset to 250, 250, 0,
				// 0. Because the flag is now false, none of the layer or list parts below are
				// read.
				Debug.LogWarning("unexplained dimensions data for randommap: " + static_4th_stringparts[0]);
				procedure_worked_fine = false;
				resultmap.mapwidth 	= 250;
				resultmap.mapheight	= 250;
				resultmap.start_x 	= 0;
				resultmap.start_y 	= 0;
				
			}

			//layer 0
			if (procedure_worked_fine)
			{
				// A fresh list replaces the value stored under this key, and the parser appends
				// one row per '$'-separated piece.
				resultmap.tiledata["layer0_tiledata"] = new List<List<int>>();
				make_2dim_intlist_out_of_string(static_4th_stringparts[1], '#', '$', resultmap.tiledata["layer0_tiledata"]);
			}
			//layer 1
			if (procedure_worked_fine)
			{
				resultmap.tiledata["layer1_tiledata"] = new List<List<int>>();
				make_2dim_intlist_out_of_string(static_4th_stringparts[2], '#', '$', resultmap.tiledata["layer1_tiledata"]);
			}
			//layer 4
			if (procedure_worked_fine)
			{
				resultmap.tiledata["layer4_tiledata"] = new List<List<int>>();
				make_2dim_intlist_out_of_string(static_4th_stringparts[3], '#', '$', resultmap.tiledata["layer4_tiledata"]);
			}
			//layer 6
			if (procedure_worked_fine)
			{
				resultmap.tiledata["layer6_tiledata"] = new List<List<int>>();
				make_2dim_intlist_out_of_string(static_4th_stringparts[4], '#', '$', resultmap.tiledata["layer6_tiledata"]);
			}
			//layer 7
			if (procedure_worked_fine)
			{
				resultmap.tiledata["layer7_tiledata"] = new List<List<int>>();
				make_2dim_intlist_out_of_string(static_4th_stringparts[5], '#', '$', resultmap.tiledata["layer7_tiledata"]);
			}
			//light
			if (procedure_worked_fine)
			{
				// The list parsers log and skip malformed entries without changing
				// procedure_worked_fine. A bad entry drops only that entry, and the steps after it
				// still run.
				resultmap.lightsources = new List<LightsourceClass>();
				make_a_lightsource_list_out_of_string(static_4th_stringparts[6], '#', '$', resultmap.lightsources);
			}
			//teleportpoints
			if (procedure_worked_fine)
			{
				resultmap.teleportpoints = new List<TeleportpointClass>();
				make_a_teleportpoint_list_out_of_string(static_4th_stringparts[7], '#', '$', resultmap.teleportpoints);
			}
			//monsterspawners
			if (procedure_worked_fine)
			{
				resultmap.monsterspawners = new List<MonsterSpawnerClass>();
				make_a_monsterspawner_list_out_of_string(static_4th_stringparts[8], '#', '$', resultmap.monsterspawners);
			}
			//tiledangers
			if (procedure_worked_fine)
			{
				resultmap.tiledangers = new List<TiledangerClass>();
				make_a_tiledanger_list_out_of_string(static_4th_stringparts[9], '#', '$', resultmap.tiledangers);
			}
		}
		if (!procedure_worked_fine)
		{
			// This method sets specific_error but does not clear it. It stays true for the caller
			// until something resets it.
			specific_error  = true;
		}
		return resultmap;
	}

	/////////////////////////////////////
	//tag checkers
	/////////////////////////////////////
	//levelmaps!
	public Dictionary<int, created_rdm_mapClass> check_tag_and_read_randommaps(string thetag, bool progress_file_tag_counter_twice = true)
	{
		// Returns map number to parsed map. Entries are separated by '@', each as
		// "number|mapdata", and the piece after the final '@' is ignored. Example:
		// "3|<map>@7|FALSE@" gives only key 3. Key 7 is skipped because its data is "FALSE".
		Dictionary<int, created_rdm_mapClass> result = new Dictionary<int, created_rdm_mapClass>();

		// This follows the same three guards as every tag reader: the counter is inside the array,
		// the entry there equals the tag, and a content entry follows it.
		if (static_stringparts.Length > file_tag_counter)
		{
			if (static_stringparts[file_tag_counter].Equals(thetag))
			{
				//now actually read the content of the item params
				if (static_stringparts.Length > file_tag_counter + 1)
				{
					if (static_stringparts[file_tag_counter + 1].Length < 2) //it's possible that this tag just doesn't have entries
					{
						
					}else
					{
						//loop the 0 to (n-2)nd elements of the parts that are separated by a @
						static_2nd_stringparts = static_stringparts[file_tag_counter + 1].Split('@');
						for (int i = 0; i < static_2nd_stringparts.Length - 1; i++)
						{
							//each entry has 2 elements: entered_before, then the data
							static_3rd_stringparts = static_2nd_stringparts[i].Split('|');
							// A wrong piece count is only logged, and the loop goes on to index
							// the pieces.
							if (static_3rd_stringparts.Length != 2)
							{
								Debug.LogWarning("unexplained randommap structure: " + static_3rd_stringparts.Length + " entries which should be 2 (entered_before, then data.");
							}

							// The caller's specific_error is saved here. It is cleared before each
							// map so that read_rdm_level_from_string's flag reflects only this
							// map, and it is merged back in at the end of the iteration.
							bool earlier_error = specific_error;
							bool key_parsed = false;
							if (static_3rd_stringparts[1].Equals("FALSE")) //do not save the non-entered levels
							{
								// This continue runs before specific_error is cleared, so on this
								// path the saved value needs no merging back.
								continue;
							}else
							{
								specific_error = false;
								//get the number key for the dictionary
								if (int.TryParse(static_3rd_stringparts[0], out helperresult))
								{
									key_parsed = true;
									//add the string
									result[helperresult] = read_rdm_level_from_string(static_3rd_stringparts[1]);
									Debug.Log("written rdmdgn data into dictionary key: " + helperresult);
								}else
								{
									Debug.LogWarning("could not parse map number: " + static_3rd_stringparts[0]);
									specific_error = true;
								}
							}

							// specific_error is checked per map, so only a map that failed is
							// stored as null, and only under its own parsed key. Any earlier error
							// stays raised for the caller.
							if (specific_error)
							{
								if (key_parsed)
								{
									result[helperresult] = null;
								}
								Debug.LogWarning("could not read rdm dgn data for dgn " + static_3rd_stringparts[1]);
							}
							specific_error = specific_error | earlier_error;
						}
					}
				}else
				{
					Debug.LogError("no content left after tag: " + thetag);
					any_error = true;
				}
			}else
			{
				Debug.LogError("no tag for " + thetag + ", instead has: " + static_stringparts[file_tag_counter]);
				any_error = true;
			}
		}else
		{
			Debug.LogError("no content space for tag: " + thetag);
			// The counter gets one step here on top of the usual two. With the default flag, a
			// counter of 10 on a 10-entry array ends at 13.
			file_tag_counter ++;
			any_error = true;
		}
		// With the default true, the counter moves past the tag and its content even when the tag
		// did not match, which keeps later reads on the two-step stride. Passing false leaves
		// positioning to the caller.
		if (progress_file_tag_counter_twice)
		{
			file_tag_counter ++;
			file_tag_counter ++;
		}
		return result;
	}
	
	public Dictionary<string, List<Itemclass>> check_tag_and_read_shopdata(string thetag, bool progress_file_tag_counter_twice = true)
	{
		Dictionary<string, List<Itemclass>> result = new Dictionary<string, List<Itemclass>>();
		// A new visit dictionary is created for every call, even when the tag is missing, so any
		// earlier result is dropped.
		helper_shoplastvisit = new Dictionary<string, int>();

		if (static_stringparts.Length > file_tag_counter)
		{
			if (static_stringparts[file_tag_counter].Equals(thetag))
			{
				//now actually read the content of the item params
				if (static_stringparts.Length > file_tag_counter + 1)
				{
					if (static_stringparts[file_tag_counter + 1].Length < 2) //it's possible that this tag just doesn't have entries
					{
						
					}else
					{
						static_2nd_stringparts = static_stringparts[file_tag_counter + 1].Split('`');
						// Valid text splits into 3n+1 pieces: n triples of key, items and visit,
						// plus the final "~". A mismatch is only logged.
						if (static_2nd_stringparts.Length % 3 != 1)
						{
							Debug.LogWarning("unexplained shopdatakeys structure: " + static_2nd_stringparts.Length + " entries which should be a multiple of 3 + 1 for the ~");
						}
						// The bound Length - 3 stops before the trailing "~" piece. With 4 pieces
						// the loop runs once at i = 0, and with 7 pieces it runs at i = 0 and i =
						// 3.
						for (int i = 0; i < static_2nd_stringparts.Length - 3; i += 3)
						{
							//add some new shopkeydata, it's a key then a List<itemclass> which in itself are separated by |
							result[static_2nd_stringparts[i]] = new List<Itemclass>();
							// An empty item list is written as "~", which is shorter than two
							// characters, so that shop keeps an empty list. Otherwise the last '|'
							// piece ("~") is left out by the inner bound.
							if (static_2nd_stringparts[i + 1].Length >= 2)
							{
								string[] shop_item_parts = static_2nd_stringparts[i + 1].Split('|');
								for (int i2 = 0; i2 < shop_item_parts.Length - 1; i2++)
								{
									result[static_2nd_stringparts[i]].Add(new Itemclass());
									// The new item is added before it is parsed. A string
									// turn_string_to_itemdata rejects stays in the list as a
									// freshly constructed item.
									turn_string_to_itemdata(shop_item_parts[i2], result[static_2nd_stringparts[i]][result[static_2nd_stringparts[i]].Count -1]);
								}
							}
							//read the int for the shopkeydata last visit
							if (int.TryParse(static_2nd_stringparts[i + 2], out helperresult))
							{
								helper_shoplastvisit[static_2nd_stringparts[i]] = helperresult;
							}else
							{
								Debug.LogError("loading int from string but element can't be parsed to int: " + static_2nd_stringparts[i + 2]);
								// An unparseable visit is stored as -10000 and raises any_error,
								// so every key in the result also has a visit entry.
								helper_shoplastvisit[static_2nd_stringparts[i]] = -10000;
								any_error = true;
							}
						}
					}
				}else
				{
					Debug.LogError("no content left after tag: " + thetag);
					any_error = true;
				}
			}else
			{
				Debug.LogError("no tag for " + thetag + ", instead has: " + static_stringparts[file_tag_counter]);
				any_error = true;
			}
		}else
		{
			Debug.LogError("no content space for tag: " + thetag);
			file_tag_counter ++;
			any_error = true;
		}
		if (progress_file_tag_counter_twice)
		{
			file_tag_counter ++;
			file_tag_counter ++;
		}
		return result;
	}

	public List<Itemclass> check_tag_and_read_itemclasslist(string thetag, bool progress_file_tag_counter_twice = true)
	{
		List<Itemclass> result = new List<Itemclass>();
		if (static_stringparts.Length > file_tag_counter)
		{
			if (static_stringparts[file_tag_counter].Equals(thetag))
			{
				//now actually read the content of the item params
				if (static_stringparts.Length > file_tag_counter + 1)
				{
					// Content shorter than two characters, or exactly "~", counts as a list with
					// no items.
					if (static_stringparts[file_tag_counter + 1].Length < 2 | static_stringparts[file_tag_counter + 1].Equals("~")) //it's possible that this tag just doesn't have entries
					{
						
					}else
					{
						// "a|b|~" splits into ["a","b","~"], and the loop bound drops the final
						// "~", giving two items.
						static_2nd_stringparts = static_stringparts[file_tag_counter + 1].Split('|');
						for (int i = 0; i < static_2nd_stringparts.Length -1;i++)
						{
							result.Add(new Itemclass());
							turn_string_to_itemdata(static_2nd_stringparts[i], result[result.Count - 1]);
						}
					}
				}else
				{
					Debug.LogError("no content left after tag: " + thetag);
					any_error = true;
				}
			}else
			{
				Debug.LogError("no tag for " + thetag + ", instead has: " + static_stringparts[file_tag_counter]);
				any_error = true;
			}
		}else
		{
			// Unlike most of the readers, this branch adds no extra counter step, so only the
			// usual two steps apply.
			Debug.LogError("no content space for tag: " + thetag);
			any_error = true;
		}
		if (progress_file_tag_counter_twice)
		{
			file_tag_counter ++;
			file_tag_counter ++;
		}
		return result;
	}

	public List<quickaction> check_tag_and_read_quickactionlist(string thetag, bool progress_file_tag_counter_twice = true)
	{
		List<quickaction> result = new List<quickaction>();
		if (static_stringparts.Length > file_tag_counter)
		{
			if (static_stringparts[file_tag_counter].Equals(thetag))
			{
				//now actually read the content of the item params
				if (static_stringparts.Length > file_tag_counter + 1)
				{
					if (static_stringparts[file_tag_counter + 1].Length < 2) //it's possible that this tag just doesn't have entries
					{
						
					}else
					{
						static_2nd_stringparts = static_stringparts[file_tag_counter + 1].Split('|');
						for (int i = 0; i < static_2nd_stringparts.Length -1;i++)
						{
							// The action is added before it is checked, so a malformed entry still
							// appears in the list with whatever values it was given.
							result.Add(new quickaction());
							static_3rd_stringparts = static_2nd_stringparts[i].Split('#');
							// Exactly four '#' pieces are required. An actionname or actiontype
							// containing '#' fails this check, and the entry stays in the list
							// with its constructed values.
							if (static_3rd_stringparts.Length == 4)
							{
								result[result.Count - 1].actionname 			= "" + 		static_3rd_stringparts[0];
								result[result.Count - 1].actiontype 			= "" + 		static_3rd_stringparts[1];
								// '&' runs both TryParse calls, so both fields are assigned even
								// when one of them fails.
								if (int.TryParse(static_3rd_stringparts[2], out result[result.Count - 1].skillspellnumber) &
								    int.TryParse(static_3rd_stringparts[3], out result[result.Count - 1].skillspelllevel))
								{
								}else
								{
									Debug.LogError("loading quickaction but one element can't be parsed to int: " + static_2nd_stringparts[i]);
									// If either number fails to parse, both fields are set to
									// these fixed values and any_error is raised.
									result[result.Count - 1].skillspellnumber = 14;
									result[result.Count - 1].skillspelllevel = 1;
									any_error = true;
								}
							}else
							{
								Debug.LogError("not 4 elements like a quickaction should have: " + static_2nd_stringparts[i]);
								any_error = true;
							}
						}
					}
				}else
				{
					Debug.LogError("no content left after tag: " + thetag);
					any_error = true;
				}
			}else
			{
				Debug.LogError("no tag for " + thetag + ", instead has: " + static_stringparts[file_tag_counter]);
				any_error = true;
			}
		}else
		{
			Debug.LogError("no content space for tag: " + thetag);
			file_tag_counter ++;
			any_error = true;
		}
		if (progress_file_tag_counter_twice)
		{
			file_tag_counter ++;
			file_tag_counter ++;
		}
		return result;
	}
	
	public int check_tag_and_read_int(string thetag, bool progress_file_tag_counter_twice = true)
	{
		// 0 is returned for every failure case, so a caller cannot tell a stored 0 from a failed
		// read unless it checks any_error.
		int result = 0;
		if (static_stringparts.Length > file_tag_counter)
		{
			if (static_stringparts[file_tag_counter].Equals(thetag))
			{
				//now actually read the content of the item params
				if (static_stringparts.Length > file_tag_counter + 1)
				{
					int helper = 0;
					//this is a crucual step, if we fail loading an int we just default it to 0
					if (int.TryParse(static_stringparts[file_tag_counter + 1], out helper))
					{
						result = helper;
					}else
					{
						any_error = true;
						// Only a parse failure sets any_error here. A tag mismatch or missing
						// content just logs and returns 0.
						Debug.Log("could not parse to int '" + static_stringparts[file_tag_counter + 1]);
					}
				}else
				{
					Debug.LogError("no content left after tag: " + thetag);
				}
			}else
			{
				Debug.LogError("no tag for " + thetag + ", instead has: " + static_stringparts[file_tag_counter]);
			}
		}else
		{
			Debug.LogError("no content space for tag: " + thetag);
			file_tag_counter ++;
			any_error = true;
		}
		if (progress_file_tag_counter_twice)
		{
			file_tag_counter ++;
			file_tag_counter ++;
		}
		return result;
	}
	
	//read one bool. expects the bool is just written down fully as string TRUE or FALSE. Is case-insensitive!
	public bool check_tag_and_read_bool(string thetag, bool progress_file_tag_counter_twice = true)
	{
		bool result = false;
		if (static_stringparts.Length > file_tag_counter)
		{
			if (static_stringparts[file_tag_counter].Equals(thetag))
			{
				//now actually read the content of the item params
				if (static_stringparts.Length > file_tag_counter + 1)
				{
					// ToUpper makes "true", "True" and "TRUE" all read as true. Any other text
					// returns false and logs, without setting any_error.
					if (static_stringparts[file_tag_counter + 1].ToUpper().Equals("TRUE"))
					{
						result = true;
					}else if (static_stringparts[file_tag_counter + 1].ToUpper().Equals("FALSE"))
					{
						result = false;
					}else
					{
						result = false;
						Debug.LogError("bool tag: " + thetag + " is not bool " + static_stringparts[file_tag_counter + 1]);
					}
				}else
				{
					Debug.LogError("no content left after tag: " + thetag);
				}
			}else
			{
				// A mismatched tag only logs here. any_error keeps its value and false is
				// returned.
				Debug.LogError("no tag for " + thetag + ", instead has: " + static_stringparts[file_tag_counter]);
			}
		}else
		{
			Debug.LogError("no content space for tag: " + thetag);
			file_tag_counter ++;
			any_error = true;
		}
		if (progress_file_tag_counter_twice)
		{
			file_tag_counter ++;
			file_tag_counter ++;
		}
		return result;
	}
	
	public string check_tag_and_return_string(string thetag, bool progress_file_tag_counter_twice = true)
	{
		// "invalid" is returned whenever the tag or content is missing. Otherwise the content is
		// returned exactly as stored, separators included.
		string result = "invalid";
		if (static_stringparts.Length > file_tag_counter)
		{
			if (static_stringparts[file_tag_counter].Equals(thetag))
			{
				//now actually read the content of the item params
				if (static_stringparts.Length > file_tag_counter + 1)
				{
					result = "" + static_stringparts[file_tag_counter + 1];
				}else
				{
					Debug.LogError("no content left after tag: " + thetag);
				}
			}else
			{
				// A mismatched tag only logs here, without raising any_error, and "invalid" is
				// returned.
				Debug.LogError("no tag for " + thetag + ", instead has: " + static_stringparts[file_tag_counter]);
			}
		}else
		{
			Debug.LogError("no content space for tag: " + thetag);
			file_tag_counter ++;
			any_error = true;
		}
		if (progress_file_tag_counter_twice)
		{
			file_tag_counter ++;
			file_tag_counter ++;
		}
		return result;
	}
	
	public List<string> check_tag_and_read_stringlist(string thetag, bool progress_file_tag_counter_twice = true)
	{
		List<string> result = new List<string>();
		if (static_stringparts.Length > file_tag_counter)
		{
			if (static_stringparts[file_tag_counter].Equals(thetag))
			{
				//now actually read the content of the item params
				if (static_stringparts.Length > file_tag_counter + 1)
				{
					if (static_stringparts[file_tag_counter + 1].Length < 2) //it's possible that this tag just doesn't have entries
					{
						
					}else
					{
						// "a|b|~" gives ["a","b"]. An empty list written as "~" never gets here,
						// because it is shorter than two characters.
						static_2nd_stringparts = static_stringparts[file_tag_counter + 1].Split('|');
						for (int i = 0; i < static_2nd_stringparts.Length -1;i++)
						{
							result.Add("" + static_2nd_stringparts[i]);
						}
					}
				}else
				{
					Debug.LogError("no content left after tag: " + thetag);
					any_error = true;
				}
			}else
			{
				Debug.LogError("no tag for " + thetag + ", instead has: " + static_stringparts[file_tag_counter]);
				any_error = true;
			}
		}else
		{
			Debug.LogError("no content space for tag: " + thetag);
			file_tag_counter ++;
			any_error = true;
		}
		if (progress_file_tag_counter_twice)
		{
			file_tag_counter ++;
			file_tag_counter ++;
		}
		return result;
	}
	
	public List<List<string>> check_tag_and_read_2dim_stringlist(string thetag, bool progress_file_tag_counter_twice = true)
	{
		List<List<string>> result = new List<List<string>>();
		if (static_stringparts.Length > file_tag_counter)
		{
			if (static_stringparts[file_tag_counter].Equals(thetag))
			{
				//now actually read the content of the item params
				if (static_stringparts.Length > file_tag_counter + 1)
				{
					if (static_stringparts[file_tag_counter + 1].Length < 2) //it's possible that this tag just doesn't have entries
					{
						
					}else
					{
						static_2nd_stringparts = static_stringparts[file_tag_counter + 1].Split('@');
						// The piece after the last '@' (the "~") is skipped by the loop bound. An
						// empty row, such as "" between two '@', becomes an empty inner list.
						for (int parta = 0; parta < static_2nd_stringparts.Length -1;parta++)
						{
							result.Add(new List<string>());
							if (static_2nd_stringparts[parta].Length >= 2)
							{
								static_3rd_stringparts = static_2nd_stringparts[parta].Split('#');
								// Each row ends with '#', so splitting "x#y#" yields a trailing ""
								// that the bound drops.
								for (int partb = 0; partb < static_3rd_stringparts.Length -1;partb++)
								{
									result[result.Count -1].Add("" + static_3rd_stringparts[partb]);
								}
							}
						}
					}
				}else
				{
					Debug.LogError("no content left after tag: " + thetag);
					any_error = true;
				}
			}else
			{
				Debug.LogError("no tag for " + thetag + ", instead has: " + static_stringparts[file_tag_counter]);
				any_error = true;
			}
		}else
		{
			Debug.LogError("no content space for tag: " + thetag);
			file_tag_counter ++;
			any_error = true;
		}
		if (progress_file_tag_counter_twice)
		{
			file_tag_counter ++;
			file_tag_counter ++;
		}
		return result;
	}
	
	public List<List<int>> check_tag_and_read_2dim_intlist(string thetag, bool progress_file_tag_counter_twice = true)
	{
		List<List<int>> result = new List<List<int>>();
		if (static_stringparts.Length > file_tag_counter)
		{
			if (static_stringparts[file_tag_counter].Equals(thetag))
			{
				//now actually read the content of the item params
				if (static_stringparts.Length > file_tag_counter + 1)
				{
					if (static_stringparts[file_tag_counter + 1].Length < 2) //it's possible that this tag just doesn't have entries
					{
						
					}else
					{
						static_2nd_stringparts = static_stringparts[file_tag_counter + 1].Split('@');
						for (int parta = 0; parta < static_2nd_stringparts.Length -1;parta++)
						{
							result.Add(new List<int>());
							if (static_2nd_stringparts[parta].Length >= 2)
							{
								static_3rd_stringparts = static_2nd_stringparts[parta].Split('#');
								for (int partb = 0; partb < static_3rd_stringparts.Length -1;partb++)
								{
									// An unparseable value becomes 0 and raises any_error, so each
									// row keeps the same number of entries it was written with.
									if (int.TryParse(static_3rd_stringparts[partb], out helperresult))
									{
										result[result.Count -1].Add(0 + helperresult);
									}else
									{
										Debug.LogError("loading 2dim intlist from string but one element can't be parsed to int: " + static_3rd_stringparts[partb]);
										result[result.Count - 1].Add(0);
										any_error = true;
									}
								}
							}
						}
					}
				}else
				{
					Debug.LogError("no content left after tag: " + thetag);
					any_error = true;
				}
			}else
			{
				Debug.LogError("no tag for " + thetag + ", instead has: " + static_stringparts[file_tag_counter]);
				any_error = true;
			}
		}else
		{
			Debug.LogError("no content space for tag: " + thetag);
			file_tag_counter ++;
			any_error = true;
		}
		if (progress_file_tag_counter_twice)
		{
			file_tag_counter ++;
			file_tag_counter ++;
		}
		return result;
	}
	
	public List<int> check_tag_and_read_intlist(string thetag, bool progress_file_tag_counter_twice = true)
	{
		List<int> result = new List<int>();
		if (static_stringparts.Length > file_tag_counter)
		{
			if (static_stringparts[file_tag_counter].Equals(thetag))
			{
				//now actually read the content of the item params
				if (static_stringparts.Length > file_tag_counter + 1)
				{
					if (static_stringparts[file_tag_counter + 1].Length < 2) //it's possible that this tag just doesn't have entries
					{
						
					}else
					{
						static_2nd_stringparts = static_stringparts[file_tag_counter + 1].Split('|');
						for (int i = 0; i < static_2nd_stringparts.Length -1;i++)
						{
							// Bad entries become 0 rather than being dropped, so positions in the
							// list stay aligned with what was written.
							if (int.TryParse(static_2nd_stringparts[i], out helperresult))
							{
								result.Add(0 + helperresult);
							}else
							{
								Debug.LogError("loading intlist from string but one element can't be parsed to int: " + static_2nd_stringparts[i]);
								result.Add(0);
								any_error = true;
							}
							
						}
					}
				}else
				{
					Debug.LogError("no content left after tag: " + thetag);
					any_error = true;
				}
			}else
			{
				Debug.LogError("no tag for " + thetag + ", instead has: " + static_stringparts[file_tag_counter]);
				any_error = true;
			}
		}else
		{
			Debug.LogError("no content space for tag: " + thetag);
			file_tag_counter ++;
			any_error = true;
		}
		if (progress_file_tag_counter_twice)
		{
			file_tag_counter ++;
			file_tag_counter ++;
		}
		return result;
	}
	
	public List<List<List<bool>>> check_tag_and_read_3dim_boollist(string thetag, bool progress_file_tag_counter_twice = true)
	{
		List<List<List<bool>>> result = new List<List<List<bool>>>(); 
		if (static_stringparts.Length > file_tag_counter)
		{
			if (static_stringparts[file_tag_counter].Equals(thetag))
			{
				//now actually read the content of the item params
				if (static_stringparts.Length > file_tag_counter + 1)
				{
					if (static_stringparts[file_tag_counter + 1].Length < 2) //it's possible that this tag just doesn't have entries
					{
						
					}else
					{
						static_2nd_stringparts = static_stringparts[file_tag_counter + 1].Split('@');
						for (int parta = 0; parta < static_2nd_stringparts.Length -1;parta++)
						{
							result.Add(new List<List<bool>>());
							if (static_2nd_stringparts[parta].Length >= 2)
							{
								static_3rd_stringparts = static_2nd_stringparts[parta].Split('#');
								for (int partb = 0; partb < static_3rd_stringparts.Length -1; partb++)
								{
									result[result.Count -1].Add(new List<bool>());
									if (static_3rd_stringparts[partb].Length >= 2)
									{
										// This reuses static_4th_stringparts, the same array
										// read_rdm_level_from_string and the boost parser
										// overwrite.
										static_4th_stringparts = static_3rd_stringparts[partb].Split('|');
										for (int partc = 0; partc < static_4th_stringparts.Length -1; partc++)
										{
											// The comparison is case-sensitive. Unknown text is
											// stored as true and raises any_error, which keeps the
											// positions aligned.
											if (static_4th_stringparts[partc].Equals("TRUE"))
											{
												result[result.Count -1][result[result.Count -1].Count -1].Add(true);
											}else if (static_4th_stringparts[partc].Equals("FALSE"))
											{
												result[result.Count -1][result[result.Count -1].Count -1].Add(false);
											}else
											{
												Debug.LogError("loading boollist from string but one element can't be parsed to bool: " + static_4th_stringparts[partc]);
												result[result.Count -1][result[result.Count -1].Count -1].Add(true);
												any_error = true;
											}
										}
									}
								}
							}
						}
					}
				}else
				{
					Debug.LogError("no content left after tag: " + thetag);
					any_error = true;
				}
			}else
			{
				Debug.LogError("no tag for " + thetag + ", instead has: " + static_stringparts[file_tag_counter]);
				any_error = true;
			}
		}else
		{
			Debug.LogError("no content space for tag: " + thetag);
			file_tag_counter ++;
			any_error = true;
		}
		if (progress_file_tag_counter_twice)
		{
			file_tag_counter ++;
			file_tag_counter ++;
		}
		return result;
	}
	
	public List<bool> check_tag_and_read_boollist(string thetag, bool progress_file_tag_counter_twice = true)
	{
		List<bool> result = new List<bool>();
		if (static_stringparts.Length > file_tag_counter)
		{
			if (static_stringparts[file_tag_counter].Equals(thetag))
			{
				//now actually read the content of the item params
				if (static_stringparts.Length > file_tag_counter + 1)
				{
					if (static_stringparts[file_tag_counter + 1].Length < 2) //it's possible that this tag just doesn't have entries
					{
						
					}else
					{
						static_2nd_stringparts = static_stringparts[file_tag_counter + 1].Split('|');
						for (int i = 0; i < static_2nd_stringparts.Length -1;i++)
						{
							// Case-sensitive. "true" in lower case is not accepted here, unlike in
							// check_tag_and_read_bool.
							if (static_2nd_stringparts[i].Equals("TRUE"))
							{
								result.Add(true);
							}else if (static_2nd_stringparts[i].Equals("FALSE"))
							{
								result.Add(false);
							}else						
							{
								Debug.LogError("loading boollist from string but one element can't be parsed to bool: " + static_2nd_stringparts[i]);
								result.Add(true);
								any_error = true;
							}
						}
					}
				}else
				{
					Debug.LogError("no content left after tag: " + thetag);
					any_error = true;
				}
			}else
			{
				Debug.LogError("no tag for " + thetag + ", instead has: " + static_stringparts[file_tag_counter]);
				any_error = true;
			}
		}else
		{
			Debug.LogError("no content space for tag: " + thetag);
			file_tag_counter ++;
			any_error = true;
		}
		if (progress_file_tag_counter_twice)
		{
			file_tag_counter ++;
			file_tag_counter ++;
		}
		return result;
	}
	
	///////////////////////////////////////
	//random item data reading & writing
	///////////////////////////////////////
	
	public void turn_itemdata_to_string_to_append(Itemclass theitem, StringBuilder result, bool log_it)
	{
		// An str_req of 0 writes just the word "empty". turn_string_to_itemdata recognizes that
		// word and leaves the target item as it is.
		if (theitem.str_req == 0) // each item has this defined as > 0
		{
			result.Append("empty");
		}else
		{
			//actually writing some data
			result.Append("" + theitem.item_class + "#" + theitem.condition		+ "#" + theitem.prefix + "#" + theitem.suffix		+ "#" + theitem.fullname + "#" + theitem.identified );
			result.Append("#" + theitem.unid_fulltext 	+ "#" + theitem.curse 	+ "#" + theitem.fulltext + "#" + theitem.item_ID	+ "#" + theitem.price + "#" + theitem.str_req);
			result.Append("#" + theitem.dex_req 		+ "#" + theitem.str_plus + "#" + theitem.dex_plus + "#" + theitem.speed_plus	+ "#" + theitem.speed_malus + "#" + theitem.hp_boost);
			result.Append("#" + theitem.hp_regboost 	+ "#" + theitem.sp_boost + "#" + theitem.sp_regboost + "#" + theitem.res_elec	+ "#" + theitem.res_fire + "#" + theitem.res_cold);
			result.Append("#" + theitem.res_magic 		+ "#" + theitem.res_poison + "#" + theitem.res_drain + "#" + theitem.res_stone + "#" + theitem.res_crit + "#" + theitem.res_sleep);
			result.Append("#" +	theitem.res_paral 		+ "#" + theitem.res_dontuse1 + "#" + theitem.res_dontuse2 				+ "#" + theitem.AC_slice	+ "#" + theitem.AC_pierce);
			result.Append("#" +	theitem.AC_bludg 		+ "#" + theitem.evade_plus 	+ "#" + theitem.dam_slice_min 	+ "#" + theitem.dam_slice_max	+ "#" + theitem.dam_pierce_min	+ "#" + theitem.dam_pierce_max);
			result.Append("#"+ 	theitem.dam_bludg_min	+ "#" + theitem.dam_bludg_max 	+ "#" + theitem.dam_fire_min	+ "#" + theitem.dam_fire_max	+ "#" + theitem.dam_cold_min + "#" + theitem.dam_cold_max);
			result.Append("#"+ 	theitem.dam_cold_slow 	+ "#" + theitem.dam_elec_min 	+ "#" + theitem.dam_elec_max 	+ "#" + theitem.dam_magic_min	+ "#" + theitem.dam_magic_max + "#" + theitem.dam_poison_min);
			result.Append("#"+	theitem.dam_poison_max	+ "#" + theitem.dam_drain_min	+ "#" + theitem.dam_drain_max	+ "#" + theitem.cut_chance	+ "#" + theitem.stun_chance	+ "#" + theitem.stone_chance);
			result.Append("#"+	theitem.crit_chance		+ "#" + theitem.lifesteal_perc	+ "#" + theitem.undead_boost	+ "#" + theitem.basespeed	+ "#" + theitem.range + "#" + theitem.hit_boost);
			result.Append("#"+	theitem.hp_perkill 		+ "#" + theitem.sp_perkill 		+ "#" + theitem.speed_perkill);
			// The debug output repeats the 68 fields without the boosts, so both lists have to
			// change together.
			if (log_it)
			{
				Debug.Log("item string'd before boosts: " + theitem.item_class + "#" + theitem.condition		+ "#" + theitem.prefix + "#" + theitem.suffix		+ "#" + theitem.fullname + "#" + theitem.identified 
				          + "#" + theitem.unid_fulltext 	+ "#" + theitem.curse 	+ "#" + theitem.fulltext + "#" + theitem.item_ID	+ "#" + theitem.price + "#" + theitem.str_req
				          + "#" + theitem.dex_req 		+ "#" + theitem.str_plus + "#" + theitem.dex_plus + "#" + theitem.speed_plus	+ "#" + theitem.speed_malus + "#" + theitem.hp_boost
				          + "#" + theitem.hp_regboost 	+ "#" + theitem.sp_boost + "#" + theitem.sp_regboost + "#" + theitem.res_elec	+ "#" + theitem.res_fire + "#" + theitem.res_cold
				          + "#" + theitem.res_magic 		+ "#" + theitem.res_poison + "#" + theitem.res_drain + "#" + theitem.res_stone + "#" + theitem.res_crit + "#" + theitem.res_sleep
				          + "#" +	theitem.res_paral 		+ "#" + theitem.res_dontuse1 + "#" + theitem.res_dontuse2 				+ "#" + theitem.AC_slice	+ "#" + theitem.AC_pierce
				          + "#" +	theitem.AC_bludg 		+ "#" + theitem.evade_plus 	+ "#" + theitem.dam_slice_min 	+ "#" + theitem.dam_slice_max	+ "#" + theitem.dam_pierce_min	+ "#" + theitem.dam_pierce_max
				          + "#"+ 	theitem.dam_bludg_min	+ "#" + theitem.dam_bludg_max 	+ "#" + theitem.dam_fire_min	+ "#" + theitem.dam_fire_max	+ "#" + theitem.dam_cold_min + "#" + theitem.dam_cold_max
				          + "#"+ 	theitem.dam_cold_slow 	+ "#" + theitem.dam_elec_min 	+ "#" + theitem.dam_elec_max 	+ "#" + theitem.dam_magic_min	+ "#" + theitem.dam_magic_max + "#" + theitem.dam_poison_min
				          + "#"+	theitem.dam_poison_max	+ "#" + theitem.dam_drain_min	+ "#" + theitem.dam_drain_max	+ "#" + theitem.cut_chance	+ "#" + theitem.stun_chance	+ "#" + theitem.stone_chance
				          + "#"+	theitem.crit_chance		+ "#" + theitem.lifesteal_perc	+ "#" + theitem.undead_boost	+ "#" + theitem.basespeed	+ "#" + theitem.range + "#" + theitem.hit_boost
				          + "#"+	theitem.hp_perkill 		+ "#" + theitem.sp_perkill 		+ "#" + theitem.speed_perkill);
			}
			//boosts last, since those are the only ones that could include separators like # in one string
			if (theitem.boosts.Count > 0)
			{
				// Boosts form a 69th field of "type-ID-impact" entries joined by '*' with no
				// trailing '*'. Two boosts give, for example, "A-3-10*B-5-2". Without boosts the
				// record has exactly 68 fields.
				result.Append("#");
				for (int i = 0; i < theitem.boosts.Count; i++)
				{
					result.Append(theitem.boosts[i].boost_type + "-" + theitem.boosts[i].boost_ID + "-" + theitem.boosts[i].boost_impact);
					if (i < theitem.boosts.Count - 1)
					{
						result.Append("*");
					}
				}
			}
			
		}
	}
	
	public void turn_string_to_itemdata(string thestring, Itemclass theitem)
	{
		// The exact word "empty" leaves theitem unchanged.
		if (thestring.Equals("empty"))
		{
			//empty item has irrelevant fields, definitely of no use and also just means we're loading nothing here
		}else
		{
			static_item_stringparts = thestring.Split('#');
			
			//validate data is intact
			bool check = true;
			
			// Fewer than 68 pieces means the record is incomplete. 68 pieces is an item without
			// boosts, and 69 is an item with boosts.
			if (static_item_stringparts.Length <= 67)
			{
				check = false;
				Debug.LogError("loading itemclass string from array but array is not 68 entries long: " + thestring);
			}else
			{
				// Indices 9 to 67 must all parse as int before any field is assigned, so the
				// int.Parse calls below cannot throw for those indices. Each failing index is
				// logged separately.
				for (int i = 9; i < Mathf.Min(static_item_stringparts.Length, 68); i++)
				{
					int helpint = 0;
					if (int.TryParse(static_item_stringparts[i], out helpint))
					{
						//good
					}else
					{
						check = false;
						Debug.LogError("loading itemclass string from array but entry " + i + " is not INT parse-able: " + static_item_stringparts[i] + ". full string: " + thestring);
					}
				}
			}
			// Assignment is all or nothing: if the check fails, theitem keeps the values it had
			// before the call.
			if (check)
			{
				theitem.item_class					=			static_item_stringparts[0];
				theitem.condition					=			static_item_stringparts[1];
				theitem.prefix						=			static_item_stringparts[2];
				theitem.suffix						=			static_item_stringparts[3];
				theitem.fullname					=			static_item_stringparts[4];
				theitem.identified					=			static_item_stringparts[5];
				theitem.unid_fulltext				=			static_item_stringparts[6];
				theitem.curse						= 	int.Parse(static_item_stringparts[7]);
				theitem.fulltext					=			static_item_stringparts[8];
				theitem.item_ID						= 	int.Parse(static_item_stringparts[9]);
				theitem.price						= 	int.Parse(static_item_stringparts[10]);
				theitem.str_req						= 	int.Parse(static_item_stringparts[11]);
				theitem.dex_req						= 	int.Parse(static_item_stringparts[12]);
				theitem.str_plus					= 	int.Parse(static_item_stringparts[13]);
				theitem.dex_plus					= 	int.Parse(static_item_stringparts[14]);
				theitem.speed_plus					= 	int.Parse(static_item_stringparts[15]);
				theitem.speed_malus					= 	int.Parse(static_item_stringparts[16]);
				theitem.hp_boost					= 	int.Parse(static_item_stringparts[17]);
				theitem.hp_regboost					= 	int.Parse(static_item_stringparts[18]);
				theitem.sp_boost					= 	int.Parse(static_item_stringparts[19]);
				theitem.sp_regboost					= 	int.Parse(static_item_stringparts[20]);
				theitem.res_elec					= 	int.Parse(static_item_stringparts[21]);
				theitem.res_fire					= 	int.Parse(static_item_stringparts[22]);
				theitem.res_cold					= 	int.Parse(static_item_stringparts[23]);
				theitem.res_magic					= 	int.Parse(static_item_stringparts[24]);
				theitem.res_poison					= 	int.Parse(static_item_stringparts[25]);
				theitem.res_drain					= 	int.Parse(static_item_stringparts[26]);
				theitem.res_stone					= 	int.Parse(static_item_stringparts[27]);
				theitem.res_crit					= 	int.Parse(static_item_stringparts[28]);
				theitem.res_sleep					= 	int.Parse(static_item_stringparts[29]);
				theitem.res_paral					= 	int.Parse(static_item_stringparts[30]);
				theitem.res_dontuse1				= 	int.Parse(static_item_stringparts[31]);
				theitem.res_dontuse2				= 	int.Parse(static_item_stringparts[32]);
				theitem.AC_slice					= 	int.Parse(static_item_stringparts[33]);
				theitem.AC_pierce					= 	int.Parse(static_item_stringparts[34]);
				theitem.AC_bludg					= 	int.Parse(static_item_stringparts[35]);
				theitem.evade_plus					= 	int.Parse(static_item_stringparts[36]);
				theitem.dam_slice_min				= 	int.Parse(static_item_stringparts[37]);
				theitem.dam_slice_max				= 	int.Parse(static_item_stringparts[38]);
				theitem.dam_pierce_min				= 	int.Parse(static_item_stringparts[39]);
				theitem.dam_pierce_max				= 	int.Parse(static_item_stringparts[40]);
				theitem.dam_bludg_min				= 	int.Parse(static_item_stringparts[41]);
				theitem.dam_bludg_max				= 	int.Parse(static_item_stringparts[42]);
				theitem.dam_fire_min				= 	int.Parse(static_item_stringparts[43]);
				theitem.dam_fire_max				= 	int.Parse(static_item_stringparts[44]);
				theitem.dam_cold_min				= 	int.Parse(static_item_stringparts[45]);
				theitem.dam_cold_max				= 	int.Parse(static_item_stringparts[46]);
				theitem.dam_cold_slow				= 	int.Parse(static_item_stringparts[47]);
				theitem.dam_elec_min				= 	int.Parse(static_item_stringparts[48]);
				theitem.dam_elec_max				= 	int.Parse(static_item_stringparts[49]);
				theitem.dam_magic_min				= 	int.Parse(static_item_stringparts[50]);
				theitem.dam_magic_max				= 	int.Parse(static_item_stringparts[51]);
				theitem.dam_poison_min				= 	int.Parse(static_item_stringparts[52]);
				theitem.dam_poison_max				= 	int.Parse(static_item_stringparts[53]);
				theitem.dam_drain_min				= 	int.Parse(static_item_stringparts[54]);
				theitem.dam_drain_max				= 	int.Parse(static_item_stringparts[55]);
				theitem.cut_chance					= 	int.Parse(static_item_stringparts[56]);
				theitem.stun_chance					= 	int.Parse(static_item_stringparts[57]);
				theitem.stone_chance				= 	int.Parse(static_item_stringparts[58]);
				theitem.crit_chance					= 	int.Parse(static_item_stringparts[59]);
				theitem.lifesteal_perc				= 	int.Parse(static_item_stringparts[60]);
				theitem.undead_boost				= 	int.Parse(static_item_stringparts[61]);
				theitem.basespeed					= 	int.Parse(static_item_stringparts[62]);
				theitem.range						= 	int.Parse(static_item_stringparts[63]);
				theitem.hit_boost					= 	int.Parse(static_item_stringparts[64]);
				theitem.hp_perkill					= 	int.Parse(static_item_stringparts[65]);
				theitem.sp_perkill					= 	int.Parse(static_item_stringparts[66]);
				theitem.speed_perkill				= 	int.Parse(static_item_stringparts[67]);
				// The boosts list is replaced, so boosts already on theitem are dropped even when
				// the record carries none.
				theitem.boosts						=	new List<Itemclass.insignia_boosts>();
				// Only a record of exactly 69 pieces has its boosts read. Any other length of 68
				// or more loads as an item with an empty boost list.
				if (static_item_stringparts.Length == 69)
				{
					static_3rd_stringparts = static_item_stringparts[68].Split('*');
					for (int i = 0; i < static_3rd_stringparts.Length; i++)
					{
						static_4th_stringparts = static_3rd_stringparts[i].Split('-');
						int thefirstint = 0;
						int thesecondint = 0;
						// '&' runs both TryParse calls. A boost that fails is skipped with a
						// warning, and the other boosts are still added.
						if (int.TryParse(static_4th_stringparts[1], out thefirstint) &
						    int.TryParse(static_4th_stringparts[2], out thesecondint)
						    )
						{
							theitem.boosts.Add(new Itemclass.insignia_boosts(static_4th_stringparts[0],thefirstint,thesecondint));
						}else
						{
							Debug.LogWarning("unparseable boost detail in saved item: " + static_3rd_stringparts[i]);
						}
					}
				}
				
			}else
			{
				//loads nothing for safety, not logging any errors here
			}
		}
	}

	//this repackages a given 2dimensional intlist into a single string containing the data, can be used to save boardstates by layer for rdm dgns. separator_inner: make sure we never write it into the string itself at the "wrong" position, or you don't know the exact make_2dim_intlist_out_of_string-inverse operation. this converter is very handy for the later saving/loading process though. is NOT tag checked.
	public void make_string_out_of_2dim_intlist(List<List<int>> intlist, char separator_inner, char separator_outer)
	{
		// Separators go only between values, with none at the end. [[1,2],[3]] with '#' and '$'
		// gives "1#2$3", [[1],[],[2]] gives "1$$2", and an empty list gives "".
		static_stringbuilder = new StringBuilder("");
		for (int i = 0; i < intlist.Count; i++)
		{
			for (int ii = 0; ii < intlist[i].Count; ii++)
			{
				static_stringbuilder.Append("" + intlist[i][ii]);
				if (ii < intlist[i].Count - 1)
				{
					static_stringbuilder.Append(separator_inner);
				}
			}
			if (i < intlist.Count - 1)
			{
				static_stringbuilder.Append(separator_outer);
			}
		}
	}

	//this repackages a single string WITH separators like pound sign: # or dollar: $ into a 2dimensional intlist that we can directly assign to the rdm dgns
	public void make_2dim_intlist_out_of_string(string thesourcestring, char separator_inner, char separator_outer, List<List<int>> result)
	{
		//outer separation into n strings 
		static_item_stringparts = thesourcestring.Split(separator_outer);
		if (static_item_stringparts.Length > 0)
		{
			foreach(string thestring in static_item_stringparts)
			{
				result.Add(new List<int>());
				if (thestring.Length > 0)
				{
					//to avoid splitting issues
					//inner separation into outer_i times inner_i ints
					static_item_stringparts = thestring.Split(separator_inner);
					foreach(string thestring2 in static_item_stringparts)
					{
						// Empty pieces are skipped, so "1##2" reads as [1,2].
						if (thestring2.Length > 0)
						{
							//to avoid splitting issues
							int helpint = 0;
							if (int.TryParse(thestring2,out helpint))
							{
								result[result.Count - 1].Add(helpint);
							}else
							{
								Debug.LogError("loading rdm dgn layer related 2dim intlist from string but one element can't be parsed to int: " + thestring2);
								// An unparseable value becomes 0. Only a log entry marks it, and
								// no error flag is raised.
								result[result.Count - 1].Add(0);
							}
						}
					}
				}
			}
		}
	}

	//turn lightsourcelist to string & back
	//make_a_lightsource_list_out_of_string
	public void make_a_lightsource_list_out_of_string(string thesourcestring, char separator_inner, char separator_outer, List<LightsourceClass> result)
	{
		//outer separation into n strings 
		static_item_stringparts = thesourcestring.Split(separator_outer);
		if (static_item_stringparts.Length > 0)
		{
			foreach(string thestring in static_item_stringparts)
			{
				if (thestring.Length > 0)
				{
					// Each entry must hold posx, posy and intensity as ints at pieces 0 to 2. If
					// any of them fails, the whole light is skipped.
					static_item_stringparts = thestring.Split(separator_inner);
					int helpint1 = 0;
					int helpint2 = 0;
					int helpint3 = 0;
					if (int.TryParse(static_item_stringparts[0],out helpint1) &
					    int.TryParse(static_item_stringparts[1],out helpint2) &
					    int.TryParse(static_item_stringparts[2],out helpint3)
					    )
					{
						result.Add(new LightsourceClass(helpint1,helpint2,helpint3));
					}else
					{
						Debug.LogError("loading rdm dgn lightsources but one element can't be parsed to int: " + thestring);
					}
				}
			}
		}
	}

	public string make_a_string_out_of_lightsource_list(List<LightsourceClass> lslist, char separator_inner, char separator_outer)
	{
		string result = "";
		for (int i = 0; i < lslist.Count; i++)
		{
			// Lights (3,4,5) and (6,7,8) with '#' and '$' give "3#4#5$6#7#8", the form
			// make_a_lightsource_list_out_of_string reads.
			string helper = "" + lslist[i].posx + separator_inner + lslist[i].posy + separator_inner + lslist[i].intensity;
			result = result + helper;
			if (i < lslist.Count - 1)
			{
				result = result + separator_outer;
			}
		}
		return result;
	}

	//turn teleportpointlist to string & back
	//make_a_teleportpoint_list_out_of_string
	public void make_a_teleportpoint_list_out_of_string(string thesourcestring, char separator_inner, char separator_outer, List<TeleportpointClass> result)
	{
		//outer separation into n strings 
		static_item_stringparts = thesourcestring.Split(separator_outer);
		if (static_item_stringparts.Length > 0)
		{
			foreach(string thestring in static_item_stringparts)
			{
				if (thestring.Length > 0)
				{
					static_item_stringparts = thestring.Split(separator_inner);
					// Only the exact text "TRUE" gives true. Anything else reads as false.
					bool 	helpbool 	= static_item_stringparts[0].Equals("TRUE");
					string 	helpstring 	= static_item_stringparts[1];
					int		helpint1 = 0;
					int		helpint2 = 0;
					int		helpint3 = 0;
					int		helpint4 = 0;
					int		helpint5 = 0;
					if (int.TryParse(static_item_stringparts[2],out helpint1) &
					    int.TryParse(static_item_stringparts[3],out helpint2) &
					    int.TryParse(static_item_stringparts[4],out helpint3) &
					    int.TryParse(static_item_stringparts[5],out helpint4) &
					    int.TryParse(static_item_stringparts[6],out helpint5))
					{
						// The pieces reach the constructor in the order 2, 3, 0, 1, 5, 6, 4 (posx,
						// posy, flag, text, targetx, targety, targetmap). This mapping has to
						// follow any change to the writer's field order.
						result.Add(new TeleportpointClass(helpint1,helpint2,helpbool,helpstring,helpint4,helpint5,helpint3));
					}else
					{
						Debug.LogError("loading rdm dgn teleportpoint but one element can't be parsed to int: " + thestring);
					}
				}
			}
		}
	}

	public string make_a_string_out_of_teleportpoint_list(List<TeleportpointClass> tplist, char separator_inner, char separator_outer)
	{
		string result = "";
		for (int i = 0; i < tplist.Count; i++)
		{
			string helpstring = "TRUE";
			if (!tplist[i].outgoing)
			{
				helpstring = "FALSE";
			}
			// Seven pieces: outgoing flag, buttontext, posx, posy, targetmap, targetx, targety. A
			// buttontext containing '#', '$' or '!' breaks the split when the map is read back.
			string helper = "" + helpstring + separator_inner + tplist[i].buttontext  + separator_inner + tplist[i].posx + separator_inner + tplist[i].posy + separator_inner + tplist[i].targetmap
				+ separator_inner + tplist[i].targetx + separator_inner + tplist[i].targety ;
			result = result + helper;
			if (i < tplist.Count - 1)
			{
				result = result + separator_outer;
			}
		}
		return result;
	}

	//make monsterspawnerlist to string and back
	public string make_a_string_out_of_monsterspawner_list(List<MonsterSpawnerClass> mslist, char separator_inner, char separator_outer)
	{
		string result = "";
		for (int i = 0; i < mslist.Count; i++)
		{
			string helpstring = "TRUE";
			if (!mslist[i].spawner_active)
			{
				helpstring = "FALSE";
			}
			// Twenty pieces in this fixed order, with monstergroupname at index 8 and tag at index
			// 19. The reader maps every constructor argument by these indices.
			string helper = "" + helpstring + separator_inner + mslist[i].despawn_DAY_chance + separator_inner 
				+ mslist[i].despawn_min_distance_party_to_mgroup+  separator_inner+ mslist[i].despawn_min_distance_party_to_spawn  +  separator_inner 
					+mslist[i].despawn_NIGHT_chance  +  separator_inner  +mslist[i].max_around_at_one_time_DAY + separator_inner 
					+mslist[i].max_around_at_one_time_NIGHT  + separator_inner +mslist[i].maxever_spawnedgroups + separator_inner   + mslist[i].monstergroupname  + separator_inner 
					+ mslist[i].posx + separator_inner + mslist[i].posy + separator_inner + mslist[i].spawn_change_DAY + separator_inner 
					+mslist[i].spawn_change_NIGHT + separator_inner + mslist[i].spawn_radius_DAY +  separator_inner + mslist[i].spawn_radius_NIGHT  + separator_inner 
					+mslist[i].spawn_too_close_to_spawn_DAY  + separator_inner +mslist[i].spawn_too_close_to_spawn_NIGHT + separator_inner 
					+mslist[i].spawn_too_far_to_spawn_DAY + separator_inner+mslist[i].spawn_too_far_to_spawn_NIGHT  + separator_inner +mslist[i].tag ;
			result = result + helper;
			if (i < mslist.Count - 1)
			{
				result = result + separator_outer;
			}
		}
		return result;
	}
	public void make_a_monsterspawner_list_out_of_string(string thesourcestring, char separator_inner, char separator_outer, List<MonsterSpawnerClass> result)
	{
		//outer separation into n strings 
		static_item_stringparts = thesourcestring.Split(separator_outer);
		if (static_item_stringparts.Length > 0)
		{
			foreach(string thestring in static_item_stringparts)
			{
				if (thestring.Length > 0)
				{
					static_item_stringparts = thestring.Split(separator_inner);
					// Only "TRUE" gives an active spawner. The flag is set after construction,
					// because it is not among the constructor arguments.
					bool 	helpbool 	= static_item_stringparts[0].Equals("TRUE");
					
					int		helpint1 = 0;
					int		helpint2 = 0;
					int		helpint3 = 0;
					int		helpint4 = 0;
					int		helpint5 = 0;
					int		helpint6 = 0;
					int		helpint7 = 0;
					//0 bool
					//skip 8 which is a string
					string helpstring = static_item_stringparts[8];
					//
					int		helpint9  = 0;
					int		helpint10 = 0;
					int		helpint11 = 0;
					int		helpint12 = 0;
					int		helpint13 = 0;
					int		helpint14 = 0;
					int		helpint15 = 0;
					int		helpint16 = 0;
					int		helpint17 = 0;
					int		helpint18 = 0;
					//skip 19 which is string again
					string	helpstring2 = static_item_stringparts[19];
					// '&' runs every TryParse, so all the ints are assigned. If any one fails, the
					// whole spawner is skipped.
					if (int.TryParse(static_item_stringparts[1],out helpint1) &
					    int.TryParse(static_item_stringparts[2],out helpint2) &
					    int.TryParse(static_item_stringparts[3],out helpint3) &
					    int.TryParse(static_item_stringparts[4],out helpint4) &
					    int.TryParse(static_item_stringparts[5],out helpint5) &
					    int.TryParse(static_item_stringparts[6],out helpint6) &
					    int.TryParse(static_item_stringparts[7],out helpint7) &

					    int.TryParse(static_item_stringparts[9],out helpint9) &
					    int.TryParse(static_item_stringparts[10],out helpint10) &
					    int.TryParse(static_item_stringparts[11],out helpint11) &
					    int.TryParse(static_item_stringparts[12],out helpint12)&
					    int.TryParse(static_item_stringparts[13],out helpint13) &
					    int.TryParse(static_item_stringparts[14],out helpint14) &
					    int.TryParse(static_item_stringparts[15],out helpint15) &
					    int.TryParse(static_item_stringparts[16],out helpint16) &
					    int.TryParse(static_item_stringparts[17],out helpint17) &
					    int.TryParse(static_item_stringparts[18],out helpint18))
					{
						// The pieces reach the constructor in the order 19, 9, 10, 8, 1, 4, 3, 2,
						// 5, 6, 7, 15, 16, 17, 18, 11, 13, 12, 14. This mapping has to follow any
						// change to the writer's field order.
						result.Add(new MonsterSpawnerClass( helpstring2,  helpint9,  helpint10,  helpstring,  helpint1,  helpint4,  helpint3,  helpint2,  helpint5,  helpint6,  helpint7, helpint15, helpint16, helpint17,  helpint18,  helpint11,  helpint13,  helpint12,  helpint14));
						result[result.Count - 1].spawner_active = helpbool;
					}else
					{
						Debug.LogError("loading rdm dgn teleportpoint but one element can't be parsed to int: " + thestring);
					}
				}
			}
		}
	}
	public string make_a_string_out_of_tiledanger_list(List<TiledangerClass> tdlist, char separator_inner, char separator_outer)
	{
		string result = "";
		for (int i = 0; i < tdlist.Count; i++)
		{
			string helpstring = "TRUE";
			if (!tdlist[i].spregen_forbidden)
			{
				helpstring = "FALSE";
			}
			// Seven pieces: the spregen_forbidden flag, applicable_resistance, hploss_absolute,
			// hploss_permill, narrative, sploss_absolute, sploss_permill.
			string helper = "" + helpstring + separator_inner + tdlist[i].applicable_resistance + separator_inner 
				+ tdlist[i].hploss_absolute+  separator_inner+ tdlist[i].hploss_permill  +  separator_inner 
					+tdlist[i].narrative  +  separator_inner  +tdlist[i].sploss_absolute + separator_inner 
					+tdlist[i].sploss_permill ;
			result = result + helper;
			if (i < tdlist.Count - 1)
			{
				result = result + separator_outer;
			}
		}
		return result;
	}
	public void make_a_tiledanger_list_out_of_string(string thesourcestring, char separator_inner, char separator_outer, List<TiledangerClass> result)
	{
		//outer separation into n strings 
		static_item_stringparts = thesourcestring.Split(separator_outer);
		if (static_item_stringparts.Length > 0)
		{
			foreach(string thestring in static_item_stringparts)
			{
				if (thestring.Length > 0)
				{
					static_item_stringparts = thestring.Split(separator_inner);
					// Pieces 1 and 4 are kept as strings. Pieces 2, 3, 5 and 6 must parse as ints
					// or the whole entry is skipped.
					bool 	helpbool 	= 	static_item_stringparts[0].Equals("TRUE");
					string	helpstring = static_item_stringparts[1];
					int		helpint1 = 0;
					int		helpint2 = 0;
					//skip 4 which is string
					string helpstring2 = static_item_stringparts[4];
					int helpint5 = 0;
					int helpint6 = 0;
					if (int.TryParse(static_item_stringparts[2],out helpint1) &
					    int.TryParse(static_item_stringparts[3],out helpint2) &
					    int.TryParse(static_item_stringparts[5],out helpint5) &
					    int.TryParse(static_item_stringparts[6],out helpint6)
					    )
					{
						// The pieces reach the constructor in the order 4, 1, 2, 3, 5, 6, 0
						// (narrative first, flag last).
						result.Add(new TiledangerClass( helpstring2,  helpstring,  helpint1,  helpint2,  helpint5,  helpint6,  helpbool));
					}else
					{
						Debug.LogError("loading rdm dgn tiledanger but one element can't be parsed to int: " + thestring);
					}
				}
			}
		}
	}
}
