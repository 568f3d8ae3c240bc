/*
 * Builds the item type catalogue at boot and derives the weights used to pick base types at
 * random. initiate_my_stuff first fills itemtypes through new_itemtype, which pads any gap in the
 * ids with invalid placeholders so that each list position equals its id. Each new type then gets
 * its stats from chained setter calls, its techniques by item class, and its forbidden conditions
 * through the cloth and jewelry helpers. initiate_rarities then walks the finished list once and
 * builds three weight lists of the same length, plus their totals. Type ids must be added in
 * ascending order, and the weights must be built after the types.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The item type catalogue. The position in itemtypes is the item id (Itemclass.item_ID,
/// Lootclass.itemID, ImageReferencer.items_pics). ItemCreator rolls base types from the three
/// rarity lists built here, so their positions must match itemtypes too.
/// </summary>
public class ItemReferencer : MonoBehaviour {

	/// <summary>
	/// Indexed by item id, placeholders included. Whatever the inspector holds here is discarded,
	/// because initiate_itemtypes assigns a fresh list.
	/// </summary>
	public List<Itemtypeclass> itemtypes;

	// Weights per item id for the three price brackets of ItemCreator.conduct_one_roll_for_item
	// (maxgold up to 2000, up to 50000, above). The cum_ values are their sums.
	[HideInInspector] public List<int> rarities_low;
	[HideInInspector] public List<int> rarities_mid;
	[HideInInspector] public List<int> rarities_high;
	/// <summary>
	/// The totals are kept apart from the lists, so they are only correct right after
	/// initiate_rarities has run over the current itemtypes.
	/// </summary>
	[HideInInspector] public int cum_rarity_low;
	[HideInInspector] public int cum_rarity_med;
	[HideInInspector] public int cum_rarity_high;

	// Short class names as in Gamedata.shortnames_for_playerclasses, grouped by who may use what.
	private const string ALL_CLASSES = "fi ba ra ar ro mo cl ma dr wa kn sa be mm as pr ex ge wi wl av am";
	/// <summary>
	/// Every group is split on single spaces in new_itemtype, so entries must be separated by
	/// exactly one space; a double space would add an empty class name to itemclassesallowed. The
	/// order of ALL_CLASSES above also matters, because the insignia loop pairs its entries with
	/// insignia names by position.
	/// </summary>
	private const string LIGHTBLADE_USERS = "fi ba ra ar ro ma dr wa kn sa be mm as ge wi wl av am";
	private const string SWORD_USERS = "fi ba ra ar ro wa kn sa be mm as wl av";
	private const string GREATBLADE_USERS = "fi ba wa kn sa be av";
	private const string MACE_USERS = "fi ba ra ro cl dr wa kn sa be pr ex ge wl av";
	private const string MAUL_USERS = "fi ba cl wa kn be pr ex av";
	private const string AXE_USERS = "fi ba wa kn be av";
	private const string BOW_USERS = "fi ba ra ar ro wa kn sa be mm as av";
	private const string LONGBOW_USERS = "fi ra ar wa kn mm av";
	private const string LEATHER_USERS = "fi ba ra ar ro mo cl dr wa kn sa be mm as pr ex ge wl av";
	private const string MAIL_USERS = "fi ba ra ar cl wa kn sa be mm pr ex av";
	private const string PLATE_USERS = "fi cl wa kn sa be pr ex av";
	private const string HEAVYPLATE_USERS = "wa kn sa be av";
	private const string SHIELD_USERS = "fi ba ra cl wa kn sa be pr ex av";
	private const string BUCKLER_USERS = "fi ba ra ar ro cl wa kn sa be mm as pr ex av";
	private const string HELM_USERS = "fi ba ra ar ro cl wa kn sa be mm as pr ex av";
	private const string CASTER_USERS = "mo cl ma dr pr ex ge wi wl av am";

	/// <summary>
	/// Boot step 2 (SceneManagement), before ItemCreator.initiate_my_stuff, which reads the lists.
	/// </summary>
	public void initiate_my_stuff() {
		// initiate_rarities iterates itemtypes, so it has to run second; in the other order it
		// would weigh whatever list was there before.
		initiate_itemtypes();
		initiate_rarities();
	}

	/// <summary>
	/// One weight per item id from raritylow/raritymid/rarityhigh. Ids that are not valid weigh 0,
	/// so the weighted walk in ItemCreator never stops on them (id 0 excepted, which is valid).
	/// </summary>
	void initiate_rarities() {
		// The lists and totals are rebuilt from scratch, so calling initiate_my_stuff again does
		// not double the totals.
		rarities_low = new List<int>();
		rarities_mid = new List<int>();
		rarities_high = new List<int>();
		cum_rarity_low = 0;
		cum_rarity_med = 0;
		cum_rarity_high = 0;
		// One entry is added for every position, placeholders included, so all three lists stay as
		// long as itemtypes and index i is still item id i.
		for (int i = 0; i < itemtypes.Count; i++) {
			int low = 0;
			int mid = 0;
			int high = 0;
			if (itemtypes[i].valid_itemtype) {
				// Mathf.Max clamps a negative weight to 0, so the totals can only grow and a
				// running sum over the list never goes back down.
				low = Mathf.Max(0, itemtypes[i].raritylow);
				mid = Mathf.Max(0, itemtypes[i].raritymid);
				high = Mathf.Max(0, itemtypes[i].rarityhigh);
			}
			rarities_low.Add(low);
			rarities_mid.Add(mid);
			rarities_high.Add(high);
			// Worked example for the low bracket: id 0 gives 400, id 1 gives 350, placeholder id 2
			// gives 0 and id 3 gives 300, so cum_rarity_low is 1050 after id 3.
			cum_rarity_low += low;
			cum_rarity_med += mid;
			cum_rarity_high += high;
		}
	}

	/// <summary>
	/// Ids 0..389: 0-59 blades, 60-99 staves and blunt weapons, 100-122 axes, 123-179 ranged,
	/// 180-299 armour, 300-358 amulets, rings and a cape, 359-389 insignias; other ids are invalid
	/// placeholders. Ids the code names: 1, 3, 60, 107, 123, 180, 181, 283, 286, 291 starting gear
	/// (CharCreationHandler.add_default_playerstuff), the others where they are set.
	/// set_base_and_max_price(base, max): max caps what condition, prefix and suffix add;
	/// set_mana(min, max): the budget for magic prefixes and suffixes.
	/// </summary>
	void initiate_itemtypes() {
		// A new list, so ids start again at 0 and new_itemtype's checks on Count apply from the
		// beginning.
		itemtypes = new List<Itemtypeclass>();
		Itemtypeclass t;

		//------------------------------ blades ------------------------------
		// Id 0 is also ItemCreator's fallback item (condition "bent") and the stop of the weighted
		// walk on a roll of 0, so it must stay valid.
		t = new_itemtype(0, "knife", "1h blade", "all", LIGHTBLADE_USERS);
		// new_itemtype has already set defaults, so each setter call here only overwrites them. A
		// setter that is left out keeps its default, for example requirements of 1 and no armour.
		t.set_base_and_max_price(5, 30000); t.set_mana(0, 25); t.set_rarities(400, 60, 10);
		t.set_str_dex_req(2, 4); t.set_attack_range_and_speed(1, 75); t.set_cut_and_stun_chance(5, 0);
		t.set_damages_slice_pierce_bludg(1, 5, 1, 6, 0, 0);

		// itemtypes.Count is 1 here, which equals the id, so this type goes straight to position 1
		// with no padding.
		t = new_itemtype(1, "dagger", "1h blade", "all", LIGHTBLADE_USERS);
		t.set_base_and_max_price(12, 60000); t.set_mana(0, 40); t.set_rarities(350, 100, 30);
		t.set_str_dex_req(3, 7); t.set_attack_range_and_speed(1, 80); t.set_cut_and_stun_chance(6, 0);
		t.set_damages_slice_pierce_bludg(2, 7, 2, 9, 0, 0);

		// Count is 2 at this point, so new_itemtype first adds a placeholder at position 2 and
		// then puts the short sword at 3. The same happens before every id that skips numbers.
		t = new_itemtype(3, "short sword", "1h blade", "all", SWORD_USERS);
		t.set_base_and_max_price(25, 80000); t.set_mana(0, 40); t.set_rarities(300, 150, 50);
		t.set_str_dex_req(10, 8); t.set_attack_range_and_speed(1, 95); t.set_cut_and_stun_chance(8, 0);
		t.set_damages_slice_pierce_bludg(3, 12, 1, 6, 0, 0);

		t = new_itemtype(5, "long sword", "1h blade", "all", SWORD_USERS);
		t.set_base_and_max_price(90, 100000); t.set_mana(0, 50); t.set_rarities(150, 150, 80);
		t.set_str_dex_req(12, 9); t.set_attack_range_and_speed(1, 105); t.set_cut_and_stun_chance(10, 0);
		t.set_damages_slice_pierce_bludg(4, 18, 2, 8, 0, 0);

		t = new_itemtype(7, "sabre", "1h blade", "all", SWORD_USERS);
		t.set_base_and_max_price(120, 100000); t.set_mana(0, 50); t.set_rarities(80, 120, 70);
		t.set_str_dex_req(11, 12); t.set_attack_range_and_speed(1, 95); t.set_cut_and_stun_chance(12, 0);
		t.set_damages_slice_pierce_bludg(4, 17, 1, 5, 0, 0);

		t = new_itemtype(9, "broad sword", "1h blade", "all", SWORD_USERS);
		t.set_base_and_max_price(220, 120000); t.set_mana(0, 50); t.set_rarities(40, 120, 80);
		t.set_str_dex_req(14, 9); t.set_attack_range_and_speed(1, 110); t.set_cut_and_stun_chance(12, 2);
		t.set_damages_slice_pierce_bludg(6, 22, 0, 0, 1, 6);

		t = new_itemtype(12, "elven blade", "1h blade", "good", SWORD_USERS);
		// With a low weight of 0, this type can only come from the mid and high lists.
		t.set_base_and_max_price(1500, 150000); t.set_mana(10, 80); t.set_rarities(0, 30, 60);
		t.set_str_dex_req(10, 14); t.set_attack_range_and_speed(1, 85); t.set_cut_and_stun_chance(14, 0);
		t.set_damages_slice_pierce_bludg(6, 22, 3, 10, 0, 0);
		t.special_boosts.Add("dex@1@2");

		t = new_itemtype(15, "black blade", "1h blade", "evil", SWORD_USERS);
		t.set_base_and_max_price(1800, 150000); t.set_mana(10, 80); t.set_rarities(0, 20, 50);
		t.set_str_dex_req(13, 11); t.set_attack_range_and_speed(1, 100); t.set_cut_and_stun_chance(12, 0);
		t.set_damages_slice_pierce_bludg(7, 25, 2, 8, 0, 0);
		t.special_boosts.Add("lifesteal@2@4");

		t = new_itemtype(20, "two-handed sword", "2h blade", "all", GREATBLADE_USERS);
		t.set_base_and_max_price(180, 120000); t.set_mana(0, 50); t.set_rarities(100, 120, 60);
		t.set_str_dex_req(15, 8); t.set_attack_range_and_speed(1, 135); t.set_cut_and_stun_chance(15, 4);
		t.set_damages_slice_pierce_bludg(8, 32, 0, 0, 2, 8);

		// The samurai guild's item (NPCreferencer: Lootclass(22, "2h blade", ..., "masterwork", ...,
		// 425, 5300)): masterwork takes it to (900 + 150) * 240 / 100 = 2520.
		t = new_itemtype(22, "katana", "2h blade", "all", GREATBLADE_USERS);
		t.set_base_and_max_price(900, 120000); t.set_mana(0, 60); t.set_rarities(0, 40, 40);
		t.set_str_dex_req(12, 14); t.set_attack_range_and_speed(1, 115); t.set_cut_and_stun_chance(18, 0);
		t.set_damages_slice_pierce_bludg(9, 34, 3, 10, 0, 0);

		t = new_itemtype(25, "claymore", "2h blade", "all", GREATBLADE_USERS);
		t.set_base_and_max_price(650, 150000); t.set_mana(0, 60); t.set_rarities(20, 80, 60);
		t.set_str_dex_req(17, 9); t.set_attack_range_and_speed(1, 140); t.set_cut_and_stun_chance(16, 6);
		t.set_damages_slice_pierce_bludg(11, 40, 0, 0, 3, 10);

		t = new_itemtype(28, "flamberge", "2h blade", "all", GREATBLADE_USERS);
		// The weights are 0, 5 and 40, so this is one of the rarest rolls in the mid bracket.
		t.set_base_and_max_price(4000, 250000); t.set_mana(20, 100); t.set_rarities(0, 5, 40);
		t.set_str_dex_req(18, 12); t.set_attack_range_and_speed(1, 130); t.set_cut_and_stun_chance(20, 4);
		t.set_damages_slice_pierce_bludg(14, 48, 0, 0, 2, 8);
		t.special_boosts.Add("damfire@3@12");

		//------------------------------ staves and blunt weapons ------------------------------
		t = new_itemtype(60, "quarterstaff", "staff", "all", ALL_CLASSES);
		// ALL_CLASSES is split into every class name, so each class may use this staff. Because
		// the item class is "staff", new_itemtype does not forbid the wood conditions here.
		t.set_base_and_max_price(8, 60000); t.set_mana(0, 60); t.set_rarities(300, 100, 40);
		t.set_str_dex_req(5, 5); t.set_attack_range_and_speed(1, 110); t.set_cut_and_stun_chance(0, 4);
		t.set_damages_slice_pierce_bludg(0, 0, 0, 0, 3, 12);

		t = new_itemtype(62, "oak staff", "staff", "all", ALL_CLASSES);
		t.set_base_and_max_price(60, 80000); t.set_mana(5, 90); t.set_rarities(80, 100, 50);
		t.set_str_dex_req(7, 6); t.set_attack_range_and_speed(1, 115); t.set_cut_and_stun_chance(0, 6);
		t.set_damages_slice_pierce_bludg(0, 0, 0, 0, 4, 15);

		t = new_itemtype(64, "battle staff", "staff", "all", ALL_CLASSES);
		t.set_base_and_max_price(220, 100000); t.set_mana(0, 70); t.set_rarities(30, 90, 60);
		t.set_str_dex_req(11, 8); t.set_attack_range_and_speed(1, 120); t.set_cut_and_stun_chance(0, 8);
		t.set_damages_slice_pierce_bludg(0, 0, 0, 0, 6, 21);

		t = new_itemtype(66, "magus staff", "staff", "all", ALL_CLASSES);
		t.set_base_and_max_price(1200, 200000); t.set_mana(20, 150); t.set_rarities(0, 40, 60);
		t.set_str_dex_req(6, 6); t.set_attack_range_and_speed(1, 110); t.set_cut_and_stun_chance(0, 4);
		t.set_damages_slice_pierce_bludg(0, 0, 0, 0, 4, 14);
		t.special_boosts.Add("sp@5@10");

		t = new_itemtype(70, "club", "1h blunt", "all", ALL_CLASSES);
		t.set_base_and_max_price(4, 20000); t.set_mana(0, 20); t.set_rarities(400, 50, 5);
		t.set_str_dex_req(6, 3); t.set_attack_range_and_speed(1, 100); t.set_cut_and_stun_chance(0, 6);
		t.set_damages_slice_pierce_bludg(0, 0, 0, 0, 2, 10);
		// A club is "1h blunt", so new_itemtype has already forbidden ashwood and oakwood.
		// Replacing forbidcond with an empty list lifts that ban, which makes clubs the only blunt
		// type that can take the wood conditions.
		t.forbidcond = new List<string>();

		t = new_itemtype(72, "mace", "1h blunt", "all", MACE_USERS);
		t.set_base_and_max_price(45, 80000); t.set_mana(0, 40); t.set_rarities(200, 120, 40);
		t.set_str_dex_req(10, 5); t.set_attack_range_and_speed(1, 105); t.set_cut_and_stun_chance(0, 10);
		t.set_damages_slice_pierce_bludg(0, 0, 0, 0, 3, 15);

		t = new_itemtype(74, "war hammer", "1h blunt", "all", MACE_USERS);
		t.set_base_and_max_price(160, 100000); t.set_mana(0, 40); t.set_rarities(60, 110, 60);
		t.set_str_dex_req(13, 6); t.set_attack_range_and_speed(1, 115); t.set_cut_and_stun_chance(0, 14);
		t.set_damages_slice_pierce_bludg(0, 0, 0, 0, 5, 20);

		t = new_itemtype(76, "morning star", "1h blunt", "all", MACE_USERS);
		t.set_base_and_max_price(300, 100000); t.set_mana(0, 50); t.set_rarities(30, 100, 60);
		t.set_str_dex_req(13, 7); t.set_attack_range_and_speed(1, 110); t.set_cut_and_stun_chance(4, 12);
		t.set_damages_slice_pierce_bludg(0, 0, 2, 8, 4, 18);

		t = new_itemtype(78, "holy mace", "1h blunt", "good", MACE_USERS);
		t.set_base_and_max_price(1400, 150000); t.set_mana(10, 90); t.set_rarities(0, 25, 50);
		t.set_str_dex_req(12, 6); t.set_attack_range_and_speed(1, 105); t.set_cut_and_stun_chance(0, 12);
		t.set_damages_slice_pierce_bludg(0, 0, 0, 0, 6, 22);
		t.special_boosts.Add("undead@20@35");

		t = new_itemtype(80, "maul", "2h blunt", "all", MAUL_USERS);
		t.set_base_and_max_price(140, 100000); t.set_mana(0, 40); t.set_rarities(100, 100, 40);
		t.set_str_dex_req(16, 5); t.set_attack_range_and_speed(1, 145); t.set_cut_and_stun_chance(0, 20);
		t.set_damages_slice_pierce_bludg(0, 0, 0, 0, 8, 32);

		t = new_itemtype(82, "great hammer", "2h blunt", "all", MAUL_USERS);
		t.set_base_and_max_price(700, 150000); t.set_mana(0, 60); t.set_rarities(10, 60, 50);
		t.set_str_dex_req(18, 6); t.set_attack_range_and_speed(1, 150); t.set_cut_and_stun_chance(0, 25);
		t.set_damages_slice_pierce_bludg(0, 0, 0, 0, 12, 44);

		t = new_itemtype(84, "flail", "2h blunt", "all", MAUL_USERS);
		t.set_base_and_max_price(60, 80000); t.set_mana(0, 40); t.set_rarities(120, 80, 30);
		t.set_str_dex_req(13, 8); t.set_attack_range_and_speed(1, 130); t.set_cut_and_stun_chance(0, 12);
		t.set_damages_slice_pierce_bludg(0, 0, 0, 0, 6, 24);

		//------------------------------ axes ------------------------------
		t = new_itemtype(103, "woodsman's axe", "2h axe", "all", AXE_USERS);
		t.set_base_and_max_price(30, 60000); t.set_mana(0, 30); t.set_rarities(200, 60, 10);
		t.set_str_dex_req(12, 6); t.set_attack_range_and_speed(1, 130); t.set_cut_and_stun_chance(10, 2);
		t.set_damages_slice_pierce_bludg(6, 24, 0, 0, 1, 6);

		t = new_itemtype(107, "battle axe", "2h axe", "all", AXE_USERS);
		t.set_base_and_max_price(110, 100000); t.set_mana(0, 50); t.set_rarities(150, 120, 60);
		t.set_str_dex_req(13, 6); t.set_attack_range_and_speed(1, 135); t.set_cut_and_stun_chance(12, 4);
		t.set_damages_slice_pierce_bludg(8, 30, 0, 0, 2, 8);

		t = new_itemtype(110, "great axe", "2h axe", "all", AXE_USERS);
		t.set_base_and_max_price(500, 150000); t.set_mana(0, 60); t.set_rarities(20, 80, 60);
		t.set_str_dex_req(17, 7); t.set_attack_range_and_speed(1, 145); t.set_cut_and_stun_chance(14, 6);
		t.set_damages_slice_pierce_bludg(11, 42, 0, 0, 3, 10);

		t = new_itemtype(113, "executioner's axe", "2h axe", "evil", AXE_USERS);
		t.set_base_and_max_price(2500, 200000); t.set_mana(10, 80); t.set_rarities(0, 10, 40);
		t.set_str_dex_req(19, 8); t.set_attack_range_and_speed(1, 150); t.set_cut_and_stun_chance(20, 6);
		t.set_damages_slice_pierce_bludg(14, 52, 0, 0, 3, 10);
		t.special_boosts.Add("critchance@2@4");

		//------------------------------ ranged ------------------------------
		t = new_itemtype(123, "short bow", "ranged", "all", BOW_USERS);
		t.set_base_and_max_price(20, 60000); t.set_mana(0, 40); t.set_rarities(250, 100, 30);
		t.set_str_dex_req(5, 10); t.set_attack_range_and_speed(8, 110); t.set_cut_and_stun_chance(4, 0);
		t.set_damages_slice_pierce_bludg(0, 0, 2, 10, 0, 0);

		t = new_itemtype(125, "sling", "ranged", "all", ALL_CLASSES);
		// With a high weight of 0, the sling never appears in the top price bracket. As a "ranged"
		// type it keeps the wood conditions allowed.
		t.set_base_and_max_price(5, 20000); t.set_mana(0, 20); t.set_rarities(200, 20, 0);
		t.set_str_dex_req(3, 8); t.set_attack_range_and_speed(6, 100); t.set_cut_and_stun_chance(0, 3);
		t.set_damages_slice_pierce_bludg(0, 0, 0, 0, 1, 7);

		t = new_itemtype(127, "long bow", "ranged", "all", LONGBOW_USERS);
		t.set_base_and_max_price(130, 100000); t.set_mana(0, 50); t.set_rarities(100, 120, 60);
		t.set_str_dex_req(10, 12); t.set_attack_range_and_speed(11, 125); t.set_cut_and_stun_chance(6, 0);
		t.set_damages_slice_pierce_bludg(0, 0, 3, 15, 0, 0);

		t = new_itemtype(129, "composite bow", "ranged", "all", LONGBOW_USERS);
		t.set_base_and_max_price(600, 150000); t.set_mana(0, 60); t.set_rarities(10, 80, 60);
		t.set_str_dex_req(12, 14); t.set_attack_range_and_speed(12, 115); t.set_cut_and_stun_chance(8, 0);
		t.set_damages_slice_pierce_bludg(0, 0, 4, 19, 0, 0);

		t = new_itemtype(131, "crossbow", "ranged", "all", BOW_USERS);
		t.set_base_and_max_price(250, 100000); t.set_mana(0, 40); t.set_rarities(60, 80, 40);
		t.set_str_dex_req(9, 9); t.set_attack_range_and_speed(10, 150); t.set_cut_and_stun_chance(4, 5);
		t.set_damages_slice_pierce_bludg(0, 0, 6, 20, 0, 0);

		t = new_itemtype(133, "elven bow", "ranged", "good", LONGBOW_USERS);
		t.set_base_and_max_price(3000, 200000); t.set_mana(10, 90); t.set_rarities(0, 10, 40);
		t.set_str_dex_req(10, 16); t.set_attack_range_and_speed(13, 100); t.set_cut_and_stun_chance(8, 0);
		t.set_damages_slice_pierce_bludg(0, 0, 5, 22, 0, 0);

		t = new_itemtype(135, "great bow", "ranged", "all", LONGBOW_USERS);
		// With weights 0, 0 and 30, the great bow can only be rolled in the high bracket.
		t.set_base_and_max_price(9000, 300000); t.set_mana(10, 100); t.set_rarities(0, 0, 30);
		t.set_str_dex_req(18, 18); t.set_attack_range_and_speed(14, 120); t.set_cut_and_stun_chance(10, 2);
		t.set_damages_slice_pierce_bludg(0, 0, 8, 30, 0, 0);

		//------------------------------ body armour ------------------------------
		t = new_itemtype(180, "robe", "armor", "all", ALL_CLASSES);
		t.set_base_and_max_price(6, 40000); t.set_mana(0, 70); t.set_rarities(300, 60, 20);
		// No set_str_dex_req call is made, so the robe keeps the default requirements of 1 and 1
		// from new_itemtype.
		t.set_AC_slice_pierce_bludgeon(1, 0, 1);
		// The robe is neither staff nor ranged, so ashwood and oakwood are already forbidden. This
		// call adds seven more conditions, which leaves nine in forbidcond.
		forbid_for_cloth(t);

		t = new_itemtype(181, "leather armor", "armor", "all", LEATHER_USERS);
		t.set_base_and_max_price(20, 60000); t.set_mana(0, 40); t.set_rarities(250, 100, 30);
		t.set_str_dex_req(6, 1); t.set_AC_slice_pierce_bludgeon(3, 2, 4);

		t = new_itemtype(183, "padded armor", "armor", "all", LEATHER_USERS);
		t.set_base_and_max_price(12, 40000); t.set_mana(0, 30); t.set_rarities(200, 40, 5);
		t.set_str_dex_req(5, 1); t.set_AC_slice_pierce_bludgeon(2, 1, 4);
		forbid_for_cloth(t);

		t = new_itemtype(185, "studded leather", "armor", "all", LEATHER_USERS);
		t.set_base_and_max_price(70, 80000); t.set_mana(0, 40); t.set_rarities(150, 120, 40);
		t.set_str_dex_req(9, 1); t.set_AC_slice_pierce_bludgeon(5, 4, 5);
		// speedmalus and evadeplus start at 0 in new_itemtype, so only types that set them, like
		// this one, carry non-zero values.
		t.speedmalus = 2; t.evadeplus = -2;

		t = new_itemtype(190, "chain mail", "armor", "all", MAIL_USERS);
		t.set_base_and_max_price(180, 100000); t.set_mana(0, 40); t.set_rarities(100, 120, 60);
		t.set_str_dex_req(12, 1); t.set_AC_slice_pierce_bludgeon(9, 6, 5);
		t.speedmalus = 5; t.evadeplus = -5;

		t = new_itemtype(195, "scale mail", "armor", "all", MAIL_USERS);
		t.set_base_and_max_price(350, 120000); t.set_mana(0, 40); t.set_rarities(40, 100, 60);
		t.set_str_dex_req(14, 1); t.set_AC_slice_pierce_bludgeon(11, 9, 7);
		t.speedmalus = 7; t.evadeplus = -7;

		t = new_itemtype(200, "plate mail", "armor", "all", PLATE_USERS);
		t.set_base_and_max_price(900, 150000); t.set_mana(0, 50); t.set_rarities(10, 60, 60);
		t.set_str_dex_req(16, 1); t.set_AC_slice_pierce_bludgeon(16, 13, 10);
		t.speedmalus = 10; t.evadeplus = -12;

		// Loot of the fire acolyte (MonsterReferencer: Lootclass(204, "armor", ..., "good", ...,
		// 355, 3440)).
		t = new_itemtype(204, "silk robe", "armor", "all", ALL_CLASSES);
		t.set_base_and_max_price(250, 60000); t.set_mana(10, 120); t.set_rarities(40, 80, 40);
		t.set_AC_slice_pierce_bludgeon(2, 1, 2);
		t.special_boosts.Add("sp@3@6");
		forbid_for_cloth(t);

		// Only classes in CASTER_USERS are listed, so this is the only body armour here limited to
		// that group.
		t = new_itemtype(208, "archmage robe", "armor", "all", CASTER_USERS);
		t.set_base_and_max_price(2000, 200000); t.set_mana(40, 200); t.set_rarities(0, 20, 50);
		t.set_AC_slice_pierce_bludgeon(3, 2, 3);
		t.special_boosts.Add("sp@8@14");
		forbid_for_cloth(t);

		t = new_itemtype(210, "full plate", "armor", "all", HEAVYPLATE_USERS);
		t.set_base_and_max_price(3500, 250000); t.set_mana(0, 60); t.set_rarities(0, 15, 40);
		t.set_str_dex_req(19, 1); t.set_AC_slice_pierce_bludgeon(24, 20, 16);
		t.speedmalus = 14; t.evadeplus = -16;

		t = new_itemtype(212, "demon plate", "armor", "evil", HEAVYPLATE_USERS);
		t.set_base_and_max_price(6000, 250000); t.set_mana(10, 80); t.set_rarities(0, 5, 30);
		t.set_str_dex_req(18, 1); t.set_AC_slice_pierce_bludgeon(22, 18, 15);
		t.speedmalus = 10; t.evadeplus = -12;
		t.special_boosts.Add("lifesteal@1@3");

		//------------------------------ shields ------------------------------
		t = new_itemtype(230, "buckler", "shield", "all", BUCKLER_USERS);
		t.set_base_and_max_price(10, 40000); t.set_mana(0, 30); t.set_rarities(200, 60, 10);
		t.set_str_dex_req(5, 1); t.set_AC_slice_pierce_bludgeon(2, 3, 1);
		// The buckler sets a positive evadeplus, while the heavier shields below set 0 or a
		// negative value.
		t.evadeplus = 2;

		t = new_itemtype(232, "round shield", "shield", "all", SHIELD_USERS);
		t.set_base_and_max_price(40, 60000); t.set_mana(0, 40); t.set_rarities(150, 100, 30);
		t.set_str_dex_req(9, 1); t.set_AC_slice_pierce_bludgeon(4, 5, 3);

		t = new_itemtype(234, "kite shield", "shield", "all", SHIELD_USERS);
		t.set_base_and_max_price(160, 100000); t.set_mana(0, 40); t.set_rarities(60, 100, 50);
		t.set_str_dex_req(12, 1); t.set_AC_slice_pierce_bludgeon(7, 8, 5);
		t.speedmalus = 2;

		t = new_itemtype(236, "tower shield", "shield", "all", PLATE_USERS);
		t.set_base_and_max_price(600, 120000); t.set_mana(0, 50); t.set_rarities(10, 60, 50);
		t.set_str_dex_req(15, 1); t.set_AC_slice_pierce_bludgeon(10, 12, 8);
		t.speedmalus = 4; t.evadeplus = -4;

		//------------------------------ helms ------------------------------
		t = new_itemtype(240, "leather cap", "helm", "all", ALL_CLASSES);
		t.set_base_and_max_price(6, 30000); t.set_mana(0, 30); t.set_rarities(250, 60, 10);
		t.set_str_dex_req(2, 1); t.set_AC_slice_pierce_bludgeon(1, 1, 1);

		t = new_itemtype(242, "iron helm", "helm", "all", HELM_USERS);
		t.set_base_and_max_price(40, 60000); t.set_mana(0, 30); t.set_rarities(150, 100, 30);
		t.set_str_dex_req(9, 1); t.set_AC_slice_pierce_bludgeon(3, 3, 2);

		t = new_itemtype(244, "great helm", "helm", "all", PLATE_USERS);
		t.set_base_and_max_price(250, 100000); t.set_mana(0, 40); t.set_rarities(30, 90, 60);
		t.set_str_dex_req(13, 1); t.set_AC_slice_pierce_bludgeon(5, 5, 4);
		t.speedmalus = 1;

		t = new_itemtype(246, "circlet", "helm", "all", ALL_CLASSES);
		// The circlet sets no requirements or armour, so it keeps str and dex of 1 and armour of 0
		// from new_itemtype.
		t.set_base_and_max_price(120, 120000); t.set_mana(10, 100); t.set_rarities(30, 60, 60);

		//------------------------------ capes ------------------------------
		t = new_itemtype(250, "cloak", "cape", "all", ALL_CLASSES);
		t.set_base_and_max_price(8, 40000); t.set_mana(0, 60); t.set_rarities(250, 80, 30);
		t.set_AC_slice_pierce_bludgeon(1, 0, 1);
		forbid_for_cloth(t);

		t = new_itemtype(252, "fur cape", "cape", "all", ALL_CLASSES);
		t.set_base_and_max_price(35, 50000); t.set_mana(0, 40); t.set_rarities(100, 60, 20);
		t.set_AC_slice_pierce_bludgeon(1, 1, 2);
		t.special_boosts.Add("rescold@5@10");
		forbid_for_cloth(t);

		t = new_itemtype(254, "mantle", "cape", "all", ALL_CLASSES);
		t.set_base_and_max_price(400, 150000); t.set_mana(10, 120); t.set_rarities(10, 60, 60);
		t.set_AC_slice_pierce_bludgeon(2, 1, 2);
		forbid_for_cloth(t);

		//------------------------------ gloves ------------------------------
		t = new_itemtype(258, "leather gloves", "gloves", "all", ALL_CLASSES);
		t.set_base_and_max_price(6, 30000); t.set_mana(0, 40); t.set_rarities(250, 80, 30);
		t.set_AC_slice_pierce_bludgeon(1, 1, 0);

		t = new_itemtype(260, "gauntlets", "gloves", "all", HELM_USERS);
		t.set_base_and_max_price(80, 80000); t.set_mana(0, 30); t.set_rarities(80, 100, 40);
		t.set_str_dex_req(11, 1); t.set_AC_slice_pierce_bludgeon(2, 2, 2);

		t = new_itemtype(262, "silk gloves", "gloves", "all", ALL_CLASSES);
		t.set_base_and_max_price(150, 120000); t.set_mana(10, 100); t.set_rarities(20, 60, 50);
		t.set_AC_slice_pierce_bludgeon(0, 0, 1);
		forbid_for_cloth(t);

		//------------------------------ belts ------------------------------
		t = new_itemtype(266, "leather belt", "belt", "all", ALL_CLASSES);
		// Only the price, mana and weights are set, so this belt has no armour and requirements of
		// 1.
		t.set_base_and_max_price(5, 30000); t.set_mana(0, 40); t.set_rarities(250, 80, 30);

		t = new_itemtype(268, "studded belt", "belt", "all", ALL_CLASSES);
		t.set_base_and_max_price(45, 60000); t.set_mana(0, 50); t.set_rarities(100, 80, 30);
		t.set_AC_slice_pierce_bludgeon(1, 1, 1);

		t = new_itemtype(270, "girdle", "belt", "all", ALL_CLASSES);
		t.set_base_and_max_price(500, 150000); t.set_mana(10, 120); t.set_rarities(5, 40, 50);
		// The boost is added after the defaults. new_itemtype does not set special_boosts, so its
		// starting state comes from Itemtypeclass itself.
		t.special_boosts.Add("hp@3@6");

		//------------------------------ boots ------------------------------
		t = new_itemtype(283, "leather boots", "boots", "all", ALL_CLASSES);
		t.set_base_and_max_price(8, 40000); t.set_mana(0, 40); t.set_rarities(250, 80, 30);
		t.set_str_dex_req(2, 1); t.set_AC_slice_pierce_bludgeon(1, 1, 1);

		t = new_itemtype(286, "soft boots", "boots", "all", ALL_CLASSES);
		t.set_base_and_max_price(10, 40000); t.set_mana(0, 40); t.set_rarities(150, 60, 20);
		t.set_AC_slice_pierce_bludgeon(1, 0, 1);
		t.special_boosts.Add("evade@1@2");
		forbid_for_cloth(t);

		t = new_itemtype(289, "iron boots", "boots", "all", HELM_USERS);
		t.set_base_and_max_price(70, 60000); t.set_mana(0, 30); t.set_rarities(80, 100, 40);
		t.set_str_dex_req(11, 1); t.set_AC_slice_pierce_bludgeon(3, 3, 2);
		t.speedmalus = 1;

		t = new_itemtype(291, "sandals", "boots", "all", ALL_CLASSES);
		t.set_base_and_max_price(4, 30000); t.set_mana(0, 50); t.set_rarities(200, 40, 10);
		t.set_AC_slice_pierce_bludgeon(0, 0, 1);
		forbid_for_cloth(t);

		t = new_itemtype(294, "elven boots", "boots", "good", ALL_CLASSES);
		t.set_base_and_max_price(800, 150000); t.set_mana(10, 100); t.set_rarities(0, 30, 40);
		t.set_AC_slice_pierce_bludgeon(1, 1, 1);
		t.special_boosts.Add("speed@2@4");

		t = new_itemtype(297, "dark boots", "boots", "evil", ALL_CLASSES);
		t.set_base_and_max_price(900, 150000); t.set_mana(10, 120); t.set_rarities(0, 25, 40);
		t.set_AC_slice_pierce_bludgeon(2, 1, 2);
		t.special_boosts.Add("evade@2@4");

		//------------------------------ amulets and rings ------------------------------
		// One type each, named exactly "amulet" and "ring": ItemCreator.value_item lowers the
		// condition price of jewellery by these names, while the roll lowers it by item class, so
		// every amulet or ring type has to carry that name for prices to stay within the roll's
		// limits. Conditions, prefixes and suffixes make the variety.
		t = new_itemtype(300, "amulet", "amulet", "all", ALL_CLASSES);
		// At 500, 250 and 130, these are the largest weights in every bracket, which makes amulets
		// and rings the most frequent base types.
		t.set_base_and_max_price(40, 120000); t.set_mana(10, 120); t.set_rarities(500, 250, 130);
		// The wood conditions are already forbidden, so after this call forbidcond holds six
		// entries.
		forbid_for_jewelry(t);

		// Loot of the cute bunny (MonsterReferencer: Lootclass(310, "random", ..., 2275, 8550)).
		t = new_itemtype(310, "white cloak", "cape", "good", ALL_CLASSES);
		t.set_base_and_max_price(1200, 150000); t.set_mana(20, 160); t.set_rarities(0, 20, 40);
		t.set_AC_slice_pierce_bludgeon(2, 1, 2);
		t.special_boosts.Add("critchance@1@3");
		forbid_for_cloth(t);

		// Loot of the strange rat (MonsterReferencer: Lootclass(335, "ring", ..., "odd", ...)). The
		// prefix "odd" costs 5 mana, so maxmana must be at least 5.
		t = new_itemtype(335, "ring", "ring", "all", ALL_CLASSES);
		// These weights match the amulet's, so rings and amulets are equally likely in each
		// bracket.
		t.set_base_and_max_price(30, 150000); t.set_mana(10, 120); t.set_rarities(500, 250, 130);
		forbid_for_jewelry(t);

		//------------------------------ insignias ------------------------------
		// Made only by InsigniaCreator (ItemCreator never rolls them: weight 0, and "insignia" is
		// in none of its item class groups). One per player class at 359 + class id, wearable by
		// that class only; InsigniaCreator picks the one of the class an insignia is made for.
		string[] insignianames = new string[] { "fighter's badge", "bone fetish", "ranger's brooch", "archer's token", "thieves' mark", "prayer beads", "holy symbol", "mage's sigil", "druid's totem",
			"warrior's crest", "knight's seal", "samurai crest", "berserker's torc", "marksman's medal", "assassin's coin", "priest's icon", "exorcist's relic", "geomancer crystals", "wizard's seal", "warlock's pact",
			"avatar's emblem", "archmage's sigil" };
		// insignianames and this split both have 22 entries in the same order, so entry c pairs
		// the name with its class. Adding a name without adding a class would read past the end of
		// shortclassnames and throw.
		string[] shortclassnames = ALL_CLASSES.Split(' ');
		for (int c = 0; c < insignianames.Length; c++) {
			// Ids run from 359 to 380 with no gaps, so no padding is added inside the loop.
			// Passing one class name gives a one-entry itemclassesallowed.
			t = new_itemtype(359 + c, insignianames[c], "insignia", "all", shortclassnames[c]);
			// With set_rarities(0, 0, 0), every insignia adds 0 to all three totals even though
			// each one is valid.
			t.set_base_and_max_price(100, 100000); t.set_mana(0, 0); t.set_rarities(0, 0, 0);
			forbid_for_jewelry(t);
		}

		// Worn in slot 6, it lets its wearer's mana recover where the map blocks it.
		t = new_itemtype(389, "moonstone", "insignia", "all", ALL_CLASSES);
		t.set_base_and_max_price(2500, 100000); t.set_mana(0, 0); t.set_rarities(0, 0, 0);
		forbid_for_jewelry(t);
	}

	/// <summary>
	/// Adds the type for this id, first padding every lower id still missing with an invalid
	/// placeholder. Ids must come in ascending order. Requirements start at 1 (XML_Parser writes
	/// an item with str_req 0 as an empty slot), the lists start empty, and weapons get the
	/// attack techniques of their item class.
	/// </summary>
	Itemtypeclass new_itemtype(int id, string name, string itemclass, string alignment, string allowedclasses) {
		// An id below Count is already taken. In that case the error is logged and a detached
		// placeholder is returned, so the caller's setter calls change an object that is never put
		// into itemtypes. The existing entry stays unchanged.
		if (itemtypes.Count > id) {
			Debug.LogError("itemtype " + id + " (" + name + ") cannot be set as it already exists");
			return new_invalid_itemtype();
		}
		// Example: if Count is 6 and the id is 9, positions 6, 7 and 8 get placeholders. Count
		// then equals the id, and the new type is added at 9.
		while (itemtypes.Count < id) {
			itemtypes.Add(new_invalid_itemtype());
		}
		Itemtypeclass t = new Itemtypeclass(true);
		t.itemname = name;
		t.itemclass = itemclass;
		t.alignment = alignment;
		// The defaults are set before any class-specific step, so later setters and the wood rule
		// work on a fully set object. A price of 1 and requirements of 1 keep unset values above
		// zero.
		t.set_base_and_max_price(1, 1);
		t.set_mana(0, 0);
		t.set_str_dex_req(1, 1);
		t.set_attack_range_and_speed(0, 0);
		t.set_cut_and_stun_chance(0, 0);
		t.set_damages_slice_pierce_bludg(0, 0, 0, 0, 0, 0);
		t.set_AC_slice_pierce_bludgeon(0, 0, 0);
		t.speedmalus = 0;
		t.evadeplus = 0;
		// The lists must exist before set_weaponactions_of_itemclass and the wood rule below run,
		// since these replace the lists or add to them.
		t.forbidcond = new List<string>();
		t.forbidpre = new List<string>();
		t.forbidsuf = new List<string>();
		t.itemclassesallowed = new List<string>(allowedclasses.Split(' '));
		t.weaponactions = new List<string>();
		t.weaponactions_prof_req = new List<int>();
		// For a weapon class, this replaces the empty technique lists created just above. For any
		// other class, the lists stay empty.
		set_weaponactions_of_itemclass(t);
		// The wood conditions only fit staves, bows and clubs.
		if (!(itemclass.Equals("staff") || itemclass.Equals("ranged"))) {
			t.forbidcond.Add("ashwood");
			t.forbidcond.Add("oakwood");
		}
		// After the padding, Count equals the id, so Add puts the type exactly at its id.
		itemtypes.Add(t);
		return t;
	}

	/// <summary>
	/// The placeholder has empty lists rather than null ones, so it has the same shape as a real
	/// type. It gets no allowed classes, and the constructor flag false marks it apart from types
	/// built by new_itemtype.
	/// </summary>
	Itemtypeclass new_invalid_itemtype() {
		Itemtypeclass t = new Itemtypeclass(false);
		t.itemname = "N/A";
		t.alignment = "all";
		t.forbidcond = new List<string>();
		t.forbidpre = new List<string>();
		t.forbidsuf = new List<string>();
		t.itemclassesallowed = new List<string>();
		t.weaponactions = new List<string>();
		t.weaponactions_prof_req = new List<int>();
		return t;
	}

	/// <summary>
	/// Techniques by weapon class, each with the proficiency that unlocks it. Entry 0 needs 0
	/// (WeaponactionsReferencer.max_weaponaction_for_pl falls back to it), and at most 8 are shown.
	/// Names must be in WeaponactionsReferencer.weaponactions_data.
	/// </summary>
	void set_weaponactions_of_itemclass(Itemtypeclass t) {
		// The switch matches exact item class strings. Armour, shields, helms, capes, gloves,
		// belts, boots, jewellery and insignias fall to default and keep empty lists. Every case
		// starts at 0, has requirements that rise, and has at most seven techniques.
		switch (t.itemclass) {
			case "1h blade":
				set_weaponactions(t, new string[] { "ATTACK", "JAB", "SLICE", "PINPOINT", "STACCATO" }, new int[] { 0, 10, 25, 45, 65 });
				break;
			case "2h blade":
				set_weaponactions(t, new string[] { "ATTACK", "SWING", "SLASH", "THRUST", "LUNGE", "STRIKE" }, new int[] { 0, 10, 22, 36, 52, 70 });
				break;
			case "1h blunt":
				set_weaponactions(t, new string[] { "ATTACK", "SMASH", "CRUSH", "MAUL" }, new int[] { 0, 12, 30, 55 });
				break;
			case "2h blunt":
				set_weaponactions(t, new string[] { "ATTACK", "SMASH", "CRUSH", "MAUL", "OVERHEAD", "SPIN" }, new int[] { 0, 10, 24, 42, 62, 80 });
				break;
			case "2h axe":
				set_weaponactions(t, new string[] { "ATTACK", "CHOP", "MELEE", "CLEAVE", "BERZERK", "CROSS CHOP", "GORE STRIKE" }, new int[] { 0, 10, 20, 34, 48, 60, 75 });
				break;
			case "ranged":
				set_weaponactions(t, new string[] { "SHOOT", "QUICK SHOT", "AIMED SHOT", "STRONG SHOT", "TRI-SHOT", "BULLSEYE" }, new int[] { 0, 10, 22, 36, 55, 75 });
				break;
			case "staff":
				set_weaponactions(t, new string[] { "ATTACK", "SWING", "STRIKE", "SPIN" }, new int[] { 0, 12, 30, 55 });
				break;
			default:
				// not a weapon: no techniques
				break;
		}
	}

	void set_weaponactions(Itemtypeclass t, string[] actions, int[] profreqs) {
		// The arrays are copied into new lists, so later changes to one type's lists do not reach
		// other types of the same class. The two arrays must be the same length, because each
		// requirement is matched to its technique by index.
		t.weaponactions = new List<string>(actions);
		t.weaponactions_prof_req = new List<int>(profreqs);
	}

	// Cloth takes no metal or wood condition, and is not bent.
	void forbid_for_cloth(Itemtypeclass t) {
		// Because duplicates are skipped, a type that already forbids one of these keeps a single
		// copy of it.
		add_forbidden_conditions(t, "iron", "steel", "mithril", "adamantine", "diamond", "bent", "hellforged");
	}

	// Jewellery and insignias are not bent and not of metal grades meant for arms and armour.
	void forbid_for_jewelry(Itemtypeclass t) {
		add_forbidden_conditions(t, "iron", "steel", "bent", "hellforged");
	}

	/// <summary>
	/// The Contains check keeps forbidcond free of duplicates. For example, calling
	/// forbid_for_cloth twice on a robe still leaves nine entries, and conditions already present
	/// keep their original order.
	/// </summary>
	void add_forbidden_conditions(Itemtypeclass t, params string[] conds) {
		foreach (string c in conds) {
			if (!t.forbidcond.Contains(c)) {
				t.forbidcond.Add(c);
			}
		}
	}

	/// <summary>
	/// Start and Update do nothing, so the catalogue is only built when initiate_my_stuff is called
	/// from outside.
	/// </summary>
	void Start() {
	}

	void Update() {
	}
}
