// Stand-in for the mobile-ads SDK (not the SDK): the three types that src/GoogleMobileAds names, empty,
// since nothing in the game implements or calls the ad interfaces.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : System.EventArgs { }
    public class CustomNativeEventArgs : System.EventArgs { }
}
