// Test helper: a fresh scene built by the start's own code, in a data folder of its own.
using System;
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

	public T get<T>() where T : UnityEngine.Component { return host.get<T>(); }

	public string text(string name) { return host.text_of(name); }

	public void Dispose()
	{
		if (Directory.Exists(data_dir)) Directory.Delete(data_dir, true);
	}
}
