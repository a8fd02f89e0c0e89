// Stand-in for the engine's saved preferences, resources and serialisation (not the engine's code): PlayerPrefs
// in a JSON file or in memory, Resources as a registry the host fills, TextAsset, ScriptableObject, and
// JsonUtility.FromJsonOverwrite handed on to Newtonsoft.Json over the fields the engine would save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();
		private static string file;

		/// <summary>Keeps the values in that JSON file (read now, written on every change).</summary>
		public static void UseFile(string path)
		{
			file = path;
			values = new Dictionary<string, object>();
			if (!File.Exists(path)) return;
			foreach (KeyValuePair<string, JToken> kv in JObject.Parse(File.ReadAllText(path)))
			{
				JToken v = kv.Value;
				values[kv.Key] = v.Type == JTokenType.Integer ? v.Value<int>() : (object)v.Value<string>();
			}
		}

		/// <summary>Keeps the values in memory only (empty).</summary>
		public static void UseMemory()
		{
			file = null;
			values = new Dictionary<string, object>();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }

		public static void SetString(string key, string value) { Set(key, value); }

		private static void Set(string key, object value)
		{
			values[key] = value;
			if (file != null) File.WriteAllText(file, JsonConvert.SerializeObject(values, Formatting.Indented));
		}
	}

	/// <summary>The assets the host registered by path.</summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path) { return assets.TryGetValue(path, out Object a) ? a : null; }

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		internal static void Reset() { assets.Clear(); }
	}

	public class TextAsset : Object
	{
		private readonly string _text;

		public TextAsset(string text) { _text = text; }

		public string text { get { return _text; } }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}

	public static class JsonUtility
	{
		private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new SavedFieldsResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			MissingMemberHandling = MissingMemberHandling.Ignore,
		};

		/// <summary>Fills the public and [SerializeField] fields of obj that the JSON names (engine Objects are left alone).</summary>
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			JsonConvert.PopulateObject(json, objectToOverwrite, settings);
		}

		/// <summary>The fields the engine saves: public or [SerializeField], not [NonSerialized], not engine Objects.</summary>
		private sealed class SavedFieldsResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				var list = new List<MemberInfo>();
				var names = new HashSet<string>();
				foreach (FieldInfo f in Cloner.SavedFields(objectType))
					if (!IsEngineObject(f.FieldType) && !typeof(Delegate).IsAssignableFrom(f.FieldType) && names.Add(f.Name)) list.Add(f);
				return list;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				p.Readable = p.Writable = true;
				return p;
			}

			protected override JsonObjectContract CreateObjectContract(Type objectType)
			{
				JsonObjectContract c = base.CreateObjectContract(objectType);
				// Classes with only constructors that take arguments load without running one, as the engine does.
				if (!objectType.IsAbstract && !objectType.IsValueType && objectType.GetConstructor(Type.EmptyTypes) == null)
				{
					c.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
					c.DefaultCreatorNonPublic = false;
				}
				return c;
			}

			private static bool IsEngineObject(Type t)
			{
				if (t.IsArray) return IsEngineObject(t.GetElementType());
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsEngineObject(t.GetGenericArguments()[0]);
				return typeof(Object).IsAssignableFrom(t);
			}
		}
	}
}
