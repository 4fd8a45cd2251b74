/*
 * Checks the username entry, posts it as a form field to the forgot-password endpoint, and on a
 * success flag of "1" opens the reset page modally. Any other flag clears the entry and shows an
 * inline message, which is hidden again as soon as the text changes.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace test_sample
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class forgotpassword : ContentPage
	{
		public forgotpassword ()
		{
			InitializeComponent ();
		}

		public void OnLabelTapped(object sender, EventArgs args)
		{
			Navigation.PushModalAsync (new register());
		}
		async void Button_Clicked(object sender, EventArgs e)
		{
			// A null or empty entry stops here, and no request is sent.
			if(string.IsNullOrEmpty(email.Text))
			{
				Msge.IsVisible = true;
				Msge.Text = "* Username is mandatory!";

			}
			else
			{
				try
				{
					using (var client = new HttpClient())
					{

						var values = new List<KeyValuePair<string, string>>();
						values.Add(new KeyValuePair<string, string>("username", email.Text));
						var response = await client.PostAsync("https://rewards-backend.example/app/forgot_password", new FormUrlEncodedContent(values));
							// A non-success status throws here, so the alert below is shown instead.
							response.EnsureSuccessStatusCode();

							var jsonresponse = await response.Content.ReadAsStringAsync();
							var output = Newtonsoft.Json.JsonConvert.DeserializeObject<jsonResponselogin>(jsonresponse);
						// The flag is compared as a string, so any value other than "1", including
						// null when the field is absent, counts as an unknown email.
						if (output.success == "1")
						{
							await Navigation.PushModalAsync(new reset_password());
						}
						else
						{
							email.Text ="";
							Msge.IsVisible = true;
							Msge.Text = "* Email does not exist !";
						}
					}
				}
				catch (HttpRequestException)
				{
					// Only HttpRequestException is caught here, which covers connection failures
					// and the status check above; other exception types, such as a JSON parse
					// failure, are not handled.
					await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
				}
			}	
						
		}
		private void email_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Hides the validation message as soon as the user edits the entry.
			Msge.IsVisible = false;
		}
		/// <summary>
		/// Shape of the JSON reply; message is deserialized but never read here.
		/// </summary>
		public class jsonResponselogin
		{
			public string success { get; set; }
			public string message { get; set; }

		}
	}
}
