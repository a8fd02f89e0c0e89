// Stand-in for the engine's Application (not the engine's code): scenes are the host's builders, loaded by name or
// build index at the end of the frame; Quit only tells the host to stop. Also the namespaces src/ names that hold
// nothing it calls.
namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor { get { return false; } }

		/// <summary>Build index of the scene loaded last.</summary>
		public static int loadedLevel { get { return EngineHost.loadedLevel; } }

		/// <summary>Loads the scene at the end of the frame: objects not kept by DontDestroyOnLoad go, its builder runs.</summary>
		public static void LoadLevel(string name) { EngineHost.RequestLoad(name); }

		public static void LoadLevel(int index) { EngineHost.RequestLoad(index); }

		public static void Quit()
		{
			EngineHost.QuitRequested = true;
		}
	}
}

namespace UnityEngine.SceneManagement { }

namespace UnityEngine.Analytics { }
