/*
 * Holds a fixed lookup table of tile properties for 13 tilesets of 400 tiles each: a text
 * description, a walkable flag, a bridge flag and an integer lookthrough value. initiate_my_stuff
 * first fills every slot with defaults. It then overwrites chosen entries in passes, in this
 * order: descriptions, lookthrough, walkability, bridges. A later write to the same tile replaces
 * an earlier one. The four give_ methods each read one property by tileset and tile id, logging an
 * error and returning the default when an id is out of range. initiate_my_stuff must run before
 * any give_ call, because until then tile_data is null and the range check itself throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileParameters : MonoBehaviour
{
    /// <summary>
    /// Mutable record for one tile. Only initiate_my_stuff creates these, and it then changes them
    /// field by field. Every tile therefore starts with the same defaults (empty description, not
    /// walkable, not a bridge, lookthrough 0) and keeps them unless some later assignment touches
    /// it.
    /// </summary>
    private class Tileproperties
    {
        /// <summary>
        /// Returned by give_tile_description. Tiles that no pass names keep string.Empty, which is
        /// also what the getter returns for an invalid id.
        /// </summary>
        public string lookdescription;
        /// <summary>
        /// Read by give_tile_walkproperty; stays false unless a walkability loop or single
        /// assignment sets it.
        /// </summary>
        public bool walkable;
        /// <summary>
        /// Only the final pass of initiate_my_stuff sets this true, and only for ranges in tileset
        /// 3; every other tileset keeps false.
        /// </summary>
        public bool bridge;
        /// <summary>
        /// Only stored and returned here. The shown data uses values from 0 to 100: in tileset 5,
        /// mountains and volcanoes get 100 and rocks get 0. Unset tiles keep 0.
        /// </summary>
        public int lookthrough;
        /// <summary>
        /// Parameter order is description, walkable, bridge, lookthrough; initiate_my_stuff passes
        /// string.Empty, false, false, 0 for every tile.
        /// </summary>
        public Tileproperties(string ld, bool wa, bool br, int lt)
        {
            lookdescription = ld;
            walkable = wa;
            bridge = br;
            lookthrough = lt;
        }
    }

    /// <summary>
    /// After initiate_my_stuff, the outer index is the tileset (0 to 12) and the inner index is the
    /// tile id (0 to 399). Before that call it is null.
    /// </summary>
    List<List<Tileproperties>> tile_data;

    /// <summary>
    /// Assigns nothing, so tile_data stays null until initiate_my_stuff runs.
    /// </summary>
    public TileParameters()
    {
    }

    /// <summary>
    /// Rebuilds the whole table from scratch. A second call discards the old lists with any values
    /// changed on them and produces the same contents again. Within a tileset, broad loops come
    /// before single overrides, so moving a specific assignment above the loop that covers its id
    /// would let the loop overwrite it.
    /// </summary>
    public void initiate_my_stuff()
    {

        tile_data = new List<List<Tileproperties>>();


        // All 13 tilesets get 400 default entries first, so every index 0 to 399 in sets 0 to 12
        // is valid for the passes below. Tileset 9 is never assigned anything, so it keeps only
        // the defaults.
        for (int k = 0; k < 13; k ++)
        {
            // A new Tileproperties object per slot, so changing one tile never alters another.
            List<Tileproperties> imlist = new List<Tileproperties>();
            for (int i = 0; i < 400; i++)
            {
                imlist.Add(new Tileproperties(string.Empty, false, false, 0));
            }
            tile_data.Add(imlist);
        }

        //setting lookdescriptions
        //starting with forest TILESET 0
        for (int t = 0; t < 16; t++)
        {
            // Tiles 0 to 15 all start as coastline. The lines below then replace 2, 8, 11 and 14
            // with river mouths, so this loop has to stay above them.
            tile_data[0][t].lookdescription = "grassy coastline";
        }
        tile_data[0][2].lookdescription = "a river mouth";
        tile_data[0][8].lookdescription = "a river mouth";
        tile_data[0][11].lookdescription = "a river mouth";
        tile_data[0][14].lookdescription = "a river mouth";
        tile_data[0][18].lookdescription = "a lair";
        tile_data[0][19].lookdescription = "a lair";
        tile_data[0][44].lookdescription = "a river";
        tile_data[0][47].lookdescription = "a river";
        tile_data[0][50].lookdescription = "a river";
        tile_data[0][54].lookdescription = "a river mouth";
        tile_data[0][60].lookdescription = "a river mouth";
        tile_data[0][63].lookdescription = "a river mouth";
        tile_data[0][66].lookdescription = "a river mouth";
        tile_data[0][70].lookdescription = "a dirt road";
        tile_data[0][72].lookdescription = "a dirt road";
        tile_data[0][79].lookdescription = "a dirt road";
        tile_data[0][81].lookdescription = "a dirt road";
        tile_data[0][84].lookdescription = "a paved road";
        tile_data[0][85].lookdescription = "a paved road";
        tile_data[0][86].lookdescription = "a paved road";
        tile_data[0][87].lookdescription = "a paved road";
        tile_data[0][90].lookdescription = "a desert road";
        tile_data[0][92].lookdescription = "a desert road";
        tile_data[0][99].lookdescription = "a desert road";
        tile_data[0][101].lookdescription = "a desert road";
        tile_data[0][104].lookdescription = "a paved road";
        tile_data[0][105].lookdescription = "a paved road";
        tile_data[0][106].lookdescription = "a paved road";
        tile_data[0][107].lookdescription = "a paved road";

        //dungeon  TILESET 1
        tile_data[1][0].lookdescription = "a window";
        tile_data[1][5].lookdescription = "a barred window";
        tile_data[1][6].lookdescription = "a window";
        // Tileset 1 descriptions are sparse: ids left out here, such as 1 to 4 or 17, keep the
        // empty string.
        tile_data[1][8].lookdescription = "stairs leading up";
        tile_data[1][9].lookdescription = "stairs leading down";
        tile_data[1][10].lookdescription = "swinging doors";
        tile_data[1][11].lookdescription = "a door";
        tile_data[1][12].lookdescription = "an opening";
        tile_data[1][13].lookdescription = "a broken door";
        tile_data[1][14].lookdescription = "decorative armor";
        tile_data[1][15].lookdescription = "a decorative water fountain";
        tile_data[1][16].lookdescription = "a barred window";
        tile_data[1][18].lookdescription = "stairs leading up";
        tile_data[1][19].lookdescription = "stairs leading down";
        tile_data[1][24].lookdescription = "a door";
        tile_data[1][25].lookdescription = "a door";
        tile_data[1][26].lookdescription = "an opening";
        tile_data[1][27].lookdescription = "a broken door";
        tile_data[1][28].lookdescription = "a temple front";
        tile_data[1][32].lookdescription = "a door";
        tile_data[1][33].lookdescription = "a stone arch";
        tile_data[1][34].lookdescription = "a broken door";
        tile_data[1][35].lookdescription = "a steelbar door with a skull";
        tile_data[1][36].lookdescription = "a stone arch with a skull";
        tile_data[1][37].lookdescription = "a broken steel skull door";
        tile_data[1][38].lookdescription = "a door";
        tile_data[1][39].lookdescription = "a wooden opening";
        tile_data[1][40].lookdescription = "a broken door";
        tile_data[1][41].lookdescription = "a door";
        tile_data[1][42].lookdescription = "a stone opening";
        tile_data[1][43].lookdescription = "a broken door";
        tile_data[1][44].lookdescription = "stairs leading up";
        tile_data[1][45].lookdescription = "stairs leading down"; 
        tile_data[1][46].lookdescription = "a walled up doorway";
        tile_data[1][47].lookdescription = "stairs leading up";
        tile_data[1][48].lookdescription = "stairs leading down";
        tile_data[1][49].lookdescription = "a walled up doorway";
        tile_data[1][50].lookdescription = "stairs leading up";
        tile_data[1][51].lookdescription = "stairs leading down";
        tile_data[1][52].lookdescription = "a walled up doorway";
        tile_data[1][58].lookdescription = "skeletal remains";
        tile_data[1][88].lookdescription = "a door";
        tile_data[1][90].lookdescription = "a stone doorway";
        tile_data[1][92].lookdescription = "a stone doorway";
        tile_data[1][94].lookdescription = "a stone doorway";
        tile_data[1][96].lookdescription = "a stone doorway";
        tile_data[1][98].lookdescription = "a stone doorway";
        tile_data[1][100].lookdescription = "a stone doorway";
        tile_data[1][114].lookdescription = "a stone doorway";
        tile_data[1][116].lookdescription = "a stone doorway";
        tile_data[1][145].lookdescription = "skeletal remains";
        tile_data[1][165].lookdescription = "skeletal remains";
        
        
        //town TILESET 2
        tile_data[2][0].lookdescription = "a mine";
        tile_data[2][1].lookdescription = "a mine";
        tile_data[2][2].lookdescription = "a mine";
        tile_data[2][3].lookdescription = "a tomb";
        tile_data[2][4].lookdescription = "a fortress";
        tile_data[2][5].lookdescription = "a castle";
        tile_data[2][6].lookdescription = "a castle";
        tile_data[2][7].lookdescription = "a tower";
        tile_data[2][8].lookdescription = "a hut";
        tile_data[2][9].lookdescription = "a hut";
        tile_data[2][10].lookdescription = "a hut";
        tile_data[2][11].lookdescription = "a hut";
        tile_data[2][12].lookdescription = "a tunnel";
        tile_data[2][13].lookdescription = "a tunnel";
        tile_data[2][14].lookdescription = "a city";
        tile_data[2][15].lookdescription = "a settlement";
        tile_data[2][16].lookdescription = "a narrow hole or lair";
        tile_data[2][17].lookdescription = "a narrow hole or lair";
        tile_data[2][18].lookdescription = "a narrow hole or lair";
        tile_data[2][19].lookdescription = "a castle";
        tile_data[2][20].lookdescription = "an eery skull";
        tile_data[2][21].lookdescription = "an eery skull";
        tile_data[2][22].lookdescription = "an eery skull";
        tile_data[2][23].lookdescription = "a castle";
        tile_data[2][24].lookdescription = "a sandstone house";
        tile_data[2][25].lookdescription = "a ladder";
        tile_data[2][26].lookdescription = "a ladder";
        tile_data[2][27].lookdescription = "a tower";
        tile_data[2][28].lookdescription = "a mine shaft";
        tile_data[2][29].lookdescription = "a mine shaft";
        tile_data[2][30].lookdescription = "stairs leading down";
        tile_data[2][31].lookdescription = "stairs leading up";
        tile_data[2][32].lookdescription = "stairs leading down";
        tile_data[2][33].lookdescription = "stairs leading up";
        tile_data[2][34].lookdescription = "stairs leading down";
        tile_data[2][35].lookdescription = "a door";
        tile_data[2][36].lookdescription = "a barricaded door";
        tile_data[2][37].lookdescription = "a steelbar door";
        tile_data[2][38].lookdescription = "a door";
        tile_data[2][39].lookdescription = "a door with a skull";
        tile_data[2][40].lookdescription = "an eery skull";
        tile_data[2][41].lookdescription = "an eery skull";
        tile_data[2][42].lookdescription = "an eery skull";
        tile_data[2][43].lookdescription = "a heavy door";
        tile_data[2][44].lookdescription = "a passageway";
        tile_data[2][45].lookdescription = "a minotaur door";
        tile_data[2][46].lookdescription = "a fortified door";
        tile_data[2][47].lookdescription = "a minotaur door";
        tile_data[2][48].lookdescription = "a door";
        tile_data[2][49].lookdescription = "a broken door";
        tile_data[2][50].lookdescription = "a door";
        tile_data[2][51].lookdescription = "a steelbar door";
        tile_data[2][52].lookdescription = "a door";
        tile_data[2][53].lookdescription = "a broken door";
        tile_data[2][54].lookdescription = "an icy cave";
        tile_data[2][55].lookdescription = "a group of huts";
        tile_data[2][56].lookdescription = "a small door";
        tile_data[2][57].lookdescription = "a magic portal";
        // add_descr_to_tiles writes its strings to consecutive ids. These six strings starting at
        // 58 fill tiles 58 ("stairs down") through 63 ("an entrance").
        add_descr_to_tiles(2, 58,"stairs down", "stairs up", "stairs", "an archway", "stairs", "an entrance");

        //wilderness TILESET 3
        for (int v = 0; v < 15; v++)
        {
            tile_data[3][v].lookdescription = "a river";
        }
        for (int v = 20; v < 35; v++)
        {
            tile_data[3][v].lookdescription = "a paved road";
        }
        for (int v = 40; v < 55; v++)
        {
            tile_data[3][v].lookdescription = "a dirt road";
        }
        for (int v = 55; v < 60; v++)
        {
            tile_data[3][v].lookdescription = "a rope bridge";
        }
        for (int v = 60; v < 66; v++)
        {
            tile_data[3][v].lookdescription = "a stone bridge";
        }
        for (int v = 66; v < 78; v++)
        {
            tile_data[3][v].lookdescription = "a wood fence";
        }
        // These two overwrite ids already set to "a wood fence" by the loop above, so they must
        // come after it. 68 and 69 are also the only fence ids the walkability pass makes
        // walkable.
        tile_data[3][68].lookdescription = "a fence gate";
        tile_data[3][69].lookdescription = "a fence gate";
        // Id 79 sits between the fence range 66 to 77 and the bridge range 80 to 85. Id 78 gets no
        // description, yet it is made walkable later.
        tile_data[3][79].lookdescription = "a rope bridge";
        for (int v = 80; v < 86; v++)
        {
            tile_data[3][v].lookdescription = "a bridge";
        }
        for (int v = 86; v < 92; v++)
        {
            tile_data[3][v].lookdescription = "a bar";
        }
        for (int v = 92; v < 98; v++)
        {
            tile_data[3][v].lookdescription = "a wooden bridge";
        }
        tile_data[3][98].lookdescription = "an iron fence";
        tile_data[3][99].lookdescription = "an iron fence";
        tile_data[3][392].lookdescription = "a hut";
        tile_data[3][393].lookdescription = "a hut";
        tile_data[3][394].lookdescription = "a hut";
        tile_data[3][395].lookdescription = "a hut";
        tile_data[3][396].lookdescription = "a lair";
        tile_data[3][397].lookdescription = "a lair";
        tile_data[3][398].lookdescription = "a lair";
        tile_data[3][399].lookdescription = "a barricaded mine";

        //objects TILESET 4
        tile_data[4][0].lookdescription = "a broken chest";
        // Chest ids 0 to 16 all fall inside the objects walkable range 0 to 22 set further down.
        tile_data[4][1].lookdescription = "a small wooden chest";
        tile_data[4][2].lookdescription = "a large wooden chest";
        tile_data[4][3].lookdescription = "a small iron chest";
        tile_data[4][4].lookdescription = "a large iron chest";
        tile_data[4][5].lookdescription = "a small steel chest";
        tile_data[4][6].lookdescription = "a large steel chest";
        tile_data[4][7].lookdescription = "a tiny ornate chest";
        tile_data[4][8].lookdescription = "a big shimmering chest";
        tile_data[4][9].lookdescription = "a sturdy blue chest";
        tile_data[4][10].lookdescription = "a ring under a glass cloche";
        tile_data[4][11].lookdescription = "a necklace under a glass cloche";
        tile_data[4][12].lookdescription = "a neat wooden chest";
        tile_data[4][13].lookdescription = "a bulky mithril chest";
        tile_data[4][14].lookdescription = "a bulky iron chest";
        tile_data[4][15].lookdescription = "a bulky wooden chest";
        tile_data[4][16].lookdescription = "a bulky golden chest";
        tile_data[4][20].lookdescription = "an alchemy table";
        tile_data[4][21].lookdescription = "a stove";
        tile_data[4][22].lookdescription = "a table with utensils";
        tile_data[4][23].lookdescription = "a bookshelf";
        // Five strings from 24 cover 24 to 28. The next call resumes at 29 with three more (29 to
        // 31), and the one after starts at 32, so the three calls form one unbroken run from 24 to
        // 36.
        add_descr_to_tiles(4, 24,"an eery bookshelf", "a secretary table", "a dark marble table", "shelf with pots", "a shelf with metal objects");
        add_descr_to_tiles(4, 29, "an empty shelf", "a shelf with tools", "a shelf with food");
        add_descr_to_tiles(4, 32,"a broken shelf", "a rack of melee weapons", "a rack of ranged weapons", "an armor rack", "a market stall");
        // Seventeen strings from 40 fill 40 to 56. The four chairs land on 45 to 48, the ids the
        // walkability pass makes walkable, and "a forge" lands on 55, the tile later given
        // lookthrough 100.
        add_descr_to_tiles(4, 40,"a wooden bench", "a wooden table", "a wooden stool", "a big wooden table", "a round wooden table", "a chair", "a chair", "a chair", "a chair", "a bed","a bedside table", "a wardrobe", "a bed", "a chest of drawers", "a bed", "a forge", "a dark table");
        add_descr_to_tiles(4, 60,"a big sign", "waymarkers", "waymarkers", "a water fountain", "ruins", "a well", "an axe in a log", "a crude sign", "a sign", "a map", "a skull on a stick");
        // Fifteen strings from 80 fill 80 to 94. The three glyphs are 89 to 91 and "a divine aura"
        // is 94, the ids the objects walkability lines name singly.
        add_descr_to_tiles(4, 80,"a statue of the One", "a statue of Zomok", "a statue of VAR", "a religious statue", "an altar", "a broken statue", "an altar", "a pool of blood", "a mana pool", "a red glyph", "a yellow glyph", "a green glyph", "a restrained skeleton", "a trophy altar", "a divine aura");
        // Ninety-one strings from 100 fill ids 100 to 190, stopping short of the stone-wall loop
        // at 200. For example, "strange stones" lands on 184, the four "ruins" on 185 to 188 and
        // the two campfires on 172 and 173, matching the walkability ranges below. Inserting or
        // removing one string shifts every later id.
        add_descr_to_tiles(4, 100,"a humanoid skeleton", "a humanoid skeleton", "a large skeleton", "a broken skeleton", "skeletal remains", "a small animal skeleton", "a large animal skeleton", "a broken stick", "a skull", "a broken bone", "bone fragments", "a pile of bones", "a pile of skulls", "a grave", "a tombstone", "a stone coffin", "pots and vases", "a wooden cross", "a tombstone", "a tombstone", "a tombstone", "a tombstone", "a broken tombstone","a water source", "a mana source", "a blood source", "a drain", "decorative armor", "a water fountain", "a barred window", "columns", "a drain", "deep scratches", "deep scratches", "a banner", "tapestry", "tapestry", "tapestry", "tapestry", "tapestry", "a portrait", "a portrait", "a portrait", "a portrait", "a banner", "a banner", "a banner", "a banner", "a decorative weapon", "a parchment", "notes", "a note", "a scroll", "a letter", "a plaque", "a note", "a window", "a broken monument", "decorative weapons", "decorative shield", "a drain", "blood stains", "a metal ring", "spiderwebs", "an alcove with candles", "an alcove of bones", "an alcove", "a lantern", "a torch", "a lit torch", "candles", "a candle holder", "a campfire", "a former campfire", "a lot candelabra", "a candelabra", "a lit brazier", "a brazier", "a pumpkin lantern", "a magical globe","a fallen wall", "a decorated stone grave", "a fountain", "a decorated stone grave", "strange stones", "ruins", "ruins", "ruins", "ruins", "a torch", "a torch");
        // Stone walls 200 to 225 stay blocked, except 206, 221 and 224, which are made walkable
        // later.
        for (int t = 200; t < 226; t++)
        {
            tile_data[4][t].lookdescription = "a stone wall";
        }
        // Seven strings from 226 fill 226 to 232, right after the stone-wall range ends at 225.
        add_descr_to_tiles(4, 226, "window", "window", "window", "window", "a pillar", "a pillar", "window");
        for (int f = 240; f < 248; f++)
        {
            tile_data[4][f].lookdescription = "a painting";
        }
        for (int f = 248; f < 252; f++)
        {
            tile_data[4][f].lookdescription = "a rug";
        }
        tile_data[4][252].lookdescription = "a throne";
        tile_data[4][253].lookdescription = "a chalice";
        //one should only run into this when the player currently has the Trophy. This description is only used at the altar.
        tile_data[4][254].lookdescription = "a trophy.  THIS MEANS YOU REACHED A PART OF THE MAP YOU SHOULDN'T HAVE!";
        tile_data[4][256].lookdescription = "a painting";
        // Thirty-one strings from 260 fill 260 to 290. For example, the anvil, barrel and pots at
        // 263 to 267 and everything from 270 ("a water barrel") to 290 ("a cooking pot") are
        // walkable later, while the crates at 268 and 269 are not.
        add_descr_to_tiles(4, 260,"a crate", "a cart", "a well", "an anvil", "a barrel", "a pot", "a pot", "a pot", "a crate", "a crate", "a water barrel", "provisions", "an anvil", "a training dummy", "bags", "a well", "a bucket", "a water bucket", "hay", "a decorative vase", "alcohol", "a mug", "a candle", "food", "a pot", "a flask", "a plate", "a plate", "a plate", "a pot", "a cooking pot");
        add_descr_to_tiles(4, 300, "a box filled with ore", "a box filled with ore", "a box filled with ore", "metal bars", "metal bars", "metal bars", "a mine cart");
        // Spikey barrier 320, logs 321 and ship's wheel 322 stay blocked; hammock 323 to wrecked
        // ship 326 become walkable later.
        add_descr_to_tiles(4, 320, "a spikey barrier", "logs", "a ship's wheel", "a hammock", "a steel grate", "a ship", "a wrecked ship");
        tile_data[4][340].lookdescription = "a large fire pit";
        //time glyph
        tile_data[4][348].lookdescription = "a contraption depicting time";
        tile_data[4][360].lookdescription = "a strange monument";
        tile_data[4][364].lookdescription = "an activated monument";
        // Eight strings from 392 fill 392 to 399, so the last one lands on the final slot; one
        // more string would index past the 400-entry list. The texts match tileset 3's 392 to 399.
        add_descr_to_tiles(4, 392, "a hut", "a hut", "a hut", "a hut", "a narrow hole or lair", "a narrow hole or lair", "a narrow hole or lair", "a barricaded mine");

        //terrain TILESET 5
        add_descr_to_tiles(5, 0,"a light coloured tree", "a snowy tree", "a dead tree", "a cactus", "a palmtree", "a tree", "a bright green tree", "a fruit tree", "a pine tree", "a snowy pine tree", "a bushy tree", "a hollow tree", "a dead tree", "a snapped tree", "a snowy dead tree", "a big web", "solid ice", "a thorny tree", "a tree stump","an old tree stump", "icicles", "a bushy tree", "a jungle tree", "a bush", "a bush", "a flower", "a flower", "a flower", "flowers", "a decorated cross", "a cross", "burned ground", "a burned tree","a burned tree", "a mountain", "an old volcano", "an active volcano", "boulders", "a mountain", "rocks", "a puddle", "a puddle", "a puddle", "a puddle", "a puddle", "a puddle", "a puddle", "a puddle", "a puddle", "debris", "debris", "debris", "debris", "debris", "debris", "debris", "debris", "lilypads", "shrubs", "flowers", "a murky puddle", "a murky puddle", "a murky puddle", "a murky puddle", "a murky puddle", "a murky puddle", "a murky puddle", "a murky puddle", "a murky puddle", "leafy plants", "leafy plants", "leafy plants", "leafy plants", "leafy plants", "leafy plants", "leafy plants", "leafy plants", "leafy plants", "leafy plants", "faintly glowing mushrooms", "a murky puddle", "a murky puddle", "a murky puddle", "a murky puddle", "a murky puddle", "a murky puddle", "a murky puddle", "a murky puddle", "a murky puddle", "mushrooms", "mushrooms", "mushrooms", "a boulder", "leafy plants", "leafy plants", "a rock", "moss", "a boulder");
        // Eighteen strings from 100 fill 100 to 117, which is exactly the later walkable range 100
        // to 117.
        add_descr_to_tiles(5, 100, "rocks", "rocks", "rocks", "rocks", "rocks", "rocks", "rocks", "rocks", "rocks", "rocks", "rocks", "rocks", "rocks", "rocks", "rocks", "rocks", "an old log", "an old log");
        // The cacti fill 140 to 144. Only 143 and 144 fall inside the later walkable range that
        // starts at 143.
        add_descr_to_tiles(5, 140, "a cactus", "a cactus", "a cactus", "a cactus", "a cactus");
        add_descr_to_tiles(5, 148, "skeletal remains", "skeletal remains", "skeletal remains");

        //party TILESET 6
        tile_data[6][29].lookdescription = "a beholder frozen in ice";
        tile_data[6][68].lookdescription = "a clay golem";
        tile_data[6][92].lookdescription = "a frost beast frozen in ice";
        tile_data[6][145].lookdescription = "a bear frozen in ice";

        //monsters TILESET 7
        tile_data[7][160].lookdescription = "a rare shield frozen in ice";

        //vault TILESET 12

        for (int t = 379; t < 400; t++)
        {
            // These far-down forest floor ids 379 to 399 lie above the last walkable id of tileset
            // 12 (303), so they stay blocked.
            tile_data[12][t].lookdescription = "the forest floor far down";
        }
        tile_data[12][6].lookdescription = "dunes";
        tile_data[12][7].lookdescription = "a dry water hole";
        tile_data[12][8].lookdescription = "a water hole";
        add_descr_to_tiles(12, 20, "crops", "crops", "crops", "crops", "crops");
        // Lava-related tiles fill 85 to 94. The walkable range 53 to 90 covers 85 to 90 (rocks
        // with lava, lava and rocks), so the four plain "lava" ids 91 to 94 stay blocked.
        add_descr_to_tiles(12, 85, "rocks with hints of lava", "rocks with hints of lava", "rocks with hints of lava", "lava and rocks", "lava and rocks", "lava and rocks", "lava", "lava", "lava", "lava");
        // Magic circles 300 to 303 end exactly where the walkable range 95 to 303 ends, so the
        // sarcophagi 304 to 307 stay blocked.
        add_descr_to_tiles(12, 300, "a magic circle", "a magic circle", "a magic circle", "a magic circle", "an old stone sarcophagus", "an old stone sarcophagus", "an old stone sarcophagus", "an old stone sarcophagus");
       

        //setting lookthroughs for TILESET 1
        for (int i = 0; i < 400; i++)
        {
            // Tileset 1 is the only set whose lookthrough default is raised to 100 before the
            // specific values. Ids not named afterwards, such as 53 to 87, keep 100.
            tile_data[1][i].lookthrough = 100;
        }
        // Forty-four values go to ids 0 to 43, replacing the 100 from the loop. For example, id 0
        // ("a window") and id 11 ("a door") get 0, while id 14 ("decorative armor") gets 100.
        add_lookthrough_to_tiles(1, 0, 0, 100, 100, 100, 100, 0, 0, 0, 100, 100, 0, 0, 0, 0, 100, 100, 0, 100, 100, 100, 100, 100, 100, 0, 100, 0, 0, 0, 100, 100, 100, 100, 0, 0, 0, 0, 0, 0, 0, 0, 0, 100, 0, 0);
        // The stone doorways 90 to 100 and 114, 116 described above get 0 here and are made
        // walkable in the walkability pass.
        tile_data[1][90].lookthrough = 0;
        tile_data[1][92].lookthrough = 0;
        tile_data[1][94].lookthrough = 0;
        tile_data[1][96].lookthrough = 0;
        tile_data[1][98].lookthrough = 0;
        tile_data[1][100].lookthrough = 0;

        tile_data[1][114].lookthrough = 0;
        tile_data[1][116].lookthrough = 0;
        for (int t = 132; t < 140; t ++)
        {
            // Ids 132 to 139 have no description but get lookthrough 0 and are made walkable
            // later.
            tile_data[1][t].lookthrough = 0;
        }


        //setting lookthroughs for TILESET 2
        tile_data[2][0].lookthrough = 100;
        tile_data[2][1].lookthrough = 100;
        tile_data[2][2].lookthrough = 100;
        tile_data[2][36].lookthrough = 100;
        tile_data[2][37].lookthrough = 0;
        tile_data[2][38].lookthrough = 0;
        tile_data[2][39].lookthrough = 100;
        tile_data[2][43].lookthrough = 100;
        tile_data[2][45].lookthrough = 100;
        tile_data[2][46].lookthrough = 100;
        tile_data[2][47].lookthrough = 100;
        tile_data[2][50].lookthrough = 100;
        tile_data[2][52].lookthrough = 100;
        tile_data[2][54].lookthrough = 100;
        tile_data[2][56].lookthrough = 100;
        tile_data[2][64].lookthrough = 100;

        //setting lookthroughs for TILESET 4
        tile_data[4][55].lookthrough = 100;
        tile_data[4][321].lookthrough = 100;

        //setting lookthroughs for TILESET 5
        add_lookthrough_to_tiles(5, 0, 35, 50, 20, 15, 20, 50, 35, 50, 34, 40, 20, 15, 10, 20, 10, 10, 25, 25, 0, 0, 20, 35, 65);
        // Starting at 32: both burned trees get 20, the mountains (34, 38) and volcanoes (35, 36)
        // get 100, boulders at 37 get 50, and rocks at 39 get 0.
        add_lookthrough_to_tiles(5, 32, 20, 20, 100, 100, 100, 50, 100, 0);
        // Id 92 is the single "a boulder" among the plant ids. It is also the only id between 91
        // and 93 left out of the walkable ranges.
        add_lookthrough_to_tiles(5, 92, 100);

        //seeting lookthroughs for TILSET 12
        tile_data[12][6].lookthrough = 50;
        // Ids 51 and 52 have no description. They get 100 here and are the two ids skipped between
        // the walkable ranges 5 to 50 and 53 to 90.
        tile_data[12][51].lookthrough = 100;
        tile_data[12][52].lookthrough = 100;

        //waliability
        for (int t = 0; t < 173; t++)
        {
            // The three ranges leave only 173 and 227 to 239 blocked in tileset 0; every other id
            // from 0 to 399 is walkable.
            tile_data[0][t].walkable = true;
        }
        for (int t = 174; t < 227; t++)
        {
            tile_data[0][t].walkable = true;
        }
        for (int t = 240; t < 400; t++)
        {
            tile_data[0][t].walkable = true;
        }


        //dungeon

        //walkable properties for TILESET 1
        for (int t = 7; t < 14; t++)
        {
            // The tileset 1 ranges follow the door and stair ids described above: 7 to 13, 18 to
            // 19, 23 to 28, 32 to 45, 47 to 48 and 50 to 51. The walled up doorways 46, 49 and 52
            // fall between them and stay blocked.
            tile_data[1][t].walkable = true;
        }
        for (int t = 18; t < 20; t++)
        {
            tile_data[1][t].walkable = true;
        }
        for (int t = 23; t < 29; t++)
        {
            tile_data[1][t].walkable = true;
        }
        for (int t = 32; t < 46; t++)
        {
            tile_data[1][t].walkable = true;
        }
        for (int t = 47; t < 49; t++)
        {
            tile_data[1][t].walkable = true;
        }
        for (int t = 50; t < 52; t++)
        {
            tile_data[1][t].walkable = true;
        }
        tile_data[1][88].walkable = true;
        tile_data[1][90].walkable = true;
        tile_data[1][92].walkable = true;
        tile_data[1][94].walkable = true;
        tile_data[1][96].walkable = true;
        tile_data[1][98].walkable = true;
        tile_data[1][100].walkable = true;

        tile_data[1][114].walkable = true;
        tile_data[1][116].walkable = true;
        for (int t = 132; t < 140; t++)
        {
            tile_data[1][t].walkable = true;
        }
        for (int t = 353; t< 400; t++)
        {
            // Ids 353 to 399 of tileset 1 are all walkable, though none of them is described.
            tile_data[1][t].walkable = true;
        }
 
        //TOWN TILESET 2
        for (int f = 0; f < 20; f ++)
        {
            // Together these ranges leave only 20, 21, 22, 40 and 42 blocked in tileset 2, all
            // described as "an eery skull". Id 41, also a skull, is made walkable on its own.
            tile_data[2][f].walkable = true;
        }
        for (int f = 23; f < 40; f++)
        {
            tile_data[2][f].walkable = true;
        }
        tile_data[2][41].walkable = true;
        for (int f = 43; f < 400; f++)
        {
            tile_data[2][f].walkable = true;
        }

        //WILDERNESS TILESET 3
        for (int f = 0; f < 66; f++)
        {
            // Rivers, roads and both bridge kinds up to 65 are walkable. Of the wood fence ids 66
            // to 77, only gates 68 and 69 are walkable. The bars 86 to 91, the iron fences 98 and
            // 99 and the huts and lairs at 392 to 399 keep false.
            tile_data[3][f].walkable = true;
        }
        for (int f = 68; f < 70; f++)
        {
            tile_data[3][f].walkable = true;
        }
        for (int f = 78; f < 86; f++)
        {
            tile_data[3][f].walkable = true;
        }
        for (int f = 92; f < 98; f++)
        {
            tile_data[3][f].walkable = true;
        }

        //OBJECTS TILESET 4
        for (int f = 0; f < 23; f++)
        {
            tile_data[4][f].walkable = true;
        }
        for (int f = 45; f < 49; f++)
        {
            tile_data[4][f].walkable = true;
        }
        for (int f = 64; f < 71; f++)
        {
            tile_data[4][f].walkable = true;
        }
        for (int f = 89; f < 92; f++)
        {
            // These ids already hold false, so the three glyphs stay blocked. Id 94, the divine
            // aura, is the only walkable id in the statue run 80 to 94.
            tile_data[4][f].walkable = false;
        }
        tile_data[4][94].walkable = true;
        for (int f = 100; f < 132; f++)
        {
            // This loop and the next together cover 100 to 171, the whole run of bones, graves,
            // decorations and lights up to the candelabra ids.
            tile_data[4][f].walkable = true;
        }
        for (int f = 132; f < 172; f++)
        {
            tile_data[4][f].walkable = true;
        }
        tile_data[4][172].walkable = true;
        tile_data[4][173].walkable = true;
        for (int f = 185; f < 189; f++)
        {
            tile_data[4][f].walkable = true;
        }
        // Three single stone-wall ids that are walkable, unlike the rest of 200 to 225.
        tile_data[4][206].walkable = true;
        tile_data[4][221].walkable = true;
        tile_data[4][224].walkable = true;
        for (int f = 240; f < 252; f++)
        {
            tile_data[4][f].walkable = true;
        }
        for (int f = 263; f < 268; f++)
        {
            tile_data[4][f].walkable = true;
        }
        for (int f = 270; f < 291; f++)
        {
            tile_data[4][f].walkable = true;
        }
        for (int f = 300; f < 307; f++)
        {
            // Covers the ore boxes, metal bars and the mine cart at 300 to 306.
            tile_data[4][f].walkable = true;
        }
        for (int f = 323; f < 327; f++)
        {
            tile_data[4][f].walkable = true;
        }
        for (int f = 350; f < 399; f++)
        {
            // The loop's upper bound already stops at 398, so 399 ("a barricaded mine" in the
            // descriptions) stays blocked, and the next line keeps it false.
            tile_data[4][f].walkable = true;
        }
        tile_data[4][399].walkable = false;

        //TILESET 5
        for (int f = 0; f < 16; f ++)
        {
            // Tree ids 0 to 15 are walkable, unlike the mountains and boulders excluded by the
            // gaps between these ranges.
            tile_data[5][f].walkable = true;
        }
        for (int f = 18; f < 20; f++)
        {
            tile_data[5][f].walkable = true;
        }
        for (int f = 21; f < 34; f++)
        {
            tile_data[5][f].walkable = true;
        }
        for (int f = 39; f < 92; f++)
        {
            tile_data[5][f].walkable = true;
        }
        for (int f = 93; f < 97; f++)
        {
            tile_data[5][f].walkable = true;
        }
        for (int f = 100; f < 118; f++)
        {
            tile_data[5][f].walkable = true;
        }
        for (int f = 143; f < 160; f++)
        {
            tile_data[5][f].walkable = true;
        }

        //TILESET 7
        for (int f = 0; f < 400; f++)
        {
            // Every tileset 7 id is walkable. Tileset 6 has no walkability assignments, so all its
            // ids, including the frozen creatures described above, stay blocked.
            tile_data[7][f].walkable = true;
        }

        //TILESET 8  minions
        for (int f = 0; f < 400; f++)
        {
            tile_data[8][f].walkable = true;
        }

        //TILESET 10  backgrounds (always walkable)
        for (int f = 0; f < 400; f++)
        {
            tile_data[10][f].walkable = true;
        }

        //TILESET 11 humans
        for (int f = 0; f < 400; f++)
        {
            tile_data[11][f].walkable = true;
        }
        // This has to follow the all-true loop, or the loop would set id 80 back to true.
        tile_data[11][80].walkable = false;

        //TILESET 12 vault
        tile_data[12][0].walkable = true;
        for (int f = 5; f < 51; f++)
        {
            tile_data[12][f].walkable = true;
        }
        for (int f = 53; f < 91; f++)
        {
            tile_data[12][f].walkable = true;
        }
        for (int f = 95; f < 304; f++)
        {
            tile_data[12][f].walkable = true;
        }

  
        for (int f = 55; f < 66; f++)
        {
            // The bridge ranges are 55 to 65 (rope and stone bridges), 79 to 85, and 92 to 97
            // (wooden bridges). All of them are also walkable, while the bars 86 to 91 between
            // them are neither.
            tile_data[3][f].bridge = true;
        }
        for (int f = 79; f < 86; f++)
        {
            tile_data[3][f].bridge = true;
        }
        for (int f = 92; f < 98; f++)
        {
            tile_data[3][f].bridge = true;
        }

   

    }


    /// <summary>
    /// Both indexes must lie in 0 to Count minus 1, which after initiate_my_stuff means tileset 0
    /// to 12 and tileid 0 to 399. The non-short-circuit &amp; evaluates both comparisons, which
    /// only compare and never index. For example, (3, 400) logs an error and returns false, so an
    /// invalid id reads as not walkable. Before initiate_my_stuff, tile_data.Count throws
    /// NullReferenceException.
    /// </summary>
    public bool give_tile_walkproperty(int tileset, int tileid)
    {
        // Becomes false when either index is out of range, so the error is logged once after both
        // checks.
        bool pipo = true;
        bool walkability = false;
        if (tile_data.Count > tileset & tileset > -1)
        {
            List<Tileproperties> lijst = tile_data[tileset];
            if (lijst.Count > tileid & tileid > -1)
            {
                walkability = lijst[tileid].walkable;
            }
            else
            {
                pipo = false;
            }
        }
        else
        {
            pipo = false;
        }
        if (!pipo)
        {
            Debug.LogError("trying to access walkable property for invalid tileset/tileid: " + tileset + " , " + tileid);
        }
        return walkability;
    }

    /// <summary>
    /// Same checks as give_tile_walkproperty. An invalid id returns 0, the same value as any tile
    /// never given a lookthrough, so the two cases differ only by the logged error.
    /// </summary>
    public int give_tile_lookthrough(int tileset, int tileid)
    {
        bool pipo = true;
        int  lkthr = 0;
        if (tile_data.Count > tileset & tileset > -1)
        {
            List<Tileproperties> lijst = tile_data[tileset];
            if (lijst.Count > tileid & tileid > -1)
            {
                lkthr = lijst[tileid].lookthrough;
            }
            else
            {
                pipo = false;
            }
        }
        else
        {
            pipo = false;
        }
        if (!pipo)
        {
            Debug.LogError("trying to access lookthrough property for invalid tileset/tileid: " + tileset + " , " + tileid);
        }
        return lkthr;
    }

    /// <summary>
    /// Same checks as give_tile_walkproperty. An invalid id returns false, which is also the value
    /// for every tile outside the tileset 3 bridge ranges.
    /// </summary>
    public bool give_tile_bridgeproperty(int tileset, int tileid)
    {
        bool pipo = true;
        bool bridgeness = false;
        if (tile_data.Count > tileset & tileset > -1)
        {
            List<Tileproperties> lijst = tile_data[tileset];
            if (lijst.Count > tileid & tileid > -1)
            {
                bridgeness = lijst[tileid].bridge;
            }
            else
            {
                pipo = false;
            }
        }
        else
        {
            pipo = false;
        }
        if (!pipo)
        {
            Debug.LogError("trying to access bridge property for invalid tileset/tileid: " + tileset + " , " + tileid);
        }
        return bridgeness;
    }


    /// <summary>
    /// Writes the factors to consecutive ids starting at starttile, so (5, 32, 20, 20, 100, …) puts
    /// 20 in 32, 20 in 33 and 100 in 34. Unlike the getters, it has no range check: a set outside 0
    /// to 12 or a run past 399 throws ArgumentOutOfRangeException from the List indexer. An empty
    /// list writes nothing.
    /// </summary>
    private void add_lookthrough_to_tiles(int set, int starttile, params int[] factors)
    {
        int tileid = starttile;
        foreach (int factor in factors)
        {
            tile_data[set][tileid].lookthrough = factor;
            tileid ++;
        }
    }

    /// <summary>
    /// Same stepping as add_lookthrough_to_tiles, one description per id from starttile onward. The
    /// caller must keep starttile plus the number of strings within 400, or the List indexer
    /// throws.
    /// </summary>
    private void add_descr_to_tiles(int set, int starttile, params string[] descriptions)
    {
        int tileid = starttile;
        foreach (string description in descriptions)
        {
            tile_data[set][tileid].lookdescription = description;
            tileid++;
        }
    }

    /// <summary>
    /// An invalid id returns string.Empty, which is identical to a valid tile with no description,
    /// such as any id in tileset 9. Only the logged error tells the two cases apart.
    /// </summary>
    public string give_tile_description(int tileset, int tileid)
    {
        bool pipo = true;
        string descr = string.Empty;
        if (tile_data.Count > tileset & tileset > -1)
        {
            List<Tileproperties> lijst = tile_data[tileset];
            if (lijst.Count > tileid & tileid > -1)
            { 
               descr = lijst[tileid].lookdescription; 
            }
            else
            {
                pipo = false;
            }
        }
        else
        {
            pipo = false;
        }
        if (!pipo)
        {
            Debug.LogError("trying to access lookdescription for invalid tileset/tileid: " + tileset + " , " + tileid);
        }
        return descr;
    }


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
