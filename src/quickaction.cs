/// <summary>
/// Holds an action's name, type, skill or spell number, and level.
/// </summary>
public class quickaction {

	public string actionname;
	public string actiontype;
	public int skillspellnumber;
	public int skillspelllevel;
}
