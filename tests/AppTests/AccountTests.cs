using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xunit;

namespace AppTests
{
    public class AccountTests
    {
        [Fact]
        public void SignInOpensHomeAndStoresTheUserId()
        {
            using var app = new AppSession();
            string screen = app.SignIn("anna@example.com", "anna123");
            Assert.Contains("(progress indicator shows: Loading)", app.Output.ToString());
            Assert.Contains("Tabs: *Posts* | Quizz | Ticket | Items | Review | Videos", screen);
            // The stored userid is expected to be the string "1" for this seeded account, not a
            // number.
            Assert.Equal("1", Application.Current.Properties["userid"]);
        }

        [Fact]
        public void WrongPasswordShowsTheServersMessage()
        {
            using var app = new AppSession();
            string screen = app.SignIn("anna@example.com", "wrong");
            Assert.Contains("ALERT Alert: Invalid email or password  [OK]", screen);
            // The alert must be dismissed before the page beneath shows. A failed sign-in stores
            // no user id, so a restart still opens the login page.
            Assert.Contains("[Login]", app.Do("alert OK"));
            Assert.Contains("[Login]", app.Restart());

            app.Store.Failing.Add("*");
            Assert.Contains(AppSession.NoServer, app.SignIn("anna@example.com", "anna123"));
            // The progress indicator has to be hidden again even when the call fails.
            Assert.Contains("(progress indicator hides)", app.Output.ToString());
            Assert.False(app.Crashed);
        }

        [Fact]
        public void RegisteredUserCanSignIn()
        {
            using var app = new AppSession();
            app.Do("tap Don't have an account?Register", "type frst Mia", "type last Lund", "type email mia@example.com",
                "type pswd mia123", "type cnfrmpswd mia123", "type mob 5550100");
            string screen = app.Do("tap Register");
            Assert.Contains("[Login]", screen);
            Assert.Contains("Tabs: *Posts*", app.SignIn("mia@example.com", "mia123"));
        }

        [Fact]
        public void RegistrationRefusesEmptyFieldsAndATakenEmail()
        {
            using var app = new AppSession();
            app.Do("tap Don't have an account?Register", "type frst Mia", "type last Lund", "type email anna@example.com",
                "type pswd mia123", "type cnfrmpswd mia123");
            // The mobile number is left empty here, so the empty-field message comes first.
            // Filling it in lets the form reach the taken-email reply for anna.
            Assert.Contains("Label Msge: * All fields are required!", app.Do("tap Register"));
            Assert.Contains("Label Msge: Email already exists", app.Do("type mob 5550100", "tap Register"));
            app.Store.Failing.Add("*");
            Assert.Contains(AppSession.NoServer, app.Do("type email mia@example.com", "tap Register"));
            Assert.False(app.Crashed);
        }

        [Fact]
        public void RegistrationBehavioursFlagBadInput()
        {
            using var app = new AppSession();
            string screen = app.Do("tap Don't have an account?Register", "type email mia@", "type mob 55a",
                "type pswd one", "type cnfrmpswd two");
            Assert.Contains("Label errorMessage: *", screen);
            Assert.Contains("Label Message: *", screen);
            Assert.Contains("Label error: * Password mismatch!", screen);
            // Correcting each field must clear its message. The 17-digit number also checks the
            // length limit on the mobile entry.
            screen = app.Do("type email mia@example.com", "type mob 55512345678901234", "type cnfrmpswd one");
            Assert.DoesNotContain("Label errorMessage", screen);
            Assert.DoesNotContain("Label Message", screen);
            Assert.DoesNotContain("Label error:", screen);
            // The expected text shows only the first 13 digits, "5551234567890", kept of
            // "55512345678901234". Carriage returns are stripped so the check holds on any line
            // ending.
            Assert.Contains("Entry mob: 5551234567890\n", screen.Replace("\r", ""));
        }

        [Fact]
        public void ForgottenPasswordIsResetWithTheMailedCode()
        {
            using var app = new AppSession();
            string screen = app.Do("tap Forgot Password?", "type email anna@example.com", "tap Send");
            Assert.Contains("Entry otp: (Otp)", screen);
            string code = Regex.Match(app.Log.ToString(), @"OTP for anna@example.com: (\d+)").Groups[1].Value;
            app.Store.Failing.Add("*");
            Assert.Contains(AppSession.NoServer, app.Do("type otp " + code, "type pswd fresh1", "type cnfrmpswd fresh1", "tap Send"));
            // Failing is cleared and the alert dismissed before the same reset is sent again with
            // the same code.
            app.Store.Failing.Clear();
            Assert.False(app.Crashed);
            app.Do("alert OK");
            screen = app.Do("type otp " + code, "type pswd fresh1", "type cnfrmpswd fresh1", "tap Send");
            Assert.Contains("[Login]", screen);
            // The screen now shows the login page, so the success message is read off the reset
            // page still on the modal stack.
            var reset = app.Phone.App.MainPage.Navigation.ModalStack.OfType<test_sample.reset_password>().Single();
            Assert.Equal("* Password changed successfully!", reset.FindByName<Label>("Msge").Text);
            Assert.Contains("Tabs: *Posts*", app.SignIn("anna@example.com", "fresh1"));
        }

        [Fact]
        public void ForgottenPasswordOfAnUnknownEmail()
        {
            using var app = new AppSession();
            string screen = app.Do("tap Forgot Password?", "type email nobody@example.com", "tap Send");
            Assert.Contains("Label Msge: * Email does not exist !", screen);
        }

        [Fact]
        public void SignedInUserStaysSignedInUntilLogout()
        {
            using var app = new AppSession();
            app.SignIn("anna@example.com", "anna123");
            // The restart keeps the properties file, so the stored user id skips the login page.
            Assert.Contains("Tabs: *Posts*", app.Restart());
            string screen = app.Do("tap Logout");
            Assert.Contains("[Login]", screen);
            Assert.Contains("[Login]", app.Restart());
        }

        [Fact]
        public void BackOnTheSignInPageClosesTheApp()
        {
            using var app = new AppSession();
            // Back on the first page is expected to close the app rather than leave an empty
            // stack.
            app.Do("back");
            Assert.True(app.Phone.Closed);
        }
    }
}
