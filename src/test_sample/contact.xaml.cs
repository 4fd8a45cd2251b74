/*
 * Content page that reads the stored user id, fetches that user's wallet count over HTTP and shows
 * it in the toolbar beside a button that opens the wallet page. It also sends a contact form. The
 * form checks that all three fields are filled, posts them form-encoded and shows an alert when
 * the server reports success or cannot be reached.
 */
namespace test_sample
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class contact : ContentPage
    {
        public string id { get; set; }
        private int _walletItems;
        public int WalletItems
        {
            get { return _walletItems; }
            set
            {
                _walletItems = value;
            }
        }

        ToolbarItem tbi = new ToolbarItem();
        public contact()
        {
            InitializeComponent();
            // If no "userid" is stored, id stays null and the wallet request path ends right after
            // "wallet/".
            if (Application.Current.Properties.ContainsKey("userid"))
                id = Application.Current.Properties["userid"].ToString();
            // The returned task is not awaited, so the constructor finishes first and the toolbar
            // items appear only once the response arrives.
            walletdata();
        }

        public async Task<int> walletdata()
        {
            var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Accept.Clear();
            var uri = "http://galvilin.example/app/wallet/" + id;
            var response = await httpClient.GetAsync(uri);
            // A non-success status throws here, before any toolbar item is added.
            response.EnsureSuccessStatusCode();
            var content = await response.Content.ReadAsStringAsync();
            // For a body such as {"wallet": 5}, WalletItems becomes 5 and the toolbar text becomes
            // "5".
            jsonResponseClass1 output = Newtonsoft.Json.JsonConvert.DeserializeObject<jsonResponseClass1>(content);
            WalletItems = output.wallet;
            tbi.Text =WalletItems.ToString();
            tbi.Priority = 1;
            tbi.Order = ToolbarItemOrder.Primary;
            // Each call to this method adds both toolbar items again, because nothing removes
            // earlier ones.
            this.ToolbarItems.Add(tbi);
            this.ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", async () =>
            {
                await Navigation.PushAsync(new wallet() { Title = "Galvilin" });

            }, ToolbarItemOrder.Primary, 0));
            return output.wallet;

        }

        private void tbi_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new wallet() { Title = "Galvilin" });
        }
        /// <summary>
        /// Shape of the wallet response read in walletdata.
        /// </summary>
        public class jsonResponseClass1
        {
            public int wallet { get; set; }
        }
        /// <summary>
        /// Shape of the contact-form response, where success holds a string flag.
        /// </summary>
        public class jsonResponselogin
        {
            public string success { get; set; }
            public string message { get; set; }
        }

        private async void submitbtn_Clicked(object sender, EventArgs e)
        {
            // The non-short-circuit | checks all three fields, and one empty or whitespace field
            // is enough to show the error.
            if (string.IsNullOrWhiteSpace(name.Text) | string.IsNullOrWhiteSpace(emailid.Text) | string.IsNullOrWhiteSpace(msg.Text))
            {
                Msgsss.IsVisible = true;
                Msgsss.Text = "* All fields are required!";
            }
            else
            {
                Msgsss.IsVisible = false;
                try
                {
                    using (var client = new HttpClient())
                    {
                        var values = new[]
                    {
                    new KeyValuePair<string, string>("name", name.Text),
                    new KeyValuePair<string, string>("email", emailid.Text),
                    new KeyValuePair<string, string>("msg", msg.Text),
                };
                    
                        // The body is sent as name=…&email=…&msg=… with each value URL-encoded.
                        var content = new FormUrlEncodedContent(values);

                        var response = await client.PostAsync("http://www.galvilin.example/app/send_msg", content);

                        response.EnsureSuccessStatusCode();
                        var responseString = await response.Content.ReadAsStringAsync();
                        var results = Newtonsoft.Json.JsonConvert.DeserializeObject<jsonResponselogin>(responseString);
                        // Only the string "1" gives feedback, and any other value leaves the page
                        // unchanged.
                        if (results.success == "1")
                        {
                            await DisplayAlert("Alert", "Message Sent", "ok");
                        }

                    } 
                }
                catch (HttpRequestException)
                {
                    // This also covers a non-success status, since EnsureSuccessStatusCode throws
                    // HttpRequestException.
                    await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
                }
            }
        }
    }
}
