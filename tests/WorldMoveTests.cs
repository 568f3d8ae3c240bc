// World jobs: walk by tap and by direction buttons, map overview, look.
using SpriteTile;
using UnityEngine;
using Xunit;

public class WorldMoveTests
{
	static TileInfo tile(int x, int y, int layer) { return Tile.GetTile(new Int2(x, y), layer); }

	static string message(Scene scene) { return scene.text("MessageText"); }

	// A tapped tile is walked to; a tapped wall gets the red crosshair for 1.5 s and no step.
	[Fact]
	public void Tapping_a_tile_walks_there_and_a_wall_shows_the_red_crosshair()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput world = scene.get<WorldInput>();

			scene.run("tap 128 80", "click WorldInput.landscape_click");
			Assert.Equal(new TileInfo(11, 190), tile(128, 80, 14));
			Assert.Equal(new Int2(137, 73), new Int2(world.party.posx, world.party.posy));
			scene.run("wait 1");
			Assert.Equal(-1, tile(128, 80, 14).tile);

			scene.run("tap 140 76", "click WorldInput.landscape_click", "wait 2");
			Assert.Equal(new Int2(140, 76), new Int2(world.party.posx, world.party.posy));
			Assert.Equal(13, tile(140, 76, 2).set);
			Assert.Equal(-1, tile(137, 73, 2).set);
			Assert.True(world.OpenBtn.activeSelf);                      // the chest at 141,77 is next to it
			Assert.Equal(new TileInfo(10, 280), tile(141, 77, 3));
		}
	}

	// The first direction press of a game steps one tile; with the dungeon run switched on
	// (option + button) one press keeps walking until an NPC is next to the party.
	[Fact]
	public void Direction_buttons_step_and_a_dungeon_run_walks_on_until_an_NPC_is_near()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput world = scene.get<WorldInput>();

			scene.run("click WorldInput.UpBtn_clicked true");
			Assert.Equal(new Int2(137, 74), new Int2(world.party.posx, world.party.posy));

			scene.run("click SceneManagement.go_to_optionsmenu_from_worldmap", "click OptionsHandler.activate_dungeon_run",
				"click SceneManagement.return_from_options", "click WorldInput.DgnRunBtn_clicked",
				"click WorldInput.LeftBtn_clicked true", "wait 2");
			Assert.Equal(new Int2(135, 74), new Int2(world.party.posx, world.party.posy));   // Brannoc at 134,73
			Assert.True(world.TalkBtn.activeSelf);
		}
	}

	// The map button zooms out over the map knowledge (fog, known teleport, party mark), its
	// zoom buttons zoom by a tenth; leaving returns to the party view; the zoom button toggles 9 and 5.
	[Fact]
	public void Map_overview_zooms_out_over_the_known_map_its_buttons_zoom_and_scroll_and_zoom_toggles()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput world = scene.get<WorldInput>();
			Camera camera = Camera.main;

			scene.run("click WorldInput.MapBtn_clicked");
			Assert.Equal(22f, camera.orthographicSize);
			Assert.True(world.ExitMapBtn.activeSelf);
			Assert.False(world.ZoomBtn.activeSelf);
			Assert.Equal(new TileInfo(11, 280), tile(137, 73, 13));    // the party
			Assert.Equal(new TileInfo(11, 281), tile(137, 66, 13));    // the known ORC HIDEOUT entrance
			Assert.Equal(new TileInfo(13, 1), tile(200, 200, 13));     // unknown land

			// zooming in narrows the view by a tenth, so a scroll still moves it; zooming out widens it by a tenth
			scene.run("click WorldInput.more_zoomin_mapmode");
			Assert.Equal(19.8f, camera.orthographicSize, 3);
			float y = camera.transform.position.y;
			scene.run("click WorldInput.UpBtn_clicked true");
			Assert.True(camera.transform.position.y > y);
			scene.run("click WorldInput.more_zoomout_mapmode");
			Assert.Equal(21.78f, camera.orthographicSize, 3);
			scene.run("click WorldInput.more_zoomout_mapmode");
			Assert.Equal(23.958f, camera.orthographicSize, 3);

			scene.run("click WorldInput.Leave_mapmode_Btn_clicked", "wait 2");
			Assert.Equal(9f, camera.orthographicSize);
			Assert.False(world.ExitMapBtn.activeSelf);
			Assert.True(world.ZoomBtn.activeSelf);
			Assert.Equal(13, tile(137, 73, 2).set);

			scene.run("click WorldInput.zoomchange");
			Assert.Equal(5f, camera.orthographicSize);
			scene.run("click WorldInput.zoomchange");
			Assert.Equal(9f, camera.orthographicSize);
		}
	}

	// The LOOK crosshair, moved by taps and direction buttons, describes what it points at.
	[Fact]
	public void Look_mode_describes_the_tile_under_the_crosshair()
	{
		using (Scene scene = Scene.new_game())
		{
			WorldInput world = scene.get<WorldInput>();

			scene.run("click WorldInput.LookBtn_clicked");
			Assert.True(world.StopLookBtn.activeSelf);
			Assert.Equal(new TileInfo(11, 189), tile(137, 73, 14));

			scene.run("tap 139 73", "click WorldInput.landscape_click");
			Assert.Equal("You see a trader behind a stall full of weapons and armor.", message(scene));
			scene.run("tap 141 77", "click WorldInput.landscape_click");
			Assert.Equal("You see a large wooden chest. Could be locked.", message(scene));
			Assert.Equal(new TileInfo(11, 189), tile(141, 77, 14));
			scene.run("click WorldInput.landscape_click");
			Assert.Equal("IF YOU WERE CLOSER, YOU COULD SEARCH AT THAT SPOT.", message(scene));
			scene.run("click WorldInput.RightBtn_clicked true");
			Assert.Equal("You see nothing of interest.", message(scene));
			scene.run("tap 128 83", "click WorldInput.landscape_click");
			Assert.Equal("YOU CAN'T SEE THERE.", message(scene));
			Assert.Equal(new Int2(137, 73), new Int2(world.party.posx, world.party.posy));

			scene.run("click WorldInput.StopLookBtn_clicked");
			Assert.Equal("", message(scene));
			Assert.Equal(-1, tile(142, 77, 14).tile);
		}
	}
}
