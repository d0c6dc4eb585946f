using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The main menu. Its banner ad stays up until a level hides it.
/// </summary>
public class Menu : MonoBehaviour
{
    public static BannerView bannerView;

    void Start()
    {
        bannerView = new BannerView("ca-app-pub-0000000000000000/0000000000");
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }
}
