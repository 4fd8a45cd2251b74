/*
 * A page that takes an OTP and a new password entered twice, posts them as form fields to the
 * reset endpoint, and reads a JSON reply. The reply's success field decides between opening
 * MainPage and showing an error. Msge is the status line shared by every handler: the constructor
 * shows a hint, the button handler overwrites it, and editing the OTP field hides it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace test_sample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class reset_password : ContentPage
    {
        public reset_password()
        {
            InitializeComponent();
            Msge.IsVisible = true;
            Msge.Text = "* Check your email for OTP!";
        }


        async void Button_Clicked(object sender, EventArgs e)
        {
            // All three fields must be non-empty. The two passwords are not compared on the page;
            // both are sent, as npassword and cpassword.
            if (string.IsNullOrEmpty(otp.Text) || string.IsNullOrEmpty(pswd.Text) || string.IsNullOrEmpty(cnfrmpswd.Text))
            {

                Msge.IsVisible = true;
                Msge.Text = "* All Fields are required!";

            }
            else
            {
                try
                {
                    using (HttpClient client = new HttpClient())
                    {
                        var content = new FormUrlEncodedContent(new[]  {
                     new KeyValuePair<string, string>("otp", otp.Text),
                     new KeyValuePair<string, string>("npassword", pswd.Text),
                     new KeyValuePair<string, string>("cpassword", cnfrmpswd.Text)
                              });
                        var response = await client.PostAsync("https://app.example/app/reset_password", content);
                        // A non-2xx status throws here and ends in the catch below, as a failed
                        // connection does.
                        response.EnsureSuccessStatusCode();
                        var jsonResponse = await response.Content.ReadAsStringAsync();
                        var output = JsonConvert.DeserializeObject<jsonResponselogin>(jsonResponse);
                        // success is compared as the string "1". A reply with "0", any other value
                        // or no success key at all goes to the else branch.
                        if (output.success == "1")
                        {
                            Msge.IsVisible = true;
                            Msge.Text = "* Password changed successfully!";
                            // The text is set before MainPage is pushed modally, so it stays on
                            // this page underneath.
                            await Navigation.PushModalAsync(new MainPage());


                        }
                        else
                        {
                            Msge.IsVisible = true;
                            Msge.Text = "* password doesn not match!";


                        }

                    }
                }
                catch (HttpRequestException)
                {
                    await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                }
            }

        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new register());

        }



        /// <summary>
        /// Shape of the JSON reply; Json.NET fills the properties from keys of the same names.
        /// </summary>
        public class jsonResponselogin
        {
            public string success { get; set; }
            public string message { get; set; }
        }



        void otp_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit to the OTP hides the current message, whether it is the opening hint or an
            // earlier error.
            Msge.IsVisible = false;
        }



    }
}
