/*
 * Shows the winners of one section and the signed-in user's wallet balance. The constructor reads
 * the user id from application properties, stores the section and starts data(), which downloads
 * the section's results as JSON. data() then shows either the winners list or the empty-state
 * list, depending on the exist flag. Each time the page appears, walletdata1() fetches the balance
 * and rebuilds the toolbar: a text item showing the balance and an icon item that opens the wallet
 * page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using ImageCircle.Forms.Plugin.Abstractions;

namespace test_sample
{
    public partial class view_winners : ContentPage
    {
        /// <summary>
        /// User id read from the "userid" application property; it stays null when that key is
        /// absent.
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// Section passed to the constructor and appended to the results request path.
        /// </summary>
        public string sec_id { set; get; }
        /// <summary>
        /// Raw JSON of the most recent results response, kept after deserializing.
        /// </summary>
        public string json1 { get; set; }
        public class Winners
        {
            public string life_id { get; set; }
            public string section { get; set; }
            public string user_id { get; set; }
            public string life_status { get; set; }
            public string mark { get; set; }
            public string au_id { get; set; }
            public string au_type { get; set; }
            public string au_fname { get; set; }
            public string au_lname { get; set; }
            public string au_stat { get; set; }
            public string au_username { get; set; }
            public string au_pwd { get; set; }
            public string au_email { get; set; }
            public string au_pic { get; set; }
            public string au_cdate { get; set; }
            public string au_wallet { get; set; }
            public string temp { get; set; }
            public string price { get; set; }


            /// <summary>
            /// Computed on every read by appending au_pic to a fixed image base path, so it tracks
            /// whatever au_pic holds.
            /// </summary>
            public string pic
            {
                get
                {
                    return "http://winners-app.example/assets/site/images/profile/" + au_pic;
                }
            }
        }
        public class RootObject
        {
            public List<Winners> winners { get; set; }
            /// <summary>
            /// Only the exact string "1" makes data() show the winners; any other value, including
            /// null, shows the empty list.
            /// </summary>
            public string exist { get; set; }
        }
        private int _walletItems;
        /// <summary>
        /// One shared instance that both wallet methods reuse, updating its text to the current
        /// balance.
        /// </summary>
        ToolbarItem tbi = new ToolbarItem();
        public int WalletItems
        {
            get { return _walletItems; }
            set
            {
                _walletItems = value;
            }
        }
        public class jsonResponseClass1
        {
            public int wallet { get; set; }
        }
        /// <summary>
        /// Fetches the balance and appends both toolbar items without clearing first, so each call
        /// adds another pair. A non-success status throws from EnsureSuccessStatusCode, and nothing
        /// here catches it.
        /// </summary>
        public async Task<int> walletdata()
        {
            var http = new HttpClient();
            http.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            http.DefaultRequestHeaders.Accept.Clear();
            var response = await http.GetAsync("http://winners-app.example/app/wallet/" + id);
            response.EnsureSuccessStatusCode();
            var output = JsonConvert.DeserializeObject<jsonResponseClass1>(await response.Content.ReadAsStringAsync());
            WalletItems = output.wallet;
            tbi.Text = WalletItems.ToString();
            tbi.Priority = 1;
            tbi.Order = ToolbarItemOrder.Primary;
            ToolbarItems.Add(tbi);
            System.Action act = () =>
            {
                Navigation.PushAsync(new wallet() { Title = "Flickbucks" });
            };
            // Priority 0 here and 1 on the balance item set their relative order among the primary
            // items.
            ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", act, ToolbarItemOrder.Primary, 0));
            return output.wallet;
        }
        public async Task<int> walletdata1()
        {
            var http = new HttpClient();
            http.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            http.DefaultRequestHeaders.Accept.Clear();
            var response = await http.GetAsync("http://winners-app.example/app/wallet/" + id);
            response.EnsureSuccessStatusCode();
            var output = JsonConvert.DeserializeObject<jsonResponseClass1>(await response.Content.ReadAsStringAsync());
            WalletItems = output.wallet;
            // OnAppearing runs on every appearance, and clearing first keeps the toolbar from
            // collecting duplicate balance and wallet items.
            ToolbarItems.Clear();
            tbi.Text = WalletItems.ToString();
            tbi.Priority = 1;
            tbi.Order = ToolbarItemOrder.Primary;
            ToolbarItems.Add(tbi);
            System.Action act = () =>
            {
                Navigation.PushAsync(new wallet() { Title = "Flickbucks" });
            };
            ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", act, ToolbarItemOrder.Primary, 0));
            return output.wallet;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The call is not awaited, so OnAppearing returns at once, and any exception stays
            // inside the returned task.
            walletdata1();
        }
        void tbi_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new wallet() { Title = "Flickbucks" });
        }
        /// <summary>
        /// Declared async void so the constructor can start it without awaiting. Only
        /// HttpRequestException is caught and turned into an alert, so failures such as bad JSON
        /// are not handled here.
        /// </summary>
        public async void data()
        {
            try
            {
                var http = new HttpClient();
                http.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                http.DefaultRequestHeaders.Accept.Clear();
                var response = await http.GetAsync("http://winners-app.example/app/result/"+ sec_id);

                response.EnsureSuccessStatusCode();
                json1 = await response.Content.ReadAsStringAsync();
                var results = JsonConvert.DeserializeObject<RootObject>(json1);
                // For example, a response with exist "1" and three winners makes the winners list
                // visible with three rows and hides the empty list.
                if (results.exist == "1")
                {
                    listviewWinners.IsVisible = true;
                    listviewWinners.ItemsSource = results.winners;
                    listviewWinnersEmpty.IsVisible = false;
                }
                else
                {
                    listviewWinners.IsVisible = false;
                    listviewWinnersEmpty.ItemsSource = results.exist;
                    listviewWinnersEmpty.IsVisible = true;
                }
            }
            catch (HttpRequestException)
            {
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
            
        }
        public view_winners(string section)
        {
            InitializeComponent();
            // The guard avoids a lookup failure when no user id has been stored.
            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();
            }
            sec_id = section;
            // The download starts as soon as the page is built, before it appears.
            data();
        }
        void listviewWinners_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection on the next line raises ItemSelected again with a null item,
            // and this early return ends that second call.
            if (e.SelectedItem == null) return; //ignore tapped event
            ((ListView)sender).SelectedItem = null; //de-select row
        }
    }
}
