using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Shows the game's ads: the Unity ad of the UnityAdsClient on this object, the banner and the
/// interstitial. The screens call the static S_ functions.
/// </summary>
public class AdsManager : MonoBehaviour
{
    private static AdsManager _instance = null;

    [SerializeField]
    private string m_BannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";
    [SerializeField]
    private string m_InterstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    private UnityAdsClient m_UnityAdsClient;
    private IGoogleMobileAdsBannerClient m_BannerClient;
    private bool m_BannerCreated = false;
    private InterstitialAd m_Interstitial;

    void Awake()
    {
        _instance = this;
        m_UnityAdsClient = GetComponent<UnityAdsClient>();
        m_BannerClient = new GoogleMobileAdsBannerClient();
    }

    public static void S_ShowUnityAd()
    {
        if (_instance)
        {
            // UnityAdsClient.ShowAds is private, so it is reached as a message.
            _instance.m_UnityAdsClient.SendMessage("ShowAds");
        }
        else
        {
            Debug.LogWarning(":: AdsManager.cs :: S_ShowUnityAd :: AdsManager instance not found.");
        }
    }

    public static void S_ShowBanner()
    {
        if (_instance)
        {
            _instance.ShowBanner();
        }
        else
        {
            Debug.LogWarning(":: AdsManager.cs :: S_ShowBanner :: AdsManager instance not found.");
        }
    }

    public static void S_HideBannerAd()
    {
        if (_instance)
        {
            _instance.m_BannerClient.HideBannerView();
        }
        else
        {
            Debug.LogWarning(":: AdsManager.cs :: S_HideBannerAd :: AdsManager instance not found.");
        }
    }

    public static void S_ShowIntertitial()
    {
        if (_instance)
        {
            _instance.ShowInterstitial();
        }
        else
        {
            Debug.LogWarning(":: AdsManager.cs :: S_ShowIntertitial :: AdsManager instance not found.");
        }
    }

    public static void S_CancelInterstitial()
    {
        if (_instance)
        {
            _instance.CancelInterstitial();
        }
        else
        {
            Debug.LogWarning(":: AdsManager.cs :: S_CancelInterstitial :: AdsManager instance not found.");
        }
    }

    /// <summary>
    /// The banner is made and loaded on the first call and shown again on later ones.
    /// </summary>
    private void ShowBanner()
    {
        if (!m_BannerCreated)
        {
            m_BannerClient.CreateBannerView(m_BannerAdUnitId, AdSize.SmartBanner, AdPosition.Bottom);
            m_BannerClient.LoadAd(new AdRequest.Builder().Build());
            m_BannerCreated = true;
        }
        m_BannerClient.ShowBannerView();
    }

    /// <summary>
    /// Requests a new interstitial and shows it once it is loaded.
    /// </summary>
    private void ShowInterstitial()
    {
        CancelInterstitial();
        m_Interstitial = new InterstitialAd(m_InterstitialAdUnitId);
        m_Interstitial.LoadAd(new AdRequest.Builder().Build());
        if (m_Interstitial.IsLoaded())
        {
            m_Interstitial.Show();
        }
    }

    private void CancelInterstitial()
    {
        if (m_Interstitial != null)
        {
            m_Interstitial.Destroy();
            m_Interstitial = null;
        }
    }
}
