using System;
using UnityEngine;

using GooglePlayGames.OurUtils;
#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS))
using GooglePlayGames.Native;
#endif

namespace GooglePlayGames {
	internal interface TokenClient {
		string GetEmail();
		string GetAccessToken();
		void GetIdToken(string serverClientId, System.Action<string> idTokenCallback);
		void SetRationale(string rationale);
	}
}
