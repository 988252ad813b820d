using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through host/ as `dotnet run --project host` does, with saved data in a file
// of the test's own.
public abstract class Play : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	protected readonly Host host;

	protected Play()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		host = new Host(prefs);
	}

	public void Dispose() { File.Delete(prefs); }

	protected string Do(params string[] lines) { return string.Concat(lines.Select(host.Do)); }

	protected static T On<T>(string name) where T : Component { return (T)Host.Find(name, typeof(T).Name); }

	protected static GameObject Obj(string name) { return Host.Find(name); }

	protected static string Text(string name) { return On<Text>(name).text; }

	protected static Vector3 At(string name) { return Obj(name).transform.position; }

	// Loads a track and touches through the flyover and the countdown.
	protected void Race(int scene = 2)
	{
		Do("load " + scene, "wait 0.1", "hold Fire1", "wait 0.1", "release Fire1", "wait 3.1");
	}
}
