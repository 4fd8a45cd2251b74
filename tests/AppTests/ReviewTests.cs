/*
 * Covers the Review tab: the paged film list, rating and reviewing a film, the paged list of user
 * reviews, and closing the app with back. AtTheReviews signs in and opens the tab. Paging is
 * measured with Rows, which counts the rendered list rows. Some tests seed users and reviews
 * through app.Call so that the screens have enough data to page through.
 */
using System.Linq;
using Xunit;

namespace AppTests
{
    public class ReviewTests
    {
        static AppSession AtTheReviews()
        {
            var app = new AppSession();
            app.SignIn("anna@example.com", "anna123");
            app.Do("tab Review");
            return app;
        }

        /// <summary>
        /// Counts lines that start with "- row" after trimming, so indentation does not affect the
        /// count.
        /// </summary>
        static int Rows(string screen) => screen.Split('\n').Count(l => l.Trim().StartsWith("- row"));

        [Fact]
        public void FilmsAreShownTwoMoreAtATime()
        {
            using var app = AtTheReviews();
            string screen = app.Phone.Screen();
            // The list starts with two films, no votes or reviews, and no percentage until a film
            // is rated.
            Assert.Equal(2, Rows(screen));
            Assert.Contains("Label: 0 votes", screen);
            Assert.Contains("Label: 0 reviews", screen);
            Assert.DoesNotContain("%", screen);
            // Each Load More adds two films. The fifth film ends the list and hides the button.
            Assert.Equal(4, Rows(app.Do("tap Load More")));
            screen = app.Do("tap Load More");
            Assert.Equal(5, Rows(screen));
            Assert.DoesNotContain("[Load More]", screen);
        }

        [Fact]
        public void RatingAndReviewShowOnTheFilm()
        {
            using var app = AtTheReviews();
            string screen = app.Do("tap The Long Road");
            Assert.Contains("Label: The Long Road", screen);
            Assert.Contains("Label: Two brothers cross the country to bring their father home.", screen);
            // Tapping the fourth inactive star gives a rating of 4.
            screen = app.Do("tap inactive2.png #4", "type comments.... Loved it", "tap Submit");
            Assert.Contains("ALERT : Added Successfully", screen);

            screen = app.Do("alert OK", "back", "tap Load More");
            // One 4-star vote shows as 80 %, so the percentage is the rating out of 5: 4 / 5 × 100
            // = 80.
            Assert.Contains("Label: 80 %", screen);
            Assert.Contains("Label: 1 votes", screen);
            Assert.Contains("Label: 1 reviews", screen);
            screen = app.Do("tap The Long Road");
            // All four rated stars now show as active.
            Assert.Equal(4, screen.Split('\n').Count(l => l.Trim() == "Image: active.png  (tap)"));
            Assert.Contains("Entry: Loved it", screen);
            Assert.Contains("[User Reviews (1)]", screen);

            // Rating again with the second active star replaces the earlier review: 2 stars gives
            // 40 %, and the review count stays at one.
            app.Do("tap active.png #2", "type comments.... Changed my mind", "tap Submit", "alert OK", "back", "tap Load More");
            screen = app.Do("tap The Long Road");
            Assert.Contains("Label: 40 %", screen);
            Assert.Contains("[User Reviews (1)]", screen);
            Assert.Contains("Entry: Changed my mind", screen);
            app.Store.Failing.Add("insert_review");
            // With insert_review failing, Submit reports NoServer.
            Assert.Contains(AppSession.NoServer, app.Do("tap Submit"));
            Assert.False(app.Crashed);
        }

        [Fact]
        public void UserReviewsAreListedFiveMoreAtATime()
        {
            using var app = AtTheReviews();
            // Registers twelve fans and has each review film 2 with user_id 3 + i. Ratings cycle
            // 2, 3, 4, 5, 1 from 1 + i % 5.
            for (int i = 1; i <= 12; i++)
            {
                app.Call("POST", "/app/registration", $"first_name=Fan{i}&last_name=X&email=fan{i}%40example.com&password=p&conf_password=p&mobile=1");
                app.Call("POST", "/app/insert_review/", $"review=Review+{i}&film_id=2&user_id={3 + i}&rating={1 + i % 5}");
                // At exactly ten reviews, all ten rows fit and no Load More appears.
                if (i == 10)
                {
                    string all = app.Do("tap Load More", "tap Harbour Lights", "tap User Reviews (10)");
                    Assert.Equal(10, Rows(all));
                    Assert.DoesNotContain("[Load More]", all);
                    app.Do("back", "back");
                }
            }
            // The page loads its list when it is built and again when it appears: ten at first.
            string screen = app.Do("tap Harbour Lights", "tap User Reviews (12)");
            Assert.Equal(10, Rows(screen));
            // The newest review comes first: Fan12 with rating 1 + 12 % 5 = 3, shown as rate3.png.
            // Review 1 is beyond the first ten.
            Assert.Contains("Label: Fan12 X", screen);
            Assert.Contains("Label: Review 12", screen);
            Assert.Contains("Image: rate3.png", screen);
            Assert.DoesNotContain(screen.Split('\n'), l => l.Trim() == "Label: Review 1");
            // Load More brings in the remaining two reviews.
            screen = app.Do("tap Load More");
            Assert.Equal(12, Rows(screen));
            Assert.Contains(screen.Split('\n'), l => l.Trim() == "Label: Review 1");
        }

        [Fact]
        public void AFilmWithoutReviews()
        {
            using var app = AtTheReviews();
            // Posts a rating with empty review text, so the film has a vote but no review to list.
            app.Call("POST", "/app/insert_review/", "review=&film_id=2&user_id=2&rating=3");
            app.Do("tap Load More");
            string screen = app.Do("tap Harbour Lights", "tap User Reviews (0)");
            Assert.Contains("No Reviews....", screen);
        }

        [Fact]
        public void BackOnTheTabClosesTheApp()
        {
            using var app = AtTheReviews();
            // Back on a top-level tab closes the app instead of navigating.
            app.Do("back");
            Assert.True(app.Phone.Closed);
        }
    }
}
