// Stand-in for the analytics service PrivadorPlugin.PrivadorAnalytics (not its code): it logs each
// event with its key/value pairs; the end of a timed event also logs the seconds since its begin
// (Time.time).
using System.Collections.Generic;
using UnityEngine;

namespace PrivadorPlugin
{
	public class PrivadorAnalytics
	{
		private static PrivadorAnalytics instance;

		private readonly Dictionary<string, float> beginTimes = new Dictionary<string, float>();

		public static PrivadorAnalytics GetInstance()
		{
			if (instance == null)
			{
				instance = new PrivadorAnalytics();
			}
			return instance;
		}

		/// <summary> param holds key, value pairs in order, e.g. "level", "3". </summary>
		public void LogEvent(string eventName, params string[] param)
		{
			Debug.Log(":: PrivadorAnalytics :: LogEvent :: " + eventName + Pairs(param));
		}

		public void BeginLogEvent(string eventName, params string[] param)
		{
			beginTimes[eventName] = Time.time;
			Debug.Log(":: PrivadorAnalytics :: BeginLogEvent :: " + eventName + Pairs(param));
		}

		public void EndLogEvent(string eventName, params string[] param)
		{
			string seconds = "";
			float begin;
			if (beginTimes.TryGetValue(eventName, out begin))
			{
				beginTimes.Remove(eventName);
				seconds = " :: seconds " + (Time.time - begin);
			}
			Debug.Log(":: PrivadorAnalytics :: EndLogEvent :: " + eventName + Pairs(param) + seconds);
		}

		private static string Pairs(string[] param)
		{
			string text = "";
			for (int i = 0; i + 1 < param.Length; i += 2)
			{
				text += " :: " + param[i] + " = " + param[i + 1];
			}
			return text;
		}
	}
}
