// The start: plays Unity's part for the game's scripts. It builds each scene's objects
// (Scenes.cs), starts at scene 0 as the built game does, and runs frames on typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	public const string Commands = "wait S | hold NAME | release NAME | axis NAME V | tilt X | click OBJECT METHOD | gui LABEL"
		+ " | enable OBJECT TYPE | disable OBJECT TYPE | set OBJECT TYPE FIELD VALUE | get OBJECT TYPE FIELD"
		+ " | move OBJECT X Y Z | show | prefs | gizmos | load N | quit";

	readonly string prefsFile;

	public Host(string prefsFile)
	{
		this.prefsFile = prefsFile;
		// Engine's state is static, so each new Host clears the held keys, axes, tilt, quit flag
		// and time scale that an earlier one left.
		Engine.held.Clear();
		Engine.axes.Clear();
		Engine.acceleration = new Vector3(0, 0, 0);
		Engine.quit = false;
		Time.timeScale = 1;
		// Opened before Engine.Load, so scene 0 is built with this file's saved data already
		// loaded.
		PlayerPrefs.Open(prefsFile);
		Scenes.Register();
		Engine.Load(0);
	}

	// Runs one command and gives back all that it and the scripts wrote.
	public string Do(string line)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Debug.Log writes to the console, so the scripts' output lands in this command's result.
		// The finally restores the console even when the command throws.
		Console.SetOut(output);
		try
		{
			Run(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
		}
		catch (Exception e)
		{
			// A bad command, such as one with a missing word or an unknown object, becomes a
			// single "? " line and the session goes on.
			output.WriteLine("? " + e.Message);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// Any object of the loaded scene, shown or hidden.
	public static GameObject Find(string name)
	{
		// Unlike GameObject.Find, this also finds inactive objects. When names repeat, as with the
		// ten "Coin" boxes, only the first one made is reached.
		GameObject found = Engine.objects.FirstOrDefault(g => g.name == name);
		if (found == null) throw new ArgumentException("no object " + name);
		return found;
	}

	public static Component Find(string name, string type)
	{
		Component found = Find(name).GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == type);
		if (found == null) throw new ArgumentException("no " + type + " on " + name);
		return found;
	}

	static FieldInfo Field(object c, string name)
	{
		FieldInfo field = c.GetType().GetField(name);
		if (field == null) throw new ArgumentException("no field " + name);
		return field;
	}

	// A field, or a property such as a transform's position.
	static object Value(object c, string name)
	{
		PropertyInfo property = c.GetType().GetProperty(name);
		return property != null ? property.GetValue(c) : Field(c, name).GetValue(c);
	}

	void Run(string[] w)
	{
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "wait": Engine.Run(Number(w[1])); break;
			case "hold": Engine.held.Add(w[1]); break;
			case "release": Engine.held.Remove(w[1]); break;
			case "axis": Engine.axes[w[1]] = Number(w[2]); break;
			case "tilt": Engine.acceleration = new Vector3(Number(w[1]), 0, 0); break;
			case "click": Find(w[1]).SendMessage(w[2]); break;
			case "gui":
				// Runs one frame at once, so the scripts' GUI.Button calls see the label.
				Engine.pressed.Add(string.Join(" ", w.Skip(1)));
				Engine.Frame();
				break;
			case "enable":
			case "disable": ((Behaviour)Find(w[1], w[2])).enabled = w[0] == "enable"; break;
			case "set":
				Component target = Find(w[1], w[2]);
				FieldInfo field = Field(target, w[3]);
				// Only fields of types that Convert.ChangeType handles, such as numbers, bool and
				// string, can be set this way.
				field.SetValue(target, Convert.ChangeType(w[4], field.FieldType, CultureInfo.InvariantCulture));
				break;
			case "get":
				// GameObject reads the object's own state; FIELD may go on to a member of a member.
				object value = w[2] == "GameObject" ? Find(w[1]) : Find(w[1], w[2]);
				// For example, "get Player Transform position.x" reads position, then its x.
				foreach (string member in w[3].Split('.'))
					value = Value(value, member);
				Console.WriteLine(Convert.ToString(value, CultureInfo.InvariantCulture));
				break;
			case "move": Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
			case "show":
				Console.WriteLine("scene " + Application.loadedLevel);
				foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
					foreach (Text text in g.GetComponents<Text>().Where(t => t.enabled && t.text != ""))
						Console.WriteLine(g.name + ": " + text.text);
				break;
			case "prefs":
				// Saved first, so the file also shows values set since the last save.
				PlayerPrefs.Save();
				Console.Write(File.ReadAllText(prefsFile));
				break;
			case "gizmos": Engine.DrawGizmos(); break;
			case "load": Engine.Load((int)Number(w[1])); break;
			case "quit": Engine.quit = true; break;
			default: throw new ArgumentException("unknown command " + w[0] + "; commands: " + Commands);
		}
	}
}
