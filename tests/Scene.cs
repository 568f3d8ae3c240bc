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

	public T get<T>() where T : UnityEngine.Component { return host.get<T>(); }

	public string text(string name) { return host.text_of(name); }

	public void Dispose()
	{
		if (Directory.Exists(data_dir)) Directory.Delete(data_dir, true);
	}
}
