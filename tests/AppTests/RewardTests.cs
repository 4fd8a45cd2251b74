/*
 * Tests the Posts, Items and Videos tabs, which list posters, gifts and token-paying videos.
 * SignedIn opens on the Posts tab, and Rows counts the rendered list rows to measure paging.
 * Wallet effects are checked both on screen and through GET /app/wallet/1. app.Output holds the
 * session log, used for effects that do not show on screen, such as the interstitial ad and the
 * progress indicator.
 */
using System.Linq;
using Xunit;

namespace AppTests
{
    public class RewardTests
    {
        static AppSession SignedIn()
        {
            var app = new AppSession();
            app.SignIn("anna@example.com", "anna123");
            return app;
        }

        /// <summary>
        /// Counts lines that start with "- row" after trimming, so indentation does not affect the
        /// count.
        /// </summary>
        static int Rows(string screen) => screen.Split('\n').Count(l => l.Trim().StartsWith("- row"));

        [Fact]
        public void PostersAreShownTwoMoreAtATime()
        {
            using var app = SignedIn();
            string screen = app.Phone.Screen();
            // Posts open with two posters, each with its text and image URL.
            Assert.Equal(2, Rows(screen));
            Assert.Contains("Label: The first poster of The Long Road.", screen);
            Assert.Contains("Image: http://app.example/assets/site/images/still/long_road_poster.jpg", screen);
            // Load More adds the third and last poster and hides the button.
            screen = app.Do("tap Load More");
            Assert.Equal(3, Rows(screen));
            Assert.DoesNotContain("[Load More]", screen);
            // The interstitial ad appears only in the session log, not on the screen.
            Assert.Contains("(an interstitial ad would show here)", app.Output.ToString());
        }

        [Fact]
        public void PosterDetailsShowItsPictures()
        {
            using var app = SignedIn();
            // "#2" picks the second Read more button, the Harbour Lights poster.
            string screen = app.Do("tap Read more #2");
            Assert.Contains("Label: Harbour Lights comes to cinemas in April.", screen);
            Assert.Contains("Image: http://app.example/assets/site/images/still/harbour_poster.jpg", screen);
            Assert.Contains("Image: http://app.example/assets/site/images/still/harbour_1.jpg", screen);
            // The detail page shows only this poster's images.
            Assert.DoesNotContain("long_road", screen);
        }

        [Fact]
        public void GiftsAreShownTwoMoreAtATime()
        {
            using var app = SignedIn();
            string screen = app.Do("tab Items");
            Assert.Equal(2, Rows(screen));
            Assert.Contains("Label: Cinema Mug", screen);
            Assert.Contains("Label: 30", screen);
            Assert.Contains("Image: http://app.example/assets/site/images/gift/mug.jpg", screen);
            // Gifts page the same way: two at first, three after Load More.
            Assert.Equal(3, Rows(app.Do("tap Load More")));
        }

        [Fact]
        public void OrderingAGiftTakesItsPriceOffTheWallet()
        {
            using var app = SignedIn();
            // Ordering one mug priced at 30 from a 40-token wallet leaves 10.
            string screen = app.Do("tab Items", "tap Order Now", "type Name.... Anna", "type Contact.... 5550001",
                "type Email.... anna@example.com", "type Quantity.... 1", "tap Submit");
            Assert.Contains("ALERT : Submitted Successfully", screen);
            Assert.Contains("\"wallet\":10", app.Call("GET", "/app/wallet/1"));
            // After a tab switch, the menu toolbar shows the new balance.
            Assert.Contains("Menu: About | Contact | Invite | Wallet | Profile | Logout | 10 | wallet", app.Do("alert OK", "tab Videos"));

            // A second order with only the quantity filled in submits nothing: no alert, still one
            // order, and the wallet unchanged.
            app.Do("tab Items", "tap Order Now", "type Quantity.... 1", "tap Submit");
            Assert.DoesNotContain("ALERT", app.Phone.Screen());
            Assert.Single(app.Store.Orders);
            Assert.Contains("\"wallet\":10", app.Call("GET", "/app/wallet/1"));
            app.Store.Failing.Add("booking");
            // With booking failing, Submit reports NoServer.
            Assert.Contains(AppSession.NoServer, app.Do("tap Submit"));
            Assert.False(app.Crashed);
        }

        [Fact]
        public void VideosListTheirViewsAndTokens()
        {
            using var app = SignedIn();
            string screen = app.Do("tab Videos");
            Assert.Equal(2, Rows(screen));
            Assert.Contains("Image: http://rewards.example/assets/site/images/video/long_road.jpg", screen);
            // The list shows the video's view count, 120.
            Assert.Contains("Label: 120", screen);
            Assert.Contains("Label: The Long Road - trailer", screen);
            Assert.Equal(3, Rows(app.Do("tap Load More")));
            // With update_view failing, the log after the tap still shows the progress indicator
            // hiding.
            app.Store.Failing.Add("update_view");
            Assert.Contains(AppSession.NoServer, app.Do("tap The Long Road - trailer", "wait 1"));
            Assert.Contains("(progress indicator hides)", app.Output.ToString().Split("> tap The Long Road - trailer")[1]);
            Assert.False(app.Crashed);
        }

        [Fact]
        public void WatchingAVideoForTwoMinutesPaysItsTokensOnce()
        {
            using var app = SignedIn();
            // Opening the video raises its views to 121 and shows its 5-token reward and an ad
            // slot.
            string screen = app.Do("tab Videos", "tap The Long Road - trailer", "wait 1");
            Assert.Contains("WebView webview1: https://www.youtube.com/embed/aBcDeFgHiJk?rel=0", screen);
            Assert.Contains("Label views: 121", screen);
            Assert.Contains("Label count: 5", screen);
            Assert.Contains("[ad slot: MediumRectangle]", screen);
            // After 120 seconds of watching, the tokens are collected and the toolbar shows 40 + 5
            // = 45.
            screen = app.Do("wait 120");
            Assert.Contains("ALERT Alert: Token collected successfully", screen);
            Assert.Contains("| 45", screen);

            // The white back arrow returns to the Videos tab.
            screen = app.Do("alert OK", "tap white_back.png");
            Assert.Contains("Tabs: Posts | Quizz | Ticket | Items | Review | *Videos*", screen);
            // The wallet history lists the watched video as a Trailer.
            Assert.Contains("Label: Trailer", app.Do("tap Wallet"));

            // Watching the same video again for two minutes pays nothing: no alert, and the wallet
            // stays at 45.
            app.Do("back", "tap The Long Road - trailer", "wait 1", "wait 120");
            Assert.DoesNotContain("ALERT", app.Phone.Screen());
            Assert.Contains("\"wallet\":45", app.Call("GET", "/app/wallet/1"));

            // Carriage returns are removed so that the padded toolbar line, including its trailing
            // newline, matches exactly.
            screen = app.Do("back", "tap Harbour Lights - the cast", "wait 1", "tap wallet", "back");
            Assert.Contains("Toolbar: 45    | wallet | Galvilin                             | white_back.png\n", screen.Replace("\r", ""));
            app.Store.Failing.Add("check_count");
            // With check_count failing, the two-minute check reports NoServer instead of crashing.
            Assert.Contains(AppSession.NoServer, app.Do("wait 120"));
            Assert.False(app.Crashed);
        }
    }
}
