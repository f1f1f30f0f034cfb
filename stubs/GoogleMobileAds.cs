// Stand-in for the ad SDK's types that src/GoogleMobileAds names. Nothing calls their members, so
// they have none.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdSize { }
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }
}
