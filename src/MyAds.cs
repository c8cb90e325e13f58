using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// Shows interstitials from AdMob and Unity Ads; GamePlay reaches it through Instance.
/// </summary>
public class MyAds : MonoBehaviour
{
    private static MyAds instance;
    public static MyAds Instance
    {
        get { return instance; }
    }

    public string admobInterstitialId;
    public string unityGameId;
    public string unityPlacementId;
    public bool unityTestMode;

    private InterstitialAd mInterstitial;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        Advertisement.Initialize(unityGameId, unityTestMode);
        RequestAdmobInterstitial();
    }
    void RequestAdmobInterstitial()
    {
        mInterstitial = new InterstitialAd(admobInterstitialId);
        mInterstitial.LoadAd(new AdRequest.Builder().Build());
    }
    public bool IsAdmobInterstitalAvailable()
    {
        return mInterstitial.IsLoaded();
    }
    public void AdmobInterstitial()
    {
        mInterstitial.Show();
        // Each interstitial is shown only once, so the next one is requested straight away.
        RequestAdmobInterstitial();
    }
    public bool IsUnityInterstitalAvailable()
    {
        return Advertisement.IsReady(unityPlacementId);
    }
    public void UnityInterstitial()
    {
        Advertisement.Show(unityPlacementId);
    }
}
