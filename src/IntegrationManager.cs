/*
 * Keeps a single IntegrationManager alive across scene loads and routes the game's analytics,
 * banner, interstitial and purchase requests. Analytics and banner calls only print. The five
 * panel hooks all go through ShowInterstitial, and a purchase prints whether Billing answered
 * paid.
 */
using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Analytics, banners, interstitials and purchases. The first instance persists across scenes;
/// later copies destroy themselves.
/// </summary>
public class IntegrationManager : MonoBehaviour
{
    public static IntegrationManager Instance;

    void Awake()
    {
        // The first instance claims Instance and survives scene loads; each later copy, such as
        // the one every scene's Services builds, destroys its own object.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void UpdateAnalytics(string screenName)
    {
        print("analytics: " + screenName);
    }

    public void ShowBanner()
    {
        print("banner shown");
    }

    public void HideBanner()
    {
        print("banner hidden");
    }

    public void GameCompletePanel()
    {
        ShowInterstitial();
    }

    public void ExitGamePanel()
    {
        ShowInterstitial();
    }

    public void SettingsGamePanel()
    {
        ShowInterstitial();
    }

    public void MoreGameExitPanel()
    {
        ShowInterstitial();
    }

    public void EveryLoadingScreen()
    {
        ShowInterstitial();
    }

    // Shows a cached interstitial and caches the next, as UIController.closemoregames does.
    void ShowInterstitial()
    {
        if (Chartboost.hasInterstitial(CBLocation.Default))
            Chartboost.showInterstitial(CBLocation.Default);
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    public void Purchase_Consumable(string productId)
    {
        print("purchase " + productId + ": " + (Billing.Purchase(productId) ? "paid" : "unpaid"));
    }
}
