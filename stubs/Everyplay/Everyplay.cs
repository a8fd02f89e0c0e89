// Stand-in for the Everyplay video recording and sharing SDK (not its code): recording is
// supported; StartRecording and StopRecording change the state and raise their events (the
// stop event comes in the next frame, after the caller has gone on, as the service reports it);
// ShowSharingModal of a stopped recording uploads it at once and raises UploadDidComplete with a
// new video id; with nothing recorded, or while still recording, nothing is shared.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public delegate void RecordingStartedDelegate();
	public delegate void RecordingStoppedDelegate();
	public delegate void UploadDidCompleteDelegate(int videoId);

	public static event RecordingStartedDelegate RecordingStarted;
	public static event RecordingStoppedDelegate RecordingStopped;
	public static event UploadDidCompleteDelegate UploadDidComplete;

	private static bool recording;
	private static bool hasRecording;
	private static int lastVideoId;
	private static readonly Dictionary<string, object> metadata = new Dictionary<string, object>();

	public static bool IsSupported()
	{
		return true;
	}

	public static bool IsRecordingSupported()
	{
		return true;
	}

	public static bool IsRecording()
	{
		return recording;
	}

	public static void StartRecording()
	{
		if (recording)
		{
			return;
		}
		recording = true;
		hasRecording = false;
		metadata.Clear();
		Debug.Log(":: Everyplay :: StartRecording");
		if (RecordingStarted != null)
		{
			RecordingStarted();
		}
	}

	public static void StopRecording()
	{
		if (!recording)
		{
			return;
		}
		recording = false;
		hasRecording = true;
		Debug.Log(":: Everyplay :: StopRecording");
		new GameObject("EveryplayStopNotice").AddComponent<StopNotice>();
	}

	/// <summary>
	/// Raises RecordingStopped in the frame after StopRecording, then goes away.
	/// </summary>
	private class StopNotice : MonoBehaviour
	{
		void Update()
		{
			if (RecordingStopped != null)
			{
				RecordingStopped();
			}
			Destroy(gameObject);
		}
	}

	public static void SetMetadata(string key, object value)
	{
		metadata[key] = value;
	}

	public static void ShowSharingModal()
	{
		if (recording || !hasRecording)
		{
			Debug.Log(":: Everyplay :: ShowSharingModal :: nothing recorded to share");
			return;
		}
		lastVideoId++;
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, object> pair in metadata)
		{
			pairs.Add(pair.Key + "=" + pair.Value);
		}
		Debug.Log(":: Everyplay :: ShowSharingModal :: uploaded video " + lastVideoId + " (" + string.Join(", ", pairs) + ")");
		if (UploadDidComplete != null)
		{
			UploadDidComplete(lastVideoId);
		}
	}
}
