// Stand-ins for the ad services (Chartboost, the AdMob manager and AdController): each call prints
// one line and reaches no network.
namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;

        CBLocation(string name) => this.name = name;

        public override string ToString() => name;
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) => Console.WriteLine($"Chartboost.cacheInterstitial({location}) (stand-in, no ad)");

        public static void showInterstitial(CBLocation location) => Console.WriteLine($"Chartboost.showInterstitial({location}) (stand-in, no ad)");
    }
}

public static class Ads_Manager
{
    public static void ADMOB_INT_REQUEST() => Console.WriteLine("Ads_Manager.ADMOB_INT_REQUEST (stand-in, no ad)");

    public static void ShowInterstitial() => Console.WriteLine("Ads_Manager.ShowInterstitial (stand-in, no ad)");
}

public static class AdController
{
    public const int TYPE_DISPLAY = 1;

    public static void initAdWithSectionId(string sectionId, int type) => Console.WriteLine($"AdController.initAdWithSectionId({sectionId}, {type}) (stand-in, no ad)");

    public static void loadAd() => Console.WriteLine("AdController.loadAd (stand-in, no ad)");
}
