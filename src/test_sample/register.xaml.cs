/*
 * A registration page that flashes the register button, checks that six entry fields are filled
 * in, and posts them as form data to a registration endpoint. The JSON reply's success flag
 * decides between opening MainPage modally and showing the server's message in Msge. Network
 * failures and non-success statuses surface as an alert.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;

namespace test_sample
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class register : ContentPage
	{
		/// <summary>
		/// Shape of the server's JSON reply; both fields are strings, so success is compared as
		/// text.
		/// </summary>
		public class jsonResponselogin
		{
			public string success { get; set; }
			public string message { get; set; }
		}
		public register()
		{
			InitializeComponent();
		}
		async void Button_Clicked(object sender, System.EventArgs e)
		{
			{
				int number = 0;
				// Ticks every 0.25 s: ticks one to three set the dark shade, and the fourth
				// restores black and returns false to stop the timer. Validation below runs at
				// once without waiting for this.
				Device.StartTimer(TimeSpan.FromSeconds(0.25), () =>
				{
					number++;
					if (number <= 3)
					{
						btnregister.BackgroundColor = Color.FromHex("#332c2c");
						return true;
					}
					else
					{
						btnregister.BackgroundColor = Color.Black;
						return false;
					}
				});
			}
			// Any empty field stops here, and no request is sent.
			if (string.IsNullOrEmpty(frst.Text) || string.IsNullOrEmpty(last.Text) || string.IsNullOrEmpty(email.Text) || string.IsNullOrEmpty(pswd.Text) || string.IsNullOrEmpty(cnfrmpswd.Text) || string.IsNullOrEmpty(mob.Text))
			{
				Msge.IsVisible = true;
				Msge.Text = "* All fields are required!";
			}
			else
			{

				try
				{
					using (HttpClient cl = new HttpClient())
					{
						var content = new FormUrlEncodedContent(new[]
						{
					new KeyValuePair<string, string>("first_name", frst.Text),
					new KeyValuePair<string, string>("last_name", last.Text),
					new KeyValuePair<string, string>("email", email.Text),
					new KeyValuePair<string, string>("password",pswd.Text),
					new KeyValuePair<string, string>("conf_password",cnfrmpswd.Text),
					new KeyValuePair<string, string>("mobile",mob.Text),

						});
						var response = await cl.PostAsync("https://www.registration-service.example/app/registration", content);
						// A non-2xx status throws HttpRequestException, so it reaches the same
						// alert as an unreachable server.
						response.EnsureSuccessStatusCode();
						var responseString = await response.Content.ReadAsStringAsync();
						var res = JsonConvert.DeserializeObject<jsonResponselogin>(responseString);
						// Only the exact string "1" counts as success; any other value, including
						// null, shows the server message.
						if (res.success == "1")
						{
							await Navigation.PushModalAsync(new MainPage());
						}
						else
						{
							Msge.IsVisible = true;
							Msge.Text = res.message;
						}
					}
				}
				catch (HttpRequestException)
				{
					await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
				}
			}
		} 
		void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
		{
			// Opens MainPage without validation or a server request.
			Navigation.PushModalAsync(new MainPage());
		}
	}
}
