using UnityEngine;
using System.Collections.Generic;

// the room templates the random dungeon creator (RdmDgnCreator) places. Each dungeon type (DgnTypeReferencer)
// names the room categories it draws from.
// matrix letters:
//	' ' empty, other rooms may use it		'.' space kept free around a room (corridors may run there)
//	'W' wall		'N' wall that never gets a feature		'L' wall with a lightsource
//	'O' '#' wall where corridors connect		'?' secret passage where corridors connect
//	'D' door inside a room		'F' floor		'E' entry/exit point (first one only)
//	'*' floor with a fine decoration		'@' floor with junk		'I' floor with an invisible lightsource
//	'S' treasure		'$' better treasure
//	'X' 'Y' 'Z' monster spawner		'1' '2' '3' monster spawner that may not be there		'!' boss spawner
// every room keeps a ring of '.' around its walls, so corridors can pass between rooms.
public class DgnRoomReferencer : MonoBehaviour
{
	private List<Dgn_room_Class> dgn_rooms = new List<Dgn_room_Class>();

	public class Dgn_room_Class
	{
		public string category;
		public List<string> matrix = new List<string>(); //one string per row, all rows of the same length
		public int probability_within_category;
		public bool ok_for_entrypoint; //holds an 'E', so the dungeon may start here
		public bool contains_boss; //holds a '!'
		public int temp_weighted_probability; //scratch value of RdmDgnCreator

		public Dgn_room_Class (string r_category, int r_probability, bool r_entry, bool r_boss, List<string> r_matrix)
		{
			category = r_category; probability_within_category = r_probability;
			ok_for_entrypoint = r_entry; contains_boss = r_boss;
			matrix = r_matrix;
		}

		//RdmDgnCreator flips and turns the matrix it is given, so it only ever gets copies
		public Dgn_room_Class copy ()
		{ return new Dgn_room_Class(category, probability_within_category, ok_for_entrypoint, contains_boss, new List<string>(matrix)); }
	}

	public DgnRoomReferencer() {}

	private void add_room (string category, int probability, bool entry, bool boss, params string[] rows)
	{
		List<string> matrix = new List<string>();
		foreach (string r in rows) { matrix.Add(r); }
		dgn_rooms.Add(new Dgn_room_Class(category, probability, entry, boss, matrix));
	}

	/// <summary>
	/// Copies of all rooms that belong to any of the given categories.
	/// </summary>
	public List<Dgn_room_Class> advise_possible_rooms (string[] categories)
	{
		List<Dgn_room_Class> rooms = new List<Dgn_room_Class>();
		List<string> wanted = new List<string>(categories);
		for (int p = 0; p < dgn_rooms.Count; p++)
		{ if (wanted.Contains(dgn_rooms[p].category)) { rooms.Add(dgn_rooms[p].copy()); } }
		if (rooms.Count == 0) { Debug.LogError("no dgn rooms for categories " + string.Join(",", categories)); }
		return rooms;
	}

