using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Privador.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game as the host does (Reset, prefs in memory, GameScenes.Setup) and
/// drives it with the host's commands; the game's log is kept for the asserts.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter Log = new StringWriter();

	/// <summary>The host finds data/ from the working folder too; builds elsewhere (--artifacts-path) start in the repo.</summary>
	static GameTest() => Directory.SetCurrentDirectory(Path.GetDirectoryName(Path.GetDirectoryName(Source())));

	static string Source([System.Runtime.CompilerServices.CallerFilePath] string path = "") => path;

	protected GameTest()
	{
		Console.SetOut(Log);
		EngineHost.Reset();
		PlayerPrefs.UseMemory();
		// Objects forgotten by Reset get no OnDisable, so their handlers on the SDK's static events stay: drop them.
		foreach (var f in typeof(Everyplay).GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
			f.SetValue(null, null);
		Everyplay.StopRecording();
		GoogleMobileAds.Api.InAppPurchaseService.TestAnswersPaid = false;
		// The game's statics as a fresh start has them.
		foreach (var f in typeof(GameVars).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			f.SetValue(null, Activator.CreateInstance(f.FieldType));
		SetVar("CurrentLevel", 1);
	}

	public void Dispose() => Console.SetOut(console);

	/// <summary>Saved progress as a returning player would have it, then the game's start (on the comic).</summary>
	protected void Boot(params (string key, int value)[] prefs)
	{
		foreach (var (k, v) in prefs)
			PlayerPrefs.SetInt(k, v);
		GameScenes.Setup();
	}

	/// <summary>Boots, then loads the main menu as the comic's end does.</summary>
	protected void Menu(params (string key, int value)[] prefs)
	{
		Boot(prefs);
		Application.LoadLevel("MainMenu");
		Run("wait 0.1");
	}

	/// <summary>A returning player's level (tutorial done, the level unlocked), started from level selection.</summary>
	protected void Level(int level, bool hard = false, params (string key, int value)[] prefs)
	{
		var unlocked = new[] { ("TUT_COMPLETE", 1), ("Pref_Level_" + level + "_1_Unlocked", 1), ("Pref_Level_" + level + "_2_Unlocked", hard ? 1 : 0) };
		Menu(prefs.Concat(unlocked).ToArray());
		Run("click Start");
		Run("click Mission_" + level);
		if (hard)
			Run("click HardButton");
		Run("click Start");
		Run("wait 3");
		Assert.Equal(level, (int)Var("CurrentLevel"));
		Assert.Equal(hard ? 2 : 1, (int)Var("SubLevel"));
	}

	protected static string Run(string command) => Commands.Execute(command);

	protected static string Show() => Run("show");

	/// <summary>The ids of the screens shown.</summary>
	protected static string[] Screens() => Show().Split('\n').Where(l => l.StartsWith("screen: ")).Select(l => l.Substring(8).Trim()).ToArray();

	protected static GameObject Find(string name) => EngineHost.SceneObjects.FirstOrDefault(g => g.name == name);

	protected static bool Active(string name) => EngineHost.SceneObjects.Any(g => g.name == name && g.activeInHierarchy);

	protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

	protected static T One<T>() where T : Component => EngineHost.SceneObjects.SelectMany(g => g.GetComponents<T>()).First();

	/// <summary>The game's internal statics and members (GameVars, GameManager's calls), reached as the game reaches them.</summary>
	protected static void SetVar(string name, object value) => typeof(GameVars).GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);

	protected static object Var(string name) => typeof(GameVars).GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);

	protected static object Call(object target, string method, params object[] args) =>
		target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);

	protected static void Raise(EventManager.eGameEvents e, params object[] args) => EventManager.Instance.TriggerEvent(e, args);

	/// <summary>The first Normal zone of the level with planes (air) or with ground or sea enemies.</summary>
	protected static string Zone(bool air) => EngineHost.SceneObjects.Select(g => g.GetComponent<EnemyTrigger>())
		.First(t => t != null && t.triggerType == GameConst.Difficulty.Normal && t.GetComponentsInChildren<Enemy>(true).All(e => e is EnemyPlane == air)).name;

	/// <summary>The player's trigger box reaches the zone: the enemies it releases.</summary>
	protected static List<Enemy> Reach(string zone)
	{
		Run("hit EnemyTriggerBox " + zone);
		return Find(zone).GetComponentsInChildren<Enemy>().ToList();
	}

	/// <summary>The enemy's collider meets the trigger box (which wakes it), then the other (Player, Megabomb...).</summary>
	protected static void Hit(Enemy enemy, string other)
	{
		string collider = enemy.GetComponentInChildren<EnemyCollider>().name;
		Run("hit " + collider + " EnemyTriggerBox");
		Run("hit " + collider + " " + other);
	}

	/// <summary>A plane crashes into the player: a kill, its score and a coin out.</summary>
	protected static void CrashOne() => Hit(Reach(Zone(true))[0], "Player");

	/// <summary>The game state machine's current state, as its log says.</summary>
	protected string State() => Log.ToString().Split('\n').Last(l => l.StartsWith("CFSM::TransitionTo")).Split("-> ")[1].Trim();

	protected static string Pref(string key) => PlayerPrefs.GetString(key);
}
