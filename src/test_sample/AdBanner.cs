using Xamarin.Forms;

namespace test_sample
{
    /// <summary>
    /// An ad slot. On a phone the platform's renderer fills it from the ad network, in the size
    /// given; shared code only places it.
    /// </summary>
    public class AdBanner : View
    {
        public enum Sizes { Standardbanner, LargeBanner, MediumRectangle }

        public Sizes Size { get; set; }
    }
}
