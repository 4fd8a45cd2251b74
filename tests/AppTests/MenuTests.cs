/*
 * Checks the signed-in app's menu pages (About, Contact, Invite, Wallet, Profile, Change password
 * and Edit profile) by sending text commands to an AppSession and reading back the rendered screen
 * text. Each test starts from SignedIn, so it runs on its own fresh session as the same account,
 * disposed at the end by using. Server state is checked either through app.Store or through raw
 * app.Call requests. Most tests end by adding an entry to Store.Failing, expecting the
 * AppSession.NoServer text, and checking that Crashed is still false.
 */
using Xunit;

namespace AppTests
{
    public class MenuTests
    {
        /// <summary>
        /// Builds a fresh session signed in as the account the assertions below rely on: Anna Berg,
        /// 40 tokens, mobile 5550001. The caller owns the session and disposes it.
        /// </summary>
        static AppSession SignedIn()
        {
            var app = new AppSession();
            app.SignIn("anna@example.com", "anna123");
            return app;
        }

        [Fact]
        public void AboutTellsWhatTheAppOffers()
        {
            using var app = SignedIn();
            string screen = app.Do("tap About");
            Assert.Contains("Label: ABOUT", screen);
            Assert.Contains("Play the live quiz", screen);
        }

        [Fact]
        public void ContactSendsTheMessage()
        {
            using var app = SignedIn();
            // The Contact page toolbar shows the wallet balance, which is 40 for this account.
            Assert.Contains("Toolbar: 40 | wallet", app.Do("tap Contact"));
            // Submitting with only the name filled in shows the required-fields message, and no
            // message is stored yet.
            Assert.Contains("* All fields are required!", app.Do("type name Anna", "tap submitbtn"));
            // A partial email address puts an asterisk message in errorMessage as soon as it is
            // typed, before any submit.
            Assert.Contains("Label errorMessage: *", app.Do("type emailid anna@"));
            string screen = app.Do("type emailid anna@example.com", "type msg Hello there", "tap submitbtn");
            Assert.Contains("ALERT Alert: Message Sent", screen);
            // Exactly one message reaches the store, with the name, email and text joined in this
            // format.
            Assert.Equal("Message from Anna <anna@example.com>: Hello there", Assert.Single(app.Store.Messages));
            // Adding "*" to Store.Failing makes the next submit show NoServer. The success alert
            // is dismissed first so that the tap reaches the form.
            app.Store.Failing.Add("*");
            Assert.Contains(AppSession.NoServer, app.Do("alert ok", "tap submitbtn"));
            Assert.False(app.Crashed);
        }

        [Fact]
        public void InvitedFriendWhoJoinsPaysTokensOnce()
        {
            using var app = SignedIn();
            string screen = app.Do("tap Invite");
            // Before anyone is invited, the friend table is empty.
            Assert.Contains("Label: No data available in table", screen);
            // A new invitation resets the entry to its placeholder and adds the address to the
            // table.
            screen = app.Do("type email mia@example.com", "tap Invite");
            Assert.Contains("Label lblmsg: Success, Message sent successfully!", screen);
            Assert.Contains("Entry email: (Friend's Email)", screen);
            Assert.Contains("Label: mia@example.com", screen);
            // Tapping Invite with an empty entry asks for an address instead of sending.
            Assert.Contains("Label lblmsg: Enter an email address", app.Do("tap Invite"));
            // Inviting the same address again is refused, and the typed address stays in the
            // entry.
            screen = app.Do("type email mia@example.com", "tap Invite");
            Assert.Contains("Label lblmsg: This friend is already invited", screen);
            Assert.Contains("Entry email: mia@example.com", screen);

            // Registers the invited friend directly through the registration endpoint, so on its
            // next load the Invite page shows her name and a Collect Token button.
            app.Call("POST", "/app/registration", "first_name=Mia&last_name=Lund&email=mia%40example.com&password=m&conf_password=m&mobile=1");
            screen = app.Do("back", "tap Invite");
            Assert.Contains("Label: Mia", screen);
            // Collecting removes the button and raises the wallet from 40 to 45.
            screen = app.Do("tap Collect Token");
            Assert.DoesNotContain("Collect Token", screen);
            Assert.Contains("\"wallet\":45", app.Call("GET", "/app/wallet/1"));
            // A second friend_count post for the same friend and user returns success "0", so the
            // tokens are paid only once.
            Assert.Contains("\"success\":\"0\"", app.Call("POST", "/app/friend_count", "f_id=1&user_id=1"));

            app.Store.Failing.Add("*");
            // With every request failing, both a new invite and reopening the page report
            // NoServer.
            Assert.Contains(AppSession.NoServer, app.Do("type email leo@example.com", "tap Invite"));
            Assert.Contains(AppSession.NoServer, app.Do("alert OK", "back", "tap Invite"));
            Assert.False(app.Crashed);
        }

