/*
 * Checks that a fresh session that has not signed in opens on the sign-in page, with empty email
 * and password entries and a Login button.
 */
using Xunit;

namespace AppTests
{
    public class StartTests
    {
        [Fact]
        public void AppOnAnEmptyStoreShowsTheSignInPage()
        {
            using var app = new AppSession();
            string screen = app.Phone.Screen();
            Assert.Contains("Entry email: (Email)", screen);
            Assert.Contains("Entry pass: (Password)", screen);
            Assert.Contains("[Login]", screen);
        }
    }
}
