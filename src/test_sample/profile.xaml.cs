/*
 * A Xamarin.Forms page that shows the signed-in user's profile and wallet balance, fetched as JSON
 * over HTTP using the stored "userid". The constructor and every OnAppearing start one wallet
 * request and one profile request. The wallet request rebuilds the toolbar with a balance item and
 * a "wallet" item that opens the wallet page. The profile request fills the user, email and mob
 * labels. Two buttons each store a different "val" in the application properties before opening
 * the toolbar page.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace test_sample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class profile : ContentPage
    {
        /// <summary>
        /// Both wallet methods set this from the server's "wallet" value before the toolbar is
        /// redrawn.
        /// </summary>
        public int WalletItems
        {
            get { return _walletItems; }
            set { _walletItems = value; }
        }

        /// <summary>
        /// Stays null when no "userid" is stored; null concatenates as an empty string, so the
        /// request URLs then end in a bare slash.
        /// </summary>
        public string id { get; set; }
        int _walletItems;

        /// <summary>
        /// A single instance is reused, so each refresh clears the toolbar and adds this same item
        /// back with new text.
        /// </summary>
        ToolbarItem tbi = new ToolbarItem();

        /// <summary>
        /// Mirrors the wallet response; if the JSON has no "wallet" key, the value stays 0.
        /// </summary>
        public class jsonResponseClass1
        {
            public int wallet { get; set; }
        }
        public profile()
        {
            
            InitializeComponent();
            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();
            }
            // The returned task is not awaited, so the constructor goes straight on to LoadData
            // while both requests run.
            walletdata();

            LoadData();
        }
        /// <summary>
        /// Reads the balance, then rebuilds the toolbar: the number as a text item, plus an icon
        /// item that pushes the wallet page.
        /// </summary>
        public async System.Threading.Tasks.Task<int> walletdata()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Accept.Clear();
            var response = await client.GetAsync("http://app-backend.example/app/wallet/" + id);
            response.EnsureSuccessStatusCode();

            var result = await response.Content.ReadAsStringAsync();
            var output = JsonConvert.DeserializeObject<jsonResponseClass1>(result);
            this.WalletItems = output.wallet; tbi.Text = this.WalletItems.ToString();
            // Clearing first means each call replaces the toolbar rather than adding more items to
            // it.
            ToolbarItems.Clear();
            tbi.Priority = 1;
            tbi.Order = ToolbarItemOrder.Primary;
            ToolbarItems.Add(tbi);
            // Order Primary with priority 0, against the balance item's priority 1.
            ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () =>
            {
                Navigation.PushAsync(new wallet() { Title = "Galvilin" });
            }, ToolbarItemOrder.Primary, 0));
            return output.wallet;
        }
        /// <summary>
        /// Does the same work as walletdata, except that the toolbar is cleared before the balance
        /// text is set; only OnAppearing calls it.
        /// </summary>
        public async System.Threading.Tasks.Task<int> walletdata1()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Accept.Clear();
            var response = await client.GetAsync("http://app-backend.example/app/wallet/" + id);
            response.EnsureSuccessStatusCode();

            var result = await response.Content.ReadAsStringAsync();
            var output = JsonConvert.DeserializeObject<jsonResponseClass1>(result);
            this.WalletItems = output.wallet;
            ToolbarItems.Clear();
            tbi.Text = this.WalletItems.ToString();
            tbi.Priority = 1;
            tbi.Order = ToolbarItemOrder.Primary;
            ToolbarItems.Add(tbi);
            ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () =>
            {
                Navigation.PushAsync(new wallet() { Title = "Galvilin" });
            }, ToolbarItemOrder.Primary, 0));
            return output.wallet;
        }
        /// <summary>
        /// Runs each time the page is shown, so the first display repeats both requests already
        /// started by the constructor.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            LoadData();
            walletdata1();
        }
        /// <summary>
        /// Opens the same wallet page as the toolbar item's action.
        /// </summary>
        private void tbi_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new wallet() { Title = "Galvilin" });
        }
        /// <summary>
        /// Callers cannot await this async void method. Only HttpRequestException is caught, which
        /// covers a failed connection and the non-success status that EnsureSuccessStatusCode
        /// throws.
        /// </summary>
        public async void LoadData()
        {

            try
            {
                var httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                httpClient.DefaultRequestHeaders.Accept.Clear();
                HttpResponseMessage response1 = await httpClient.GetAsync("http://www.app-backend.example/app/profile/" + id);
                response1.EnsureSuccessStatusCode();
                string result1 = await response1.Content.ReadAsStringAsync();
                var data = JsonConvert.DeserializeObject<RootObject>(result1);
                // First and last names are joined with one space, e.g. "Ann" and "Lee" give "Ann
                // Lee".
                user.Text = data.profile.au_fname + " " + data.profile.au_lname;
                email.Text = data.profile.au_email;
                mob.Text = data.profile.au_mob;
            }
            catch (HttpRequestException)
            {
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }

        }

        /// <summary>
        /// Every field of the "profile" object is read as a string; the page displays only the
        /// name, email and mobile fields.
        /// </summary>
        public class Profile
        {
            public string au_id { get; set; }
            public string au_type { get; set; }
            public string au_fname { get; set; }
            public string au_lname { get; set; }
            public string au_stat { get; set; }
            public string au_username { get; set; }
            public string au_pwd { get; set; }
            public string au_email { get; set; }
            public string au_mob { get; set; }
            public string au_pic { get; set; }
            public string au_cdate { get; set; }
            public string au_wallet { get; set; }
            public string temp { get; set; }
        }

        public class RootObject
        {
            public Profile profile { get; set; }
        }

        /// <summary>
        /// Sets "val" to "6"; edt_Clicked sets "5", and this value is the only difference between
        /// the two handlers.
        /// </summary>
        private void pwsd_Clicked(object sender, EventArgs e)
        {
            Application.Current.Properties["val"] = "6";
            NavigationPage.SetBackButtonTitle(this, "Home");
            Navigation.PushAsync(new toolbar() { Title = "Galvilin", });
        }

        private void edt_Clicked(object sender, EventArgs e)
        {
            Application.Current.Properties["val"] = "5";
            NavigationPage.SetBackButtonTitle(this, "Home");
            Navigation.PushAsync(new toolbar() { Title = "Galvilin", });
        }
    }
}