        [Fact]
        public void WalletListsViewedVideosAndTheirHistory()
        {
            using var app = SignedIn();
            // Opens one video for a second so that it counts as viewed, then returns to the Posts
            // tab, where the menu is.
            app.Do("tab Videos", "tap Harbour Lights - the cast", "wait 1", "back", "tab Posts");
            string screen = app.Do("tap Wallet");
            Assert.Contains("Label name: Anna Berg", screen);
            Assert.Contains("Label credit: 40 Tokens", screen);
            // Carriage returns are removed so that the multi-line expected block matches whatever
            // the line endings are. The counts are 1 viewed item and 2 new items.
            Assert.Contains("Label: Viewed Items\n     Label viewd: 1\n     Label: New Items\n     Label newitem: 2", screen.Replace("\r", ""));
            Assert.Contains("Label: Harbour Lights - the cast", screen);
            // The search filters on title text, so "Long" hides the viewed "Harbour Lights" entry.
            Assert.DoesNotContain("Harbour Lights - the cast", app.Do("type Search Here... Long"));

            // The search box is cleared before leaving, and Token History then lists both the
            // Interview entry and the viewed video.
            screen = app.Do("type Search Here...", "tap Token History");
            Assert.Contains("Label: Interview", screen);
            Assert.Contains("Label: Harbour Lights - the cast", screen);
            // History can be searched the same way by title.
            Assert.Contains("Harbour Lights - the cast", app.Do("type Search Here... Harbour"));

            app.Store.Failing.Add("*");
            // Failure is switched on before the wallet reopens, so NoServer appears. Two alerts
            // are dismissed below before Token History is tried.
            screen = app.Do("back", "back", "tap Wallet", "type Search Here... Harbour");
            Assert.Contains(AppSession.NoServer, screen);
            Assert.Contains(AppSession.NoServer, app.Do("alert OK", "alert OK", "tap Token History"));
            Assert.False(app.Crashed);
        }

        [Fact]
        public void ProfileShowsTheUser()
        {
            using var app = SignedIn();
            // Profile shows the full name, email and mobile of the signed-in account.
            string screen = app.Do("tap Profile");
            Assert.Contains("Label user: Anna Berg", screen);
            Assert.Contains("Label email: anna@example.com", screen);
            Assert.Contains("Label mob: 5550001", screen);
            Assert.Contains("Toolbar: 40 | wallet", screen);
            app.Store.Failing.Add("*");
            // Reopening Profile while requests fail shows NoServer instead of crashing.
            Assert.Contains(AppSession.NoServer, app.Do("back", "tap Profile"));
            Assert.False(app.Crashed);
        }

        [Fact]
        public void ChangePasswordChecksTheOldOne()
        {
            using var app = SignedIn();
            // Goes to Profile, then to its Change password page.
            app.Do("tap Profile", "tap Change password");
            // Checks run in this order: empty fields are reported first, then the mismatch appears
            // while typing, then the server rejects a wrong old password, and finally the correct
            // old password changes it.
            Assert.Contains("Label Msgss: * All fields are required!", app.Do("tap Update Password"));
            Assert.Contains("Label error: * Password mismatch!", app.Do("type old nope", "type newp fresh1", "type confirm fresh2"));
            Assert.Contains("Label lbl_msg: password incorrect!", app.Do("type confirm fresh1", "tap Update Password"));
            Assert.Contains("Label lbl_msg: Password changed successfully!", app.Do("type old anna123", "tap Update Password"));
            // Logging in through the API with the new password shows that the change reached the
            // store.
            Assert.Contains("\"success\":\"1\"", app.Call("POST", "/app/login", "username=anna%40example.com&password=fresh1"));
            app.Store.Failing.Add("*");
            Assert.Contains(AppSession.NoServer, app.Do("tap Update Password"));
            Assert.False(app.Crashed);
        }

        [Fact]
        public void EditProfileSavesTheNewValues()
        {
            using var app = SignedIn();
            // The edit form is prefilled with the current first name and mobile.
            string screen = app.Do("tap Profile", "tap Edit");
            Assert.Contains("Entry frst: Anna", screen);
            Assert.Contains("Entry mobile: 5550001", screen);
            screen = app.Do("type frst Annie", "type mobile 5559999", "tap Update");
            Assert.Contains("Label lbl_msgs: Profile updated successfully!", screen);
            // The failing update is cleared again so that Profile can reload and show the values
            // saved by the first, successful update.
            app.Store.Failing.Add("*");
            Assert.Contains(AppSession.NoServer, app.Do("tap Update"));
            app.Store.Failing.Clear();
            screen = app.Do("alert OK", "back");
            // The new first name shows combined with the unchanged last name.
            Assert.Contains("Label user: Annie Berg", screen);
            Assert.Contains("Label mob: 5559999", screen);
            app.Store.Failing.Add("*");
            // Opening the edit form while requests fail also reports NoServer.
            Assert.Contains(AppSession.NoServer, app.Do("tap Edit"));
            Assert.False(app.Crashed);
        }
    }
}
