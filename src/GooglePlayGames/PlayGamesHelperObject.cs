/*
 * Declares only ReportProgress, a delegate that takes a string id, a double progress value and an
 * Action<bool> callback.
 */
using System;
using UnityEngine;
using GooglePlayGames.OurUtils;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi.Quests;
using GooglePlayGames.Native;
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.Native.Cwrapper;
using Native = GooglePlayGames.Native;

namespace GooglePlayGames {
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
