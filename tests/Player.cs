using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

/// <summary>
/// Plays the game through the host in example/: each Player loads the game into a load context of
/// its own, so it starts as a new run of the program would, and sends it the host's commands.
/// </summary>
public class Player
{
	class Context : AssemblyLoadContext
	{
		protected override Assembly Load (AssemblyName name)
		{
			string path = Path.Combine (AppContext.BaseDirectory, name.Name + ".dll");
			return name.Name == "Stubs" || name.Name == "Game" || name.Name == "Example" ? LoadFromAssemblyPath (path) : null;
		}
	}

	readonly Context context = new Context ();
	readonly StringWriter output = new StringWriter ();
	readonly object host;
	public readonly string save;
	public string screen;

	/// <summary>
	/// save is the persistentDataPath (a new temp folder when null); set runs before the start,
	/// for what a test gives the stand-ins (a platform, a language, a badge count).
	/// </summary>
	public Player (string save = null, Action<Player> set = null)
	{
		this.save = save ?? Directory.CreateTempSubdirectory ("game").FullName;
		Set ("UnityEngine.Application", "persistentDataPath", this.save);
		if (set != null) {
			set (this);
		}
		host = Activator.CreateInstance (Type ("Host"), output);
		screen = Call ("Start");
	}

	public Type Type (string name)
	{
		foreach (string asm in new[] { "Example", "Game", "Stubs" }) {
			Type t = context.LoadFromAssemblyName (new AssemblyName (asm)).GetType (name);
			if (t != null) {
				return t;
			}
		}
		throw new ArgumentException (name);
	}

	public void Set (string type, string field, object value)
	{
		FieldInfo f = Type (type).GetField (field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		f.SetValue (null, value is string && f.FieldType.IsEnum ? Enum.Parse (f.FieldType, (string)value) : value);
	}

	public object Get (string type, string field)
	{
		return Type (type).GetField (field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue (null);
	}

	string Call (string method, params object[] args)
	{
		output.GetStringBuilder ().Clear ();
		host.GetType ().GetMethod (method).Invoke (host, args);
		return output.ToString ();
	}

	/// <summary>
	/// Runs one command; returns what it printed, the screen last.
	/// </summary>
	public string Do (string command)
	{
		screen = Call ("Run", command);
		return screen;
	}

	/// <summary>
	/// The save as the game wrote it.
	/// </summary>
	public string Prefs ()
	{
		return File.ReadAllText (Path.Combine (save, "PlayerPrefs.json"));
	}
}
