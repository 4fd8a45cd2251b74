/*
 * Tests the Ticket tab's film lottery: the paged list of upcoming films, entering a draw, the
 * lucky-winner lists and the "You won the ticket !!!" banner. AtTheTickets signs in, by default as
 * an account that has won, and opens the tab. Entries are also made or read directly through
 * app.Call to set up or check server state, and Rows counts the rendered list rows.
 */
using System.Linq;
using Xunit;

namespace AppTests
{
    public class TicketTests
    {
        static AppSession AtTheTickets(string email = "anna@example.com", string password = "anna123")
        {
            var app = new AppSession();
            app.SignIn(email, password);
            app.Do("tab Ticket");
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
            using var app = AtTheTickets();
            string screen = app.Phone.Screen();
            Assert.Equal(2, Rows(screen));
            Assert.Contains("Label: The Long Road", screen);
            Assert.Contains("Label: 01-03-2099", screen);
            Assert.Contains("Image: http://films.example/assets/site/images/movie/long_road.jpg", screen);
            // Each Load More adds two films. The fifth ends the list and hides the button.
            Assert.Equal(4, Rows(app.Do("tap Load More")));
            screen = app.Do("tap Load More");
            Assert.Equal(5, Rows(screen));
            Assert.DoesNotContain("[Load More]", screen);
        }

        [Fact]
        public void EnteringTheLotteryKeepsTheEntry()
        {
            using var app = AtTheTickets();
            string screen = app.Do("tap Participate");
            Assert.Contains("Label: Best of Luck...", screen);
            // The lotto number is read back from the ticket API. It is ten uppercase letters or
            // digits and also appears on screen.
            string entry = app.Call("GET", "/app/ticket/1");
            string lotto = Newtonsoft.Json.Linq.JObject.Parse(entry)["films"][0].Value<string>("exist");
            Assert.Matches("^[A-Z0-9]{10}$", lotto);
            Assert.Contains("Label: " + lotto, screen);
            // A second add_lotto for the same user and film is refused.
            string again = app.Call("POST", "/app/add_lotto", "lotto_no=X&movie_id=1&user_id=1&location=North");
            Assert.Contains("You have already participated for this movie", again);
        }

        [Fact]
        public void AnEntryTheServerRefusesShowsItsMessage()
        {
            using var app = AtTheTickets();
            // The entry is made through the API first, so tapping Participate shows the server's
            // refusal as an alert.
            app.Call("POST", "/app/add_lotto", "lotto_no=X&movie_id=1&user_id=1&location=North");
            Assert.Contains("ALERT Alert: You have already participated for this movie", app.Do("tap Participate"));
        }

        [Fact]
        public void LuckyWinnersOfEachDrawnFilm()
        {
            using var app = AtTheTickets();
            string screen = app.Do("tap Lucky Winners");
            Assert.Contains("Label: Movie: Paper Moon Rising", screen);
            Assert.Contains("Label: Movie: Desert Song", screen);
            // Each winner is listed once per drawn film, and there are two films, so each name
            // appears twice.
            foreach (var name in new[] { "Anna Berg", "Ravi Nair", "Lena Okafor" })
                Assert.Equal(2, screen.Split('\n').Count(l => l.Trim() == "Label: " + name));
            Assert.Contains("Label: 7001", screen);
            Assert.Contains("[Participate]", app.Do("tap Upcoming Movies"));
        }

        [Fact]
        public void AWinnerSeesTheFilmsWon()
        {
            using var app = AtTheTickets();
            // The wins page shows its list only after six seconds of waiting.
            string screen = app.Do("tap You won the ticket !!!", "wait 6");
            Assert.Contains("Label: Movie: Paper Moon Rising", screen);
            Assert.Contains("Label: Result: 20-Jan-2026", screen);
            Assert.Contains("Label: Movie: Desert Song", screen);
        }

        [Fact]
        public void OnlyAWinnerIsToldOfAWin()
        {
            using var app = new AppSession();
            // A freshly registered user has no wins, so no banner appears, but Lucky Winners is
            // still offered.
            app.Call("POST", "/app/registration", "first_name=Mia&last_name=Lund&email=mia%40example.com&password=m&conf_password=m&mobile=1");
            app.SignIn("mia@example.com", "m");
            string screen = app.Do("tab Ticket");
            Assert.DoesNotContain("You won the ticket", screen);
            Assert.Contains("[Lucky Winners]", screen);

            using var winner = new AppSession();
            // With myTickets and district failing, even the winning account sees no banner. The
            // film list still loads two rows, and the app does not crash.
            winner.Store.Failing.Add("myTickets");
            winner.Store.Failing.Add("district");
            winner.SignIn("anna@example.com", "anna123");
            screen = winner.Do("tab Ticket");
            Assert.DoesNotContain("You won the ticket", screen);
            Assert.Equal(2, Rows(screen));
            Assert.False(winner.Crashed);
        }

        [Fact]
        public void BackOnTheTabClosesTheApp()
        {
            using var app = AtTheTickets();
            // Back on a top-level tab closes the app.
            app.Do("back");
            Assert.True(app.Phone.Closed);
        }
    }
}
