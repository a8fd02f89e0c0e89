/*
 * Internal factory contract: one method builds the native PlatformConfiguration, and the other
 * builds a TokenClient and takes a reset flag.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.OurUtils;
using GooglePlayGames.Native;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;

namespace GooglePlayGames {
	internal interface IClientImpl {
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();

		TokenClient CreateTokenClient(bool reset);
	}
}
