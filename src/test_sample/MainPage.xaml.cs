/*
 * Runs the sign-in screen: a button click posts the email and password fields as form data, reads
 * the JSON reply and, when its success flag is "1", stores the returned user id in the application
 * properties. A one-second timer then either opens the home page modally with "vid" set to "0", or
 * shows the server's message. A failed request shows an alert instead. Label taps open the
 * registration or password-recovery pages, and the back button closes the app through a platform
 * service.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using Xamarin.Forms;

using Newtonsoft.Json;

namespace test_sample
{
    public partial class MainPage : BasePage
    {

        /// <summary>
        /// Shape of the login reply; success is a string and is compared with "1" rather than read
        /// as a boolean.
        /// </summary>
        public class jsonResponseClass
        {
            public string user_id { get; set; }
            public string success { get; set; }
            public string message { get; set; }
        }
        public class jsonResponseClass3
        {
            public int life { get; set; }
        }
        public class jsonResponseClass4
        {
            public int exist { get; set; }
        }
      
        public MainPage()
        {
            InitializeComponent();
        }


        async void Button_Clicked(object sender, EventArgs e)
        {
            base.OnAppearing();
            this.Show();
           
            var dict = new Dictionary<string, string>
            {
                {"username", this.email.Text},
                {"password", this.pass.Text},

            };

            // The email field is sent under the "username" key.
            var content = new FormUrlEncodedContent(dict);
            try
            {
                using (var client = new HttpClient())
                {
                    var response = await client.PostAsync(
                          "https://service.example/app/login",
                         content);
                    // A non-2xx status throws here and ends in the catch below, which shows an alert.
                    response.EnsureSuccessStatusCode();
                
                    var jsonResponse = await response.Content.ReadAsStringAsync();
               
                    var res = JsonConvert.DeserializeObject<jsonResponseClass>(jsonResponse);
                  
                    // Stored only on success, so a failed sign-in keeps the "userid" stored before.
                    if (res.success == "1")
                        Application.Current.Properties["userid"] = res.user_id;

                

                    // Returning false makes the timer fire once, one second later. The callback
                    // runs on the UI thread, so navigation and alerts are allowed, and it uses the
                    // res captured above.
                    Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                    {
                        if (res.success == "1")
                        {
                            Popup_remove();
                            this.Hide();
                            Application.Current.Properties["vid"] = "0";
                            Navigation.PushModalAsync(new NavigationPage(new home() { Title = "Galvilin" }));
                        }
                        else
                        {
                            Popup_remove();
                            this.Hide();
                            // Shows whatever message the server returned for a failed sign-in.
                            DisplayAlert("Alert", res.message.ToString(), "OK");
                        }

                        return false;
                    });


                }
            }
            catch (HttpRequestException)
            {
                Popup_remove();
                this.Hide();
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
        }
       
        /// <summary>
        /// Returning true marks the back press as handled, so this page is not popped; closing the
        /// app is left to the platform service.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            DependencyService.Get<IAndroidMethods>().CloseApp();
            return true;
        }
        void OnLabelTapped(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new register());
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new forgotpassword());
        }

        /// <summary>
        /// Hidden from debugger stepping; it only reruns the base page's OnAppearing.
        /// </summary>
        [System.Diagnostics.DebuggerHiddenAttribute()]
        void Popup_remove()
        {
            base.OnAppearing();
        }
    }
}