	public void initiate_my_stuff()
	{
		dgn_rooms = new List<Dgn_room_Class>();

		//ENTRANCE: where the party arrives and leaves
		add_room("entrance", 10, true, false,
			".........",
			".WWWOWWW.",
			".WFFFFFW.",
			".WF*F*FW.",
			".OFFEFFO.",
			".WFFFFFW.",
			".WF@F@FW.",
			".WWWOWWW.",
			".........");
		add_room("entrance", 10, true, false,
			"...........",
			".WWWWLWWWW.",
			".WFFFFFFFW.",
			".OFFFEFFFO.",
			".WF@FFF*FW.",
			".WWW#WWWWW.",
			"...........");
		add_room("entrance", 10, true, false,
			"  .......  ",
			" ..WWOWW.. ",
			"..WWFFFWW..",
			".WWFFFFFWW.",
			".OFFFEFFFO.",
			".WWFFFFFWW.",
			"..WWF@FWW..",
			" ..WWOWW.. ",
			"  .......  ");

		//COMMON: small guarded rooms
		add_room("common", 10, false, false,
			".......",
			".WWOWW.",
			".WFFFW.",
			".OFXFO.",
			".WFFFW.",
			".WWOWW.",
			".......");
		add_room("common", 10, false, false,
			".........",
			".WWWOWWW.",
			".WFFFFFW.",
			".OF@XFSO.",
			".WFFFFFW.",
			".WWWOWWW.",
			".........");
		add_room("common", 10, false, false,
			".........",
			".WWWOWWW.",
			".WFFFFFW.",
			".WF*FFFW.",
			".LFFYFFO.",
			".WFFFF@W.",
			".WFFFFFW.",
			".WWW#WWW.",
			".........");
		add_room("common", 8, false, false,
			"...........",
			".WWWWOWWWW.",
			".WFFFFFF@W.",
			".OFFXFF1FO.",
			".WS@FFFFFW.",
			".WWWWOWWWW.",
			"...........");
		add_room("common", 6, false, false,
			".............",
			".WWWWWWOWWWW.",
			".OFFF2FFFFFO.",
			".WWWWWWWWWWW.",
			".............");

		//HALL: larger rooms
		add_room("hall", 10, false, false,
			".............",
			".WWWWWOWWWWW.",
			".WFFFFFFFFFW.",
			".WF*FFFFF*FW.",
			".LFFFYFFFFFL.",
			".OFFFFFZFFFO.",
			".LFFFFFFFFFL.",
			".WF*FFFFF*FW.",
			".WFFFFFFFFFW.",
			".WWWWWOWWWWW.",
			".............");
		add_room("hall", 8, false, false,
			".............",
			".WWWWWOWWWWW.",
			".WFFFFFFFFFW.",
			".WFNFFFFFNFW.",
			".WFFFFXFFFFW.",
			".OFF3FFFFFFO.",
			".WFFFFYFFFFW.",
			".WFNFFFFFNFW.",
			".WFFFFFFFFFW.",
			".WWWWWOWWWWW.",
			".............");

		//ORC: barracks, mess and guard rooms
		add_room("orc", 6, false, false,
			"...........",
			".WWWWOWWWW.",
			".W@FFFFF@W.",
			".WFXFFFYFW.",
			".OFFF*FFFO.",
			".WFYFFFXFW.",
			".W@FFFFF@W.",
			".WWWWOWWWW.",
			"...........");
		add_room("orc", 6, false, false,
			"...........",
			".WWWWLWWWW.",
			".W@@FFF@@W.",
			".OFFFXFFFO.",
			".WF**F**FW.",
			".WFFFFFFSW.",
			".WWW#WWWWW.",
			"...........");
		add_room("orc", 8, false, false,
			".........",
			".WWWOWWW.",
			".WFFFFFW.",
			".OF@Z@FO.",
			".WWWDWWW.",
			".WS@F@SW.",
			".WWWWWWW.",
			".........");

		add_room("orc", 10, false, false,
			".........",
			".WWWOWWW.",
			".W@FFF@W.",
			".OFFXFFO.",
			".W@FFF@W.",
			".WWWWWWW.",
			".........");
		add_room("orc", 8, false, false,
			".......",
			".WWOWW.",
			".WF@FW.",
			".OFYFO.",
			".WFFFW.",
			".WF*FW.",
			".WWOWW.",
			".......");

		//TREASURE: vaults
		add_room("treasure", 10, false, false,
			".........",
			".WWWOWWW.",
			".WFFFFFW.",
			".OFFXFFO.",
			".WWWDWWW.",
			".WS$F$SW.",
			".WWWWWWW.",
			".........");
		add_room("treasure", 6, false, false,
			".........",
			".WWW?WWW.",
			".WSFFF$W.",
			".?FF2FF#.",
			".WSF@FSW.",
			".WWWWWWW.",
			".........");

		//BOSS: one per dungeon at most
		add_room("boss", 10, false, true,
			"...........",
			".WWWWOWWWW.",
			".WF*FFF*FW.",
			".LFFFFFFFL.",
			".WFFF!FFFW.",
			".WFZFFFZFW.",
			".LFFFFFFFL.",
			".WF$FFF$FW.",
			".WWWWOWWWW.",
			"...........");
		add_room("boss", 10, false, true,
			"  .......  ",
			" ..WWOWW.. ",
			"..WWF$FWW..",
			".WWFFFFFWW.",
			".OFZF!FZFO.",
			".WWFFFFFWW.",
			"..WWF@FWW..",
			" ..WWOWW.. ",
			"  .......  ");

		//CRYPT: burial chambers and catacombs
		add_room("crypt", 10, false, false,
			"...........",
			".WWWWOWWWW.",
			".W@FFFFF@W.",
			".LFNFXFNFL.",
			".OFFFFFFFO.",
			".LFNFYFNFL.",
			".W*FFFFF*W.",
			".WWWWOWWWW.",
			"...........");
		add_room("crypt", 8, false, false,
			".........",
			".WWWOWWW.",
			".WFFFFFW.",
			".OF1FZFO.",
			".WFFFFFW.",
			".WWWDWWW.",
			".WSF@F$W.",
			".WWWWWWW.",
			".........");
		add_room("crypt", 8, false, false,
			".............",
			".WWWWWOWWWWW.",
			".O@F*FXF*F@O.",
			".WFFFFFFFFFW.",
			".WWWWW#WWWWW.",
			".............");

		//GNOME: small rooms, often reached through hidden passages
		add_room("gnome", 10, false, false,
			"...........",
			".WWW?WWWWW.",
			".W@FFFF@FW.",
			".?FFXFFFF#.",
			".WFFFFFY@W.",
			".WWWWW?WWW.",
			"...........");
		add_room("gnome", 8, false, false,
			".........",
			".WW#WWWW.",
			".WFFFFSW.",
			".#FXFFFW.",
			".WFFFF$W.",
			".WWWW?WW.",
			".........");
		add_room("gnome", 8, false, false,
			".............",
			".WWWWWWWWWWW.",
			".?FFF2FFFFF?.",
			".WWWWWOWWWWW.",
			".............");
		add_room("gnome", 10, false, false,
			".........",
			".WWW?WWW.",
			".WFFFFFW.",
			".WF@F*FW.",
			".#FFYFF?.",
			".WFFFFFW.",
			".WFF1FFW.",
			".WWW#WWW.",
			".........");
		add_room("gnome", 6, false, false,
			"...........",
			".WWWW#WWWW.",
			".W*FFFFF*W.",
			".?FFZFFFF?.",
			".WWWWDWWWW.",
			".W$FFFFFSW.",
			".WWWWWWWWW.",
			"...........");

		//CAVE: rough caverns
		add_room("cave", 10, false, false,
			"  .......  ",
			" ..WWOWW.. ",
			"..WWFFFWW..",
			".WWFFXFFWW.",
			".OFF@FFFFO.",
			".WWFFFFFWW.",
			"..WWFYFWW..",
			" ..WWOWW.. ",
			"  .......  ");
		add_room("cave", 8, false, false,
			"  .........  ",
			" ..WWWOWWW.. ",
			"..WWFFFFFWW..",
			".WWFXF*FFFWW.",
			".OFFFFFFFFFO.",
			".WWFFF1FFFWW.",
			"..WWFFFFFWW..",
			" ..WWWOWWW.. ",
			"  .........  ");
		add_room("cave", 8, false, false,
			"  .........  ",
			" ..WWWOWWW.. ",
			"..WWFFFFFWW..",
			".WWFF@FFFFWW.",
			".OFFFFZFFFFO.",
			".WWFFFFFF$WW.",
			"..WWFFYFFWW..",
			" ..WWWOWWW.. ",
			"  .........  ");
	}

	void Start () {
	}

	void Update () {
	}
}
