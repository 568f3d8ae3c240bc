// Test helpers: a fresh scene built by the start's own code, in a data folder of its own, and the moves many tests make.
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Scene : IDisposable
{
	public readonly SceneHost host;
	public readonly string data_dir;
	public readonly StringWriter output = new StringWriter();

	public Scene(bool boot = true, int seed = 1)
	{
		data_dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		host = new SceneHost(data_dir, seed, output);
		if (boot) host.Boot();
	}

	// Typed commands, as a player gives them at the start (each runs one second of frames after it).
	public void run(params string[] commands)
	{
		foreach (string c in commands) host.Command(c);
	}

	// A new game in slot 0 with the default party, without the prologue: the party stands on map 0.
	public void start_default_game()
	{
		run("click MainMenuHandler.NEWGAME_MenuBtn_clicked", "click MainMenuHandler.gameslot_button_clicked 0",
			"click MainMenuHandler.defaultPartyBtn_clicked", "click SceneManagement.NO_cinematics_clicked", "wait 2");
	}

	// A fresh scene with that new game started in it.
	public static Scene new_game(int seed = 1)
	{
		Scene scene = new Scene(seed: seed);
		scene.start_default_game();
		return scene;
	}

	// A tap on a tile of the map: the party walks there.
	public void walk_to(int x, int y)
	{
		run("tap " + x + " " + y, "click WorldInput.landscape_click", "wait 3");
	}

	// Walks onto a teleport point and takes it.
	public void teleport_at(int x, int y)
	{
		walk_to(x, y);
		run("click WorldInput.TeleportBtn_clicked", "wait 1");
	}

	// Walks to the tile beside an NPC and talks to him.
	public void talk_from(int x, int y)
	{
		walk_to(x, y);
		run("click WorldInput.TalkBtn_clicked");
	}

	// Walks from the start towards the roaming wolves of map 0's spawner (160,95) until their group is
	// adjacent and the fight opens, as a player clicking ahead of the party would.
	public void walk_into_the_wolves()
	{
		Partyclass p = party();
		run("tap 147 80", "click WorldInput.landscape_click", "wait 4", "tap 152 87", "click WorldInput.landscape_click", "wait 4");
		for (int k = 0; k < 40 && !shown("FightCanvas"); k++)
		{
			int dx = p.mgrposx.Count > 0 ? p.mgrposx[0] - p.posx : 3, dy = p.mgrposy.Count > 0 ? p.mgrposy[0] - p.posy : 3;
			// far off: up to four tiles each way; close by: one step along the longer way, never onto them
			int sx = Math.Sign(dx) * Math.Min(Math.Abs(dx), 4), sy = Math.Sign(dy) * Math.Min(Math.Abs(dy), 4);
			if (Math.Abs(dx) <= 4 && Math.Abs(dy) <= 4) { sx = Math.Abs(dx) >= Math.Abs(dy) ? Math.Sign(dx) : 0; sy = sx == 0 ? Math.Sign(dy) : 0; }
			run("tap " + (p.posx + sx) + " " + (p.posy + sy), "click WorldInput.landscape_click", "wait 2");
		}
		run("wait 1");
		Assert.True(shown("FightCanvas"));
	}

	public T get<T>() where T : UnityEngine.Component { return host.get<T>(); }

	public string text(string name) { return host.text_of(name); }

	// Whether the named object shows: it and every panel that holds it are active.
	public bool shown(string name) { return host.find_object(name).activeInHierarchy; }

	public Partyclass party() { return get<Gamedata>().party_data; }

	public List<Playerclass> heroes() { return get<Gamedata>().player_data; }

	public Playerclass hero(int pl) { return heroes()[pl]; }

	public void Dispose()
	{
		if (Directory.Exists(data_dir)) Directory.Delete(data_dir, true);
	}
}
