/*
 * Keeps one object alive across scene loads and initializes Unity Ads in Start when the platform
 * supports it, using the Android id and the test flag. ShowAds plays the default placement and
 * grants 100 coins with a popup only on a Finished result.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using Privador.UI;

public class UnityAdsClient : MonoBehaviour
{
	[SerializeField]
	private bool testmode;
	
	[SerializeField]
	private string appidAndroid = "YOUR_UNITY_ADS_GAME_ID";
	[SerializeField]
	private string appidiOS="YOUR_UNITY_ADS_GAME_ID";
	
	
	void Awake()
	{
		DontDestroyOnLoad (gameObject);
		
	}
	
	private void InitAds()
	{
		if (Advertisement.isSupported == true) {
			// appidAndroid is used on every platform.
			Advertisement.Initialize(appidAndroid,testmode);
		}
	}
	
	IEnumerator Start()
	{
		InitAds();
		yield return new WaitForEndOfFrame();
	}
	
	private void ShowAds()
	{
		if (Advertisement.isSupported == true && Advertisement.IsReady()) {
			ShowOptions show = new ShowOptions();
			show.resultCallback = result =>
			{ 
				// Skipped or failed results give no reward.
				if (result == ShowResult.Finished) {
					UIPopUpManager.Instance.ShowPopup("REWARD", "You have received 100 coins for viewing the advertisement", OnCancel );
					GameManager.I.AddCoinsToProfile(100);
				}
				
			};
			Advertisement.Show(null,show);
		}
	}
	
	private void OnCancel()
	{
	}
}
