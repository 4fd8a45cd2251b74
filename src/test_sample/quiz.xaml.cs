/*
 * Quiz landing page that shows the user's wallet balance and when the next quiz runs. The stored
 * user id is read at construction and used in the wallet request. On each appearance, walletdata1
 * rebuilds the secondary toolbar from the wallet endpoint, and a second request fills the schedule
 * labels. A QuestionModel then becomes the binding context, and its first active item decides
 * whether the participate button shows. The buttons open the questionnaire modally after a
 * two-second Show/Hide pause, or push the results page; the back button closes the app through a
 * platform service.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.ViewModels;

namespace test_sample
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class quiz : BasePage
    {
        /// <summary>
        /// If no "userid" property is stored, id stays null and the wallet URL ends right after
        /// "wallet/", because concatenating null adds nothing.
        /// </summary>
        public quiz()
        {
            InitializeComponent();

            if (Application.Current.Properties.ContainsKey("userid"))
            {
                id = Application.Current.Properties["userid"].ToString();
            }
        }
        public bool views
        {
            get;
            set;
        }
        public string id
        {
            get;
            set;
        }
        /// <summary>
        /// Holds the balance from the last wallet response; nothing else writes it.
        /// </summary>
        private int _walletItems;

        public int WalletItems
        {
            get { return _walletItems; }
            set { _walletItems = value; }
        }

        /// <summary>
        /// One shared toolbar item shows the balance text, so both wallet methods update this same
        /// instance rather than creating new ones.
        /// </summary>
        ToolbarItem tbi = new ToolbarItem();

        /// <summary>
        /// Deserialization target for the next-quiz response; success is compared to the string "1"
        /// to choose which labels to show.
        /// </summary>
        public class jsonResponseClass4
        {
            public int exist { get; set; }

            public string next_quiz_date { get; set; }
            public string next_quiz_time { get; set; }

            public string success { get; set; }
            public string caption { get; set; }

        }



        /// <summary>
        /// Adds the balance item and the wallet link without clearing the toolbar first, so each
        /// call appends both items again; EnsureSuccessStatusCode throws HttpRequestException on a
        /// non-success status.
        /// </summary>
        public async Task<int> walletdata()
        {
            var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Accept.Clear();

            var response = await httpClient.GetAsync("http://rewardquiz.example/app/wallet/" + id);
            response.EnsureSuccessStatusCode();
            string text = await response.Content.ReadAsStringAsync();
            var output = JsonConvert.DeserializeObject<jsonResponseClass1>(text);

            WalletItems = output.wallet;
            tbi.Text = WalletItems.ToString();
            tbi.Priority = 2;
            tbi.Order = ToolbarItemOrder.Secondary;
            ToolbarItems.Add(tbi);
            ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () => { Navigation.PushAsync(new wallet() { Title = "Galvilin" }); }, ToolbarItemOrder.Secondary, 1));

            return output.wallet;
        }

        /// <summary>
        /// Clears the toolbar before re-adding, so after each call it holds exactly the wallet link
        /// (priority 1) and the balance item (priority 2).
        /// </summary>
        public async Task<int> walletdata1()
        {
            var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Accept.Clear();

            var response = await httpClient.GetAsync("http://rewardquiz.example/app/wallet/" + id);
            response.EnsureSuccessStatusCode();
            string text = await response.Content.ReadAsStringAsync();
            var output = JsonConvert.DeserializeObject<jsonResponseClass1>(text);

            WalletItems = output.wallet;
            ToolbarItems.Clear();
            tbi.Text = WalletItems.ToString();
            tbi.Priority = 2;
            tbi.Order = ToolbarItemOrder.Secondary;
            ToolbarItems.Add(tbi);
            ToolbarItems.Add(new ToolbarItem("wallet", "money1.png", () => { Navigation.PushAsync(new wallet() { Title = "Galvilin" }); }, ToolbarItemOrder.Secondary, 1));
            return output.wallet;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Started without await, so it runs alongside the schedule request below and is
            // outside that try block.
            walletdata1();


            Application.Current.Properties["tick"] = 1;

            try
            {
                var httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                httpClient.DefaultRequestHeaders.Accept.Clear();
                var response = await httpClient.GetAsync("http://rewardquiz.example/app/next_quiz");
                response.EnsureSuccessStatusCode();
                string text = await response.Content.ReadAsStringAsync();
                var output = JsonConvert.DeserializeObject<jsonResponseClass4>(text);
                // With success "1" the server's date, time and upper-cased caption are shown; any
                // other value falls through to the fixed "Play Quiz" text.
                if (output.success == "1")
                {
                    lblmsg.IsVisible = true;
                    lblnextmsg.IsVisible = true;
                    lbldate.Text = output.next_quiz_date;
                    lbltime.Text = output.next_quiz_time;
                    lblnextcaption.Text = output.caption.ToUpper();

                    var questModel = new QuestionModel();
                    BindingContext = questModel;
                    // Assumes ActiveItems has at least one element; index 0 alone sets the
                    // button's visibility.
                    btnparti.IsVisible = questModel.ActiveItems[0].visible;

                }
                else
                {
                    lblnextmsg.IsVisible = false;
                    lblmsg.IsVisible = false;
                    lblnextcaption.IsVisible = false;
                    lbldate.Text = "Play Quiz";
                    lbltime.Text = "Win & Earn Money";
                    var questModel = new QuestionModel();
                    BindingContext = questModel;
                    btnparti.IsVisible = questModel.ActiveItems[0].visible;

                }
            }
            catch (HttpRequestException)
            {
                await DisplayAlert("Alert", "Could not reach the server, try again", "OK");
            }


        }
        protected override bool OnBackButtonPressed()
        {
            DependencyService.Get<IAndroidMethods>().CloseApp();

            // Returning true marks the back press as handled, so the page is not popped.
            return true;
        }

        async void Button_Clicked1(object sender, EventArgs e)
        {
            base.OnAppearing();
            Show();
            // Returning false from the callback makes the timer fire once, two seconds after Show.
            Device.StartTimer(TimeSpan.FromSeconds(2), () =>
            {
                this.Hide();
                Navigation.PushModalAsync(new questionaire() { Title = "Galvilin" });
                return false;
            });

        }

        private void Button_Clicked2(object sender, EventArgs e)
        {

            Navigation.PushAsync(new quiz_results() { Title = "Galvilin" });

        }


        /// <summary>
        /// Deserialization target for the wallet response; only the integer wallet field is read.
        /// </summary>
        public class jsonResponseClass1
        {
            public int wallet { get; set; }
        }
    }
}
