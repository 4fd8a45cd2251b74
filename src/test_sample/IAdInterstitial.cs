/*
 * Contract for showing an interstitial ad; callers only trigger display.
 */
namespace test_sample
{
    public interface IAdInterstitial
    {
        void ShowAd();
    }    
}
