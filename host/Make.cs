using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Small helpers the scene builders use to make objects and set their inspector values, as a scene file would.</summary>
public static class Make
{
	static string dataDir;

	/// <summary>The repo's data/ folder, found by walking up from the program's folder and the working folder.</summary>
	public static string DataDir
	{
		get
		{
			if (dataDir != null)
				return dataDir;
			foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					var candidate = Path.Combine(dir.FullName, "data");
					if (Directory.Exists(candidate) && Directory.Exists(Path.Combine(dir.FullName, "src")))
						return dataDir = candidate;
				}
			}
			throw new DirectoryNotFoundException("data/ folder not found");
		}
	}

	public static string Data(string file) => File.ReadAllText(Path.Combine(DataDir, file));

	public static void Fill(object target, string file) => JsonUtility.FromJsonOverwrite(Data(file), target);

	public static GameObject Go(string name, Transform parent = null, string tag = null, params Type[] components)
	{
		var go = new GameObject(name, components);
		if (parent != null)
			go.transform.SetParent(parent);
		if (tag != null)
			go.tag = tag;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

	public static Text Text(Transform parent, string name, string text = "")
	{
		var t = Go(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>A GameObject with Image + Button and a child Text named "Text".</summary>
	public static Button Button(Transform parent, string name)
	{
		var go = Go(name, parent);
		go.AddComponent<Image>();
		var b = go.AddComponent<Button>();
		Text(go.transform, "Text");
		return b;
	}

	/// <summary>Sets a field (private and [SerializeField] too, searched up the base types) by reflection.</summary>
	public static void Set(object target, string field, object value)
	{
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null)
			{
				f.SetValue(target, value);
				return;
			}
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	public static TextAsset TextAsset(string file) => new TextAsset(Data(file));
}
