/*
 * Builds a wallet page that fetches a user's data from a web API and shows it in three places: the
 * wallet count in the toolbar, a profile summary in labels, and a searchable list of token rows.
 * The constructor first reads the user id from application properties, then starts walletdata,
 * LoadData, Load and data without awaiting them, so the four requests run side by side.
 * OnAppearing calls walletdata1, which rebuilds the toolbar on every showing. data keeps the raw
 * reply in json1, and the search handler parses that copy again to filter the list, so search only
 * works once data has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft;

namespace test_sample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class wallet : ContentPage
    {
        /// <summary>
        /// Every request URL ends with this value; if "userid" is missing it stays null, and string
        /// concatenation then gives the bare path with nothing after the last slash.
        /// </summary>
        public string id { get; set; }
        int _walletItems;
        /// <summary>
        /// Stays null until data() succeeds, which is why the search handler checks it before
        /// parsing.
        /// </summary>
        public string json1 { get; set; } 
        /// <summary>
        /// Only the integer "wallet" field of the reply is read; for example {"wallet":5} puts "5"
        /// on the toolbar item.
        /// </summary>
        public class jsonResponseClass1
        {
            public int wallet { get; set; }
        }
        //show items token and wallet
        public async Task<int> walletdata()
        {
            // EnsureSuccessStatusCode throws on a non-success status and there is no catch here;
            // because the constructor does not await this call, the exception ends up in the
            // discarded task rather than in the caller.
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Accept.Clear();
            HttpResponseMessage response = await
                client.GetAsync("http://galvilin.example/app/wallet/" + id);

            response.EnsureSuccessStatusCode();

            jsonResponseClass1 data = JsonConvert.DeserializeObject<jsonResponseClass1>
                    (await response.Content.ReadAsStringAsync());
            WalletItems = data.wallet;
            
            // tbi is the page's single shared item, so this updates its text rather than creating
            // a new count item.
            tbi.Text= WalletItems.ToString();
            tbi.Priority = 1;
            tbi.Order = ToolbarItemOrder.Primary;
            this.ToolbarItems.Add(tbi);
            this.ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () =>
             {
                this.Navigation.PushAsync(new wallet() { Title = "Galvilin" });
            }, ToolbarItemOrder.Primary));
            return data.wallet; 
            
            
        }//show data

        /// <summary>
        /// Same request as walletdata, but the toolbar is cleared before the two items are added,
        /// so each run leaves exactly the count item and the icon item.
        /// </summary>
        public async Task<int> walletdata1()
        {
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Accept.Clear();
            HttpResponseMessage response = await
                client.GetAsync("http://galvilin.example/app/wallet/" + id);

            response.EnsureSuccessStatusCode();

            jsonResponseClass1 data = JsonConvert.DeserializeObject<jsonResponseClass1>
                    (await response.Content.ReadAsStringAsync());
            WalletItems = data.wallet;
            this.ToolbarItems.Clear();
            tbi.Text = WalletItems.ToString();
            tbi.Priority = 1;
            tbi.Order = ToolbarItemOrder.Primary;
            this.ToolbarItems.Add(tbi);
            this.ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () =>
            {
                this.Navigation.PushAsync(new wallet() { Title = "Galvilin" });
            }, ToolbarItemOrder.Primary));
            return data.wallet;


        }//show data
        /// <summary>
        /// Holds the last count read from the wallet reply; both fetch methods set it before
        /// writing it to tbi.
        /// </summary>
        public int WalletItems
        {
            get { return _walletItems; }
            set { _walletItems = value; }
        }

        //tabs in wallet
        private ToolbarItem tbi = new ToolbarItem();

        public wallet()
        {
            InitializeComponent();

            // Properties is shared app-wide, so the id set elsewhere under "userid" is picked up
            // here before any request is built.
            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();
            }

            // None of these calls is awaited, so the constructor returns at once and the labels,
            // toolbar and list fill in whenever each reply arrives, in no fixed order.
            walletdata();
            LoadData();
            Load();
            data();
            Application.Current.Properties["check"] = 11; // initializing a variable to check if session is navigated to wallet section or not
        }

       protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every showing, including the first, so the wallet is fetched again right
            // after the constructor's walletdata.
            walletdata1();
        }
        // when a tabs is clicked
        private void tbi_Clicked(object sender, EventArgs e)
        {
            // Opens a fresh wallet page, whose constructor repeats all the requests.
            this.Navigation.PushAsync(new wallet() { Title = "Galvilin" });
        }

        /// <summary>
        /// Fills the profile labels from the token_table reply; only HttpRequestException, raised
        /// by a failed connection or by EnsureSuccessStatusCode, turns into an alert.
        /// </summary>
        public async void  LoadData()
        {
            try
            {
                HttpClient client = new HttpClient();
           
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Accept.Clear();
                HttpResponseMessage response = await
                    client.GetAsync("http://www.galvilin.example/app/token_table/" + id);

                response.EnsureSuccessStatusCode();

                Profile data = JsonConvert.DeserializeObject<Profile>
                        (await response.Content.ReadAsStringAsync());

                name.Text = data.profile;
                // A token of "40" shows as "40 Tokens"; a null token shows just " Tokens".
                credit.Text = data.token + " Tokens";
                viewd.Text = data.x;
                newitem.Text = data.remains;
            }
            catch (HttpRequestException)
            {
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
            
        }// show profile

       /// <summary>
       /// Sends the same token_table request as LoadData and parses it into Profile, but the result
       /// is only held in a local variable.
       /// </summary>
       public  async void Load()
        {
            try
            {
                HttpClient client = new HttpClient();

                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Accept.Clear();
                HttpResponseMessage response = await
                    client.GetAsync("http://www.galvilin.example/app/token_table/" + id);

                response.EnsureSuccessStatusCode();

                Profile data = JsonConvert.DeserializeObject<Profile>
                        (await response.Content.ReadAsStringAsync());
            }
            catch (HttpRequestException)
            {
                // Nothing on the page shows this reply, so a failed request leaves it as it is.
            }
        }//show profile image

        /// <summary>
        /// Maps the token_table reply for the profile labels; all fields are strings, and usertoken
        /// is not read into this type.
        /// </summary>
        public class Profile
        {
            public string profile { get; set; }
            public string success { get; set; }
            public string message { get; set; }
            public string remains { get; set; }
            public string token { get; set; }
            public string x { get; set; }//viewed items
            public string y { get; set; }
        }//get profile class


        /// <summary>
        /// One row of the list; the search box matches against title.
        /// </summary>
        public class Usertoken
        {
            public string v_id { get; set; }
            public string v_user { get; set; }
            public string v_item { get; set; }
            public string date { get; set; }
            public string v_category { get; set; }
            public string item_id { get; set; }
            public string category { get; set; }
            public string title { get; set; }
            public string description { get; set; }
            public string link { get; set; }
            public string pic { get; set; }
            public string url { get; set; }
            public string item_amount { get; set; }
            public string views { get; set; }
            public string count { get; set; }
            public string payable_amount { get; set; }
            public string owner { get; set; }
            public string expire_date { get; set; }
            public string status { get; set; }
            public string type { get; set; }
            public string cat_id { get; set; }
            public string start_date { get; set; }
        }

        /// <summary>
        /// Maps the same token_table reply as Profile, adding the usertoken list; here remains and
        /// success are typed int instead of string.
        /// </summary>
        public class RootObject
        {
            public List<Usertoken> usertoken { get; set; }
            public string profile { get; set; }
            public string token { get; set; }
            public string x { get; set; }
            public string y { get; set; }
            public int remains { get; set; }
            public int success { get; set; }
            public string message { get; set; }

        }

        //show listview
        public  async void data()
        {
            
            try
            {
                HttpClient client = new HttpClient();

                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Accept.Clear();
                HttpResponseMessage response = await
                    client.GetAsync("http://www.galvilin.example/app/token_table/" + id);

                response.EnsureSuccessStatusCode();

                // The body is kept as text so the search handler can rebuild and filter the list
                // without a new request.
                json1 = await response.Content.ReadAsStringAsync();
                RootObject data = JsonConvert.DeserializeObject<RootObject>
                        (json1);

                // If the reply has no usertoken array this sets the source to null and the list
                // shows nothing.
                listviewConacts.ItemsSource = data.usertoken;
            }
            catch (HttpRequestException)
            {
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }
        }

        private void listviewConacts_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem raises ItemSelected again with null, which this check catches;
            // the net effect is that a tapped row does not stay highlighted.
            if (e.SelectedItem == null)
                return;

            ((ListView)sender).SelectedItem = null;
        }

        //search box implementation
        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(json1))
                return;

            // Begin and EndRefresh bracket the source swap so the list shows its refresh state
            // while it is rebuilt.
            listviewConacts.BeginRefresh();
            RootObject data = JsonConvert.DeserializeObject<RootObject>
                (json1);

            listviewConacts.ItemsSource = data.usertoken;

            // Blank or whitespace text shows every row; otherwise titles are matched as lowercase
            // substrings, so "Pho" keeps a row titled "Smartphone".
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
                listviewConacts.ItemsSource = data.usertoken;
            else
                listviewConacts.ItemsSource = data.usertoken.Where(i => i.title.ToLower().Contains(e.NewTextValue.ToLower()));
            listviewConacts.EndRefresh();
        }

        //back icon click event implementation
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Sets the label of the back button that the pushed page shows for returning here.
            NavigationPage.SetBackButtonTitle(this, "Home");
            this.Navigation.PushAsync(new test() { Title = "Galvilin"});
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Shows test as a modal page, not pushed onto the navigation stack as the tap handler
            // does.
            this.Navigation.PushModalAsync(new test());
        }
    }
}
